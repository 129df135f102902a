/*
 * A TextBox that stores a decimal and switches between two texts. While it has focus it shows the
 * plain invariant-culture number for editing; otherwise it shows formatted text with thousands
 * grouping, cut or zero-padded decimals, an optional yen mark or 円 suffix, a minus marker, a minus
 * colour, and a grey hint when the text is blank. Each formatting setter stores its value and then
 * calls fuc_TextSet to redraw the text. Typed text flows back into the value through
 * OnTextChanged, which is guarded by m_bTextSetFlg so the control's own writes are not parsed
 * again. OnEnter and OnLeave switch modes by toggling m_bEditFlg before redrawing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// 数値入力コントロール
    /// </summary>
    public class FcNumber : TextBox
    {
        /// <summary>
        /// Standard keeps the colour last given to ForeColor. Black and Red replace it only for
        /// negative values outside edit mode.
        /// </summary>
        public enum eMinusColor : int { Standard = 0, Black = 1, Red = 2 }
        /// <summary>マイナス値の符号(Standard は符号を付けない)</summary>
        public enum eMinusSymbol : int { Standard = 0, Sign = 1, UpSanKaku = 2 }
        /// <summary>金額表示(Money = 先頭に\ 、MonjyTuki = 末尾に 円)</summary>
        public enum eMoneyDisp : int { Standard = 0, Money = 1, MonjyTuki = 2 }

        private decimal m_decValue = 0;
        private string m_strNumericFormat = "###,###,###";
        private bool m_bZeroDisp = true;
        private eMinusColor m_eMinusColor = eMinusColor.Standard;
        private eMinusSymbol m_eMinusSymbol = eMinusSymbol.Standard;
        private eMoneyDisp m_eMoneyDisp = eMoneyDisp.Standard;
        private bool m_bNullInfoDisp = false;
        private string m_strNullInfoText = "入力してください。";
        private bool m_bRevers = false;
        private bool m_bEnterMove = false;
        private bool m_bCalcBtn = false;
        private bool m_bEventBtn = false;
        /// <summary>設定された文字色(マイナス色・案内文色から戻す色)</summary>
        private Color m_clForeColor = SystemColors.WindowText;
        /// <summary>編集中(フォーカスあり)</summary>
        private bool m_bEditFlg = false;
        /// <summary>内部での文字列設定中</summary>
        private bool m_bTextSetFlg = false;

        #region プロパティ
        [Category("DorvoZa"), Description("Decimal型にて入力値を参照又は設定します。")]
        public decimal ValueNumber
        {
            get { return m_decValue; }
            set
            {
                m_decValue = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("Int32型にて入力値を参照又は設定します。")]
        public int ValueNumberInt
        {
            // The cast truncates toward zero, so 2.9 reads as 2 and -2.9 reads as -2.
            get { return (int)m_decValue; }
            set { ValueNumber = value; }
        }

        [Category("DorvoZa"), Description("数値の表示書式を設定します。　例(\"###,###,###\" : \"#,##0.00\")")]
        public string FC_NumericFormat
        {
            get { return m_strNumericFormat; }
            set
            {
                m_strNumericFormat = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("値が０の時に０を表示するかどうかを指定します。")]
        public bool FC_ZeroDisp
        {
            get { return m_bZeroDisp; }
            set
            {
                m_bZeroDisp = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("マイナス値の文字色を指定します。")]
        public eMinusColor FC_MinusColor
        {
            get { return m_eMinusColor; }
            set
            {
                m_eMinusColor = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("マイナス値の符号を指定します。　例(Sign=\"-\" : UpSanKaku=\"▲\")")]
        public eMinusSymbol FC_MinusSymbol
        {
            get { return m_eMinusSymbol; }
            set
            {
                m_eMinusSymbol = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("金額表示を指定します。　例(Money=\"\\1,000\" : MonjyTuki=\"1,000 円\")")]
        public eMoneyDisp FC_MoneyDisp
        {
            get { return m_eMoneyDisp; }
            set
            {
                m_eMoneyDisp = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("空欄の時に案内文字列(FC_NullInfoText)を表示するかどうかを指定します。")]
        public bool FC_NullInfoDisp
        {
            get { return m_bNullInfoDisp; }
            set
            {
                m_bNullInfoDisp = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("空欄の時に表示する案内文字列を設定します。")]
        public string FC_NullInfoText
        {
            get { return m_strNullInfoText; }
            set
            {
                m_strNullInfoText = value;
                fuc_TextSet();
            }
        }

        [Category("DorvoZa"), Description("フォーカスを得た時に入力値を全選択するかどうかを指定します。")]
        public bool FC_Revers
        {
            get { return m_bRevers; }
            set { m_bRevers = value; }
        }

        [Category("DorvoZa"), Description("Enterキー押下により次のコントロールへフォーカス移動させるかどうかを指定します。")]
        public bool FC_EnterMove
        {
            get { return m_bEnterMove; }
            set { m_bEnterMove = value; }
        }

        [Category("DorvoZa"), Description("電卓ボタンを見えるようにするかどうかを指定します。")]
        public bool FC_CalcBtn
        {
            get { return m_bCalcBtn; }
            set { m_bCalcBtn = value; }
        }

        [Category("DorvoZa"), Description("イベントボタンを見えるようにするかどうかを指定します。")]
        public bool FC_EventBtn
        {
            get { return m_bEventBtn; }
            set { m_bEventBtn = value; }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // The requested colour is stored instead of being applied directly, so that
                // fuc_TextSet can override it for negative values or the hint text.
                m_clForeColor = value;
                fuc_TextSet();
            }
        }
        #endregion

        /*************************************************************************/
        /*                                                                       */
        /* Function   :表示文字列・文字色設定                                    */
        /* Content    :編集中は素の数値、それ以外は書式付きの表示               */
        /*                                                                       */
        /*************************************************************************/
        private void fuc_TextSet()
        {
            string strText;
            Color clColor = m_clForeColor;

            if (m_bEditFlg)
            {
                // In edit mode a zero value shows as blank when FC_ZeroDisp is off. Otherwise the
                // text is the raw number with '.' as the separator, which OnTextChanged can parse
                // back.
                strText = (m_decValue == 0 && !m_bZeroDisp) ? "" : m_decValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                strText = fuc_NumberDispText(m_decValue);
                if (m_decValue < 0 && m_eMinusColor == eMinusColor.Black) clColor = Color.Black;
                if (m_decValue < 0 && m_eMinusColor == eMinusColor.Red) clColor = Color.Red;
                // The hint text applies only outside edit mode and only when the formatted result
                // is empty, for example a zero value with FC_ZeroDisp off.
                if (strText == "" && m_bNullInfoDisp)
                {
                    strText = m_strNullInfoText;
                    clColor = SystemColors.GrayText;
                }
            }
            m_bTextSetFlg = true;
            base.Text = strText;
            m_bTextSetFlg = false;
            base.ForeColor = clColor;
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :表示文字列作成                                            */
        /* Content    :FcGrid の fuc_NumberSampleText と同じ規則(カッコなし)    */
        /*                                                                       */
        /*************************************************************************/
        private string fuc_NumberDispText(decimal nData)
        {
            // The sign is removed from the text and from nData, and is added back at the end
            // according to FC_MinusSymbol. Example: -1234.5 with "#,##0.00" becomes "1234" plus
            // ".5" here.
            string strDataBuf = nData.ToString().Replace("-", "");
            string strFormat = m_strNumericFormat;
            string RightStrBuf = string.Empty;
            string RightInpStrBuf;
            string strMyStyle;
            long nDataBuf;
            bool MinusFlg = false;

            if (nData < 0)
            {
                MinusFlg = true;
                nData *= -1;
            }

            //小数点以下を切り出す(".345" の形)
            int Hit = strDataBuf.IndexOf(".");
            if (Hit >= 0)
            {
                RightStrBuf = "." + strDataBuf.Substring(Hit + 1);
                strDataBuf = strDataBuf.Substring(0, Hit);
            }
            long.TryParse(strDataBuf, out nDataBuf);

            int inpHit = strFormat.IndexOf(".");
            // Continuing the example, the "." is at index 5, so the integer part formats with
            // "#,##0" as "1,234" and ".00" gives three slots for the fraction.
            if (inpHit > 0)
            {
                //整数部は書式の整数部で、小数部は書式の桁数で切るか 0 埋めする
                RightInpStrBuf = strFormat.Substring(inpHit);
                strMyStyle = nDataBuf.ToString(strFormat.Substring(0, inpHit));
                // A pattern such as "###.##" formats zero as "", so a value like 0.5 would
                // otherwise show as ".5"; this gives "0.5".
                if (strMyStyle == "" && strDataBuf == "0" && Hit == 1) strMyStyle = "0";

                if (RightStrBuf.Length > RightInpStrBuf.Length)
                {
                    // Extra decimals are cut off, not rounded: 1.2345 with "#,##0.00" keeps ".23"
                    // and shows "1.23".
                    strMyStyle += RightStrBuf.Substring(0, RightInpStrBuf.Length);
                }
                else
                {
                    RightInpStrBuf = strFormat.Substring(inpHit + 1).Replace("#", "");
                    if (RightInpStrBuf.Length > 0)
                    {
                        // With a fraction that fits, the fraction is scaled to an integer and
                        // padded with the format's 0 digits. 0.5 times 10 twice is 50, formatted
                        // with "00" as "50", which gives "1,234.50" and finally "-1,234.50" with
                        // the Sign setting.
                        nData = nData % 1;
                        for (int i = 0; i < RightInpStrBuf.Length; i++) nData = nData * 10;
                        strMyStyle += "." + nData.ToString(RightInpStrBuf);
                    }
                    else
                    {
                        // A fraction format made only of '#' keeps the fraction as it is, with no
                        // padding.
                        strMyStyle += RightStrBuf;
                    }
                }
            }
            else
            {
                //小数点が無い書式は整数部のみ
                strMyStyle = nDataBuf.ToString(strFormat);
            }

            // A zero integer part with a pattern that prints nothing becomes "0".
            if (strMyStyle == "" && strDataBuf == "0") strMyStyle = "0";
            if (m_bZeroDisp && strMyStyle == string.Empty) strMyStyle += "0";
            // The finished text is parsed again, and any zero result is blanked. So with
            // FC_ZeroDisp off, a formatted "0.00" also becomes empty.
            if (!m_bZeroDisp)
            {
                decimal dda;
                decimal.TryParse(strMyStyle, out dda);
                if (dda == 0) strMyStyle = "";
            }

            // The currency marks are added before the minus marker, so a negative amount reads
            // "-\1,000" or "▲1,000 円".
            if (m_eMoneyDisp == eMoneyDisp.Money) strMyStyle = "\\" + strMyStyle;
            if (m_eMoneyDisp == eMoneyDisp.MonjyTuki) strMyStyle = strMyStyle + " 円";

            if (MinusFlg && m_eMinusSymbol == eMinusSymbol.Sign) strMyStyle = "-" + strMyStyle;
            if (MinusFlg && m_eMinusSymbol == eMinusSymbol.UpSanKaku) strMyStyle = "▲" + strMyStyle;

            return strMyStyle;
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :フォーカス取得・喪失                                      */
        /* Content    :取得時は編集用の素の数値に、喪失時は書式付き表示に戻す    */
        /*                                                                       */
        /*************************************************************************/
        protected override void OnEnter(EventArgs e)
        {
            m_bEditFlg = true;
            fuc_TextSet();
            // Without FC_Revers, the caret is placed after the last character instead of selecting
            // the text.
            if (m_bRevers) SelectAll();
            else Select(base.Text.Length, 0);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            m_bEditFlg = false;
            fuc_TextSet();
            base.OnLeave(e);
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :入力                                                      */
        /* Content    :数字・"-"・"." と制御文字(改行以外)のみ受け付ける         */
        /*                                                                       */
        /*************************************************************************/
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // Setting Handled drops the keystroke. Backspace and other control characters pass,
            // but carriage return and line feed are blocked so they never reach the text.
            if (!(char.IsDigit(c) || c == '-' || c == '.' || (char.IsControl(c) && c != '\r' && c != '\n'))) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // 編集中の入力は都度値に反映する(空欄・"-" 等は 0、解釈できない文字列は直前の値のまま)
            if (m_bEditFlg && !m_bTextSetFlg)
            {
                decimal decValue;
                string strText = base.Text.Trim();
                // Parsing uses the invariant culture, matching the edit-mode text. For example,
                // "1-2" neither parses nor trims to empty, so the previous value is kept.
                if (decimal.TryParse(strText, NumberStyles.Number, CultureInfo.InvariantCulture, out decValue)) m_decValue = decValue;
                else if (strText.Trim('-', '.') == "") m_decValue = 0;
            }
            base.OnTextChanged(e);
        }
    }
}
