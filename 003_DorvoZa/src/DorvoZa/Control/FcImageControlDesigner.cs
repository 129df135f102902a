/*
 * Gives the control's designer a smart-tag list holding one FcImageControlActionList for the
 * designed component, built on the first request and returned from the cached field after that.
 */
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace DorvoZa.Control
{
    /// <summary>
    /// FcImageControlのDesigner用クラスです。
    /// </summary>
    [PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
    public class FcImageControlDesigner : ControlDesigner
    {
        #region メンバ変数
        /// <summary>
        /// DesignerActionListCollection型のメンバ変数
        /// </summary>
        private DesignerActionListCollection actionLists;
        #endregion

        /// <summary>
        /// Actionリストを返却します。
        /// </summary>
        /// <returns>Actionリストを返却します。</returns>
        public override DesignerActionListCollection ActionLists
        {

            get
            {

                // Null only before the first read; every later read returns the same collection
                // and the same action list object.
                if ( this.actionLists == null )
                {
                    // プロパティを設定するActionを作成して追加
                    this.actionLists = new DesignerActionListCollection();
                    
                    // this.Component is the control being designed.
                    this.actionLists.Add( new FcImageControlActionList( this.Component ) );
                }
                return this.actionLists;
            }

        }
    }
}
