using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DorvoZa.Tests
{
    /// <summary>
    /// Keys and clicks as window messages, handed to a control as the message loop does
    /// (PreProcessMessage, then WndProc): SendKeys does nothing under Xvfb with no window manager.
    /// </summary>
    internal static class WindowMessages
    {
        public const int WM_KEYDOWN = 0x100, WM_CHAR = 0x102, WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201,
                         WM_LBUTTONUP = 0x202, WM_LBUTTONDBLCLK = 0x203, WM_MOUSEWHEEL = 0x20A;
        static readonly MethodInfo WndProc = typeof(System.Windows.Forms.Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void Send(System.Windows.Forms.Control c, int msg, int w, int l = 0)
        {
            Message m = Message.Create(c.Handle, msg, (IntPtr)w, (IntPtr)l);
            if (!c.PreProcessMessage(ref m)) WndProc.Invoke(c, new object[] { m });
            Application.DoEvents();
        }

        public static void Click(System.Windows.Forms.Control c, Point p, bool dbl = false)
        {
            Send(c, dbl ? WM_LBUTTONDBLCLK : WM_LBUTTONDOWN, 1, (p.Y << 16) | p.X);
            Send(c, WM_LBUTTONUP, 0, (p.Y << 16) | p.X);
        }
    }
}
