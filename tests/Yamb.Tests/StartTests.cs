/*
 * Starts games through NewGameDialog: one test checks the sheet, dice and captions a choice sets
 * up, and the other feeds names to the dialog until one is accepted.
 */
using System.Collections.Generic;
using Xunit;
using Yamb;
using Yamb.Dialog;
using Yamb.Util;

namespace Yamb.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewGameDialogStartsTheChosenSheet()
        {
            Game.ClearSaved();
            using (Game game = new Game("rad6Dices6Columns", "alice"))
            {
                Assert.Equal(6, game.Table.NoOfColumns);
                Assert.Equal(6, game.Dice.DiceValues.Length);
                Assert.Equal("alice - Yamb", game.Form.Text);
                Assert.Equal(YambForm.CAPTION_FIRST_THROW, game.Button("cmdThrow").Text);
            }
        }

        [Fact]
        public void EmptyOrOverlongNameIsRefused()
        {
            Game.ClearSaved();
            Game.ResetRules();
            // An empty name and a 21-character name are each refused with a message box. The
            // callback keeps answering until "bob", the third name, is used.
            Queue<string> names = new Queue<string>(new[] { "", new string('x', 21), "bob" });
            Game.CloseMessageBoxes(() => names.Count == 0);
            Game.WhileModal(() => Game.Open<NewGameDialog>() != null
                && Game.AnswerNewGame("rad5dices4columns", names.Dequeue()) && names.Count == 0);
            using (YambForm form = new YambForm())
            {
                Assert.Equal(2, Game.MessageBoxesClosed);
                Assert.Equal("bob", Constants.Username);
                Assert.Equal("bob - Yamb", form.Text);
            }
        }
    }
}
