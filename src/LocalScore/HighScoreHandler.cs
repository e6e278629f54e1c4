/*
 * Holds a list of SimpleScore records together with the query options that subclasses use when
 * they fetch scores: page, sort, my scores only, game type, monthly and an id. ReadFields parses a
 * version int, a count and that many records, and WriteFields writes the list back out in the same
 * layout. ReadFields only appends and never clears, so a reader that wants fresh results has to
 * replace highScores before calling it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Yamb.LocalScore {
    public abstract class HighScoreHandler {
        protected List<SimpleScore> highScores = new List<SimpleScore>();
        /// <summary>
        /// Pages are numbered from 1.
        /// </summary>
        protected int pageNumber = 1;
        protected bool sortAscending = false;
        protected string sortCriteria;
        protected bool myScoresOnly = false;
        protected string gameType;
        protected bool monthlyScores = false;
        /// <summary>
        /// Any value above zero switches off the my-scores filter in ReadFields.
        /// </summary>
        protected int myInHighScores = 0;

        public abstract List<SimpleScore> ReadHighScores();
        public abstract void WriteHighScores();

        public bool SortAscending {
            get { return sortAscending; }
            set { sortAscending = value; }
        }
        public string SortCriteria {
            get { return sortCriteria; }
            set { sortCriteria = value; }
        }
        public bool MyScoresOnly {
            get { return myScoresOnly; }
            set { myScoresOnly = value; }
        }
        public string GameType {
            get { return gameType; }
            set { gameType = value; }
        }
        public bool MonthlyScores {
            get { return monthlyScores; }
            set { monthlyScores = value; }
        }

        public int PageNumber {
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        public int MyInHighScores {
            get { return myInHighScores; }
            set { myInHighScores = value; }
        }

        public List<SimpleScore> HighScores {
            get { return highScores; }
        }

        protected void ReadFields(Stream reader, int fileVersion) {
            // When the version differs, nothing is read, the list stays unchanged and the stream
            // is left where it was.
            if (fileVersion == Constants.FILE_VERSION_HIGH_SCORE) {
                int count = Yamb.Util.FileHelper.ReadInt(reader);
                for (int i = 0; i < count; i++) {
                    SimpleScore simpleScore = new SimpleScore();
                    simpleScore.Read(reader);
                    // The position in the stream fills in No: the third record gets 3. This
                    // happens when the record had 0, and for every record when this is a
                    // HighScoreFileHandler.
                    if (simpleScore.No == 0 || this is HighScoreFileHandler) {
                        simpleScore.No = i + 1;
                    }
                    // Every record is read before this test, so skipping one still keeps the
                    // stream in step with the next.
                    if (myInHighScores > 0 || !myScoresOnly
                        || simpleScore.Name.Equals(Constants.Username)) {
                        highScores.Add(simpleScore);
                    }
                }
            }
        }

        protected void WriteFields(Stream writer) {
            // The layout matches what ReadFields expects: the version, the count, then each
            // record.
            Yamb.Util.FileHelper.WriteInt(writer, Constants.FILE_VERSION_HIGH_SCORE);
            Yamb.Util.FileHelper.WriteInt(writer, highScores.Count);
            for (int i = 0; i < highScores.Count; i++) {
                highScores[i].Write(writer);
            }
        }
    }
}
