/*
 * Reads and changes Active Directory through System.DirectoryServices and returns the results as
 * WinForms TreeView nodes, caller-supplied DataTables, dictionaries or lists. Covered are
 * containers, users, groups and computers, group policy containers and their links, OUs with
 * gpOptions, WMI filters, group membership and users' mail addresses. Every member is static and
 * there are no fields, so no state is shared. Most methods open their own binding from
 * AD_Domain.EntryPath, UserName and Password. The create methods build on one another: createGroup
 * and createNetworkShareVolume call createTortatiaOU first so that the parent OU exists. Most
 * failures are caught and logged through LogError.Publish or dropped, and the method then returns
 * whatever it had gathered, an empty string or false.
 */
using SoldeVik.GPOAdmin.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.DirectoryServices;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.Common.Scheduler;

namespace SoldeVik.GPOAdmin.DAL
{
    public class AdObjectsDL
    {
        /// <summary>
        /// Builds the container tree for a domain. It creates a root node for the domain, searches
        /// one level below EntryPath with the caller's filter sorted by name, and gives each hit a
        /// node (Text = name, Name = distinguished name) whose subtree FillTreeViewRecursive fills
        /// before the node is attached. The root goes into tnParent only after the loop, and the
        /// whole view is then expanded. A failing search leaves tnParent unchanged.
        /// </summary>
        public static void FillTreeView(AD_Domain objADDomain, TreeView tnParent, string filter)
        {
            DirectoryEntry deADObject = null;
            DirectoryEntry newEntry = null;
            DirectorySearcher vSearcher = null;
            TreeNode parent = new TreeNode();
            parent.Text = objADDomain.DomainName;
            // Name is the key used by TreeNodeCollection lookups. The root holds the DC form of
            // the domain name here, while every node below it holds its own distinguished name.
            parent.Name = General.buildDCPath(objADDomain.DomainName);

            try
            {
                // Binds with the stored credentials. This entry is the search root, so the filter
                // is applied only beneath EntryPath.
                deADObject = new DirectoryEntry(objADDomain.EntryPath.ToString(), objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = filter;
                // An asynchronous search lets FindAll hand back a collection that can be
                // enumerated while the server is still returning results.
                vSearcher.Asynchronous = true;
                TreeNode currentNode;                
                // Uses a server-side sort on the attribute named by the enum member "name", so
                // sibling nodes appear in ascending alphabetical order.
                SortOption sortOption = new SortOption(AppConstants.commons.name.ToString(), SortDirection.Ascending);
                vSearcher.Sort = sortOption;
                // OneLevel returns only the direct children of the root; deeper levels are reached
                // through FillTreeViewRecursive from each child.
                vSearcher.SearchScope = SearchScope.OneLevel;

                SearchResultCollection vResults = vSearcher.FindAll();

                foreach (SearchResult rootResult in vResults)
                 {
                    // Each result gets its own try, so a hit without a name or distinguishedname
                    // value is dropped together with its would-be subtree, and the loop goes on
                    // with the next sibling.
                    try
                    {
                        currentNode = new TreeNode();                        
                        // Indexing [0] throws when the attribute has no values; the empty catch
                        // below then skips this result.
                        currentNode.Text = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        currentNode.Name = rootResult.Properties[AppConstants.commons.distinguishedname.ToString()][0].ToString();
                        // The recursion runs before the Add, so each node is attached to the root
                        // with its full subtree already built.
                        FillTreeViewRecursive(objADDomain, currentNode, filter, rootResult);
                        parent.Nodes.Add(currentNode);
                    }
                    catch
                    {
                    }
                }
                // The root is added even when no result passed, which gives a lone domain node
                // with no children.
                tnParent.Nodes.Add(parent);
                // ExpandAll opens every level of the whole TreeView, including nodes that were
                // already present before this call.
                tnParent.ExpandAll();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The cleanup runs on success and on failure, releasing the root entry and the
                // searcher created in the try block.
                if (deADObject != null)
                {
                    deADObject.Close();
                    deADObject.Dispose();
                }
                if (newEntry != null)
                {
                    newEntry.Close();
                    newEntry.Dispose();
                }
                if (vSearcher != null)
                {
                    vSearcher.Dispose();
                }
            }
        }
        /// <summary>
        /// Fills tnChild with the children of one search result and recurses down through every
        /// container the filter matches. The recursion ends at results that have no matching
        /// children. An exception anywhere in the loop ends this level: nodes added before it stay,
        /// later siblings are lost, and the caller still attaches tnChild.
        /// </summary>
        public static void FillTreeViewRecursive(AD_Domain objADDomain, TreeNode tnChild, string filter, SearchResult result)
        {
            try
            {
                // Rebinds to the result's own ADsPath with the domain credentials, so the child
                // search runs under the same account as the top-level search.
                DirectoryEntry deADObject = new DirectoryEntry(result.GetDirectoryEntry().Path, objADDomain.UserName, objADDomain.Password);

                DirectorySearcher vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = filter;
                // OneLevel returns only the direct children; each is searched again from its own
                // node, so every container is visited once.
                vSearcher.SearchScope = SearchScope.OneLevel;
                vSearcher.Asynchronous = true;
                SortOption sortOption = new SortOption(AppConstants.commons.name.ToString(), SortDirection.Ascending);
                vSearcher.Sort = sortOption;
                // The search uses the same name sort as the top level, so children appear
                // alphabetically at every depth.
                SearchResultCollection vChildResults = vSearcher.FindAll();
                TreeNode vChildNode;
                foreach (SearchResult result2 in vChildResults)
                {
                    // A result whose path equals the parent's would make a node contain itself,
                    // so it is skipped.
                    if (result.Path != result2.Path)
                    {
                        // Node layout matches FillTreeView: Text is the name, Name is the
                        // distinguished name.
                        vChildNode = new TreeNode();
                        vChildNode.Text = result2.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        vChildNode.Name = result2.Properties[AppConstants.commons.distinguishedname.ToString()][0].ToString();
                        // Depth of recursion equals the container depth of the directory, since
                        // each level starts a new search from the child's path.
                        FillTreeViewRecursive(objADDomain, vChildNode, filter, result2);
                        tnChild.Nodes.Add(vChildNode);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Maps the picker type to the categories to load. ALL gives Users, Groups and Computers,
        /// USERS gives Users only, and USERGROUPS gives Users then Groups. Any other value adds
        /// nothing. Each fillObjects call adds its own top-level node to tnParent and appends rows
        /// to dt in call order. With USERGROUPS, for example, the tree gets a Users node then a
        /// Groups node, and dt holds user rows followed by group rows.
        /// </summary>
        public static void FillAdObjects(AD_Domain objADDomain, TreeView tnParent, AppConstants.PICKER_TYPES pckrTypes, ref DataTable dt)
        {
            try
            {
                //Filling users,groups and computers
                if (pckrTypes == AppConstants.PICKER_TYPES.ALL)
                {
                    // objectCategory=person is needed because computer accounts also carry
                    // objectClass=user; without it they would show up under Users.
                    fillObjects(objADDomain, tnParent, "(&(objectClass=user)(objectCategory=person))", "Users", ref dt);
                    fillObjects(objADDomain, tnParent, "(objectClass=group)", "Groups", ref dt);
                    // Computers are matched on both objectCategory and objectClass.
                    fillObjects(objADDomain, tnParent, "(&(objectCategory=computer)(objectClass=computer))", "Computers", ref dt);
                }//Filling users
                else if (pckrTypes == AppConstants.PICKER_TYPES.USERS)
                {
                    fillObjects(objADDomain, tnParent, "(&(objectClass=user)(objectCategory=person))", "Users", ref dt);
                }//Filling users and groups
                else if (pckrTypes == AppConstants.PICKER_TYPES.USERGROUPS)
                {
                    fillObjects(objADDomain, tnParent, "(&(objectClass=user)(objectCategory=person))", "Users", ref dt);
                    fillObjects(objADDomain, tnParent, "(objectClass=group)", "Groups", ref dt);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Loads one object category into a grouping node named parentName and into dt. It runs a
        /// Subtree search from EntryPath with the given filter, unsorted, so results arrive in
        /// server order. dt must already have columns "Name", "DN" and the column named by
        /// AppConstants.commons.PATH. The grouping node is added to tnParent after the loop, even
        /// when it ends up empty.
        /// </summary>
        public static void fillObjects(AD_Domain objADDomain, TreeView tnParent, string filter, string parentName, ref DataTable dt)
        {
            DirectoryEntry deADObject = null;
            DirectoryEntry newEntry = null;
            DirectorySearcher vSearcher = null;
            TreeNode parent = new TreeNode();
            parent.Text = parentName;
            parent.Name = parentName;
            try
            {
                deADObject = new DirectoryEntry(objADDomain.EntryPath.ToString(), objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = filter;
                // Subtree covers the whole domain below EntryPath, so objects from every OU land
                // flat under one grouping node.
                vSearcher.SearchScope = SearchScope.Subtree;
                vSearcher.Asynchronous = true;
                TreeNode currentNode;
               
                SearchResultCollection vResults = vSearcher.FindAll();
                DataRow dr;

                foreach (SearchResult rootResult in vResults)
                {
                    // Per-result try: an object missing name or distinguishedname, or a dt without
                    // the expected columns, is skipped without stopping the loop.
                    try
                    {
                        currentNode = new TreeNode();
                        currentNode.Text = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        currentNode.Name = rootResult.Path;
                        currentNode.ToolTipText = rootResult.Properties[AppConstants.commons.distinguishedname.ToString()][0].ToString();
                        // dt is passed by ref but only gains rows; the table instance is never
                        // replaced.
                        dr = dt.NewRow();
                        dr["Name"] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        dr[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                        dr["DN"] = rootResult.Properties[AppConstants.commons.distinguishedname.ToString()][0].ToString();
                        // The row is added before the node. If the Add throws, for example on a
                        // constraint in dt, neither the row nor the node is added.
                        dt.Rows.Add(dr);
                        parent.Nodes.Add(currentNode);
                    }
                    catch
                    {
                    }
                }
                // If FindAll throws, this category gets no node at all, while categories loaded
                // earlier by FillAdObjects stay in the view.
                tnParent.Nodes.Add(parent);
                tnParent.ExpandAll();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (deADObject != null)
                {
                    deADObject.Close();
                    deADObject.Dispose();
                }
                if (newEntry != null)
                {
                    newEntry.Close();
                    newEntry.Dispose();
                }
                if (vSearcher != null)
                {
                    vSearcher.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Lists every group policy container under EntryPath into dt_GPO and returns that same
        /// table. It reads the lock-settings XML and the cloak-settings XML from GlobalPath first.
        /// A GPO is then left out when its display name contains the Block_Site_Policy text, or
        /// when it is cloaked and isWfAdmin is false. Each row gets GPO_ID (the name attribute),
        /// "Gpo Name", "Created On", "Last Modified On", the PATH column and, when lock data was
        /// read, "Locked". Any failure for one GPO is logged and only that GPO is omitted.
        /// </summary>
        public static DataTable getAllGPO(AD_Domain objADDomain, DataTable dt_GPO, bool isWfAdmin, DataTable dtCloakSettings)
        {
            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                // The same DataSet later supplies the GPO_LOCK_SETTINGS table. When it is null,
                // the Locked column is left unset for every row.
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);

                DirectoryEntry deADObject = null;
                DirectorySearcher vSearcher = null;

                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                // LDAP class names match without regard to case, so this finds
                // groupPolicyContainer objects. DirectorySearcher's default Subtree scope covers
                // the whole tree below EntryPath.
                vSearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection vResults = vSearcher.FindAll();
                // This reassignment changes only the local parameter; the caller's DataTable
                // reference is not updated by this method.
                dtCloakSettings = XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.gpoCloakSettingsGlobal, dtCloakSettings);
                // Declared outside the loop and assigned only when the cloak table has rows. With
                // a null or empty table it stays null, and no GPO is treated as cloaked.
                DataRow[] drCloakSettings = null;
                foreach (SearchResult rootResult in vResults)
                {
                    try
                    {
                        // The fallback drops the first three characters of the entry's RDN. For an
                        // RDN of "CN=Policy1" that yields "Policy1".
                        string gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                        // Enum ToString yields the member name, so the match is on the literal
                        // text "Block_Site_Policy" inside the display name.
                        if (gpoName.Contains(AppConstants.commons.Block_Site_Policy.ToString()))
                            continue;

                        if (dtCloakSettings != null && dtCloakSettings.Rows.Count > 0)
                        {
                            // The lookup finds rows whose GPO_ID matches this policy's name and
                            // whose Cloaked value is CLOAK.
                            drCloakSettings = dtCloakSettings.Select("GPO_ID='" + rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString() + "' AND Cloaked='" + AppConstants.GPO_CLOAK.CLOAK.ToString() + "'");
                        }
                        // Admins see cloaked GPOs: with isWfAdmin true this check never skips,
                        // while others skip any GPO whose first matching cloak row has a non-empty
                        // Cloaked value.
                        if (drCloakSettings != null && drCloakSettings.Length > 0 && drCloakSettings[0]["Cloaked"].ToString() != "" && isWfAdmin == false)
                            continue;

                        DataRow dr = dt_GPO.NewRow();
                        // GPO_ID holds the name attribute, the same value used to look up both the
                        // cloak and the lock tables above.
                        dr[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        dr["Gpo Name"] = gpoName;
                        // whencreated is parsed with the current culture and written back as a
                        // short date in that culture, so the column text differs by locale. A
                        // parse failure sends this GPO to the outer catch, which drops it.
                        dr["Created On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whencreated.ToString()][0].ToString()).ToShortDateString();
                        dr["Last Modified On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                        dr[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                        try
                        {
                            if (ds != null)
                            {
                                // A policy is shown as locked only when the lock-settings table
                                // has a row with its GPO_ID and Locked equal to LOCK. A missing
                                // table or a bad filter is swallowed by the inner catch, and then
                                // the Locked column is simply not set.
                                DataRow[] locked = ds.Tables[AppConstants.ReturnTags.GPO_LOCK_SETTINGS.ToString()].Select("GPO_ID='" + rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString() + "' And Locked ='" + AppConstants.GPO_LOCK.LOCK.ToString() + "'");
                                if (locked.Length > 0)
                                {
                                    dr["Locked"] = "Yes";
                                }
                                else
                                {
                                    dr["Locked"] = "No";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // The row is added after the lock lookup, so a failed lookup still yields
                        // a row, just without a Locked value.
                        dt_GPO.Rows.Add(dr);
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged; the loop continues with the next GPO.
                        LogError.Publish(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return dt_GPO;
        }
        /// <summary>
        /// Lists GPOs linked at the domain object. GetLinkedObjects collects the gPLink text of
        /// every domainDNS object below EntryPath. Each GPO is then kept when its cn appears,
        /// ignoring case, in any of those gPLink strings. The lookup rows live in dt_Obj while the
        /// GPO rows go to dt_GPO, which is returned with the new rows appended.
        /// </summary>
        public static DataTable getDomainLinkedGPO(AD_Domain objADDomain, DataTable dt_GPO)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;
            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);

                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                // Both the link lookup and the GPO search start from the same entry, so only
                // domain objects below EntryPath contribute links.
                DataTable dt_Obj = GetLinkedObjects(deADObject, "(objectClass=" + AppConstants.commons.domainDNS.ToString() + ")");

                vSearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection vResults = vSearcher.FindAll();
                // With no linked objects found, nothing is added and dt_GPO comes back unchanged.
                if (dt_Obj != null && dt_Obj.Rows.Count > 0)
                {
                    // Holds the cn of each GPO already added, so a GPO linked from several objects
                    // still gets one row.
                    ArrayList arrList = new ArrayList();
                    foreach (SearchResult rootResult in vResults)
                    {
                        foreach (DataRow drLinked in dt_Obj.Rows)
                        {
                            if (drLinked[AppConstants.commons.gPLink.ToString()].ToString().ToUpper().Contains(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString().ToUpper()) && arrList.Contains(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString()) == false)
                            {
                                string gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                                DataRow dr_GPO = dt_GPO.NewRow();
                                dr_GPO[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                                dr_GPO["Gpo Name"] = gpoName;
                                // Row layout matches getAllGPO except that there is no Locked
                                // column; the date columns use the same parse and short-date
                                // format.
                                dr_GPO["Created On"] = DateTime.Parse(rootResult.Properties["whencreated"][0].ToString()).ToShortDateString();
                                dr_GPO["Last Modified On"] = DateTime.Parse(rootResult.Properties["whenChanged"][0].ToString()).ToShortDateString();
                                dr_GPO[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                                dt_GPO.Rows.Add(dr_GPO);
                                // The cn is recorded only after the row is added, so a later link
                                // row for the same GPO fails the arrList check.
                                arrList.Add(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            deADObject = null;
            vSearcher = null;
            return dt_GPO;
        }
        /// <summary>
        /// Lists GPOs linked to sites. Site objects live in the configuration partition, so the
        /// link search is rooted at CN=Configuration under DefaultNamingContext on
        /// DomainController. The GPOs themselves are still searched from EntryPath. Matching and
        /// de-duplication work as in getDomainLinkedGPO.
        /// </summary>
        public static DataTable getSiteLinkedGPO(AD_Domain objADDomain, DataTable dt_GPO)
        {
            DirectoryEntry deADObject = null;
            DirectoryEntry deConfiguration = null;
            DirectorySearcher vSearcher = null;
            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);

                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);

                deConfiguration = new DirectoryEntry("LDAP://" + objADDomain.DomainController + "/CN=Configuration," + objADDomain.DefaultNamingContext, objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                // The "(objectClass=site)" filter returns site objects; only those with a gPLink
                // value become rows.
                DataTable dt_Obj = GetLinkedObjects(deConfiguration, "(objectClass=site)");

                vSearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection vResults = vSearcher.FindAll();
                if (dt_Obj != null && dt_Obj.Rows.Count > 0)
                {
                    ArrayList arrList = new ArrayList();
                    foreach (SearchResult rootResult in vResults)
                    {
                        foreach (DataRow drLinked in dt_Obj.Rows)
                        {
                            if (drLinked[AppConstants.commons.gPLink.ToString()].ToString().ToUpper().Contains(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString().ToUpper()) && arrList.Contains(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString()) == false)
                            {
                                string gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                                DataRow dr_GPO = dt_GPO.NewRow();
                                dr_GPO[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                                dr_GPO["Gpo Name"] = gpoName;
                                dr_GPO["Created On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whencreated.ToString()][0].ToString()).ToShortDateString();
                                dr_GPO["Last Modified On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                                dr_GPO[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                                dt_GPO.Rows.Add(dr_GPO);
                                arrList.Add(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            deADObject = null;
            deConfiguration = null;
            vSearcher = null;
            return dt_GPO;
        }
        /// <summary>
        /// Lists GPOs linked to organizational units below EntryPath. Matching and de-duplication
        /// by cn work as in getDomainLinkedGPO.
        /// </summary>
        public static DataTable getOULinkedGPO(AD_Domain objADDomain, DataTable dt_GPO)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;

            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);

                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);

                vSearcher = new DirectorySearcher(deADObject);
                // GetLinkedObjects skips OUs without gPLink, so OUs with no links add nothing to
                // the match table.
                DataTable dt_Obj = GetLinkedObjects(deADObject, "(objectClass=" + AppConstants.commons.organizationalUnit.ToString() + ")");
               
                vSearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection vResults = vSearcher.FindAll();
                if (dt_Obj != null && dt_Obj.Rows.Count > 0)
                {
                    ArrayList arrList = new ArrayList();
                    foreach (SearchResult rootResult in vResults)
                    {
                        foreach (DataRow drLinked in dt_Obj.Rows)
                        {
                            // The same case-insensitive cn-in-gPLink test as the other link
                            // methods; here the cn attribute is named by the literal "cn" rather
                            // than the enum.
                            if (drLinked[AppConstants.commons.gPLink.ToString()].ToString().ToUpper().Contains(rootResult.Properties["cn"][0].ToString().ToUpper()) && arrList.Contains(rootResult.Properties["cn"][0].ToString()) == false)
                            {

                                string gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                                DataRow dr_GPO = dt_GPO.NewRow();
                                dr_GPO[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                                dr_GPO["Gpo Name"] = gpoName;
                                dr_GPO["Created On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whencreated.ToString()][0].ToString()).ToShortDateString();
                                dr_GPO["Last Modified On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                                dr_GPO[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                                dt_GPO.Rows.Add(dr_GPO);
                                arrList.Add(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            deADObject = null;
            vSearcher = null;
            return dt_GPO;
        }
        /// <summary>
        /// Produces the unlinked list in two steps. getAllGPO fills dt_GPO with every visible GPO,
        /// applying cloaking for non-admins, and GpoADDL.searchUnlinkedGpos receives that table. If
        /// the second step throws, dt_GPO still refers to the table filled in the first step, so
        /// the caller gets every visible GPO.
        /// </summary>
        public static DataTable getUnlinkedGPO(AD_Domain objADDomain, DataTable dt_GPO,bool isWfAdmin,DataTable dtCloakSettings)
        {
            try
            {
                DataTable dt_AllGPO = getAllGPO(objADDomain, dt_GPO, isWfAdmin, dtCloakSettings);
                dt_GPO = GpoADDL.searchUnlinkedGpos(objADDomain,dt_AllGPO);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }

            return dt_GPO;
        }

        /// <summary>
        /// Lists GPOs linked to the domain object or to any OU, without duplicates. For each GPO,
        /// count walks the gPLink rows and stops at the first one that contains its cn. If the loop
        /// runs to the end without a match, count equals Rows.Count and the GPO is left out. With
        /// three link rows and a match in the second, count is 1, so the GPO is listed. Site links
        /// are not included, because the search covers only objects below EntryPath.
        /// </summary>
        public static DataTable getAllLinkedGPO(AD_Domain objADDomain, DataTable dt_GPO)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;

            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);
                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);

                vSearcher = new DirectorySearcher(deADObject);
                // The OR filter selects domainDNS objects and organizationalUnit objects;
                // GetLinkedObjects then keeps only those that carry gPLink.
                DataTable dt_Obj = GetLinkedObjects(deADObject, "(|(objectClass=" + AppConstants.commons.domainDNS.ToString() + ")(objectClass=" + AppConstants.commons.organizationalUnit.ToString() + ")(&(objectClass=organizationalUnit)(gpOptions=1)))");

                vSearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection vResults = vSearcher.FindAll();
                int count=0;
                if (dt_Obj != null && dt_Obj.Rows.Count > 0)
                {
                    foreach (SearchResult rootResult in vResults)
                    {
                        // count is reset per GPO; each GPO is visited once in the outer loop, so
                        // no separate duplicate list is needed here.
                        count = 0;
                        foreach (DataRow drLinked in dt_Obj.Rows)
                        {
                            if (drLinked[AppConstants.commons.gPLink.ToString()].ToString().ToUpper().Contains(rootResult.Properties[AppConstants.commons.cn.ToString()][0].ToString().ToUpper()))
                            {
                                break;
                            }
                            count++;
                        }
                        // A break leaves count below Rows.Count, which is the signal that some
                        // linked object references this GPO.
                        if (count != dt_Obj.Rows.Count)
                        {
                            string gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                            DataRow dr_GPO = dt_GPO.NewRow();
                            dr_GPO[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                            dr_GPO["Gpo Name"] = gpoName;
                            dr_GPO["Created On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whencreated.ToString()][0].ToString()).ToShortDateString();
                            dr_GPO["Last Modified On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                            dr_GPO[AppConstants.commons.PATH.ToString()] = rootResult.Path;
                            dt_GPO.Rows.Add(dr_GPO);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            deADObject = null;
            vSearcher = null;
            return dt_GPO;
        }

        /// <summary>
        /// Lists OUs that carry a gpOptions value into dt_OU. "(OU=*)" matches every object with an
        /// ou attribute below EntryPath. OUs without gpOptions are omitted, and those with it get
        /// "Yes" when the value is "1" and "No" for any other value. dt_OU needs the columns
        /// "Distinguished Name", "Path", "When Created", "When Changed" and "Inheritance Blocked".
        /// Any failure ends the loop, and the rows added so far are returned.
        /// </summary>
        public static DataTable getGPOBlockedInheritanceOU(AD_Domain objADDomain, DataTable dt_OU)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;

            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);

                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
              
                vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = "(OU=*)";
                SearchResultCollection vResults = vSearcher.FindAll();
                string gpoOptions;
                DataRow dr;
                foreach (SearchResult rootResult in vResults)
                {
                    // The Count check covers OUs with no gpOptions attribute, which come back with
                    // an empty value collection; those become "" and are skipped.
                    gpoOptions = rootResult.Properties != null && rootResult.Properties[AppConstants.commons.gpoptions.ToString()].Count > 0 ? rootResult.Properties[AppConstants.commons.gpoptions.ToString()][0].ToString() : "";
                    if (gpoOptions != "")
                    {
                        dr = dt_OU.NewRow();
                        dr["Distinguished Name"] = rootResult.Properties[AppConstants.commons.distinguishedname.ToString()][0].ToString();
                        dr["Path"] = rootResult.Properties[AppConstants.commons.adspath.ToString()][0].ToString();
                        dr["When Created"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenCreated.ToString()][0].ToString()).ToShortDateString();
                        dr["When Changed"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                        // gpOptions 1 marks an OU that blocks inheritance of GPOs from above; an
                        // OU with gpOptions "0" is still listed, as "No".
                        dr["Inheritance Blocked"] = gpoOptions == "1" ? "Yes" : "No";
                        dt_OU.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            deADObject = null;
            vSearcher = null;
            return dt_OU;
        }
        /// <summary>
        /// Lists the GPOs matched by a caller-supplied filter into dtGPO and describes their flags
        /// attribute in the Settings column. "0" shows as Enabled, "1" as user settings disabled,
        /// "2" as computer settings disabled and "3" as all disabled. Any other or missing value
        /// gives an empty Settings. There is no per-result try: one failing result ends the loop,
        /// and rows added before it remain in the returned table.
        /// </summary>
        public static DataTable getGPOBySettingFlags(AD_Domain objADDomain, DataTable dtGPO, string filter)
        {
            DirectoryEntry deADObject = null;
           
            DirectorySearcher vSearcher = null;
            try
            {
                string strWfXMlPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet ds = XmlHelper.ReadXml(strWfXMlPath);
               
                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                
                vSearcher = new DirectorySearcher(deADObject);
                // The filter is used exactly as passed; a caller that wants only GPOs must include
                // the groupPolicyContainer class itself.
                vSearcher.Filter = filter;
                SearchResultCollection vResults = vSearcher.FindAll();
                string flag;
                DataRow dr;
                string gpoName;
                foreach (SearchResult rootResult in vResults)
                { 
                        // flags is read as text, so the comparisons below are string comparisons.
                        // A GPO with no flags attribute gets "" and falls to the final else.
                        flag = rootResult.Properties != null && rootResult.Properties["flags"].Count > 0 ? rootResult.Properties["flags"][0].ToString() : "";

                        dr = dtGPO.NewRow();
                        gpoName = rootResult.Properties[AppConstants.commons.displayName.ToString()][0] != null ? rootResult.Properties[AppConstants.commons.displayName.ToString()][0].ToString() : rootResult.GetDirectoryEntry().Name.Substring(3);
                        dr[AppConstants.commons.GPO_ID.ToString()] = rootResult.Properties[AppConstants.commons.name.ToString()][0].ToString();
                        dr["Gpo Name"] = gpoName;
                        // Unlike the other GPO lists, this one fills a "Path" column from adspath
                        // rather than the PATH-enum column from SearchResult.Path.
                        dr["Path"] = rootResult.Properties[AppConstants.commons.adspath.ToString()][0].ToString();
                        dr["Created On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenCreated.ToString()][0].ToString()).ToShortDateString();
                        dr["Last Modified On"] = DateTime.Parse(rootResult.Properties[AppConstants.commons.whenChanged.ToString()][0].ToString()).ToShortDateString();
                        // For example, flags "2" gives "Computer Configuration settings disabled",
                        // while flags "4" gives an empty Settings cell.
                        if (flag == "0")
                        {
                            dr["Settings"] = AppConstants.commons.Enabled.ToString();
                        }
                        else if (flag == "1")
                        {
                            dr["Settings"] = "User Configuration settings disabled";
                        }
                        else if (flag == "2")
                        {
                            dr["Settings"] = "Computer Configuration settings disabled";
                        }
                        else if (flag == "3")
                        {
                            dr["Settings"] = "All Settings Disabled";
                        }
                        else
                        {
                            dr["Settings"] = "";
                        }
                        dtGPO.Rows.Add(dr);

                   
                }
            }
            catch (Exception ex)
            {
            }
            deADObject = null;
            vSearcher = null;
            return dtGPO;
        }

        
        /// <summary>
        /// Returns a two-column table, gPLink and linkObject, with one row for each object under
        /// entry that matches searchFilter and has a gPLink value; linkObject holds the object's
        /// name. The DataTable is created before the try, so callers always get a table, possibly
        /// empty, and any error stops filling it without being reported.
        /// </summary>
        private static DataTable GetLinkedObjects(DirectoryEntry entry, string searchFilter)
        {
            DirectorySearcher vSearcher = null;
            DataTable dt_Obj = new DataTable();
            try
            {
                dt_Obj.Columns.Add(AppConstants.commons.gPLink.ToString(), typeof(string));
                dt_Obj.Columns.Add(AppConstants.commons.linkObject.ToString(), typeof(string));
                DataRow dr = null;
                // This constructor sets only the root and the filter, so the default Subtree scope
                // covers everything under entry.
                vSearcher = new DirectorySearcher(entry, searchFilter);
                foreach (SearchResult rootResult in vSearcher.FindAll())
                          
                {
                    // Values are read through GetDirectoryEntry, which binds to each object;
                    // objects with no gPLink have a null Value and are skipped.
                    if (rootResult.GetDirectoryEntry().Properties[AppConstants.commons.gPLink.ToString()].Value != null)
                    {
                        dr = dt_Obj.NewRow();
                        dr[AppConstants.commons.gPLink.ToString()] = rootResult.GetDirectoryEntry().Properties[AppConstants.commons.gPLink.ToString()].Value.ToString();
                        dr[AppConstants.commons.linkObject.ToString()] = rootResult.GetDirectoryEntry().Properties[AppConstants.commons.name.ToString()].Value.ToString();
                        dt_Obj.Rows.Add(dr);
                        dr = null;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            vSearcher = null;
            return dt_Obj;
        }

        /// <summary>
        /// Escapes the special characters of a value placed into an LDAP search filter
        /// </summary>
        /// <param name="value"></param>
        /// <returns>string</returns>
        private static string EscapeLdapFilter(string value)
        {
            // Null and empty input come back unchanged, so a filter built from them keeps an empty
            // value.
            if (string.IsNullOrEmpty(value))
                return value;
            // Each special character is replaced by a backslash and two hex digits, and every
            // other character is copied as is. Because each input character is handled once, the
            // backslashes this produces are never escaped again. For example "a*b(c)" becomes
            // "a\2ab\28c\29", which matches those characters literally instead of as a wildcard
            // and grouping.
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// For getting All the WMI filters in AD
        /// </summary>
        /// <param name="objADDomain"></param>
        /// <param name="lstWmiObjs"></param>
        /// <returns>List</returns>
        public static Dictionary<string, string> getWMIObjects(AD_Domain objADDomain, Dictionary<string, string> lstWmiObjs)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;
            try
            {
                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = "(ObjectClass=msWMI-Som)";
                SortOption sortOption = new SortOption(AppConstants.commons.Name.ToString(), SortDirection.Ascending);
                vSearcher.Sort = sortOption;
                SearchResultCollection vResults = vSearcher.FindAll();
                foreach (SearchResult result in vResults)
                {
                    try
                    {
                        // Dictionary.Add throws on a key that is already present, as it does on a
                        // missing attribute. The empty catch skips that object, so an id already
                        // in lstWmiObjs keeps its earlier name.
                        lstWmiObjs.Add(result.GetDirectoryEntry().Properties["mswmi-id"].Value.ToString(), result.GetDirectoryEntry().Properties["mswmi-name"].Value.ToString());
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                if (deADObject != null)
                {
                    deADObject.Close();
                    deADObject.Dispose();
                }
                if (vSearcher != null)
                {
                    vSearcher.Dispose();
                }
            }
            finally
            {
                deADObject.Dispose();
                vSearcher.Dispose();
            }
            return lstWmiObjs;
        }

        /// <summary>
        /// Fills dtWMIFilter with one row per WMI filter, written by position. Column 0 holds
        /// msWMI-ID, column 1 msWMI-Name, column 2 msWMI-Parm1 and column 3 a piece of msWMI-Parm2.
        /// The table must therefore have at least four columns. An object that fails before its row
        /// is added is skipped, and the rest are still read.
        /// </summary>
        public static DataTable getWMIObjects(AD_Domain objADDomain, DataTable dtWMIFilter)
        {
            DirectoryEntry deADObject = null;
            DirectorySearcher vSearcher = null;
            try
            {
                deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);

                vSearcher = new DirectorySearcher(deADObject);
                vSearcher.Filter = "(ObjectClass=msWMI-Som)";
                SortOption sortOption = new SortOption(AppConstants.commons.Name.ToString(), SortDirection.Ascending);
                vSearcher.Sort = sortOption;
                SearchResultCollection vResults = vSearcher.FindAll();
                DataRow dr;
                string allDomains;
                string[] domains;
                foreach (SearchResult result in vResults)
                {
                    try
                    {                        
                        dr = dtWMIFilter.NewRow();                     
                        dr[0] = result.GetDirectoryEntry().Properties["mswmi-id"].Value.ToString();
                        dr[1] = result.GetDirectoryEntry().Properties["mswmi-name"].Value.ToString();
                        // A filter without msWMI-Parm1 (no description) gets an empty one.
                        dr[2] = Convert.ToString(result.GetDirectoryEntry().Properties["msWMI-Parm1"].Value);
                        // Preset to empty so that a missing or unsplittable msWMI-Parm2 still
                        // leaves a defined value when the inner catch fires.
                        dr[3] = "";
                        try
                        {
                            allDomains = result.GetDirectoryEntry().Properties["msWMI-Parm2"].Value.ToString();
                            if (allDomains != "")
                            {
                                domains = allDomains.Split(new char[] { ';' });
                                // A trailing ';' makes the last split element empty, so Length - 2
                                // picks the last non-empty piece. "a;b;c;" splits to four parts
                                // and gives "c". A value with no ';' gives index -1, which throws,
                                // and the catch keeps "".
                                dr[3] = domains[domains.Length - 2];
                            }
                        }
                        catch
                        {

                        }
                        // The row is added after the Parm2 attempt, so a filter with a bad Parm2
                        // is still listed with an empty fourth column.
                        dtWMIFilter.Rows.Add(dr);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                if (deADObject != null)
                {
                    deADObject.Close();
                    deADObject.Dispose();
                }

                if (vSearcher != null)
                {
                    vSearcher.Dispose();
                }
            }
            finally
            {
                deADObject.Dispose();
                vSearcher.Dispose();
            }
            return dtWMIFilter;
        }
  
        /// <summary>
        /// The check is against the identity of the running process, not the username argument:
        /// true when the process token is in the local BUILTIN\Administrators role. Under UAC, a
        /// token that is not elevated reports false.
        /// </summary>
        public static bool isAdmin(string username)
        {                 
            WindowsIdentity user = WindowsIdentity.GetCurrent() ;
            WindowsPrincipal principal = new WindowsPrincipal(user);
            string role ="BUILTIN\\Administrators";
            return principal.IsInRole(role);
        }
        /// <summary>
        /// Makes sure the approvers group exists under the domain root and returns its LDAP path.
        /// DirectoryEntry.Exists checks with the process's own credentials, while the creation
        /// binds with the stored ones. An existing group is returned without changes. An exception
        /// is logged and gives "".
        /// </summary>
        public static string createTortatiaGroup(AD_Domain objAdDomain)
        {
             // The group is created as CN=Tortatia_GPOAdmin_Aprrovers directly under the domain root,
             // not inside the application OU.
             string strGroupPath = "LDAP://CN=" + AppConstants.commons.Tortatia_GPOAdmin_Aprrovers.ToString() + "," + General.buildDCPath(objAdDomain.DomainName);

            try
            {
                
                if (DirectoryEntry.Exists(strGroupPath) == false)
                {
                    DirectoryEntry dApp = new DirectoryEntry("LDAP://" + General.buildDCPath(objAdDomain.DomainName), objAdDomain.UserName, objAdDomain.Password);
                    // Children.Add only stages the new object; nothing is written until
                    // CommitChanges.
                    DirectoryEntry component = dApp.Children.Add("CN=" + (AppConstants.commons.Tortatia_GPOAdmin_Aprrovers.ToString()), AppConstants.commons.group.ToString());
                    // sAMAccountName is set explicitly to the group name, so the pre-Windows 2000
                    // name is not generated by the directory.
                    component.Properties[AppConstants.commons.sAmAccountName.ToString()].Value = AppConstants.commons.Tortatia_GPOAdmin_Aprrovers.ToString();
                    component.CommitChanges();
                    return strGroupPath;
                }
                else
                {
                    return strGroupPath;
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return "";
        }
        /// <summary>
        /// Creates a group with the given name in the application OU
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
         public static string createGroup(AD_Domain objAdDomain, string groupName)
        {
            // The OU is ensured first so that the group has a parent. The returned OU path is used
            // as the binding for Children.Add.
            string GroupOUPath = createTortatiaOU(objAdDomain);
               
             string strGroupPath = "LDAP://CN=" + groupName + ",OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName);
            try
            {                
                // The method is repeatable: an existing group is returned as is, and a missing one
                // is created and then returned.
                if (DirectoryEntry.Exists(strGroupPath) == false)
                {
                    DirectoryEntry dApp = new DirectoryEntry(GroupOUPath, objAdDomain.UserName, objAdDomain.Password);
                    DirectoryEntry component = dApp.Children.Add("CN=" + groupName, AppConstants.commons.group.ToString());
                    component.Properties[AppConstants.commons.sAmAccountName.ToString()].Value = groupName;
                    component.CommitChanges();
                    dApp.Dispose();
                    component.Dispose();
                    return strGroupPath;
                }
                else
                {
                    return strGroupPath;
                }
            }
            catch (Exception ex)
            {
            }
            return "";
        }
        
        /// <summary>
        /// Makes sure OU=&lt;AppName&gt; exists under the domain root and returns its LDAP path;
        /// createGroup and createNetworkShareVolume use that path as their parent. An exception
        /// gives "", which those callers then use as a bind path.
        /// </summary>
        public static string createTortatiaOU(AD_Domain objAdDomain)
        {           
             string strOuPath = "LDAP://OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName);
            try
            {
             
                if (DirectoryEntry.Exists(strOuPath) == false)
                {
                    DirectoryEntry dApp = new DirectoryEntry("LDAP://" + General.buildDCPath(objAdDomain.DomainName), objAdDomain.UserName, objAdDomain.Password);
                    // The OU is created with the organizationalUnit class and no other attributes
                    // set.
                    DirectoryEntry component = dApp.Children.Add("OU=" + AppConstants.AppName, "OrganizationalUnit");
                    component.CommitChanges();
                    dApp.Dispose();
                    component.Dispose();
                    return strOuPath;
                }
                else
                {
                    return strOuPath;
                }
            }
            catch (Exception ex)
            {
            }
            return "";
        }
        /// <summary>
        /// Removes the application OU with everything below it, including the groups and the volume
        /// object created there. It returns the exception text on failure and the fixed success
        /// text otherwise, which includes the case where the OU did not exist.
        /// </summary>
        public static string deleteTortatiaOU(string domainName, string UserName, string Password)
        {
           

            string strOuPath = "LDAP://OU=" + AppConstants.AppName + "," + General.buildDCPath(domainName);
            try
            {              
                if (DirectoryEntry.Exists(strOuPath))
                {
                    DirectoryEntry dApp = new DirectoryEntry(strOuPath, UserName, Password);
                   
                    // DeleteTree removes the object and all of its descendants on the server in
                    // one request.
                    dApp.DeleteTree();
                    dApp.CommitChanges();
                    dApp.Dispose();
                   
                }
            }
            catch (Exception ex)
            {                
                return ex.Message;
                
            }
            return "WF Data Deleted Successfully";
        }
        /// <summary>
        /// Deletes the directory objects of the given GPO IDs under CN=Policies,CN=System of the
        /// domain and returns how many were removed. IDs that do not exist or fail to delete are
        /// skipped without stopping the loop. With three IDs, one of them already gone, the result
        /// is 2. Only directory objects are touched here.
        /// </summary>
        public static int deleteCheckoutGPODuringUninstall(string strDomainName,string strUserName,string strPassword,List<string> CheckOutGpoIDList)
        {
            string strGpoPath = "";
            int deleteCount=0;
            try
            {
                foreach (string gpoID in CheckOutGpoIDList)
                {
                    strGpoPath = "LDAP://CN=" + gpoID + ",cn=policies,cn=system," + General.buildDCPath(strDomainName);
                    try
                    {
                        if (DirectoryEntry.Exists(strGpoPath))
                        {
                            // The using block releases the binding whether or not DeleteTree
                            // succeeds.
                            using (DirectoryEntry dApp = new DirectoryEntry(strGpoPath, strUserName, strPassword))
                            {
                                dApp.DeleteTree();
                                dApp.CommitChanges();
                            }
                            // Counted only after a successful delete and commit, so failures never
                            // inflate the result.
                            deleteCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return deleteCount;
        }
        /// <summary>
        /// Creates or updates a volume object named ShareName in the application OU, with uNCName
        /// set to shareUncPath. It returns the object's LDAP path, or "" on failure. The OU is
        /// ensured first, so calling this on a fresh domain creates both. checkNetworkShareVolume
        /// reads the same value back.
        /// </summary>
        public static string createNetworkShareVolume(AD_Domain objAdDomain, string shareUncPath)
        {
            try
            {
                string ouPath = createTortatiaOU(objAdDomain);
                DirectoryEntry dieOu = new DirectoryEntry(ouPath, objAdDomain.UserName, objAdDomain.Password);
               
                string strSharePath = "LDAP://CN=" + AppConstants.ShareName + ",OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName);
                DirectoryEntry dieChild;
                if (DirectoryEntry.Exists(strSharePath) == false)
                {                    
                    dieChild = dieOu.Children.Add("CN=" + AppConstants.ShareName, "volume");
                    dieChild.Properties["uNCName"].Value = shareUncPath;
                    // Both branches write the literal text "Description" into the Description
                    // attribute.
                    dieChild.Properties["Description"].Value = "Description";
                    dieChild.CommitChanges();                   
                    return dieChild.Path;
                }
                else
                {
                    // For an existing object the uNCName is overwritten, so calling this again
                    // with a new share path replaces the stored one.
                    DirectoryEntry dieChild2 = new DirectoryEntry(strSharePath, objAdDomain.UserName, objAdDomain.Password);                 
                   
                    dieChild2.Properties["uNCName"].Value = shareUncPath;
                    dieChild2.Properties["Description"].Value = "Description";                
                    dieChild2.CommitChanges();
                    return dieChild2.Path;
                }                
            }
            catch (Exception ex)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the uNCName stored on the share volume object in the application OU, or "" when
        /// the object does not exist or the read fails.
        /// </summary>
        public static string checkNetworkShareVolume(string DomainName, string UserName, string Password)
        {
            try
            {
                string strSharePath = "LDAP://CN=" + AppConstants.ShareName + ",OU=" + AppConstants.AppName + "," + General.buildDCPath(DomainName);
                if (DirectoryEntry.Exists(strSharePath) == true)
                {
                    DirectoryEntry dieChild2 = new DirectoryEntry(strSharePath,UserName,Password);                 

                    return dieChild2.Properties["uNCName"].Value.ToString();
                }
            }
            catch (Exception ex)
            {
            }
            return "";
        }


        /// <summary>
        /// Adds each DN in the dictionary's values to the approvers group, which is created first
        /// if it is missing. The return value is "" in every case; failures for the whole call are
        /// only logged.
        /// </summary>
        public static string addUsersToTortatiaGrp(AD_Domain objAdDomain,Dictionary<string, string> lstUserDN)
        {          
            
            try
            {
                string grpPath = createTortatiaGroup(objAdDomain);
                  
                DirectoryEntry deGrp = new DirectoryEntry(grpPath, objAdDomain.UserName, objAdDomain.Password);
                 
                foreach (KeyValuePair<string, string> pair in lstUserDN)
                {
                    try
                    {
                        // Each member is committed on its own. One DN that fails, for example
                        // because it is already a member, is skipped without undoing the others;
                        // Close drops its failed add from the cache, so the next commit does not
                        // send it again. The dictionary key is not used, only its value DN.
                        deGrp.Properties[AppConstants.commons.member.ToString()].Add(pair.Value);
                        deGrp.CommitChanges();
                    }
                    catch (Exception ex)
                    {
                        deGrp.Close();
                    }
                }
                deGrp.Close();
             
            }
            catch (Exception ex)
            {
               LogError.Publish(ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Adds each DN value to the group at grpPath, committing after each one. It stops at the
        /// first failure and returns its message, and members committed before it stay. With three
        /// DNs where the second fails, the first is added, the error text is returned and the third
        /// is never tried. When the loop finishes, "Added Successfully" is returned.
        /// </summary>
        public static string addUsersToGroup(AD_Domain objAdDomain, Dictionary<string, string> lstUserDN,string grpPath)
        {  
            try
            {                            
                DirectoryEntry deGrp = new DirectoryEntry(grpPath, objAdDomain.UserName, objAdDomain.Password);                 
                foreach (KeyValuePair<string, string> pair in lstUserDN)
                {
                    try
                    {
                        deGrp.Properties[AppConstants.commons.member.ToString()].Add(pair.Value);
                        deGrp.CommitChanges();
                    }
	                catch (Exception ex)
	                {
                        return ex.Message;
                    }
                }
                deGrp.Close();
             
            }
            catch (Exception ex)
            {
               LogError.Publish(ex.Message);
            }
            return "Added Successfully";
        }

         /// <summary>
         /// Gets the members of the given group
         /// </summary>
         /// <param name="objAdDomain"></param>
         /// <param name="groupName"></param>
         /// <returns>Dictionary<string, string></returns>
        public static Dictionary<string, string> getGroupMembers(AD_Domain objAdDomain,string groupName)
        {
            // Returns the group's direct members keyed by Name with the distinguished name as the
            // value. The lookup uses AccountManagement, which binds with the process's own
            // credentials to DomainName rather than with the stored ones. A missing group gives an
            // empty dictionary.
            Dictionary<string, string>lstGroupMembers = new Dictionary<string, string>();
            try
            {
               
                    PrincipalContext c = new PrincipalContext(ContextType.Domain, objAdDomain.DomainName);
                    GroupPrincipal g = GroupPrincipal.FindByIdentity(c, IdentityType.Name, groupName);
                    if (g != null)
                    {
                        foreach (Principal p in g.GetMembers())
                        {
                            // Two members with the same Name make Add throw, which ends the loop;
                            // the members read so far are returned after the error is logged.
                            lstGroupMembers.Add(p.Name, p.DistinguishedName);
                        }
                    }
               
               
            }
            catch (Exception ex)
            {
               LogError.Publish(ex.Message);
            }
            return lstGroupMembers;
        }        
        public static string removeTortatiaGrpMembers(AD_Domain objAdDomain, string groupName,string userDN)
        {
            try
            {
                // The group path comes from createTortatiaGroup, so the group is created if it does
                // not exist. The groupName argument is not used here.
                string grpPath = createTortatiaGroup(objAdDomain);
                DirectoryEntry deGrp = new DirectoryEntry(grpPath, objAdDomain.UserName, objAdDomain.Password);               
                try
                {
                    // Remove takes the exact DN value out of the member list, and CommitChanges
                    // writes the change. A DN that is not a member makes the commit fail, and the
                    // message is returned.
                    deGrp.Properties[AppConstants.commons.member.ToString()].Remove(userDN);                    
                    deGrp.CommitChanges();
                    deGrp.Close();
                    return "Removed Successfully";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }                
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return "";
        }
        public static string removeGroupMembers(AD_Domain objAdDomain, string groupName, string userDN)
        {
            try
            {
                // createGroup makes the application OU and the group if either is missing, so
                // removing from a group that does not exist creates an empty one first.
                string grpPath = createGroup(objAdDomain, groupName);               
                DirectoryEntry deGrp = new DirectoryEntry(grpPath, objAdDomain.UserName, objAdDomain.Password);
                try
                {
                    // On failure the exception text is returned as the result string, while an
                    // error in binding the group is only logged and gives "".
                    deGrp.Properties[AppConstants.commons.member.ToString()].Remove(userDN);
                    deGrp.CommitChanges();
                    deGrp.Close();
                    return "Removed Successfully";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return "";
        }
        /// <summary>
        /// To check if a username i.e samaccountname exists in Tortatia_GPOAdmin_Aprrovers group of the domain
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="userName"></param>
        public static bool isExistsInTortatiaGRP(AD_Domain objAdDomain, string userName)
        {
            try
            {
                // The check runs in two searches: first the user's DN is found by sAMAccountName,
                // then a group is sought that has the approvers name and that DN in its member
                // attribute. Only direct membership counts; a user who belongs only through a
                // nested group gives false.
                DirectoryEntry deDomain = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password);
                DirectorySearcher dser = new DirectorySearcher(deDomain);
                // Escaping makes characters such as '*' or parentheses in the user name match
                // literally, so "a*" cannot match every account starting with "a".
                dser.Filter = "(&(samaccountname=" + EscapeLdapFilter(userName) + "))";
                SearchResult res = dser.FindOne();
                
                if (res != null)
                {                    
                    dser = new DirectorySearcher(deDomain);
                    // The DN is escaped as well; "CN=User (Ops),..." is sent as "CN=User
                    // \28Ops\29,..." so the filter stays well formed.
                    dser.Filter = "(&(objectClass=group)(name=" + AppConstants.commons.Tortatia_GPOAdmin_Aprrovers.ToString() + ")(member=" + EscapeLdapFilter(res.Properties["distinguishedname"][0].ToString()) + "))";
                    res = dser.FindOne();
                    
                    if (res != null)
                    {                        
                        return true;
                    }
                   
                }
               
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Generic form of the approvers check for any group name. isExistsInGROUP(d, "user1",
        /// "Administrators") finds user1's DN and then searches
        /// (&amp;(objectClass=group)(name=Administrators)(member=&lt;that DN&gt;)). A missing user,
        /// a missing group or membership only through nesting gives false.
        /// </summary>
        public static bool isExistsInGROUP(AD_Domain objAdDomain, string userName, string groupName)
        {
            try
            {
                DirectoryEntry deDomain = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password);
                DirectorySearcher dser = new DirectorySearcher(deDomain);
                dser.Filter = "(&(samaccountname=" + EscapeLdapFilter(userName) + "))";
                SearchResult res = dser.FindOne();
                if (res != null)
                {
                    dser = new DirectorySearcher(deDomain);
                    // Both the group name and the DN are escaped before they go into the filter;
                    // only direct values of the member attribute are compared.
                    dser.Filter = "(&(objectClass=group)(name=" + EscapeLdapFilter(groupName) + ")(member=" + EscapeLdapFilter(res.Properties["distinguishedname"][0].ToString()) + "))";
                    res = dser.FindOne();
                    if (res != null)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return false;
        }
          /// <summary>
          /// To check if a username i.e samaccountname exists in given Group or Administrators or Domain Admins groups of the domain
          /// </summary>
          /// <param name="objAdDomain"></param>
          /// <param name="userName"></param>
          /// <param name="groupName"></param>
          /// <returns></returns>
        public static bool isExistsInGROUPSandAdmins(AD_Domain objAdDomain, string userName,string groupName)
        {
            // The checks run in order: the given group, then Administrators, then Domain Admins.
            // The first true stops the chain, so later queries run only while the result is false.
            bool isIn=false;
            try
            {
                try
                {
                    // isExistsInGROUP already catches and logs its own errors and returns false,
                    // so a failure here just moves on to the Administrators check.
                    isIn = isExistsInGROUP(objAdDomain, userName, groupName);
                }
                catch (Exception ex)
                {
                }
                if (!isIn)
                {
                    isIn = isExistsInGROUP(objAdDomain, userName, "Administrators");
                }
                 if (!isIn)
                {
                   isIn =  isExistsInGROUP(objAdDomain, userName, "Domain Admins");
                }                
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return isIn;
        }
        /// <summary>
        /// To check if a username i.e samaccountname exists in Tortatia_GPOAdmin_Aprrovers or Administrators groups of the domain
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool isExistsInTortatiaGRPandAdmins(AD_Domain objAdDomain, string userName)
        {
            try
            {
                // A member of the Tortatia_GPOAdmin_Aprrovers group returns true without the
                // Administrators query being run.
                bool isIn = isExistsInGROUP(objAdDomain, userName, AppConstants.commons.Tortatia_GPOAdmin_Aprrovers.ToString());
                if (isIn)
                {
                    return isIn;
                }
                else
                {
                    return isExistsInGROUP(objAdDomain, userName, "Administrators");
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return false;
        }
        public static bool isExistsInAdmins(AD_Domain objAdDomain, string userName)
        {
            try
            {               
                // Checks the domain's Administrators group by name, again counting direct
                // membership only.
                return isExistsInGROUP(objAdDomain, userName, "Administrators");                
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// To check if a username i.e samaccountname exists in Domain Admins group of the domain
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool isExistsInDomainAdmins(AD_Domain objAdDomain, string userName)
        {
            try
            {
                // Domain Admins is matched by its name attribute, as isExistsInGROUP does for
                // every group.
                return isExistsInGROUP(objAdDomain, userName, "Domain Admins");
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// To get all the email id's of users vis groups
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="DN"></param>
        /// <param name="nulls"></param>
        /// <returns>List</returns>
        public static List<UserMailInfo> getEmailIds(AD_Domain objAdDomain,string DN,string nulls)
        {
            // Returns sAMAccountName and mail for each user who is a direct member of the group
            // with the given DN; users without a mail value are skipped. The DN must be exact,
            // since memberOf is compared against the escaped string as given. A failed search is
            // logged, and the list built so far is returned.
            List<UserMailInfo> userIDs = new List<UserMailInfo>();
            try
            {               
                using (DirectoryEntry deRoot = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password))
                {
                    DirectorySearcher dsearch = new DirectorySearcher((deRoot));
                    dsearch.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                    dsearch.Asynchronous = true;                    
                    // memberOf holds only direct memberships, so users reached through nested
                    // groups are not returned.
                    dsearch.Filter = "(&(objectCategory=person)(objectClass=user)(memberOf=" + EscapeLdapFilter(DN) + "))";
                    SearchResultCollection result = dsearch.FindAll();   
                    foreach (SearchResult res in result)
                    {
                        if (res.GetDirectoryEntry().Properties[AppConstants.commons.mail.ToString()].Value != null)
                        {
                            // Both values are read through a fresh binding of each result, so
                            // every listed user costs extra directory reads.
                            userIDs.Add(new UserMailInfo(res.GetDirectoryEntry().Properties["sAMAccountName"].Value.ToString(), res.GetDirectoryEntry().Properties[AppConstants.commons.mail.ToString()].Value.ToString()));
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }            
            return userIDs;
        }
        public static List<UserMailInfo> getEmailIdUSER(AD_Domain objAdDomain,string Name)
        {

            // Looks up one user by sAMAccountName and returns their name and mail. The list holds
            // at most the matches found and is empty when the user is missing or has no mail.
            List<UserMailInfo> userIDs = new List<UserMailInfo>();
            try
            {

                using (DirectoryEntry deRoot = new DirectoryEntry(objAdDomain.EntryPath, objAdDomain.UserName, objAdDomain.Password))
                {
                    DirectorySearcher dsearch = new DirectorySearcher((deRoot));
                    dsearch.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                    dsearch.Asynchronous = true;
                    dsearch.Filter = "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + EscapeLdapFilter(Name) + "))";
                    SearchResultCollection result = dsearch.FindAll();
                    foreach (SearchResult res in result)
                    {
                        if (res.GetDirectoryEntry().Properties[AppConstants.commons.mail.ToString()].Value != null)
                        {
                            userIDs.Add(new UserMailInfo(res.GetDirectoryEntry().Properties["sAMAccountName"].Value.ToString(), res.GetDirectoryEntry().Properties[AppConstants.commons.mail.ToString()].Value.ToString()));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogError.Publish(ex);

            }
            return userIDs;
        }


        /// <summary>
        /// common method to fecth all emailids of the requester, Approvers and Executors
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="requesterName"></param>
        /// <returns>List</returns>
        public static List<UserMailInfo> getEmailALL(AD_Domain objAdDomain, string requesterName)
        {
            // Gathers the mail addresses in a fixed order: the requester first, then the approvers
            // group, then the executors group. Duplicates are not removed, so a user in both
            // groups, or a requester who is also an approver, appears more than once.
            List<UserMailInfo> emailList = new List<UserMailInfo>();
            try
            {                
                emailList.AddRange(getEmailIdUSER(objAdDomain,requesterName));
                // The group DN is built as CN=<group name>,OU=AppName under the domain root, so it
                // must match the group that createGroup created there.
                emailList.AddRange(getEmailIds(objAdDomain, "CN=" + AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS +","+"OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName), ""));
                emailList.AddRange(getEmailIds(objAdDomain, "CN=" + AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString() + "," + "OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName), ""));

            }
            catch (Exception ex)
            {
            }
            return emailList;
        }
        /// <summary>
        /// common method to fecth all emailids Approvers
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="requesterName"></param>
        /// <returns>List</returns>
        public static List<UserMailInfo> getEmailApprovers(AD_Domain objAdDomain, string requesterName)
        {
            // Returns the requester's address followed by those of the approvers group members in
            // the application OU.
            List<UserMailInfo> emailList = new List<UserMailInfo>();
            try
            {                
                emailList.AddRange(getEmailIdUSER(objAdDomain, requesterName));
                emailList.AddRange(getEmailIds(objAdDomain, "CN=" + AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS + "," + "OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName), ""));
                
            }
            catch (Exception ex)
            {
            }
            return emailList;
        }
        /// <summary>
        /// common method to fecth all Executors emailids
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="requesterName"></param>
        /// <returns>List</returns>
        public static List<UserMailInfo> getEmailExecutors(AD_Domain objAdDomain, string requesterName)
        {
            // The order is reversed compared with the other mail methods: executors first, then
            // the requester.
            List<UserMailInfo> emailList = new List<UserMailInfo>();
            try
            {
                emailList.AddRange(getEmailIds(objAdDomain, "CN=" + AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString() + "," + "OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName), ""));
                emailList.AddRange(getEmailIdUSER(objAdDomain, requesterName));

            }
            catch (Exception ex)
            {
            }
            return emailList;
        }
        /// <summary>
        /// common method to fecth all Executors who acts as approvers emailids
        /// </summary>
        /// <param name="objAdDomain"></param>
        /// <param name="requesterName"></param>
        /// <returns>List</returns>
        public static List<UserMailInfo> getEmailExecutors_AsApprovers(AD_Domain objAdDomain, string requesterName)
        {
            // Same sources as getEmailExecutors but with the requester first and the executors
            // after.
            List<UserMailInfo> emailList = new List<UserMailInfo>();
            try
            {
                emailList.AddRange(getEmailIdUSER(objAdDomain, requesterName));
                emailList.AddRange(getEmailIds(objAdDomain, "CN=" + AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString() + "," + "OU=" + AppConstants.AppName + "," + General.buildDCPath(objAdDomain.DomainName), ""));

            }
            catch (Exception ex)
            {
            }
            return emailList;
        }

       
      
    }
}
