/*
 * Plays against a Communicator started on a local port with two accounts, reached because the
 * program's proxy constants point at it. The HTTP score handlers and the login in NewGameDialog
 * talk to it. xUnit builds a new instance for each test, so each test gets cleared saved state and
 * its own server. Dispose stops the server and resets the proxy and login flag so later tests do
 * not reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Yamb.Dialog;
using Yamb.GamePlay;
using Yamb.LocalScore;
using YambCommunicator;

namespace Yamb.Tests
{
    /// <summary>
    /// The game against the server's stand-in, reached through the program's proxy setting.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private const int PORT = 8766;
        private Communicator server;

        public ServerTests()
        {
            Game.ClearSaved();
            // Starts the server with the two accounts the tests log in with, player and other.
            server = new Communicator(PORT, new[] { "player:secret", "other:secret" });
            server.Start();
            Constants.PROXY_ADDRESS = "127.0.0.1";
            Constants.PROXY_PORT = PORT;
        }

        public void Dispose()
        {
            server.Stop();
            Constants.PROXY_ADDRESS = null;
            Constants.LoginToServer = false;
        }

        /// <summary>
        /// Posts a score with an empty four-column sheet directly under game type "54". The calling
        /// test sets Constants.Username and Password first.
        /// </summary>
        private static void Post(string name, int score, DateTime date)
        {
            SimpleScore simpleScore = new SimpleScore();
            simpleScore.Name = name;
            simpleScore.Score = score;
            simpleScore.Date = date;
            SingleScoreHttpHandler handler = new SingleScoreHttpHandler();
            handler.GameType = "54";
            handler.WriteSingleScore(simpleScore, new ScoreTable(4));
        }

        [Fact]
        public void LoginIsCheckedByTheServer()
        {
            // A wrong password makes CheckCredentials throw, and the message names both the
            // username and the password fields.
            Exception wrong = Assert.Throws<Exception>(() => new SingleScoreHttpHandler().CheckCredentials("player", "wrong"));
            Assert.Contains("Username", wrong.Message);
            Assert.Contains("Password", wrong.Message);

            Game.ResetRules();
            Constants.Username = "";
            // The first answer uses a wrong password, which the server refuses with one message
            // box. The second answer succeeds. The callback returns true only once the queue is
            // empty, so the dialog keeps being answered until then.
            Queue<string> passwords = new Queue<string>(new[] { "wrong", "secret" });
            Game.CloseMessageBoxes(() => passwords.Count == 0);
            Game.WhileModal(() => Game.Open<NewGameDialog>() != null
                && Game.AnswerNewGame("rak0agylp7gtpxcvf", "player", passwords.Dequeue()) && passwords.Count == 0);
            using (new YambForm())
            {
                Assert.Equal(1, Game.MessageBoxesClosed);
                Assert.True(Constants.LoginToServer);
                Assert.Equal("secret", Constants.Password);
            }
        }

        [Fact]
        public void AFinishedGameIsPostedAfterTheRetypedPassword()
        {
            bool retyped = false;
            Game.WhileModal(() =>
            {
                RetypePasswordDialog dialog = Game.Open<RetypePasswordDialog>();
                if (dialog == null) return false;
                Game.Get<TextBox>(dialog, "txtPassword").Text = "secret";
                Game.Get<Button>(dialog, "cmdRetry").PerformClick();
                retyped = true;
                return true;
            });
            // Before the final post, FillSheet's callback replaces the password with a wrong one.
            // The program then asks for it again, and the callback above types the right one and
            // retries.
            using (Game game = new Game("rak0agylp7gtpxcvf", "player", "secret"))
            {
                game.FillSheet(() => Constants.Password = "stale");
            }
            Assert.True(retyped);

            HighScoreHttpHandler list = new HighScoreHttpHandler();
            list.GameType = "54";
            SimpleScore score = Assert.Single(list.ReadHighScores());
            Assert.Equal("player", score.Name);
            // The sheet FillSheet fills by default scores 124 in each of the four columns.
            Assert.Equal(4 * 124, score.Score);
            SingleScoreHttpHandler details = new SingleScoreHttpHandler();
            details.GameType = "54";
            // The posted sheet comes back from the server with its values, here 65 in the up
            // column's yamb field.
            Assert.Equal(65, details.ReadSingleScore(score)[Constants.COLUMN_UP][Constants.FIELD_YAMB].MyValue);
        }

        [Fact]
        public void ServerHighScoresArePagedSortedAndShowTheChosenScore()
        {
            Constants.Username = "player";
            Constants.Password = "secret";
            // Other player's scores are 10 to 240, where score i*10 is i seconds old. The player's
            // 95 is a year old.
            for (int i = 1; i <= 24; i++)
                Post("other", i * 10, DateTime.Now.AddSeconds(-i));
            Post("player", 95, DateTime.Now.AddYears(-1));

            HighScoreHttpHandler handler = new HighScoreHttpHandler();
            handler.GameType = "54";
            handler.SortCriteria = "Date";
            handler.SortAscending = true;
            // Sorting by date ascending puts the year-old 95 first.
            Assert.Equal(95, handler.ReadHighScores()[0].Score);
            handler.MonthlyScores = true;
            // Monthly scores drop the year-old entry. Still sorted by date ascending, the oldest
            // of the rest is i = 24, giving 240, 230, 220.
            Assert.Equal(new[] { 240, 230, 220 }, handler.ReadHighScores().Take(3).Select(s => s.Score));

            Constants.LoginToServer = true;
            Constants.NoOfDices = 5;
            Constants.NoOfColumns = 4;
            using (HighScoreForm form = new HighScoreForm())
            {
                DataGrid grid = Game.Get<DataGrid>(form, "grdHighScores");
                Game.Get<MenuItem>(form, "mnuNextPage").PerformClick();
                // With 25 scores and 10 per page, the second page holds numbers 11 to 20.
                Assert.Equal(Enumerable.Range(11, 10), ((List<SimpleScore>)grid.DataSource).Select(s => s.No));

                Game.Get<MenuItem>(form, "mnuMyScoresOnly").PerformClick();
                SimpleScore mine = Assert.Single((List<SimpleScore>)grid.DataSource);
                // Ranked by score, 240 down to 100 take numbers 1 to 15, so the player's 95 is
                // number 16.
                Assert.Equal(16, mine.No);

                // Showing the chosen score in the full list opens the page that holds number 16:
                // page 2, with ten rows.
                Game.Get<MenuItem>(form, "mnuShowInHighScores").PerformClick();
                typeof(HighScoreForm).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
                List<SimpleScore> page = (List<SimpleScore>)grid.DataSource;
                Assert.Equal(10, page.Count);
                Assert.Contains(page, s => s.ScoreId == mine.ScoreId);
                Assert.Equal(2, Game.Get<HighScoreHandler>(form, "highScoreHandler").PageNumber);
            }
        }
    }
}
