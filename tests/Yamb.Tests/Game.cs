using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Yamb;
using Yamb.GamePlay;
using Yamb.Util;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Yamb.Tests
{
    /// <summary>
    /// Starts YambForm as Program.Main does and plays it through its own buttons and fields.
    /// </summary>
    public class Game : IDisposable
    {
        public YambForm Form;

        /// <summary>
        /// Runs action on each tick of a timer while modal dialogs are open, until it returns true.
        /// </summary>
        public static void WhileModal(Func<bool> action)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) => { if (action()) timer.Stop(); };
            timer.Start();
        }

        public static int MessageBoxesClosed;

        /// <summary>
        /// Closes and counts the message boxes that open until done returns true.
        /// </summary>
        public static void CloseMessageBoxes(Func<bool> done)
        {
            MessageBoxesClosed = 0;
            WhileModal(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    MessageBoxesClosed++;
                    box.Close();
                }
                return done();
            });
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void ClearSaved()
        {
            foreach (string file in Directory.GetFiles(Constants.ScoresPath))
                File.Delete(file);
        }

        public static void ResetRules()
        {
            WriteValidation.Assigning = false;
            WriteValidation.Assigned = null;
            WriteValidation.AssignedCanUndo = false;
            WriteValidation.CanHand = false;
            WriteValidation.Writing = false;
        }

        /// <summary>
        /// Answers the New Game dialog with a game type and a username, and shows the game.
        /// </summary>
        public Game(string radioButton, string username, string password = null)
        {
            ResetRules();
            WhileModal(() => AnswerNewGame(radioButton, username, password));
            Form = new YambForm();
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// With a password, it logs in to the server.
        /// </summary>
        public static bool AnswerNewGame(string radioButton, string username, string password = null)
        {
            Form dialog = Open<Yamb.Dialog.NewGameDialog>();
            if (dialog == null) return false;
            Get<RadioButton>(dialog, radioButton).Checked = true;
            Get<TextBox>(dialog, "txtUsername").Text = username;
            Get<CheckBox>(dialog, "chkLoginUsingYambAccount").Checked = password != null;
            Get<TextBox>(dialog, "txtPassword").Text = password ?? "";
            Get<Button>(dialog, "cmdOK").PerformClick();
            return true;
        }

        public ScoreTable Table { get { return MainLogic.Instance.ScoreTable; } }
        public DicePanel Dice { get { return MainLogic.Instance.DicePanel; } }
        public Button Button(string name) { return Get<Button>(Form, name); }

        public void Click(string button)
        {
            Button(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Throws, then sets the dice to the given values.
        /// </summary>
        public void Throw(params int[] dice)
        {
            Click("cmdThrow");
            if (dice.Length > 0)
                dice.CopyTo(Dice.DiceValues, 0);
        }

        public void Write(int column, int row)
        {
            Table[column][row].PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Fills a 4-column sheet with five ones in every field, each column in its order; before
        /// the last field, beforeLast runs. The last field is assigned after the first throw and
        /// filled by the third, all dice held. The score is 4 * 124: per column ones 5, difference
        /// 0, poker 54 and yamb 65. The Down column's Min is thrown with downMin on every die.
        /// </summary>
        public void FillSheet(Action beforeLast, int downMin = 1)
        {
            int[] rows = { 0, 1, 2, 3, 4, 5, 7, 8, 10, 11, 12, 13 };
            for (int column = 0; column < 4; column++)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    bool last = column == 3 && i == rows.Length - 1;
                    if (last && beforeLast != null)
                        beforeLast();
                    int row = rows[column == Constants.COLUMN_UP ? rows.Length - 1 - i : i];
                    int die = column == Constants.COLUMN_DOWN && row == Constants.FIELD_MIN ? downMin : 1;
                    Throw(die, die, die, die, die);
                    if (last)
                        Click("cmdAssign");
                    Write(column, row);
                }
            }
            foreach (Button die in Get<Button[]>(Dice, "dices"))
                die.PerformClick();
            Throw();
            Throw();
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
