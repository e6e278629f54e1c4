/*
 * Scores four of a kind: face counts come from NoOfSames, index i counting face i+1 as the formula
 * implies, and the first face from six down with at least four dice scores 4 × face + 50.
 */
using System.Windows.Forms;

/// <summary>
/// Summary description for ScoreFieldPoker.
/// </summary>
/// 

namespace Yamb.GamePlay
{
	/// <summary>
	/// Summary description for ScoreFieldPoker.
	/// </summary>
	/// 
    class ScoreFieldPoker : ScoreFieldDown
	{
        public ScoreFieldPoker(ScoreColumn parent)
            : base(parent)
		{
            row = Constants.FIELD_POKER;
        }

        protected override int GetScore(int[] dicesValues)
        {
            int[] noOfSames = NoOfSames(dicesValues);

            for (int i = 5; i >= 0; i--)
            {
                if (noOfSames[i] >= 4)
                {
                    // For example, four fives give 5 × 4 + 50 = 70; with no face reaching four,
                    // the result is 0.
                    return (i + 1) * 4 + 50;
                }
            }
            return 0;
        }
	}
}
