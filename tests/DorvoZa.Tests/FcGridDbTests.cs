using System;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvoZa.Control;
using Xunit;
using static DorvoZa.Tests.WindowMessages;

namespace DorvoZa.Tests
{
    public class FcGridDbTests : IDisposable
    {
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "FcGridDb_" + Guid.NewGuid().ToString("N"));
        readonly Form m_form = new Form();
        ADODB.Connection m_cnn;

        public FcGridDbTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose()
        {
            m_form.Dispose();
            if (m_cnn != null) m_cnn.Close();
            Directory.Delete(m_strDir, true);
        }

        /// <summary>
        /// A SQLite file with table item(name, qty, price, rate, v), filled with parameterised INSERTs: record i
        /// is "recNN", qty (count + 1 - i) * 10, price i + 0.25, rate i / 8 and v = oV; returns the recordset
        /// of strSql opened the way a host opens one.
        /// </summary>
        ADODB.Recordset Records(int nCount, string strSql = "SELECT * FROM item", object oV = null)
        {
            string strFile = Path.Combine(m_strDir, "grid.db");
            using (DbConnection c = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                c.ConnectionString = "Data Source=" + strFile;
                c.Open();
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "CREATE TABLE item (name TEXT, qty INTEGER, price NUMERIC, rate REAL, v)";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "INSERT INTO item VALUES (@name, @qty, @price, @rate, @v)";
                    foreach (string p in new[] { "@name", "@qty", "@price", "@rate", "@v" })
                    {
                        DbParameter prm = cmd.CreateParameter();
                        prm.ParameterName = p;
                        cmd.Parameters.Add(prm);
                    }
                    for (int i = 1; i <= nCount; i++)
                    {
                        cmd.Parameters[0].Value = "rec" + i.ToString("00");
                        cmd.Parameters[1].Value = (nCount + 1 - i) * 10;
                        cmd.Parameters[2].Value = i + 0.25m;
                        cmd.Parameters[3].Value = i / 8.0;
                        cmd.Parameters[4].Value = oV ?? DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            m_cnn = new ADODB.ConnectionClass();
            m_cnn.Open("Provider=Mono.Data.Sqlite;Data Source=" + strFile);
            ADODB.Recordset rs = new ADODB.RecordsetClass();
            rs.Open(strSql, m_cnn, ADODB.CursorTypeEnum.adOpenUnspecified, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdText);
            return rs;
        }

        /// <summary>
        /// A shown grid of 4 columns and nRows rows in database mode: name, qty, price and rate as
        /// DB_string, DB_int, DB_decimal and DB_double, a vertical scroll bar (no field in column 4 when strField4 is null). Column 0 is 31 px wide with
        /// its line, columns 1..4 81, 61, 71 and 71; every row is 21 px high.
        /// </summary>
        FcGrid Grid(ADODB.Recordset rs, FcGrid.eSelectMode eMode, int nRows = 5, FcGrid.eDB_CulunmType eType4 = FcGrid.eDB_CulunmType.DB_double, string strField4 = "rate")
        {
            m_form.ClientSize = new Size(400, 300);
            FcGrid grid = new FcGrid();
            grid.Size = new Size(360, 260);
            m_form.Controls.Add(grid);
            m_form.Show();
            grid.SetGrid_SelectMode = eMode;
            grid.SetGrid_XCount = 4;
            grid.SetGrid_YCount = nRows;
            grid.SetGrid_XWidth = "30,80,60,70,70";
            grid.SetGrid_YHeight = "20" + string.Concat(Enumerable.Repeat(",20", nRows));
            grid.SetGrid_FrameFixedX = 0;
            grid.SetGrid_FrameFixedY = 0;
            grid.SetGrid_ScrollBar = FcGrid.eScrollBer.Y_Scroll;
            grid.SetGrid_DefaultFontName = "Sans";
            grid.SetGrid_DB_Use = true;
            grid.SetGrid_DB_Culunm(1, "name", FcGrid.eDB_CulunmType.DB_string);
            grid.SetGrid_DB_Culunm(2, "qty", FcGrid.eDB_CulunmType.DB_int);
            grid.SetGrid_DB_Culunm(3, "price", FcGrid.eDB_CulunmType.DB_decimal);
            if (strField4 != null) grid.SetGrid_DB_Culunm(4, strField4, eType4);
            grid.SetGrid_DB_Recordset = rs;
            grid.GridMake();
            grid.SetCell_DataStyle(1, 1, 1, grid.GetGrid_YCount, FcGrid.eDataStyle.Text);
            grid.SetCell_DataStyle(2, 1, 4, grid.GetGrid_YCount, FcGrid.eDataStyle.Number);
            grid.GridDisp(true);
            Application.DoEvents();
            return grid;
        }

        static void Press(FcGrid grid, Keys k, int n = 1) { for (int i = 0; i < n; i++) Send(grid, WM_KEYDOWN, (int)k); }
        /// <summary>Clicks the middle of window row y (0 = header) in column x.</summary>
        static void ClickCell(FcGrid grid, int x, int y) { Click(grid, new Point(new[] { 15, 71, 142, 208, 279 }[x], 21 * y + 10)); }
        static VScrollBar Bar(FcGrid grid) { return grid.Controls.OfType<VScrollBar>().Single(); }

        /// <summary>Column x of the rows shown, e.g. "rec02,rec03,rec04".</summary>
        static string Col(FcGrid grid, int x = 1)
        {
            return string.Join(",", Enumerable.Range(1, grid.GetGrid_YCount).Select(y => grid.GetCell_ValueString(x, y)));
        }

        // ---- 1. Showing records ----

        [Fact]
        public void ShowsTheFirstRecordsEachColumnByItsType()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.Select);
            Assert.Equal("rec01,rec02,rec03,rec04,rec05", Col(grid));
            Assert.Equal("rec02|190|2.25|0.25", string.Join("|", Enumerable.Range(1, 4).Select(x => grid.GetCell_ValueString(x, 2))));
        }

        [Theory]
        [InlineData(3, 3, "rec01,rec02,rec03")]   // fewer records than rows: one row per record
        [InlineData(0, 5, ",,,,")]                // no records: the rows stay, empty
        public void RowsFollowTheRecordCount(int nRecords, int nRows, string strShown)
        {
            FcGrid grid = Grid(Records(nRecords), FcGrid.eSelectMode.Select);
            Press(grid, Keys.Down, 4);
            Press(grid, Keys.Next);
            Assert.Equal(nRows, grid.GetGrid_YCount);
            Assert.Equal(strShown, Col(grid));
        }

        [Fact]
        public void AddedRowsShowTheNextRecords()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.Select);
            grid.GridMakeAdd(10);           // 15 rows, still fewer than the 20 records
            grid.GridDisp(true);
            Assert.Equal("rec01..rec15 1 0", Window(grid));
        }

        [Fact]
        public void AFieldThatIsNotANumberShowsZeroInANumberColumn()
        {
            FcGrid grid = Grid(Records(2, oV: "x"), FcGrid.eSelectMode.Select, 2, FcGrid.eDB_CulunmType.DB_decimal, "v");
            Assert.Equal("0", grid.GetCell_ValueString(4, 1));
        }

        // ---- 2. Paging ----

        /// <summary>
        /// The rows shown, the selected row and the scroll bar's value, e.g. "rec02..rec06 5 5"; rows not in
        /// record order are listed one by one.
        /// </summary>
        static string Window(FcGrid grid)
        {
            string[] t = Col(grid).Split(',');
            int n0 = int.Parse(t[0].Substring(3));
            bool bInOrder = t.SequenceEqual(Enumerable.Range(n0, t.Length).Select(i => "rec" + i.ToString("00")));
            return (bInOrder ? t[0] + ".." + t[t.Length - 1] : Col(grid)) + " " + grid.GetGrid_Y + " " + Bar(grid).Value;
        }

        /// <summary>Drags the scroll bar's thumb from the top (value 0) to the bottom.</summary>
        static void DragThumbDown(VScrollBar v)
        {
            int x = v.Width / 2, yTo = v.Height - v.Width;
            Send(v, WM_LBUTTONDOWN, 1, ((v.Width + 4) << 16) | x);
            Send(v, WM_MOUSEMOVE, 1, ((yTo / 2) << 16) | x);
            Send(v, WM_MOUSEMOVE, 1, (yTo << 16) | x);
            Send(v, WM_LBUTTONUP, 0, (yTo << 16) | x);
        }

        [Fact]
        public void KeysPageTheRecordsInSelectMode()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.Select);
            Press(grid, Keys.Down, 5);      // the fifth press leaves the window: one record on
            Assert.Equal("rec02..rec06 5 5", Window(grid));
            Press(grid, Keys.Next);
            Assert.Equal("rec07..rec11 5 10", Window(grid));
            Press(grid, Keys.PageUp);
            Assert.Equal("rec02..rec06 1 1", Window(grid));
            Press(grid, Keys.Up);           // on the window's first row: one record back
            Assert.Equal("rec01..rec05 1 0", Window(grid));
        }

        [Fact]
        public void MultiSelectKeepsEachRecordsSelectionAcrossPages()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.MultiSelect);
            ClickCell(grid, 1, 2);
            Press(grid, Keys.Next, 3);      // the third page is pulled back to end on the last record
            Assert.Equal("rec16..rec20 1 15", Window(grid));
            ClickCell(grid, 1, 5);
            Assert.Equal("2,20", grid.GetGrid_MultiSelect);
            Press(grid, Keys.PageUp, 3);
            ClickCell(grid, 1, 2);          // the row still shows record 2 selected: this click clears it
            Assert.Equal("20", grid.GetGrid_MultiSelect);
        }

        [Theory]
        [InlineData("arrow", "rec02..rec06 1 1")]           // the scroll bar's down arrow: one record on
        [InlineData("drag", "rec08..rec12 1 7")]            // the thumb to the bottom: the last window
        [InlineData("up", "rec01..rec05 1 0")]              // Up on the first record: nothing to read
        public void StaticModeScrollsTheWindowOverTheRecords(string strHow, string strWindow)
        {
            FcGrid grid = Grid(Records(12), FcGrid.eSelectMode.Static);
            VScrollBar v = Bar(grid);
            switch (strHow)
            {
                case "arrow": Click(v, new Point(v.Width / 2, v.Height - 5)); break;
                case "drag": DragThumbDown(v); break;
                case "up": Press(grid, Keys.Up); break;
            }
            Assert.Equal(strWindow, Window(grid));
        }

        // ---- 3. Sorting ----

        [Fact]
        public void HeaderClicksSortTheRecordsAscendingThenDescending()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.Select);
            grid.SetGrid_SortUseFlg = true;
            Press(grid, Keys.Next);
            ClickCell(grid, 2, 0);          // qty ascending: the last record has the least
            Assert.Equal("rec20,rec19,rec18,rec17,rec16 1 0", Window(grid));
            Press(grid, Keys.Next);
            Assert.Equal("rec15,rec14,rec13,rec12,rec11 5 9", Window(grid));
            ClickCell(grid, 2, 0);
            Assert.Equal("rec01..rec05 1 0", Window(grid));
        }

        [Fact]
        public void AClickOnAColumnWithNoFieldGoesBackToTheFirstRecordUnsorted()
        {
            FcGrid grid = Grid(Records(20), FcGrid.eSelectMode.Select, strField4: null);
            grid.SetGrid_SortUseFlg = true;
            Press(grid, Keys.Next);
            ClickCell(grid, 4, 0);
            Assert.Equal("rec01..rec05 1 0", Window(grid));
        }

        // ---- 4. issue 13: GridScroll to a record ----

        [Fact]
        public void GridScrollReachesARecordPastTheGridsRows()
        {
            FcGrid grid = Grid(Records(60), FcGrid.eSelectMode.Select, 10);
            Assert.True(grid.GridScroll(1, 25));
            Assert.Equal("rec25..rec34 1 24", Window(grid));
        }
    }
}
