/*
 * Lists the domain's Group Policy delegations in a grid and lets the user add or remove them. The
 * grid is bound to a table that GpoADDL.getGPODelegationInfo fills using the
 * Table_Schemas.GPODelegation schema. Every add or remove calls GpoADDL and then refills the
 * table, so the grid is reloaded after each change. Trustees chosen in the object picker are kept
 * in pickedObjects until the next pick replaces them.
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

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Group Policy delegation on the domain: who may create GPOs and WMI filters, link, and run
    /// RSOP logging/planning. Adds a delegation for picked users/groups and removes selected ones.
    /// </summary>
    public class Delegation : BaseForm
    {
        /// <summary>
        /// Maps each name to its ADsPath from the last picker run, but only the names (keys) are
        /// passed on. It starts empty, so Add refuses to run before anything is picked.
        /// </summary>
        Dictionary<string, string> pickedObjects = new Dictionary<string, string>();
        public TextBox txtObjects;
        public ComboBox cmbPermission;
        public DataGridView grdDelegation;
        public DataTable dtDelegation;

        public Delegation()
        {
            InitializeComponent();
            // The grid is loaded after InitializeComponent because fillDelegation binds to
            // grdDelegation.
            fillDelegation();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Delegation : " + AdDomain.DomainName, 560, 420, true);
            Panel top = FormBuilder.Top(this, 76);
            FormBuilder.Label(top, "Users/Groups :", 12, 10, 100);
            txtObjects = FormBuilder.Add(top, new TextBox { ReadOnly = true }, 116, 10, 330, 21);
            FormBuilder.Add(top, new Button(), 452, 8, 90, 25, "Select...").Click += btnSelect_Click;
            FormBuilder.Label(top, "Permission :", 12, 42, 100);
            cmbPermission = FormBuilder.Add(top, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 116, 42, 330, 21);
            cmbPermission.DataSource = AppConstants.lstDelegate.ToList();
            cmbPermission.DisplayMember = "Value";
            cmbPermission.ValueMember = "Key";
            FormBuilder.Add(top, new Button(), 452, 40, 90, 25, "Add").Click += btnAdd_Click;
            grdDelegation = FormBuilder.Grid(this);
            grdDelegation.Dock = DockStyle.Fill;
            grdDelegation.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            CancelButton = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Remove", btnRemove_Click);
        }

        private void fillDelegation()
        {
            dtDelegation = GpoADDL.getGPODelegationInfo(AdDomain, Table_Schemas.GPODelegation());
            grdDelegation.DataSource = dtDelegation;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            using (FormAdObjectPicker picker = new FormAdObjectPicker(AppConstants.PICKER_TYPES.USERGROUPS, false))
            {
                if (picker.ShowDialog() == DialogResult.OK)
                {
                    // The picker's result is copied into a new dictionary, and a cancelled picker
                    // leaves the previous choice in place.
                    pickedObjects = new Dictionary<string, string>(picker.SelectedObjects);
                    txtObjects.Text = string.Join("; ", pickedObjects.Keys);
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A selected value of "SELECT" is treated as no permission chosen.
            if (pickedObjects.Count == 0 || cmbPermission.SelectedValue.ToString() == "SELECT")
            {
                MessageBox.Show("Please Select Users/Groups and a Permission", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string message = AddDelegation(pickedObjects.Keys.ToList(), cmbPermission.SelectedValue.ToString());
            // An empty string from the data layer means success; any other text is shown as it is.
            MessageBox.Show(message == "" ? "Delegation Added Successfully" : message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Each selected row becomes a GPOPermissionsConstants built from its NAME and
            // PERMISSION cells, with false as the third argument where AddDelegation passes true.
            List<GPOPermissionsConstants> lstPermission = grdDelegation.SelectedRows.Cast<DataGridViewRow>()
                .Select(r => new GPOPermissionsConstants(r.Cells["NAME"].Value.ToString(), r.Cells["PERMISSION"].Value.ToString(), false)).ToList();
            if (lstPermission.Count == 0)
            {
                MessageBox.Show("Please Select an Entry", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string message = RemoveDelegation(lstPermission);
            MessageBox.Show(message == "" ? "Delegation Removed Successfully" : message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Delegates the permission (a permSOM* name) on the domain to the trustees.
        /// </summary>
        public string AddDelegation(List<string> names, string permission)
        {
            string result = GpoADDL.setGPODelegation(AdDomain, names.Select(n => new GPOPermissionsConstants(n, permission, true)).ToList());
            // The table is refilled even when result holds an error message, so the grid shows the
            // delegation info as it is loaded again after the call.
            fillDelegation();
            return result;
        }

        public string RemoveDelegation(List<GPOPermissionsConstants> lstPermission)
        {
            string result = GpoADDL.removeGPODelegation(AdDomain, lstPermission);
            fillDelegation();
            return result;
        }
    }
}
