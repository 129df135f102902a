/*
 * Maps grid cell indices to pixel positions and back, and moves the edit and selection positions
 * in response to scroll commands. Geometry comes from the per-row and per-column sizes in
 * m_cGridData, laid out in this order: an optional header row and column at index 0, counted only
 * when their size is positive; then the fixed frame rows and columns 1..nFrameFixedY/X; then the
 * scrolling range that starts at m_rectXY_Full.X/Y and whose Width/Height hold the last usable
 * index rather than a size. Each column's extra pixels (line width plus its own left and right
 * margins) are recomputed into the shared field m_sizeCellPlus.Width inside the column loops, so
 * after such a loop that field holds the value for the last column visited, while rows all use the
 * same m_sizeCellPlus.Height. The hit tests and the cell-rectangle method need m_rectXY_Full and
 * m_rectXY_Disp to be set up first; an X of -1 in m_rectXY_Full makes them return early.
 */
namespace DorvoZa.Control
{
    using DorvoZa;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    public partial class FcGrid : UserControl
    {
        /// <summary>
        /// Finds where the scrolling rows should start so that scrolling down to nTargetY still
        /// fills the display; nStartY receives one less than the first scrolling row to show, and
        /// the result is always true. If the rows from nTargetY to the end overflow
        /// m_rectPX_Disp.Height, nTargetY itself can be the top row; otherwise the view is anchored
        /// to the last row.
        /// </summary>
        private bool fuc_DownRollUp_AfterY(out int nStartY, int nTargetY)
        {
            int num;
            int num2;

            // The running height starts with the header row only when it has a positive height,
            // then adds the fixed frame rows 1..nFrameFixedY, which take screen space whatever the
            // scroll position.
            num = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                num = this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            for (num2 = 1; num2 <= this.m_cGridData.nFrameFixedY; num2++)
            {
                num += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
            }
            for (num2 = nTargetY; num2 < this.m_cGridData.nYCount; num2++)
            {
                num += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                // The first row that pushes the sum past the display height proves the view is
                // full with nTargetY on top, so the start is nTargetY - 1.
                if (this.m_rectPX_Disp.Height < num)
                {
                    nStartY = nTargetY - 1;
                    return true;
                }
            }
            // Not enough rows below nTargetY, so measure again from the last row upward. Example:
            // display 70, no header or fixed rows, rows 1..5 each 20 pixels including the extra;
            // from nTargetY 3 the forward sum is 60 and fits, and going up the sum is 20, 40, 60,
            // then 80 at row 2, so nStartY = 2 and rows 3..5 fill the view.
            nTargetY = this.m_cGridData.nYCount - 1;
            num = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                num = this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            for (num2 = 1; num2 <= this.m_cGridData.nFrameFixedY; num2++)
            {
                num += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
            }
            // The upward walk stops before the fixed rows, since their heights are already in the
            // starting sum.
            for (num2 = nTargetY; num2 >= (1 + this.m_cGridData.nFrameFixedY); num2--)
            {
                num += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                if (this.m_rectPX_Disp.Height < num)
                {
                    nStartY = num2;
                    return true;
                }
            }
            // All scrolling rows fit together with the header and fixed rows, so there is no
            // scroll offset.
            nStartY = 0;
            return true;
        }

        /// <summary>
        /// Total pixel width of columns nStartX..nEndX inclusive, each counted as its width plus
        /// line width plus its own left and right margins; an empty range (nEndX below nStartX)
        /// gives 0. Example: two columns of 50 with line width 1 and margins 2 and 2 give 55 + 55 =
        /// 110. When at least one column is summed, m_sizeCellPlus.Width is left holding the extra
        /// of column nEndX.
        /// </summary>
        private int fuc_GetPX_Width(int nStartX, int nEndX)
        {
            int num;
            int num2;
            num = 0;
            num2 = 0;
            for (num2 = nStartX; num2 <= nEndX; num2++)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[num2]) + this.m_cGridData.lstMarginRight[num2];
                num += this.m_cGridData.lstXWidth[num2] + this.m_sizeCellPlus.Width;
            }
            return num;
        }

        /// <summary>
        /// Total pixel height of rows nStartY..nEndY inclusive; unlike the width, the per-row extra
        /// is the shared m_sizeCellPlus.Height, so the result depends on that field already being
        /// set. An empty range gives 0.
        /// </summary>
        private int fuc_GetPX_Height(int nStartY, int nEndY)
        {
            int num;
            int num2;
            num = 0;
            num2 = 0;
            for (num2 = nStartY; num2 <= nEndY; num2++)
            {
                num += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
            }
            return num;
        }

        /// <summary>
        /// Computes the on-screen rectangle of the cell at data row nYData and column nXData,
        /// relative to the grid's drawing area. Returns false with an empty rectangle when the
        /// ranges are not set up, when an index is past the last usable index, or when the cell
        /// lies before the scroll origin and is not a fixed frame row or column; a cell lying
        /// beyond the right or bottom edge of the display still gets a rectangle.
        /// </summary>
        private bool fuc_GetPosXY_to_CellRect(int nYData, int nXData, out Rectangle rectCell)
        {
            int num;
            int num2;
            Rectangle rectangle;
            Rectangle rectangle2;
            Size size;

            num = 0;
            num2 = 0;
            rectCell = new Rectangle();
            if (this.m_rectXY_Full.X == -1)
            {
                return false;
            }
            // m_rectXY_Full.Width and Height are the last usable indices, so an index equal to
            // them is still accepted.
            if (this.m_rectXY_Full.Width < nXData)
            {
                return false;
            }
            if (this.m_rectXY_Full.Height < nYData)
            {
                return false;
            }
            // A column before the scroll origin has a rectangle only if it is one of the fixed
            // frame columns 1..nFrameFixedX; index 0 is rejected here whenever it lies before the
            // origin.
            if (this.m_rectXY_Full.X > nXData)
            {
                if (this.m_cGridData.nFrameFixedX == 0)
                {
                    return false;
                }
                if ((nXData < 1) || (nXData > this.m_cGridData.nFrameFixedX))
                {
                    return false;
                }
            }
            // Same rule for rows, checked against the fixed frame rows.
            if (this.m_rectXY_Full.Y > nYData)
            {
                if (this.m_cGridData.nFrameFixedY == 0)
                {
                    return false;
                }
                if ((nYData < 1) || (nYData > this.m_cGridData.nFrameFixedY))
                {
                    return false;
                }
            }
            rectCell.X = 0;
            if (this.m_cGridData.lstXWidth[0] > 0)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[0]) + this.m_cGridData.lstMarginRight[0];
                rectCell.X += this.m_cGridData.lstXWidth[0] + this.m_sizeCellPlus.Width;
            }
            for (num = 1; num <= this.m_cGridData.nFrameFixedX; num++)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[num]) + this.m_cGridData.lstMarginRight[num];
                if (num < nXData)
                {
                    rectCell.X += this.m_cGridData.lstXWidth[num] + this.m_sizeCellPlus.Width;
                }
            }
            // When nXData lies before the origin, as a fixed column does, this loop does not run.
            for (num = this.m_rectXY_Full.X; num < nXData; num++)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[num]) + this.m_cGridData.lstMarginRight[num];
                rectCell.X += this.m_cGridData.lstXWidth[num] + this.m_sizeCellPlus.Width;
            }
            // Width is the column's content width plus its margins plus one pixel; the line width,
            // which is part of each step used for X, is not included.
            rectCell.Width = ((this.m_cGridData.lstXWidth[nXData] + this.m_cGridData.lstMarginLeft[nXData]) + this.m_cGridData.lstMarginRight[nXData]) + 1;
            rectCell.Y = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                rectCell.Y += this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            for (num2 = 1; num2 <= this.m_cGridData.nFrameFixedY; num2++)
            {
                if (num2 < nYData)
                {
                    rectCell.Y += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                }
            }
            for (num2 = this.m_rectXY_Full.Y; num2 < nYData; num2++)
            {
                rectCell.Y += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
            }
            // Row height uses the grid-wide pdMargin top and bottom rather than per-row values,
            // plus one pixel.
            rectCell.Height = ((this.m_cGridData.lstYHeight[nYData] + this.m_cGridData.pdMargin.Top) + this.m_cGridData.pdMargin.Bottom) + 1;
            // A cell in a joined group (nJointGroupNo above zero) takes the position and size that
            // fuc_GetJointRect reports for the whole group; if that call returns false the
            // single-cell rectangle is kept and the method still returns true.
            if (this.m_cGridData.lstGyo[nYData].lstCell[nXData].nJointGroupNo > 0)
            {
                if (this.fuc_GetJointRect(out rectangle, out rectangle2, out size, nXData, nYData))
                {
                    rectCell.X = rectangle2.X;
                    rectCell.Y = rectangle2.Y;

                    rectCell.Width = size.Width;
                    rectCell.Height = size.Height;
                }
            }
            return true;
        }

        /// <summary>
        /// Hit-tests a mouse point, returning the cell index in ptPos, its rectangle in rectCell
        /// and an eMousePoint telling where the point fell. Points over the header column, right of
        /// or below the display area, or in a grid that has only the header row or column give
        /// OutSide with empty outputs.
        /// </summary>
        private eMousePoint fuc_GetMouseDown_to_CellRect(Point pointMouse, out Rectangle rectCell, out Point ptPos)
        {

            rectCell = new Rectangle();
            ptPos = new Point();

            // A count of 1 means only index 0 exists, so there is no data cell to hit.
            if (((this.m_cGridData.nXCount == 1) || (this.m_cGridData.nYCount == 1)) || (this.m_cGridData.lstXWidth.Count == 0))
            {
                return eMousePoint.OutSide;
            }
            int num;
            int num2;
            int num3;
            Point point;
            int nJoinGroup;
            Rectangle rectangle;
            Rectangle rectangle2;
            Size size;
            point = new Point();
            rectCell.X = 0;
            rectCell.Y = 0;
            rectCell.Width = 0;
            rectCell.Height = 0;
            if (this.m_rectXY_Full.X == -1)
            {
                return eMousePoint.OutSide;
            }
            // Points at or left of the header column's width are rejected here;
            // fuc_GetMouseDown_to_CellRect2 accepts them instead.
            if ((pointMouse.X <= this.m_cGridData.lstXWidth[0]) || (pointMouse.X > this.m_rectPX_Disp.Width))
            {
                return eMousePoint.OutSide;
            }
            if (pointMouse.Y > this.m_rectPX_Disp.Height)
            {
                return eMousePoint.OutSide;
            }
            point.Y = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                point.Y = this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            // Rows are scanned in screen order: from row 1 through the fixed rows when there are
            // any, otherwise straight from the scroll origin m_rectXY_Full.Y.
            num = this.m_rectXY_Full.Y;
            if (this.m_cGridData.nFrameFixedY > 0)
            {
                num = 1;
            }

            // Each pass records the candidate row and its rectangle before advancing the running
            // bottom edge, so on break ptPos.Y and rectCell describe the row under the pointer. A
            // point inside the header row matches the first scanned row, because the running edge
            // already starts below the header. If the point is below every row, the loop ends with
            // num2 one past m_rectXY_Full.Height and ptPos.Y on the last row.
            for (num2 = num; num2 <= this.m_rectXY_Full.Height; num2++)
            {
                ptPos.Y = num2;
                rectCell.Y = point.Y;
                rectCell.Height = ((this.m_cGridData.lstYHeight[num2] + this.m_cGridData.pdMargin.Top) + this.m_cGridData.pdMargin.Bottom) + 1;
                point.Y += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                if (pointMouse.Y < point.Y)
                {
                    break;
                }
                // After the last fixed row the index jumps to the scroll origin: setting num2 to
                // m_rectXY_Full.Y - 1 lets the loop increment land on it, skipping rows scrolled
                // out of view. Example: 2 fixed rows and origin 10 scan rows 1, 2, 10, 11 and so
                // on.
                if (num2 == this.m_cGridData.nFrameFixedY)
                {
                    num2 = this.m_rectXY_Full.Y - 1;
                }
            }
            // The column scan mirrors the row scan but recomputes m_sizeCellPlus.Width for each
            // column, since the extra depends on that column's margins; rectCell.Width here uses
            // pdMargin left and right rather than the per-column margins.
            point.X = 0;
            if (this.m_cGridData.lstXWidth[0] > 0)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[0]) + this.m_cGridData.lstMarginRight[0];
                point.X = this.m_cGridData.lstXWidth[0] + this.m_sizeCellPlus.Width;
            }
            num = this.m_rectXY_Full.X;
            if (this.m_cGridData.nFrameFixedX > 0)
            {
                num = 1;
            }
            for (num3 = num; num3 <= this.m_rectXY_Full.Width; num3++)
            {
                ptPos.X = num3;
                rectCell.X = point.X;
                rectCell.Width = ((this.m_cGridData.lstXWidth[num3] + this.m_cGridData.pdMargin.Left) + this.m_cGridData.pdMargin.Right) + 1;
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[num3]) + this.m_cGridData.lstMarginRight[num3];
                point.X += this.m_cGridData.lstXWidth[num3] + this.m_sizeCellPlus.Width;
                if (pointMouse.X < point.X)
                {
                    break;
                }
                if (num3 == this.m_cGridData.nFrameFixedX)
                {
                    num3 = this.m_rectXY_Full.X - 1;
                }
            }
            // A hit on a joined cell reports the whole group: the rectangle from fuc_GetJointRect,
            // and ptPos moved to the group's top-left cell in lstJoinGroup, whose entries are
            // found by group number minus one. This check runs before the overrun checks, so when
            // a scan ran off the end it applies to the last scanned cell.
            if (this.m_cGridData.lstGyo[ptPos.Y].lstCell[ptPos.X].nJointGroupNo > 0)
            {
                nJoinGroup = this.m_cGridData.lstGyo[ptPos.Y].lstCell[ptPos.X].nJointGroupNo;
                if (this.fuc_GetJointRect(out rectangle, out rectangle2, out size, ptPos.X, ptPos.Y))
                {
                    rectCell.X = rectangle2.X;
                    rectCell.Y = rectangle2.Y;
                    rectCell.Width = size.Width;
                    rectCell.Height = size.Height;
                    ptPos.X = this.m_cGridData.lstJoinGroup[nJoinGroup - 1].Left;
                    ptPos.Y = this.m_cGridData.lstJoinGroup[nJoinGroup - 1].Top;
                    return eMousePoint.Join;
                }
            }
            // The loop counters end one past the last index only when the point lay beyond every
            // cell. Horizontal results are checked first, so a point off in both directions
            // reports the horizontal one.
            if (num3 > this.m_rectXY_Full.Width)
            {
                return eMousePoint.RightOut;
            }
            if (num2 > this.m_rectXY_Full.Height)
            {
                return eMousePoint.BottomOut;
            }
            // Columns left of the displayed range count as outside unless they are fixed frame
            // columns.
            if (ptPos.X < this.m_rectXY_Disp.X)
            {
                if (this.m_cGridData.nFrameFixedX == 0)
                {
                    return eMousePoint.LeftOut;
                }
                if ((ptPos.X < 1) || (ptPos.X > this.m_cGridData.nFrameFixedX))
                {
                    return eMousePoint.LeftOut;
                }
            }
            // Past the last displayed column the result is RightPart when the point is on the very
            // last column of the grid, otherwise RightOut; the row checks below follow the same
            // pattern with TopOut, BottomPart and BottomOut.
            if (ptPos.X > this.m_rectXY_Disp.Width)
            {
                if (ptPos.X == this.m_rectXY_Full.Width)
                {
                    return eMousePoint.RightPart;
                }

                return eMousePoint.RightOut;
            }
            if (ptPos.Y < this.m_rectXY_Disp.Y)
            {
                if (this.m_cGridData.nFrameFixedY == 0)
                {
                    return eMousePoint.TopOut;
                }
                if ((ptPos.Y < 1) || (ptPos.Y > this.m_cGridData.nFrameFixedY))
                {
                    return eMousePoint.TopOut;
                }
            }
            if (ptPos.Y > this.m_rectXY_Disp.Height)
            {
                if (ptPos.Y == this.m_rectXY_Full.Height)
                {
                    return eMousePoint.BottomPart;
                }

                return eMousePoint.BottomOut;
            }
            return eMousePoint.OK;
        }

        /// <summary>
        /// Same hit test as fuc_GetMouseDown_to_CellRect, except that points over the header column
        /// are not rejected, and an OK result reports index 0 for a point over the header column or
        /// header row.
        /// </summary>
        private eMousePoint fuc_GetMouseDown_to_CellRect2(Point pointMouse, out Rectangle rectCell, out Point ptPos)
        {
            rectCell =new Rectangle();
            ptPos = new Point();

            if (((this.m_cGridData.nXCount == 1) || (this.m_cGridData.nYCount == 1)) || (this.m_cGridData.lstXWidth.Count == 0))
            {
                return eMousePoint.OutSide;
            }
            int num;
            int num2;
            int num3;
            Point point;
            int nJoinGroup;
            Rectangle rectangle;
            Rectangle rectangle2;
            Size size;

            point = new Point();

            rectCell.X = 0;
            rectCell.Y = 0;
            rectCell.Width = 0;
            rectCell.Height = 0;
            if (this.m_rectXY_Full.X == -1)
            {
                return eMousePoint.OutSide;
            }
            if (pointMouse.X > this.m_rectPX_Disp.Width)
            {
                return eMousePoint.OutSide;
            }
            if (pointMouse.Y > this.m_rectPX_Disp.Height)
            {
                return eMousePoint.OutSide;
            }
            point.Y = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                point.Y = this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            num = this.m_rectXY_Full.Y;
            if (this.m_cGridData.nFrameFixedY > 0)
            {
                num = 1;
            }
            for (num2 = num; num2 <= this.m_rectXY_Full.Height; num2++)
            {
                ptPos.Y = num2;
                rectCell.Y = point.Y;
                rectCell.Height = ((this.m_cGridData.lstYHeight[num2] + this.m_cGridData.pdMargin.Top) + this.m_cGridData.pdMargin.Bottom) + 1;
                point.Y += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                if (pointMouse.Y < point.Y)
                {
                    break;
                }
                if (num2 == this.m_cGridData.nFrameFixedY)
                {
                    num2 = this.m_rectXY_Full.Y - 1;
                }
            }
            point.X = 0;
            if (this.m_cGridData.lstXWidth[0] > 0)
            {
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[0]) + this.m_cGridData.lstMarginRight[0];
                point.X = this.m_cGridData.lstXWidth[0] + this.m_sizeCellPlus.Width;
            }
            num = this.m_rectXY_Full.X;
            if (this.m_cGridData.nFrameFixedX > 0)
            {
                num = 1;
            }
            for (num3 = num; num3 <= this.m_rectXY_Full.Width; num3++)
            {
                ptPos.X = num3;
                rectCell.X = point.X;
                rectCell.Width = ((this.m_cGridData.lstXWidth[num3] + this.m_cGridData.pdMargin.Left) + this.m_cGridData.pdMargin.Right) + 1;
                this.m_sizeCellPlus.Width = (this.m_cGridData.nLineWidth + this.m_cGridData.lstMarginLeft[num3]) + this.m_cGridData.lstMarginRight[num3];
                point.X += this.m_cGridData.lstXWidth[num3] + this.m_sizeCellPlus.Width;
                if (pointMouse.X < point.X)
                {
                    break;
                }
                if (num3 == this.m_cGridData.nFrameFixedX)
                {
                    num3 = this.m_rectXY_Full.X - 1;
                }
            }
            if (this.m_cGridData.lstGyo[ptPos.Y].lstCell[ptPos.X].nJointGroupNo > 0)
            {
                nJoinGroup = this.m_cGridData.lstGyo[ptPos.Y].lstCell[ptPos.X].nJointGroupNo;
                if (this.fuc_GetJointRect(out rectangle, out rectangle2, out size, ptPos.X, ptPos.Y))
                {
                    rectCell.X = rectangle2.X;
                    rectCell.Y = rectangle2.Y;
                    rectCell.Width = size.Width;
                    rectCell.Height = size.Height;
                    ptPos.X = this.m_cGridData.lstJoinGroup[nJoinGroup - 1].Left;
                    ptPos.Y = this.m_cGridData.lstJoinGroup[nJoinGroup - 1].Top;
                    return eMousePoint.Join;
                }
            }
            if (num3 > this.m_rectXY_Full.Width)
            {
                return eMousePoint.RightOut;
            }
            if (num2 > this.m_rectXY_Full.Height)
            {
                return eMousePoint.BottomOut;
            }
            if (ptPos.X < this.m_rectXY_Disp.X)
            {
                if (this.m_cGridData.nFrameFixedX == 0)
                {
                    return eMousePoint.LeftOut;
                }
                if ((ptPos.X < 1) || (ptPos.X > this.m_cGridData.nFrameFixedX))
                {
                    return eMousePoint.LeftOut;
                }
            }
            if (ptPos.X > this.m_rectXY_Disp.Width)
            {
                if (ptPos.X == this.m_rectXY_Full.Width)
                {
                    return eMousePoint.RightPart;
                }

                return eMousePoint.RightOut;
            }
            if (ptPos.Y < this.m_rectXY_Disp.Y)
            {
                if (this.m_cGridData.nFrameFixedY == 0)
                {
                    return eMousePoint.TopOut;
                }
                if ((ptPos.Y < 1) || (ptPos.Y > this.m_cGridData.nFrameFixedY))
                {
                    return eMousePoint.TopOut;
                }
            }
            if (ptPos.Y > this.m_rectXY_Disp.Height)
            {
                if (ptPos.Y == this.m_rectXY_Full.Height)
                {
                    return eMousePoint.BottomPart;
                }

                return eMousePoint.BottomOut;
            }
            // The scans do not start at the header, so the header is detected here from the raw
            // pointer position; rectCell keeps the rectangle of the first scanned row or column.
            // This is reached only when no earlier return was taken.
            if (pointMouse.X <= this.m_cGridData.lstXWidth[0])
            {
                ptPos.X = 0;
            }

            if (pointMouse.Y <= this.m_cGridData.lstYHeight[0])
            {
                ptPos.Y = 0;
            }

            return eMousePoint.OK;
        }


        /// <summary>
        /// Row-only hit test for row selection: returns OK with the row in nSelectY when the point
        /// falls on a scrolling row, and OutSide for points over the header row or column, outside
        /// the display, on a fixed frame row, or before the ranges are set.
        /// </summary>
        private eMousePoint fuc_GetMouseDown_to_SelectY(Point pointMouse, out int nSelectY)
        {
            int num;
            int num2;
            Point point;

            point = new Point();
            nSelectY = 0;
            if (this.m_rectXY_Full.X == -1)
            {
                return eMousePoint.OutSide;
            }
            if ((pointMouse.X <= this.m_cGridData.lstXWidth[0]) || (pointMouse.X > this.m_rectPX_Disp.Width))
            {
                return eMousePoint.OutSide;
            }
            if (((pointMouse.Y <= this.m_cGridData.lstYHeight[0]) || (pointMouse.Y > this.m_rectPX_Disp.Height)))
            {
                return eMousePoint.OutSide;
            }
            point.Y = 0;
            if (this.m_cGridData.lstYHeight[0] > 0)
            {
                point.Y = this.m_cGridData.lstYHeight[0] + this.m_sizeCellPlus.Height;
            }
            num = this.m_rectXY_Full.Y;
            if (this.m_cGridData.nFrameFixedY > 0)
            {
                num = 1;
            }
            // Unlike the cell hit tests, the scan is bounded by nYCount rather than
            // m_rectXY_Full.Height, and a point below the last row leaves nSelectY at nYCount - 1,
            // which is still reported as OK.
            for (num2 = num; num2 < this.m_cGridData.nYCount; num2++)
            {
                nSelectY = num2;
                point.Y += this.m_cGridData.lstYHeight[num2] + this.m_sizeCellPlus.Height;
                if (pointMouse.Y < point.Y)
                {
                    break;
                }
                if (num2 == this.m_cGridData.nFrameFixedY)
                {
                    num2 = this.m_rectXY_Full.Y - 1;
                }
            }
            // Fixed frame rows cannot be selected. Example: with nFrameFixedY 2, a point on row 2
            // gives OutSide and one on row 3 gives OK.
            if ((this.m_cGridData.nFrameFixedY < nSelectY))
            {
                return eMousePoint.OK;
            }
            return eMousePoint.OutSide;
        }

        /// <summary>
        /// Moves the edit cursor (m_nEditPosX, m_nEditPosY) for one scroll command, working on
        /// local copies and storing them at the end. Arrow commands step by one within the usable
        /// range, page commands jump to an edge of the displayed range and move the scroll bar,
        /// Enter follows m_eEnterScroll, and drag, drop, Direct and TopLeft read their target from
        /// m_nScrollBarPos, m_nDirectPosX/Y and m_nTopLeftX/Y.
        /// </summary>
        private void fuc_TextboxScroll(eScrollInner nScroll)
        {
            int num;
            int num2;
            Rectangle rectangle;
            if (nScroll == eScrollInner.None)
            {
                return;
            }
            num = this.m_nEditPosX;
            num2 = this.m_nEditPosY;
            // With fixed columns the cursor may step left into them, down to column 1; without, it
            // stops at the scroll origin m_rectXY_Full.X.
            if (nScroll == eScrollInner.Left)
            {
                if (this.m_cGridData.nFrameFixedX > 0)
                {
                    if (1 < num)
                    {
                        num--;
                    }
                }
                else if (this.m_rectXY_Full.X < num)
                {
                    num--;
                }
            }
            if (nScroll == eScrollInner.Right)
            {
                if (this.m_rectXY_Full.Width > num)
                {
                    num++;
                }
            }
            // The Up step stops at m_rectXY_Full.Y and does not enter fixed rows, unlike the Left
            // step.
            if (nScroll == eScrollInner.Up)
            {
                if (this.m_rectXY_Full.Y < num2)
                {
                    num2--;
                }
            }
            if (nScroll == eScrollInner.Down)
            {
                if (this.m_rectXY_Full.Height > num2)
                {
                    num2++;
                }
            }
            // The scroll bar value is the row index minus 1 minus the fixed row count, the inverse
            // of the drag mapping further down. Example: Disp.Y 12 with 2 fixed rows sets 9. The
            // vertical page moves leave the scroll bar alone while m_bDragOn is set.
            if (nScroll == eScrollInner.UpPage)
            {
                num2 = this.m_rectXY_Disp.Y;
                if (!this.m_bDragOn)
                {
                    this.SetScrollBarValueY((this.m_rectXY_Disp.Y - 1) - this.m_cGridData.nFrameFixedY);
                }
            }
            else if (nScroll == eScrollInner.DownPage)
            {
                num2 = this.m_rectXY_Disp.Height;
                if (!this.m_bDragOn)
                {
                    this.SetScrollBarValueY((this.m_rectXY_Disp.Height - 1) - this.m_cGridData.nFrameFixedY);
                }
            }
            else if (nScroll == eScrollInner.LeftPage)
            {
                num = this.m_rectXY_Disp.X;
                this.SetScrollBarValueX((this.m_rectXY_Disp.X - 1) - this.m_cGridData.nFrameFixedX);
            }
            else if (nScroll == eScrollInner.RightPage)
            {
                num = this.m_rectXY_Disp.Width;
                this.SetScrollBarValueX((this.m_rectXY_Disp.Width - 1) - this.m_cGridData.nFrameFixedX);
            }
            if (nScroll == eScrollInner.Enter)
            {
                // Auto moves right along the row and, at the last column, wraps to column 1 of the
                // next row; at the last cell of the grid nothing moves.
                if (this.m_eEnterScroll == eEnterScroll_inner.Auto)
                {
                    if (this.m_rectXY_Full.Width > num)
                    {
                        num++;
                    }
                    else if (this.m_rectXY_Full.Height > num2)
                    {
                        num2++;
                        num = 1;
                    }
                }
                // Up and Left reset only a negative result, to 1; Down, Right and DownReturn clamp
                // at the last usable index.
                if (this.m_eEnterScroll == eEnterScroll_inner.Up)
                {
                    num2--;
                    if (num2 < 0)
                    {
                        num2 = 1;
                    }
                }
                if (this.m_eEnterScroll == eEnterScroll_inner.Down)
                {
                    num2++;
                    if (this.m_rectXY_Full.Height < num2)
                    {
                        num2 = this.m_rectXY_Full.Height;
                    }
                }
                if (this.m_eEnterScroll == eEnterScroll_inner.Left)
                {
                    num--;
                    if (num < 0)
                    {
                        num = 1;
                    }
                }
                if (this.m_eEnterScroll == eEnterScroll_inner.Right)
                {
                    num++;
                    if (this.m_rectXY_Full.Width < num)
                    {
                        num = this.m_rectXY_Full.Width;
                    }
                }
                if (this.m_eEnterScroll == eEnterScroll_inner.DownReturn)
                {
                    num = 1;
                    num2++;
                    if (this.m_rectXY_Full.Height < num2)
                    {
                        num2 = this.m_rectXY_Full.Height;
                    }
                }
                // SetXY jumps to m_nEnterScrollX/Y; a negative value is replaced by 1.
                if (this.m_eEnterScroll == eEnterScroll_inner.SetXY)
                {
                    num = this.m_nEnterScrollX;
                    if (num < 0)
                    {
                        num = 1;
                    }
                    num2 = this.m_nEnterScrollY;
                    if (num2 < 0)
                    {
                        num2 = 1;
                    }
                }
            }
            // Drag or drop of the vertical scroll bar maps its position back to a row: position 0
            // with 2 fixed rows gives row 3, the first scrolling row.
            if ((nScroll == eScrollInner.vDrag) || (nScroll == eScrollInner.vDrop))
            {
                num2 = (this.m_nScrollBarPos + 1) + this.m_cGridData.nFrameFixedY;
                if (num2 < 0)
                {
                    num2 = 1 + this.m_cGridData.nFrameFixedY;
                }
            }
            // Horizontal drag uses the same mapping against the fixed columns.
            if ((nScroll == eScrollInner.hDrag) || (nScroll == eScrollInner.hDrop))
            {
                num = (this.m_nScrollBarPos + 1) + this.m_cGridData.nFrameFixedX;
                if (num < 0)
                {
                    num = 1 + this.m_cGridData.nFrameFixedX;
                }
            }
            // Direct and TopLeft replace only negative values with 1; no upper bound is applied
            // here.
            if (nScroll == eScrollInner.Direct)
            {
                num = this.m_nDirectPosX;
                if (num < 0)
                {
                    num = 1;
                }
                num2 = this.m_nDirectPosY;
                if (num2 < 0)
                {
                    num2 = 1;
                }
            }
            if (nScroll == eScrollInner.TopLeft)
            {
                num = this.m_nTopLeftX;
                if (num < 0)
                {
                    num = 1;
                }
                num2 = this.m_nTopLeftY;
                if (num2 < 0)
                {
                    num2 = 1;
                }
            }
            // A target inside a joined group moves to the group's top-left cell from lstJoinGroup,
            // provided both of its coordinates are positive.
            if (this.m_cGridData.lstGyo[num2].lstCell[num].nJointGroupNo > 0)
            {
                rectangle = this.m_cGridData.lstJoinGroup[this.m_cGridData.lstGyo[num2].lstCell[num].nJointGroupNo - 1];
                if ((rectangle.X > 0) && (rectangle.Y > 0))
                {
                    num = rectangle.X;
                    num2 = rectangle.Y;
                }
            }
            // A pending cell-move notification fires only in Edit mode and only when the new
            // position differs from m_nCellMoveX/Y; the flag is cleared first, and the call runs
            // before m_nEditPosX/Y are updated, so during it those fields still hold the previous
            // cell.
            if (this.m_bCellMovingFlg)
            {
                if ((this.m_eSelectMode == eSelectMode.Edit) && ((this.m_nCellMoveY != num2) || (this.m_nCellMoveX != num)))
                {
                    this.m_bCellMovingFlg = false;
                    this.FcGrid_CellMoving_Call();
                }
            }
            this.m_nEditPosX = num;
            this.m_nEditPosY = num2;
        }

        /// <summary>
        /// Moves the selected row m_nSelectPosY for one scroll command; horizontal commands only
        /// reset m_nSelectPosX to the first displayed column m_rectXY_Disp.X. The final row is kept
        /// below the fixed frame, and a pending cell-move notification is raised when the row
        /// changes in Select mode.
        /// </summary>
        private void fuc_SelectScroll(eScrollInner nScroll)
        {
            if (nScroll == eScrollInner.Left)
            {
                this.m_nSelectPosX = this.m_rectXY_Disp.X;
            }
            else if (nScroll == eScrollInner.Right)
            {
                this.m_nSelectPosX = this.m_rectXY_Disp.X;
            }
            else if (nScroll == eScrollInner.LeftPage)
            {
                this.m_nSelectPosX = this.m_rectXY_Disp.X;
            }
            else if (nScroll == eScrollInner.RightPage)
            {
                this.m_nSelectPosX = this.m_rectXY_Disp.X;
            }
            // In Select mode arrows step one row within the usable range, and page commands jump
            // to the first or last displayed row.
            if (this.m_eSelectMode == eSelectMode.Select)
            {
                if (nScroll == eScrollInner.Up)
                {
                    if (this.m_rectXY_Full.Y < this.m_nSelectPosY)
                    {
                        this.m_nSelectPosY--;
                    }
                }
                if (nScroll == eScrollInner.Down)
                {
                    if (this.m_rectXY_Full.Height > this.m_nSelectPosY)
                    {
                        this.m_nSelectPosY++;
                    }
                }
                if (nScroll == eScrollInner.UpPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
                if (nScroll == eScrollInner.DownPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Height;
                }
            }
            // In MultiSelect and Static modes every vertical arrow or page command sets the row to
            // m_rectXY_Disp.Y minus the fixed row count, so the result depends only on where the
            // display is scrolled. Example: Disp.Y 12 with 2 fixed rows gives 10.
            if ((this.m_eSelectMode == eSelectMode.MultiSelect) || (this.m_eSelectMode == eSelectMode.Static))
            {
                if (nScroll == eScrollInner.Up)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y - this.m_cGridData.nFrameFixedY;
                }
                if (nScroll == eScrollInner.Down)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y - this.m_cGridData.nFrameFixedY;
                }
                if (nScroll == eScrollInner.UpPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y - this.m_cGridData.nFrameFixedY;
                }
                if (nScroll == eScrollInner.DownPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y - this.m_cGridData.nFrameFixedY;
                }
            }
            // Vertical drag uses the same scroll-bar-to-row mapping as fuc_TextboxScroll; Direct
            // and TopLeft below copy their row fields, replacing negatives with 0.
            if ((nScroll == eScrollInner.vDrag) || (nScroll == eScrollInner.vDrop))
            {
                this.m_nSelectPosY = (this.m_nScrollBarPos + 1) + this.m_cGridData.nFrameFixedY;
                if (this.m_nSelectPosY < 0)
                {
                    this.m_nSelectPosY = 0;
                }
            }
            if ((nScroll == eScrollInner.hDrag) || (nScroll == eScrollInner.hDrop))
            {
                this.m_nSelectPosX = this.m_rectXY_Disp.X;
            }
            if (nScroll == eScrollInner.Direct)
            {
                this.m_nSelectPosY = this.m_nDirectPosY;
                if (this.m_nSelectPosY < 0)
                {
                    this.m_nSelectPosY = 0;
                }
            }
            if (nScroll == eScrollInner.TopLeft)
            {
                this.m_nSelectPosY = this.m_nTopLeftY;
                if (this.m_nSelectPosY < 0)
                {
                    this.m_nSelectPosY = 0;
                }
            }
            // Rows at or above the last fixed row are replaced by the first scrolling row: with
            // nFrameFixedY 2, a row of 0 becomes 3. This also lifts the 0 substituted above for
            // negative inputs.
            if (!(this.m_cGridData.nFrameFixedY < this.m_nSelectPosY))
            {
                this.m_nSelectPosY = this.m_cGridData.nFrameFixedY + 1;
            }
            // In row Select mode only the row matters: the new selected row is compared with
            // the row of the last cell move.
            if ((this.m_bCellMovingFlg) && (this.m_eSelectMode == eSelectMode.Select) && (this.m_nCellMoveY != this.m_nSelectPosY))
            {
                this.m_bCellMovingFlg = false;
                this.FcGrid_CellMoving_Call();
            }
        }

        /// <summary>
        /// Variant of fuc_SelectScroll in which scroll positions are offset by m_nDB_RecNo. It
        /// changes only m_nSelectPosY, has no fixed-row floor and raises no cell-move notification.
        /// </summary>
        private void fuc_SelectScrollDB(eScrollInner nScroll)
        {
            if (this.m_eSelectMode == eSelectMode.Select)
            {
                if (nScroll == eScrollInner.Up)
                {
                    if (this.m_rectXY_Full.Y < this.m_nSelectPosY)
                    {
                        this.m_nSelectPosY--;
                    }
                }
                if (nScroll == eScrollInner.Down)
                {
                    if (this.m_rectXY_Full.Height > this.m_nSelectPosY)
                    {
                        this.m_nSelectPosY++;
                    }
                }
                if (nScroll == eScrollInner.UpPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
                if (nScroll == eScrollInner.DownPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Height;
                }
            }
            // Here MultiSelect and Static use m_rectXY_Disp.Y directly, without subtracting the
            // fixed rows.
            if ((this.m_eSelectMode == eSelectMode.MultiSelect) || (this.m_eSelectMode == eSelectMode.Static))
            {
                if (nScroll == eScrollInner.Up)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
                if (nScroll == eScrollInner.Down)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
                if (nScroll == eScrollInner.UpPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
                if (nScroll == eScrollInner.DownPage)
                {
                    this.m_nSelectPosY = this.m_rectXY_Disp.Y;
                }
            }
            // Scroll bar position minus m_nDB_RecNo plus 2 gives the row, clamped to 1..nYCount -
            // 1. Example: position 10 with m_nDB_RecNo 9 gives row 3.
            if ((nScroll == eScrollInner.vDrag) || (nScroll == eScrollInner.vDrop))
            {
                this.m_nSelectPosY = (this.m_nScrollBarPos - this.m_nDB_RecNo) + 2;
                if (!(this.m_nSelectPosY > 0))
                {
                    this.m_nSelectPosY = 1;
                }
                if (!(this.m_nSelectPosY < this.m_cGridData.nYCount))
                {
                    this.m_nSelectPosY = this.m_cGridData.nYCount - 1;
                }
            }
            if (nScroll == eScrollInner.Direct)
            {
                // Direct uses the same offset with +1 instead of +2, and only a negative result is
                // replaced by 1.
                this.m_nSelectPosY = (this.m_nDirectPosY - this.m_nDB_RecNo) + 1;
                if (this.m_nSelectPosY < 0)
                {
                    this.m_nSelectPosY = 1;
                }
            }
            if (nScroll == eScrollInner.TopLeft)
            {
                this.m_nSelectPosY = 1;
            }
        }

        /// <summary>
        /// Rebuilds lstFont with exactly three fonts, indices 0 to 2 taken in order from the first,
        /// second and third default name, size and style; the combo box editor gets a regular-style
        /// font built from the first default.
        /// </summary>
        private void fuc_SetFontControl(int nComboHight)
        {
            this.m_cGridData.lstFont.Clear();
            this.m_cGridData.lstFont.Add(new Font(this.m_cGridData.strDefFontName, this.m_cGridData.nDefFontSize, this.m_cGridData.eDefFontStyle));
            this.m_cGridData.lstFont.Add(new Font(this.m_cGridData.strDefFontName2, this.m_cGridData.nDefFontSize2, this.m_cGridData.eDefFontStyle2));
            this.m_cGridData.lstFont.Add(new Font(this.m_cGridData.strDefFontName3, this.m_cGridData.nDefFontSize3, this.m_cGridData.eDefFontStyle3));
            this.CtrlComboBox.Font = new Font(this.m_cGridData.strDefFontName, this.m_cGridData.nDefFontSize, FontStyle.Regular);
        }

        /// <summary>
        /// Bounds check on a data position. Both indices may range from 0 up to but not including the
        /// count.
        /// </summary>
        private bool fuc_memoryChk(int nX, int nY)
        {
            if ((nY >= this.m_cGridData.nYCount) || (nY < 0))
            {
                return false;
            }
            if ((nX >= this.m_cGridData.nXCount) || (nX < 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two-position form: true only when both (nX, nY) and (nX2, nY2) pass the same 0-to-count
        /// range check as the two-argument overload.
        /// </summary>
        private bool fuc_memoryChk(int nX, int nY, int nX2, int nY2)
        {

            if ((nY >= this.m_cGridData.nYCount) || (nY < 0))
            {
                return false;
            }
            if ((nX >= this.m_cGridData.nXCount) || (nX < 0))
            {
                return false;
            }
            if ((nY2 >= this.m_cGridData.nYCount) || (nY2 < 0))
            {
                return false;
            }
            if ((nX2 >= this.m_cGridData.nXCount) || (nX2 < 0))
            {
                return false;
            }
            return true;
        }
    }
}
