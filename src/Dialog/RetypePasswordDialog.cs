/*
 * Asks again for the password of the current user before a score is sent, showing the username in
 * a box that cannot be edited. After the form closes, the caller reads Retry to learn which button
 * was pressed and Password for what was typed. Only the Retry button sets both values. Cancel, or
 * closing the form any other way, leaves Retry false, and Password stays null unless Retry was
 * pressed at some point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Yamb.Dialog {
    public class RetypePasswordDialog : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private Panel pnlYambAccount;
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUsername;
        private Label lblUsername;
        private Button cmdRetry;
        private Button cmdCancel;
        private Label lblHeader;
        /// <summary>
        /// Starts false, so closing the form without either button counts the same as Cancel.
        /// </summary>
        private bool retry;
        private string password;

        public bool Retry {
            get {
                return retry;
            }
        }
        public string Password {
            get {
                return password;
            }
        }
        public RetypePasswordDialog() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The designer disables txtUsername, so the name is shown but cannot be changed here.
            txtUsername.Text = Constants.Username;
        }

        private void chkLoginUsingYambAccount_CheckStateChanged(object sender, EventArgs e) {
        }

        private void cmdRetry_Click(object sender, EventArgs e) {
            // The text is copied before Close, so the caller can still read it through Password
            // once the form is gone.
            password = txtPassword.Text;
            retry = true;
            Close();
        }
        private void cmdCancel_Click(object sender, EventArgs e) {
            retry = false;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only components from the designer container are released here; the controls go with
            // the base form.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pnlYambAccount = new System.Windows.Forms.Panel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.cmdRetry = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlYambAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlYambAccount
            // 
            this.pnlYambAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlYambAccount.Controls.Add(this.txtPassword);
            this.pnlYambAccount.Controls.Add(this.lblPassword);
            this.pnlYambAccount.Controls.Add(this.txtUsername);
            this.pnlYambAccount.Controls.Add(this.lblUsername);
            this.pnlYambAccount.Location = new System.Drawing.Point(3,33);
            this.pnlYambAccount.Name = "pnlYambAccount";
            this.pnlYambAccount.Size = new System.Drawing.Size(233,68);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(78,37);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(152,21);
            this.txtPassword.TabIndex = 8;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(4,37);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(67,20);
            this.lblPassword.Text = "Password";
            // 
            // txtUsername
            // 
            this.txtUsername.Enabled = false;
            this.txtUsername.Location = new System.Drawing.Point(78,13);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(152,21);
            this.txtUsername.TabIndex = 6;
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new System.Drawing.Point(4,13);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(67,20);
            this.lblUsername.Text = "Username";
            // 
            // cmdRetry
            // 
            this.cmdRetry.Location = new System.Drawing.Point(36,106);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Size = new System.Drawing.Size(72,20);
            this.cmdRetry.TabIndex = 2;
            this.cmdRetry.Text = "Retry";
            this.cmdRetry.Click += new System.EventHandler(this.cmdRetry_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(133,106);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72,20);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(3,9);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(202,21);
            this.lblHeader.Text = "Submit score to Yamb server?";
            // 
            // RetypePasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F,96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240,130);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdRetry);
            this.Controls.Add(this.pnlYambAccount);
            this.Menu = this.mainMenu1;
            this.Name = "RetypePasswordDialog";
            this.Text = "RetypePasswordDialog";
            this.pnlYambAccount.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
