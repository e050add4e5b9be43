/*
 * Lists the trustees that GpoADDL reports as the security filter of the GPO selected in the master
 * grid. Picked directory objects can be added and selected entries removed. Every change goes
 * through GpoADDL with the GPO ID and AdDomain, and fillFilters then rebuilds the table so the
 * grid matches the directory. Each row holds a hidden SID, used for removal, and a display name.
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
    /// Security filtering of the selected GPO: the users, groups and computers holding Apply,
    /// added through the object picker and removed from the list.
    /// </summary>
    public class FormSecurityFilter : BaseForm
    {
        MasterGridSelectedItems _Parent;
        public DataTable dtFilters;
        public DataGridView grdFilters;
        public Button btnCancel;

        public FormSecurityFilter(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            fillFilters();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Security Filtering : " + _Parent.MasterGridSelectedGPOName, 520, 340, true);
            Panel top = FormBuilder.Top(this, 30);
            FormBuilder.Label(top, "The settings in this GPO apply only to these users, groups and computers :", 12, 4, 490);
            grdFilters = FormBuilder.Grid(this);
            grdFilters.Dock = DockStyle.Fill;
            grdFilters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            FormBuilder.HideColumns(grdFilters, "SID");
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            btnCancel = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Remove", btnRemove_Click);
            FormBuilder.Button(bar, "Add", btnAdd_Click);
            CancelButton = btnCancel;
        }

        private void fillFilters()
        {
            // A new table is built on each call, with each pair's key as SID and value as Name,
            // and rebound to the grid.
            dtFilters = new DataTable();
            dtFilters.Columns.Add("SID");
            dtFilters.Columns.Add("Name");
            foreach (KeyValuePair<string, string> trustee in GpoADDL.getSecurityFilterToGPO(_Parent.MasterGridSelectedID, AdDomain))
            {
                dtFilters.Rows.Add(trustee.Key, trustee.Value);
            }
            grdFilters.DataSource = dtFilters;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (FormAdObjectPicker picker = new FormAdObjectPicker(AppConstants.PICKER_TYPES.ALL, false))
            {
                // Nothing is written when the picker is cancelled or returns no objects.
                if (picker.ShowDialog() == DialogResult.OK && picker.SelectedObjects.Count > 0)
                {
                    MessageBox.Show(AddFilters(picker.SelectedObjects), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (grdFilters.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select an Entry", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<string> sids = new List<string>();
            foreach (DataGridViewRow row in grdFilters.SelectedRows)
            {
                // The hidden SID cell is read; with full-row selection, each selected row gives
                // one SID.
                sids.Add(row.Cells["SID"].Value.ToString());
            }
            MessageBox.Show(RemoveFilters(sids), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Gives Apply to the objects (name to ADsPath) and reloads the list.
        /// </summary>
        public string AddFilters(Dictionary<string, string> objects)
        {
            // All objects go to GpoADDL in one call, and its message is returned unchanged.
            string result = GpoADDL.setSecurityFilterToGPO(_Parent.MasterGridSelectedID, AdDomain, objects);
            fillFilters();
            return result;
        }

        public string RemoveFilters(List<string> sids)
        {
            string result = "Successfully Removed";
            // Each SID is removed separately, and the last message other than success is kept. For
            // three SIDs where only the second fails with message X, X is returned. The list is
            // reloaded once at the end.
            foreach (string sid in sids)
            {
                string message = GpoADDL.removeSecurityFilterToGPO(_Parent.MasterGridSelectedID, AdDomain, sid);
                if (message != "Successfully Removed")
                    result = message;
            }
            fillFilters();
            return result;
        }
    }
}
