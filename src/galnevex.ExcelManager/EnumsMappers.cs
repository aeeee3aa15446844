/*
 * Translates this assembly's styling enums into ClosedXML settings. ApplyNamedCellStyle writes a
 * preset's font, fill, border or number-format values straight onto an IXLStyle that the caller
 * supplies. The other three methods are plain switch expressions that map alignment and
 * table-style values to ClosedXML enums, or a named style to its display label. No state is kept:
 * every method is static and reads only its arguments. ApplyNamedCellStyle and MapNamedCellStyle
 * switch on the same NamedCellStyle enum, so a member needs a case in both; otherwise it changes
 * nothing in the first and becomes Percent in the second.
 */
using ClosedXML.Excel;
using System;
using System.Drawing;

namespace galnevex.ExcelManager
{
    /// <summary>
    /// Holds only stateless helpers, and being internal it can be reached only from inside this
    /// assembly.
    /// </summary>
    internal static class EnumsMappers
    {
        /// <summary>
        /// Changes s in place and returns nothing. Except for Normal, each case sets only the
        /// properties it names and leaves the rest as they were. For example, applying Bad to a
        /// cell already styled Heading1 keeps its bold font, size 15 and thick bottom border, and
        /// changes only the font colour and fill. The switch has no default, so a value with no
        /// case leaves s untouched.
        /// </summary>
        internal static void ApplyNamedCellStyle(IXLStyle s, NamedCellStyle ns)
        {
            switch (ns)
            {
                // Normal is a partial reset: no fill, the theme Text1 font colour, no bold, italic
                // or underline, and no bottom border. It does not touch the top, left or right
                // borders, the font size or the number format, so those survive from any earlier
                // preset.
                case NamedCellStyle.Normal:
                    s.Fill.BackgroundColor = XLColor.NoColor;
                    s.Font.FontColor = XLColor.FromTheme(XLThemeColor.Text1);
                    s.Font.Bold = false;
                    s.Font.Italic = false;
                    s.Font.Underline = XLFontUnderlineValues.None;
                    s.Border.BottomBorder = XLBorderStyleValues.None;
                    break;

                // Bad, Good and Neutral each set only a fixed RGB font colour and a fill, leaving
                // font weight, borders and number format alone.
                case NamedCellStyle.Bad:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(156, 0, 6));
                    s.Fill.BackgroundColor = XLColor.FromColor(Color.FromArgb(255, 199, 206));
                    break;

                case NamedCellStyle.Good:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(39, 98, 33));
                    s.Fill.BackgroundColor = XLColor.FromColor(Color.FromArgb(198, 239, 206));
                    break;

                case NamedCellStyle.Neutral:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(156, 101, 0));
                    s.Fill.BackgroundColor = XLColor.FromColor(Color.FromArgb(255, 235, 156));
                    break;

                // Background1 with tint -0.05 darkens the theme background slightly, since a
                // negative theme tint shades toward black and a positive one lightens toward
                // white. All four borders are set to Thin without a colour, so any border colour
                // already on s is kept.
                case NamedCellStyle.Calculation:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(250, 125, 0));
                    s.Font.Bold = true;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Background1, -0.05);
                    s.Border.TopBorder = XLBorderStyleValues.Thin;
                    s.Border.BottomBorder = XLBorderStyleValues.Thin;
                    s.Border.LeftBorder = XLBorderStyleValues.Thin;
                    s.Border.RightBorder = XLBorderStyleValues.Thin;
                    break;

                // The font takes theme Background1 on an Accent3 fill, so both text and fill
                // follow the workbook theme rather than fixed RGB values. All four borders are
                // Double.
                case NamedCellStyle.CheckCell:
                    s.Font.FontColor = XLColor.FromTheme(XLThemeColor.Background1);
                    s.Font.Bold = true;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent3);
                    s.Border.TopBorder = XLBorderStyleValues.Double;
                    s.Border.BottomBorder = XLBorderStyleValues.Double;
                    s.Border.LeftBorder = XLBorderStyleValues.Double;
                    s.Border.RightBorder = XLBorderStyleValues.Double;
                    break;

                // Italic is switched on but bold is never cleared, so a cell that is already bold
                // stays bold.
                case NamedCellStyle.ExplanatoryText:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(127, 127, 127));
                    s.Font.Italic = true;
                    break;

                // Input pairs a fixed font colour and fill with thin borders on all four sides,
                // and leaves the font weight as it was.
                case NamedCellStyle.Input:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(63, 63, 118));
                    s.Fill.BackgroundColor = XLColor.FromColor(Color.FromArgb(255, 204, 153));
                    s.Border.TopBorder = XLBorderStyleValues.Thin;
                    s.Border.BottomBorder = XLBorderStyleValues.Thin;
                    s.Border.LeftBorder = XLBorderStyleValues.Thin;
                    s.Border.RightBorder = XLBorderStyleValues.Thin;
                    break;

                // Only the font colour and a double underline are set. No fill is set, so any
                // earlier background stays in place.
                case NamedCellStyle.LinkedCell:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(250, 125, 0));
                    s.Font.Underline = XLFontUnderlineValues.Double;
                    break;

                // Note sets a fill and four thin borders but no font colour, so existing text
                // colour is kept.
                case NamedCellStyle.Note:
                    s.Fill.BackgroundColor = XLColor.FromColor(Color.FromArgb(255, 255, 153));
                    s.Border.TopBorder = XLBorderStyleValues.Thin;
                    s.Border.BottomBorder = XLBorderStyleValues.Thin;
                    s.Border.LeftBorder = XLBorderStyleValues.Thin;
                    s.Border.RightBorder = XLBorderStyleValues.Thin;
                    break;

                // Output uses the same tinted Background1 fill, bold font and thin borders as
                // Calculation; only its fixed font colour differs.
                case NamedCellStyle.Output:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(63, 63, 63));
                    s.Font.Bold = true;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Background1, -0.05);
                    s.Border.TopBorder = XLBorderStyleValues.Thin;
                    s.Border.BottomBorder = XLBorderStyleValues.Thin;
                    s.Border.LeftBorder = XLBorderStyleValues.Thin;
                    s.Border.RightBorder = XLBorderStyleValues.Thin;
                    break;

                // Only the font colour changes; weight, fill and borders are left as they were.
                case NamedCellStyle.WarningText:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(255, 0, 0));
                    break;

                // Title, Heading1 and Heading2 set explicit sizes of 18, 15 and 13 points.
                // Heading3 and Heading4 set no size and keep whatever size s already has.
                case NamedCellStyle.Title:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(23, 55, 94));
                    s.Font.Bold = true;
                    s.Font.FontSize = 18;
                    break;

                // Heading1 to Heading3 draw only a bottom border and colour it with theme Accent1.
                // The line is Thick for levels 1 and 2 and Medium for level 3.
                case NamedCellStyle.Heading1:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(23, 55, 94));
                    s.Font.Bold = true;
                    s.Font.FontSize = 15;
                    s.Border.BottomBorder = XLBorderStyleValues.Thick;
                    s.Border.BottomBorderColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    break;

                case NamedCellStyle.Heading2:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(54, 96, 145));
                    s.Font.Bold = true;
                    s.Font.FontSize = 13;
                    s.Border.BottomBorder = XLBorderStyleValues.Thick;
                    s.Border.BottomBorderColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    break;

                case NamedCellStyle.Heading3:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(54, 96, 145));
                    s.Font.Bold = true;
                    s.Border.BottomBorder = XLBorderStyleValues.Medium;
                    s.Border.BottomBorderColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    break;

                // Heading4 has no border and sets both bold and italic, unlike the other heading
                // levels.
                case NamedCellStyle.Heading4:
                    s.Font.FontColor = XLColor.FromColor(Color.FromArgb(54, 96, 145));
                    s.Font.Bold = true;
                    s.Font.Italic = true;
                    break;

                // A thin top line and a double bottom line are both coloured theme Accent1. No
                // fill or font colour is set, so only the weight and borders change.
                case NamedCellStyle.Total:
                    s.Font.Bold = true;
                    s.Border.TopBorder = XLBorderStyleValues.Thin;
                    s.Border.TopBorderColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    s.Border.BottomBorder = XLBorderStyleValues.Double;
                    s.Border.BottomBorderColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    break;

                // Each solid accent preset sets white text on the full theme accent. The
                // Percentage variants below set only a tinted fill and keep the current font
                // colour.
                case NamedCellStyle.Accent1:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent1);
                    break;

                // The tint is one minus the percentage in the name: 20% gives 0.8, 40% gives 0.6
                // and 60% gives 0.4. A lower percentage therefore moves further toward white, and
                // a higher one keeps more of the accent. The same pattern repeats for Accent2 to
                // Accent6.
                case NamedCellStyle.Accent1Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent1, 0.8);
                    break;

                case NamedCellStyle.Accent1Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent1, 0.6);
                    break;

                case NamedCellStyle.Accent1Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent1, 0.4);
                    break;

                case NamedCellStyle.Accent2:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent2);
                    break;

                case NamedCellStyle.Accent2Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent2, 0.8);
                    break;

                case NamedCellStyle.Accent2Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent2, 0.6);
                    break;

                case NamedCellStyle.Accent2Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent2, 0.4);
                    break;

                case NamedCellStyle.Accent3:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent3);
                    break;

                case NamedCellStyle.Accent3Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent3, 0.8);
                    break;

                case NamedCellStyle.Accent3Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent3, 0.6);
                    break;

                case NamedCellStyle.Accent3Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent3, 0.4);
                    break;

                case NamedCellStyle.Accent4:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent4);
                    break;

                case NamedCellStyle.Accent4Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent4, 0.8);
                    break;

                case NamedCellStyle.Accent4Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent4, 0.6);
                    break;

                case NamedCellStyle.Accent4Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent4, 0.4);
                    break;

                case NamedCellStyle.Accent5:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent5);
                    break;

                case NamedCellStyle.Accent5Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent5, 0.8);
                    break;

                case NamedCellStyle.Accent5Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent5, 0.6);
                    break;

                case NamedCellStyle.Accent5Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent5, 0.4);
                    break;

                case NamedCellStyle.Accent6:
                    s.Font.FontColor = XLColor.White;
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent6);
                    break;

                case NamedCellStyle.Accent6Percentage20:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent6, 0.8);
                    break;

                case NamedCellStyle.Accent6Percentage40:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent6, 0.6);
                    break;

                case NamedCellStyle.Accent6Percentage60:
                    s.Fill.BackgroundColor = XLColor.FromTheme(XLThemeColor.Accent6, 0.4);
                    break;

                // The number-format presets replace only the format code and change no visual
                // property. Comma shows thousands separators and two decimals, so 1234.5 displays
                // as 1,234.50; Comma0 rounds to whole units and shows 1,235.
                case NamedCellStyle.Comma:
                    s.NumberFormat.Format = "#,##0.00";
                    break;

                case NamedCellStyle.Comma0:
                    s.NumberFormat.Format = "#,##0";
                    break;

                case NamedCellStyle.Currency:
                    // The semicolons separate four sections, for positive values, negative values,
                    // zero and text in that order. Negatives appear in parentheses and zero shows
                    // as a dash. The _( and _) codes reserve the width of a parenthesis so that
                    // positives line up with negatives, and the asterisk repeats the following
                    // space to fill the cell width.
                    s.NumberFormat.Format = "_($* #,##0.00_);_($* (#,##0.00);_($* \"-\"??_);_(@_)";
                    break;

                // Currency0 uses the same four-section layout without decimals, and its zero
                // section has no ?? padding after the dash.
                case NamedCellStyle.Currency0:
                    s.NumberFormat.Format = "_($* #,##0_);_($* (#,##0);_($* \"-\"_);_(@_)";
                    break;

                // The 0% code multiplies the stored value by 100 and rounds it to a whole number,
                // so 0.256 shows as 26%.
                case NamedCellStyle.Percentage:
                    s.NumberFormat.Format = "0%";
                    break;
            }
        }

        /// <summary>
        /// Maps each horizontal alignment member to the ClosedXML value of the same meaning.
        /// CenterSelection maps to CenterContinuous, which is ClosedXML's value for centering
        /// across a selection. Any value without an arm, including an out-of-range cast, falls to
        /// General instead of throwing.
        /// </summary>
        internal static XLAlignmentHorizontalValues MapHAlignment(HorizontalAlignment ha)
        {
            return ha switch
            {
                HorizontalAlignment.Left => XLAlignmentHorizontalValues.Left,
                HorizontalAlignment.Center => XLAlignmentHorizontalValues.Center,
                HorizontalAlignment.Right => XLAlignmentHorizontalValues.Right,
                HorizontalAlignment.Fill => XLAlignmentHorizontalValues.Fill,
                HorizontalAlignment.Justify => XLAlignmentHorizontalValues.Justify,
                HorizontalAlignment.CenterSelection => XLAlignmentHorizontalValues.CenterContinuous,
                HorizontalAlignment.Distributed => XLAlignmentHorizontalValues.Distributed,
                _ => XLAlignmentHorizontalValues.General,
            };
        }

        /// <summary>
        /// Bottom has no arm of its own. It and every unlisted value, including an out-of-range
        /// cast, reach the discard and map to Bottom, so the method never throws.
        /// </summary>
        internal static XLAlignmentVerticalValues MapVAlignment(VerticalAlignment va)
        {
            return va switch
            {
                VerticalAlignment.Top => XLAlignmentVerticalValues.Top,
                VerticalAlignment.Center => XLAlignmentVerticalValues.Center,
                VerticalAlignment.Justify => XLAlignmentVerticalValues.Justify,
                VerticalAlignment.Distributed => XLAlignmentVerticalValues.Distributed,
                _ => XLAlignmentVerticalValues.Bottom,
            };
        }

        /// <summary>
        /// Each member maps by name to the built-in table theme with the same family and number.
        /// Dark11 has no explicit arm: it and any value not listed, such as an invalid cast, fall
        /// to TableStyleDark11.
        /// </summary>
        internal static XLTableTheme MapTableStyleType(TableStyleType ts)
        {
            return ts switch
            {
                TableStyleType.Light1 => XLTableTheme.TableStyleLight1,
                TableStyleType.Light2 => XLTableTheme.TableStyleLight2,
                TableStyleType.Light3 => XLTableTheme.TableStyleLight3,
                TableStyleType.Light4 => XLTableTheme.TableStyleLight4,
                TableStyleType.Light5 => XLTableTheme.TableStyleLight5,
                TableStyleType.Light6 => XLTableTheme.TableStyleLight6,
                TableStyleType.Light7 => XLTableTheme.TableStyleLight7,
                TableStyleType.Light8 => XLTableTheme.TableStyleLight8,
                TableStyleType.Light9 => XLTableTheme.TableStyleLight9,
                TableStyleType.Light10 => XLTableTheme.TableStyleLight10,
                TableStyleType.Light11 => XLTableTheme.TableStyleLight11,
                TableStyleType.Light12 => XLTableTheme.TableStyleLight12,
                TableStyleType.Light13 => XLTableTheme.TableStyleLight13,
                TableStyleType.Light14 => XLTableTheme.TableStyleLight14,
                TableStyleType.Light15 => XLTableTheme.TableStyleLight15,
                TableStyleType.Light16 => XLTableTheme.TableStyleLight16,
                TableStyleType.Light17 => XLTableTheme.TableStyleLight17,
                TableStyleType.Light18 => XLTableTheme.TableStyleLight18,
                TableStyleType.Light19 => XLTableTheme.TableStyleLight19,
                TableStyleType.Light20 => XLTableTheme.TableStyleLight20,
                TableStyleType.Light21 => XLTableTheme.TableStyleLight21,
                TableStyleType.Medium1 => XLTableTheme.TableStyleMedium1,
                TableStyleType.Medium2 => XLTableTheme.TableStyleMedium2,
                TableStyleType.Medium3 => XLTableTheme.TableStyleMedium3,
                TableStyleType.Medium4 => XLTableTheme.TableStyleMedium4,
                TableStyleType.Medium5 => XLTableTheme.TableStyleMedium5,
                TableStyleType.Medium6 => XLTableTheme.TableStyleMedium6,
                TableStyleType.Medium7 => XLTableTheme.TableStyleMedium7,
                TableStyleType.Medium8 => XLTableTheme.TableStyleMedium8,
                TableStyleType.Medium9 => XLTableTheme.TableStyleMedium9,
                TableStyleType.Medium10 => XLTableTheme.TableStyleMedium10,
                TableStyleType.Medium11 => XLTableTheme.TableStyleMedium11,
                TableStyleType.Medium12 => XLTableTheme.TableStyleMedium12,
                TableStyleType.Medium13 => XLTableTheme.TableStyleMedium13,
                TableStyleType.Medium14 => XLTableTheme.TableStyleMedium14,
                TableStyleType.Medium15 => XLTableTheme.TableStyleMedium15,
                TableStyleType.Medium16 => XLTableTheme.TableStyleMedium16,
                TableStyleType.Medium17 => XLTableTheme.TableStyleMedium17,
                TableStyleType.Medium18 => XLTableTheme.TableStyleMedium18,
                TableStyleType.Medium19 => XLTableTheme.TableStyleMedium19,
                TableStyleType.Medium20 => XLTableTheme.TableStyleMedium20,
                TableStyleType.Medium21 => XLTableTheme.TableStyleMedium21,
                TableStyleType.Medium22 => XLTableTheme.TableStyleMedium22,
                TableStyleType.Medium23 => XLTableTheme.TableStyleMedium23,
                TableStyleType.Medium24 => XLTableTheme.TableStyleMedium24,
                TableStyleType.Medium25 => XLTableTheme.TableStyleMedium25,
                TableStyleType.Medium26 => XLTableTheme.TableStyleMedium26,
                TableStyleType.Medium27 => XLTableTheme.TableStyleMedium27,
                TableStyleType.Medium28 => XLTableTheme.TableStyleMedium28,
                TableStyleType.Dark1 => XLTableTheme.TableStyleDark1,
                TableStyleType.Dark2 => XLTableTheme.TableStyleDark2,
                TableStyleType.Dark3 => XLTableTheme.TableStyleDark3,
                TableStyleType.Dark4 => XLTableTheme.TableStyleDark4,
                TableStyleType.Dark5 => XLTableTheme.TableStyleDark5,
                TableStyleType.Dark6 => XLTableTheme.TableStyleDark6,
                TableStyleType.Dark7 => XLTableTheme.TableStyleDark7,
                TableStyleType.Dark8 => XLTableTheme.TableStyleDark8,
                TableStyleType.Dark9 => XLTableTheme.TableStyleDark9,
                TableStyleType.Dark10 => XLTableTheme.TableStyleDark10,
                _ => XLTableTheme.TableStyleDark11,
            };
        }

        /// <summary>
        /// Returns the display label of a named style, with spaces, percentage prefixes and a
        /// bracketed zero, as in Check Cell, 20% - Accent1 and Comma [0]. The label is built only
        /// from the enum value. Percentage has no arm and reaches the discard, so it and any
        /// unlisted value both return Percent.
        /// </summary>
        internal static string MapNamedCellStyle(NamedCellStyle ns)
        {
            return ns switch
            {
                NamedCellStyle.Normal => "Normal",
                NamedCellStyle.Bad => "Bad",
                NamedCellStyle.Good => "Good",
                NamedCellStyle.Neutral => "Neutral",
                NamedCellStyle.Calculation => "Calculation",
                NamedCellStyle.CheckCell => "Check Cell",
                NamedCellStyle.ExplanatoryText => "Explanatory Text",
                NamedCellStyle.Input => "Input",
                NamedCellStyle.LinkedCell => "Linked Cell",
                NamedCellStyle.Note => "Note",
                NamedCellStyle.Output => "Output",
                NamedCellStyle.WarningText => "Warning Text",
                NamedCellStyle.Heading1 => "Heading 1",
                NamedCellStyle.Heading2 => "Heading 2",
                NamedCellStyle.Heading3 => "Heading 3",
                NamedCellStyle.Heading4 => "Heading 4",
                NamedCellStyle.Title => "Title",
                NamedCellStyle.Total => "Total",
                NamedCellStyle.Accent1 => "Accent1",
                NamedCellStyle.Accent1Percentage20 => "20% - Accent1",
                NamedCellStyle.Accent1Percentage40 => "40% - Accent1",
                NamedCellStyle.Accent1Percentage60 => "60% - Accent1",
                NamedCellStyle.Accent2 => "Accent2",
                NamedCellStyle.Accent2Percentage20 => "20% - Accent2",
                NamedCellStyle.Accent2Percentage40 => "40% - Accent2",
                NamedCellStyle.Accent2Percentage60 => "60% - Accent2",
                NamedCellStyle.Accent3 => "Accent3",
                NamedCellStyle.Accent3Percentage20 => "20% - Accent3",
                NamedCellStyle.Accent3Percentage40 => "40% - Accent3",
                NamedCellStyle.Accent3Percentage60 => "60% - Accent3",
                NamedCellStyle.Accent4 => "Accent4",
                NamedCellStyle.Accent4Percentage20 => "20% - Accent4",
                NamedCellStyle.Accent4Percentage40 => "40% - Accent4",
                NamedCellStyle.Accent4Percentage60 => "60% - Accent4",
                NamedCellStyle.Accent5 => "Accent5",
                NamedCellStyle.Accent5Percentage20 => "20% - Accent5",
                NamedCellStyle.Accent5Percentage40 => "40% - Accent5",
                NamedCellStyle.Accent5Percentage60 => "60% - Accent5",
                NamedCellStyle.Accent6 => "Accent6",
                NamedCellStyle.Accent6Percentage20 => "20% - Accent6",
                NamedCellStyle.Accent6Percentage40 => "40% - Accent6",
                NamedCellStyle.Accent6Percentage60 => "60% - Accent6",
                NamedCellStyle.Comma => "Comma",
                NamedCellStyle.Comma0 => "Comma [0]",
                NamedCellStyle.Currency => "Currency",
                NamedCellStyle.Currency0 => "Currency [0]",
                _ => "Percent",
            };
        }
    }
}
