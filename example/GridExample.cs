/*
 * Builds a demonstration FcGrid below the date control with six data columns of eight rows under a
 * header row, gives each column one data style, fills it and then shows it.
 */
using System;
using System.Drawing;
using DorvoZa.Control;

namespace Example
{
    public partial class MainForm
    {
        /// <summary>A grid below the date control: one column of each data style, a few rows.</summary>
        private void AddGrid()
        {
            FcGrid grid = new FcGrid();
            grid.Location = new Point(10, 360);
            grid.Size = new Size(620, 220);
            Controls.Add(grid);

            // Each list holds one entry more than its count, one for column 0 or row 0 besides
            // columns 1 to 6 and rows 1 to 8 filled below.
            grid.SetGrid_XCount = 6;
            grid.SetGrid_YCount = 8;
            grid.SetGrid_XWidth = "40,120,90,110,50,100,80";
            grid.SetGrid_YHeight = "24,22,22,22,22,22,22,22,22";
            // GridMake comes after the sizes and before any cell is set.
            grid.GridMake();

            string[] head = { "", "Text", "Number", "Date", "Check", "Combo", "Button" };
            for (int x = 1; x <= 6; x++) grid.SetCell_ValueString(x, 0, head[x]);
            // Pattern 1 holds the three colours, and column 5 refers to it by that number.
            grid.SetComboPattern(1, new[] { "Red", "Green", "Blue" });
            grid.SetCell_DataStyle(1, 1, 1, 8, FcGrid.eDataStyle.Text);
            grid.SetCell_DataStyle(2, 1, 2, 8, FcGrid.eDataStyle.Number);
            grid.SetCell_DataStyle(3, 1, 3, 8, FcGrid.eDataStyle.Date);
            grid.SetCell_DataStyle(4, 1, 4, 8, FcGrid.eDataStyle.CheckBox);
            grid.SetCell_DataStyleCombo(5, 1, 5, 8, 1);
            grid.SetCell_DataStyle(6, 1, 6, 8, FcGrid.eDataStyle.Button);
            for (int y = 1; y <= 8; y++)
            {
                grid.SetCell_ValueString(1, y, "Item " + y);
                grid.SetCell_ValueNumber(2, y, y * 1250);
                grid.SetCell_ValueDatetime(3, y, new DateTime(2024, 3, y));
                grid.SetCell_ValueCheck(4, y, y % 2 == 0);
                // (y - 1) % 3 cycles 0, 1, 2 down the rows, staying within the three entries of
                // pattern 1.
                grid.SetCell_ValueCombo(5, y, (y - 1) % 3);
                grid.SetCell_ValueString(6, y, "Open");
            }
            grid.GridDisp(true);
        }
    }
}
