/*
 * Places and fills the in-place editor for a grid cell, writes the editor's value back into the
 * grid data, moves between cells on arrow, Enter and wheel input, and recalculates dependent
 * cells. SetControlFull sizes, configures and shows one editor per data style. SetControlDataOnly
 * only refreshes the value of the editor already shown. When KeyDown_Sub leaves an edited cell it
 * calls GetControlData to store the value, GridCalc_CalcDisp to update dependent cells and
 * ControlMove_BitmapDisp to repaint the cell, then redraws the view. These methods share the edit
 * position m_nEditPosX/m_nEditPosY, the cached combo pattern m_nComboPattern and the changed-cell
 * marker m_nDataChangeX/Y, and each catches its own exceptions, shows them in a message box and
 * passes them to ErrLog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DorvoZa;
using DorvoZa.Control;

namespace DorvoZa.Control
{
	/// <summary>
	/// グリッド/スプレッドでは無いグリッドっぽいグリッド 2010.5 を制作
	/// </summary>
    public partial class FcGrid : System.Windows.Forms.UserControl
    {
        // スクロール用でもある編集の設定
        private void SetControlFull(Rectangle rectCell, FcGridData.FcGridCell cCell)
        {   // rectBitmapは編集位置のビットマップ元>> cCellのセル
            // The editor starts with the cell rectangle's position and size; the joined-cell step
            // and the combo box case below adjust them.
            Point pointPos = new Point(rectCell.X, rectCell.Y);
            Size sizeCtrl = new Size(rectCell.Width, rectCell.Height);
            decimal decDbl;
            long lng64;
            // Top-left corner for the check box, computed only in the CheckBox case.
            Point pointCheck = new Point(0, 0);
            // nErrPos holds the last step reached (for example 611 or 614 while the combo list
            // loads), so the error text shows where an exception happened.
            int nErrPos = 0;
            bool bRet = true;

            try
            {
                //１行の高さでセルが作られているのでエディットのみ可変
                if ((cCell.eDataStyle == eDataStyle.Number ||
                    cCell.eDataStyle == eDataStyle.Date ||
                    cCell.eDataStyle == eDataStyle.CheckBox ||
                    cCell.eDataStyle == eDataStyle.ComboBox ||
                    (cCell.eDataStyle == eDataStyle.Text) && (cCell.bTextMultiline == false)) &&
                    cCell.nJointGroupNo > 0 &&
                    rectCell.Height + 1 > m_nCellSoloY)
                {
                    // A single-line editor on a joined cell (nJointGroupNo > 0) at least one row
                    // tall keeps the one-row height m_nCellSoloY and is centred vertically. For a
                    // 60-pixel cell with 20-pixel rows, nLinePlus = 20, so the editor moves down
                    // 22 pixels and stays 20 high.
                    int nLinePlus = ((rectCell.Height - m_nCellSoloY) / 2);
                    pointPos.Y += nLinePlus + 2;
                    sizeCtrl.Height = m_nCellSoloY;
                }

                // The size adjustment above runs before this check, but its values are used only
                // in the switch below, so nothing changes on screen outside edit mode.
                if (m_eSelectMode != eSelectMode.Edit)
                {   //編集モード以外否更新処理でのコントロール処理はしない。
                    return;
                }
                switch (cCell.eDataStyle)
                {
                    case eDataStyle.Static:         //表示オンリーはコントロールなし
                        // A Static cell gets no editor. The cell bitmap is rebuilt with bStatic
                        // set and copied to the form.
                        nErrPos = 101;

                        ControlMove_BitmapDisp(true, true, false);
                        GraphicsDisp_FormDrawImage();

                        break;

                    case eDataStyle.Text:           //文字入力
                        nErrPos = 201;
                        //フォーカスを当てない状態の見栄えをカスタマイズしたい場合の用意↓
                        CtrlNumber.Location = new Point(1, 1);
                        CtrlNumber.Size = new Size(1, 1);
                        CtrlNumber.Enabled = true;
                        CtrlNumber.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlNumber.Focus(); }

                        CtrlTextBox.Location = pointPos;
                        CtrlTextBox.Size = sizeCtrl;
                        CtrlTextBox.Font = m_cGridData.lstFont[cCell.nFontCode];
                        CtrlTextBox.Text = cCell.strCellData;
                        CtrlTextBox.ImeMode = cCell.eImeMode;

                        // A byte limit sets MaxByteLength (only when nMaxLength is positive;
                        // otherwise the previous value stays) and turns off the character limit. A
                        // character limit does the reverse and sets the byte limit to 65535.
                        if (cCell.bByteLength)          //バイト処理の場合類似Maxlengthを更新しない
                        {
                            if (cCell.nMaxLength > 0)
                            {   CtrlTextBox.MaxByteLength = cCell.nMaxLength; }
                            CtrlTextBox.MaxLength = 0;
                        }
                        else
                        {
                            CtrlTextBox.MaxLength = cCell.nMaxLength;
                            CtrlTextBox.MaxByteLength = 65535;
                        }
                        // The caret goes to position 0 with no selection. KeyDown_Sub reads
                        // SelectionStart to decide whether Left or Right leaves the cell, so at
                        // position 0 a Left arrow moves straight to the next cell.
                        CtrlTextBox.Select(0, 0);
                        // Multiline cells are excluded from the height centring above, and
                        // KeyDown_Sub refuses Enter on them.
                        CtrlTextBox.Multiline = cCell.bTextMultiline;

                        CtrlNumber.Enabled = false;
                        CtrlNumber.Visible = false;
                        //----↑

                        CtrlTextBox.Enabled = true;
                        CtrlTextBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlTextBox.Focus(); }

                        break;

                    case eDataStyle.Number:         //数値
                        // Same focus step as the text case, with CtrlTextBox as the 1x1
                        // placeholder before the numeric editor takes over.
                        nErrPos = 301;
                        //フォーカスを当てない状態の見栄えをカスタマイズしたい場合の用意↓
                        CtrlTextBox.Location = new Point(1, 1);
                        CtrlTextBox.Size = new Size(1, 1);
                        CtrlTextBox.Enabled = true;
                        CtrlTextBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlTextBox.Focus(); }
                        //--------↑

                        CtrlNumber.Location = pointPos;
                        CtrlNumber.Size = sizeCtrl;
                        CtrlNumber.Font = m_cGridData.lstFont[cCell.nFontCode];

                        // The numeric editor's own Enter movement and calculator button are
                        // switched off, so Enter reaches KeyDown_Sub, which does the grid's
                        // cell-to-cell movement.
                        CtrlNumber.FC_EnterMove = false;
                        CtrlNumber.FC_CalcBtn = false;

                        CtrlNumber.FC_Revers = cCell.bRevers;
                        CtrlNumber.FC_NullInfoDisp = cCell.bNullInfoDispFlg;
                        CtrlNumber.FC_NullInfoText = cCell.strNullInfo;

                        CtrlNumber.FC_ZeroDisp = cCell.bZeroDispFlg;
                        CtrlNumber.FC_MoneyDisp= cCell.eMoneyDispFlg;
                        CtrlNumber.FC_MinusColor = cCell.eMinusColor;
                        CtrlNumber.FC_MinusSymbol = cCell.eMinusSymbol;
                        CtrlNumber.FC_NumericFormat = cCell.strCustomFormat;

                        // If strCellData is empty or not a number, TryParse leaves decDbl at 0, so
                        // the editor starts at zero.
                        decimal.TryParse(cCell.strCellData, out decDbl);
                        CtrlNumber.ImeMode = ImeMode.Off;
                        CtrlNumber.ValueNumber = decDbl;

                        CtrlTextBox.Enabled = false;
                        CtrlTextBox.Visible = false;
                        CtrlNumber.Enabled = true;
                        CtrlNumber.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlNumber.Focus(); }

                        break;

                    case eDataStyle.Date:           //日付型
                        // Same placeholder step, here ahead of the date editor.
                        nErrPos = 401;
                        //フォーカスを当てない状態の見栄えをカスタマイズしたい場合の用意↓
                        CtrlTextBox.Location = new Point(1, 1);
                        CtrlTextBox.Size = new Size(1, 1);
                        CtrlTextBox.Enabled = true;
                        CtrlTextBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlTextBox.Focus(); }
                        //--------↑

                        CtrlDate.Location = pointPos;
                        CtrlDate.Size = sizeCtrl;
                        CtrlDate.Font = m_cGridData.lstFont[cCell.nFontCode];

                        CtrlDate.FC_CalendarBtn = false;
                        CtrlDate.FC_EnterMove = false;

                        CtrlDate.FC_DefaultDate = cCell.bDefaultDate;
                        // Shift keys and up/down stepping do nothing in the date editor; only the
                        // Space key acts, and it sets the current date.
                        CtrlDate.FC_ShiftKeyDateControl = FcDate.eKeyDateControl.None;
                        CtrlDate.FC_ShiftKeyTimeControl = FcDate.eKeyTimeControl.None;
                        CtrlDate.FC_SpaceKeyDateControl = FcDate.eKeyDateControl.Now;
                        CtrlDate.FC_SpaceKeyTimeControl = FcDate.eKeyTimeControl.None;
                        CtrlDate.FC_UpDownEnable = false;
                        CtrlDate.FC_NengoSelect = cCell.eNengoSelect;
                        CtrlDate.FC_TimeZoneSelect = cCell.eTimeZoneSelect;
                        CtrlDate.FC_DateFormat = cCell.eDateFromat;
                        // The custom pattern comes from strCustomFormat (the same field the Number
                        // case uses) and is applied only for the UserSetting format.
                        if (cCell.eDateFromat == FcDate.eDateFromat.UserSetting)
                        {   CtrlDate.FC_DateFormatCustom = cCell.strCustomFormat; }

                        // The cell keeps the date as a long number. A value that does not parse
                        // gives 0.
                        long.TryParse(cCell.strCellData, out lng64);
                        CtrlDate.ValueNumberDateTime = lng64;
                        CtrlDate.ImeMode = ImeMode.Off;                        

                        CtrlTextBox.Enabled = false;
                        CtrlTextBox.Visible = false;
                        CtrlDate.Enabled = true;
                        CtrlDate.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlDate.Focus(); }
                        break;

                    case eDataStyle.CheckBox:
                        // Same placeholder step, then the cell bitmap is redrawn so the check box
                        // sits on a freshly painted cell.
                        nErrPos = 501;
                        CtrlTextBox.Location = new Point(1, 1);
                        CtrlTextBox.Size = new Size(1, 1);
                        CtrlTextBox.Enabled = true;
                        CtrlTextBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlTextBox.Focus(); }

                        ControlMove_BitmapDisp(true, true, false);
                        GraphicsDisp_FormDrawImage();

                        // The extra width is the grid line plus the column's left and right
                        // margins. Height of m_sizeCellPlus is not set here and keeps whatever
                        // value it already has.
                        m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[m_nEditPosX] + m_cGridData.lstMarginRight[m_nEditPosX];

                        pointCheck.X = pointPos.X - m_cGridData.nLineWidth - m_cGridData.lstMarginLeft[m_nEditPosX]
                                            + ((sizeCtrl.Width + m_sizeCellPlus.Width - 13) / 2) + 1;
                        pointCheck.Y = pointPos.Y - m_cGridData.nLineWidth - m_cGridData.pdMargin.Top
                                            + ((sizeCtrl.Height + m_sizeCellPlus.Height - 13) / 2);
                        CtrlCheckBox.Location = pointCheck;
                        CtrlCheckBox.BackColor = cCell.clCellBackColor;
                        // Only the exact string "true" checks the box, which matches what
                        // GetControlData stores for a checked box.
                        if (cCell.strCellData == "true")
                        { CtrlCheckBox.Checked = true; }
                        else
                        { CtrlCheckBox.Checked = false; }

                        CtrlTextBox.Enabled = false;
                        CtrlTextBox.Visible = false;
                        CtrlCheckBox.Enabled = true;
                        CtrlCheckBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlCheckBox.Focus(); }

                        break;

                    case eDataStyle.ComboBox:       //2010.5.8追加
                        // Same placeholder step, then the combo box is widened over both column
                        // margins and raised by 1 plus the top padding, so it covers the whole
                        // cell.
                        nErrPos = 601;
                        CtrlTextBox.Location = new Point(1, 1);
                        CtrlTextBox.Size = new Size(1, 1);
                        CtrlTextBox.Enabled = true;
                        CtrlTextBox.Visible = true;
                        if (!m_bGridDispFlg)
                        { CtrlTextBox.Focus(); }

                        pointPos.X -= m_cGridData.lstMarginLeft[m_nEditPosX];
                        pointPos.Y -= 1;
                        sizeCtrl.Width += m_cGridData.lstMarginLeft[m_nEditPosX] + m_cGridData.lstMarginRight[m_nEditPosX];
                        pointPos.Y -= m_cGridData.pdMargin.Top;

                        CtrlComboBox.Location = pointPos;
                        CtrlComboBox.Size = sizeCtrl;

                        nErrPos = 611;
                        // The item list is reloaded only when the cell's pattern number differs
                        // from the cached one. Pattern numbers are 1-based (list index pattern -
                        // 1). Null entries are skipped, so an item index can differ from its
                        // position in lstStrData.
                        if (cCell.nComboPattern != m_nComboPattern) //パターンが違っていたら取得し直す
                        {
                            m_nComboPattern = cCell.nComboPattern;
                            CtrlComboBox.Items.Clear();
                            nErrPos = 614;
                            for (int i = 0; i < m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData.Count; i++)
                            {
                                if (m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData[i] != null)
                                {
                                    CtrlComboBox.Items.Add(m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData[i]);
                                }
                            }
                        }
                        nErrPos = 621;
                        // An index of -1 is accepted and clears the selection. m_bComboSelectFlg
                        // is true only while SelectedIndex is assigned here, so anything reacting
                        // to that selection change sees the flag set.
                        if ((cCell.nCellSelectIndex >= -1) &&
                            (cCell.nCellSelectIndex < CtrlComboBox.Items.Count))
                        {
                            m_bComboSelectFlg = true;
                            CtrlComboBox.SelectedIndex = cCell.nCellSelectIndex;
                            m_bComboSelectFlg = false;
                        }

                        CtrlTextBox.Enabled = false;
                        CtrlTextBox.Visible = false;     //テキストボックスの場所をここに置かずに、
                        CtrlComboBox.Enabled = true;
                        CtrlComboBox.Visible = true;     //置くと再度テキストコントロールに戻ってきても後ろに隠れたまま、
                        if (!m_bGridDispFlg)
                        { CtrlComboBox.Focus(); }        //コンボコントロールのフォーカスが外れない。
                        break;
                }
            }
            catch (System.Exception exp)
            {
                // The failing step number from nErrPos appears in both the message box and the
                // log.
                bRet = false;
                MessageBox.Show("コントロール設定ERR(SetControlFull)" + " [ " + nErrPos.ToString() + " ]" + exp.Message);
                bRet = false;
                ErrLog("コントロール設定ERR(SetControlFull)" + " [ " + nErrPos.ToString() + " ]" + exp.Message);

            }
        }

        /// <summary>
        /// Refreshes only the value of the editor already shown for cell (nX, nY) from strData;
        /// position, size and format settings stay as SetControlFull left them.
        /// </summary>
        private void SetControlDataOnly(int nX, int nY, string strData)
        {
            decimal decDbl;
            int nInt;
            long lng64;
            FcGridData.FcGridCell pCell;
            int i;
            bool bRet = true;

            try
            {
                // The cell is read before the mode check, so out-of-range indices are reported as
                // an error even outside edit mode.
                pCell = m_cGridData.lstGyo[nY].lstCell[nX];

                if (m_eSelectMode != eSelectMode.Edit)
                {   //編集モード以外では何もしない。
                    return;
                }

                switch (pCell.eDataStyle)
                {
                    case eDataStyle.Static:         //表示オンリーはコントロールなし
                        break;

                    case eDataStyle.Text:       //文字入力
                        CtrlTextBox.Text = strData;
                        break;

                    case eDataStyle.Number:     //数値
                        // Unparsable text gives 0.
                        decimal.TryParse(strData, out decDbl);
                        CtrlNumber.ValueNumber = decDbl;
                        break;

                    case eDataStyle.Date:       //日付型
                        long.TryParse(strData, out lng64);
                        CtrlDate.ValueNumberDateTime = lng64;
                        break;

                    case eDataStyle.CheckBox:
                        // As in SetControlFull, only "true" checks the box.
                        if (strData == "true")
                        { CtrlCheckBox.Checked = true; }
                        else
                        { CtrlCheckBox.Checked = false; }
                        break;

                    case eDataStyle.ComboBox:       //2010.5.8追加
                        // Same pattern-cache rule as in SetControlFull: reload only when the
                        // pattern number changes, skipping null entries.
                        if (pCell.nComboPattern != m_nComboPattern) //パターンが違っていたら取得し直す
                        {
                            m_nComboPattern = pCell.nComboPattern;
                            CtrlComboBox.Items.Clear();
                            for (i = 0; i < m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData.Count; i++)
                            {
                                if (m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData[i] != null)
                                {
                                    CtrlComboBox.Items.Add(m_cGridData.lstListItem[m_nComboPattern - 1].lstStrData[i]);
                                }
                            }

                        }
                        // strData is read as the item index. Unlike SetControlFull, -1 is not
                        // accepted here, and unparsable text gives 0, which selects the first item
                        // whenever the list has one.
                        int.TryParse(strData, out nInt);
                        if ((nInt >= 0) && (nInt < CtrlComboBox.Items.Count))
                        {
                            m_bComboSelectFlg = true;
                            CtrlComboBox.SelectedIndex = nInt;
                            m_bComboSelectFlg = false;
                        }
                        break;
                }
            }
            catch (System.Exception exp)
            {
                bRet = false;
                MessageBox.Show("コントロール設定ERR(SetControlDataOnly)" + " [  ]" + exp.Message);
                bRet = false;
                ErrLog("コントロール設定ERR(SetControlDataOnly)" + " [  ]" + exp.Message);

            }
        }

        /// <summary>
        /// Repaints the current edit cell onto m_GraphicsFull from the work bitmap m_BitmapMake.
        /// bStatic and bValidate are passed to the normal redraw; bClr selects a clearing redraw
        /// instead.
        /// </summary>
        private void ControlMove_BitmapDisp(bool bStatic, bool bValidate, bool bClr)
        {

            Rectangle rectBitmap;
            Point pointBmp;
            int i;
            bool bRet = true;
            try
            {
                pointBmp = new Point();

                //テキストボックス等を移動によって空いた事による、ビットマップ連結表示フラグをリセット
                for (i = 0; i < m_cGridData.lstJoinBmpFlg.Count; i++) m_cGridData.lstJoinBmpFlg[i] = false;    //配列クリア

                // The cell's screen position is kept in pointBmp. The rectangle is then moved to
                // the origin because the cell bitmap is built from (0,0) of m_BitmapMake.
                fuc_GetPosXY_to_CellRect(m_nEditPosY, m_nEditPosX, out rectBitmap);
                pointBmp.X = rectBitmap.X;
                pointBmp.Y = rectBitmap.Y;
                rectBitmap.X = 0;
                rectBitmap.Y = 0;

                // The normal redraw builds the cell bitmap, also using whether its row is
                // selected, and copies it in full.
                if (!bClr)
                {
                    //ビットマップ作成
                    BitmapCreate_Cell(
                                        rectBitmap,
                                        m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX],
                                        m_nEditPosY,
                                        m_nEditPosX,
                                        this.m_cGridData.lstGyo[m_nEditPosY].bSelect,
                                        bStatic,
                                        bValidate);

                    m_GraphicsFull.DrawImage(
                            m_BitmapMake,
                            pointBmp.X,
                            pointBmp.Y,
                            rectBitmap,
                            GraphicsUnit.Pixel);
                }
                else
                {   //セルの移動でカーソル移動した際の移動元表示クリア
                    // The clearing redraw copies 2 pixels less in each direction, offset by 1. A
                    // 100x20 cell at (50,40) therefore gets 98x18 pixels at (51,41), which leaves
                    // its one-pixel outline untouched.
                    BitmapCreate_Cell_Clr(rectBitmap, m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX]);

                    rectBitmap.Height -= 2;
                    rectBitmap.Width -= 2;

                    m_GraphicsFull.DrawImage(
                            m_BitmapMake,
                            pointBmp.X + 1,
                            pointBmp.Y + 1,
                            rectBitmap,
                            GraphicsUnit.Pixel);
                }
            }
            catch (System.Exception e)
            {
                bRet = false;
                MessageBox.Show("スクロール元ビットマップ表示ERR(ControlMove_BitmapDisp)" + " [  ]" + e.Message);
                bRet = false;
                ErrLog("スクロール元ビットマップ表示ERR(ControlMove_BitmapDisp)" + " [  ]" + e.Message);

            }
        }

        /// <summary>
        /// Copies the shown editor's value into the grid data for cell (X, Y). When setData reports
        /// success, the cell is recorded in m_nDataChangeX/Y, which GridCalc_CalcDisp checks before
        /// recalculating. Nothing is stored while m_bRunningFlg is set.
        /// </summary>
        private void GetControlData(int X, int Y)
        {
            try
            {
                if (m_bRunningFlg) { return; }

                int nCellPosX = m_nEditPosX;
                bool bRet = false;
                decimal decDbl, decDbl2;
                bool bRet2 = true;
                decDbl = 0;

                //データ格納処理
                switch (m_cGridData.getDataStyle(X, Y))
                {
                    case eDataStyle.Static:         //表示オンリーはコントロールなし
                        break;

                    case eDataStyle.Text:       //文字入力
                        // Stored and displayed text are the same string, and the numeric copy is
                        // zeroed.
                        bRet = m_cGridData.setData(X, Y, CtrlTextBox.Text);
                        m_cGridData.setDispData(X, Y, CtrlTextBox.Text);        // 2010/11/15変更 終了済処理時、文字張り付けた時用
                        m_cGridData.lstGyo[Y].lstCell[X].decCellData = 0;
                        break;

                    case eDataStyle.Number:     //数値
                        // The raw value is stored as text, the display text is formatted by
                        // fuc_NumberSampleText, and decCellData keeps the decimal.
                        decDbl2 = CtrlNumber.ValueNumber;
                        bRet = m_cGridData.setData(X, Y, CtrlNumber.ValueNumber.ToString());
                        fuc_NumberSampleText(m_cGridData.getCell(X, Y), CtrlNumber.ValueNumber);
                        m_cGridData.lstGyo[Y].lstCell[X].decCellData = CtrlNumber.ValueNumber;
                        break;

                    case eDataStyle.Date:       //日付型
                        // The last six digits are dropped only when all are zero and the stored
                        // text has 8 characters, so 12345678000000 becomes 12345678.
                        decDbl = CtrlDate.ValueNumberDateTime;
                        // A date the cell holds as yyyyMMdd goes back in that form while it has no time.
                        if (decDbl % 1000000 == 0 && m_cGridData.getData(X, Y).Length == 8) decDbl /= 1000000;
                        bRet = m_cGridData.setData(X, Y, decDbl.ToString());
                        // A value of 0 or less (no date) is shown as an empty cell.
                        if (CtrlDate.ValueNumberDateTime > 0)
                        {
                            m_cGridData.setDispData(X, Y, CtrlDate.Text);
                        }
                        else
                        {
                            m_cGridData.setDispData(X, Y, "");
                        }
                        m_cGridData.lstGyo[Y].lstCell[X].decCellData = decDbl;
                        break;

                    case eDataStyle.CheckBox:
                        // Checked is stored as "true" with numeric 1; unchecked as an empty string
                        // with numeric 0.
                        if (CtrlCheckBox.Checked)
                        {
                            bRet = m_cGridData.setData(X, Y, "true");
                            m_cGridData.setDispData(X, Y, "true");
                            m_cGridData.lstGyo[Y].lstCell[X].decCellData = 1;
                        }
                        else
                        {
                            bRet = m_cGridData.setData(X, Y, "");
                            m_cGridData.setDispData(X, Y, "");
                            m_cGridData.lstGyo[Y].lstCell[X].decCellData = 0;
                        }
                        break;

                    case eDataStyle.ComboBox:       //2010.5.8追加
                        // The selected index is stored by setSelectIndexData. decCellData then
                        // takes whatever strCellData now holds if it is numeric, and 0 if it is
                        // not.
                        bRet = m_cGridData.setSelectIndexData(X, Y, CtrlComboBox.SelectedIndex);

                        decimal.TryParse(m_cGridData.lstGyo[Y].lstCell[X].strCellData, out decDbl);
                        m_cGridData.lstGyo[Y].lstCell[X].decCellData = decDbl;
                        break;
                }
                if (bRet)
                {
                    m_nDataChangeY = Y;
                    m_nDataChangeX = X;
                }
            }
            catch (System.Exception)
            {
                // Any exception marks row 1 as the changed row and keeps the column from before.
                m_nDataChangeY = 1;
            }

        }

        /// <summary>
        /// Handles a cursor or Enter key for the grid. Returning false leaves the key to the
        /// focused editor; returning true means the grid took it. When movement remains, an edited
        /// cell is saved, recalculated and repainted before the view is redrawn.
        /// </summary>
        private bool KeyDown_Sub(eScrollInner eScroll, bool bKeyDown)
        {
            eDataStyle eStyle;
            int nStart, nLen;
            bool bRet = true;
            try
            {
                // Nothing happens until the grid is displayed.
                if (m_bDispFlg == false) { return false; }

                // m_bKeySkipFlg is set here and not cleared in this method, so later keys are
                // swallowed with true until it is reset.
                if (m_bKeySkipFlg) return true;//スキップ中はキーをスキップさせる
                m_bKeySkipFlg = true;

                // The direction is kept in m_eScrollInner_Input, and the steps below may change it
                // to None to cancel the move.
                m_eScrollInner_Input = eScroll; //判定用スクロール方向固定   for Enter移動 2010.3.20

                if (m_eSelectMode == eSelectMode.Edit)
                {
                    eStyle = m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle;

                    //上下左右コントロール時の処理を一応付け加える DateTime,Numberのコントロールにはそのようなイベントないので
                    if ((eStyle == eDataStyle.Text) || (eStyle == eDataStyle.Date) || (eStyle == eDataStyle.ComboBox))
                    {
                        if ((m_eScrollInner_Input == eScrollInner.Left
                                || m_eScrollInner_Input == eScrollInner.Right)
                            && bKeyDown == true)
                        {
                            // The caret comes from the date editor for Date cells and from the
                            // text box otherwise. Left leaves the cell only when the caret is at
                            // 0, and Right only when it is at the end. For "abc", Right moves on
                            // at caret 3 but stays in the editor at caret 1.
                            nStart = CtrlTextBox.SelectionStart;
                            nLen = CtrlTextBox.Text.Length;
                            if (eStyle == eDataStyle.Date)
                            {
                                nStart = CtrlDate.SelectionStart;
                                nLen = CtrlDate.Text.Length;
                            }

                            if (m_eScrollInner_Input == eScrollInner.Left)
                            {
                                if (nStart > 0)
                                {   //左矢印が作用しない(カーソルが0より後なら)
                                    //左矢印が作用しない場合はTAB(Downと同じ)
                                    m_eScrollInner_Input = eScrollInner.None;
                                    return false;//後込ませる
                                }
                            }
                            if (m_eScrollInner_Input == eScrollInner.Right)
                            {
                                if (nStart < nLen)
                                {   //右矢印が作用しない(カーソルが0より後なら)
                                    //右矢印が作用しない場合はTAB(Downと同じ)、入力文字が残った場合は動かないので注意
                                    m_eScrollInner_Input = eScrollInner.None;
                                    return false;//後込ませる
                                }
                            }
                        }
                    }

                    if (eScroll == eScrollInner.Enter)
                    {
                        // A multiline cell keeps Enter for itself and no cell movement happens.
                        if (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].bTextMultiline)
                        {   //Enterキーでセルの高さが変わるボックスでは入力禁止
                            return false;
                        }
                        //Enter制御 2010.3.20
                        m_eEnterScroll = m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eEnterScroll;

                        m_nEnterScrollX = m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].nEnterScrollX;
                        m_nEnterScrollY = m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].nEnterScrollY;
                    }

                }
                else
                {
                    //通常選択時左右を入れ替える矢印キー処理
                    if ((m_eScrollInner_Input == eScrollInner.Left
                             || m_eScrollInner_Input == eScrollInner.Right)
                         && bKeyDown == true
                         && hScrollBar.Enabled == false)     //家々バー表示時の上下左右は左右通常移動
                    {
                        m_eScrollInner_Input = eScrollInner.None;   //テキストは入力しない(スクロールはとめない)
                        return true;
                    }
                    if (m_eScrollInner_Input == eScrollInner.Enter)
                    {
                        m_eScrollInner_Input = eScrollInner.None;   //テキストは入力しない(スクロールはとめない)
                        return true;
                    }
                }

                if (m_eScrollInner_Input != eScrollInner.None)
                {
                    //スクロール変更時、選択中処理で選ばれているセルについては即座に更新をかける 2010.1.15
                    if (m_eSelectMode == eSelectMode.Edit)
                    {
                        // The editor value is saved before focus leaves the cell, so the
                        // recalculation below sees the new value.
                        GetControlData(m_nEditPosX, m_nEditPosY);
                        //コントロール等よる入力値が変わる場合は計算関数
                        if (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].strCalcId.Length > 0 &&
                            (m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Number ||
                             m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.ComboBox ||
                             m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBox ||
                             m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.CheckBoxDisable ||
                             m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].eDataStyle == eDataStyle.Date))
                        {
                            // m_bSumFlg forces the main bitmap to be rebuilt even when
                            // GetRect_Main reports no change, so recalculated cells appear.
                            m_bSumFlg = true;
                            GridCalc_CalcDisp(m_nEditPosX, m_nEditPosY);
                        }


                        //編集終了したセル(フォーカスが移る前)のビットマップだけ更新
                        ControlMove_BitmapDisp(false, true, false);
                    }
                    if (GetRect_Main() || m_bSumFlg)
                    {
                        BitmapCreate_Main();
                        m_bSumFlg = false;
                    }
                    // The main view is redrawn whenever a move remains, even when its bitmap was
                    // not rebuilt.
                    GraphicsDisp_Main();
                }
            }
            catch (System.Exception e)
            {
                bRet = false;
                MessageBox.Show("キー入力スクロール処理ERR(KeyDown_Sub)" + " [  ]" + e.Message);
                bRet = false;
                ErrLog("キー入力スクロール処理ERR(KeyDown_Sub)" + " [  ]" + e.Message);
            }
            // Exceptions also end here with true, so the key never reaches the editor after a
            // failure.
            return true;
        }

        /// <summary>
        /// Moves the row by mouse wheel: a positive delta goes up, a negative one down. In page
        /// mode it jumps between the top and bottom rows of the visible range m_rectXY_Disp (Y is
        /// the top row, Height the bottom row); otherwise it moves one row. The target is passed to
        /// GridScroll.
        /// </summary>
        private void MouseWheel_Sub(int nDelta)
        {
            int nPos;
            int nFormHight;
            bool bRet = true;
            try
            {
                if (m_bDispFlg == false) { return; }

                if (m_bMouseWheelPageScroll)
                {
                    // The page span is the visible bottom row minus the top row.
                    nFormHight = (m_rectXY_Disp.Height - m_rectXY_Disp.Y);

                    if (nDelta > 0)
                    {   //ここのスペースが多いのは、表示位置から実位置の変換が面倒だから、
                        if (m_eSelectMode == eSelectMode.Edit)
                        {
                            // In edit mode the cursor goes to the top row first, and moves one
                            // span up only when it is already there. With rows 21 to 40 visible, a
                            // cursor on row 25 goes to 21, and a cursor on row 21 goes to 2.
                            if (m_nEditPosY == m_rectXY_Disp.Y)
                            {   //既にトップにある場合
                                nPos = m_rectXY_Disp.Y - nFormHight;
                            }
                            else
                            {   //つから準備中に位置が下がるユパターンがある1/22
                                nPos = m_rectXY_Disp.Y;
                            }
                            // A negative target becomes row 1. The selection branch below also
                            // turns 0 into 1.
                            if (nPos < 0)
                            { nPos = 1; }

                            // In edit mode the edit column is kept; in selection mode the scroll
                            // uses the visible left column m_rectXY_Disp.X.
                            GridScroll(m_nEditPosX, nPos);
                        }
                        else
                        {
                            if (m_nSelectPosY == m_rectXY_Disp.Y)
                            {   //既にトップにある場合
                                nPos = m_rectXY_Disp.Y - nFormHight;
                            }
                            else
                            {   //新規(進捗)で実行時開いて一番最初の行に移動した際に
                                //行が下がるバグあり 1/22
                                nPos = m_rectXY_Disp.Y;
                            }

                            if (!(nPos > 0))
                            { nPos = 1; }

                            GridScroll(m_rectXY_Disp.X, nPos);
                        }
                    }
                    if (nDelta < 0)
                    {
                        if (m_eSelectMode == eSelectMode.Edit)
                        {
                            // Downward works the same way from the bottom row, and the target is
                            // clamped to nYCount - 1.
                            if (m_nEditPosY == m_rectXY_Disp.Height)
                            {   //既にボトムにある場合
                                nPos = m_rectXY_Disp.Height + nFormHight;
                            }
                            else
                            {   //つから準備中に位置が下がるユパターンがある1/22
                                nPos = m_rectXY_Disp.Height;
                            }

                            if (!(nPos < m_cGridData.nYCount))
                            { nPos = m_cGridData.nYCount - 1; }

                            GridScroll(m_nEditPosX, nPos);
                        }
                        else
                        {
                            if (m_nSelectPosY == m_rectXY_Disp.Height)
                            {   //既にボトムにある場合
                                nPos = m_rectXY_Disp.Height + nFormHight;
                            }
                            else
                            {   //新規(進捗)で実行時開いて一番最初の行に移動した際に
                                //行が下がるバグあり 1/22
                                nPos = m_rectXY_Disp.Height;
                            }

                            if (!(nPos < m_cGridData.nYCount))
                            { nPos = m_cGridData.nYCount - 1; }

                            GridScroll(m_rectXY_Disp.X, nPos);
                        }
                    }
                }
                else
                {
                    if (nDelta > 0)
                    {
                        if (m_eSelectMode == eSelectMode.Edit)
                        {
                            // In single-row mode the target is one row above the cursor, or one
                            // above the top row when the cursor sits on it, with the same lower
                            // bound of 1.
                            if (m_nEditPosY == m_rectXY_Disp.Y)
                            { nPos = m_rectXY_Disp.Y - 1; }
                            else
                            { nPos = m_nEditPosY - 1; }

                            if (nPos < 0)
                            { nPos = 1; }

                            GridScroll(m_nEditPosX, nPos);
                        }
                        else
                        {
                            if (m_nSelectPosY == m_rectXY_Disp.Y)
                            { nPos = m_rectXY_Disp.Y - 1; }
                            else
                            { nPos = m_nSelectPosY - 1; }

                            if (nPos < 0)
                            { nPos = 1; }

                            GridScroll(m_rectXY_Disp.X, nPos);
                        }
                    }
                    if (nDelta < 0)
                    {
                        if (m_eSelectMode == eSelectMode.Edit)
                        {
                            // Downward single-row moves clamp to nYCount - 1.
                            if (m_nEditPosY == m_rectXY_Disp.Height)
                            { nPos = m_rectXY_Disp.Height + 1; }
                            else
                            { nPos = m_nEditPosY + 1; }

                            if (!(nPos < m_cGridData.nYCount))
                            { nPos = m_cGridData.nYCount - 1; }

                            GridScroll(m_nEditPosX, nPos);
                        }
                        else
                        {
                            if (m_nSelectPosY == m_rectXY_Disp.Height)
                            { nPos = m_rectXY_Disp.Height + 1; }
                            else
                            { nPos = m_nSelectPosY + 1; }

                            if (!(nPos < m_cGridData.nYCount))
                            { nPos = m_cGridData.nYCount - 1; }

                            GridScroll(m_rectXY_Disp.X, nPos);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                bRet = false;
                MessageBox.Show("マウスホイールスクロール処理ERR(MouseWheel_Sub)" + " [  ]" + e.Message);
                bRet = false;
                ErrLog("マウスホイールスクロール処理ERR(MouseWheel_Sub)" + " [  ]" + e.Message);
            }
        }

        //指定行(列)のセル計算 1行範囲1回
        private void GridCalc_CalcDisp(int nX, int nY)
        {
            // Recalculates over every row range from 1 to nYCount.
            GridCalc_CalcDisp(nX, nY, 1, m_cGridData.nYCount);
        }

        //指定セルの計算
        private void GridCalc_CalcDisp(int nX, int nY, int nYstart, int nYend)
        {
            // With nX > 0, runs the calculations listed in the cell's strCalcId, and recurses into
            // output cells that have their own list. With nX of 0 or less, runs every entry of
            // lstCalc for outputs inside rows nYstart..nYend.
            int nCalcCount = 0;
            int nOutX;
            int nOutY;
            decimal decCal;
            int nErrPos = 1;
            string[] sCountArry;
            bool bRet = true;

            try
            {
                if (nX > 0)
                {   //処理変更時の計算取得数有無追加
                    nErrPos = 11;
                    // Only the last changed cell, or the output cell just set by the recursion
                    // below, may start a recalculation; any other cell returns immediately.
                    if (nX != m_nDataChangeX || nY != m_nDataChangeY)
                    {   //変更されていない(計算用セル)
                        if (nX != m_nCalcTargetX || nY != m_nCalcTargetY)
                        {   //指定のセルじゃない
                            return;
                        }
                    }
                    //取得した処理変更したセルから計算
                    sCountArry = m_cGridData.lstGyo[nY].lstCell[nX].strCalcId.Split(',');
                    for (int i = 0; i < sCountArry.Length; i++)
                    {
                        nErrPos = 12;
                        int.TryParse(sCountArry[i], out nCalcCount);

                        if (nCalcCount > 0)
                        {
                            nErrPos = 13;
                            decCal = GridCalc_OuterCalc(nX, nY, nCalcCount - 1, 0);

                            //計算値の格納
                            nOutX = m_cGridData.lstCalc[nCalcCount - 1].nOutX;
                            nOutY = m_cGridData.lstCalc[nCalcCount - 1].nOutY;
                            // An output coordinate of 0 means the same column or row as the source
                            // cell.
                            if (nOutX == 0) { nOutX = nX; }
                            if (nOutY == 0) { nOutY = nY; }
                            SetCell_ValueNumber(nOutX, nOutY, decCal);
                            // When the output cell is itself a source for other calculations, it
                            // becomes the calculation target so the recursive call passes the
                            // check above.
                            if (m_cGridData.lstGyo[nOutY].lstCell[nOutX].strCalcId.Length > 0)
                            {   //結果格納したセルも被参照の場合計算は別関数(再帰と変わらない)
                                m_nCalcTargetX = nOutX;
                                m_nCalcTargetY = nOutY;
                                GridCalc_CalcDisp(nOutX, nOutY);
                            }


                        }
                    }
                }
                else
                {
                    //ループ変更時
                    //eCalcKindがtrueに対応していないので変倍
                    nErrPos = 21;
                    int nCalcCount2 = m_cGridData.lstCalc.Count;

                    for (nCalcCount = 0; nCalcCount < nCalcCount2; nCalcCount++)
                    {
                        nOutX = m_cGridData.lstCalc[nCalcCount].nOutX;
                        nOutY = m_cGridData.lstCalc[nCalcCount].nOutY;

                        nErrPos = 22;
                        // Both coordinates set: a single output cell, written only when its row
                        // lies inside nYstart..nYend.
                        if (nOutX > 0 && nOutY > 0)
                        {
                            if (nOutY >= nYstart && nOutY <= nYend)
                            {
                                decCal = GridCalc_OuterCalc(nX, nY, nCalcCount, 0);
                                SetCell_ValueNumber(nOutX, nOutY, decCal);
                            }
                        }

                        nErrPos = 23;
                        // Column 0: the calculation runs for each column from 1 to nXCount - 1,
                        // reading row nY and writing row nOutY.
                        if (nOutX == 0 && nOutY > 0)
                        {
                            if (nOutY >= nYstart && nOutY <= nYend)
                            {
                                for (int i = 1; i < m_cGridData.nXCount; i++)
                                {
                                    decCal = GridCalc_OuterCalc(i, nY, nCalcCount, 0);
                                    SetCell_ValueNumber(i, nOutY, decCal);
                                }
                            }
                        }

                        nErrPos = 24;
                        // Row 0: it runs for rows nYstart up to nYend - 1 in column nX, writing
                        // column nOutX of the same row.
                        if (nOutX > 0 && nOutY == 0)
                        {
                            for (int i = nYstart; i < nYend; i++)
                            {
                                decCal = GridCalc_OuterCalc(nX, i, nCalcCount, 0);
                                SetCell_ValueNumber(nOutX, i, decCal);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                bRet = false;
                // nErrPos shows which step failed: 11 to 13 for the single-cell path, 21 to 24 for
                // the full loop.
                MessageBox.Show("FcGrid計算ERR1" + " [ " + nErrPos.ToString() + " ]" + e.Message);
                bRet = false;
                ErrLog("FcGrid計算ERR1" + " [ " + nErrPos.ToString() + " ]" + e.Message);
            }
        }
    }
}
