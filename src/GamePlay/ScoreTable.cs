/*
 * Builds one player's score sheet as a panel: a caption column, one ScoreColumn per game column,
 * and a side panel with a menu button and four CurScore displays. One array holds the four
 * displays, and the same array is handed to every ScoreColumn. The table answers the turn logic's
 * questions about which fields are still empty, and it treats a field as empty when its Text is
 * "". Undo goes to the shared ScoreField undo record first and then back to the form. Score reads
 * the fourth display, the one labelled Total.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Yamb.Util;
using Yamb.Properties;

namespace Yamb.GamePlay
{
	public class ScoreTable : Panel
	{
        public string Name { get;  set; }

		/// <summary>
		/// Bit flags returned by MustAssignHand and tested together in YambForm.FirstThrown;
		/// MUST_HAND + MUST_ASSIGN is 3, with both bits set.
		/// </summary>
		public const int MUST_ASSIGN = 1;
		public const int MUST_HAND = 2;

		private int noOfColumns;
		IList<ScoreColumn> columns;
		bool enabled;
        private WriteValidation[] sValidations;
		/// <summary>
		/// The four running-score displays, indices 0 to 3 for Sum, Diff, Sum2 and Total; every
		/// ScoreColumn gets a reference to this same array.
		/// </summary>
		private CurScore[] curScore;
		private Panel pnlPercentages;
        protected bool isPopup;
        private Button cmdContextMenu;
        private ContextMenu mnu;

		public ScoreTable(int noOfColumns)
		{
            Height = Constants.COLUMN_HEIGHT;
			Width = 240;

			this.noOfColumns = noOfColumns;
			columns = new List<ScoreColumn>();
			curScore = new CurScore[4];
			
			for(int i=0; i<4; i++)
				curScore[i] = new CurScore();

			CaptionColumn captionColumn = new CaptionColumn();
			captionColumn.Left = 0;
			captionColumn.Width = Constants.LEFT_CAPTION_CELL_WIDTH;
			captionColumn.Height = Constants.COLUMN_HEIGHT;
			Controls.Add(captionColumn);

			for(int i=0; i<noOfColumns; i++)
			{
				ScoreColumn column = new ScoreColumn(i, curScore);
				columns.Add(column);

				// Columns sit side by side after the caption column; with cell width w and caption
				// width c, column 2 starts at 2w + c.
				column.Left = i * Constants.CELL_WIDTH + Constants.LEFT_CAPTION_CELL_WIDTH;
				column.Width = Constants.CELL_WIDTH;

				Controls.Add(column);
			}

            BackColor = Color.LightBlue;

            pnlPercentages = new Panel();
            Controls.Add(pnlPercentages);
            pnlPercentages.Height = Height;
            // The side panel starts right after the last column, at noOfColumns * CELL_WIDTH plus
            // the caption width.
            pnlPercentages.Left = noOfColumns * Constants.CELL_WIDTH + Constants.LEFT_CAPTION_CELL_WIDTH;
			pnlPercentages.Top = 0;

            Font f = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Bold);

            // Context menu button

            cmdContextMenu = new Button();
            cmdContextMenu.Text = Resources.Menu_Menu;
            cmdContextMenu.Font = f;
            cmdContextMenu.ForeColor = Color.Black;
            cmdContextMenu.Top = 0;
            cmdContextMenu.Height = Constants.CELL_HEIGHT;
            cmdContextMenu.Width = 50;
            cmdContextMenu.Click += new EventHandler(cmdContextMenu_Click);
            pnlPercentages.Controls.Add(cmdContextMenu);
            
            // Sum

            Label lbl = new Label();
            lbl.Text = Resources.Sum;
            lbl.Font = f;
            lbl.ForeColor = Color.Black;
            lbl.Top = 20;
            lbl.Height = 15;
            pnlPercentages.BackColor = Color.LightBlue;

            pnlPercentages.Controls.Add(lbl);

            // Each display sits 15 pixels under its 15-pixel label (label at 20, display at 35),
            // and its tooltip comes from the matching CUR_SCORE_TOOLTIP entry.
            curScore[0].Top = 35;
            curScore[0].Height = 30;
            curScore[0].Tooltip = Constants.CUR_SCORE_TOOLTIP[0];
            pnlPercentages.Controls.Add(curScore[0]);

            // Diff
            
            lbl = new Label();
            lbl.Text = Resources.Diff;
            lbl.Font = f;
            lbl.ForeColor = Color.Black;
            lbl.Top = 80;
            lbl.Height = 15;
            pnlPercentages.Controls.Add(lbl);

            curScore[1].Top = 95;
            curScore[1].Height = 30;
            curScore[1].Tooltip = Constants.CUR_SCORE_TOOLTIP[1];
            pnlPercentages.Controls.Add(curScore[1]);

            lbl = new Label();
            lbl.Text = Resources.Sum2;
            lbl.Font = f;
            lbl.ForeColor = Color.Black;
            lbl.Top = 130;
            lbl.Height = 15;
            pnlPercentages.Controls.Add(lbl);

             curScore[2].Top = 145;
             curScore[2].Height = 30;
             curScore[2].Tooltip = Constants.CUR_SCORE_TOOLTIP[2];
            pnlPercentages.Controls.Add(curScore[2]);

            // Total

            lbl = new Label();
            lbl.Text = Resources.Total;
            lbl.Font = f;
            lbl.ForeColor = Color.Black;
            lbl.Top = 180;
            lbl.Height = 15;
            pnlPercentages.Controls.Add(lbl);

            curScore[3].Top = 195;
            curScore[3].Height = 30;
            // Only the Total display gets its own background and a larger 10-point font.
            curScore[3].BackColor = Color.WhiteSmoke;
            curScore[3].FontCurrent = new Font(FontFamily.GenericSansSerif, 10.0f, FontStyle.Bold);
            curScore[3].Tooltip = Constants.CUR_SCORE_TOOLTIP[3];
            pnlPercentages.Controls.Add(curScore[3]);

		}

        void cmdContextMenu_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            // The menu stays until the next one replaces it, as its item's click may come after Show returns.
            if (mnu != null)
                mnu.Dispose();
            mnu = new ContextMenu();
            new YambMenu(mnu);
            // The point is in table coordinates at the side panel's left edge; the button sits at
            // the panel's top, so its Bottom gives the right height there too.
            mnu.Show(this, new Point(pnlPercentages.Left, btn.Bottom));
        }



		public void CalcSums()
		{
			// Each sum field calculates its figures and refreshes its displays, all four among them.
			foreach(ScoreColumn column in columns)
				foreach(ScoreOrSumField field in column.Fields)
					if(field is SumField)
						((SumField)field).CalcSum();
		}


		public int NoOfColumns
		{
			get { return noOfColumns; }
		}

		public ScoreColumn this[int index]
		{
			get { return columns[index]; }
		}

		/// <summary>
		/// Says whether the player is forced into the assign or hand column. It returns 0 while any
		/// other column still has an empty field; otherwise it returns the starting bits minus the
		/// bit for each of those two columns that is already full. Four-column tables start with
		/// MUST_ASSIGN only, and others start with both bits.
		/// </summary>
		public int MustAssignHand
		{
			get	
			{
				int mustAssignHand = (noOfColumns==4 ? MUST_ASSIGN : MUST_HAND + MUST_ASSIGN);

				for (int j = 0; j < noOfColumns; j++)
                {
                    if(j == Constants.COLUMN_ASSIGN || j == Constants.COLUMN_HAND)
                    {
                        bool isFilled = false;
                        for (int i = 0; i < Constants.FIELD_COUNT; i++)
                        {
                            // Here isFilled turns true on the first empty field, so a bit is
                            // cleared only when its column has no empty field at all.
                            if (columns[j][i].Text.Equals(""))
                            {
                                isFilled = true;
                                break;
                            }
                        }
                        if (!isFilled)
                        {
                            // A full assign column keeps only the MUST_HAND bit, and a full hand
                            // column keeps only MUST_ASSIGN; starting at 3 with the hand column
                            // full gives 3 & 1 = 1.
                            if (j == Constants.COLUMN_ASSIGN)
                                mustAssignHand &= MUST_HAND;
                            else if (j == Constants.COLUMN_HAND)
                                mustAssignHand &= MUST_ASSIGN;
                        }
                    }
                    else
				    for(int i=0; i<Constants.FIELD_COUNT; i++)
						if(columns[j][i].Text.Equals(""))
							return 0;
                }
				return mustAssignHand;
			}
		}

		/// <summary>
		/// True while the assign column has at least one empty field; YambForm disables Assign
		/// after the first throw when this is false.
		/// </summary>
		public bool CanAssign()
		{
			for(int i=0; i<Constants.FIELD_COUNT; i++)
				if(columns[Constants.COLUMN_ASSIGN][i].Text.Equals(""))
					return true;

			return false;
		}

		/// <summary>
		/// True only when every field of every column has text; MoveToNext reads this from the last
		/// player's table to decide whether the game has ended.
		/// </summary>
		public bool PlayerEnded
		{
			get
			{
				for(int i=0; i<noOfColumns; i++)
				{
					for(int j=0; j<Constants.FIELD_COUNT; j++)
					{
						if(columns[i][j].Text.Equals(""))
							return false;
					}
				}
				return true;
			}
		}
			
		/// <summary>
		/// Stores the flag and copies it into each field's own Enabled property, which
		/// ScoreOrSumField keeps as a plain bool.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set 
            { 
                enabled = value;
				foreach(ScoreColumn sc in columns)
					foreach(ScoreOrSumField field in sc.Fields)
						field.Enabled = value;
			}
		}

		public void DoUndo()
		{
			// The choice is taken from the flags as they stand before the field undo runs. True
			// sends YambForm.DoUndo down the assign path, which leaves the dice and the current
			// player alone.
			bool undoAssigning = WriteValidation.AssignedCanUndo || WriteValidation.Assigning;
            ScoreField.UndoField.DoUndo();
			if(!undoAssigning)
				MainLogic.Instance.YambForm.DoUndo(false);
			else
				MainLogic.Instance.YambForm.DoUndo(true);
		}

		public int Score
		{
			get
			{ 
				return curScore[3].getCurScore();
			}
		}

        public bool IsPopup
        {
            get { return isPopup; }
            set 
            { 
                isPopup = value;
                // Popup tables hide the menu button; nothing else changes.
                cmdContextMenu.Visible = !isPopup;
            }
        }
    }
}
