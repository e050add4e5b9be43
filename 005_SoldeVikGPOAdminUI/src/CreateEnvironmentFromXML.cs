/*
 * Collects a migration XML path and two exclusion flags, asks the user to confirm, and then passes
 * the file name and its folder separately to MigrationBL.createEnvironmentFromXML for the current
 * AdDomain. Browse only fills the text box. Import checks that the file exists first, so a missing
 * file never reaches the migration call.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Import Migration Data: recreates the GPOs of an exported migration XML in this domain
    /// (using the migration table beside it when present), through the migration scripts
    /// MigrationBL runs; their console stays open to show the outcome.
    /// </summary>
    public class CreateEnvironmentFromXML : BaseForm
    {
        public TextBox txtFile;
        public CheckBox chkExcludePerms;
        public CheckBox chkExcludeSettings;

        public CreateEnvironmentFromXML()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Import Migration Data", 470, 140);
            FormBuilder.Label(this, "Migration XML :", 12, 12, 100);
            txtFile = FormBuilder.Add(this, new TextBox(), 116, 12, 250, 21);
            FormBuilder.Add(this, new Button(), 372, 10, 84, 25, "Browse...").Click += btnBrowse_Click;
            chkExcludePerms = FormBuilder.Add(this, new CheckBox(), 116, 42, 340, 21, "Exclude Permissions");
            chkExcludeSettings = FormBuilder.Add(this, new CheckBox(), 116, 66, 340, 21, "Exclude Settings");
            Button btnOk = FormBuilder.Add(this, new Button(), 280, 104, 85, 25, "Import");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 371, 104, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Migration Data (*.xml)|*.xml" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // This checks typed text as well as a browsed path, so an empty name or one that does
            // not resolve stops here with a warning.
            if (!File.Exists(txtFile.Text))
            {
                MessageBox.Show("Please Select an Existing Migration XML File", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Choosing Cancel at the confirmation leaves the dialog open, so the user can change
            // the file or the flags.
            if (MessageBox.Show("Create the GPOs of " + Path.GetFileName(txtFile.Text) + " in " + AdDomain.DomainName + "?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            Cursor.Current = Cursors.WaitCursor;
            // The name and the folder are split, so C:\Exports\Prod.xml becomes "Prod.xml" and
            // "C:\Exports".
            MigrationBL.createEnvironmentFromXML(Path.GetFileName(txtFile.Text), Path.GetDirectoryName(txtFile.Text), AdDomain, chkExcludePerms.Checked, chkExcludeSettings.Checked);
            Cursor.Current = Cursors.Default;
            // Nothing is read back from the call, so this same message appears whatever the import
            // did, and details are left to the log.
            MessageBox.Show("Import of Migration Data Finished. See the Log for Details.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
    }
}
