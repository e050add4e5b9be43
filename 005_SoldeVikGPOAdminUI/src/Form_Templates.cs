/*
 * Templates are listed from the backup folder into a grid, and every action works on the row
 * selected there. New and Edit both create a temporary GPO; Edit also restores the template's
 * settings into it first. EditInEditor then hands the GPO to bMasterContextMenu and judges success
 * by whether the GPO still exists afterwards. Every path that changes the folder reloads the list,
 * so dtTemplates and the grid stay in step with the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// GPO templates: backups kept in GlobalPath\_Template. A template is made or edited on a
    /// temporary GPO opened in the Group Policy editor (bMasterContextMenu modes "Templates" and
    /// "Edit_Templates" back it up as the template and delete it). A GPO is created from the
    /// selected template through the Create GPO dialog.
    /// </summary>
    public class Form_Templates : BaseForm
    {
        /// <summary>
        /// Gives the selected GPO and the full GPO list; the list is handed to the Create GPO
        /// dialog.
        /// </summary>
        MasterGridSelectedItems _Parent;
        public TextBox txtTemplateName;
        public DataGridView grdTemplates;
        public DataTable dtTemplates;

        public Form_Templates(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            // LoadTemplates binds to grdTemplates, so the controls must exist before it runs.
            InitializeComponent();
            LoadTemplates();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Templates", 700, 420, true);
            Panel top = FormBuilder.Top(this, 36);
            FormBuilder.Label(top, "Template Name :", 12, 8, 100);
            txtTemplateName = FormBuilder.Add(top, new TextBox { MaxLength = 255 }, 114, 8, 300, 21);
            Button btnNew = FormBuilder.Add(top, new Button(), 422, 7, 110, 23, "New Template");
            btnNew.Click += btnNew_Click;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Delete", btnDelete_Click);
            FormBuilder.Button(bar, "Edit", btnEdit_Click);
            FormBuilder.Button(bar, "View", btnView_Click);
            FormBuilder.Button(bar, "Create GPO", btnCreateGpo_Click);
            grdTemplates = FormBuilder.Grid(this);
            grdTemplates.MultiSelect = false;
            FormBuilder.HideColumns(grdTemplates, "ID", "Domain", "GPO ID");
        }

        private string TemplatesPath
        {
            get { return AdDomain.GlobalPath + AppConstants.globalPathTemplates; }
        }

        public void LoadTemplates()
        {
            // A null result becomes an empty table, so the grid still binds and the duplicate
            // check in NewTemplate still runs.
            dtTemplates = GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", TemplatesPath) ?? new DataTable();
            grdTemplates.DataSource = dtTemplates;
        }

        private DataRow SelectedTemplate()
        {
            if (grdTemplates.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select a Template", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // The grid is bound to a DataTable, so each bound item is a DataRowView; taking its
            // Row gives the right template even after the user sorts the grid.
            return ((DataRowView)grdTemplates.SelectedRows[0].DataBoundItem).Row;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the whole editor session, because the call only returns once
            // the editor is closed.
            Cursor.Current = Cursors.WaitCursor;
            string message = NewTemplate(txtTemplateName.Text);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Creates a temporary GPO named as the template and opens it in the editor; closing the
        /// editor stores it as a template. Returns the message for the user.
        /// </summary>
        public string NewTemplate(string name)
        {
            name = name.Trim();
            if (name == "")
            {
                return "Please Enter Template Name";
            }
            // The comparison ignores case, so "Base" is refused when "base" exists. The column
            // check covers an empty table, which has no "Gpo Name" column.
            if (dtTemplates.Columns.Contains("Gpo Name") && dtTemplates.AsEnumerable().Any(r => string.Equals(r["Gpo Name"].ToString(), name, StringComparison.OrdinalIgnoreCase)))
            {
                return "Template Name Already Exists";
            }
            string gpoId = GpoADDL.createGPO(AdDomain, name);
            // createGPO returns a braced GUID on success; any other string is an error message and
            // is passed straight to the user. For a new template the GPO's own id doubles as the
            // copy id.
            return gpoId.StartsWith("{") ? EditInEditor("Templates", gpoId, gpoId) : gpoId;
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            DataRow template = SelectedTemplate();
            if (template != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                string message = EditTemplate(template);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads the template into a temporary GPO and opens it in the editor; a changed template
        /// replaces the old one.
        /// </summary>
        public string EditTemplate(DataRow template)
        {
            string gpoId = GpoADDL.createGPO(AdDomain, template["Gpo Name"].ToString());
            if (!gpoId.StartsWith("{"))
            {
                return gpoId;
            }
            // The restore reads the backup named by the template's ID from the templates folder
            // into the temporary GPO.
            string result = GPO_AD.ImportGpoSettings(gpoId, template["ID"].ToString(), AdDomain, TemplatesPath);
            if (result != "Successfully Restored")
            {
                // Deleting the GPO on a failed restore leaves no stray temporary GPO in the
                // domain.
                GpoADDL.deleteGPO(AdDomain, gpoId);
                return result;
            }
            // The template's backup ID is passed as the copy id, instead of the new GPO's id as in
            // NewTemplate.
            return EditInEditor("Edit_Templates", gpoId, template["ID"].ToString());
        }

        /// <summary>
        /// The editor call returns when the editor is closed, and by then the temporary GPO is
        /// deleted; if it still exists the editor could not be run, so it is removed here.
        /// </summary>
        private string EditInEditor(string mode, string gpoId, string copyId)
        {
            // This LDAP path points at the GPO's object under CN=Policies,CN=System of the domain,
            // reached through the stored domain controller.
            string gpoPath = "LDAP://" + AdDomain.DomainControllerComplete + "/cn=" + gpoId + ",cn=policies,cn=system," + General.buildDCPath(AdDomain.DomainName);
            bMasterContextMenu.bMasterContextMenu_Click(mode, gpoPath, gpoId, AdDomain, copyId, null);
            // "Not Found" means the GPO has been deleted, which only happens once the editor mode
            // has finished with it.
            bool editorRan = GpoADDL.getGpoNameById(AdDomain, gpoId) == "Not Found";
            if (!editorRan)
            {
                GpoADDL.deleteGPO(AdDomain, gpoId);
            }
            // The list is reloaded on both outcomes, so a saved template shows at once.
            LoadTemplates();
            return editorRan ? "Template Saved" : "Unable to Open the Group Policy Editor";
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            DataRow template = SelectedTemplate();
            if (template != null)
            {
                Report report = new Report();
                report.htmlText = GPO_LOCAL_MOD.GetBackupReport(template["ID"].ToString(), AdDomain, TemplatesPath);
                report.lblName.Text = template["Gpo Name"].ToString();
                report.fillBrowser();
                report.ShowDialog(this);
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                report.Dispose();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataRow template = SelectedTemplate();
            if (template != null && MessageBox.Show("Delete the Template " + template["Gpo Name"] + "?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                GPO_LOCAL_MOD.DeleteBackupGPO(new List<string> { template["ID"].ToString() }, AdDomain, TemplatesPath);
                LoadTemplates();
            }
        }

        private void btnCreateGpo_Click(object sender, EventArgs e)
        {
            DataRow template = SelectedTemplate();
            if (template != null)
            {
                FormCreateGPO createGpo = new FormCreateGPO(_Parent.ALLGPOS);
                // Table row 0 maps to combo index 1, so the combo's first entry comes before the
                // templates.
                createGpo.cmbTemplates.SelectedIndex = dtTemplates.Rows.IndexOf(template) + 1;
                createGpo.ShowDialog(this);
                createGpo.Dispose();
            }
        }
    }
}
