/*
 * Tests Utils.FillExcel, which takes a template workbook stream and a list of row values and
 * returns workbook bytes. In the result the template's first row is kept, the rows below are
 * replaced by the given values, and the new cells are centred.
 */
using ClosedXML.Excel;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace galnevex.ExcelManager.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void FillExcel_KeepsHeaderAndReplacesRowsBelow()
        {
            var template = new MemoryStream();
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Modelo");
                ws.Cell(1, 1).Value = "Nome";
                ws.Cell(1, 2).Value = "Qtd";
                for (int r = 2; r <= 4; r++)
                    ws.Cell(r, 1).Value = "antigo" + r;
                wb.SaveAs(template);
            }
            // SaveAs leaves the stream at its end, so it is rewound before FillExcel reads it.
            template.Position = 0;

            var info = new List<List<object>>
            {
                new List<object> { "Caneta", 3 },
                new List<object> { null, "x" },
            };

            using (var wb = new XLWorkbook(new MemoryStream(Utils.FillExcel(info, template))))
            {
                var ws = wb.Worksheet("Modelo");
                Assert.Equal("Nome", ws.Cell(1, 1).GetString());
                Assert.Equal("Caneta", ws.Cell(2, 1).GetString());
                Assert.Equal(3, ws.Cell(2, 2).GetDouble());
                Assert.Equal(XLAlignmentHorizontalValues.Center, ws.Cell(2, 1).Style.Alignment.Horizontal);
                Assert.Equal("", ws.Cell(3, 1).GetString());
                Assert.Equal("x", ws.Cell(3, 2).GetString());
                // The template had old rows 2 to 4 but only two new rows are given, so row 4 is
                // expected cleared. The null value is expected as an empty cell.
                Assert.Equal(3, ws.LastRowUsed().RowNumber());
            }
        }
    }
}
