/*
 * Data holders for grid formulas. A GridCalc records the output cell and a list of compiled terms.
 * Each GridCalc_Sub is one term whose nSw selects its kind, and each constructor fills only the
 * fields that kind uses: range coordinates, rounding digits with an inner expression, or an IF
 * comparison with its four texts.
 */
using System.Collections.Generic;

namespace DorvoZa.Control
{
    /// <summary>
    /// 計算式１件 出力先セル（0 = 式を持つセル）とコンパイル済みの項
    /// </summary>
    public class GridCalc
    {
        public int nOutX;
        public int nOutY;
        public List<GridCalc_Sub> lst_nCalcSubData = new List<GridCalc_Sub>();

        public GridCalc(int nOutX, int nOutY, string strCalcText)
        {
            this.nOutX = nOutX;
            this.nOutY = nOutY;
        }
    }

    /// <summary>
    /// 計算式の項（式中では $nnnn で参照）
    /// nSw 0:通常の式 1:IF 2:ROUND 3:ROUNDUP 4:ROUNDDOWN 5:単一セル 6:範囲集計
    /// </summary>
    public class GridCalc_Sub
    {
        public int nSw;
        public int nOpId;           // IF の比較 1:= 2:< 3:> 4:!= 5:<= 6:>=
        public int nRoundDigits;
        public int nCalcX1;
        public int nCalcY1;
        public int nCalcX2;
        public int nCalcY2;
        public bool bFreedataUse;   // 単一値をフリーデータから取る
        /// <summary>
        /// All four slots start as "", so a kind that fills fewer slots leaves the others empty,
        /// not null.
        /// </summary>
        public string[] strInnerText = { "", "", "", "" };  // IF: 左辺, 右辺, 真, 偽

        public GridCalc_Sub(int nSw)
        {
            this.nSw = nSw;
        }

        /// <summary>
        /// Used for single-cell and range terms; the two corner coordinates mark the cells to read.
        /// </summary>
        public GridCalc_Sub(int nSw, int nCalcX1, int nCalcY1, int nCalcX2, int nCalcY2, bool bFreedataUse)
        {
            this.nSw = nSw;
            this.nCalcX1 = nCalcX1;
            this.nCalcY1 = nCalcY1;
            this.nCalcX2 = nCalcX2;
            this.nCalcY2 = nCalcY2;
            this.bFreedataUse = bFreedataUse;
        }

        /// <summary>
        /// Used for the ROUND kinds: the digit count plus the expression to round, placed in slot
        /// 0.
        /// </summary>
        public GridCalc_Sub(int nSw, int nRoundDigits, string strInnerText0)
        {
            this.nSw = nSw;
            this.nRoundDigits = nRoundDigits;
            strInnerText[0] = strInnerText0;
        }

        /// <summary>
        /// Used for IF: nOpId selects the comparison, and the four texts fill the slots in the
        /// order left side, right side, true result, false result.
        /// </summary>
        public GridCalc_Sub(int nSw, int nOpId, string strInnerText0, string strInnerText1, string strInnerText2, string strInnerText3)
        {
            this.nSw = nSw;
            this.nOpId = nOpId;
            strInnerText[0] = strInnerText0;
            strInnerText[1] = strInnerText1;
            strInnerText[2] = strInnerText2;
            strInnerText[3] = strInnerText3;
        }
    }
}
