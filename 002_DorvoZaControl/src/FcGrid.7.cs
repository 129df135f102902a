/*
 * Resolves the grid's pending scroll or key input, held in m_eScrollInner_Input, into a target
 * cell, and renders the visible cells into off-screen bitmaps. GetRect_Join adjusts a move that
 * lands in or starts from a joint group, and GetRect_Skip steps over Disable and Button cells.
 * Both report a changed target by writing m_nDirectPosX/Y and setting the input to Direct.
 * GetRect_DB handles a grid whose rows are a window onto database records, reloading through
 * ReadDatabase and clearing the inputs it handles, Direct included, to None. BitmapCreate_Main
 * draws the fixed and scrolled cells via BitmapCreate_Cell and copies them into the display
 * bitmap, and each method reports its own exceptions with a MessageBox and ErrLog.
 */
using System;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DorvoZa;

namespace DorvoZa.Control
{
    public partial class FcGrid : UserControl
    {

        /// <summary>
        /// ジョイントObjectの方向から、ジョイント座標を取得、座標セット
        /// </summary>
        private Boolean GetRect_Join()
        {
            // Turns the pending input into a target cell, then redirects the move when that cell
            // belongs to a joint group. Inside the start cell's own group it keeps stepping until
            // it leaves the group; in another group it snaps to the edge reported by
            // fuc_CheckJointFullDisp. Returns false for TopLeft, Direct or None input and when the
            // target equals the start. Every other path returns true, including a caught
            // exception, so true alone does not mean a redirect happened.
            Int32 x, y;
            Int32 nStartX, nStartY;
            // The value is only a marker in the error text; nothing in this method changes it.
            Int32 nRow = 800;
            Boolean bErrFlg = true;
            Rectangle rectMerge;
            Point pntStart;
            eJoinAngle eAngle;

            nRow = 800;

            // Direct already names an absolute cell in m_nDirectPosX/Y, so it is left untouched,
            // as are TopLeft and None.
            if (m_eScrollInner_Input == eScrollInner.TopLeft) return false;
            if (m_eScrollInner_Input == eScrollInner.Direct) return false;
            if (m_eScrollInner_Input == eScrollInner.None) return false;
         
            try
            {
                //座標初期化
                nStartY = vScrollBar.Value + 1 + m_cGridData.nFrameFixedY;
                // The start cell is the first non-fixed visible row: scroll value plus one plus
                // the fixed-row count, e.g. Value 4 with 2 fixed rows gives row 7. y starts there
                // and is then moved by the input.
                y = vScrollBar.Value + 1 + m_cGridData.nFrameFixedY;

                if (m_eScrollInner_Input == eScrollInner.Down) y += 1;                  //y++
                if (m_eScrollInner_Input == eScrollInner.Up) y -= 1;                    //y--
                // For paging the rectangle's Height and Y fields are used as row indices, so
                // DownPage lands one row past m_rectXY_Disp.Height and UpPage one row before
                // m_rectXY_Disp.Y.
                if (m_eScrollInner_Input == eScrollInner.DownPage) y = m_rectXY_Disp.Height + 1;                            //y型ページ次
                if (m_eScrollInner_Input == eScrollInner.UpPage) y = m_rectXY_Disp.Y - 1;                                   //y型ページ前
                // Drags and drops jump to m_nScrollBarPos plus one, without the fixed-row offset
                // used for the start row.
                if (m_eScrollInner_Input == eScrollInner.vDrag) y = m_nScrollBarPos + 1;
                if (m_eScrollInner_Input == eScrollInner.vDrop) y = m_nScrollBarPos + 1;
                if (m_eScrollInner_Input == eScrollInner.Enter)
                {
                    // In Auto mode Enter goes down a row only when the horizontal bar is at its
                    // end (Maximum plus fixed columns) and the vertical one is not. The matching x
                    // rule below resets x to 1, so the two together wrap to the start of the next
                    // row.
                    if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value == hScrollBar.Maximum + m_cGridData.nFrameFixedX && vScrollBar.Value != vScrollBar.Maximum + m_cGridData.nFrameFixedY) y += 1;     //y++
                    if (m_eEnterScroll == eEnterScroll_inner.Up) y -= 1;               //y--
                    if (m_eEnterScroll == eEnterScroll_inner.Down) y += 1;             //y++
                    if (m_eEnterScroll == eEnterScroll_inner.DownReturn) y += 1;       //y++
                    // SetXY replaces the step with the absolute row m_nEnterScrollY; the x part
                    // takes m_nEnterScrollX.
                    if (m_eEnterScroll == eEnterScroll_inner.SetXY) y = m_nEnterScrollY;                                         //yを設定する
                }            

                // Row 0 is never a target; rows are clamped to 1..nYCount-1, e.g. nYCount 20 with
                // y 25 gives 19.
                if (!(y > 0)) y = 1;
                if (!(y < m_cGridData.nYCount)) y = m_cGridData.nYCount - 1;

                nStartX = hScrollBar.Value + 1 + m_cGridData.nFrameFixedX;
                x = hScrollBar.Value + 1 + m_cGridData.nFrameFixedX;
                if (m_eScrollInner_Input == eScrollInner.Right) x += 1;                 //x++
                if (m_eScrollInner_Input == eScrollInner.Left) x -= 1;                  //x--
                if (m_eScrollInner_Input == eScrollInner.RightPage) x = m_rectXY_Disp.Width + 1;                             //x型ページ次
                if (m_eScrollInner_Input == eScrollInner.LeftPage) x = m_rectXY_Disp.X - 1;                                  //x型ページ前
                if (m_eScrollInner_Input == eScrollInner.hDrag) x = m_nScrollBarPos + 1;
                if (m_eScrollInner_Input == eScrollInner.hDrop) x = m_nScrollBarPos + 1;
                if (m_eScrollInner_Input == eScrollInner.Enter)
                {
                    // Otherwise Auto moves one column right while the horizontal bar has not
                    // reached its end.
                    if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value != hScrollBar.Maximum + m_cGridData.nFrameFixedX) x += 1;        //x++
                    if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value == hScrollBar.Maximum + m_cGridData.nFrameFixedX && vScrollBar.Value != vScrollBar.Maximum + m_cGridData.nFrameFixedY) x = 1;                   //ターン
                    if (m_eEnterScroll == eEnterScroll_inner.Left) x -= 1;             //x--
                    if (m_eEnterScroll == eEnterScroll_inner.Right) x += 1;            //x++
                    if (m_eEnterScroll == eEnterScroll_inner.DownReturn) x = 1;                  //ターン
                    if (m_eEnterScroll == eEnterScroll_inner.SetXY) x = m_nEnterScrollX;                                         //xを設定する
                }            

                if (!(x > 0)) x = 1;
                if (!(x < m_cGridData.nXCount)) x = m_cGridData.nXCount - 1;
                // A second right-hand cap keeps x within the last column the horizontal bar can
                // reach: Maximum + 1 + fixed columns.
                if(x > hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX) x = hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX;

                // 同じものをポイントしていた場合
                if (nStartY == y && nStartX == x) return false;

                // ジョイント座標ならジョイントの開始座標を取得
                if (m_cGridData.lstGyo[y].lstCell[x].nJointGroupNo > 0)
                {
                    // 同じジョイントならそのまま移動
                    if (m_cGridData.lstGyo[nStartY].lstCell[nStartX].nJointGroupNo == m_cGridData.lstGyo[y].lstCell[x].nJointGroupNo)
                    {
                        // Walks in the input direction while the start cell and the current target
                        // share a joint group, so a move from inside a merged cell exits it
                        // instead of stopping on another part of it. Page inputs step one cell at
                        // a time here, like the single-step inputs.
                        while (m_cGridData.lstGyo[nStartY].lstCell[nStartX].nJointGroupNo == m_cGridData.lstGyo[y].lstCell[x].nJointGroupNo)
                        {
                            Int32 xw, yw;

                            // The saved position lets the loop see that no rule moved it (drag,
                            // drop, SetXY, DownReturn, or Auto at the last column) and stop
                            // instead of repeating.
                            xw = x;
                            yw = y;

                            if (m_eScrollInner_Input == eScrollInner.Down || m_eScrollInner_Input == eScrollInner.DownPage) y++;
                            if (m_eScrollInner_Input == eScrollInner.Up || m_eScrollInner_Input == eScrollInner.UpPage) y--;
                            if (m_eScrollInner_Input == eScrollInner.Right || m_eScrollInner_Input == eScrollInner.RightPage) x++;
                            if (m_eScrollInner_Input == eScrollInner.Left || m_eScrollInner_Input == eScrollInner.LeftPage) x--;
                            if (m_eScrollInner_Input == eScrollInner.Enter) 
                            {
                                if (m_eEnterScroll == eEnterScroll_inner.Up) y -= 1;                //y--
                                if (m_eEnterScroll == eEnterScroll_inner.Down) y += 1;              //y++
                                if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value != hScrollBar.Maximum + m_cGridData.nFrameFixedX) x += 1;     //x++
                                if (m_eEnterScroll == eEnterScroll_inner.Left) x -= 1;              //x--
                                if (m_eEnterScroll == eEnterScroll_inner.Right) x += 1;             //x++
                            }

                            // Hitting any edge clamps the coordinate and ends the walk, so the
                            // result may still lie inside the group at the grid border.
                            if (!(y > 0))
                            {
                                y = 1;
                                break;
                            }
                            if (!(y < m_cGridData.nYCount))
                            {
                                y = m_cGridData.nYCount  -  1;
                                break;
                            }

                            if (!(x > 0))
                            {
                                x = 1;
                                break;
                            }
                            if (!(x < m_cGridData.nXCount))
                            {
                                x = m_cGridData.nXCount - 1;
                                break;
                            }
                            if (x > hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX)
                            {
                                x = hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX;
                                break;
                            }

                            if(xw == x && yw == y)
                            {
                                break;
                            }
                        }

                        // The final cell becomes an absolute Direct move.
                        m_nDirectPosX = x;
                        m_nDirectPosY = y;
                        m_eScrollInner_Input = eScrollInner.Direct;
                        return true;
                    }

                    // For a target in a different group, fuc_CheckJointFullDisp reports through
                    // eAngle which side of the merged cell applies; Full and Err leave the target
                    // and the input unchanged.
                    rectMerge = new Rectangle(0, 0, 0, 0);
                    pntStart = new Point(x, y);

                    fuc_CheckJointFullDisp(x, y, out eAngle);
                    if (eAngle != eJoinAngle.Full && eAngle != eJoinAngle.Err)
                    {

                        // Group numbers are 1-based, hence the -1 index into lstJoinGroup. The
                        // rectangle's Height and Width serve as the bottom row and right column
                        // coordinates, X and Y as the left column and top row.
                        rectMerge = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[y].lstCell[x].nJointGroupNo - 1];

                        // Each angle moves only the named axes to the group's edge, e.g.
                        // BottomRight with a group rectangle (X 3, Y 5, Width 6, Height 8) moves
                        // the target to column 6, row 8.
                        switch(eAngle)
                        {
                            case eJoinAngle.Top:
                                pntStart.Y = rectMerge.Y;
                                break;
                            case eJoinAngle.Bottom:
                                pntStart.Y = rectMerge.Height;
                                break;
                            case eJoinAngle.Left:
                                pntStart.X = rectMerge.X;
                                break;
                            case eJoinAngle.Right:
                                pntStart.X = rectMerge.Width;
                                break;
                            case eJoinAngle.TopLeft:
                                pntStart.Y = rectMerge.Y;
                                pntStart.X = rectMerge.X;
                                break;
                            case eJoinAngle.TopRight:
                                pntStart.Y = rectMerge.Y;
                                pntStart.X = rectMerge.Width;
                                break;
                            case eJoinAngle.BottomLeft:
                                pntStart.Y = rectMerge.Height;
                                pntStart.X = rectMerge.X;
                                break;
                            case eJoinAngle.BottomRight:
                                pntStart.Y = rectMerge.Height;
                                pntStart.X = rectMerge.Width;
                                break;
                        
                        }
                        m_nDirectPosX = pntStart.X;
                        m_nDirectPosY = pntStart.Y;
                        m_eScrollInner_Input = eScrollInner.Direct;

                    }
                }
            }
            catch (Exception exp)
            {
                // The message and log carry the fixed marker, and the method then falls through to
                // return true.
                bErrFlg = false;
                MessageBox.Show("FcGridJoin座標計算ERR [ " + nRow.ToString() + " ]" + exp.Message);
                bErrFlg = false;
                ErrLog("FcGridJoin座標計算ERR [ " + nRow.ToString() + " ]" + exp.Message);
            }
            return true;
        }

        /// <summary>
        /// 移動時に静的セル、ボタンセルを飛ばして座標を取得
        /// </summary>
        private Boolean GetRect_Skip()
        {
            // Moves from the current cell in the input direction, one cell per pass, until it
            // reaches a cell whose style is neither Disable nor Button. If at least one cell was
            // skipped, the found cell is published as a Direct move and true is returned. If the
            // first step already lands on a usable cell, it returns true without touching the
            // input. Leaving the grid sets the input to None and returns false, except that Enter
            // past the right edge switches Enter to DownReturn.
            const Int32 nThisRow = 801;                                 //No2012.11.16
            Int32 x, y;
            Boolean bLoop, bRtn;
            bool bErrFlg = true;

            bLoop = false;
            bRtn = false;

            if (m_eScrollInner_Input == eScrollInner.TopLeft) return false;
            if (m_eSelectMode == eSelectMode.Static) return false;

            try
            {
                //座標初期化
                y = vScrollBar.Value + 1 + m_cGridData.nFrameFixedY;
                // The start is the top-left non-fixed visible cell. The checks below replace it
                // when fixed rows or columns exist and the edit position lies within them: Edit
                // mode uses m_nEditPosX/Y, and Select and MultiSelect use m_nSelectPosX/Y.
                x = hScrollBar.Value + 1 + m_cGridData.nFrameFixedX;

                // 固定行列があって、且つ非限定モードならそちらを優先
                if (m_cGridData.nFrameFixedY > 0 && m_nEditPosY <= m_cGridData.nFrameFixedY && m_eSelectMode == eSelectMode.Edit) y = m_nEditPosY;
                if (m_cGridData.nFrameFixedX > 0 && m_nEditPosX <= m_cGridData.nFrameFixedX && m_eSelectMode == eSelectMode.Edit) x = m_nEditPosX;
                if (m_cGridData.nFrameFixedY > 0 && m_nEditPosY <= m_cGridData.nFrameFixedY && m_eSelectMode == eSelectMode.Select) y = m_nSelectPosY;
                if (m_cGridData.nFrameFixedX > 0 && m_nEditPosX <= m_cGridData.nFrameFixedX && m_eSelectMode == eSelectMode.Select) x = m_nSelectPosX;
                if (m_cGridData.nFrameFixedY > 0 && m_nEditPosY <= m_cGridData.nFrameFixedY && m_eSelectMode == eSelectMode.MultiSelect) y = m_nSelectPosY;
                if (m_cGridData.nFrameFixedX > 0 && m_nEditPosX <= m_cGridData.nFrameFixedX && m_eSelectMode == eSelectMode.MultiSelect) x = m_nSelectPosX;
                if (m_cGridData.nFrameFixedY > 0 && m_nEditPosY <= m_cGridData.nFrameFixedY && m_eSelectMode == eSelectMode.Static) y = m_nEditPosY;
                if (m_cGridData.nFrameFixedX > 0 && m_nEditPosX <= m_cGridData.nFrameFixedX && m_eSelectMode == eSelectMode.Static) x = m_nEditPosX;
                // Only Down, Up, Right, Left and Enter move the position on each pass.
                while (!bRtn)
                {
                    if (m_eScrollInner_Input == eScrollInner.Down) y += 1;             //y++
                    if (m_eScrollInner_Input == eScrollInner.Up) y -= 1;               //y--
                    if (m_eScrollInner_Input == eScrollInner.Right) x += 1;            //x++
                    if (m_eScrollInner_Input == eScrollInner.Left) x -= 1;             //x--
                    if (m_eScrollInner_Input == eScrollInner.Enter)
                    {
                        if (m_eEnterScroll == eEnterScroll_inner.Down) y += 1;         //y++
                        if (m_eEnterScroll == eEnterScroll_inner.Up) y -= 1;           //y--
                        if (m_eEnterScroll == eEnterScroll_inner.Right) x += 1;        //x++
                        if (m_eEnterScroll == eEnterScroll_inner.Left) x -= 1;         //x--
                        // SetXY jumps to the absolute Enter target, Auto steps right only, and
                        // DownReturn goes to column 1 of the next row.
                        if (m_eEnterScroll == eEnterScroll_inner.SetXY) { y = m_nEnterScrollY; x = m_nEnterScrollX; }
                        if (m_eEnterScroll == eEnterScroll_inner.Auto) x += 1;         //x++
                        if (m_eEnterScroll == eEnterScroll_inner.DownReturn) { y += 1; x = 1; }       // y++
                    }

                    // Running off the top, bottom or left edge ends the search with no move and
                    // clears the input to None.
                    if (!(y > 0))
                    {
                        m_eScrollInner_Input = eScrollInner.None;
                        return false;
                    }
                    if (!(y < m_cGridData.nYCount))
                    {
                        m_eScrollInner_Input = eScrollInner.None;
                        return false;
                    }

                    if (!(x > 0))
                    {
                        m_eScrollInner_Input = eScrollInner.None;
                        return false;
                    }
                    // The right edge is either the last column or the horizontal bar's reach. An
                    // Enter that runs past it keeps Enter as the input but switches the Enter mode
                    // to DownReturn, so later Enter handling wraps to column 1 of the next row.
                    if (x >= m_cGridData.nXCount || x > hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX)
                    {
                        if (m_eScrollInner_Input != eScrollInner.Enter) m_eScrollInner_Input = eScrollInner.None;    //No1008.14
                        if (m_eScrollInner_Input == eScrollInner.Enter) m_eEnterScroll = eEnterScroll_inner.DownReturn;   //No1008.14
                        return false;
                    }

                    //静的セル、ボタンセルならbLoop = true
                    if (m_cGridData.getDataStyle(x, y) != eDataStyle.Disable && m_cGridData.getDataStyle(x, y) != eDataStyle.Button)
                    {
                        // A usable cell ends the loop; bLoop records whether any Disable or Button
                        // cell was passed on the way.
                        bRtn = true;
                    }
                    else
                    {
                        // A given cell is the same on every pass, so Enter stays where it is.
                        if (m_eScrollInner_Input == eScrollInner.Enter && m_eEnterScroll == eEnterScroll_inner.SetXY)
                        {
                            m_eScrollInner_Input = eScrollInner.None;
                            return false;
                        }
                        // Marks that at least one cell was skipped, so the final position must be
                        // published as a Direct move.
                        bLoop = true;
                    }
                }

                // Without a skip, the current input already points at a usable cell and is left as
                // it is.
                if (bLoop)
                {
                    m_nDirectPosX = x;
                    m_nDirectPosY = y;
                    m_eScrollInner_Input = eScrollInner.Direct;
                    return true;

                }

            }
            catch (Exception expnull)
            {
                // A failure is reported with the constant marker 801, and the method still returns
                // true.
                bErrFlg = false;
                MessageBox.Show("FcGridSkip座標計算ERR [ " + nThisRow.ToString() + " ]" + expnull.Message);                //No2012.11.16
                bErrFlg = false;
                ErrLog("FcGridSkip座標計算ERR [ " + nThisRow.ToString() + " ]" + expnull.Message);                        //No2012.11.16
            }
            return true;
            
        }
        /// <summary>
        ///  窓開け型の座標計算
        /// </summary>
        private void GetRect_DB()
        {
            // Handles a grid whose rows are a window onto database records; m_nDB_RecNo acts as
            // the 1-based record shown in the first data row. In Select mode only moves past the
            // window edge call ReadDatabase; in MultiSelect and Static (bLoop) every move reloads.
            // Row selection flags and the vertical bar are then brought in line with the new
            // window. nRow is updated at steps so an error message shows where it failed.
            Int32 nRow = 1;
            Int32 y;
            Int32 nDest = 0;
            Boolean bSelected = false;
            Boolean bLoop = false;
            
            // With no records nothing is paged, and m_bDB_Flg keeps its old value.
            if (m_cGridData.nDbRecordCount == 0) return;

            // m_bDB_Flg is reset on each call and set only by the page moves below.
            m_bDB_Flg = false;

            try
            {
                // Enter is cleared here without any move.
                if (m_eScrollInner_Input == eScrollInner.Enter)
                {
                    m_eScrollInner_Input = eScrollInner.None;
                    return;
                }

                nRow = 2;
                // bLoop keeps its false default in Edit or any other mode.
                if (m_eSelectMode == eSelectMode.Select) bLoop = false;
                if (m_eSelectMode == eSelectMode.MultiSelect) bLoop = true;
                if (m_eSelectMode == eSelectMode.Static) bLoop = true;

                if (m_eScrollInner_Input == eScrollInner.Down)
                {
                    // nDest is the target's row in the current window. E.g. a selection on row 5
                    // with nYCount 6 gives 6, past the last data row 5, so the next record is
                    // read.
                    nDest = (m_nSelectPosY + 1);
                    if (bLoop || (nDest >= m_cGridData.nYCount))
                    {
                        ReadDatabase(eDB_Move.MoveNext, 0);
                    }
                    bSelected = true;
                }

                if (m_eScrollInner_Input == eScrollInner.Up)
                {
                    // Moving above row 1 reads the previous record instead.
                    nDest = (m_nSelectPosY - 1);
                    if (bLoop || (nDest < 1))
                    {
                        ReadDatabase(eDB_Move.MovePrevious, 0);
                    }
                    bSelected = true;
                }

                // Page moves always reload and set m_bDB_Flg.
                if (m_eScrollInner_Input == eScrollInner.DownPage)
                {
                    ReadDatabase(eDB_Move.MoveNextPage, 0);
                    bSelected = true;
                    m_bDB_Flg = true;
                }

                if (m_eScrollInner_Input == eScrollInner.UpPage)
                {
                    ReadDatabase(eDB_Move.MovePreviousPage, 0);
                    bSelected = true;
                    m_bDB_Flg = true;
                }

                if (m_eScrollInner_Input == eScrollInner.vDrag || m_eScrollInner_Input == eScrollInner.vDrop)
                {
                    nRow = 77;
                    // The dragged-to row inside the window is the bar value minus the window's
                    // first record plus 2 and the fixed rows. E.g. Value 10, m_nDB_RecNo 5 and no
                    // fixed rows give 7; with nYCount 6 that is outside the window, so it reloads.
                    nDest = (vScrollBar.Value - m_nDB_RecNo + 2 + m_cGridData.nFrameFixedY);
                    if (!bLoop && (nDest >= m_cGridData.nYCount || nDest < 1))
                    {
                        // With the selection on row 1 the window starts at the target record.
                        // Otherwise it starts so the target lands on the last data row: Value 10
                        // with nYCount 6 starts at record 7, putting record 11 (Value + 1) on row
                        // 5.
                        if (m_nSelectPosY == 1)
                        {
                            ReadDatabase(eDB_Move.AbsolutePosition, (vScrollBar.Value + 1 + m_cGridData.nFrameFixedY));
                        }
                        else
                        {
                            ReadDatabase(eDB_Move.AbsolutePosition, (vScrollBar.Value - m_cGridData.nYCount + 3 + m_cGridData.nFrameFixedY));
                        }
                    }
                    // MultiSelect and Static always reposition the window at the dragged-to
                    // record.
                    if (bLoop)
                    {
                        System.Console.WriteLine("vDrag:" + vScrollBar.Value + m_cGridData.nFrameFixedY);
                        ReadDatabase(eDB_Move.AbsolutePosition, (vScrollBar.Value + 1 + m_cGridData.nFrameFixedY));
                    }
                    bSelected = true;
                    nRow = 78;
                }

                if (m_eScrollInner_Input == eScrollInner.Direct)
                {
                    // Direct carries an absolute record number in m_nDirectPosY, turned here into
                    // a window row. The window reloads when that row is outside it, when bLoop is
                    // set, or when m_bDB_Disp is false.
                    nDest = (m_nDirectPosY - m_nDB_RecNo + 1);
                    if (bLoop || (nDest >= m_cGridData.nYCount || nDest < 1) || !m_bDB_Disp)
                    {
                        ReadDatabase(eDB_Move.AbsolutePosition, m_nDirectPosY);
                    }
                    bSelected = true;
                }

                if (m_eScrollInner_Input == eScrollInner.TopLeft)
                {
                    // TopLeft reloads with MovePreviousPage, passing m_nTopLeftY.
                    ReadDatabase(eDB_Move.MovePreviousPage, m_nTopLeftY);
                    bSelected = true;
                }

                // In Select mode one row flag is set: all data rows are cleared,
                // fuc_SelectScrollDB updates the selection for the input, then the row at
                // m_nSelectPosY is marked. While m_bDragOn is set the bar is not moved.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    nRow = 81;
                    for (y = 1; y < m_cGridData.nYCount; y++)
                    {
                        m_cGridData.lstGyo[y].bSelect = false;
                    }

                    nRow = 82;
                    fuc_SelectScrollDB(m_eScrollInner_Input);

                    // nRow takes m_nScrollBarPos only as an error marker.
                    nRow = m_nScrollBarPos;
                    m_cGridData.lstGyo[m_nSelectPosY].bSelect = true;
                    if (!m_bDragOn)
                    {
                        SetScrollBarValueY(m_nScrollverMoveY);
                    }
                }
                
                if (m_eSelectMode == eSelectMode.MultiSelect || m_eSelectMode == eSelectMode.Static)
                {
                    fuc_SelectScrollDB(m_eScrollInner_Input);
                    // Multi-select state lives per record in bDbSelect, and each window row copies
                    // its record's flag. Row y maps to index m_nDB_RecNo + y - 2, so with the
                    // window at record 5, row 1 reads index 4.
                    for (y = 1; y < m_cGridData.nYCount; y++)
                    {
                        m_cGridData.lstGyo[y].bSelect = m_cGridData.bDbSelect[m_nDB_RecNo + y - 2];
                    }
                    if (!m_bDragOn)
                    {
                        // The bar tracks the window's first record, e.g. m_nDB_RecNo 5 with no
                        // fixed rows sets it to 4.
                        SetScrollBarValueY(m_nDB_RecNo - 1 - m_cGridData.nFrameFixedY);
                    }
                }

                // Inputs handled above are cleared to None; others, such as Left or Right, stay in
                // m_eScrollInner_Input.
                if (bSelected)
                {
                    m_eScrollInner_Input = eScrollInner.None;
                    return;
                }

            }
            catch (Exception exp)
            {
                Boolean bErrFlg = false;
                MessageBox.Show("FcGrid座標計算(DB)ERR [ " + nRow.ToString( ) + " ]" + exp.Message);
                bErrFlg = false;
                ErrLog("FcGrid座標計算(DB)ERR [ " + nRow.ToString() + " ]" + exp.Message);
            }
        }

        /// <summary>
        /// セルを構築処理・座標取得
        /// </summary>
        private void BitmapCreate_Main()
        {
            // Draws the visible cells into m_BitmapMake, fixed rows and columns first and then the
            // scrolled range m_rectXY_Full. It copies the result into m_BitmapFull, padding any
            // display area beyond the grid with the background brush. Three work bitmaps are kept
            // between calls and reallocated only when too small. Nothing happens when m_bDispFlg
            // is false, the grid data is null or either count is 0.
            Int32 nRow;
            Size sizeMax;

            Int32 x, y;
            Int32 nStartX, nStartY;
            Rectangle rectBounds;

            //No2012.9.26
            bool bErr = true;
            bErr = true;
            //対象部分のみ処理するように
            if (!m_bDispFlg) return;
            //空のとき
            if (m_cGridData == null) return;
            if (m_cGridData.nXCount == 0 || m_cGridData.nYCount == 0) return;

            nRow = 1;
            sizeMax = new Size(0, 0);

            try
            {
                //座標初期化
                nStartX = 0;
                nStartY = 0;
                rectBounds = new Rectangle(0, 0, 0, 0);

                // Joint-group flags in lstJoinBmpFlg are reset so each render starts with none
                // set.
                for (x = 0; x < m_cGridData.lstJoinBmpFlg.Count; x++) m_cGridData.lstJoinBmpFlg[x] = false;
            
                //fcGrid.bmpの大きさが足りないとき生成しなおし
                if (m_BitmapMake != null)
                {
                    // 作業格納の長さが足りないとき
                    if (m_BitmapMake.Size.Width < (m_rectPX_Full.Width + 10) || m_BitmapMake.Size.Height < (m_rectPX_Full.Height + 10))
                    {
                        // The graphics object is disposed before its bitmap, and the field is
                        // nulled so the block below creates a larger one.
                        m_GraphicsMake.Dispose();
                        m_BitmapMake.Dispose();
                        System.GC.Collect();
                        m_BitmapMake = null;
                    }
                }
                if (m_BitmapMake == null)
                {
                    // New bitmaps are 100 pixels larger than needed, while the size test only asks
                    // for 10 spare. E.g. a full width of 800 allocates 900, which is reused until
                    // the width passes 890.
                    m_BitmapMake = new Bitmap((m_rectPX_Full.Width + 100), (m_rectPX_Full.Height + 100));
                    m_GraphicsMake = Graphics.FromImage(m_BitmapMake);
                }

                //表示bmpの大きさが足りないとき生成しなおし
                if (m_BitmapFull != null)
                {
                    // m_BitmapFull must also cover the display area, since the padding strips
                    // below are copied there.
                    if (m_BitmapFull.Size.Width < (m_rectPX_Full.Width + 10) || m_BitmapFull.Size.Height < (m_rectPX_Full.Height + 10) ||
                        m_BitmapFull.Size.Width < m_rectPX_Disp.Width || m_BitmapFull.Size.Height < m_rectPX_Disp.Height)
                    {
                        m_GraphicsFull.Dispose();
                        m_BitmapFull.Dispose();
                        System.GC.Collect();
                        m_BitmapFull = null;
                    }
                }
                if (m_BitmapFull == null)
                {
                    // Sized from the larger of the full and display rectangles on each axis.
                    if (m_rectPX_Full.Width > m_rectPX_Disp.Width) sizeMax.Width = m_rectPX_Full.Width; else sizeMax.Width = m_rectPX_Disp.Width;
                    if (m_rectPX_Full.Height > m_rectPX_Disp.Height) sizeMax.Height = m_rectPX_Full.Height; else sizeMax.Height = m_rectPX_Disp.Height;
                    m_BitmapFull = new Bitmap((sizeMax.Width + 100), (sizeMax.Height + 100));
                    m_GraphicsFull = Graphics.FromImage(m_BitmapFull);
                }
                

                //作業いれものの大きさが足りないとき生成しなおし
                if (m_BitmapTemp != null)
                {
                    if (m_BitmapTemp.Size.Width < (m_rectPX_Full.Width + 10) || m_BitmapTemp.Size.Height < (m_rectPX_Full.Height + 10))
                    {
                        m_GraphicsTemp.Dispose();
                        m_BitmapTemp.Dispose();
                        System.GC.Collect();
                        m_BitmapTemp = null;
                    }
                }
                if (m_BitmapTemp == null)
                {
                    m_BitmapTemp = new Bitmap((m_rectPX_Full.Width + 100), (m_rectPX_Full.Height + 100));
                    m_GraphicsTemp = Graphics.FromImage(m_BitmapTemp);
                }

                bErr = true;
                //表示座標が0のときは、固定でない行、列がある
                nRow = 5;
                rectBounds.X = 0;
                rectBounds.Y = 0;
                rectBounds.Width = m_BitmapMake.Width;
                rectBounds.Height = m_BitmapMake.Height;
                // Clears the whole work bitmap with the background brush so nothing from an
                // earlier render remains.
                m_GraphicsMake.FillRectangle(m_cGridData.brDammyBackColor, rectBounds);

                // スクロール枠座標設定
                nRow = 8;
                nStartX = 0;
                nStartY = 0;
                // When row 0 has zero height and there are no fixed rows, drawing starts at the
                // first scrolled row. With fixed rows it starts at row 1, skipping only row 0.
                // Columns follow the same rule.
                if (m_cGridData.lstYHeight[0] == 0 && m_cGridData.nFrameFixedY == 0) nStartY = m_rectXY_Full.Y;
                if (m_cGridData.lstXWidth[0] == 0 && m_cGridData.nFrameFixedX == 0) nStartX = m_rectXY_Full.X;

                if(m_cGridData.lstYHeight[0] == 0 && m_cGridData.nFrameFixedY > 0) nStartY = 1;
                if(m_cGridData.lstXWidth[0] == 0 && m_cGridData.nFrameFixedX > 0) nStartX = 1;

                // m_rectXY_Full.Height and Width act as the last row and column indices,
                // inclusive; rows past nYCount-1 stop the loop.
                for (y = nStartY; !(y > m_rectXY_Full.Height); y++)
                {
                    if (y > (m_cGridData.nYCount - 1))
                    {
                        break;
                    }

                    for (x = nStartX; !(x > m_rectXY_Full.Width); x++)
                    {
                        // Cell size is content size plus margins. One pixel is added only for the
                        // BitmapCreate_Cell call and removed again, so X advances by width plus
                        // nLineWidth.
                        rectBounds.Width = m_cGridData.lstXWidth[x] + m_cGridData.lstMarginLeft[x] + m_cGridData.lstMarginRight[x];
                        rectBounds.Height = (m_cGridData.lstYHeight[y] + m_cGridData.pdMargin.Top + m_cGridData.pdMargin.Bottom);  //セル全体の高さを取る
                        rectBounds.Width += 1;
                        rectBounds.Height += 1;
                        BitmapCreate_Cell(rectBounds, m_cGridData.getCell(x, y), y, x, m_cGridData.lstGyo[y].bSelect,false,true);
                        rectBounds.Width -= 1;
                        rectBounds.Height -= 1;
                        rectBounds.X += rectBounds.Width + m_cGridData.nLineWidth;
                        // After column 0 with no fixed columns, or after the last fixed column, x
                        // jumps to just before the first scrolled column, and the loop increment
                        // continues there. E.g. 2 fixed columns with m_rectXY_Full.X 10 draws 0,
                        // 1, 2, then 10 onward.
                        if (x == 0 && m_cGridData.nFrameFixedX == 0) x = m_rectXY_Full.X - 1;
                        if (x == m_cGridData.nFrameFixedX) x = m_rectXY_Full.X - 1;
                    }

                    // Each row starts again at X 0, and Y moves down by the row's height plus the
                    // line width.
                    rectBounds.X = 0;
                    rectBounds.Y += rectBounds.Height + m_cGridData.nLineWidth;

                    if (y == 0 && m_cGridData.nFrameFixedY == 0) y = m_rectXY_Full.Y - 1;
                    if (y == m_cGridData.nFrameFixedY) y = m_rectXY_Full.Y - 1;

                }
                nRow = 9;

                //イメージを切り出してメインのBitmapに張り付け（あと最下行用に1ドット分拡大して切り出す）
                nRow = 10;
                Rectangle rectSrc = new Rectangle(0, 0, 0, 0);
                Rectangle rctDest = new Rectangle(0, 0, 0, 0);

                // Despite its name, rctDest is the source area of m_BitmapMake, drawn at (0, 0) of
                // m_BitmapFull. It covers the full grid plus one pixel row for the last line and
                // 100 extra pixels of width.
                rctDest = m_rectPX_Full;
                rctDest.Height += 1;
                rctDest.Width += 100; //No2012.12.3
                m_GraphicsFull.DrawImage(m_BitmapMake, 0, 0, rctDest, GraphicsUnit.Pixel);


                // 最右列分描く
                nRow = 12;
                // When the grid is narrower than the display, a gap-wide strip is filled with the
                // background at m_rectPX_Full's origin in m_BitmapMake. It is 2 pixels taller than
                // the grid and is copied to m_BitmapFull starting 10 pixels right of the grid
                // width.
                Int32 nWidthPlus = 10;
                if (m_rectPX_Full.Width < m_rectPX_Disp.Width)
                {
                    nRow = 15;
                    rectSrc = m_rectPX_Full;
                    rectSrc.Width = m_rectPX_Disp.Width - m_rectPX_Full.Width;
                    rectSrc.Height += 2;
                    m_GraphicsMake.FillRectangle(m_cGridData.brDammyBackColor, rectSrc);

                    m_GraphicsFull.DrawImage(m_BitmapMake, (m_rectPX_Full.Width + nWidthPlus), 0, rectSrc, GraphicsUnit.Pixel);
                }

                // 最下列分描く
                if (m_rectPX_Full.Height < m_rectPX_Disp.Height)
                {
                    // Likewise for a grid shorter than the display: the strip is 2 pixels wider
                    // than the grid and is placed one pixel below the grid height.
                    nRow = 18;
                    rectSrc = m_rectPX_Full;
                    rectSrc.Height = m_rectPX_Disp.Height - m_rectPX_Full.Height;
                    rectSrc.Width += 2;
                    m_GraphicsMake.FillRectangle(m_cGridData.brDammyBackColor, rectSrc);

                    m_GraphicsFull.DrawImage(m_BitmapMake, 0, (m_rectPX_Full.Height + 1), rectSrc, GraphicsUnit.Pixel);
                }


            }

            catch (Exception exp)
            {
                // Failures are shown and logged with the step marker in nRow, and the bitmaps keep
                // whatever was drawn before the failure.
                bErr = false;
                MessageBox.Show("FcGrid作表ERR [ " + nRow.ToString() + " ]" + exp.Message);
                bErr = false;
                ErrLog("FcGrid作表ERR [ " + nRow.ToString() + " ]" + exp.Message);
            }
        }
    }
}
