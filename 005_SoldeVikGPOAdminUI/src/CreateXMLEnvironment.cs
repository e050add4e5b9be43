/*
 * Collects a template name, an output folder prefilled from AdDomain.BackupPath, and three flags,
 * then calls MigrationBL.createXmlEnvironment. Export is kept apart from the click handler so it
 * can run without any message box. It judges success only by whether the expected XML file exists
 * once the call returns.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Export Migration Data: writes the domain's GPOs (with links, WMI filters and, unless
    /// excluded, permissions) to "&lt;location&gt;\&lt;name&gt;.xml" plus a migration table, through the
    /// migration scripts MigrationBL runs.
    /// </summary>
    public class CreateXMLEnvironment : BaseForm
    {
        public TextBox txtName;
        public TextBox txtPath;
        public CheckBox chkExcludePerms;
        public CheckBox chkIncludeGroups;
        public CheckBox chkIncludeUsers;

        public CreateXMLEnvironment()
        {
            InitializeComponent();
            // The prefill runs after InitializeComponent because txtPath is created there.
            txtPath.Text = AdDomain.BackupPath;
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Export Migration Data", 470, 190);
            FormBuilder.Label(this, "Template Name :", 12, 12, 100);
            txtName = FormBuilder.Add(this, new TextBox(), 116, 12, 340, 21);
            FormBuilder.Label(this, "Location :", 12, 42, 100);
            txtPath = FormBuilder.Add(this, new TextBox(), 116, 42, 250, 21);
            FormBuilder.Add(this, new Button(), 372, 40, 84, 25, "Browse...").Click += btnBrowse_Click;
            chkExcludePerms = FormBuilder.Add(this, new CheckBox(), 116, 72, 340, 21, "Exclude Permissions");
            chkIncludeGroups = FormBuilder.Add(this, new CheckBox(), 116, 96, 340, 21, "Include All Groups");
            chkIncludeUsers = FormBuilder.Add(this, new CheckBox(), 116, 120, 340, 21, "Include Users");
            Button btnOk = FormBuilder.Add(this, new Button(), 280, 156, 85, 25, "Export");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 371, 156, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FormBuilder.BrowseFolder(txtPath);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string message = Export();
            Cursor.Current = Cursors.Default;
            // The dialog stays open after either message, so the user can change the inputs and
            // export again.
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Runs the export; returns the message for the user.
        /// </summary>
        public string Export()
        {
            // A name made only of whitespace counts as empty. The folder must already exist,
            // because nothing here creates it.
            if (txtName.Text.Trim() == "" || !Directory.Exists(txtPath.Text))
                return "Please Enter a Template Name and an Existing Location";
            MigrationBL.createXmlEnvironment(txtName.Text.Trim(), txtPath.Text, AdDomain, chkExcludePerms.Checked, chkIncludeGroups.Checked, chkIncludeUsers.Checked);
            // The path is built from the same trimmed name, so a name of " Prod " with location
            // D:\Backup gives D:\Backup\Prod.xml.
            string file = txtPath.Text + "\\" + txtName.Text.Trim() + ".xml";
            // Success is inferred from whether the file is present, not from any value the
            // migration call returns.
            return File.Exists(file) ? "Migration Data Exported to " + file : "Migration Data Could Not Be Exported. See the Log for Details.";
        }
    }
}
