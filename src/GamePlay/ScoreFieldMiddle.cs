using System;

namespace Yamb.GamePlay
{
    /// <summary>
    /// Base of the max and min rows; they add to the difference, row 9.
    /// </summary>
    public abstract class ScoreFieldMiddle : ScoreField
    {
        protected ScoreFieldMiddle(ScoreColumn parent)
            : base(parent)
        {
        }

        public override void AddSumField(ScoreOrSumField[] sFields)
        {
            MySumField = (SumField)sFields[Constants.FIELD_DIFF];
        }

        /// <summary>
        /// Returns the values ascending in a new array; the dice keep their order.
        /// </summary>
        protected int[] sort(int[] dicesValues)
        {
            int[] sorted = (int[])dicesValues.Clone();
            Array.Sort(sorted);
            return sorted;
        }
    }
}
