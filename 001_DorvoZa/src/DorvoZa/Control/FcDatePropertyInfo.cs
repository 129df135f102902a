/*
 * Holds a date-and-time input control's settings in one object: display format, which buttons
 * show, how Shift, Space, arrow and Enter keys act, era and time zone selection, a custom format
 * and whether an info dialog shows. All fields are public and mutable, and the constructor gives
 * each field a starting value that callers may overwrite field by field.
 */
namespace DorvoZa.Control
{
    /// <summary>
    /// 年月日日時入力コントロールのプロパティ情報格納域クラスです。
    /// </summary>
    public class FcDatePropertyInfo
    {
        #region Fieldsクラス変数定義
        /// <summary>型　年月日日時フォーマット種類</summary>
        public FcDate.eDateFromat m_eDateFromat;
        /// <summary>型　空欄の際に日付をデフォルトセットする</summary>
        public bool m_bDefaultDate;
        /// <summary>型　カレンダーボタンを見えるようにするか</summary>
        public bool m_bCalendarBtnFlg;
        /// <summary>型　イベントボタンを見えるようにするか</summary>
        public bool m_bEventBtnFlg;
        /// <summary>型　シフトキーによる年月日のカーソル移動をさせるか</summary>
        public FcDate.eKeyDateControl m_eShiftKeyDateControl;
        /// <summary>型　シフトキーによる日時のカーソル移動をさせるか</summary>
        public FcDate.eKeyTimeControl m_eShiftKeyTimeControl;
        /// <summary>型　スペースキーによる年月日のカーソル移動をさせるか</summary>
        public FcDate.eKeyDateControl m_eSpaceKeyDateControl;
        /// <summary>型　スペースキーによる日時のカーソル移動をさせるか</summary>
        public FcDate.eKeyTimeControl m_eSpaceKeyTimeControl;
        /// <summary>型　Up、Down矢印キーの変化使用可否</summary>
        public bool m_bUpDownEnable;
        /// <summary>型　和暦にするかどうか。</summary>
        public FcDate.eNengoSelect m_eNengoSelect;
        /// <summary>型　タイムゾーンを使用するかどうか</summary>
        public FcDate.eTimeZoneSelect m_eTimeZoneSelect;
        /// <summary>型　カスタムフォーマット</summary>
        public string m_strCustomFormat;
        /// <summary>型　Enterキー押下によるフォーカス移動させるかどうか。</summary>
        public bool m_bEnterMove;
        ///<summary>情報ダイアログ表示/非表示</summary>
        public bool m_InfoFlg;
        #endregion Fieldsクラス変数定義

        #region コンストラクタ処理
        #region 初期化
        /// <summary>
        /// コンストラクタ処理です。
        /// </summary>
        public FcDatePropertyInfo()
        {
            // ----- はじめにクラスメンバー変数を初期化します。-----
            m_eDateFromat = FcDate.eDateFromat.DateYMD_Model1;
            // An empty entry stays empty rather than being filled with a default date.
            m_bDefaultDate = false;
            // Only the calendar button starts visible; the event button below starts hidden.
            m_bCalendarBtnFlg = true;
            m_bEventBtnFlg = false;
            m_eShiftKeyDateControl = FcDate.eKeyDateControl.Change_2;
            m_eShiftKeyTimeControl = FcDate.eKeyTimeControl.Change_2;
            // Space opens the drop-down calendar on the date part but is set to the False member
            // on the time part.
            m_eSpaceKeyDateControl = FcDate.eKeyDateControl.DrpoDownCalendar;
            m_eSpaceKeyTimeControl = FcDate.eKeyTimeControl.False;
            // Up and Down arrow changes start enabled.
            m_bUpDownEnable = true;
            m_eNengoSelect = FcDate.eNengoSelect.Nomal;
            m_eTimeZoneSelect = FcDate.eTimeZoneSelect.Nomal;
            // Starts as an empty string, not null.
            m_strCustomFormat = string.Empty;
            m_bEnterMove = false;
            // The info dialog starts hidden.
            m_InfoFlg = false;
        }
        #endregion 初期化
        #endregion コンストラクタ処理
    }
}
