/*
 * Checks that the first four items of the context menu open, in order, the New Game, high score,
 * help and about dialogs. It also checks that cancelling New Game keeps the running game's sheet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Yamb.Dialog;
using Yamb.GamePlay;
using Yamb.LocalScore;

namespace Yamb.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuOpensItsDialogsAndCancelKeepsTheGame()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                game.Throw(1, 2, 3, 4, 5);
                // The 1 in the Free column's ones row is what must survive the menu.
                game.Write(Constants.COLUMN_FREE, 0);

                ContextMenu menu = new ContextMenu();
                new YambMenu(menu);
                List<string> opened = new List<string>();
                // The timer answers each dialog while it is open: New Game is cancelled through
                // its button, the others are closed, and the timer stops after the fourth.
                Game.WhileModal(() =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
                        f is NewGameDialog || f is HighScoreForm || f is HelpDialog || f is AboutDialog);
                    if (dialog == null) return false;
                    opened.Add(dialog.GetType().Name);
                    if (dialog is NewGameDialog)
                        Game.Get<Button>(dialog, "cmdCancel").PerformClick();
                    else
                        dialog.Close();
                    return opened.Count == 4;
                });
                for (int i = 0; i < 4; i++)
                    menu.MenuItems[i].PerformClick();

                Assert.Equal(new[] { "NewGameDialog", "HighScoreForm", "HelpDialog", "AboutDialog" }, opened);
                // The ones row of Free still reads 1, so cancelling did not start a new sheet.
                Assert.Equal("1", game.Table[Constants.COLUMN_FREE][0].Text);
            }
        }
    }
}
