using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace galnevex.ExcelManager
{
    public static class Utils
    {
        public static byte[] FillExcel(List<List<Object>> info, Stream file)
        {
            using (var _pck = new PrettyXLSX(file))
            {
                var lastRowNum = _pck.GetLastRowNum();
                for (var i = lastRowNum; i >= 2; i--)
                    _pck.DeleteRow(i);

                int currentRow = 1;
                foreach (var itemRow in info)
                {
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
            if (path == null || path.Contains(".."))
                throw new ArgumentException("Caminho inválido.");
        }
    }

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
