/*
 * Sorts the grid rows by one column and moves focus to a scroll bar. Repeated sorts on the same
 * column alternate between ascending and descending. GridSort(int) sorts the in-memory model with
 * m_cGridData.Sort, or calls ReadDatabase with SortRecord when a database is used, then scrolls to
 * the top and redraws. m_nSortPosX and m_bSortOrderFlg carry the last column and direction between
 * calls, and GridSort(int, bool) presets them so the next toggle yields the requested order.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace DorvoZa.Control
{
    partial class FcGrid: UserControl
    {
        #region グリッドのソートMethod
        /// <summary>
        /// グリッドソート 
        /// </summary>
        /// <param name="X">ソート対象列</param>
        /// <param name="bOrder">True:昇順 False:降順</param>
        public void GridSort(int X, bool bOrder)
        {
            bool bRtn = true;
            //順序を指定
            if (bOrder)
            {
                // With the column cleared, GridSort(X) sees a new column and sorts ascending; if X
                // is 0, it toggles instead.
                m_nSortPosX = 0;    //列指定を解除
            }
            else
            {
                // Marking X as last sorted ascending makes the toggle sort it descending.
                m_nSortPosX = X;    //指定列をセット
                m_bSortOrderFlg = true; //降順を指定
            }
            GridSort(X);
        }

        /// <summary>
        /// グリッドソート（指定列を交互に昇順、降順ソート)
        /// </summary>
        /// <param name="X">ソート対象列</param>
        public void GridSort(int X)
        {
            bool bRtn = true;

            //処理禁止の場合処理しない
            if (!m_bSortUseFlg) return;
            //集計グループがある場合は行統合が行われるので処理しない。 
            if (m_cGridData.lstJoinGroup.Count > 0) return;
            //編集モードの場合は、現在入力されている値をセンドする。
            if (m_eSelectMode == FcGrid.eSelectMode.Edit)
            {
                GetControlData(m_nEditPosX, m_nEditPosY);
            }
            //処理実行中フラグをＯＮ
            m_bRunningFlg = true;
            // The grid returns to the first position before the rows are reordered.
            GridScroll(1, 1);		//初期スクロールへ
            if (m_cGridData.bDbUse)
            {
                // In this branch m_nSortPosX and m_bSortOrderFlg are left unchanged.
                ReadDatabase((FcGrid.eDB_Move.SortRecord), X);
            }
            else
            {
                //今回の列ソートが今までと違う場合、昇順でグリッドソート
                if (m_nSortPosX != X)
                {
                    // A new column always starts ascending, e.g. sorting column 3 and then column
                    // 5 gives column 5 ascending.
                    m_cGridData.Sort(X, true);
                    m_bSortOrderFlg = true;
                }
                else
                {
                    // The flag records the direction just used; e.g. three calls on column 3 give
                    // ascending, descending, then ascending.
                    if (m_bSortOrderFlg)
                    {
                        //前回と同じ列で降順ソートを行う
                        m_cGridData.Sort(X, false);
                        m_bSortOrderFlg = false;
                    }
                    else
                    {
                        //今までの列で昇順ソートを行う
                        m_cGridData.Sort(X, true);
                        m_bSortOrderFlg = true;
                    }
                }
                m_nSortPosX = X;
            }
            //先頭行へスクロールする
            GridScroll(1, 1);

            // The grid is redrawn after the final scroll, so the first rows of the new order are
            // shown.
            GridDisp_inner(true);

            m_bRunningFlg = false;  //処理実行中フラグをＯＦＦ
        }

        public void GridSBFocus(int nVH)
        {
            bool bRtn = true;

            //グリッドが描写中でない時、指定されたスクロールバーにフォーカスを移す。
            if (nVH == 1)
            {
                // nVH 1 selects the vertical bar and any other value the horizontal one; focus is
                // not moved while m_bGridDispFlg is set.
                if (!m_bGridDispFlg) vScrollBar.Focus();
            }
            else
            {
                if (!m_bGridDispFlg) hScrollBar.Focus();
            }
        }
        #endregion
    }
}
