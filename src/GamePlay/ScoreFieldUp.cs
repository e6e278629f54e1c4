namespace Yamb.GamePlay
{
    /// <summary>
    /// The number rows 0 to 5: face row + 1 times how many dice show it, at most five counted.
    /// </summary>
    public class ScoreFieldUp : ScoreField
    {
        public ScoreFieldUp(ScoreColumn parent, int row)
            : base(parent)
        {
            this.row = row;
        }

        public override void AddSumField(ScoreOrSumField[] sFields)
        {
            MySumField = (SumField)sFields[Constants.FIELD_SUM_UP];
            // The ones also multiply the difference of max and min.
            if (row == 0)
            {
                MySumField2 = (SumField)sFields[Constants.FIELD_DIFF];
            }
        }

        protected override int GetScore(int[] dicesValues)
        {
            int count = 0;
            foreach (int value in dicesValues)
            {
                if (value == row + 1 && count < 5)
                {
                    count++;
                }
            }
            return count * (row + 1);
        }
    }
}
