/*
 * Runs GPO operations against Active Directory and the Group Policy Management COM library.
 * getAllGPO and searchGPO read every groupPolicyContainer under the domain entry into rows of the
 * GPO schema. They merge in lock and check-out status from the app settings XML, and getAllGPO
 * also merges cloak flags from the cloak settings XML. filterLockedCloaked strips rows that have a
 * lock entry, or that are cloaked for non-admins, from a table built this way. createVersion,
 * ViewGPOReport and ImportGpoSettings find a GPO or a backup through the GPM objects to back it
 * up, report it as HTML, or audit and restore it. Most failures are logged or swallowed, so
 * callers get an empty string or a partly filled table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.DirectoryServices;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using GPMGMTLib;
using System.IO;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;

namespace SoldeVik.GPOAdmin.BEL
{
    /// <summary>
    /// Class with Business Rules for GPO operations
    /// </summary>
    public class GPO_AD
    {
        /// <summary>
        /// Method for getting all the GPOs
        /// </summary>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="_gpoAppSettingsPath">GPO App settings path for getting Lock, Status and Cloak settings</param>
        /// <param name="isWfAdmin">whether the user is a workflow admin</param>
        /// <returns>Datatable with all GPO properties</returns>
        public static DataTable getAllGPO(AD_Domain objADDomain, string _gpoAppSettingsPath, bool isWfAdmin)
        {
			// Rows are added here one per container that passes the checks below. The table is
			// returned even if the search fails part way through.
			DataTable dtAllGPOs = Table_Schemas.getShowAllGPO_Schema();

            try
            {

                // The lock and status settings and the cloak settings are read once, before the
                // loop, and every GPO is looked up in these in-memory copies.
                string appsettingsPath = _gpoAppSettingsPath + AppConstants.gpoAppsettingsGlobal;
                DataSet gpoappsettings = Table_Schemas.GPO_APP_SETTINGS("1");
                gpoappsettings = XmlHelper.ReadXml(appsettingsPath, gpoappsettings);

                DataTable gpoCloakedSettings = XmlHelper.ReadXml(_gpoAppSettingsPath + AppConstants.gpoCloakSettingsGlobal, Table_Schemas.GPO_CLOAK_SETTINGS());

                // The table comes from the schema method just above, and clearing it leaves only
                // the columns.
                dtAllGPOs.Clear();

                // Binds with the credentials held in objADDomain, not the process identity, and
                // the using block disposes the entry after the loop.
                using (DirectoryEntry _DirectoryEntry = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password)) 
                {
                    DirectorySearcher ds = new DirectorySearcher(_DirectoryEntry);

                    // Every group policy container below the entry path is returned, and the
                    // results are only filtered in code.
                    ds.Filter = "(objectClass=GROUPPOLICYCONTAINER)";

                    SearchResultCollection src = ds.FindAll();

                    // Each entry has its own try, so one entry with a missing property or a bad
                    // date is logged and left out while the rest are still listed.
                    foreach (SearchResult sr in src)
                    {
                        try
                        {
                            DataRow dr = dtAllGPOs.NewRow();

                            if (sr.Properties["displayName"].Count > 0)
                            {
                                // Containers whose display name carries the check-out copy tag are
                                // left out of the list entirely.
                                if (sr.Properties["displayName"][0].ToString().Contains(AppConstants.commons.Copy_of_.ToString()))
                                    continue;
                            }

                            // Both arrays stay null when the matching settings table is missing or
                            // empty, and the branches below then fall back to "No" and Available.
                            DataRow[] drLockSettings = null;

                            DataRow[] drCloakedSettings = null;
                            //Check GPO in Lock Settings file
                                if (gpoappsettings.Tables["GPO_LOCK_SETTINGS"] != null)
                                {
                                    if (gpoappsettings.Tables["GPO_LOCK_SETTINGS"].Rows.Count > 0)
                                    {

                                        // Lock rows are matched on the entry's name attribute, the
                                        // same value stored as GPO_ID, so settings stay keyed by
                                        // that name even when the display name changes.
                                        drLockSettings = gpoappsettings.Tables["GPO_LOCK_SETTINGS"]
                                                                       .Select("GPO_ID='" + sr.Properties["name"][0].ToString() + "'");
                                    }
                                }
                                if (gpoCloakedSettings != null)
                                {
                                    if (gpoCloakedSettings.Rows.Count > 0)
                                    {
                                        // Only rows whose Cloaked column holds the CLOAK value
                                        // match. A GPO whose entry has any other value counts as
                                        // not cloaked.
                                        drCloakedSettings = gpoCloakedSettings.Select("GPO_ID='" + sr.Properties["name"][0].ToString() + "' AND Cloaked='"+AppConstants.GPO_CLOAK.CLOAK.ToString()+"'");

                                    }
                                }

                            // GPO_ID is the directory name attribute, and every later lookup and
                            // filter in this class keys on it.
                            dr["GPO_ID"] = sr.Properties["name"][0].ToString();
                            // Without a display name value, the name falls back to the entry
                            // name without its first three characters, e.g. "CN={ID}" becomes
                            // "{ID}".
                            dr["Gpo Name"] = sr.Properties["displayName"].Count > 0 ? sr.Properties["displayName"][0].ToString() : sr.GetDirectoryEntry().Name.Substring(3);
                            // The directory timestamps are parsed and cut down to the current
                            // culture's short date text, so only the day is shown.
                            dr["Created On"] = DateTime.Parse(sr.Properties["whenCreated"][0].ToString()).ToShortDateString();
                            dr["Last Modified On"] = DateTime.Parse(sr.Properties["whenChanged"][0].ToString()).ToShortDateString();

                            // A lock row whose Locked value isn't LOCK still shows "No", the same
                            // as having no lock row.
                            if (drLockSettings != null && drLockSettings.Length > 0)
                            {
                                if (drLockSettings[0]["Locked"].ToString() == AppConstants.GPO_LOCK.LOCK.ToString())
                                    dr["Locked"] = "Yes";
                                else
                                    dr["Locked"] = "No";
                            }
                            else
                                dr["Locked"] = "No";

                            //Check GPO in Status file
                            if (gpoappsettings.Tables["GPO_STATUS_SETTINGS"].Rows.Count > 0)
                            {
                                // drLockSettings is reused for the status lookup. From here on it
                                // holds the status rows for this GPO.
                                drLockSettings = gpoappsettings.Tables["GPO_STATUS_SETTINGS"]
                                                               .Select("GPO_ID='" + sr.Properties["name"][0].ToString() + "'");
                            }


                            // A blank status or the Available value both show as Available; any other
                            // status is shown with the user who changed it, e.g. "CheckedOut (user)".
                            if (drLockSettings != null && drLockSettings.Length > 0 && drLockSettings[0]["Status"].ToString() != "" && drLockSettings[0]["Status"].ToString() != AppConstants.GPO_Checked_Status.Available.ToString())
                            {
                                dr["Status"] = drLockSettings[0]["Status"].ToString() + " (" + drLockSettings[0]["StatusChangedBy"].ToString() + ")";

                            }
                            else
                                dr["Status"] = AppConstants.GPO_Checked_Status.Available;

                            // Cloaked GPOs are marked "Yes" and kept only for workflow admins. For
                            // other users the continue drops the row before it is added.
                            if (drCloakedSettings != null && drCloakedSettings.Length > 0 && drCloakedSettings[0]["Cloaked"].ToString() != "")
                            { 

                                    dr["Cloaked"] = "Yes";
                                    if(!isWfAdmin)
                                    continue;

                            }
                            else
                                dr["Cloaked"] = "No";

                            // The search result path is kept so later operations can bind to the
                            // same directory entry.
                            dr["PATH"] = sr.Path;

                            dtAllGPOs.Rows.Add(dr);

                        }
                        catch (Exception exc_sr)
                        {
                            // Only the message is logged for a per-entry failure, and the loop
                            // goes on to the next entry.
                            Logger.LogError.Publish(exc_sr.Message);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex);
            }
            // After an outer failure, such as a settings file or bind error, this is whatever rows
            // were added before it.
            return dtAllGPOs;
        }

        /// <summary>
        /// Method to get the filtered GPOs
        /// </summary>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="dtAllGPOs">GPOs to be filtered</param>
        /// <param name="isWfAdmin">whether the user is a workflow admin</param>
        /// <returns>Datatable with all GPO properties</returns>
        public static DataTable filterLockedCloaked(AD_Domain objADDomain, DataTable dtAllGPOs, bool isWfAdmin)
        {
            try
            {
                // The settings are read from objADDomain.GlobalPath, not from a separate settings
                // path as in getAllGPO.
                string appsettingsPath = objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal;
                DataSet gpoappsettings = Table_Schemas.GPO_APP_SETTINGS("1");
                gpoappsettings = XmlHelper.ReadXml(appsettingsPath, gpoappsettings);

                DataTable gpoCloakedSettings = XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.gpoCloakSettingsGlobal, Table_Schemas.GPO_CLOAK_SETTINGS());

                // Rows to remove are collected first, because removing rows from dtAllGPOs.Rows
                // while enumerating it would throw.
                List<DataRow> drList = new List<DataRow>();

                foreach (DataRow row in dtAllGPOs.Rows)
                {
                    DataRow[] drCloakedSettings = null;


                    // Cloaked rows are removed only for non-admins. Workflow admins keep them,
                    // unless the lock check below removes them.
                    if (!isWfAdmin)
                    {
                        try
                        {
                            // An exception, for example when the cloak settings aren't available,
                            // is swallowed, and the row then goes on to the lock check.
                            drCloakedSettings = gpoCloakedSettings.Select("GPO_ID='" + row["GPO_ID"].ToString() + "' AND Cloaked='" + AppConstants.GPO_CLOAK.CLOAK.ToString() + "'");

                            if (drCloakedSettings.Length > 0)
                            {
                                drList.Add(row);
                                continue;
                            }
                        }
                        catch (Exception e)
                        {
                        }

                    }

                    try
                    {
                        // Any lock row for the GPO removes it, whatever its Locked value holds. A
                        // missing lock table throws, and the swallowed exception keeps the row.
                        DataRow[] drLockSettings = gpoappsettings.Tables["GPO_LOCK_SETTINGS"].Select("GPO_ID='" + row["GPO_ID"].ToString() + "'");
                        if (drLockSettings.Length > 0)
                        {
                            drList.Add(row);
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

                // dtAllGPOs is changed in place and also returned, so the caller's table loses
                // these rows.
                foreach (DataRow row in drList)
                {
                    dtAllGPOs.Rows.Remove(row);
                }
            }
            catch (Exception ex)
            { }
            // On an outer failure, such as unreadable settings, nothing is removed and the table
            // comes back unchanged.
            return dtAllGPOs;
        }
        /// <summary>
        /// Method to create version of GPO
        /// </summary>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="gpoID">ID of the GPO</param>
        /// <param name="bkpDirectory">Directory where version of GPO should be stored</param>
        /// <param name="Comments">Comments for version of GPO</param>
        /// <returns>Version GPO ID</returns>
        public static string createVersion(AD_Domain objADDomain, string gpoID, string bkpDirectory, string Comments, string folderID)
        {
            string version = string.Empty;
            // The backup goes into a subfolder named by folderID under bkpDirectory. This method
            // has no try, so COM or IO errors reach the caller.
            Common.Startup_Directories.FolderCheck(bkpDirectory + "\\" + folderID);
            GPM g = new GPMClass();
            GPMConstants gpmConstants = g.GetConstants();
            GPMSearchCriteria search;
            // The domain comes from the domain name and the controller held in objADDomain, with
            // UseAnyDC passed as the option.
            GPMDomain objDomain = g.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, gpmConstants.UseAnyDC);
            search = g.CreateSearchCriteria();
            // Matches on the exact GPO ID, so at most the one GPO with that ID is expected.
            search.Add(gpmConstants.SearchPropertyGPOID, gpmConstants.SearchOpEquals, gpoID);
            GPMGPOCollection GPOCollection;
            GPOCollection = objDomain.SearchGPOs(search);
          
            GPMResult result = null;
          
            // No match skips the backup, and the method returns the empty string.
            if (GPOCollection.Count >= 1)
            {
                GPMGPO iGPO;
                // GPM collections are indexed from 1, so [1] is the first match.
                iGPO = (GPMGPO)GPOCollection[1];
                object gpmErr = null;
                object gpmErrText = null;
                // Comments become the backup's description, and error details come back through
                // gpmErr and gpmErrText, which are not read here.
                result = iGPO.Backup(bkpDirectory + "\\" + folderID, Comments, ref gpmErr, out gpmErrText);
                GPMBackup backup = (GPMBackup)result.Result;
                // The returned version is the ID of the new backup, the same kind of value
                // ImportGpoSettings takes as gpoBKPID.
                version = backup.ID;

            }
            // These references are dropped only for the garbage collector. Nothing is explicitly
            // released.
            g = null;
            gpmConstants = null;
            search = null;
            GPOCollection = null;

            return version;
        }
        /// <summary>
        /// Method to View report of the GPO
        /// </summary>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="gpoID">ID of the GPO</param>
        /// <returns>HTML string</returns>
        public static string ViewGPOReport(AD_Domain objADDomain, string gpoID)
        {
            string htmlReport = string.Empty;
            try
            {
                
                // Uses the same GPM search by exact GPO ID as createVersion.
                GPM g = new GPMClass();
                GPMConstants gpmConstants = g.GetConstants();
                GPMSearchCriteria search;
                GPMDomain objDomain = g.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, gpmConstants.UseAnyDC);

                search = g.CreateSearchCriteria();
                search.Add(gpmConstants.SearchPropertyGPOID, gpmConstants.SearchOpEquals, gpoID);
                GPMGPOCollection GPOCollection;
                GPOCollection = objDomain.SearchGPOs(search);
                GPMResult result =null;
                // With more than one match only the first is reported.
                if (GPOCollection.Count >= 1)
                {
                    GPMGPO iGPO;
                    iGPO = (GPMGPO)GPOCollection[1];
                    object gpmErr = null;
                    object gpmErrText = null;
                    result = iGPO.GenerateReport(GPMReportType.repHTML, ref gpmErr, out gpmErrText);

                }

                // The report's Result is cast to string as the HTML text.
                htmlReport = (string)result.Result;
            }
            catch (Exception exc)
            { }
                // The empty string is returned when the search or the report fails.
                return htmlReport;
        }
        /// <summary>
        /// Method to import GPO
        /// </summary>
        /// <param name="gpoId">ID of the GPO</param>
        /// <param name="gpoBKPID">ID of the Backup version of the GPO</param>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="bkpDir">Backup directory to take the backup</param>
        public static string ImportGpoSettings(string gpoId, string gpoBKPID, AD_Domain objADDomain, string bkpDir)
        {
            try
            {
                GPM g = new GPMClass();
            GPMBackupDir backupDIR = g.GetBackupDir(bkpDir);

            GPMBackup gpobkp = backupDIR.GetBackup(gpoBKPID);
            object rptError = null;
            object rptErrorText = null;
            // An XML report of the backup is made before the restore, so its settings can be
            // audited.
            GPMResult rptResult = gpobkp.GenerateReport(GPMReportType.repXML, ref rptError, out rptErrorText);
            // If no report is produced the audit is skipped, and the import still runs.
            if(rptResult!=null)
            {
                Audit auditobj = new Audit();
                // The audit gets the GPO ID, the backup's XML report and objADDomain.UserName as
                // the acting user.
                auditobj.IntelligentBackupAgent(objADDomain, gpoId, "Custom Name", rptResult.Result.ToString(), "Version Restored", objADDomain.UserName);
            }

            // The import and the relinking are done in the DAL, which its own callers share.
            return GpoADDL.ImportGpoSettings(gpoId, gpoBKPID, objADDomain, bkpDir);
        }
            catch (Exception exc1)
            {
                Logger.LogError.Publish(exc1);
                // The caller gets a string either way: the DAL's result, or this exception
                // message.
                return exc1.Message.ToString();
            }
        }

    /// <summary>
    /// Method to search the names of the GPOs
    /// </summary>
    /// <param name="objADDomain">AD Domain Information</param>
    /// <param name="gpoName">possible string of the gponame</param>
    /// <param name="_gpoAppSettingsPath">GPO App settings path for getting Lock Status</param>
    /// <returns>Set of GPOs which are matched with possible string of the gponame</returns>
        public static DataTable searchGPO(AD_Domain objADDomain, string gpoName, string _gpoAppSettingsPath)
        {
            // Only matching GPOs are added. The table is returned as filled so far even after an
            // error.
            DataTable dtAllGPOs = Table_Schemas.getShowAllGPO_Schema();
            DirectoryEntry searchRoot = null;
                try
                {
                    // The parameter is the folder, and this appends the global settings file name
                    // to it.
                    _gpoAppSettingsPath += AppConstants.gpoAppsettingsGlobal;


                    DataSet gpoappsettings = Table_Schemas.GPO_APP_SETTINGS("1");

                    // If the settings file is missing, the empty schema is used, so every GPO
                    // shows as unlocked with Available status.
                    if (File.Exists(_gpoAppSettingsPath))
                    {
                        gpoappsettings = XmlHelper.ReadXml(_gpoAppSettingsPath, gpoappsettings);
                    }

                    DirectorySearcher ds = null;
                    // searchRoot is kept outside the try so the finally can close and dispose it
                    // on every path.
                    searchRoot = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                    ds = new DirectorySearcher(searchRoot);
                    ds.Filter = "(objectClass=GROUPPOLICYCONTAINER)";

                    SearchResultCollection src = ds.FindAll();

                    // Unlike getAllGPO, copy-tagged and cloaked containers are not skipped here.
                    foreach (SearchResult sr in src)
                    {
                        DataRow dr = dtAllGPOs.NewRow();

                        DirectoryEntry dp = sr.GetDirectoryEntry();

                        // Matches case-insensitively on any part of the display name. For example
                        // "def" finds "Default Domain Policy".
                        if (dp.Properties["displayName"].Value.ToString().ToUpper().Contains(gpoName.ToUpper()))
                        {
                            DataRow[] drLockSettings = null;
                            //Check GPO in Lock Settings file
                            if (gpoappsettings.Tables["GPO_LOCK_SETTINGS"].Rows.Count > 0)
                            {
                                drLockSettings = gpoappsettings.Tables["GPO_LOCK_SETTINGS"]
                                                               .Select("GPO_ID='" + dp.Properties["name"].Value.ToString() + "'");
                            }
                            // The rows use the same name-based GPO_ID key as getAllGPO.
                            dr["GPO_ID"] = dp.Properties["name"].Value.ToString();
                            dr["Gpo Name"] = dp.Properties["displayName"].Value.ToString();
                            // The timestamps are stored as the raw directory text, not shortened
                            // to a date as in getAllGPO.
                            dr["Created On"] = dp.Properties["whenCreated"].Value.ToString();
                            dr["Last Modified On"] = dp.Properties["whenChanged"].Value.ToString();

                            // An unlocked GPO shows "-" here, where getAllGPO shows "No".
                            if (drLockSettings != null && drLockSettings.Length > 0 && drLockSettings[0]["Locked"].ToString() == AppConstants.GPO_LOCK.LOCK.ToString())
                                dr["Locked"] = "Yes";
                            else
                                dr["Locked"] = "-";

                            //Check GPO in Status file
                            if (gpoappsettings.Tables["GPO_STATUS_SETTINGS"].Rows.Count > 0)
                            {
                                drLockSettings = gpoappsettings.Tables["GPO_STATUS_SETTINGS"]
                                                               .Select("GPO_ID='" + dp.Properties["name"].Value.ToString() + "'");
                            }


                            // The status is shown as stored, without the user who changed it, and
                            // an empty status shows Available.
                            if (drLockSettings != null && drLockSettings.Length > 0 && drLockSettings[0]["Status"].ToString() != "")
                            {
                                dr["Status"] = drLockSettings[0]["Status"].ToString();
                            }
                            else
                                dr["Status"] = AppConstants.GPO_Checked_Status.Available;


                            // Only matching entries are closed and disposed here.
                            dtAllGPOs.Rows.Add(dr);
                            dp.Close();
                            dp.Dispose();
                        }

                    }
                }
                catch (Exception exc_sc)
                { }
                finally
                {
                    // The root entry is closed and disposed after success, a swallowed error or an
                    // early exit alike.
                    if (searchRoot != null)
                    {
                        searchRoot.Close();
                        searchRoot.Dispose();
                    }
                }

                // Any exception in the search is swallowed, so the caller can't tell an empty
                // match from a failed search.
                return dtAllGPOs;

        }
    }
}
