/*
 * Lets the user grant a chosen permission level to picked users and groups on the selected GPO, or
 * on all GPOs, and remove every permission of the trustees selected in the grid. The form takes
 * the parent's selected GPO id and name. It loads the GPO's permission table into the grid when
 * built and reloads it after each grant or removal. Picked trustees are held in pickedObjects from
 * the Select click until OK. The button handlers call GrantPermission and RemovePermission, which
 * pass the domain connection and GPO id to GpoADDL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Permissions of the selected GPO. The upper panel grants a permission level to picked users
    /// and groups on this GPO, or on all GPOs when chkApplyAll is ticked; the lower panel lists
    /// the GPO's permissions and removes the selected trustees.
    /// </summary>
    public class GPOPermissions : BaseForm
    {
        /// <summary>
        /// Supplies the GPO id and name used for the title, the permission query and every grant or
        /// removal.
        /// </summary>
        MasterGridSelectedItems _Parent;
        /// <summary>
        /// Trustees from the last picker run; only the keys (names) are sent on grant. It starts
        /// empty, so OK is refused until something is picked.
        /// </summary>
        Dictionary<string, string> pickedObjects = new Dictionary<string, string>();
        public SplitContainer splitContainer1;
        public TextBox txtObjects;
        public ComboBox cmbPermission;
        public CheckBox chkApplyAll;
        public DataGridView grdPermissions;
        public DataTable dtPermissions;
        public Button btnOk;
        public Button btnCancel;

        public GPOPermissions(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            // Must run before fillPermissions, which binds data to the grdPermissions created
            // here.
            InitializeComponent();
            fillPermissions();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Permissions : " + _Parent.MasterGridSelectedGPOName, 560, 420, true);
            splitContainer1 = new SplitContainer { Size = new Size(560, 384), Orientation = Orientation.Horizontal, Dock = DockStyle.Fill, SplitterDistance = 110, FixedPanel = FixedPanel.Panel1 };
            Control top = splitContainer1.Panel1;
            FormBuilder.Label(top, "Users/Groups :", 12, 10, 100);
            txtObjects = FormBuilder.Add(top, new TextBox { ReadOnly = true }, 116, 10, 330, 21);
            FormBuilder.Add(top, new Button(), 452, 8, 90, 25, "Select...").Click += btnSelect_Click;
            FormBuilder.Label(top, "Permission :", 12, 42, 100);
            cmbPermission = FormBuilder.Add(top, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 116, 42, 330, 21);
            cmbPermission.DataSource = AppConstants.lstGPOPermissions.ToList();
            cmbPermission.DisplayMember = "Value";
            cmbPermission.ValueMember = "Key";
            chkApplyAll = FormBuilder.Add(top, new CheckBox(), 116, 72, 330, 21, "Apply on all GPOs");
            grdPermissions = FormBuilder.Grid(splitContainer1.Panel2);
            grdPermissions.Dock = DockStyle.Fill;
            grdPermissions.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            FlowLayoutPanel remove = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            FormBuilder.Button(remove, "Remove", btnRemove_Click);
            splitContainer1.Panel2.Controls.Add(remove);
            Controls.Add(splitContainer1);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            btnCancel = FormBuilder.Button(bar, "Cancel", (s, e) => Close());
            btnOk = FormBuilder.Button(bar, "OK", btnOk_Click);
            CancelButton = btnCancel;
        }

        private void fillPermissions()
        {
            dtPermissions = GpoADDL.getGPOPermissionInfo(AdDomain, _Parent.MasterGridSelectedID, Table_Schemas.GPOPermissions());
            grdPermissions.DataSource = dtPermissions;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            using (FormAdObjectPicker picker = new FormAdObjectPicker(AppConstants.PICKER_TYPES.USERGROUPS, false))
            {
                if (picker.ShowDialog() == DialogResult.OK)
                {
                    // A copy of the picker's selection replaces the earlier one rather than adding
                    // to it.
                    pickedObjects = new Dictionary<string, string>(picker.SelectedObjects);
                    txtObjects.Text = string.Join("; ", pickedObjects.Keys);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A "SELECT" value in the combo counts as no permission chosen.
            if (pickedObjects.Count == 0 || cmbPermission.SelectedValue.ToString() == "SELECT")
            {
                MessageBox.Show("Please Select Users/Groups and a Permission", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            string message = GrantPermission(pickedObjects.Keys.ToList(), cmbPermission.SelectedValue.ToString(), chkApplyAll.Checked);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Distinct collapses a trustee that appears on several selected rows, so it is removed
            // once; for example, two rows for one group give one name.
            List<string> names = grdPermissions.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells["NAME"].Value.ToString()).Distinct().ToList();
            if (names.Count == 0)
            {
                MessageBox.Show("Please Select an Entry", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Remove all permissions of " + string.Join(", ", names) + "?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                string message = RemovePermission(names);
                MessageBox.Show(message == "" ? "Permission Removed Successfully" : message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Grants the permission level (a GPMPermissionType name such as permGPORead) to the
        /// trustees on this GPO, or on every GPO; returns the message for the user.
        /// </summary>
        public string GrantPermission(List<string> names, string permission, bool allGpos)
        {
            List<GPOPermissionsConstants> lstPermission = names.Select(n => new GPOPermissionsConstants(n, permission, false)).ToList();
            string result = allGpos ? GpoADDL.grantGPOPermissionAll(AdDomain, _Parent.MasterGridSelectedID, lstPermission)
                                    : GpoADDL.addGPOPermission(AdDomain, _Parent.MasterGridSelectedID, lstPermission);
            // Reloads the grid whether or not the grant succeeded.
            fillPermissions();
            // An empty string from GpoADDL means success; any other text is shown to the user as
            // it is.
            return result == "" ? "Permission Applied Successfully" : result;
        }

        public string RemovePermission(List<string> names)
        {
            // Removes all permissions of each named trustee. The raw result is returned, and
            // btnRemove_Click maps an empty one to the success text.
            string result = GpoADDL.removeGPOPermission(AdDomain, _Parent.MasterGridSelectedID, names);
            fillPermissions();
            return result;
        }
    }
}
