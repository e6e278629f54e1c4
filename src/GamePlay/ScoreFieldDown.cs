namespace Yamb.GamePlay
{
    /// <summary>
    /// Base of the rows 10 to 13 (kent, full, poker, yamb); they add to the lower sum, row 14.
    /// </summary>
    public abstract class ScoreFieldDown : ScoreField
    {
        protected ScoreFieldDown(ScoreColumn parent)
            : base(parent)
        {
        }

        public override void AddSumField(ScoreOrSumField[] sFields)
        {
            MySumField = (SumField)sFields[Constants.FIELD_SUM_DOWN];
        }

        /// <summary>
        /// Index i holds how many dice show face i + 1.
        /// </summary>
        protected int[] NoOfSames(int[] dicesValues)
        {
            int[] noOfSames = new int[6];
            foreach (int value in dicesValues)
            {
                noOfSames[value - 1]++;
            }
            return noOfSames;
        }
    }
}
