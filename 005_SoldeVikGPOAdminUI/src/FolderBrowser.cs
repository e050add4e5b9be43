using System;
using System.IO;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Asks for a folder. The caller sets lblInfo and txtPath, shows the dialog and reads path
    /// when pathSelected is true (OK pressed on an existing folder).
    /// </summary>
    public class FolderBrowser : Form
    {
        public Label lblInfo;
        public TextBox txtPath;
        public bool pathSelected = false;
        public string path = string.Empty;

        public FolderBrowser()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Select Location", 460, 110);
            lblInfo = FormBuilder.Label(this, "Location", 12, 10, 430);
            txtPath = FormBuilder.Add(this, new TextBox(), 12, 36, 340, 21);
            Button btnBrowse = FormBuilder.Add(this, new Button(), 360, 35, 85, 23, "Browse...");
            btnBrowse.Click += btnBrowse_Click;
            Button btnOk = FormBuilder.Add(this, new Button(), 270, 72, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 360, 72, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FormBuilder.BrowseFolder(txtPath);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SelectPath(txtPath.Text))
            {
                Close();
            }
            else
            {
                MessageBox.Show(txtPath.Text.Trim() == "" ? "Please Select Location" : "Invalid Path", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Accepts the folder when it exists; a trailing separator is dropped because callers
        /// append "\name".
        /// </summary>
        public bool SelectPath(string folder)
        {
            folder = folder.Trim().TrimEnd('\\', '/');
            pathSelected = folder != "" && Directory.Exists(folder);
            path = pathSelected ? folder : string.Empty;
            return pathSelected;
        }
    }
}
