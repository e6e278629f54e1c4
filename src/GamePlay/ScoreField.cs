/*
 * Two kinds of grid button. A gray caption button carries a label and a tooltip. A clickable score
 * field fills itself in on click, once it is enabled and its validation passes. In assigning mode
 * it is only marked "A!". Otherwise it takes its score from the current dice, recalculates one or
 * two sum fields and moves the game on. Both paths record the field in the static UndoField and
 * disable the score table, and DoUndo reverses the shared WriteValidation flags that FillIn sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Yamb.Util;

namespace Yamb.GamePlay {
    class CaptionField : Button {
        private string tooltip;
        /// <summary>
        /// Each caption owns its own ToolTip component.
        /// </summary>
        private ToolTip ctlTooltip = new ToolTip();

        public CaptionField(string name) {
            this.Text = name;
            this.ForeColor = System.Drawing.Color.Black;
            this.BackColor = System.Drawing.Color.LightGray;
        }
        public string Tooltip {
            set {
                tooltip = value;
                // The setter reads the value back through the getter, which returns the value just
                // stored.
                ctlTooltip.SetToolTip(this, this.Tooltip);
            }
            get {
                return tooltip;
            }
        }
    }

    public abstract class ScoreField : ScoreOrSumField {
        protected SumField MySumField;
        protected SumField MySumField2;
        protected WriteValidation MyValidation;
        /// <summary>
        /// Static and shared by every score field: it holds the last field filled in, so an undo
        /// can find it.
        /// </summary>
        public static ScoreField UndoField;

        protected abstract int GetScore(int[] DicesValues);

        protected ScoreField(ScoreColumn parent) : base(parent) {
            this.Click += new EventHandler(ScoreField_Click);
            this.Cursor = Cursors.Hand;
        }

        private void ScoreField_Click(object sender, EventArgs e) {
            if (Enabled) {
                FillIn();
            }
        }

        /// <summary>
        /// Both accessors forward to the base property, so hiding it does not change behaviour.
        /// </summary>
        public new bool Enabled {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public void FillIn() {
            // AddValidation must have been called first, or MyValidation is null here.
            if (MyValidation.IsValid(this)) {
                // Undo is switched on only when no assigned field is pending; otherwise it is left
                // as it is.
                if (WriteValidation.Assigned == null) {
                    MainLogic.Instance.YambForm.SetUndoEnabled(true);
                }
                if (WriteValidation.Assigning) {
                    this.Text = "A!";
                    MainLogic.Instance.YambForm.SetAssigning(false);
                    WriteValidation.Assigned = this;
                    WriteValidation.AssignedCanUndo = true;
                    // Row 2 selects 3; rows 6 and above select nothing.
                    if (row < 6) {
                        MainLogic.Instance.DicePanel.SelectWhenAssign(row + 1);
                    }
                } else {
                    myValue = GetScore(MainLogic.Instance.DicePanel.DiceValues);
                    this.Text = myValue.ToString();
                    MySumField.CalcSum();
                    if (MySumField2 != null) {
                        MySumField2.CalcSum();
                    }
                    // A real write finishes the turn, so the writing and assigned markers are all
                    // cleared before moving on.
                    WriteValidation.Writing = false;
                    WriteValidation.AssignedCanUndo = false;
                    WriteValidation.Assigned = null;
                    MainLogic.Instance.YambForm.MoveToNext();
                }
                UndoField = this;
                // The whole table stays disabled after either path until other code enables it
                // again.
                MainLogic.Instance.ScoreTable.Enabled = false;
            }
        }

        public void DoUndo() {
            MyValue = null;
            this.Text = "";
            MySumField.CalcSum();
            if (MySumField2 != null) {
                MySumField2.CalcSum();
            }
            WriteValidation.Writing = false;
            // Assigned is cleared only while AssignedCanUndo is true, which only the assigning
            // branch of FillIn sets.
            if (WriteValidation.AssignedCanUndo) {
                WriteValidation.Assigned = null;
                WriteValidation.AssignedCanUndo = false;
            }
            WriteValidation.Assigning = false;
        }

        public void AddValidation(WriteValidation sValidation) {
            MyValidation = sValidation;
        }
    }
}
