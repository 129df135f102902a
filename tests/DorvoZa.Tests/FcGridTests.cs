/*
 * Checks how FcGrid builds and paints its grid by reading the control's private back-buffer bitmap
 * and data object through reflection, not the screen. MakeGrid sets every grid property, calls
 * GridMake, fills three cells and calls GridDisp. Each test then inspects pixels at coordinates
 * taken from the fixed column and row layout. Count, Same and Bar are the small helpers the
 * assertions share. Expected colours come from the grid's own template arrays, so the tests follow
 * whatever colours the patterns hold.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;

namespace DorvoZa.Tests
{
    public class FcGridTests
    {
        // Layout of the grid below: column 0 is 30 px wide, the others 80; row 0 is 20 px high,
        // the others 18; each cell adds the 1 px line and the margins (2+2 across, 3+1 down),
        // so column borders lie at x = 0, 35, 120, 205, 290 and row borders at y = 0, 25, 48, 71, 94.
        static readonly Rectangle Head2 = Rectangle.FromLTRB(121, 1, 205, 25);   // cell (2,0)
        static readonly Rectangle Left3 = Rectangle.FromLTRB(1, 72, 35, 94);     // cell (0,3)
        static readonly Rectangle Data22 = Rectangle.FromLTRB(121, 49, 205, 71); // cell (2,2)
        static readonly Rectangle Data33 = Rectangle.FromLTRB(206, 72, 290, 94); // cell (3,3)

        /// <summary>
        /// Sets the grid up in this order: size and parenting, then counts, widths, heights and
        /// style properties, then GridMake to build the cells, then cell values, then GridDisp to
        /// paint. The 500 × 400 client area leaves room for the 420 × 330 size used later. The
        /// height string holds 13 values, one for header row 0 and one for each of the 12 data
        /// rows. The width string holds 5, column 0 plus 4 data columns.
        /// </summary>
        static FcGrid MakeGrid(Form form, Size size, int colorPattern, FcGrid.eScrollBer scroll)
        {
            form.ClientSize = new Size(500, 400);
            FcGrid grid = new FcGrid();
            grid.Size = size;
            form.Controls.Add(grid);
            form.Show();
            grid.SetGrid_XCount = 4;
            grid.SetGrid_YCount = 12;
            grid.SetGrid_XWidth = "30,80,80,80,80";
            grid.SetGrid_YHeight = "20" + string.Concat(Enumerable.Repeat(",18", 12));
            grid.SetGrid_FrameFixedX = 0;
            grid.SetGrid_FrameFixedY = 0;
            grid.SetGrid_Margin = new Padding(2);
            grid.SetGrid_LineColor = Color.Red;
            grid.SetGrid_LineWidth = 1;
            grid.SetGrid_ColorPattern = colorPattern;
            grid.SetGrid_ScrollBar = scroll;
            grid.SetGrid_DefaultFontName = "Sans";
            grid.SetGrid_DefaultFontSize = 9F;
            grid.SetGrid_DefaultFontStyl = FontStyle.Regular;
            grid.GridMake();
            grid.SetCell_ValueString(2, 0, "HEAD");
            grid.SetCell_ValueString(0, 3, "3");
            grid.SetCell_ValueString(2, 2, "WWWW");
            grid.GridDisp(true);
            // DoEvents runs the pending window messages so painting has finished before the bitmap
            // is read.
            Application.DoEvents();
            return grid;
        }

        // The image the grid copies to the screen.
        static Bitmap Shown(FcGrid grid)
        {
            // Reads the private back-buffer field by name; if the field is renamed, GetField
            // returns null and the test fails on the null.
            return (Bitmap)typeof(FcGrid).GetField("m_BitmapFull", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
        }

        static FcGridData Data(FcGrid grid)
        {
            return (FcGridData)typeof(FcGrid).GetField("m_cGridData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
        }

        /// <summary>
        /// Counts matches in the half-open rectangle, Left to Right-1 and Top to Bottom-1. Data33
        /// therefore covers x 206..289 and y 72..93, just inside the lines at 205, 290, 71 and 94.
        /// </summary>
        static int Count(Bitmap bmp, Rectangle r, Func<Color, bool> match)
        {
            int n = 0;
            for (int y = r.Top; y < r.Bottom; y++)
                for (int x = r.Left; x < r.Right; x++)
                    if (match(bmp.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>
        /// Compares only red, green and blue, so two colours that differ only in alpha still match.
        /// </summary>
        static bool Same(Color a, Color b)
        {
            return a.R == b.R && a.G == b.G && a.B == b.B;
        }

        /// <summary>
        /// Single throws unless the grid holds exactly one bar of that type.
        /// </summary>
        static ScrollBar Bar<T>(FcGrid grid) where T : ScrollBar
        {
            return grid.Controls.OfType<T>().Single();
        }

        [Fact]
        public void GridMakeAndGridDispDrawTheHeadersAndCellsInThePatternColoursWithScrollBars()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, new Size(300, 150), 2, FcGrid.eScrollBer.Auto);
                FcGridData data = Data(grid);
                Bitmap bmp = Shown(grid);

                // Pattern 2: top head, left head and data back colours; lines in the line colour.
                Color top = data.clTemplate_TopHead_BackColor[1], left = data.clTemplate_LeftHead_BackColor[1], back = data.clTemplate_Data_BackColor[1];
                // (200,5) lies in column 2 (x 120..205) of header row 0, and (30,90) in column 0
                // of row 3 (y 71..94). (285,66) lies in column 3 of row 2. (120,60) and (250,25)
                // sit on the borders x = 120 and y = 25, so they must show the line colour.
                Assert.True(Same(bmp.GetPixel(200, 5), top));
                Assert.True(Same(bmp.GetPixel(30, 90), left));
                Assert.True(Same(bmp.GetPixel(285, 66), back));
                Assert.True(Same(bmp.GetPixel(120, 60), Color.Red));
                Assert.True(Same(bmp.GetPixel(250, 25), Color.Red));

                // Texts are drawn in the pattern's fore colours; an empty cell holds only its back colour.
                Color topFore = data.clTemplate_TopHead_ForeColor[1], leftFore = data.clTemplate_LeftHead_ForeColor[1];
                // Text pixels are matched loosely, because anti-aliased glyph edges never hit a
                // colour exactly. The top head check allows a summed channel distance under 120
                // from its fore colour. The left head check takes bluish pixels, and the data cell
                // check takes dark ones.
                Assert.True(Count(bmp, Head2, c => Math.Abs(c.R - topFore.R) + Math.Abs(c.G - topFore.G) + Math.Abs(c.B - topFore.B) < 120) > 10);
                Assert.True(Count(bmp, Left3, c => c.B > 80 && c.R < 90 && c.G < 90) > 3);
                Assert.True(Count(bmp, Data22, c => c.R < 100 && c.G < 100 && c.B < 100) > 20);
                Assert.Equal(0, Count(bmp, Data33, c => !Same(c, back)));

                // The grid (4 x 12 cells) is larger than the control: both scroll bars show.
                Assert.True(Bar<HScrollBar>(grid).Visible);
                Assert.True(Bar<VScrollBar>(grid).Visible);
                grid.Size = new Size(420, 330);
                Assert.False(Bar<HScrollBar>(grid).Visible);
                Assert.False(Bar<VScrollBar>(grid).Visible);

                // GridDispose releases the bitmaps (hidden first: a paint after it would draw from
                // the released bitmap).
                grid.Hide();
                grid.GridDispose();
                // A disposed System.Drawing image throws ArgumentException from its properties,
                // which shows the back buffer was released.
                Assert.Throws<ArgumentException>(() => bmp.Width);
            }
        }

        [Fact]
        public void AnyOtherColorPatternFallsBackToPattern1()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, new Size(300, 150), 7, FcGrid.eScrollBer.Auto);
                FcGridData data = Data(grid);
                Bitmap bmp = Shown(grid);
                // Index 0 of each template array holds pattern 1, so pattern 7 is expected to
                // paint exactly as pattern 1.
                Assert.True(Same(bmp.GetPixel(200, 5), data.clTemplate_TopHead_BackColor[0]));
                Assert.True(Same(bmp.GetPixel(30, 90), data.clTemplate_LeftHead_BackColor[0]));
                Assert.True(Same(bmp.GetPixel(285, 66), data.clTemplate_Data_BackColor[0]));
            }
        }

        [Theory]
        [InlineData(FcGrid.eScrollBer.None, 300, 150, false, false)]      // bars off although the grid is larger
        [InlineData(FcGrid.eScrollBer.XY_Scroll, 420, 330, true, true)]   // bars on although the grid fits
        public void ScrollBarSettingOverridesTheSizeRule(FcGrid.eScrollBer scroll, int width, int height, bool h, bool v)
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, new Size(width, height), 1, scroll);
                Assert.Equal(h, Bar<HScrollBar>(grid).Visible);
                Assert.Equal(v, Bar<VScrollBar>(grid).Visible);
            }
        }

        [Fact]
        public void ARebuildKeepsOneCharacterWidthPerColumnWithTheDefaultForAMissingWidth()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, new Size(300, 150), 1, FcGrid.eScrollBer.Auto);
                grid.SetGrid_WidthUnit = FcGrid.eWidthUnit.Characters;
                grid.SetGrid_XWidth = "0,8";
                grid.GridMake();
                // With the unit in characters, "0,8" sets only columns 0 and 1. The three columns
                // the string doesn't reach are expected to get 10 each.
                Assert.Equal(new[] { 0, 8, 10, 10, 10 }, Data(grid).lstXKeta);
            }
        }

        // Issue 13: a checked and an unchecked check box cell are drawn differently.
        [Fact]
        public void CheckedAndUncheckedCheckBoxCellsDrawDifferentImages()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, new Size(300, 150), 1, FcGrid.eScrollBer.Auto);
                // The range form covers cells (3,1) to (3,2). GridDisp runs again after the checks
                // are set, so the back buffer holds the check boxes.
                grid.SetCell_DataStyle(3, 1, 3, 2, FcGrid.eDataStyle.CheckBox);
                grid.SetCell_ValueCheck(3, 1, true);
                grid.SetCell_ValueCheck(3, 2, false);
                grid.GridDisp(true);
                Bitmap bmp = Shown(grid);
                Func<Color, bool> dark = c => c.R < 100 && c.G < 100 && c.B < 100;
                // Column 3 spans x 205..290, and rows 1 and 2 span y 25..48 and 48..71. The two
                // rectangles are therefore the insides of cells (3,1) and (3,2) without their
                // lines.
                int nOn = Count(bmp, Rectangle.FromLTRB(206, 26, 290, 48), dark), nOff = Count(bmp, Rectangle.FromLTRB(206, 49, 290, 71), dark);
                Assert.True(nOff > 0, "the unchecked box has a border");
                Assert.True(nOn > nOff, "the checked box is filled inside");
            }
        }
    }
}
