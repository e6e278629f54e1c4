using System;
using System.Windows.Forms;
using Yamb.Util;

namespace Yamb.GamePlay {
    /// <summary>
    /// Holds the difference sum of a column: (MyFields[0] - MyFields[1]) * MyFields[2].
    /// </summary>
    class SumFieldMiddle : SumField {
        public SumFieldMiddle(ScoreColumn parent) : base(parent) {
            this.row = Constants.FIELD_DIFF;
            // This is the optimistic sum with every field blank: (30 - 5) * 5 = 125.
            IDEAL_SUM = 125;
        }

        /// <summary>
        /// Adds the fields needed to calculate the sum for a column to the vector of fields needed
        /// for the sum
        /// </summary>
        /// <param name="sFields"></param>
        public override void AddSumField(ScoreOrSumField[] sFields) {
            for (int i = 0; i < 2; i++) {  // Add the next two "Score Fields" to use in calculating 
                // the sum
                MyFields.Add((ScoreField)sFields[i + Constants.FIELD_MAX]);
            }
            // Order matters: [0] and [1] come from FIELD_MAX and FIELD_MAX + 1, and [2] from index
            // 0.
            MyFields.Add((ScoreField)sFields[0]);
        }

        protected override int GetSum() {
            //check fields
            for (int i = 0; i <= 2; i++) {
                // The sum stays 0 until all three fields are filled.
                if (MyFields[i].Text.Equals("")) {
                    return 0;
                }
            }
            // With 28, 7 and 3 the sum is (28 - 7) * 3 = 63. It goes negative when [0] is below
            // [1].
            return ((MyFields[0].MyValue ?? 0) - (MyFields[1].MyValue ?? 0)) * (MyFields[2].MyValue ?? 0);
        }

        protected override int GetMaxSum() {
            //check fields
            for (int i = 0; i <= 2; i++) {
                if (MyFields[i].Text.Equals("")) {
                    return 0;
                }
            }
            return this.IDEAL_SUM;
        }

        /// <summary>
        /// Blank fields are taken as 30, 5 and 5. With [0] = 24 filled and the others blank the
        /// result is (24 - 5) * 5 = 95.
        /// </summary>
        protected override int GetOptimisticSum() {
            int maxSum, min, num;
            if (MyFields[0].Text.Equals("")) {
                maxSum = 30;
            } else {
                maxSum = MyFields[0].MyValue ?? 0;
            }
            if (MyFields[1].Text.Equals("")) {
                min = 5;
            } else {
                min = MyFields[1].MyValue ?? 0;
            }
            if (MyFields[2].Text.Equals("")) {
                num = 5;
            } else {
                num = MyFields[2].MyValue ?? 0;
            }
            return (maxSum - min) * num;
        }
    }
}
