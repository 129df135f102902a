/*
 * Compiles grid formulas into per-formula tables of sub-expressions and evaluates them against
 * cell values. It also pages database records into the grid rows and works out which column or row
 * a scroll should start at. GridCalc_Compile appends a GridCalc to m_cGridData.lstCalc and
 * rewrites the formula in three passes: cell references, then ROUND forms, then IF forms. Each
 * pass replaces a matched piece with a "$NNNN" token that indexes a new entry in that formula's
 * lst_nCalcSubData, and the remaining top-level text becomes entry 0. GridCalc_OuterCalc evaluates
 * an entry by its nSw kind; GridCalc_InnerCalc swaps each token for its entry's value through
 * OuterCalc and hands the arithmetic to the JScript evaluator in GridCalc_MathCalc. Most methods
 * catch exceptions, show and log a message tagged with the stage counter tmpErr, and return the
 * value built so far.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DorvoZa;
using DorvoZa.Control;
using Microsoft.JScript.Vsa;    
using Microsoft.JScript;        // 数式計算用


namespace DorvoZa.Control
{
    public partial class FcGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Evaluates entry nCalcSubId of formula nCalcId for the cell (nX, nY), chosen by its nSw
        /// kind. Kind 0 evaluates strInnerText[0]. Kind 1 compares two texts and evaluates one of
        /// two branches. Kinds 2 to 4 evaluate strInnerText[0] and then round, ceil or floor it to
        /// nRoundDigits. Kinds 5 and 6 read one value or sum a range. GridCalc_InnerCalc calls this
        /// for every $ token, so nested entries are evaluated depth first. Any other nSw gives 0.
        /// </summary>
        private decimal GridCalc_OuterCalc(int nX, int nY, int nCalcId, int nCalcSubId )
        {
            //
            //-----------------------------------------------------
            // 計算式用、計算の外部呼び出し関数(サブ式
            //-----------------------------------------------------
            bool bestIf = true;
            decimal IfVal1 = 0;
            decimal IfVal2 = 0;
            decimal retVal = 0;
            // tmpErr records the stage reached, for example 21 while both compared sides are
            // evaluated and 23 while the chosen branch is, so the message in the catch tells which
            // step threw.
            int tmpErr = 1;

            try
            {
                int tmpswitch = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nSw;
                switch (tmpswitch) {
                    case 0:                             //通常計算
                        tmpErr = 11;
                        retVal = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[0]
                        );
                        break;
                    case 1:                             //式式
                        tmpErr = 21;
                        bestIf = true;
                        IfVal1 = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[0]
                        );
                        IfVal2 = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[1]
                        );
                        tmpErr = 22;
                        tmpswitch = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nOpId;
                        switch (tmpswitch) {
                            // nOpId codes match those GridCalc_Compile_IF stores: 1 =, 2 <, 3 >, 4
                            // !=, 5 <=, 6 >=. An unknown code leaves bestIf true, so the true
                            // branch is taken.
                            case 1: if (IfVal1 == IfVal2) bestIf = true; else bestIf = false; break;   //=
                            case 2: if (IfVal1 < IfVal2) bestIf = true; else bestIf = false; break;    //<
                            case 3: if (IfVal1 > IfVal2) bestIf = true; else bestIf = false; break;    //>
                            case 4: if (IfVal1 != IfVal2) bestIf = true; else bestIf = false; break;   //!=
                            case 5: if (IfVal1 <= IfVal2) bestIf = true; else bestIf = false; break;   //<=
                            case 6: if (IfVal1 >= IfVal2) bestIf = true; else bestIf = false; break;   //>=
                        }
                        tmpErr = 23;
                        // strInnerText[2] is the true branch and [3] the false branch. Only the
                        // chosen branch is evaluated, so cell reads in the other branch never run.
                        // Example: for IF{$0001>=10,$0002,0} with $0001 worth 12, only "$0002" is
                        // evaluated.
                        if (bestIf) retVal = GridCalc_InnerCalc(nX, nY, nCalcId, 
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[2]);
                        else retVal = GridCalc_InnerCalc(nX, nY, nCalcId, 
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[3]);
                        break;
                    case 2:                             //切捨四捨五入         Round
                        tmpErr = 31;
                        retVal = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[0]
                        );
                        // Kind codes passed to GridCalc_RoundCalc: 1 rounds half away from zero, 2
                        // takes the ceiling and 3 the floor, each applied to the magnitude.
                        retVal = GridCalc_RoundCalc(1, 
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nRoundDigits, retVal);
                        break;
                    case 3:                             //切上                 Ceil
                        tmpErr = 41;
                        retVal = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[0]
                        );
                        retVal = GridCalc_RoundCalc(2, 
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nRoundDigits, retVal);
                        break;
                    case 4:                             //切捨                 floor
                        tmpErr = 51;
                        retVal = GridCalc_InnerCalc(
                            nX,
                            nY,
                            nCalcId,
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].strInnerText[0]
                        );
                        retVal = GridCalc_RoundCalc(3, 
                            m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nRoundDigits, retVal);
                        break;
                    case 5:                             // 単一値呼出し
                        tmpErr = 61;
                        // Kinds 5 and 6 both go to GridCalc_SumCalc, which reads nSw again to
                        // choose between one value and a range.
                        retVal = GridCalc_SumCalc(nX, nY, nCalcId, nCalcSubId);
                        break;
                    case 6:                             // 範囲集計計算
                        tmpErr = 71;
                        retVal = GridCalc_SumCalc(nX, nY, nCalcId, nCalcSubId);
                        break;
                }
            }
            catch (Exception ex)
            {
                // On failure the value built so far, usually 0, is returned after the stage is
                // shown and logged.
                MessageBox.Show("FcGrid計算ERR2 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR2 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Replaces every $ token in strCalcText with the value of its sub entry, then evaluates
        /// the remaining arithmetic with GridCalc_MathCalc. A token is always five characters, a $
        /// and four digits, as the compile passes write it. Example: "$0001*2" with entry 1 worth
        /// 3.5 becomes " 3.5*2", which evaluates to 7.
        /// </summary>
        private decimal GridCalc_InnerCalc(int nX, int nY, int nCalcId, string strCalcText)
        {
            //
            //-----------------------------------------------------
            // 計算式用、計算の内部呼び出し関数
            //  内部展開、[]括り、$番号
            //-----------------------------------------------------
            int i = 0;
            int tmpId;
            decimal retVal = 0;
            decimal tmpVal = 0;
            string tmpText;
            int tmpErr = 1;

            try
            {
                // The search restarts at 0 after each replacement because Replace rewrites every
                // copy of the token. The loop ends once no $ is left.
                i = strCalcText.IndexOf("$", 0);
                while (i >= 0)
                {
                    tmpErr = 11;
                    // A $ followed by fewer than four characters makes Substring throw; the catch
                    // then reports stage 11 and returns 0.
                    tmpText = strCalcText.Substring(i, 5);
                    // If the digits do not parse, tmpId falls back to 0.
                    int.TryParse(tmpText.Substring(1), out tmpId);
                    tmpErr = 12;
                    tmpVal = GridCalc_OuterCalc(nX, nY, nCalcId, tmpId);
                    tmpErr = 13;
                    // The leading space keeps a negative value apart from an operator in front of
                    // it: "5-$0002" with -3 becomes "5- -3" rather than "5--3".
                    strCalcText = strCalcText.Replace(tmpText, " " + tmpVal.ToString());
                    i = strCalcText.IndexOf("$", 0);
                }
                tmpErr = 14;
                retVal = GridCalc_MathCalc(strCalcText);
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR3 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR3 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Reads grid values for entries of kind 5 (one value) and kind 6 (a rectangle sum).
        /// Coordinates index lstGyo by row and lstCell by column. A coordinate of 0 or less means
        /// the current cell's row or column, so "[0,3]" reads row 3 of the column being calculated.
        /// If nX or nY is also 0 or less, the result is 0.
        /// </summary>
        private decimal GridCalc_SumCalc(int nX, int nY, int nCalcId, int nCalcSubId)
        {
            //---------------------------------------------------------------------------------
            // 計算式から値を取得する、cGridData内範囲取得
            // 列番号、行番号が0の時、nX,nYを使用
            //---------------------------------------------------------------------------------
            int tmpErr = 1;
            decimal retVal = 0;

            try
            {
                int cX, cY;
                if (m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nSw == 5)
                {
                    tmpErr = 11;
                    cX = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcX1;
                    cY = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcY1;
                    if (cX <= 0) cX = nX;
                    if (cY <= 0) cY = nY;
                    // Returns 0 directly when even the fallback coordinate is not positive,
                    // without going through the catch.
                    if (cX <= 0) return 0;       // 引数エラー
                    if (cY <= 0) return 0;       // 引数エラー
                    tmpErr = 12;
                    // 指定されたデータが現在のGridのどこにあるか？
                    if (m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].bFreedataUse)
                    {
                        // フリーデータ参照
                        if (cX > 0 && cX <= m_cGridData.nFreeDataCount)
                        {
                            // lstFree is zero-based, so reference F1 reads lstFree[0]. A column
                            // outside 1 to nFreeDataCount, or text that does not parse, leaves 0.
                            decimal.TryParse(m_cGridData.lstGyo[cY].lstFree[cX - 1], out retVal);
                        }
                    }
                    else
                    {
                        // セルの数値
                        retVal = m_cGridData.lstGyo[cY].lstCell[cX].decCellData;
                    }
                }
                // Both bounds are inclusive. Example: [2,3:4,5] sums columns 2 to 4 of rows 3 to
                // 5, which is nine cells. If X1 > X2 or Y1 > Y2 the loops run zero times and the
                // sum is 0. bFreedataUse is not read for ranges.
                if (m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nSw == 6)
                {
                    tmpErr = 21;
                    int cX1 = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcX1;
                    int cY1 = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcY1;
                    int cX2 = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcX2;
                    int cY2 = m_cGridData.lstCalc[nCalcId].lst_nCalcSubData[nCalcSubId].nCalcY2;
                    if (cX1 <= 0) cX1 = nX;
                    if (cY1 <= 0) cY1 = nY;
                    if (cX2 <= 0) cX2 = nX;
                    if (cY2 <= 0) cY2 = nY;
                    if (cX1 <= 0) return 0;       // 引数エラー
                    if (cY1 <= 0) return 0;       // 引数エラー
                    if (cX2 <= 0) return 0;       // 引数エラー
                    if (cY2 <= 0) return 0;       // 引数エラー
                    for (cY = cY1; cY <= cY2; cY++)
                    {
                        for (cX = cX1; cX <= cX2; cX++)
                        {
                            tmpErr = 22;
                            // An index past the end of lstGyo or lstCell throws; the catch reports
                            // stage 22 and returns the partial sum.
                            retVal += m_cGridData.lstGyo[cY].lstCell[cX].decCellData;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR4 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR4 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Evaluates the arithmetic left after token substitution as a JScript expression with the
        /// engine held in m_ve, then converts the result to decimal. Any exception yields 0 with no
        /// message, unlike the other methods. That includes a parse error, or a result
        /// Convert.ToDecimal cannot hold, such as Infinity from 1/0.
        /// </summary>
        private decimal GridCalc_MathCalc(string strCalcText)
        {
            //---------------------------------------------------------------------------------
            // 計算式をコンパイル、計算のみの部分を計算する
            // JavaScriptライブラリ使用
            //---------------------------------------------------------------------------------
            object tmpScr;
            decimal retVal = 0;

            try
            {
                tmpScr = Eval.JScriptEvaluate(strCalcText, m_ve);
                retVal = System.Convert.ToDecimal(tmpScr);
            }
            catch (Exception) { retVal = 0; }
            return retVal;
        }

        /// <summary>
        /// Rounds the absolute value of nData to nDigits decimals and then restores the sign, so
        /// every mode is symmetric around zero: kind 2 moves away from zero and kind 3 toward zero.
        /// Example: kind 2, 1 digit, -1.21 gives 1.21*10 = 12.1, ceiling 13, /10 = 1.3, then -1.3.
        /// An unknown kind returns 0.
        /// </summary>
        private decimal GridCalc_RoundCalc(int nRoundKbn, int nDigits, decimal nData)
        {
            //---------------------------------------------------------------------------------
            // 切捨四捨五入
            //  nRoundKbn=1;四捨五入
            //  nRoundKbn=2;切上、Ceil（それ以上の最小の整数）＋小数桁指定
            //  nRoundKbn=3;切捨、Floor（それ以下の最大の整数）＋小数桁指定
            //---------------------------------------------------------------------------------
            decimal retVal = 0;
            decimal w;
            int tmpErr = 1;

            bool bMinas;

            try
            {
                bMinas = false;
                if (nData < 0)
                {
                    bMinas = true;
                    nData = nData * (-1);
                }
                switch (nRoundKbn) {
                    // Math.Round accepts 0 to 28 digits; outside that range it throws and the
                    // catch returns 0. Example: 2.345 at 2 digits gives 2.35.
                    case 1: retVal = Math.Round(nData, nDigits, MidpointRounding.AwayFromZero); break;
                    case 2:
                        // w is 10 to the power nDigits. A negative nDigits works here: -1 gives w
                        // = 0.1, so 1234 becomes ceiling(123.4) / 0.1 = 1240. A large nDigits
                        // overflows the decimal product and ends in the catch.
                        w = (decimal)Math.Pow(10, nDigits);
                        retVal = Math.Ceiling(nData * w) / w;
                        break;
                    case 3:
                        w = (decimal)Math.Pow(10, nDigits);
                        retVal = Math.Floor(nData * w) / w;
                        break;
                }
                if (bMinas)
                {
                    retVal = retVal * (-1);
                }
            }
            catch (Exception ex)
            {
                // tmpErr is never advanced in this method, so the message always shows stage 1.
                MessageBox.Show("FcGrid計算ERR6 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR6 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return retVal;
        }


        /// <summary>
        /// Adds a GridCalc for output cell (nOutX, nOutY) to m_cGridData.lstCalc and builds its
        /// sub-entry table. Entry 0 is reserved first, so the top-level text sits at index 0 and
        /// the passes' entries start at 1. The pass order matters. Cell references go first, so
        /// their commas and colons are gone before ROUND and IF split on commas. ROUND goes next,
        /// so its digits comma is gone before IF splits its arguments. Example:
        /// "IF{[1,1]&gt;=10,[2,1],0}" gives entries 1 and 2 for the cells and entry 3 for the IF,
        /// and entry 0 holds "$0003".
        /// </summary>
        private void GridCalc_Compile(int nOutX, int nOutY, string strCalcText)
        {
            //---------------------------------------------------------------------------------
            // 計算式をコンパイル
            //---------------------------------------------------------------------------------
            int tmpErr = 1;

            try
            {
                // add
                m_cGridData.lstCalc.Add(new GridCalc(nOutX, nOutY, strCalcText));
                // nId indexes the formula just added; every pass appends its sub entries to this
                // formula.
                int nId = m_cGridData.lstCalc.Count - 1;
                tmpErr = 11;
                m_cGridData.lstCalc[nId].lst_nCalcSubData.Add(new GridCalc_Sub(0));
                tmpErr = 12;
                strCalcText = GridCalc_Compile_XY(nId, strCalcText);
                tmpErr = 13;
                strCalcText = GridCalc_Compile_Round(nId, strCalcText);
                tmpErr = 14;
                strCalcText = GridCalc_Compile_IF(nId, strCalcText);
                tmpErr = 15;
                // Stored last, once every construct has been replaced by a token.
                m_cGridData.lstCalc[nId].lst_nCalcSubData[0].strInnerText[0] = strCalcText;
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR7 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR7 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
        }


        /// <summary>
        /// Replaces each bracketed cell reference with a token for a new kind 5 or kind 6 entry.
        /// "[x,y]" reads one cell, "[Fx,y]" reads free data column x of row y, and "[x1,y1:x2,y2]"
        /// sums a rectangle. A number that does not parse becomes 0, which means the current cell's
        /// column or row at evaluation. Example: "[2,5]+[F1,5]" becomes "$0001+$0002".
        /// </summary>
        private string GridCalc_Compile_XY(int nId, string strCalcText)
        {
            //---------------------------------------------------------------------------------
            // 計算式コンパイル、[X,Y]部の解析
            //---------------------------------------------------------------------------------
            int i = 0, j = 0;
            int tmpNo = 0;
            int tmpswitch = 0;
            string tmpText, tmpText2;
            string[] tmpArray, tmpArray1, tmpArray2;
            int tmpX1 = 0, tmpY1 = 0;
            int tmpX2 = 0, tmpY2 = 0;
            int tmpErr = 1;
            bool bFreedataUse2 = false;         //一時用

            try
            {
                while (i != -1)
                {
                    // Always searches from the start. Each found reference is removed by the
                    // Replace below, so the loop ends when no [ remains.
                    i = strCalcText.IndexOf('[', 0);
                    if (i >= 0 )
                    {
                        j = strCalcText.IndexOf(']', i + 1);
                        if (j >= 0 )
                        {
                            tmpText = strCalcText.Substring(i, j - i + 1);
                            tmpText2 = tmpText;
                            // Any colon marks a range. Position 0 is the [ itself, so > 0 matches
                            // any colon inside the brackets.
                            if (tmpText.IndexOf(':') > 0)
                            {
                                tmpText = tmpText.Replace("[", "");
                                tmpText = tmpText.Replace("]", "");
                                // The first pair gives column then row of one corner and the
                                // second pair the opposite corner. A missing comma or colon part
                                // throws, and the catch reports ERR8 and returns the text
                                // rewritten so far.
                                tmpArray = tmpText.Split(':');
                                tmpArray1 = tmpArray[0].Split(',');
                                tmpArray2 = tmpArray[1].Split(',');
                                int.TryParse(tmpArray1[0], out tmpX1);
                                int.TryParse(tmpArray2[0], out tmpX2);
                                int.TryParse(tmpArray1[1], out tmpY1);
                                int.TryParse(tmpArray2[1], out tmpY2);
                                tmpswitch = 6;          //範囲集計
                            }
                            else
                            {
                                bFreedataUse2 = false;
                                tmpText = tmpText.Replace("[", "");
                                tmpText = tmpText.Replace("]", "");
                                tmpArray = tmpText.Split(',');
                                // An F anywhere in the column part selects free data and is
                                // removed before parsing.
                                if (tmpArray[0].IndexOf('F') >= 0)
                                {
                                    bFreedataUse2 = true;
                                    tmpArray[0] = tmpArray[0].Replace("F", "");
                                }
                                int.TryParse(tmpArray[0], out tmpX1);
                                int.TryParse(tmpArray[1], out tmpY1);
                                tmpX2 = 0;
                                tmpY2 = 0;
                                tmpswitch = 5;          //単一値
                            }
                            m_cGridData.lstCalc[nId].lst_nCalcSubData.Add(new GridCalc_Sub(tmpswitch, tmpX1, tmpY1, tmpX2, tmpY2, bFreedataUse2));
                            tmpNo = m_cGridData.lstCalc[nId].lst_nCalcSubData.Count - 1;
                            // Replace rewrites every identical reference at once, so duplicates
                            // share one entry. Four digits with leading zeros keep every token
                            // five characters, the width GridCalc_InnerCalc cuts; this holds while
                            // a formula has fewer than 10000 entries.
                            strCalcText = strCalcText.Replace(tmpText2, "$" + tmpNo.ToString("0000"));
                        }
                        else
                        {
                            // A [ with no ] after it ends the pass, and the text is returned as it
                            // stands.
                            return (strCalcText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR8 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR8 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return (strCalcText);
        }

        /// <summary>
        /// Replaces each ROUND&lt;expr,digits&gt;, ROUNDUP&lt;...&gt; and ROUNDDOWN&lt;...&gt; with
        /// a token for a new entry of kind 2, 3 or 4. The entry holds the trimmed expression and
        /// the digit count, which is 0 when absent or not a number. Example: with entry 1 already
        /// used, "ROUND&lt;$0001*1.08,0&gt;" becomes entry 2 of kind 2 with digits 0 and text
        /// "$0001*1.08", and the formula text becomes "$0002".
        /// </summary>
        private string GridCalc_Compile_Round(int nId, string strCalcText)
        {
            //---------------------------------------------------------------------------------
            // 計算式コンパイル、ROUND系の解析
            //  ROUND<(計算式)>
            //  ROUNDUP<(計算式)>
            //  ROUNDDOWN<(計算式)>
            //---------------------------------------------------------------------------------
            int i = 0;
            int j = 0, k = 0, a = 0;
            int tmpNo = 0;
            int tmpInt = 0;
            string tmpText = "";
            string tmpText3 = "";
            string tmpText2;
            int swi2 = 0;
            int tmpErr = 1;

            try
            {
                j = strCalcText.IndexOf("ROUND", 0);
                while (!(j < 0))                        // ROUND at tugi no ROUNDS ga harou
                {
                    // Walks to the last ROUND in the text, and a form closes at the first > after
                    // it, so nested forms are resolved inside out. ROUND<ROUND<x,1>*2,0> first
                    // replaces the inner form and then sees ROUND<$000n*2,0>.
                    while (j >= 0)
                    {
                        i = j;
                        j = strCalcText.IndexOf("ROUND", i + 1);
                    }
                    a = 0;
                    // ROUNDUP and ROUNDDOWN also start with ROUND, so the full prefix ending in <
                    // decides the kind. The codes 2, 3 and 4 are the nSw cases of
                    // GridCalc_OuterCalc for round, ceil and floor.
                    if (strCalcText.Substring(i, 6) == "ROUND<") { a = i + 6; swi2 = 2; }        //四捨五入
                    else if (strCalcText.Substring(i, 8) == "ROUNDUP<") { a = i + 8; swi2 = 3; } //切上
                    else if (strCalcText.Substring(i, 10) == "ROUNDDOWN<") { a = i + 10; swi2 = 4; } //切捨
                    // The form ends at the first > after its opening, so its expression must not
                    // contain >.
                    k = strCalcText.IndexOf(">", a);
                    int l = strCalcText.IndexOf(",", a);
                    // A comma after the closing ">" belongs to surrounding text, not to this form.
                    // Such a comma is then ignored and the digits part counts as absent,
                    // so only a comma before ">" is used as a separator.
                    if (l > k) l = -1;
                    tmpText = strCalcText.Substring(i, k - i + 1);
                    if (l > 0)
                    {
                        // With a comma, the text before it is the expression and the text after it
                        // the digits: "ROUNDUP<$0001,2>" gives "$0001" and 2.
                        tmpText3 = strCalcText.Substring(a, l - a);
                        tmpText2 = strCalcText.Substring(l + 1, k - l - 1);
                        int.TryParse(tmpText2, out tmpInt);
                    }
                    else
                    {
                        tmpText3 = strCalcText.Substring(a, k - a);
                        tmpInt = 0;
                    }
                    tmpText3 = tmpText3.Trim();
                    m_cGridData.lstCalc[nId].lst_nCalcSubData.Add(new GridCalc_Sub(swi2, tmpInt, tmpText3));

                    tmpNo = m_cGridData.lstCalc[nId].lst_nCalcSubData.Count - 1;
                    // Every identical form gets the same token, and the search restarts at the
                    // beginning of the rewritten text.
                    strCalcText = strCalcText.Replace(tmpText, "$" + tmpNo.ToString("0000"));
                    j = strCalcText.IndexOf("ROUND", 0);
                    i = 0; a = 0; k = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR9 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR9 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return (strCalcText);
        }

        /// <summary>
        /// Replaces each IF{condition,then,else} with a token for a new kind 1 entry. The last IF
        /// is handled first and ends at the first } after it, so nested IFs are resolved inside
        /// out. An outer IF then splits only on its own commas. The text must start exactly with
        /// IF{, since three characters are cut before the arguments and one after.
        /// </summary>
        private string GridCalc_Compile_IF(int nId, string strCalcText)
        {
            //---------------------------------------------------------------------------------
            // 計算式コンパイル、{}部の解析
            //---------------------------------------------------------------------------------
            int i = 0;
            int j = 0, k = 0, a = 0;
            int tmpNo = 0;
            int swi = 0, swi2 = 0;
            string tmpText = "";
            string tmpText2, tmpText3, tmpText4;
            int tmpswitch = 0;
            string[] tmpArray;
            int tmpErr = 1;

            try
            {
                j = strCalcText.IndexOf("IF", 0);
                while (!(j < 0))                        // IF at tugi no IFS ga harou
                {
                    while (j >= 0)
                    {
                        i = j;
                        j = strCalcText.IndexOf("IF", i + 1);
                    }
                    a = i + 2;
                    k = strCalcText.IndexOf("}", a);
                    tmpText = strCalcText.Substring(i, k - i + 1);
                    tmpText2 = tmpText.Substring(3, tmpText.Length - 4);
                    // tmpArray[0] is the condition, [1] the true branch and [2] the false branch.
                    // Fewer than three parts throw into the catch; extra commas are ignored.
                    tmpArray = tmpText2.Split(',');
                    // Two-character operators are tested before one-character ones, so <= is not
                    // split at its < or =. A match at index 0 is ignored, so the left operand
                    // cannot be empty. swi2 gets the operator code and tmpswitch the operator's
                    // length.
                    if (tmpArray[0].IndexOf("!=", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf("!=", 0);
                        swi2 = 4; tmpswitch = 2;
                    }
                    else if (tmpArray[0].IndexOf("<=", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf("<=", 0);
                        swi2 = 5; tmpswitch = 2;
                    }
                    else if (tmpArray[0].IndexOf(">=", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf(">=", 0);
                        swi2 = 6; tmpswitch = 2;
                    }
                    else if (tmpArray[0].IndexOf("=", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf("=", 0);
                        swi2 = 1; tmpswitch = 1;
                    }
                    else if (tmpArray[0].IndexOf("<", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf("<", 0);
                        swi2 = 2; tmpswitch = 1;
                    }
                    else if (tmpArray[0].IndexOf(">", 0) > 0)
                    {
                        swi = tmpArray[0].IndexOf(">", 0);
                        swi2 = 3; tmpswitch = 1;
                    }
                    // Example: "$0001>=10" finds >= at 5, giving left "$0001" and, after skipping
                    // two characters, right "10".
                    tmpText3 = tmpArray[0].Substring(0, swi);
                    tmpText4 = tmpArray[0].Substring(swi + tmpswitch, tmpArray[0].Length - swi - tmpswitch);
                    // Passed as kind 1 with the operator code, then left operand, right operand,
                    // true branch and false branch in that order.
                    m_cGridData.lstCalc[nId].lst_nCalcSubData.Add(new GridCalc_Sub(1, swi2, tmpText3, tmpText4, tmpArray[1], tmpArray[2]));
                    tmpNo = m_cGridData.lstCalc[nId].lst_nCalcSubData.Count - 1;
                    strCalcText = strCalcText.Replace(tmpText, "$" + tmpNo.ToString("0000"));
                    j = strCalcText.IndexOf("IF", 0);
                    i = 0; a = 0; k = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("FcGrid計算ERR10 [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("FcGrid計算ERR10 [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
            return (strCalcText);
        }


        // DBデータ読み込み
        private void ReadDatabase(eDB_Move eMove, int nRecNo)
        {
            // Moves the first shown record m_nDB_RecNo and the m_DB cursor according to eMove,
            // then copies records into the grid. Row 0 and column 0 are headers, so nYCount - 1
            // rows show records m_nDB_RecNo to m_nDB_RecNo + nYCount - 2, and record column j goes
            // to grid column j + 1. Moves that change the whole page set flgCH and refill every
            // row. MoveNext and MovePrevious rewrite one row and call m_cGridData.SortDB. A move
            // that cannot go further returns without touching the grid.
            int i, j, lineMax, colMax;
            int tmpErr = 0;
            string tmpStr = "";
            int tmpInt = 0;
            decimal tmpDec = 0;
            bool flgCH = false;
            int tmpRowid;
            Stopwatch sw = new Stopwatch();

            // With no records nothing is moved or drawn. nRecNo is a record number for
            // AbsolutePosition and a 1-based column number for SortRecord; other moves ignore it.
            if (m_cGridData.nDbRecordCount == 0) return;
            try
            {
                sw.Start();
                //---------------------------------------------------------
                // 現在のレコード位置を変更
                //---------------------------------------------------------
                switch (eMove) {
                    case eDB_Move.MoveFirst:
                        tmpErr = 1;
                        m_nDB_RecNo = 1;
                        m_DB.MoveFirst();
                        flgCH = true;
                        tmpErr = 2;
                        break;
                    case eDB_Move.MoveNext:
                        tmpErr = 3;
                        // Steps only if a record exists past the last shown one. Example: nYCount
                        // 11 (ten data rows) and 100 records, with m_nDB_RecNo 1 showing records 1
                        // to 10. Since 1 + 10 = 11 <= 100, it becomes 2 and the cursor goes to
                        // record 11, the new bottom row. At 91 the test fails.
                        if (m_nDB_RecNo + m_cGridData.nYCount - 1 <= m_cGridData.nDbRecordCount)
                        {
                            m_nDB_RecNo++;
                            m_DB.MoveAbsolutePosition(m_nDB_RecNo + m_cGridData.nYCount - 2);
                        }
                        else return;
                        tmpErr = 4;
                        break;
                    case eDB_Move.MovePrevious:
                        tmpErr = 5;
                        if (m_nDB_RecNo > 1)
                        {
                            m_nDB_RecNo--;
                            m_DB.MoveAbsolutePosition(m_nDB_RecNo);
                        }
                        else return;
                        tmpErr = 6;
                        break;
                    case eDB_Move.MoveNextPage:
                        tmpErr = 7;
                        if (m_nDB_RecNo + m_cGridData.nYCount - 1 <= m_cGridData.nDbRecordCount)
                        {
                            // Advances a full page when a whole next page exists; otherwise it
                            // aligns so the last record lands in the bottom row. Example with ten
                            // data rows and 100 records: 1 goes to 11. From 85, 85 + 20 = 105 >
                            // 100, so it becomes 100 - 11 + 2 = 91.
                            if (m_nDB_RecNo + m_cGridData.nYCount + m_cGridData.nYCount - 2 <= m_cGridData.nDbRecordCount)
                            {
                                m_nDB_RecNo += m_cGridData.nYCount - 1;
                            }
                            else
                            {
                                m_nDB_RecNo = m_cGridData.nDbRecordCount - m_cGridData.nYCount + 2;
                            }
                            m_DB.MoveAbsolutePosition(m_nDB_RecNo);
                        }
                        else return;
                        flgCH = true;
                        tmpErr = 8;
                        break;
                    case eDB_Move.MovePreviousPage:
                        tmpErr = 9;
                        if (m_nDB_RecNo > 1)
                        {
                            // Goes back a page or stops at 1, for example 21 to 11 and 5 to 1.
                            if (m_nDB_RecNo > m_cGridData.nYCount - 1)
                            {
                                m_nDB_RecNo -= m_cGridData.nYCount - 1;
                            }
                            else
                            {
                                m_nDB_RecNo = 1;
                            }
                            m_DB.MoveAbsolutePosition(m_nDB_RecNo);
                        }
                        else return;
                        flgCH = true;
                        tmpErr = 10;
                        break;
                    case eDB_Move.AbsolutePosition:
                        tmpErr = 11;
                        if (nRecNo >= 1 && nRecNo <= m_cGridData.nDbRecordCount)
                        {
                            // If fewer than a page of records remain from nRecNo, the last page is
                            // shown instead, clamped to 1 when there are fewer records than rows.
                            // Example: 100 records, ten rows, nRecNo 95: 6 < 10 gives 91. With 5
                            // records and nRecNo 3 the result is -4, clamped to 1. An out-of-range
                            // nRecNo shows from record 1.
                            if (m_cGridData.nDbRecordCount - nRecNo + 1 < m_cGridData.nYCount - 1)
                            {
                                m_nDB_RecNo = m_cGridData.nDbRecordCount - m_cGridData.nYCount + 2;
                                if (m_nDB_RecNo < 1) m_nDB_RecNo = 1;
                            }
                            else
                            {
                                m_nDB_RecNo = nRecNo;
                            }
                        }
                        else
                        {
                            m_nDB_RecNo = 1;
                        }
                        m_DB.MoveAbsolutePosition(m_nDB_RecNo);
                        flgCH = true;
                        tmpErr = 12;
                        break;
                    case eDB_Move.SortRecord:
                        tmpErr = 13;
                        if (nRecNo >= 1 && nRecNo <= m_cGridData.lstDbCulunm.Count)
                        {
                            tmpStr = m_cGridData.lstDbCulunm[nRecNo - 1].strCulunmName;
                            // A new column is sorted ascending; the same column again toggles
                            // between descending and ascending, tracked by m_nSortPosX and
                            // m_bSortOrderFlg. Sorting always restarts at record 1.
                            if (m_nSortPosX != nRecNo)
                            {
                                m_DB.SortRecord(tmpStr + " ASC");
                                m_bSortOrderFlg = true;
                            }
                            else
                            {
                                if (m_bSortOrderFlg)
                                {
                                    m_DB.SortRecord(tmpStr + " DESC");
                                    m_bSortOrderFlg = false;
                                }
                                else
                                {
                                    m_DB.SortRecord(tmpStr + " ASC");
                                    m_bSortOrderFlg = true;
                                }
                            }
                            m_nSortPosX = nRecNo;
                            m_nDB_RecNo = 1;
                            m_DB.MoveFirst();
                            flgCH = true;
                        }
                        else return;
                        tmpErr = 14;
                        break;
                }

                //---------------------------------------------------------
                // 現在のが変更位置から、データをグリッドに展開する
                //---------------------------------------------------------
                tmpErr = 15;
                // lineMax caps rows at the record count and colMax caps columns at the defined
                // database columns; grid cells beyond them keep their previous contents.
                lineMax = m_cGridData.nYCount - 1;          // -1=header数
                if (lineMax > m_cGridData.nDbRecordCount) lineMax = m_cGridData.nDbRecordCount;
                colMax = m_cGridData.nXCount - 1;
                if (colMax > m_cGridData.lstDbCulunm.Count) colMax = m_cGridData.lstDbCulunm.Count;

                tmpErr = 16;
                    if (flgCH)
                    {
                        //
                        //---- 全データ展開 ---- 
                        //
                        tmpErr = 17;
                        for (i = 0; i < lineMax; i++)
                        {
		                    // Reads sequentially from the cursor set above, moving the cursor on
		                    // after each row; rows past the end stay unchanged. nSort stores the
		                    // record number shown in each row.
		                    if (!m_DB.EOF())
		                    {
			                    m_cGridData.lstGyo[i + 1].nSort = m_nDB_RecNo + i;
			                    for (j = 0; j < colMax; j++)
			                    {
				                    // double and decimal columns are both read as decimal. A type
				                    // not listed leaves its cell unchanged.
				                    switch (m_cGridData.lstDbCulunm[j].eCulunmType) {
					                    case eDB_CulunmType.DB_string:
						                    tmpStr = m_DB.ConvToString(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                            SetCell_ValueString(j + 1, i + 1, tmpStr);
						                    break;
					                    case eDB_CulunmType.DB_double:
						                    tmpDec = m_DB.ConvToDecimal(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                            SetCell_ValueNumber(j + 1, i + 1, tmpDec);
						                    break;
                                        case eDB_CulunmType.DB_decimal:
                                            tmpDec = m_DB.ConvToDecimal(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                            SetCell_ValueNumber(j + 1, i + 1, tmpDec);
                                            break;
                                        case eDB_CulunmType.DB_int:
						                    tmpInt = m_DB.ConvToInt(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                            SetCell_ValueNumber(j + 1, i + 1, tmpInt);
						                    break;
				                    }
			                    }
			                    m_DB.MoveNext();
		                    }
                        }
                    }
                    else
                    {
                        //
                        //---- 一行のみ展開 ---- 
                        //
                        tmpErr = 18;
                        i = 0;
                        tmpRowid = 0;
                        // MoveNext puts the new bottom record, m_nDB_RecNo + nYCount - 2, in data
                        // row 1. MovePrevious puts the new top record in the last data row. The
                        // row's nSort gets that record number, and m_cGridData.SortDB runs
                        // afterwards.
                        if (eMove == eDB_Move.MoveNext)
                        {
                            i = 0;
                            tmpRowid = m_nDB_RecNo + m_cGridData.nYCount - 2;
                        }
                        if (eMove == eDB_Move.MovePrevious)
                        {
                            i = lineMax - 1;
                            tmpRowid = m_nDB_RecNo;
                        }
                        if (!m_DB.EOF())
                        {
                            m_cGridData.lstGyo[i + 1].nSort = tmpRowid;
                            for (j = 0; j < colMax; j++)
                            {
                                switch (m_cGridData.lstDbCulunm[j].eCulunmType) {
                                    case eDB_CulunmType.DB_string:
                                        tmpStr = m_DB.ConvToString(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                        SetCell_ValueString(j + 1, i + 1, tmpStr);
                                        break; ;
                                    case eDB_CulunmType.DB_double:
                                        tmpDec = m_DB.ConvToDecimal(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                        SetCell_ValueNumber(j + 1, i + 1, tmpDec);
                                        break;
                                    case eDB_CulunmType.DB_decimal:
                                        tmpDec = m_DB.ConvToDecimal(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                        SetCell_ValueNumber(j + 1, i + 1, tmpDec);
                                        break;
                                    case eDB_CulunmType.DB_int:
                                        tmpInt = m_DB.ConvToInt(m_DB.OReader(m_cGridData.lstDbCulunm[j].strCulunmName));
                                        SetCell_ValueNumber(j + 1, i + 1, tmpInt);
                                        break;
                                }
                            }
                        }
                        tmpErr = 19;
                        m_cGridData.SortDB();
                    }

                sw.Stop();
                // Elapsed milliseconds are written to the console on every call that reaches this
                // point.
                Console.WriteLine(sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ReadDatabaseErr [ " + tmpErr.ToString() + " ]" + ex.Message);
                ErrLog("ReadDatabaseErr [ " + tmpErr.ToString() + " ]" + ex.Message);
            }
        }


        // 下端スクロールモード=右端(nTargetX)までの時の、ディスプレイ画面表示左XPの値
        private bool fuc_RightScroll_AfterX(out int nStartX, int nTargetX)
        { 
            // Finds the first displayed column when column nTargetX should sit at the right edge.
            // It sums header column 0 (when its width is positive) and fixed columns 1 to
            // nFrameFixedX, each counted as width plus nLineWidth plus its left and right margins.
            // It then adds columns from nTargetX leftward until the total exceeds
            // m_rectPX_Disp.Width. nStartX is the column that crossed it, or 0 when everything
            // fits, and the result is always true. Example: width 300, fixed part 100, columns of
            // 80 each, target 10: totals 180, 260, then 340 at column 8, so nStartX is 8.
            int i,j;
            i = 0;
            j = 0;
            nStartX = 0;
            if (m_cGridData.lstXWidth[0] > 0)
            {
                // m_sizeCellPlus.Width is shared state rewritten for each column; after the call
                // it holds the extra width of the last column counted.
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];
                i = m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
            }
            for (j = 1; j <= m_cGridData.nFrameFixedX; j++)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
            }
            for (j = nTargetX; j >= m_cGridData.nFrameFixedX + 1; j--)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                if (m_rectPX_Disp.Width < i)
                {
                    nStartX = j;
                    return true;
                }
            }
            return true;
        }


        // 下端スクロールモード=右端(nTargetX)までの時の、ディスプレイ画面表示左YPの値
        private bool fuc_DownScroll_AfterY(out int nStartY, int nTargetY)
        {
            // Vertical counterpart of fuc_RightScroll_AfterX. It sums header row 0 and the fixed
            // rows, then adds rows from nTargetY upward until the total exceeds
            // m_rectPX_Disp.Height. It returns that row, or 0 if all fit. m_sizeCellPlus.Height is
            // used as it stands, the same extra for every row. Example: height 200, fixed part 40,
            // rows of 30: the sixth row added brings the total to 220, so nStartY = nTargetY - 5.
            int i, j;
            i = 0;
            nStartY = 0;
            if (m_cGridData.lstYHeight[0] > 0)
            {
                i = m_cGridData.lstYHeight[0] + m_sizeCellPlus.Height;
            }
            for (j = 1; j <= m_cGridData.nFrameFixedY; j++)
            {
                i = i + m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
            }

            for (j = nTargetY; j >= m_cGridData.nFrameFixedY + 1; j--)
            {
                i = i + m_cGridData.lstYHeight[j] + m_sizeCellPlus.Height;
                if (m_rectPX_Disp.Height < i)
                {
                    nStartY = j;
                    return true;
                }
            }
            return true;
        }


        // 左端スクロールモード
        private bool fuc_RightRollUp_AfterX(out int nStartX, int nTargetX)
        {
            // Finds the first displayed column for left-edge scrolling toward nTargetX. After the
            // header and fixed widths, it adds columns from nTargetX to the last column. If they
            // overflow m_rectPX_Disp.Width, nStartX is nTargetX - 1. If they all fit, it repeats
            // the right-edge search of fuc_RightScroll_AfterX from the last column, returning the
            // crossing column or 0. Example: width 300, fixed part 100, columns of 80, last column
            // 11. Target 5 overflows at column 7 and gives 4. Target 10 fits at 260, so the search
            // from 11 leftward crosses at 9 and gives 9.
            int i, j;
            i = 0;
            j = 0;
            if (m_cGridData.lstXWidth[0] > 0)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];
                i = m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
            }
            for (j = 1; j <= m_cGridData.nFrameFixedX; j++)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
            }
            // 左側スクロールモードの場合
            for (j = nTargetX; j < m_cGridData.nXCount; j++)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                if (m_rectPX_Disp.Width < i)
                {
                    nStartX = nTargetX - 1;
                    return true;
                }
            }
            // 表示画面の幅の全体を、捜査しても左取りぬけた場合は「0」にして、再サーチ
            nTargetX = m_cGridData.nXCount-1;
            // The running total restarts for the second pass, which counts from the last column,
            // nXCount - 1, leftward.
            i = 0;
            j = 0;
            if (m_cGridData.lstXWidth[0] > 0)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];
                i = m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
            }
            for (j = 1; j <= m_cGridData.nFrameFixedX; j++)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
            }
            for (j = nTargetX; j >= m_cGridData.nFrameFixedX + 1; j--)
            {
                m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[j] + m_cGridData.lstMarginRight[j];
                i = i + m_cGridData.lstXWidth[j] + m_sizeCellPlus.Width;
                if (m_rectPX_Disp.Width < i)
                {
                    nStartX = j;
                    return true;
                }
            }
            nStartX = 0;
            return true;
        }
    }
}
