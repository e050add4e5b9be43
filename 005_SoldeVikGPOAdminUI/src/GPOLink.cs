/*
 * Builds a directory tree of the domain, its OUs and its sites, plus a grid of the current links
 * of the GPO selected in the master grid. A tree node's Name holds the distinguished name used as
 * the link target, so nodes with an empty Name, such as the Sites heading, cannot be linked. Link,
 * Unlink and the Enforce and Enable toggles each call GpoADDL with the GPO ID. Each then rebuilds
 * the links grid through fillLinks, so the grid shows the directory state after every change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Links the selected GPO to the domain, OUs and sites picked in the directory tree, and
    /// unlinks, enables/disables or enforces its existing links (grid on the right).
    /// </summary>
    public class GPOLink : BaseForm
    {
        /// <summary>
        /// Text of the single child that marks a node whose children are not loaded yet;
        /// BeforeExpand compares against it.
        /// </summary>
        private const string DUMMY = "!1!1!2G";
        MasterGridSelectedItems _Parent;
        TreeViewObjectsOU treeOU;
        DataTable dtLinks;
        public TreeView tvContainers;
        public DataGridView grdLinks;
        public Button btnClose;

        public GPOLink(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            try
            {
                DataTable dt = null;
                treeOU = new TreeViewObjectsOU(AdDomain, tvContainers, new List<string>(), ref dt);
                TreeNode domainNode = treeOU.FillAdObject();
                // The root gets the buildDCPath result as its Name, which makes the domain itself
                // a link target.
                domainNode.Name = General.buildDCPath(AdDomain.DomainName);
                domainNode.Expand();
                fillSites();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            // This call is outside the try, so the links grid is filled even when the tree or the
            // sites fail to load.
            fillLinks();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Link GPO : " + _Parent.MasterGridSelectedGPOName, 760, 420, true);
            SplitContainer split = new SplitContainer { Size = ClientSize, Dock = DockStyle.Fill, SplitterDistance = 280 };
            tvContainers = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ShowNodeToolTips = true };
            tvContainers.BeforeExpand += tvContainers_BeforeExpand;
            split.Panel1.Controls.Add(tvContainers);
            grdLinks = FormBuilder.Grid(split.Panel2);
            grdLinks.Dock = DockStyle.Fill;
            grdLinks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdLinks.MultiSelect = false;
            Controls.Add(split);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            btnClose = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Enforce", (s, e) => linkOption(true), 80);
            FormBuilder.Button(bar, "Enable", (s, e) => linkOption(false), 80);
            FormBuilder.Button(bar, "Unlink", btnUnlink_Click, 80);
            FormBuilder.Button(bar, "Link", btnLink_Click, 80);
            CancelButton = btnClose;
        }

        /// <summary>
        /// Sites live in the configuration partition; they are listed under a "Sites" node that
        /// itself cannot be linked (empty Name).
        /// </summary>
        private void fillSites()
        {
            TreeNode sites = new TreeNode("Sites");
            // Searches the Sites container of the configuration partition on the configured domain
            // controller, using the stored credentials.
            using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + AdDomain.DomainController + "/CN=Sites,CN=Configuration," + General.buildDCPath(AdDomain.DomainName), AdDomain.UserName, AdDomain.Password))
            using (DirectorySearcher searcher = new DirectorySearcher(entry, "(objectClass=site)"))
            {
                // OneLevel returns only the site objects directly under Sites.
                searcher.SearchScope = SearchScope.OneLevel;
                foreach (SearchResult result in searcher.FindAll())
                {
                    // Each site node is keyed by its distinguished name, which Link passes on, and
                    // shows the site's name; the tooltip shows the DN.
                    TreeNode site = sites.Nodes.Add(result.Properties["distinguishedName"][0].ToString(), result.Properties["name"][0].ToString());
                    site.ToolTipText = site.Name;
                }
            }
            tvContainers.Nodes.Add(sites);
        }

        private void tvContainers_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // OU nodes carry a dummy child until expanded; ChildNodes loads the whole subtree.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == DUMMY)
            {
                // The marker child is cleared before loading so it does not sit beside the real
                // children. Once loaded, the node no longer matches the check, so later expansions
                // do not reload it.
                e.Node.Nodes.Clear();
                treeOU.ChildNodes(e.Node);
            }
        }

        private void fillLinks()
        {
            // A fresh table from the schema is filled and rebound on every call, so the grid never
            // keeps rows from before a change.
            dtLinks = Table_Schemas.GPO_LINKS();
            GpoADDL.searchGPOLinks(AdDomain, dtLinks, _Parent.MasterGridSelectedID);
            grdLinks.DataSource = dtLinks;
        }

        private void btnLink_Click(object sender, EventArgs e)
        {
            TreeNode node = tvContainers.SelectedNode;
            if (node == null || string.IsNullOrEmpty(node.Name))
            {
                MessageBox.Show("Please Select the Domain, an OU or a Site", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show(LinkTo(new List<string> { node.Name }), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnUnlink_Click(object sender, EventArgs e)
        {
            if (grdLinks.CurrentRow == null)
            {
                MessageBox.Show("Please Select a Link", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Remove the link from " + grdLinks.CurrentRow.Cells["Location"].Value + "?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The row's Path cell names the container to unlink; Location appears only in the
                // question.
                MessageBox.Show(UnlinkFrom(new List<string> { grdLinks.CurrentRow.Cells["Path"].Value.ToString() }), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Toggles Enforced (enforce true) or Enabled of the selected link.
        /// </summary>
        private void linkOption(bool enforce)
        {
            if (grdLinks.CurrentRow == null)
            {
                MessageBox.Show("Please Select a Link", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataGridViewRow row = grdLinks.CurrentRow;
            string column = enforce ? "Enforced" : "Enabled";
            // The new value is the opposite of the cell, and only the chosen option is sent, with
            // the other as null. For example, Enforced false plus the Enforce button gives
            // SetLinkOption(path, true, null).
            bool value = !Convert.ToBoolean(row.Cells[column].Value);
            string result = SetLinkOption(row.Cells["Path"].Value.ToString(), enforce ? (bool?)value : null, enforce ? null : (bool?)value);
            MessageBox.Show(result, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Links the GPO to the containers (DNs) and reloads the links; returns the message for the
        /// user.
        /// </summary>
        public string LinkTo(List<string> paths)
        {
            // Empty error text counts as success. The grid is reloaded before returning in either
            // case.
            string errors = GpoADDL.LinkGPOs(AdDomain, paths, _Parent.MasterGridSelectedID);
            fillLinks();
            return errors == "" ? "GPO Linked Successfully" : errors;
        }

        public string UnlinkFrom(List<string> paths)
        {
            string errors = GpoADDL.UNLinkGPOs(AdDomain, paths, _Parent.MasterGridSelectedID);
            fillLinks();
            return errors == "" ? "GPO UnLinked Successfully" : errors;
        }

        public string SetLinkOption(string path, bool? enforced, bool? enabled)
        {
            string errors = GpoADDL.GPOLinkOperation(AdDomain, path, _Parent.MasterGridSelectedID, enforced, enabled);
            fillLinks();
            return errors == "" ? "Link Updated Successfully" : errors;
        }
    }
}
