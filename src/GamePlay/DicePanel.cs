/*
 * Holds the dice's state and draws it: diceValues are the faces, held marks the dice a throw must
 * leave alone, and thrown tells ShowDices whether to show faces at all. Throw rolls only the free
 * dice. Reset starts a turn by blanking the dice and saving held into undoHeld, and DoUndo puts
 * that saved hold back and shows the old faces again. Every change ends in ShowDices, which picks
 * each die's image by name from the resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Yamb.Properties;

namespace Yamb.GamePlay
{
    /// <summary>
    /// The dice under the sheet. A click on a die holds or frees it; a throw rolls the free ones.
    /// </summary>
    public class DicePanel : Panel
    {
        private static Random random = new Random();

        private Button[] dices;
        private int[] diceValues;
        private bool[] held;
        private bool[] undoHeld;
        private bool thrown;

        public DicePanel(int noOfDices)
        {
            dices = new Button[noOfDices];
            diceValues = new int[noOfDices];
            held = new bool[noOfDices];
            undoHeld = new bool[noOfDices];
            Width = noOfDices * Constants.DICE_WIDTH_WITH_SPACE;
            Height = Constants.DICE_PANEL_HEIGHT;

            for (int i = 0; i < noOfDices; i++)
            {
                dices[i] = new Button();
                dices[i].Left = i * Constants.DICE_WIDTH_WITH_SPACE;
                // Each die takes DICE_WIDTH_WITH_SPACE, and its button is 4 pixels narrower and
                // shorter, which leaves the gap between dice.
                dices[i].Width = Constants.DICE_WIDTH_WITH_SPACE - 4;
                dices[i].Height = Constants.DICE_HEIGHT_WITH_SPACE - 4;
                dices[i].Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
                dices[i].ForeColor = Color.Black;
                // The index is kept in Tag so that the one shared click handler knows which die
                // was clicked.
                dices[i].Tag = i;
                dices[i].Click += new EventHandler(dice_Click);
                Controls.Add(dices[i]);
            }
            // thrown is still false here, so a new panel shows blank buttons.
            ShowDices();
        }

        public int[] DiceValues
        {
            get { return diceValues; }
        }

        public void Throw()
        {
            for (int i = 0; i < diceValues.Length; i++)
            {
                // Next(1, 7) gives 1 to 6, because the upper bound is exclusive.
                if (!held[i])
                    diceValues[i] = random.Next(1, 7);
            }
            thrown = true;
            ShowDices();
        }

        /// <summary>
        /// A new turn: nothing held, nothing thrown. The values stay, and DoUndo shows them again
        /// with the dice that were held.
        /// </summary>
        public void Reset()
        {
            // The hold is saved before it is cleared. Calling Reset twice with no hold in between
            // leaves undoHeld all false.
            held.CopyTo(undoHeld, 0);
            Array.Clear(held, 0, held.Length);
            thrown = false;
            ShowDices();
        }

        public void DoUndo()
        {
            undoHeld.CopyTo(held, 0);
            thrown = true;
            ShowDices();
        }

        /// <summary>
        /// Holds exactly the dice showing value and frees the others. For example, with 2, 5, 5, 1,
        /// 5 and value 5, the second, third and fifth dice are held.
        /// </summary>
        public void SelectWhenAssign(int value)
        {
            for (int i = 0; i < diceValues.Length; i++)
                held[i] = (diceValues[i] == value);
            ShowDices();
        }

        private void dice_Click(object sender, EventArgs e)
        {
            int i = (int)((Button)sender).Tag;
            // This toggles even before the first throw, when nothing is drawn.
            held[i] = !held[i];
            ShowDices();
        }

        private void ShowDices()
        {
            for (int i = 0; i < dices.Length; i++)
            {
                dices[i].Text = thrown ? diceValues[i].ToString() : "";
                // The resource name is "dice" or "textdice", then the face, then "p" for a held
                // die, so a held 4 is "dice4p". Before a throw, the button gets no image and no
                // text.
                dices[i].Image = thrown ? (Image)Resources.ResourceManager.GetObject(
                    (Constants.USE_TEXTUAL_DICES ? "textdice" : "dice") + diceValues[i] + (held[i] ? "p" : "")) : null;
            }
        }
    }
}
