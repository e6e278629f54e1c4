/*
 * Checks scoring and fill rules on ScoreTable directly, with no form. Score calls a field's
 * private GetScore by reflection. Fill writes values and then recalculates one sum field.
 * WriteValidation is built for each column to test the order rules. Its static CanHand and
 * Assigning flags carry over between tests, so Game.ResetRules clears them before and after.
 */
using System.Reflection;
using Xunit;
using Yamb;
using Yamb.GamePlay;

namespace Yamb.Tests
{
    public class SheetTests
    {
        /// <summary>
        /// Scores dice for a row of the free column through the non-public instance GetScore.
        /// </summary>
        private static int Score(ScoreTable table, int row, params int[] dice)
        {
            ScoreOrSumField field = table[Constants.COLUMN_FREE][row];
            return (int)field.GetType().GetMethod("GetScore", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(field, new object[] { dice });
        }

        /// <summary>
        /// Takes row/value pairs, such as 0, 4 for row 0 = 4. Only sumRow is recalculated, and the
        /// other sums keep their last values.
        /// </summary>
        private static void Fill(ScoreColumn column, int sumRow, params int?[] rowsAndValues)
        {
            for (int i = 0; i < rowsAndValues.Length; i += 2)
                column[rowsAndValues[i].Value].MyValue = rowsAndValues[i + 1];
            ((SumField)column[sumRow]).CalcSum();
        }

        [Fact]
        public void EachRowScoresByItsRule()
        {
            ScoreTable table = new ScoreTable(4);
            Assert.Equal(3, Score(table, 0, 1, 1, 1, 2, 3));
            // Six sixes give 30, not 36, so only five dice count.
            Assert.Equal(30, Score(table, 5, 6, 6, 6, 6, 6, 6));
            // From 2,6,1,5,3,4, Max takes the five highest, 6+5+4+3+2 = 20, and Min takes the five
            // lowest, 1+2+3+4+5 = 15.
            Assert.Equal(20, Score(table, Constants.FIELD_MAX, 2, 6, 1, 5, 3, 4));
            Assert.Equal(15, Score(table, Constants.FIELD_MIN, 2, 6, 1, 5, 3, 4));
            // The high straight 2 to 6 scores 50, the low straight 1 to 5 scores 45, and no
            // straight scores 0.
            Assert.Equal(50, Score(table, Constants.FIELD_KENT, 6, 2, 3, 4, 5));
            Assert.Equal(45, Score(table, Constants.FIELD_KENT, 1, 2, 3, 4, 5));
            Assert.Equal(0, Score(table, Constants.FIELD_KENT, 1, 2, 3, 4, 6));
            // The asserted totals are the pips of the counted dice plus 40, 50 and 60. For
            // example, 5,2,5,2,5 is 19+40 = 59, 4,4,4,4 is 16+50 = 66, and five threes are 15+60 =
            // 75. Four of a kind is no full, and three of a kind is no poker.
            Assert.Equal(59, Score(table, Constants.FIELD_FULL, 5, 2, 5, 2, 5));
            Assert.Equal(0, Score(table, Constants.FIELD_FULL, 5, 5, 5, 5, 2));
            Assert.Equal(66, Score(table, Constants.FIELD_POKER, 4, 4, 1, 4, 4));
            Assert.Equal(0, Score(table, Constants.FIELD_POKER, 4, 4, 4, 1, 1));
            Assert.Equal(75, Score(table, Constants.FIELD_YAMB, 3, 3, 3, 3, 3, 1));
            Assert.Equal(0, Score(table, Constants.FIELD_YAMB, 3, 3, 3, 3, 1));
        }

        [Fact]
        public void SumsAddTheirRows()
        {
            ScoreTable table = new ScoreTable(4);
            ScoreColumn column = table[0];

            // The upper rows add to 4+8+12+12+15+8 = 59 with no bonus. Raising row 5 to 9 makes
            // 60, and the sum jumps to 90.
            Fill(column, Constants.FIELD_SUM_UP, 0, 4, 1, 8, 2, 12, 3, 12, 4, 15, 5, 8);
            Assert.Equal(59, column[Constants.FIELD_SUM_UP].MyValue);
            Fill(column, Constants.FIELD_SUM_UP, 5, 9);
            Assert.Equal(90, column[Constants.FIELD_SUM_UP].MyValue);

            // With only Max filled, the difference stays 0. With Min 8, it is (28 - 8) times the
            // ones row value 4 = 80.
            Fill(column, Constants.FIELD_DIFF, Constants.FIELD_MAX, 28);
            Assert.Equal(0, column[Constants.FIELD_DIFF].MyValue);
            Fill(column, Constants.FIELD_DIFF, Constants.FIELD_MIN, 8);
            Assert.Equal((28 - 8) * 4, column[Constants.FIELD_DIFF].MyValue);

            Fill(column, Constants.FIELD_SUM_DOWN, Constants.FIELD_KENT, 50, Constants.FIELD_YAMB, 75);
            SumField down = (SumField)column[Constants.FIELD_SUM_DOWN];
            Assert.Equal(125, down.MyValue);
            Assert.Equal(50 + 90, down.MaxValue);
            Assert.Equal(50 + 68 + 74 + 75, down.OptimisticValue);

            // The table score adds the column's three sums: 90 + 80 + 125.
            Assert.Equal(90 + 80 + 125, table.Score);
        }

        [Fact]
        public void ColumnsAreFilledInTheirOrder()
        {
            Game.ResetRules();
            ScoreTable table = new ScoreTable(6);
            WriteValidation[] rules = new WriteValidation[6];
            for (int i = 0; i < 6; i++)
                rules[i] = new WriteValidation(i, table[i]);
            // Asks whether the rule object of a column accepts writing in the given row.
            System.Func<int, int, bool> valid = (column, row) => rules[column].IsValid((ScoreField)table[column][row]);

            // Down accepts only its top row at first. Writing row 5 directly is enough to open
            // Max, and a filled row is no longer accepted.
            Assert.True(valid(Constants.COLUMN_DOWN, 0));
            Assert.False(valid(Constants.COLUMN_DOWN, 1));
            Assert.False(valid(Constants.COLUMN_DOWN, Constants.FIELD_MAX));
            table[Constants.COLUMN_DOWN][5].MyValue = 12;
            Assert.True(valid(Constants.COLUMN_DOWN, Constants.FIELD_MAX));
            Assert.False(valid(Constants.COLUMN_DOWN, 5));

            // Up starts at yamb. Filling kent opens Min.
            Assert.True(valid(Constants.COLUMN_UP, Constants.FIELD_YAMB));
            Assert.False(valid(Constants.COLUMN_UP, Constants.FIELD_POKER));
            table[Constants.COLUMN_UP][Constants.FIELD_KENT].MyValue = 45;
            Assert.True(valid(Constants.COLUMN_UP, Constants.FIELD_MIN));

            // Middle starts at rows 5 and Max. Min opens once Max is filled.
            Assert.True(valid(Constants.COLUMN_MIDDLE, 5));
            Assert.True(valid(Constants.COLUMN_MIDDLE, Constants.FIELD_MAX));
            Assert.False(valid(Constants.COLUMN_MIDDLE, 4));
            Assert.False(valid(Constants.COLUMN_MIDDLE, Constants.FIELD_MIN));
            table[Constants.COLUMN_MIDDLE][Constants.FIELD_MAX].MyValue = 25;
            Assert.True(valid(Constants.COLUMN_MIDDLE, Constants.FIELD_MIN));

            Assert.True(valid(Constants.COLUMN_FREE, 3));
            Assert.False(valid(Constants.COLUMN_ASSIGN, 3));
            Assert.False(valid(Constants.COLUMN_HAND, 3));

            // CanHand opens both the hand and the assign column.
            WriteValidation.CanHand = true;
            Assert.True(valid(Constants.COLUMN_HAND, 3));
            Assert.True(valid(Constants.COLUMN_ASSIGN, 3));
            WriteValidation.CanHand = false;

            // While assigning, only the assign column is accepted and free is refused.
            WriteValidation.Assigning = true;
            Assert.True(valid(Constants.COLUMN_ASSIGN, 3));
            Assert.False(valid(Constants.COLUMN_FREE, 3));
            Game.ResetRules();
        }
    }
}
