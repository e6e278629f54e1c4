/*
 * About box: it shows the running assembly's version, the homepage address as a link that opens
 * when clicked, and a fixed "Free copy" licence line with the licensed-user label hidden. The
 * constructor overwrites the designer's placeholder texts right after InitializeComponent, so
 * those values never reach the screen.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Yamb.Dialog
{
    public class AboutDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private Label lblAbout;
        private Label lblVersion;
        private LinkLabel lnkYamb;
        private Label lblLicenceUserLabel;
        private Label lblLicence;
        private Label lblLicencedUser;
        private PictureBox pictureBox1;
        public AboutDialog()
        {
            InitializeComponent();
            this.lnkYamb.Text = Constants.HOMEPAGE;
            // The version comes from the executing assembly's metadata, so it changes only when
            // the build's assembly version changes.
            this.lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // With no licensed user to show, the red user label is hidden and only its caption
            // stays.
            this.lblLicencedUser.Visible = false;
            this.lblLicence.Text = "Free copy";

            this.lnkYamb.Cursor = Cursors.Hand;
        }

        private void lnkYamb_Click(object sender, EventArgs e)
        {
            // Process.Start is given the address string, so the shell opens it with the registered
            // handler.
            Process.Start(Constants.HOMEPAGE);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing; the base class still runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.lblAbout = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lnkYamb = new System.Windows.Forms.LinkLabel();
            this.lblLicenceUserLabel = new System.Windows.Forms.Label();
            this.lblLicence = new System.Windows.Forms.Label();
            this.lblLicencedUser = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAbout
            // 
            this.lblAbout.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAbout.Location = new System.Drawing.Point(4, 4);
            this.lblAbout.Name = "lblAbout";
            this.lblAbout.Size = new System.Drawing.Size(204, 37);
            this.lblAbout.TabIndex = 6;
            this.lblAbout.Text = "Yamb is a dice game containing elements of strategy.";
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic);
            this.lblVersion.Location = new System.Drawing.Point(4, 39);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(152, 20);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "Version";
            // 
            // lnkYamb
            // 
            this.lnkYamb.Location = new System.Drawing.Point(4, 60);
            this.lnkYamb.Name = "lnkYamb";
            this.lnkYamb.Size = new System.Drawing.Size(220, 20);
            this.lnkYamb.TabIndex = 3;
            this.lnkYamb.TabStop = true;
            this.lnkYamb.Text = "Homepage";
            this.lnkYamb.Click += new System.EventHandler(this.lnkYamb_Click);
            // 
            // lblLicenceUserLabel
            // 
            this.lblLicenceUserLabel.Location = new System.Drawing.Point(5, 86);
            this.lblLicenceUserLabel.Name = "lblLicenceUserLabel";
            this.lblLicenceUserLabel.Size = new System.Drawing.Size(84, 20);
            this.lblLicenceUserLabel.TabIndex = 3;
            this.lblLicenceUserLabel.Text = "Licenced User:";
            // 
            // lblLicence
            // 
            this.lblLicence.Location = new System.Drawing.Point(5, 110);
            this.lblLicence.Name = "lblLicence";
            this.lblLicence.Size = new System.Drawing.Size(180, 20);
            this.lblLicence.TabIndex = 2;
            this.lblLicence.Text = "Licence";
            // 
            // lblLicencedUser
            // 
            this.lblLicencedUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), 0, 0);
            this.lblLicencedUser.Location = new System.Drawing.Point(92, 86);
            this.lblLicencedUser.Name = "lblLicencedUser";
            this.lblLicencedUser.Size = new System.Drawing.Size(145, 20);
            this.lblLicencedUser.TabIndex = 1;
            this.lblLicencedUser.Text = "user";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(205, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 27);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblLicencedUser);
            this.Controls.Add(this.lblLicence);
            this.Controls.Add(this.lblLicenceUserLabel);
            this.Controls.Add(this.lnkYamb);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblAbout);
            this.Menu = this.mainMenu1;
            this.Name = "AboutDialog";
            this.Text = "AboutDialog";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
