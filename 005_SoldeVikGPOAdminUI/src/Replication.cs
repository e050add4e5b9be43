/*
 * Shows the domain controllers and lets the user choose which kinds of change trigger replication,
 * save that choice, or replicate the ticked kinds at once. chkReplicate holds one checkbox per
 * entry of AppConstants.replicationList, stored under the entry's key. That key is also the column
 * name in the settings table, so loading, saving and replicating all index by it. Failures are
 * logged: loading then leaves the boxes as they are, and saving returns the error text.
 */
using System;
using System.Collections.Generic;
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
    /// Replication settings: the domain's controllers with their state, and which changes
    /// (AppConstants.replicationList) are replicated right away; kept in Replica_Settings.xml in
    /// the repository, which DomainControllersDL.Replicate reads. "Replicate Now" pushes the
    /// ticked kinds at once.
    /// </summary>
    public class Replication : BaseForm
    {
        public Dictionary<string, CheckBox> chkReplicate = new Dictionary<string, CheckBox>();
        public DataGridView grdDCs;
        public DataTable dtDCs;

        public Replication()
        {
            InitializeComponent();
            fillForm();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Replication", 520, 380, true);
            Panel top = FormBuilder.Top(this, 30 + 26 * AppConstants.replicationList.Count);
            FormBuilder.Label(top, "Replicate to all domain controllers after :", 12, 4, 400);
            int y = 30;
            foreach (KeyValuePair<string, string> kind in AppConstants.replicationList)
            {
                chkReplicate[kind.Key] = FormBuilder.Add(top, new CheckBox(), 24, y, 400, 21, kind.Value);
                y += 26;
            }
            grdDCs = FormBuilder.Grid(this);
            grdDCs.Dock = DockStyle.Fill;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            CancelButton = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Save", btnSave_Click);
            FormBuilder.Button(bar, "Replicate Now", btnReplicate_Click, 110);
        }

        private void fillForm()
        {
            try
            {
                dtDCs = DomainControllersDL.getDomainControllers(AdDomain.DomainName, AdDomain.UserName, AdDomain.Password, AdDomain.DomainController, Table_Schemas.DomainContollers());
                grdDCs.DataSource = dtDCs;
                DataTable dtSettings = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.replicaSettingsPath, Table_Schemas.ReplicaSettings());
                // A missing or empty settings table leaves every box unticked.
                if (dtSettings != null && dtSettings.Rows.Count > 0)
                {
                    foreach (KeyValuePair<string, CheckBox> kind in chkReplicate)
                    {
                        // Only the first settings row is read, and a null cell leaves its box
                        // unticked.
                        kind.Value.Checked = dtSettings.Rows[0][kind.Key] != DBNull.Value && Convert.ToBoolean(dtSettings.Rows[0][kind.Key]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            MessageBox.Show(SaveSettings(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnReplicate_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Saving first makes the settings file that Replicate reads match the boxes.
            SaveSettings();
            foreach (KeyValuePair<string, CheckBox> kind in chkReplicate)
            {
                if (kind.Value.Checked)
                {
                    // Each ticked kind is requested separately by its key.
                    DomainControllersDL.Replicate(kind.Key);
                }
            }
            Cursor.Current = Cursors.Default;
            MessageBox.Show("Replication has been requested. See the log for the result.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes the ticked kinds to Replica_Settings.xml; returns the message for the user.
        /// </summary>
        public string SaveSettings()
        {
            try
            {
                // A fresh table with a single row holds the settings, one boolean column per kind.
                DataTable dtSettings = Table_Schemas.ReplicaSettings();
                DataRow dr = dtSettings.NewRow();
                bool any = false;
                foreach (KeyValuePair<string, CheckBox> kind in chkReplicate)
                {
                    dr[kind.Key] = kind.Value.Checked;
                    // any is true once at least one box is ticked, so Force_Replicate is 1 then
                    // and 0 when none is; one of two ticked gives 1.
                    any |= kind.Value.Checked;
                }
                dr["Force_Replicate"] = any ? 1 : 0;
                dr["LUB"] = AdDomain.UserName;
                dr["LUD"] = DateTime.Now.ToString();
                dtSettings.Rows.Add(dr);
                string result = XmlHelper.WriteXml(dtSettings, AdDomain.GlobalPath + AppConstants.replicaSettingsPath);
                // XmlHelper's success text is replaced by a more specific one; any other text is
                // passed through.
                return result == "Saved Successfully" ? "Replication Settings Saved Successfully" : result;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                return ex.Message;
            }
        }
    }
}
