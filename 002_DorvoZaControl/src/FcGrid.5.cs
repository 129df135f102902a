/*
 * Provides the public operations of the FcGrid user control for building, redrawing, scrolling and
 * editing the row-and-column data held in m_cGridData, where row 0 and column 0 serve as the
 * header row and header column. Most editing methods follow the same sequence. In Edit mode,
 * GetControlData first stores the open editor's value into its cell. The data is then changed with
 * m_bRunningFlg held true. Finally, GridDisp_inner recalculates formulas, rebuilds the bitmap and
 * repaints. Nothing is drawn while m_bDispFlg is false; GridMake and GridMakeAdd set it.
 * GridCalc_CalcStart rebuilds, for each cell, the list of formula numbers in lstCalc that refer to
 * it.
 */
using System;
using System.Drawing;
using System.Collections;
 using System.Windows.Forms;
using System.Data;

namespace DorvoZa.Control
{
	public partial class FcGrid : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Replaces the id and text lists of list item CountNo, which is 1-based, so CountNo 1
		/// fills lstListItem[0]. It returns false without changes when strData is empty, the arrays
		/// differ in length, or CountNo is outside 1 to the item count; otherwise ids and texts are
		/// added pairwise in array order and true is returned.
		/// </summary>
		public bool SetComboPattern(Int32 CountNo, string[] strId, string[] strData)
		{
			if (strData.Length == 0)						return false;
			if ((strId.Length != strData.Length ))				return false;
			if ((CountNo <= 0) || (CountNo > m_cGridData.lstListItem.Count))		return false;

			m_cGridData.lstListItem[CountNo-1].lstStrId.Clear();
			m_cGridData.lstListItem[CountNo-1].lstStrData.Clear();
			m_nComboPattern = 0;
			for(int i = 0; i < strData.Length; i++)
			{
				m_cGridData.lstListItem[CountNo-1].lstStrId.Add(strId[i]);
				m_cGridData.lstListItem[CountNo-1].lstStrData.Add(strData[i]);
			}
			return true;
		}
		/// <summary>
		/// Stores strData as free value CountNo of row Y; the row is checked through fuc_memoryChk
		/// with column 1, and a rejected row leaves everything unchanged.
		/// </summary>
		public void SetFreeData_ValueString(Int32 Y, Int32 CountNo, string strData)
		{
			if (!fuc_memoryChk(1, Y)) return;
			m_cGridData.setFreeData(Y, CountNo, strData);
		}
		/// <summary>
		/// Reads free value CountNo of row Y, returning an empty string when fuc_memoryChk rejects
		/// the row.
		/// </summary>
		public string GetFreeData_ValueString(Int32 Y, Int32 CountNo)
		{
			if (!fuc_memoryChk(1, Y)) return "";
			return m_cGridData.getFreeData(Y, CountNo);
		}
		public void GridMake()
		{
			// The -1 values mark the visible range and the previous size as not yet set, and the
			// edit position starts at data cell (1,1).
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
			m_nEditPosY = 1;
			m_nEditPosX = 1;
			m_sizeChangePX_Old.Width = -1;
			m_sizeChangePX_Old.Height = -1;

			// A count of 1 leaves only index 0, the header row or column, so there is no data cell
			// to select or edit and the mode is forced to Static.
			if ((m_cGridData.nXCount == 1) || (m_cGridData.nYCount == 1))
			{
				m_eSelectMode = eSelectMode.Static;
			}

			// Extra size added to every cell beyond its content: grid line width plus both margins
			// on that axis; line width 1 with left and right margins of 2 gives Width 5.
			m_sizeCellPlus.Width = m_cGridData.nLineWidth 
									+ m_cGridData.pdMargin.Left 
									+ m_cGridData.pdMargin.Right;
			m_sizeCellPlus.Height = m_cGridData.nLineWidth 
									+ m_cGridData.pdMargin.Top 
									+ m_cGridData.pdMargin.Bottom;
			
			// Must be true before drawing, because GridDisp_inner returns at once while it is
			// false.
			m_bDispFlg = true;
			GridCreate();
			// Outside Edit mode the cursor starts at data cell (1,1), Select mode also marks row 1
			// as selected, and the text box is shrunk to 1 by 1.
			if (!(m_eSelectMode == eSelectMode.Edit))
			{
				m_nSelectPosY = 1;
				m_nSelectPosX = 1;
				if (m_eSelectMode == eSelectMode.Select) m_cGridData.lstGyo[1].bSelect = true;
				Size sizePosition;
				sizePosition = new Size(1, 1);
				CtrlTextBox.Size = sizePosition;
			}
			GridInfo();
			// Colour templates are indexed by nColorPattern minus one, so pattern 1 uses element 0
			// of each array.
			SetCell_BackColor(eGridArea.LeftHead, m_cGridData.clTemplate_LeftHead_BackColor[m_cGridData.nColorPattern-1]);
			SetCell_BackColor(eGridArea.TopHead, m_cGridData.clTemplate_TopHead_BackColor[m_cGridData.nColorPattern-1]);
			SetCell_BackColor(eGridArea.Data, m_cGridData.clTemplate_Data_BackColor[m_cGridData.nColorPattern-1]);
			SetCell_ForeColor(eGridArea.LeftHead, m_cGridData.clTemplate_LeftHead_ForeColor[m_cGridData.nColorPattern-1]);
			SetCell_ForeColor(eGridArea.TopHead, m_cGridData.clTemplate_TopHead_ForeColor[m_cGridData.nColorPattern-1]);
			SetCell_ForeColor(eGridArea.Data, m_cGridData.clTemplate_Data_ForeColor[m_cGridData.nColorPattern-1]);
		}

		/// <summary>
		/// Grows the grid by nAddYCount rows while keeping existing data; new rows are filled from
		/// the last row that existed before the call.
		/// </summary>
		public void GridMakeAdd(int nAddYCount)
		{
			// Row count before growth: it is the index of the first new row, and minus one it is
			// the last old row that the new rows copy from.
			int nAheadYCount = m_cGridData.nYCount;
			// The open editor's value is stored into its cell first, because the edit position is
			// reset to (1,1) below.
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
			}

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
			m_nEditPosY = 1;
			m_nEditPosX = 1;
			m_sizeChangePX_Old.Width = -1;
			m_sizeChangePX_Old.Height = -1;
			
			m_bDispFlg = true;
			GridCreateAdd(nAddYCount);
			if (!(m_eSelectMode == eSelectMode.Edit))
			{
				m_nSelectPosY = 1;
				m_nSelectPosX = 1;
				if (m_eSelectMode == eSelectMode.Select) m_cGridData.lstGyo[1].bSelect = true;
				Size sizePosition;
				sizePosition = new Size(1, 1);
				CtrlTextBox.Size = sizePosition;
			}
			GridInfo();
			// The copy loop starts at nAheadYCount, the first new row index, and GridCreateAdd has
			// already grown the row list to nYCount (in database mode at most one row per record).
			for(int Y = nAheadYCount; Y < m_cGridData.nYCount; Y++)
			{
				for(int X = 0; X < m_cGridData.nXCount; X++)
				{
					// Each new cell copies the same column of the last old row; with 5 old rows
					// and 2 added, rows 5 and 6 both copy from row 4.
					m_cGridData.CellDataCopy(X, nAheadYCount-1, X, Y);
				}
			}
			// The editor still holds the cell it left, so the redraw must not write it into cell (1,1).
			m_bRunningFlg = true;
			// Clears every column, header column 0 included, of the row at nAheadYCount +
			// nAddYCount - 1, and redraws through DataClr.
			DataClr(0, nAheadYCount + nAddYCount-1, m_cGridData.nXCount-1, nAheadYCount + nAddYCount-1);
			m_bRunningFlg = false;
		}

		/// <summary>
		/// Redraws the whole grid. m_bGridDispFlg is raised for the duration only when the call
		/// does not come from inside an event (m_bEventCallFlg false), and it is lowered afterwards
		/// in every case.
		/// </summary>
		public void GridDisp(bool bScrollReset)
		{
			if (!m_bEventCallFlg) m_bGridDispFlg = true;
			GridDisp_inner(bScrollReset, -1, -1);
			m_bGridDispFlg = false;
		}

		/// <summary>
		/// Same redraw, but formula recalculation is limited to rows nYstart to nYend when nYstart
		/// is above 0.
		/// </summary>
		public void GridDisp(bool bScrollReset, int nYstart, int nYend)
		{
			if (!m_bEventCallFlg) m_bGridDispFlg = true;
			GridDisp_inner(bScrollReset, nYstart, nYend);
			m_bGridDispFlg = false;
		}

		/// <summary>
		/// Recalculates every row, since it passes -1 for both row limits.
		/// </summary>
		private void GridDisp_inner(bool bScrollReset)
		{
			GridDisp_inner(bScrollReset, -1, -1);
		}

		public void GridDisp_inner(bool bScrollReset, int nYstart, int nYend)
		{
			// Nothing is drawn until GridMake or GridMakeAdd has set m_bDispFlg.
			if (!m_bDispFlg) return;
			// Storing the editor's value before recalculating makes the sums and the picture
			// include an edit that is still open.
			if (m_eSelectMode == eSelectMode.Edit)
			{
				if (fuc_memoryChk(m_nEditPosX, m_nEditPosY))
				{
					GetControlData(m_nEditPosX, m_nEditPosY);
				}
			}

			// A scroll reset applies fuc_SetFontControl(0) and returns the view to the top-left,
			// with a Direct move queued to cell (1,1).
			if (bScrollReset)
			{
				fuc_SetFontControl(0);
			}
			if (bScrollReset)
			{
				m_rectXY_Disp.X = -1;
				m_rectXY_Disp.Y = -1;
				m_rectXY_Disp.Width = -1;
				m_rectXY_Disp.Height = -1;
				m_rectXY_Backup.X = -1;
				m_rectXY_Backup.Y = 0;
				m_rectXY_Backup.Width = 0;
				m_rectXY_Backup.Height = 0;
				m_eScrollInner_Input = eScrollInner.Direct;
				m_nDirectPosY = 1;
				m_nDirectPosX = 1;
			}
			
			// m_bSumFlg is true only while formulas are recalculated. An nYstart of -1
			// recalculates every row, a positive nYstart recalculates rows nYstart to nYend, and
			// 0, as passed by the area form of DataClr, skips recalculation.
			m_bSumFlg = true;
			if(nYstart == -1) GridCalc_CalcDisp(-1, -1);
			if(nYstart > 0) GridCalc_CalcDisp(-1, -1, nYstart, nYend);
			m_bSumFlg = false;

			// The order matters: rectangles are computed first, the bitmap is drawn from them, and
			// then the bitmap is shown.
			GetRect_Main();
			BitmapCreate_Main();
			GraphicsDisp_Main();

			// Only Edit mode keeps an input control on screen, so all five editors are hidden in
			// other modes.
			if (!(m_eSelectMode == eSelectMode.Edit))
			{
				CtrlTextBox.Visible = false;
				CtrlNumber.Visible = false;
				CtrlDate.Visible = false;
				CtrlCheckBox.Visible = false;
				CtrlComboBox.Visible = false;
			}

			// Change markers and skip flags are cleared after each redraw, and the current-cell
			// highlight is then reapplied.
			m_nDataChangeY = 0;
			m_nDataChangeX = 0;
			m_bScrollBarSkipFlg = false;
			m_bKeySkipFlg = false;
			SetCell_ReversNow();
		}

		/// <summary>
		/// Moves the current cell in a direction through the same KeyDown_Sub path as a key press,
		/// passing false. It returns that result, or false when the grid cannot be drawn yet or the
		/// value matches no case.
		/// </summary>
		public bool GridScroll(eScroll eScrollSelect)
		{
			bool bRet;
			if (!m_bDispFlg)	return false;
			bRet = false;
			m_bCellMoveFlg = true;
			m_bCellMovingFlg = true;
			switch(eScrollSelect)
			{
				case eScroll.Enter:
					bRet = KeyDown_Sub(eScrollInner.Enter, false);
					break;
				case eScroll.Up:
					bRet = KeyDown_Sub(eScrollInner.Up, false);
					break;
				case eScroll.Down:
					bRet = KeyDown_Sub(eScrollInner.Down, false);
					break;
				case eScroll.Left:
					bRet = KeyDown_Sub(eScrollInner.Left, false);
					break;
				case eScroll.Right:
					bRet = KeyDown_Sub(eScrollInner.Right, false);
					break;
				case eScroll.UpPage:
					bRet = KeyDown_Sub(eScrollInner.UpPage, false);
					break;
				case eScroll.DownPage:
					bRet = KeyDown_Sub(eScrollInner.DownPage, false);
					break;
				case eScroll.LeftPage:
					bRet = KeyDown_Sub(eScrollInner.LeftPage, false);
					break;
				case eScroll.RightPage:
					bRet = KeyDown_Sub(eScrollInner.RightPage, false);
					break;
			}
			m_bKeySkipFlg = false;
			// In Edit mode the cell reached is recorded as the last key-down position.
			if(m_eSelectMode == eSelectMode.Edit)
			{
				m_nKeyDownX = m_nEditPosX;
				m_nKeyDownY = m_nEditPosY;
			}
			return bRet;
		}

		/// <summary>
		/// Jumps straight to data cell X,Y with a Direct move and returns KeyDown_Sub's result.
		/// </summary>
		public bool GridScroll(Int32 X, Int32 Y)
		{
			bool bRet = false;
			m_bCellMoveFlg = true;
			m_bCellMovingFlg = true;
			// Only data cells are valid targets, meaning rows and columns 1 up to count-1; header
			// row and column 0 are rejected. In database mode Y is a record number, 1 up to the
			// record count.
			if (X <= 0)					return false;
			if (X >= m_cGridData.nXCount)	return false;
			if (Y <= 0)					return false;
			if (Y >= m_cGridData.nYCount && !m_cGridData.bDbUse)	return false;
			if (Y > m_cGridData.nDbRecordCount && m_cGridData.bDbUse)	return false;
			m_nDirectPosY = Y;
			m_nDirectPosX = X;
			bRet = KeyDown_Sub(eScrollInner.Direct, false);
			m_bKeySkipFlg = false;
			if(m_eSelectMode == eSelectMode.Edit)
			{
				m_nKeyDownX = m_nEditPosX;
				m_nKeyDownY = m_nEditPosY;
			}
			return bRet;
		}

		/// <summary>
		/// Scrolls so that cell X,Y becomes the top-left visible cell through a TopLeft move.
		/// Unlike GridScroll(X, Y) this has no database branch, so Y must be below nYCount.
		/// </summary>
		public bool GridScrollTopLeft(Int32 X, Int32 Y)
		{
			bool bRet = false;
			m_bCellMoveFlg = true;
			m_bCellMovingFlg = true;
			if (X <= 0)					return false;
			if (X >= m_cGridData.nXCount)	return false;
			if (Y <= 0)					return false;
			if (Y >= m_cGridData.nYCount)	return false;
			m_nTopLeftY = Y;
			m_nTopLeftX = X;
			bRet = KeyDown_Sub(eScrollInner.TopLeft, false);
			m_bKeySkipFlg = false;
			if(m_eSelectMode == eSelectMode.Edit)
			{
				m_nKeyDownX = m_nEditPosX;
				m_nKeyDownY = m_nEditPosY;
			}
			return bRet;
		}
		
		/// <summary>
		/// X,Y to X2,Y2 are an inclusive range. The editor is reset when the edited cell is in the
		/// range, so a stale value is not written back into a cleared cell.
		/// </summary>
		public void DataClr(Int32 X, Int32 Y, Int32 X2, Int32 Y2)
		{
			// Nothing is cleared when fuc_memoryChk rejects the range.
			if (!fuc_memoryChk(X, Y, X2, Y2)) return;
			for(int yy = Y; yy <= Y2; yy++)
			{
				for(int xx = X; xx <= X2; xx++)
				{
					m_cGridData.setDataClr(xx, yy);
					if ((m_nEditPosX == xx) && (m_nEditPosY == yy)
					 && (m_eSelectMode == eSelectMode.Edit))
					{
						// The editor matching the cell's style is reset to its empty value, for
						// example Number to 0 and ComboBox to no selection (-1).
						switch (m_cGridData.getDataStyle(xx, yy))
						{
							case eDataStyle.Text:
								CtrlTextBox.Text = "";
								break;
							case eDataStyle.Number:
								CtrlNumber.ValueNumber = 0;
								break;
							case eDataStyle.Date:
								CtrlDate.ValueNumberDate = 0;
								break;
							case eDataStyle.CheckBox:
								CtrlCheckBox.Checked = false;
								break;
							case eDataStyle.ComboBox:
								CtrlComboBox.SelectedIndex = -1;
								break;
						}
					}
				}
			}
			// Redraws with a scroll reset, which returns the view to the top-left.
			GridDisp_inner(true);
		}

		public void DataClr(eGridArea eArea)
		{
			int yy, xx;
			Rectangle rectAreaPos, rectAreaPos2;
			// Both rectangles hold inclusive start and end indices: Width and Height are the last
			// column and row, not sizes, as the <= loops show. Cells inside rectAreaPos2 are
			// skipped, so only the band between the two rectangles is cleared.
			fuc_GetArea(eArea, out rectAreaPos, out rectAreaPos2);
			// m_bComboSelectFlg marks the resets below as coming from code rather than from the user.
			m_bComboSelectFlg = true;
			for(yy = rectAreaPos.Y; yy <= rectAreaPos.Height; yy++)
			{
				for(xx =rectAreaPos.X; xx <= rectAreaPos.Width; xx++)
				{
					if ((yy < rectAreaPos2.Y) || (yy > rectAreaPos2.Height) 
					 || (xx < rectAreaPos2.X) || (xx > rectAreaPos2.Width))
					{
						m_cGridData.setDataClr(xx, yy);
						if ((m_nEditPosX == xx) && (m_nEditPosY == yy)
						 && (m_eSelectMode == eSelectMode.Edit))
						{
							switch (m_cGridData.getDataStyle(xx, yy))
							{
								case eDataStyle.Text:
									CtrlTextBox.Text = "";
									break;
								case eDataStyle.Number:
									CtrlNumber.ValueNumber = 0;
									break;
								case eDataStyle.Date:
									CtrlDate.ValueNumberDate = 0;
									break;
								case eDataStyle.CheckBox:
									CtrlCheckBox.Checked = false;
									break;
								case eDataStyle.ComboBox:
									CtrlComboBox.SelectedIndex = -1;
									break;
							}
						}
					}
				}
			}
			m_bComboSelectFlg = false;
			// For Data or Full, the redraw passes nYstart 0, which skips formula recalculation,
			// and every remembered position is then reset to (1,1). Other areas redraw with full
			// recalculation and keep their positions.
			if ((eArea == eGridArea.Data) || (eArea == eGridArea.Full))
			{
				GridDisp_inner(true, 0, 0);
				m_nEditPosY = 1;
				m_nEditPosX = 1;
				m_nSelectPosY = 1;
				m_nSelectPosX = 1;
				m_nCellMoveY = 1;
				m_nCellMoveX = 1;
				m_nKeyDownY = 1;
				m_nKeyDownX = 1;
			}
			else GridDisp_inner(true);
		}

		/// <summary>
		/// Clears row nY in columns 1 onward and keeps header column 0.
		/// </summary>
		public void DataClearY(int nY)
		{
			DataClearY(nY, false);
		}

		/// <summary>
		/// bHeadClear widens the clear to column 0. The editor's value is saved first, and
		/// m_bRunningFlg stays true through both the change and the redraw.
		/// </summary>
		public void DataClearY(int nY, bool bHeadClear)
		{
			if (!fuc_memoryChk(1, nY)) return;
			int xx;
			int yy = 1;
			if (bHeadClear) yy = 0;
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
			}
			m_bRunningFlg = true;
			for(xx = yy; xx < m_cGridData.nXCount; xx++)
			{
				m_cGridData.setDataClr(xx, nY);
			}
			m_eScrollInner_Input = eScrollInner.None;
			GridDisp_inner(false);
			m_bRunningFlg = false;
		}
		
		/// <summary>
		/// Overwrites row YTo with the contents of row YFrom; column 0 is copied only when
		/// bHeadCopy is true.
		/// </summary>
		public void DataCopyY(int YFrom, int YTo, bool bHeadCopy)
		{
			// Both rows are checked through fuc_memoryChk with column 1; if either is rejected,
			// nothing is copied.
			if (!fuc_memoryChk(1, YFrom, 1, YTo)) return;
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
			}
			m_bRunningFlg = true;

			int nStart = 1;
			if (bHeadCopy) nStart = 0;
			// Each cell copies four parts: stored value, display text, decimal value and combo
			// selection index.
			for(int xx = nStart; xx < m_cGridData.nXCount; xx++)
			{
				m_cGridData.setData(xx, YTo, m_cGridData.getData(xx, YFrom));
				m_cGridData.setDispData(xx, YTo, m_cGridData.getDispData(xx, YFrom));
				m_cGridData.lstGyo[YTo].lstCell[xx].decCellData = m_cGridData.lstGyo[YFrom].lstCell[xx].decCellData;
				m_cGridData.lstGyo[YTo].lstCell[xx].nCellSelectIndex = m_cGridData.lstGyo[YFrom].lstCell[xx].nCellSelectIndex;
			}
			// The target row is never left selected, while its input flag is taken from the source
			// row.
			m_cGridData.lstGyo[YTo].bSelect = false;
			m_cGridData.lstGyo[YTo].bDataInput = m_cGridData.lstGyo[YFrom].bDataInput;
			// bUsed is taken from the source row, so the pasted row counts as used when the source
			// row did.
			m_cGridData.lstGyo[YTo].bUsed = m_cGridData.lstGyo[YFrom].bUsed;
			// Target free values are blanked before copying, so entries past the source's count
			// end up empty instead of keeping old values.
			for(int i = 0; i < m_cGridData.lstGyo[YTo].lstFree.Count; i++)
			{
				m_cGridData.lstGyo[YTo].lstFree[i] = ""; 
			}

			for(int i = 0; i < m_cGridData.lstGyo[YFrom].lstFree.Count; i++)
			{
				m_cGridData.lstGyo[YTo].lstFree[i] = m_cGridData.lstGyo[YFrom].lstFree[i]; 
			}
			m_eScrollInner_Input = eScrollInner.None;
			GridDisp_inner(false);
			m_bRunningFlg = false;
		}

		/// <summary>
		/// Inserts one blank row at nY, shifting columns 1 onward.
		/// </summary>
		public void DataInsertY(int nY)
		{
			DataInsertY_pri(nY, false, 1);
		}

		public void DataInsertY(int nY, int nRowCount)
		{
			DataInsertY_pri(nY, false, nRowCount);
		}

		public void DataInsertY(int nY, bool bHeadDelete)
		{
			DataInsertY_pri(nY, bHeadDelete, 1);
		}

		public void DataInsertY(int nY, bool bHeadDelete, int nRowCount)
		{
			DataInsertY_pri(nY, bHeadDelete, nRowCount);
		}

		/// <summary>
		/// Inserts nRowCount blank rows at nY without changing nYCount: rows from nY move down by
		/// nRowCount and the last nRowCount rows drop off. bHeadInsert also shifts and blanks
		/// column 0.
		/// </summary>
		private void DataInsertY_pri(int nY, bool bHeadInsert, int nRowCount)
		{
			if (!fuc_memoryChk(1, nY)) return;
			int xx, yy, i, n;
			int yy1 = 1;
			if (bHeadInsert) yy1 = 0;
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
			}
			m_bRunningFlg = true;
			// Blocks of nRowCount rows move from the bottom up, so each source row is read before
			// it is overwritten. With nYCount 10, nY 3 and nRowCount 2, yy runs 8, 6 and 4,
			// copying rows 6-7 to 8-9, 4-5 to 6-7 and 2-3 to 4-5. The blanking below then clears
			// rows 3 and 4, leaving old row 3 at row 5.
			for(yy = m_cGridData.nYCount - (nRowCount); yy > nY; yy -= nRowCount)
			{
				// The lower bound keeps the source row yy-nRowCount+n at 0 or above when yy is
				// smaller than nRowCount.
				for(n = Math.Max(0, nRowCount - yy); n < nRowCount; n++)
				{
					for(xx = yy1; xx < m_cGridData.nXCount; xx++)
					{
						m_cGridData.setData(xx, yy + n,  m_cGridData.getData(xx, yy-nRowCount+n));
						m_cGridData.setDispData(xx, yy + n,  m_cGridData.getDispData(xx, yy-nRowCount+n));
						m_cGridData.lstGyo[yy+n].lstCell[xx].decCellData = m_cGridData.lstGyo[yy-nRowCount+n].lstCell[xx].decCellData;
						m_cGridData.lstGyo[yy+n].lstCell[xx].nCellSelectIndex = m_cGridData.lstGyo[yy-nRowCount+n].lstCell[xx].nCellSelectIndex;
					}
					m_cGridData.lstGyo[yy+n].bSelect = false;
					m_cGridData.lstGyo[yy+n].bDataInput = m_cGridData.lstGyo[yy-nRowCount+n].bDataInput;
					m_cGridData.lstGyo[yy+n].bUsed = m_cGridData.lstGyo[yy-nRowCount+n].bUsed;
					for(i = 0; i < m_cGridData.lstGyo[yy+n].lstFree.Count; i++)
					{
						m_cGridData.lstGyo[yy+n].lstFree[i] = ""; 
					}

					for(i = 0; i < m_cGridData.lstGyo[yy-nRowCount+n].lstFree.Count; i++)
					{
						m_cGridData.lstGyo[yy+n].lstFree[i] = m_cGridData.lstGyo[yy-nRowCount+n].lstFree[i]; 
					}
				}
			}
			// The inserted rows nY to nY+nRowCount-1 are emptied: blank text, decimal 0, combo
			// index -1 and all row flags false.
			for(n = nY; n <= nY + nRowCount-1; n++){
				for(xx = yy1; xx < m_cGridData.nXCount; xx++)
				{
					m_cGridData.setData(xx, n, "");
					m_cGridData.setDispData(xx, n, "");
					m_cGridData.lstGyo[n].lstCell[xx].decCellData = 0;
					m_cGridData.lstGyo[n].lstCell[xx].nCellSelectIndex = -1;
				}
				m_cGridData.lstGyo[n].bDataInput = false;
				m_cGridData.lstGyo[n].bSelect = false;
				m_cGridData.lstGyo[n].bUsed = false;
				for(i = 0; i < m_cGridData.lstGyo[n].lstFree.Count; i++)
				{
					m_cGridData.lstGyo[n].lstFree[i] = ""; 
				}
				for(i = 0; i < m_cGridData.lstGyo[n].lstFree.Count; i++)
				{
					m_cGridData.lstGyo[n].lstFree[i] = ""; 
				}
			}
			m_eScrollInner_Input = eScrollInner.None;
			GridDisp_inner(false);
			m_bRunningFlg = false;
		}

		/// <summary>
		/// Deletes one row at nY, shifting columns 1 onward.
		/// </summary>
		public void DataDeleteY(int nY)
		{
			DataDeleteY_pri(nY, false, 1);
		}

		public void DataDeleteY(int nY, int nRowCount)
		{
			DataDeleteY_pri(nY, false, nRowCount);
		}

		public void DataDeleteY(int nY, bool bHeadDelete)
		{
			DataDeleteY_pri(nY, bHeadDelete, 1);
		}

		public void DataDeleteY(int nY, bool bHeadDelete, int nRowCount)
		{
			DataDeleteY_pri(nY, bHeadDelete, nRowCount);
		}
		/// <summary>
		/// Deletes nRowCount rows starting at nY without changing nYCount: the rows below are
		/// pulled up and the last nRowCount rows are blanked. bHeadDelete includes column 0.
		/// </summary>
		private void DataDeleteY_pri(int nY, bool bHeadDelete, int nRowCount)
		{
			if (!fuc_memoryChk(1, nY)) return;
			int xx, yy, i, n;
			int yy1 = 1;
			if (bHeadDelete) yy1 = 0;
			// The editor's value is stored into its cell, and then every editor control is
			// emptied.
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
				CtrlCheckBox.Checked = false;
				CtrlDate.ValueNumberDateTime = 0;
				CtrlNumber.ValueNumberInt = 0;
				CtrlTextBox.Text = "";
			}
			m_bRunningFlg = true;
			// Rows are pulled up from nRowCount below, top down, so each source row is read before
			// it is overwritten; with nYCount 10, nY 3 and nRowCount 2, yy runs 3, 5 and 7 and
			// copies rows 5 to 9 into rows 3 to 7.
			for(yy = nY; yy < m_cGridData.nYCount - nRowCount; yy+=nRowCount)
			{
				// The bound on n stops reads past the last row; in the traced case, yy 7 copies
				// only row 9 to row 7.
				for(n = 0; n < nRowCount && yy+nRowCount+n < m_cGridData.nYCount; n++)
				{
					for(xx = yy1; xx < m_cGridData.nXCount; xx++)
					{
						m_cGridData.setData(xx, yy+n, m_cGridData.getData(xx, yy+nRowCount+n));
						m_cGridData.setDispData(xx, yy+n, m_cGridData.getDispData(xx, yy+nRowCount+n));
						m_cGridData.lstGyo[yy+n].lstCell[xx].decCellData = m_cGridData.lstGyo[yy+nRowCount+n].lstCell[xx].decCellData;
						m_cGridData.lstGyo[yy+n].lstCell[xx].nCellSelectIndex = m_cGridData.lstGyo[yy+nRowCount+n].lstCell[xx].nCellSelectIndex;
					}
					m_cGridData.lstGyo[yy+n].bSelect = false;
					m_cGridData.lstGyo[yy+n].bDataInput = m_cGridData.lstGyo[yy+nRowCount+n].bDataInput;
					m_cGridData.lstGyo[yy+n].bUsed = m_cGridData.lstGyo[yy+nRowCount+n].bUsed;
					for(i = 0; i < m_cGridData.lstGyo[yy+n].lstFree.Count; i++)
					{
						m_cGridData.lstGyo[yy+n].lstFree[i] = ""; 
					}
					for(i = 0; i < m_cGridData.lstGyo[yy+nRowCount+n].lstFree.Count; i++)
					{
						m_cGridData.lstGyo[yy+n].lstFree[i] = m_cGridData.lstGyo[yy+nRowCount+n].lstFree[i]; 
					}
				}
			}
			// The last nRowCount rows are blanked, for example rows 8 and 9 when nYCount is 10 and
			// nRowCount is 2.
			for(n = m_cGridData.nYCount - nRowCount; n <= m_cGridData.nYCount-1; n++){
				for(xx = yy1; xx < m_cGridData.nXCount; xx++)
				{
					m_cGridData.setData(xx, n, "");
					m_cGridData.setDispData(xx, n, "");
					m_cGridData.lstGyo[n].lstCell[xx].decCellData = 0;
					m_cGridData.lstGyo[n].lstCell[xx].nCellSelectIndex = -1;
				}
				m_cGridData.lstGyo[n].bDataInput = false;
				m_cGridData.lstGyo[n].bSelect = false;
				m_cGridData.lstGyo[n].bUsed = false;
				for(i = 0; i < m_cGridData.lstGyo[n].lstFree.Count; i++)
				{
					m_cGridData.lstGyo[n].lstFree[i] = ""; 
				}
				for(i = 0; i < m_cGridData.lstGyo[n].lstFree.Count; i++)
				{
					m_cGridData.lstGyo[n].lstFree[i] = ""; 
				}
			}
			m_eScrollInner_Input = eScrollInner.None;
			GridDisp_inner(false);
			m_bRunningFlg = false;
		}


		/// <summary>
		/// Validates input cells only in Edit mode and returns true at once in other modes. It
		/// skips Static and Disable cells and cells for which fuc_CheckJointOtherMember is true.
		/// Scanning row by row, it returns false at the first cell that fuc_IsValidate rejects.
		/// </summary>
		public bool IsValidate()
		{
			bool bRet = true;
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
				for(int Y = 1; Y < m_cGridData.nYCount; Y++)
				{
					for (int X = 1; X < m_cGridData.nXCount; X++)
					{
						if ((m_cGridData.getDataStyle(X, Y) != eDataStyle.Static)
						 && (m_cGridData.getDataStyle(X, Y) != eDataStyle.Disable)
						&& (!fuc_CheckJointOtherMember(X, Y)))
						{
							bRet = fuc_IsValidate(X, Y);
							if (!bRet) return bRet;
						}
					}
				}

			}
			else
			{
				return bRet;
			}
			return bRet;
		}

		/// <summary>
		/// Checks column X for repeated values and discards the row number.
		/// </summary>
		public bool IsDuplicate(Int32 X)
		{
			int nY;
			return IsDuplicate(X, out nY);
		}

		/// <summary>
		/// Returns false at the first repeated value in column X and sets nErrY to the later row of
		/// the pair. It returns true, with nErrY 0, when there is no repeat, when the mode is not
		/// default(eSelectMode), or when fuc_CheckJointOtherMember is true for the edit cell.
		/// </summary>
		public bool IsDuplicate(Int32 X, out Int32 nErrY)
		{
			nErrY = 0;
			ArrayList arrayData = new ArrayList();
			GetControlData(m_nEditPosX, m_nEditPosY);
			if ((m_eSelectMode == default(eSelectMode)) && (!fuc_CheckJointOtherMember(m_nEditPosX, m_nEditPosY)))
			{
				int nIndex;
				for(int i = 1; i < m_cGridData.nYCount; i++)
				{
					// Only rows with bUsed are compared, and "0" counts as empty, so empty or zero
					// cells never clash; if rows 2 and 5 both hold "A", the result is false with
					// nErrY 5.
					if (m_cGridData.lstGyo[i].bUsed)
					{
						string strWork = m_cGridData.lstGyo[i].lstCell[X].strCellData;
						if (strWork == "0") strWork = "";
						if (strWork.Length > 0)
						{
							// ArrayList.IndexOf compares with Equals, so strings match only on the
							// exact, case-sensitive value.
							nIndex =  arrayData.IndexOf((string)m_cGridData.lstGyo[i].lstCell[X].strCellData);
							if (nIndex == -1)
							{
								arrayData.Add(m_cGridData.lstGyo[i].lstCell[X].strCellData);
							}
							else
							{
								nErrY = i;
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the used rows to a CSV file the user picks, in Shift_JIS encoding; nothing is
		/// written unless the dialog returns OK.
		/// </summary>
		public void csvMake()
		{
			if (m_eSelectMode == eSelectMode.Edit)
			{
				GetControlData(m_nEditPosX, m_nEditPosY);
			}
			int xx, yy, x1, x2;
			string strOut;
			bool  bFirstFlg;

			SaveFileDialog sfdSaveFileDialog = new SaveFileDialog();
			sfdSaveFileDialog.Title = "CSVファイルの出力先指定";
			sfdSaveFileDialog.Filter = "CSVファイル|*.CSV";

			if( sfdSaveFileDialog.ShowDialog() == DialogResult.OK ){
				System.IO.StreamWriter sw = new System.IO.StreamWriter(sfdSaveFileDialog.FileName, 
					false, System.Text.Encoding.GetEncoding("Shift_JIS"));
				// A header row or column with zero height or width is left out; otherwise row 0
				// and column 0 are written too.
				if (m_cGridData.lstYHeight[0] == 0) x1 = 1; else	x1 = 0;
				if (m_cGridData.lstXWidth[0] == 0) x2 = 1; else	x2 = 0;
				// Row 0 is marked as used so that the header row passes the bUsed filter below.
				m_cGridData.lstGyo[0].bUsed = true;
				for(yy = x1; yy < m_cGridData.nYCount; yy++)
				{
					if (m_cGridData.lstGyo[yy].bUsed)
					{
						bFirstFlg = false;
						strOut = "";
						for(xx = x2; xx < m_cGridData.nXCount; xx++)
						{
							// A comma goes before every column except the first, even for skipped
							// cells, so columns stay aligned. Cells for which
							// fuc_CheckJointOtherMember is true, and styles not handled below,
							// stay empty.
							if (bFirstFlg) strOut = strOut + ",";
							if (!fuc_CheckJointOtherMember(xx, yy))
							{
								if ((m_cGridData.getDataStyle(xx, yy) == eDataStyle.Text) 
									|| (m_cGridData.getDataStyle(xx, yy) == eDataStyle.Static) 
									|| (m_cGridData.getDataStyle(xx, yy) == eDataStyle.Disable))
								{
									// Text values are put in quotes with each quote mark doubled,
									// so a quote mark or a line break stays inside its field.
									strOut = strOut + "\"" + m_cGridData.getData(xx, yy).Replace("\"", "\"\"") + "\"";
								}
								// Numbers are written unquoted as the stored value, while dates
								// use their display text.
								if (m_cGridData.getDataStyle(xx, yy) == eDataStyle.Number)
								{
									strOut = strOut + m_cGridData.getData(xx, yy);
								}
								if (m_cGridData.getDataStyle(xx, yy) == eDataStyle.Date)
								{
									strOut = strOut + m_cGridData.getDispData(xx, yy);
								}
								if (m_cGridData.getDataStyle(xx, yy) == eDataStyle.CheckBox)
								{
									// A check box writes "true" only when its display text is
									// exactly "true"; any other text writes "false".
									if (m_cGridData.getDispData(xx, yy) == "true") strOut = strOut + "true";
									else strOut = strOut + "false";
								}
								if (m_cGridData.getDataStyle(xx, yy) == eDataStyle.CheckBoxDisable)
								{
									if (m_cGridData.getDispData(xx, yy) == "true") strOut = strOut + "true";
									else strOut = strOut + "false";
								}
							}
							bFirstFlg = true;
						}
						sw.WriteLine(strOut);
					}
				}
				sw.Close();
			}
		}

		/// <summary>
		/// Clears the input flag on every row except header row 0.
		/// </summary>
		public void GridInitStartInput()
		{
			for(int i = 1; i < m_cGridData.lstGyo.Count; i++)
			{
				m_cGridData.lstGyo[i].bDataInput = false;
			}
		}

		public void GridCalc_Clear()
		{
			m_cGridData.lstCalc.Clear();
			// With no formulas left, this empties every cell's formula ids.
			GridCalc_CalcStart();
		}
		
		/// <summary>
		/// Compiles strData as the formula for cell X,Y through GridCalc_Compile, but only when
		/// fuc_memoryChk accepts the cell.
		/// </summary>
		public void GridCalc_Set(Int32 X, Int32 Y, string strData)
		{
			if (!fuc_memoryChk(X, Y)) return;
			GridCalc_Compile(X, Y, strData);
		}

		/// <summary>
		/// Rebuilds strCalcId for every data cell as a comma-separated list of the 1-based numbers
		/// of the lstCalc formulas whose entries cover that cell.
		/// </summary>
		public void GridCalc_CalcStart()
		{

			int intGrid;
			int intGyo, intField1, intField2, intSyuugou, intSyuugou1, intSyuugou2, xx, yy;
			// All old ids are cleared first, so the lists reflect only the current lstCalc.
			for(yy = 1; yy < m_cGridData.nYCount; yy++)
			{
				for(xx = 1; xx < m_cGridData.nXCount; xx++)
				{
					m_cGridData.lstGyo[yy].lstCell[xx].strCalcId = "";
				}
			}
			for(intGrid = 0; intGrid < m_cGridData.lstCalc.Count; intGrid++)
			{
				// Formula index 0 is written as "1", index 1 as "2", and so on.
				intSyuugou = intGrid + 1;
				for(intGyo = 0; intGyo < m_cGridData.lstCalc[intGrid].lst_nCalcSubData.Count; intGyo++)
				{
					// nSw 5 entries without bFreedataUse name a single cell by X1,Y1. An X1 of 0
					// means every data column of row Y1, a Y1 of 0 means every data row of column
					// X1, and both 0 marks nothing.
					if ((m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nSw == 5)
						&& (!m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].bFreedataUse))
					{
						intField1 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcX1;
						intField2 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcY1;
						if ((intField1 > 0) && (intField2 > 0))
						{
							m_cGridData.lstGyo[intField2].lstCell[intField1].strCalcId += intSyuugou.ToString() + ",";
						}
						if ((intField1 == 0) && (intField2 > 0))
						{
							for(xx = 1; xx < m_cGridData.nXCount; xx++)
							{
								m_cGridData.lstGyo[intField2].lstCell[xx].strCalcId += intSyuugou.ToString() + ",";
							}
						}
						if ((intField1 > 0) && (intField2 == 0))
						{
							for(yy = 1; yy < m_cGridData.nYCount; yy++)
							{
								m_cGridData.lstGyo[yy].lstCell[intField1].strCalcId += intSyuugou.ToString() + ",";
							}
						}
					}
					// nSw 6 entries cover an inclusive rectangle: a start of 0 means the first
					// data row or column, and an end of 0 means the last. With 5 columns, formula
					// 2 with X1 0, Y1 3, X2 0 and Y2 3 appends "2," to cells 1 to 4 of row 3.
					if (m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nSw == 6)
					{
						intField1 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcX1;
						intField2 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcY1;
						intSyuugou1 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcX2;
						intSyuugou2 = m_cGridData.lstCalc[intGrid].lst_nCalcSubData[intGyo].nCalcY2;
						if (intField1 == 0) intField1 = 1;
						if (intField2 == 0) intField2 = 1;
						if (intSyuugou1 == 0) intSyuugou1 = m_cGridData.nXCount-1;
						if (intSyuugou2 == 0) intSyuugou2 = m_cGridData.nYCount-1;
						for(yy = intField2; yy <= intSyuugou2; yy++)
						{
							for(xx = intField1; xx <= intSyuugou1; xx++)
							{
								// A formula that covers the same cell more than once appends its
								// number each time.
								m_cGridData.lstGyo[yy].lstCell[xx].strCalcId += intSyuugou.ToString() + ",";
							}
						}
					}
				}
			}
		}
	}
}
