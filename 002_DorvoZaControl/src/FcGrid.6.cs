/*
 * Evaluates the formulas bound to the cells of one row and writes their results. For each column
 * from 1 on, strCalcId lists formula ids separated by commas, and each positive id selects entry
 * id - 1 of lstCalc. GridCalc_OuterCalc computes the value, and SetCell_ValueNumber stores it in
 * that formula's output cell. That output cell is redrawn through GridCalc_CalcDisp when it has
 * formulas of its own.
 */
using System;
using System.Windows.Forms;
using DorvoZa;
using Microsoft.JScript;

namespace DorvoZa.Control
{
    public partial class FcGrid
    {
        #region 集計処理
        /// <summary>
        /// 行の集計処理をオブジェクト毎の演算式から、行単位で、実施
        /// </summary>
        /// <param name="nY"></param>
        public void GridCalc_LineCalc(int nY)
        {
            // Any failure, such as a missing row, an out-of-range output cell or an unknown formula
            // id, leaves the rest of the row uncalculated and is shown and logged.
            try
            {
                string[] astrCalc;
                int nCalcID;
                int nTargetX;
                int nTargetY;
                decimal nCalcValue;
                //各列にＩｔ方式の計算式をバインドするので、グリッド全体の計算式の中身ではなく、列単位に処理する。
                for (int nX = 1; nX < m_cGridData.nXCount; nX++)
                {
                    //現在対象としているセルにバインドされている演算式IDを取得
                    string strCalcIds = m_cGridData.lstGyo[nY].lstCell[nX].strCalcId;
                    //演算式IDを分解
                    astrCalc = strCalcIds.Split(',');
                    // Ids are 1-based, and blanks or text parse to 0 and are skipped; e.g.
                    // "2,,0,3" evaluates lstCalc[1] and then lstCalc[2].
                    for (int nC = 0; nC < astrCalc.Length; nC++)
                    {
                        int.TryParse(astrCalc[nC], out nCalcID);
                        //IDが０以下は、演算式なしで、次の列。(あき番と０は演算しない)
                        if (nCalcID > 0)
                        {
                            //演算式でセルの値を計算
                            nCalcValue = GridCalc_OuterCalc(nX, nY, nCalcID - 1, 0);
                            //演算結果のセル座標を取得
                            nTargetX = m_cGridData.lstCalc[nCalcID - 1].nOutX;
                            nTargetY = m_cGridData.lstCalc[nCalcID - 1].nOutY;

                            //計算対象のセルが省略の場合はコントロールのセルとする。
                            if (nTargetX == 0) nTargetX = nX;
                            // An output coordinate of 0 stands for the source cell itself, so row
                            // 0 and column 0 cannot be named as targets.
                            if (nTargetY == 0) nTargetY = nY;
                            //演算結果のセル座標に値を出力
                            SetCell_ValueNumber(nTargetX, nTargetY, nCalcValue);
                            // The output cell's position is stored before redrawing, since that
                            // cell carries formulas of its own.
                            if (m_cGridData.lstGyo[nTargetY].lstCell[nTargetX].strCalcId.Length > 0)
                            {
                                m_nCalcTargetX = nTargetX;  //演算操作位置を指定
                                m_nCalcTargetY = nTargetY;  //演算操作位置を指定
                                GridCalc_CalcDisp(nTargetX, nTargetY);    //演算描写
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The cells written before the failure keep their new values.
                MessageBox.Show("FcGridLineCalc計算ERR " + ex.Message);
                ErrLog("FcGridLineCalc計算ERR " + ex.Message);
            }
        }
        #endregion
    }
}
