/// <summary>
/// Summary description for ScoreFieldMin.
/// </summary>
/// 

namespace Yamb.GamePlay
{
	/// <summary>
	/// Summary description for ScoreFieldMin.
	/// </summary>
    public class ScoreFieldMin : ScoreFieldMiddle
	{
        public ScoreFieldMin(ScoreColumn parent)
            : base(parent)
		{
            row = Constants.FIELD_MIN;
        }

        protected override int GetScore(int[] dicesValues)
        {
            int sum = 0;
            // Only the first five values after sort are summed. With six dice the last is left
            // out, and fewer than five dice would throw.
            dicesValues = sort(dicesValues);

            for (int i = 0; i < 5; i++)
            {
                sum += dicesValues[i];
            }
            return sum;
        }
	}
}
