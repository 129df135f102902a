/*
 * Private helpers of the FcGrid control that turn the grid settings in m_cGridData into pixel
 * sizes, check and format cell values, place joined cells against the drawn range, and set the
 * scroll bars. Grid ranges are kept as Rectangles whose X and Y hold the first column and row and
 * whose Width and Height hold the last ones, not a size. Column widths are summed per cell with
 * the line width and both margins, and the sum is written into the shared m_sizeCellPlus.Width.
 * Row sums only read m_sizeCellPlus.Height, so they depend on whatever value was last stored
 * there. The join helpers read m_rectXY_Full and m_rectXY_Disp, return false while m_rectXY_Full.X
 * is -1, and look up a cell's group in lstJoinGroup at its group number minus one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DorvoZa;
using FcDate;


namespace DorvoZa.Control
{
    public partial class FcGrid : UserControl
    {
        // 非公開メンバー関数

        // 範囲取得関数
        private bool fuc_GetArea(eGridArea eArea , out Rectangle rectArea , out Rectangle rectDammyArea)
        {
            bool bIsOk = new bool();
            bIsOk = true;

            //初期化/////////////////////////
            rectArea = new Rectangle(0, 0, 0, 0);
            // rectDammyArea stays at -1 on every side unless AllHead is asked for, and rectArea
            // stays all zero for any eArea value not handled below.
            rectDammyArea = new Rectangle(-1, -1, -1, -1);
            /////////////////////////////////

            //eAreaチェック
            if(eArea == eGridArea.Full )
            {
                // Width and Height are the last column and row index, so a grid of 10 columns
                // gives Width 9, not a width of 10.
                rectArea.Height = m_cGridData.nYCount - 1 ;
                rectArea.Width = m_cGridData.nXCount - 1 ;
            }

            if(eArea == eGridArea.Data )
            {
                // The data part starts at column 1 and row 1, which leaves out the header row and
                // header column at index 0.
                rectArea.Y = 1 ;
                rectArea.X = 1 ;
                rectArea.Height = m_cGridData.nYCount - 1 ;
                rectArea.Width = m_cGridData.nXCount - 1 ;
            }

            if(eArea == eGridArea.AllHead )
            {
                rectArea.Height = m_cGridData.nYCount - 1 ;
                rectArea.Width = m_cGridData.nXCount - 1 ;
                // AllHead returns two ranges: the whole grid in rectArea and the data part from
                // (1,1) in rectDammyArea. The header cells are the ones inside the first range but
                // outside the second.
                rectDammyArea.Y = 1 ;
                rectDammyArea.X = 1 ;
                rectDammyArea.Height = m_cGridData.nYCount - 1 ;
                rectDammyArea.Width = m_cGridData.nXCount - 1 ;
            }

            if(eArea == eGridArea.TopHead )
            {
                // TopHead is row 0 alone (last row 0), across every column.
                rectArea.Height = 0 ;
                rectArea.Width = m_cGridData.nXCount - 1 ;
            }

            if(eArea == eGridArea.LeftHead )
            {
                // LeftHead is column 0 alone (last column 0), down every row.
                rectArea.Height = m_cGridData.nYCount - 1 ;
                rectArea.Width = 0 ;
            }

            // The result is always true, so callers get their answer only from the two out
            // rectangles.
            return true;
        }

        // ピクセル値変換関数
        private bool fuc_GetPixels( ref string[] strFormatLength , bool bX )
        {
            // The width and height of one "A" in the grid's default font are the unit for sizes
            // given in characters. The 300 by 300 bitmap only supplies a Graphics to measure on,
            // and it is disposed right after the measurement.
            Font Fnt = new Font( m_cGridData.strDefFontName, m_cGridData.nDefFontSize, m_cGridData.eDefFontStyle );
            Bitmap img = new Bitmap( 300, 300 );
            Graphics g = Graphics.FromImage( img );

            Size size = TextRenderer.MeasureText( g, "A" , Fnt );
            g.Dispose();
            img.Dispose();
            Fnt.Dispose();
           
            //文字→ピクセル値に変換
            int LengthV;

            for (int item = 0; item < strFormatLength.Length; item++)
            {
                // An entry that does not parse becomes 0. Every entry is therefore written back as
                // a plain integer string, even when no conversion applies to it.
                int.TryParse( strFormatLength[item] , out LengthV );
                // Entry 0 with the value 0 is left at 0, so a zero-width header keeps no padding.
                // Every other entry is converted even when it is 0, so a 0 in a later column
                // becomes 6 pixels wide, or 3 pixels high.
                if (item > 0 || ( item == 0 && LengthV != 0 ) )
                {
                    // Any width unit other than Characters keeps the parsed number as pixels.
                    if (m_cGridData.eWidthUnit == eWidthUnit.Characters)
                    {
                        // A width is half a character width per unit plus 6, using integer
                        // division. For example, size.Width 9 and 5 characters give 9*5/2+6 = 22+6
                        // = 28 pixels.
                        if (bX) LengthV = size.Width * LengthV / 2 + 6;
                        // A height is one text line per unit plus 3. For example, size.Height 15
                        // and 1 line give 18 pixels.
                        if (!bX)LengthV = size.Height * LengthV + 3;
                    }
                }

                // The array is rewritten in place, and the caller reads the pixel values back from
                // that same array.
                strFormatLength[item] = LengthV.ToString();
            }

            return true;
        }

        // ピクセル値変換関数
        private bool fuc_GetPixelSolo()
        {
            Font Fnt = new Font(m_cGridData.strDefFontName, m_cGridData.nDefFontSize, m_cGridData.eDefFontStyle);
            Bitmap img = new Bitmap(300, 300);
            Graphics g = Graphics.FromImage(img);

            Size size = TextRenderer.MeasureText(g, "A", Fnt);
            g.Dispose();
            img.Dispose();
            Fnt.Dispose();

            // This is one row height in pixels: the text height plus 3, the same value
            // fuc_GetPixels gives for a height of 1 line.
            m_nCellSoloY = size.Height + 3;

            return true;
        }

        // 横軸方向の再描画を行う基点
        private int fuc_GetScrollDirectModX()
        {
            // The method sums pixel widths from the right end of the grid to count how many
            // trailing columns fit beside the header and fixed columns in m_rectPX_Disp.Width, and
            // it returns that count minus one. Example: the display is 300 wide, the header is 45,
            // there are no fixed columns, and columns 1 to 4 are each 100 wide with line and
            // margins. Column 4 brings the sum to 145 and column 3 to 245; column 2 brings it to
            // 345 > 300, so 2 columns fit and 1 is returned.
            int nWidth, j,nRetVal;
            bool bRetVal = new bool();
            bRetVal = true;

            nWidth = 0;
            nRetVal = 0;

            //編集モード時には再描画不可
            if (m_eSelectMode == eSelectMode.Edit) return 0;

            //ピクセル単位でセルの幅を取得するよ
            if (m_cGridData.lstXWidth[0] > 0)
            {
                // A column's pixel width is its lstXWidth plus the line width and its own left and
                // right margins. The extra part is left in m_sizeCellPlus.Width for other code to
                // read.
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];
                nWidth = m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
            }

            // Fixed columns 1 to nFrameFixedX are counted first, so their width is taken out of
            // the space before the trailing columns are tried.
            for (j = 1; j <= m_cGridData.nFrameFixedX; j++)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                nWidth += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;

            }


            // The walk goes backwards from the last column and stops at the first column that
            // pushes the sum past the display width.
            for (j = m_cGridData.nXCount - 1; j >= 1; j-- )
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                nWidth += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;

                if (m_rectPX_Disp.Width < nWidth)
                {
                    // If even the last column does not fit, this returns -1.
                    return nRetVal - 1;
                }

                nRetVal++;
            }

            // The method returns 0 when every column fits, just as it does in edit mode.
            return 0;
        }

        // 縦軸方向の再描画を行う基点
        private int fuc_GetScrollDirectModY()
        {
            // This is the same walk as fuc_GetScrollDirectModX, done over rows against
            // m_rectPX_Disp.Height.
            int nHeight, j, nRetVal;
            bool bRetVal = new bool();
            bRetVal = true;

            nHeight = 0;
            nRetVal = 0;

            //編集モード時には再描画不可
            if (m_eSelectMode == eSelectMode.Edit) return 0;

            //ピクセル単位でセルの高さを取得するよ
            if (m_cGridData.lstYHeight[0] > 0)
            {
                // Row heights add m_sizeCellPlus.Height, which this method never sets, so that
                // value has to be filled in before the call.
                nHeight = m_cGridData.lstYHeight[0] + m_sizeCellPlus.Height;
            }

            for (j = 1; j <= m_cGridData.nFrameFixedY; j++)
            {
                nHeight += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
            }


            // The method counts trailing rows that fit and returns that count minus one. It gives
            // -1 if the last row alone does not fit, and 0 when every row fits.
            for (j = m_cGridData.nYCount - 1; j >= 1; j--)
            {
                nHeight += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;

                if (m_rectPX_Disp.Height < nHeight)
                {
                    return nRetVal - 1;
                }

                nRetVal++;
            }

            return 0;
        }

        // 入力データ検証処理
        private bool fuc_IsValidate(int X, int Y)
        {
            bool bRetVal;
            int nData;
            decimal nDataDeci;
            DateTime? dtData;
            bool bRetVal_RTN = new bool();
            bRetVal_RTN = true;

            // Column X indexes lstCell and row Y indexes lstGyo. Every enabled rule is checked,
            // and any failure makes the result false without stopping the later checks.
            bRetVal = true;

            //NullCheck///
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateNotNull) && (m_cGridData.lstGyo[Y].bUsed))
            {
                // A non-number cell is missing when its text is empty. A Number cell also counts
                // as missing when it is "0", so a required number has to be non-zero. Rows whose
                // bUsed is false skip this rule.
                if ((m_cGridData.getDataStyle(X, Y) != eDataStyle.Number) && (m_cGridData.lstGyo[Y].lstCell[X].strCellData.Length == 0)) bRetVal = false;
                if ((m_cGridData.getDataStyle(X, Y) == eDataStyle.Number) && ((m_cGridData.lstGyo[Y].lstCell[X].strCellData == "0") || (m_cGridData.lstGyo[Y].lstCell[X].strCellData == ""))) bRetVal = false;
            }
            ////////////

            //文字列MAX指定///////////
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateMaxLength) && (m_cGridData.getDataStyle(X, Y) == eDataStyle.Text))
            {
                // The length limit applies only to Text cells, and it is checked even in rows
                // whose bUsed is false.
                if (m_cGridData.lstGyo[Y].lstCell[X].strCellData.Length > m_cGridData.lstGyo[Y].lstCell[X].nValidateMaxLength) bRetVal = false;
            }
            //////////////////////////

            //日付NullCheck
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateDatetime) && (m_cGridData.getDataStyle(X, Y) == eDataStyle.Date) && (m_cGridData.lstGyo[Y].bUsed))
            {
                // The date presence test reads the displayed text strCellDispData, not the stored
                // strCellData.
                if (m_cGridData.lstGyo[Y].lstCell[X].strCellDispData.Length == 0) bRetVal = false;
            }
            ////////////

            //範囲指定(INT)///////////
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_int) && (m_cGridData.getDataStyle(X, Y) == eDataStyle.Number) && (m_cGridData.lstGyo[Y].bUsed))
            {
                // A value that does not parse becomes 0 and is range-checked as 0, so an empty
                // cell fails a range of 1 to 10.
                int.TryParse(m_cGridData.lstGyo[Y].lstCell[X].strCellData, out nData);
                // Index 0 holds the lower bound and index 1 the upper bound, and both bounds are
                // inclusive.
                if ((m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_int[0] > nData) || (m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_int[1] < nData)) bRetVal = false;
            }
            //////////////////////////

            //範囲指定(decimal)///////////
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_decimal) && (m_cGridData.getDataStyle(X, Y) == eDataStyle.Number) && (m_cGridData.lstGyo[Y].bUsed))
            {
                // This is the same check as the int range, but the value is parsed as decimal, so
                // a value such as 2.5 is compared without rounding.
                decimal.TryParse(m_cGridData.lstGyo[Y].lstCell[X].strCellData, out nDataDeci);
                if ((m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_decimal[0] > nDataDeci) || (m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_decimal[1] < nDataDeci)) bRetVal = false;
            }
            //////////////////////////

            //範囲指定(datetime)///////////
            if ((m_cGridData.lstGyo[Y].lstCell[X].bIsValidateRange_datetime) && (m_cGridData.getDataStyle(X, Y) == eDataStyle.Date) && (m_cGridData.lstGyo[Y].bUsed))
            {
                // An empty or unreadable date gives null, which compares false and so passes.
                dtData = fuc_stringToDatetimeQ(m_cGridData.lstGyo[Y].lstCell[X].strCellData);
                if ((m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_datetime[0] > dtData) || (m_cGridData.lstGyo[Y].lstCell[X].nValidateRange_datetime[1] < dtData)) bRetVal = false;
            }
            //////////////////////////

            return bRetVal;
        }



        /*== 数字のサンプルデータで表示データ作成処理 ==================================================*/
        private void fuc_NumberSampleText(FcGridData.FcGridCell cCell, decimal nData)
        {
            int Hit, inpHit;
            string strData;
            long nDataBuf;
            string strMyStyle;

            string strDataLeftBuf;
            string LeftStrBuf;
            string RightStrBuf;
            string LeftInpStrBuf;
            string RightInpStrBuf;

            strData = string.Empty;
            nDataBuf = 0;
            strMyStyle = string.Empty;

            strDataLeftBuf = string.Empty;
            LeftStrBuf = string.Empty;
            RightStrBuf = string.Empty;
            LeftInpStrBuf = string.Empty;
            RightInpStrBuf = string.Empty;
            
            string strDataBuf;
            bool MinusFlg;

            int nRecRate;
            int i;
            decimal nDataOrg;
            bool bRetVal_RTN = new bool();
            bRetVal_RTN = true;


            RightStrBuf = string.Empty;           

            // The method builds the display text of a number cell. It formats the integer part
            // with the integer part of strCustomFormat, cuts or pads the fraction to the format's
            // fraction, then adds zero hiding, the currency mark, brackets and the minus sign in
            // that order. Example: -1234 with "#,##0", Money, brackets "(" and ")" and Sign gives
            // "-(\1,234)".
            strDataBuf = nData.ToString();
            MinusFlg = false;
            nDataOrg = nData;

            //マィナス符号の有無チェック マィナスの場合は除去して無い場合は０を埋める
            if (nData < 0) { MinusFlg = true; nData *= -1; }
            // Digits are handled without their sign, and nData is made positive for the fraction
            // arithmetic further down. MinusFlg carries the sign to the end of the method.
            strDataBuf = strDataBuf.Replace("-", "");

            if (strDataBuf == string.Empty)
            {
                if ( (cCell.strBracketsLeft.Length + cCell.strBracketsRight.Length) > 0)
                {
                    if (cCell.bZeroDispFlg == true  &&  cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.Money　) cCell.strCellDispData = cCell.strBracketsLeft + "\\0" + cCell.strBracketsRight;
                    if (cCell.bZeroDispFlg == true  &&  cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.MonjyTuki) cCell.strCellDispData = cCell.strBracketsLeft + "0 円" + cCell.strBracketsRight;
                    if (cCell.bZeroDispFlg == true) cCell.strCellDispData = cCell.strBracketsLeft + "0" + cCell.strBracketsRight;
                }
                else
                {
                    if (cCell.bZeroDispFlg == true && cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.Money) cCell.strCellDispData = "\\0";
                    if (cCell.bZeroDispFlg == true && cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.MonjyTuki) cCell.strCellDispData = cCell.strCellDispData = "0 円";
                    if (cCell.bZeroDispFlg == true) cCell.strCellDispData = "0";
                }

                if (cCell.bZeroDispFlg == false && cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.Money) cCell.strCellDispData = "\\";
                if (cCell.bZeroDispFlg == false && cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.MonjyTuki) cCell.strCellDispData = " 円";
                if (cCell.bZeroDispFlg == false) cCell.strCellDispData = "";

            }

            //小数点の位置を探す
            Hit = strDataBuf.IndexOf(".");

            //小数点以下を切り出す
            if (Hit >= 0)
            {
                // RightStrBuf keeps the fraction with its leading point, and strDataBuf keeps only
                // the integer digits. For example, 1234.5678 gives ".5678" and "1234".
                RightStrBuf = strDataBuf.Substring(Hit);
                RightStrBuf = RightStrBuf.Replace(",", "");
                RightStrBuf = RightStrBuf.Replace(".", "");
                RightStrBuf = "." + RightStrBuf;

                //小数点以下を除去する
                strDataBuf = strDataBuf.Substring(0, Hit);
            }

            //入力用に作成済小数点位置を探す
            inpHit = cCell.strCustomFormat.IndexOf(".");

            //入力用整数部プラスカンマを切り出す
            if (inpHit > 0)
            {
                RightInpStrBuf = cCell.strCustomFormat.Substring(0, inpHit).Replace(",", "");
            }
            else
            {
                RightInpStrBuf = cCell.strCustomFormat.Replace(",", "");
            }

            //カンマを正の値に変換する
            long.TryParse(strDataBuf,out nDataBuf);

            //体裁の文字列比較 小数点以下有無知る
            inpHit = cCell.strCustomFormat.IndexOf(".");

            //体裁を整数と小数点以下に分ける
            if (inpHit > 0)
            {

                //スタイル整数部切出し
                LeftInpStrBuf = cCell.strCustomFormat.Substring(0, inpHit);

                //スタイル小数点切出し
                RightInpStrBuf = cCell.strCustomFormat.Substring(inpHit);

                //データ整数部切出し
                LeftStrBuf = nDataBuf.ToString(LeftInpStrBuf);

                //チェック合体済文字列に整数部をコピー（代理用）
                strMyStyle = LeftStrBuf;

                //数値が０の時の処理
                if (strMyStyle == "" && strDataBuf == "" && Hit == 0) strMyStyle = "0";
                // A format such as "#,###" turns 0 into an empty string, so a value below 1 gets
                // its "0" back here. For example, 0.5 with "#,###.##" gives "" and then "0", and
                // the fraction makes it "0.5". When the value has more fraction digits than the
                // format, the extra digits are cut, not rounded: 1234.5678 with "#,##0.00" gives
                // "1,234.56".
                if (strMyStyle == "" && strDataBuf == "0" && Hit == 1) strMyStyle = "0";

                //長さ判定 小数点以下は全部出すので、同じ長ければそのまま出力する
                if (RightStrBuf.Length > RightInpStrBuf.Length)
                {
                    //もし、文字数が合わなかったら切る
                    strMyStyle += RightStrBuf.Substring(0, RightInpStrBuf.Length);
                }
                else
                {
                    //作成済小数点を再検索
                    RightInpStrBuf = cCell.strCustomFormat.Substring(inpHit + 1);

                    //桁数制限指定を表す""#"を""にして返す
                    RightInpStrBuf = RightInpStrBuf.Replace("#", "");

                    //小数点以下が人力必須になっている時
                    if (RightInpStrBuf.Length > 0)
                    {
                        //存在数を調べて格納
                        nRecRate = RightInpStrBuf.Length;

                        //雑な数式何になるけど、わからないので力技
                        nData = nData % 1;
                        //１０倍を入力したい桁数分繰り返して作る
                        for (i = 0; i < nRecRate; i++)
                        {
                            // The fraction is scaled to an integer with as many digits as the
                            // format has non-# fraction characters. For example, 12.5 with "0.000"
                            // gives 0.5*10*10*10 = 500.0, which formats with "000" to "500", for
                            // "12.500". Likewise 5 with "0.00" gives "5.00".
                            nData = nData * 10;
                        }

                        //ほぼ最終段階 小数点以下値データを体裁にそって作成する
                        strMyStyle += "." + nData.ToString( RightInpStrBuf );
                    }
                    else
                    {
                        //もしも必須じゃなかったら何もしない
                        strMyStyle += RightStrBuf;
                    }
                }
            }
            else
            {
                //小数点が無い時は問答無用でここに直行
                LeftStrBuf = nDataBuf.ToString(cCell.strCustomFormat);
                // With no point in the format, or a point at its very start, only the integer part
                // is shown. The fraction is dropped without rounding, so 12.9 with "#,##0" gives
                // "12".
                strMyStyle = LeftStrBuf;
            }

            // ０の時の引き続きの処理        
            if (strMyStyle == "" && strDataBuf == "0" ) strMyStyle = "0";

            //ゼロ表示可＋strが空の場合に０をセット
            if (cCell.bZeroDispFlg && strMyStyle == string.Empty) strMyStyle += "0";

            //０非表示指定の時の処理する
            if (cCell.bZeroDispFlg == false)
            {
                decimal dda;
                decimal.TryParse(strMyStyle ,out dda);
                
                    // With zero display off, any text that reads as 0 after formatting, such as
                    // "0.00", is cleared here. A Money cell then shows only the mark.
                    if (dda == 0)
                    {
                        strMyStyle = "";
                    }
            }

            //円・￥指定の時の処理する
            if (cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.Money) strMyStyle = "\\" + strMyStyle;
            // The currency mark goes inside the brackets: the backslash comes before the number,
            // and " 円" comes after it.
            if (cCell.eMoneyDispFlg == FcNumber.eMoneyDisp.MonjyTuki ) strMyStyle = strMyStyle + " 円";

            //カッコ入れる
            if (nDataOrg != 0)
            {
                // Brackets are added around any non-zero value. Around zero they are added only
                // when zero display is on, so a hidden zero stays free of brackets.
                if (cCell.strBracketsLeft.Length > 0) strMyStyle = cCell.strBracketsLeft + strMyStyle;
                if (cCell.strBracketsRight.Length > 0) strMyStyle = strMyStyle + cCell.strBracketsRight;
            }
            else
            {
                if ((cCell.strBracketsLeft.Length > 0) && (cCell.bZeroDispFlg)) strMyStyle = cCell.strBracketsLeft + strMyStyle;
                if ((cCell.strBracketsRight.Length > 0) && (cCell.bZeroDispFlg)) strMyStyle = strMyStyle + cCell.strBracketsRight;
            }

            //マィナス符号指定の時の処理///////////////
            switch (cCell.eMinusSymbol)
            {
                case FcNumber.eMinusSymbol.Sign:

                    // The sign goes outside both the brackets and the currency mark. Any
                    // eMinusSymbol value not listed here adds no mark.
                    if (MinusFlg) strMyStyle = "-" + strMyStyle;

                    break;

                case FcNumber.eMinusSymbol.UpSanKaku:

                    if (MinusFlg) strMyStyle = "▲" + strMyStyle;

                    break;
            }
            ///////////////////////


            //マィナス着色指定の時の処理///////////////
            switch (cCell.eMinusColor)
            {
                case FcNumber.eMinusColor.Black:

                    // Only negative values set the fore color, so a positive value leaves
                    // clCellForeColor as it already was.
                    if (MinusFlg) cCell.clCellForeColor = Color.Black;

                    break;

                case FcNumber.eMinusColor.Red:

                    if (MinusFlg) cCell.clCellForeColor = Color.Red;

                    break;
            }
            ///////////////////////


            //文字列代入
            cCell.strCellDispData = strMyStyle;

            return;
        }

        /*== 日付のサンプルデータで表示データ作成処理 ==================================================*/
        private void fuc_DateSampleText(FcGridData.FcGridCell cCell, DateTime? dtData)
        {
            // Seireki starts outside the range 0 to 4 that is accepted after the era conversion
            // below.
            int Seireki = -1;

            // A null date clears the display text and stops here.
            if (!dtData.HasValue)
            {
                //ヌルだから終わり
                cCell.strCellDispData = "";
                return;

            }
            string _DateFromat = string.Empty;
            String[] _DateStyle = new String[20];
            int _DateStyleIndex;

            string Format_buf;
            int yyyy,yy,jj,MM,dd,HH,hh,mm,ss;
            int Hizuke,JikanLine;
            string ToriatuJisi;
            int SeirekiIndex;

            bool bRetVal_RTN = new bool();
            bRetVal_RTN = true;

            _DateFromat = "YYYY/MM/dd";

            // There are twenty built-in patterns, picked by the numeric value of eDateFromat, so
            // the enum order must match this table. Tokens: YYYY year, yy two-digit year, jj year,
            // MM month, dd day, NG era name, HH 24-hour, hh 12-hour, mm minute, ss second, tt
            // AM/PM marker, and WWW and w weekday.
            _DateStyle[0] =  "YYYY/MM/dd";      
            _DateStyle[1] =  "YYYY年MM月dd日";   
            _DateStyle[2] =  "NG jj/MM/dd";     
            _DateStyle[3] =  "NG jj年MM月dd日";  
            _DateStyle[4] =  "YYYY/MM";         
            _DateStyle[5] =  "YYYY年MM月";      
            _DateStyle[6] =  "NG jj/MM";        
            _DateStyle[7] =  "NG jj年MM月";     
            _DateStyle[8] =  "YYYY";            
            _DateStyle[9] =  "YYYY年";          
            _DateStyle[10] = "NG jj";           
            _DateStyle[11] = "NG jj年";         
            _DateStyle[12] = "NG jj年MM月dd日 (WWW)";  
            _DateStyle[13] = "NG jj年MM月dd日 (w)";    
            _DateStyle[14] = "YYYY/MM/dd HH:mm:ss";    
            _DateStyle[15] = "YYYY年MM月dd日 HH時mm分ss秒";
            _DateStyle[16] = "NG jj/MM/dd tt hh:mm:ss";
            _DateStyle[17] = "NG jj年MM月dd日 tt hh時mm分ss秒";
            _DateStyle[18] = "tt hh:mm:ss";
            _DateStyle[19] = "tt hh時mm分ss秒";

            _DateStyleIndex = (int)cCell.eDateFromat;

            // A value outside 0 to 19 uses the cell's own strCustomFormat as the pattern.
            if (_DateStyleIndex >= 0 && _DateStyleIndex <= 19)
            {
                _DateFromat = _DateStyle[_DateStyleIndex];
            }
            else
            {
                _DateFromat = cCell.strCustomFormat;
            }

            ToriatuJisi = dtData.Value.ToString();
            // The date and time are packed as year*10000+month*100+day and
            // hour*10000+minute*100+second, so 13:05:09 gives JikanLine 130509. They are split
            // back with / and % below.
            Hizuke = (dtData.Value.Year * 10000) + (dtData.Value.Month * 100) + dtData.Value.Day;
            JikanLine = (dtData.Value.Hour * 10000) + (dtData.Value.Minute * 100) + dtData.Value.Second;

            //和暦指定が含まれていたら置き換え処理
            if (_DateFromat.IndexOf("NG") >= 0 || _DateFromat.IndexOf("n") >= 0 || _DateFromat.IndexOf("g") >= 0)
            {
                // Any "NG", "n" or "g" in the pattern turns on era conversion, but only "NG" is
                // replaced further down. Hizuke and Seireki go to FcPriCom.xml_SeiToWa by
                // reference, and the values it leaves in them are what the rest of the method
                // uses.
                FcPriCom.xml_SeiToWa(ref Hizuke, ref Seireki);

                // If the era index is outside 0 to 4 or Hizuke is 0, the date is taken from
                // FcPriCom.GetNowDate() and converted again. The text then shows that date rather
                // than dtData's date.
                if ((Seireki < 0) || (Seireki > 4) || ( Hizuke == 0 ))
                {
                    //For和暦指定が間違ってるから現物を表示する
                    Hizuke = FcPriCom.GetNowDate();

                    FcPriCom.xml_SeiToWa(ref Hizuke, ref Seireki);
                }

                // Seireki indexes the era name tables. Any eNengoSelect value not listed leaves
                // "NG" in the text.
                switch (cCell.eNengoSelect)
                {
                    // Nomal shows the long name, as the FcDate editor does.
                    case FcDate.eNengoSelect.Nomal:
                    case FcDate.eNengoSelect.LongName:

                        _DateFromat = _DateFromat.Replace("NG", FcPriCom.m_strNengoName[Seireki]);

                        break;

                    case FcDate.eNengoSelect.ShortCut:

                        _DateFromat = _DateFromat.Replace("NG", FcPriCom.m_strNengoShortName[Seireki]);

                        break;

                    case FcDate.eNengoSelect.Symbol:

                        _DateFromat = _DateFromat.Replace("NG", FcPriCom.m_strNengoSymbolName[Seireki]);

                        break;
                }
            }

            // yyyy and jj both take the leading digits of Hizuke, so after era conversion "YYYY"
            // shows the same number as "jj". Without conversion, "jj" shows the full year, because
            // ToString("00") never cuts digits.
            yyyy = Hizuke / 10000;
            yy = yyyy % 100;
            jj = Hizuke / 10000;
            MM = (Hizuke % 10000) / 100;
            dd = Hizuke % 100;

            HH = JikanLine / 10000;
            hh = HH;
            // hh is the 12-hour value: 13 becomes 1, and both 0 and 12 give 0.
            if (hh >= 12)  hh = hh - 12;
            mm = (JikanLine % 10000) / 100;
            ss = JikanLine % 100;


            //文字から文字に訂正****************************************************************
            _DateFromat = _DateFromat.Replace("YYYY", yyyy.ToString("0000"));
            // Replace is case-sensitive, so "MM" (month) and "mm" (minute), and "HH" and "hh",
            // stay apart. The digits put in by one step contain no letters, so later tokens cannot
            // match them.
            _DateFromat = _DateFromat.Replace("yy", yy.ToString("00"));
            _DateFromat = _DateFromat.Replace("jj", jj.ToString("00"));
            _DateFromat = _DateFromat.Replace("MM", MM.ToString("00"));
            _DateFromat = _DateFromat.Replace("dd", dd.ToString("00"));
            _DateFromat = _DateFromat.Replace("HH", HH.ToString("00"));
            _DateFromat = _DateFromat.Replace("hh", hh.ToString("00"));
            _DateFromat = _DateFromat.Replace("mm", mm.ToString("00"));
            _DateFromat = _DateFromat.Replace("ss", ss.ToString("00"));

            // "WWW" is replaced before "w" so the long form is not split. The weekday is that of
            // dtData.
            string strWeek = FcPriCom.GetWeekString((dtData.Value.Year * 10000) + (dtData.Value.Month * 100) + dtData.Value.Day);
            _DateFromat = _DateFromat.Replace("WWW", strWeek + "曜日");
            _DateFromat = _DateFromat.Replace("w", strWeek);

            // tt is filled after the digits are in place. For example, "tt hh:mm:ss" at 13:05:09
            // gives "PM 01:05:09" under Nomal or ENG.
            switch (cCell.eTimeZoneSelect)
            {
                case FcDate.eTimeZoneSelect.Nomal:
                case FcDate.eTimeZoneSelect.ENG:

                    // "tt" becomes the morning or afternoon marker by the hour; Nomal takes AM/PM,
                    // as the FcDate editor does. KokunaiOnly leaves "tt" in the text.
                    _DateFromat = _DateFromat.Replace("tt", (HH < 12) ? "AM" : "PM");

                    break;

                case FcDate.eTimeZoneSelect.JPN:

                    _DateFromat = _DateFromat.Replace("tt", (HH < 12) ? "午前" : "午後");

                    break;
            }
            //***********************************************************************************

            //文字列代入
            cCell.strCellDispData = _DateFromat;

            return;
        }


        /*== 日付チェック処理文字列を日付変数に ==================================================*/
        /// <summary>
        /// 書式設定された文字列を日付に変換して返す
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        private DateTime? fuc_stringToDatetimeQ(string strDate)
        {
            // Digit strings are parsed by length: 8 as year, month and day (split 4-2-2 with
            // slashes), 6 as hour, minute and second on a fixed day, and 14 as both. Any other
            // length, 7 included, gives null.
            DateTime? date = null;  // 日付
                try
                {
                    switch(strDate.Length)
                    {
                        case 8:

                            strDate = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2);
                            date = DateTime.Parse(strDate);

                            break;
                        case 6:

                            strDate = strDate.Substring(0, 2) + ":" + strDate.Substring(2, 2) + ":" + strDate.Substring(4, 2);
                            date = DateTime.Parse("1900/01/01 " + strDate);

                            break;

                        case 14:

                            strDate = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2) + " " 
                                + strDate.Substring(8, 2) + ":" + strDate.Substring(10, 2) + ":" + strDate.Substring(12, 2);
                            date = DateTime.Parse(strDate);

                            break;

                        case 7:

                            break;
                    }


                }
                catch
                {
                    // A parse failure, a short substring or a null strDate all end here and give
                    // null, so no exception reaches the caller.
                    date = null;
                }

            return date;
        }

        // ジョイントセルの連結確認と連結サイズの取得処理***************************************************
        private bool fuc_GetJointRect(out Rectangle rectXY, out Rectangle rectPX, out Size sizeJoinPX, int nPosX, int nPosY)
        {
            int j,i;
            bool bRetVal = new bool();
            bRetVal = true;

            //=================================================

            rectXY = new Rectangle(0, 0, 0, 0);
            rectPX = new Rectangle(0, 0, 0, 0);
            sizeJoinPX = new Size(0, 0);

            // For a joined cell, this finds the group's cell range rectXY, its on-screen edges
            // rectPX and its full pixel size sizeJoinPX. rectPX.X is the group's left edge in
            // pixels, and rectPX.Width is its right edge, both measured from the control's left
            // side; Y and Height work the same way.
            if (m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo == 0)
            {
                // A cell outside any join group returns false, with all three outputs left at
                // zero.
                return false;
            }
            else
            {
                //1.基点セルの特定を行う ＜-----この段階では固定列か固定行は判らん
                rectXY = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1];

                //描画状態チェック ->　本処理後 
                if (m_rectXY_Full.X == -1) return false;

                // X座標軸　とりあえず必ず存在する　．．．多分ね

                if (m_cGridData.lstXWidth[0] > 0)
                {
                    m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];

                    if (rectXY.X > 0)
                    {
                        // Column 0's width moves the left edge only when the group starts after
                        // column 0, but it always counts toward the right edge.
                        rectPX.X += m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
                    }
                    rectPX.Width += m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
                }


                if (m_cGridData.nFrameFixedX > 0)
                {
                    for (j = 1; j <= m_cGridData.nFrameFixedX; j++)
                    {
                        m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];

                        // Fixed columns before the group's first column move its left edge, and
                        // fixed columns up to its last column move its right edge.
                        if (j < rectXY.X)
                        {
                            rectPX.X += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                        }

                        if (j <= rectXY.Width)
                        {
                            rectPX.Width += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                        }
                    }
                }

                //other
                for (j = m_rectXY_Full.X; j <= rectXY.Width; j++)
                {
                    // Scrolled columns are counted from the first drawn column m_rectXY_Full.X, so
                    // columns scrolled off to the left take no space. Example: column 0 is 45
                    // wide, there are no fixed columns, drawing starts at column 3, and the group
                    // spans columns 4 to 5, each 65 wide. The left edge is 45+65 = 110 and the
                    // right edge is 45+65+65+65 = 240.
                    m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];

                    if (j < rectXY.X)
                    {
                        rectPX.X += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                    }

                    rectPX.Width += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                }


                // Y座標軸

                if (m_cGridData.lstYHeight[0] > 0)
                {
                    if (rectXY.Y > 0)
                    {
                        // Rows follow the same rules, using m_sizeCellPlus.Height, which this
                        // method does not set.
                        rectPX.Y += m_cGridData.lstYHeight[0] + m_sizeCellPlus.Height;
                    }

                    rectPX.Height += m_cGridData.lstYHeight[0] + m_sizeCellPlus.Height;
                }


                if (m_cGridData.nFrameFixedY > 0)
                {
                    for (j = 1; j <= m_cGridData.nFrameFixedY; j++)
                    {

                        if (j < rectXY.Y)
                        {
                            rectPX.Y += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                        }

                        if (j <= rectXY.Height)
                        {
                            rectPX.Height += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                        }
                    }
                }


                // other
                for (j = m_rectXY_Full.Y; j <= rectXY.Height; j++)
                {
                    if (j < rectXY.Y)
                    {
                        rectPX.Y += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                    }

                    rectPX.Height += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                }



                // join cellのサイズを求める
                for (j = rectXY.X ; j <= rectXY.Width; j++)
                {
                    // sizeJoinPX covers the whole group, including any part scrolled out of view.
                    // For example, columns 4 to 5 at 65 each give a width of 130.
                    m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];

                    sizeJoinPX.Width +=  m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                }

                // join cellのサイズを求める
                for (j = rectXY.Y ; j <= rectXY.Height; j++)
                {
                    sizeJoinPX.Height += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                }
            }



            // The result is true even when the group is only partly on screen.
            // fuc_GetJointCheckFull tells whether all of it is drawn.
            return true;
        }

                

        //============================================//
        //= ジョイントセル関係の関数

        // ジョイントセルの連結確認と連結が全部表示されているかの確認関数****************************
        private bool fuc_GetJointCheckFull(int nPosX, int nPosY)
        {

            Rectangle rectXY;
            bool bRetVal = new bool();
            bRetVal = true;

            //=================================================

            if (m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo == 0)
            {
                // A cell outside any join group counts as fully shown.
                return true;
            }
            else
            {
                //1.基点セルの特定を行う
                rectXY = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1];
                
                
                //描画状態チェック フル描画外の時はfalseを返す
                if (m_rectXY_Full.X == -1) return false;

                //フル描画範囲で無いときはチェックを抜ける
                if (m_rectXY_Full.X > rectXY.X || m_rectXY_Full.Width < rectXY.Width) return false;
                // The group has to lie inside m_rectXY_Full on all four sides. Ends are compared
                // with ends because Width and Height hold last indices.
                if (m_rectXY_Full.Y > rectXY.Y || m_rectXY_Full.Height < rectXY.Height) return false;

                return true;
            }
        }


        // ジョイントセルの切り取る座標寸法を取得**************************************************
        private bool fuc_GetJointCutSize( int nPosX , int nPosY ,out Size sizePX , out eJoinAngle eJoin )
        {
            int j ,i ,nFirstX, nLastX, nFirstY, nLastY;
            Rectangle rectXY;
            bool FirstXMinus, LastXMinus, FirstYMinus, LastYMinus;
            bool bRetVal = new bool();
            bRetVal = true;

            //================================================;

            nFirstX = 0;
            nLastX = 0;
            nFirstY = 0;
            nLastY = 0;
            rectXY = new Rectangle(0, 0, 0, 0);
            sizePX = new Size(0, 0);
            eJoin = eJoinAngle.Err;
            FirstXMinus = false;
            LastXMinus = false;
            FirstYMinus = false;
            LastYMinus = false;

            // The method works out which sides of the cell's join group fall outside the drawn
            // range m_rectXY_Full and names the result in eJoin. It then measures in sizePX only
            // the part of the group that is drawn.
            if (m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo == 0)
            {
                return false;
            }
            else
            {
                //描画状態チェック -> fuc_GetJointRect()の後なので必要ないかもしれない
                if (m_rectXY_Full.X == -1) return false;
                
                
                //1.基点セルの特定を行う
                rectXY = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1];

                // 1-2.角の種類から切る必要箇所をしていする
                if (m_rectXY_Full.X <= rectXY.X) FirstXMinus = true;
                // A ...Minus flag is true when that side of the group lies inside the drawn range,
                // so the group's own edge is on screen on that side.
                if (m_rectXY_Full.Width >= rectXY.Width) LastXMinus = true;
                if (m_rectXY_Full.Y <= rectXY.Y) FirstYMinus = true;
                if (m_rectXY_Full.Height >= rectXY.Height) LastYMinus = true;

                // A group that stays within the header column, or within the header row, is taken
                // as inside on both sides of that axis.
                if (rectXY.X == 0 && rectXY.Width == 0 ) { FirstXMinus = true; LastXMinus = true; }
                if (rectXY.Y == 0 && rectXY.Height == 0 ) { FirstYMinus = true; LastYMinus = true; }

                // A side that falls on a fixed column or row (1 to nFrameFixedX or nFrameFixedY)
                // counts as inside, since fixed lines are counted apart from the scrolled range.
                if (rectXY.X >= 1 && rectXY.X <= m_cGridData.nFrameFixedX) FirstXMinus = true;
                if (rectXY.Width >= 1 && rectXY.Width <= m_cGridData.nFrameFixedX) LastXMinus = true;
                if (rectXY.Y >= 1 && rectXY.Y <= m_cGridData.nFrameFixedY) FirstYMinus = true;
                if (rectXY.Height >= 1 && rectXY.Height <= m_cGridData.nFrameFixedY) LastYMinus = true;

                // eJoin names the sides that are cut: Top means only the top is outside, TopLeft
                // means the top and left are, and Full means no side is. A group cut on both ends
                // of one axis, or on three sides, matches none of these. It stays Err and the
                // method returns false.
                if (FirstYMinus && LastYMinus && FirstXMinus && LastXMinus) eJoin = eJoinAngle.Full;
                if (!FirstYMinus && LastYMinus && FirstXMinus && LastXMinus) eJoin = eJoinAngle.Top;
                if (FirstYMinus && !LastYMinus && FirstXMinus && LastXMinus) eJoin = eJoinAngle.Bottom;
                if (FirstYMinus && LastYMinus && !FirstXMinus && LastXMinus) eJoin = eJoinAngle.Left;
                if (FirstYMinus && LastYMinus && FirstXMinus && !LastXMinus) eJoin = eJoinAngle.Right;
                if (!FirstYMinus && LastYMinus && !FirstXMinus && LastXMinus) eJoin = eJoinAngle.TopLeft;
                if (!FirstYMinus && LastYMinus && FirstXMinus && !LastXMinus) eJoin = eJoinAngle.TopRight;
                if (FirstYMinus && !LastYMinus && !FirstXMinus && LastXMinus) eJoin = eJoinAngle.BottomLeft;
                if (FirstYMinus && !LastYMinus && FirstXMinus && !LastXMinus) eJoin = eJoinAngle.BottomRight;
                if (eJoin == eJoinAngle.Err) return false;

                // 星にX軸を求める
                if (FirstXMinus) nFirstX = rectXY.X;
                else             nFirstX = m_rectXY_Full.X;
                if (LastXMinus)  nLastX = rectXY.Width;
                else             nLastX = m_rectXY_Full.Width;

                // The width sums from the later of the group's and the drawn range's first columns
                // to the earlier of their last columns. Example: drawn columns 3 to 8, group
                // columns 2 to 4, no fixed columns. The left side is cut, so columns 3 and 4 are
                // summed, and eJoin is Left when both row ends are inside.
                for (j = nFirstX; j <= nLastX; j++)
                {
                    m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];

                    sizePX.Width += m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                }

                // 星にY軸を求める
                if (FirstYMinus)  nFirstY = rectXY.Y;
                else              nFirstY = m_rectXY_Full.Y;
                if (LastYMinus)  nLastY = rectXY.Height;
                else              nLastY = m_rectXY_Full.Height;

                // The height uses m_sizeCellPlus.Height as it was set elsewhere.
                for (j = nFirstY; j <= nLastY; j++)
                {
                    sizePX.Height += m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                }
                

            }

            return true;
        }

        //同じジョイント範囲が複数表示されていたらtrueを返す
        private bool fuc_CheckJointFullDisp( int nPosX , int nPosY , out eJoinAngle eJoin )
        {
            int j , i ,nFirstX, nLastX, nFirstY, nLastY;
            Rectangle rectXY;
            bool FirstXOver, LastXOver, FirstYOver, LastYOver;
            bool bRetVal = new bool();
            ////////////////


            bRetVal = true;
            nFirstX = 0;
            nLastX = 0;
            nFirstY = 0;
            nLastY = 0;
            rectXY = new Rectangle(0, 0, 0, 0);
            eJoin = eJoinAngle.Err;
            FirstXOver = false;
            LastXOver = false;
            FirstYOver = false;
            LastYOver = false;

            // This uses the same side test as fuc_GetJointCutSize, but against the visible range
            // m_rectXY_Disp, without the header or fixed-line rules, and without measuring a size.
            // Unjoined cells give false.
            if (m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo == 0)
            {
                return false;
            }
            else
            {
                //描画状態チェック -> fuc_GetJointRect()の後なので必要ないかもしれない
                if (m_rectXY_Full.X == -1) return false;


                //1.基点セルの特定を行う
                rectXY = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1];

                // 1-2.角の種類から切る必要箇所をしていする
                if (m_rectXY_Disp.X <= rectXY.X) FirstXOver = true;
                if (m_rectXY_Disp.Width >= rectXY.Width) LastXOver = true;
                if (m_rectXY_Disp.Y <= rectXY.Y) FirstYOver = true;
                if (m_rectXY_Disp.Height >= rectXY.Height) LastYOver = true;
                              

                //1-3,角の種類から特定し build方法を指示する
                if (FirstYOver && LastYOver && FirstXOver && LastXOver) eJoin = eJoinAngle.Full;
                if (!FirstYOver && LastYOver && FirstXOver && LastXOver) eJoin = eJoinAngle.Top;
                if (FirstYOver && !LastYOver && FirstXOver && LastXOver) eJoin = eJoinAngle.Bottom;
                if (FirstYOver && LastYOver && !FirstXOver && LastXOver) eJoin = eJoinAngle.Left;
                if (FirstYOver && LastYOver && FirstXOver && !LastXOver) eJoin = eJoinAngle.Right;
                if (!FirstYOver && LastYOver && !FirstXOver && LastXOver) eJoin = eJoinAngle.TopLeft;
                if (!FirstYOver && LastYOver && FirstXOver && !LastXOver) eJoin = eJoinAngle.TopRight;
                if (FirstYOver && !LastYOver && !FirstXOver && LastXOver) eJoin = eJoinAngle.BottomLeft;
                if (FirstYOver && !LastYOver && FirstXOver && !LastXOver) eJoin = eJoinAngle.BottomRight;
                // Err comes from cuts on both ends of one axis or on three sides, and it gives
                // false. Any of the nine named patterns gives true.
                if (eJoin == eJoinAngle.Err) return false;

            }

            return true;
        }

        //自分以外のジョインであるかをチェックする
        private bool fuc_CheckJointOtherMember(int nPosX, int nPosY)
        {
            int j, i, nFirstX, nLastX, nFirstY, nLastY;
            Rectangle rectXY;
            bool bRetVal = new bool();
            ////////////////
            bRetVal = true;
            nFirstX = 0;
            nLastX = 0;
            nFirstY = 0;
            nLastY = 0;
            rectXY = new Rectangle(0, 0, 0, 0);
            
            //////////////
            
            
            if (m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo == 0)
            {
                return false;
            }
            else
            {
                //描画状態チェック -> fuc_GetJointRect()の後なので必要ないかもしれない
                if (m_rectXY_Full.X == -1) return false;


                //1.基点セルの特定を行う
                rectXY = m_cGridData.lstJoinGroup[m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1];

                // 1-2.基点セル自身の時はfalseを返す
                if ( nPosX == rectXY.X && nPosY == rectXY.Y ) return false;

                // Only joined cells other than the group's origin get true; the origin is the cell
                // at the group's first column and first row. The origin, unjoined cells and calls
                // made before anything is drawn all get false.
                return true;
            }
        }


        #region スクロールバー制御処理

        // X座標スクロールバー設定処理***************************************************
        private void SetScrollBarValueX( int nX )
        {
            bool c = true;

            // Only values from 0 to the bar's Maximum are applied. m_nScrollverMoveX is stored
            // before Value is set, so a ValueChanged handler that reads it already sees nX.
            if (nX >= 0 && nX <= this.hScrollBar.Maximum )
            {   
                m_nScrollverMoveX = nX;
                this.hScrollBar.Value = nX;

            }
            else
            {
                // Values from -nFrameFixedX to -1 are dropped without a message. Anything further
                // out is only written to the console, and both the bar and the stored position
                // keep their old values.
                if (nX > this.hScrollBar.Maximum || nX < -m_cGridData.nFrameFixedX)
                {
                    Console.WriteLine("hScrollBarValueERR: Value = " + nX.ToString());
                }
            }

            return;
        }

        // Y座標スクロールバー設定処理***************************************************
        private void SetScrollBarValueY( int nY )
        {
            bool c = true;

            // The same rules as the horizontal setter apply here, using m_nScrollverMoveY and
            // vScrollBar.
            if (nY >= 0 && nY <= this.vScrollBar.Maximum )
            {
                m_nScrollverMoveY = nY;
                this.vScrollBar.Value = nY;
            }
            else
            {
                // Negative values down to -nFrameFixedY are dropped silently; values beyond that
                // range, or above Maximum, are only logged.
                if (nY > this.vScrollBar.Maximum || nY < -m_cGridData.nFrameFixedY)
                {
                    Console.WriteLine("vScrollBarValueERR: Value = " + nY.ToString());
                }
            }

            return;
        }
        #endregion
    }
}
