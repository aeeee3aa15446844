/*
 * Tests PrettyXLSX, which builds a workbook from rows of Cell objects and from DataTables. It adds
 * named sheets and styled tables, merges spans, sizes columns and hands the result out as bytes or
 * a stream. Each test fills a PrettyXLSX inside a using block, saves it, and reopens the output
 * with ClosedXML to check values, merges, fills, fonts, number formats and sheet names. Row writes
 * keep going to the primary sheet after other sheets are added, while column sizing can target the
 * current sheet, the selected sheet or every sheet.
 */
using ClosedXML.Excel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using Cell = galnevex.ExcelManager.PrettyXLSX.Cell;

namespace galnevex.ExcelManager.Tests
{
    public class PrettyXLSXTests
    {
        /// <summary>
        /// A one-column cell with automatic colour and general alignment; the tests expect such
        /// cells to be written with no fill pattern.
        /// </summary>
        private static Cell Plain(string value) => new Cell(value, 1, ExcelColorIndex.Automatic, HorizontalAlignment.General);

        private static XLWorkbook Saved(PrettyXLSX excel) => new XLWorkbook(new MemoryStream(excel.AsByteArray()));

        /// <summary>
        /// Fills are compared as ARGB integers so that expected colours built with Color.FromArgb
        /// match exactly.
        /// </summary>
        private static int Fill(IXLCell cell) => cell.Style.Fill.BackgroundColor.Color.ToArgb();

        private static DataTable Produtos(string name)
        {
            var dt = new DataTable(name);
            dt.Columns.Add("Produto", typeof(string));
            dt.Columns.Add("Stock", typeof(int));
            dt.Rows.Add("Caneta", 120);
            dt.Rows.Add("Caderno", 45);
            dt.Rows.Add("Lápis", 300);
            return dt;
        }

        [Fact]
        public void Rows_AreAppendedWrittenAtIndexAndIntoExistingRow()
        {
            using (var excel = new PrettyXLSX())
            {
                // Going by the expected cells, the third argument is a column offset and the
                // optional fourth a zero-based row index: offset 1 and index 4 put "D" at B5.
                // Without an index each row is appended below the last one, so "C" lands at A2.
                excel.AddRow(new[] { Plain("A"), Plain("B") }, 10, 0);
                excel.AddRow(new[] { Plain("C") }, 10, 0);
                excel.AddRow(new[] { Plain("D") }, 10, 1, 4);
                // Writing into existing row index 0 at offset 2 puts "E" at C1 and leaves A1 and
                // B1 in place.
                excel.AddCellsExistingRow(new[] { Plain("E") }, 10, 2, 0);
                // After the indexed write to row 5, the next appended row is row 6. This variant
                // still merges the two-column span but applies no fill, and it keeps "5" as text
                // rather than a number.
                excel.AddRowSemFormatacao(new[] { new Cell("F", 2, ExcelColorIndex.Red, HorizontalAlignment.Right), Plain("5") }, 10, 0);
                // WriteRow takes a one-based row number, so 8 means row 8, unlike the zero-based
                // index given to AddRow.
                excel.WriteRow(8, new[] { Plain("G") }, 10, 0);

                using (var wb = Saved(excel))
                {
                    var ws = wb.Worksheet(1);
                    Assert.Equal("A", ws.Cell("A1").GetString());
                    Assert.Equal("B", ws.Cell("B1").GetString());
                    Assert.Equal("E", ws.Cell("C1").GetString());
                    Assert.Equal("C", ws.Cell("A2").GetString());
                    Assert.Equal("D", ws.Cell("B5").GetString());
                    Assert.Equal("F", ws.Cell("A6").GetString());
                    Assert.True(ws.Range("A6:B6").IsMerged());
                    Assert.Equal(XLFillPatternValues.None, ws.Cell("A6").Style.Fill.PatternType);
                    Assert.Equal(XLDataType.Text, ws.Cell("C6").DataType);
                    Assert.Equal("G", ws.Cell("A8").GetString());
                }
            }
        }

        [Fact]
        public void Cells_CarrySpansStylesNumbersAndFormulas()
        {
            // The cell spans two columns, and SetRowSpan below makes it two rows deep. The merge
            // therefore covers A1:B2, and the next cell in the row starts at column C.
            var span = new Cell("Topo", 2, ExcelColorIndex.Yellow, HorizontalAlignment.Center, VerticalAlignment.Top, 14, true)
            {
                Bold = true,
                WrapText = true
            };
            span.SetRowSpan(2);

            using (var excel = new PrettyXLSX())
            {
                // Going by the checks below, the flag pair false/true stores "1250" as a number
                // with the euro format, and a format string stores "7" as the number 7 under
                // "0.0%". The pair true/false writes the text as a formula.
                excel.AddRow(new[]
                {
                    span,
                    new Cell("1250", 1, ExcelColorIndex.Automatic, HorizontalAlignment.General, false, true),
                    new Cell("7", 1, ExcelColorIndex.Automatic, HorizontalAlignment.General, "0.0%"),
                    new Cell("SUM(C1:D1)", 1, ExcelColorIndex.Automatic, HorizontalAlignment.General, true, false),
                    Plain("texto"),
                }, 0, 0);

                using (var wb = Saved(excel))
                {
                    var ws = wb.Worksheet(1);
                    var topo = ws.Cell("A1");
                    Assert.True(ws.Range("A1:B2").IsMerged());
                    Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), Fill(topo));
                    Assert.Equal(XLAlignmentHorizontalValues.Center, topo.Style.Alignment.Horizontal);
                    Assert.Equal(XLAlignmentVerticalValues.Top, topo.Style.Alignment.Vertical);
                    Assert.Equal(14, topo.Style.Font.FontSize);
                    Assert.True(topo.Style.Font.Bold);
                    Assert.True(topo.Style.Alignment.WrapText);
                    Assert.Equal(XLBorderStyleValues.Thin, topo.Style.Border.LeftBorder);

                    Assert.Equal(1250, ws.Cell("C1").GetDouble());
                    Assert.Equal("#,##0.00\\ _EUR", ws.Cell("C1").Style.NumberFormat.Format);
                    Assert.Equal(7, ws.Cell("D1").GetDouble());
                    Assert.Equal("0.0%", ws.Cell("D1").Style.NumberFormat.Format);
                    Assert.Equal("SUM(C1:D1)", ws.Cell("E1").FormulaA1);

                    var plain = ws.Cell("F1");
                    Assert.Equal("texto", plain.GetString());
                    Assert.Equal(XLFillPatternValues.None, plain.Style.Fill.PatternType);
                    // A plain cell keeps the defaults: no fill, bottom vertical alignment and font
                    // size 11.
                    Assert.Equal(XLAlignmentVerticalValues.Bottom, plain.Style.Alignment.Vertical);
                    Assert.Equal(11, plain.Style.Font.FontSize);
                }
            }
        }

        [Fact]
        public void Cells_KeepLeadingZerosAndReadNoThousandsSeparator()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // pt-BR uses a comma for decimals and a dot for thousands, which tests how text is
            // parsed into numbers. CurrentCulture is per thread, so the finally block restores it
            // to keep the change out of other tests.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            try
            {
                using (var excel = new PrettyXLSX())
                {
                    excel.AddRow(new[] { Plain("1.5"), Plain("1,5"), Plain("007") }, 0, 0);

                    using (var wb = Saved(excel))
                    {
                        var ws = wb.Worksheet(1);
                        // "1.5" is kept as text rather than read with a thousands dot, "1,5"
                        // becomes the number 1.5, and "007" keeps its leading zeros as text.
                        Assert.Equal("1.5", ws.Cell("A1").GetString());
                        Assert.Equal(1.5, ws.Cell("B1").GetDouble());
                        Assert.Equal("007", ws.Cell("C1").GetString());
                    }
                }
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Sheets_AreNamedAndAddedWithOrWithoutFormat()
        {
            var rows = new List<Cell[]>
            {
                new[] { new Cell("Total", 1, ExcelColorIndex.Green, HorizontalAlignment.Left), Plain("10") },
            };

            using (var excel = new PrettyXLSX())
            {
                // CreatSingleShet names the primary sheet. The AddRow call after the other sheets
                // are added still writes there, as the "capa" check shows.
                excel.CreatSingleShet("Resumo");
                excel.AddSheet(rows, "Dados", 10, 0);
                excel.AddShet(rows, "Outra", 10, 0);
                excel.AddSheetNoFormat(rows, "Bruto", 10, 1);
                excel.AddRow(new[] { Plain("capa") }, 10, 0);

                using (var wb = Saved(excel))
                {
                    Assert.Equal(new[] { "Resumo", "Dados", "Outra", "Bruto" }, wb.Worksheets.Select(w => w.Name));
                    Assert.Equal("capa", wb.Worksheet("Resumo").Cell("A1").GetString());

                    var dados = wb.Worksheet("Dados");
                    Assert.Equal("Total", dados.Cell("A1").GetString());
                    // A formatted sheet applies the Green fill and turns "10" into a number.
                    Assert.Equal(Color.FromArgb(153, 255, 153).ToArgb(), Fill(dados.Cell("A1")));
                    Assert.Equal(10, dados.Cell("B1").GetDouble());

                    // AddShet starts its rows at row 2 instead of row 1.
                    Assert.Equal("Total", wb.Worksheet("Outra").Cell("A2").GetString());

                    var bruto = wb.Worksheet("Bruto");
                    // AddSheetNoFormat honours the column offset of 1, so its data starts at B1.
                    // Like AddRowSemFormatacao, it applies no fill and keeps "10" as text.
                    Assert.Equal("Total", bruto.Cell("B1").GetString());
                    Assert.Equal(XLFillPatternValues.None, bruto.Cell("B1").Style.Fill.PatternType);
                    Assert.Equal(XLDataType.Text, bruto.Cell("C1").DataType);
                }
            }
        }

        [Fact]
        public void SheetNames_AreCleanedAndUsedNameIsSkipped()
        {
            using (var excel = new PrettyXLSX())
            {
                // The second AddSheet and the DataTable sheet both ask for the name "Dados" and
                // are skipped. The sheet therefore keeps only its first row.
                excel.AddSheet(new List<Cell[]> { new[] { Plain("primeira") } }, "Dados", 10, 0);
                excel.AddSheet(new List<Cell[]> { new[] { Plain("segunda") } }, "Dados", 10, 0);
                excel.AddShet(Produtos("Dados"), ExcelColorIndex.Grey25Percent, ExcelColorIndex.White);
                // Removing ':', '/', '[', ']', '*' and '?' leaves a 32-character name, which is
                // expected cut to its first 30 characters.
                excel.AddSheet(new List<Cell[]> { new[] { Plain("x") } }, "Vendas: 2024/25 [norte]*? e muito mais", 10, 0);

                using (var wb = Saved(excel))
                {
                    Assert.Equal(new[] { "Dados", "Vendas 202425 norte e muito ma" }, wb.Worksheets.Select(w => w.Name));
                    Assert.Equal("primeira", wb.Worksheet("Dados").Cell("A1").GetString());
                    Assert.Equal(1, wb.Worksheet("Dados").LastRowUsed().RowNumber());
                }
            }
        }

        [Fact]
        public void DataTableSheets_HaveColouredHeaderAndAlternatingRows()
        {
            using (var excel = new PrettyXLSX())
            {
                // A DataTable with an empty name gets the sheet name "Nova folha". The header row
                // takes the first colour, and the data rows alternate: the first and third data
                // rows stay unfilled while the second, row 3, is filled.
                excel.AddSheets(new List<DataTable> { Produtos("Produtos"), Produtos("") },
                    ExcelColorIndex.Grey25Percent, ExcelColorIndex.LightBlue, true);

                using (var wb = Saved(excel))
                {
                    Assert.Equal(new[] { "Produtos", "Nova folha" }, wb.Worksheets.Select(w => w.Name));
                    var ws = wb.Worksheet("Produtos");
                    Assert.Equal("Produto", ws.Cell("A1").GetString());
                    Assert.Equal(Color.FromArgb(192, 192, 192).ToArgb(), Fill(ws.Cell("B1")));
                    Assert.Equal("Caneta", ws.Cell("A2").GetString());
                    Assert.Equal("120", ws.Cell("B2").GetString());
                    Assert.Equal(XLFillPatternValues.None, ws.Cell("A2").Style.Fill.PatternType);
                    Assert.Equal(Color.FromArgb(235, 240, 243).ToArgb(), Fill(ws.Cell("B3")));
                    Assert.Equal(XLFillPatternValues.None, ws.Cell("A4").Style.Fill.PatternType);
                }
            }
        }

        [Fact]
        public void AddTable_CreatesStyledBandedTableAndReturnsItsRange()
        {
            using (var excel = new PrettyXLSX())
            {
                // Start row 3, column 2, with a header plus three data rows over two columns,
                // gives the one-based range rows 3 to 6 and columns 2 to 3, which is B3:C6.
                var range = excel.AddTable(Produtos("Produtos"), 3, 2, TableStyleType.Light9);

                Assert.Equal((3, 2, 6, 3), (range.StartRowIndex, range.StartColumnIndex, range.EndRowIndex, range.EndColumnIndex));
                using (var wb = Saved(excel))
                {
                    var table = wb.Worksheet(1).Tables.Single();
                    Assert.Equal("B3:C6", table.RangeAddress.ToString());
                    Assert.Equal(XLTableTheme.TableStyleLight9, table.Theme);
                    Assert.True(table.ShowRowStripes);
                    Assert.True(table.ShowColumnStripes);
                    Assert.Equal(new[] { "Produto", "Stock" }, table.Fields.Select(f => f.Name));
                    Assert.Equal("Lápis", wb.Worksheet(1).Cell("B6").GetString());
                }
            }
        }

        [Fact]
        public void SetCellValueWithSpan_MergesCentredOrWithNamedStyle()
        {
            using (var excel = new PrettyXLSX())
            {
                // The arguments are row, column, value, row span and column span. The first call
                // merges one row by three columns, A1:C1, centred by the final flag. The second
                // merges two by two from A3, giving A3:B4, with the Good named style and right
                // alignment.
                excel.SetCellValueWithSpan(1, 1, "Título", 1, 3, true);
                excel.SetCellValueWithSpan(3, 1, "Bom", 2, 2, NamedCellStyle.Good, HorizontalAlignment.Right);

                using (var wb = Saved(excel))
                {
                    var ws = wb.Worksheet(1);
                    Assert.True(ws.Range("A1:C1").IsMerged());
                    Assert.Equal("Título", ws.Cell("A1").GetString());
                    Assert.Equal(XLAlignmentHorizontalValues.Center, ws.Cell("A1").Style.Alignment.Horizontal);
                    Assert.True(ws.Range("A3:B4").IsMerged());
                    Assert.Equal(Color.FromArgb(198, 239, 206).ToArgb(), Fill(ws.Cell("A3")));
                    Assert.Equal(XLAlignmentHorizontalValues.Right, ws.Cell("A3").Style.Alignment.Horizontal);
                }
            }
        }

        // Three sheets with the same long text in A1; "Um" is the primary sheet, "Tres" the current one.
        private static XLWorkbook ThreeSheets(System.Action<PrettyXLSX> size)
        {
            var longo = new[] { Plain("um texto bastante comprido para a coluna") };
            using (var excel = new PrettyXLSX())
            {
                excel.CreatSingleShet("Um");
                excel.AddRow(longo, 10, 0);
                excel.AddSheet(new List<Cell[]> { longo }, "Dois", 10, 0);
                excel.AddSheet(new List<Cell[]> { longo }, "Tres", 10, 0);
                // The sizing call runs after all three sheets are filled and before saving, so it
                // sees their contents.
                size(excel);
                return Saved(excel);
            }
        }

        private static double Width(XLWorkbook wb, string sheet) => wb.Worksheet(sheet).Column(1).Width;

        [Fact]
        public void Columns_TakeSetWidthOrFitTheirContents()
        {
            // The column index is zero-based and the width is given in 1/256 of a character. Index
            // 1 with 20*256 therefore gives column B a width of 20 on the primary sheet "Um".
            using (var wb = ThreeSheets(e => e.SetColumnSize(1, 20 * 256)))
                Assert.Equal(20, wb.Worksheet("Um").Column(2).Width);

            // Fitting the current sheet widens only "Tres", the last sheet added, while "Um" and
            // "Dois" keep equal default widths.
            using (var wb = ThreeSheets(e => e.AutoSizeColumnsCurrentSheet()))
            {
                Assert.True(Width(wb, "Tres") > Width(wb, "Dois"));
                Assert.Equal(Width(wb, "Um"), Width(wb, "Dois"));
            }

            // After SelectFirstSheet, fitting changes only the selected sheet "Um", leaving "Dois"
            // and "Tres" equal.
            using (var wb = ThreeSheets(e => { e.SelectFirstSheet(); e.AutoFitAllSheetColumns(); }))
            {
                Assert.True(Width(wb, "Um") > Width(wb, "Dois"));
                Assert.Equal(Width(wb, "Tres"), Width(wb, "Dois"));
            }

            // AutoSizeColumns fits every sheet: all three widths match each other and exceed the
            // width in a copy that was not sized.
            using (var wb = ThreeSheets(e => e.AutoSizeColumns()))
            using (var plain = ThreeSheets(e => { }))
            {
                Assert.True(Width(wb, "Um") > Width(plain, "Um"));
                Assert.Equal(Width(wb, "Um"), Width(wb, "Dois"));
                Assert.Equal(Width(wb, "Um"), Width(wb, "Tres"));
            }
        }

        [Fact]
        public void Workbook_IsGivenAsStream()
        {
            using (var excel = new PrettyXLSX())
            {
                excel.AddRow(new[] { Plain("olá") }, 10, 0);
                excel.AddSheet(new List<Cell[]> { new[] { Plain("segunda") } }, "Outra", 10, 0);

                var stream = excel.AsStream();
                // The stream comes back rewound to position 0, so ClosedXML can read it without
                // seeking first.
                Assert.Equal(0, stream.Position);
                using (var wb = new XLWorkbook(stream))
                {
                    Assert.Equal("olá", wb.Worksheet(1).Cell("A1").GetString());
                    Assert.Equal("segunda", wb.Worksheet("Outra").Cell("A1").GetString());
                }
            }
        }
    }
}
