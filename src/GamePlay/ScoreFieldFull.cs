/*
 * Scores a row as a triple plus a different pair, choosing the highest faces, and 0 otherwise.
 */
using System.Windows.Forms;

namespace Yamb.GamePlay
{
    class ScoreFieldFull : ScoreFieldDown
    {
        public ScoreFieldFull(ScoreColumn parent)
            : base(parent)
        {
            row = Constants.FIELD_FULL;
        }

        protected override int GetScore(int[] dicesValues)
        {
            int[] noOfSame = NoOfSames(dicesValues);
            int tris = 0;
            int par = 0;
            // Counting down from face 6 keeps the highest triple, and the else-if stops that same
            // face from also becoming the pair.
            for (int i = 5; i >= 0; i--)
            {
                if (tris == 0 && noOfSame[i] >= 3)
                {
                    tris = i + 1;
                }
                else if (par == 0 && noOfSame[i] >= 2)
                {
                    par = i + 1;
                }
            }

            if (tris > 0 && par > 0)
            {
                // Three 4s and two 6s give 4*3 + 6*2 + 40 = 64.
                return tris * 3 + par * 2 + 40;
            }
            return 0;
        }
    }
}
