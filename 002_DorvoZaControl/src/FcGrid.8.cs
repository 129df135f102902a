/*
 * Paints one grid cell, including its background, validation mark, text or checkbox image,
 * borders, disable diagonals and input frame, onto the control's drawing surfaces. Ordinary cells
 * are drawn directly on m_GraphicsMake by BitmapCreate_Cell, and button cells are passed to
 * BitmapCreate_CellButton. For a joined cell, BitmapCreate_Cell sets the group's flag in
 * lstJoinBmpFlg and calls BitmapCreate_CellJoin with the group's cell. That method paints the
 * whole joined area at the origin of m_GraphicsTemp and then copies only a cut region of
 * m_BitmapTemp to the cell's screen position. BitmapCreate_Cell_Clr only fills a cell's own
 * background, and each method reports a failure by message box and log, tagged with its stage
 * code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorvoZa;
using System.Drawing.Drawing2D;
using Microsoft.JScript;

namespace DorvoZa.Control
{
	public partial class FcGrid
	{
		#region セルネビットマップ作成

		/// <summary>
		/// セル固有のビットマップを作成する
		/// </summary>	
		private void BitmapCreate_Cell(Rectangle rectCell, FcGridData.FcGridCell cCell, int nPosY, int nPosX, Boolean bSelect, Boolean bStatic, Boolean bValidate)
		{
			Boolean bBln = true;
			string strVal;
			Boolean bCheckFlg;
			System.Drawing.StringFormat strFormat;
			// nCode records the current drawing stage. The catch block puts it in both the message
			// and the log, so a failure while preparing text reports [ 31 ] and one while drawing
			// borders reports the last stage set, 15.
			int nCode;
			// 位置情報
			Point p;
			Rectangle rCheck;
			Rectangle rEnvironment;
			Rectangle rJoinAttring;
			// ブラシ作成
			SolidBrush brush;
			SolidBrush brushFont;

			bCheckFlg = true;
			// 文字列位置
			strFormat = new System.Drawing.StringFormat(StringFormat.GenericTypographic);

			nCode = 1;
			p = new Point(0, 0);
			// Source rectangle for the checkbox bitmaps. The centering arithmetic below uses the
			// same 13-pixel size.
			rCheck = new System.Drawing.Rectangle(0, 0, 13, 13);
			rEnvironment = new System.Drawing.Rectangle(0, 0, 0, 0);
			rJoinAttring = new System.Drawing.Rectangle(0, 0, 0, 0);

			try
			{
				// 連結の場合
				if (cCell.nJointGroupNo > 0)
				{
					// Group numbers are 1-based, hence the -1. The first cell of a group to reach
					// here sets the flag and paints the whole group, and later cells of that group
					// return at once while the flag stays set.
					if (m_cGridData.lstJoinBmpFlg[cCell.nJointGroupNo - 1]) return;
					m_cGridData.lstJoinBmpFlg[cCell.nJointGroupNo - 1] = true;
					// The group rectangle's X and Y are used as column and row, so the join
					// painter receives that cell and position rather than the cell that triggered
					// the call. rectCell is still the triggering cell's own rectangle.
					rJoinAttring
						 = m_cGridData.lstJoinGroup[
							 m_cGridData.lstGyo[nPosY].lstCell[nPosX].nJointGroupNo - 1
							 ];
					BitmapCreate_CellJoin(rectCell
						, m_cGridData.getCell(rJoinAttring.X, rJoinAttring.Y),
						rJoinAttring.Y, rJoinAttring.X, bSelect, bStatic, bValidate);
					return;
				}

				// ボタンスタイルの場合
				if (cCell.eDataStyle == eDataStyle.Button)
				{
					// The single-cell path passes false as the last argument, while the join path
					// passes true.
					BitmapCreate_CellButton(rectCell, cCell, nPosY, nPosX, false);
					return;
				}

				// 連結ではない場合

				nCode = 10;
				// 背景色作成
				rectCell.Height += 1;	// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				rectCell.Width += 1;// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				// Selection colors apply only in Select or MultiSelect mode and only when both
				// column and row are at least 1. Row 0 and column 0 therefore keep their own back
				// color even when bSelect is true.
				if (((m_eSelectMode == eSelectMode.Select) || (m_eSelectMode == eSelectMode.MultiSelect))
					&& (bSelect == true)
					&& (nPosX >= 1) && (nPosY >= 1)
					)
					brush = new SolidBrush(m_cGridData.clSelectBackColor);
				else
					brush = new SolidBrush(cCell.clCellBackColor);

				m_GraphicsMake.FillRectangle(brush, rectCell);
				brush.Dispose();
				// The size is restored so that rEnvironment, the text area and the borders below
				// start from the unenlarged rectangle.
				rectCell.Height -= 1;	// 元に戻す
				rectCell.Width -= 1;	// 元に戻す
				nCode = 15;
	
				//region ここからバリエーションチェック
				rEnvironment = rectCell;	//最終位置を保存

				// チェック処理
				if (((int)m_eSelectMode == (int)eSelectMode.Edit)
					&& (int)m_cGridData.getDataStyle(nPosX, nPosY) != (int)eDataStyle.Static
					&& (bValidate == true)
					)
				{
					// 結果の取り込み
					bCheckFlg = fuc_IsValidate(nPosX, nPosY);
					// The error mark is a filled triangle in the top-right corner. Row i runs from
					// X+Width-9+i to the right edge, so with X=100 and Width=50, row 0 spans
					// 141..150 and row 9 is the single point 150.
					if (bCheckFlg == false)
					{	// エラー記号
						for (int i = 0; i < 10; i++)
						{
							m_GraphicsMake.DrawLine(m_PenPit, rectCell.X + rectCell.Width - 9 + i, rectCell.Y + i, rectCell.X + rectCell.Width, rectCell.Y + i);
						}
						// Runs each time a cell that fails validation is painted, so one redraw
						// can trigger it several times.
						FcGrid_Validate_Call();
					}
				}

				// #endregion	ここまでバリエーションチェック

				strVal = "";
				// strVal stays empty when strCellDispData is empty, and then no text is drawn and
				// the alignment keeps its GenericTypographic default.
				nCode = 30;
				// 作表開始
				// (1) 文字列作成
				if (cCell.strCellDispData.Length > 0)
				{
					// Static, Disable and Text follow the cell's eTextAlign. Number is always
					// right-aligned and Date always left-aligned, whatever eTextAlign says. Both
					// checkbox styles are centered, and any other style keeps the default
					// alignment.
					nCode = 31;
					// 作表データ種別取得
					switch (cCell.eDataStyle)
					{
						//#region 変換前エレメントチェック
						case eDataStyle.Static:// 入力不可
							// 画面位置取り込み
							switch (cCell.eTextAlign)
							{
								// Left maps to Near, Right to Far and Center to Center. A value
								// outside these three leaves the alignment unchanged.
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
							}
							break;
						case eDataStyle.Disable:
							// 画面位置取り込み
							switch (cCell.eTextAlign)
							{
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
							}
							break;

						case eDataStyle.Text:
							// 画面位置取り込み
							switch (cCell.eTextAlign)
							{
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
							}
							break;

						case eDataStyle.Number:// 数値（カンマ打ち）
							// 画面位置取り込み
							strFormat.Alignment = System.Drawing.StringAlignment.Far;
							break;

						case eDataStyle.Date:// 日付
							// 画面位置取り込み
							strFormat.Alignment = System.Drawing.StringAlignment.Near;
							break;

						case eDataStyle.CheckBox:// チェックボックス
							strFormat.Alignment = System.Drawing.StringAlignment.Center;
							break;
						case eDataStyle.CheckBoxDisable:// チェックボックス
							strFormat.Alignment = System.Drawing.StringAlignment.Center;
							break;
						//#endregion 変換前エレメントチェック
						default:
							break;
					}
					// Vertical alignment is set only when there is text to draw.
					strFormat.LineAlignment = cCell.eTextVerticalAlign;
	
					strVal = cCell.strCellDispData;
				}

				// (3) 文字色選択
				nCode = 40;
				// The same condition as the background decides between the selection and the cell
				// foreground color.
				if (((m_eSelectMode == eSelectMode.Select) || (m_eSelectMode == eSelectMode.MultiSelect))
					&& (bSelect == true)
					&& (nPosX >= 1) && (nPosY >= 1)
					)
					brushFont = new SolidBrush(m_cGridData.clSelectForeColor);
				else
					brushFont = new SolidBrush(cCell.clCellForeColor);

// #region カラー

				// (4) 作表
				nCode = 45;
				// The 13x13 image is centered with integer division. For X=100, Y=50, Width=40 and
				// Height=20, p = (100 + 27/2 + 1, 50 + 7/2) = (114, 53). Only the exact lowercase
				// string "true" shows the checked image, and when bStatic is true no image is
				// drawn.
				if ((cCell.eDataStyle == eDataStyle.CheckBox)
					&& (bStatic == false)
					)
				{
					p.X = rectCell.X + (rectCell.Width - 13) / 2 + 1;
					p.Y = rectCell.Y + (rectCell.Height - 13) / 2;
					if (cCell.strCellData == "true")
						m_GraphicsMake.DrawImage(m_BitmapCheckOn, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
					else
						m_GraphicsMake.DrawImage(m_BitmapCheckOff, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
				}
				// CheckBoxDisable uses the same on and off bitmaps and the same placement as
				// CheckBox.
				if ((cCell.eDataStyle == eDataStyle.CheckBoxDisable)
					&& (bStatic == false)
					)
				{
					p.X = rectCell.X + (rectCell.Width - 13) / 2 + 1;
					p.Y = rectCell.Y + (rectCell.Height - 13) / 2;
					if (cCell.strCellData == "true")
						m_GraphicsMake.DrawImage(m_BitmapCheckOn, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
					else
						m_GraphicsMake.DrawImage(m_BitmapCheckOff, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
				}
				// Text is laid out inside the cell minus its margins. With left 3, right 3, top 2
				// and bottom 2, X grows by 4, Y by 3, Width shrinks by 6 and Height by 4. The int
				// casts drop any fractional part of the margins.
				if ((cCell.eDataStyle != eDataStyle.CheckBox)
					&& (cCell.eDataStyle != eDataStyle.CheckBoxDisable)
					)
				{
					rectCell.Y += (int)m_cGridData.pdMargin.Top + 1;                    //描画に縁取りがでない為
					rectCell.X += (int)m_cGridData.lstMarginLeft[nPosX] + 1;            //描画に縁取りがでない為
					rectCell.Width -= (int)(m_cGridData.lstMarginLeft[nPosX] + m_cGridData.lstMarginRight[nPosX]);
					rectCell.Height -= (int)(m_cGridData.pdMargin.Top + m_cGridData.pdMargin.Bottom);
					// (5) 右寄せの場合は1文字分だけ少しずらす(ちょっと気持ち悪いから)
					if (strFormat.Alignment == System.Drawing.StringAlignment.Far)
					{
						// A right-aligned string is pulled in by 1 pixel, and by 1 more when it is
						// longer than 8 characters, so "1,234,567" ends 2 pixels short of the
						// margin.
						rectCell.Width -= (int)1;
						if (strVal.Length > 8) rectCell.Width -= 1;
					}

					// Assigning the flags replaces them. Multiline cells therefore lose NoWrap and
					// can wrap inside rectCell, while single-line cells are clipped to one line.
					if (cCell.bTextMultiline == true) strFormat.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
					else strFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

					if (strVal != "")
					{
						// The font is looked up by index nFontCode in lstFont, so the index must
						// be within that list.
						m_GraphicsMake.DrawString(strVal, m_cGridData.lstFont[cCell.nFontCode], brushFont, rectCell, strFormat);
					}
				}
				brushFont.Dispose();
// #endregion カラー End

								// #region ラインを引く
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Left))
				{
					// Borders are drawn on rEnvironment, the unmargined rectangle, and only for
					// directions whose line is enabled. Each side overwrites m_PenMain's color and
					// dash style, so the pen keeps whatever the last enabled side set.
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Left);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Left);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y, rEnvironment.X, rEnvironment.Y + rEnvironment.Height);
				}
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Top))
				{
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Top);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Top);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y, rEnvironment.X + rEnvironment.Width, rEnvironment.Y);
				}
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Right))
				{
					if (nPosX == m_cGridData.nXCount - 1) Console.WriteLine(rEnvironment.X.ToString() + ":" + rEnvironment.Width.ToString());
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Right);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Right);
					// The right and bottom lines lie at X+Width and Y+Height, on the edge that the
					// 1-pixel background enlargement covered.
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X + rEnvironment.Width, rEnvironment.Y, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + rEnvironment.Height);
				}
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Bottom))
				{
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Bottom);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Bottom);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y + rEnvironment.Height, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + rEnvironment.Height);
					if ((m_cGridData.bInputRowBold)
						&& (int)m_eSelectMode == 0
						&& nPosY == m_nEditPosY)
					{
						m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y + rEnvironment.Height - 1, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + rEnvironment.Height - 1);
					}
				}

// #endregion ラインを引く End

				// #region 無効セル作成
				nCode = 20;
				// The pen is reset to the grid line color and a solid style so that the diagonals
				// do not inherit the last border's style.
				m_PenMain.Color = m_cGridData.clLineColor;
				m_PenMain.DashStyle = DashStyle.Solid;
				// Diagonals appear only on Static or Disable cells whose eDisableLine is not None.
				// RightDown runs top-left to bottom-right, LeftDown runs bottom-left to top-right,
				// and Cross draws both.
				if ((int)cCell.eDisableLine != (int)eDisableLine.None
					&& (((int)cCell.eDataStyle == (int)eDataStyle.Static)
					|| (cCell.eDataStyle == eDataStyle.Disable)))
				{
					if (cCell.eDisableLine == eDisableLine.RightDown
						|| cCell.eDisableLine == eDisableLine.Cross)
					{
						m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + rEnvironment.Height);
					}
					if (cCell.eDisableLine == eDisableLine.LeftDown
						|| cCell.eDisableLine == eDisableLine.Cross)
					{
						m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y + rEnvironment.Height, rEnvironment.X + rEnvironment.Width, rEnvironment.Y);
					}
				}
				// #endregion
				// 入力枠の作成
				if (((int)m_eSelectMode == (int)eSelectMode.Edit)
					&& (int)cCell.eDataStyle == (int)eDataStyle.Static
					&& bStatic == true)
				{
					// In Edit mode, a Static cell drawn with bStatic true gets a second frame 1
					// pixel inside each edge, using the per-direction colors and styles. This
					// frame is drawn whether or not getLineEnabled is true for that side.
					nCode = 21;
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Left);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Left);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X + 1, rEnvironment.Y, rEnvironment.X + 1, rEnvironment.Y + rEnvironment.Height);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Top);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Top);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y + 1, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + 1);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Right);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Right);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X + rEnvironment.Width - 1, rEnvironment.Y, rEnvironment.X + rEnvironment.Width - 1, rEnvironment.Y + rEnvironment.Height);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Bottom);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Bottom);
					m_GraphicsMake.DrawLine(m_PenMain, rEnvironment.X, rEnvironment.Y + rEnvironment.Height - 1, rEnvironment.X + rEnvironment.Width, rEnvironment.Y + rEnvironment.Height - 1);
				}
			}
			catch (System.Exception ex)
			{
				bBln = false;
				// The exception is not rethrown, so the cell stays partly painted and drawing of
				// other cells can continue.
				MessageBox.Show("FcGridセル作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
				bBln = false;
				ErrLog("FcGridセル作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
			}
			finally
			{
				// The finally block also disposes strFormat on the early returns for joined and
				// button cells.
				strFormat.Dispose();
			}
		}

		/// <summary>
		/// セル固有のビットマップを作成する
		/// </summary>	
		private void BitmapCreate_CellJoin(Rectangle rectCell, FcGridData.FcGridCell cCell, int nPosY, int nPosX, Boolean bSelect, Boolean bStatic, Boolean bValidate)
		{
			Boolean bBln = true;
			string strVal;
			Boolean bCheckFlg;
			System.Drawing.StringFormat strFormat;
			int nCode;
			// 位置情報
			Point p;	// チェック位置
			Rectangle rCheck;
			// Holds the unmargined joined rectangle at the origin, which the borders, diagonals
			// and input frame use.
			Rectangle rCell;
			Rectangle rEnvironment;
			Rectangle rJoinAttring;
			Rectangle rJoinSize;
			Rectangle rCutSize;
			Size sizeJoin, sizeCut;
			eJoinAngle eJointAngle;
			Boolean bCutBln;
			// ブラシ作成
			SolidBrush brush;
			SolidBrush brushFont;

			bCheckFlg = true;
			// 文字列位置
			strFormat = new System.Drawing.StringFormat(StringFormat.GenericTypographic);

			nCode = 1;
			p = new Point(0, 0);
			rCheck = new System.Drawing.Rectangle(0, 0, 13, 13);
			rCell = new System.Drawing.Rectangle(0, 0, 0, 0);
			rEnvironment = new System.Drawing.Rectangle(0, 0, 13, 13);
			rJoinAttring = new System.Drawing.Rectangle(0, 0, 0, 0);
			rJoinSize = new System.Drawing.Rectangle(0, 0, 0, 0);
			rCutSize = new System.Drawing.Rectangle(0, 0, 13, 13);

			try
			{
				// ボタンスタイルの場合
				if (cCell.eDataStyle == eDataStyle.Button)
				{
					// Joined button cells are drawn by the same button painter, with true as the
					// last argument.
					BitmapCreate_CellButton(rectCell, cCell, nPosY, nPosX, true);
					return;
				}

				// Keeps the triggering cell's screen rectangle, whose X and Y are the destination
				// of the final copy.
				rEnvironment = rectCell;
				fuc_GetJointRect(out rJoinAttring, out rJoinSize, out sizeJoin, nPosX, nPosY);

				// The whole joined area is drawn from (0,0) on m_GraphicsTemp, with the size
				// sizeJoin taken from fuc_GetJointRect.
				rectCell.X = 0;
				rectCell.Y = 0;
				rectCell.Width = sizeJoin.Width;
				rectCell.Height = sizeJoin.Height;

				bCutBln = fuc_GetJointCutSize(nPosX, nPosY, out sizeCut, out eJointAngle);
				// This picks which part of the joined image belongs to the current cell. Top, Left
				// and their corner take a strip or corner at the far end (bottom or right),
				// Bottom, Right and BottomRight take it from the origin, and Full takes
				// everything. For a 100x40 group with a 100x20 cut, Top gives (0,20,100,20). Any
				// other value leaves the initial (0,0,13,13).
				switch (eJointAngle)
				{
					case eJoinAngle.Full:
						rCutSize.X = 0;
						rCutSize.Width = rectCell.Width;
						rCutSize.Y = 0;
						rCutSize.Height = rectCell.Height;
						break;
					case eJoinAngle.Top:
						rCutSize.X = 0;
						rCutSize.Width = rectCell.Width;
						rCutSize.Y = rectCell.Height - sizeCut.Height;
						rCutSize.Height = sizeCut.Height;
						break;
					case eJoinAngle.Bottom:
						rCutSize.X = 0;
						rCutSize.Width = rectCell.Width;
						rCutSize.Y = 0;
						rCutSize.Height = sizeCut.Height;
						break;
					case eJoinAngle.Left:
						rCutSize.X = rectCell.Width - sizeCut.Width;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = 0;
						rCutSize.Height = rectCell.Height;
						break;
					case eJoinAngle.Right:
						rCutSize.X = 0;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = 0;
						rCutSize.Height = rectCell.Height;
						break;
					case eJoinAngle.TopLeft:
						rCutSize.X = rectCell.Width - sizeCut.Width;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = rectCell.Height - sizeCut.Height;
						rCutSize.Height = sizeCut.Height;
						break;
					case eJoinAngle.TopRight:
						rCutSize.X = 0;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = rectCell.Height - sizeCut.Height;
						rCutSize.Height = sizeCut.Height;
						break;
					case eJoinAngle.BottomLeft:
						rCutSize.X = rectCell.Width - sizeCut.Width;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = 0;
						rCutSize.Height = sizeCut.Height;
						break;
					case eJoinAngle.BottomRight:
						rCutSize.X = 0;
						rCutSize.Width = sizeCut.Width;
						rCutSize.Y = 0;
						rCutSize.Height = sizeCut.Height;
						break;
				}

				nCode = 10;
				// 背景色作成
				rectCell.Height += 1;	// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				rectCell.Width += 1;// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				if (((m_eSelectMode == eSelectMode.Select) || (m_eSelectMode == eSelectMode.MultiSelect))
					&& (bSelect == true)
					&& (nPosX >= 1) && (nPosY >= 1)
					)
					brush = new SolidBrush(m_cGridData.clSelectBackColor);
				else
					brush = new SolidBrush(cCell.clCellBackColor);

				// The background covers the whole joined area plus one pixel, using the same
				// selection rule as single cells.
				m_GraphicsTemp.FillRectangle(brush, rectCell);
				brush.Dispose();
				rectCell.Height -= 1;
				rectCell.Width -= 1;
				nCode = 15;

				//region ここからバリエーションチェック
				rCell = rectCell;	//最終位置を保存

				// チェック処理
				if (((int)m_eSelectMode == (int)eSelectMode.Edit)
					&& (int)m_cGridData.getDataStyle(nPosX, nPosY) != (int)eDataStyle.Static
					&& (bValidate == true)
					)
				{
					// 結果の取り込み
					bCheckFlg = fuc_IsValidate(nPosX, nPosY);
					if (bCheckFlg == false)
					{	// エラー記号
						for (int i = 0; i < 10; i++)
						{
							// The validation mark sits at the top-right corner of the whole joined
							// area, not of the triggering cell.
							m_GraphicsTemp.DrawLine(m_PenPit, rectCell.X + rectCell.Width - 9 + i, rectCell.Y+i, rectCell.X + rectCell.Width, rectCell.Y+i);
						}
						FcGrid_Validate_Call();
					}
					}

				// #endregion	ここまでバリエーションチェック

				strVal = "";
				nCode = 30;
				// 作表開始
				// (1) 文字列作成
				if (cCell.strCellDispData.Length > 0)
				{
					nCode = 31;
					// 作表データ種別取得
					switch (cCell.eDataStyle)
					{
								//#region 変換前エレメントチェック
						case eDataStyle.Static:// 入力不可
							// 画面位置取り込み
							switch (cCell.eTextAlign)
										{
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
										}
										break;
						case eDataStyle.Disable:
							// 画面位置取り込み
							switch (cCell.eTextAlign)
										{
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
										}
										break;

						case eDataStyle.Text:
							// 画面位置取り込み
							switch (cCell.eTextAlign)
										{
								case HorizontalAlignment.Center:
									strFormat.Alignment = System.Drawing.StringAlignment.Center;
									break;
								case HorizontalAlignment.Left:
									strFormat.Alignment = System.Drawing.StringAlignment.Near;
									break;
								case HorizontalAlignment.Right:
									strFormat.Alignment = System.Drawing.StringAlignment.Far;
									break;
										}
										break;

						case eDataStyle.Number:// 数値（カンマ打ち）
							// 画面位置取り込み
							strFormat.Alignment = System.Drawing.StringAlignment.Far;
										break;

						case eDataStyle.Date:// 日付
							// 画面位置取り込み
							strFormat.Alignment = System.Drawing.StringAlignment.Near;
							break;

						case eDataStyle.CheckBox:// チェックボックス
							strFormat.Alignment = System.Drawing.StringAlignment.Center;
							break;
						case eDataStyle.CheckBoxDisable:// チェックボックス
							strFormat.Alignment = System.Drawing.StringAlignment.Center;
							break;
						//#endregion 変換前エレメントチェック
						default:
										break;
								}
					strFormat.LineAlignment = cCell.eTextVerticalAlign;

					strVal = cCell.strCellDispData;
						}

				// (3) 文字色選択
				nCode = 40;
				if (((m_eSelectMode == eSelectMode.Select) || (m_eSelectMode == eSelectMode.MultiSelect))
					&& (bSelect == true)
					&& (nPosX >= 1) && (nPosY >= 1)
					)
					brushFont = new SolidBrush(m_cGridData.clSelectForeColor);
				else
					brushFont = new SolidBrush(cCell.clCellForeColor);

// #region カラー

				// (4) 作表
				nCode = 45;
				if ((cCell.eDataStyle == eDataStyle.CheckBox)
					&& (bStatic == false)
					)
				{
					// Unlike the single-cell path, Y also gets +1. For a 100x40 area, p = (0 +
					// 87/2 + 1, 27/2 + 1) = (44, 14).
					p.X = rectCell.X + (rectCell.Width - 13) / 2 + 1;
					p.Y = rectCell.Y + (rectCell.Height - 13) / 2 + 1;
					if (cCell.strCellData == "true")
						m_GraphicsTemp.DrawImage(m_BitmapCheckOn, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
					else
						m_GraphicsTemp.DrawImage(m_BitmapCheckOff, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
				}
				if ((cCell.eDataStyle == eDataStyle.CheckBoxDisable)
					&& (bStatic == false)
					)
				{
					p.X = rectCell.X + (rectCell.Width - 13) / 2 + 1;
					p.Y = rectCell.Y + (rectCell.Height - 13) / 2 + 1;
					if (cCell.strCellData == "true")
						m_GraphicsTemp.DrawImage(m_BitmapCheckOn, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
					else
						m_GraphicsTemp.DrawImage(m_BitmapCheckOff, p.X, p.Y, rCheck, System.Drawing.GraphicsUnit.Pixel);
				}
				if ((cCell.eDataStyle != eDataStyle.CheckBox)
					&& (cCell.eDataStyle != eDataStyle.CheckBoxDisable)
					)
				{
					rectCell.Y += (int)m_cGridData.pdMargin.Top + 1;                //描画に縁取りがでない為
					rectCell.X += (int)m_cGridData.lstMarginLeft[nPosX] + 1;        //描画に縁取りがでない為
					rectCell.Width -= (int)(m_cGridData.lstMarginLeft[nPosX] + m_cGridData.lstMarginRight[nPosX]);
					rectCell.Height -= (int)(m_cGridData.pdMargin.Top + m_cGridData.pdMargin.Bottom);
					// (5) 右寄せの場合は1文字分だけ少しずらす(ちょっと気持ち悪いから)
					if (strFormat.Alignment == System.Drawing.StringAlignment.Far)
					{
						rectCell.Width -= (int)1;
						if (strVal.Length > 8) rectCell.Width -= 1;
						}
					// Joined text is always single-line, whatever bTextMultiline says, and
					// DrawString runs even when strVal is empty.
					strFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
					// Text is laid out over the whole group, so centered text centers on the
					// group, and each cell's copy shows only its own slice of it.
					m_GraphicsTemp.DrawString(strVal, m_cGridData.lstFont[cCell.nFontCode], brushFont, rectCell, strFormat);
					}
				brushFont.Dispose();
// #endregion カラー End

#region ラインを引く
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Left))
						{
					// Borders frame the whole joined area using the line settings at (nPosX,
					// nPosY). Unlike single cells, this path draws no bold input row.
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Left);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Left);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y, rCell.X, rCell.Y + rCell.Height);
					}
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Top))
						{
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Top);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Top);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y, rCell.X + rCell.Width, rCell.Y);
				}

				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Right))
				{
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Right);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Right);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X + rCell.Width, rCell.Y, rCell.X + rCell.Width, rCell.Y + rCell.Height);
				}
				if (m_cGridData.getLineEnabled(nPosX, nPosY, eCellDirection.Bottom))
				{
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Bottom);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Bottom);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y + rCell.Height, rCell.X + rCell.Width, rCell.Y + rCell.Height);
					}

#endregion

				// #region 無効セル作成
				nCode = 20;
				m_PenMain.Color = m_cGridData.clLineColor;
				m_PenMain.DashStyle = DashStyle.Solid;
				if ((int)cCell.eDisableLine != (int)eDisableLine.None
					&& (((int)cCell.eDataStyle == (int)eDataStyle.Static)
					|| (cCell.eDataStyle == eDataStyle.Disable)))
					{
					if (cCell.eDisableLine == eDisableLine.RightDown
						|| cCell.eDisableLine == eDisableLine.Cross)
						{
						m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y, rCell.X + rCell.Width, rCell.Y + rCell.Height);
						}
						if (cCell.eDisableLine == eDisableLine.LeftDown
						|| cCell.eDisableLine == eDisableLine.Cross)
						{
						m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y + rCell.Height, rCell.X + rCell.Width, rCell.Y);
					}
				}
				// #endregion
				// 入力枠の作成
				if (((int)m_eSelectMode == (int)eSelectMode.Edit)
					&& (int)cCell.eDataStyle == (int)eDataStyle.Static
					&& bStatic == true)
				{
					nCode = 21;
					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Left);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Left);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X + 1, rCell.Y, rCell.X + 1, rCell.Y + rCell.Height);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Top);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Top);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y + 1, rCell.X + rCell.Width, rCell.Y + 1);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Right);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Right);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X + rCell.Width - 1, rCell.Y, rCell.X + rCell.Width - 1, rCell.Y + rCell.Height);

					m_PenMain.Color = m_cGridData.getLineColor(nPosX, nPosY, eCellDirection.Bottom);
					m_PenMain.DashStyle = m_cGridData.getLineType(nPosX, nPosY, eCellDirection.Bottom);
					m_GraphicsTemp.DrawLine(m_PenMain, rCell.X, rCell.Y + rCell.Height - 1, rCell.X + rCell.Width, rCell.Y + rCell.Height - 1);
				}
				// GraphichsMakeにビットマップ転送
				rCutSize.Height += 1;  // 連結部に隙間が出来るのを防ぐ為、切り取る幅を広げる
				rCutSize.Width += 1; // 連結部に隙間が出来るのを防ぐ為、切り取る幅を広げる
				m_GraphicsMake.DrawImage(m_BitmapTemp, rEnvironment.X, rEnvironment.Y, rCutSize, System.Drawing.GraphicsUnit.Pixel);
			}
			catch (System.Exception ex)
			{
				bBln = false;
				MessageBox.Show("FcGridセル作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
				bBln = false;
				ErrLog("FcGridセル作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
			}
			finally
			{
				strFormat.Dispose();
			}
		}

		/// <summary>
		/// セル固有のビットマップを作成する
		/// </summary>	
		private void BitmapCreate_Cell_Clr(Rectangle rectCell, FcGridData.FcGridCell cCell)
		{
			Boolean bBln = true;
			int nCode;
			string strVal;
			Boolean bCheckFlg;
			System.Drawing.StringFormat strFormat;
			int nXLoop, nYLoop;
			// 位置情報
			Point p;	// チェック位置
			Rectangle rCheck;
			Rectangle rCell;
			Rectangle rEnvironment;
			// ブラシ作成
			SolidBrush brush;

			nCode = 1;
			try
			{
				// ボタンスタイルの場合
				if (cCell.eDataStyle == eDataStyle.Button) return;

				bCheckFlg = true;
				// 文字列位置
				strFormat = new System.Drawing.StringFormat(StringFormat.GenericTypographic);

				p = new Point(0, 0);
				rCheck = new System.Drawing.Rectangle(0, 0, 13, 13);
				rCell = new System.Drawing.Rectangle(0, 0, 0, 0);
				rEnvironment = new System.Drawing.Rectangle(0, 0, 0, 0);

				nCode = 10;
				// 背景色作成
				rectCell.Height += 1;	// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				rectCell.Width += 1;// 連結部に隙間が出来るのを防ぐ為、描く幅を広げる
				// Only the cell's own back color is filled, ignoring selection, with no text,
				// lines or marks, so the cell shows background only.
				brush = new SolidBrush(cCell.clCellBackColor);
				m_GraphicsMake.FillRectangle(brush, rectCell);
				brush.Dispose();
				strFormat.Dispose();
				rectCell.Height -= 1;
				rectCell.Width -= 1;
				nCode = 15;
			}
			catch (System.Exception ex)
			{
				bBln = false;
				// A failure is reported with the same message box and log pattern as the drawing
				// methods, tagged with the stage code.
				MessageBox.Show("FcGridセルJoin作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
				bBln = false;
				ErrLog("FcGridセルJoin作表ERR [ " + nCode.ToString() + " ]" + ex.Message);
			}
		}
		#endregion		
	}
}
