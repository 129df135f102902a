using System;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// 年月日日時入力コントロール (skeleton: enums and settings only; behaviour follows)
    /// </summary>
    public class FcDate : TextBox
    {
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
        public enum eKeyDateControl : int { False = 0, None = 1, Change_2 = 2, Now = 3, Calendar = 4, DrpoDownCalendar = 5 }
        public enum eKeyTimeControl : int { False = 0, None = 1, Change_2 = 2, InTheSecond = 3 }
        public enum eTimeZoneSelect : int { Nomal = 0, KokunaiOnly = 1, ENG = 2, JPN = 3 }

        public event FcDate_KeyDownHandle Fc_KeyDown;
        private FcDatePropertyInfo m_cInfo = new FcDatePropertyInfo();

        public bool FC_CalendarBtn { get { return m_cInfo.m_bCalendarBtnFlg; } set { m_cInfo.m_bCalendarBtnFlg = value; } }
        public eDateFromat FC_DateFormat { get { return m_cInfo.m_eDateFromat; } set { m_cInfo.m_eDateFromat = value; } }
        public string FC_DateFormatCustom { get { return m_cInfo.m_strCustomFormat; } set { m_cInfo.m_strCustomFormat = value; } }
        public bool FC_DefaultDate { get { return m_cInfo.m_bDefaultDate; } set { m_cInfo.m_bDefaultDate = value; } }
        public bool FC_EnterMove { get { return m_cInfo.m_bEnterMove; } set { m_cInfo.m_bEnterMove = value; } }
        public bool FC_EventBtn { get { return m_cInfo.m_bEventBtnFlg; } set { m_cInfo.m_bEventBtnFlg = value; } }
        public eNengoSelect FC_NengoSelect { get { return m_cInfo.m_eNengoSelect; } set { m_cInfo.m_eNengoSelect = value; } }
        public eKeyDateControl FC_ShiftKeyDateControl { get { return m_cInfo.m_eShiftKeyDateControl; } set { m_cInfo.m_eShiftKeyDateControl = value; } }
        public eKeyTimeControl FC_ShiftKeyTimeControl { get { return m_cInfo.m_eShiftKeyTimeControl; } set { m_cInfo.m_eShiftKeyTimeControl = value; } }
        public eKeyDateControl FC_SpaceKeyDateControl { get { return m_cInfo.m_eSpaceKeyDateControl; } set { m_cInfo.m_eSpaceKeyDateControl = value; } }
        public eKeyTimeControl FC_SpaceKeyTimeControl { get { return m_cInfo.m_eSpaceKeyTimeControl; } set { m_cInfo.m_eSpaceKeyTimeControl = value; } }
        public eTimeZoneSelect FC_TimeZoneSelect { get { return m_cInfo.m_eTimeZoneSelect; } set { m_cInfo.m_eTimeZoneSelect = value; } }
        public bool FC_UpDownEnable { get { return m_cInfo.m_bUpDownEnable; } set { m_cInfo.m_bUpDownEnable = value; } }
        public DateTime? ValueDateTime { get; set; }
        public int ValueNumberDate { get; set; }
        public long ValueNumberDateTime { get; set; }
        public int ValueNumberTime { get; set; }
    }
}
