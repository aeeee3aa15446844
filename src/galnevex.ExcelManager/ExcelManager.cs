/*
 * Fills a spreadsheet template with rows of arbitrary objects and defines the shared constants and
 * enums that the PrettyXLSX wrapper uses for colours, alignment, table themes and named styles.
 * FillExcel opens the template through PrettyXLSX. It clears every row below the header, writes
 * each inner list as one centred row, and returns the saved workbook bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace galnevex.ExcelManager
{
    public static class Utils
    {
        /// <summary>
        /// Deletes from the last used row down to 2 so that row 1 (the header) survives. Going
        /// bottom-up matters because deleting a row shifts the rows below it up. An empty sheet
        /// returns 0, and a header-only sheet returns 1, so in both cases nothing is deleted.
        /// </summary>
        public static byte[] FillExcel(List<List<Object>> info, Stream file)
        {
            using (var _pck = new PrettyXLSX(file))
            {
                var lastRowNum = _pck.GetLastRowNum();
                for (var i = lastRowNum; i >= 2; i--)
                    _pck.DeleteRow(i);

                // AddRow's rowIndex overload writes to rowIndex + 1, so starting at 1 puts the
                // first data row on sheet row 2, right under the header.
                int currentRow = 1;
                foreach (var itemRow in info)
                {
                    // Null objects become empty strings; every other value goes through ToString.
                    // The text is later parsed back into an int or double by ApplyCellValue, so
                    // "42" lands as a number and "007" stays text. The constructor leaves FontSize
                    // at 0, so the 10 passed to AddRow is the size used.
                    var row = itemRow.Select(obj => new PrettyXLSX.Cell(
                        obj?.ToString() ?? string.Empty, 1,
                        ExcelColorIndex.Automatic, HorizontalAlignment.Center)).ToArray();

                    _pck.AddRow(row, 10, 0, currentRow);
                    currentRow++;
                }

                return _pck.AsByteArray();
            }
        }

        // Validates that a path does not contain path-traversal segments
        internal static void CheckPath(string path)
        {
            // The check is a plain substring test, so any path containing two consecutive dots is
            // rejected, not only "../" segments.
            if (path == null || path.Contains(".."))
                throw new ArgumentException("Caminho inválido.");
        }
    }

    /// <summary>
    /// Automatic is the "no colour" sentinel: the style code skips fills for it, and it has no
    /// entry in PrettyXLSX.ColorMap. Only indices present in that map ever produce a background
    /// fill.
    /// </summary>
    public static class ExcelColorIndex
    {
        public const short Automatic  = 64;
        public const short Black      = 8;
        public const short White      = 9;
        public const short Red        = 10;
        public const short Blue       = 12;
        public const short Yellow     = 13;
        public const short Pink       = 14;
        public const short Green      = 17;
        public const short Violet     = 20;
        public const short Grey25Percent = 31;
        public const short Grey40Percent = 55;
        public const short Grey50Percent = 23;
        public const short LightGreen = 35;
        public const short LightBlue  = 48;
        public const short Orange     = 53;
        public const short BlueGrey   = 54;
        public const short SeaGreen   = 57;
        public const short Indigo     = 62;
    }

    /// <summary>
    /// General is treated as "leave alignment untouched" by the style code; the other values are
    /// converted by EnumsMappers.MapHAlignment before being applied.
    /// </summary>
    public enum HorizontalAlignment
    {
        General         = 0,
        Left            = 1,
        Center          = 2,
        Right           = 3,
        Fill            = 4,
        Justify         = 5,
        CenterSelection = 6,
        Distributed     = 7
    }

    /// <summary>
    /// Bottom is treated as the default and is never written to a cell style; other values go
    /// through EnumsMappers.MapVAlignment.
    /// </summary>
    public enum VerticalAlignment
    {
        Bottom          = 0,
        Top             = 1,
        Center          = 2,
        Justify         = 3,
        Distributed     = 4
    }

    /// <summary>
    /// Converted to a ClosedXML table theme by EnumsMappers.MapTableStyleType when AddTable creates
    /// a table.
    /// </summary>
    public enum TableStyleType
    {
        Light1, Light2, Light3, Light4, Light5, Light6, Light7,
        Light8, Light9, Light10, Light11, Light12, Light13, Light14,
        Light15, Light16, Light17, Light18, Light19, Light20, Light21,
        Medium1, Medium2, Medium3, Medium4, Medium5, Medium6, Medium7,
        Medium8, Medium9, Medium10, Medium11, Medium12, Medium13, Medium14,
        Medium15, Medium16, Medium17, Medium18, Medium19, Medium20, Medium21,
        Medium22, Medium23, Medium24, Medium25, Medium26, Medium27, Medium28,
        Dark1, Dark2, Dark3, Dark4, Dark5, Dark6,
        Dark7, Dark8, Dark9, Dark10, Dark11
    }

    /// <summary>
    /// Applied through EnumsMappers.ApplyNamedCellStyle by the SetCellValueWithSpan overload that
    /// takes a named style.
    /// </summary>
    public enum NamedCellStyle
    {
        Normal,
        Bad, Good, Neutral, Calculation, CheckCell,
        ExplanatoryText, Input,
        LinkedCell, Note, Output, WarningText,
        Heading1, Heading2, Heading3, Heading4, Title, Total,
        Accent1, Accent1Percentage20, Accent1Percentage40, Accent1Percentage60,
        Accent2, Accent2Percentage20, Accent2Percentage40, Accent2Percentage60,
        Accent3, Accent3Percentage20, Accent3Percentage40, Accent3Percentage60,
        Accent4, Accent4Percentage20, Accent4Percentage40, Accent4Percentage60,
        Accent5, Accent5Percentage20, Accent5Percentage40, Accent5Percentage60,
        Accent6, Accent6Percentage20, Accent6Percentage40, Accent6Percentage60,
        Comma, Comma0, Currency, Currency0, Percentage
    }
}
