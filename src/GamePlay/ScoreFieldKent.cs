/// <summary>
/// Summary description for ScoreFieldKent.
/// </summary>
/// 

namespace Yamb.GamePlay
{
    /// <summary>
    /// Summary description for ScoreFieldKent.
    /// </summary>
    class ScoreFieldKent : ScoreFieldDown
    {
        public ScoreFieldKent(ScoreColumn parent)
            : base(parent)
        {
            row = Constants.FIELD_KENT;
        }

        /// <summary>
        /// Values 2 to 5 are required. A six then scores 50, otherwise a one scores 45. With six
        /// dice holding both a one and a six, the 50 wins.
        /// </summary>
        protected override int GetScore(int[] dicesValues)
        {
            int[] noOfSames = NoOfSames(dicesValues);
            //Checking if there is set from 2 to 5
            for (int i = 1; i < 5; i++)
            {
                if (noOfSames[i] == 0)
                {
                    return 0;
                }
            }
            if (noOfSames[5] > 0)
            {
                return 50;
            }
            if (noOfSames[0] > 0)
            {
                return 45;
            }
            return 0;
        }
    }
}
