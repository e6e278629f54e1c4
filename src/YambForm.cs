/*
 * Runs the game's turn flow in the main window. Restart builds a dice panel and one ScoreTable per
 * player, then MoveToNext advances the one-based nextPlayer, so the current table is
 * scoreTables[nextPlayer - 1]. Throw counts throws from 1 to 3 and enables the throw button, the
 * current table and the dice to suit. Assign, Undo and Write share one screen position, and
 * ShowSecondButton shows one of them at a time. Turn state is split between this form and the
 * static WriteValidation flags, which ScoreTable also reads. When the last player's table is full,
 * the score is saved locally and, if the player is logged in, posted to the server with a retry
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Yamb.GamePlay;
using Yamb.Dialog;
using Yamb.Util;
using Yamb.LocalScore;

namespace Yamb
{
	/// <summary>
	/// Summary description for YambForm.
	/// </summary>
	public class YambForm : Form
	{
		/// <summary>
		/// Captions for cmdThrow: the number of the next throw, or the writing step after the third
		/// throw.
		/// </summary>
		public const string CAPTION_FIRST_THROW = "Throw - 1";
		public const string CAPTION_SECOND_THROW = "Throw - 2";
		public const string CAPTION_THIRD_THROW = "Throw - 3";
		public const string CAPTION_WRITE = "Writing...";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button cmdThrow;
		private System.Windows.Forms.Button cmdAssign;
		private System.Windows.Forms.Button cmdUndo;
		private System.Windows.Forms.Button cmdWrite;

		private GamePlay.DicePanel dicePanel;

		/// <summary>
		/// Throws made this turn, from 0 to 3; UndoThrowing holds the count saved at the end of the
		/// last Throw, which an undo restores.
		/// </summary>
		private int throwing = 0;
		private int undoThrowing = 0;

		protected List<ScoreTable> scoreTables;
		private Panel scorePanel;
		/// <summary>
		/// One-based: it is 0 only before the first MoveToNext, and briefly NoOfPlayers + 1 while
		/// MoveToNext checks for the end of the game.
		/// </summary>
		private int nextPlayer = 0;
		
		// Constructor.
		public YambForm()
		{
			InitializeComponent();
			
			Settings.ReadFromFile();

			MainLogic.Instance.YambForm = this;

			scoreTables = new List<ScoreTable>();
			
			scorePanel = new Panel();
			scorePanel.Top = 0;
			scorePanel.Left = 0;
			scorePanel.Height = Constants.COLUMN_HEIGHT;
			scorePanel.Width = 240;

			this.BackColor = Color.LightBlue;

			cmdThrow = new Button();
			Controls.Add(cmdThrow);
			cmdThrow.Top = 290;
			cmdThrow.Left= 0;
			cmdThrow.BackColor = Color.LemonChiffon;


			cmdAssign = new Button();
			Controls.Add(cmdAssign);
			// Assign, Undo and Write share this spot; ShowSecondButton keeps just one of them
			// visible.
			cmdAssign.Top  = 290;
			cmdAssign.Left = 100;
			cmdAssign.BackColor = Color.LemonChiffon;


			cmdUndo = new Button();
			Controls.Add(cmdUndo);
			cmdUndo.Top  = 290;
			cmdUndo.Left = 100;
			cmdUndo.Visible = false;
			cmdUndo.BackColor = Color.LemonChiffon;
			
			cmdWrite = new Button();
			Controls.Add(cmdWrite);
			cmdWrite.Top  = 290;
			cmdWrite.Left = 100;
			cmdWrite.Visible = false;
			cmdWrite.BackColor = Color.LemonChiffon;

			cmdThrow.Text = "Throw";
			cmdThrow.Click += new EventHandler(cmdThrow_Click);
			cmdAssign.Text = "Assign";
			cmdAssign.Click += new EventHandler(cmdAssign_Click);
			cmdUndo.Text = "Undo";
			cmdUndo.Click += new EventHandler(cmdUndo_Click);
			cmdWrite.Text = "Write";
			cmdWrite.Click += new EventHandler(cmdWrite_Click);
    		
			Controls.Add(scorePanel);

			NewGameDialog dlg = new NewGameDialog(true);
			dlg.ControlBox = false;
			dlg.ShowDialog();

			ClientSize = new Size(240, 353);
		}

		private void FillInFakes()
		{
			int[][] fakes = new int[6][];

			fakes[0] = new int[] {4,4,12,12,10,12,54,25,10,60,50,57,62,75,244 };
			fakes[1] = new int[] {4,4,9,12,25,24,108,27,8,76,50,58,74,75,257  };
			fakes[2] = new int[] {4,4,6,20,20,12,96,27,8,76,50,67,74,85,276 };
			fakes[3] = new int[] {5,8,12,12,15,24,106,27,7,100,50,62,74,90,276};
			fakes[4] = new int[] {5,8,12,12,15,24,106,27,7,100,50,62,74,90,276};
			fakes[5] = new int[] {5,8,12,12,15,24,106,27,7,100,50,62,74,90,276};

			for(int i=0; i<Constants.FIELD_COUNT; i++)
			{
				for(int j=0; j<Constants.NoOfColumns; j++)
				{
					scoreTables[0][j][i].MyValue = fakes[j][i];
				}
			}
			scoreTables[0][1][1].MyValue = null;
			scoreTables[0][1][6].MyValue = null;
		}
                 
		public void Restart()
		{
            if(dicePanel!=null)
            {
                // The old dice panel is removed and disposed before a new one with NoOfDices dice
                // is created and published to MainLogic.
                Controls.Remove(dicePanel);
                dicePanel.Dispose();
            }
			dicePanel = new DicePanel(Constants.NoOfDices);
            MainLogic.Instance.DicePanel = dicePanel;
            Controls.Add(dicePanel);
            dicePanel.Top = 313;

            foreach (ScoreTable oldScoreTable in scoreTables)
                oldScoreTable.Dispose();
            scoreTables.Clear();
            scorePanel.Controls.Clear();

            for (int i = 0; i < Constants.NoOfPlayers; i++)
            {
                ScoreTable scoreTable = new ScoreTable(Constants.NoOfColumns);
                scoreTables.Add(scoreTable);
                scorePanel.Controls.Add(scoreTable);
            }

			// Set to 0 so that the MoveToNext below lands on player 1 and resets the turn.
			nextPlayer = 0;
			// The old game's turn ends here, so no field stays assigned and Assign takes the
			// second button's place.
			WriteValidation.Assigned = null;
			WriteValidation.Assigning = false;
			WriteValidation.AssignedCanUndo = false;
			ShowSecondButton(cmdAssign);
			MoveToNext();
			MainLogic.Instance.ScoreTable = scoreTables[0];

			this.Text = Constants.Username + " - Yamb";
		}

		/// <summary>
		/// Starts a turn: only Throw is enabled, the current player's table and the dice stay off
		/// until the first throw, and the count goes back to 0.
		/// </summary>
		private void Reset()
		{
			cmdThrow.Enabled = true;
			cmdAssign.Enabled = false;
			scoreTables[nextPlayer-1].Enabled = false;
			dicePanel.Enabled = false;
			dicePanel.Reset();

            Throwing = 0;
			cmdThrow.Text = CAPTION_FIRST_THROW;
		}
		private void cmdThrow_Click(object sender, System.EventArgs e)
		{
			Throw(false);
		}

		protected override void OnLoad(EventArgs e)
		{ 
			base.OnLoad(e);
		}

        public int Throwing
        {
            get { return throwing; }
            set 
            { 
                throwing = value;
            }
        }

        public int UndoThrowing
        {
            get { return undoThrowing; }
            set { undoThrowing = value; }
        }

		/// <summary>
		/// With undoing set, the count is restored from UndoThrowing instead of throwing the dice,
		/// and the same per-count branches then reapply the button states.
		/// </summary>
		public void Throw(bool undoing)
		{
			WriteValidation.CanHand = false;
			if(!undoing)
			{
				Throwing++;
				dicePanel.Throw();
			}
			else
			{
				Throwing = UndoThrowing;
				dicePanel.Enabled = (Throwing<3);
				cmdThrow.Enabled = (Throwing<3);
				SetUndoEnabled(false);
			}

			// The third throw ends the turn through WriteScore.
			if(Throwing == 3)
				WriteScore(false);
			else if(Throwing == 2)
			{
				cmdThrow.Enabled = true;
				cmdAssign.Enabled = false;

				// After the second throw, the table stays clickable only if no field was assigned
				// after the first throw.
				scoreTables[nextPlayer-1].Enabled = (WriteValidation.Assigned==null);
				SecondThrown();

				// For an assigned field in rows 0 to 5, the dice panel gets row + 1, so row 2
				// passes 3.
				if(WriteValidation.Assigned!=null && WriteValidation.Assigned.row < 6)
				{ 
					MainLogic.Instance.DicePanel.SelectWhenAssign(WriteValidation.Assigned.row+1);
				}
			}
			else if(Throwing == 1)
			{
				cmdThrow.Enabled = true;
				cmdAssign.Enabled = true;
				// Hand play is allowed only right after the first throw; every Throw clears this
				// flag at the start.
				WriteValidation.CanHand = true;
				scoreTables[nextPlayer-1].Enabled = true;
				dicePanel.Enabled = true;
				FirstThrown();
			}

			switch(Throwing)
			{
				case 1:
					cmdThrow.Text = CAPTION_SECOND_THROW;
					break;
				case 2:
					cmdThrow.Text = CAPTION_THIRD_THROW;
					break;
				case 3:
					cmdThrow.Text = CAPTION_WRITE;
					break;
			}
            UndoThrowing = Throwing;
		}

		/// <summary>
		/// With no assigned field the player must pick one, so the current table is enabled again
		/// after being disabled above; otherwise the assigned field fills itself in.
		/// </summary>
		private void WriteScore(bool button)
		{
			cmdThrow.Enabled = false;
			scoreTables[nextPlayer-1].Enabled = false;
			cmdAssign.Enabled = false;
			dicePanel.Enabled = false;
			WriteValidation.CanHand = false;
			
			if(WriteValidation.Assigned == null)
			{
				if(button)
					WriteValidation.Writing = true; 
				WriteValidation.CanHand = false;
				scoreTables[nextPlayer-1].Enabled = true;
			}
			else
				WriteValidation.Assigned.FillIn();
        }

		public void ShowSecondButton(MenuItem cmd)
		{
			// Replaces the second top-level menu item, so the menu needs at least two items.
			mainMenu1.MenuItems.RemoveAt(1);
			mainMenu1.MenuItems.Add(cmd);
			cmd.Enabled = true;
		}

		public void ShowSecondButton(Button cmd)
		{
			cmdAssign.Visible = false;
			cmdUndo.Visible = false;
			cmdWrite.Visible = false;
			cmd.Visible = true;
			cmd.Enabled = true;
		}

		private void FirstThrown()
		{
			int must = scoreTables[nextPlayer-1].MustAssignHand;

			// A nonzero MustAssignHand forces the assign or hand column, so further throws are
			// blocked; MUST_ASSIGN alone gives 1 & 3 = 1.
			if((must & (ScoreTable.MUST_HAND + ScoreTable.MUST_ASSIGN)) > 0)
				cmdThrow.Enabled = false;


			ShowSecondButton(cmdAssign);
			if(!scoreTables[nextPlayer-1].CanAssign())
				cmdAssign.Enabled = false;

			cmdUndo.Enabled = false;
		}

		private void SecondThrown()
		{
			// After the second throw an assignment can no longer be undone, and with a field
			// assigned, Write takes Assign's place.
			WriteValidation.AssignedCanUndo = false;
			cmdUndo.Enabled = false;
			if(WriteValidation.Assigned != null)
				ShowSecondButton(cmdWrite);
		}

		public void MoveToNext()
        {
            bool Done = false;
			nextPlayer++;
			if(nextPlayer>Constants.NoOfPlayers)
            {
                // nextPlayer is now NoOfPlayers + 1, so nextPlayer - 2 is the last player's table.
                // The game ends only when that table is full; otherwise play wraps to player 1.
                if (scoreTables[nextPlayer - 2].PlayerEnded)
                    Done = true;
                else
                    nextPlayer=1;
			}
            if (!Done)
            {
                Reset();
                cmdThrow.Text = CAPTION_FIRST_THROW;
            }
            else
            {
                // As a turn's Reset does, so that a Throw that filled the last field keeps this
                // caption.
                Throwing = 0;
                cmdThrow.Text = "Game Ended";
                cmdThrow.Enabled = false;
                cmdUndo.Enabled = false;
                cmdAssign.Enabled = false;
                cmdWrite.Enabled = false;

				ScoreTable scoreTable = scoreTables[nextPlayer-2];
				SimpleScore simpleScore = new SimpleScore();
				simpleScore.Name = Constants.Username;
				simpleScore.Score = scoreTable.Score;
				simpleScore.Date = DateTime.Now;
				// The local high-score file is always written before any server post.
				HighScoreFileHandler fileHandler = new HighScoreFileHandler();
				fileHandler.GameType = Constants.GameType;
				fileHandler.AddHighScore(simpleScore, scoreTable);

				if(Constants.LoginToServer)
                {
					bool retry = true;

					while(retry)
					{
						try
						{	
							SingleScoreHttpHandler scoreHandler = new SingleScoreHttpHandler();
							scoreHandler.GameType = Constants.GameType;
							scoreHandler.WriteSingleScore(simpleScore, scoreTable);
							retry = false;
						}
						catch(Exception ex)
						{
							// A message naming both Username and Password counts as a login
							// failure: the player may retype the password, and the post is retried
							// with it.
							if(ex.Message.IndexOf("Username")>=0 && ex.Message.IndexOf("Password")>=0)
							{
								RetypePasswordDialog retypePasswordDialog = new RetypePasswordDialog();
						
								retypePasswordDialog.ControlBox = false;
								retypePasswordDialog.ShowDialog();

								retry = retypePasswordDialog.Retry;
								if(retry)
									Constants.Password = retypePasswordDialog.Password;
								retypePasswordDialog.Dispose();
							}

							else
							{
								retry = false;
								// Any other error offers Retry or Cancel, and Retry loops to post
								// again.
								DialogResult res = MessageBox.Show(ex.Message, "Error when posting high score", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								retry = (res == DialogResult.Retry);
							}
						}
					}
				}
            }
		}

		public void MoveToPrev()
		{
			// Wraps the one-based index backwards, so player 1 goes back to player NoOfPlayers.
			if(--nextPlayer == 0)
				nextPlayer = Constants.NoOfPlayers;
		}

		// Form overrides dispose to clean up the component list.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SuspendLayout();
			// 
			// YambForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Menu = this.mainMenu1;
			this.Name = "YambForm";
			this.Text = "YambForm";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetAssigning(bool assigning)
		{
			WriteValidation.Assigning = assigning;
			scoreTables[nextPlayer-1].Enabled = true;

			// While assigning, the player must pick a field before throwing again.
			cmdThrow.Enabled = (!assigning);
			cmdAssign.Enabled = false;
			cmdUndo.Enabled = true;
		}

		private void cmdAssign_Click(object sender, System.EventArgs e)
		{
			SetAssigning(true);
		}

		public void DoUndo(bool assignUndo)
		{ 
			SetUndoEnabled(false);
			// Throw(true) restores the saved throw count first. Only a non-assign undo then rolls
			// the dice back and returns to the previous player, leaving only that player's table
			// enabled.
			Throw(true);
			if(!assignUndo)
			{
				dicePanel.DoUndo();
				MoveToPrev();
				for (int i = 0; i < Constants.NoOfPlayers; i++)
					scoreTables[i].Enabled = false;
				scoreTables[nextPlayer-1].Enabled = true;
			}

			// Back at the first throw, Assign is offered again.
			if(Throwing == 1)
				ShowSecondButton(cmdAssign);

		}

		private void cmdUndo_Click(object sender, System.EventArgs e)
		{
			scoreTables[nextPlayer-1].DoUndo();
		}

		public void SetUndoEnabled(bool enabled)
		{
			// Enabling shows Undo as the second button, while disabling only greys it out; in both
			// cases CanHand follows whether exactly one throw has been made.
			if(enabled)
				ShowSecondButton(cmdUndo);
			else
				cmdUndo.Enabled = false;

			WriteValidation.CanHand = (Throwing==1);
		}

		private void cmdWrite_Click(object sender, System.EventArgs e)
		{
			if(WriteValidation.Assigned != null)
			{
                WriteValidation.Assigned.FillIn();

				// Undo becomes the visible second button but stays disabled right after a write.
				SetUndoEnabled(true);
				cmdUndo.Enabled = false;
			}
		}

    }

}
