/*
 * Stores a date as an int yyyyMMdd and a time as an int HHmmss, and shows them in a TextBox
 * through the format picked by FC_DateFormat or FC_DateFormatCustom. FormatValue also records
 * where each format token landed in the text (m_lstSpan), and the caret-based keys rely on that
 * list. Typed text is only read back by ParseText when CommitText runs: on Enter, on leaving,
 * before key actions, and whenever a Value property is read. If parsing fails, the previous
 * display comes back. Up/Down step the part under the caret, Shift/Space run configurable actions,
 * and two embedded buttons open a modeless MonthCalendar form or raise Fc_ButtonClick. SetValue
 * stores both numbers and calls ShowValue, which keeps m_strDispText and m_lstSpan matched to the
 * stored value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// 年月日日時入力コントロール
    /// </summary>
    public class FcDate : TextBox
    {
        /// <summary>
        /// Values 0 to 19 index m_strDateStyle; any other value, such as UserSetting, makes
        /// GetFormat use the custom format, or style 0 when that is empty.
        /// </summary>
        public enum eDateFromat : int
        {
            DateYMD_Model1 = 0, YYYYNenMMGatsuDDNichi = 1, NG_jj_MM_dd = 2, NG_jjNenMMGatsuDDNichi = 3,
            YYYY_MM = 4, YYYYNenMMGatsu = 5, NG_jj_MM = 6, NG_jjNenMMGatsu = 7, YYYY = 8, YYYYNen = 9,
            NG_jj = 10, NG_jjNen = 11, NG_jjNenMMGatsuDDNichi_WWW = 12, NG_jjNenMMGatsuDDNichi_w = 13,
            YYYY_MM_dd_HH_mm_ss = 14, YYYYNenMMGatsuDDNichi_HHJimmFunssByou = 15, NG_jj_MM_dd_tt_hh_mm_ss = 16,
            NG_jjNenMMGatsuDDNichi_tt_hhJimmFunssByou = 17, tt_hh_mm_ss = 18, tt_hhJimmFunssByou = 19,
            UserSetting = 99
        }
        public enum eNengoSelect : int { Nomal = 0, UseOnly = 1, LongName = 2, ShortCut = 3, Symbol = 4 }
        /// <summary>
        /// False lets the key through as normal input, None swallows it, and the other values are
        /// actions run by KeyControl when the caret is outside the time part.
        /// </summary>
        public enum eKeyDateControl : int { False = 0, None = 1, Change_2 = 2, Now = 3, Calendar = 4, DrpoDownCalendar = 5 }
        /// <summary>
        /// Change_2 moves between hour and minute, InTheSecond between hour, minute and second;
        /// False and None behave as for the date.
        /// </summary>
        public enum eKeyTimeControl : int { False = 0, None = 1, Change_2 = 2, InTheSecond = 3 }
        public enum eTimeZoneSelect : int { Nomal = 0, KokunaiOnly = 1, ENG = 2, JPN = 3 }

        #region 定数
        /// <summary>eDateFromat 0～19 の表記形式</summary>
        private static readonly string[] m_strDateStyle = {
            "YYYY/MM/dd", "YYYY年MM月dd日", "NG jj/MM/dd", "NG jj年MM月dd日", "YYYY/MM", "YYYY年MM月",
            "NG jj/MM", "NG jj年MM月", "YYYY", "YYYY年", "NG jj", "NG jj年", "NG jj年MM月dd日 (WWW)",
            "NG jj年MM月dd日 (w)", "YYYY/MM/dd HH:mm:ss", "YYYY年MM月dd日 HH時mm分ss秒",
            "NG jj/MM/dd tt hh:mm:ss", "NG jj年MM月dd日 tt hh時mm分ss秒", "tt hh:mm:ss", "tt hh時mm分ss秒" };
        /// <summary>書式文字(長いものから照合)</summary>
        private static readonly string[] m_strToken = {
            FcDateCommon.m_strFormat_Seireki4, FcDateCommon.m_strFormat_Week3, FcDateCommon.m_strFormat_Nengou2,
            FcDateCommon.m_strFormat_Seireki2, FcDateCommon.m_strFormat_Wareki, FcDateCommon.m_strFormat_Month,
            FcDateCommon.m_strFormat_Day, FcDateCommon.m_strFormat_Hour24, FcDateCommon.m_strFormat_Hour12,
            FcDateCommon.m_strFormat_Minutes, FcDateCommon.m_strFormat_Second, FcDateCommon.m_strFormat_Time12_24,
            FcDateCommon.m_strFormat_Nengou1, FcDateCommon.m_strFormat_NengouS, FcDateCommon.m_strFormat_Week1 };
        /// <summary>書式文字の単位 0=年 1=月 2=日 3=時 4=分 5=秒 6=午前午後</summary>
        private static readonly int[] m_nKind = { 0, 2, 0, 0, 0, 1, 2, 3, 3, 4, 5, 6, 0, 0, 2 };
        /// <summary>書式文字の数字桁数(0=数字でない)</summary>
        private static readonly int[] m_nDigit = { 4, 0, 0, 2, 2, 2, 2, 2, 2, 2, 2, 0, 0, 0, 0 };
        #endregion 定数

        #region クラス変数
        /// <summary>
        /// Raised after base.OnKeyDown and before the control's own handling; a subscriber that
        /// sets Handled stops that handling.
        /// </summary>
        public event FcDate_KeyDownHandle Fc_KeyDown;
        /// <summary>イベントボタン押下</summary>
        public event FcDate_ButtonEventHandle Fc_ButtonClick;
        /// <summary>カレンダー日付選択</summary>
        public event FcDate_CalendarSelectedHandle Fc_CalendarSelected;

        /// <summary>
        /// Holds the backing values of every FC_ property.
        /// </summary>
        private FcDatePropertyInfo m_cInfo = new FcDatePropertyInfo();
        private FcDateCommon m_cCom = new FcDateCommon();
        /// <summary>日付 yyyyMMdd (0=値なし)</summary>
        private int m_nDate;
        /// <summary>時刻 HHmmss</summary>
        private int m_nTime;
        /// <summary>最後に表示した書式化文字列</summary>
        private string m_strDispText = string.Empty;
        /// <summary>表示文字列中の書式文字の位置 {書式文字番号, 開始, 長さ}</summary>
        private List<int[]> m_lstSpan = new List<int[]>();
        private Button m_btnCalendar = new Button();
        private Button m_btnEvent = new Button();
        /// <summary>
        /// Non-null while the popup calendar is open; OpenCalendar will not open a second one, and
        /// CloseCalendar resets it.
        /// </summary>
        private Form m_frmCalendar;
        #endregion クラス変数

        /// <summary>
        /// Buttons get their visibility here but their positions only from LayoutButton, which runs
        /// on size change or when a button flag is set.
        /// </summary>
        public FcDate()
        {
            InitButton(m_btnCalendar, global::FcDate.Properties.Resources.ImageCalendar, new EventHandler(this.m_btnCalendar_Click));
            InitButton(m_btnEvent, global::FcDate.Properties.Resources.ImageEvent, new EventHandler(this.m_btnEvent_Click));
            m_btnCalendar.Visible = m_cInfo.m_bCalendarBtnFlg;
            m_btnEvent.Visible = m_cInfo.m_bEventBtnFlg;
        }

        /// <summary>
        /// TabStop false keeps Tab from stopping on the buttons; the default cursor replaces the
        /// text box's I-beam over them.
        /// </summary>
        private void InitButton(Button btn, Image img, EventHandler click)
        {
            btn.Image = img;
            btn.TabStop = false;
            btn.Cursor = Cursors.Default;
            btn.Click += click;
            Controls.Add(btn);
        }

        /// <summary>
        /// The calendar button always opens the drop-down form placed under the box.
        /// </summary>
        private void m_btnCalendar_Click(object sender, EventArgs e)
        {
            OpenCalendar(true);
        }

        private void m_btnEvent_Click(object sender, EventArgs e)
        {
            if (Fc_ButtonClick != null) Fc_ButtonClick(this, EventArgs.Empty);
        }

        #region プロパティ
        /// <summary>
        /// Setting the flag re-lays out the buttons, so the event button keeps the right edge and
        /// the calendar button sits next to it.
        /// </summary>
        public bool FC_CalendarBtn
        {
            get { return m_cInfo.m_bCalendarBtnFlg; }
            set
            {
                m_cInfo.m_bCalendarBtnFlg = value;
                m_btnCalendar.Visible = value;
                LayoutButton();
            }
        }
        /// <summary>
        /// Redisplaying rebuilds m_lstSpan, so caret-based keys follow the new layout right away.
        /// </summary>
        public eDateFromat FC_DateFormat
        {
            get { return m_cInfo.m_eDateFromat; }
            set
            {
                m_cInfo.m_eDateFromat = value;
                ShowValue();
            }
        }
        /// <summary>FcDateCommon.IsCustomFormat が拒否する書式は ArgumentException</summary>
        public string FC_DateFormatCustom
        {
            get { return m_cInfo.m_strCustomFormat; }
            set
            {
                string strMes;
                // Validation comes before storing, so a rejected format throws and leaves the
                // property unchanged.
                if (!FcDateCommon.IsCustomFormat(value, out strMes))
                {
                    throw new ArgumentException(strMes, "FC_DateFormatCustom");
                }
                m_cInfo.m_strCustomFormat = value;
                ShowValue();
            }
        }
        public bool FC_DefaultDate
        {
            get { return m_cInfo.m_bDefaultDate; }
            set
            {
                m_cInfo.m_bDefaultDate = value;
                // Turning the flag on while empty goes through SetValue(0, 0), which substitutes
                // today with time 0.
                if (value && !HasValue) SetValue(0, 0);
            }
        }
        public bool FC_EnterMove
        {
            get { return m_cInfo.m_bEnterMove; }
            set { m_cInfo.m_bEnterMove = value; }
        }
        public bool FC_EventBtn
        {
            get { return m_cInfo.m_bEventBtnFlg; }
            set
            {
                m_cInfo.m_bEventBtnFlg = value;
                m_btnEvent.Visible = value;
                LayoutButton();
            }
        }
        public eNengoSelect FC_NengoSelect
        {
            get { return m_cInfo.m_eNengoSelect; }
            set
            {
                m_cInfo.m_eNengoSelect = value;
                ShowValue();
            }
        }
        public eKeyDateControl FC_ShiftKeyDateControl
        {
            get { return m_cInfo.m_eShiftKeyDateControl; }
            set { m_cInfo.m_eShiftKeyDateControl = value; }
        }
        public eKeyTimeControl FC_ShiftKeyTimeControl
        {
            get { return m_cInfo.m_eShiftKeyTimeControl; }
            set { m_cInfo.m_eShiftKeyTimeControl = value; }
        }
        public eKeyDateControl FC_SpaceKeyDateControl
        {
            get { return m_cInfo.m_eSpaceKeyDateControl; }
            set { m_cInfo.m_eSpaceKeyDateControl = value; }
        }
        public eKeyTimeControl FC_SpaceKeyTimeControl
        {
            get { return m_cInfo.m_eSpaceKeyTimeControl; }
            set { m_cInfo.m_eSpaceKeyTimeControl = value; }
        }
        public eTimeZoneSelect FC_TimeZoneSelect
        {
            get { return m_cInfo.m_eTimeZoneSelect; }
            set
            {
                m_cInfo.m_eTimeZoneSelect = value;
                ShowValue();
            }
        }
        public bool FC_UpDownEnable
        {
            get { return m_cInfo.m_bUpDownEnable; }
            set { m_cInfo.m_bUpDownEnable = value; }
        }

        /// <summary>日付時刻値 (null=値なし)</summary>
        public DateTime? ValueDateTime
        {
            // CommitText runs first so pending typed text is parsed before the value is returned;
            // reading can therefore change the displayed text.
            get
            {
                CommitText();
                return (DateTime?)m_cCom.Conv_NumToDateTime(m_nDate, m_nTime);
            }
            set
            {
                // Null clears the value, but with FC_DefaultDate on, SetValue turns the clear into
                // today.
                if (value == null)
                {
                    SetValue(0, 0);
                    return;
                }
                DateTime dt = value.Value;
                // Packs the parts into digits; for example 14:07:09 becomes 140709.
                int nDate = dt.Year * 10000 + dt.Month * 100 + dt.Day;
                int nTime = dt.Hour * 10000 + dt.Minute * 100 + dt.Second;
                // An out-of-range value is ignored silently and the old value stays.
                if (IsValid(nDate, nTime)) SetValue(nDate, nTime);
            }
        }
        /// <summary>日付値 yyyyMMdd (設定すると時刻は 0)</summary>
        public int ValueNumberDate
        {
            get
            {
                CommitText();
                return m_nDate;
            }
            // Setting a date resets the time to 0; a date of 0 clears the date.
            set { if (IsValid(value, 0)) SetValue(value, 0); }
        }
        /// <summary>日付時刻値 yyyyMMddHHmmss (設定は yyyyMMdd も可)</summary>
        public long ValueNumberDateTime
        {
            get
            {
                CommitText();
                return m_nDate * 1000000L + m_nTime;
            }
            set
            {
                // Values outside the 14-digit range are ignored.
                if (value < 0 || value > 99991231235959L) return;
                // A value in the 8-digit date range is taken as a bare date and shifted six
                // digits, so its time is 0; a smaller value such as 235959 stays a time with date
                // 0.
                if (value >= 10000101 && value <= 99991231) value *= 1000000;
                int nDate = (int)(value / 1000000);
                int nTime = (int)(value % 1000000);
                if (IsValid(nDate, nTime)) SetValue(nDate, nTime);
            }
        }
        /// <summary>時刻値 HHmmss (日付はそのまま)</summary>
        public int ValueNumberTime
        {
            get
            {
                CommitText();
                return m_nTime;
            }
            // Keeps the current date and replaces only the time.
            set { if (IsValid(m_nDate, value)) SetValue(m_nDate, value); }
        }
        #endregion プロパティ

        #region 値と表示
        /// <summary>
        /// Both parts 0 counts as empty, so midnight with no date is shown as a blank box.
        /// </summary>
        private bool HasValue { get { return m_nDate > 0 || m_nTime > 0; } }

        /// <summary>
        /// A date of 0 means no date. Otherwise the date must be 8 digits in range and pass
        /// m_cCom.IsDateTime. The time check rejects hour 24 and minute or second 60, for example
        /// 126000.
        /// </summary>
        private bool IsValid(int nDate, int nTime)
        {
            int nLastDay;
            if (nDate != 0 && (nDate < 10000101 || nDate > 99991231 || !m_cCom.IsDateTime(nDate.ToString(), out nLastDay)))
                return false;
            return nTime >= 0 && nTime / 10000 < 24 && nTime / 100 % 100 < 60 && nTime % 100 < 60;
        }

        /// <summary>値を格納して表示する。空欄で FC_DefaultDate なら本日。</summary>
        private void SetValue(int nDate, int nTime)
        {
            // Only a fully empty value is replaced, so clearing under FC_DefaultDate yields today
            // with time 0.
            if (nDate == 0 && nTime == 0 && m_cInfo.m_bDefaultDate)
            {
                nDate = m_cCom.GetNowDate();
            }
            m_nDate = nDate;
            m_nTime = nTime;
            ShowValue();
        }

        private void ShowValue()
        {
            m_lstSpan = new List<int[]>();
            // An empty value shows empty text and leaves no spans, so caret-based keys find no
            // part to act on.
            m_strDispText = HasValue ? FormatValue(m_nDate, m_nTime, m_lstSpan) : string.Empty;
            // m_strDispText now equals the text, so CommitText treats the box as unchanged until
            // the user types.
            base.Text = m_strDispText;
        }

        /// <summary>使用中の書式</summary>
        private string GetFormat()
        {
            // Indexes 0 to 19 use the built-in table; UserSetting or any other cast value falls to
            // the custom format.
            int nIndex = (int)m_cInfo.m_eDateFromat;
            if (nIndex >= 0 && nIndex < m_strDateStyle.Length) return m_strDateStyle[nIndex];
            return string.IsNullOrEmpty(m_cInfo.m_strCustomFormat) ? m_strDateStyle[0] : m_cInfo.m_strCustomFormat;
        }

        /// <summary>年号名配列(FC_NengoSelect による)</summary>
        private string[] GetNengoName()
        {
            // Nomal, UseOnly and LongName all use the long names.
            if (m_cInfo.m_eNengoSelect == eNengoSelect.ShortCut) return m_cCom.m_strNengoShortName;
            if (m_cInfo.m_eNengoSelect == eNengoSelect.Symbol) return m_cCom.m_strNengoSymbolName;
            return m_cCom.m_strNengoName;
        }

        /// <summary>
        /// JPN and KokunaiOnly pick the second AM/PM texts for token 11.
        /// </summary>
        private bool IsJpnTime
        {
            get { return m_cInfo.m_eTimeZoneSelect == eTimeZoneSelect.JPN || m_cInfo.m_eTimeZoneSelect == eTimeZoneSelect.KokunaiOnly; }
        }

        /// <summary>書式文字の番号(一致しなければ -1)</summary>
        private static int TokenAt(string strFormat, int nPos)
        {
            // Returns the first token in array order that matches at nPos, so an earlier entry
            // wins over a later one matching at the same place.
            for (int i = 0; i < m_strToken.Length; i++)
            {
                if (string.CompareOrdinal(strFormat, nPos, m_strToken[i], 0, m_strToken[i].Length) == 0) return i;
            }
            return -1;
        }

        /// <summary>
        /// yyyyMMdd と HHmmss を書式文字で書式化する。lstSpan に各書式文字の位置を入れる。
        /// </summary>
        private string FormatValue(int nDate, int nTime, List<int[]> lstSpan)
        {
            string strFormat = GetFormat();
            int nWa = nDate;
            int nKbn = -1;
            // Converts only when there is a date; otherwise nKbn stays -1, era names render empty
            // and the era year renders as 00.
            if (nDate > 0) m_cCom.xml_SeiToWa(ref nWa, ref nKbn);
            int nHour = nTime / 10000;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int nPos = 0;
            while (nPos < strFormat.Length)
            {
                int nTok = TokenAt(strFormat, nPos);
                // Characters that start no token are copied literally.
                if (nTok < 0)
                {
                    sb.Append(strFormat[nPos++]);
                    continue;
                }
                string str;
                switch (nTok)
                {
                    case 0:
                        // With no date this gives 0000.
                        str = (nDate / 10000).ToString("0000");
                        break;
                    case 1:
                        str = nDate > 0 ? m_cCom.GetWeekString(nDate) + "曜日" : "";
                        break;
                    case 2:
                        str = nKbn >= 0 ? GetNengoName()[nKbn] : "";
                        break;
                    case 3:
                        // Last two digits of the Gregorian year.
                        str = (nDate / 10000 % 100).ToString("00");
                        break;
                    case 4:
                        // After conversion nWa / 10000 is the era year, as a two-digit number.
                        str = (nKbn >= 0 ? nWa / 10000 : 0).ToString("00");
                        break;
                    case 5:
                        str = (nDate / 100 % 100).ToString("00");
                        break;
                    case 6:
                        str = (nDate % 100).ToString("00");
                        break;
                    case 7:
                        str = nHour.ToString("00");
                        break;
                    case 8:
                        // Twelve-hour hour: 13 shows 01, and both 0 and 12 show 00.
                        str = (nHour % 12).ToString("00");
                        break;
                    case 9:
                        str = (nTime / 100 % 100).ToString("00");
                        break;
                    case 10:
                        str = (nTime % 100).ToString("00");
                        break;
                    case 11:
                        // The AM text covers hours 0 to 11; the time-zone setting picks which pair
                        // of texts is used.
                        str = nHour < 12 ? (IsJpnTime ? FcDateCommon.m_strDateAm2Text : FcDateCommon.m_strDateAm1Text)
                                         : (IsJpnTime ? FcDateCommon.m_strDatePm2Text : FcDateCommon.m_strDatePm1Text);
                        break;
                    case 12:
                        str = nKbn >= 0 ? m_cCom.m_strNengoShortName[nKbn] : "";
                        break;
                    case 13:
                        str = nKbn >= 0 ? m_cCom.m_strNengoSymbolName[nKbn] : "";
                        break;
                    default:
                        // Token 14, the short weekday, with no suffix added.
                        str = nDate > 0 ? m_cCom.GetWeekString(nDate) : "";
                        break;
                }
                // Records token index, start in the output and output length; a token written at
                // output position 5 with two characters gives {index, 5, 2}.
                lstSpan.Add(new int[] { nTok, sb.Length, str.Length });
                sb.Append(str);
                // Advances by the token's length in the format, not by the length of the text it
                // produced.
                nPos += m_strToken[nTok].Length;
            }
            return sb.ToString();
        }

        /// <summary>
        /// 入力文字列の数字を書式の順に年月日時分秒として読む。
        /// 数字が書式の桁数と合わない場合は yyyyMMdd(8桁)、yyyyMMddHHmmss(14桁)として読む。
        /// </summary>
        private bool ParseText(string strText, out int nDate, out int nTime)
        {
            nDate = 0;
            nTime = 0;
            System.Text.StringBuilder sbDigit = new System.Text.StringBuilder();
            // Non-digit characters, such as separators and era or AM/PM text, are ignored here.
            foreach (char c in strText) if (c >= '0' && c <= '9') sbDigit.Append(c);
            string strDigit = sbDigit.ToString();
            // No digits at all counts as success with 0 and 0, which clears the value or, with
            // FC_DefaultDate, sets today.
            if (strDigit.Length == 0) return true;

            List<int[]> lstSpan = new List<int[]>();
            // Formats an empty value only to list the format's tokens; the positions in this list
            // are not used.
            FormatValue(0, 0, lstSpan);
            int nTotal = 0;
            bool bYear = false;
            foreach (int[] span in lstSpan)
            {
                nTotal += m_nDigit[span[0]];
                // Kind 0 includes both year tokens and era-name tokens, so either marks the format
                // as carrying a year.
                if (m_nKind[span[0]] == 0) bYear = true;
            }

            // Year -1 means unset; month and day default to 1, so a year-month format gets day 1,
            // and the time defaults to 0.
            int[] nPart = { -1, 1, 1, 0, 0, 0 };
            int nJj = -1;
            int nYy = -1;
            bool bPm = false;
            // When the digit count equals the sum of the token widths, the digits are split in
            // format order; for a year-month format, six digits split 4+2.
            if (strDigit.Length == nTotal)
            {
                int nPos = 0;
                foreach (int[] span in lstSpan)
                {
                    int nLen = m_nDigit[span[0]];
                    if (nLen == 0) continue;
                    int nValue = int.Parse(strDigit.Substring(nPos, nLen));
                    nPos += nLen;
                    // The era year and the two-digit year are kept apart from the year slot
                    // because they need conversion below.
                    if (span[0] == 4) nJj = nValue;
                    else if (span[0] == 3) nYy = nValue;
                    else nPart[m_nKind[span[0]]] = nValue;
                    // The PM flag is checked only for the 12-hour token, by looking for either PM
                    // text anywhere in the input.
                    if (span[0] == 8) bPm = strText.Contains(FcDateCommon.m_strDatePm1Text) || strText.Contains(FcDateCommon.m_strDatePm2Text);
                }
            }
            else if (strDigit.Length == 8 || strDigit.Length == 14)
            {
                nPart[0] = int.Parse(strDigit.Substring(0, 4));
                nPart[1] = int.Parse(strDigit.Substring(4, 2));
                nPart[2] = int.Parse(strDigit.Substring(6, 2));
                if (strDigit.Length == 14)
                {
                    nPart[3] = int.Parse(strDigit.Substring(8, 2));
                    nPart[4] = int.Parse(strDigit.Substring(10, 2));
                    nPart[5] = int.Parse(strDigit.Substring(12, 2));
                }
                bYear = true;
            }
            else
            {
                return false;
            }

            // Two-digit years map to 2000 and later: 07 becomes 2007.
            if (nYy >= 0) nPart[0] = 2000 + nYy;
            if (nJj >= 0)
            {
                // 和暦年: 入力中の年号、なければ現在値(又は本日)の年号から西暦にする
                int nWa = m_nDate > 0 ? m_nDate : m_cCom.GetNowDate();
                int nKbn = -1;
                m_cCom.xml_SeiToWa(ref nWa, ref nKbn);
                // At least one digit exists here, since the empty case returned earlier.
                int nDigitPos = strText.IndexOfAny("0123456789".ToCharArray());
                string strHead = strText.Substring(0, nDigitPos);
                string[] strNengo = GetNengoName();
                for (int i = 0; i < strNengo.Length; i++)
                {
                    if (!string.IsNullOrEmpty(strNengo[i]) && strHead.Contains(strNengo[i])) nKbn = i;
                }
                if (nKbn < 0) return false;
                // The era's first year plus the era year minus one: era year 1 gives the era's
                // start year.
                nPart[0] = m_cCom.m_strNengoStartYmd[nKbn] / 10000 + nJj - 1;
            }
            // PM adds 12 only below 12, so 12 PM stays 12.
            if (bPm && nPart[3] < 12) nPart[3] += 12;

            // A format without a year token, such as a time-only one, keeps the current date.
            nDate = bYear ? nPart[0] * 10000 + nPart[1] * 100 + nPart[2] : m_nDate;
            nTime = nPart[3] * 10000 + nPart[4] * 100 + nPart[5];
            // A typed year of 0 is rejected. An unset year stays -1 and is not tested here,
            // because the date then comes from m_nDate.
            return nPart[0] != 0 && IsValid(nDate, nTime);
        }

        /// <summary>入力中の文字列を値にする。日付でなければ拒否して元の値を表示する。</summary>
        private void CommitText()
        {
            // Unchanged text means nothing was typed since the last display, so the display and
            // spans stay as they are.
            if (base.Text == m_strDispText) return;
            int nDate, nTime;
            if (ParseText(base.Text, out nDate, out nTime))
                SetValue(nDate, nTime);
            else
                ShowValue();
        }
        #endregion 値と表示

        #region キー操作
        /// <summary>
        /// Claiming Up, Down and Enter routes them to OnKeyDown instead of the form's dialog-key
        /// processing.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            Keys eKey = keyData & Keys.KeyCode;
            if (eKey == Keys.Up || eKey == Keys.Down || eKey == Keys.Enter) return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Both base handlers and Fc_KeyDown subscribers can set Handled to skip the built-in
            // keys.
            base.OnKeyDown(e);
            if (Fc_KeyDown != null) Fc_KeyDown(this, e);
            if (e.Handled) return;

            bool bHandled = false;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    CommitText();
                    SelectAll();
                    if (m_cInfo.m_bEnterMove)
                    {
                        Form frm = FindForm();
                        // Moves focus forward in tab order, tab stops only, into nested
                        // containers, wrapping at the end.
                        if (frm != null) frm.SelectNextControl(this, true, true, true, true);
                    }
                    bHandled = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                    // When disabled or read-only the arrow key is left unhandled and passes on.
                    if (m_cInfo.m_bUpDownEnable && !ReadOnly)
                    {
                        UpDown(e.KeyCode == Keys.Up ? 1 : -1);
                        bHandled = true;
                    }
                    break;
                // Triggered by pressing Shift itself, not by a Shift combination.
                case Keys.ShiftKey:
                    bHandled = KeyControl(m_cInfo.m_eShiftKeyDateControl, m_cInfo.m_eShiftKeyTimeControl);
                    break;
                case Keys.Space:
                    bHandled = KeyControl(m_cInfo.m_eSpaceKeyDateControl, m_cInfo.m_eSpaceKeyTimeControl);
                    break;
            }
            // SuppressKeyPress also stops the space character from being typed.
            if (bHandled) e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>キャレット位置の書式文字番号(m_lstSpan の添字、なければ -1)</summary>
        private int SpanAtCaret()
        {
            int nPos = SelectionStart;
            int nFound = -1;
            for (int i = 0; i < m_lstSpan.Count; i++)
            {
                // Only numeric parts and the AM/PM part count as caret targets.
                if (m_nDigit[m_lstSpan[i][0]] == 0 && m_nKind[m_lstSpan[i][0]] != 6) continue;
                // The caret counts as inside a part when it sits anywhere from its start to just
                // after its end; with parts at {0,4} and {5,2}, caret 4 picks the first and caret
                // 5 the second.
                if (nPos >= m_lstSpan[i][1] && nPos <= m_lstSpan[i][1] + m_lstSpan[i][2]) return i;
                // Outside every part, the result is the last part starting before the caret, or
                // the first part when the caret precedes them all.
                if (m_lstSpan[i][1] <= nPos || nFound < 0) nFound = i;
            }
            return nFound;
        }

        /// <summary>Shift/Space キーの割り当てを実行する。処理したら true。</summary>
        private bool KeyControl(eKeyDateControl eDate, eKeyTimeControl eTime)
        {
            // Committing first makes m_lstSpan describe the current value before the caret is
            // mapped.
            CommitText();
            int nSpan = SpanAtCaret();
            // Kinds 3 and above are hour, minute, second and AM/PM, so the time settings apply
            // there.
            if (nSpan >= 0 && m_nKind[m_lstSpan[nSpan][0]] >= 3)
            {
                // 時刻部: Change_2=時分、InTheSecond=時分秒 の間を移動
                if (eTime == eKeyTimeControl.Change_2) return MoveCaret(nSpan, 3, 4);
                if (eTime == eKeyTimeControl.InTheSecond) return MoveCaret(nSpan, 3, 5);
                return eTime == eKeyTimeControl.None;
            }
            switch (eDate)
            {
                case eKeyDateControl.Change_2:
                    // Cycles through the numeric year, month and day parts.
                    return MoveCaret(nSpan, 0, 2);
                case eKeyDateControl.Now:
                    // Read-only swallows the key without changing the value.
                    if (ReadOnly) return true;
                    DateTime dtNow = DateTime.Now;
                    bool bTime = false;
                    // The clock time is taken only if the format shows a time part; otherwise the
                    // stored time is kept.
                    foreach (int[] span in m_lstSpan)
                    {
                        if (m_nKind[span[0]] >= 3) bTime = true;
                    }
                    SetValue(m_cCom.GetNowDate(), bTime ? dtNow.Hour * 10000 + dtNow.Minute * 100 + dtNow.Second : m_nTime);
                    return true;
                case eKeyDateControl.Calendar:
                case eKeyDateControl.DrpoDownCalendar:
                    // Calendar centres the popup on the parent form; DrpoDownCalendar puts it
                    // under the box.
                    OpenCalendar(eDate == eKeyDateControl.DrpoDownCalendar);
                    return true;
            }
            // None=キーを使わない(何もしない)、False=通常のキー入力
            return eDate == eKeyDateControl.None;
        }

        /// <summary>単位 nKindFrom～nKindTo の次の数字部を選択する。</summary>
        private bool MoveCaret(int nSpan, int nKindFrom, int nKindTo)
        {
            // Start point is the current part, or -1 when there is no part or the whole text is
            // selected (as right after OnEnter), so the first matching part is chosen.
            int nStart = (nSpan < 0 || SelectionLength == TextLength) ? -1 : m_lstSpan[nSpan][1];
            int[] first = null;
            int[] target = null;
            foreach (int[] span in m_lstSpan)
            {
                if (m_nDigit[span[0]] == 0 || m_nKind[span[0]] < nKindFrom || m_nKind[span[0]] > nKindTo) continue;
                if (first == null) first = span;
                // The target is the first matching part that starts after the current one,
                // wrapping to the first when none does.
                if (target == null && span[1] > nStart) target = span;
            }
            // A format without such parts leaves the key unhandled.
            if (first == null) return false;
            if (target == null) target = first;
            Select(target[1], target[2]);
            return true;
        }

        /// <summary>キャレット位置の年月日時分秒を nAdd 増減する(繰り上がりあり)。</summary>
        private void UpDown(int nAdd)
        {
            CommitText();
            // An empty box gets today with time 0 instead of a step.
            if (!HasValue)
            {
                SetValue(m_cCom.GetNowDate(), 0);
                return;
            }
            int nSpan = SpanAtCaret();
            if (nSpan < 0) return;
            // A time-only value is stepped on a placeholder date, and the date is stored as 0
            // again below; Up on the hour at 233000 therefore gives 003000.
            DateTime dt = (DateTime)m_cCom.Conv_NumToDateTime(m_nDate > 0 ? m_nDate : 19000101, m_nTime);
            switch (m_nKind[m_lstSpan[nSpan][0]])
            {
                case 0:
                    dt = m_cCom.AddDateTime(dt, nAdd, 0, 0);
                    break;
                case 1:
                    dt = m_cCom.AddDateTime(dt, 0, nAdd, 0);
                    break;
                case 2:
                    dt = m_cCom.AddDateTime(dt, 0, 0, nAdd);
                    break;
                case 3:
                    // Hours, minutes and seconds carry into larger units: minute Up at 10:59:00
                    // gives 11:00:00.
                    dt = dt.AddHours(nAdd);
                    break;
                case 4:
                    dt = dt.AddMinutes(nAdd);
                    break;
                case 5:
                    dt = dt.AddSeconds(nAdd);
                    break;
                default:
                    // On the AM/PM part a step moves the time by 12 hours.
                    dt = dt.AddHours(12 * nAdd);
                    break;
            }
            SetValue(m_nDate > 0 ? dt.Year * 10000 + dt.Month * 100 + dt.Day : 0, dt.Hour * 10000 + dt.Minute * 100 + dt.Second);
            // Reselects the same part index after redisplay so repeated presses keep stepping that
            // part.
            if (nSpan < m_lstSpan.Count) Select(m_lstSpan[nSpan][1], m_lstSpan[nSpan][2]);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            SelectAll();
        }

        protected override void OnLeave(EventArgs e)
        {
            // Committing before base.OnLeave lets Leave handlers read the parsed value.
            CommitText();
            base.OnLeave(e);
        }
        #endregion キー操作

        #region ボタン・カレンダー
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutButton();
        }

        /// <summary>ボタンを右端に並べる</summary>
        private void LayoutButton()
        {
            // Buttons are squares as tall as the client area, laid out from the right edge: the
            // event button first, then the calendar button to its left.
            int nSize = ClientSize.Height;
            int nX = ClientSize.Width;
            if (m_cInfo.m_bEventBtnFlg)
            {
                nX -= nSize;
                m_btnEvent.SetBounds(nX, 0, nSize, nSize);
            }
            if (m_cInfo.m_bCalendarBtnFlg)
            {
                nX -= nSize;
                m_btnCalendar.SetBounds(nX, 0, nSize, nSize);
            }
        }

        /// <summary>カレンダーを開く(モードレス)。bDropDown=true はボックスの下、false は親フォームの中央。</summary>
        private void OpenCalendar(bool bDropDown)
        {
            // Does nothing when already open, read-only or disabled; committing first lets the
            // calendar start on the parsed date.
            if (m_frmCalendar != null || ReadOnly || !Enabled) return;
            CommitText();
            MonthCalendar cal = new MonthCalendar();
            cal.MaxSelectionCount = 1;
            // Without a date the calendar keeps its own initial selection.
            if (m_nDate > 0) cal.SetDate((DateTime)m_cCom.Conv_NumToDate(m_nDate));
            Form frm = new Form();
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowInTaskbar = false;
            // Manual positioning makes the Location set below take effect.
            frm.StartPosition = FormStartPosition.Manual;
            frm.ClientSize = cal.Size;
            frm.Controls.Add(cal);
            Form frmOwner = FindForm();
            if (bDropDown || frmOwner == null)
                frm.Location = PointToScreen(new Point(0, Height));
            else
                frm.Location = new Point(frmOwner.Left + (frmOwner.Width - frm.Width) / 2, frmOwner.Top + (frmOwner.Height - frm.Height) / 2);
            cal.DateSelected += new DateRangeEventHandler(this.cal_DateSelected);
            cal.KeyDown += new KeyEventHandler(this.cal_KeyDown);
            // Losing activation, such as a click elsewhere, closes the popup without refocusing
            // the box.
            frm.Deactivate += new EventHandler(this.frm_Deactivate);
            m_frmCalendar = frm;
            // Shown modeless and owned by the parent form.
            frm.Show(frmOwner);
        }

        private void cal_DateSelected(object sender, DateRangeEventArgs e)
        {
            // The picked day replaces the date and the time is kept; the popup closes before
            // Fc_CalendarSelected is raised.
            SetValue(e.Start.Year * 10000 + e.Start.Month * 100 + e.Start.Day, m_nTime);
            CloseCalendar(true);
            if (Fc_CalendarSelected != null) Fc_CalendarSelected(this, EventArgs.Empty);
        }

        private void cal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) CloseCalendar(true);
        }

        private void frm_Deactivate(object sender, EventArgs e)
        {
            CloseCalendar(false);
        }

        /// <summary>カレンダーを閉じる。bFocus=true はボックスへフォーカスを戻す。</summary>
        private void CloseCalendar(bool bFocus)
        {
            if (m_frmCalendar == null) return;
            Form frm = m_frmCalendar;
            // The field is cleared before closing, so a Deactivate raised during the close finds
            // null and returns early.
            m_frmCalendar = null;
            // BeginInvoke posts Close so it runs after the current event handler returns.
            frm.BeginInvoke(new MethodInvoker(frm.Close));
            if (bFocus && !IsDisposed) Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // An open popup is disposed together with the control.
            if (disposing && m_frmCalendar != null)
            {
                m_frmCalendar.Dispose();
                m_frmCalendar = null;
            }
            base.Dispose(disposing);
        }
        #endregion ボタン・カレンダー
    }
}
