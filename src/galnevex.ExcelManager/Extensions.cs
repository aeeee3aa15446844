/*
 * Converts between DataTables and Excel workbooks. ToExcel builds a one-sheet workbook with
 * ClosedXML and returns its bytes, while the ExportTo* methods read a workbook with
 * ExcelDataReader into a DataSet and pick tables from it. Path overloads open the file read-only
 * and pass the stream on, and the stream overloads dispose that stream once reading ends. String
 * helpers strip substrings or characters from text.
 */
using ClosedXML.Excel;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace galnevex.ExcelManager
{
    public static class Extensions
    {
        public static byte[] ToExcel(this DataTable dt, int rowIndex = 1, int columnIndex = 1, bool includeHeader = true, string tituloPrimeiraLinha = "")
        {
            int startRow = rowIndex;
            using (XLWorkbook wb = new XLWorkbook())
            {
                var importWorksheet = wb.Worksheets.Add("Sheet1");
                importWorksheet.Style.Alignment.WrapText = false;
                if (!string.IsNullOrWhiteSpace(tituloPrimeiraLinha))
                {
                    // The title always goes in cell (1,1) and is merged across as many columns as
                    // the table has, whatever rowIndex and columnIndex are.
                    var cell = importWorksheet.Cell(1, 1);
                    cell.Value = tituloPrimeiraLinha;

                    cell.Style.Font.FontSize = 13;
                    cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    importWorksheet.Range(1, 1, 1, dt.Columns.Count).Merge();
                    // Leaves a blank row under the title, so rowIndex 1 puts the table at row 3.
                    startRow += 2;
                }
                importWorksheet.ImportDataTable(startRow, columnIndex, dt, includeHeader);
                if (includeHeader)
                {
                    // The header row spans the table's width, so columnIndex 2 with three columns
                    // centres columns 2 to 4.
                    importWorksheet.Range(startRow, columnIndex, startRow, columnIndex + dt.Columns.Count - 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                }
                return wb.AsByteArray();
            }
        }

        public static string TryGetString(this IExcelDataReader reader, int index, string replacer = "")
        {
            var value = reader.GetValue(index)?.ToString();
            // A null cell or one holding only whitespace yields the replacer.
            if (string.IsNullOrWhiteSpace(value))
                return replacer;
            else
                return value;
        }

        public static DataSet ExportToDataSet(string excelPath, bool useHeaderRow = true)
        {
            return ExportToDataSet(OpenFile(excelPath), useHeaderRow);
        }

        public static DataSet ExportToDataSet(Stream stream, bool useHeaderRow = true)
        {
            // Registers code-page encodings, which ExcelDataReader needs to read older binary
            // workbooks on .NET Core. This runs on every call.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // The caller's stream is disposed here, so it cannot be read again afterwards.
            using (stream)
            {
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    return reader.AsDataSet(new ExcelDataSetConfiguration
                    {
                        ConfigureDataTable = (tableReader) => new ExcelDataTableConfiguration
                        {
                            UseHeaderRow = useHeaderRow
                        },
                        UseColumnDataType = true
                    });
                }
            }
        }

        public static List<DataTable> ExportToDataTables(Stream stream, bool useHeaderRow = true)
        {
            var ds = ExportToDataSet(stream, useHeaderRow);
            return ds.Tables.Cast<DataTable>().ToList();
        }

        public static DataTable ExportFirstSheetToDataTable(Stream stream, bool useHeaderRow = true)
        {
            var tables = ExportToDataTables(stream, useHeaderRow);
            // Returns null when the workbook has no sheets.
            return tables.FirstOrDefault();
        }

        public static DataTable ExportFirstSheetToDataTable(string excelPath, bool useHeaderRow = true)
        {
            return ExportFirstSheetToDataTable(OpenFile(excelPath), useHeaderRow);
        }

        public static DataTable ExportSheetToDataTable(Stream stream, string sheetname, bool useHeaderRow = true)
        {
            var ds = ExportToDataSet(stream, useHeaderRow);
            // The indexer returns null when no sheet has this name.
            return ds.Tables[sheetname];
        }

        public static DataTable ExportSheetToDataTable(string excelPath, string sheetname, bool useHeaderRow = true)
        {
            return ExportSheetToDataTable(OpenFile(excelPath), sheetname, useHeaderRow);
        }

        private static Stream OpenFile(string path)
        {
            Utils.CheckPath(path);
            return File.Open(path, FileMode.Open, FileAccess.Read);
        }
        
        public static string RemovePieces(this string value, IEnumerable<string> pieces)
        {
            var retorno = value;

            foreach (var item in pieces)
                retorno = retorno.Replace(item, "");

            return retorno;
        }

        public static string RemovePieces(this string value, IEnumerable<char> pieces)
        {
            return value.RemovePieces(pieces.Select(c => c.ToString()));
        }
    }
}
