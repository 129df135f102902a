/*
 * Drives a live FcGrid on a shown form through its public API, its protected key and mouse
 * handlers, and its context menu, then checks cell texts, free data, validation results, formula
 * results and written CSV files. HostGrid opens the protected input paths, and Host builds a fixed
 * five-column layout that most tests reuse through Make and Rows. Host.Col and Host.Free read a
 * whole column or the free data back as one comma-joined string, so each expectation is a single
 * string. The Csv helper runs csvMake with a timer that answers the modal save dialog and returns
 * the lines written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;

namespace DorvoZa.Tests
{
    /// <summary>
    /// Every test builds its own Host inside a using block, so each grid and its form are disposed
    /// before the next test runs.
    /// </summary>
    public class FcGridDataTests
    {
        /// <summary>The grid with its protected key and mouse paths opened for the tests.</summary>
        public class HostGrid : FcGrid
        {
            /// <summary>
            /// Builds a key message on the grid's own handle and passes it to ProcessCmdKey, so the
            /// grid handles the key as it would a key stroke. Down commits an open cell editor, as
            /// the validation and formula tests rely on.
            /// </summary>
            public void Key(Keys k) { Message m = Message.Create(Handle, 0x100, (IntPtr)k, IntPtr.Zero); ProcessCmdKey(ref m, k); }
            /// <summary>Presses a mouse button on the middle of cell (x, y); every cell is 60 x 20 plus its line.</summary>
            public void Press(MouseButtons b, int x, int y) { OnMouseDown(new MouseEventArgs(b, 1, 61 * x, 21 * y + 10, 0)); }
            /// <summary>
            /// Returns the first child control of type T, which is the in-cell editor the grid
            /// shows for the current cell (FcNumber on a Number cell). If there is no such child,
            /// First throws.
            /// </summary>
            public T Editor<T>() where T : System.Windows.Forms.Control { return Controls.OfType<T>().First(); }
        }

        /// <summary>
        /// A shown form with a grid of nRows rows: column 1 Text, 2 and 3 Number, 4 Date, 5 CheckBox,
        /// header texts H1..H5 and row numbers, two free data per row.
        /// </summary>
        sealed class Host : IDisposable
        {
            /// <summary>
            /// Each Host owns its form, and Dispose on the Host disposes the form together with the
            /// grid it contains.
            /// </summary>
            public readonly Form Form = new Form();
            /// <summary>
            /// The HostGrid subclass is used so the tests can reach Key, Press and Editor.
            /// </summary>
            public readonly HostGrid Grid = new HostGrid();
            /// <summary>
            /// Holds the row count so that Col and Free read every row, including rows Rows never
            /// filled.
            /// </summary>
            readonly int m_nRows;
            public Host(int nRows, FcGrid.eSelectMode eMode, int nHeadWidth, int nHeadHeight)
            {
                m_nRows = nRows;
                Form.ClientSize = new Size(420, 320);
                Grid.Size = new Size(400, 300);
                Form.Controls.Add(Grid);
                // The form is shown before the grid is configured, so the grid is already a live
                // window when it is built.
                Form.Show();
                Grid.SetGrid_SelectMode = eMode;
                Grid.SetGrid_XCount = 5;
                Grid.SetGrid_YCount = nRows;
                // With nHeadWidth 30 this gives "30,60,60,60,60,60": the head column and then five
                // data columns. A head width of 0 hides the head column, which the CSV tests use.
                Grid.SetGrid_XWidth = nHeadWidth + ",60,60,60,60,60";
                // One height per row: nRows 3 with a head height of 20 gives "20,20,20,20". A head
                // height of 0 hides the header row.
                Grid.SetGrid_YHeight = nHeadHeight + string.Concat(Enumerable.Repeat(",20", nRows));
                Grid.SetGrid_FrameFixedX = 0;
                Grid.SetGrid_FrameFixedY = 0;
                Grid.SetGrid_FreeDataCount = 2;
                Grid.SetGrid_DefaultFontName = "Sans";
                // GridMake comes after the counts and sizes are set. The data styles and header
                // texts that follow apply to the grid it builds.
                Grid.GridMake();
                Grid.SetCell_DataStyle(1, 1, 1, nRows, FcGrid.eDataStyle.Text);
                // The arguments are a rectangle of cells from (x1, y1) to (x2, y2), so this call
                // makes both columns 2 and 3 Number cells.
                Grid.SetCell_DataStyle(2, 1, 3, nRows, FcGrid.eDataStyle.Number);
                Grid.SetCell_DataStyle(4, 1, 4, nRows, FcGrid.eDataStyle.Date);
                Grid.SetCell_DataStyle(5, 1, 5, nRows, FcGrid.eDataStyle.CheckBox);
                // Row 0 is the header row. Its texts H1..H5 let the tests check that clearing and
                // CSV output treat the header row apart from the data.
                for (int x = 1; x <= 5; x++) Grid.SetCell_ValueString(x, 0, "H" + x);
                // Column 0 holds the row numbers. Tests read it back with Col(0) to see whether an
                // operation moved the header with the data.
                for (int y = 1; y <= nRows; y++) Grid.SetCell_ValueString(0, y, y.ToString());
            }
            /// <summary>Fills rows 1.. with texts and numbers; free data 1 of a row is "f" + its text.</summary>
            public Host Rows(string strTexts, params decimal[] nNumbers)
            {
                // The split always yields at least one entry, so "a" fills only row 1 and leaves
                // the other rows unused.
                string[] t = strTexts.Split(',');
                for (int y = 1; y <= t.Length; y++)
                {
                    Grid.SetCell_ValueString(1, y, t[y - 1]);
                    // Numbers fill only as many rows as were passed. For example, Rows("a,b")
                    // leaves column 2 empty, while Rows("a,b,c", 3, 4, 5) sets 3, 4 and 5 in rows
                    // 1 to 3.
                    if (y <= nNumbers.Length) Grid.SetCell_ValueNumber(2, y, nNumbers[y - 1]);
                    // Free data 1 carries the row's own text with an "f" prefix, so a test can see
                    // whether the free data travelled with its row.
                    Grid.SetFreeData_ValueString(y, 1, "f" + t[y - 1]);
                }
                // The grid is redrawn after all values are set, so the tests start from a
                // displayed state.
                Grid.GridDisp(true);
                return this;
            }
            /// <summary>
            /// Always joins all m_nRows rows, so unused rows show up as empty entries. For example,
            /// 4 rows holding "b" and "a" give "b,a,,".
            /// </summary>
            public string Col(int x) { return string.Join(",", Enumerable.Range(1, m_nRows).Select(y => Grid.GetCell_ValueString(x, y))); }
            public string Free() { return string.Join(",", Enumerable.Range(1, m_nRows).Select(y => Grid.GetFreeData_ValueString(y, 1))); }
            public void Dispose() { Form.Dispose(); }
        }

        /// <summary>
        /// By default the grid is in Edit mode with a head column 30 wide and a header row 20 high.
        /// </summary>
        static Host Make(int nRows, FcGrid.eSelectMode eMode = FcGrid.eSelectMode.Edit, int nHeadWidth = 30, int nHeadHeight = 20)
        {
            return new Host(nRows, eMode, nHeadWidth, nHeadHeight);
        }

        // ---- 1. rows and the context menu ----

        [Fact]
        public void RightClickMenuCopiesPastesInsertsDeletesAndSortsTheClickedRow()
        {
            using (Host h = Make(4).Rows("b,a"))
            {
                // The context menu only opens when this flag is on, and the sort item also needs
                // the sort flag.
                h.Grid.SetGrid_ContextMenuFlg = true;
                h.Grid.SetGrid_SortUseFlg = true;
                // The menu is read from the grid's private field contextMenuStrip1 by reflection,
                // because the tests need it to choose items by name.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(FcGrid)
                    .GetField("contextMenuStrip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(h.Grid);
                // Right-clicks row y in column 1 to open the menu, asserts that the menu is
                // visible, clicks the named item for that row and then closes the menu.
                Action<int, string> choose = (y, strItem) =>
                {
                    h.Grid.Press(MouseButtons.Right, 1, y);
                    Assert.True(menu.Visible);
                    menu.Items[strItem].PerformClick();
                    menu.Close();
                };
                choose(1, "MenuItemCopy");
                choose(3, "MenuItemPaste");
                // Row 1's "b" was copied and pasted into the empty row 3.
                Assert.Equal("b,a,b,", h.Col(1));
                choose(2, "MenuItemInsert");
                // The insert at row 2 pushes every row below it down by one. The last row's "b"
                // moves into row 4, and row 4's old empty value drops off the end.
                Assert.Equal("b,,a,b", h.Col(1));
                choose(2, "MenuItemDelete");
                Assert.Equal("b,a,b,", h.Col(1));
                choose(1, "MenuItemSort");
                // Sorting puts the empty row last: "b,a,b," becomes "a,b,b,".
                Assert.Equal("a,b,b,", h.Col(1));
            }
        }

        /// <summary>
        /// After rows 1 and 3 are both selected, copying row 1 over row 3 drops row 3's selection
        /// and keeps row 1's. The copied row also counts as a used row.
        /// </summary>
        [Fact]
        public void DataCopyYClearsOnlyTheTargetsSelectionAndTheCopyIsUsed()
        {
            using (Host h = Make(4, FcGrid.eSelectMode.MultiSelect).Rows("a,b"))
            {
                h.Grid.Press(MouseButtons.Left, 1, 1);
                h.Grid.Press(MouseButtons.Left, 1, 3);
                h.Grid.DataCopyY(1, 3, false);
                Assert.Equal("1", h.Grid.GetGrid_MultiSelect);
                h.Grid.DataCopyY(2, 4, false);
                // Copying row 2 onto row 4 fills the last row, so the CSV file holds the header
                // line and all four rows.
                Assert.Equal(5, Csv(h, true).Length);   // the head row and four used rows
            }
        }

        /// <summary>
        /// Each case works on six rows r1..r6. For example, deleting 1 row at row 5 with the header
        /// gives "r1,r2,r3,r4,r6," and "1,2,3,4,6,": the header numbers shift along with the data.
        /// Without the header flag, the row numbers in column 0 stay 1..6.
        /// </summary>
        [Theory]
        [InlineData(true, 1, 4, false, ",,,,r1,r2", "1,2,3,4,5,6")]
        [InlineData(true, 2, 1, true, "r1,,r2,r3,r4,r5", "1,,2,3,4,5")]
        [InlineData(false, 2, 2, false, "r1,r4,r5,r6,,", "1,2,3,4,5,6")]
        [InlineData(false, 5, 1, true, "r1,r2,r3,r4,r6,", "1,2,3,4,6,")]
        public void InsertAndDeleteShiftSeveralRowsWithOrWithoutTheHeader(bool bInsert, int nY, int nCount, bool bHead, string strText, string strHead)
        {
            using (Host h = Make(6).Rows("r1,r2,r3,r4,r5,r6"))
            {
                if (bInsert) h.Grid.DataInsertY(nY, bHead, nCount);
                else h.Grid.DataDeleteY(nY, bHead, nCount);
                Assert.Equal(strText, h.Col(1));
                Assert.Equal(strHead, h.Col(0));
            }
        }

        /// <summary>
        /// With values a,b,c and 1,2,3, DataClr(1, 1, 2, 2) clears columns 1..2 in rows 1..2 and
        /// keeps row 3. The whole data area clears every data cell. DataClearY clears one row, and
        /// with true it also clears that row's header number. The header row text H1 stays in every
        /// case.
        /// </summary>
        [Theory]
        [InlineData("range", ",,c", ",,3", "1,2,3")]
        [InlineData("area", ",,", ",,", "1,2,3")]
        [InlineData("row", "a,,c", "1,,3", "1,2,3")]
        [InlineData("row+head", "a,,c", "1,,3", "1,,3")]
        public void ClearRangeAreaOrRowKeepsTheRest(string strHow, string strText, string strNumber, string strHead)
        {
            using (Host h = Make(3).Rows("a,b,c", 1, 2, 3))
            {
                if (strHow == "range") h.Grid.DataClr(1, 1, 2, 2);
                if (strHow == "area") h.Grid.DataClr(FcGrid.eGridArea.Data);
                if (strHow == "row") h.Grid.DataClearY(2);
                if (strHow == "row+head") h.Grid.DataClearY(2, true);
                Assert.Equal(strText, h.Col(1));
                Assert.Equal(strNumber, h.Col(2));
                Assert.Equal(strHead, h.Col(0));
                Assert.Equal("H1", h.Grid.GetCell_ValueString(1, 0));
            }
        }

        [Fact]
        public void GridMakeAddGivesNewEmptyRowsTheLastRowsSettings()
        {
            using (Host h = Make(2).Rows("a,b", 1, 2))
            {
                // The four-argument form sets a number range of 1..9 on the single cell (2, 2),
                // which is the grid's last row.
                h.Grid.SetCell_ValidateRange(2, 2, 1, 9);
                h.Grid.GridMakeAdd(2);
                Assert.Equal(",", h.Grid.GetCell_ValueString(1, 3) + "," + h.Grid.GetCell_ValueString(1, 4));
                h.Grid.SetCell_ValueString(1, 4, "d");
                h.Grid.SetCell_ValueNumber(2, 4, 50);
                // The new row 4 fails with 50, which shows that GridMakeAdd copied the last row's
                // range of 1..9 into the added rows. The value 5 then passes.
                Assert.False(h.Grid.IsValidate());
                h.Grid.SetCell_ValueNumber(2, 4, 5);
                Assert.True(h.Grid.IsValidate());
            }
        }

        // ---- 2. validation ----

        [Fact]
        public void TypingAnOutOfRangeNumberRaisesValidateAndIsValidateFails()
        {
            using (Host h = Make(3).Rows("a", 5))
            {
                // This is the six-argument form: a cell rectangle followed by a minimum of 1 and a
                // maximum of 100.
                h.Grid.SetCell_ValidateRange(2, 1, 2, 3, 1, 100);
                GridEventArgs seen = null;
                h.Grid.FcGrid_Validate += (s, e) => seen = e;
                // Moving to cell (2, 1) opens its FcNumber editor. Setting 500 there and pressing
                // Down commits the value, which raises FcGrid_Validate for that cell.
                h.Grid.GridScroll(2, 1);
                h.Grid.Editor<FcNumber>().ValueNumber = 500;
                h.Grid.Key(Keys.Down);
                Assert.NotNull(seen);
                Assert.Equal(new Point(2, 1), new Point(seen.nPosX, seen.nPosY));
                Assert.False(h.Grid.IsValidate());
            }
        }

        /// <summary>
        /// Each rule is set on cell (x, y) of a grid whose row 1 holds "a" and 1. A not-null rule
        /// fails on empty text and on a number of 0. It is skipped on row 2, where nothing was
        /// entered. A maximum length of 3 rejects "abcd". The date rule rejects an empty date. A
        /// range of 0.5..2.5 rejects 2.6. SetCell_ValidateNone removes the rule, and in Select mode
        /// the same empty cell passes.
        /// </summary>
        [Theory]
        [InlineData("notnull", 1, "", false)]
        [InlineData("notnull", 2, "0", false)]
        [InlineData("notnull-unused-row", 1, "", true)]
        [InlineData("maxlength", 1, "abcd", false)]
        [InlineData("datetime", 4, "", false)]
        [InlineData("range-decimal", 2, "2.6", false)]
        [InlineData("none", 1, "", true)]
        [InlineData("select-mode", 1, "", true)]
        public void IsValidateChecksEachRule(string strRule, int x, string strValue, bool bExpected)
        {
            using (Host h = Make(2, strRule == "select-mode" ? FcGrid.eSelectMode.Select : FcGrid.eSelectMode.Edit).Rows("a", 1))
            {
                int y = strRule == "notnull-unused-row" ? 2 : 1;
                if (strRule == "maxlength") h.Grid.SetCell_ValidateMaxLength(x, y, 3);
                else if (strRule == "datetime") h.Grid.SetCell_ValidateDatetime(x, y);
                else if (strRule == "range-decimal") h.Grid.SetCell_ValidateRange(x, y, 0.5m, 2.5m);
                else h.Grid.SetCell_ValidateNotNull(x, y);
                if (strRule == "none") h.Grid.SetCell_ValidateNone(x, y);
                // The number is parsed with the invariant culture, so "2.6" reads the same
                // whatever the machine's culture is.
                if (x == 2) h.Grid.SetCell_ValueNumber(x, y, decimal.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture));
                else h.Grid.SetCell_ValueString(x, y, strValue);
                Assert.Equal(bExpected, h.Grid.IsValidate());
            }
        }

        /// <summary>
        /// "a,b,a,b" finds its first repeat in row 3. Empty cells are not counted as duplicates,
        /// and neither are repeated zeros in the number column. When nothing repeats, nErrY is 0.
        /// </summary>
        [Theory]
        [InlineData(1, "a,b,a,b", false, 3)]
        [InlineData(1, "a,b,,c", true, 0)]
        [InlineData(2, "0,4,0,5", true, 0)]
        public void IsDuplicateFindsTheSecondRowOfARepeatedValue(int x, string strValues, bool bExpected, int nExpectedY)
        {
            using (Host h = Make(4))
            {
                string[] v = strValues.Split(',');
                for (int y = 1; y <= 4; y++)
                {
                    // In the number case every row gets the text "r", so each row is in use and
                    // only the numbers decide the result.
                    if (x == 1) h.Grid.SetCell_ValueString(1, y, v[y - 1]);
                    else { h.Grid.SetCell_ValueString(1, y, "r"); h.Grid.SetCell_ValueNumber(2, y, decimal.Parse(v[y - 1])); }
                }
                int nErrY;
                Assert.Equal(bExpected, h.Grid.IsDuplicate(x, out nErrY));
                Assert.Equal(nExpectedY, nErrY);
            }
        }

        // ---- 3. formulas ----

        [Fact]
        public void FormulaShowsItsValueFollowsAnEditedInputAndClearStopsIt()
        {
            using (Host h = Make(3).Rows("a,b", 3, 4))
            {
                // With 3 and 4 in rows 1 and 2, the formula gives 3 + 4 * 2 = 11, so the
                // multiplication binds first.
                h.Grid.GridCalc_Set(2, 3, "[2,1]+[2,2]*2");
                h.Grid.GridCalc_CalcStart();
                h.Grid.GridDisp(true);
                Assert.Equal("11", h.Grid.GetCell_ValueString(2, 3));
                h.Grid.GridScroll(2, 2);
                h.Grid.Editor<FcNumber>().ValueNumber = 10;
                h.Grid.Key(Keys.Down);
                // Committing 10 into (2, 2) recomputes the formula: 3 + 10 * 2 = 23.
                Assert.Equal("23", h.Grid.GetCell_ValueString(2, 3));
                h.Grid.GridCalc_Clear();
                h.Grid.GridCalc_CalcStart();
                h.Grid.SetCell_ValueNumber(2, 1, 0);
                h.Grid.GridDisp(false);
                // After GridCalc_Clear, changing (2, 1) to 0 no longer updates (2, 3), so it keeps
                // 23.
                Assert.Equal("23", h.Grid.GetCell_ValueString(2, 3));
            }
        }

        /// <summary>
        /// Column 2 holds 3, 4 and 5, cell (3, 1) holds 10, and free data 1 of row 1 holds "2.5".
        /// Worked cases: [2,1:2,3] sums to 12, [F1,1]*2 gives 5, ten thirds rounded to 2 places is
        /// 3.33 and rounded up to 1 place is 3.4, and 0-10/3 rounded down is -3.3, which rounds
        /// toward zero. IF picks 2 because 3 &gt; 4 is false.
        /// </summary>
        [Theory]
        [InlineData("[2,1:2,3]", "12")]
        [InlineData("[F1,1]*2", "5")]
        [InlineData("ROUND<[3,1]/3,2>", "3.33")]
        [InlineData("ROUNDUP<[3,1]/3,1>", "3.4")]
        [InlineData("ROUNDDOWN<0-[3,1]/3,1>", "-3.3")]
        [InlineData("IF{[2,1]>[2,2],1,2}", "2")]
        [InlineData("IF{ROUND<[3,1]/3><=[2,2],[2,2],0}", "4")]
        public void FormulaFormsAsTheCompilerReadsThem(string strFormula, string strExpected)
        {
            using (Host h = Make(4).Rows("a,b,c", 3, 4, 5))
            {
                h.Grid.SetCell_ValueNumber(3, 1, 10);
                h.Grid.SetFreeData_ValueString(1, 1, "2.5");
                h.Grid.GridCalc_Set(3, 4, strFormula);
                h.Grid.GridCalc_CalcStart();
                h.Grid.GridDisp(true);
                Assert.Equal(strExpected, h.Grid.GetCell_ValueString(3, 4));
            }
        }

        // ---- 4. sort ----

        [Fact]
        public void ClickingAHeaderSortsAscendingThenDescending()
        {
            using (Host h = Make(3).Rows("b,c,a", 2, 3, 1))
            {
                h.Grid.SetGrid_SortUseFlg = true;
                // Press(…, 2, 0) hits the header of column 2, so rows are ordered by their numbers
                // 1,2,3, which shows as a,b,c in column 1. A second click reverses the order. The
                // row numbers in column 0 stay 1,2,3.
                h.Grid.Press(MouseButtons.Left, 2, 0);
                Assert.Equal("a,b,c", h.Col(1));
                h.Grid.Press(MouseButtons.Left, 2, 0);
                Assert.Equal("c,b,a", h.Col(1));
                Assert.Equal("1,2,3", h.Col(0));
            }
        }

        [Theory]
        [InlineData("joined")]
        [InlineData("sort-off")]
        public void GridSortSortsNothingWhenJoinedOrSortOff(string strHow)
        {
            using (Host h = Make(3).Rows("b,c,a"))
            {
                h.Grid.SetGrid_SortUseFlg = strHow != "sort-off";
                // Joining cells (4,1) and (5,1) is enough to stop GridSort from reordering the
                // rows.
                if (strHow == "joined") h.Grid.SetCell_Join(4, 1, 5, 1);
                h.Grid.GridSort(1, true);
                Assert.Equal("b,c,a", h.Col(1));
            }
        }

        // ---- 5. free data ----

        [Fact]
        public void FreeDataMovesWithItsRowOnInsertDeleteAndSort()
        {
            // Rows gives each row free data "f" plus its text, so the free data can be traced
            // through each change.
            using (Host h = Make(4).Rows("c,a,b"))
            {
                h.Grid.SetGrid_SortUseFlg = true;
                Assert.Equal("fc,fa,fb,", h.Free());
                h.Grid.DataInsertY(2);
                Assert.Equal("fc,,fa,fb", h.Free());
                h.Grid.DataDeleteY(1);
                Assert.Equal(",fa,fb,", h.Free());
                h.Grid.GridSort(1);
                // Column 1 is ",a,b," before the sort. After sorting, the empty rows go last.
                Assert.Equal("a,b,,", h.Col(1));
                Assert.Equal("fa,fb,,", h.Free());
            }
        }

        // ---- 6. CSV ----

        /// <summary>
        /// Runs csvMake and answers its save dialog from a timer in its modal loop: types a new temporary
        /// file name and presses the accept or the cancel button, closes whatever is still open after
        /// that; returns the lines written, or null when there is no file.
        /// </summary>
        static string[] Csv(Host h, bool bAccept)
        {
            // A fresh file name in the temp folder, so a file that exists afterwards can only have
            // come from this call.
            string strPath = Path.Combine(Path.GetTempPath(), "g7_" + Guid.NewGuid().ToString("N") + ".CSV");
            // This WinForms timer still ticks while csvMake runs the save dialog's modal loop, and
            // it is disposed as soon as csvMake returns.
            using (Timer t = new Timer { Interval = 100 })
            {
                int nTicks = 0;
                t.Tick += (s, e) =>
                {
                    // The dialog is found by its exact title among the visible open forms.
                    Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "CSVファイルの出力先指定" && f.Visible);
                    // ++nTicks only runs while the dialog is found, so a dialog still open after
                    // 30 ticks, about three seconds, is forced closed. Once the dialog is gone,
                    // every later tick closes any other visible form except the host form.
                    if (dlg == null || ++nTicks > 30)
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != h.Form && f.Visible).ToArray()) f.Close();
                        return;
                    }
                    // The file name box is the editable combo box, found by its DropDown style
                    // through AllControls.
                    ComboBox name = AllControls(dlg).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    name.Text = strPath;
                    ((Button)(bAccept ? dlg.AcceptButton : dlg.CancelButton)).PerformClick();
                };
                t.Start();
                h.Grid.csvMake();
            }
            if (!File.Exists(strPath)) return null;
            // The file is read as Shift_JIS, the encoding under which the expected kana text
            // compares equal.
            string[] lines = File.ReadAllLines(strPath, Encoding.GetEncoding("Shift_JIS"));
            File.Delete(strPath);
            return lines;
        }

        /// <summary>
        /// Yields every descendant control depth-first, each parent before its own children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                yield return child;
                foreach (System.Windows.Forms.Control g in AllControls(child)) yield return g;
            }
        }

        [Fact]
        public void CsvMakeWritesTheUsedRowsToTheFileChosenInTheDialog()
        {
            using (Host h = Make(4).Rows("x,あ,b", 0, 12.5m, 3))
            {
                h.Grid.SetCell_ValueDatetime(4, 2, new DateTime(2024, 3, 5));
                h.Grid.SetCell_ValueCheck(5, 2, true);
                h.Grid.DataDeleteY(1);
                // Deleting row 1 moves "あ" and its number, date and check up to row 1, and "b" up
                // to row 2. Empty rows 3 and 4 are not written. Texts and the row numbers are
                // quoted, numbers are not, an empty number is blank, dates use slashes, and check
                // cells are written as true or false.
                Assert.Equal(new[] {
                    "\"\",\"H1\",\"H2\",\"H3\",\"H4\",\"H5\"",
                    "\"1\",\"あ\",12.5,,2024/03/05,true",
                    "\"2\",\"b\",3,,,false" }, Csv(h, true));
            }
        }

        [Fact]
        public void CsvLeavesOutAHiddenHeaderColumn()
        {
            using (Host h = Make(2, FcGrid.eSelectMode.Edit, 0, 20).Rows("a", 1))
            {
                // With a head width of 0 the row-number column is not written, so the header line
                // starts with H1.
                Assert.Equal("\"H1\",\"H2\",\"H3\",\"H4\",\"H5\"", Csv(h, true)[0]);
            }
        }

        [Fact]
        public void CancellingTheSaveDialogWritesNothing()
        {
            using (Host h = Make(2).Rows("a", 1))
            {
                // The cancel button leaves no file, so Csv returns null.
                Assert.Null(Csv(h, false));
            }
        }

        // ---- 7. issue 13: used rows, date range, clearing formulas ----

        [Fact]
        public void RowsFilledOnlyThroughTheNumberAndDateSettersCountAsUsed()
        {
            // The header row is hidden (height 0), so the file starts with row 1.
            using (Host h = Make(2, FcGrid.eSelectMode.Edit, 30, 0))
            {
                // Rows 1 and 2 are filled only through the number setter and the date setter. The
                // failing range and both CSV lines show that such rows still count as used.
                h.Grid.SetCell_ValidateRange(2, 1, 2, 2, 1, 100);
                h.Grid.SetCell_ValueNumber(2, 1, 150);
                h.Grid.SetCell_ValueDatetime(4, 2, new DateTime(2024, 12, 31));
                Assert.False(h.Grid.IsValidate());
                Assert.Equal(new[] { "\"1\",\"\",150,,,false", "\"2\",\"\",,,2024/12/31,false" }, Csv(h, true));
            }
        }

        [Fact]
        public void IsValidateChecksADateRange()
        {
            using (Host h = Make(2).Rows("a"))
            {
                // The upper bound itself passes and a later date fails, so the range includes both
                // of its ends.
                h.Grid.SetCell_ValidateRange(4, 1, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
                h.Grid.SetCell_ValueDatetime(4, 1, new DateTime(2024, 12, 31));
                Assert.True(h.Grid.IsValidate());
                h.Grid.SetCell_ValueDatetime(4, 1, new DateTime(2025, 2, 1));
                Assert.False(h.Grid.IsValidate());
            }
        }

        [Fact]
        public void LineCalcComputesARowFormulaForOneRowOnlyAndAfterGridCalcClearShowsNoErrorBox()
        {
            using (Host h = Make(3).Rows("a,b", 3, 4))
            {
                // Row 0 in the target and in the reference makes this a formula for every row:
                // column 3 of a row is twice column 2 of that same row.
                h.Grid.GridCalc_Set(3, 0, "[2,0]*2");
                h.Grid.GridCalc_CalcStart();
                h.Grid.GridCalc_LineCalc(2);
                // Only row 2 is computed, giving 4 * 2 = 8. Zeros are stripped because the other
                // rows may show 0 or nothing.
                Assert.Equal(",8,", h.Col(3).Replace("0", ""));
                h.Grid.GridCalc_Clear();
                int nBoxes = 0;
                using (Timer t = new Timer { Interval = 100 })
                {
                    t.Tick += (s, e) =>
                    {
                        // Counts and closes any extra visible form that appears while LineCalc
                        // runs after GridCalc_Clear. The test expects none.
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != h.Form && f.Visible).ToArray()) { nBoxes++; f.Close(); }
                    };
                    t.Start();
                    h.Grid.GridCalc_LineCalc(2);
                }
                Assert.Equal(0, nBoxes);
            }
        }
    }
}
