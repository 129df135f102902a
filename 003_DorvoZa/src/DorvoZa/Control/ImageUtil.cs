/*
 * Holds one base image, made blank in memory or loaded from a file, and can save it, copy it to
 * the clipboard and draw a trimmed, scaled region of it onto a Graphics. Drawing goes through a
 * cached off-screen bitmap the size of the target's visible area. The bitmap is rebuilt only when
 * one of the eight rectangle edges differs from the edges recorded by the previous call, or when
 * the visible area outgrows it. InitParam zeroes that record, and MakeImage and OpenImageFile call
 * it so that the next draw with nonzero rectangles rebuilds the cache from the new image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Drawing.Imaging;


namespace DorvoZa.Control
{
    /// <summary>
    /// 画像ユーティリティクラス
    /// </summary>
    internal class ImageUtil
    {
        /// <summary>
        /// 表示用画像メモリハンドル
        /// </summary>
        private Image m_DispImage;

        /// <summary>
        /// 原本画像メモリハンドル
        /// </summary>
        private Image m_BaseImage;

        /// <summary>
        /// バックアップパラメタ
        /// </summary>
        private float[] m_dBackupParam = new float[ 8 ];

        /// <summary>
        /// 表示補正方法
        /// </summary>
        private System.Drawing.Drawing2D.InterpolationMode m_eInterpolationMode;

        /// <summary>
        /// 背景描画方法
        /// </summary>
        private Brush m_BackBrush = Brushes.White;


        /// <summary>
        /// 画像データ参照プロパティ
        /// </summary>
        public Image Util_ImageHandle
        {
            get
            {
                // Returns the base image itself, not the scaled display copy.
                return m_BaseImage;
            }
        }

        /// <summary>
        /// 画像ファイルサイズ参照プロパティ(幅)
        /// </summary>
        public int Util_ImageWidth
        {
            get
            {
                // Width and height are 0 while no image has been made or opened.
                if ( m_BaseImage != null )
                {
                    return m_BaseImage.Width;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 画像ファイルサイズ参照プロパティ(長さ)
        /// </summary>
        public int Util_ImageHeight
        {
            get
            {
                if ( m_BaseImage != null )
                {
                    return m_BaseImage.Height;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 画像ファイル形式参照プロパティ
        /// </summary>
        public System.Drawing.Imaging.ImageFormat Util_ImageFileFormat
        {
            get
            {
                if ( m_BaseImage != null )
                {
                    // RawFormat is compared with each known format in turn, and the matching
                    // static ImageFormat instance is returned. An image built by MakeImage reports
                    // MemoryBmp, and a file loaded by OpenImageFile reports its file format.
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Bmp ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Bmp;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Gif ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Gif;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Jpeg ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Jpeg;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Png ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Png;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Exif ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Exif;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Tiff ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Tiff;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Icon ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Icon;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Emf ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Emf;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.Wmf ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.Wmf;
                    }
                    if ( m_BaseImage.RawFormat.Equals( System.Drawing.Imaging.ImageFormat.MemoryBmp ) )
                    {
                        return System.Drawing.Imaging.ImageFormat.MemoryBmp;
                    }

                }
                // Reached when there is no image or its format matches none of the ten listed.
                return null;
            }
        }

        /// <summary>
        /// 背景描画ブラシハンドル
        /// </summary>
        public Brush Util_BackImageBrush
        {
            get
            {
                return m_BackBrush;
            }
            set
            {
                // The brush fills the blank image in MakeImage, the target when there is no image,
                // and the cache background. It is stored by reference and never disposed here.
                m_BackBrush = value;
            }
        }

        /// <summary>
        /// 補間描画モード
        /// </summary>
        public System.Drawing.Drawing2D.InterpolationMode Util_InterpolationMode
        {
            get
            {
                return m_eInterpolationMode;
            }
            set
            {
                // The mode is applied both when the cache is scaled and when the cache is copied
                // to the target.
                m_eInterpolationMode = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ImageUtil()
        {
            // The edge record starts at all zeros.
            InitParam();
        }

        /// <summary>
        /// 画像パラメタを初期化します。
        /// </summary>
        public void InitParam()
        {
            // Zeroes all eight recorded edges, so the next DrawImage call whose edges are not all
            // zero sees a change and rebuilds the cache.
            for ( int i = 0; i < m_dBackupParam.Length; i++ )
            {
                m_dBackupParam[ i ] = 0;
            }
        }

        /// <summary>
        /// 指定したサイズで画像を作成します。
        /// </summary>
        /// <param name="nWidth">画像作成の幅</param>
        /// <param name="nHeight">画像作成の高さ</param>
        public void MakeImage( int nWidth, int nHeight )
        {
            InitParam();
            // The Bitmap constructor throws ArgumentException when a width or height is not
            // positive.
            System.Drawing.Bitmap img = new System.Drawing.Bitmap( nWidth, nHeight );
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage( img );
            // Fills the whole new bitmap, so the fresh image is a solid area of the background
            // brush.
            g.FillRectangle( m_BackBrush, g.VisibleClipBounds );
            g.Dispose();
            m_BaseImage = img;
        }

        /// <summary>
        /// 指定したActiveImageファイルを開きます。
        /// </summary>
        /// <param name="strFileName">オープンする画像ファイル名</param>
        /// <returns>オープン成否</returns>
        public bool OpenImageFile( string strFileName )
        {
            bool bReturn = true;
            try
            {
                // The record is cleared before loading, so it is cleared even when the load fails.
                InitParam();
                m_BaseImage = System.Drawing.Image.FromFile( strFileName );
            }
            catch
            {
                // Any exception from loading gives false, and the previous base image stays in
                // place.
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// 指定した画像ファイルで画像を保存します。
        /// </summary>
        /// <param name="strFileName">保存する画像ファイル名</param>
        /// <param name="nFormat">画像保存形式</param>
        /// <returns>保存成否</returns>
        public bool SaveImage( string strFileName, ImageFormat nFormat )
        {
            bool bReturn = true;
            try
            {
                // With no image this call throws, and the catch turns that into false as well.
                m_BaseImage.Save( strFileName, nFormat );
            }
            catch
            {
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// 指定したデバイスコンテキストに拡大、切り抜き、単位を指定して画像を描画します。
        /// </summary>
        /// <param name="g">描画するデバイスコンテキスト</param>
        /// <param name="nBaseLeft">描画先左下位置(元座標)</param>
        /// <param name="nBaseTop">描画先右上位置(元座標)</param>
        /// <param name="nBaseRight">描画先左下位置(元座標)</param>
        /// <param name="nBaseBottom">描画先右上位置(元座標)</param>
        /// <param name="nTrimLeft">描画元左下位置(画像座標)</param>
        /// <param name="nTrimTop">描画元右上位置(画像座標)</param>
        /// <param name="nTrimRight">描画元左下位置(画像座標)</param>
        /// <param name="nTrimBottom">描画元右上位置(画像座標)</param>
        /// <param name="unitType">描画噐位種別</param>
        public void DrawImage( Graphics g, float nBaseLeft, float nBaseTop, float nBaseRight, float nBaseBottom, float nTrimLeft, float nTrimTop, float nTrimRight, float nTrimBottom, GraphicsUnit unitType )
        {
            // An alpha of 1 selects the opaque, clip-only copy in the full overload.
            DrawImage( g, nBaseLeft, nBaseTop, nBaseRight, nBaseBottom, nTrimLeft, nTrimTop, nTrimRight, nTrimBottom, unitType, 1 );
        }

        /// <summary>
        /// 指定したデバイスコンテキストに拡大、切り抜き、単位を指定して画像を描画します。
        /// </summary>
        /// <param name="g">描画するデバイスコンテキスト</param>
        /// <param name="nBaseLeft">描画先左下位置(元座標)</param>
        /// <param name="nBaseTop">描画先右上位置(元座標)</param>
        /// <param name="nBaseRight">描画先左下位置(元座標)</param>
        /// <param name="nBaseBottom">描画先右上位置(元座標)</param>
        /// <param name="nTrimLeft">描画元左下位置(画像座標)</param>
        /// <param name="nTrimTop">描画元右上位置(画像座標)</param>
        /// <param name="nTrimRight">描画元左下位置(画像座標)</param>
        /// <param name="nTrimBottom">描画元右上位置(画像座標)</param>
        /// <param name="unitType">描画噐位種別</param>
        /// <param name="dAlpha">描画する画像の透明度(0＝完全透過 1＝完全不透明)</param>
        public void DrawImage( Graphics g, float nBaseLeft, float nBaseTop, float nBaseRight, float nBaseBottom, float nTrimLeft, float nTrimTop, float nTrimRight, float nTrimBottom, GraphicsUnit unitType, float dAlpha )
        {
            // With no image the visible area is filled with the background brush, and neither the
            // cache nor the edge record is touched.
            if ( m_BaseImage == null )
            {
                g.FillRectangle( m_BackBrush, g.VisibleClipBounds );
                return;
            }

            // The off-screen bitmap holds the view from its origin, so it has to reach the right
            // and bottom of the visible clip bounds.
            float w = g.VisibleClipBounds.Right;
            float h = g.VisibleClipBounds.Bottom;
            // The visible rectangle is kept as both source and destination of the final opaque
            // copy.
            RectangleF rect = g.VisibleClipBounds;
            bool bDraw = false;

            //画像を更新する必要があるかどうか
            if ( m_dBackupParam[ 0 ] != nBaseLeft
                 || m_dBackupParam[ 1 ] != nBaseTop
                 || m_dBackupParam[ 2 ] != nBaseRight
                 || m_dBackupParam[ 3 ] != nBaseBottom

                 || m_dBackupParam[ 4 ] != nTrimLeft
                 || m_dBackupParam[ 5 ] != nTrimTop
                 || m_dBackupParam[ 6 ] != nTrimRight
                 || m_dBackupParam[ 7 ] != nTrimBottom
                    )
            {
                // The comparison is exact float equality, so any change in an edge, however small,
                // forces a rebuild.
                bDraw = true;
            }


            // The scaled image is rebuilt when a rectangle changes or the repaint reaches past it;
            // a change in interpolation mode or brush alone does not rebuild it.
            if ( m_DispImage == null || bDraw == true || m_DispImage.Width < ( int )w || m_DispImage.Height < ( int )h )
            {

                //メモリDCを作って描く
                if ( m_DispImage != null )
                {
                    // The old cache is disposed before it is replaced.
                    m_DispImage.Dispose();
                    m_DispImage = null;
                }


                // With nothing visible no bitmap is made, and the next call builds one.
                if ( w < 1 || h < 1 )
                {
                    // The edge record is not updated on this path, and the null cache forces a
                    // rebuild on the next call.
                    return;
                }

                // The cast truncates, so a clip right edge of 299.6 gives a 299-pixel width. The
                // size test above uses the same cast, so the cache is not rebuilt again for that
                // edge. Example: base edges 0,0,200,100, trim edges 0,0,400,200 and a 300x150 clip
                // build a 300x150 cache with the image's 400x200 region shrunk into its top-left
                // 200x100. Repeating the call reuses that cache, and a 400-wide clip rebuilds it.
                m_DispImage = new Bitmap( ( int )w, ( int )h );

                System.Drawing.Graphics gs;

                gs = Graphics.FromImage( m_DispImage );

                // The mode is set before DrawImage so that the scaling below uses it.
                gs.InterpolationMode = m_eInterpolationMode;
                // The background fill covers whatever part of the cache the scaled image does not
                // reach.
                gs.FillRectangle( m_BackBrush, gs.VisibleClipBounds );


                // Rectangles are built from edges: left 10, top 20, right 210, bottom 120 gives a
                // 200x100 rectangle at (10,20). The trim rectangle is read in image coordinates of
                // unitType and stretched into the base rectangle.
                System.Drawing.RectangleF rectBase = new RectangleF( nBaseLeft, nBaseTop, nBaseRight - nBaseLeft, nBaseBottom - nBaseTop );
                System.Drawing.RectangleF rectTrim = new RectangleF( nTrimLeft, nTrimTop, nTrimRight - nTrimLeft, nTrimBottom - nTrimTop );

                //画像を作って描く
                gs.DrawImage( m_BaseImage, rectBase, rectTrim, unitType );

                // Only the Graphics is disposed; the bitmap stays as the cache.
                gs.Dispose();

            }


            //バックアップ
            m_dBackupParam[ 0 ] = nBaseLeft;
            // The edges are recorded after every call that gets this far, whether or not the cache
            // was rebuilt.
            m_dBackupParam[ 1 ] = nBaseTop;
            m_dBackupParam[ 2 ] = nBaseRight;
            m_dBackupParam[ 3 ] = nBaseBottom;

            m_dBackupParam[ 4 ] = nTrimLeft;
            m_dBackupParam[ 5 ] = nTrimTop;
            m_dBackupParam[ 6 ] = nTrimRight;
            m_dBackupParam[ 7 ] = nTrimBottom;

            g.InterpolationMode = m_eInterpolationMode;

            // An alpha outside 0 to 1 is treated as fully opaque, so 1.5 and -0.2 both become 1.
            if ( dAlpha > 1 || dAlpha < 0 ) dAlpha = 1;

            if ( dAlpha != 1 )
            {
                // The faded path draws the whole cache at the target origin and does not limit it
                // to the clip rectangle.
                DrawFadedImage( g, m_DispImage, dAlpha );
            }
            else
            {
                // Source and destination are the same rectangle, so the visible part of the cache
                // is copied one to one.
                g.DrawImage( m_DispImage, rect, rect, unitType );

            }


        }



        /// <summary>
        /// クリップボードに画像を転送します
        /// </summary>
        /// <returns>転送成否</returns>
        public bool CopyClipBoard()
        {
            if ( m_BaseImage != null )
            {
                // The base image goes to the clipboard, not the scaled cache. The Clipboard class
                // requires the calling thread to be STA.
                Clipboard.SetDataObject( m_BaseImage );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws img at the given alpha over an opaque white bitmap, then draws that result at the
        /// target's origin, so the image blends with white and not with what is already on the
        /// target. With alpha 0.5, a black pixel comes out at about 128 in each channel.
        /// </summary>
        private void DrawFadedImage( Graphics g, Image img, float alpha )
        {
            Bitmap bmp = new Bitmap( img.Width, img.Height );
            Graphics gr = Graphics.FromImage( bmp );

            //背景色を白に設定
            gr.Clear( Color.White );

            //色変換行列オブジェクトの生成、値の設定
            ColorMatrix cm = new ColorMatrix();
            cm.Matrix00 = 1;            // 赤要素
            cm.Matrix11 = 1;            // 緑要素
            cm.Matrix22 = 1;            // 青要素
            cm.Matrix33 = alpha;        // アルファ(透過)要素
            cm.Matrix44 = 1;            // 必須

            //画像属性オブジェクトの生成、値の設定
            ImageAttributes ia = new ImageAttributes();
            // The matrix keeps red, green and blue and scales only alpha, so a pixel with alpha
            // 255 ends at 255 times alpha.
            ia.SetColorMatrix( cm );

            //画像属性を適用した状態で画像を画面に描画する
            gr.DrawImage( img, new Rectangle( 0, 0, img.Width, img.Height ),
                                0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia );

            //オフスクリーンのビットマップイメージを表示する画面に描画
            g.DrawImage( bmp, 0, 0 );

            //リソース解放

            gr.Dispose();
            // The temporary bitmap and the attributes are released once the target has been drawn.
            bmp.Dispose();
            ia.Dispose();
        }



        void RotateImage( float dKakudo )
        {



        }





    }
}
