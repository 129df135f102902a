/*
 * Part of the FcGrid user control that connects its cell store, m_cGridData, to callers. Helper
 * methods raise the grid's events, write-only properties carry setup values into m_cGridData,
 * read-only properties report positions, counts and selections, and SetCell_ methods write values
 * and formatting into single cells or rectangular ranges. Each event helper builds a GridEventArgs
 * from the current mode, edit cell, selected row and display origin, and sets m_bEventCallFlg only
 * while the subscriber runs. Row and column counts are held one larger than the value given, and
 * the row scans here start at index 1. Every coordinate-based cell setter first checks its cell or
 * corner pair with fuc_memoryChk and returns silently if the check fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using ADODB;

using DorvoZa.Control;
using System.Windows.Forms.Design;

namespace DorvoZa.Control
{
    /// <summary>
    /// Winform用表コントロール
    /// </summary>
    public partial class FcGrid : UserControl
    {
        #region "イベント呼び出し"

        /// <summary>
        /// セル移動イベントを発生させる
        /// </summary>
        protected void FcGrid_CellMoving_Call()
        {
            // Nothing is built and the flag is not touched when no handler is attached, so raising
            // the event with no subscriber costs only this null test.
            if (FcGrid_CellMoving != null)
            {
                // The flag is set just before the handler is invoked and cleared right after it
                // returns, so it is true exactly while subscriber code is running inside this
                // call.
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                // The top-left cell currently on screen is taken from m_rectXY_Disp, so a handler
                // can tell how far the grid has scrolled when the move happened.
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                // In Edit mode the new position is the current edit cell and the old position is
                // the cell recorded in m_nCellMoveX/Y. In Static or Sleep mode neither branch runs
                // and the position fields keep the defaults that GridEventArgs gives them.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nCellMoveX;
                    e.nOldPosY = m_nCellMoveY;
                    //移動前のセルでデータ変更があった場合
                    if (e.nOldPosX == m_nDataChangeX && e.nOldPosY == m_nDataChangeY) e.bCellChange = true;
                }
                // Select mode works on whole rows, so the column is fixed at 1 and the new and old
                // rows are both the selected row. A handler can't see a row change through the old
                // and new Y values here.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nSelectPosY;
                }
                // The handler runs synchronously on the caller's thread, and the flag is reset
                // only after it returns.
                FcGrid_CellMoving(this, e);
                m_bEventCallFlg = false;
            }
        }

        /// <summary>
        /// スクロールイベントを発生させる
        /// </summary>
        protected void FcGrid_Scroll_Call()
        {
            // Same pattern as the cell-moving helper, without the data-change check: the event is
            // built only when a subscriber exists.
            if (FcGrid_Scroll != null)
            {
                // True only while the scroll handler runs.
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                // After a scroll, the display origin is the part that has changed, so these two
                // fields matter most to a scroll handler.
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                // In Edit mode the edit cell and the last recorded move position are reported, the
                // same as for cell moves.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nCellMoveX;
                    e.nOldPosY = m_nCellMoveY;
                }
                // In Select mode the row is reported twice with column 1, so old and new are
                // always equal here.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nSelectPosY;
                }
                // Invoked with this control as sender.
                FcGrid_Scroll(this, e);
                m_bEventCallFlg = false;
            }
        }

        /// <summary>
        /// 入力確定イベントを発生させる
        /// </summary>
        protected void FcGrid_Validate_Call()
        {
            // Raised only when a validate handler is attached.
            if (FcGrid_Validate != null)
            {
                // Set for the duration of the validate handler.
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                // Unlike the move and scroll helpers, the old position here comes from
                // m_nKeyDownX/Y, the position recorded for a key-down, and not from the last cell
                // move.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = m_nEditPosX;
                    e.nPosY = m_nEditPosY;
                    e.nOldPosX = m_nKeyDownX;
                    e.nOldPosY = m_nKeyDownY;
                }
                // In Select mode the new row is the selected row but the old row is the key-down
                // row, so the two can differ here even though the column is fixed at 1.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = m_nSelectPosY;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nKeyDownY;
                }
                // The handler is invoked after all fields are filled; in Static or Sleep mode only
                // the display origin carries values set here.
                FcGrid_Validate(this, e);
                m_bEventCallFlg = false;
            }
        }

        /// <summary>
        /// ボタンクリックイベントを発生させる
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        protected void FcGrid_ButtonClick_Call(int X, int Y)
        {
            // X and Y are the clicked cell supplied by the caller; the event is only built when a
            // button-click handler exists.
            if (FcGrid_ButtonClick != null)
            {
                // True while the button-click handler runs.
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                // Static and Edit modes fill the arguments the same way: the clicked cell as the
                // new position and the key-down position as the old one.
                if (m_eSelectMode == eSelectMode.Static)
                {
                    e.nPosX = X;
                    e.nPosY = Y;
                    e.nOldPosX = m_nKeyDownX;
                    e.nOldPosY = m_nKeyDownY;
                }
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    e.nPosX = X;
                    e.nPosY = Y;
                    e.nOldPosX = m_nKeyDownX;
                    e.nOldPosY = m_nKeyDownY;
                }
                // In Select mode only the clicked row is kept and the column is forced to 1,
                // matching the row-based reporting of the other helpers. In Sleep mode neither
                // position is set here.
                if (m_eSelectMode == eSelectMode.Select)
                {
                    e.nPosX = 1;
                    e.nPosY = Y;
                    e.nOldPosX = 1;
                    e.nOldPosY = m_nKeyDownY;
                }
                // Invoked synchronously, then the flag is cleared.
                FcGrid_ButtonClick(this, e);
                m_bEventCallFlg = false;
            }
        }

        /// <summary>
        /// 選択肢変更イベントを発生させる
        /// </summary>
        protected void FcGrid_SelectedIndexChanged_Call()
        {
            // Raised only when a selected-index handler exists.
            if (FcGrid_SelectedIndexChanged != null)
            {
                // True while the handler runs.
                m_bEventCallFlg = true;
                GridEventArgs e = new GridEventArgs();
                e.nTopLeftX = m_rectXY_Disp.X;
                e.nTopLeftY = m_rectXY_Disp.Y;
                // Unlike the other helpers, this one does not branch on mode: it always reports
                // the edit cell and sets the old and click positions to 0 explicitly.
                e.nPosX = m_nEditPosX;
                e.nPosY = m_nEditPosY;
                e.nOldPosX = 0;
                e.nOldPosY = 0;
                e.nClickX = 0;
                e.nClickY = 0;
                // The handler receives the edit cell as the place where the choice changed.
                FcGrid_SelectedIndexChanged(this, e);
                m_bEventCallFlg = false;
            }
        }

        #endregion "イベント呼び出し"

        #region "プロパティ一覧"

        /// <summary>
        /// Gridの属性を設定する
        /// </summary>
        /// <remarks>DorvoZa.Control.FcGrid.eWidthUnit</remarks>
        [Category("★Gridの属性"), DefaultValueAttribute(eWidthUnit.Pixels), Description("Gridの属性")]
        public eWidthUnit SetGrid_WidthUnit { set { m_cGridData.eWidthUnit = value; } }

        /// <summary>
        /// 横マスの総数
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(0), Description("横マスの総数")]
        public int SetGrid_XCount { set { m_cGridData.nXCount = value + 1; } }

        /// <summary>
        /// 縦マスの総数
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(0), Description("縦マスの総数")]
        public int SetGrid_YCount
        {
            // The count is held as value + 1, so the getter GetGrid_YCount subtracts 1 again:
            // passing 20 stores 21 and the getter returns 20.
            set
            {
                // The scrollbar maximum is nYCount − 2 − nFrameFixedY. For example, 20 rows with
                // one fixed row give 21 − 2 − 1 = 18. With a value of 0 the count is still stored,
                // but the scrollbar is left unchanged.
                m_cGridData.nYCount = value + 1;
                //スクロールバー設定
                if (value > 0) vScrollBar.Maximum = m_cGridData.nYCount - 2 - m_cGridData.nFrameFixedY;
            }
        }

        /// <summary>
        /// 横マスの幅を入力　1,2,3,…
        /// </summary>
        /// <remarks>入力制限：書式nnn(パーセント,5minを除く)＊残り幅あり</remarks>
        [Category("★Gridの属性"), DefaultValueAttribute(""), Description("横マスの幅を入力 1、2、3，…")]
        public string SetGrid_XWidth { set { m_cGridData.strXWidth = value; } }

        /// <summary>
        /// 縦マスの高さを入力　1，2，3，…
        /// </summary>
        /// <remarks>入力制限：書式nnnn,nnn(パーセント,5minを除く)＊残り高さあり</remarks>
        [Category("★Gridの属性"), DefaultValueAttribute(""), Description("縦マスの高さを入力 1、2、3，…")]
        public string SetGrid_YHeight { set { m_cGridData.strYHeight = value; } }

        /// <summary>
        /// 空白マージンを設定する(全体)
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(""), Description("空白マージンを設定する(全体)<Left,Top,Right,Bottom>")]
        public Padding SetGrid_Margin { set { m_cGridData.pdMargin = value; m_cGridData.pdMargin.Top += 1; m_cGridData.pdMargin.Bottom -= 1;
                                              // Before this test the stored margin has already had
                                              // Top raised by 1 and Bottom lowered by 1, so
                                              // Padding(2,3,2,3) is held as Left 2, Top 4, Right
                                              // 2, Bottom 2. Only Left and Right go into the
                                              // per-column lists, which are sized from nXCount on
                                              // the first call. SetGrid_XCount should therefore be
                                              // set first, or the lists get too few entries.
                                              if (m_cGridData.lstMarginLeft.Count == 0)
                                              {
                                                  // On the first call, each column slot, slot 0
                                                  // included, gets the whole-grid left and right
                                                  // margin.
                                                  for (int i = 0; i < m_cGridData.nXCount; i++)
                                                  {
                                                      m_cGridData.lstMarginLeft.Add(m_cGridData.pdMargin.Left);
                                                      m_cGridData.lstMarginRight.Add(m_cGridData.pdMargin.Right);
                                                  }
                                              }
                                              else
                                              {
                                                  // On later calls the existing entries are
                                                  // overwritten in place, which resets any per-column
                                                  // values set earlier by SetGrid_MarginX.
                                                  for (int i = 0; i < m_cGridData.nXCount; i++)
                                                  {
                                                      m_cGridData.lstMarginLeft[i] = m_cGridData.pdMargin.Left;
                                                      m_cGridData.lstMarginRight[i] = m_cGridData.pdMargin.Right;
                                                  }
                                              }
                                          }
                        }

        /// <summary>
        /// 空白マージンを設定する(個別指定)
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(""), Description("空白マージンを設定する 個別指定<X1,Xn,Left,Right>")]
        public void SetGrid_MarginX(int X, int X2, int nMarginLeft, int nMarginRight) { if (!fuc_memoryChk(X, 0, X2, 0)) { return; }

                // The range check uses row 0 for both corners, so only the columns are tested. If
                // no whole-grid margin has been set yet, the lists are first filled with the
                // current pdMargin values so that the indexes below exist.
                if (m_cGridData.lstMarginLeft.Count == 0)
                {
                    for (int i = 0; i < m_cGridData.nXCount; i++)
                    {
                        m_cGridData.lstMarginLeft.Add(m_cGridData.pdMargin.Left);
                        m_cGridData.lstMarginRight.Add(m_cGridData.pdMargin.Right);
                    }
                }

                // The range X..X2 is inclusive: X = 2 and X2 = 4 change columns 2, 3 and 4, and
                // the other columns keep their earlier margins.
                for (int x = X; x <= X2; x++)
                {
                    m_cGridData.lstMarginLeft[x] = nMarginLeft;
                    m_cGridData.lstMarginRight[x] = nMarginRight;
                }
            }

        /// <summary>
        /// グリッドの動作モード
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute("0:入力部なし"), Description("グリッドの動作モード")]
        public eSelectMode SetGrid_SelectMode { set
                                                {
                                                    // Only when the grid leaves Sleep mode does the new
                                                    // mode trigger FcGrid_Resize. The new mode is
                                                    // assigned first so the resize runs with it, and
                                                    // null sender and args are passed because no real
                                                    // resize event occurred.
                                                    if (m_eSelectMode == eSelectMode.Sleep) {
                                                        m_eSelectMode = value;
                                                        FcGrid_Resize(null, null);
                                                    }
                                                    else {
                                                        // From any mode other than Sleep, the new mode is
                                                        // only stored, with no relayout.
                                                        m_eSelectMode = value;
                                                    }
                                                }
                                            }
            
        /// <summary>
        /// ヘッダーの下のスクロールしないヶ所
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1), Description("固定部の下のスクロールしないマスの数")]
        public int SetGrid_FrameFixedY
        {
            // Set-only property: the stored value can't be read back through it.
            set
            {
                // The scrollbar maximum is recomputed with whatever nYCount holds now, so the same
                // formula applies whether this is set before or after SetGrid_YCount. For example,
                // nYCount 21 with 2 fixed rows gives 21 − 2 − 2 = 17.
                m_cGridData.nFrameFixedY = value;
                //スクロールバー設定
                vScrollBar.Maximum = m_cGridData.nYCount - 2 - m_cGridData.nFrameFixedY;
            }
        }

        /// <summary>
        /// 横マスのスクロールしないヶ所
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1), Description("固定部の右のスクロールしないマスの数")]
        public int SetGrid_FrameFixedX { set { m_cGridData.nFrameFixedX = value; } }

        /// <summary>
        /// Stores the scrollbar choice in m_cGridData; nothing else is updated at assignment time.
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1), Description("スクロールの有無")]
        public eScrollBer SetGrid_ScrollBar { set { m_cGridData.eScrollBer = value; } }

        /// <summary>
        /// 横スクロールバーの高さ
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1), Description("横スクロールバーの高さ(0以下の場合はデフォルト)")]
        public int SetGrid_XScrollBarHeight { set { m_cGridData.nXScrollBarHeight = value; } }

        /// <summary>
        /// 縦スクロールバーの幅
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1), Description("縦スクロールバーの幅(0以下の場合はデフォルト)")]
        public int SetGrid_YScrollBarWidth { set { m_cGridData.nYScrollBarWidth = value; } }

        /// <summary>
        /// グリッドの線の色  タイトル部はタイトル部の色が付くので注意
        /// </summary>
        [Category("★Gridの属性"), Description("グリッドの線の色")]
        public Color SetGrid_LineColor { set { m_cGridData.clLineColor = value; } }

        /// <summary>
        /// グリッドの線の太さ
        /// </summary>
        [Category("★Gridの属性")]
        public int SetGrid_LineWidth { set { m_cGridData.nLineWidth = value; } }
        
        /// <summary>
        /// グリッドの線の種類 実線、ドット等
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(DashStyle.Solid), Description("グリッドの線の種類 実線、ドット等")]
        public DashStyle SetGrid_LineType { set { m_cGridData.eLineType = value; } }

        /// <summary>
        /// 選択色
        /// </summary>
        [Category("★Gridの属性"), Description("選択時の色")]
        public void SetGrid_SelectColor(Color cForeColor, Color cBackColor) {
            // The text and background colors used for selection are stored as a pair, so both must
            // be passed together; there is no way to set one and keep the other through this
            // method.
            m_cGridData.clSelectForeColor = cForeColor;
            m_cGridData.clSelectBackColor = cBackColor;
        }

        /// <summary>
        /// 代表の色パターン
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(1)]
        public int SetGrid_ColorPattern { set { m_cGridData.nColorPattern = value; if (m_cGridData.nColorPattern < 1 || m_cGridData.nColorPattern > 3) m_cGridData.nColorPattern = 1; } }

        /// <summary>初期フォント1 フォント名
        /// </summary>
        [Category("★Gridの属性")]
        public string SetGrid_DefaultFontName { set { m_cGridData.strDefFontName = value; } }

        /// <summary>
        /// 初期フォント1 フォントサイズ
        /// </summary>
        [Category("★Gridの属性")]
        public float SetGrid_DefaultFontSize { set { m_cGridData.nDefFontSize = value; } }

        /// <summary>
        /// 初期フォント1 フォントスタイル
        /// </summary>
        [Category("★Gridの属性")]
        public FontStyle SetGrid_DefaultFontStyl { set { m_cGridData.eDefFontStyle = value; } }

        /// <summary>初期フォント2 フォント名
        /// </summary>
        [Category("★Gridの属性")]
        public string SetGrid_DefaultFontName2 { set { m_cGridData.strDefFontName2 = value; } }

        /// <summary>
        /// 初期フォント2 フォントサイズ
        /// </summary>
        [Category("★Gridの属性")]
        public float SetGrid_DefaultFontSize2 { set { m_cGridData.nDefFontSize2 = value; } }

        /// <summary>
        /// 初期フォント2 フォントスタイル
        /// </summary>
        [Category("★Gridの属性")]
        public FontStyle SetGrid_DefaultFontStyl2 { set { m_cGridData.eDefFontStyle2 = value; } }

        /// <summary>初期フォント3 フォント名
        /// </summary>
        [Category("★Gridの属性")]
        public string SetGrid_DefaultFontName3 { set { m_cGridData.strDefFontName3 = value; } }

        /// <summary>
        /// 初期フォント3 フォントサイズ
        /// </summary>
        [Category("★Gridの属性")]
        public float SetGrid_DefaultFontSize3 { set { m_cGridData.nDefFontSize3 = value; } }

        /// <summary>
        /// 初期フォント3 フォントスタイル
        /// </summary>
        [Category("★Gridの属性")]
        public FontStyle SetGrid_DefaultFontStyl3 { set { m_cGridData.eDefFontStyle3 = value; } }

        /// <summary>
        /// 自由選択肢の数
        /// </summary>
        /// <remarks>２重配列で取っているので、固い数を入れる</remarks>
        [Category("★Gridの属性"), DefaultValueAttribute(16), Description("自由選択肢の数 メモ２重配列で取っているので、固い数を入れる")]
        public int SetGrid_FreeDataCount { set { m_cGridData.nFreeDataCount = value; } }

        /// <summary>
        /// コンボボックスの種類の数
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(6), Description("コンボボックスのパターンの数 メモ２重配列で取っているので、固い数を入れる")]
        public int SetGrid_ComboPatternCount { set { m_cGridData.nComboPatternCount = value; } }

        /// <summary>
        /// 列クリック時のソート機能を持つか？初期設定：False
        /// </summary>
        [Category("★Gridの属性")]
        public bool SetGrid_SortUseFlg { set { m_bSortUseFlg = value; } }

        /// <summary>
        /// 入力部を強調表示
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(false), Description("Trueで入力部のフォントを太くする")]
        public bool SetGrid_InputRowBold { set { m_cGridData.bInputRowBold = value; } }

        /// <summary>
        /// マウスホイールの挙動　ページスクロール有無
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(false), Description("MouseWhile時の挙動 False:行単位で移動 True:ページ単位で移動")]
        public bool SetGrid_MouseWheelPageScroll { set { m_bMouseWheelPageScroll = value; } }

        /// <summary>
        /// ページスクロール時の移動行数
        /// </summary>
        [Category("★Gridの属性"), Description("MouseWhile時の挙動 行単位で移動のとき：移動する行数を指定(0第二の固定部と同様)")]
        public int SetGrid_SetTaniScroll { set { m_nTaniScrollLine = value; } }

        /// <summary>
        /// When true, GetGrid_MultiSelect reads the selection from the record array bDbSelect and
        /// not from the rows.
        /// </summary>
        [Category("▼DataAccess"), DefaultValueAttribute(false), Description("True:DBアクセスを使用する")]
        /// <summary>
        /// DBと接続して使用するかどうか
        /// </summary>
        public bool SetGrid_DB_Use { set { m_cGridData.bDbUse = value; } }

        /// <summary>
        /// The recordset is handed straight to m_DB through its SetRecordset member; nothing is
        /// read from it here.
        /// </summary>
        [Category("▼DataAccess"), Description("DB Recordset")]
        public ADODB.Recordset SetGrid_DB_Recordset { set { m_DB.SetRecordset = value; } }

        /// <summary>
        /// DB接続時のデータベースのフィールドの設定
        /// </summary>
        /// <param name="X">フィールド番号(1～256)</param>
        /// <param name="strCulunmName">フィールド名(大文字、日本語対応)</param>
        /// <param name="eType">フィールドのType</param>
        [Category("▼DataAccess"), Description("DB Culunm"), Browsable(false)]
        public void SetGrid_DB_Culunm(int X, String strCulunmName, eDB_CulunmType eType)
        {
            // Field numbers are 1-based and limited to 1..256; any other number is ignored without
            // notice.
            if (X > 256 || X < 1) return;
            // The column list grows with empty FcGridDbCulunm entries until it holds X items.
            // Setting field 3 on an empty list adds three entries and fills only the last one,
            // leaving fields 1 and 2 blank until they are set.
            while (X > m_cGridData.lstDbCulunm.Count) {
                m_cGridData.lstDbCulunm.Add(new FcGridData.FcGridDbCulunm());
            }
            // The list is zero-based, so field X is stored at index X − 1, unlike cell
            // coordinates, which are used as given.
            m_cGridData.lstDbCulunm[X-1].strCulunmName = strCulunmName;
            m_cGridData.lstDbCulunm[X-1].eCulunmType = eType;
        }

        /// <summary>
        /// The record count is only stored here; no list or array is resized at this point.
        /// </summary>
        [Category("▼DataAccess"), Description("DB RecordCount"), Browsable(false)]
        public int SetGrid_DB_RecordCount { set { m_cGridData.nDbRecordCount = value; } }

        /// <summary>  行数固定時の行スクロールの可不可
        /// </summary>
        [Category("★Gridの属性"), DefaultValueAttribute(false), Description("0:行のスクロールを可能にする 1以上:この行数を超えたら次行変き行を再表示する")]
        public int SetGrid_MultiLine { set { m_cGridData.nMultiLine = value; } }

        /// <summary>
        /// Only the flag m_bContextMenuFlg is stored here.
        /// </summary>
        [Category("★Gridの属性"), Description("コンテキスト有効")]
        public bool SetGrid_ContextMenuFlg { set { m_bContextMenuFlg = value; } }

        /// <summary>
        /// 現在の編集位置　横方向
        /// </summary>
        public int GetGrid_X { get { if (m_eSelectMode == eSelectMode.Edit) { 
                                            // The edit column is reported only in Edit mode; in
                                            // every other mode the getter returns 0, so 0 means
                                            // "no edit cell" and not a real column.
                                            return m_nEditPosX;
                                     } else { return 0; } 
                             }
        }

        /// <summary>
        /// 表示の先頭位置　横方向
        /// </summary>
        public int GetGrid_LeftX
        {
            get
            {
                // The leftmost displayed column is reported only in Edit mode; in other modes the
                // getter returns 0.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    return m_rectXY_Disp.X;
                }
                else { return 0; }
            }
        }

        /// <summary>
        /// 現在の編集位置　縦方向　編集モード以外では選択行を返す
        /// </summary>
        public int GetGrid_Y { get { if (m_eSelectMode == eSelectMode.Edit) { 
                                            // Outside Edit mode the selected row is returned, so
                                            // in Select mode this is the row the user picked.
                                            return m_nEditPosY;
                                     } else { return m_nSelectPosY; } 
                             }
        }

        /// <summary>
        /// 表示の先頭位置　縦方向　編集モード以外では選択行を返す
        /// </summary>
        public int GetGrid_TopY
        {
            get
            {
                // Outside Edit mode this getter returns the selected row, not the top displayed
                // row, so it gives the same value as GetGrid_Y there.
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    return m_rectXY_Disp.Y;
                }
                else { return m_nSelectPosY; }
            }
        }

        /// <summary>
        /// 横の配置を数値で返す
        /// </summary>
        public int GetGrid_XCount { get { return m_cGridData.nXCount - 1; } }

        /// <summary>
        /// 縦の配置を数値で返す
        /// </summary>
        public int GetGrid_YCount { get { return m_cGridData.nYCount - 1; } }

        /// <summary>
        /// 選択された行を返す 複数行選択で使用する
        /// </summary>
        /// <remarks>xxx,xxx,xxx</remarks>
        public string GetGrid_MultiSelect
        {
            get
            {
                // Builds a comma-separated list of row numbers with no spaces, such as "2,5". It
                // returns an empty string when nothing is selected.
                string strret = "";
                if (m_cGridData.bDbUse)
                {
                    // In DB mode, array index i − 1 is reported as number i, so the first record
                    // is 1. Selecting the first and fourth entries gives "1,4".
                    for (int i = 1; i <= m_cGridData.bDbSelect.Length; i++)
                    {
                        if (m_cGridData.bDbSelect[i-1] == true)
                        {
                            if (strret != "") strret += ",";
                            strret += i.ToString();
                        }
                    }
                }
                else
                {
                    // Without DB use, rows 1 to nYCount − 1 are scanned and each row index is
                    // reported as is; slot 0 is never included.
                    for (int i = 1; i < m_cGridData.nYCount; i++)
                    {
                        if (m_cGridData.lstGyo[i].bSelect == true)
                        {
                            if (strret != "") strret += ",";
                            strret += i.ToString();
                        }
                    }
                }
                return strret;
            }
        }

        /// <summary>
        /// データ入力を設定した行を返す 編集モード以外では空の配列を返す
        /// </summary>
        public int[] GetGrid_DataInputRow
        {
            get
            {
                // Outside Edit mode an empty array is returned; in Edit mode the result always has
                // at least one element.
                int[] nRnt;
                if (m_eSelectMode == eSelectMode.Edit)
                {
                    // GetControlData is called for the current edit cell before the scan, so
                    // whatever it updates is reflected in the bDataInput flags read below.
                    GetControlData(m_nEditPosX, m_nEditPosY);
                    String strRtn = "";
                    // Flagged rows are first collected into a string such as "3,7", using the same
                    // loop bounds as the multi-select scan.
                    for (int i = 1; i < m_cGridData.nYCount; i++)
                    {
                        if (m_cGridData.lstGyo[i].bDataInput == true)
                        {
                            if (strRtn != "") strRtn += ",";
                            strRtn += i.ToString();
                        }
                    }
                    // The string is split and each part parsed, so "3,7" becomes {3, 7}. When no
                    // row is flagged, the split yields one empty string, which TryParse turns into
                    // 0, so the result is the one-element array {0}.
                    String[] strRnt2 = (strRtn).Split(',');
                    nRnt = new int[strRnt2.Length];
                    for (int i=0;i<strRnt2.Length;i++)
                    {
                        int.TryParse(strRnt2[i], out nRnt[i]);
                    }
                }
                else
                {
                    nRnt = new int[0];
                }
                return nRnt;
            }
        }

        #endregion プロパティ一覧

        #region "03_コントロールデータの設定・取得"

        /// <summary>
        /// 文字列を書き込む　Select_indexで使用可
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="strData">文字列</param>
        /// <remarks>3.0</remarks>
        [Category("CellData"), DescriptionAttribute("値を入力する　Select_indexで使用可")]
        public void SetCell_ValueString(int X, int Y, string strData)
        {
            //値登録
            if (!fuc_memoryChk(X, Y)) { return; }
            // The raw value and the display text are both set to the same string, so a plain text
            // cell shows exactly what was written.
            m_cGridData.setData(X, Y, strData);
            m_cGridData.setDispData(X, Y, strData);

            // The numeric side is reset to 0 even when the string looks like a number, so
            // SetCell_ValueNumber is the way to get a usable decimal into a cell.
            m_cGridData.lstGyo[Y].lstCell[X].decCellData = 0;

            //日付入力時
            if (m_cGridData.getDataStyle(X, Y) == eDataStyle.Date)
            {
                // For date-style cells, the string is converted to a date and the display text is
                // rebuilt from it, replacing the raw display text set above.
                fuc_DateSampleText(m_cGridData.getCell(X, Y), fuc_stringToDatetimeQ(strData));
            }

            //編集中の場合はコントロールに値格納
            if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
            {
                // Only the cell currently being edited has a live input control, so the value is
                // copied there to keep the control and the cell data in step.
                SetControlDataOnly(X, Y, strData);
            }
        }

        /// <summary>
        /// 値を入力する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="nData">数値</param>
        [Category("CellData"), DescriptionAttribute("値を入力する")]
        public void SetCell_ValueNumber(int X, int Y, decimal nData)
        {
            //値登録
            if (!fuc_memoryChk(X, Y)) { return; }
            // The text form uses decimal.ToString, so it follows the current culture. setData
            // marks the row as used.
            m_cGridData.setData(X, Y, nData.ToString());

            // The exact decimal is kept next to the text form, so later numeric reads don't depend
            // on parsing that text.
            m_cGridData.lstGyo[Y].lstCell[X].decCellData = nData;

            // The display text is built from the decimal by fuc_NumberSampleText and not by
            // setDispData, so number formatting is applied at write time.
            fuc_NumberSampleText(m_cGridData.lstGyo[Y].lstCell[X], nData);

            //日付入力時
            if (m_cGridData.getDataStyle(X, Y) == eDataStyle.Date)
            {
                // Negative numbers become 0 before the date conversion. The clamp only affects
                // this local value, after decCellData has already been stored. For a date cell
                // given −5, decCellData stays −5, while the date display and the edit control get
                // "0".
                if (nData < 0) nData = 0;
                // A number such as 20240305 is treated as a yyyyMMdd value: its string form is
                // handed to the date parser for the display text.
                fuc_DateSampleText(m_cGridData.getCell(X, Y), fuc_stringToDatetimeQ(nData.ToString()));
            }

            //編集中の場合はコントロールに値格納
            if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
            {
                // The control receives the possibly clamped number's string form, which for a date
                // cell can differ from decCellData.
                SetControlDataOnly(X, Y, nData.ToString());
            }
        }

        /// <summary>
        /// 日付を入力する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>DorvoZa.Date.FcDate.EraDate</remarks>
        [Category("CellData"), DescriptionAttribute("日付時刻データを入力する")]
        public void SetCell_ValueDatetime(int X, int Y, DateTime? dtData)
        {
            // Out-of-range cells are ignored before any string is built.
            if (!fuc_memoryChk(X, Y)) { return; }

            //値格納
            decimal nData;
            // The date becomes an eight-digit yyyyMMdd string, so 2024-03-05 gives "20240305";
            // null gives an empty string and empties the cell as a date before 1900 does below.
            String strData = "";
            if (dtData.HasValue) strData = dtData.Value.Year.ToString("0000") + dtData.Value.Month.ToString("00") + dtData.Value.Day.ToString("00");
            m_cGridData.setData(X, Y, strData);
            // For a null date the empty string fails to parse and nData stays 0, so the cell falls
            // into the cleared branch below.
            decimal.TryParse(strData, out nData);
            // The yyyyMMdd number is stored as the cell's decimal, so 2024-03-05 is held as
            // 20240305 and dates compare correctly as numbers.
            m_cGridData.lstGyo[Y].lstCell[X].decCellData = nData;

            // Any value below 19000000, meaning a null date or a date before 1900, clears the
            // cell: the text becomes "00000000" and the decimal 0. For example, 1899-12-31 gives
            // 18991231 and is cleared, while 1900-01-01 gives 19000101 and is kept.
            if (nData < 19000000)
            {
                m_cGridData.lstGyo[Y].lstCell[X].strCellData = "00000000";    
                m_cGridData.lstGyo[Y].lstCell[X].decCellData = 0;
            }
            //表示
            fuc_DateSampleText(m_cGridData.lstGyo[Y].lstCell[X], dtData);

            //編集中の場合はコントロールに値格納
            if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
            {
                // The edit control gets the eight-digit string, or an empty one for null, and not
                // the "00000000" written into the cell for early dates.
                SetControlDataOnly(X, Y, strData);
            }
        }

        /// <summary>
        /// CheckBoxの値を書き込む
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="bData">チェック状態</param>
        [Category("CellData"), DescriptionAttribute("CheckBoxの値を入力する")]
        public void SetCell_ValueCheck(int X, int Y, Boolean bData)
        {
            //値登録
            if (!fuc_memoryChk(X, Y)) { return; }
            // A checked box is stored as "true" and an unchecked one as the empty string, not
            // "false". The decimal mirrors it as 1 or 0.
            String strData = "";
            if (bData) strData = "true";
            // Raw and display text are set to the same marker string.
            m_cGridData.setData(X, Y, strData);
            m_cGridData.setDispData(X, Y, strData);
            m_cGridData.lstGyo[Y].lstCell[X].decCellData = 0;
            if (bData) m_cGridData.lstGyo[Y].lstCell[X].decCellData = 1;

            //編集中の場合はコントロールに値格納
            if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
            {
                // The control receives the same "true" or empty string.
                SetControlDataOnly(X, Y, strData);
            }
        }

        /// <summary>
        /// Selects a combo entry by its position in the cell's choice list, not by its id.
        /// </summary>
        [Category("CellData"), DescriptionAttribute("ComBoBoxの値を入力する　SelectIndex指定")]
        public void SetCell_ValueCombo(int X, int Y, int nSelectIndex)
        {
            //値登録
            if (!fuc_memoryChk(X, Y)) { return; }
            // setSelectIndexData records the chosen position in the cell's data.
            m_cGridData.setSelectIndexData(X, Y, nSelectIndex);
            decimal nData;
            // The decimal is parsed from the cell text after setSelectIndexData has run, so it
            // follows whatever text that call stored. Non-numeric text gives 0.
            decimal.TryParse(m_cGridData.lstGyo[Y].lstCell[X].strCellData, out nData);
            m_cGridData.lstGyo[Y].lstCell[X].decCellData = nData;

            //編集中の場合はコントロールに値格納
            if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
            {
                // The edit control is given the index as a string, not the id.
                SetControlDataOnly(X, Y, nSelectIndex.ToString());
            }
        }

        /// <summary>
        /// Selects a combo entry by id; the id is looked up in the cell's choice list to find its
        /// position.
        /// </summary>
        [Category("CellData"), DescriptionAttribute("ComBoBoxの値を入力する　コンボボックスのIDで指定")]
        public void SetCell_ValueCombo(int X, int Y, String strId)
        {
            //値登録
            if (!fuc_memoryChk(X, Y)) { return; }

            decimal nData;
            // An id that is not numeric parses to 0; this only affects the decimal stored below.
            decimal.TryParse(strId, out nData);
            int nSelectIndex = m_cGridData.getSelectIndexData(X, Y, strId);

            // getSelectIndexData returns a negative number when the id is not found. In that case
            // nothing is changed: no text, no decimal and no control update.
            if (nSelectIndex >= 0)
            {
                m_cGridData.setSelectIndexData(X, Y, nSelectIndex);
                // The decimal is taken from the id itself, so id "15" stores 15 whatever position
                // it has in the list.
                m_cGridData.lstGyo[Y].lstCell[X].decCellData = nData;

                //編集中の場合はコントロールに値格納
                if (m_eSelectMode == eSelectMode.Edit && m_nEditPosX == X && m_nEditPosY == Y)
                {
                    // As in the index overload, the control is given the position and not the id.
                    SetControlDataOnly(X, Y, nSelectIndex.ToString());
                }
            }
        }

        #endregion "03_コントロールデータの設定・取得"

        #region "01_セル制御　色、フォント、頭位置"

        /// <summary>
        /// 文字色を設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("文字色の設定")]
        public void SetCell_ForeColor(int X, int Y, Color cColor) {
            // Single cell; setForeColor does the actual write into m_cGridData.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.setForeColor(X, Y, cColor);
        }

        /// <summary>
        /// 文字色を選択した範囲に設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("文字色の設定　範囲指定")]
        public void SetCell_ForeColor(int X, int Y, int X2, int Y2, Color cColor)
        {
            // Both corners are checked. The range is inclusive and walked row by row; if X2 < X or
            // Y2 < Y the loops run zero times and nothing changes.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.setForeColor(j, i, cColor);
                }
            }
        }

        /// <summary>
        /// 文字色を選択した範囲に設定する  CellEria経由
        /// </summary>
        /// <param name="eArea">エリア</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("文字色の設定　CellEria指定")]
        public void SetCell_ForeColor(eGridArea eArea, Color cColor)
        {
            int i, j;
            Rectangle tArea, tStep;
            // fuc_GetArea fills two rectangles whose Width and Height are used below as inclusive
            // end coordinates, not sizes. tArea gives the cells to paint and tStep a block inside
            // it to leave alone.
            fuc_GetArea(eArea, out tArea, out tStep);

            // No fuc_memoryChk runs here; the range is used as fuc_GetArea returns it.
            for (i = tArea.Y; i <= tArea.Height; i++)
            {
                for (j = tArea.X; j <= tArea.Width; j++)
                {
                    // Cells inside tStep are skipped. For example, with tArea (1,1,10,5) and tStep
                    // (1,1,10,1), rows 1 to 5 and columns 1 to 10 are walked, row 1 is skipped,
                    // and rows 2 to 5 get the color.
                    if (!(i >= tStep.Y && i <= tStep.Height && j >= tStep.X && j <= tStep.Width))//戻る場所でなければ
                        m_cGridData.setForeColor(j, i, cColor);
                }
            }
        }

        /// <summary>
        /// セルの背景色を設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("背景色の設定")]
        public void SetCell_BackColor(int X, int Y, Color cColor)
        {
            // Single cell; setBackColor does the actual write.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.setBackColor(X, Y, cColor);
        }

        /// <summary>
        /// セルの背景色を選択した範囲に設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("背景色の設定　範囲指定")]
        public void SetCell_BackColor(int X, int Y, int X2, int Y2, Color cColor)
        {
            // Inclusive range, both corners checked; reversed corners leave the loops empty.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.setBackColor(j, i, cColor);
                }
            }
        }

        /// <summary>
        /// セルの背景色を選択した範囲に設定する  CellEria経由
        /// </summary>
        /// <param name="eArea">エリア</param>
        /// <param name="cColor">色</param>
        [Category("CellData"), DescriptionAttribute("背景色の設定　CellEria指定")]
        public void SetCell_BackColor(eGridArea eArea, Color cColor)
        {
            int i, j;
            Rectangle tArea, tStep;
            // As with the area text color, Width and Height of both rectangles act as end
            // coordinates.
            fuc_GetArea(eArea, out tArea, out tStep);

            for (i = tArea.Y; i <= tArea.Height; i++)
            {
                for (j = tArea.X; j <= tArea.Width; j++)
                {
                    // Cells in the tStep block keep their background.
                    if (!(i >= tStep.Y && i <= tStep.Height && j >= tStep.X && j <= tStep.Width))//戻る場所でなければ
                        m_cGridData.setBackColor(j, i, cColor);
                }
            }
        }

        /// <summary>
        /// フォントを設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("フォント")]
        public void SetCell_FontIndex(int X, int Y, int nIndex)
        {
            if (!fuc_memoryChk(X, Y)) { return; }
            // Only indexes 1 to 3 are accepted; anything else returns without a change. The stored
            // code is zero-based, so index 2 is saved as 1.
            if (nIndex < 1 || nIndex > 3) return;
            m_cGridData.setFontCode(X, Y, nIndex-1);

        }
        [Category("CellData"), DescriptionAttribute("フォント 範囲指定")]
        public void SetCell_FontIndex(int X, int Y, int X2, int Y2, int nIndex)
        {
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            // Both the range and the index are checked before any cell changes, so an invalid
            // index leaves the whole range untouched.
            if (nIndex < 1 || nIndex > 3) return;
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    // Each cell receives the zero-based code.
                    m_cGridData.setFontCode(j, i, nIndex-1);
                }
            }
        }

        /// <summary>
        /// データスタイル（未入力、数値、日付。。）を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>DorvoZa.Control.FcGrid.eDataStyle</remarks>
        [Category("CellData"), DescriptionAttribute("データスタイル設定")]
        public void SetCell_DataStyle(int X, int Y, eDataStyle eDataStyle)
        {
            if (!fuc_memoryChk(X, Y)) { return; }
            // The style is written directly to the cell; no value or display text is converted to
            // the new style.
            m_cGridData.lstGyo[Y].lstCell[X].eDataStyle = eDataStyle;
            // Switching to ComboBox resets the pattern to 1. Other styles leave nComboPattern
            // unchanged. SetCell_DataStyleCombo sets a different pattern.
            if (eDataStyle == eDataStyle.ComboBox)
            {
                m_cGridData.lstGyo[Y].lstCell[X].nComboPattern = 1;
            }
        }

        /// <summary>
        /// データスタイル（未入力、数値、日付。。）を指定する  範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>DorvoZa.Control.FcGrid.eDataStyle</remarks>
        [Category("CellData"), DescriptionAttribute("データスタイル設定　範囲指定")]
        public void SetCell_DataStyle(int X, int Y, int X2, int Y2, eDataStyle eDataStyle)
        {
            // Both corners are checked once, then every cell in the inclusive range gets the
            // style.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eDataStyle = eDataStyle;
                    // The ComboBox pattern reset applies to each cell in the range.
                    if (eDataStyle == eDataStyle.ComboBox)
                    {
                        m_cGridData.lstGyo[i].lstCell[j].nComboPattern = 1;
                    }

                }
            }
        }

        /// <summary>
        /// データスタイル（コンボボックス）を指定する　実際に使用するコンボボックスのパターンを指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("データスタイル設定 コンボ")]
        public void SetCell_DataStyleCombo(int X, int Y, int nComboPattern)
        {
            // Sets ComboBox style and a chosen pattern in one step. The pattern number is stored
            // without a range check here.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].eDataStyle = eDataStyle.ComboBox;
            m_cGridData.lstGyo[Y].lstCell[X].nComboPattern = nComboPattern;
        }
        /// <summary>
        /// データスタイル（コンボボックス）を指定する　実際に使用するコンボボックスのパターンを指定　範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        [Category("CellData"), DescriptionAttribute("データスタイル設定 コンボ　範囲指定")]
        public void SetCell_DataStyleCombo(int X, int Y, int X2, int Y2, int nComboPattern)
        {
            // Inclusive range version: every cell becomes a ComboBox with the same pattern.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eDataStyle = eDataStyle.ComboBox;
                    m_cGridData.lstGyo[i].lstCell[j].nComboPattern = nComboPattern;

                }
            }
        }
        /// <summary>
        /// カスタムフォーマットを指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("カスタムフォーマット")]
        public void SetCell_CustomFormat(int X, int Y, string strCustomFormat) {
            // The format string is stored as given.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].strCustomFormat = strCustomFormat;
        }

        /// <summary>
        /// カスタムフォーマットを指定する　入力範囲全部
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("カスタムフォーマット 入力範囲全部")]
        public void SetCell_CustomFormat(int X, int Y, int X2, int Y2, string strCustomFormat)
        {
            // Every cell in the inclusive range gets the same format string.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].strCustomFormat = strCustomFormat;
                }
            }
        }


        /// <summary>
        /// セルの横方向配置を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>System.Windows.Forms.HorizontalAlignment</remarks>
        [Category("CellData"), DescriptionAttribute("セルの横方向配置")]
        public void SetCell_TextAlign(int X, int Y, HorizontalAlignment eTextAlign) {
            // Alignment is stored through setTextAlign and not directly on the cell object, as the
            // color and font setters also do.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.setTextAlign(X, Y, eTextAlign);
        }

        /// <summary>
        /// セルの横方向配置を指定する 範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>System.Windows.Forms.HorizontalAlignment</remarks>
        [Category("CellData"), DescriptionAttribute("セルの横方向配置 範囲指定")]
        public void SetCell_TextAlign(int X, int Y, int X2, int Y2, HorizontalAlignment eTextAlign)
        {
            // Inclusive range; both corners are checked first.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.setTextAlign(j, i, eTextAlign);
                }
            }
        }

        /// <summary>
        /// 最大文字数を設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="nMaxLength">最大文字数</param>
        [Category("CellData"), DescriptionAttribute("最大文字数を設定する")]
        public void SetCell_TextMaxLength(int X, int Y, int nMaxLength)
        {
            // This overload sets only the length and leaves the cell's bByteLength setting as it
            // was.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].nMaxLength = nMaxLength;
        }

        /// <summary>
        /// 最大文字数を設定する 範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="nMaxLength">最大文字数</param>
        [Category("CellData"), DescriptionAttribute("最大文字数を設定する 範囲指定")]
        public void SetCell_TextMaxLength(int X, int Y, int X2, int Y2, int nMaxLength)
        {
            // Range version of the length-only setter; bByteLength is kept in each cell.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].nMaxLength = nMaxLength;
                }
            }
        }

        /// <summary>
        /// 最大文字数を設定する 入力モード指定バイト数
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="bByteLength">バイト数</param>
        /// <param name="nMaxLength">最大文字数</param>
        [Category("CellData"), DescriptionAttribute("最大文字数を設定する")]
        public void SetCell_TextMaxLength(int X, int Y, int nMaxLength, bool bByteLength)
        {
            // This overload also sets whether the limit counts bytes or characters, so both values
            // change together.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].bByteLength = bByteLength;
            m_cGridData.lstGyo[Y].lstCell[X].nMaxLength = nMaxLength;
        }

        /// <summary>
        /// 最大文字数を設定する 入力モード指定バイト数  範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="bByteLength">バイト数</param>
        /// <param name="nMaxLength">最大文字数</param>
        [Category("CellData"), DescriptionAttribute("最大文字数を設定する 範囲指定")]
        public void SetCell_TextMaxLength(int X, int Y, int X2, int Y2, int nMaxLength, bool bByteLength)
        {
            // Every cell in the inclusive range gets both the byte-mode flag and the limit.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].bByteLength = bByteLength;
                    m_cGridData.lstGyo[i].lstCell[j].nMaxLength = nMaxLength;
                }
            }
        }


        /// <summary>
        /// セルの縦方向配置を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>System.Drawing.StringAlignment</remarks>
        [Category("CellData"), DescriptionAttribute("セルの縦方向配置")]
        public void SetCell_TextVerticalAlign(int X, int Y, StringAlignment eTextVerticalAlign) {
            // Stored through setTextVerticalAlign.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.setTextVerticalAlign(X, Y, eTextVerticalAlign);
        }

        /// <summary>
        /// セルの縦方向配置を指定する  範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>System.Drawing.StringAlignment</remarks>
        [Category("CellData"), DescriptionAttribute("セルの縦方向配置 範囲指定")]
        public void SetCell_TextVerticalAlign(int X, int Y, int X2, int Y2, StringAlignment eTextVerticalAlign)
        {
            // Inclusive range, rows outer and columns inner, after both corners pass the check.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.setTextVerticalAlign(j, i, eTextVerticalAlign);
                }
            }
        }

        /// <summary>
        /// セルの複数行使用の指定をする
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("セルの複数行使用の指定をする")]
        public void SetCell_TextMultiline(int X, int Y, bool bData) {
            // Stored through setTextMultiline.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.setTextMultiline(X, Y, bData);
        }

        /// <summary>
        /// セルの複数行使用の指定をする 範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("セルの複数行使用の指定をする 範囲指定")]
        public void SetCell_TextMultiline(int X, int Y, int X2, int Y2, bool bData)
        {
            // Each cell in the inclusive range gets the same multiline flag.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.setTextMultiline(j, i, bData);
                }
            }
        }

        /// <summary>
        /// セルの文字色、背景色を反転して表示するかを指定する。
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("セルの文字色、背景色を反転して表示するかを指定する")]
        public void SetCell_Revers(int X, int Y, bool bRevers)
        {
            // The flag is written straight onto the cell object.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].bRevers = bRevers;
        }

        /// <summary>
        /// セルの文字色、背景色を反転して表示するかを範囲で指定する。
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("セルの文字色、背景色を反転して表示するかを指定する 範囲指定")]
        public void SetCell_Revers(int X, int Y, int X2, int Y2, bool bRevers)
        {
            // Inclusive range version of the reverse flag.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].bRevers = bRevers;
                }
            }
        }

        /// <summary>
        /// 数値セルの０表示の可不可を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの０表示の可不可を指定する")]
        public void SetCell_ZeroDispFlg(int X, int Y, bool bZeroDispFlg) {
            // Stored directly on the cell; the shown code does not change the cell's value or
            // style.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].bZeroDispFlg = bZeroDispFlg;
        }

        /// <summary>
        /// 数値セルの０表示の可不可を指定する 範囲指定
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <param name="X2">横位置 範囲指定側</param>
        /// <param name="Y2">縦位置 範囲指定側</param>
        /// <remarks>boolean</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの０表示の可不可を指定する 範囲指定")]
        public void SetCell_ZeroDispFlg(int X, int Y, int X2, int Y2, bool bZeroDispFlg)
        {
            // Every cell in the inclusive range gets the same zero-display flag.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].bZeroDispFlg = bZeroDispFlg;
                }
            }
        }

        /// <summary>
        /// 数値セルの負数を指定した色に設定します
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>FcNumber.eMinusColor</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの負数を指定した色に設定します")]
        public void SetCell_MinusColor(int X, int Y, FcNumber.eMinusColor eMinusColor) {
            // The negative-number color choice from FcNumber is stored on the cell as given.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].eMinusColor = eMinusColor;
        }

        /// <summary>
        /// 数値セルの負数を指定した色に設定します
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>FcNumber.eMinusColor</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの負数を指定した色に設定します")]
        public void SetCell_MinusColor(int X, int Y, int X2, int Y2, FcNumber.eMinusColor eMinusColor)
        {
            // Range version; both corners are checked before any cell is written.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eMinusColor = eMinusColor;
                }
            }
        }

        /// <summary>
        /// 数値セルの不正データアラームの表示可不可を設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("数値セルの不正データアラームの表示可不可を設定する")]
        public void SetCell_NullInfoDispFlg(int X, int Y, bool bNullInfoDispFlg) {
            // Stores whether the alarm text is shown for the cell; the text itself comes from
            // SetCell_NullInfo.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].bNullInfoDispFlg = bNullInfoDispFlg;
        }

        /// <summary>
        /// 数値セルの不正データアラームの表示可不可を設定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        [Category("CellData"), DescriptionAttribute("数値セルの不正データアラームの表示可不可を設定する 範囲指定")]
        public void SetCell_NullInfoDispFlg(int X, int Y, int X2, int Y2, bool bNullInfoDispFlg)
        {
            // Inclusive range version of the alarm-display flag.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].bNullInfoDispFlg = bNullInfoDispFlg;
                }
            }
        }

        /// <summary>
        /// 数値セルの不正データアラーム時に表示する文字列
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>string</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの不正データアラーム時に表示する文字列")]
        public void SetCell_NullInfo(int X, int Y, string strNullInfo)
        {
            // The alarm string is stored as given; whether it is shown depends on the cell's
            // bNullInfoDispFlg.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].strNullInfo = strNullInfo;
        }

        /// <summary>
        /// 数値セルの不正データアラーム時に表示する文字列
        /// </summary>
        /// <param name="X">横位置</param>
        /// <param name="Y">縦位置</param>
        /// <remarks>string</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの不正データアラーム時に表示する文字列")]
        public void SetCell_NullInfo(int X, int Y, int X2, int Y2, string strNullInfo)
        {
            // Every cell in the inclusive range gets the same alarm string.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].strNullInfo = strNullInfo;
                }
            }
        }

        /// <summary>
        /// 数値セルの￥の表示位置を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <remarks>FcNumber.eMoneyDisp</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの￥の表示位置を指定する")]
        public void SetCell_MoneyDispFlg(int X, int Y, FcNumber.eMoneyDisp eMoneyDispFlg)
        {
            // The currency-sign position from FcNumber is stored on the cell.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].eMoneyDispFlg = eMoneyDispFlg;
        }

        /// <summary>
        /// 数値セルの￥の表示位置を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <remarks>FcNumber.eMoneyDisp</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの￥の表示位置を指定する 範囲指定")]
        public void SetCell_MoneyDispFlg(int X, int Y, int X2, int Y2, FcNumber.eMoneyDisp eMoneyDispFlg)
        {
            // Inclusive range version of the currency-sign setting.
            if (!fuc_memoryChk(X, Y, X2, Y2)) { return; }
            for (int i = Y; i <= Y2; i++)
            {
                for (int j = X; j <= X2; j++)
                {
                    m_cGridData.lstGyo[i].lstCell[j].eMoneyDispFlg = eMoneyDispFlg;
                }
            }
        }

        /// <summary>
        /// 数値セルの（凹、-)の表示位置を指定する
        /// </summary>
        /// <param name="X">横位置</param>
        /// <remarks>FcNumber.eMinusSymbol</remarks>
        [Category("CellData"), DescriptionAttribute("数値セルの（凹、-)の表示位置を指定する")]
        public void SetCell_MinusSymbol(int X, int Y, FcNumber.eMinusSymbol eMinusSymbol)
        {
            // Only a single-cell form of the minus-symbol setting is defined here; the value is
            // written straight onto the cell.
            if (!fuc_memoryChk(X, Y)) { return; }
            m_cGridData.lstGyo[Y].lstCell[X].eMinusSymbol = eMinusSymbol;
        }
        #endregion "01_セル制御　色、フォント、頭位置"

    }
}
