/*
 * Fills a two-level tree from the directory, with one top node per kind and one child node per
 * object, while AdObjectsDL also fills dtObjects. Each constructor stores singleSelect before
 * calling InitializeComponent, because the tree's check boxes and its double-click handling depend
 * on it. OK runs AcceptSelection, which rebuilds every result member from the tree and sets
 * DialogResult only when something was picked. Callers read these members after ShowDialog
 * returns.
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
    /// Picks users, groups or computers from the directory, one node per object under a node per
    /// kind. The choice is read back from lstSelectedPaths (ADsPaths), Name (the object name; it
    /// hides the form's own Name), DistinguishedName and SelectedObjects (name to ADsPath).
    /// </summary>
    public class FormAdObjectPicker : BaseForm
    {
        /// <summary>
        /// InitializeComponent reads this value, so it must be set before that call.
        /// </summary>
        private bool singleSelect;
        public TreeView tvObjects;
        public DataTable dtObjects = Table_Schemas.adObjects();
        public List<string> lstSelectedPaths = new List<string>();
        public Dictionary<string, string> SelectedObjects = new Dictionary<string, string>();
        public new string Name { get; private set; }
        public string DistinguishedName { get; private set; }

        /// <summary>
        /// objectClasses: "user", "group" and/or "computer".
        /// </summary>
        public FormAdObjectPicker(List<string> objectClasses, bool singleSelect)
        {
            this.singleSelect = singleSelect;
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            // Class names that are not recognised are ignored; each recognised one adds its kind
            // node using its own LDAP filter. The user filter also requires objectCategory=person,
            // which leaves out computer accounts even though they carry objectClass user too.
            foreach (string objectClass in objectClasses)
            {
                switch (objectClass.ToLower())
                {
                    case "user":
                        AdObjectsDL.fillObjects(AdDomain, tvObjects, "(&(objectClass=user)(objectCategory=person))", "Users", ref dtObjects);
                        break;
                    case "group":
                        AdObjectsDL.fillObjects(AdDomain, tvObjects, "(objectClass=group)", "Groups", ref dtObjects);
                        break;
                    case "computer":
                        AdObjectsDL.fillObjects(AdDomain, tvObjects, "(&(objectCategory=computer)(objectClass=computer))", "Computers", ref dtObjects);
                        break;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        public FormAdObjectPicker(AppConstants.PICKER_TYPES pickerType, bool singleSelect)
        {
            this.singleSelect = singleSelect;
            InitializeComponent();
            Cursor.Current = Cursors.WaitCursor;
            AdObjectsDL.FillAdObjects(AdDomain, tvObjects, pickerType, ref dtObjects);
            Cursor.Current = Cursors.Default;
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Select Objects", 380, 440, true);
            tvObjects = new TreeView { Dock = DockStyle.Fill, CheckBoxes = !singleSelect, HideSelection = false, ShowNodeToolTips = true };
            // Ticking a kind node ticks every object under it.
            tvObjects.AfterCheck += (s, e) => { if (e.Node.Level == 0 && e.Action != TreeViewAction.Unknown) foreach (TreeNode node in e.Node.Nodes) node.Checked = e.Node.Checked; };
            tvObjects.NodeMouseDoubleClick += (s, e) => { if (singleSelect && e.Node.Level == 1) { btnOk_Click(s, e); } };
            Controls.Add(tvObjects);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            Button btnCancel = FormBuilder.Button(bar, "Cancel", (s, e) => Close());
            FormBuilder.Button(bar, "OK", btnOk_Click);
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A count of zero keeps the dialog open with a warning and leaves DialogResult unset.
            if (AcceptSelection() == 0)
            {
                MessageBox.Show("Please Select an Object", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Takes the checked objects (or the selected one for a single pick) as the result and
        /// returns how many there are. Kind nodes (level 0) are never part of the result.
        /// </summary>
        public int AcceptSelection()
        {
            // All outputs are cleared first, so pressing OK again after changing the tree never
            // mixes old picks with new ones.
            lstSelectedPaths.Clear();
            SelectedObjects.Clear();
            Name = null;
            DistinguishedName = null;
            List<TreeNode> picked = new List<TreeNode>();
            if (singleSelect)
            {
                // In single-pick mode, having no selection or a selected kind node yields nothing.
                if (tvObjects.SelectedNode != null && tvObjects.SelectedNode.Level == 1)
                    picked.Add(tvObjects.SelectedNode);
            }
            else
            {
                foreach (TreeNode kind in tvObjects.Nodes)
                    foreach (TreeNode node in kind.Nodes)
                        if (node.Checked)
                            picked.Add(node);
            }
            foreach (TreeNode node in picked)
            {
                // A node's Name holds the ADsPath and its Text the display name. Two objects with
                // the same Text overwrite each other in SelectedObjects, but each one is still
                // added to lstSelectedPaths.
                lstSelectedPaths.Add(node.Name);
                SelectedObjects[node.Text] = node.Name;
            }
            // Name and DistinguishedName describe only the first picked node, taking its tooltip
            // text as the distinguished name. When several nodes are checked, the first is found
            // by kind order and then tree order.
            if (picked.Count > 0)
            {
                Name = picked[0].Text;
                DistinguishedName = picked[0].ToolTipText;
            }
            return picked.Count;
        }
    }
}
