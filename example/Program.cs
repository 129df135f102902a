/*
 * Starts the example: MainForm places an FcDateCtl at the top, then adds the grid and the image
 * control built in its other partial parts.
 */
using System;
using System.Windows.Forms;
using DorvoZa.Control;

namespace Example
{
    /// <summary>The library's example: one window hosting the controls.</summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            Text = "DorvoZa example";
            Size = new System.Drawing.Size(900, 700);
            FcDateCtl date = new FcDateCtl();
            date.Location = new System.Drawing.Point(10, 10);
            Controls.Add(date);
            AddGrid();
            AddImageExample();
        }

        /// <summary>
        /// WinForms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
