/*
 * Builds a read-only window for one saved score. The title shows the name, score and date, and a
 * handler chosen by fromServer reads the score's sheet for the given game type. The sheet is then
 * shown disabled, with its sums worked out.
 */
using System;
using System.Windows.Forms;

using Yamb.GamePlay;
using Yamb.Properties;

namespace Yamb.LocalScore
{
    /// <summary>
    /// Shows the saved sheet of one high score, read-only.
    /// </summary>
    public class SingleScoreForm : Form
    {
        public SingleScoreForm(SimpleScore simpleScore, bool fromServer, string gameType)
        {
            Text = simpleScore.Name + " - " + simpleScore.Score + " - " + string.Format("{0:yyyy-MM-dd}", simpleScore.Date);
            ClientSize = new System.Drawing.Size(240, Constants.COLUMN_HEIGHT);
            AutoScroll = true;

            SingleScoreHandler handler;
            if (fromServer)
                handler = new SingleScoreHttpHandler();
            else
                handler = new SingleScoreFileHandler();
            handler.GameType = gameType;

            try
            {
                // A null sheet leaves the window empty. Any exception from the read is shown as a
                // warning instead, and the constructor still completes without a sheet.
                ScoreTable scoreTable = handler.ReadSingleScore(simpleScore);
                if (scoreTable != null)
                {
                    scoreTable.IsPopup = true;
                    scoreTable.Enabled = false;
                    scoreTable.CalcSums();
                    Controls.Add(scoreTable);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Resources.Error_HighScores_Title, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
