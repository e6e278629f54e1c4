/*
 * Shows a page of high scores in a DataGrid, read from the local file handler or the HTTP handler
 * depending on the Server Scores menu. Each menu change, page step and header click updates form
 * state and then calls CallHandler. CallHandler copies that state (game type, my-scores filter,
 * monthly filter, sort) into the current handler, reads the list and rebinds the grid. A cell
 * click either opens the score in a SingleScoreForm or reloads with MyInHighScores set to that
 * score's id, as the On Click submenu chooses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Yamb.GamePlay;
using Yamb.Util;
using Yamb.Controls;
using Yamb.Properties;
using System.Collections.Generic;

namespace Yamb.LocalScore {
    /// <summary>
    /// Class for showing the high score table. Shows high scores from both the file and the database.
    /// </summary>
    public class HighScoreForm : Form {
        /// <summary>
        /// Column indices given to each HighlightMeTextboxColumn and compared with HitTest columns;
        /// they follow the order in which CreateColumns adds the styles, and COLUMN_NO keeps its
        /// default of 0.
        /// </summary>
        protected int COLUMN_NO;
        protected int COLUMN_SCORE = 1;
        protected int COLUMN_NAME = 2;
        protected int COLUMN_DATE = 3;

        private HighScoreHandler highScoreHandler;
        /// <summary>
        /// Header clicks switch the criterion between "Score" and "Date", and CallHandler hands
        /// both fields to the handler on every reload.
        /// </summary>
        private string sortCriteria = "Score";
        private bool sortAscending;
        private string gameType;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuOptions;
        private System.Windows.Forms.MenuItem mnuMyScoresOnly;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.MenuItem mnuServerScores;
        private System.Windows.Forms.DataGridTableStyle styGrid;
        private System.Windows.Forms.DataGridTextBoxColumn colNo;
        private System.Windows.Forms.DataGridTextBoxColumn colScore;
        private System.Windows.Forms.DataGrid grdHighScores;
        private System.Windows.Forms.DataGridTextBoxColumn colName;
        private System.Windows.Forms.DataGridTextBoxColumn colDate;
        private System.Windows.Forms.MenuItem mnu5Dices4Columns;
        private System.Windows.Forms.MenuItem mnu6Dices4Columns;
        private System.Windows.Forms.MenuItem mnu6Dices6Columns;
        private System.Windows.Forms.MenuItem mnuGameType;
        private System.Windows.Forms.MenuItem mnuNavigation;
        private System.Windows.Forms.MenuItem mnuPrevPage;
        private System.Windows.Forms.MenuItem mnuNextPage;
        private System.Windows.Forms.MenuItem mnuOnClick;
        private System.Windows.Forms.MenuItem mnuShowDetails;
        private System.Windows.Forms.MenuItem mnuShowInHighScores;
        private System.Windows.Forms.MenuItem mnuMonthlyScores;

        public HighScoreForm() {
            // This must run before CreateColumns, which adds its table style to the grdHighScores
            // created here.
            InitializeComponent();
            this.CreateColumns();
            grdHighScores.SelectionBackColor = Color.LightGray;
            this.mnuServerScores.Checked = Constants.LoginToServer;
            this.mnuShowDetails.Checked = true;
            this.gameType = Constants.GameType;
            this.GameTypeChanged();
            if (!mnuServerScores.Checked) {
                this.highScoreHandler = new HighScoreFileHandler();
            }
            else {
                this.highScoreHandler = new HighScoreHttpHandler();
            }
            // Passing true loads and binds the first list without a grid Refresh.
            this.CallHandler(true);
            this.Width = 400;
            
        }

        private void CreateColumns() {
            this.SuspendLayout();
            //
            // styGrid
            //
            this.styGrid = new DataGridTableStyle();
            // CallHandler overwrites this with the bound list's type name, which is what DataGrid
            // matches a table style against for a list source.
            this.styGrid.MappingName = "Scores";

            //
            // colNo
            //
            this.colNo = new HighlightMeTextboxColumn(this.grdHighScores, COLUMN_NO);
            this.colNo.Format = "";
            this.colNo.FormatInfo = null;
            this.colNo.HeaderText = "No";
            this.colNo.MappingName = "No";
            this.colNo.Width = 30;

            //
            // colScore
            //
            this.colScore = new HighlightMeTextboxColumn(this.grdHighScores, COLUMN_SCORE);
            this.colScore.Format = "";
            this.colScore.FormatInfo = null;
            this.colScore.HeaderText = "Score";
            this.colScore.MappingName = "Score";
            this.colScore.Width = 40;

            //
            // colName
            //
            this.colName = new HighlightMeTextboxColumn(this.grdHighScores, COLUMN_NAME);
            this.colName.Format = "";
            this.colName.FormatInfo = null;
            this.colName.HeaderText = "Username";
            this.colName.MappingName = "Name";
            this.colName.Width = 80;

            //
            // colDate
            //
            this.colDate = new HighlightMeTextboxColumn(this.grdHighScores, COLUMN_DATE);
            this.colDate.Format = "yyyy-MM-dd";
            this.colDate.FormatInfo = null;
            this.colDate.HeaderText = "Date";
            this.colDate.MappingName = "Date";
            this.colDate.Width = 60;

            this.styGrid.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
			this.colNo, this.colScore, this.colName, this.colDate});
            //
            // grdHighScores
            //
    		this.grdHighScores.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {this.styGrid});
            this.ResumeLayout();
        }

        /// <summary>
        /// Both branches are tested, but the two On Click menu handlers keep exactly one of them
        /// checked. CurrentRowIndex is used directly as an index into the handler's HighScores, so
        /// the grid must show that list in the same order.
        /// </summary>
        protected void OnClick() {
            if (this.mnuShowDetails.Checked) {
                Cursor.Current = Cursors.WaitCursor;
                SimpleScore simpleScore = this.highScoreHandler.HighScores[this.grdHighScores.CurrentRowIndex];
                SingleScoreForm singleScoreForm = new SingleScoreForm(simpleScore, this.mnuServerScores.Checked, this.gameType);
                Cursor.Current = Cursors.Default;
                // A score id left by an earlier Show in High Scores click is cleared, so the next
                // reload does not use it.
                this.highScoreHandler.MyInHighScores = 0;
                singleScoreForm.ShowDialog();
                singleScoreForm.Dispose();
            }
            if (this.mnuShowInHighScores.Checked) {
                Cursor.Current = Cursors.WaitCursor;
                SimpleScore simpleScore = this.highScoreHandler.HighScores[this.grdHighScores.CurrentRowIndex];
                // The my-scores filter is turned off before the reload, so the list is not limited
                // to the player's own scores.
                this.highScoreHandler.MyInHighScores = simpleScore.ScoreId;
                this.mnuMyScoresOnly.Checked = false;
                this.CallHandler(false);
                Cursor.Current = Cursors.Default;
            }
        }

        private void grdHighScores_Click(object sender, EventArgs e) {
        }

        private void grdHighScores_CurrentCellChanged(object sender, System.EventArgs e) {
        }

        protected void CallHandler(bool initialCall) {
            // For example, server on, my scores only and game "64" give Server, MyScores and
            // GameType64 texts; any game type other than "54" or "64" gets the GameType66 text.
            this.lblTitle.Text = (this.mnuServerScores.Checked ? Resources.Server : Resources.Local) +
                ": " + (this.mnuMyScoresOnly.Checked ? Resources.MyScores : Resources.HighScores) + 
                " - " + (this.gameType.Equals("54") ? Resources.GameType54 :
                    (this.gameType.Equals("64") ? Resources.GameType64 : Resources.GameType66));
            // Filters and sort are rewritten on each call so they match the menus before
            // ReadHighScores runs; PageNumber and MyInHighScores are not set here and carry over.
            this.highScoreHandler.MyScoresOnly = this.mnuMyScoresOnly.Checked;
            this.highScoreHandler.GameType = this.gameType;
            this.highScoreHandler.MonthlyScores = this.mnuMonthlyScores.Checked;
            this.highScoreHandler.SortCriteria = this.sortCriteria;
            this.highScoreHandler.SortAscending = this.sortAscending;
            try {
                // If reading throws, the catch below runs and the grid stays bound to the previous
                // list.
                List<SimpleScore> scores = this.highScoreHandler.ReadHighScores();
                // Under Mono the grid keeps an earlier empty list's zero rows unless it is unbound first.
                this.grdHighScores.DataSource = null;
                this.grdHighScores.DataSource = scores;
                this.mnuMonthlyScores.Enabled = this.mnuServerScores.Checked;
                if (this.mnuServerScores.Checked) {
                    this.mnuPrevPage.Enabled = this.highScoreHandler.PageNumber > 1;
                    // Enabled only when a full page came back: with exactly HIGH_SCORE_PAGE_SIZE
                    // rows it is on, with one fewer it is off.
                    this.mnuNextPage.Enabled = scores.Count == Constants.HIGH_SCORE_PAGE_SIZE;
                    // A count of 1 means only Options is left, so Navigation was removed by an
                    // earlier local-score call and is appended again.
                    if (this.mainMenu1.MenuItems.Count == 1) {
                        this.mainMenu1.MenuItems.Add(this.mnuNavigation);
                    }
                }
                // Mono's Remove throws for an item that is not there, so it is removed only once.
                else if (this.mainMenu1.MenuItems.Contains(this.mnuNavigation)) {
                    this.mainMenu1.MenuItems.Remove(this.mnuNavigation);
                }
                // For List<SimpleScore> this name is "List`1", so the table style and its four
                // columns apply to the bound list.
                this.styGrid.MappingName = this.grdHighScores.DataSource.GetType().Name;
                if (!initialCall) {
                    this.grdHighScores.Refresh();
                }
            }
            catch (Exception e) {
                // The form stays open and the menus keep their last state.
                MessageBox.Show(e.Message, Resources.Error_HighScores_Title, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Changing a filter returns to page 1 and clears MyInHighScores, so the new list starts
        /// from the top.
        /// </summary>
        private void mnuMyScoresOnly_Click(object sender, System.EventArgs e) {
            this.mnuMyScoresOnly.Checked = !this.mnuMyScoresOnly.Checked;
            this.highScoreHandler.PageNumber = 1;
            this.highScoreHandler.MyInHighScores = 0;
            this.CallHandler(false);
        }

        private void mnuMonthlyScores_Click(object sender, System.EventArgs e) {
            this.mnuMonthlyScores.Checked = !this.mnuMonthlyScores.Checked;
            this.highScoreHandler.PageNumber = 1;
            this.highScoreHandler.MyInHighScores = 0;
            this.CallHandler(false);
        }

        private void mnuServerScores_Click(object sender, System.EventArgs e) {
            // A new handler is made on every toggle; CallHandler reapplies filters and sort, but
            // page and MyInHighScores are left to the new handler.
            this.mnuServerScores.Checked = !this.mnuServerScores.Checked;
            if (!mnuServerScores.Checked) {
                this.highScoreHandler = new HighScoreFileHandler();
            }
            else {
                this.highScoreHandler = new HighScoreHttpHandler();
            }
            this.CallHandler(false);
        }

        private void GameTypeChanged() {
            // With gameType one of the three codes, exactly one item ends up ticked.
            this.mnu5Dices4Columns.Checked = this.gameType.Equals("54");
            this.mnu6Dices4Columns.Checked = this.gameType.Equals("64");
            this.mnu6Dices6Columns.Checked = this.gameType.Equals("66");
        }

        private void mnu5Dices4Columns_Click(object sender, System.EventArgs e) {
            this.gameType = "54";
            this.GameTypeChanged();
            // Switching game type resets the page and MyInHighScores, as the filter toggles do.
            this.highScoreHandler.PageNumber = 1;
            this.highScoreHandler.MyInHighScores = 0;
            this.CallHandler(false);
        }

        private void mnu6Dices4Columns_Click(object sender, System.EventArgs e) {
            this.gameType = "64";
            this.GameTypeChanged();
            this.highScoreHandler.PageNumber = 1;
            this.highScoreHandler.MyInHighScores = 0;
            this.CallHandler(false);
        }

        private void mnu6Dices6Columns_Click(object sender, System.EventArgs e) {
            this.gameType = "66";
            this.GameTypeChanged();
            this.highScoreHandler.PageNumber = 1;
            this.highScoreHandler.MyInHighScores = 0;
            this.CallHandler(false);
        }

        private void mnuPrevPage_Click(object sender, System.EventArgs e) {
            if (this.highScoreHandler.PageNumber > 1) this.highScoreHandler.PageNumber--;
            this.CallHandler(false);
        }

        private void mnuNextPage_Click(object sender, System.EventArgs e) {
            // There is no upper bound here; CallHandler disables Next Page once a short page comes
            // back.
            this.highScoreHandler.PageNumber++;
            this.CallHandler(false);
        }

        private void mnuShowDetails_Click(object sender, System.EventArgs e) {
            // Show Details and Show in High Scores act as a radio pair that OnClick reads.
            this.mnuShowDetails.Checked = true;
            this.mnuShowInHighScores.Checked = false;
        }

        private void mnuShowInHighScores_Click(object sender, System.EventArgs e) {
            this.mnuShowDetails.Checked = false;
            this.mnuShowInHighScores.Checked = true;
        }

        private void grdHighScores_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            // HitTest tells a header click from a cell click at the mouse position.
            DataGrid.HitTestInfo hitTestInfo = this.grdHighScores.HitTest(e.X, e.Y);
            if (hitTestInfo.Type == DataGrid.HitTestType.ColumnHeader) {
                // A new criterion starts descending; clicking the current one flips direction.
                // From the default Score descending, a Score click gives ascending, then a Date
                // click gives Date descending.
                if (hitTestInfo.Column == COLUMN_SCORE) {
                    if (!this.sortCriteria.Equals("Score")) {
                        this.sortCriteria = "Score";
                        this.sortAscending = false;
                    }
                    else {
                        this.sortAscending = !this.sortAscending;
                    }
                }
                if (hitTestInfo.Column == COLUMN_DATE) {
                    if (!this.sortCriteria.Equals("Date")) {
                        this.sortCriteria = "Date";
                        this.sortAscending = false;
                    }
                    else {
                        this.sortAscending = !this.sortAscending;
                    }
                }
                // Clicks on the No or Username header leave the sort unchanged but still reload.
                this.CallHandler(false);
            }
            if (hitTestInfo.Type == DataGrid.HitTestType.Cell) {
                // A cell click in any column runs OnClick for the current row.
                this.OnClick();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// mnuNavigation is added to the main menu here, so the menu starts with two items;
        /// CallHandler removes it for local scores and puts it back for server scores.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuOptions = new System.Windows.Forms.MenuItem();
            this.mnuMyScoresOnly = new System.Windows.Forms.MenuItem();
            this.mnuServerScores = new System.Windows.Forms.MenuItem();
            this.mnuGameType = new System.Windows.Forms.MenuItem();
            this.mnu5Dices4Columns = new System.Windows.Forms.MenuItem();
            this.mnu6Dices4Columns = new System.Windows.Forms.MenuItem();
            this.mnu6Dices6Columns = new System.Windows.Forms.MenuItem();
            this.mnuMonthlyScores = new System.Windows.Forms.MenuItem();
            this.mnuNavigation = new System.Windows.Forms.MenuItem();
            this.mnuPrevPage = new System.Windows.Forms.MenuItem();
            this.mnuNextPage = new System.Windows.Forms.MenuItem();
            this.mnuOnClick = new System.Windows.Forms.MenuItem();
            this.mnuShowDetails = new System.Windows.Forms.MenuItem();
            this.mnuShowInHighScores = new System.Windows.Forms.MenuItem();
            this.grdHighScores = new System.Windows.Forms.DataGrid();
            this.lblTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuOptions);
            this.mainMenu1.MenuItems.Add(this.mnuNavigation);
            // 
            // mnuOptions
            // 
            this.mnuOptions.MenuItems.Add(this.mnuMyScoresOnly);
            this.mnuOptions.MenuItems.Add(this.mnuServerScores);
            this.mnuOptions.MenuItems.Add(this.mnuGameType);
            this.mnuOptions.MenuItems.Add(this.mnuMonthlyScores);
            this.mnuOptions.Text = "Options";
            // 
            // mnuMyScoresOnly
            // 
            this.mnuMyScoresOnly.Text = "My Scores Only";
            this.mnuMyScoresOnly.Click += new System.EventHandler(this.mnuMyScoresOnly_Click);
            // 
            // mnuServerScores
            // 
            this.mnuServerScores.Text = "Server Scores";
            this.mnuServerScores.Click += new System.EventHandler(this.mnuServerScores_Click);
            // 
            // mnuGameType
            // 
            this.mnuGameType.MenuItems.Add(this.mnu5Dices4Columns);
            this.mnuGameType.MenuItems.Add(this.mnu6Dices4Columns);
            this.mnuGameType.MenuItems.Add(this.mnu6Dices6Columns);
            this.mnuGameType.Text = "Game Type";
            // 
            // mnu5Dices4Columns
            // 
            this.mnu5Dices4Columns.Text = "5 Dice, 4 Columns";
            this.mnu5Dices4Columns.Click += new System.EventHandler(this.mnu5Dices4Columns_Click);
            // 
            // mnu6Dices4Columns
            // 
            this.mnu6Dices4Columns.Text = "6 Dice, 4 Columns";
            this.mnu6Dices4Columns.Click += new System.EventHandler(this.mnu6Dices4Columns_Click);
            // 
            // mnu6Dices6Columns
            // 
            this.mnu6Dices6Columns.Text = "6 Dice, 6 Columns";
            this.mnu6Dices6Columns.Click += new System.EventHandler(this.mnu6Dices6Columns_Click);
            // 
            // mnuMonthlyScores
            // 
            this.mnuMonthlyScores.Text = "Monthly Scores";
            this.mnuMonthlyScores.Click += new System.EventHandler(this.mnuMonthlyScores_Click);
            // 
            // mnuNavigation
            // 
            this.mnuNavigation.MenuItems.Add(this.mnuPrevPage);
            this.mnuNavigation.MenuItems.Add(this.mnuNextPage);
            this.mnuNavigation.MenuItems.Add(this.mnuOnClick);
            this.mnuNavigation.Text = "Navigation";
            // 
            // mnuPrevPage
            // 
            this.mnuPrevPage.Text = "Previous Page";
            this.mnuPrevPage.Click += new System.EventHandler(this.mnuPrevPage_Click);
            // 
            // mnuNextPage
            // 
            this.mnuNextPage.Text = "Next Page";
            this.mnuNextPage.Click += new System.EventHandler(this.mnuNextPage_Click);
            // 
            // mnuOnClick
            // 
            this.mnuOnClick.MenuItems.Add(this.mnuShowDetails);
            this.mnuOnClick.MenuItems.Add(this.mnuShowInHighScores);
            this.mnuOnClick.Text = "On Click";
            // 
            // mnuShowDetails
            // 
            this.mnuShowDetails.Text = "Show Details";
            this.mnuShowDetails.Click += new System.EventHandler(this.mnuShowDetails_Click);
            // 
            // mnuShowInHighScores
            // 
            this.mnuShowInHighScores.Text = "Show in High Scores";
            this.mnuShowInHighScores.Click += new System.EventHandler(this.mnuShowInHighScores_Click);
            // 
            // grdHighScores
            // 
            this.grdHighScores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdHighScores.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.grdHighScores.Location = new System.Drawing.Point(0, 23);
            this.grdHighScores.Name = "grdHighScores";
            this.grdHighScores.Size = new System.Drawing.Size(240, 242);
            this.grdHighScores.TabIndex = 0;
            this.grdHighScores.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdHighScores_MouseUp);
            this.grdHighScores.CurrentCellChanged += new System.EventHandler(this.grdHighScores_CurrentCellChanged);
            this.grdHighScores.Click += new System.EventHandler(this.grdHighScores_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(0, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 20);
            this.lblTitle.Text = "High Scores";
            // 
            // HighScoreForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.grdHighScores);
            this.Menu = this.mainMenu1;
            this.Name = "HighScoreForm";
            this.Text = "High Scores";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
