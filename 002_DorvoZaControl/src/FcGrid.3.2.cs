/*
 * Builds the grid's row and cell model and places its scroll bars. GridCreate reads the
 * comma-separated column widths and row heights from m_cGridData and converts them to pixels
 * unless the unit is Pixels. It fills lstXKeta, lstXWidth and lstYHeight, totals the visible
 * extent into m_nWidthMax and m_nHeightMax, and rebuilds every row and cell. GridCreateAdd appends
 * rows to that model. GridInfo compares those totals and the eScrollBer setting with the control's
 * size to show or hide each scroll bar and set its range. All three return at once while
 * m_bDispFlg is false, and show and log exceptions instead of throwing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorvoZa;

namespace DorvoZa.Control
{
    partial class FcGrid
    {
        #region グリッドの基本操作メソッド(作成、情報)

        /// <summary>
        /// グリッド新規作成
        /// </summary>
        private void GridCreate()
        {
            string[] aCalc;
            string[] cs_Length;
            string[] cs_Height;
            int i;
            int nCalc;
            int nCalcW;
            int nXPos;
            int nYPos;
            int nPixel = 0;
            bool bRtn = true;

            // Nothing is built until m_bDispFlg is set, so the previous model stays in place.
            if (!m_bDispFlg) return;

            try
            {
                //行高さ指定値
                cs_Length = new string[1];
                cs_Height = new string[1];
                nPixel = 0;

                if (m_cGridData.bDbUse)
                {
                    if (m_cGridData.nDbRecordCount == 0)
                    {
                        // A cached count of 0 is read as "not yet counted", so an empty source is
                        // queried again on every rebuild.
                        m_cGridData.nDbRecordCount = m_DB.RecordCount();
                    }
                    //Dbありで行複数選択可能な時は、選択フラグを用意
                    if (m_eSelectMode == eSelectMode.MultiSelect || m_eSelectMode == eSelectMode.Static)
                    {
                        // One selection flag per record; a rebuild replaces the array, so earlier
                        // row selections are lost.
                        m_cGridData.bDbSelect = new bool[m_cGridData.nDbRecordCount];
                    }

                    // Caps the grid at one header row plus one row per record, e.g. 50 rows with
                    // 20 records becomes 21. With no records the rows are kept, empty.
                    if (m_cGridData.nDbRecordCount > 0 && m_cGridData.nYCount > m_cGridData.nDbRecordCount) m_cGridData.nYCount = m_cGridData.nDbRecordCount + 1;
                }
                // The totals are recomputed from scratch below, and only columns and rows with a
                // positive size add to them.
                m_nWidthMax = 0;
                m_nHeightMax = 0;

                if (m_cGridData.lstXWidth != null) m_cGridData.lstXWidth.Clear();
                if (m_cGridData.lstXKeta != null) m_cGridData.lstXKeta.Clear();
                if (m_cGridData.lstYHeight != null) m_cGridData.lstYHeight.Clear();

                // Reference sizes of 10 characters wide and 1 line high, converted to pixels by
                // fuc_GetPixels (true for width, false for height), are the fallbacks for missing
                // widths and heights below.
                cs_Length[0] = 10.ToString();
                fuc_GetPixels(ref cs_Length, true);
                cs_Height[0] = 1.ToString();
                fuc_GetPixels(ref cs_Height, false);

                //列Ｍｏｄｅ指定値
                string[] css_XWidth = m_cGridData.strXWidth.Split(',');
                // lstXKeta is filled from the raw strXWidth values before any pixel conversion.
                // For example, "0,5,,8" with nXCount 5 gives 0, 5, 10, 8, 10: a blank or absent
                // entry parses as 0 and takes the default.
                for (i = 0; i < m_cGridData.nXCount; i++)
                {
                    nCalc = 0;
                    if (css_XWidth.Length > i)
                    {
                        int.TryParse(css_XWidth[i], out nCalc);
                    }
                    // A zero width in column 0 is kept and hides that column; other zero or
                    // missing widths fall back to the default of 10 characters.
                    if (nCalc == 0 && i != 0)
                    {
                        nCalc = 10;
                    }
                    m_cGridData.lstXKeta.Add(nCalc);
                }

                //文字数指定の列幅ならば、ピクセル数に変換する。
                if (m_cGridData.eWidthUnit != eWidthUnit.Pixels) fuc_GetPixels(ref css_XWidth, true);

                // When the unit is not Pixels, css_XWidth now holds pixels, while lstXKeta keeps
                // the values as written.
                for (i = 0; i < m_cGridData.nXCount; i++)
                {
                    nCalc = 0;
                    if (css_XWidth.Length > i)
                    {
                        int.TryParse(css_XWidth[i], out nCalc);
                    }
                    if (nCalc == 0 && i != 0)
                    {
                        // A zero or missing width after column 0 takes the pixel width of 10
                        // characters measured above, matching the 10 stored in lstXKeta.
                        int.TryParse(cs_Length[0], out nCalc);
                    }
                    m_cGridData.lstXWidth.Add(nCalc);
                    // Margins are appended only while the lists are shorter than nXCount.
                    // Per-column margins set before a rebuild therefore survive, new columns take
                    // pdMargin, and index i is always filled before it is read.
                    if (m_cGridData.lstMarginLeft.Count < m_cGridData.nXCount)
                    {
                        m_cGridData.lstMarginLeft.Add(m_cGridData.pdMargin.Left);
                        m_cGridData.lstMarginRight.Add(m_cGridData.pdMargin.Right);
                    }
                    m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[i] + m_cGridData.lstMarginRight[i];
                    if (nCalc > 0) m_nWidthMax += nCalc + m_sizeCellPlus.Width;
                }

                //行Ｍｏｄｅ指定値
                string[] css_YHeight = m_cGridData.strYHeight.Split(',');

                //文字数指定の行高さならば、ピクセル数に変換する。
                if (m_cGridData.eWidthUnit != eWidthUnit.Pixels) fuc_GetPixels(ref css_YHeight, false);

                // Rows follow the column rule: a zero or missing height on row 0 stays zero, and
                // later rows take the one-line pixel height.
                for (i = 0; i < m_cGridData.nYCount; i++)
                {
                    nCalc = 0;
                    if (css_YHeight.Length > i)
                    {
                        int.TryParse(css_YHeight[i], out nCalc);
                    }
                    //行高さ指定がない場合＆最初の行でない場合
                    if (nCalc == 0 && i != 0)
                    {
                        //指定規定高さをセット
                        int.TryParse(cs_Height[0], out nCalc);
                    }
                    m_cGridData.lstYHeight.Add(nCalc);
                    // nPixel comes from the first row whose height plus top and bottom padding is
                    // non-zero, e.g. 20 + 2 + 2 = 24, and is passed to fuc_SetFontControl.
                    if (nPixel == 0) nPixel = nCalc + m_cGridData.pdMargin.Top + m_cGridData.pdMargin.Bottom;
                    //コントロール用の高さを計算
                    if (nCalc > 0) m_nHeightMax += nCalc + m_sizeCellPlus.Height;
                }

                // Rows are rebuilt from scratch, so the previous cell values, flags and free data
                // are discarded.
                if (m_cGridData.lstGyo.Count > 0) m_cGridData.lstGyo.Clear();

                //ヘッダブロックの作成
                for (i = 0; i < m_cGridData.nYCount; i++)
                {
                    //Bool型は初期設定が、Falseだけど、念のため初期化。
                    m_cGridData.lstGyo.Add(new DorvoZa.Control.FcGridData.FcGridY());
                    // Each row gets nXCount cells and nFreeDataCount empty free-data strings.
                    for (nCalcW = 0; nCalcW < m_cGridData.nXCount; nCalcW++) m_cGridData.lstGyo[i].lstCell.Add(new DorvoZa.Control.FcGridData.FcGridCell());
                    for (nCalcW = 0; nCalcW < m_cGridData.nFreeDataCount; nCalcW++) m_cGridData.lstGyo[i].lstFree.Add("");
                    //罫線色の初期化処理
                    for (nCalcW = 0; nCalcW < m_cGridData.nXCount; nCalcW++)
                    {
                        // All four line-colour entries of every cell start as the grid's line
                        // colour.
                        m_cGridData.lstGyo[i].lstCell[nCalcW].clLineColor[0] = m_cGridData.clLineColor;
                        m_cGridData.lstGyo[i].lstCell[nCalcW].clLineColor[1] = m_cGridData.clLineColor;
                        m_cGridData.lstGyo[i].lstCell[nCalcW].clLineColor[2] = m_cGridData.clLineColor;
                        m_cGridData.lstGyo[i].lstCell[nCalcW].clLineColor[3] = m_cGridData.clLineColor;
                    }
                }

                //リスト定義にコンボボックスのリストを作成する。
                //ライン数のみが問題なので、与えられたライン数を作る。
                // Lists set before a rebuild are kept; only the missing ones are added.
                for (i = m_cGridData.lstListItem.Count; i < m_cGridData.nComboPatternCount; i++)
                {
                    m_cGridData.lstListItem.Add(new GridListItem());
                }

                //コントロール用のフォームをセットアップ。
                fuc_SetFontControl(nPixel);

                //罫線を作成する。
                m_PenMain.Color = this.m_cGridData.clLineColor;
                // Both pens take the grid line colour, but only m_PenMain takes nLineWidth.
                m_PenMain.Width = this.m_cGridData.nLineWidth;
                m_PenStatic.Color = this.m_cGridData.clLineColor;
                fuc_GetPixelSolo();
            }
            catch (Exception e)
            {
                // A failure stops the build part way through, with the model partly filled; the
                // error is shown and logged, not rethrown.
                bRtn = false;
                MessageBox.Show("GridCreate-FcGrid初期化ERR:" + e.Message);
                bRtn = false;
                ErrLog("GridCreate-FcGrid初期化ERR:" + e.Message);
            }
        }

        /// <summary>
        /// Appends nAddYCount rows to a model already built by GridCreate, growing nYCount,
        /// lstYHeight, m_nHeightMax and lstGyo, but leaving column data and widths unchanged.
        /// </summary>
        private void GridCreateAdd(int nAddYCount)
        {
            string[] as_Height;
            string[] cs_Length;
            string[] cs_Height;
            int i, j;
            int nCalc;
            int nCalcW;
            int nPixel = 0;
            int nStart;
            bool bRtn = true;

            if (!m_bDispFlg) return;

            try
            {
                //行高さ指定値
                cs_Length = new string[1];
                cs_Height = new string[1];
                nPixel = 0;

                // nStart is the first new row index, and nYCount grows first, so both loops run
                // from the old count to the new one; e.g. 21 rows plus 5 fills rows 21 to 25.
                nStart = m_cGridData.nYCount;
                m_cGridData.nYCount += nAddYCount;
                if (m_cGridData.bDbUse)
                {
                    // The cap of GridCreate: one header row plus one row per record, and the
                    // loops add rows only up to the capped nYCount.
                    if (m_cGridData.nDbRecordCount > 0 && m_cGridData.nYCount > m_cGridData.nDbRecordCount) m_cGridData.nYCount = m_cGridData.nDbRecordCount + 1;
                }

                for (i = nStart; i < m_cGridData.nYCount; i++)
                {
                    // Each new row copies the height of the last row that existed before the call,
                    // so nStart must be at least 1.
                    nCalc = m_cGridData.lstYHeight[nStart - 1];
                    m_cGridData.lstYHeight.Add(nCalc);
                    if (nCalc > 0) m_nHeightMax += nCalc + m_sizeCellPlus.Height;
                }
                // New cells get cells and free data as in GridCreate, but their line colours are
                // not set to clLineColor here.
                for (i = nStart; i < m_cGridData.nYCount; i++)
                {
                    //ヘッダブロックの作成
                    m_cGridData.lstGyo.Add(new DorvoZa.Control.FcGridData.FcGridY());
                    for (j = 0; j < m_cGridData.nXCount; j++) m_cGridData.lstGyo[i].lstCell.Add(new DorvoZa.Control.FcGridData.FcGridCell());
                    for (j = 0; j < m_cGridData.nFreeDataCount; j++) m_cGridData.lstGyo[i].lstFree.Add("");
                }

            }
            catch (Exception e)
            {
                // A failure leaves the rows added so far in place, with nYCount already raised,
                // and is shown and logged.
                bRtn = false;
                MessageBox.Show("GridCreateAdd-FcGrid行追加初期化ERR:" + e.Message);
                bRtn = false;
                ErrLog("GridCreateAdd-FcGrid行追加初期化ERR:" + e.Message);
            }
        }

        /// <summary>
        /// グリッドの情報更新
        /// </summary>
        private void GridInfo()
        {
            int nC;
            int nCalcYC;
            bool bDsp;
            bool bVs;
            System.Drawing.Size size;
            System.Drawing.Point point;
            bool bRtn = true;

            if (!m_bDispFlg) return;

            // nC records the last step reached and is printed in the error message to locate a
            // failure; its values are markers only.
            nC = 1;
            nCalcYC = 0;
            try
            {
                bDsp = false;
                // The horizontal bar shows when the columns are wider than the control or
                // X_Scroll/XY_Scroll asks for it; None and Y_Scroll override both and hide it.
                if ((m_nWidthMax > this.Size.Width) || m_cGridData.eScrollBer == eScrollBer.X_Scroll || m_cGridData.eScrollBer == eScrollBer.XY_Scroll) bDsp = true;
                if (m_cGridData.eScrollBer == eScrollBer.None || m_cGridData.eScrollBer == eScrollBer.Y_Scroll) bDsp = false;
                if (bDsp)
                {
                    // The display area loses the bar height plus one pixel, e.g. height 300 with a
                    // 17-pixel bar leaves 282.
                    m_rectPX_Disp.Height = (this.Size.Height - m_cGridData.nXScrollBarHeight) - 1;
                    nC = 4;
                }
                else
                {
                    m_rectPX_Disp.Height = this.Size.Height;
                    nC = 57;
                }
                bVs = false;
                // The vertical bar follows the same rule against m_nHeightMax, with None and
                // X_Scroll hiding it.
                if ((m_nHeightMax > this.Size.Height) || m_cGridData.eScrollBer == eScrollBer.Y_Scroll || m_cGridData.eScrollBer == eScrollBer.XY_Scroll) bVs = true;
                if (m_cGridData.eScrollBer == eScrollBer.None || m_cGridData.eScrollBer == eScrollBer.X_Scroll) bVs = false;
                if (bVs)
                {
                    // The display width is set before either bar is placed, so the horizontal bar
                    // below stops short of the vertical one when both show.
                    m_rectPX_Disp.Width = this.Size.Width - m_cGridData.nYScrollBarWidth - 1;
                    nC = 3;
                }
                else
                {
                    m_rectPX_Disp.Width = this.Size.Width;
                    nC = 56;
                }

                //横スクロールバーの制御処理
                if (bDsp)
                {
                    size = new Size();
                    nC = 5;
                    point = new Point();
                    nC = 6;
                    hScrollBar.Visible = true;
                    nC = 7;
                    hScrollBar.Enabled = true;
                    nC = 9;
                    size.Height = m_cGridData.nXScrollBarHeight;
                    nC = 11;
                    size.Width = m_rectPX_Disp.Width;
                    nC = 12;
                    hScrollBar.Size = size;
                    nC = 13;
                    point.X = 0;
                    nC = 17;
                    // The bar sits one pixel above the bottom edge, inside the height removed from
                    // m_rectPX_Disp.
                    point.Y = this.Size.Height - m_cGridData.nXScrollBarHeight - 1;
                    nC = 18;
                    hScrollBar.Location = point;
                    nC = 19;
                    hScrollBar.Minimum = 0;
                    nC = 23;
                    // The range counts columns, not pixels. For example, 12 columns, 1 fixed
                    // column and a fuc_GetScrollDirectModX of 3 give a Maximum of 12 - 2 - 1 - 3 =
                    // 6.
                    hScrollBar.Maximum = (m_cGridData.nXCount - 2) - m_cGridData.nFrameFixedX - fuc_GetScrollDirectModX();
                    nC = 24;

                    // With LargeChange 1, a WinForms scroll bar can reach Maximum itself, and each
                    // step moves one column.
                    hScrollBar.LargeChange = 1;
                    nC = 25;
                    hScrollBar.SmallChange = 1;
                    nC = 26;
                }
                else
                {
                    hScrollBar.Visible = false;
                    nC = 58;
                    hScrollBar.Enabled = false;
                    nC = 60;
                }

                //縦スクロールバーの制御処理
                if (bVs)
                {
                    size = new Size();
                    nC = 5;
                    point = new Point();
                    nC = 6;
                    vScrollBar.Visible = true;
                    nC = 8;
                    vScrollBar.Enabled = true;
                    nC = 10;
                    // The height comes from m_rectPX_Disp, which already excludes the horizontal
                    // bar when it shows.
                    size.Height = m_rectPX_Disp.Height;
                    nC = 14;
                    size.Width = m_cGridData.nYScrollBarWidth;
                    nC = 15;
                    vScrollBar.Size = size;
                    nC = 16;
                    point.X = (this.Size.Width - m_cGridData.nYScrollBarWidth) - 1;
                    nC = 20;
                    point.Y = 0;
                    nC = 21;
                    vScrollBar.Location = point;
                    nC = 22;
                    vScrollBar.Minimum = 0;
                    if (!m_cGridData.bDbUse)
                    {
                        if (m_eSelectMode == eSelectMode.Edit || m_eSelectMode == eSelectMode.Select)
                        {
                            // In Edit and Select modes the range counts grid rows, e.g. 21 rows
                            // and 1 fixed row give 21 - 2 - 1 = 18.
                            vScrollBar.Maximum = m_cGridData.nYCount - 2 - m_cGridData.nFrameFixedY;
                            nC = 27;
                        }
                        else
                        {
                            // In other modes the limit is what fuc_DownScroll_AfterY returns for
                            // the last row index, less the fixed rows.
                            fuc_DownScroll_AfterY(out nCalcYC, m_cGridData.nYCount - 1);
                            vScrollBar.Maximum = nCalcYC - m_cGridData.nFrameFixedY ;
                        }
                    }
                    else
                    {
                        if (m_eSelectMode == eSelectMode.Edit || m_eSelectMode == eSelectMode.Select)
                        {
                            // With a database the range counts records, e.g. 100 records and 1
                            // fixed row give 98.
                            vScrollBar.Maximum = m_cGridData.nDbRecordCount - 1 - m_cGridData.nFrameFixedY;
                            nC = 27;
                        }
                        else
                        {
                            // Other modes move a window of nYCount rows over the records, e.g. 100
                            // records, 21 rows and 1 fixed row give 100 - 21 + 1 - 1 = 79.
                            vScrollBar.Maximum = m_cGridData.nDbRecordCount - m_cGridData.nYCount + 1 - m_cGridData.nFrameFixedY;
                            nC = 27;
                        }
                    }

                    vScrollBar.LargeChange = 1;
                    nC = 28;
                    vScrollBar.SmallChange = 1;
                    nC = 29;

                }
                else
                {
                    vScrollBar.Visible = false;
                    nC = 59;
                    vScrollBar.Enabled = false;
                    nC = 61;
                }
            }
            catch (Exception e)
            {
                bRtn = false;
                MessageBox.Show("GridInfo-FcGrid定義ERR [ " + nC.ToString() + " ]" + e.Message);
                bRtn = false;
                ErrLog("GridInfo-FcGrid定義ERR [ " + nC.ToString() + " ]" + e.Message);
            }
        }
    }
}
#endregion
