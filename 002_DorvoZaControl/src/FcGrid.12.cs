/*
 * Declares the enumerations the grid uses for width units, join regions, grid areas, scrolling,
 * mouse hit results, editor kinds, selection modes, cell styles, Enter-key movement and record
 * navigation. It also snaps a target top row to the configured scroll-step size through a ref
 * parameter and appends timestamped lines to a daily log file. GridDispose empties the lists in
 * m_cGridData and then disposes the bitmaps, Graphics objects and pens. OnHandleDestroyed releases
 * only the screen Graphics and clears its field, and GridDispose checks that same field for null.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;

//グリッド
namespace DorvoZa.Control
{
    public partial class FcGrid : UserControl
    {

        #region 列挙型定義

        /// <summary>
        /// Selects whether a column width is measured in characters, pixels or millimetres.
        /// </summary>
        public enum eWidthUnit
        {
            Characters,             //文字数
            Pixels,                 //ピクセル
            millimeter              //ミリ
        }

        //８個の半円の座標を計算する為です（画像の表示画面での順番です。）
        private enum eJoinAngle
        {
            Full,                   //全部
            Top,                    //上半分
            Bottom,                 //下半分
            Left,                   //左半分
            Right,                  //右半分
            TopLeft,                //左上１/４
            TopRight,
            BottomLeft,
            BottomRight,
            Err
        }

        public enum eGridArea
        {
            Full,                  //全部
            AllHead,               //すべてのヘッダー
            TopHead,               //固定行ヘッダー
            LeftHead,              //固定列ヘッダー
            Data                   //データ部分
        }
        //gridを触った状態
        public enum eScroll
        {
            /// <summary>
            /// Up through RightPage share the numbers 1 to 8 with eScrollInner, but Enter is 9 here
            /// and 13 there, and SetXY is 10 here while 10 there is vDrop, so a cast by number
            /// matches only for 1 to 8.
            /// </summary>
            Up = 1,
            Down = 2,
            Left = 3,
            Right = 4,
            UpPage = 5,
            DownPage = 6,
            LeftPage = 7,
            RightPage = 8,
            Enter = 9,
            SetXY = 10
        }
        //gridを触った状態
        private enum eScrollInner
        {
            /// <summary>
            /// Adds None as 0, and adds drag and drop states for the vertical (9, 10) and
            /// horizontal (11, 12) bars, ahead of Enter, Direct and TopLeft.
            /// </summary>
            None = 0,
            Up = 1,
            Down = 2,
            Left = 3,
            Right = 4,
            UpPage = 5,
            DownPage = 6,
            LeftPage = 7,
            RightPage = 8,
            vDrag = 9,
            vDrop = 10,
            hDrag = 11,
            hDrop = 12,
            Enter = 13,
            Direct = 14,
            TopLeft = 15
        }
        //マウス判定
        private enum eMousePoint
        {
            OK,
            OutSide,
            TopOut,
            BottomOut,
            LeftOut,
            RightOut,
            BottomPart,
            RightPart,
            Join
        }
        /// <summary>
        /// TextBox through CheckBox take 0 to 3 implicitly, and vScrollBar jumps to 8, so 4 to 7
        /// have no member.
        /// </summary>
        private enum eJob
        {
            TextBox,
            FcNumber,
            FcDate,
            CheckBox,
            vScrollBar = 8,
            hScrollBar = 9,
            Grid = 10
        }
        public enum eDisableLine
        {
            None = 0,
            RightDown = 1,
            LeftDown = 2,
            Cross = 3,
        }
        //セルの移動方向
        public enum eCellDirection
        {
            Left, Top, Right, Bottom, Box
        }
        public enum eScrollBer
        {
            Auto,
            XY_Scroll,
            X_Scroll,
            Y_Scroll,
            None
        }
        public enum eSelectMode
        {
            Edit,
            Select,
            MultiSelect,
            Static,
            Sleep
        }
        //表示用フォーマット
        public enum eDataStyle
        {
            Static,
            Text,
            Number,
            Date,
            CheckBox,
            ComboBox,
            Button,
            /// <summary>
            /// Button is 6 implicitly, so CheckBoxDisable at 7 continues the sequence, while
            /// Disable at 9 leaves 8 without a member.
            /// </summary>
            CheckBoxDisable = 7,
            Disable = 9
        }
        public enum eEnterScroll
        {
            Auto,
            Up,
            Down,
            Left,
            Right,
            DownReturn
        }
        //内部用（上位からの制御で使用可能）
        public enum eEnterScroll_inner
        {
            /// <summary>
            /// Auto through DownReturn keep the same numbers 0 to 5 as eEnterScroll, and SetXY
            /// takes 10, which is also eScroll.SetXY's number.
            /// </summary>
            Auto,
            Up,
            Down,
            Left,
            Right,
            DownReturn,
            SetXY = 10
        }
        //DataTableとのマッチングで使われるCulumnの型
        public enum eDB_CulunmType
        {
            DB_string,
            DB_int,
            DB_decimal,
            DB_double
        }

        /// <summary>
        /// Private record navigation steps, numbered 0 to 6 in declaration order.
        /// </summary>
        private enum eDB_Move
        {
            MoveFirst,
            MoveNext,
            MovePrevious,
            MoveNextPage,
            MovePreviousPage,

            AbsolutePosition,       //任意のポジションへの移動

            SortRecord              //ソート

        }
        #endregion

        #region ビットマップグラフィックス定義

        public System.Drawing.Bitmap testOut
        {
            get { return m_BitmapTest; }
        }


        public void GridTest001()
        {
        }


        #endregion

        //スクロール単位行数に合わせて縦位置を補正する
        private bool fuc_TaniScroll_AfterY(ref int nTargetT, bool bUpFlag, bool bDownFlag)
        {
            // Only a step size of 2 or 3 changes the row, and any other m_nTaniScrollLine value
            // leaves nTargetT as it was. With 2, an odd row goes up or down by one, for example 5
            // becomes 4 or 6. If both flags are set, the down step runs on the row the up step
            // already moved, so 5 becomes 4 and then 5 again.
            if (m_nTaniScrollLine == 2)
            {
                if (nTargetT % 2 == 1)
                {
                    if (bUpFlag)
                    {
                        if (nTargetT > 0) nTargetT = nTargetT - 1;
                    }
                    if (bDownFlag)
                    {
                        // The row-count check is made on the value before one is added.
                        if (nTargetT < m_cGridData.nYCount) nTargetT = nTargetT + 1;
                    }
                }
            }
            if (m_nTaniScrollLine == 3)
            {
                // With three lines per step, a remainder of 2 is moved up by 2 or down by 1.
                // For example, 8 becomes 6 going up and 9 going down. The remainder-1 check below
                // then runs on the new value.
                if (nTargetT % 3 == 2)
                {
                    if (bUpFlag)
                    {
                        if (nTargetT > 0) nTargetT = nTargetT - 2;
                    }
                    if (bDownFlag)
                    {
                        if (nTargetT < m_cGridData.nYCount) nTargetT = nTargetT + 1;
                    }
                }
                // A remainder of 1 is moved up by 1 or down by 2. For example, 7 becomes 6 going
                // up and 9 going down. Because this check follows the remainder-2 branch, a value
                // that branch already moved is tested again here.
                if (nTargetT % 3 == 1)
                {
                    if (bUpFlag)
                    {
                        if (nTargetT > 0) nTargetT = nTargetT - 1;
                    }
                    if (bDownFlag)
                    {
                        if (nTargetT < m_cGridData.nYCount) nTargetT = nTargetT + 2;
                    }
                }
            }
            // The result is always true, and callers receive the adjusted row through the ref
            // parameter.
            return true;
        }

        //エラーログ出力
        private void ErrLog(string strMsg)
        {
            // The log folder is built under the process's current working directory, not the
            // folder the program is stored in.
            string strDir = Environment.CurrentDirectory;

            // The host name and the date give one file per machine per day. Month and day are not
            // zero-padded.
            string strFileName = "GridLog_" + Dns.GetHostName() + "_"
                + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + ".ger";

            // Hour, minute and second are joined with hyphens like the date parts and are not
            // zero-padded.
            string strTime = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " "
                + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;

            strMsg = strTime + " " + strMsg + Environment.NewLine;

            strDir += "\\log";
            if (!Directory.Exists(strDir))
            {
                Directory.CreateDirectory(strDir);
            }
            string strPath = strDir + "\\" + strFileName;

            // The file is opened in append mode, so each call adds one line to the day's file, and
            // it is written in Shift_JIS.
            StreamWriter cWriter = new StreamWriter(strPath, true, Encoding.GetEncoding("shift_jis"));
            cWriter.Write(strMsg);
            cWriter.Close();
        }

        //リソースの解放
        public void GridDispose()
        {
            // Empties every list held in m_cGridData before the drawing objects are released.
            m_cGridData.lstGyo.Clear();
            m_cGridData.lstXWidth.Clear();
            m_cGridData.lstYHeight.Clear();
            m_cGridData.lstFont.Clear();
            m_cGridData.lstXKeta.Clear();
            m_cGridData.lstListItem.Clear();
            m_cGridData.lstCalc.Clear();
            m_cGridData.lstJoinGroup.Clear();
            m_cGridData.lstJoinBmpFlg.Clear();
            m_cGridData.lstDbCulunm.Clear();
            m_cGridData.lstListItem.Clear();

            // Bitmaps are disposed before Graphics objects. Any of these fields being null throws
            // a NullReferenceException, and every later release is then skipped; m_GraphicsDisp is
            // null once the window is gone, so it is checked.
            m_BitmapMake.Dispose();
            m_BitmapFull.Dispose();
            m_BitmapTemp.Dispose();
            m_BitmapCheckOn.Dispose();
            m_BitmapCheckOff.Dispose();

            m_GraphicsMake.Dispose();
            m_GraphicsFull.Dispose();
            m_GraphicsTemp.Dispose();
            if (m_GraphicsDisp != null) m_GraphicsDisp.Dispose();

            // A garbage collection is forced after the images and their Graphics objects are
            // disposed, before the pens are released.
            GC.Collect();

            // The pens are disposed last, after the collection.
            m_PenMain.Dispose();
            m_PenStatic.Dispose();
            m_PenPit.Dispose();
        }

        /// <summary>
        /// The screen Graphics belongs to the window being destroyed, so it is released here and
        /// the next draw takes a new one. GridDispose is not invoked from this method.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (m_GraphicsDisp != null) m_GraphicsDisp.Dispose();
            // Clearing the field lets the null check in GridDispose skip this object if the handle
            // has already been destroyed.
            m_GraphicsDisp = null;
            base.OnHandleDestroyed(e);
        }

    }
}
