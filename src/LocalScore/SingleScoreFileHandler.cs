/*
 * Keeps one game's score table in its own file inside the Saved folder. GetFileName builds the
 * file name from gameType and the score's date down to the second. Write and read both go through
 * it, so a score can only be found again with the same date. Writing creates or overwrites the
 * file. Reading returns null for a missing file; otherwise it reads a leading version number and
 * passes it to ReadFields.
 */
using System.IO;
using Yamb.GamePlay;

using Yamb.Util;

namespace Yamb.LocalScore
{
	public class SingleScoreFileHandler : SingleScoreHandler
    
	{
        protected string GetFileName(SimpleScore simpleScore)
        {
            // For game type "64" the name is "s6_4" followed by twelve date digits; gameType needs
            // at least one character or Substring throws.
            return Constants.ScoresPath + "\\s"
                    + gameType.Substring(0, 1) + "_"
                    + gameType.Substring(1)
                    + string.Format("{0:yyMMddhhmmss}", simpleScore.Date);
        }

        public void DeleteSingleScore(SimpleScore simpleScore)
		{
            File.Delete(GetFileName(simpleScore));
        }

        /// <summary>
        /// File.Create replaces any existing file of that name, and the using block closes it even
        /// if WriteFields throws.
        /// </summary>
        public override void WriteSingleScore(SimpleScore simpleScore, ScoreTable scoreTable)
        {
            using (FileStream outStream = File.Create(GetFileName(simpleScore)))
            {
                WriteFields(outStream, simpleScore, scoreTable);
            }
        }

        public override ScoreTable ReadSingleScore(SimpleScore simpleScore)
        {
            string fileName = GetFileName(simpleScore);
            if (!File.Exists(fileName))
            {
                return null;
            }
            using (FileStream inStream = File.OpenRead(fileName))
            {
                // The version number comes first in the file and is read before the fields, so
                // ReadFields can parse according to it.
                int versionNo = FileHelper.ReadInt(inStream);
                return ReadFields(inStream, versionNo);
			}
		}
    }
}
