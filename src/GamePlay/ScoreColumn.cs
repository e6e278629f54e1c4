/*
 * Builds one column of the sheet and wires its cells together: a caption on top, then FIELD_COUNT
 * cells, each placed by its index. Once all cells exist, each one gets the whole array to find the
 * sum cell it feeds. Every ScoreField then shares one WriteValidation for this column, and the
 * three sum cells are linked to the right panel's displays.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Yamb.GamePlay
{
    /// <summary>
    /// One column of the sheet: a header cell, then the 15 rows.
    /// </summary>
    public class ScoreColumn : Panel
    {
        private ScoreOrSumField[] fields;

        public ScoreColumn(int columnNo, CurScore[] curScore)
        {
            Height = Constants.COLUMN_HEIGHT;

            CaptionField caption = new CaptionField(Constants.COLUMN_TITLES[columnNo]);
            caption.Tooltip = Constants.COLUMN_TOOLTIPS[columnNo];
            caption.Height = Constants.CELL_HEIGHT;
            caption.Width = Constants.CELL_WIDTH;
            caption.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            Controls.Add(caption);

            fields = new ScoreOrSumField[Constants.FIELD_COUNT];
            // Rows 0 to 5 are the number rows and the others are placed by their constants, so
            // each constant must be a distinct index below FIELD_COUNT.
            for (int i = 0; i < 6; i++)
                fields[i] = new ScoreFieldUp(this, i);
            fields[Constants.FIELD_SUM_UP] = new SumFieldUp(this);
            fields[Constants.FIELD_MAX] = new ScoreFieldMax(this);
            fields[Constants.FIELD_MIN] = new ScoreFieldMin(this);
            fields[Constants.FIELD_DIFF] = new SumFieldMiddle(this);
            fields[Constants.FIELD_KENT] = new ScoreFieldKent(this);
            fields[Constants.FIELD_FULL] = new ScoreFieldFull(this);
            fields[Constants.FIELD_POKER] = new ScoreFieldPoker(this);
            fields[Constants.FIELD_YAMB] = new ScoreFieldYamb(this);
            fields[Constants.FIELD_SUM_DOWN] = new SumFieldDown(this);

            Font font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            for (int i = 0; i < Constants.FIELD_COUNT; i++)
            {
                // Each row sits below the caption: row 0 at CELL_HEIGHT, row 6 at 7 * CELL_HEIGHT.
                fields[i].Top = (i + 1) * Constants.CELL_HEIGHT;
                fields[i].Height = Constants.CELL_HEIGHT;
                fields[i].Width = Constants.CELL_WIDTH;
                fields[i].Font = font;
                fields[i].BackColor = fields[i] is SumField ? Color.LightGray : Color.White;
                // AddSumField runs only here, after every cell exists, since a cell looks up other
                // indexes in the array.
                fields[i].AddSumField(fields);
                Controls.Add(fields[i]);
            }

            // One validation object serves every score cell of the column; the sum cells get none.
            WriteValidation validation = new WriteValidation(columnNo, this);
            foreach (ScoreOrSumField field in fields)
            {
                if (field is ScoreField)
                    ((ScoreField)field).AddValidation(validation);
            }

            // The total display first, then the sum's own display.
            Attach((SumField)fields[Constants.FIELD_SUM_UP], curScore[3], curScore[0]);
            Attach((SumField)fields[Constants.FIELD_DIFF], curScore[3], curScore[1]);
            Attach((SumField)fields[Constants.FIELD_SUM_DOWN], curScore[3], curScore[2]);
        }

        /// <summary>
        /// Links a sum and a display both ways: the sum goes into the display's SumFields, which
        /// CurScore adds up, and the display is handed to the sum through addCurScore. Index 3 of
        /// curScore is the total across the sheet and 0 to 2 take the upper, middle and lower sums,
        /// so the array needs at least four displays.
        /// </summary>
        private static void Attach(SumField sumField, CurScore total, CurScore own)
        {
            sumField.addCurScore(total);
            total.SumFields.Add(sumField);
            sumField.addCurScore(own);
            own.SumFields.Add(sumField);
        }

        /// <summary>
        /// Rows do not count the caption, so row 0 is the ones, not the header.
        /// </summary>
        public ScoreOrSumField this[int row]
        {
            get { return fields[row]; }
        }

        public ScoreOrSumField[] Fields
        {
            get { return fields; }
        }
    }
}
