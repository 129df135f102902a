/*
 * Drives FcGrid through its input paths by hosting a real grid on a shown form and feeding it
 * window messages, clicks and API calls. MakeGrid builds a 7-column, 30-row grid with one data
 * style per column and returns it already drawn. The helpers find the editor now shown, send keys
 * and characters to it or to the grid, send wheel messages at screen points, and read the current
 * cell as "x,y". Every test makes its own form in a using block, so the grid and its editors are
 * disposed after the assertions. The tests cover editing, keyboard and Enter routes, mouse and
 * scroll bars, select modes, input-row tracking and clearing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;
using static DorvoZa.Tests.WindowMessages;

namespace DorvoZa.Tests
{
    using Control = System.Windows.Forms.Control;
    using FcDate = DorvoZa.Control.FcDate;

    /// <summary>
    /// Each fact builds a fresh grid with MakeGrid, so nothing carries over between tests. The
    /// pixel positions asserted below all rest on the layout described for MakeGrid.
    /// </summary>
    public class FcGridInputTests
    {
        // Columns 1..7: Text, Number (#,##0), Date, CheckBox, ComboBox, Static, Button; 30 rows.
        // Column 0 is 35 px wide, the others 65 (60 + margins + line); every row is 23 px high,
        // so unscrolled cell (x, y) starts at (35 + 65 * (x - 1), 23 * y); columns 1..4 and rows 1..9
        // are in view.
        static FcGrid MakeGrid(Form form, Action<FcGrid> setup = null, FcGrid.eSelectMode mode = FcGrid.eSelectMode.Edit)
        {
            // The form is shown before the grid is configured, so the settings and GridMake run on
            // a control that already has a handle.
            form.ClientSize = new Size(500, 320);
            FcGrid grid = new FcGrid();
            grid.Size = new Size(360, 260);
            form.Controls.Add(grid);
            form.Show();
            grid.SetGrid_SelectMode = mode;
            grid.SetGrid_XCount = 7;
            grid.SetGrid_YCount = 30;
            // The width list gives column 0 first, then one entry per data column:
            // "30,60,60,60,60,60,60,60". With a 2 px margin on each side and a 1 px line, these
            // become 30 + 2 + 2 + 1 = 35 and 60 + 5 = 65.
            grid.SetGrid_XWidth = "30" + string.Concat(Enumerable.Repeat(",60", 7));
            // The height list gives row 0 plus the 30 rows, all 18, so each row is 18 + 2 + 2 + 1
            // = 23 px.
            grid.SetGrid_YHeight = "18" + string.Concat(Enumerable.Repeat(",18", 30));
            grid.SetGrid_FrameFixedX = 0;
            grid.SetGrid_FrameFixedY = 0;
            grid.SetGrid_Margin = new Padding(2);
            grid.SetGrid_LineWidth = 1;
            grid.SetGrid_DefaultFontName = "Sans";
            grid.SetGrid_DefaultFontSize = 9F;
            grid.SetGrid_ComboPatternCount = 1;
            // The combo pattern and the per-cell styles are applied after GridMake, on the cells
            // it has built.
            grid.GridMake();
            // Pattern 1 is the list that column 5 refers to through SetCell_DataStyleCombo(...,
            // 1). ComboPatternCount was set to 1 before GridMake for it.
            grid.SetComboPattern(1, new[] { "Red", "Green", "Blue" });
            // Each call styles the block (x, 1) to (x, 12), so only rows 1..12 get these editors.
            // Rows 13..30 keep the grid's default style.
            grid.SetCell_DataStyle(1, 1, 1, 12, FcGrid.eDataStyle.Text);
            grid.SetCell_DataStyle(2, 1, 2, 12, FcGrid.eDataStyle.Number);
            grid.SetCell_CustomFormat(2, 1, 2, 12, "#,##0");
            grid.SetCell_DataStyle(3, 1, 3, 12, FcGrid.eDataStyle.Date);
            grid.SetCell_DataStyle(4, 1, 4, 12, FcGrid.eDataStyle.CheckBox);
            grid.SetCell_DataStyleCombo(5, 1, 5, 12, 1);
            grid.SetCell_DataStyle(6, 1, 6, 12, FcGrid.eDataStyle.Static);
            grid.SetCell_DataStyle(7, 1, 7, 12, FcGrid.eDataStyle.Button);
            // setup runs after the defaults, so a test can override single cells before the grid
            // is drawn. For example, (3,3) becomes a Button or (7,2) becomes Text.
            if (setup != null) setup(grid);
            // GridDisp(true) draws the configured grid. DoEvents then handles pending messages, so
            // editors and scroll bars are placed before the test inspects them.
            grid.GridDisp(true);
            Application.DoEvents();
            return grid;
        }

        /// <summary>
        /// This is the middle of an unscrolled cell: 32 px into its 65 px column and 11 px into its
        /// 23 px row. Center(3, 4) is (35 + 130 + 32, 92 + 11) = (197, 103).
        /// </summary>
        static Point Center(int x, int y) { return new Point(35 + 65 * (x - 1) + 32, 23 * y + 11); }

        // The editor shown over the current cell (the grid parks unused editors at 1 x 1 px).
        static Control Editor(FcGrid grid)
        {
            // Scroll bars are excluded because they are also visible children wider than 1 px.
            // FirstOrDefault gives null in modes that show no editor, and the Static and Select
            // tests rely on that.
            return grid.Controls.Cast<Control>().FirstOrDefault(c => c.Visible && c.Width > 1 && !(c is ScrollBar));
        }

        // A key goes to the editor when one is shown, else to the grid itself.
        static void Press(FcGrid grid, Keys k) { Send(Editor(grid) ?? grid, WM_KEYDOWN, (int)k); }
        /// <summary>
        /// Each character is a separate WM_CHAR to the editor found at that moment, so an editor
        /// must already be shown.
        /// </summary>
        static void Type(FcGrid grid, string s) { foreach (char ch in s) Send(Editor(grid), WM_CHAR, ch); }
        static void Wheel(FcGrid grid, int delta)
        {
            // The point over cell (1, 3) is converted to screen coordinates because WM_MOUSEWHEEL
            // carries the cursor position on the screen.
            Point s = grid.PointToScreen(Center(1, 3));
            Send(grid, WM_MOUSEWHEEL, delta << 16, (s.Y << 16) | s.X);
        }
        /// <summary>
        /// Returns the current column and row. In Select, Static and Sleep modes the column reads
        /// 0.
        /// </summary>
        static string Pos(FcGrid grid) { return grid.GetGrid_X + "," + grid.GetGrid_Y; }

        // ---- 1. Editing ----

        [Fact]
        public void TypedValuesAreStoredShownFormattedAndReportedAsChanges()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var moves = new List<GridEventArgs>();
                // Each move is logged with the old cell, the new cell, and whether the cell left
                // behind changed.
                grid.FcGrid_CellMove += (s, e) => moves.Add(e);

                // The grid starts on (1,1), a Text cell, so its text box is the editor.
                Assert.IsType<ComTextBoxEx>(Editor(grid));
                Type(grid, "abc");
                Press(grid, Keys.Enter);
                Control number = Editor(grid);
                Assert.IsType<FcNumber>(number);
                // The number editor sits inside cell (2,1), whose top-left is (100, 23), offset by
                // 3 px across and 4 px down.
                Assert.Equal(new Point(35 + 65 + 3, 23 + 4), number.Location);
                Type(grid, "1234");
                Press(grid, Keys.Enter);

                Assert.Equal("3,1", Pos(grid));
                Assert.IsType<FcDate>(Editor(grid));
                // The date is typed as eight digits; once stored, it is shown as 2024/03/15.
                Type(grid, "20240315");
                Press(grid, Keys.Enter);
                Press(grid, Keys.Enter);            // the check box is left as it was
                Assert.Equal("abc", grid.GetCell_ValueString(1, 1));
                Assert.Equal(1234, grid.GetCell_ValueInt(2, 1));
                Assert.Equal("1,234", grid.GetCell_ValueComboName(2, 1));     // the display text
                Assert.Equal(new DateTime(2024, 3, 15), grid.GetCell_ValueDatetime(3, 1));
                Assert.Equal("2024/03/15", grid.GetCell_ValueComboName(3, 1));
                // Every move reports a change except the one leaving the untouched check box
                // (4,1), where bCellChange is False.
                Assert.Equal(new[] { "1,1>2,1 True", "2,1>3,1 True", "3,1>4,1 True", "4,1>5,1 False" },
                    moves.Select(e => e.nOldPosX + "," + e.nOldPosY + ">" + e.nPosX + "," + e.nPosY + " " + e.bCellChange));
            }
        }

        [Theory]
        [InlineData(4, typeof(CheckBox))]
        [InlineData(5, typeof(ComboBox))]
        [InlineData(6, null)]               // Static: no editor, nothing typed reaches the cell
        public void EachDataStyleEditsWithItsOwnControl(int x, Type editor)
        {
            using (Form form = new Form())
            {
                // Only (6,2) gets a value, so the Static case can check that a typed 'z' does not
                // replace it.
                FcGrid grid = MakeGrid(form, g => g.SetCell_ValueString(6, 2, "fixed"));
                // GridScroll(x, 2) makes the cell current. The x - GetGrid_LeftX term below allows
                // for any horizontal scroll this causes for column 5.
                grid.GridScroll(x, 2);
                Control c = Editor(grid);
                Assert.Equal(x + ",2", Pos(grid));
                if (editor == null)
                {
                    Assert.Null(c);
                    // The character goes straight to the grid because there is no editor.
                    Send(grid, WM_CHAR, 'z');
                    Assert.Equal("fixed", grid.GetCell_ValueString(6, 2));
                    return;
                }
                Assert.IsType(editor, c);
                Point mid = new Point(c.Left + c.Width / 2, c.Top + c.Height / 2);
                // The editor's centre must lie inside the cell's rectangle. That column starts x -
                // LeftX columns right of column 1's 35 px start, and row 2 spans y 46..68.
                Assert.True(new Rectangle(35 + 65 * (x - grid.GetGrid_LeftX), 46, 65, 23).Contains(mid));
            }
        }

        [Theory]
        [InlineData(false, "abcdef", "abcd")]    // 4 characters
        [InlineData(true, "あいう", "あい")]      // 4 Shift_JIS bytes
        public void TextMaxLengthCountsCharactersOrBytesAndACellWithNoLimitTakesAnyLength(bool bytes, string typed, string kept)
        {
            using (Form form = new Form())
            {
                // Only (1,1) gets a limit of 4. bytes chooses whether that limit counts Shift_JIS
                // bytes or characters.
                FcGrid grid = MakeGrid(form, g => g.SetCell_TextMaxLength(1, 1, 4, bytes));
                Type(grid, typed);
                Press(grid, Keys.Down);
                // Down commits the text and moves to (1,2). "abcdef" keeps 4 characters, and each
                // kana takes 2 bytes, so only two of the three fit.
                Assert.Equal(kept, grid.GetCell_ValueString(1, 1));
                // (1,2) has no limit set, so all 8 characters are kept.
                Type(grid, "abcdefgh");
                Press(grid, Keys.Down);
                Assert.Equal("abcdefgh", grid.GetCell_ValueString(1, 2));
            }
        }

        [Fact]
        public void CellSettingsReachTheEditorAndReversNowSelectsTheText()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, g =>
                {
                    // Revers is set on (1,2) and (2,2); the IME mode is set on (1,2) only.
                    g.SetCell_ValueString(1, 2, "hello");
                    g.SetCell_Revers(1, 2, true);
                    g.SetCell_ImeMode(1, 2, ImeMode.Hiragana);
                    g.SetCell_Revers(2, 2, true);
                });
                // The host selects the text of each cell it moves to.
                grid.FcGrid_CellMove += (s, e) => grid.SetCell_ReversNow();
                // Down moves to (1,2) and the CellMove handler calls SetCell_ReversNow. The text
                // box then has all of "hello" selected and carries the cell's IME mode.
                Press(grid, Keys.Down);
                TextBox text = (TextBox)Editor(grid);
                Assert.Equal("hello", text.SelectedText);
                Assert.Equal(ImeMode.Hiragana, text.ImeMode);

                Press(grid, Keys.Right);    // the caret is not at the end: Right stays in the text
                Assert.Equal("1,2", Pos(grid));
                // End puts the caret after the text, so the next Right leaves the cell for the
                // number cell (2,2).
                Press(grid, Keys.End);
                Press(grid, Keys.Right);
                FcNumber number = (FcNumber)Editor(grid);
                // Whatever the number editor shows is fully selected, because (2,2) also has
                // Revers set.
                Assert.Equal(number.Text, number.SelectedText);
            }
        }

        [Fact]
        public void ButtonClickAndComboChoiceRaiseTheirEvents()
        {
            using (Form form = new Form())
            {
                // Setup turns (3,3), normally a Date cell, into a Button so that a click on it can
                // be tested.
                FcGrid grid = MakeGrid(form, g => g.SetCell_DataStyle(3, 3, FcGrid.eDataStyle.Button));
                var got = new List<string>();
                grid.FcGrid_ButtonClick += (s, e) => got.Add("button " + e.nPosX + "," + e.nPosY);
                grid.FcGrid_SelectedIndexChanged += (s, e) => got.Add("combo " + e.nPosX + "," + e.nPosY);
                // Center(3, 3) is (197, 80), inside the button cell.
                Click(grid, Center(3, 3));
                Assert.Equal("1,1", Pos(grid));     // a button cell does not become current

                // (5,2) is a combo cell fed by pattern 1: Red, Green, Blue.
                grid.GridScroll(5, 2);
                ComboBox combo = (ComboBox)Editor(grid);
                combo.SelectedIndex = 2;        // what picking "Blue" from the list does
                // The button event comes from the click and the combo event from the index change,
                // and each names the cell it came from.
                Assert.Equal(new[] { "button 3,3", "combo 5,2" }, got);
                // Down commits the choice. GetCell_ValueComboName then reads back the item text.
                Press(grid, Keys.Down);
                Assert.Equal("Blue", grid.GetCell_ValueComboName(5, 2));
            }
        }

        // ---- 2. Keyboard ----

        [Fact]
        public void ArrowsAndPagesMoveTheCellAndTheHostSeesEachKey()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var keys = new List<string>();
                // Each key is logged twice: first by FcGrid_KeyDown with the old and new cell,
                // then by FcGrid_KeyDownMsg with the raw message.
                grid.FcGrid_KeyDown += (s, k, e) => keys.Add(k + " " + e.nOldPosX + "," + e.nOldPosY + ">" + e.nPosX + "," + e.nPosY);
                grid.FcGrid_KeyDownMsg += (object s, ref Message m, Keys k, GridEventArgs e) => keys.Add("msg " + m.Msg + " " + k);

                Press(grid, Keys.Down);
                Press(grid, Keys.Right);
                Press(grid, Keys.Right);
                Press(grid, Keys.Up);
                Press(grid, Keys.Left);
                // Down, Right, Right, Up, Left go (1,1) > (1,2) > (2,2) > (3,2) > (3,1) > (2,1).
                Assert.Equal("2,1", Pos(grid));
                Assert.Equal("Down 1,1>1,2", keys[0]);
                // 256 is WM_KEYDOWN, the message Press sends.
                Assert.Equal("msg 256 Down", keys[1]);
                // Entries come in pairs per key, so index 8 is the KeyDown entry of the fifth key,
                // Left.
                Assert.Equal("Left 3,1>2,1", keys[8]);

                // A page key shows the next screen (9 rows) and goes to its far row.
                var pages = new List<string>();
                foreach (Keys k in new[] { Keys.PageDown, Keys.PageDown, Keys.PageUp, Keys.PageUp })
                {
                    Press(grid, k);
                    pages.Add(Pos(grid) + " top " + grid.GetGrid_TopY);
                }
                // With 9 rows per screen, the first PageDown from row 1 shows rows 10..18 and
                // lands on 18, and the second shows 19..27 and lands on 27. PageUp then shows
                // 10..18 and lands on 10, and the next shows 1..9 and lands on 1.
                Assert.Equal(new[] { "2,18 top 10", "2,27 top 19", "2,10 top 10", "2,1 top 1" }, pages);
            }
        }

        [Fact]
        public void AMenuShortcutPressedInTheGridReachesTheForm()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                int saved = 0;
                MenuStrip menu = new MenuStrip();
                ToolStripMenuItem item = new ToolStripMenuItem("Save", null, (s, e) => saved++);
                menu.Items.Add(item);
                form.Controls.Add(menu);
                item.ShortcutKeys = Keys.F5;        // set once on the menu: Mono takes no keys from the constructor
                // F5 goes to the text editor over (1,1). The handler count of 1 shows it reached
                // the form's menu item exactly once.
                Press(grid, Keys.F5);
                Assert.Equal(1, saved);
            }
        }

        [Theory]
        [InlineData(FcGrid.eEnterScroll.Auto, 7, 2, "1,3")]       // last column: next row, column 1
        [InlineData(FcGrid.eEnterScroll.Up, 2, 2, "2,1")]
        [InlineData(FcGrid.eEnterScroll.Down, 2, 2, "2,3")]
        [InlineData(FcGrid.eEnterScroll.Left, 2, 2, "1,2")]
        [InlineData(FcGrid.eEnterScroll.Right, 2, 2, "3,2")]
        [InlineData(FcGrid.eEnterScroll.DownReturn, 3, 2, "1,3")]
        public void EnterMovesAsTheCellSays(FcGrid.eEnterScroll how, int x, int y, string to)
        {
            using (Form form = new Form())
            {
                // (7,2) is made Text because a Button cell does not become current. The Auto case
                // needs it as a real last-column cell.
                FcGrid grid = MakeGrid(form, g => { g.SetCell_DataStyle(7, 2, FcGrid.eDataStyle.Text); g.SetCell_EnterScroll(x, y, how); });
                grid.GridScroll(x, y);
                Press(grid, Keys.Enter);
                // Auto at the last column wraps to column 1 of the next row. DownReturn goes to
                // column 1 of the next row even from column 3.
                Assert.Equal(to, Pos(grid));
            }
        }

        [Fact]
        public void EnterToTheRightScrollsThePassedCellIntoView()
        {
            using (Form form = new Form())
            {
                // Both (4,2) and (5,2) move right on Enter, so two presses step from column 4 to
                // column 6.
                FcGrid grid = MakeGrid(form, g => { g.SetCell_EnterScroll(4, 2, FcGrid.eEnterScroll.Right); g.SetCell_EnterScroll(5, 2, FcGrid.eEnterScroll.Right); });
                grid.GridScroll(4, 2);
                Press(grid, Keys.Enter);
                // Columns 5 and 6 lie beyond the initially visible columns 1..4, yet the second
                // Enter must still reach (6,2).
                Press(grid, Keys.Enter);
                Assert.Equal("6,2", Pos(grid));
            }
        }

        [Fact]
        public void EnterToTheRightLeavesAJoinedBlock()
        {
            using (Form form = new Form())
            {
                // (1,2) and (2,2) are joined into one cell, and that cell moves right on Enter.
                FcGrid grid = MakeGrid(form, g => { g.SetCell_Join(1, 2, 2, 2); g.SetCell_EnterScroll(1, 2, FcGrid.eEnterScroll.Right); });
                grid.GridScroll(1, 2);
                Press(grid, Keys.Enter);
                // The move skips the joined (2,2) and lands on (3,2).
                Assert.Equal("3,2", Pos(grid));
            }
        }

        [Fact]
        public void EnterGoesToTheGivenCellAndDisabledCellsAreSkipped()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, g =>
                {
                    // Enter at (1,1) jumps to (3,11). At (1,11) it targets (2,11), which setup
                    // then disables.
                    g.SetCell_EnterScroll(1, 1, 3, 11);
                    g.SetCell_EnterScroll(1, 11, 2, 11);
                    g.SetCell_DataStyle(2, 11, FcGrid.eDataStyle.Disable);
                    g.SetCell_DataStyle(2, 2, FcGrid.eDataStyle.Disable);
                });
                // Clicking the disabled (2,2) leaves the current cell on (1,1).
                Click(grid, Center(2, 2));
                Assert.Equal("1,1", Pos(grid));
                Press(grid, Keys.Enter);
                // Row 11 is below the 9 visible rows, so the grid scrolls to show it.
                Assert.Equal("3,11", Pos(grid));
                // Left from (3,11) passes over the disabled (2,11) and stops on (1,11).
                Press(grid, Keys.Left);
                Assert.Equal("1,11", Pos(grid));
                Press(grid, Keys.Enter);            // the given cell is disabled: no move
                Assert.Equal("1,11", Pos(grid));
            }
        }

        [Fact]
        public void FixedRowsAndColumnsStayInView()
        {
            using (Form form = new Form())
            {
                // One row and one column are fixed and stay on screen while the rest scrolls.
                FcGrid grid = MakeGrid(form, g => { g.SetGrid_FrameFixedY = 1; g.SetGrid_FrameFixedX = 1; });
                // Going to the last cell (7,30) scrolls both ways, as the LeftX and TopY check
                // confirms.
                grid.GridScroll(7, 30);
                Assert.Equal("7,30", Pos(grid));
                Assert.True(grid.GetGrid_LeftX > 2 && grid.GetGrid_TopY > 2);
                Click(grid, Center(1, 1));        // row 1 and column 1 are still where they were
                Assert.Equal("1,1", Pos(grid));
                // Center(2,2) is the first scrolling cell position on screen, which now shows
                // column LeftX and row TopY, so the click selects that cell.
                Click(grid, Center(2, 2));
                Assert.Equal(grid.GetGrid_LeftX + "," + grid.GetGrid_TopY, Pos(grid));
            }
        }

        // ---- 3. Mouse and scrolling ----

        [Fact]
        public void ClickingACellMakesItCurrentAndRaisesTheClickEvents()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var got = new List<string>();
                // Both handlers log the clicked cell from nClickX and nClickY.
                grid.FcGrid_MouseClick += (s, m, e) => got.Add("click " + e.nClickX + "," + e.nClickY);
                grid.FcGrid_MouseDoubleClick += (s, m, e) => got.Add("double " + e.nClickX + "," + e.nClickY);
                Click(grid, Center(3, 4));
                Assert.Equal("3,4", Pos(grid));
                // The call with true leads to both a click and a double click being logged for
                // (1,5).
                Click(grid, Center(1, 5), true);
                Assert.Equal("1,5", Pos(grid));
                Assert.Equal(new[] { "click 3,4", "click 1,5", "double 1,5" }, got);
            }
        }

        [Theory]
        [InlineData(false, "1,2", "1,1")]       // one row per notch
        [InlineData(true, "1,9", "1,1")]        // a screen per notch
        public void TheWheelScrollsByARowOrAPage(bool page, string down, string up)
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, g => g.SetGrid_MouseWheelPageScroll = page);
                Wheel(grid, -120);
                Assert.Equal(down, Pos(grid));
                Wheel(grid, 120);
                // The second notch up starts on row 1, which has nothing above it, so the cell
                // stays on row 1.
                Wheel(grid, 120);
                Assert.Equal(up, Pos(grid));
            }
        }

        /// <summary>
        /// DownPage from row 5 shows rows 10..18 and lands on the last of them. LeftPage and
        /// RightPage reach the first and last columns. Enter moves right.
        /// </summary>
        [Theory]
        [InlineData(FcGrid.eScroll.Down, "4,6")]
        [InlineData(FcGrid.eScroll.Up, "4,4")]
        [InlineData(FcGrid.eScroll.Left, "3,5")]
        [InlineData(FcGrid.eScroll.Right, "5,5")]
        [InlineData(FcGrid.eScroll.DownPage, "4,18")]  // the last row of the next screen
        [InlineData(FcGrid.eScroll.UpPage, "4,1")]
        [InlineData(FcGrid.eScroll.LeftPage, "1,5")]
        [InlineData(FcGrid.eScroll.RightPage, "7,5")]
        [InlineData(FcGrid.eScroll.Enter, "5,5")]
        public void GridScrollMovesOneStep(FcGrid.eScroll how, string to)
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                // Every case starts on (4,5), with rows 1..9 and columns 1..4 on screen.
                grid.GridScroll(4, 5);
                // GridScroll(eScroll) returns true here for each step that is made.
                Assert.True(grid.GridScroll(how));
                Assert.Equal(to, Pos(grid));
            }
        }

        [Fact]
        public void GridScrollTopLeftPutsTheCellAtTheTopLeft()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var got = new List<string>();
                grid.FcGrid_Scroll += (s, e) => got.Add(e.nTopLeftX + "," + e.nTopLeftY);
                // Column 0 is the row header, so GridScroll(0, 3) returns false and moves nothing.
                Assert.False(grid.GridScroll(0, 3));
                Assert.True(grid.GridScrollTopLeft(3, 4));
                Assert.Equal("3,4", Pos(grid));
                Assert.Equal("3,4", grid.GetGrid_LeftX + "," + grid.GetGrid_TopY);
                // Only the GridScrollTopLeft call changed the view, so there is one Scroll event,
                // with top-left (3,4).
                Assert.Equal(new[] { "3,4" }, got);
            }
        }

        // The rows above the top row become a multiple of the step (scrolling down to row 12
        // shows rows 4..12 by default; scrolling up to row 15 puts it at the top).
        [Theory]
        [InlineData(1, 4, 15)]
        [InlineData(2, 5, 15)]
        [InlineData(3, 4, 13)]
        public void TaniScrollMovesTheViewInStepsOfItsRows(int rows, int downTop, int upTop)
        {
            using (Form form = new Form())
            {
                // To show row 12 in 9 rows going down, the top must be at 4, leaving 3 rows above.
                // Step 2 rounds 3 up to 4 (top 5), and step 3 keeps 3 (top 4). Going up to row 15
                // leaves 14 rows above: steps 1 and 2 keep 14 (top 15), and step 3 rounds down to
                // 12 (top 13).
                FcGrid grid = MakeGrid(form, g => g.SetGrid_SetTaniScroll = rows);
                grid.GridScroll(1, 12);
                Assert.Equal(downTop, grid.GetGrid_TopY);
                grid.GridScroll(1, 30);
                grid.GridScroll(1, 15);
                Assert.Equal(upTop, grid.GetGrid_TopY);
            }
        }

        // Going down, 4 rows above the top become 6, and 8 become 9.
        [Fact]
        public void TaniScrollOfThreeRowsGoingDownStopsOnAStep()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, g => g.SetGrid_SetTaniScroll = 3);
                grid.GridScroll(1, 13);
                // Showing row 13 needs the top at 5 or more, so it lands at 7. Row 17 needs a top
                // of at least 9, so it lands at 10.
                Assert.Equal(7, grid.GetGrid_TopY);
                grid.GridScroll(1, 17);
                Assert.Equal(10, grid.GetGrid_TopY);
            }
        }

        // ---- 4. Select modes ----

        [Fact]
        public void SelectModeSelectsWholeRowsAndMultiSelectTogglesThem()
        {
            using (Form form = new Form())
            {
                // Select mode shows no editor. The row is the selection and the column reads 0.
                FcGrid grid = MakeGrid(form, null, FcGrid.eSelectMode.Select);
                Assert.Null(Editor(grid));
                Click(grid, Center(3, 4));
                Assert.Equal(4, grid.GetGrid_Y);
                Assert.Equal(0, grid.GetGrid_X);
                Press(grid, Keys.Down);
                Assert.Equal(5, grid.GetGrid_Y);
                // GetGrid_MultiSelect gives the selected rows as a comma string; here only the
                // current row is in it.
                Assert.Equal("5", grid.GetGrid_MultiSelect);

                grid.SetGrid_SelectMode = FcGrid.eSelectMode.MultiSelect;
                // Clicks add rows 2, 7 and 4, and the second click on 4 removes it again. Row 5
                // stays from before the mode change, and the rows are listed in ascending order.
                foreach (int y in new[] { 2, 7, 4, 4 }) Click(grid, Center(2, y));
                Assert.Equal("2,5,7", grid.GetGrid_MultiSelect);
            }
        }

        // Static has no current cell but scrolls; Sleep ignores keys until a mode is set, and
        // leaving it lays the grid out again, with the editor on cell (1,1).
        [Theory]
        [InlineData(FcGrid.eSelectMode.Static, 2, false)]
        [InlineData(FcGrid.eSelectMode.Sleep, 1, true)]
        public void StaticAndSleepTakeNoInput(FcGrid.eSelectMode mode, int y, bool editorAfter)
        {
            using (Form form = new Form())
            {
                // In both modes the click on row 3 and the Down key are sent, yet no editor
                // appears.
                FcGrid grid = MakeGrid(form, null, mode);
                Click(grid, Center(1, 3));
                Press(grid, Keys.Down);
                Assert.Null(Editor(grid));
                Assert.Equal(0, grid.GetGrid_X);
                // Static ends on row 2 after this input, while Sleep stays on row 1.
                Assert.Equal(y, grid.GetGrid_Y);
                grid.SetGrid_SelectMode = FcGrid.eSelectMode.Edit;
                Assert.Equal("1,1", Pos(grid));
                Assert.Equal(editorAfter, Editor(grid) is ComTextBoxEx);
            }
        }

        [Fact]
        public void DataInputRowListsTypedRowsAndCellMovingComesFirst()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var got = new List<string>();
                // CellMoving handlers read Pos while the old cell is still current; CellMove
                // handlers read it after the new one is.
                grid.FcGrid_CellMoving += (s, e) => got.Add("moving " + Pos(grid));
                grid.FcGrid_CellMove += (s, e) => got.Add("move " + Pos(grid));
                Type(grid, "x");
                Press(grid, Keys.Down);
                Press(grid, Keys.Down);
                Type(grid, "y");
                Press(grid, Keys.Down);
                // Only the rows where something was typed, 1 and 3, are listed; row 2 was only
                // passed over.
                Assert.Equal(new[] { 1, 3 }, grid.GetGrid_DataInputRow);
                grid.GridInitStartInput();
                // GridInitStartInput resets the list to a single 0.
                Assert.Equal(new[] { 0 }, grid.GetGrid_DataInputRow);
                Assert.Equal(new[] { "moving 1,1", "move 1,2", "moving 1,2", "move 1,3", "moving 1,3", "move 1,4" }, got);
            }
        }

        // ---- 5. Issue 12: dates in the editor, wheel, scroll bars, CellMoving, DataClr ----

        [Fact]
        public void ADateStoredAsEightDigitsKeepsItsDateWhenTheEditorPassesOverIt()
        {
            using (Form form = new Form())
            {
                // Both cells are in the Date column: (3,2) holds a DateTime and (3,3) holds the
                // eight-digit string "20240308".
                FcGrid grid = MakeGrid(form, g => { g.SetCell_ValueDatetime(3, 2, new DateTime(2024, 3, 7)); g.SetCell_ValueString(3, 3, "20240308"); });
                // The input rows are reset, so only the typing that follows is counted.
                grid.GridInitStartInput();
                grid.GridScroll(3, 1);
                // Typing into (3,1) makes row 1 an input row. Down then brings the editor over
                // (3,2).
                Type(grid, "20240315");
                Press(grid, Keys.Down);
                Assert.Equal("2024/03/07", Editor(grid).Text);
                Press(grid, Keys.Down);
                // The eight-digit string is shown in the same date form as a stored DateTime.
                Assert.Equal("2024/03/08", Editor(grid).Text);
                Assert.Equal(new DateTime(2024, 3, 7), grid.GetCell_ValueDatetime(3, 2));
                Assert.Equal("2024/03/07", grid.GetCell_ValueComboName(3, 2));
                // Passing the editor over rows 2 and 3 changed neither their values nor the
                // input-row list.
                Assert.Equal(new[] { 1 }, grid.GetGrid_DataInputRow);
            }
        }

        [Fact]
        public void OneWheelNotchOverAnOpenEditorMovesOneRow()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, g => g.SetGrid_MouseWheelPageScroll = false);
                grid.GridScroll(2, 2);
                Point s = grid.PointToScreen(Center(2, 2));
                // The wheel message goes to the editor over (2,2), not to the grid, and still
                // moves exactly one row down.
                Send(Editor(grid), WM_MOUSEWHEEL, -120 << 16, (s.Y << 16) | s.X);
                Assert.Equal("2,3", Pos(grid));
            }
        }

        [Fact]
        public void ScrollBarClicksRaiseTheirEventsAndAHorizontalOneRightAfterAVerticalOneIsNotDropped()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form);
                var got = new List<string>();
                grid.FcGrid_vScrollBarScroll += (s, e, e2) => got.Add("v " + e.Type);
                grid.FcGrid_hScrollBarScroll += (s, e, e2) => got.Add("h " + e.Type);
                grid.FcGrid_Scroll += (s, e) => got.Add("scroll " + e.nTopLeftX + "," + e.nTopLeftY);
                // Single() requires the grid to own exactly one bar of each kind.
                VScrollBar v = grid.Controls.OfType<VScrollBar>().Single();
                HScrollBar h = grid.Controls.OfType<HScrollBar>().Single();
                // A point 5 px from the far end of each bar falls on its down or right arrow.
                Click(v, new Point(v.Width / 2, v.Height - 5));     // the arrow buttons
                Click(h, new Point(h.Width - 5, h.Height / 2));
                // In Edit mode a bar step moves the current cell, which is still in view.
                Assert.Equal(new[] { "v SmallIncrement", "h SmallIncrement" }, got);
                // The vertical step moved (1,1) to (1,2) and the horizontal step moved it to
                // (2,2). No FcGrid_Scroll entry is logged.
                Assert.Equal("2,2", Pos(grid));
            }
        }

        // A thumb drop as Windows sends it: the Scroll event comes before the bar takes the value.
        [Fact]
        public void TheHorizontalBarStaysWhereItsThumbIsDroppedWithFixedRowsAndColumns()
        {
            using (Form form = new Form())
            {
                // The grid has two fixed rows and one fixed column, in Select mode, so there is no
                // editor.
                FcGrid grid = MakeGrid(form, g => { g.SetGrid_FrameFixedY = 2; g.SetGrid_FrameFixedX = 1; }, FcGrid.eSelectMode.Select);
                HScrollBar h = grid.Controls.OfType<HScrollBar>().Single();
                // OnScroll is protected, so reflection raises the Scroll event with ThumbPosition
                // 1 while the bar's Value still holds its old value.
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(h, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 1) });
                // After the Down key is handled, the bar must still read 1, the dropped position.
                Press(grid, Keys.Down);
                Assert.Equal(1, h.Value);
            }
        }

        [Fact]
        public void CellMovingIsRaisedInSelectModeToo()
        {
            using (Form form = new Form())
            {
                FcGrid grid = MakeGrid(form, null, FcGrid.eSelectMode.Select);
                var got = new List<string>();
                grid.FcGrid_CellMoving += (s, e) => got.Add("moving");
                grid.FcGrid_CellMove += (s, e) => got.Add("move " + e.nPosY);
                // A single Down raises CellMoving and then CellMove with the new row 2, just as in
                // Edit mode.
                Press(grid, Keys.Down);
                Assert.Equal(new[] { "moving", "move 2" }, got);
            }
        }

        [Fact]
        public void ClearingOtherCellsKeepsTheEditedCellAndClearingItsRowClearsIt()
        {
            using (Form form = new Form())
            {
                // (1,1) holds "A" and (2,1) holds the number 5.
                FcGrid grid = MakeGrid(form, g => { g.SetCell_ValueString(1, 1, "A"); g.SetCell_ValueNumber(2, 1, 5); });
                Press(grid, Keys.Down);
                // "B" is typed into the editor over (1,2) with no commit key.
                Type(grid, "B");
                grid.GridMakeAdd(2);                // back on (1,1)
                // DataClr(1, 3, 2, 4) and clearing the LeftHead area must leave (1,1) and (1,2)
                // holding "A" and "B".
                grid.DataClr(1, 3, 2, 4);
                grid.DataClr(FcGrid.eGridArea.LeftHead);
                Assert.Equal("A B", grid.GetCell_ValueString(1, 1) + " " + grid.GetCell_ValueString(1, 2));
                // DataClearY(1) empties row 1, so both (1,1) and (2,1) read as empty strings.
                grid.DataClearY(1);
                Assert.Equal(" ", grid.GetCell_ValueString(1, 1) + " " + grid.GetCell_ValueString(2, 1));
            }
        }
    }
}
