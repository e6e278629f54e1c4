using System.Windows.Forms;
using Xunit;
using Yamb;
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
    }
}
