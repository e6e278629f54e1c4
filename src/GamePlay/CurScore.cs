/*
 * Shows one running total in a panel: getCurScore adds the current values of the SumFields
 * attached to it, and CalcSum writes that total in bold. Below it, in a smaller label, CalcSum
 * writes the total as a whole-number percentage of the attached sums' maxima, followed by the sum
 * of their optimistic values. The list is filled from outside, for example by ScoreColumn.Attach.
 * The labels keep the last text written, so CalcSum has to be called again whenever an attached
 * sum changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Yamb.GamePlay
{
    /// <summary>
    /// One display of the table's right panel: the total of the sum fields attached to it, and
    /// below it how much of the filled rows' maximum that is and the best total still reachable.
    /// </summary>
    public class CurScore : Panel
    {
        public readonly List<SumField> SumFields = new List<SumField>();

        private Label lblCurrent = new Label();
        private Label lblPercentage = new Label();
        private ToolTip ctlTooltip = new ToolTip();
        private string tooltip;

        public CurScore()
        {
            lblCurrent.Dock = DockStyle.Fill;
            lblCurrent.ForeColor = Color.Black;
            lblCurrent.Font = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Bold);
            lblPercentage.Dock = DockStyle.Bottom;
            lblPercentage.Height = 12;
            lblPercentage.ForeColor = Color.DimGray;
            lblPercentage.Font = new Font(FontFamily.GenericSansSerif, 6.0f, FontStyle.Regular);
            // lblCurrent is added before lblPercentage. WinForms docks the later-added control
            // first, so the bottom label takes its 12 pixels and the bold total fills the rest.
            Controls.Add(lblCurrent);
            Controls.Add(lblPercentage);
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                ctlTooltip.SetToolTip(lblCurrent, value);
                ctlTooltip.SetToolTip(lblPercentage, value);
            }
        }

        public Font FontCurrent
        {
            get { return lblCurrent.Font; }
            set { lblCurrent.Font = value; }
        }

        public int getCurScore()
        {
            int sum = 0;
            foreach (SumField sumField in SumFields)
                sum += sumField.MyValue ?? 0;
            return sum;
        }

        public void CalcSum()
        {
            int current = getCurScore();
            int max = 0;
            int optimistic = 0;
            foreach (SumField sumField in SumFields)
            {
                max += sumField.MaxValue;
                optimistic += sumField.OptimisticValue;
            }
            lblCurrent.Text = current.ToString();
            // The percentage is integer division, rounded down, and it shows 0% when max is 0
            // because no row is filled yet. For example, current 90 against max 135 gives 9000 /
            // 135 = 66, shown as "66% / " followed by the optimistic total.
            lblPercentage.Text = (max > 0 ? current * 100 / max : 0) + "% / " + optimistic;
        }
    }
}
