namespace Yamb.GamePlay
{
    /// <summary>
    /// The upper sum, row 6: rows 0 to 5, plus a bonus of 30 once they reach 60. Each row's
    /// maximum is five times its face.
    /// </summary>
    class SumFieldUp : SumField
    {
        public SumFieldUp(ScoreColumn parent)
            : base(parent)
        {
            row = Constants.FIELD_SUM_UP;
            IDEAL_SUM = 135;
        }

        public override void AddSumField(ScoreOrSumField[] sFields)
        {
            for (int i = 0; i < 6; i++)
                MyFields.Add((ScoreField)sFields[i]);
        }

        private static int WithBonus(int sum)
        {
            return sum >= 60 ? sum + 30 : sum;
        }

        protected override int GetSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                sum += MyFields[i].MyValue ?? 0;
            }
            return WithBonus(sum);
        }

        /// <summary>
        /// Only rows that are already filled add their row maximum.
        /// </summary>
        protected override int GetMaxSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                if (!MyFields[i].Text.Equals(""))
                {
                    sum += 5 * (i + 1);
                }
            }
            return WithBonus(sum);
        }

        /// <summary>
        /// Filled rows count their real value and empty rows their maximum.
        /// </summary>
        protected override int GetOptimisticSum()
        {
            int sum = 0;
            for (int i = 0; i < MyFields.Count; i++)
            {
                if (!MyFields[i].Text.Equals(""))
                {
                    sum += MyFields[i].MyValue ?? 0;
                }
                else
                {
                    sum += 5 * (i + 1);
                }
            }
            return WithBonus(sum);
        }
    }
}
