/*
 * Handles the grid's input events and the callbacks that report them. The scroll bar, mouse, key
 * and editor-control handlers share one pattern. Each saves m_nKeyDownX/Y, moves the cursor or
 * view, and redraws through GetRect_Main, BitmapCreate_Main and GraphicsDisp_Main. It then
 * restores the saved position before calling the matching *_Call method and afterwards sets
 * m_nKeyDownX/Y to the current edit cell or selected row. So callbacks always get the position
 * from before the event as nOldPosX/nOldPosY. Each *_Call method builds a GridEventArgs from the
 * display origin and the mode-dependent cursor and keeps m_bEventCallFlg set while the subscriber
 * runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel.Design;

namespace DorvoZa.Control
{
    public partial class FcGrid : System.Windows.Forms.UserControl
    {
        //--------------------------------------------------
        //	処理（イベント）
        //--------------------------------------------------
        #region ◆[メソッド]スクロールイベント関連
        //縦スクロール
        private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Snapshot of the last reported cursor. It is written back just before the callback,
            // so the callback reports the position from before this scroll as its old position.
            int keydownx, keydowny;
            keydownx = m_nKeyDownX;
            keydowny = m_nKeyDownY;

            // While m_bDispFlg is off the grid ignores the scroll entirely: no flags are set and
            // no callback is raised.
            if (m_bDispFlg == false) return;
            // Re-entry guard. It is set below and cleared only at EndScroll or after the redraw,
            // so a Scroll event that arrives while one is still being handled returns at once.
            if (m_bScrollBarSkipFlg) return;

            // The same pair of move flags is raised by the horizontal handler, FcGrid_MouseDown
            // and ProcessCmdKey whenever they act on input.
            m_bCellMoveFlg = true;
            m_bCellMovingFlg = true;
            m_bScrollBarSkipFlg = true;

            //最終スクロール値を記録
            m_nScrollBarPos = e.NewValue;

            //スクロール方向を決定
            if (e.Type == ScrollEventType.SmallDecrement) m_eScrollInner_Input = eScrollInner.Up;

            // Each ScrollEventType maps to one scroll direction. Types not listed here, such as
            // First, Last and EndScroll, leave m_eScrollInner_Input at its previous value.
            if (e.Type == ScrollEventType.SmallIncrement) m_eScrollInner_Input = eScrollInner.Down;

            if (e.Type == ScrollEventType.LargeDecrement) m_eScrollInner_Input = eScrollInner.UpPage;

            if (e.Type == ScrollEventType.LargeIncrement) m_eScrollInner_Input = eScrollInner.DownPage;

            // Only the vertical bar tracks dragging: m_bDragOn is on while the thumb is held
            // (ThumbTrack) and off when it is released (ThumbPosition).
            if (e.Type == ScrollEventType.ThumbTrack)
            {
                m_eScrollInner_Input = eScrollInner.vDrag;
                m_bDragOn = true;
            }
            if (e.Type == ScrollEventType.ThumbPosition)
            {
                m_eScrollInner_Input = eScrollInner.vDrop;
                m_bDragOn = false;
            }

            // EndScroll only releases the guard. It causes no redraw and no callback, so
            // subscribers see one callback per step or thumb movement but none for the closing
            // event.
            if (e.Type == ScrollEventType.EndScroll)
            {
                m_bScrollBarSkipFlg = false;
            }
            else
            {

                // In edit mode the open editor's value is read back into the grid before the view
                // moves. If the edited cell has a calc id and is a number, combo, check box or
                // date cell, recalculation runs, and m_bSumFlg forces the bitmap rebuild below
                // even when the visible area has not changed.
                if (m_eSelectMode == eSelectMode.Edit)
                {

                    //現在のデータを取得
                    GetControlData(m_nEditPosX, m_nEditPosY);

                    //計算データの場合 ? 再計算 ： なし                        
                    if (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].strCalcId.Length > 0 &&
                        (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Number ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.ComboBox ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBox ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBoxDisable ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Date)
                    )
                    {
                        // Setting m_bSumFlg here makes the rebuild condition below true for this
                        // pass.
                        m_bSumFlg = true;
                        GridCalc_CalcDisp(m_nEditPosX, m_nEditPosY);
                    }

                    //コントロールを移動させる
                    ControlMove_BitmapDisp(false, true, false);

                }

                // GetRect_Main sits on the left of the ||, so it runs on every pass even when
                // m_bSumFlg is already set. The bitmap is rebuilt only on a change or after a
                // recalculation, while GraphicsDisp_Main paints every time. Clearing m_bSumFlg
                // keeps it from forcing the next rebuild.
                if (GetRect_Main() || m_bSumFlg)
                {
                    BitmapCreate_Main();
                    m_bSumFlg = false;
                }

                GraphicsDisp_Main();

                // Here the guard is released before the callback runs; the horizontal handler
                // releases it only after its callback.
                m_bScrollBarSkipFlg = false;

                // Put back the pre-scroll position so FcGrid_vScrollBar_Call sends it as
                // nOldPosX/nOldPosY.
                m_nKeyDownX = keydownx;
                m_nKeyDownY = keydowny;
                //コールバック
                FcGrid_vScrollBar_Call(e);

                // After the callback, m_nKeyDownX/Y follows the cursor: the edit cell in Edit
                // mode, and only the selected row in Select mode. Other modes keep the restored
                // value.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    m_nKeyDownX = m_nEditPosX;
                    m_nKeyDownY = m_nEditPosY;
                }
                if (m_eSelectMode == eSelectMode.Select)
                {
                    m_nKeyDownY = m_nSelectPosY;
                }
            }
        }

        //横スクロール
        private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Same snapshot and restore scheme as the vertical handler.
            int keydownx, keydowny;
            keydownx = m_nKeyDownX;
            keydowny = m_nKeyDownY;


            // The horizontal handler also does nothing while m_bDispFlg is off.
            if (m_bDispFlg == false) return;

            //最終スクロール値と等しい場合はスキップ
            if (hScrollBar.Value == e.NewValue) return;

            // Unlike the vertical handler, an event whose NewValue equals the bar's current Value
            // has already returned above, before this guard check.
            if (m_bScrollBarSkipFlg) return;


            // Marks the horizontal scroll as user-driven movement, as the vertical handler does.
            m_bCellMoveFlg = true;
            m_bCellMovingFlg = true;
            m_bScrollBarSkipFlg = true;

            //最終スクロール値を記録
            m_nScrollBarPos = e.NewValue;

            //スクロール方向を決定
            if (e.Type == ScrollEventType.SmallDecrement) m_eScrollInner_Input = eScrollInner.Left;

            // Left/Right map from small steps and LeftPage/RightPage from large steps.
            if (e.Type == ScrollEventType.SmallIncrement) m_eScrollInner_Input = eScrollInner.Right;

            if (e.Type == ScrollEventType.LargeDecrement) m_eScrollInner_Input = eScrollInner.LeftPage;

            if (e.Type == ScrollEventType.LargeIncrement) m_eScrollInner_Input = eScrollInner.RightPage;

            // The horizontal thumb events set only the direction; m_bDragOn is left alone.
            if (e.Type == ScrollEventType.ThumbTrack) m_eScrollInner_Input = eScrollInner.hDrag;

            if (e.Type == ScrollEventType.ThumbPosition) m_eScrollInner_Input = eScrollInner.hDrop;

            // As with the vertical bar, EndScroll only releases the guard.
            if (e.Type == ScrollEventType.EndScroll)
            {
                m_bScrollBarSkipFlg = false;
            }
            else
            {

                // In edit mode the editor value is read back, a calculated cell is recalculated,
                // and the editor is moved, as in the vertical handler.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    //現在のデータを取得
                    GetControlData(m_nEditPosX, m_nEditPosY);

                    //計算データの場合 ? 再計算 ： なし                        
                    if (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].strCalcId.Length > 0 &&
                        (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Number ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.ComboBox ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBox ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBoxDisable ||
                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Date)
                    )
                    {
                        // Forces the bitmap rebuild below for this pass.
                        m_bSumFlg = true;
                        GridCalc_CalcDisp(m_nEditPosX, m_nEditPosY);
                    }

                    //コントロールを移動させる
                    ControlMove_BitmapDisp(false, true, false);
                }

                // GetRect_Main runs first on every pass; the rebuild happens on a change or after
                // a recalculation.
                if (GetRect_Main() || m_bSumFlg)
                {
                    BitmapCreate_Main();
                    m_bSumFlg = false;
                }

                // Paints the current bitmap whether or not it was rebuilt.
                GraphicsDisp_Main();


                // Restore the pre-scroll position for the old-position fields of the callback.
                m_nKeyDownX = keydownx;
                m_nKeyDownY = keydowny;
                //コールバック
                FcGrid_hScrollBar_Call(e);

                // After the callback, track the current edit cell, or the selected row in Select
                // mode.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    m_nKeyDownX = m_nEditPosX;
                    m_nKeyDownY = m_nEditPosY;
                }
                if (m_eSelectMode == eSelectMode.Select)
                {
                    m_nKeyDownY = m_nSelectPosY;
                }

                // The guard stays set through the horizontal callback and is released only here.
                m_bScrollBarSkipFlg = false;
            }

        }

        /// <summary>
        /// Same snapshot of the previous cursor as the scroll handlers, so the MouseDown callback
        /// can report it as the old position.
        /// </summary>
        private void FcGrid_MouseDown(object sender, MouseEventArgs e)
        {
            int keydownx, keydowny;
            keydownx = m_nKeyDownX;
            keydowny = m_nKeyDownY;

            // Clicks are ignored while the grid is not displayed.
            if (m_bDispFlg == false) return;
            // Only the left button passes this check, and the right button when the context menu is
            // on outside Static mode, so it selects the cell and opens the menu further down.
            if (e.Button != System.Windows.Forms.MouseButtons.Left && !(m_bContextMenuFlg && e.Button == System.Windows.Forms.MouseButtons.Right && m_eSelectMode != eSelectMode.Static)) return;

            // Marks the cell movement as coming from the mouse.
            m_bCellMoveFlg = true;
            m_bCellMovingFlg=true;

            //ソートフラグがONのとき
            if (m_bSortUseFlg)
            {
                // A press on the sort header needs the hit-test rectangle to tell the header row
                // apart from a data cell.
                Point pt = new Point();
                pt.X = e.X;
                pt.Y = e.Y;
                Rectangle rect;
                Point ptPos;

                // A press above the row it maps to (the hit test starts below the header row) or
                // TopOut means the header row; ptPos.X is then the column to sort by.
                eMousePoint ept = fuc_GetMouseDown_to_CellRect(pt, out rect, out ptPos);

                if (ept == eMousePoint.TopOut || (ept == eMousePoint.OK && pt.Y < rect.Y))
                {
                    // The pending edit is read back before sorting, so the sort sees the value
                    // currently typed in the editor.
                    GetControlData(m_nEditPosX, m_nEditPosY);
                    //一旦データをとってくる
                    GridSort(ptPos.X);
                    // A header click only sorts: no cell move, no MouseDown callback and no
                    // context menu follow.
                    return;
                }


            }

            //静的モード
            if (m_eSelectMode == eSelectMode.Static)
            {
                // In Static mode no cell is selected. Disabled cells swallow the click and button
                // cells raise ButtonClick instead of MouseDown; everything else reaches the
                // MouseDown callback.
                Point pt = new Point();
                pt.X = e.X;
                pt.Y = e.Y;
                Rectangle rect;
                Point ptPos;

                eMousePoint ept = fuc_GetMouseDown_to_CellRect(pt, out rect, out ptPos);

                // Only these hit-test results count as a press inside a cell, so only they are
                // checked for disabled and button styles.
                if (ept == eMousePoint.OK ||
                    ept == eMousePoint.BottomPart ||
                    ept == eMousePoint.RightPart ||
                    ept == eMousePoint.Join)
                {
                    //静的モードはセルが選択できないため無効
                    if (m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.Disable ||
                        m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.CheckBoxDisable)
                    {
                        // Disabled cells end the click here, without any callback.
                        return;
                    }
                    else if (m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.Button)
                    {
                        // The editor value is read back first, so the button handler sees the
                        // current data.
                        GetControlData(m_nEditPosX, m_nEditPosY);
                        FcGrid_ButtonClick_Call(ptPos.X, ptPos.Y);
                        return;
                    }
                }
                // A check-box cell flips the shared CtrlCheckBox control, and the press still goes
                // on to the MouseDown callback.
                if (m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.CheckBox)
                {
                    if (CtrlCheckBox.Checked)
                        CtrlCheckBox.Checked = false;
                    else
                        CtrlCheckBox.Checked = true;
                }

                // Static mode neither sets m_bClickFlg nor resets m_nKeyDownX/Y.
                FcGrid_MouseDown_Call(e);
            }
            else
            {

                //カーソルモードのとき
                if (m_eSelectMode == eSelectMode.Edit)
                {

                    // In Edit mode a press on a usable cell moves the edit cursor there.
                    Point pt = new Point();
                    pt.X = e.X;
                    pt.Y = e.Y;
                    Rectangle rect;
                    Point ptPos;

                    // ptPos receives the clicked cell's column (X) and row (Y).
                    eMousePoint ept = fuc_GetMouseDown_to_CellRect(pt, out rect, out ptPos);


                    //Disableセルの場合
                    if (ept == eMousePoint.OK ||
                        ept == eMousePoint.BottomPart ||
                        ept == eMousePoint.RightPart ||
                        ept == eMousePoint.Join)
                    {
                        // A disabled cell keeps the cursor where it was, but the MouseDown
                        // callback still fires with the restored position.
                        if (m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.Disable ||
                            m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.CheckBoxDisable)
                        {
                            // Set so the next Click on an editor control does not raise a second
                            // click callback.
                            m_bClickFlg = true;
                            m_nKeyDownX = keydownx;
                            m_nKeyDownY = keydowny;
                            FcGrid_MouseDown_Call(e);
                            return;
                        }
                        else if (m_cGridData.getDataStyle(ptPos.X, ptPos.Y) == eDataStyle.Button)
                        {
                            // Button cells raise ButtonClick after reading back the editor value;
                            // the cursor does not move.
                            GetControlData(m_nEditPosX, m_nEditPosY);
                            FcGrid_ButtonClick_Call(ptPos.X, ptPos.Y);
                            return;
                        }
                    }


                    // GridScroll is given the clicked cell. The check below reads m_nEditPosX/Y,
                    // so it tests whatever cell GridScroll left as the edit position.
                    GridScroll(ptPos.X, ptPos.Y);
                    if (m_cGridData.getDataStyle(m_nEditPosX, m_nEditPosY) == eDataStyle.CheckBox)
                    {
                        if (CtrlCheckBox.Checked)
                            CtrlCheckBox.Checked = false;
                        else
                            CtrlCheckBox.Checked = true;
                    }
                }
                //選択モードの場合
                if (m_eSelectMode == eSelectMode.Select)
                {
                    // Select mode is single-row selection. Every row from index 1 up is cleared
                    // first (row 0 is left untouched), then only the hit row is marked. The bitmap
                    // is rebuilt only when a row was hit.
                    for (int i = 1; i < m_cGridData.nYCount; i++)
                    {
                        m_cGridData.lstGyo[i].bSelect = false;
                    }

                    Point pt = new Point();
                    pt.X = e.X;
                    pt.Y = e.Y;
                    int nSelectY;
                    eMousePoint ept = fuc_GetMouseDown_to_SelectY(pt, out nSelectY);
                    if (ept == eMousePoint.OK)
                    {
                        m_nSelectPosY = nSelectY;
                        m_cGridData.lstGyo[m_nSelectPosY].bSelect = true;
                        BitmapCreate_Main();
                        GraphicsDisp_Main();
                    }
                }

                //マルチモードの場合
                if (m_eSelectMode == eSelectMode.MultiSelect)
                {
                    // MultiSelect toggles the hit row and leaves the other rows as they are.
                    Point pt = new Point();
                    pt.X = e.X;
                    pt.Y = e.Y;
                    int nSelectY;
                    eMousePoint ept = fuc_GetMouseDown_to_SelectY(pt, out nSelectY);
                    if (ept == eMousePoint.OK)
                    {
                        m_nSelectPosY = nSelectY;
                        if (m_cGridData.lstGyo[m_nSelectPosY].bSelect)
                            m_cGridData.lstGyo[m_nSelectPosY].bSelect = false;
                        else
                            m_cGridData.lstGyo[m_nSelectPosY].bSelect = true;

                        //DB使用時は保存データを更新
                        if (m_cGridData.bDbUse)
                        {
                            // Maps the screen row to its index in bDbSelect. With m_nDB_RecNo = 1,
                            // row 1 gives index 0; with m_nDB_RecNo = 11, row 3 gives index 12.
                            // Indexes outside the array are skipped, and the row's flag changes
                            // anyway.
                            int nwk = m_nSelectPosY + m_nDB_RecNo - 2;
                            if (nwk >= 0 && nwk < m_cGridData.bDbSelect.Length)
                            {
                                m_cGridData.bDbSelect[nwk] = m_cGridData.lstGyo[m_nSelectPosY].bSelect;
                            }
                        }

                        // Redraws so the toggled row shows its new state at once.
                        BitmapCreate_Main();

                        GraphicsDisp_Main();
                    }
                }

                // Set for Edit, Select and MultiSelect alike. The next Click or DoubleClick on an
                // editor control then only clears the flag instead of raising the click callback a
                // second time.
                m_bClickFlg = true;
                m_nKeyDownX = keydownx;
                m_nKeyDownY = keydowny;
                FcGrid_MouseDown_Call(e);

                // After the callback, m_nKeyDownX/Y tracks the current cursor, as in the scroll
                // handlers.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    m_nKeyDownX = m_nEditPosX;
                    m_nKeyDownY = m_nEditPosY;
                }
                if (m_eSelectMode == eSelectMode.Select)
                {
                    m_nKeyDownY = m_nSelectPosY;
                }

                // A right button gets here only with the context menu on (see the check at the
                // start).
                if (m_bContextMenuFlg && e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // The menu opens 15 px to the right of the pointer.
                    contextMenuStrip1.Show(this, e.X + 15, e.Y);
                }

            }
        }

        /// <summary>
        /// The grid's own double-click is forwarded unchanged; the callback works out the clicked
        /// cell itself.
        /// </summary>
        private void MouseDoubleClickIn(object sender, MouseEventArgs e)
        {
            FcGrid_MouseDoubleClick_Call(e);
        }

        /// <summary>
        /// Click handlers of the editor controls share this pattern. If the grid's MouseDown has
        /// just set m_bClickFlg, the flag is only cleared; otherwise a click callback is raised
        /// with the edit cell as the clicked cell. 1 asks for a click and 2 for a double-click.
        /// </summary>
        private void CtrlTextBox_Click(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(1);
        }
        /// <summary>
        /// Same pattern, raising the double-click callback.
        /// </summary>
        private void CtrlTextBox_DoubleClick(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(2);
        }

        /// <summary>
        /// Same pattern for the number editor.
        /// </summary>
        private void CtrlNumber_Click(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(1);
        }
        /// <summary>
        /// Same pattern, raising the double-click callback for the number editor.
        /// </summary>
        private void CtrlNumber_DoubleClick(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(2);
        }

        /// <summary>
        /// Same pattern for the date editor.
        /// </summary>
        private void CtrlDate_Click(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(1);
        }
        /// <summary>
        /// The date editor's double-click raises the callback directly.
        /// </summary>
        private void CtrlDate_DoubleClick(object sender, EventArgs e)
        {
            FcGrid_CntlMouseClick_Call(2);
        }

        /// <summary>
        /// Same pattern for the combo box.
        /// </summary>
        private void CtrlComboBox_Click(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(1);
        }

        /// <summary>
        /// Same pattern for the check box.
        /// </summary>
        private void CtrlCheckBox_Click(object sender, EventArgs e)
        {
            //検知
            if (m_bClickFlg)
                m_bClickFlg = false;
            else
                FcGrid_CntlMouseClick_Call(1);
        }


        // An open editor passes its wheel messages on to the grid, so only the grid's handler scrolls.
        private void FcGrid_MouseWheel(object sender, MouseEventArgs e)
        {
            // Delta is signed: positive when the wheel turns away from the user, negative toward
            // them.
            MouseWheel_Sub(e.Delta);
        }

        private void MenuItemCopy_Click(object sender, EventArgs e)
        {
            // Remembers the current row as the copy source; nothing is copied until Paste.
            m_nMenuCopyY = GetGrid_Y;
        }
        private void MenuItemDelete_Click(object sender, EventArgs e)
        {
            // Deletes the row under the current cursor.
            DataDeleteY(GetGrid_Y);
        }
        private void MenuItemInsert_Click(object sender, EventArgs e)
        {
            // Inserts a row at the current cursor row.
            DataInsertY(GetGrid_Y);
        }
        private void MenuItemPaste_Click(object sender, EventArgs e)
        {
            // Paste acts only when m_nMenuCopyY is above 0, so row 0 can never be the source. It
            // copies the stored row onto the current row.
            if (m_nMenuCopyY > 0) DataCopyY(m_nMenuCopyY, GetGrid_Y, false);
        }
        private void MenuItemSort_Click(object sender, EventArgs e)
        {
            // Sorts by the column of the edit cursor.
            GridSort(m_nEditPosX);
        }

        private void FcGrid_MouseMove(object sender, MouseEventArgs e)
        {

            // A grid with one column or one row gets no tooltip timing.
            if (m_cGridData.nXCount == 1 || m_cGridData.nYCount == 1) return;

            // Repeated move messages at the same point are ignored, so they do not restart the
            // timer.
            if (m_nMouseMoveX == e.X && m_nMouseMoveY == e.Y) return;

            // Restarting the timer on each move means Tick fires only after the pointer has rested
            // for the timer's interval; any old tooltip is hidden meanwhile.
            m_timer_ToolTip.Stop();
            m_timer_ToolTip.Start();

            m_nMouseMoveX = e.X;
            m_nMouseMoveY = e.Y;
            m_toolTip_BigTest.Hide(this);
        }
        private void FcGrid_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control cancels a pending tooltip.
            m_timer_ToolTip.Stop();
        }

        /// <summary>
        /// キー入力時に発生(上下左右キー等)
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Same snapshot and restore scheme as the mouse and scroll handlers, here for the key
            // callbacks.
            int keydownx, keydowny;
            keydownx = m_nKeyDownX;
            keydowny = m_nKeyDownY;

            // When not displayed, keys go straight to the normal processing.
            if (m_bDispFlg == false) return base.ProcessCmdKey(ref msg, keyData);
            m_bCellMoveFlg = true;
            m_bCellMovingFlg = true;
            bool bReturn = false;
            // The match is on the Keys enum's text. A modified key such as Up with Shift gives
            // "Up, Shift", which matches no case, so only bare keys move the cursor. Return/Enter
            // and PageUp/Prior are two names for one key value each, so both are listed.
            switch (keyData.ToString())
            {
                case "Return": case "Enter":
                    bReturn = this.KeyDown_Sub(eScrollInner.Enter, true);
                    break;
                case "Up":
                    bReturn = this.KeyDown_Sub(eScrollInner.Up, true);
                    break;
                case "Down":
                    bReturn = this.KeyDown_Sub(eScrollInner.Down, true);
                    break;
                case "Left":
                    bReturn = this.KeyDown_Sub(eScrollInner.Left, true);
                    break;
                case "Right":
                    bReturn = this.KeyDown_Sub(eScrollInner.Right, true);
                    break;
                case "PageUp": case "Prior":
                    bReturn = this.KeyDown_Sub(eScrollInner.UpPage, true);
                    break;
                case "Next":
                    bReturn = this.KeyDown_Sub(eScrollInner.DownPage, true);
                    break;
            }

            // Cleared after every key, handled or not.
            m_bKeySkipFlg = false;

            m_nKeyDownX = keydownx;
            m_nKeyDownY = keydowny;
            // Both key callbacks fire for every key that reaches here, even keys the grid did not
            // handle. KeyDown gets the restored key-down position as old; KeyDownMsg uses
            // m_nCellMoveX/Y instead.
            FcGrid_KeyDown_Call(keyData);
            FcGrid_KeyDownMsg_Call(ref msg, keyData);

            // After the callbacks, m_nKeyDownX/Y follows the current cursor.
            if (m_eSelectMode == eSelectMode.Edit)
            {
                m_nKeyDownX = m_nEditPosX;
                m_nKeyDownY = m_nEditPosY;
            }
            if (m_eSelectMode == eSelectMode.Select)
            {
                m_nKeyDownY = m_nSelectPosY;
            }
            // The return value reports whether KeyDown_Sub consumed the key; otherwise the form
            // (its menu shortcuts) sees the key before normal processing.
            return bReturn || base.ProcessCmdKey(ref msg, keyData);
        }

        private void FcGrid_Enter(object sender, EventArgs e)
        {
        }

        private void CtrlTextBox_Enter(object sender, EventArgs e)
        {
            // Each editor or scroll bar Enter handler records in m_eJob which child control was
            // entered last.
            m_eJob = eJob.TextBox;
        }

        private void CtrlNumber_Enter(object sender, EventArgs e)
        {
            // The number editor was entered.
            m_eJob = eJob.FcNumber;
        }

        private void CtrlDate_Enter(object sender, EventArgs e)
        {
            // The date editor was entered.
            m_eJob = eJob.FcDate;
        }

        private void CtrlCheckBox_Enter(object sender, EventArgs e)
        {
            // The check box was entered.
            m_eJob = eJob.CheckBox;
        }

        private void vScrollBar_Enter(object sender, EventArgs e)
        {
            // The vertical scroll bar was entered.
            m_eJob = eJob.vScrollBar;
        }

        private void hScrollBar_Enter(object sender, EventArgs e)
        {
            // The horizontal scroll bar was entered.
            m_eJob = eJob.hScrollBar;
        }

        private void m_timer_ToolTip_Tick(object sender, EventArgs e)
        {
            //空データは処理しない
            if (m_cGridData.nXCount == 1 || m_cGridData.nYCount == 1) return;
            // Without column widths there is no cell rectangle to measure against.
            if (m_cGridData.lstXWidth.Count == 0) return;

            // Stopping the timer makes each rest of the pointer produce at most one tooltip.
            m_timer_ToolTip.Stop();
            Point ptInt;
            Rectangle rect;
            Point ptMouse = new Point();
            ptMouse.X = m_nMouseMoveX;
            ptMouse.Y = m_nMouseMoveY;

            FcGrid.eMousePoint ept = fuc_GetMouseDown_to_CellRect(ptMouse, out rect, out ptInt);
            // No tooltip over the cell being edited.
            if (m_nEditPosX == ptInt.X && m_nEditPosY == ptInt.Y) return;

            // Number, date and check-box cells never get a tooltip.
            if (m_cGridData.getDataStyle(ptInt.X, ptInt.Y) == eDataStyle.Number ||
                m_cGridData.getDataStyle(ptInt.X, ptInt.Y) == eDataStyle.Date ||
                m_cGridData.getDataStyle(ptInt.X, ptInt.Y) == eDataStyle.CheckBox)
            {
                return;
            }
            string str = m_cGridData.getDispData(ptInt.X, ptInt.Y);
            Size size = TextRenderer.MeasureText(m_GraphicsMake, str, m_cGridData.lstFont[m_cGridData.getFontCode(ptInt.X, ptInt.Y)]);
            // The tooltip is needed only when the text is more than 5 px wider than the cell. For
            // a 120 px cell, text measuring 126 px shows it, while 125 px does not.
            if (size.Width > rect.Width + 5)
            {
                while (size.Width > rect.Width + 5)
                {
                    str = str.Substring(0, str.Length - 1);
                    size = TextRenderer.MeasureText(m_GraphicsMake, str, m_cGridData.lstFont[m_cGridData.getFontCode(ptInt.X, ptInt.Y)]);
                }
            }
            else
            {
                return;
            }

            // Shows the full display text just below the cell, 1 px in from its left edge, for up
            // to 30000 ms.
            m_toolTip_BigTest.Show(m_cGridData.getDispData(ptInt.X, ptInt.Y), this, rect.X + 1, rect.Y + rect.Height + 1, 30000);
        }

        private void CtrlComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner-drawn combo item. Index -1 is the edit portion of the box, so it draws the
            // box's Text instead of an item.
            e.DrawBackground();
            ComboBox cmb = (ComboBox)sender;
            string text = e.Index > -1 ?
                cmb.Items[e.Index].ToString() : cmb.Text;
            Brush br = new SolidBrush(e.ForeColor);

            // Centres the text vertically: a 20 px item with 14 px text gives top = 3.
            float top = (e.Bounds.Height - e.Graphics.MeasureString(text, cmb.Font).Height) / 2;
            e.Graphics.DrawString(text, cmb.Font, br, e.Bounds.X, e.Bounds.Y + top);
            // The brush is created for each item and disposed once drawn.
            br.Dispose();
        }

        private void CtrlComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While m_bComboSelectFlg is set, index changes do not reach subscribers.
            if (!m_bComboSelectFlg)
                FcGrid_SelectedIndexChanged_Call();
        }
        #endregion
        #region ◆[メソッド]コールバック

        //---------------------------------------------------
        // クリック
        //---------------------------------------------------
        protected void FcGrid_MouseDown_Call(MouseEventArgs e)
        {
            // Runs only when a handler is attached, and m_bEventCallFlg is set just for the
            // duration of that call.
            if (FcGrid_MouseClick != null)
            {
                m_bEventCallFlg = true;
                Point ptSet = new Point(e.X, e.Y);
                Point ptPos;
                Rectangle rect;
                // The clicked cell is found with the second hit-test variant, separately from the
                // cursor position.
                eMousePoint ept = fuc_GetMouseDown_to_CellRect2(ptSet, out rect, out ptPos);

                GridEventArgs e2 = new GridEventArgs();
                e2.nTopLeftX = m_rectXY_Disp.X;
                e2.nTopLeftY = m_rectXY_Disp.Y;
                // Position fields are filled only in Edit and Select modes; other modes send the
                // GridEventArgs defaults. In Select mode the column is reported as 1.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e2.nPosX = m_nEditPosX;
                    e2.nPosY = m_nEditPosY;
                    e2.nOldPosX = m_nKeyDownX;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = ptPos.X;
                    e2.nClickY = ptPos.Y;
                }
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e2.nPosX = 1;
                    e2.nPosY = m_nSelectPosY;
                    e2.nOldPosX = 1;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = ptPos.X;
                    e2.nClickY = ptPos.Y;
                }

                // The original mouse arguments are passed along with the grid arguments.
                FcGrid_MouseClick(this, e, e2);
                m_bEventCallFlg = false;
            }
            else
            {
                return;
            }
        }

        protected void FcGrid_MouseDoubleClick_Call(MouseEventArgs e)
        {
            // Same construction as the click callback, sent to the double-click subscriber.
            if (FcGrid_MouseDoubleClick != null)
            {
                m_bEventCallFlg = true;
                Point ptSet = new Point(e.X, e.Y);
                Point ptPos;
                Rectangle rect;
                // Resolves the cell under the pointer for nClickX/nClickY.
                eMousePoint ept = fuc_GetMouseDown_to_CellRect2(ptSet, out rect, out ptPos);

                GridEventArgs e2 = new GridEventArgs();
                e2.nTopLeftX = m_rectXY_Disp.X;
                e2.nTopLeftY = m_rectXY_Disp.Y;
                // Edit mode reports the edit cell as current and the restored key-down position as
                // old.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e2.nPosX = m_nEditPosX;
                    e2.nPosY = m_nEditPosY;
                    e2.nOldPosX = m_nKeyDownX;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = ptPos.X;
                    e2.nClickY = ptPos.Y;
                }
                // Select mode reports column 1 and the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e2.nPosX = 1;
                    e2.nPosY = m_nSelectPosY;
                    e2.nOldPosX = 1;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = ptPos.X;
                    e2.nClickY = ptPos.Y;
                }

                // The subscriber gets both the original mouse arguments and the grid arguments.
                FcGrid_MouseDoubleClick(this, e, e2);
                m_bEventCallFlg = false;
            }
            else
            {
                return;
            }
        }

        protected void FcGrid_CntlMouseClick_Call(int sw)
        {
            // Proceeds if either subscriber exists; sw then decides which one is raised.
            if (FcGrid_MouseClick != null || FcGrid_MouseDoubleClick != null)
            {
                m_bEventCallFlg = true;

                // Editor clicks carry no grid coordinates, so a left-button event at 0,0 stands in
                // for them.
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);

                GridEventArgs e2 = new GridEventArgs();
                e2.nTopLeftX = m_rectXY_Disp.X;
                e2.nTopLeftY = m_rectXY_Disp.Y;
                // The clicked cell is reported as the edit cell itself, because the click landed
                // on its editor.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e2.nPosX = m_nEditPosX;
                    e2.nPosY = m_nEditPosY;
                    e2.nOldPosX = m_nKeyDownX;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = m_nEditPosX;
                    e2.nClickY = m_nEditPosY;
                }
                // In Select mode the clicked cell is column 1 of the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e2.nPosX = 1;
                    e2.nPosY = m_nSelectPosY;
                    e2.nOldPosX = 1;
                    e2.nOldPosY = m_nKeyDownY;
                    e2.nClickX = 1;
                    e2.nClickY = m_nSelectPosY;
                }

                // sw 1 raises the click event and sw 2 the double-click event; any other value
                // raises nothing.
                if (sw == 1 && FcGrid_MouseClick != null)
                    FcGrid_MouseClick(this, e, e2);
                if (sw == 2 && FcGrid_MouseDoubleClick != null)
                    FcGrid_MouseDoubleClick(this, e, e2);
                m_bEventCallFlg = false;
            }
            else
            {
                return;
            }
        }

        //---------------------------------------------------
        // KeyDown・KeyDownMsg
        //---------------------------------------------------
        protected void FcGrid_KeyDown_Call(Keys keyData)
        {
            // Raises KeyDown with the current cursor, and the restored key-down position as old.
            if (FcGrid_KeyDown != null)
            {
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;

                // Edit mode reports the edit cell.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nKeyDownX;
                    e.nOldPosY = m_nKeyDownY;
                }

                // Select mode reports column 1 and the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nKeyDownY;
                }

                // The raw key data goes to the subscriber along with the grid arguments.
                FcGrid_KeyDown(this, keyData, e);
                m_bEventCallFlg = false;
            }
            else
            { return; }
        }

        protected void FcGrid_KeyDownMsg_Call(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // The message is passed by ref, so the subscriber works on the caller's Message.
            if (FcGrid_KeyDownMsg != null)
            {
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;

                // Here the old position comes from m_nCellMoveX/Y, not from m_nKeyDownX/Y.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nCellMoveX;
                    e.nOldPosY = m_nCellMoveY;
                }

                // In Select mode old and new positions are both the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nSelectPosY;
                }

                // Raises KeyDownMsg with the message passed by reference.
                FcGrid_KeyDownMsg(this, ref msg, keyData, e);
                m_bEventCallFlg = false;
            }
            else
            { return; }
        }
        //---------------------------------------------------
        // スクロールバー
        //---------------------------------------------------
        protected void FcGrid_hScrollBar_Call(ScrollEventArgs e)
        {
            // Both scroll callbacks build the same arguments as the key callback and also pass the
            // original ScrollEventArgs.
            if (FcGrid_hScrollBarScroll != null)
            {
                m_bEventCallFlg = true;
                GridEventArgs e2 = new GridEventArgs();
                e2.nTopLeftX = m_rectXY_Disp.X;
                e2.nTopLeftY = m_rectXY_Disp.Y;

                // Edit mode reports the edit cell and the restored key-down position.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e2.nPosX = m_nEditPosX;
                    e2.nPosY = m_nEditPosY;
                    e2.nOldPosX = m_nKeyDownX;
                    e2.nOldPosY = m_nKeyDownY;
                }
                // Select mode reports column 1 and the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e2.nPosX = 1;
                    e2.nPosY = m_nSelectPosY;
                    e2.nOldPosX = 1;
                    e2.nOldPosY = m_nKeyDownY;
                }

                // Raises the horizontal scroll event.
                FcGrid_hScrollBarScroll(this, e, e2);
                m_bEventCallFlg = false;
            }
            else
            { return; }
        }

        protected void FcGrid_vScrollBar_Call(ScrollEventArgs e)
        {
            // Vertical counterpart of the horizontal scroll callback.
            if (FcGrid_vScrollBarScroll != null)
            {
                m_bEventCallFlg = true;
                GridEventArgs e2 = new GridEventArgs();
                e2.nTopLeftX = m_rectXY_Disp.X;
                e2.nTopLeftY = m_rectXY_Disp.Y;
                // Edit mode reports the edit cell and the restored key-down position.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e2.nPosX = m_nEditPosX;
                    e2.nPosY = m_nEditPosY;
                    e2.nOldPosX = m_nKeyDownX;
                    e2.nOldPosY = m_nKeyDownY;
                }
                // Select mode reports column 1 and the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e2.nPosX = 1;
                    e2.nPosY = m_nSelectPosY;
                    e2.nOldPosX = 1;
                    e2.nOldPosY = m_nKeyDownY;
                }

                // Raises the vertical scroll event.
                FcGrid_vScrollBarScroll(this, e, e2);
                m_bEventCallFlg = false;
            }
            else
            { return; }
        }

        //---------------------------------------------------
        // その他
        //---------------------------------------------------
        protected void FcGrid_CellMove_Call()
        {
            // Reports a cursor move from m_nCellMoveX/Y to the current edit cell.
            if (FcGrid_CellMove != null)
            {
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nCellMoveX;
                    e.nOldPosY = m_nCellMoveY;

                    // bCellChange is true only when the cell just left is the one recorded in
                    // m_nDataChangeX/Y.
                    if (e.nOldPosX == m_nDataChangeX && e.nOldPosY == m_nDataChangeY)
                        e.bCellChange = true;
                }

                // In Select mode old and new positions are both the selected row.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nSelectPosY;
                }
                // Raises the cell-move event.
                FcGrid_CellMove(this, e);
                m_bEventCallFlg = false;
            }
            else
            { return; }
        }
        #endregion

    }
}
