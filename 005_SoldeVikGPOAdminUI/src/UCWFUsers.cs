/*
 * Lists the members of one directory group, named by the enum value's text, and changes them
 * through AdObjectsDL calls on AdDomain. fillMembers rebuilds the Name/DN table from the directory
 * on construction and again after every add or remove, so the grid shows what the directory holds
 * rather than local edits. Add goes through the object picker and resolves each picked path to a
 * name and DN. Remove passes the DNs of the selected grid rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Members of one workflow group (approvers or executors) in the workflow configuration;
    /// users are added through the object picker and removed from the list. The group lives in
    /// the application OU and is created on the first change.
    /// </summary>
    public class UCWFUsers : BaseUC
    {
        string groupName;
        public DataTable dtMembers;
        public DataGridView grdMembers;

        public UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES group)
        {
            groupName = group.ToString();
            InitializeComponent();
            fillMembers();
        }

        private void InitializeComponent()
        {
            Label lblGroup = new Label { Text = "Members of " + groupName, Dock = DockStyle.Top, Height = 24, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            grdMembers = new DataGridView { ReadOnly = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Dock = DockStyle.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            CommonControlStyles.gridStyle(grdMembers);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            FormBuilder.Button(bar, "Remove", btnRemove_Click);
            FormBuilder.Button(bar, "Add", btnAdd_Click);
            Controls.Add(grdMembers);
            Controls.Add(lblGroup);
            Controls.Add(bar);
        }

        private void fillMembers()
        {
            // The DN column is read back by btnRemove_Click through the cell name "DN", so the
            // column names must stay as they are.
            dtMembers = new DataTable { Columns = { "Name", "DN" } };
            foreach (KeyValuePair<string, string> member in AdObjectsDL.getGroupMembers(AdDomain, groupName))
            {
                dtMembers.Rows.Add(member.Key, member.Value);
            }
            grdMembers.DataSource = dtMembers;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (FormAdObjectPicker picker = new FormAdObjectPicker(AppConstants.PICKER_TYPES.USERS, false))
            {
                if (picker.ShowDialog() != DialogResult.OK)
                    return;
                // Keyed by name, so two picked users with the same name keep only the DN of the
                // last one.
                Dictionary<string, string> users = new Dictionary<string, string>();
                foreach (string path in picker.lstSelectedPaths)
                {
                    // Single quotes are doubled for the DataTable.Select filter syntax, so a path
                    // such as O'Hara becomes 'O''Hara' and does not end the literal early.
                    foreach (DataRow dr in picker.dtObjects.Select("PATH='" + path.Replace("'", "''") + "'"))
                        users[dr["Name"].ToString()] = dr["DN"].ToString();
                }
                MessageBox.Show(AddMembers(users), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (grdMembers.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select a User", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<string> dns = new List<string>();
            foreach (DataGridViewRow row in grdMembers.SelectedRows)
                dns.Add(row.Cells["DN"].Value.ToString());
            MessageBox.Show(RemoveMembers(dns), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Adds the users (name to DN) to the group; returns the message for the user.
        /// </summary>
        public string AddMembers(Dictionary<string, string> users)
        {
            // createGroup is called on every add, and an empty path it returns is taken as
            // failure, so no add is tried.
            string groupPath = AdObjectsDL.createGroup(AdDomain, groupName);
            string result = groupPath == "" ? "The Group " + groupName + " Could Not Be Created" : AdObjectsDL.addUsersToGroup(AdDomain, users, groupPath);
            // The list is reloaded even when the add failed, so the grid still matches the
            // directory.
            fillMembers();
            return result;
        }

        public string RemoveMembers(List<string> dns)
        {
            // Each DN is removed separately. The result keeps the last message that was not a
            // success, so with several failures only the last one is shown.
            string result = "Removed Successfully";
            foreach (string dn in dns)
            {
                string message = AdObjectsDL.removeGroupMembers(AdDomain, groupName, dn);
                if (message != "Removed Successfully")
                    result = message;
            }
            fillMembers();
            return result;
        }
    }
}
