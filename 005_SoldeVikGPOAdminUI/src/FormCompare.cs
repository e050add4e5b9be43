/*
 * Shows two HTML reports side by side, one in each browser pane, and lets the user save either one
 * to a folder they pick. Callers set htmlTextOld, htmlTextNew and the two label texts, then call
 * fillForm, which loads each string into its own browser. Each Export button writes its own pane's
 * string to disk, using a file name built from both labels.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Controls;
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using SoldeVik.GPOAdmin.BEL;
using System.Data;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    public partial class FormCompare : Form
    {
        public FormCompare()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Placeholder markup that a pane shows if fillForm runs before the caller assigns report
        /// text. The export handlers read these fields again, so whatever value they hold at click
        /// time is what gets saved.
        /// </summary>
        public string htmlTextOld = "<html><body>Report</body></html>";
        public string htmlTextNew = "<html><body>Report</body></html>";

        public void fillForm()
        {
            fillBrowserOld();
            fillBrowserNew();
        }

        public void fillBrowserOld()
        {
            // The HTML string is encoded as UTF-8 bytes and given to the browser as a stream. The
            // same string is then passed to Report.ShowText for the same control.
            MemoryStream stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(htmlTextOld));
            wbOld.DocumentStream = stream1;
            Report.ShowText(wbOld, htmlTextOld);
        }

        public void fillBrowserNew()
        {
            MemoryStream stream2 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(htmlTextNew));
            wbNew.DocumentStream = stream2;
            Report.ShowText(wbNew, htmlTextNew);
        }

        private void gpmExport1_Click(object sender, EventArgs e)
        {
            FolderBrowser fb = new FolderBrowser();
            fb.lblInfo.Text = "Location to Store GPO Report";
            fb.ShowDialog();
            fb.Dispose();
            // The leading backslash lets the name be appended directly to the chosen folder path.
            // With labels Old and New this gives "Old Compared with New.html".
            string fileName = "\\" + lblOld.Text + " Compared with " + lblNew.Text + ".html";
            if (fb.pathSelected)
            {
                System.IO.File.WriteAllText(fb.path + fileName, htmlTextOld);
                MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void gpmExport2_Click(object sender, EventArgs e)
        {
            FolderBrowser fb = new FolderBrowser();
            fb.lblInfo.Text = "Location to Store GPO Report";
            fb.ShowDialog();
            fb.Dispose();
            // The label order is the reverse of the old pane's export, so the two files get
            // different names, e.g. "New Compared with Old.html".
            string fileName = "\\" + lblNew.Text + " Compared with " + lblOld.Text + ".html";
            if (fb.pathSelected)
            {
                System.IO.File.WriteAllText(fb.path + fileName, htmlTextNew);
                MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
