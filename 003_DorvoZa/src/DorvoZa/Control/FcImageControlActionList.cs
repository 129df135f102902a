/*
 * Supplies the design-time smart-tag panel for an FcImage control: two colour entries that read
 * from and write to the control, plus two text lines showing its position and size. Writes go
 * through the control's property descriptor, looked up by name, and a name that is not found
 * raises ArgumentException. GetSortedActionItems builds the entries and binds each property entry,
 * by its name, to the matching property of this class.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;

namespace DorvoZa.Control
{
    /// <summary>
    /// FcImageControlのDesigner用クラスです。
    /// </summary>
    public class FcImageControlActionList : DesignerActionList
    {
        #region メンバ変数
        /// <summary>
        /// FcImageControlのインスタンス
        /// </summary>
        private FcImage FcImageControl;

        /// <summary>
        /// DesignerActionUIServiceのインスタンス
        /// </summary>
        private DesignerActionUIService designerActionUIService;
        #endregion

        /// <summary>
        /// 指定したコントロールに紐づいた新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="component"></param>
        public FcImageControlActionList( IComponent component )
            : base( component )
        {
            // The cast uses as, so a component of another type leaves this field null, and every
            // getter and GetSortedActionItems read through it.
            this.FcImageControl = component as FcImage;
            // GetService resolves through the component's site, and the result is only stored
            // here.
            this.designerActionUIService = GetService( typeof( DesignerActionUIService ) ) as DesignerActionUIService;
        }


        /// <summary>
        /// 背景色を設定するプロパティ
        /// </summary>
        public Color BackColor
        {
            get
            {
                // Reads straight from the control, so the panel shows the control's current
                // colour.
                return this.FcImageControl.BackColor;
            }

            set
            {

                PropertyDescriptor p = TypeDescriptor.GetProperties( this.FcImageControl )[ "BackColor" ];

                // 存在しなかったら例外
                if ( p != null )
                {
                    // Setting through the descriptor, rather than assigning the control's property
                    // directly, lets the design environment see the change as a component change.
                    p.SetValue( this.FcImageControl, value );
                }
                else
                {
                    throw new ArgumentException( "プロパティが存在しません。" );
                }
            }
        }

        /// <summary>
        /// 前景色を設定するプロパティ
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.FcImageControl.ForeColor;
            }

            set
            {

                // Same descriptor lookup as BackColor, keyed by the property name "ForeColor".
                PropertyDescriptor p = TypeDescriptor.GetProperties( this.FcImageControl )[ "ForeColor" ];

                // 存在したら設定
                if ( p != null )
                {
                    p.SetValue( this.FcImageControl, value );
                }
                else
                {
                    throw new ArgumentException( "プロパティが存在しません。" );
                }

            }
        }

        /// <summary>
        /// プロパティページ表示メソッド
        /// </summary>
        public void PropertyPage()
        {

        }

        /// <summary>
        /// Actionリストを返却します。
        /// </summary>
        /// <returns>Actionリストを返却します。</returns>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // Headers are matched to items by their category string, so "Property" and
            // "Information" must equal the category arguments used below.
            items.Add( new DesignerActionHeaderItem( "Property" ) );
            items.Add( new DesignerActionHeaderItem( "Information" ) );
            // The first argument names a property of this action list, ForeColor above, so
            // renaming that property breaks the binding.
            items.Add( new DesignerActionPropertyItem( "ForeColor", "前景色", "Property", "前景色を指定します。" ) );
            items.Add( new DesignerActionPropertyItem( "BackColor", "背景色", "Property", "背景色を指定します。" ) );

            // Location and Size are read once, when the list is built, so the text shows the
            // values at that moment.
            items.Add( new DesignerActionTextItem( "Location : " + this.FcImageControl.Location.ToString(), "Information" ) );
            items.Add( new DesignerActionTextItem( "Size : " + this.FcImageControl.Size.ToString(), "Information" ) );
            return items;
        }

    }
}
