/*
 * Paints one cell of a data grid column: it fills the background, then draws the cell's text in
 * dark red when the row's third column equals the current username and in black otherwise. The
 * text is read from the grid itself at the row being painted and the column number given to the
 * constructor, not from the bound data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Yamb.Controls {
    /// <summary>
    /// to highlight my score in grid's High scores table
    /// </summary>
    class HighlightMeTextboxColumn : DataGridTextBoxColumn {
        DataGrid grid;
        int colNo;
        public HighlightMeTextboxColumn(DataGrid grid, int colNo) {
            this.grid = grid;
            this.colNo = colNo;
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager currencyManager, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight) {
            g.FillRectangle(backBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            Font font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
            // Column 2 is compared for every row and whatever column this instance draws, so a
            // whole row changes colour together.
            Brush myForeBrush = new SolidBrush(grid[rowNum, 2].ToString().Equals(Constants.Username) ? 
                Color.DarkRed : Color.Black);

            string textToDraw = null;
            if (this.Format != null) {
                // With Format "N0" the pattern becomes "{0:N0}".
                textToDraw = String.Format("{0:" + this.Format + "}", grid[rowNum, colNo]);
            } else {
                textToDraw = grid[rowNum, colNo].ToString();
            }
            g.DrawString(textToDraw, font, myForeBrush, bounds.X, bounds.Y);
            font.Dispose();
            myForeBrush.Dispose();
        }
    }
}
