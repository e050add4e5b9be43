/*
 * Shows a read-only summary of the GPO selected in the master grid and lets the user change its
 * status. The summary is gathered from GpoADDL properties, general info, the master grid's ALLGPOS
 * table and the stored comment. loadedStatus remembers the status index read at load, so
 * SaveStatus writes only a real change; it stays -1 until a status is read.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Properties of the selected GPO (domain, owner, dates, AD/SYSVOL versions, id, comment) and
    /// its status, which can be changed here. Status indexes follow AppConstants.lstGpoStatus.
    /// </summary>
    public class Form_Properties : BaseForm
    {
        MasterGridSelectedItems _Parent;
        int loadedStatus = -1;
        public ComboBox cmbStatus;
        public TextBox txtProperties;

        public Form_Properties(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            FillProperties();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Properties", 460, 300);
            FormBuilder.Label(this, _Parent.MasterGridSelectedGPOName, 12, 8, 436).Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold);
            txtProperties = FormBuilder.Add(this, new TextBox { Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Vertical }, 12, 34, 436, 184);
            FormBuilder.Label(this, "GPO Status :", 12, 228, 90);
            cmbStatus = FormBuilder.Add(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 104, 228, 344, 21);
            cmbStatus.Items.AddRange(AppConstants.lstGpoStatus.ToArray());
            Button btnOk = FormBuilder.Add(this, new Button(), 272, 264, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 363, 264, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void FillProperties()
        {
            try
            {
                string id = _Parent.MasterGridSelectedID;
                // Rows[0] throws when no properties row comes back. The catch logs it, leaving the
                // text empty and no status selected.
                DataRow prop = GpoADDL.GPOProperties(AdDomain, Table_Schemas.GPO_PROPERTIES(), id).Rows[0];
                DataTable dtInfo = GpoADDL.GpoGeneralInfo(AdDomain, id, Table_Schemas.GPO_GENERAL_INFO());
                string owner = dtInfo.Rows.Count > 0 ? dtInfo.Rows[0]["Owner"].ToString() : "";
                string modified = "";
                if (_Parent.ALLGPOS != null && _Parent.ALLGPOS.Columns.Contains("Last Modified On"))
                {
                    // Single quotes in the ID are doubled for the Select filter, so a'b becomes
                    // GPO_ID='a''b'.
                    DataRow[] rows = _Parent.ALLGPOS.Select("GPO_ID='" + id.Replace("'", "''") + "'");
                    modified = rows.Length > 0 ? rows[0]["Last Modified On"].ToString() : "";
                }
                txtProperties.Text = "Domain : " + prop["DOMAIN"] + "\r\nOwner : " + owner + "\r\nCreated : " + prop["CREATED"]
                    + "\r\nModified : " + modified + "\r\nUser Version : " + prop["USERVERSION"] + "\r\nComputer Version : " + prop["COMPUTERVERSION"]
                    + "\r\nUnique ID : " + prop["UNIQUEID"] + "\r\nComments : " + GpoADDL.getGPOComments(AdDomain, id);
                // The stored status becomes the combo index, so 2 selects the third entry. A value
                // that does not parse, or falls outside the list, selects nothing; a failed parse
                // leaves loadedStatus at 0.
                if (int.TryParse(prop["GPOSTATUS"].ToString(), out loadedStatus) && loadedStatus >= 0 && loadedStatus < cmbStatus.Items.Count)
                {
                    cmbStatus.SelectedIndex = loadedStatus;
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string message = SaveStatus(cmbStatus.SelectedIndex);
            if (message != "")
            {
                MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The form closes whether or not the change succeeded.
            Close();
        }

        /// <summary>
        /// Sets the GPO status when it was changed; returns the message for the user, or "" when
        /// nothing changed.
        /// </summary>
        public string SaveStatus(int statusIndex)
        {
            // A negative index means nothing is selected.
            if (statusIndex < 0 || statusIndex == loadedStatus)
            {
                return "";
            }
            // An empty result means success. loadedStatus then takes the new index, so a second OK
            // writes nothing.
            string result = GpoADDL.GPOStatus(AdDomain, _Parent.MasterGridSelectedID, statusIndex);
            if (result == "")
            {
                loadedStatus = statusIndex;
                return "GPO Status Changed to " + AppConstants.lstGpoStatus[statusIndex];
            }
            return result;
        }
    }
}
