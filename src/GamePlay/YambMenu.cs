/*
 * Adds five items to the menu it is given, in this order: new game, high scores, help, about and
 * exit, with texts taken from resources. Each dialog handler creates its form, shows it modally
 * and disposes it once ShowDialog returns. The object keeps no state of its own; its handlers stay
 * reachable through the delegates held by the menu items.
 */
using System;
using System.Windows.Forms;
using Yamb.Properties;
using Yamb.Dialog;
using Yamb.LocalScore;

namespace Yamb.GamePlay {
    public class YambMenu {
        /// <summary>
        /// The items are added after any items the menu already has.
        /// </summary>
        public YambMenu(Menu menu) {
            MenuItem cmdNewGame = new MenuItem();
            cmdNewGame.Text = Resources.Menu_NewGame;
            cmdNewGame.Click += new EventHandler(cmdNewGame_Click);
            menu.MenuItems.Add(cmdNewGame);

            MenuItem cmdLocalHighScores = new MenuItem();
            cmdLocalHighScores.Text = Resources.Menu_HighScores;
            cmdLocalHighScores.Click += new EventHandler(cmdLocalHighScores_Click);
            menu.MenuItems.Add(cmdLocalHighScores);

            MenuItem cmdHelp = new MenuItem();
            cmdHelp.Text = Resources.Menu_Help;
            cmdHelp.Click += new EventHandler(cmdHelp_Click);
            menu.MenuItems.Add(cmdHelp);

            MenuItem cmdAbout = new MenuItem();
            cmdAbout.Text = Resources.Menu_About;
            cmdAbout.Click += new EventHandler(cmdAbout_Click);
            menu.MenuItems.Add(cmdAbout);

            MenuItem cmdExit = new MenuItem();
            cmdExit.Text = Resources.Menu_Exit;
            cmdExit.Click += new EventHandler(cmdExit_Click);
            menu.MenuItems.Add(cmdExit);
        }

        private void cmdHelp_Click(object sender, EventArgs e) {
            HelpDialog helpForm = new HelpDialog();
            // The size is set before showing, so the help form opens at 600 by 800.
            helpForm.Size = new System.Drawing.Size(600, 800);
            helpForm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            helpForm.Dispose();
        }

        private void cmdAbout_Click(object sender, EventArgs e) {
            AboutDialog aboutForm = new AboutDialog();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }

        private void cmdLocalHighScores_Click(object sender, EventArgs e) {
            // The wait cursor covers only the HighScoreForm constructor and is reset before the
            // dialog appears.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            HighScoreForm highScoreForm = new HighScoreForm();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            highScoreForm.ShowDialog();
            highScoreForm.Dispose();
        }

        private void cmdExit_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        private void cmdNewGame_Click(object sender, EventArgs e) {
            NewGameDialog newForm = new NewGameDialog(false);
            // With no control box the dialog has no title-bar close button, so it has to be closed
            // from its own controls.
            newForm.ControlBox = false;
            newForm.ShowDialog();
            newForm.Dispose();
        }
    }
}
