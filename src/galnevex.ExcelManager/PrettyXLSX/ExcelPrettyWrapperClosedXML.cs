/*
 * Wraps a ClosedXML workbook so callers can build or refill sheets from arrays of Cell objects or
 * from DataTables. Every write goes to _currentWorksheet. Row-level methods first call
 * SelectPrimarySheet to re-point it at the sheet named in _primarySheetName, while sheet-creating
 * methods re-point it through AddOrRenameWorksheet. Cell text passes through ApplyCellValue, which
 * chooses formula, number or text, and then through ApplyStyleToCell, which turns colour indices
 * into fills via the static XLColor cache. Most public row and column arguments are zero-based and
 * get +1 here, but AddTable and SetCellValueWithSpan take ClosedXML's one-based positions
 * directly.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;


namespace galnevex.ExcelManager
{
   

    public class PrettyXLSX: IDisposable
    {
        /// <summary>
        /// Makes Dispose idempotent, so a second call does not dispose the workbook again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Owned by this instance and released in Dispose; AsByteArray and AsStream serialise it.
        /// </summary>
        private XLWorkbook _workbook;
        /// <summary>
        /// Target of every cell write. It can be null only after the stream constructor finds no
        /// sheet, in which case SelectPrimarySheet adds one.
        /// </summary>
        private IXLWorksheet _currentWorksheet;

        // Persists the active sheet name across method calls.
        // The sheet is looked up by name on every call instead of caching an object reference.
        private string _primarySheetName;

        // Map SpreadsheetLight color indices to System.Drawing.Color
        internal static readonly Dictionary<Int16, Color> ColorMap = new Dictionary<Int16, Color>
        {
            {ExcelColorIndex.White, Color.FromArgb(255,255,255)},
            {ExcelColorIndex.Red, Color.FromArgb(255,51,51)},
            {ExcelColorIndex.Blue, Color.FromArgb(102,178,255)},
            {ExcelColorIndex.Yellow, Color.FromArgb(255,255,0)},
            {ExcelColorIndex.Pink, Color.FromArgb(255,153,153)},
            {ExcelColorIndex.Green, Color.FromArgb(153,255,153)},
            {ExcelColorIndex.Violet, Color.FromArgb(204,153,255)},
            {ExcelColorIndex.Grey25Percent, Color.FromArgb(192,192,192)},
            {ExcelColorIndex.Grey50Percent, Color.FromArgb(128,128,128)},
            {ExcelColorIndex.LightGreen, Color.FromArgb(204,226,198)},
            {ExcelColorIndex.LightBlue, Color.FromArgb(235,240,243)},
            {ExcelColorIndex.Orange, Color.FromArgb(204,102,0)},
            {ExcelColorIndex.BlueGrey, Color.FromArgb(128,128,128)},
            {ExcelColorIndex.Grey40Percent, Color.FromArgb(153,153,153)},
            {ExcelColorIndex.SeaGreen, Color.FromArgb(204,255,204)},
            {ExcelColorIndex.Indigo, Color.FromArgb(153,76,0)},
            {ExcelColorIndex.Black, Color.FromArgb(0,0,0)}
        };

        // Pre-computed XLColor cache — converts System.Drawing.Color → XLColor once per unique color
        // instead of per-cell.
        internal static readonly Dictionary<Int16, XLColor> XLColorCache;

        /// <summary>
        /// Runs before any instance exists and copies every ColorMap entry into an XLColor. Because
        /// the keys match ColorMap exactly, an index missing there (such as Automatic) has no cache
        /// entry and therefore never gets a fill.
        /// </summary>
        static PrettyXLSX()
        {
            XLColorCache = new Dictionary<Int16, XLColor>(ColorMap.Count);
            foreach (var kvp in ColorMap)
                XLColorCache[kvp.Key] = XLColor.FromArgb(kvp.Value.R, kvp.Value.G, kvp.Value.B);
        }



        #region Constructors / Initializers

        /// <summary>
        /// Starts with a single "Sheet1". AddOrRenameWorksheet renames it, instead of adding a
        /// second sheet, as long as it stays empty.
        /// </summary>
        public PrettyXLSX()
        {
            _workbook = new XLWorkbook();
            _currentWorksheet = _workbook.Worksheets.Add("Sheet1");
            InitWorksheet(_currentWorksheet);
            _primarySheetName = _currentWorksheet.Name;
        }

        /// <summary>
        /// Adopts the first existing sheet as the primary one. InitWorksheet is not called here, so
        /// the loaded sheets keep their own wrap-text setting.
        /// </summary>
        public PrettyXLSX(Stream stream)
        {
            _workbook = new XLWorkbook(stream);
            _currentWorksheet = _workbook.Worksheets.FirstOrDefault();
            if (_currentWorksheet != null)
                _primarySheetName = _currentWorksheet.Name;
        }

        // Characters that Excel forbids in sheet names
        private static readonly char[] _invalidSheetNameChars = new[] { '*', ':', '/', '?', ']', '[', '\\' };

        /// <summary>
        /// Null or whitespace names come back unchanged, as do names that become whitespace after
        /// stripping. Otherwise the result is cut to its first 30 characters; for example, a
        /// 35-character name keeps characters 1–30.
        /// </summary>
        internal static string ToSafeSheetName(string originalName)
        {
            if (string.IsNullOrWhiteSpace(originalName)) return originalName;

            // Remove the forbidden characters
            string stripped = originalName.RemovePieces(_invalidSheetNameChars);
            if (string.IsNullOrWhiteSpace(stripped)) return stripped;

            if (stripped.Length > 30) return stripped.Substring(0, 30);
            return stripped;
        }

        /// <summary>
        /// _primarySheetName is set even when a sheet of that name already existed and nothing was
        /// added. Later row writes then go to that existing sheet.
        /// </summary>
        public void CreatSingleShet(string shetName)
        {
            var safeName = ToSafeSheetName(shetName);
            AddOrRenameWorksheet(safeName);
            _primarySheetName = safeName;
        }


        #endregion

        #region Rows / Sheets
        /// <summary>
        /// Returns 0 when the primary sheet has no used rows.
        /// </summary>
        internal int GetLastRowNum()
        {
            SelectPrimarySheet();
            var lastRow = _currentWorksheet.LastRowUsed();
            return lastRow != null ? lastRow.RowNumber() : 0;
        }

        internal void DeleteRow(int rowIndex)
        {
            SelectPrimarySheet();
            _currentWorksheet.Row(rowIndex).Delete();
        }

        /// <summary>
        /// Appends after the last used row, or at row 1 on an empty sheet. collbegin is zero-based,
        /// so 0 starts in column A.
        /// </summary>
        public void AddRow(Cell[] celulas, int fontSize, int collbegin)
        {
            SelectPrimarySheet();
            var lastRow = _currentWorksheet.LastRowUsed();
            int rowIndex = lastRow != null ? lastRow.RowNumber() + 1 : 1;
            WriteRow(rowIndex, celulas, fontSize, collbegin);
        }

        /// <summary>
        /// rowIndex is zero-based: passing 1 writes to sheet row 2. Cells already present in that
        /// row are overwritten only where the new cells land.
        /// </summary>
        public void AddRow(Cell[] celulas, int fontSize, int collbegin, int rowIndex)
        {
            SelectPrimarySheet();
            WriteRow(rowIndex + 1, celulas, fontSize, collbegin);
        }

        /// <summary>
        /// Behaves exactly like the positional AddRow overload, writing to rowIndex + 1 on the
        /// primary sheet.
        /// </summary>
        public void AddCellsExistingRow(Cell[] celulas, int fontSize, int collbegin, int rowIndex)
        {
            SelectPrimarySheet();
            WriteRow(rowIndex + 1, celulas, fontSize, collbegin);
        }

        /// <summary>
        /// Stores every value as a raw string with no number parsing and no styling, so "42" stays
        /// text. Spans are still merged, and the column advances by each CollSpan.
        /// </summary>
        public void AddRowSemFormatacao(Cell[] celulas, int fontSize, int collbegin)
        {
            SelectPrimarySheet();
            var lastRow = _currentWorksheet.LastRowUsed();
            int rowIndex = lastRow != null ? lastRow.RowNumber() + 1 : 1;
            int cellIndex = collbegin + 1;
            foreach (var cell in celulas)
            {
                _currentWorksheet.Cell(rowIndex, cellIndex).Value = cell.Value ?? string.Empty;
                if (cell.CollSpan > 1 || cell.RowSpan > 1)
                {
                    int endRow = rowIndex + (cell.RowSpan > 1 ? cell.RowSpan - 1 : 0);
                    int endCol = cellIndex + (cell.CollSpan > 1 ? cell.CollSpan - 1 : 0);
                    _currentWorksheet.Range(rowIndex, cellIndex, endRow, endCol).Merge();
                }
                cellIndex += cell.CollSpan > 0 ? cell.CollSpan : 1;
            }
        }

        /// <summary>
        /// Starts writing at sheet row 2, leaving row 1 empty, whereas AddSheet without a start row
        /// begins at row 1.
        /// </summary>
        public void AddShet(List<Cell[]> celulas, string shetName, int fontSize, int collbegin)
        {
            AddSheet(celulas, shetName, fontSize, collbegin, 1);
        }
        public void AddSheet(List<Cell[]> celulas, string shetName, int fontSize, int collbegin)
        {
            AddSheet(celulas, shetName, fontSize, collbegin, 0);
        }
        /// <summary>
        /// If a sheet with the sanitised name already exists, nothing is written and no error is
        /// raised. _primarySheetName is not changed, so later AddRow calls still target the primary
        /// sheet. Column example: with collbegin 0 and cells spanning 2 and 1, the first cell
        /// merges A:B and the second lands in C.
        /// </summary>
        public void AddSheet(List<Cell[]> celulas, string shetName, int fontSize, int collbegin, int startRowIndex)
        {
            var safeName = ToSafeSheetName(shetName);
            if (!AddOrRenameWorksheet(safeName)) return;

            int rowIndex = startRowIndex + 1;
            foreach (var row in celulas)
            {
                int colIndex = collbegin + 1;
                foreach (var cell in row)
                {
                    ApplyCellValue(_currentWorksheet, rowIndex, colIndex, cell, fontSize);
                    if (cell.CollSpan > 1 || cell.RowSpan > 1)
                    {
                        int endRow = rowIndex + (cell.RowSpan > 1 ? cell.RowSpan - 1 : 0);
                        int endCol = colIndex + (cell.CollSpan > 1 ? cell.CollSpan - 1 : 0);
                        _currentWorksheet.Range(rowIndex, colIndex, endRow, endCol).Merge();
                    }
                    colIndex += cell.CollSpan > 0 ? cell.CollSpan : 1;
                }
                rowIndex++;
            }
        }

        /// <summary>
        /// Writes raw strings starting at row 1 and advances columns by CollSpan, but never merges,
        /// so spanned columns are simply left blank.
        /// </summary>
        public void AddSheetNoFormat(List<Cell[]> celulas, string shetName, int fontSize, int collbegin)
        {
            var safeName = ToSafeSheetName(shetName);
            if (!AddOrRenameWorksheet(safeName)) return;

            int rowIndex = 1;
            foreach (var row in celulas)
            {
                int colIndex = collbegin + 1;
                foreach (var cell in row)
                {
                    _currentWorksheet.Cell(rowIndex, colIndex).Value = cell.Value ?? string.Empty;
                    colIndex += cell.CollSpan > 0 ? cell.CollSpan : 1;
                }
                rowIndex++;
            }
        }

        /// <summary>
        /// Each table becomes its own sheet named after its TableName. A table whose sanitised name
        /// matches an existing sheet is skipped silently.
        /// </summary>
        public void AddSheets(List<DataTable> dts, Int16 headerRowColorIndex = ExcelColorIndex.Grey25Percent, Int16 alternateRowColorIndex = ExcelColorIndex.White, bool withAltColor = false)
        {
            foreach (var item in dts)
            {
                AddShet(item, headerRowColorIndex, alternateRowColorIndex, withAltColor);
            }
        }

        /// <summary>
        /// Unnamed tables get a fixed fallback name, so a second unnamed table collides with the
        /// first and is skipped.
        /// </summary>
        public void AddShet(DataTable dt, Int16 headerRowColorIndex, Int16 alternateRowColorIndex, bool withAltColor = true)
        {
            AddShet(dt, headerRowColorIndex, alternateRowColorIndex, string.IsNullOrWhiteSpace(dt.TableName) ? "Nova folha" : dt.TableName, withAltColor);
        }

        /// <summary>
        /// Column names go in row 1, styled with the header colour and font size 10 unless the
        /// colour is Automatic. Data starts at row 2 and every value is written as text; DBNull
        /// becomes an empty string. With alternate colouring, count 2 falls on sheet row 3, so rows
        /// 3, 5, 7… are tinted. Used columns are autofitted at the end.
        /// </summary>
        public void AddShet(DataTable dt, Int16 headerRowColorIndex, Int16 alternateRowColorIndex, string sheetName, bool withAltColor = true)
        {
            var safeName = ToSafeSheetName(sheetName);
            if (!AddOrRenameWorksheet(safeName)) return;

            int colCount = dt.Columns.Count;

            // Header row
            for (int c = 0; c < colCount; c++)
                _currentWorksheet.Cell(1, c + 1).Value = dt.Columns[c].ColumnName;

            if (headerRowColorIndex != ExcelColorIndex.Automatic && colCount > 0)
                ApplyStyleToRange(_currentWorksheet.Range(1, 1, 1, colCount), fontSize: 10, headerRowColorIndex);

            int rowIndex = 2;
            int count = 1;
            foreach (DataRow row in dt.Rows)
            {
                for (int c = 0; c < colCount; c++)
                    _currentWorksheet.Cell(rowIndex, c + 1).Value = row[c]?.ToString() ?? string.Empty;

                if (withAltColor && count % 2 == 0 && colCount > 0)
                    ApplyStyleToRange(_currentWorksheet.Range(rowIndex, 1, rowIndex, colCount), fontSize: 10, alternateRowColorIndex);

                rowIndex++;
                count++;
            }

            if (colCount > 0)
                _currentWorksheet.Columns(1, colCount).AdjustToContents();
        }

        /// <summary>
        /// colWidth is in 1/256-character units and col_index is zero-based: (0, 5120) sets column
        /// A to a width of 20.
        /// </summary>
        public void SetColumnSize(int col_index, int colWidth)
        {
            SelectPrimarySheet();
            _currentWorksheet.Column(col_index + 1).Width = colWidth / 256.0;
        }
        /// <summary>
        /// Autofits the used column range on every sheet, not only the current one.
        /// </summary>
        public void AutoSizeColumns()
        {
            foreach (var ws in _workbook.Worksheets)
                AutoSizeColumnsOnSheet(ws);
        }

        /// <summary>
        /// Uses whatever _currentWorksheet points to, without re-resolving the primary sheet first.
        /// </summary>
        public void AutoSizeColumnsCurrentSheet()
        {
            if (_currentWorksheet != null)
                AutoSizeColumnsOnSheet(_currentWorksheet);
        }

        /// <summary>
        /// Sheets with no used columns are left untouched. Otherwise only the span from the first
        /// to the last used column is adjusted.
        /// </summary>
        private void AutoSizeColumnsOnSheet(IXLWorksheet ws)
        {
            var lastCol = ws.LastColumnUsed();
            if (lastCol == null) return;
            var firstCol = ws.FirstColumnUsed();
            if (firstCol == null) return;
            ws.Columns(firstCol.ColumnNumber(), lastCol.ColumnNumber()).AdjustToContents();
        }

        #endregion

        public void EvaluateAllFormulaCells() { _workbook.RecalculateAllFormulas(); }

        /// <summary>
        /// Re-points _currentWorksheet at the first sheet before serialising. The document
        /// properties are normalised first by the WorkbookExtensions helper.
        /// </summary>
        public byte[] AsByteArray()
        {
            SelectFirstSheet();
            return _workbook.AsByteArray();
        }

        /// <summary>
        /// Does not change the current sheet. The returned stream is rewound to position 0 and
        /// belongs to the caller.
        /// </summary>
        public Stream AsStream()
        {
            return _workbook.AsStream();
        }

        #region private

        // Renames the current/default sheet or creates a new one. Returns false if sheet already exists.
        private bool AddOrRenameWorksheet(string safeName)
        {
            // The rename shortcut needs exactly one sheet, with the literal default name and no
            // used rows. A template loaded from a stream is reused this way only if it matches all
            // three conditions.
            var all = _workbook.Worksheets.ToList();

            // Reuse the default Sheet1 only if it was never written to (no rows)
            if (all.Count == 1 && all[0].Name == "Sheet1" && all[0].LastRowUsed() == null)
            {
                all[0].Name = safeName;
                _currentWorksheet = all[0];
                return true;
            }

            // The name comparison is exact and case-sensitive.
            if (_workbook.Worksheets.Any(w => w.Name == safeName))
                return false;

            _currentWorksheet = _workbook.Worksheets.Add(safeName);
            InitWorksheet(_currentWorksheet);
            return true;
        }

        /// <summary>
        /// Sets wrap-text off at sheet level; cells written through ApplyStyleToCell set WrapText
        /// explicitly anyway.
        /// </summary>
        private static void InitWorksheet(IXLWorksheet ws)
        {
            ws.Style.Alignment.WrapText = false;
        }

        /// <summary>
        /// Does nothing when the workbook has no sheets.
        /// </summary>
        public void SelectFirstSheet()
        {
            var first = _workbook.Worksheets.FirstOrDefault();
            if (first != null)
                _currentWorksheet = first;
        }

        // Re-resolves _currentWorksheet by name so row-writing always targets the correct sheet.
        private void SelectPrimarySheet()
        {
            // If the primary name no longer matches any sheet, the current sheet is kept rather
            // than cleared.
            if (_primarySheetName != null)
            {
                var sheet = _workbook.Worksheets.FirstOrDefault(w => w.Name == _primarySheetName);
                if (sheet != null)
                    _currentWorksheet = sheet;
            }
            // Last resort for a workbook with no sheets: a "Sheet1" is added and becomes current,
            // though _primarySheetName stays unchanged.
            if (_currentWorksheet == null)
            {
                var first = _workbook.Worksheets.FirstOrDefault() ?? _workbook.Worksheets.Add("Sheet1");
                InitWorksheet(first);
                _currentWorksheet = first;
            }
        }

        /// <summary>
        /// Writes to _currentWorksheet as it stands, without calling SelectPrimarySheet. Here
        /// rowIndex is one-based while collbegin is zero-based. A CollSpan of 0 or less still
        /// advances one column.
        /// </summary>
        public void WriteRow(int rowIndex, Cell[] celulas, int fontSize, int collbegin)
        {
            int cellIndex = collbegin + 1;
            foreach (var cell in celulas)
            {
                ApplyCellValue(_currentWorksheet, rowIndex, cellIndex, cell, fontSize);
                if (cell.CollSpan > 1 || cell.RowSpan > 1)
                {
                    int endRow = rowIndex + (cell.RowSpan > 1 ? cell.RowSpan - 1 : 0);
                    int endCol = cellIndex + (cell.CollSpan > 1 ? cell.CollSpan - 1 : 0);
                    _currentWorksheet.Range(rowIndex, cellIndex, endRow, endCol).Merge();
                }
                cellIndex += cell.CollSpan > 0 ? cell.CollSpan : 1;
            }
        }

        /// <summary>
        /// A cell FontSize of 0 falls back to the size passed in by the calling method.
        /// </summary>
        private void ApplyCellValue(IXLWorksheet ws, int rowIndex, int colIndex, Cell cell, int fontSize)
        {
            int effectiveFontSize = cell.FontSize == 0 ? fontSize : cell.FontSize;
            IXLCell xlCell = ws.Cell(rowIndex, colIndex);

            // Formulas are stored as A1 text. Otherwise, for example: "007" stays text; "0" and
            // "42" become ints; "0.5" skips the leading-zero rule (its second character is not a
            // digit) and is parsed as a double in the current culture; a null Value ends as an
            // empty string.
            if (cell.IsFormula)
            {
                xlCell.FormulaA1 = cell.Value ?? string.Empty;
            }
            else
            {
                // Try to write as number so Excel formulas receive proper numeric types;
                // codes with leading zeros stay text, and no thousands separator is read
                if (cell.Value?.Length > 1 && cell.Value[0] == '0' && char.IsDigit(cell.Value[1]))
                    xlCell.Value = cell.Value;
                else if (int.TryParse(cell.Value, out int intVal))
                    xlCell.Value = intVal;
                else if (double.TryParse(cell.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out double dblVal))
                    xlCell.Value = dblVal;
                else
                    xlCell.Value = cell.Value ?? string.Empty;
            }

            ApplyStyleToCell(xlCell, effectiveFontSize, cell.ColorIndex, cell.CellAlign, cell.CellVerticalAlign,
                cell.EuroCurrencyFormat, cell.ShowBorders, cell.DataFormat, cell.WrapText, cell.Bold);
        }

        /// <summary>
        /// Returns early when every option is at its default, so plain cells keep the sheet style.
        /// Once any option is set, WrapText is written explicitly, Bold can only be turned on, and
        /// the euro format overrides dataFormat.
        /// </summary>
        private void ApplyStyleToCell(IXLCell xlCell, int fontSize, Int16 colorIndex,
            HorizontalAlignment ha, VerticalAlignment va,
            bool euroCurrencyFormat, bool withBorders, string dataFormat,
            bool wrapText = false, bool bold = false)
        {
            bool hasColor   = colorIndex != ExcelColorIndex.Automatic;
            bool hasHAlign  = ha != HorizontalAlignment.General;
            bool hasVAlign  = va != VerticalAlignment.Bottom;
            bool hasFont    = fontSize > 0;
            bool hasFormat  = euroCurrencyFormat || !string.IsNullOrWhiteSpace(dataFormat);

            if (!hasColor && !hasHAlign && !hasVAlign && !hasFont && !withBorders && !hasFormat && !wrapText && !bold)
                return; // plain cell — skip all style work

            var style = xlCell.Style;

            // A colour index with no cache entry is ignored silently, with no fill and no error.
            if (hasColor && XLColorCache.TryGetValue(colorIndex, out XLColor fillColor))
            {
                style.Fill.BackgroundColor = fillColor;
                style.Fill.PatternType = XLFillPatternValues.Solid;
            }
            if (hasHAlign)
                style.Alignment.Horizontal = EnumsMappers.MapHAlignment(ha);
            if (hasVAlign)
                style.Alignment.Vertical = EnumsMappers.MapVAlignment(va);

            style.Alignment.WrapText = wrapText;

            if (hasFont)
                style.Font.FontSize = fontSize;
            if (bold)
                style.Font.Bold = true;

            if (withBorders)
            {
                style.Border.LeftBorder   = XLBorderStyleValues.Thin;
                style.Border.RightBorder  = XLBorderStyleValues.Thin;
                style.Border.TopBorder    = XLBorderStyleValues.Thin;
                style.Border.BottomBorder = XLBorderStyleValues.Thin;
            }

            if (euroCurrencyFormat)
                style.NumberFormat.Format = "#,##0.00\\ _EUR";
            else if (hasFormat)
                style.NumberFormat.Format = dataFormat;
        }

        /// <summary>
        /// Only indices in XLColorCache colour the range; font size is set only when positive.
        /// </summary>
        private void ApplyStyleToRange(IXLRange range, int fontSize, Int16 colorIndex)
        {
            if (XLColorCache.TryGetValue(colorIndex, out XLColor color))
            {
                range.Style.Fill.BackgroundColor = color;
                range.Style.Fill.PatternType = XLFillPatternValues.Solid;
            }
            if (fontSize > 0)
                range.Style.Font.FontSize = fontSize;
        }

        private void ApplyNamedStyleToCell(IXLCell xlCell, NamedCellStyle namedStyle, HorizontalAlignment hAlign = HorizontalAlignment.General)
        {
            ApplyNamedStyle(xlCell.Style, namedStyle, hAlign);
        }

        private void ApplyNamedStyleToRange(IXLRange range, NamedCellStyle namedStyle, HorizontalAlignment hAlign = HorizontalAlignment.General)
        {
            ApplyNamedStyle(range.Style, namedStyle, hAlign);
        }

        /// <summary>
        /// The named style is applied first so that a non-General alignment can override whatever
        /// alignment it sets.
        /// </summary>
        private static void ApplyNamedStyle(IXLStyle style, NamedCellStyle namedStyle, HorizontalAlignment hAlign)
        {
            EnumsMappers.ApplyNamedCellStyle(style, namedStyle);
            if (hAlign != HorizontalAlignment.General)
                style.Alignment.Horizontal = EnumsMappers.MapHAlignment(hAlign);
        }

        #endregion

        /// <summary>
        /// rowIndex and colIndex are one-based. The header row is written at rowIndex and the data
        /// starts below it.
        /// </summary>
        public CellPointRange AddTable(DataTable dt, int rowIndex, int colIndex, TableStyleType tableStyle)
        {
            SelectPrimarySheet();

            SLImportFunctions.ImportDataTable(_currentWorksheet, rowIndex, colIndex, dt, true);

            // ClosedXML tables must include the header row — DataTable.Rows does NOT count it.
            int endRecord = rowIndex + dt.Rows.Count + 1 - 1;
            int endColumn = colIndex + dt.Columns.Count - 1;

            // Create table only over data bounds (not entire worksheet).
            var dataRange = _currentWorksheet.Range(rowIndex, colIndex, endRecord, endColumn);
            var xlTable = dataRange.CreateTable();
            xlTable.Theme = EnumsMappers.MapTableStyleType(tableStyle);
            xlTable.ShowColumnStripes = true;
            xlTable.ShowRowStripes = true;

            return new CellPointRange
            {
                StartRowIndex    = rowIndex,
                StartColumnIndex = colIndex,
                EndRowIndex      = endRecord,
                EndColumnIndex   = endColumn
            };
        }

        /// <summary>
        /// Positions are one-based. Spans of 0 or 1 mean a single cell; for example, (1, 1, …, 2,
        /// 3) merges A1:C2.
        /// </summary>
        public void SetCellValueWithSpan(int rowIndex, int colIndex, string data, int rowSpan, int colspan, bool centerText)
        {
            var range = SetupSpanCell(rowIndex, colIndex, data, rowSpan, colspan);
            if (centerText)
                range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        }

        public void SetCellValueWithSpan(int rowIndex, int colIndex, string data, int rowSpan, int colspan,
            NamedCellStyle namedStyle, HorizontalAlignment hAlign = HorizontalAlignment.General)
        {
            var range = SetupSpanCell(rowIndex, colIndex, data, rowSpan, colspan);
            ApplyNamedStyleToRange(range, namedStyle, hAlign);
        }

        /// <summary>
        /// The value is stored as a plain string with no number parsing. The range is merged only
        /// when it covers more than one cell, and spans of 0 or less count as 1.
        /// </summary>
        private IXLRange SetupSpanCell(int rowIndex, int colIndex, string data, int rowSpan, int colspan)
        {
            SelectPrimarySheet();
            _currentWorksheet.Cell(rowIndex, colIndex).Value = data;
            int endRow = rowSpan > 0 ? rowIndex + (rowSpan - 1) : rowIndex;
            int endCol = colspan > 0 ? colIndex + (colspan - 1) : colIndex;
            var range = _currentWorksheet.Range(rowIndex, colIndex, endRow, endCol);
            if (endRow > rowIndex || endCol > colIndex)
                range.Merge();
            return range;
        }

        /// <summary>
        /// Works only on the current sheet, from column A to the last used column; an empty sheet
        /// is left alone.
        /// </summary>
        public void AutoFitAllSheetColumns()
        {
            if (_currentWorksheet == null) return;
            var lastCol = _currentWorksheet.LastColumnUsed();
            if (lastCol == null) return;
            _currentWorksheet.Columns(1, lastCol.ColumnNumber()).AdjustToContents();
        }

        #region IDisposable

        public void Dispose()
        {
            if (!_disposed)
            {
                _workbook?.Dispose();
                _disposed = true;
            }
        }

        #endregion

        // ─── Cell ─────────────────────────────────────────────────────────────
        public class Cell
        {
            /// <summary>
            /// Values of 0 or 1 occupy one column; larger values merge that many columns and move
            /// the next cell past them.
            /// </summary>
            public int CollSpan { get; set; }
            /// <summary>
            /// Only set through SetRowSpan; a value above 1 merges downward from the cell's row.
            /// </summary>
            public int RowSpan { get; set; }
            public string Value { get; set; }
            /// <summary>
            /// Automatic, or any index missing from ColorMap, leaves the cell unfilled.
            /// </summary>
            public Int16 ColorIndex { get; set; }
            public HorizontalAlignment CellAlign { get; set; }
            public VerticalAlignment CellVerticalAlign { get; set; }
            /// <summary>
            /// 0 means "use the font size passed to the writing method".
            /// </summary>
            public int FontSize { get; set; }
            public bool EuroCurrencyFormat { get; set; }
            public bool IsFormula { get; set; }
            public bool ShowBorders { get; set; }
            public bool WrapText { get; set; }
            public bool Bold { get; set; }
            /// <summary>
            /// Ignored when EuroCurrencyFormat is true; whitespace means no custom number format.
            /// </summary>
            public string DataFormat { get; set; }

            /// <summary>
            /// Leaves FontSize, RowSpan, vertical alignment, wrap and bold at their defaults; the
            /// shorter constructors chain into this one.
            /// </summary>
            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign,
                bool isFormula, bool euroCurrencyFormat, string dataFormat, bool showBorders)
            {
                IsFormula = isFormula;
                CollSpan = collSpan;
                Value = val;
                ColorIndex = colorIndex;
                CellAlign = cellAlign;
                EuroCurrencyFormat = euroCurrencyFormat;
                DataFormat = dataFormat;
                ShowBorders = showBorders;
            }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign,
                bool isFormula, bool euroCurrencyFormat)
                : this(val, collSpan, colorIndex, cellAlign, isFormula, euroCurrencyFormat, string.Empty, false) { }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign,
                int fontSize, string dataFormat)
                : this(val, collSpan, colorIndex, cellAlign, false, false, dataFormat, false)
            { FontSize = fontSize; }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign, int fontSize)
                : this(val, collSpan, colorIndex, cellAlign, fontSize, string.Empty) { }

            /// <summary>
            /// Produces font size 0 and no borders, so the writing method's font size applies.
            /// </summary>
            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign)
                : this(val, collSpan, colorIndex, cellAlign, 0, false) { }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign, string dataFormat)
                : this(val, collSpan, colorIndex, cellAlign, false, false, dataFormat, false) { }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign,
                int fontSize, bool showBorders)
                : this(val, collSpan, colorIndex, cellAlign, fontSize, string.Empty)
            { ShowBorders = showBorders; }

            public Cell(string val, int collSpan, Int16 colorIndex, HorizontalAlignment cellAlign,
                VerticalAlignment cellVerticalAlign, int fontSize, bool showBorders)
                : this(val, collSpan, colorIndex, cellAlign, fontSize, string.Empty)
            { ShowBorders = showBorders; CellVerticalAlign = cellVerticalAlign; }

            public void SetRowSpan(int rSpan) { RowSpan = rSpan; }
        }
    }


}
