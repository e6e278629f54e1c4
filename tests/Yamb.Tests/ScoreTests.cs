/*
 * Checks local high scores and the settings kept between starts, using global Constants and saved
 * state that Game.ClearSaved resets at the start of each test. AddHighScore writes a score and its
 * sheet through HighScoreFileHandler under the current Constants.GameType, and the tests read the
 * scores back through the handler or through HighScoreForm. Dialogs that open modally are answered
 * by a callback handed to Game.WhileModal before the call that opens them. The callback returns
 * false until the wanted dialog is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Yamb;
using Yamb.Dialog;
using Yamb.GamePlay;
using Yamb.LocalScore;

namespace Yamb.Tests
{
    public class ScoreTests
    {
        /// <summary>
        /// Makes a score and saves it under the game type of the current dice and column settings.
        /// Larger secondsAgo values give older dates, so callers control the order of ties.
        /// </summary>
        private static SimpleScore AddHighScore(string name, int score, int secondsAgo)
        {
            SimpleScore simpleScore = new SimpleScore();
            simpleScore.Name = name;
            simpleScore.Score = score;
            simpleScore.Date = new DateTime(2026, 12, 1, 10, 0, 0).AddSeconds(-secondsAgo);
            ScoreTable scoreTable = new ScoreTable(Constants.NoOfColumns);
            // Puts a known value in the yamb field so the stored sheet can be checked on reading.
            // For example, 77 is stored as 77 and 150 as 50.
            scoreTable[0][Constants.FIELD_YAMB].MyValue = score % 100;
            HighScoreFileHandler handler = new HighScoreFileHandler();
            handler.GameType = Constants.GameType;
            handler.AddHighScore(simpleScore, scoreTable);
            return simpleScore;
        }

        [Fact]
        public void SettingsComeBackAtTheNextStart()
        {
            // A Game started with five dice, four columns and the name carol leaves those choices
            // saved.
            Game.ClearSaved();
            using (new Game("rad5dices4columns", "carol"))
            {
            }
            // Overwrites the in-memory settings, so the dialog can only show carol and five dice
            // if it reads the saved values.
            Constants.NoOfDices = 6;
            Constants.NoOfColumns = 6;
            Constants.Username = "";

            bool fiveDice = false;
            string shown = null;
            // Records what the new-game dialog shows, then confirms it, while YambForm is being
            // created.
            Game.WhileModal(() =>
            {
                NewGameDialog dialog = Game.Open<NewGameDialog>();
                if (dialog == null) return false;
                fiveDice = Game.Get<RadioButton>(dialog, "rad5dices4columns").Checked;
                shown = Game.Get<TextBox>(dialog, "txtUsername").Text;
                Game.Get<Button>(dialog, "cmdOK").PerformClick();
                return true;
            });
            using (new YambForm())
            {
                Assert.True(fiveDice);
                Assert.Equal("carol", shown);
                // Five dice and four columns give the game type "54" after confirming.
                Assert.Equal("54", Constants.GameType);
            }
        }

        [Fact]
        public void LocalHighScoresAreOrderedCutAtAHundredAndFiltered()
        {
            Game.ClearSaved();
            Constants.NoOfDices = 5;
            Constants.NoOfColumns = 4;
            Constants.Username = "me";
            // There are 102 entries: 10, then 100 to 198, then 150 and 500 for "me". Only the top
            // 100 are kept, so 10 and 100 drop and 101 is last.
            SimpleScore lowest = AddHighScore("other", 10, 0);
            for (int i = 0; i < 99; i++)
                AddHighScore("other", 100 + i, i + 1);
            // This 150 is 200 seconds old and the other 150 is 51 seconds old. The assertion below
            // shows the older entry comes first among equal scores.
            AddHighScore("me", 150, 200);
            AddHighScore("me", 500, 201);

            HighScoreFileHandler handler = new HighScoreFileHandler();
            handler.GameType = "54";
            List<SimpleScore> scores = handler.ReadHighScores();
            Assert.Equal(100, scores.Count);
            Assert.Equal(500, scores[0].Score);
            Assert.Equal(new[] { 150, 150 }, scores.Where(s => s.Score == 150).Select(s => s.Score));
            Assert.Equal("me", scores.First(s => s.Score == 150).Name);
            Assert.Equal(101, scores.Last().Score);
            Assert.DoesNotContain(scores, s => s.Score == 10);
            // The number of score files equals the kept list, so files of dropped scores do not
            // remain.
            Assert.Equal(100, Directory.GetFiles(Constants.ScoresPath, "s5_4*").Length);

            bool read = false;
            // The closer stops once read is set. A count of zero afterwards shows the filter
            // raised no message box.
            Game.CloseMessageBoxes(() => read);
            using (HighScoreForm form = new HighScoreForm())
            {
                // Keeps only Constants.Username's scores ("me"), still ordered by score.
                Game.Get<MenuItem>(form, "mnuMyScoresOnly").PerformClick();
                read = true;
                List<SimpleScore> mine = (List<SimpleScore>)Game.Get<DataGrid>(form, "grdHighScores").DataSource;
                Assert.Equal(new[] { 500, 150 }, mine.Select(s => s.Score));
            }
            Assert.Equal(0, Game.MessageBoxesClosed);
        }

        [Fact]
        public void DetailsOfAScoreOfAnotherGameType()
        {
            Game.ClearSaved();
            Constants.NoOfDices = 5;
            Constants.NoOfColumns = 4;
            // Stores the score as game type "54", then switches to six dice and six columns, so
            // the current game type differs from the stored one.
            AddHighScore("me", 77, 0);
            Constants.NoOfDices = 6;
            Constants.NoOfColumns = 6;

            ScoreTable shown = null;
            string title = null;
            Game.WhileModal(() =>
            {
                SingleScoreForm details = Game.Open<SingleScoreForm>();
                if (details == null) return false;
                title = details.Text;
                shown = details.Controls.OfType<ScoreTable>().FirstOrDefault();
                details.Close();
                return true;
            });
            using (HighScoreForm form = new HighScoreForm())
            {
                form.Show();
                Game.Get<MenuItem>(form, "mnu5Dices4Columns").PerformClick();
                Assert.Equal(1, Game.Get<DataGrid>(form, "grdHighScores").VisibleRowCount);
                // Calls the form's private parameterless OnClick by reflection to open the details
                // of the selected row. The WhileModal callback above answers it.
                typeof(HighScoreForm).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
            }
            Assert.StartsWith("me - 77 - ", title);
            // The details sheet takes its width from the stored game type (4 columns), not from
            // the current six-column setting.
            Assert.Equal(4, shown.NoOfColumns);
            Assert.Equal(77, shown[0][Constants.FIELD_YAMB].MyValue);
            // As the game shows this sheet: 77 of the filled yamb row's 90, and 2168 - 90 + 77
            // still reachable.
            Assert.Equal("85% / 2155", Game.Get<Label>(Game.Get<CurScore[]>(shown, "curScore")[3], "lblPercentage").Text);
        }
    }
}
