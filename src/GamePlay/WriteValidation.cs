/// <summary>
/// Summary description for WriteValidation.
/// </summary>
/// 

namespace Yamb.GamePlay
{
    /// <summary>
    /// Summary description for WriteValidation.
    /// </summary>
    public class WriteValidation
    {
        /// <summary>
        /// These flags are static, so every column's validator sees the same assign/hand state when
        /// a field is checked.
        /// </summary>
        public static bool Assigning;
        public static bool AssignedCanUndo;
        public static bool CanHand;
        private readonly int columnNo;
        private readonly ScoreField[] scoreFields;
        /// <summary>
        /// While a field is assigned, a field that already has a value can still pass the first
        /// check in IsValid.
        /// </summary>
        public static ScoreField Assigned;
        public static bool Writing;

        public WriteValidation(int columnNo, ScoreColumn column)
        {
            this.columnNo = columnNo;
            // Maps the 12 writable fields out of the column's 15 rows, skipping rows 6 and 9: i
            // 0–5 read rows 0–5, i 6–7 read rows 7–8, and i 8–11 read rows 10–13.
            scoreFields = new ScoreField[Constants.FIELD_COUNT_DYNAMIC];
            for (int i = 0; i < Constants.FIELD_COUNT_DYNAMIC; i++)
            {
                if (i < 6)
                {
                    scoreFields[i] = (ScoreField)column[i];
                }
                else if (i < 8)
                {
                    scoreFields[i] = (ScoreField)column[i + 1];
                }
                else
                {
                    scoreFields[i] = (ScoreField)column[i + 2];
                }
            }
        }

        private int ColumnNo
        {
            get
            {
                return this.columnNo;
            }
        }

        public bool IsValid(ScoreField field)
        {
            // A filled field is refused unless an assigned field is pending.
            if (field.MyValue.HasValue && null == WriteValidation.Assigned)
            {
                return false;
            }
            // This check comes before the Assigning check below, so while assigning, only the
            // Assign column accepts fields.
            if (this.ColumnNo == Constants.COLUMN_ASSIGN)
            {
                if (WriteValidation.Assigning || WriteValidation.Assigned != null || WriteValidation.CanHand)
                {
                    return true;
                }
                return false;
            }
            else if (WriteValidation.Assigning)
            {
                return false;
            }

            if (columnNo == Constants.COLUMN_FREE)
            {
                return true;
            }
            else if (Constants.COLUMN_UP == columnNo)
            {
                // The Up column fills from the bottom: the last field (index 11) is always open,
                // and any other field opens only once the field below it has a value, e.g. index
                // 10 needs index 11.
                if (field == scoreFields[Constants.FIELD_COUNT_DYNAMIC - 1])
                {
                    return true;
                }
                int i = 0;
                while (i < Constants.FIELD_COUNT_DYNAMIC && field != scoreFields[i])
                {
                    i++;
                }
                return scoreFields[i + 1].MyValue.HasValue;
            }
            else if (Constants.COLUMN_MIDDLE == columnNo)
            {
                // The Middle column grows outward from indexes 5 and 6: a field below 5 needs the
                // next one filled (4 needs 5), and a field above 6 needs the previous one filled
                // (7 needs 6).
                if (field == scoreFields[5] || field == scoreFields[6])
                {
                    return true;
                }
                int i = 0;
                while (i < Constants.FIELD_COUNT_DYNAMIC && field != scoreFields[i])
                {
                    i++;
                }

                if (i < 5)
                {
                    if (scoreFields[i + 1].MyValue.HasValue)
                    {
                        return true;
                    }
                }
                if (i > 6)
                {
                    return (scoreFields[i - 1].MyValue.HasValue);
                }
                return false;
            }
            else if (Constants.COLUMN_DOWN == columnNo)
            {
                // The Down column fills from the top: index 0 is always open, and index i needs
                // index i − 1 to have a value.
                if (field == scoreFields[0])
                {
                    return true;
                }
                int i = 0;
                while (i < Constants.FIELD_COUNT_DYNAMIC && field != scoreFields[i])
                {
                    i++;
                }
                return scoreFields[i - 1].MyValue.HasValue;
            }
            else if (Constants.COLUMN_HAND == columnNo)
            {
                if (CanHand)
                {
                    return true;
                }

                return false;
            }
            return false;
        }
    }

}
