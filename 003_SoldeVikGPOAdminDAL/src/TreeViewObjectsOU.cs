/*
 * Builds a Windows Forms tree of Active Directory organizational units and copies units found by a
 * name-prefix search into a DataTable. The constructor stores the domain connection details in a
 * static field and attaches an image list whose keys the node builders use. FillAdObject adds a
 * domain root node with its top-level units, each holding its directory path in Tag plus a
 * placeholder child. ChildNodes binds to that Tag path and adds the units below a node, recursing
 * through every level. FillOrgUnitToDataSet runs a subtree search and appends one row per matching
 * unit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using SoldeVik.GPOAdmin.Common;
using System.Data;
namespace SoldeVik.GPOAdmin.DAL
{
    public class TreeViewObjectsOU
    {
        /// <summary>
        /// Static, so every instance shares it; constructing another instance replaces the domain
        /// and credentials the earlier ones use.
        /// </summary>
        public static AD_Domain objAdDomain;
        TreeView treeView;
        private ImageList imgList;
        List<string> Filters = new List<string>();
        public TreeViewObjectsOU(AD_Domain _objAdDomain, TreeView _treeView, List<string> _Filters, ref DataTable dt)
        {
            objAdDomain = _objAdDomain;
            treeView = _treeView;
            // The string keys added here are the ones the node builders assign through ImageKey
            // and SelectedImageKey, so renaming a key here means changing those literals too.
            imgList = new ImageList();
            imgList.Images.Add("OU", Resource.OU);
            imgList.Images.Add("USER", Resource.User);
            imgList.Images.Add("COMPUTER", Resource.Computer);
            imgList.Images.Add("GROUP", Resource.group);
            imgList.Images.Add("DOMAIN", Resource.Domain);
            treeView.ImageList = imgList;
        }

        public TreeNode FillAdObject()
        {
            TreeNode MyNode = new TreeNode();
            try
            {
                using (DirectoryEntry entry = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password))
                {
                    MyNode.Text = objAdDomain.DomainName;
                    MyNode.ImageKey = "DOMAIN";
                    MyNode.SelectedImageKey = "DOMAIN";
                    MyNode.Expand();
                    treeView.Nodes.Add(MyNode);
                    foreach (DirectoryEntry child in entry.Children)
                    {
                        // Only organizationalUnit children become nodes; users, computers, groups
                        // and other containers are passed over.
                        switch (child.SchemaClassName)
                        {
                            case "organizationalUnit":
                                TreeNode childNode = new TreeNode();
                                // Indexing [0] throws when an attribute has no value; the catch
                                // below then stops the loop, and the root node is returned with
                                // only the units added so far.
                                childNode.Text = child.Properties["name"][0].ToString();
                                childNode.Name = child.Properties["distinguishedName"][0].ToString();
                                childNode.ToolTipText = child.Properties["distinguishedName"][0].ToString();
                                // In Windows Forms, setting ImageKey on the next line clears this
                                // index, so the key decides the icon.
                                childNode.ImageIndex = 0;
                                childNode.ImageKey = "OU";
                                childNode.SelectedImageKey = "OU";
                                TreeNode[] myTreeNode = { childNode };
                                MyNode.Nodes.AddRange(myTreeNode);
                                // ChildNodes later binds to this path, so a node without a Tag
                                // cannot be expanded.
                                childNode.Tag = child.Path;
                                // The placeholder child makes the tree draw an expand marker
                                // before the real children are loaded.
                                childNode.Nodes.Add("!1!1!2G");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex.Message);
            }

            return MyNode;
        }

        public void ChildNodes(TreeNode node)
        {
            try
            {
                TreeNode myNode;
                // A null Tag throws here; the exception is logged and the node is left unchanged.
                using (DirectoryEntry entry = new DirectoryEntry(node.Tag.ToString(), objAdDomain.UserName, objAdDomain.Password))
                {
                    foreach (DirectoryEntry child in entry.Children)
                    {
                        switch (child.SchemaClassName)
                        {
                            case "organizationalUnit":
                                myNode = new TreeNode();
                                myNode.Text = child.Properties["name"][0].ToString();
                                myNode.Name = child.Properties["distinguishedName"][0].ToString();
                                myNode.ToolTipText = child.Properties["distinguishedName"][0].ToString();
                                myNode.ImageKey = "OU";
                                myNode.SelectedImageKey = "OU";
                                TreeNode[] myTreeNode = { myNode };
                                node.Nodes.AddRange(myTreeNode);
                                myNode.Tag = child.Path;
                                // The recursion loads the whole subtree under the node at once,
                                // opening one directory entry per unit.
                                ChildNodes(myNode);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex.Message);
            }
        }

        public void FillOrgUnitToDataSet(string strSearchKey, ref DataTable dt)
        {
            try
            {
                using (DirectoryEntry entry = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password))
                {
                    DirectorySearcher ds = new DirectorySearcher(entry);
                    ds.SearchScope = SearchScope.Subtree;
                    ds.Asynchronous = true;
                    // The search key is escaped and then followed by a wildcard. For example,
                    // "Sales(1" gives "(&(ou=Sales\281*))", which matches units whose ou starts
                    // with that text. A null or empty key gives "(&(ou=*))", which matches any
                    // object that has an ou value.
                    ds.Filter = "(&(ou=" + EscapeLdapFilterValue(strSearchKey) + "*))";
                    SearchResultCollection Results = ds.FindAll();
                    foreach (SearchResult result in Results)
                    {
                        // When dt is null, the results are still enumerated, but no rows are
                        // written.
                        if (dt != null)
                        {
                            DataRow _row = dt.NewRow();
                            _row["Name"] = result.Properties["name"][0].ToString();
                            _row["PATH"] = result.Path;
                            _row["DN"] = result.Properties["distinguishedName"][0].ToString();
                            // The TYPE column is filled with an empty string for every unit row.
                            _row["TYPE"] = "";
                            dt.Rows.Add(_row);
                        }
                    }
                    ds.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Replaces backslash, asterisk, both parentheses and the null character with a backslash
        /// and two hex digits, so they are matched as literal text and are not read as filter
        /// syntax. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
