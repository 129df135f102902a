/*
 * Carries grid positions to event handlers: the top-left visible cell, the current and previous
 * cursor cells, the clicked cell, and whether the previous cell's data changed. The delegates pass
 * this object together with the standard scroll, mouse, key or message argument.
 */
using System;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// FcGrid のイベント情報
    /// </summary>
    public class GridEventArgs : EventArgs
    {
        public int nTopLeftX;       // 表示左上のセル
        public int nTopLeftY;
        public int nPosX;           // 現在位置
        public int nPosY;
        public int nOldPosX;        // 移動前の位置
        public int nOldPosY;
        public int nClickX;         // クリックしたセル
        public int nClickY;
        public bool bCellChange;    // 移動前のセルでデータが変更された
    }

    public delegate void FcGrid_ScrollBarEventHandler(object sender, ScrollEventArgs e, GridEventArgs e2);
    public delegate void FcGrid_MouseEventHandler(object sender, MouseEventArgs e, GridEventArgs e2);
    public delegate void FcGrid_KeyEventHandle(object sender, Keys keyData, GridEventArgs e);
    /// <summary>
    /// The message is passed by ref, so a handler can modify it.
    /// </summary>
    public delegate void FcGrid_KeyMsgEventHandle(object sender, ref Message msg, Keys keyData, GridEventArgs e);
    public delegate void FcGrid_GridEventHandle(object sender, GridEventArgs e);
}
