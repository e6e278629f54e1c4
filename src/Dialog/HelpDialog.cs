using System;
using System.Windows.Forms;

namespace Yamb.Dialog
{
    /// <summary>
    /// Shows the tutorial page that is shipped beside the program.
    /// </summary>
    public class HelpDialog : Form
    {
        private WebBrowser webBrowser;

        public HelpDialog()
        {
            webBrowser = new WebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
            Text = "Help";
            webBrowser.Navigate(Constants.UrlTutorial);
        }
    }
}
