/*
 * Holds the whole state of a grid as public fields and lists: layout and look settings, one
 * FcGridY per row with one FcGridCell per column, combo item lists, formulas, joined-cell
 * rectangles and database column definitions. Every cell accessor indexes lstGyo[Y].lstCell[X],
 * row first, so the rows and cells must already exist out to the requested position; nothing in
 * this class adds rows or cells. Value writes go through setData, which flags the row as changed
 * or in use, and the combo helpers call setData and setDispData so those flags stay in step.
 * Sorting reorders whole row objects among data rows 1 and up, then puts each position's original
 * column-0 cell back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// FcGridの全データ（グリッド設定、行、セル、リスト、計算式）
    /// 行・列とも 0 = ヘッダ、データは 1 から。nXCount/nYCount はヘッダを含む数。
    /// </summary>
    public class FcGridData
    {
        #region グリッド設定
        /// <summary>
        /// Both counts include the header row or column. Sort checks its column against nXCount,
        /// and SortRows sorts only up to the smaller of nYCount and lstGyo.Count.
        /// </summary>
        public int nXCount = 0;
        public int nYCount = 0;
        public string strXWidth = "";
        public string strYHeight = "";
        public FcGrid.eWidthUnit eWidthUnit = FcGrid.eWidthUnit.Pixels;
        public int nFrameFixedX = 0;
        public int nFrameFixedY = 0;
        public Padding pdMargin = new Padding(0);
        public int nLineWidth = 1;
        public Color clLineColor = Color.Gray;
        public DashStyle eLineType = DashStyle.Solid;
        public FcGrid.eScrollBer eScrollBer = FcGrid.eScrollBer.Auto;
        /// <summary>
        /// The scroll bar sizes are read from the system metrics once, when the instance is
        /// created, and are not refreshed afterwards.
        /// </summary>
        public int nXScrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
        public int nYScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
        public Color clSelectForeColor = SystemColors.HighlightText;
        public Color clSelectBackColor = SystemColors.Highlight;
        public Brush brDammyBackColor = new SolidBrush(SystemColors.Control);
        public int nColorPattern = 1;
        public bool bInputRowBold = false;
        public int nMultiLine = 0;
        public int nFreeDataCount = 16;
        public int nComboPatternCount = 6;

        // 初期フォント 1～3（lstFont[0..2]）
        public string strDefFontName = SystemFonts.DefaultFont.FontFamily.Name;
        public float nDefFontSize = 9F;
        public FontStyle eDefFontStyle = FontStyle.Regular;
        public string strDefFontName2 = SystemFonts.DefaultFont.FontFamily.Name;
        public float nDefFontSize2 = 9F;
        public FontStyle eDefFontStyle2 = FontStyle.Bold;
        public string strDefFontName3 = SystemFonts.DefaultFont.FontFamily.Name;
        public float nDefFontSize3 = 12F;
        public FontStyle eDefFontStyle3 = FontStyle.Regular;

        // DB
        public bool bDbUse = false;
        public int nDbRecordCount = 0;
        public bool[] bDbSelect = new bool[0];
        #endregion

        #region 色パターン（SetGrid_ColorPattern 1～3）
        /// <summary>
        /// Each of the six template arrays holds three entries, one per colour pattern, in the same
        /// order in every array.
        /// </summary>
        public Color[] clTemplate_LeftHead_BackColor = { SystemColors.Control, Color.FromArgb(198, 217, 241), Color.FromArgb(206, 231, 196) };
        public Color[] clTemplate_TopHead_BackColor = { SystemColors.Control, Color.FromArgb(79, 129, 189), Color.FromArgb(84, 140, 71) };
        public Color[] clTemplate_Data_BackColor = { Color.White, Color.FromArgb(240, 246, 255), Color.FromArgb(245, 252, 240) };
        public Color[] clTemplate_LeftHead_ForeColor = { Color.Black, Color.Navy, Color.DarkGreen };
        public Color[] clTemplate_TopHead_ForeColor = { Color.Black, Color.White, Color.White };
        public Color[] clTemplate_Data_ForeColor = { Color.Black, Color.Black, Color.Black };
        #endregion

        #region リスト
        /// <summary>
        /// Indexed by row Y, with row 0 as the header row; each row's lstCell is indexed by column
        /// X, with column 0 as the row header.
        /// </summary>
        public List<FcGridY> lstGyo = new List<FcGridY>();
        public List<int> lstXKeta = new List<int>();
        public List<int> lstXWidth = new List<int>();
        public List<int> lstYHeight = new List<int>();
        public List<int> lstMarginLeft = new List<int>();
        public List<int> lstMarginRight = new List<int>();
        public List<Font> lstFont = new List<Font>();
        public List<GridListItem> lstListItem = new List<GridListItem>();
        public List<GridCalc> lstCalc = new List<GridCalc>();
        public List<Rectangle> lstJoinGroup = new List<Rectangle>();   // X,Y = 先頭セル Width,Height = 最終セル
        public List<bool> lstJoinBmpFlg = new List<bool>();
        public List<FcGridDbCulunm> lstDbCulunm = new List<FcGridDbCulunm>();
        #endregion

        #region 内部クラス
        /// <summary>１セル</summary>
        public class FcGridCell
        {
            public FcGrid.eDataStyle eDataStyle = FcGrid.eDataStyle.Static;
            public string strCellData = "";         // 値（チェック:"true" 日付:yyyyMMdd[HHmmss] コンボ:ID）
            public string strCellDispData = "";     // 表示文字列
            public decimal decCellData = 0;         // 計算用の数値
            public int nCellSelectIndex = -1;       // コンボ選択 -1 = 未選択
            public int nComboPattern = 0;           // lstListItem の番号（1～）
            public int nJointGroupNo = 0;           // lstJoinGroup の番号（1～） 0 = 連結なし
            public int nFontCode = 0;               // lstFont の番号
            public string strCalcId = "";
            public Color clCellForeColor = Color.Black;
            public Color clCellBackColor = Color.White;
            public HorizontalAlignment eTextAlign = HorizontalAlignment.Left;
            public StringAlignment eTextVerticalAlign = StringAlignment.Center;
            public bool bTextMultiline = false;
            public ImeMode eImeMode = ImeMode.NoControl;
            public int nMaxLength = 0;
            public bool bByteLength = false;
            public bool bRevers = false;
            // 罫線 0=左 1=上 2=右 3=下
            public Color[] clLineColor = new Color[4];
            public DashStyle[] eLineType = new DashStyle[4];
            /// <summary>
            /// All four sides start enabled, unlike the colour and type arrays, which start at
            /// their default values.
            /// </summary>
            public bool[] bLineEnabled = { true, true, true, true };
            public FcGrid.eDisableLine eDisableLine = FcGrid.eDisableLine.None;
            // Enter時の移動
            public FcGrid.eEnterScroll_inner eEnterScroll = FcGrid.eEnterScroll_inner.Auto;
            public int nEnterScrollX = 0;
            public int nEnterScrollY = 0;
            // 数値
            public string strCustomFormat = "";
            public bool bZeroDispFlg = true;
            public FcNumber.eMoneyDisp eMoneyDispFlg = FcNumber.eMoneyDisp.Standard;
            public FcNumber.eMinusColor eMinusColor = FcNumber.eMinusColor.Standard;
            public FcNumber.eMinusSymbol eMinusSymbol = FcNumber.eMinusSymbol.Sign;
            public string strBracketsLeft = "";
            public string strBracketsRight = "";
            public bool bNullInfoDispFlg = false;
            public string strNullInfo = "";
            // 日付
            public FcDate.eDateFromat eDateFromat = FcDate.eDateFromat.DateYMD_Model1;
            public FcDate.eNengoSelect eNengoSelect = FcDate.eNengoSelect.Nomal;
            public FcDate.eTimeZoneSelect eTimeZoneSelect = FcDate.eTimeZoneSelect.Nomal;
            public bool bDefaultDate = false;
            // 入力チェック [0]=最小 [1]=最大
            public bool bIsValidateNotNull = false;
            public bool bIsValidateMaxLength = false;
            public bool bIsValidateDatetime = false;
            public bool bIsValidateRange_int = false;
            public bool bIsValidateRange_decimal = false;
            public bool bIsValidateRange_datetime = false;
            public int nValidateMaxLength = 0;
            public int[] nValidateRange_int = new int[2];
            public decimal[] nValidateRange_decimal = new decimal[2];
            public DateTime[] nValidateRange_datetime = new DateTime[2];

            /// <summary>
            /// MemberwiseClone copies only references to arrays, so each array is cloned again.
            /// Without this, changing a border or a validation range on the copy would also change
            /// the source cell. Strings are immutable and the other fields are value types, so
            /// sharing them is harmless.
            /// </summary>
            public FcGridCell Copy()
            {
                FcGridCell c = (FcGridCell)MemberwiseClone();
                c.clLineColor = (Color[])clLineColor.Clone();
                c.eLineType = (DashStyle[])eLineType.Clone();
                c.bLineEnabled = (bool[])bLineEnabled.Clone();
                c.nValidateRange_int = (int[])nValidateRange_int.Clone();
                c.nValidateRange_decimal = (decimal[])nValidateRange_decimal.Clone();
                c.nValidateRange_datetime = (DateTime[])nValidateRange_datetime.Clone();
                return c;
            }
        }

        /// <summary>１行</summary>
        public class FcGridY
        {
            public List<FcGridCell> lstCell = new List<FcGridCell>();
            /// <summary>
            /// CountNo 1 maps to index 0. The accessors check against this list's own Count, so a
            /// row whose list was never filled ignores every write.
            /// </summary>
            public List<string> lstFree = new List<string>();   // フリーデータ（番号は 1～）
            public bool bSelect = false;
            /// <summary>
            /// Set by setData whenever a value actually changes; nothing in this class clears it.
            /// </summary>
            public bool bDataInput = false;     // 値が変更された行
            public bool bUsed = false;          // データが入っている行
            /// <summary>
            /// SortDB restores rows into ascending order of this number.
            /// </summary>
            public int nSort = 0;               // DBのレコード番号
        }

        /// <summary>DB接続時の列定義</summary>
        public class FcGridDbCulunm
        {
            public string strCulunmName = "";
            public FcGrid.eDB_CulunmType eCulunmType = FcGrid.eDB_CulunmType.DB_string;
        }
        #endregion

        #region セルの読み書き
        /// <summary>
        /// Returns the live cell object, so changes made through it affect the grid directly. An
        /// index beyond either list throws ArgumentOutOfRangeException.
        /// </summary>
        public FcGridCell getCell(int X, int Y)
        {
            return lstGyo[Y].lstCell[X];
        }

        /// <summary>値を格納する 変わった場合 true（行に変更・使用の印を付ける）</summary>
        public bool setData(int X, int Y, string strData)
        {
            // A null value is turned into "" so that the comparison and the Length test below
            // always see a string.
            if (strData == null) strData = "";
            FcGridCell cCell = lstGyo[Y].lstCell[X];
            // String inequality here is ordinal, so a change that only alters letter case still
            // counts as a change.
            bool bChange = (cCell.strCellData != strData);
            cCell.strCellData = strData;
            if (bChange) lstGyo[Y].bDataInput = true;
            // Column 0 never marks a row as used, and writing "" never clears the flag. After a
            // value is cleared, the row still counts as used.
            if (X > 0 && strData.Length > 0) lstGyo[Y].bUsed = true;
            return bChange;
        }

        public string getData(int X, int Y)
        {
            return lstGyo[Y].lstCell[X].strCellData;
        }

        public void setDispData(int X, int Y, string strData)
        {
            lstGyo[Y].lstCell[X].strCellDispData = (strData == null) ? "" : strData;
        }

        public string getDispData(int X, int Y)
        {
            return lstGyo[Y].lstCell[X].strCellDispData;
        }

        /// <summary>
        /// Resets all four value fields directly instead of going through setData, so the row's
        /// bDataInput and bUsed flags are left as they were.
        /// </summary>
        public void setDataClr(int X, int Y)
        {
            FcGridCell cCell = lstGyo[Y].lstCell[X];
            cCell.strCellData = "";
            cCell.strCellDispData = "";
            cCell.decCellData = 0;
            cCell.nCellSelectIndex = -1;
        }

        public FcGrid.eDataStyle getDataStyle(int X, int Y)
        {
            return lstGyo[Y].lstCell[X].eDataStyle;
        }

        public void setForeColor(int X, int Y, Color clColor) { lstGyo[Y].lstCell[X].clCellForeColor = clColor; }
        public void setBackColor(int X, int Y, Color clColor) { lstGyo[Y].lstCell[X].clCellBackColor = clColor; }
        public void setFontCode(int X, int Y, int nFontCode) { lstGyo[Y].lstCell[X].nFontCode = nFontCode; }
        public int getFontCode(int X, int Y) { return lstGyo[Y].lstCell[X].nFontCode; }
        public void setTextAlign(int X, int Y, HorizontalAlignment eAlign) { lstGyo[Y].lstCell[X].eTextAlign = eAlign; }
        public void setTextVerticalAlign(int X, int Y, StringAlignment eAlign) { lstGyo[Y].lstCell[X].eTextVerticalAlign = eAlign; }
        public void setTextMultiline(int X, int Y, bool bMultiline) { lstGyo[Y].lstCell[X].bTextMultiline = bMultiline; }

        // 罫線（方向 Left/Top/Right/Bottom = 配列 0～3）
        public Color getLineColor(int X, int Y, FcGrid.eCellDirection eDirection) { return lstGyo[Y].lstCell[X].clLineColor[(int)eDirection]; }
        public DashStyle getLineType(int X, int Y, FcGrid.eCellDirection eDirection) { return lstGyo[Y].lstCell[X].eLineType[(int)eDirection]; }
        public bool getLineEnabled(int X, int Y, FcGrid.eCellDirection eDirection) { return lstGyo[Y].lstCell[X].bLineEnabled[(int)eDirection]; }
        #endregion

        #region コンボボックス
        /// <summary>コンボの選択番号をセットし、ID と表示文字列をセルに入れる 変わった場合 true</summary>
        public bool setSelectIndexData(int X, int Y, int nSelectIndex)
        {
            // Example: with IDs {"A","B"}, index 1 stores "B" as the data and the matching name as
            // the display text. Index 5, a negative index, or a cell with no list all become -1
            // with an empty ID and an empty display text.
            FcGridCell cCell = lstGyo[Y].lstCell[X];
            string strId = "";
            string strName = "";
            GridListItem cItem = getListItem(cCell);
            if (cItem == null || nSelectIndex < 0 || nSelectIndex >= cItem.lstStrId.Count) nSelectIndex = -1;
            else
            {
                strId = cItem.lstStrId[nSelectIndex];
                strName = cItem.lstStrData[nSelectIndex];
            }
            bool bChange = (cCell.nCellSelectIndex != nSelectIndex);
            cCell.nCellSelectIndex = nSelectIndex;
            // The call's result is ORed into bChange, so a change in either the index or the
            // stored ID reports true. Changes to the display text are not counted.
            if (setData(X, Y, strId)) bChange = true;
            setDispData(X, Y, strName);
            return bChange;
        }

        /// <summary>IDからコンボの選択番号を返す 見つからない場合 -1</summary>
        public int getSelectIndexData(int X, int Y, string strId)
        {
            GridListItem cItem = getListItem(lstGyo[Y].lstCell[X]);
            if (cItem == null) return -1;
            // List.IndexOf uses ordinary string equality, so the ID must match exactly, including
            // case; an ID that is not found returns -1.
            return cItem.lstStrId.IndexOf(strId);
        }

        private GridListItem getListItem(FcGridCell cCell)
        {
            // nComboPattern is 1-based. The default of 0, or a number past the end of the list,
            // means the cell has no list; pattern 1 maps to lstListItem[0].
            if (cCell.nComboPattern < 1 || cCell.nComboPattern > lstListItem.Count) return null;
            return lstListItem[cCell.nComboPattern - 1];
        }
        #endregion

        #region フリーデータ（CountNo は 1～）
        public void setFreeData(int Y, int CountNo, string strData)
        {
            // An out-of-range number is ignored without an error here, and getFreeData returns ""
            // for it.
            if (CountNo < 1 || CountNo > lstGyo[Y].lstFree.Count) return;
            lstGyo[Y].lstFree[CountNo - 1] = strData;
        }

        public string getFreeData(int Y, int CountNo)
        {
            if (CountNo < 1 || CountNo > lstGyo[Y].lstFree.Count) return "";
            return lstGyo[Y].lstFree[CountNo - 1];
        }
        #endregion

        #region コピー・ソート
        /// <summary>セルの設定（スタイル、色、書式、罫線…）を写す 値と連結は写さない</summary>
        public void CellDataCopy(int XFrom, int YFrom, int XTo, int YTo)
        {
            // The target is replaced by a new object rather than updated in place. A reference
            // obtained earlier through getCell for the target no longer points into the grid.
            FcGridCell cTo = lstGyo[YTo].lstCell[XTo];
            FcGridCell cNew = lstGyo[YFrom].lstCell[XFrom].Copy();
            cNew.strCellData = cTo.strCellData;
            cNew.strCellDispData = cTo.strCellDispData;
            cNew.decCellData = cTo.decCellData;
            cNew.nCellSelectIndex = cTo.nCellSelectIndex;
            // The join group number stays with the target position, so copying a style never joins
            // or separates cells.
            cNew.nJointGroupNo = cTo.nJointGroupNo;
            lstGyo[YTo].lstCell[XTo] = cNew;
        }

        /// <summary>
        /// データ行（1～）を列 X の値で並べ替える ヘッダ行と行ヘッダ（列 0）は動かさない
        /// 数値は数値順、日付は yyyyMMddHHmmss 順、他は文字列順 空のセルは常に後ろ
        /// </summary>
        public void Sort(int X, bool bAsc)
        {
            // The column is checked only against nXCount, not against each row's cell count.
            if (X < 0 || X >= nXCount) return;
            SortRows(X, bAsc);
        }

        /// <summary>データ行をレコード順（nSort）に戻す</summary>
        public void SortDB()
        {
            // -1 tells CompareRows to compare nSort instead of a column.
            SortRows(-1, true);
        }

        // 行 a が行 b より後ろなら正 X = -1 はレコード順（nSort）
        private int CompareRows(FcGridY a, FcGridY b, int X, bool bAsc)
        {
            // Record order ignores bAsc and is always ascending.
            if (X < 0) return a.nSort.CompareTo(b.nSort);
            FcGridCell ca = a.lstCell[X];
            FcGridCell cb = b.lstCell[X];
            bool ea = ca.strCellData.Length == 0;
            bool eb = cb.strCellData.Length == 0;
            // true sorts after false, so an empty cell compares as later than a filled one, and
            // two empty cells compare equal. This returns before the bAsc negation, so empty cells
            // end up last in both directions.
            if (ea || eb) return ea.CompareTo(eb);
            int n;
            // The comparison mode is chosen from row a's cell style only.
            switch (ca.eDataStyle)
            {
                case FcGrid.eDataStyle.Number:
                    n = ca.decCellData.CompareTo(cb.decCellData);
                    break;
                case FcGrid.eDataStyle.Date:
                    // Both values are padded to 14 digits with '0', so a date without a time
                    // compares as midnight and sorts before the same day with a later time.
                    n = string.CompareOrdinal(ca.strCellData.PadRight(14, '0'), cb.strCellData.PadRight(14, '0'));
                    break;
                case FcGrid.eDataStyle.ComboBox:
                    // Combo cells sort by their visible text, not by the stored ID.
                    n = string.CompareOrdinal(ca.strCellDispData, cb.strCellDispData);
                    break;
                default:
                    n = string.CompareOrdinal(ca.strCellData, cb.strCellData);
                    break;
            }
            return bAsc ? n : -n;
        }

        // 安定ソート（挿入ソート） 行ヘッダのセルは元の位置に残す
        private void SortRows(int X, bool bAsc)
        {
            // Fewer than 3 rows means the header plus at most one data row, which leaves nothing
            // to reorder.
            int nRows = Math.Min(nYCount, lstGyo.Count);
            if (nRows < 3) return;
            // Column-0 cells of rows 1 to nRows-1 are saved in position order, because the row
            // objects move below and carry their cells with them.
            List<FcGridCell> lstHead = new List<FcGridCell>();
            for (int i = 1; i < nRows; i++)
            {
                lstHead.Add(lstGyo[i].lstCell[0]);
            }
            for (int i = 2; i < nRows; i++)
            {
                FcGridY cY = lstGyo[i];
                int j = i - 1;
                // Rows shift only while the comparison is strictly greater, so equal rows keep
                // their relative order. Example, ascending values 3,1,2: 1 moves before 3, giving
                // 1,3,2; then 2 moves before 3, giving 1,2,3.
                while (j >= 1 && CompareRows(lstGyo[j], cY, X, bAsc) > 0)
                {
                    lstGyo[j + 1] = lstGyo[j];
                    j--;
                }
                lstGyo[j + 1] = cY;
            }
            for (int i = 1; i < nRows; i++)
            {
                // Each position gets back its original row-header cell, so the header column stays
                // fixed while the data moves. The moved row objects themselves are changed to hold
                // those cells.
                lstGyo[i].lstCell[0] = lstHead[i - 1];
            }
        }
        #endregion
    }
}
