using System.IO;
using Yamb.GamePlay;
using Yamb.Util;
using System.Collections.Generic;

namespace Yamb.LocalScore {
    /// <summary>
    /// Handles reading and writing high scores to high score file.
    /// </summary>
    public class HighScoreFileHandler: HighScoreHandler {
        protected string highScoreFileName;

        public HighScoreFileHandler() 
            : base() {
        }

        /// <summary>
        /// Adds this new high score on its appropriate place in the high scores list read from the high score file. Rewrites the high score file.
        /// Call this method when the game is over and the player would like the main score, game score and score table to be saved in the high score file.
        /// </summary>
        /// <param name="simpleScore">This contains the main score and the game score data and place in the high scores.</param>
        /// <param name="scoreTable">The score table(s).</param>
        public void AddHighScore(SimpleScore simpleScore, ScoreTable scoreTable) {
            // The file name depends on the game type, so the same handler reads and writes a
            // separate file for each variant.
            this.highScoreFileName = Constants.ScoresPath + @"\high" + gameType + ".ymb";
            this.ReadHighScores();
            // Insert in the appropriate place
            bool inserted = false;
            for (int i = 0; i < this.highScores.Count; i++) {
                // Using <= puts a new score ahead of any equal older score, so among ties the
                // latest game ranks higher.
                if (this.highScores[i].Score <= simpleScore.Score) {
                    this.highScores.Insert(i, simpleScore);
                    inserted = true;
                    break;
                }
            }
            if (!inserted) {
                this.highScores.Add(simpleScore);
            }
            // Save single score
            SingleScoreFileHandler singleScoreFileHandler = new SingleScoreFileHandler();
            singleScoreFileHandler.GameType = Constants.GameType;
            // Delete redundant single scores (if there are more than 100 high scores the list is cut to 100)
            if (this.highScores.Count > Constants.MAX_LOCAL_HIGH_SCORES) {
                singleScoreFileHandler.DeleteSingleScore(this.highScores[Constants.MAX_LOCAL_HIGH_SCORES]);
                this.highScores.RemoveAt(Constants.MAX_LOCAL_HIGH_SCORES);
            }
            // The new score's single-score data is written only while the score stays in the list.
            if (this.highScores.Contains(simpleScore))
                singleScoreFileHandler.WriteSingleScore(simpleScore, scoreTable);
            // Save high scores
            this.WriteHighScores();
        }

        /// <summary>
        /// Clears the cached list before reading, so a missing or empty file always leaves an empty
        /// list instead of stale entries.
        /// </summary>
        public override List<SimpleScore> ReadHighScores() {
            this.highScoreFileName = Constants.ScoresPath + @"\high" + gameType + ".ymb";
            this.highScores.Clear();
            if (!File.Exists(this.highScoreFileName)) return this.highScores;
            using (FileStream fs = File.OpenRead(this.highScoreFileName)) {
                // Is the file empty?
                if (fs.Length == 0L) return this.highScores;
                // Read the file version from the highscore file
                int fileVersion = FileHelper.ReadInt(fs);
                // Now read the high scores as that version writes them
                this.ReadFields(fs, fileVersion);
            }
            return this.highScores;
        }

        public override void WriteHighScores() {
            // File.Create truncates, so a shorter list written over a longer file leaves no old bytes.
            using (FileStream fs = File.Create(this.highScoreFileName)) {
                this.WriteFields(fs);
            }
        }
    }
}
