/*
 * Writes a DataTable onto a ClosedXML worksheet at a one-based position, with the optional header
 * row on top and the rows below it. Both header and data ranges have wrap-text switched off.
 * AddTable relies on this layout when it sizes its table range.
 */
using ClosedXML.Excel;
using System;
using System.Data;

namespace galnevex.ExcelManager
{
    static class SLImportFunctions
    {
        public static void ImportDataTable(this IXLWorksheet ws, int RowIndex, int ColumnIndex, DataTable Data, bool IncludeHeader)
        {
            if (Data == null) return;

            int startingRow = RowIndex;

            if (IncludeHeader)
            {
                // With no columns the header still gets ten placeholder names instead of being
                // skipped.
                int colCount = Data.Columns.Count > 0 ? Data.Columns.Count : 10;
                for (int c = 0; c < colCount; c++)
                    ws.Cell(RowIndex, ColumnIndex + c).Value = Data.Columns.Count > 0 ? Data.Columns[c].ColumnName : $"Column{c + 1}";

                if (colCount > 0)
                    ws.Range(RowIndex, ColumnIndex, RowIndex, ColumnIndex + colCount - 1).Style.Alignment.WrapText = false;

                startingRow = RowIndex + 1;
            }

            // Data is inserted only when the table has both columns and rows, so an empty table
            // produces just the header.
            if (Data.Columns.Count > 0 && Data.Rows.Count > 0)
            {
                var startCell = ws.Cell(startingRow, ColumnIndex);
                startCell.InsertData(Data);
                int endRow = startingRow + Data.Rows.Count - 1;
                int endCol = ColumnIndex + Data.Columns.Count - 1;
                ws.Range(startingRow, ColumnIndex, endRow, endCol).Style.Alignment.WrapText = false;
            }
        }
    }
}
