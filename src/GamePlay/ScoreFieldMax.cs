/*
 * Scores the FIELD_MAX row by summing five dice values taken from the end of the sorted array.
 */
namespace Yamb.GamePlay {
    class ScoreFieldMax : ScoreFieldMiddle {

        public ScoreFieldMax(ScoreColumn parent) : base(parent) {
            this.row = Constants.FIELD_MAX;
        }

        protected override int GetScore(int[] dicesValues) {
            int retVal = 0;
            dicesValues = this.sort(dicesValues);
            // With six dice the loop starts at index 1, so the first sorted value is left out.
            for (int i = dicesValues.Length - 5; i < dicesValues.Length; i++) retVal += dicesValues[i];
            return retVal;
        }
    }
}
