/*
 * Defines the score-sheet cells: a base button whose nullable value drives its Text, with ""
 * standing for an empty cell, and sum cells that total a fixed set of score cells. A SumField
 * gathers its cells through AddSumField and its two CurScore displays through addCurScore. CalcSum
 * then derives the current, maximum and optimistic sums and asks both displays to recalculate.
 * SumFieldDown totals the four cells starting at FIELD_KENT, using per-position figures 50, 68, 74
 * and 90, which add up to its IDEAL_SUM of 282.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Yamb.GamePlay
{
    #region AbstractClass ScoreOrSumField
    public abstract class ScoreOrSumField : Button
    {
        /// <summary>
        /// Null means the cell is unfilled.
        /// </summary>
        protected int? myValue = null;

        protected ScoreColumn parent;
        protected bool enabled;

        public abstract void AddSumField(ScoreOrSumField[] sFields);
        public int row = 0;

        public ScoreOrSumField(ScoreColumn parent)
        {
            this.parent = parent;
        }


        /// <summary>
        /// Setting null writes "" to Text, and ScoreTable and the sum code test for exactly that to
        /// find an empty cell.
        /// </summary>
        public int? MyValue
        {
            get { return myValue; }
            set {
                myValue = value;
                if (myValue != null)
                    Text = myValue.ToString();
                else
                    Text = "";
            }
        }

        /// <summary>
        /// Only stores a bool; ScoreTable.Enabled writes it for every field.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

    }
    #endregion AbstractClass ScoreOrSumField

    #region Abstract class SumField

    public abstract class SumField : ScoreOrSumField
    {
        /// <summary>
        /// Set by addCurScore: the first call fills cstotal and the second fills cs. CalcSum calls
        /// both, so both calls must come before it.
        /// </summary>
        CurScore cs;
        CurScore cstotal;

        public int MaxValue;
        public int OptimisticValue;
        public int IDEAL_SUM;

        protected abstract int GetSum();
        protected abstract int GetMaxSum();
        protected abstract int GetOptimisticSum();

        protected List<ScoreField> MyFields = new List<ScoreField>();

        public SumField(ScoreColumn parent)
            : base(parent)
        {
        }

        public void CalcSum()
        {
            MyValue = GetSum();
            MaxValue = GetMaxSum();
            OptimisticValue = GetOptimisticSum();
            Text = MyValue.ToString();
            cs.CalcSum();
            cstotal.CalcSum();
        }

        public void addCurScore(CurScore cs)
        {
            // Every call resets OptimisticValue to IDEAL_SUM, its value while no cell is filled.
            OptimisticValue = IDEAL_SUM;
            if (cstotal == null)
            {
                cstotal = cs;
                return;
            }

            this.cs = cs;
        }

    }
    #endregion Abstract class SumField

    #region Class SumFieldDown
    class SumFieldDown : SumField
    {
        public SumFieldDown(ScoreColumn parent)
            : base(parent)
        {
            row = Constants.FIELD_SUM_DOWN;
            IDEAL_SUM = 282;
        }

        public override void AddSumField(ScoreOrSumField[] sFields)
        {
            // Takes four consecutive cells starting at FIELD_KENT; the cast requires each of them
            // to be a ScoreField.
            for (int i = 0; i < 4; i++)
                MyFields.Add((ScoreField)sFields[i + Constants.FIELD_KENT]);
        }

        protected override int GetSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                // Unfilled cells add 0.
                sum += (MyFields[i].MyValue.HasValue ? MyFields[i].MyValue.Value : 0);
            }

            return sum;
        }

        /// <summary>
        /// Adds the fixed figure for each filled position, whatever value it holds: with cells 0
        /// and 2 filled the result is 50 + 74 = 124.
        /// </summary>
        protected override int GetMaxSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                if (!MyFields[i].Text.Equals(""))
                {
                    switch (i)
                    {
                        case 0:
                            sum += 50;
                            break;
                        case 1:
                            sum += 68;
                            break;
                        case 2:
                            sum += 74;
                            break;
                        case 3:
                            sum += 90;
                            break;

                    }
                }
            }

            return sum;
        }

        /// <summary>
        /// Filled cells count their value and empty ones their fixed figure. Cells 0 and 2 at 40
        /// and 60, with the rest empty, give 40 + 68 + 60 + 90 = 258; with none filled the result
        /// equals IDEAL_SUM, 282.
        /// </summary>
        protected override int GetOptimisticSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                if (!MyFields[i].Text.Equals(""))
                {
                    sum += (MyFields[i].MyValue.HasValue ? MyFields[i].MyValue.Value : 0);
                }
                else
                {
                    switch (i)
                    {
                        case 0:
                            sum += 50;
                            break;
                        case 1:
                            sum += 68;
                            break;
                        case 2:
                            sum += 74;
                            break;
                        case 3:
                            sum += 90;
                            break;

                    }
                }
            }

            return sum;
        }
    }
    #endregion Class SumFieldDown
}
