/*
 * Checks the Extensions helpers: ToExcel writes a DataTable to workbook bytes, the Export methods
 * read files or streams back into DataSets and DataTables, TryGetString reads a field with a
 * fallback, and RemovePieces strips text. Input workbooks are built in memory with ClosedXML and
 * passed either as a stream or as a temp file that the test deletes in a finally block. Results
 * are checked by reopening the bytes with ClosedXML or by inspecting the returned tables.
 */
using ClosedXML.Excel;
using ExcelDataReader;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace galnevex.ExcelManager.Tests
{
    public class ExtensionsTests
    {
        // A workbook of two sheets: "Pessoas" (a header row, a text and a number column, one age blank) and "Notas".
        private static byte[] TwoSheetWorkbook()
        {
            using (var wb = new XLWorkbook())
            {
                var pessoas = wb.Worksheets.Add("Pessoas");
                pessoas.Cell(1, 1).Value = "Nome";
                pessoas.Cell(1, 2).Value = "Idade";
                pessoas.Cell(2, 1).Value = "Ana";
                pessoas.Cell(2, 2).Value = 31;
                pessoas.Cell(3, 1).Value = "Rui";
                pessoas.Cell(3, 2).Value = 45;
                pessoas.Cell(4, 1).Value = "Zé";
                var notas = wb.Worksheets.Add("Notas");
                notas.Cell(1, 1).Value = "Texto";
                notas.Cell(2, 1).Value = 7;
                using (var ms = new MemoryStream())
                {
                    wb.SaveAs(ms);
                    return ms.ToArray();
                }
            }
        }

        private static string TempWorkbook()
        {
            // A GUID file name keeps tests that run in parallel from sharing or overwriting one
            // temp file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            File.WriteAllBytes(path, TwoSheetWorkbook());
            return path;
        }

        [Fact]
        public void ToExcel_WritesHeaderAndRowsWithMergedTitle()
        {
            var dt = new DataTable();
            dt.Columns.Add("Nome", typeof(string));
            dt.Columns.Add("Idade", typeof(int));
            dt.Rows.Add("Ana", 31);

            // With a title and start cell (1,1), the title fills A1 merged across both columns.
            // The header is expected on row 3 and the single data row on row 4.
            using (var wb = new XLWorkbook(new MemoryStream(dt.ToExcel(1, 1, true, "Relatório"))))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal("Relatório", ws.Cell(1, 1).GetString());
                Assert.True(ws.Range("A1:B1").IsMerged());
                Assert.Equal("Nome", ws.Cell(3, 1).GetString());
                Assert.Equal(XLAlignmentHorizontalValues.Center, ws.Cell(3, 2).Style.Alignment.Horizontal);
                Assert.Equal("Ana", ws.Cell(4, 1).GetString());
                Assert.Equal(31, ws.Cell(4, 2).GetDouble());
            }

            // With the flag false and start cell row 2, column 3, the data row itself is expected
            // at C2, with C1 empty and row 2 the last used row, so neither a header nor a title is
            // written.
            using (var wb = new XLWorkbook(new MemoryStream(dt.ToExcel(2, 3, false))))
            {
                var ws = wb.Worksheet(1);
                Assert.Equal("Ana", ws.Cell(2, 3).GetString());
                Assert.Equal(31, ws.Cell(2, 4).GetDouble());
                Assert.True(ws.Cell(1, 3).IsEmpty());
                Assert.Equal(2, ws.LastRowUsed().RowNumber());
            }
        }

        [Fact]
        public void ExportToDataSet_ReadsEverySheetWithTypedColumns()
        {
            var path = TempWorkbook();
            try
            {
                // Numbers come back as double, and "Idade" is still typed double despite its blank
                // age, because blank cells do not count toward the shared type and are stored as
                // DBNull. Rows[1] is the second data row because the header became the column
                // names.
                var ds = Extensions.ExportToDataSet(path);
                Assert.Equal(new[] { "Pessoas", "Notas" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
                var pessoas = ds.Tables["Pessoas"];
                Assert.Equal(new[] { "Nome", "Idade" }, pessoas.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(typeof(string), pessoas.Columns["Nome"].DataType);
                Assert.Equal(typeof(double), pessoas.Columns["Idade"].DataType);
                Assert.Equal(3, pessoas.Rows.Count);
                Assert.Equal(45.0, pessoas.Rows[1]["Idade"]);
                Assert.Equal(DBNull.Value, pessoas.Rows[2]["Idade"]);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ExportToDataTables_WithoutHeaderRow_KeepsFirstRowAsData()
        {
            // With useHeaderRow false the first sheet row stays data, so "Notas" holds two rows:
            // the text and then the number.
            var tables = Extensions.ExportToDataTables(new MemoryStream(TwoSheetWorkbook()), useHeaderRow: false);

            Assert.Equal(2, tables.Count);
            var notas = tables[1];
            Assert.Equal(2, notas.Rows.Count);
            Assert.Equal("Texto", notas.Rows[0][0]);
            Assert.Equal(7.0, notas.Rows[1][0]);
            // Text and a number share no type: the column stays object.
            Assert.Equal(typeof(object), notas.Columns[0].DataType);
        }

        [Fact]
        public void ExportFirstSheetAndSheetByName_ReadTheRightSheet()
        {
            var path = TempWorkbook();
            try
            {
                // The path overload picks the first sheet in order, "Pessoas", and names its
                // columns from the header row. The stream overloads below are checked against the
                // same workbook.
                var first = Extensions.ExportFirstSheetToDataTable(path);
                Assert.Equal("Pessoas", first.TableName);
                Assert.Equal("Ana", first.Rows[0]["Nome"]);

                var notas = Extensions.ExportSheetToDataTable(new MemoryStream(TwoSheetWorkbook()), "Notas");
                Assert.Equal(7.0, notas.Rows[0]["Texto"]);

                Assert.Equal("Rui", Extensions.ExportSheetToDataTable(path, "Pessoas").Rows[1]["Nome"]);
                Assert.Equal("Ana", Extensions.ExportFirstSheetToDataTable(new MemoryStream(TwoSheetWorkbook())).Rows[0]["Nome"]);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void PathWithParentSegment_IsRefused()
        {
            // Neither path exists, so the expected ArgumentException has to come from the ".."
            // check itself, whether the segment leads the path or sits in the middle.
            Assert.Throws<ArgumentException>(() => Extensions.ExportToDataSet("../dados.xlsx"));
            Assert.Throws<ArgumentException>(() => Extensions.ExportFirstSheetToDataTable("pasta/../dados.xlsx"));
        }

        [Fact]
        public void TryGetString_ReturnsTextOrReplacerForBlank()
        {
            // On .NET Core, ExcelDataReader needs the code-page encodings registered before it
            // creates a reader.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            using (var reader = ExcelReaderFactory.CreateReader(new MemoryStream(TwoSheetWorkbook())))
            {
                // The first Read lands on the header row and the second on the first data row. The
                // number 31 is expected back as the text "31".
                Assert.True(reader.Read());
                Assert.True(reader.Read());
                Assert.Equal("Ana", reader.TryGetString(0));
                Assert.Equal("31", reader.TryGetString(1));
                // Two more reads reach the fourth sheet row, whose age cell is blank. The replacer
                // is returned when one is given, otherwise an empty string.
                Assert.True(reader.Read());
                Assert.True(reader.Read());
                Assert.Equal("vazio", reader.TryGetString(1, "vazio"));
                Assert.Equal("", reader.TryGetString(1));
            }
        }

        [Fact]
        public void RemovePieces_StripsStringsAndCharacters()
        {
            // Each piece is removed in turn: dropping "ó" gives "Relatrio - final", then dropping
            // " -" gives "Relatrio final". The char overload removes every listed character.
            Assert.Equal("Relatrio final", "Relatório - final".RemovePieces(new[] { "ó", " -" }));
            Assert.Equal("abc", "a/b:c?".RemovePieces(new[] { '/', ':', '?' }));
        }
    }
}
