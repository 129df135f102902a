/*
 * Exercises FcGrid's cell values, display texts and drawing through its public setters and getters
 * in a live window. Host builds a shown 4 × 5 grid at a fixed screen position, with an optional
 * callback that runs before GridMake. Tests set cell styles and values, call GridDisp, and either
 * read values back or copy the screen with Shot. Cell turns grid coordinates into pixel rectangles
 * from the same widths and heights the grid was given. Ink, Mid and Near then find coloured pixels
 * in those rectangles. GetCell_ValueComboName serves throughout as the way to read a cell's
 * formatted display text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;
using FcDateBox = DorvoZa.Control.FcDate;
using Style = DorvoZa.Control.FcGrid.eDataStyle;

namespace DorvoZa.Tests
{
    public class FcGridValueTests
    {
        /// <summary>
        /// A shown Form hosting a 4 x 5 grid, as a host program sets one up. The grid draws straight to the
        /// screen (not in Paint, so DrawToBitmap sees nothing): pixels are read from the screen.
        /// </summary>
        sealed class Host : IDisposable
        {
            public readonly Form Form = new Form();
            public readonly FcGrid Grid = new FcGrid();
            /// <summary>
            /// Must match the width string passed to SetGrid_XWidth, because Cell computes pixel
            /// positions from these numbers rather than asking the grid.
            /// </summary>
            static readonly int[] W = { 30, 100, 100, 100, 100 };
            /// <summary>
            /// Parsed from the same heights string the grid gets, so Cell follows custom row
            /// heights such as "20,24,44,24,24,24".
            /// </summary>
            readonly int[] H;

            /// <summary>
            /// The before callback runs after the standard settings and before GridMake, so a test
            /// can add settings that must be in place when the cells are built. ComboPatternCount 2
            /// leaves patterns 1 and 2 as the valid combo lists.
            /// </summary>
            public Host(FcGrid.eSelectMode eMode = FcGrid.eSelectMode.Edit, string heights = "20,24,24,24,24,24", Action<FcGrid> before = null)
            {
                H = Array.ConvertAll(heights.Split(','), int.Parse);
                Form.StartPosition = FormStartPosition.Manual;
                // A manual start position and fixed location keep the form on screen where Shot
                // copies from. The grid has to be visible and uncovered for the copy to show its
                // pixels.
                Form.Location = new Point(700, 500);
                Form.ClientSize = new Size(480, 200);
                Grid.Size = new Size(470, 190);
                Form.Controls.Add(Grid);
                Form.Show();
                Grid.SetGrid_SelectMode = eMode;
                Grid.SetGrid_XCount = 4;
                Grid.SetGrid_YCount = 5;
                Grid.SetGrid_XWidth = "30,100,100,100,100";
                Grid.SetGrid_YHeight = heights;
                Grid.SetGrid_Margin = new Padding(2);
                Grid.SetGrid_LineColor = Color.Gray;
                Grid.SetGrid_LineWidth = 1;
                Grid.SetGrid_DefaultFontName = "Sans";
                Grid.SetGrid_DefaultFontSize = 9F;
                Grid.SetGrid_ComboPatternCount = 2;
                if (before != null) before(Grid);
                Grid.GridMake();
            }

            /// <summary>Pixel rectangle of a cell in the grid (each column is its width plus margins 2+2 and line 1).</summary>
            public Rectangle Cell(int x, int y)
            {
                int px = 0, py = 0;
                // Each column and row adds 5 px to its width or height. With the default heights,
                // Cell(2,2) starts at x = 35 + 105 = 140 and y = 25 + 29 = 54 and is 105 × 29. Its
                // right edge, 245, is where Cell(3,2) begins.
                for (int i = 0; i < x; i++) px += W[i] + 5;
                for (int j = 0; j < y; j++) py += H[j] + 5;
                return new Rectangle(px, py, W[x] + 5, H[y] + 5);
            }

            public static void Pump(int ms)
            {
                // Processes messages in 10 ms steps until the time is up. The body runs once even
                // for 0 ms, and the grid's timers tick during the wait.
                DateTime end = DateTime.Now.AddMilliseconds(ms);
                do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
            }

            /// <summary>What the screen shows of the grid.</summary>
            public Bitmap Shot()
            {
                // Waits 100 ms first so paints queued by GridDisp reach the screen before the
                // copy.
                Pump(100);
                Bitmap bmp = new Bitmap(Grid.Width, Grid.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(Grid.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
                return bmp;
            }

            public void Dispose() { Form.Dispose(); }
        }

        static bool Near(Color a, Color b)
        {
            // Sums the channel differences. For example, (100,100,100) against Gray (128,128,128)
            // gives 84 and counts as near, while faint anti-aliased edges fall outside.
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 120;
        }

        /// <summary>Bounds of the pixels of colour c inside r, the cell's border lines left out.</summary>
        static Rectangle Ink(Bitmap bmp, Rectangle r, Color c)
        {
            // Tracks the minimum and maximum over every match, so scattered glyph pixels give one
            // box. The result has exclusive right and bottom (x2 + 1, y2 + 1), and Empty means no
            // pixel matched.
            int x1 = int.MaxValue, y1 = int.MaxValue, x2 = -1, y2 = -1;
            for (int y = r.Top + 2; y < r.Bottom - 1; y++)
                for (int x = r.Left + 2; x < r.Right - 1; x++)
                    if (Near(bmp.GetPixel(x, y), c)) { x1 = Math.Min(x1, x); y1 = Math.Min(y1, y); x2 = Math.Max(x2, x); y2 = Math.Max(y2, y); }
            return x2 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x1, y1, x2 + 1, y2 + 1);
        }

        /// <summary>
        /// Reads one pixel four in from the left edge and four up from the bottom; the tests below
        /// use it as the cell's back colour.
        /// </summary>
        static Color Mid(Bitmap bmp, Rectangle r) { return bmp.GetPixel(r.Left + 4, r.Bottom - 4); }

        // ---- 1. values by data style ----

        [Fact]
        public void EachDataStyleStoresItsValueAndReadsItBack()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // Pattern 1 pairs ids 10, 20, 30 with names Red, Green, Blue. Index 2 therefore
                // selects id 30 and name Blue, and id "10" selects index 0.
                g.SetComboPattern(1, new[] { "10", "20", "30" }, new[] { "Red", "Green", "Blue" });
                g.SetCell_DataStyle(1, 2, Style.Text);
                g.SetCell_DataStyle(2, 2, 2, 3, Style.Number);
                g.SetCell_DataStyle(3, 2, Style.Date);
                g.SetCell_DataStyle(4, 2, Style.CheckBox);
                g.SetCell_DataStyleCombo(1, 3, 1);
                // Cells (3,3) and (4,3) both get pattern 1, but only (3,3) receives a value, so
                // (4,3) reads index -1.
                g.SetCell_DataStyleCombo(3, 3, 4, 3, 1);
                g.SetCell_DataStyle(1, 4, Style.Button);

                g.SetCell_ValueString(1, 2, "abc");
                g.SetCell_ValueNumber(2, 2, 1234.5m);
                g.SetCell_ValueNumber(2, 3, 1250);
                g.SetCell_ValueDatetime(3, 2, new DateTime(2024, 3, 6));
                g.SetCell_ValueCheck(4, 2, true);
                g.SetCell_ValueCombo(1, 3, 2);
                g.SetCell_ValueCombo(3, 3, "10");
                g.SetCell_ValueString(1, 4, "Go");
                g.GridDisp(true);

                Assert.Equal("abc", g.GetCell_ValueString(1, 2));
                Assert.Equal(1234.5m, g.GetCell_ValueDecimal(2, 2));
                Assert.Equal(1250, g.GetCell_ValueInt(2, 3));
                Assert.Equal(new DateTime(2024, 3, 6), g.GetCell_ValueDatetime(3, 2));
                // A date cell reads as an int in yyyyMMdd form and as a decimal with six more
                // digits for the time: 20240306 followed by 000000.
                Assert.Equal(20240306, g.GetCell_ValueInt(3, 2));
                Assert.Equal(20240306000000m, g.GetCell_ValueDecimal(3, 2));   // date cells read as 14 digits
                // A 14-digit string carries both date and time, here 2024-03-06 12:30:00.
                g.SetCell_ValueString(3, 2, "20240306123000");
                Assert.Equal(20240306, g.GetCell_ValueInt(3, 2));
                Assert.Equal(new DateTime(2024, 3, 6, 12, 30, 0), g.GetCell_ValueDatetime(3, 2));   // the time stays after the int read
                Assert.True(g.GetCell_ValueCheckBool(4, 2));
                Assert.Equal("30", g.GetCell_ValueComboId(1, 3));
                Assert.Equal(2, g.GetCell_ValueComboSelectIndex(1, 3));
                Assert.Equal("Blue", g.GetCell_ValueComboName(1, 3));
                Assert.Equal(0, g.GetCell_ValueComboSelectIndex(3, 3));
                Assert.Equal("Red", g.GetCell_ValueComboName(3, 3));
                // The int read of a combo cell gives its id, "10", as the number 10.
                Assert.Equal(10, g.GetCell_ValueInt(3, 3));
                Assert.Equal(-1, g.GetCell_ValueComboSelectIndex(4, 3));

                // The combo cell shows its item name and the button its caption on screen.
                Bitmap bmp = h.Shot();
                // The screen check only asks for some black ink in the combo and button cells; it
                // does not compare glyph shapes.
                Assert.NotEqual(Rectangle.Empty, Ink(bmp, h.Cell(1, 3), Color.Black));
                Assert.NotEqual(Rectangle.Empty, Ink(bmp, h.Cell(1, 4), Color.Black));
            }
        }

        [Theory]
        [InlineData(5, 2)]   // one past the last column (4)
        [InlineData(2, 6)]   // one past the last row (5)
        public void ACellOutsideTheGridChangesNothingAndReadsEmpty(int x, int y)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Number);
                g.SetCell_CustomFormat(2, 2, "#,##0");
                g.SetCell_ValueNumber(2, 2, 1234);

                // Each setter gets the outside cell and must leave cell (2,2) alone. The getters
                // below then return the empty value of their type.
                g.SetCell_DataStyle(x, y, Style.Date);
                g.SetCell_ValueString(x, y, "x");
                g.SetCell_ValueNumber(x, y, 5);
                g.SetCell_ValueDatetime(x, y, new DateTime(2024, 1, 1));
                g.SetCell_ValueCheck(x, y, true);
                g.SetCell_ValueCombo(x, y, 0);
                g.SetCell_ForeColor(x, y, Color.Red);
                // A range that reaches outside is refused whole.
                g.SetCell_CustomFormat(2, 2, x, y, "0.00");
                // Setting the number again redraws (2,2) with whatever format it holds. Reading
                // "1,234" shows the refused range left "#,##0" in place.
                g.SetCell_ValueNumber(2, 2, 1234);
                g.GridDisp(true);

                Assert.Equal("", g.GetCell_ValueString(x, y));
                Assert.Equal(0m, g.GetCell_ValueDecimal(x, y));
                Assert.Equal(0, g.GetCell_ValueInt(x, y));
                Assert.Null(g.GetCell_ValueDatetime(x, y));
                Assert.False(g.GetCell_ValueCheckBool(x, y));
                Assert.Equal("", g.GetCell_ValueComboId(x, y));
                Assert.Equal(-1, g.GetCell_ValueComboSelectIndex(x, y));
                Assert.Equal("", g.GetCell_ValueComboName(x, y));
                Assert.Equal("1,234", g.GetCell_ValueComboName(2, 2));
            }
        }

        [Fact]
        public void AComboListOfTextsOnlyTakesThePositionsAsIdsAndAnUnknownIdChangesNothing()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // Given only texts, the pattern uses the positions 0, 1, 2 as ids, so id "1" picks
                // Green. Id "7" matches no item, and the cell keeps id "1".
                Assert.True(g.SetComboPattern(2, new[] { "Red", "Green", "Blue" }));
                g.SetCell_DataStyleCombo(2, 2, 2);
                g.SetCell_ValueCombo(2, 2, "1");
                Assert.Equal("Green", g.GetCell_ValueComboName(2, 2));
                g.SetCell_ValueCombo(2, 2, "7");
                Assert.Equal("1", g.GetCell_ValueComboId(2, 2));
                // SetCell_DataStyle(ComboBox) puts the cell back on pattern 1.
                g.SetComboPattern(1, new[] { "a", "b" }, new[] { "Apple", "Banana" });
                g.SetCell_DataStyle(2, 2, Style.ComboBox);
                g.SetCell_ValueCombo(2, 2, "b");
                Assert.Equal("Banana", g.GetCell_ValueComboName(2, 2));
            }
        }

        [Theory]
        [InlineData(1, "a,b", "Apple")]          // ids and texts of other lengths
        [InlineData(1, "", "")]                  // no items
        [InlineData(3, "a", "Apple")]            // only 2 patterns were made
        public void AComboPatternThatDoesNotFitIsRefusedAndTheListStays(int nPattern, string ids, string texts)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetComboPattern(1, new[] { "10", "20" }, new[] { "Ten", "Twenty" });
                // An empty string stands for an empty array, because "".Split(',') would give one
                // empty item instead.
                string[] strIds = ids.Length == 0 ? new string[0] : ids.Split(',');
                string[] strTexts = texts.Length == 0 ? new string[0] : texts.Split(',');
                // Each case must return false: unequal lengths, no items, or a pattern number
                // above SetGrid_ComboPatternCount. Afterwards pattern 1 still maps index 1 to
                // Twenty.
                Assert.False(g.SetComboPattern(nPattern, strIds, strTexts));
                g.SetCell_DataStyleCombo(2, 2, 1);
                g.SetCell_ValueCombo(2, 2, 1);
                Assert.Equal("Twenty", g.GetCell_ValueComboName(2, 2));
            }
        }

        // ---- 2. number display ----

        [Theory]
        [InlineData("1234.567", "###,###.00", true, "Standard", "", "Sign", "1,234.56")]   // decimals are cut
        [InlineData("1234.5", "###,###", true, "Standard", "", "Sign", "1,234")]          // no '.' in the format: no fraction
        [InlineData("12", "#,##0.00", true, "Standard", "", "Sign", "12.00")]              // fixed decimals are filled
        [InlineData("0.5", "#,##0.##", true, "Standard", "", "Sign", "0.5")]               // optional decimals as given
        [InlineData("0", "###,###", true, "Standard", "()", "Sign", "(0)")]               // zero shown, in its brackets
        [InlineData("0", "###,###", false, "Standard", "()", "Sign", "")]                  // zero hidden, brackets too
        [InlineData("-1234", "###,###", true, "Money", "()", "Sign", "-(\\1,234)")]      // sign outside, currency inside the brackets
        [InlineData("-1000", "#,##0", true, "MonjyTuki", "", "UpSanKaku", "▲1,000 円")]
        [InlineData("-5", "#,##0", true, "Standard", "", "Standard", "5")]                 // Standard adds no minus mark
        public void ANumberCellShowsItsValueByItsFormatSettings(string value, string format, bool zero, string money, string brackets, string symbol, string expected)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // The format settings are applied before the value, and GetCell_ValueComboName
                // then returns the text built from them. In the first case, 1234.567 with
                // "###,###.00" gives "1,234.56": the 7 is dropped rather than rounded up to .57.
                g.SetCell_DataStyle(2, 2, Style.Number);
                g.SetCell_CustomFormat(2, 2, format);
                g.SetCell_ZeroDispFlg(2, 2, zero);
                g.SetCell_MoneyDispFlg(2, 2, (FcNumber.eMoneyDisp)Enum.Parse(typeof(FcNumber.eMoneyDisp), money));
                if (brackets.Length == 2) g.SetCell_Brackets(2, 2, brackets.Substring(0, 1), brackets.Substring(1));
                g.SetCell_MinusSymbol(2, 2, (FcNumber.eMinusSymbol)Enum.Parse(typeof(FcNumber.eMinusSymbol), symbol));
                // Parsing with the invariant culture reads the '.' as the decimal point on any
                // machine locale.
                g.SetCell_ValueNumber(2, 2, decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
                // GetCell_ValueComboName returns the cell's display text.
                Assert.Equal(expected, g.GetCell_ValueComboName(2, 2));
            }
        }

        [Theory]
        [InlineData(FcNumber.eMinusColor.Red, 255, 0, 0)]
        [InlineData(FcNumber.eMinusColor.Black, 0, 0, 0)]
        [InlineData(FcNumber.eMinusColor.Standard, 0, 0, 255)]   // the cell's own colour
        public void ANegativeNumberIsDrawnInTheMinusColour(FcNumber.eMinusColor eColor, int r, int gr, int b)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Number);
                g.SetCell_CustomFormat(2, 2, "#,##0");
                g.SetCell_ForeColor(2, 2, Color.Blue);
                g.SetCell_MinusColor(2, 2, eColor);
                g.SetCell_ValueNumber(2, 2, -888);
                g.GridDisp(true);
                // Ink looks for any pixel near the expected colour inside the cell. With Standard,
                // the text takes the cell's fore colour set above, Blue (0,0,255).
                Assert.NotEqual(Rectangle.Empty, Ink(h.Shot(), h.Cell(2, 2), Color.FromArgb(r, gr, b)));
            }
        }

        // ---- 3. date display ----

        [Theory]
        [InlineData(3, "ShortCut", "Nomal", "1989-01-07 00:00:00", "昭 64年01月07日")]   // last day of an era
        [InlineData(2, "Symbol", "Nomal", "1989-01-08 00:00:00", "H 01/01/08")]         // first day of the next
        [InlineData(13, "LongName", "Nomal", "2024-03-10 00:00:00", "令和 06年03月10日 (日)")]
        [InlineData(15, "Nomal", "Nomal", "2024-03-06 15:04:09", "2024年03月06日 15時04分09秒")]
        [InlineData(18, "Nomal", "ENG", "2024-03-06 09:30:00", "AM 09:30:00")]
        [InlineData(19, "Nomal", "JPN", "2024-03-06 12:05:00", "午後 00時05分00秒")]
        [InlineData(17, "LongName", "JPN", "2024-03-06 11:59:59", "令和 06年03月06日 午前 11時59分59秒")]
        public void ADateCellShowsItsValueByTheBuiltInPatterns(int nFormat, string nengo, string zone, string when, string expected)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Date);
                // The int from the test data is cast straight to eDateFromat, so each case picks a
                // built-in pattern by its numeric value. The era and time settings are parsed from
                // their enum names.
                g.SetCell_DateFromat(2, 2, (FcDateBox.eDateFromat)nFormat);
                g.SetCell_NengoSelect(2, 2, (FcDateBox.eNengoSelect)Enum.Parse(typeof(FcDateBox.eNengoSelect), nengo));
                g.SetCell_TimeZoneSelect(2, 2, (FcDateBox.eTimeZoneSelect)Enum.Parse(typeof(FcDateBox.eTimeZoneSelect), zone));
                // DateTime.Parse with the invariant culture reads the "yyyy-MM-dd HH:mm:ss"
                // strings the same way on every machine.
                g.SetCell_ValueDatetime(2, 2, DateTime.Parse(when, System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal(expected, g.GetCell_ValueComboName(2, 2));
            }
        }

        [Fact]
        public void ANullDateEmptiesADateCell()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Date);
                g.SetCell_ValueDatetime(2, 2, new DateTime(2024, 3, 6));
                // Null clears the stored date, so both the value and the display text must be
                // empty afterwards.
                g.SetCell_ValueDatetime(2, 2, null);
                Assert.Null(g.GetCell_ValueDatetime(2, 2));
                Assert.Equal("", g.GetCell_ValueComboName(2, 2));
            }
        }

        [Theory]
        [InlineData("String", "YYYY.MM.dd (w)", "2024.03.09 (土)")]
        [InlineData("Number", "yy/MM/dd", "24/03/09")]
        public void AUserFormatShowsADateStoredAsTextOrNumber(string how, string format, string expected)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Date);
                g.SetCell_DateFromat(2, 2, FcDateBox.eDateFromat.UserSetting);
                g.SetCell_CustomFormat(2, 2, format);
                // Under the user format set above, "20240309" as text and 20240309 as a number are
                // both read as 9 March 2024.
                if (how == "String") g.SetCell_ValueString(2, 2, "20240309");
                else g.SetCell_ValueNumber(2, 2, 20240309);
                Assert.Equal(expected, g.GetCell_ValueComboName(2, 2));
            }
        }

        // ---- 4. appearance ----

        [Fact]
        public void CellColoursShowAsSetForACellARangeAndAnArea()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // Text style on (1,2) to (4,4) gives the value cells a style that shows their
                // strings.
                g.SetCell_DataStyle(1, 2, 4, 4, Style.Text);
                g.SetCell_ValueString(2, 2, "Abc");
                g.SetCell_ValueString(0, 3, "3");
                g.SetCell_ForeColor(2, 2, Color.Red);
                g.SetCell_BackColor(2, 2, Color.Yellow);
                // The range (1,3) to (2,4) covers four cells. (3,3) lies just outside it and must
                // keep another back colour.
                g.SetCell_BackColor(1, 3, 2, 4, Color.Cyan);
                g.SetCell_BackColor(FcGrid.eGridArea.TopHead, Color.LightGreen);
                g.SetCell_ForeColor(FcGrid.eGridArea.LeftHead, Color.Blue);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                // Back colours are compared by exact ARGB because Mid reads a flat fill. Text
                // colours go through Ink's loose match.
                Assert.Equal(Color.Yellow.ToArgb(), Mid(bmp, h.Cell(2, 2)).ToArgb());
                Assert.NotEqual(Rectangle.Empty, Ink(bmp, h.Cell(2, 2), Color.Red));
                Assert.Equal(Color.Cyan.ToArgb(), Mid(bmp, h.Cell(1, 3)).ToArgb());
                Assert.Equal(Color.Cyan.ToArgb(), Mid(bmp, h.Cell(2, 4)).ToArgb());
                Assert.NotEqual(Color.Cyan.ToArgb(), Mid(bmp, h.Cell(3, 3)).ToArgb());
                Assert.Equal(Color.LightGreen.ToArgb(), Mid(bmp, h.Cell(2, 0)).ToArgb());
                // Cell (0,3) is in the left head column and holds "3", so blue ink there shows the
                // area's fore colour.
                Assert.NotEqual(Rectangle.Empty, Ink(bmp, h.Cell(0, 3), Color.Blue));
            }
        }

        [Theory]
        [InlineData(Style.Text, HorizontalAlignment.Left, StringAlignment.Center, "L", "M")]
        [InlineData(Style.Text, HorizontalAlignment.Right, StringAlignment.Near, "R", "T")]
        [InlineData(Style.Static, HorizontalAlignment.Center, StringAlignment.Far, "M", "B")]
        [InlineData(Style.Number, HorizontalAlignment.Left, StringAlignment.Center, "R", "M")]   // numbers always right
        [InlineData(Style.Date, HorizontalAlignment.Right, StringAlignment.Center, "L", "M")]    // dates always left
        public void TextIsPlacedByItsAlignment(Style eStyle, HorizontalAlignment eAlign, StringAlignment eVertical, string hz, string vt)
        {
            // Row 2 is 44 px high here, so top, middle and bottom placement differ by more than
            // the thresholds below.
            using (Host h = new Host(FcGrid.eSelectMode.Edit, "20,24,44,24,24,24"))
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, eStyle);
                g.SetCell_TextAlign(2, 2, eAlign);
                g.SetCell_TextVerticalAlign(2, 2, eVertical);
                // Dates get a DateTime value, and every other style gets the number 5555.
                if (eStyle == Style.Date) g.SetCell_ValueDatetime(2, 2, new DateTime(2024, 3, 6));
                else g.SetCell_ValueNumber(2, 2, 5555);
                g.GridDisp(true);

                Rectangle r = h.Cell(2, 2);
                Rectangle ink = Ink(h.Shot(), r, Color.Black);
                int dx = (ink.Left + ink.Right) / 2 - (r.Left + r.Right) / 2, dy = (ink.Top + ink.Bottom) / 2 - (r.Top + r.Bottom) / 2;
                // Horizontally, ink within 8 px of the left edge is L, within 8 px of the right
                // edge R, and a centre within 4 px of the cell's centre M. Anything else reports
                // "?" plus the offset, so a failure shows how far off the text was. Vertically,
                // more than 6 px above centre is T, more than 6 px below is B, and within 3 px is
                // M. Example: Cell(2,2) spans y 54..103 with centre 78, so ink at 60..70 has
                // centre 65, dy = -13, and reads T.
                Assert.Equal(hz, ink.Left - r.Left <= 8 ? "L" : r.Right - ink.Right <= 8 ? "R" : Math.Abs(dx) <= 4 ? "M" : "?" + dx);
                Assert.Equal(vt, dy < -6 ? "T" : dy > 6 ? "B" : Math.Abs(dy) <= 3 ? "M" : "?" + dy);
            }
        }

        [Theory]
        [InlineData(2, 14, 18)]   // font 2: size 16
        [InlineData(4, 7, 11)]    // no font 4: the cell keeps font 1
        public void ACellIsDrawnInTheFontItsIndexPicks(int nIndex, int nMinHeight, int nMaxHeight)
        {
            using (Host h = new Host(FcGrid.eSelectMode.Edit, "20,24,34,24,24,24"))
            {
                FcGrid g = h.Grid;
                g.SetGrid_DefaultFontName2 = "Sans";
                g.SetGrid_DefaultFontSize2 = 16F;
                g.SetGrid_DefaultFontStyl2 = FontStyle.Bold;
                g.SetCell_DataStyle(2, 2, Style.Text);
                g.SetCell_ValueString(2, 2, "H");
                // Index 2 picks the second default font, Sans 16 bold, so "H" is expected to be
                // 14..18 px tall. Index 4 names no font, and 7..11 px fits the 9 pt first font.
                // Row 2 is 34 px high so the taller glyph is not cut.
                g.SetCell_FontIndex(2, 2, nIndex);
                g.GridDisp(true);

                Rectangle r = h.Cell(2, 2);
                int nHeight = Ink(h.Shot(), r, Color.Black).Height;
                Assert.InRange(nHeight, nMinHeight, nMaxHeight);
            }
        }

        [Theory]
        [InlineData(true, 0, 40)]    // wrapped onto more lines
        [InlineData(false, 40, 16)]  // one line, cut at the cell edge; column margin of 40 on the left
        public void MultilineAndColumnMarginsShapeTheText(bool bMultiline, int nMarginLeft, int nMaxHeight)
        {
            using (Host h = new Host(FcGrid.eSelectMode.Edit, "20,24,50,24,24,24"))
            {
                FcGrid g = h.Grid;
                // SetGrid_MarginX is called only in the margin case. The ink then has to start
                // 2..6 px beyond the margin, i.e. 42..46 px from the cell's left edge for a margin
                // of 40.
                if (nMarginLeft > 0) g.SetGrid_MarginX(2, 2, nMarginLeft, 2);
                g.SetCell_DataStyle(2, 2, Style.Text);
                g.SetCell_ValueString(2, 2, "one two three four five six");
                g.SetCell_TextMultiline(2, 2, bMultiline);
                g.SetCell_TextVerticalAlign(2, 2, StringAlignment.Near);
                g.GridDisp(true);

                Rectangle r = h.Cell(2, 2);
                Rectangle ink = Ink(h.Shot(), r, Color.Black);
                // Wrapped text needs at least 20 px of ink height in the 50 px row, while a single
                // cut line stays between 6 and 16 px.
                Assert.InRange(ink.Height, bMultiline ? 20 : 6, nMaxHeight);
                Assert.InRange(ink.Left - r.Left, nMarginLeft + 2, nMarginLeft + 6);
            }
        }

        [Theory]
        [InlineData(2, 2, FcGrid.eCellDirection.Left)]
        [InlineData(4, 2, FcGrid.eCellDirection.Right)]    // last column
        [InlineData(2, 5, FcGrid.eCellDirection.Bottom)]   // last row
        [InlineData(2, 0, FcGrid.eCellDirection.Top)]      // header row
        public void ALineColourAndTypeShowOnTheSideSet(int x, int y, FcGrid.eCellDirection eSide)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // Colour and dash style go on one side of one cell. The cases include the last
                // column, the last row and the header row, whose sides are outer edges.
                g.SetCell_LineColor(x, y, eSide, Color.Blue);
                g.SetCell_LineType(x, y, eSide, DashStyle.Dot);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                Rectangle r = h.Cell(x, y);
                int nBlue = 0, nGaps = 0;
                // Samples 54 points along the side, starting 6 px in. For left and right sides, t
                // is wrapped to stay inside the cell's height: with a 29 px cell, t % 25 + 2 gives
                // offsets 2..26. Cell(4,2).Right = 455 and Cell(2,5).Bottom = 170 both lie inside
                // the 470 × 190 grid. A dotted line must give more than 10 blue hits and more than
                // 10 misses.
                for (int t = 6; t < 60; t++)
                {
                    Point p = eSide == FcGrid.eCellDirection.Left ? new Point(r.Left, r.Top + t % (r.Height - 4) + 2)
                            : eSide == FcGrid.eCellDirection.Right ? new Point(r.Right, r.Top + t % (r.Height - 4) + 2)
                            : eSide == FcGrid.eCellDirection.Top ? new Point(r.Left + t, r.Top)
                            : new Point(r.Left + t, r.Bottom);
                    if (Near(bmp.GetPixel(p.X, p.Y), Color.Blue)) nBlue++; else nGaps++;
                }
                Assert.True(nBlue > 10 && nGaps > 10, "blue dotted line: " + nBlue + " dots, " + nGaps + " gaps");
            }
        }

        [Fact]
        public void LinesSwitchedOffForARangeLeaveNoLineInside()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                // All four line flags are switched off for the block (2,2) to (3,3).
                g.SetCell_LineEnabled(2, 2, 3, 3, false, false, false, false);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                Rectangle r = h.Cell(2, 2);
                // The right and bottom lines of (2,2) are inside the block and must be white. The
                // bottom line of (2,4) is outside the block and keeps the Gray line colour.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(r.Right, r.Top + 10).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(r.Left + 30, r.Bottom).ToArgb());
                Assert.Equal(Color.Gray.ToArgb(), bmp.GetPixel(r.Left + 30, h.Cell(2, 4).Bottom).ToArgb());
            }
        }

        [Theory]
        [InlineData(Style.Disable, FcGrid.eDisableLine.RightDown, true, false)]
        [InlineData(Style.Disable, FcGrid.eDisableLine.LeftDown, false, true)]
        [InlineData(Style.Static, FcGrid.eDisableLine.Cross, true, true)]
        [InlineData(Style.Text, FcGrid.eDisableLine.Cross, false, false)]   // only on Static and Disable cells
        public void ADisabledCellIsStruckThroughByItsLineMode(Style eStyle, FcGrid.eDisableLine eMode, bool bDown, bool bUp)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, eStyle);
                g.SetCell_DisableLineMode(2, 2, eMode);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                Rectangle r = h.Cell(2, 2);
                // Checks the pixel at the given fractions of the cell's width and height, plus one
                // pixel above and one below, for the Gray line colour. In Cell(2,2), 105 × 29, the
                // fractions 0.3, 0.3 give (140 + 31, 54 + 8) = (171, 62).
                Func<double, double, bool> line = (fx, fy) =>
                {
                    int px = r.Left + (int)(fx * (r.Width - 1)), py = r.Top + (int)(fy * (r.Height - 1));
                    for (int d = -1; d <= 1; d++) if (Near(bmp.GetPixel(px, py + d), Color.Gray)) return true;
                    return false;
                };
                // A stroke from top-left to bottom-right passes (0.3,0.3) and (0.7,0.7), and the
                // opposite stroke passes (0.3,0.7) and (0.7,0.3). Cross has to show both.
                Assert.Equal(bDown, line(0.3, 0.3) && line(0.7, 0.7));
                Assert.Equal(bUp, line(0.3, 0.7) && line(0.7, 0.3));
            }
        }

        [Fact]
        public void AJoinedBlockIsDrawnAsOneCellShowingTheFirstCellsValue()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(1, 3, 2, 4, Style.Text);
                g.SetCell_ValueString(1, 3, "First");
                g.SetCell_ValueString(2, 4, "Other");
                // The join is set after both values, so (2,4) still stores "Other", yet the block
                // is drawn with (1,3)'s text.
                g.SetCell_Join(1, 3, 2, 4);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                Rectangle a = h.Cell(1, 3), b = h.Cell(2, 4);
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(a.Right, a.Top + 10).ToArgb());   // no inner column line
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(a.Left + 60, a.Bottom).ToArgb()); // no inner row line
                // Ink searches the whole block, from (1,3)'s top-left to (2,4)'s bottom-right.
                // Text that ends left of column 2 and stays 10 px clear of the top and bottom
                // shows a single short, vertically centred label.
                Rectangle ink = Ink(bmp, Rectangle.FromLTRB(a.Left, a.Top, b.Right, b.Bottom), Color.Black);
                Assert.NotEqual(Rectangle.Empty, ink);
                Assert.True(ink.Right < b.Left, "only the first cell's short text is shown");
                Assert.True(ink.Top > a.Top + 10 && ink.Bottom < b.Bottom - 10, "the text is centred in the block");
            }
        }

        [Theory]
        [InlineData(FcGrid.eSelectMode.Select, false)]
        [InlineData(FcGrid.eSelectMode.Edit, true)]
        [InlineData(FcGrid.eSelectMode.Edit, false)]
        public void TheSelectColourAndTheBoldInputRowShowInTheirModes(FcGrid.eSelectMode eMode, bool bBold)
        {
            // InputRowBold is set through the callback so it is in place when GridMake runs.
            using (Host h = new Host(eMode, before: grid => grid.SetGrid_InputRowBold = bBold))
            {
                FcGrid g = h.Grid;
                g.SetGrid_SelectColor(Color.White, Color.Navy);
                g.GridDisp(true);

                Bitmap bmp = h.Shot();
                Rectangle r = h.Cell(3, 1);
                bool bSelect = eMode == FcGrid.eSelectMode.Select;
                // Only in Select mode is (3,1), in the first data row, expected to show the Navy
                // passed to SetGrid_SelectColor.
                Assert.Equal(bSelect, Mid(bmp, r).ToArgb() == Color.Navy.ToArgb());
                Assert.NotEqual(Color.Navy.ToArgb(), Mid(bmp, h.Cell(0, 1)).ToArgb());   // not the header column
                // In Edit mode, the last pixel row inside (3,1) is Gray only when the input row is
                // bold, i.e. the thicker line reaches one pixel into the cell.
                if (!bSelect) Assert.Equal(bBold, bmp.GetPixel(r.Left + 30, r.Bottom - 1).ToArgb() == Color.Gray.ToArgb());
            }
        }

        // ---- 5. long text tooltip ----

        /// <summary>Rests the mouse on a cell as a user does (MouseMove, then no move for more than the 1 s timer).</summary>
        static Bitmap RestMouseOn(Host h, int x, int y)
        {
            Rectangle r = h.Cell(x, y);
            // OnMouseMove is protected, so it is invoked by reflection. This feeds the grid a move
            // to (r.Left + 20, r.Top + 10) in grid coordinates without moving the real cursor.
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(h.Grid, new object[] { new MouseEventArgs(MouseButtons.None, 0, r.Left + 20, r.Top + 10, 0) });
            // 1.5 s outlasts the 1 s timer and leaves time for the tooltip to paint.
            Host.Pump(1500);
            return h.Shot();
        }

        [Fact]
        public void RestingTheMouseOnACutTextShowsTheWholeTextBelowTheCell()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Text);
                g.SetCell_ValueString(2, 2, "A text much longer than its cell is wide");
                g.GridDisp(true);

                Bitmap bmp = RestMouseOn(h, 2, 2);
                // The tooltip is looked for in a 300 × 18 strip starting 2 px below the cell. Its
                // ink must end more than 60 px past the cell's right edge, farther than the cell's
                // own cut text can reach.
                Rectangle r = h.Cell(2, 2), below = new Rectangle(r.Left, r.Bottom + 2, 300, 18);
                Rectangle ink = Ink(bmp, below, Color.Black);
                Assert.NotEqual(Rectangle.Empty, ink);
                Assert.True(ink.Right > r.Right + 60, "tooltip reaches " + ink.Right + ", cell ends at " + r.Right);
            }
        }

        [Theory]
        [InlineData(2, 2, "Short")]
        [InlineData(2, 2, "Number")]   // numbers get no tooltip
        [InlineData(1, 1, "Edit")]     // nor the cell being edited
        public void NoTooltipForTextThatFitsNumbersOrTheEditCell(int x, int y, string kind)
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(x, y, kind == "Number" ? Style.Number : Style.Text);
                // The custom format is set in every case, also on text cells. Formatted with
                // "#,##0", the number 123456789012345678 is wider than the cell.
                g.SetCell_CustomFormat(x, y, "#,##0");
                if (kind == "Number") g.SetCell_ValueNumber(x, y, 123456789012345678m);
                else g.SetCell_ValueString(x, y, kind == "Short" ? "Short" : "A text much longer than its cell is wide");
                g.GridDisp(true);

                Rectangle r = h.Cell(x, y);
                // An empty Ink result in the strip below the cell means no tooltip was drawn.
                Assert.Equal(Rectangle.Empty, Ink(RestMouseOn(h, x, y), new Rectangle(r.Left, r.Bottom + 2, 300, 18), Color.Black));
            }
        }

        // ---- 6. issue 13: default era and time settings ----

        [Fact]
        public void ADateCellWithTheDefaultEraAndTimeSettingsShowsTheLongEraAndAmPm()
        {
            using (Host h = new Host())
            {
                FcGrid g = h.Grid;
                g.SetCell_DataStyle(2, 2, Style.Date);
                g.SetCell_DateFromat(2, 2, FcDateBox.eDateFromat.NG_jj_MM_dd_tt_hh_mm_ss);
                g.SetCell_ValueDatetime(2, 2, new DateTime(2024, 3, 5, 15, 30, 45));
                // Only the date format is set, so the era and time parts come from the cell's
                // default settings: the long era name and the AM/PM marker.
                Assert.Equal("令和 06/03/05 PM 03:30:45", g.GetCell_ValueComboName(2, 2));
            }
        }
    }
}
