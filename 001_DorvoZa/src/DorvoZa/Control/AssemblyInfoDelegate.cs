using System.Windows.Forms;     // for KeyEventArgs

namespace DorvoZa.Control
{
    /// <summary>
    /// キー入力イベント用のデリゲートです。
    /// </summary>
    public delegate void FcDateCtl_KeyEventHandle(object sender, System.Windows.Forms.KeyEventArgs e);

    /// <summary>
    /// ボタン押下イベント用のデリゲートです。
    /// </summary>
    public delegate void FcDate_ButtonEventHandle(object sender, System.EventArgs e);

    /// <summary>
    /// カレンダー選択イベント用のデリゲートです。
    /// </summary>
    public delegate void FcDate_CalendarSelectedHandle(object sender, System.EventArgs e);

    /// <summary>
    /// キー押下イベント用のデリゲートです。
    /// </summary>
    public delegate void FcDate_KeyDownHandle(object sender, System.Windows.Forms.KeyEventArgs e);
}
