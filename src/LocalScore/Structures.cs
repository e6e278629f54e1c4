/*
 * Writes score data to streams and reads it back through FileHelper. SingleScoreHandler writes a
 * header and then every field of a ScoreTable, row by row, and ReadFields rebuilds a table from
 * that layout; subclasses supply ReadSingleScore and WriteSingleScore. SimpleScore is a plain
 * record of id, position, name, score and date, and its Write and Read use the same field order.
 */
using System;
using System.IO;

using Yamb.GamePlay;
using Yamb.Util;

namespace Yamb.LocalScore
{
	abstract public class SingleScoreHandler
	{
		protected string gameType;

		abstract public ScoreTable ReadSingleScore(SimpleScore simpleScore);
		abstract public void WriteSingleScore(SimpleScore simpleScore, ScoreTable scoreTable);

		public SingleScoreHandler()
		{
		}

		public string GameType
		{
			get{return gameType;}
			set
			{
				gameType = value;		    
			}
		}

		public void WriteFields(Stream writer, SimpleScore simpleScore, ScoreTable scoreTable)
		{
			FileHelper.WriteInt(writer, Constants.FILE_VERSION_SINGLE_SCORE);
			FileHelper.WriteName(writer, simpleScore.Name);
			// Only the HTTP handler adds the password after the name.
			if(this is SingleScoreHttpHandler)
				FileHelper.WriteName(writer, Constants.Password);
			FileHelper.WriteInt(writer, simpleScore.Score);
			FileHelper.WriteDateTime(writer, simpleScore.Date);

			// Version 1

			for(int i=0; i<Constants.FIELD_COUNT; i++)
			{
				for(int j=0; j<scoreTable.NoOfColumns; j++)
				{

                    bool shorten = (i == Constants.FIELD_SUM_DOWN);
                    // Empty cells are stored as 255, or as 285 in the FIELD_SUM_DOWN row, which is
                    // also the only row written with the shorten flag.
                    FileHelper.WriteByte(writer, scoreTable[j][i].MyValue.HasValue ? scoreTable[j][i].MyValue.Value : shorten ? 285 : 255, shorten);
				}
			}
		}
	
		public ScoreTable ReadFields(Stream reader, int fileVersion)
		{
			// The column count is the gameType text after its first character, so a type whose
			// tail is "6" gives six columns.
			int noOfColumns = Convert.ToInt32(gameType.Substring(1));
			ScoreTable scoreTable = new ScoreTable(noOfColumns);

            // The caller has already read the version; any other version returns a table whose
            // fields are all left empty.
            if (fileVersion == Constants.FILE_VERSION_SINGLE_SCORE)
            {
                scoreTable.Name = FileHelper.ReadName(reader);
                // Score and date are read only to move past them and are not kept.
                int score = FileHelper.ReadInt(reader);
                DateTime dateTime = FileHelper.ReadDateTime(reader);

                for (int i = 0; i < Constants.FIELD_COUNT; i++)
                {
                    for (int j = 0; j < noOfColumns; j++)
                    {
                        bool shorten = (i == Constants.FIELD_SUM_DOWN);
                        int scoreByte = FileHelper.ReadByte(reader, shorten);
                        // 285 always means empty, while 255 means empty only outside the
                        // FIELD_SUM_DOWN row, matching what WriteFields stores.
                        scoreTable[j][i].MyValue = ((scoreByte == 285 || (scoreByte == 255 && !shorten)) ? (int?)null : scoreByte);
                    }
                }
            }

			return scoreTable;
		}
	}

	public class SimpleScore
	{
		int scoreId;
		int no;
		string name;
		int score;
		DateTime date;

		public int ScoreId
		{
			get{return scoreId;}
			set{scoreId = value;}
		}

		public int No
		{
			get{return no;}
			set{no = value;}
		}

		public string Name
		{
			get{return name;}
			set{name = value;}
		}

		public int Score
		{
			get{return score;}
			set{score = value;}
		}

		public DateTime Date
		{
			get{return date;}
			set{date = value;}
		}

		/// <summary>
		/// Read must consume these fields in this same order.
		/// </summary>
		public void Write(Stream stream)
		{
			FileHelper.WriteInt(stream, ScoreId);
			FileHelper.WriteInt(stream, No);
			FileHelper.WriteName(stream, Name);
			FileHelper.WriteInt(stream, Score);
			FileHelper.WriteDateTime(stream, Date);
		}	

		public void Read(Stream stream)
		{
			ScoreId = FileHelper.ReadInt(stream);
			No = FileHelper.ReadInt(stream);
			Name = FileHelper.ReadName(stream);
			Score = FileHelper.ReadInt(stream);
			Date = FileHelper.ReadDateTime(stream);
		}	
	}

}
