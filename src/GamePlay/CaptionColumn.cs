/*
 * Builds a column of row captions, one bold black-on-gray field per row title, with the tooltip at
 * the same index.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Yamb.GamePlay
{
    public class CaptionColumn : Panel
    {
        public CaptionColumn()
        {
            for (int i = 0; i < Constants.ROW_TITLES.Length; i++)
            {
                CaptionField caption = new CaptionField(Constants.ROW_TITLES[i]);
                // ROW_TOOLTIPS needs at least as many entries as ROW_TITLES, or this indexing
                // throws.
                caption.Tooltip = Constants.ROW_TOOLTIPS[i];
                // Captions stack without gaps, with index i at i * CELL_HEIGHT.
                caption.Top = i * Constants.CELL_HEIGHT;
                caption.Height = Constants.CELL_HEIGHT;
                caption.Width = Constants.LEFT_CAPTION_CELL_WIDTH;
                caption.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
                caption.ForeColor = Color.Black;
                caption.BackColor = Color.Gray;
                Controls.Add(caption);
            }

        }
    }
}
