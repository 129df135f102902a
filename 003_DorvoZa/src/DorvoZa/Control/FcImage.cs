/*
 * Shows one image in a WinForms user control, leaving loading, drawing, saving and clipboard work
 * to an ImageUtil and deciding only where the image lands. GetDrawRect turns the draw type and
 * zoom percent into a destination rectangle inside a given area. OnPaint passes the client area
 * and the print handler passes the page margins, so screen and paper follow the same setting. A
 * small button in the top-left corner opens a menu whose items change zoom or draw type, copy,
 * save or print.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.ComponentModel;

namespace DorvoZa.Control
{
    /// <summary>
    /// 画像表示コントロール
    /// </summary>
    [Designer( typeof( FcImageControlDesigner ) )]
    public class FcImage : UserControl
    {
        /// <summary>
        /// 描画方法定数
        /// </summary>
        public enum eDrawType : int
        {
            /// <summary>FC_Zoomの倍率で描画します。</summary>
            Zoom = 0,
            /// <summary>縦横比を保ってコントロールに合わせます。</summary>
            Fit = 1,
            /// <summary>原寸で描画します。</summary>
            Nomal = 2,
            /// <summary>コントロール全体に引き伸ばします。</summary>
            Strach = 3
        }

        #region メンバ変数
        /// <summary>
        /// 画像ユーティリティ(読込・描画・保存・クリップボード)
        /// </summary>
        private ImageUtil m_ImageUtil = new ImageUtil();

        /// <summary>
        /// 表示倍率(%)
        /// </summary>
        private int m_nZoom = 100;

        /// <summary>
        /// 描画方法
        /// </summary>
        private eDrawType m_eDrawType = eDrawType.Zoom;

        /// <summary>
        /// 印刷ドキュメント(ページはImageUtilで描画)
        /// </summary>
        private PrintDocument m_PrintDocument = new PrintDocument();

        private Button btnMenuImage;
        private ContextMenuStrip cMS_Menu;
        private ToolStripMenuItem tSM_Zoom;
        private ToolStripMenuItem tSM_DrawType;
        private ToolStripMenuItem tSM_DrawFit;
        private ToolStripMenuItem tSM_DrawNomal;
        private ToolStripMenuItem tSM_DrawStrach;
        private ToolStripMenuItem tSM_ClipBoard;
        private ToolStripMenuItem tSM_ImageSave;
        private ToolStripMenuItem tSM_Printer;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FcImage()
        {
            // Double buffering with all painting in WM_PAINT keeps redraws from flickering, and
            // ResizeRedraw makes a resize repaint the whole control, which OnSizeChanged relies
            // on.
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true );
            // The background brush tracks BackColor: OnBackColorChanged replaces it, and the print
            // handler swaps in white for one page and then puts it back.
            m_ImageUtil.Util_BackImageBrush = new SolidBrush( this.BackColor );

            // 表示倍率メニュー(25%～400%)
            tSM_Zoom = new ToolStripMenuItem( "表示倍率", global::FcImage.Properties.Resources.tSM_Zoom );
            AddZoomItem( 25, global::FcImage.Properties.Resources.tSM_025h );
            AddZoomItem( 50, global::FcImage.Properties.Resources.tSM_050h );
            AddZoomItem( 100, global::FcImage.Properties.Resources.tSM_100h );
            AddZoomItem( 150, global::FcImage.Properties.Resources.tSM_150h );
            AddZoomItem( 200, global::FcImage.Properties.Resources.tSM_200h );
            AddZoomItem( 400, global::FcImage.Properties.Resources.tSM_400h );

            // 描画方法メニュー
            tSM_DrawFit = new ToolStripMenuItem( "全体表示", global::FcImage.Properties.Resources.tSM_DrawFit, tSM_DrawFit_Click );
            tSM_DrawNomal = new ToolStripMenuItem( "原寸表示", global::FcImage.Properties.Resources.tSM_DrawNomal, tSM_DrawNomal_Click );
            tSM_DrawStrach = new ToolStripMenuItem( "引き伸ばし", global::FcImage.Properties.Resources.tSM_DrawStrach, tSM_DrawStrach_Click );
            // The three draw items are passed in as this item's submenu, so they must exist before
            // this line; Zoom has no item here and is chosen through the zoom submenu instead.
            tSM_DrawType = new ToolStripMenuItem( "描画方法", global::FcImage.Properties.Resources.tSM_DrawType, tSM_DrawFit, tSM_DrawNomal, tSM_DrawStrach );

            tSM_ClipBoard = new ToolStripMenuItem( "クリップボードへコピー", global::FcImage.Properties.Resources.tSM_ClipBoard, tSM_ClipBoard_Click );
            tSM_ImageSave = new ToolStripMenuItem( "画像保存", global::FcImage.Properties.Resources.tSM_ImageSave, tSM_ImageSave_Click );
            tSM_Printer = new ToolStripMenuItem( "印刷", global::FcImage.Properties.Resources.tSM_Printer, tSM_Printer_Click );

            // The menu is not assigned as the control's ContextMenuStrip; it opens only from the
            // button's Click, and Dispose releases it.
            cMS_Menu = new ContextMenuStrip();
            cMS_Menu.Items.AddRange( new ToolStripItem[] { tSM_Zoom, tSM_DrawType, tSM_ClipBoard, tSM_ImageSave, tSM_Printer } );

            // メニューボタン(左上)
            btnMenuImage = new Button();
            btnMenuImage.Image = global::FcImage.Properties.Resources.btnMenuImage;
            btnMenuImage.Location = new Point( 0, 0 );
            btnMenuImage.Size = new Size( 22, 22 );
            btnMenuImage.TabStop = false;
            btnMenuImage.Click += btnMenuImage_Click;
            this.Controls.Add( btnMenuImage );

            m_PrintDocument.DocumentName = "FcImage";
            // Print raises PrintPage for each page; the handler sets HasMorePages to false, so
            // every print job is one page.
            m_PrintDocument.PrintPage += m_PrintDocument_PrintPage;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // The menu and print document are not in Controls, so base.Dispose does not
                // release them; the button is in Controls and is left to the base.
                cMS_Menu.Dispose();
                m_PrintDocument.Dispose();
            }
            base.Dispose( disposing );
        }

        private void AddZoomItem( int nZoom, Image img )
        {
            ToolStripMenuItem tSM = new ToolStripMenuItem( nZoom + "%", img, tSM_ZoomItem_Click );
            tSM.Tag = nZoom;
            tSM_Zoom.DropDownItems.Add( tSM );
        }

        #region プロパティ
        /// <summary>
        /// 表示倍率(%)。FC_DrawTypeがZoomのときに使います。
        /// </summary>
        [Category( "DorvoZa" ), Description( "画像の表示倍率(%)を設定します。\"FC_DrawType\"が\"Zoom\"のときに有効です。" ), DefaultValue( 100 )]
        public int FC_Zoom
        {
            get
            {
                return m_nZoom;
            }
            set
            {
                // Any int is stored as is; GetDrawRect scales by it over 100, so 200 doubles the
                // image and 0 leaves nothing drawn.
                m_nZoom = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 描画方法
        /// </summary>
        [Category( "DorvoZa" ), Description( "画像の描画方法(Zoom=倍率 Fit=全体表示 Nomal=原寸 Strach=引き伸ばし)を設定します。" ), DefaultValue( eDrawType.Zoom )]
        public eDrawType FC_DrawType
        {
            get
            {
                return m_eDrawType;
            }
            set
            {
                m_eDrawType = value;
                this.Invalidate();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 画像ファイルを開いて表示します。
        /// </summary>
        /// <param name="strFileName">画像ファイル名</param>
        /// <returns>オープン成否(失敗時は表示を変えません)</returns>
        public bool OpenImageFile( string strFileName )
        {
            if ( !m_ImageUtil.OpenImageFile( strFileName ) )
            {
                // Invalidate is skipped on failure, so the image already shown stays on screen.
                return false;
            }
            this.Invalidate();
            return true;
        }

        /// <summary>
        /// 画像を指定した形式で保存します。(画像保存メニューはダイアログの後にこれを呼びます)
        /// </summary>
        /// <param name="strFileName">保存する画像ファイル名</param>
        /// <param name="nFormat">画像保存形式</param>
        /// <returns>保存成否</returns>
        public bool SaveImage( string strFileName, ImageFormat nFormat )
        {
            return m_ImageUtil.SaveImage( strFileName, nFormat );
        }

        /// <summary>
        /// 画像をクリップボードへコピーします。
        /// </summary>
        /// <returns>転送成否(画像がなければfalse)</returns>
        public bool CopyClipBoard()
        {
            return m_ImageUtil.CopyClipBoard();
        }

        /// <summary>
        /// 画像を印刷します。
        /// </summary>
        /// <returns>印刷成否</returns>
        public bool PrintImage()
        {
            bool bReturn = true;
            try
            {
                // Print runs the PrintPage handler on this thread, so an exception thrown while
                // drawing the page also lands in this catch and becomes false.
                m_PrintDocument.Print();
            }
            catch
            {
                bReturn = false;
            }
            return bReturn;
        }
        #endregion

        #region 描画
        /// <summary>
        /// 描画方法と倍率から、領域内の画像の描画先を求めます。
        /// </summary>
        private RectangleF GetDrawRect( Rectangle rcArea )
        {
            float fW = m_ImageUtil.Util_ImageWidth;
            float fH = m_ImageUtil.Util_ImageHeight;
            switch ( m_eDrawType )
            {
                case eDrawType.Fit:
                    // The smaller ratio makes the whole image fit: a 160x100 image in a 400x300
                    // area gets min(2.5, 3) = 2.5, so it is drawn 400x250 at left 0 and top (300 -
                    // 250) / 2 = 25.
                    float fScale = Math.Min( rcArea.Width / fW, rcArea.Height / fH );
                    return new RectangleF( rcArea.Left + ( rcArea.Width - fW * fScale ) / 2, rcArea.Top + ( rcArea.Height - fH * fScale ) / 2, fW * fScale, fH * fScale );
                case eDrawType.Nomal:
                    // The image keeps its pixel size from the area's corner; one larger than the
                    // area runs past the area's right and bottom edges.
                    return new RectangleF( rcArea.Left, rcArea.Top, fW, fH );
                case eDrawType.Strach:
                    return rcArea;
                default:
                    // Zoom, and any value outside the three named cases, scales from the area's
                    // corner: a 160x100 image at 150 draws 240x150, and the float arithmetic keeps
                    // fractional sizes.
                    return new RectangleF( rcArea.Left, rcArea.Top, fW * m_nZoom / 100, fH * m_nZoom / 100 );
            }
        }

        private void DrawImage( Graphics g, Rectangle rcArea )
        {
            RectangleF r = GetDrawRect( rcArea );
            // The destination goes as the left, top, right and bottom of the computed rectangle,
            // and the source is the whole image in pixels.
            m_ImageUtil.DrawImage( g, r.Left, r.Top, r.Right, r.Bottom, 0, 0, m_ImageUtil.Util_ImageWidth, m_ImageUtil.Util_ImageHeight, GraphicsUnit.Pixel );
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // Drawing before base.OnPaint lets handlers of the Paint event draw on top of the
            // image.
            DrawImage( e.Graphics, this.ClientRectangle );
            base.OnPaint( e );
        }

        protected override void OnSizeChanged( EventArgs e )
        {
            // 描画範囲が変わるので表示用画像を作り直させる
            m_ImageUtil.InitParam();
            // No Invalidate is needed here: base.OnSizeChanged leads to the ResizeRedraw repaint,
            // which then sees the state InitParam has just reset.
            base.OnSizeChanged( e );
        }

        protected override void OnBackColorChanged( EventArgs e )
        {
            m_ImageUtil.Util_BackImageBrush = new SolidBrush( this.BackColor );
            // InitParam follows the brush change so the rebuilt display image uses the new colour,
            // and Invalidate then repaints it.
            m_ImageUtil.InitParam();
            this.Invalidate();
            base.OnBackColorChanged( e );
        }

        private void m_PrintDocument_PrintPage( object sender, PrintPageEventArgs e )
        {
            // 用紙は白地、余白の内側に現在の描画方法で描く
            Brush brBack = m_ImageUtil.Util_BackImageBrush;
            m_ImageUtil.Util_BackImageBrush = Brushes.White;
            m_ImageUtil.InitParam();
            // ImageUtil sizes its drawing from VisibleClipBounds, which Mono's printer Graphics
            // reports as empty, so the page is drawn on a bitmap of its size and printed from it.
            using ( Bitmap bmpPage = new Bitmap( e.PageBounds.Width, e.PageBounds.Height ) )
            {
                using ( Graphics gPage = Graphics.FromImage( bmpPage ) )
                {
                    // With MarginBounds as the area, Fit and Strach stay inside the margins, while
                    // Zoom and Nomal start at the top-left margin and can run past it.
                    DrawImage( gPage, e.MarginBounds );
                }
                e.Graphics.DrawImage( bmpPage, e.PageBounds );
            }
            // The brush kept before the page goes back, and InitParam runs again so the next
            // screen paint is rebuilt on the control's background rather than white.
            m_ImageUtil.Util_BackImageBrush = brBack;
            m_ImageUtil.InitParam();
            e.HasMorePages = false;
        }
        #endregion

        #region メニュー
        private void btnMenuImage_Click( object sender, EventArgs e )
        {
            // The menu opens just below the button, at (0, Height) in button coordinates.
            cMS_Menu.Show( btnMenuImage, new Point( 0, btnMenuImage.Height ) );
        }

        private void tSM_ZoomItem_Click( object sender, EventArgs e )
        {
            // The percent comes from the item's Tag, and choosing a zoom also switches the draw
            // type to Zoom, since the percent has no effect under the other types.
            FC_Zoom = (int)( (ToolStripMenuItem)sender ).Tag;
            FC_DrawType = eDrawType.Zoom;
        }

        private void tSM_DrawFit_Click( object sender, EventArgs e )
        {
            FC_DrawType = eDrawType.Fit;
        }

        private void tSM_DrawNomal_Click( object sender, EventArgs e )
        {
            FC_DrawType = eDrawType.Nomal;
        }

        private void tSM_DrawStrach_Click( object sender, EventArgs e )
        {
            FC_DrawType = eDrawType.Strach;
        }

        private void tSM_ClipBoard_Click( object sender, EventArgs e )
        {
            // The result is ignored, so a failed copy shows no message, unlike saving and
            // printing.
            CopyClipBoard();
        }

        private void tSM_ImageSave_Click( object sender, EventArgs e )
        {
            // The order matches the filter entries below, so the 1-based FilterIndex minus one
            // picks the format.
            ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif };
            using ( SaveFileDialog dlg = new SaveFileDialog() )
            {
                dlg.Filter = "PNGファイル|*.png|BMPファイル|*.bmp|JPEGファイル|*.jpg|GIFファイル|*.gif";
                // Starts on the loaded image's format: JPEG is at index 2, so filter 3; a format
                // not in the list gives IndexOf -1, hence 0, and Math.Max falls back to 1, PNG.
                dlg.FilterIndex = Math.Max( 1, Array.IndexOf( formats, m_ImageUtil.Util_ImageFileFormat ) + 1 );
                // SaveImage runs only after OK, and the format comes from the chosen filter, not
                // from the extension typed in the file name.
                if ( dlg.ShowDialog( this ) == DialogResult.OK && !SaveImage( dlg.FileName, formats[ dlg.FilterIndex - 1 ] ) )
                {
                    MessageBox.Show( "画像を保存できませんでした。", "FcImage" );
                }
            }
        }

        private void tSM_Printer_Click( object sender, EventArgs e )
        {
            if ( !PrintImage() )
            {
                MessageBox.Show( "印刷できませんでした。", "FcImage" );
            }
        }
        #endregion
    }
}
