/*
 * Sets up the grid's state and responds to paint, resize and scroll-bar events. The constructor
 * creates the grid data object, sets display rectangles and 1-based cell positions, and loads the
 * check-box images. Paint draws only after m_bDispFlg is set. Resize resets the display range and
 * positions, re-reads grid info and rebuilds the bitmaps. The scroll-bar handlers pass a stored
 * position back to the scroll setters when no drag is in progress.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace DorvoZa.Control
{
    public partial class FcGrid : System.Windows.Forms.UserControl
	{
		public FcGrid()
		{
			InitializeComponent();

			m_cGridData = new FcGridData();
			m_sizeCellPlus = new Size(0, 0);
			m_rectXY_Full = new Rectangle();
			// FcGrid_Resize writes these same -1 values, so a new control and a resized control
			// begin from the same display-range state.
			m_rectXY_Disp = new Rectangle(-1, -1, -1, -1);
			m_rectXY_Backup = new Rectangle(-1, 0, 0, 0);
			m_rectPX_Full = new Rectangle(0, 0, 0, 0);
			m_rectPX_Disp = new Rectangle();
			m_bControlDispOneFlg = true;
			m_eSelectMode = eSelectMode.Edit;
			m_bContextMenuFlg = false;
			m_bDispFlg = false;
			m_bRunningFlg = false;
			m_bScrollBarSkipFlg = false;
			m_bKeySkipFlg = false;
			m_bMouseWheelPageScroll = true;
			m_bClickFlg = false;
			m_bComboSelectFlg = false;
			m_bGridDispFlg = false;
			m_bEventCallFlg = false;
			m_PenMain = new System.Drawing.Pen(Color.Black, 1F);
			m_PenStatic = new System.Drawing.Pen(Color.Black, 2F);
			FcPriCom = new FcDateCommon();

			// チェックボックス画像の読み込み
			Assembly asm = Assembly.GetExecutingAssembly();
			// The resource names must match the embedded bitmap names exactly;
			// GetManifestResourceStream returns null for an unknown name, and the Bitmap
			// constructor then fails.
			m_BitmapCheckOn = new Bitmap(asm.GetManifestResourceStream("FcGrid.check_on.bmp"));
			m_BitmapCheckOff = new Bitmap(asm.GetManifestResourceStream("FcGrid.check_off.bmp"));

			// 位置情報の初期化
			m_nEditPosY = 1;
			// Cell positions start at 1, matching lstGyo[1] being treated as the first row in
			// FcGrid_Resize.
			m_nEditPosX = 1;
			m_nSelectPosY = 1;
			m_nSelectPosX = 1;
			m_nScrollBarPos = 0;
			m_nWidthMax = 0;
			m_nHeightMax = 0;
			m_bCellMoveFlg = false;
			m_bCellMovingFlg = false;
			m_nCellMoveY = 1;
			m_nCellMoveX = 1;
			m_nKeyDownY = 1;
			m_nKeyDownX = 1;
			m_nComboPattern = -1;
			m_bSumFlg = false;
			m_nScrollMoveY = 1;
			m_nScrollMoveX = 1;
			m_nTopLeftY = 1;
			m_nTopLeftX = 1;
			m_nCalcTargetY = 0;
			m_nCalcTargetX = 0;
			m_nTaniScrollLine = 1;

			m_DB = new FcGrid_DBAccess();
			m_nDB_RecNo = 1;
			m_bDB_Disp = false;

			// This Graphics is tied to the control's handle as it is at construction time and is
			// kept for direct drawing outside Paint until that handle is destroyed.
			m_GraphicsDisp = this.CreateGraphics();
		}

		private void FcGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Nothing is drawn until m_bDispFlg is set, so a paint that arrives before the grid is
			// ready is skipped.
			if (!m_bDispFlg) return;
			{
				GraphicsDisp_FormDrawImage();
			}

		}

		private void FcGrid_Resize(System.Object sender, System.EventArgs e)
		{
			// サイズ変更がエントリーで行われなかった場合の対応
			// 表示範囲の初期化
			m_rectXY_Disp.X = -1;
			m_rectXY_Disp.Y = -1;
			m_rectXY_Disp.Width = -1;
			m_rectXY_Disp.Height = -1;

			m_rectXY_Backup.X = -1;
			m_rectXY_Backup.Y = 0;
			m_rectXY_Backup.Width = 0;
			m_rectXY_Backup.Height = 0;

			m_rectPX_Full.Width = 0;
			m_rectPX_Full.Height = 0;

			// 位置情報の初期化
			m_nEditPosY = 1;
			m_nEditPosX = 1;
			// The selection is reset only outside Edit mode; in Select mode row 1 is marked
			// selected and the text box shrinks to 1x1.
			if ((m_eSelectMode != eSelectMode.Edit))
			{
				m_nSelectPosY = 1;
				m_nSelectPosX = 1;
				// セル選択表示初期化
				if (m_eSelectMode == eSelectMode.Select)
					m_cGridData.lstGyo[1].bSelect = true;
				Size size = new Size(1, 1);
				CtrlTextBox.Size = size;
			}

			// グリッド情報の再取得
			GridInfo();

			// 描画に関する処理
			if (GetRect_Main()) {
				BitmapCreate_Main();
				GraphicsDisp_Main();
				m_bControlDispOneFlg = true;
			}
		}
		private void FcGrid_SizeChanged(object sender, System.EventArgs e)
        {
        }


		private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			bool b = true;
			if (!m_bDispFlg) return;

			// 本来のスクロールが入った場合の処理
			if (m_bDragOn == false) {
				if (vScrollBar.Value != m_nScrollverMoveY) {
					SetScrollBarValueY(m_nScrollverMoveY);
				}
			}
		}

		private void hScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			bool b = true;
			if (!m_bDispFlg) return;

			// 本来のスクロールが入った場合の処理
			if (m_bDragOn == false) {
				// Same rule for the horizontal bar, using m_nScrollverMoveX.
				if (hScrollBar.Value != m_nScrollverMoveX) {
					SetScrollBarValueX(m_nScrollverMoveX);
				}
			}
		}

	}
}
