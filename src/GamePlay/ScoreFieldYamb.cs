/*
 * Scores the yamb row: five or more dice of one face give five times that face plus 60, otherwise
 * 0; for example, five sixes give 90. The search runs from six down, so the highest such face
 * wins.
 */
namespace Yamb.GamePlay
{
    class ScoreFieldYamb : ScoreFieldDown
    {
        public ScoreFieldYamb(ScoreColumn parent)
            : base(parent)
        {
            row = Constants.FIELD_YAMB;
        }

        protected override int GetScore(int[] dicesValues)
        {
            int[] noOfSames = NoOfSames(dicesValues);

            for (int i = 5; i >= 0; i--)
            {
                if (noOfSames[i] >= 5)
                {
                    return (i + 1) * 5 + 60;
                }
            }
            return 0;
        }
    }
}
