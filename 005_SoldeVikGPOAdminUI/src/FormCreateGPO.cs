/*
 * Creates a GPO from a name, an optional template, a status, a WMI filter and a comment, or files
 * a request for it. FillLists loads templates and WMI filters, with a None entry at index 0 of
 * both lists. CreateGpo checks the name against the GPO list passed in, then either builds the GPO
 * with CreateNow or appends a request with RequestCreate. Created tells the OK handler whether to
 * close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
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
    /// Creates a GPO with an optional template, status, WMI filter and comment. Workflow admins
    /// create it at once; other users file a create request (GPO_CREATE_REQUESTS in
    /// GpoWFRequests.xml) for the approvers. Status indexes follow AppConstants.lstGpoStatus.
    /// </summary>
    public class FormCreateGPO : BaseForm
    {
        DataTable dtAllGpos;
        /// <summary>
        /// Template rows in the order they were added to cmbTemplates after None, so list index n
        /// is row n - 1.
        /// </summary>
        DataTable dtTemplates;
        /// <summary>
        /// Filter key to display name; the combo shows the names and CreateNow maps the chosen name
        /// back to its key.
        /// </summary>
        Dictionary<string, string> wmiFilters = new Dictionary<string, string>();
        public TextBox txtGpoName;
        public ComboBox cmbTemplates;
        public ComboBox cmbStatus;
        public ComboBox cmbWmiFilter;
        public TextBox txtComments;
        public bool Created = false;

        public FormCreateGPO(DataTable allGpos)
        {
            dtAllGpos = allGpos;
            InitializeComponent();
            FillLists();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Create GPO", 440, 270);
            FormBuilder.Label(this, "GPO Name :", 12, 12, 100);
            txtGpoName = FormBuilder.Add(this, new TextBox { MaxLength = 255 }, 116, 12, 310, 21);
            FormBuilder.Label(this, "Template :", 12, 42, 100);
            cmbTemplates = FormBuilder.Add(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 116, 42, 310, 21);
            FormBuilder.Label(this, "GPO Status :", 12, 72, 100);
            cmbStatus = FormBuilder.Add(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 116, 72, 310, 21);
            FormBuilder.Label(this, "WMI Filter :", 12, 102, 100);
            cmbWmiFilter = FormBuilder.Add(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 116, 102, 310, 21);
            FormBuilder.Label(this, "Comments :", 12, 132, 100);
            txtComments = FormBuilder.Add(this, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }, 116, 132, 310, 90);
            Button btnOk = FormBuilder.Add(this, new Button(), 250, 234, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 341, 234, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private string TemplatesPath
        {
            get { return AdDomain.GlobalPath + AppConstants.globalPathTemplates; }
        }

        private void FillLists()
        {
            cmbStatus.Items.AddRange(AppConstants.lstGpoStatus.ToArray());
            cmbStatus.SelectedItem = "Enabled";
            // None is added before the loads so index 0 is valid even when they fail and the lists
            // stay otherwise empty.
            cmbTemplates.Items.Add("None");
            cmbWmiFilter.Items.Add("None");
            try
            {
                // A null result becomes an empty table; if the call throws, dtTemplates stays
                // null, but then only None is listed and no row is ever indexed.
                dtTemplates = GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", TemplatesPath) ?? new DataTable();
                foreach (DataRow row in dtTemplates.Rows)
                {
                    cmbTemplates.Items.Add(row["Gpo Name"].ToString());
                }
                wmiFilters = AdObjectsDL.getWMIObjects(AdDomain, new Dictionary<string, string>());
                cmbWmiFilter.Items.AddRange(wmiFilters.Values.ToArray());
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            cmbTemplates.SelectedIndex = 0;
            cmbWmiFilter.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string message = CreateGpo(txtGpoName.Text);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, Created ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            if (Created)
            {
                Close();
            }
        }

        /// <summary>
        /// Creates the GPO (workflow admins) or files the request (other users); returns the
        /// message for the user.
        /// </summary>
        public string CreateGpo(string gpoName)
        {
            try
            {
                gpoName = gpoName.Trim();
                if (gpoName == "")
                {
                    return "Please Enter GPO Name";
                }
                // The entered name, trimmed, compares case-insensitively, so "Sales" matches an
                // existing "SALES"; the check is skipped when the list is missing or lacks the GPO
                // Name column.
                if (dtAllGpos != null && dtAllGpos.Columns.Contains("GPO Name") && dtAllGpos.AsEnumerable().Any(r => string.Equals(r["GPO Name"].ToString(), gpoName, StringComparison.OrdinalIgnoreCase)))
                {
                    return "GPO Name Already Exists";
                }
                // None sits at index 0, so index 0 gives -1 (no template) and index 3 gives
                // template row 2.
                int template = cmbTemplates.SelectedIndex - 1;
                string templateId = template >= 0 ? dtTemplates.Rows[template]["ID"].ToString() : "-1";
                string wmiName = cmbWmiFilter.SelectedIndex > 0 ? cmbWmiFilter.Text : "None";
                return IS_WF_Admin ? CreateNow(gpoName, templateId, wmiName) : RequestCreate(gpoName, templateId, wmiName);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                return ex.Message;
            }
        }

        private string CreateNow(string gpoName, string templateId, string wmiName)
        {
            string gpoId = GpoADDL.createGPO(AdDomain, gpoName);
            // Success returns an ID starting with {; any other string is the error text shown to
            // the user, and Created stays false.
            if (!gpoId.StartsWith("{"))
            {
                return gpoId;
            }
            Created = true;
            List<string> errors = new List<string>();
            if (templateId != "-1")
            {
                string result = GPO_AD.ImportGpoSettings(gpoId, templateId, AdDomain, TemplatesPath);
                if (result != "Successfully Restored") errors.Add(result);
            }
            // The status index is passed as listed, so it must follow lstGpoStatus; the call is
            // made only for a status other than Enabled.
            if (cmbStatus.SelectedIndex >= 0 && cmbStatus.Text != "Enabled")
            {
                string result = GpoADDL.GPOStatus(AdDomain, gpoId, cmbStatus.SelectedIndex);
                if (result != "") errors.Add(result);
            }
            if (wmiName != "None")
            {
                // Takes the first filter whose name matches, so of two filters with one name the
                // earlier in the dictionary wins.
                string result = GpoADDL.setGpoWmiFilter(AdDomain, gpoId, wmiFilters.First(f => f.Value == wmiName).Key);
                if (result != "Applied successfully") errors.Add(result);
            }
            if (txtComments.Text.Trim() != "")
            {
                string result = GpoADDL.addGpoComments(AdDomain, gpoId, txtComments.Text.Trim());
                if (result != "Successfully Saved") errors.Add(result);
            }
            // Follow-up failures do not undo the GPO; each message goes on its own line, e.g. a
            // failed restore yields GPO Created Successfully followed by that result.
            return "GPO Created Successfully" + (errors.Count > 0 ? "\r\n" + string.Join("\r\n", errors) : "");
        }

        /// <summary>
        /// Appends a create request while holding GpoWFRequests.xml exclusively, the lock every
        /// reader and writer of that file uses.
        /// </summary>
        private string RequestCreate(string gpoName, string templateId, string wmiName)
        {
            using (FileStream fs = new FileStream(AdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                DataSet dsRequests = Table_Schemas.getWF_GPORequests();
                dsRequests.ReadXml(fs);
                DataTable dt = dsRequests.Tables["GPO_CREATE_REQUESTS"];
                // Blocks a second request for the same name, case-insensitive, unless the earlier
                // one was rejected.
                if (dt.AsEnumerable().Any(r => string.Equals(r["Gpo Name"].ToString(), gpoName, StringComparison.OrdinalIgnoreCase) && r["RequestStatus"].ToString() != AppConstants.WorkFlowStatus.Rejected.ToString()))
                {
                    return "A Request for this GPO Name Already Exists";
                }
                DataRow dr = dt.NewRow();
                dr["Gpo Name"] = gpoName;
                dr["Templates Name"] = templateId == "-1" ? "None" : cmbTemplates.Text;
                dr["Templates ID"] = templateId;
                dr["Comments"] = txtComments.Text.Trim();
                dr["Gpo Status"] = cmbStatus.Text;
                dr["Gpo Status ID"] = cmbStatus.SelectedIndex.ToString();
                dr["RequestStatus"] = AppConstants.WorkFlowStatus.Requested.ToString();
                dr["WmiFilter"] = wmiName;
                dr["RequestedBy"] = AdDomain.UserName;
                dr["RequestedDate"] = DateTime.Now;
                dt.Rows.Add(dr);
                // Reading left the position at the end; truncating to zero also moves it to the
                // start, so the new XML replaces the old with no leftover tail.
                fs.SetLength(0);
                dsRequests.WriteXml(fs);
            }
            Created = true;
            // Mail goes after the using block, once the file is released.
            SendMail.send(AdDomain, AppConstants.TemplateName.CREATE, AppConstants.WorkFlowStatus.Requested, gpoName, AdDomain.UserName);
            return "Request to Create GPO Submitted Successfully";
        }
    }
}
