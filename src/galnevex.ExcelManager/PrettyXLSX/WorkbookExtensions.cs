/*
 * Serialises a ClosedXML workbook to a byte array or to a rewound MemoryStream, first normalising
 * the Author and LastModifiedBy properties.
 */
using ClosedXML.Excel;
using System.IO;

namespace galnevex.ExcelManager
{
    static class WorkbookExtensions
    {
        internal static byte[] AsByteArray(this XLWorkbook wb)
        {
            SafeSetProperties(wb);
            using (var ms = new MemoryStream())
            {
                wb.SaveAs(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Unlike AsByteArray, the stream is not disposed here; it is left at position 0 for the
        /// caller to read and dispose.
        /// </summary>
        internal static Stream AsStream(this XLWorkbook wb)
        {
            SafeSetProperties(wb);
            var ms = new MemoryStream();
            wb.SaveAs(ms);
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        // Ensures the document properties have non-null string fields before the workbook is saved.
        private static void SafeSetProperties(XLWorkbook wb)
        {
            // Any exception from reading or setting the properties is swallowed, so saving still
            // goes ahead.
            try
            {
                if (string.IsNullOrEmpty(wb.Properties.Author))
                    wb.Properties.Author = string.Empty;
                if (string.IsNullOrEmpty(wb.Properties.LastModifiedBy))
                    wb.Properties.LastModifiedBy = string.Empty;
            }
            catch { }
        }
    }
}
