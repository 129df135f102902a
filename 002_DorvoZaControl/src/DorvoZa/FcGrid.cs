/*
 * Turns a pending move request into the range of grid rows and columns to show, then moves the
 * edit box or the selection to match. GetRect_Main reads the request in m_eScrollInner_Input, the
 * selection mode, the scroll bar values and the row heights and column widths in m_cGridData. It
 * picks a target row and column, then either keeps the previous range from m_rectXY_Backup or
 * chooses a new first row and column through the fuc_* helpers. It then adds up pixel sizes until
 * the view is full. The result is compared with the backup to decide between moving only the text
 * box and a full update of the selection and scroll bars. Each path that reaches the end resets
 * the request to None, and failures are reported with the stage number n.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace DorvoZa
{
	namespace Control
	{
		public partial class FcGrid : System.Windows.Forms.UserControl
		{
			/// <summary>
			/// Works out the visible row and column range for the pending move in
			/// m_eScrollInner_Input, stores it in m_rectXY_Full and m_rectXY_Disp, then moves the
			/// edit box or the selection. It returns false early when the grid is not displayed,
			/// has no data, or has zero rows or columns, when an edit-mode move leaves the range
			/// unchanged, unless bInputRowBold is set, and when the calculation fails.
			/// </summary>
			private bool GetRect_Main()
			{
				int n;
				int i;
				int j;
				int k;
				int m;
				int r;
				int s;
				bool blnX;
				bool blnY;
				bool blnTopLeft;
				bool blnX_Move;
				bool blnY_Move;
				bool blnReturn = true;
				blnReturn = true;
				// n marks the stage reached, so the message and log written in the catch block
				// show where a failure happened.
				n = 1;
				try
				{
					// These early returns leave m_eScrollInner_Input as it is, so the pending
					// request stays in place for a later call.
					if (m_bDispFlg == false)
					{
						return false;
					}
					if (m_cGridData==null)
					{
						return false;
					}
					if (m_cGridData.nXCount==0 || m_cGridData.nYCount==0)
					{
						return false;
					}

					// -------------------------------------------------
					// フィックス項目で、処理が可能かを確認
					// -------------------------------------------------
					blnX = false;
					blnY = false;
					blnTopLeft = false;
					blnX_Move = false;
					blnY_Move = false;

					// A true blnX_Move or blnY_Move stops the previous range from being reused on
					// that axis, even when the target is already visible. Edit keeps both false,
					// so in Edit mode the view shifts only when the target leaves it. A mode
					// matching none of these branches also keeps both false.
					if (m_eSelectMode == eSelectMode.Edit)
					{
						blnX_Move = false;
						blnY_Move = false;
					}
					if (m_eSelectMode == eSelectMode.Select)
					{
						blnX_Move = true;
						blnY_Move = false;
					}
					if (m_eSelectMode == eSelectMode.MultiSelect)
					{
						blnX_Move = true;
						blnY_Move = true;
					}
					if (m_eSelectMode == eSelectMode.Static)
					{
						blnX_Move = true;
						blnY_Move = true;
					}
					if (m_eScrollInner_Input == eScrollInner.TopLeft)
					{
						// TopLeft also stops reuse on both axes, and later sets the first row and
						// column from m_nTopLeftY and m_nTopLeftX.
						blnTopLeft = true;
					}
					// -------------------------------------------------
					// 余分に表示する配列の長さを設定
					// -------------------------------------------------
					if (m_cGridData.bDbUse==true)
					{
						// These preparatory calls run before any position is read: the DB step
						// when bDbUse is set, join groups only in Edit mode without a database,
						// and the skip step only for single-step and Enter moves.
						GetRect_DB();
					}
					if (m_cGridData.lstJoinGroup.Count > 0 && m_eSelectMode == eSelectMode.Edit && m_cGridData.bDbUse == false)
					{
						GetRect_Join();
					}

					if (m_eScrollInner_Input == eScrollInner.Up ||
						m_eScrollInner_Input == eScrollInner.Down ||
						m_eScrollInner_Input == eScrollInner.Left ||
						m_eScrollInner_Input == eScrollInner.Right ||
						m_eScrollInner_Input == eScrollInner.Enter)
					{
						GetRect_Skip();
					}

					// ----------------------------------------------------------
					// 必要な項目をFULLに追加
					// ----------------------------------------------------------
					m_rectXY_Full.Y = -1;
					m_rectXY_Full.Height = -1;
					m_rectXY_Full.X = -1;
					m_rectXY_Full.Width = -1;

					// blnX is set when an Edit move lands inside or next to the fixed columns. For
					// example, with nFrameFixedX 2 and m_nEditPosX 1, Right gives 2 >= 2. The
					// target column then starts from the edit position instead of the scroll bar.
					if (m_cGridData.nFrameFixedX > 0 && m_eSelectMode == FcGrid.eSelectMode.Edit)
					{
						if (m_eScrollInner_Input == eScrollInner.Right)
						{
							if (m_cGridData.nFrameFixedX >= (m_nEditPosX + 1))
							{
								blnX = true;
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Left)
						{
							if (m_cGridData.nFrameFixedX >= (m_nEditPosX - 1))
							{
								blnX = true;
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Enter)
						{
							if (m_eEnterScroll == eEnterScroll_inner.Right)
							{
								if (m_cGridData.nFrameFixedX >= (m_nEditPosX + 1))
								{
									blnX = true;
								}
							}
							if (m_eEnterScroll == eEnterScroll_inner.Left)
							{
								if (m_cGridData.nFrameFixedX >= (m_nEditPosX - 1))
								{
									blnX = true;
								}
							}
							if (m_eEnterScroll == eEnterScroll_inner.SetXY)
							{
								if (m_cGridData.nFrameFixedX >= m_nEnterScrollX)
								{
									blnX = true;
								}
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Direct)
						{
							if (m_cGridData.nFrameFixedX >= m_nDirectPosX)
							{
								blnX = true;
							}
						}
					}
					// blnY does the same for fixed rows. Enter Auto counts as a downward step here
					// because it may move to the next row.
					if (m_cGridData.nFrameFixedY > 0 && m_eSelectMode == FcGrid.eSelectMode.Edit)
					{
						if (m_eScrollInner_Input == eScrollInner.Down)
						{
							if (m_cGridData.nFrameFixedY >= (m_nEditPosY + 1))
							{
								blnY = true;
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Up)
						{
							if (m_cGridData.nFrameFixedY >= (m_nEditPosY - 1))
							{
								blnY = true;
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Enter)
						{
							if (m_eEnterScroll == eEnterScroll_inner.Auto)
							{
								if (m_cGridData.nFrameFixedY >= (m_nEditPosY + 1))
								{
									blnY = true;
								}
							}
							if (m_eEnterScroll == eEnterScroll_inner.Down)
							{
								if (m_cGridData.nFrameFixedY >= (m_nEditPosY + 1))
								{
									blnY = true;
								}
							}
							if (m_eEnterScroll == eEnterScroll_inner.Up)
							{
								if (m_cGridData.nFrameFixedY >= (m_nEditPosY - 1))
								{
									blnY = true;
								}
							}
							if (m_eEnterScroll == eEnterScroll_inner.SetXY)
							{
								if (m_cGridData.nFrameFixedY >= m_nEnterScrollY)
								{
									blnY = true;
								}
							}
						}
						if (m_eScrollInner_Input == eScrollInner.Direct)
						{
							if (m_cGridData.nFrameFixedY >= (m_nDirectPosY))
							{
								blnY = true;
							}
						}
					}

					// -----------------------------------
					// Y軸座標の計算
					// -----------------------------------
					n = 2;
					// Row 0 is the header and rows 1..nFrameFixedY are fixed, so the first
					// scrolling row is the scroll bar value plus 1 plus the fixed count. For
					// example, value 0 with one fixed row gives i = 2.
					i = vScrollBar.Value + 1 + m_cGridData.nFrameFixedY; // 現在値
					if (blnY == true)
					{
						i = m_nEditPosY;
					}
					if (m_eScrollInner_Input == eScrollInner.Down)
					{
						i = i + 1;
					}
					if (m_eScrollInner_Input == eScrollInner.Up)
					{
						i = i - 1;
					}
					if (m_eScrollInner_Input == eScrollInner.DownPage)
					{
						// A page move targets the row just past the last fully visible row, or
						// just before the first.
						i = m_rectXY_Disp.Height + 1;
					}
					if (m_eScrollInner_Input == eScrollInner.UpPage)
					{
						i = m_rectXY_Disp.Y - 1;
					}
					if (m_eScrollInner_Input == eScrollInner.vDrag)
					{
						i = m_nScrollBarPos + 1 + m_cGridData.nFrameFixedY;
					}
					if (m_eScrollInner_Input == eScrollInner.vDrop)
					{
						i = m_nScrollBarPos + 1 + m_cGridData.nFrameFixedY;
					}
					if (m_eScrollInner_Input == eScrollInner.Enter)
					{
						// Auto steps down a row only when the horizontal bar is at its end and the
						// vertical bar is not. This pairs with resetting j to 1 further down, so
						// Enter wraps to the start of the next row.
						if (m_eEnterScroll == eEnterScroll_inner.Auto &&
							hScrollBar.Value == hScrollBar.Maximum + m_cGridData.nFrameFixedX &&
							vScrollBar.Value != vScrollBar.Maximum + m_cGridData.nFrameFixedY)
						{
							i = i + 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.Up)
						{
							i = i - 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.Down)
						{
							i = i + 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.DownReturn)
						{
							i = i + 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.SetXY)
						{
							i = m_nEnterScrollY;
						}
					}
					if (m_eScrollInner_Input == eScrollInner.Direct)
					{
						i = m_nDirectPosY;
					}
					// -----------------------------------
					// 異常ポジションを補完
					// -----------------------------------
					if (i <= 0)
					{
						// i is clamped to 1..nYCount-1 so it never points at the header or past
						// the data. For example, nYCount 10 and i 12 gives 9.
						i = 1;
					}
					if (i >= m_cGridData.nYCount)
					{
						i = m_cGridData.nYCount - 1;
					}
					s = 0;
					n = 3;
					// The previous vertical range is kept when the target is already visible and
					// the axis is not forced to move. It is also kept in database mode, or for a
					// fixed-row Edit move, as long as an earlier range exists (Backup.Y > 0).
					if ((m_rectXY_Disp.Y <= i &&
						m_rectXY_Disp.Height >= i &&
						blnY_Move == false &&
						blnTopLeft == false) ||
						(m_cGridData.bDbUse==true && m_rectXY_Backup.Y > 0) ||
						(blnY == true && m_rectXY_Backup.Y > 0))
					{
						n = 10;
						m_rectXY_Full.Y = m_rectXY_Backup.Y;
						m_rectXY_Full.Height = m_rectXY_Backup.Height;
						m_eScrollInner_Control = m_eScrollInner_Input;
						m_bControlDispOneFlg = true;
					}
					else
					{
						n = 20;
						if (m_rectXY_Disp.Y != -1 && blnY_Move == false)
						{
							// スクロールバーを戻す
							if (m_eScrollInner_Input == FcGrid.eScrollInner.Up && m_rectXY_Disp.Y > i)
							{
								// スクロールの実施時だけ実行
								s = m_rectXY_Disp.Y;
								// The loop leaves s at i - 1. For example, with Disp.Y 5 and i 4,
								// s goes 5, 4, 3. Target row i then becomes the first visible row,
								// and fuc_TaniScroll_AfterY receives s by reference and may adjust
								// it.
								while (s >= i)
								{
									s = s - 1;
								}
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							if (m_eScrollInner_Input == eScrollInner.UpPage && m_rectXY_Disp.Y > i)
							{
								fuc_DownScroll_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							if ((m_eScrollInner_Input == eScrollInner.vDrag || m_eScrollInner_Input == eScrollInner.vDrop) && m_rectXY_Disp.Y > i)
							{
								// ビューの座標を直接指示
								s = m_rectXY_Disp.Y;
								while (s >= i)
								{
									s = s - 1;
								}
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							// スクロールバーを進める
							if (m_eScrollInner_Input == eScrollInner.Down && m_rectXY_Disp.Height < i)
							{
								fuc_DownScroll_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
							if (m_eScrollInner_Input == eScrollInner.DownPage && m_rectXY_Disp.Height < i)
							{
								fuc_DownRollUp_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
							if ((m_eScrollInner_Input == eScrollInner.vDrag || m_eScrollInner_Input == eScrollInner.vDrop) && m_rectXY_Disp.Height < i)
							{
								fuc_DownScroll_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
						}
						if (m_rectXY_Disp.Y != -1 && blnY_Move == true)
						{
							// スクロールバーを戻す
							if (m_eScrollInner_Input == FcGrid.eScrollInner.Up && m_rectXY_Disp.Y > 1)
							{
								// In move modes, Up starts the view one row above the current
								// first row. s is floored at 0.
								s = m_rectXY_Disp.Y - 2;
								if (s < 0)
								{
									s = 0;
								}
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							if (m_eScrollInner_Input == eScrollInner.UpPage && m_rectXY_Disp.Y > i)
							{
								fuc_DownScroll_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							if (m_eScrollInner_Input == eScrollInner.vDrag || m_eScrollInner_Input == eScrollInner.vDrop)
							{
								// A drag or drop puts row i at the top. s is clamped to
								// 0..nYCount-1.
								s = i - 1;
								if (s < 0)
								{
									s = 0;
								}
								if (s > m_cGridData.nYCount - 1)
								{
									s = m_cGridData.nYCount - 1;
								}
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							// スクロールバーを進める
							if (m_eScrollInner_Input == eScrollInner.Down)
							{
								// i is overwritten here. While the last fully visible row is not
								// the final row, the row after it is targeted. Otherwise s =
								// Disp.Y - 1, which keeps the current first row.
								if (m_rectXY_Disp.Height < m_cGridData.nYCount - 1)
								{
									// スクロールロックが解除になっていない場合
									i = m_rectXY_Disp.Height + 1;
									fuc_DownScroll_AfterY (out s ,i);
								}
								else
								{
									s = m_rectXY_Disp.Y - 1;
								}
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
							if (m_eScrollInner_Input == eScrollInner.DownPage)
							{
								if (m_rectXY_Disp.Height < i)
								{
									// スクロールロックが解除になっていない場合
									fuc_DownRollUp_AfterY(out s, i);
								}
								else
								{
									s = m_rectXY_Disp.Y - 1;
								}
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
							if (m_eScrollInner_Input == eScrollInner.Left ||
								m_eScrollInner_Input == eScrollInner.Right ||
								m_eScrollInner_Input == eScrollInner.LeftPage ||
								m_eScrollInner_Input == eScrollInner.RightPage ||
								m_eScrollInner_Input == eScrollInner.hDrag ||
								m_eScrollInner_Input == eScrollInner.hDrop)
							{
								// 左右移動は上下は移動しない
								s = i - 1;
							}
							if (m_eScrollInner_Input == eScrollInner.None)
							{
								s = i - 1;
							}
						}
						if ((m_eScrollInner_Input == eScrollInner.Direct ||
							m_eScrollInner_Input == eScrollInner.Enter) && m_rectXY_Disp.Y != -1)
						{
							// Direct and Enter bring the target to the top when it lies above the
							// view, use fuc_DownScroll_AfterY when it lies below, and also put it
							// at the top when it is already visible.
							if (m_rectXY_Disp.Y > i)
							{
								s = i - 1;
								fuc_TaniScroll_AfterY(ref s,true,false);
							}
							if (m_rectXY_Disp.Height < i)
							{
								fuc_DownScroll_AfterY(out s, i);
								fuc_TaniScroll_AfterY(ref s,false,true);
							}
							if (m_rectXY_Disp.Y <= i && m_rectXY_Disp.Height >= i)
							{
								s = i - 1;
							}
						}
						if (blnTopLeft == true)
						{
							// TopLeft overrides every earlier choice of s.
							s = m_nTopLeftY - 1;
						}
						// The first scrolling row must come after the fixed rows. For example,
						// with 2 fixed rows, s 1 becomes 2, so row 3 follows the fixed area.
						if (m_cGridData.nFrameFixedY > 0 && m_cGridData.nFrameFixedY >= s)
						{
							s = m_cGridData.nFrameFixedY;
						}
						m_eScrollInner_Control = m_eScrollInner_Input;
						m_bControlDispOneFlg = true;

						// 前後選択が完了

						n = 25;
						//前が完了
						m_rectPX_Full.Height = 0;
						// The pixel total starts with the header row, counted only when its height
						// is positive. It then adds each fixed row that exists. Every row adds the
						// same m_sizeCellPlus.Height on top of its own height.
						if (m_cGridData.lstYHeight[0] > 0)
						{
							m_rectPX_Full.Height = m_cGridData.lstYHeight[0] + m_sizeCellPlus.Height;
						}
						for(m = 1; m <= m_cGridData.nFrameFixedY; m = m + 1)
						{
							if (m_cGridData.nYCount > m)
							{
								m_rectPX_Full.Height = m_rectPX_Full.Height + m_cGridData.lstYHeight[m] + m_sizeCellPlus.Height;
							}
						}
						
						// 後も選択する
						m = s + 1;
						m_rectXY_Full.Y = s + 1;
						m_rectXY_Disp.Y = s + 1;
						m_rectXY_Full.Height = -1;
						m_rectXY_Disp.Height = -1;
						n = 28;
						// Rows are added from s + 1 until the total reaches the view height.
						// Full.Height ends up as the last, partly visible row and Disp.Height as
						// the last fully visible row, never below 1. For example, with a 100 px
						// view and 30 px rows after a 30 px header, rows s+1 and s+2 reach 90 and
						// the next reaches 120, so Disp ends one row before Full. A row that ends
						// exactly at the view's edge is both.
						while (m < m_cGridData.nYCount && m_rectXY_Full.Height==-1 && m_cGridData.nYCount > 1)
						{
							m_rectPX_Full.Height = m_rectPX_Full.Height + m_cGridData.lstYHeight[m] + m_sizeCellPlus.Height;
							if (m_rectXY_Full.Height==-1)
							{
								if (m_rectPX_Full.Height == m_rectPX_Disp.Height)
								{
									// ぴったり
									m_rectXY_Full.Height = m;
									m_rectXY_Disp.Height = m;
								}
								if (m_rectPX_Full.Height > m_rectPX_Disp.Height)
								{
									m_rectXY_Full.Height = m;
									m_rectXY_Disp.Height = m - 1;
									if (m_rectXY_Disp.Height < 1)
									{
										m_rectXY_Disp.Height = 1;
									}
								}
							}
							m = m + 1;
						}
						// If the rows ran out before filling the view, or nYCount is 1 and the
						// loop never ran, both ranges end at the last row nYCount-1.
						if (m_rectXY_Full.Height == -1)
						{
							m_rectXY_Full.Height = m_cGridData.nYCount - 1;
						}
						if (m_rectXY_Disp.Height == -1)
						{
							m_rectXY_Disp.Height = m_cGridData.nYCount - 1;
						}
					}
					// -----------------------------------
					// X軸座標の計算
					// -----------------------------------
					n = 30;
					if (m_cGridData.nFrameFixedX > 0)
					{
						// When fixed columns exist and the edit column lies within them, the start
						// is the edit column itself. Otherwise it comes from the bar. For example,
						// bar value 3 with 1 fixed column gives j = 5.
						if (m_nEditPosX <= m_cGridData.nFrameFixedX)
						{
							j = m_nEditPosX;
						}
						else
						{
							j = hScrollBar.Value + 1 + m_cGridData.nFrameFixedX; // 現在値
						}
					}
					else
					{
						j = hScrollBar.Value + 1; // 現在値
					}
					if (blnX == true)
					{
						j = m_nEditPosX;
					}
					if (m_eScrollInner_Input == eScrollInner.Right)
					{
						j = j + 1;
					}
					if (m_eScrollInner_Input == eScrollInner.Left)
					{
						j = j - 1;
					}
					if (m_eScrollInner_Input == eScrollInner.RightPage)
					{
						j = m_rectXY_Disp.Width + 1;
					}
					if (m_eScrollInner_Input == eScrollInner.LeftPage)
					{
						j = m_rectXY_Disp.X - 1;
					}
					if (m_eScrollInner_Input == eScrollInner.hDrag)
					{
						j = m_nScrollBarPos + 1 + m_cGridData.nFrameFixedX;
					}
					if (m_eScrollInner_Input == eScrollInner.hDrop)
					{
						j = m_nScrollBarPos + 1 + m_cGridData.nFrameFixedX;
					}
					if (m_eScrollInner_Input == eScrollInner.Enter)
					{
						// Auto moves right unless the horizontal bar is at its end. In that case
						// it wraps to column 1 when the vertical bar can still advance. When both
						// bars are at their end, j stays unchanged.
						if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value != hScrollBar.Maximum + m_cGridData.nFrameFixedX)
						{
							j = j + 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.Auto && hScrollBar.Value == hScrollBar.Maximum + m_cGridData.nFrameFixedX && vScrollBar.Value != vScrollBar.Maximum + m_cGridData.nFrameFixedY)
						{
							j = 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.Left)
						{
							j = j - 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.Right)
						{
							j = j + 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.DownReturn)
						{
							j = 1;
						}
						if (m_eEnterScroll == eEnterScroll_inner.SetXY)
						{
							j = m_nEnterScrollX;
						}
					}
					if (m_eScrollInner_Input == eScrollInner.Direct)
					{
						j = m_nDirectPosX;
					}
					// -----------------------------------
					// 異常ポジションを補完
					// -----------------------------------
					if (j <= 0)
					{
						j = 1;
					}
					if (j >= m_cGridData.nXCount)
					{
						j = m_cGridData.nXCount - 1;
					}
					// hScrollBar.Maximum is zero-based, so Maximum + 1 + the fixed count is the
					// highest column j may reach. For example, Maximum 7 with 1 fixed column caps
					// j at 9.
					if (j > hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX) // hScrollBar.Maximumの０基準
					{
						j = hScrollBar.Maximum + 1 + m_cGridData.nFrameFixedX;
					}
					r = 0;
					n = 32;
					// This mirrors the vertical reuse test, but without the database clause.
					// Because of operator precedence, the last line forms its own alternative.
					if ((m_rectXY_Disp.X <= j &&
						m_rectXY_Disp.Width >= j &&
						blnX_Move == false &&
						blnTopLeft == false) ||
						blnX == true &&  m_rectXY_Backup.X > 0)
					{
						n = 40;
						m_rectXY_Full.X = m_rectXY_Backup.X;
						m_rectXY_Full.Width = m_rectXY_Backup.Width;
						m_eScrollInner_Control = m_eScrollInner_Input;
						m_bControlDispOneFlg = true;
					}
					else
					{
						n = 50;
						if (m_rectXY_Disp.X != -1 && blnX_Move == false)
						{
							// スクロールバーを戻す
							if (m_eScrollInner_Input == FcGrid.eScrollInner.Left && m_rectXY_Disp.X > j)
							{
								r = m_rectXY_Disp.X;
								// As with rows, the loop leaves r at j - 1. No adjustment helper
								// is called afterwards on this axis.
								while (r >= j)
								{
									r = r - 1;
								}
							}
							if (m_eScrollInner_Input == eScrollInner.LeftPage && m_rectXY_Disp.X > j)
							{
								fuc_RightScroll_AfterX(out r, j);
							}
							if ((m_eScrollInner_Input == eScrollInner.hDrag || m_eScrollInner_Input == eScrollInner.hDrop) && m_rectXY_Disp.X > j)
							{
								// ビューの座標を直接指示
								r = m_rectXY_Disp.X;
								while (r >= j)
								{
									r = r - 1;
								}
							}
							// スクロールバーを進める
							if (m_eScrollInner_Input == FcGrid.eScrollInner.Right && m_rectXY_Disp.Width < j)
							{
								fuc_RightScroll_AfterX(out r, j);
							}
							if (m_eScrollInner_Input == eScrollInner.RightPage && m_rectXY_Disp.Width < j)
							{
								fuc_RightRollUp_AfterX(out r, j);
							}
							if ((m_eScrollInner_Input == eScrollInner.hDrag || m_eScrollInner_Input == eScrollInner.hDrop) && m_rectXY_Disp.Width < j)
							{
								fuc_RightScroll_AfterX(out r, j);
							}
						}
						if (m_rectXY_Disp.X != -1 && blnX_Move == true)
						{
							// スクロールバーを戻す
							if (m_eScrollInner_Input == FcGrid.eScrollInner.Left && m_rectXY_Disp.X > j)
							{
								r = m_rectXY_Disp.X;
								while (r >= j)
								{
									r = r - 1;
								}
							}
							if (m_eScrollInner_Input == eScrollInner.LeftPage && m_rectXY_Disp.X > j)
							{
								fuc_RightScroll_AfterX(out r, j);
							}
							// スクロールバーを進める
							if (m_eScrollInner_Input == eScrollInner.Right  ||
								m_eScrollInner_Input == eScrollInner.hDrag ||
								m_eScrollInner_Input == eScrollInner.hDrop)
							{
								// In move modes, Right, drag and drop make the target column the
								// first visible column.
								r = j - 1;
							}
							if (m_eScrollInner_Input == eScrollInner.RightPage && m_rectXY_Disp.X < j)
							{
								fuc_RightRollUp_AfterX(out r, j);
							}
							// 上下移動は左右は移動しない
							if (m_eScrollInner_Input == eScrollInner.Up ||
								m_eScrollInner_Input == eScrollInner.Down ||
								m_eScrollInner_Input == eScrollInner.UpPage ||
								m_eScrollInner_Input == eScrollInner.DownPage ||
								m_eScrollInner_Input == eScrollInner.vDrag ||
								m_eScrollInner_Input == eScrollInner.vDrop)
							{
								// For a vertical move, j still holds the column derived from
								// hScrollBar, so the horizontal start stays where the bar is.
								r = j - 1;
							}
							if (m_eScrollInner_Input == eScrollInner.None)
							{
								r = j - 1;
							}
						}

						if ((m_eScrollInner_Input == eScrollInner.Direct || m_eScrollInner_Input == eScrollInner.Enter) && m_rectXY_Disp.X != -1)
						{
							// Direct and Enter make the target the first column when it is off to
							// the left or already visible, and use fuc_RightScroll_AfterX when it
							// lies to the right.
							if (m_rectXY_Disp.X > j)
							{
								r = j - 1;
							}
							if (m_rectXY_Disp.Width < j)
							{
								fuc_RightScroll_AfterX(out r, j);
							}
							if (m_rectXY_Disp.X <= j && m_rectXY_Disp.Width >= j)
							{
								r = j - 1;
							}
						}
						if (blnTopLeft == true)
						{
							r = m_nTopLeftX - 1;
						}
						
						// As with rows, the first scrolling column must come after the fixed
						// columns.
						if (m_cGridData.nFrameFixedX > 0 && m_cGridData.nFrameFixedX >= r)
						{
							r = m_cGridData.nFrameFixedX;
						}
						m_eScrollInner_Control = m_eScrollInner_Input;
						m_bControlDispOneFlg = true;

						n = 55;
						// 前が完了
						m_rectPX_Full.Width = 0;
						if (m_cGridData.lstXWidth[0] > 0)
						{
							// Unlike rows, the extra width is rebuilt for each column from
							// nLineWidth and that column's own left and right margins.
							// m_sizeCellPlus.Width is left holding the value for the last column
							// processed.
							m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[0] + m_cGridData.lstMarginRight[0];
							m_rectPX_Full.Width = m_cGridData.lstXWidth[0] + m_sizeCellPlus.Width;
						}
						
						for(k = 1; k <= m_cGridData.nFrameFixedX; k = k + 1)
						{
							m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[k] + m_cGridData.lstMarginRight[k];
							if (m_cGridData.nXCount > k)
							{
								m_rectPX_Full.Width = m_rectPX_Full.Width + m_cGridData.lstXWidth[k] + m_sizeCellPlus.Width;
							}
						}
						
						// 後を選択する
						k = r + 1;
						m_rectXY_Full.X = r + 1;
						m_rectXY_Disp.X = r + 1;
						m_rectXY_Full.Width = -1;
						m_rectXY_Disp.Width = -1;
						n = 58;
						// This is the same fill as for rows. For example, with a 200 px view, 50
						// px of fixed columns and 70 px per column including extras, the totals
						// reach 120, 190 and 260. Full.Width is then the third column and
						// Disp.Width the second.
						while (k < m_cGridData.nXCount && m_rectXY_Full.Width==-1 && m_cGridData.nXCount > 1)
						{
							m_sizeCellPlus.Width = m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[k] + m_cGridData.lstMarginRight[k];
							m_rectPX_Full.Width = m_rectPX_Full.Width + m_cGridData.lstXWidth[k] + m_sizeCellPlus.Width;

							if (m_rectXY_Full.Width==-1)
							{
								if (m_rectPX_Full.Width == m_rectPX_Disp.Width)
								{
									// ぴったり
									m_rectXY_Full.Width = k;
									m_rectXY_Disp.Width = k;
								}
								if (m_rectPX_Full.Width > m_rectPX_Disp.Width)
								{
									m_rectXY_Full.Width = k;
									m_rectXY_Disp.Width = k - 1;
									if (m_rectXY_Disp.Width < 1)
									{
										m_rectXY_Disp.Width = 1;
									}
								}
							}
							k = k + 1;
						}
						if (m_rectXY_Full.Width==-1)
						{
							// If the columns ran out, or nXCount is 1, both ranges end at the last
							// column.
							m_rectXY_Full.Width = m_cGridData.nXCount - 1;
						}
						if (m_rectXY_Disp.Width==-1)
						{
							m_rectXY_Disp.Width = m_cGridData.nXCount - 1;
						}
					}
					// -----------------------------------
					// テキストボックスのスクロール
					// -----------------------------------
					n = 60;
					// Rectangle equality compares X, Y, Width and Height. With an unchanged range
					// in Edit mode, only the text box moves. The method returns true only when
					// bInputRowBold is set, and clears the request either way.
					if (m_rectXY_Full == m_rectXY_Backup && m_eSelectMode == eSelectMode.Edit)
					{
						// 表示座標に変更がない場合
						if (m_eSelectMode == eSelectMode.Edit)
						{
							fuc_TextboxScroll(m_eScrollInner_Input);
							if (m_cGridData.bInputRowBold == true)
							{
								m_eScrollInner_Input = eScrollInner.None;
								return true;
							}
						}
						n = 61;
						m_eScrollInner_Input = eScrollInner.None;
						return false;
					}
					n = 63;
					// The new range is stored so the next call can compare against it or reuse it.
					m_rectXY_Backup = m_rectXY_Full;
					// -----------------------------------
					// 選択肢のスクロール
					// -----------------------------------
					n = 65;
					if (m_eScrollInner_Input != eScrollInner.None)
					{
						if (m_eSelectMode == eSelectMode.Edit)
						{
							fuc_TextboxScroll(m_eScrollInner_Input);
						}
						if (m_eSelectMode == eSelectMode.Select)
						{
							// 選択肢の場合
							n = 70;
							// Every data row from 1 up is deselected. fuc_SelectScroll then
							// updates m_nSelectPosY, and only that row is marked.
							for (m = 1; m < m_cGridData.nYCount; m++)
							{
								m_cGridData.lstGyo[m].bSelect = false;
							}
							n = 71;
							fuc_SelectScroll(m_eScrollInner_Input);
							n = 72;
							m_cGridData.lstGyo[m_nSelectPosY].bSelect = true;
							if (m_bDragOn==false)
							{
								// The scroll bars are not set while m_bDragOn is true. The value
								// reverses the earlier i calculation: select row 5 with 1 fixed
								// row gives value 3, which maps back to row 5.
								SetScrollBarValueY(m_nSelectPosY - 1 - m_cGridData.nFrameFixedY);
								SetScrollBarValueX(m_nSelectPosX - 1 - m_cGridData.nFrameFixedX);
							}
						}
						if (m_eSelectMode == eSelectMode.MultiSelect ||
							m_eSelectMode == eSelectMode.Static)
						{
							// 選択肢の場合
							n = 73;
							fuc_SelectScroll(m_eScrollInner_Input);
							n = 74;
							if (m_bDragOn==false)
							{
								SetScrollBarValueY(m_nSelectPosY - 1 - m_cGridData.nFrameFixedY);
								SetScrollBarValueX(m_nSelectPosX - 1 - m_cGridData.nFrameFixedX);
							}
						}
					}
					// The request is consumed, so a repeated call without new input is treated as
					// None.
					m_eScrollInner_Input = eScrollInner.None;
				}
				catch (Exception err)
				{
					// On an exception the method returns false and m_eScrollInner_Input is not
					// reset.
					blnReturn = false;
					MessageBox.Show("GetRect_Main-FcGrid座標計算ERR [ " + n.ToString() + " ]" + err.Message);
					blnReturn = false;
					ErrLog("GetRect_Main-FcGrid座標計算ERR [ " + n.ToString() + " ]" + err.Message);
				}
				return blnReturn;
			}
		}
	}
}
