/*
 * Plays turns on the game form through the Game helper. Throw with values sets the dice, and Throw
 * with no values throws them. Die reaches the private dice buttons, whose clicks hold a die. Write
 * picks a sheet field. Each test clears saved state first, so the high-score file starts empty.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Yamb;
using Yamb.GamePlay;
using Yamb.LocalScore;
using Yamb.Util;

namespace Yamb.Tests
{
    public class TurnTests
    {
        /// <summary>
        /// Returns button i from the dice control's private "dices" array.
        /// </summary>
        private static Button Die(Game game, int i)
        {
            return Game.Get<Button[]>(game.Dice, "dices")[i];
        }

        [Fact]
        public void ATurnThrowsHoldsAndWrites()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                game.Throw(1, 1, 2, 3, 4);
                Assert.Equal(YambForm.CAPTION_SECOND_THROW, game.Button("cmdThrow").Text);
                // Holds the first two dice, so the second throw keeps them at 1.
                Die(game, 0).PerformClick();
                Die(game, 1).PerformClick();
                game.Throw();
                Assert.Equal(YambForm.CAPTION_THIRD_THROW, game.Button("cmdThrow").Text);
                Assert.Equal(1, game.Dice.DiceValues[0]);
                Assert.Equal(1, game.Dice.DiceValues[1]);
                Assert.Equal("1", Die(game, 0).Text);

                // Sets the dice directly before writing. The ones row then scores 1+1+1 = 3, which
                // also becomes the upper sum and the total.
                new[] { 1, 1, 1, 5, 6 }.CopyTo(game.Dice.DiceValues, 0);
                game.Write(0, 0);
                Assert.Equal("3", game.Table[0][0].Text);
                Assert.Equal("3", game.Table[0][Constants.FIELD_SUM_UP].Text);
                Assert.Equal(3, game.Table.Score);
                Assert.Equal(YambForm.CAPTION_FIRST_THROW, game.Button("cmdThrow").Text);
            }
        }

        [Fact]
        public void AssignThenWrite()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                game.Throw(2, 2, 3, 4, 5);
                game.Click("cmdAssign");
                // Assigning row 1 (twos) marks the field "A!" and holds the two 2s.
                game.Write(Constants.COLUMN_ASSIGN, 1);
                Assert.Equal("A!", game.Table[Constants.COLUMN_ASSIGN][1].Text);
                Assert.Equal(new[] { true, true, false, false, false }, Game.Get<bool[]>(game.Dice, "held"));

                game.Throw(2, 2, 2, 4, 5);
                // While a field is assigned, writing elsewhere is refused. The write button puts
                // three 2s = 6 in the assigned field and clears WriteValidation.Assigned.
                game.Write(Constants.COLUMN_FREE, 5);
                Assert.Equal("", game.Table[Constants.COLUMN_FREE][5].Text);
                Assert.True(game.Button("cmdWrite").Visible);
                game.Click("cmdWrite");
                Assert.Equal("6", game.Table[Constants.COLUMN_ASSIGN][1].Text);
                Assert.Null(WriteValidation.Assigned);
            }
        }

        [Fact]
        public void UndoOfAWrittenResultRestoresFieldDiceAndThrows()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                game.Throw(6, 6, 6, 1, 2);
                Die(game, 0).PerformClick();
                game.Throw(6, 6, 6, 6, 2);
                // Four sixes in the sixes row give 24.
                game.Write(Constants.COLUMN_FREE, 5);
                Assert.Equal("24", game.Table[Constants.COLUMN_FREE][5].Text);

                // Undo empties the field and restores the dice, the held first die and the
                // third-throw caption. Writing then goes to row 4, where no fives give 0.
                game.Click("cmdUndo");
                Assert.Equal("", game.Table[Constants.COLUMN_FREE][5].Text);
                Assert.Equal(0, game.Table.Score);
                Assert.Equal(new[] { 6, 6, 6, 6, 2 }, game.Dice.DiceValues);
                Assert.True(Game.Get<bool[]>(game.Dice, "held")[0]);
                Assert.Equal(YambForm.CAPTION_THIRD_THROW, game.Button("cmdThrow").Text);
                game.Write(Constants.COLUMN_FREE, 4);
                Assert.Equal("0", game.Table[Constants.COLUMN_FREE][4].Text);
            }
        }

        [Fact]
        public void HandOnlyRightAfterTheFirstThrow()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad6Dices6Columns", "bob"))
            {
                game.Throw(5, 5, 5, 5, 1, 2);
                // After a second throw the hand column refuses. Writing into free ends the turn.
                game.Throw();
                game.Write(Constants.COLUMN_HAND, 4);
                Assert.Equal("", game.Table[Constants.COLUMN_HAND][4].Text);
                game.Write(Constants.COLUMN_FREE, 0);

                game.Throw(5, 5, 5, 5, 1, 2);
                // Right after the first throw, hand accepts: four fives = 20.
                game.Write(Constants.COLUMN_HAND, 4);
                Assert.Equal("20", game.Table[Constants.COLUMN_HAND][4].Text);
            }
        }

        [Fact]
        public void NewGameDuringATurnStartsWithoutTheOldTurn()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                ContextMenu menu = new ContextMenu();
                // Attaches the game menu to the context menu, whose first item starts a new game
                // answered by the callback.
                new YambMenu(menu);
                System.Action newGame = () =>
                {
                    Game.WhileModal(() => Game.AnswerNewGame("rad5dices4columns", "bob"));
                    menu.MenuItems[0].PerformClick();
                    // A new game started after a write or after an assign leaves assign visible
                    // and undo hidden.
                    Assert.True(game.Button("cmdAssign").Visible);
                    Assert.False(game.Button("cmdUndo").Visible);
                };

                game.Throw(1, 1, 1, 1, 1);
                game.Write(Constants.COLUMN_DOWN, 0);
                newGame();

                game.Throw();
                game.Click("cmdAssign");
                game.Write(Constants.COLUMN_ASSIGN, Constants.FIELD_YAMB);
                newGame();

                // After two throws of the new game, a third with five ones still writes 5 in free
                // ones.
                game.Throw();
                game.Throw();
                game.Throw(1, 1, 1, 1, 1);
                game.Write(Constants.COLUMN_FREE, 0);
                Assert.Equal("5", game.Table[Constants.COLUMN_FREE][0].Text);
            }
        }

        [Fact]
        public void AFullSheetEndsTheGameAndKeepsTheHighScore()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad5dices4columns", "bob"))
            {
                // Down's Max 5 below its Min 10, with ones 5: a difference of (5 - 10) * 5.
                game.FillSheet(null, 2);
                Assert.Equal("Game Ended", game.Button("cmdThrow").Text);
                HighScoreFileHandler handler = new HighScoreFileHandler();
                handler.GameType = "54";
                SimpleScore score = Assert.Single(handler.ReadHighScores());
                // The changed down column gives 25 less than the default 124 per column.
                Assert.Equal(4 * 124 - 25, score.Score);
                Assert.Equal("bob", score.Name);
                // The details form reads the stored sheet back with the "54" game type and shows
                // the same total as the list.
                using (SingleScoreForm details = new SingleScoreForm(score, false, "54"))
                {
                    ScoreTable shown = details.Controls.OfType<ScoreTable>().Single();
                    Assert.Equal(-25, shown[Constants.COLUMN_DOWN][Constants.FIELD_DIFF].MyValue);
                    Assert.Equal(65, shown[Constants.COLUMN_UP][Constants.FIELD_YAMB].MyValue);
                    Assert.Equal(score.Score, shown.Score);
                }
            }
        }
    }
}
