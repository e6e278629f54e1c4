/*
 * Chooses the dice/column variant and optional server login for a new game. The constructor
 * preloads every control from Constants and adds the OK and Cancel buttons in code. OK checks the
 * name, checks the account with the server only when the login data changed, and then writes the
 * choices back to Constants. Only after that does it restart the main form, save settings and
 * close. If any check fails, a message is shown and nothing is stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Yamb.Dialog;
using Yamb.LocalScore;
using Yamb.Util;
using Yamb.Properties;

namespace Yamb.Dialog
{
	/// <summary>
	/// Summary description for NewGameDialog.
	/// </summary>
	public class NewGameDialog : Form
	{
		/// <summary>
		/// When true, Cancel is never added to the form, so OK sits alone at Left 80; otherwise OK
		/// moves to 30, beside Cancel at 130.
		/// </summary>
		private bool initialCall;

		#region Required designer variable
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		#endregion

		/// <summary>
		/// The buttons are created here, after InitializeComponent, so the designer code never
		/// touches them.
		/// </summary>
		public NewGameDialog(bool initialCall)
		{
            InitializeComponent();
            this.initialCall = initialCall;

            this.cmdOK = new Button();
            this.cmdOK.Top = 245;
            this.cmdOK.Left = 80;
            this.Controls.Add(cmdOK);

            this.cmdCancel = new Button();
            this.cmdCancel.Top = 245;
            this.cmdCancel.Left = 130;
            if (!initialCall)
            {
                this.cmdOK.Left = 30;
                this.Controls.Add(cmdCancel);
            }
            
            cmdOK.Text = "OK";
            cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            cmdCancel.Text = "Cancel";
            cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);

            // Any pair other than 5/4 or 6/4 selects 6/6; for example, 5 dice with 6 columns would
            // show as 6 Dice, 6 Columns.
            if (Constants.NoOfDices == 5 && Constants.NoOfColumns == 4)
            {
                this.rad5dices4columns.Checked = true;
            }
            else if (Constants.NoOfDices == 6 && Constants.NoOfColumns == 4)
            {
                this.rad6Dices4Columns.Checked = true;
            }
            else
            {
                this.rad6Dices6Columns.Checked = true;
            }

            // Setting Checked to true fires CheckStateChanged, which clears the password box; the
            // restore below runs afterwards, so the stored password survives.
            this.chkLoginUsingYambAccount.Checked = Constants.LoginToServer;
            this.txtUsername.Text =  Constants.Username;
            this.lblPassword.Visible = this.txtPassword.Visible = this.chkLoginUsingYambAccount.Checked;
            if (this.chkLoginUsingYambAccount.Checked)
            {
                this.txtPassword.Text = Constants.Password;
            }
		}
        
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        
		private void InitializeComponent()
		{
			this.lblGameType = new System.Windows.Forms.Label();
			this.rad5dices4columns = new System.Windows.Forms.RadioButton();
			this.rad6Dices4Columns = new System.Windows.Forms.RadioButton();
			this.rad6Dices6Columns = new System.Windows.Forms.RadioButton();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.chkLoginUsingYambAccount = new System.Windows.Forms.CheckBox();
			this.pnlYambAccount = new System.Windows.Forms.Panel();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.pnlYambAccount.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblGameType
			// 
			this.lblGameType.Location = new System.Drawing.Point(3, 11);
			this.lblGameType.Name = "lblGameType";
			this.lblGameType.Size = new System.Drawing.Size(154, 20);
			this.lblGameType.Text = "Please choose game type";
			// 
			// rad5dices4columns
			// 
			this.rad5dices4columns.Location = new System.Drawing.Point(4, 35);
			this.rad5dices4columns.Name = "rad5dices4columns";
			this.rad5dices4columns.Size = new System.Drawing.Size(153, 20);
			this.rad5dices4columns.TabIndex = 1;
			this.rad5dices4columns.Text = "5 Dice, 4 Columns";
			// 
			// rad6Dices4Columns
			// 
			this.rad6Dices4Columns.Location = new System.Drawing.Point(4, 62);
			this.rad6Dices4Columns.Name = "rad6Dices4Columns";
			this.rad6Dices4Columns.Size = new System.Drawing.Size(153, 20);
			this.rad6Dices4Columns.TabIndex = 2;
			this.rad6Dices4Columns.Text = "6 Dice, 4 Columns";
			// 
			// rad6Dices6Columns
			// 
			this.rad6Dices6Columns.Location = new System.Drawing.Point(4, 89);
			this.rad6Dices6Columns.Name = "rad6Dices6Columns";
			this.rad6Dices6Columns.Size = new System.Drawing.Size(153, 20);
			this.rad6Dices6Columns.TabIndex = 3;
			this.rad6Dices6Columns.Text = "6 Dice, 6 Columns";
			// 
			// chkLoginUsingYambAccount
			// 
			this.chkLoginUsingYambAccount.Location = new System.Drawing.Point(3, 3);
			this.chkLoginUsingYambAccount.Name = "chkLoginUsingYambAccount";
			this.chkLoginUsingYambAccount.Size = new System.Drawing.Size(190, 20);
			this.chkLoginUsingYambAccount.TabIndex = 4;
			this.chkLoginUsingYambAccount.Text = "Login Using Yamb Account";
			this.chkLoginUsingYambAccount.CheckStateChanged += new System.EventHandler(this.chkLoginUsingYambAccount_CheckStateChanged);
			// 
			// pnlYambAccount
			// 
			this.pnlYambAccount.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.pnlYambAccount.Controls.Add(this.txtPassword);
			this.pnlYambAccount.Controls.Add(this.lblPassword);
			this.pnlYambAccount.Controls.Add(this.txtUsername);
			this.pnlYambAccount.Controls.Add(this.lblUsername);
			this.pnlYambAccount.Controls.Add(this.chkLoginUsingYambAccount);
			this.pnlYambAccount.Location = new System.Drawing.Point(4, 115);
			this.pnlYambAccount.Name = "pnlYambAccount";
			this.pnlYambAccount.Size = new System.Drawing.Size(233, 100);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(78, 54);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(152, 21);
			this.txtPassword.TabIndex = 8;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(4, 54);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(67, 20);
			this.lblPassword.Text = "Password";
			// 
			// txtUsername
			// 
			this.txtUsername.Location = new System.Drawing.Point(78, 30);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(152, 21);
			this.txtUsername.TabIndex = 6;
			// 
			// lblUsername
			// 
			this.lblUsername.Location = new System.Drawing.Point(4, 30);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(67, 20);
			this.lblUsername.Text = "Username";
			// 
			// NewGameDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlYambAccount);
			this.Controls.Add(this.rad6Dices6Columns);
			this.Controls.Add(this.rad6Dices4Columns);
			this.Controls.Add(this.rad5dices4columns);
			this.Controls.Add(this.lblGameType);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Menu = this.mainMenu1;
			this.Name = "NewGameDialog";
			this.Text = "New Game Dialog";
			this.pnlYambAccount.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        private RadioButton rad5dices4columns;
        private RadioButton rad6Dices4Columns;
        private RadioButton rad6Dices6Columns;
        private MainMenu mainMenu1;
        private Button cmdOK;
        private Label lblGameType;
        private Button cmdCancel;
        private CheckBox chkLoginUsingYambAccount;

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Empty names and names over MAX_NAME_LENGTH (20) characters are rejected before any
            // network call or state change.
            if (txtUsername.Text.Equals(""))
            {
                MessageBox.Show(Resources.Error_EmptyUsername);
                return;
            }
            if (txtUsername.Text.Length > Constants.MAX_NAME_LENGTH)
            {
                MessageBox.Show(Resources.Error_MaxUsernameLength);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            if (chkLoginUsingYambAccount.Checked)
            {
                // The server is asked only when the username or password differs from the stored
                // pair; an unchanged pair is accepted without a request.
                if (!txtUsername.Text.Equals(Constants.Username) ||
                    !txtPassword.Text.Equals(Constants.Password))
                {
                    SingleScoreHttpHandler handler = new SingleScoreHttpHandler();
                    try
                    {
                        handler.CheckCredentials(txtUsername.Text, txtPassword.Text);
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a server error text or a timeout message, is
                        // shown here; the cursor is reset and the dialog stays open with Constants
                        // unchanged.
                        MessageBox.Show(ex.Message, Resources.Error_LoginError_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                }
            }

            // Constants are written before Restart and SaveToFile, so both run with the new
            // values; the password is stored even when login is unchecked.
            Constants.Username = txtUsername.Text;
            Constants.LoginToServer = chkLoginUsingYambAccount.Checked;
            Constants.Password = txtPassword.Text;

            if (rad5dices4columns.Checked)
            {
                Constants.NoOfDices = 5;
                Constants.NoOfColumns = 4;
            }
            else if (rad6Dices4Columns.Checked)
            {
                Constants.NoOfDices = 6;
                Constants.NoOfColumns = 4;
            }
            else if (rad6Dices6Columns.Checked)
            {
                Constants.NoOfDices = 6;
                Constants.NoOfColumns = 6;
            }
            MainLogic.Instance.YambForm.Restart();
            Settings.SaveToFile();
            this.Close();
            Cursor.Current = Cursors.Default;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // At startup, cancelling ends the application instead of leaving no game.
            if (this.initialCall)
            {
                Application.Exit();
            }
            else
            {
                this.Close();
            }
        }

        private void chkLoginUsingYambAccount_CheckStateChanged(object sender, EventArgs e)
        {
            // Turning login on empties the password, so it must be typed again before OK.
            this.lblPassword.Visible = this.txtPassword.Visible = this.chkLoginUsingYambAccount.Checked;
            if (this.chkLoginUsingYambAccount.Checked)
            {
                this.txtPassword.Text = "";
            }
        }
        private Panel pnlYambAccount;
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUsername;
        private Label lblUsername;
	}
}
