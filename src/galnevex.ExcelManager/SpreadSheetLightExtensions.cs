using SpreadsheetLight;
using System.Data;
using System.IO;

namespace galnevex.ExcelManager
{
    /// <summary>
    /// Extensions for SpreadSheetLight documents.
    /// </summary>
    public static class SpreadSheetLightExtensions
    {
        /// <summary>
        /// Return a byte array representing the current sl document exactly as you want it to be.
        /// </summary>
        public static byte[] AsByteArray(this SLDocument sl)
        {
            using (var stream = new MemoryStream())
            {
                sl.SaveAs(stream);
                // ToArray copies the whole buffer whatever the current position, so no rewind is
                // needed here.
                return stream.ToArray();
            }
        }

        public static Stream AsStream(this SLDocument sl)
        {
            var stream = new MemoryStream();
            sl.SaveAs(stream);
            // Rewound so the caller reads from the start. The caller owns the stream and must
            // dispose it.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Adds a table, the row/columnIndex is the upper left corner of the headers. Column names use DataTable's column names. The use of a DataTable allows us to import from a CSV for example.
        /// </summary>
        /// <returns>The table just added</returns>
        public static SLCellPointRange AddTable(this SLDocument sl, DataTable dt, int rowIndex, int colIndex, SLTableStyleTypeValues tableStyle)
        {
            // We need to import the data first, including column headers. The column headers will be used by the table constructor.
            // Add the columns headers with the autofilter. They have to line up exactly with the cell ranges.
            // Why + 1? because the first row are the column headers!
            SLImportFunctions.ImportDataTable(sl, rowIndex, colIndex, dt, true);
            // With rowIndex 2 and three data rows, the header sits in row 2 and the data fills
            // rows 3 to 5, so maxRow is 5.
            var maxRow = rowIndex + dt.Rows.Count + 1 - 1; // Why + 1 and then - 1? because the rowIndex is moved down by the column headers
            // With colIndex 1 and four columns, the table spans columns 1 to 4.
            var maxCol = colIndex + dt.Columns.Count - 1;
            var table = sl.CreateTable(rowIndex, colIndex, maxRow, maxCol);
            table.SetTableStyle(tableStyle);
            table.HasBandedColumns = true;
            table.HasBandedRows = true;
            sl.InsertTable(table);
            return new SLCellPointRange(rowIndex, colIndex, maxRow, maxCol);
        }

        public static void SetCellValueWithSpan(this SLDocument sl, int rowIndex, int colIndex, string data, int rowSpan, int colspan, bool centerText)
        {
            var style = sl.GetCellStyle(rowIndex, colIndex);
            if (centerText)
            {
                // This replaces the whole alignment from the existing cell style, not just its
                // horizontal part.
                style.Alignment = new SLAlignment() { Horizontal = DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Center };
            }
            SetCellValueWithSpan(sl, rowIndex, colIndex, data, rowSpan, colspan, style);
        }

        public static void SetCellValueWithSpan(this SLDocument sl, int rowIndex, int colIndex, string data, int rowSpan, int colspan, SLNamedCellStyleValues slStyle)
        {
            var style = sl.GetCellStyle(rowIndex, colIndex);
            style.ApplyNamedCellStyle(slStyle);
            SetCellValueWithSpan(sl, rowIndex, colIndex, data, rowSpan, colspan, style);
        }

        public static void SetCellValueWithSpan(this SLDocument sl, int rowIndex, int colIndex, string data, int rowSpan, int colspan, SLStyle slStyle)
        {
            sl.SetCellValue(rowIndex, colIndex, data);
            sl.SetCellStyle(rowIndex, colIndex, slStyle);
            // A span of zero or less is treated as one, so the merge covers only the anchor cell.
            // A rowSpan of 3 at row 5 merges rows 5 to 7.
            var maxRow = rowSpan > 0 ? rowIndex + (rowSpan - 1) : rowIndex;
            var maxCol = colspan > 0 ? colIndex + (colspan - 1) : colIndex;
            sl.MergeWorksheetCells(rowIndex, colIndex, maxRow, maxCol, slStyle);
        }
    }
}
