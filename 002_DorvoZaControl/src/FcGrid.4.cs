/*
 * Reads and writes per-cell settings and values of the grid held in m_cGridData, where lstGyo
 * holds rows indexed by Y and each row's lstCell holds cells indexed by X. Every public method
 * except SetComboPattern first calls fuc_memoryChk, and when that returns false the method either
 * does nothing or returns a fixed default ("", 0, -1, false or null). Most setters come in pairs:
 * one for a single cell, and one for an inclusive rectangle from (X, Y) to (X2, Y2) walked row by
 * row. Border setters also write the shared edge on the adjacent cell, using four-slot arrays
 * ordered left, top, right, bottom. Getters call GetControlData when the requested cell is the one
 * being edited, then convert the stored strCellData.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DorvoZa;

namespace DorvoZa.Control
{
    public partial class FcGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Applies one minus-sign style to every cell of the rectangle, from column X, row Y to
        /// column X2, row Y2, with both ends included. No other field of the cell changes.
        /// </summary>
        public void SetCell_MinusSymbol(int X, int Y, int X2, int Y2, FcNumber.eMinusSymbol eMinusSymbol)
        {
            // When fuc_memoryChk rejects the coordinates, the method returns without touching any
            // cell. The same guard opens the other setters, so a rejected call is ignored rather
            // than raising an error.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            // Rows run from Y to Y2 and columns from X to X2, both ends included. For example,
            // X=1, Y=2, X2=3, Y2=2 writes three cells: columns 1 to 3 of row 2. If X2 is below X
            // or Y2 is below Y and the guard lets the call through, the loops run zero times.
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Cells are addressed row first: lstGyo is indexed by the row i, then lstCell
                    // by the column j.
                    m_cGridData.lstGyo[i].lstCell[j].eMinusSymbol = eMinusSymbol;
                }
            }
        }

        public void SetCell_Brackets(int X, int Y, string strBracketsLeft, string strBracketsRight)
        {
            // The left and right bracket strings are stored exactly as passed. They are not
            // checked against each other or for emptiness, so each side may differ.
            if (!this.fuc_memoryChk(X, Y)) { return; }

            m_cGridData.lstGyo[Y].lstCell[X].strBracketsLeft = strBracketsLeft;
            m_cGridData.lstGyo[Y].lstCell[X].strBracketsRight = strBracketsRight;
        }

        public void SetCell_Brackets(int X, int Y, int X2, int Y2, string strBracketsLeft, string strBracketsRight)
        {
            // Range form of the bracket setter: the same pair of strings is copied into every cell
            // of the inclusive rectangle.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].strBracketsLeft = strBracketsLeft;
                    m_cGridData.lstGyo[i].lstCell[j].strBracketsRight = strBracketsRight;
                }
            }
        }

        /// <summary>
        /// 自動日付入力の入力データのスタイル
        /// </summary>
        public void SetCell_DateFromat(int X, int Y, FcDate.eDateFromat eDateFromat)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // This call only records the style on the cell; the text already held in the cell is
            // not touched here.
            m_cGridData.lstGyo[Y].lstCell[X].eDateFromat = eDateFromat;
        }
        /// <summary>
        /// 自動日付入力の入力データのスタイル
        /// </summary>
        public void SetCell_DateFromat(int X, int Y, int X2, int Y2, FcDate.eDateFromat eDateFromat)
        {
            // Range form: every cell of the inclusive rectangle gets the same date style.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eDateFromat = eDateFromat;
                }
            }
        }

        /// <summary>
        /// 自動日付入力にて日付が未確定の場合、Baseの日付を使用（20070401使用時、月だけを入力した場合4月になる）
        /// </summary>
        public void SetCell_DefaultDate(int X, int Y, bool bDefaultDate)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Only the flag is set; no base date is passed or stored by this method.
            m_cGridData.lstGyo[Y].lstCell[X].bDefaultDate = bDefaultDate;
        }
        /// <summary>
        /// 自動日付入力にて日付が未確定の場合、Baseの日付を使用（20070401使用時、月だけを入力した場合4月になる）
        /// </summary>
        public void SetCell_DefaultDate(int X, int Y, int X2, int Y2, bool bDefaultDate)
        {
            // Range form: the flag is copied to every cell of the inclusive rectangle.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].bDefaultDate = bDefaultDate;
                }
            }
        }
        /// <summary>
        /// 自動日付入力での年号表示選択
        /// </summary>
        public void SetCell_NengoSelect(int X, int Y, FcDate.eNengoSelect eNengoSelect)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // The era-display selection is stored as given, with no check against the cell's date
            // style.
            m_cGridData.lstGyo[Y].lstCell[X].eNengoSelect = eNengoSelect;
        }
        /// <summary>
        /// 自動日付入力での年号表示選択
        /// </summary>
        public void SetCell_NengoSelect(int X, int Y, int X2, int Y2, FcDate.eNengoSelect eNengoSelect)
        {
            // Range form of the era-display setter, applied to every cell in the rectangle.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eNengoSelect = eNengoSelect;
                }
            }
        }

        /// <summary>
        /// 時間書式変換方式での西暦表示年
        /// </summary>
        public void SetCell_TimeZoneSelect(int X, int Y, FcDate.eTimeZoneSelect eTimeZoneSelect)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Stores the time-zone selection on the one cell; the cell's data is not converted
            // here.
            m_cGridData.lstGyo[Y].lstCell[X].eTimeZoneSelect = eTimeZoneSelect;
        }
        /// <summary>
        /// 時間書式変換方式での西暦表示年
        /// </summary>
        public void SetCell_TimeZoneSelect(int X, int Y, int X2, int Y2, FcDate.eTimeZoneSelect eTimeZoneSelect)
        {
            // Range form: the same selection is written to every cell of the inclusive rectangle.
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eTimeZoneSelect = eTimeZoneSelect;
                }
            }
        }

        /// <summary>
        /// エンター、タブ押下時にスクロールする方向(Auto...隣のセルに移動、他は独自に移動)
        /// </summary>
        public void SetCell_EnterScroll(int X, int Y, eEnterScroll eEnterScroll_in)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }

            // Each public eEnterScroll value is copied to the eEnterScroll_inner member of the
            // same name. A value outside these six leaves the cell's setting as it was. The inner
            // SetXY value is assigned only by the other overload.
            if (eEnterScroll_in == eEnterScroll.Auto) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.Auto;
            if (eEnterScroll_in == eEnterScroll.Up) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.Up;
            if (eEnterScroll_in == eEnterScroll.Down) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.Down;
            if (eEnterScroll_in == eEnterScroll.Left) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.Left;
            if (eEnterScroll_in == eEnterScroll.Right) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.Right;
            if (eEnterScroll_in == eEnterScroll.DownReturn) m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.DownReturn;
        }
        /// <summary>
        /// エンター、タブ押下時にスクロールする方向
        /// </summary>
        public void SetCell_EnterScroll(int X, int Y, int ScrollX, int ScrollY)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }

            // Switching to SetXY makes the cell use the explicit pair stored next. ScrollX and
            // ScrollY are stored as given; the guard covers only X and Y, not these target
            // numbers.
            m_cGridData.lstGyo[Y].lstCell[X].eEnterScroll = eEnterScroll_inner.SetXY;

            m_cGridData.lstGyo[Y].lstCell[X].nEnterScrollX = ScrollX;
            m_cGridData.lstGyo[Y].lstCell[X].nEnterScrollY = ScrollY;

        }

        /// <summary>
        /// キー入力時の入力値規制を無しにする
        /// </summary>
        public void SetCell_ValidateNone(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Clears all six check flags but leaves nValidateMaxLength and the three range arrays
            // in place. The setters that turn a check back on write fresh limits, so the stale
            // values are overwritten before use.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateNotNull = false;
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateDatetime = false;
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateMaxLength = false;
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_int = false;
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_decimal = false;
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_datetime = false;
        }
        /// <summary>
        /// キー入力時の入力値規制を無しにする
        /// </summary>
        public void SetCell_ValidateNone(int X, int Y, int X2, int Y2)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form: the same six flags are cleared in every cell of the rectangle.
                    // The stored limits stay there as well.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateNotNull = false;
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateDatetime = false;
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateMaxLength = false;
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_int = false;
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_decimal = false;
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_datetime = false;
                }
            }
        }

        /// <summary>
        /// キー入力時、未入力にならないように規制する
        /// </summary>
        public void SetCell_ValidateNotNull(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Sets only the not-null flag; other checks already on the cell stay on. Checks
            // therefore accumulate until SetCell_ValidateNone clears them.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateNotNull = true;
        }
        /// <summary>
        /// キー入力時、未入力にならないように規制する
        /// </summary>
        public void SetCell_ValidateNotNull(int X, int Y, int X2, int Y2)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form: every cell in the rectangle gains the not-null check, and the
                    // cells' other flags are kept.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateNotNull = true;
                }
            }
        }


        /// <summary>
        /// キー入力時、日付以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateDatetime(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Turns on the date check for this cell only. Range limits for dates are a separate
            // flag set by the DateTime overload of SetCell_ValidateRange.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateDatetime = true;
        }
        /// <summary>
        /// キー入力時、日付以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateDatetime(int X, int Y, int X2, int Y2)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form of the date check, applied to each cell of the inclusive
                    // rectangle.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateDatetime = true;
                }
            }

        }

        /// <summary>
        /// キー入力時、入力値の文字数を制限する
        /// </summary>
        public void SetCell_ValidateMaxLength(int X, int Y, int nMaxLength)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // The flag and the limit are written together, so the check is never enabled without a
            // current limit. nMaxLength is not checked, so zero or a negative value is stored as
            // passed.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateMaxLength = true;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateMaxLength = nMaxLength;
        }
        /// <summary>
        /// キー入力時、入力値の文字数を制限する
        /// </summary>
        public void SetCell_ValidateMaxLength(int X, int Y, int X2, int Y2, int nMaxLength)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form: each cell of the rectangle receives both the flag and the same
                    // length limit.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateMaxLength = true;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateMaxLength = nMaxLength;
                }
            }
        }




        /// <summary>
        /// キー入力時、数値以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, int nRangeMin, int nRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // The minimum goes to slot 0 and the maximum to slot 1 of nValidateRange_int. They are
            // not compared, so reversed bounds are stored as given. Only the int flag is set; the
            // decimal and DateTime range flags are left alone.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_int = true;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_int[0] = nRangeMin;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_int[1] = nRangeMax;
        }
        /// <summary>
        /// キー入力時、数値以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, int X2, int Y2, int nRangeMin, int nRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form of the int range: every cell gets the flag and both bounds.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_int = true;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_int[0] = nRangeMin;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_int[1] = nRangeMax;
                }
            }
        }





        /// <summary>
        /// キー入力時、数値以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, decimal nRangeMin, decimal nRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // The decimal range has its own flag and array. A cell can hold int and decimal ranges
            // at the same time if both overloads are called.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_decimal = true;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_decimal[0] = nRangeMin;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_decimal[1] = nRangeMax;
        }
        /// <summary>
        /// キー入力時、数値以外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, int X2, int Y2, decimal nRangeMin, decimal nRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form of the decimal range; the bounds are copied unchanged into every
                    // cell.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_decimal = true;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_decimal[0] = nRangeMin;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_decimal[1] = nRangeMax;
                }
            }
        }

        /// <summary>
        /// キー入力時、日付の範囲外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, DateTime dtRangeMin, DateTime dtRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // The DateTime bounds go into slots 0 and 1 of nValidateRange_datetime, again without
            // comparing them. This flag is separate from bIsValidateDatetime, which the date check
            // sets.
            m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_datetime = true;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_datetime[0] = dtRangeMin;
            m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_datetime[1] = dtRangeMax;
        }
        /// <summary>
        /// キー入力時、日付の範囲外が入力できないように規制する
        /// </summary>
        public void SetCell_ValidateRange(int X, int Y, int X2, int Y2, DateTime dtRangeMin, DateTime dtRangeMax)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form of the DateTime range; each cell in the rectangle gets the same
                    // two bounds.
                    m_cGridData.lstGyo[i].lstCell[j].bIsValidateRange_datetime = true;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_datetime[0] = dtRangeMin;
                    m_cGridData.lstGyo[i].lstCell[j].nValidateRange_datetime[1] = dtRangeMax;
                }
            }
        }




        /// <summary>
        /// キー入力時のIMEモードを設定する
        /// </summary>
        public void SetCell_ImeMode(int X, int Y, ImeMode eImeMode)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Stores a System.Windows.Forms.ImeMode value for the cell.
            m_cGridData.lstGyo[Y].lstCell[X].eImeMode = eImeMode;
        }
        /// <summary>
        /// キー入力時のIMEモードを設定する
        /// </summary>
        public void SetCell_ImeMode(int X, int Y, int X2, int Y2, ImeMode eImeMode)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form: the same ImeMode is written into every cell of the rectangle.
                    m_cGridData.lstGyo[i].lstCell[j].eImeMode = eImeMode;
                }
            }
        }

        /// <summary>
        /// セルの枠線の色
        /// </summary>
        public void SetCell_LineColor(int X, int Y, eCellDirection eCellDirection, Color clLineColor)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }

            // The slots of clLineColor are 0 left, 1 top, 2 right, 3 bottom. Box writes all four
            // slots; a single direction writes only its own slot.
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) m_cGridData.lstGyo[Y].lstCell[X].clLineColor[0] = clLineColor;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) m_cGridData.lstGyo[Y].lstCell[X].clLineColor[1] = clLineColor;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) m_cGridData.lstGyo[Y].lstCell[X].clLineColor[2] = clLineColor;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) m_cGridData.lstGyo[Y].lstCell[X].clLineColor[3] = clLineColor;

            // The same line is also the neighbour's edge, so the opposite slot of the adjacent
            // cell is written too: this cell's left edge is the right edge of the cell before it,
            // and its top edge is the bottom edge of the row above. These writes need X > 1 and Y
            // > 1, so for column 1 or row 1 the cell in column 0 or row 0 keeps its value.
            if (X > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left)) m_cGridData.lstGyo[Y].lstCell[X - 1].clLineColor[2] = clLineColor;
            if (Y > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top)) m_cGridData.lstGyo[Y - 1].lstCell[X].clLineColor[3] = clLineColor;

            // The right and bottom neighbours are written only when X is below nXCount - 1 and Y
            // is below nYCount - 1, which keeps X + 1 and Y + 1 inside the grid. A cell in the
            // last column or row changes only its own edge.
            if (X < m_cGridData.nXCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right)) m_cGridData.lstGyo[Y].lstCell[X + 1].clLineColor[0] = clLineColor;
            if (Y < m_cGridData.nYCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom)) m_cGridData.lstGyo[Y + 1].lstCell[X].clLineColor[1] = clLineColor;

        }
        /// <summary>
        /// セルの枠線の色
        /// </summary>
        public void SetCell_LineColor(int X, int Y, int X2, int Y2, eCellDirection eCellDirection, Color clLineColor)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Only the outer border of the rectangle is coloured: the left slot only in
                    // column X, the top only in row Y, the right only in column X2 and the bottom
                    // only in row Y2. For example, Box over X=2..4, Y=3..5 colours the left edges
                    // of column 2, the right edges of column 4, the top of row 3 and the bottom of
                    // row 5, while the inner lines keep their colours.
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) && j == X) m_cGridData.lstGyo[i].lstCell[j].clLineColor[0] = clLineColor;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) && i == Y) m_cGridData.lstGyo[i].lstCell[j].clLineColor[1] = clLineColor;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) && j == X2) m_cGridData.lstGyo[i].lstCell[j].clLineColor[2] = clLineColor;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) && i == Y2) m_cGridData.lstGyo[i].lstCell[j].clLineColor[3] = clLineColor;

                    // Cells just outside the border get the matching opposite slot. The same X >
                    // 1, Y > 1 and last-column, last-row limits apply as in the single-cell form.
                    if (j > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) && j == X) m_cGridData.lstGyo[i].lstCell[j - 1].clLineColor[2] = clLineColor;
                    if (i > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) && i == Y) m_cGridData.lstGyo[i - 1].lstCell[j].clLineColor[3] = clLineColor;

                    if (j < m_cGridData.nXCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) && j == X2) m_cGridData.lstGyo[i].lstCell[j + 1].clLineColor[0] = clLineColor;
                    if (i < m_cGridData.nYCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) && i == Y2) m_cGridData.lstGyo[i + 1].lstCell[j].clLineColor[1] = clLineColor;
                }
            }

        }

        /// <summary>
        /// セルの枠線の種類
        /// </summary>
        public void SetCell_LineType(int X, int Y, eCellDirection eCellDirection, System.Drawing.Drawing2D.DashStyle eLineType)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }

            // Same slot order and Box rule as the colour setter, applied to the DashStyle of each
            // edge.
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) m_cGridData.lstGyo[Y].lstCell[X].eLineType[0] = eLineType;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) m_cGridData.lstGyo[Y].lstCell[X].eLineType[1] = eLineType;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) m_cGridData.lstGyo[Y].lstCell[X].eLineType[2] = eLineType;
            if (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) m_cGridData.lstGyo[Y].lstCell[X].eLineType[3] = eLineType;

            // Neighbour mirroring follows the colour setter: left and top need the index above 1,
            // and right and bottom need the index below the last one.
            if (X > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left)) m_cGridData.lstGyo[Y].lstCell[X - 1].eLineType[2] = eLineType;
            if (Y > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top)) m_cGridData.lstGyo[Y - 1].lstCell[X].eLineType[3] = eLineType;

            if (X < m_cGridData.nXCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right)) m_cGridData.lstGyo[Y].lstCell[X + 1].eLineType[0] = eLineType;
            if (Y < m_cGridData.nYCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom)) m_cGridData.lstGyo[Y + 1].lstCell[X].eLineType[1] = eLineType;

        }
        /// <summary>
        /// セルの枠線の種類
        /// </summary>
        public void SetCell_LineType(int X, int Y, int X2, int Y2, eCellDirection eCellDirection, System.Drawing.Drawing2D.DashStyle eLineType)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Border-only rule, as for colours: inner edges of the rectangle keep their
                    // existing line types.
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) && j == X) m_cGridData.lstGyo[i].lstCell[j].eLineType[0] = eLineType;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) && i == Y) m_cGridData.lstGyo[i].lstCell[j].eLineType[1] = eLineType;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) && j == X2) m_cGridData.lstGyo[i].lstCell[j].eLineType[2] = eLineType;
                    if ((eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) && i == Y2) m_cGridData.lstGyo[i].lstCell[j].eLineType[3] = eLineType;

                    // Cells outside the rectangle receive the shared edge's type in their opposite
                    // slot, within the same index limits.
                    if (j > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Left) && j == X) m_cGridData.lstGyo[i].lstCell[j - 1].eLineType[2] = eLineType;
                    if (i > 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Top) && i == Y) m_cGridData.lstGyo[i - 1].lstCell[j].eLineType[3] = eLineType;

                    if (j < m_cGridData.nXCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Right) && j == X2) m_cGridData.lstGyo[i].lstCell[j + 1].eLineType[0] = eLineType;
                    if (i < m_cGridData.nYCount - 1 && (eCellDirection == eCellDirection.Box || eCellDirection == eCellDirection.Bottom) && i == Y2) m_cGridData.lstGyo[i + 1].lstCell[j].eLineType[1] = eLineType;
                }
            }
        }

        /// <summary>
        /// セルの枠線のON、OFF
        /// </summary>
        public void SetCell_LineEnabled(int X, int Y, bool bLeft, bool bTop, bool bRight, bool bBottom)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Unlike the colour and type setters, all four flags are written on every call, from
            // the four booleans in left, top, right, bottom order.
            m_cGridData.lstGyo[Y].lstCell[X].bLineEnabled[0] = bLeft;
            m_cGridData.lstGyo[Y].lstCell[X].bLineEnabled[1] = bTop;
            m_cGridData.lstGyo[Y].lstCell[X].bLineEnabled[2] = bRight;
            m_cGridData.lstGyo[Y].lstCell[X].bLineEnabled[3] = bBottom;

            // The shared edge is mirrored onto each neighbour, with the same index limits used by
            // the colour setter.
            if (X > 1) m_cGridData.lstGyo[Y].lstCell[X - 1].bLineEnabled[2] = bLeft;
            if (Y > 1) m_cGridData.lstGyo[Y - 1].lstCell[X].bLineEnabled[3] = bTop;

            if (X < m_cGridData.nXCount - 1) m_cGridData.lstGyo[Y].lstCell[X + 1].bLineEnabled[0] = bRight;
            if (Y < m_cGridData.nYCount - 1) m_cGridData.lstGyo[Y + 1].lstCell[X].bLineEnabled[1] = bBottom;

        }
        /// <summary>
        /// セルの枠線のON、OFF
        /// </summary>
        public void SetCell_LineEnabled(int X, int Y, int X2, int Y2, bool bLeft, bool bTop, bool bRight, bool bBottom)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Unlike the colour and type range setters, every cell of the rectangle gets
                    // all four flags, inner edges included.
                    m_cGridData.lstGyo[i].lstCell[j].bLineEnabled[0] = bLeft;
                    m_cGridData.lstGyo[i].lstCell[j].bLineEnabled[1] = bTop;
                    m_cGridData.lstGyo[i].lstCell[j].bLineEnabled[2] = bRight;
                    m_cGridData.lstGyo[i].lstCell[j].bLineEnabled[3] = bBottom;

                    // Each cell also writes its neighbours' shared edges, so inside the rectangle
                    // a shared edge is written twice and keeps the value of the later write. For
                    // example, with X=2..4 in one row, processing column 3 sets column 2's right
                    // slot to bLeft after column 2 set it to bRight. Column 4 does the same to
                    // column 3, so only column 4 keeps bRight.
                    if (j > 1) m_cGridData.lstGyo[i].lstCell[j - 1].bLineEnabled[2] = bLeft;
                    if (i > 1) m_cGridData.lstGyo[i - 1].lstCell[j].bLineEnabled[3] = bTop;

                    if (j < m_cGridData.nXCount - 1) m_cGridData.lstGyo[i].lstCell[j + 1].bLineEnabled[0] = bRight;
                    if (i < m_cGridData.nYCount - 1) m_cGridData.lstGyo[i + 1].lstCell[j].bLineEnabled[1] = bBottom;

                }
            }
        }

        /// <summary>
        /// 罫線無効時の自動ラインの処理モード(枠線無しの先のデータを見て自動罫線の処理を行うかどうかのモード)
        /// </summary>
        public void SetCell_DisableLineMode(int X, int Y, eDisableLine eDisableLineData)
        {
            if (!this.fuc_memoryChk(X, Y)) { return; }
            // Stores the mode for the cell; nothing here inspects the cell's line flags.
            m_cGridData.lstGyo[Y].lstCell[X].eDisableLine = eDisableLineData;
        }
        /// <summary>
        /// 罫線無効時の自動ラインの処理モード(枠線無しの先のデータを見て自動罫線の処理を行うかどうかのモード)
        /// </summary>
        public void SetCell_DisableLineMode(int X, int Y, int X2, int Y2, eDisableLine eDisableLineData)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Range form: every cell of the rectangle gets the same mode.
                    m_cGridData.lstGyo[i].lstCell[j].eDisableLine = eDisableLineData;
                }
            }
        }


        /// <summary>
        /// セルの結合
        /// </summary>
        public void SetCell_Join(int X, int Y, int X2, int Y2)
        {
            if (!this.fuc_memoryChk(X, Y, X2, Y2)) { return; }

            //一致チェックは行わない（今までと同様、指定エリアに置かれている場合は上書き処理を行う）
            m_cGridData.lstJoinGroup.Add(new Rectangle(X, Y, X2, Y2));
            // A false entry is added to lstJoinBmpFlg alongside each lstJoinGroup entry, so both
            // lists keep the same length and index. The Rectangle added above holds X2 and Y2 in
            // its Width and Height, so they are end coordinates, not sizes.
            m_cGridData.lstJoinBmpFlg.Add(false);

            int j, i;
            // The group number is the list count after the add, so it is 1-based: the first join
            // gets 1 and matches lstJoinGroup[0]. A cell that already belonged to another group is
            // renumbered, while the older rectangle stays in the list.
            int nTargetGroup = m_cGridData.lstJoinGroup.Count;
            for (i = Y; i <= Y2; i++)
            {
                for (j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].nJointGroupNo = nTargetGroup;

                }
            }

        }

        /// <summary>
        /// 値取得 文字
        /// </summary>
        public string GetCell_ValueString(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                // A rejected cell reads as the empty string, which cannot be told apart from an
                // empty cell.
                return "";
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    // GetControlData is called only when the grid is in edit mode and the
                    // requested cell is the edit position. Any value it stores into the cell is
                    // then seen by the read below; other cells are read straight from the stored
                    // data.
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                // Returns the raw stored text with no conversion, whatever the cell's data style.
                return m_cGridData.lstGyo[Y].lstCell[X].strCellData;
            }
        }
        /// <summary>
        /// 値取得 数値(Decimal)
        /// </summary>
        public decimal GetCell_ValueDecimal(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                // A rejected cell reads as zero, the same as empty or non-numeric text.
                return 0.0m;
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                //日付型の場合、設定が終了していないケースがあるので14桁で揃える（計算させる時は日付型になっていない場合あり）
                string strData = m_cGridData.lstGyo[Y].lstCell[X].strCellData;
                // A date cell is padded with '0' to 14 characters. For example, "20070401" becomes
                // "20070401000000" and returns 20070401000000. Non-date cells are parsed as
                // stored.
                if (m_cGridData.lstGyo[Y].lstCell[X].eDataStyle == eDataStyle.Date)
                {
                    if (strData.Length < 14)
                    {
                        strData = strData.PadRight(14, '0');
                    }
                }

                decimal nVal;
                // The TryParse result is not checked; on failure nVal is 0, so empty or
                // non-numeric text returns 0. Parsing uses the current culture.
                decimal.TryParse(strData, out nVal);

                return nVal;
            }


        }
        /// <summary>
        /// 値取得 数値(INT)
        /// </summary>
        public int GetCell_ValueInt(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                return 0;
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                //日付型の場合、時間付きの可能を無しにする
                string strData = m_cGridData.lstGyo[Y].lstCell[X].strCellData;
                // A date cell longer than 8 characters is cut to its first 8, so the time part is
                // dropped from the result. Non-date cells are not cut.
                if (m_cGridData.lstGyo[Y].lstCell[X].eDataStyle == eDataStyle.Date && strData.Length > 8)
                {
                    // A date cell may carry a time after its 8 date digits. Example:
                    // "20070401123000" is read as "20070401" and parses as 20070401. The cell
                    // keeps its time.
                    strData = strData.Substring(0, 8);
                }

                int nVal;
                // Failure returns 0, and so does overflow. For example, a non-date cell holding
                // "3000000000" exceeds int.MaxValue and returns 0.
                int.TryParse(strData, out nVal);

                return nVal;
            }

        }

        /// <summary>
        /// 値取得 DateTime型
        /// </summary>
        public DateTime? GetCell_ValueDatetime(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                // A rejected cell gives null rather than a default date.
                return null;
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }
                FcDateCommon objCommon = new FcDateCommon();
                DateTime? val = null;
                int DataDate = 0;
                int DataTime = 0;
                string strDate = m_cGridData.lstGyo[Y].lstCell[X].strCellData;

                // The first 8 characters become the date number and characters 8 to 13 the time
                // number; a missing part stays 0. For example, "20070401123000" gives 20070401 and
                // 123000. A 12-character "200704011230" gives 20070401 and time 0, because the
                // time needs all 14 characters.
                if (!(strDate.Length < 8))
                {
                    int.TryParse(strDate.Substring(0, 8), out DataDate);
                }
                if (!(strDate.Length < 14))
                {
                    int.TryParse(strDate.Substring(8, 6), out DataTime);

                }

                // Both numbers go to FcDateCommon.Conv_NumToDateTime, even when they are 0 because
                // the text was short or unparseable.
                val = (DateTime?)objCommon.Conv_NumToDateTime(DataDate, DataTime);

                return val;
            }

        }
        /// <summary>
        /// 値取得 CheckBox型
        /// </summary>
        public bool GetCell_ValueCheckBool(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                return false;
            }
            else
            {
                bool nJudge = false;

                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                // Only the exact lowercase text "true" counts; "True", "1" or an empty cell all
                // give false.
                if (m_cGridData.lstGyo[Y].lstCell[X].strCellData == "true") nJudge = true;

                return nJudge;
            }

        }

        /// <summary>
        /// 値取得 ComboBox型
        /// </summary>
        public string GetCell_ValueComboId(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                return "";
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                // The combo id is the same strCellData that GetCell_ValueString returns, while the
                // combo name comes from strCellDispData.
                return m_cGridData.lstGyo[Y].lstCell[X].strCellData;
            }
        }
        /// <summary>
        /// 値取得 ComboBox型の選択Index
        /// </summary>
        public int GetCell_ValueComboSelectIndex(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                // -1 is returned for a rejected cell so that it cannot be mistaken for the first
                // item, index 0.
                return -1;
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                // The stored selection index is returned as is; no check against the cell's item
                // list is made here.
                return m_cGridData.lstGyo[Y].lstCell[X].nCellSelectIndex;
            }
        }
        /// <summary>
        /// 値取得 ComboBox型の名称
        /// </summary>
        public string GetCell_ValueComboName(int X, int Y)
        {
            if (!this.fuc_memoryChk(X, Y))
            {
                return "";
            }
            else
            {
                //編集中取得の場合
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    GetControlData(m_nEditPosX, m_nEditPosY);
                }

                // The display text is read from strCellDispData, not from strCellData.
                return m_cGridData.lstGyo[Y].lstCell[X].strCellDispData;
            }
        }

        /// <summary>
        /// ComboBoxのListItemをパターン化した物のデータ作成
        /// </summary>
        public bool SetComboPattern(int CountNo, string[] strData)

        {
            int i;
            bool bRet = true;

            // An empty array returns false before anything is cleared, so the existing pattern is
            // kept.
            if (strData.Length == 0) return false;
            // CountNo is 1-based, so it must be from 1 to lstListItem.Count and pattern n is
            // stored at index n - 1. Out-of-range numbers return false with nothing changed.
            if (CountNo <= 0 || CountNo > m_cGridData.lstListItem.Count) return false;

            // The ids and texts are both cleared before refilling, so the pattern is replaced
            // rather than extended and the two lists stay the same length.
            m_cGridData.lstListItem[CountNo - 1].lstStrId.Clear();
            m_cGridData.lstListItem[CountNo - 1].lstStrData.Clear();

            // m_nComboPattern is reset to 0 on every call that gets past the two checks.
            m_nComboPattern = 0;


            for (i = 0; i < strData.Length; ++i)
            {
                // Ids are the zero-based positions as text. For example, {"A","B"} stores ids
                // "0","1" with texts "A","B".
                m_cGridData.lstListItem[CountNo - 1].lstStrId.Add(i.ToString());
                m_cGridData.lstListItem[CountNo - 1].lstStrData.Add(strData[i]);
            }

            // bRet is never changed, so reaching this line always returns true; false comes only
            // from the two early checks.
            return bRet;
        }

    }
}
