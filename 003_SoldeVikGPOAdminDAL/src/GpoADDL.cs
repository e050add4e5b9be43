/*
 * Manages domain Group Policy Objects through the GPMC COM library, with the Microsoft.GroupPolicy
 * API used for comments and System.DirectoryServices used for WMI filters, security-filter SIDs
 * and orphan checks. The operations cover backup, restore, create, duplicate, rename, delete,
 * linking, enabled status, permissions, delegation, reports and RSoP. Most methods open a fresh
 * GPM session, bind the domain, find the GPO by id or display name, and take the first match.
 * Backups and deletions save the GPO's links as OULinks.xml beside the backup, and
 * RestoreBackupGPO reads that file to relink. Most methods catch failures and return a message or
 * the caller's DataTable, filtered or filled in place.
 */
using System.Collections.Generic;
using System.Collections;
using System.DirectoryServices;
using System;
using GPOADMIN = SoldeVik.GPOAdmin.Common;
using GPMGMTLib;
using System.Linq;
using System.Data;
using System.IO;
using System.Reflection;
using SoldeVik.GPOAdmin.DAL.Objects;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.GroupPolicy;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;
using ActiveDs;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.DAL
{
    public partial class GpoADDL
    {
        /// <summary>
        /// Backs up the GPO with id gpoID into bkpDirectory, using Comments as the backup comment.
        /// It then exports the GPO's current links to bkpDirectory\&lt;backupId&gt;\OULinks.xml,
        /// the file RestoreBackupGPO later reads to relink the restored GPO. Returns "SUCCESS", or
        /// the message of the first exception outside the link export. When no GPO matches,
        /// backupId stays empty, so the empty link table is written directly under bkpDirectory and
        /// "SUCCESS" is still returned.
        /// </summary>
        public static string backupGPO(GPOADMIN.AD_Domain objADDomain, string gpoID, string bkpDirectory, string Comments)
        {
            IGPM objGPM;
            string backupId = string.Empty;
            try
            {
                objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                // Each call opens its own GPM session and domain binding and caches nothing
                // between calls, so every call sees the directory as it is at that moment.
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                // Matches the GPO id exactly, so the search yields that one GPO or nothing.
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoID);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                IGPMResult rslt = null;

                if (collection.Count >= 1)
                {
                    // GPMC collections are 1-based, so index 1 is the first match.
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    object objProgress = null;
                    object objCancel = null;
                    // Null progress and cancel objects make the backup run synchronously, so rslt
                    // already holds the finished backup when the call returns.
                    rslt = gpo.Backup(bkpDirectory, Comments, ref objProgress, ref objCancel);
                    // OverallStatus surfaces a failed backup as a COM exception. The outer catch
                    // then returns its message, and no link file is written.
                    rslt.OverallStatus();

                    // The backup id names the folder the backup went into under bkpDirectory, and
                    // the link file is placed inside that same folder so it stays with the backup.
                    IGPMBackup backup = (IGPMBackup)rslt.Result;
                    backupId = backup.ID;
                    gpo = null;
                }

                //OU LINKS
                DataTable dtGpoLinks = new DataTable();
                // Link export failures are swallowed here, so a finished backup is still reported
                // as SUCCESS.
                try
                {
                    // Other methods build the same table by hand: name GPO_LINKS with Location,
                    // Enforced, Enabled and Path columns. searchGPOLinks fills this layout and
                    // RestoreBackupGPO reads it back, so every copy of it must change together.
                    dtGpoLinks.TableName = "GPO_LINKS";
                    dtGpoLinks.Columns.Add("Location");
                    dtGpoLinks.Columns.Add("Enforced");
                    dtGpoLinks.Columns.Add("Enabled");
                    dtGpoLinks.Columns.Add("Path");

                    searchGPOLinks(objADDomain, dtGpoLinks, gpoID);
                    if (dtGpoLinks != null)
                    {
                        Startup_Directories.FolderCheck(bkpDirectory + "\\" + backupId);
                        // WriteXml stores the rows without a schema; RestoreBackupGPO reads them
                        // into a table pre-built with the same columns.
                        dtGpoLinks.WriteXml(bkpDirectory + "\\" + backupId + "\\" + "OULinks.xml");
                    }
                }
                catch (Exception)
                {
                }

                return "SUCCESS";

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                objGPM = null;
            }
        }

        /// <summary>
        /// Backs up every GPO except Copy_of_ working copies. It skips GPOs marked locked in the
        /// global lock settings and, when isWfAdmin is false, GPOs marked cloaked in the global
        /// cloak settings. Each backup gets its own OULinks.xml. Returns "&lt;backed
        /// up&gt;/&lt;attempted&gt; Backup Successfull", or the message of a failure outside the
        /// per-GPO loop.
        /// </summary>
        public static string backupAllGPO(GPOADMIN.AD_Domain objADDomain, string bkpDirectory, DataSet lockSchema, DataTable dtSchemaCloak, bool isWfAdmin)
        {
            GPM objGPM = null;
            string result = string.Empty;
            GPMSearchCriteria SearchCriteria = null;
            IGPMDomain objDomain = null;
            IGPMGPOCollection collection = null;
            int bkpCount = 0, totalCount = 0;
            // The lock and cloak files are read from GlobalPath with caller-supplied schemas
            // before the GPM session opens. The checks below skip a filter whose data came back
            // null or empty.
            DataSet dsGpoLockData = XmlHelper.ReadXml(objADDomain.GlobalPath + GPOADMIN.AppConstants.gpoAppsettingsGlobal, lockSchema);
            DataTable dtCloak = XmlHelper.ReadXml(objADDomain.GlobalPath + GPOADMIN.AppConstants.gpoCloakSettingsGlobal, dtSchemaCloak);
            DataRow[] drlocked = null;
            try
            {
                objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                SearchCriteria = objGPM.CreateSearchCriteria();
                // Checked-out working copies carry Copy_of_ in their display name and are
                // excluded from the bulk backup.
                SearchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opNotContains, GPOADMIN.AppConstants.commons.Copy_of_.ToString());
                collection = objDomain.SearchGPOs(SearchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    // Each GPO runs in its own try, so one failing backup or link export does not
                    // stop the rest. These failures are dropped without logging.
                    try
                    {
                        // Cleared for each GPO so a match from the previous GPO cannot skip this
                        // one.
                        drlocked = null;
                        if (dsGpoLockData != null && dsGpoLockData.Tables != null && dsGpoLockData.Tables.Count > 0)
                        {
                            // One row with this GPO_ID and Locked equal to the LOCK name is enough
                            // to skip the GPO; rows with any other Locked value do not skip it.
                            if (dsGpoLockData.Tables["GPO_LOCK_SETTINGS"] != null && dsGpoLockData.Tables["GPO_LOCK_SETTINGS"].Rows.Count > 0)
                                drlocked = dsGpoLockData.Tables["GPO_LOCK_SETTINGS"].Select("GPO_ID='" + item.ID + "' AND Locked='" + AppConstants.GPO_LOCK.LOCK.ToString() + "'");

                            if (drlocked != null && drlocked.Length > 0)
                                continue;
                        }

                        // When isWfAdmin is true, cloaked GPOs are backed up too. Otherwise a row
                        // with Cloaked equal to the CLOAK name skips the GPO. drlocked is reused
                        // for this match.
                        if (!isWfAdmin && dtCloak != null && dtCloak.Rows != null)
                        {
                            drlocked = dtCloak.Select("GPO_ID='" + item.ID + "' AND Cloaked='" + AppConstants.GPO_CLOAK.CLOAK.ToString() + "'");
                            if (drlocked != null && drlocked.Length > 0)
                                continue;
                        }

                        // totalCount counts only GPOs that pass both filters. Example: 10 GPOs
                        // found, 2 locked and 1 cloaked give totalCount 7. If one of those backups
                        // throws, the catch skips it and the result reads 6/7.
                        totalCount++;
                        object objProgress = null;
                        object objCancel = null;
                        IGPMResult rslt = item.Backup(bkpDirectory, "", ref objProgress, ref objCancel);
                        // bkpCount counts any non-null result; unlike backupGPO, OverallStatus is
                        // not consulted here.
                        if (rslt != null)
                            bkpCount++;

                        //build the path
                        string backupId = string.Empty;
                        // A null rslt makes this line throw, and the per-GPO catch then skips the
                        // link export for that GPO.
                        IGPMBackup backup = (IGPMBackup)rslt.Result;
                        backupId = backup.ID;

                        //Ou Links Exports
                        DataTable dtGpoLinks = new DataTable();
                        dtGpoLinks.TableName = "GPO_LINKS";
                        dtGpoLinks.Columns.Add("Location");
                        dtGpoLinks.Columns.Add("Enforced");
                        dtGpoLinks.Columns.Add("Enabled");
                        dtGpoLinks.Columns.Add("Path");

                        searchGPOLinks(objADDomain, dtGpoLinks, item.ID);
                        if (dtGpoLinks != null)
                        {
                            Startup_Directories.FolderCheck(bkpDirectory + "\\" + backupId);
                            dtGpoLinks.WriteXml(bkpDirectory + "\\" + backupId + "\\" + "OULinks.xml");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                result = bkpCount + "/" + totalCount + " Backup Successfull";
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                objGPM = null;
                objDomain = null;
                SearchCriteria = null;
                collection = null;
            }

            return result;

        }


        /// <summary>
        /// Backs up every GPO except Copy_of_ working copies into bkpDirectory and returns nothing.
        /// There is no lock or cloak filtering and no OULinks.xml export. Per-GPO failures are
        /// dropped; only a failure to open the session or search is logged.
        /// </summary>
        public static void backupAllGPOService(GPOADMIN.AD_Domain objADDomain, string bkpDirectory)
        {
            GPM objGPM = null;
            IGPMConstants constants = null;
            IGPMDomain objDomain = null;
            GPMSearchCriteria SearchCriteria = null;
            IGPMGPOCollection collection = null;
            try
            {
                objGPM = new GPMClass();
                constants = objGPM.GetConstants();
                objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                SearchCriteria = objGPM.CreateSearchCriteria();

                // Empty criteria return every GPO in the domain. Unlike backupAllGPO, working
                // copies are filtered by display name inside the loop rather than in the search.
                collection = objDomain.SearchGPOs(SearchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    try
                    {
                        // GPOs whose display name contains Copy_of_ are skipped, so only live
                        // policies are backed up.
                        if (item.DisplayName.Contains(GPOADMIN.AppConstants.commons.Copy_of_.ToString()))
                            continue;

                        if (item.DisplayName.Contains(GPOADMIN.AppConstants.commons.Copy_of_.ToString()))
                            continue;

                        object objProgress = null;
                        object objCancel = null;
                        // The backup result is discarded; only a thrown exception is caught, by
                        // the per-GPO catch.
                        item.Backup(bkpDirectory, "", ref objProgress, ref objCancel);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            finally
            {
                objGPM = null;
                objDomain = null;
                SearchCriteria = null;
                collection = null;
                constants = null;
            }

        }

        //Import GPO From BackUp
        public static string ImportGpo2GPO(string importGpoId, string ExportGpoId, GPOADMIN.AD_Domain objADDomain, string bkpDir)
        {
            // Copies the settings of GPO ExportGpoId into GPO importGpoId. The source is backed up
            // into the application base directory, ImportGpoSettings is given that backup id and
            // folder, and the temporary backup is then deleted. Returns the success text even when
            // no source GPO matches. Any exception returns its message; if it comes from
            // ImportGpoSettings, the temporary backup is left in place.
            IGPM objGPM;
            try
            {
                objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, ExportGpoId);

                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    object objProgress = null;
                    object objCancel = null;
                    // This base directory is also the folder passed to ImportGpoSettings below,
                    // which gets only the backup id and the folder to locate the backup.
                    IGPMResult rslt = gpo.Backup(AppDomain.CurrentDomain.BaseDirectory, "", ref objProgress, ref objCancel);
                    IGPMBackup backup = (IGPMBackup)rslt.Result;
                    ImportGpoSettings(importGpoId, backup.ID, objADDomain, AppDomain.CurrentDomain.BaseDirectory);
                    //Delete the backup
                    backup.Delete();
                }
                objDomain = null;
                SearchCriteria = null;

                return "GPO Import Suceessful";
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                objGPM = null;
            }
        }

        //Rename GPO
        public static String RenameGPO(GPOADMIN.AD_Domain objADDomain, string Gpo, string newName)
        {
            // Renames the GPO with id Gpo by assigning its DisplayName; there is no separate save
            // call. Returns the success text, the exception message, or "" when no GPO has that
            // id. Other methods recognise working copies by Copy_of_ in the display name, so a new
            // name containing it makes the GPO count as a working copy to the bulk backup, report,
            // permission and cleanup methods.
            string result = string.Empty;
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();

                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, Gpo);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    gpo.DisplayName = newName;
                    result = "Gpo Renamed Successfully";
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
            return result;
        }
        //Delete GPO
        public static string deleteGPO(GPOADMIN.AD_Domain objADDomain, string gpoID)
        {
            // Deletes the GPO with id gpoID in a fixed order. First the deleted store under
            // GlobalPath is made ready. The GPO is then backed up there as a "Deleted" version,
            // which is skipped for working copies and orphan placeholders. Next its links are
            // saved and removed, and finally the GPO is deleted. Returns the success text, "" when
            // no GPO has that id, or the first exception's message; in that last case the GPO is
            // still in place.
            try
            {
                // The deleted store is prepared before createVersion backs up into it and before
                // RemoveGPOLink writes its link file there.
                Startup_Directories.FolderCheck(objADDomain.GlobalPath + AppConstants.delStoreLocPath);
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoID);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    // Working copies (Copy_of_) and orphan placeholders (ORPHANEDPREFIX) get
                    // no "Deleted" version, so only real policies can later be restored from the
                    // deleted store. A failed backup throws, and the GPO is then not deleted.
                    if (!gpo.DisplayName.Contains(GPOADMIN.AppConstants.commons.Copy_of_.ToString()) && !gpo.DisplayName.Contains(GPOADMIN.AppConstants.commons.ORPHANEDPREFIX.ToString()))
                    {
                        createVersion(objADDomain, gpoID, objADDomain.GlobalPath + AppConstants.delStoreLocPath, "Deleted");
                    }

                    //Save the Ou Links
                    RemoveGPOLink(objADDomain, gpoID);

                    // Runs only after RemoveGPOLink, which finds the links by searching for this
                    // GPO by id. Deleting first would leave that search empty, so the links would
                    // be neither saved nor removed. RemoveGPOLink swallows its own failures, so
                    // the delete goes ahead even when unlinking fails.
                    gpo.Delete();

                    return "GPO Deleted Successfully";
                }

                //CLEANUP
                objGPM = null;
                SearchCriteria = null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "";
        }

        /// <summary>
        /// Saves the GPO's current links to
        /// &lt;GlobalPath&gt;&lt;delStoreLocPath&gt;\&lt;GPOID&gt;\OULinks.xml, then unlinks the
        /// GPO from each of those containers. This folder is named by GPO id, while createVersion
        /// names its link folder by backup id, so deleting a real GPO leaves both folders.
        /// RestoreBackupGPO also calls this method to clear a restored GPO's links, which writes
        /// the file again for that id. Every failure here is swallowed.
        /// </summary>
        public static void RemoveGPOLink(GPOADMIN.AD_Domain objADDomain, string GPOID)
        {
            DataTable dtGpoLinks = new DataTable();
            List<string> ouPaths = new List<string>();
            try
            {
                dtGpoLinks.TableName = "GPO_LINKS";
                dtGpoLinks.Columns.Add("Location");
                dtGpoLinks.Columns.Add("Enforced");
                dtGpoLinks.Columns.Add("Enabled");
                dtGpoLinks.Columns.Add("Path");

                searchGPOLinks(objADDomain, dtGpoLinks, GPOID);
                if (dtGpoLinks != null)
                {
                    Startup_Directories.FolderCheck(objADDomain.GlobalPath + AppConstants.delStoreLocPath + "\\" + GPOID);
                    dtGpoLinks.WriteXml(objADDomain.GlobalPath + AppConstants.delStoreLocPath + "\\" + GPOID + "\\" + "OULinks.xml");
                    foreach (DataRow row in dtGpoLinks.Rows)
                    {
                        // Only the Path column is needed to unlink; the other columns are kept for
                        // the saved file.
                        ouPaths.Add(row["Path"].ToString());

                    }
                    // UNLinkGPOs, which opens another session, is skipped when the GPO has no
                    // links.
                    if (ouPaths.Count > 0)
                    {
                        UNLinkGPOs(objADDomain, ouPaths, GPOID);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes every GPO whose display name contains Copy_of_. The first failing delete
        /// stops the loop and returns its message, so later working copies are left in place.
        /// </summary>
        public static string deleteCheckoutGPOs(string DomainName)
        {
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                // The domain controller argument is empty here, so GPMC chooses one according to
                // UseAnyDC rather than a configured controller.
                IGPMDomain objDomain = objGPM.GetDomain(DomainName, "", constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                // opContains matches Copy_of_ anywhere in the display name, not only as a prefix.
                SearchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opContains, GPOADMIN.AppConstants.commons.Copy_of_.ToString());
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    try
                    {
                        item.Delete();
                    }
                    catch (Exception e)
                    {
                        return e.Message;
                    }
                }

                objGPM = null;
                SearchCriteria = null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "Cleared Successfully";
        }

        //Delete All Check Out GPO's during uninstall
        public static string[] deleteCheckoutGPODuringUninstall(string DomainName, List<string> CheckOutGPOList)
        {
            // Deletes the Copy_of_ working copies whose id is in CheckOutGPOList and returns
            // {deleted, found}. Example: 5 copies found, 3 of them listed and one delete throwing
            // give {"2","5"}. Ids are lower-cased before the lookup, so the list must hold
            // lower-case ids in the same form as item.ID. A failure to bind or search leaves
            // {"0","0"}.
            int deleted = 0;
            string[] Res = { "0", "0" };

            try
            {

                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(DomainName, "", constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opContains, GPOADMIN.AppConstants.commons.Copy_of_.ToString());
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    try
                    {
                        if (CheckOutGPOList.Contains(item.ID.ToLower()))
                        {
                            item.Delete();
                            deleted++;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                Res[0] = deleted.ToString();
                Res[1] = collection.Count.ToString();
                objGPM = null;
                SearchCriteria = null;

            }
            catch (Exception)
            {

            }

            return Res;
        }

        //Retrive GPO Properties
        public static DataTable GPOProperties(GPOADMIN.AD_Domain objADDomain, DataTable dt, string GpoId)
        {

            // Adds one row to dt describing GPO GpoId; dt must already have DOMAIN, CREATED,
            // USERVERSION, COMPUTERVERSION, UNIQUEID and GPOSTATUS columns. The row is added even
            // when no GPO matches or the lookup throws, and any unset fields stay DBNull. A thrown
            // failure is only logged.
            DataRow dr = dt.NewRow();

            try
            {
                // Example: a user AD version of 4 and a SYSVOL version of 4 give "4 (AD), 4
                // (SYSVOL)".
                string verFormat = "{0} (AD), {1} (SYSVOL)";
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    dr["DOMAIN"] = objADDomain.DomainName;
                    dr["CREATED"] = gpo.CreationTime;
                    dr["USERVERSION"] = string.Format(verFormat, gpo.UserDSVersionNumber, gpo.UserSysvolVersionNumber);
                    dr["COMPUTERVERSION"] = string.Format(verFormat, gpo.ComputerDSVersionNumber, gpo.ComputerSysvolVersionNumber);
                    dr["UNIQUEID"] = gpo.ID;


                    // The two enabled flags map onto four statuses. Computer-only enabled becomes
                    // Computer_Config_Settings_Enable, and user-only enabled becomes
                    // User_Config_Settings_Enable.
                    if (!gpo.IsComputerEnabled() && !gpo.IsUserEnabled())
                    {
                        // GPOSTATUS holds the enum's integer as text, the same integers GPOStatus
                        // accepts when it sets the flags back.
                        dr["GPOSTATUS"] = ((int)AppConstants.GPO_STATUS.All_Settings_Disabled).ToString();
                    }
                    else if (gpo.IsComputerEnabled() && gpo.IsUserEnabled())
                    {
                        dr["GPOSTATUS"] = ((int)AppConstants.GPO_STATUS.All_Enable).ToString();
                    }
                    else if (gpo.IsComputerEnabled())
                    {
                        dr["GPOSTATUS"] = ((int)AppConstants.GPO_STATUS.Computer_Config_Settings_Enable).ToString();
                    }
                    else if (gpo.IsUserEnabled())
                    {
                        dr["GPOSTATUS"] = ((int)AppConstants.GPO_STATUS.User_Config_Settings_Enable).ToString();
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            dt.Rows.Add(dr);
            return dt;
        }

        //To Get the AD Version and SYSVol Version 
        public static GPO GPOADSYSVOLVersion(GPOADMIN.AD_Domain objADDomain, string GpoId)
        {
            // Fills a GPO object with the name, the id, and the user and computer version numbers
            // from both the directory and SYSVOL. When no GPO matches, or the lookup throws (and
            // is logged), the object is returned with its default values.
            GPO objGPOData = new GPO();
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    objGPOData.Name = gpo.DisplayName;
                    objGPOData.ID = gpo.ID;
                    objGPOData.ADVersionUser = gpo.UserDSVersionNumber;
                    objGPOData.ADVersionComputer = gpo.ComputerDSVersionNumber;
                    objGPOData.SYSVolVersionUser = gpo.UserSysvolVersionNumber;
                    objGPOData.SYSVolVersionComputer = gpo.ComputerSysvolVersionNumber;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return objGPOData;
        }

        /// <summary>
        /// Backs up the GPO into bkpDirectory, but the OU link file always goes under the global
        /// deleted-store path named by the backup id, whatever bkpDirectory is. A failed backup is
        /// thrown to the caller; a failed link file is not.
        /// </summary>
        public static void createVersion(GPOADMIN.AD_Domain objADDomain, string gpoID, string bkpDirectory, string Comments)
        {
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoID);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                IGPMResult rslt = null;
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    object objProgress = null;
                    object objCancel = null;
                    // Comments labels the backup; deleteGPO passes "Deleted".
                    rslt = gpo.Backup(bkpDirectory, Comments, ref objProgress, ref objCancel);
                    // As in backupGPO, a failed backup becomes an exception here. It is rethrown
                    // below before any link file is written.
                    rslt.OverallStatus();

                    IGPMBackup backup = (IGPMBackup)rslt.Result;
                    string backupId = backup.ID;
                    //OU links
                    DataTable dtGpoLinks = new DataTable();

                    try
                    {
                        dtGpoLinks.TableName = "GPO_LINKS";
                        dtGpoLinks.Columns.Add("Location");
                        dtGpoLinks.Columns.Add("Enforced");
                        dtGpoLinks.Columns.Add("Enabled");
                        dtGpoLinks.Columns.Add("Path");

                        searchGPOLinks(objADDomain, dtGpoLinks, gpoID);
                        if (dtGpoLinks != null)
                        {
                            // deleteGPO passes the deleted store as bkpDirectory, so in that case
                            // the backup folder and this link folder are the same.
                            // RestoreBackupGPO then finds OULinks.xml beside the backup files.
                            Startup_Directories.FolderCheck(objADDomain.GlobalPath + AppConstants.delStoreLocPath + "\\" + backupId);
                            dtGpoLinks.WriteXml(objADDomain.GlobalPath + AppConstants.delStoreLocPath + "\\" + backupId + "\\" + "OULinks.xml");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // Rethrown unchanged, so deleteGPO's catch returns the message and skips the
                // delete.
                throw;
            }

        }
        //GPO Status Operatoion
        public static string GPOStatus(GPOADMIN.AD_Domain objADDomain, string GpoId, int gpoStatus)
        {
            // Sets the GPO's computer and user enabled flags from a GPO_STATUS integer; for
            // example, All_Settings_Disabled turns both off and All_Enable turns both on. An
            // integer matching no case changes nothing and still returns "", as does a missing
            // GPO. Only an exception returns a message, after it is logged.
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    if (gpoStatus == (int)AppConstants.GPO_STATUS.All_Settings_Disabled)
                    {
                        gpo.SetComputerEnabled(false);
                        gpo.SetUserEnabled(false);
                    }
                    else if (gpoStatus == (int)AppConstants.GPO_STATUS.All_Enable)
                    {
                        gpo.SetComputerEnabled(true);
                        gpo.SetUserEnabled(true);
                    }
                    else if (gpoStatus == (int)AppConstants.GPO_STATUS.Computer_Config_Settings_Enable)
                    {
                        gpo.SetComputerEnabled(true);
                        gpo.SetUserEnabled(false);
                    }
                    else if (gpoStatus == (int)AppConstants.GPO_STATUS.User_Config_Settings_Enable)
                    {
                        // User_Config_Settings_Enable keeps user settings on and turns computer
                        // settings off. It is the inverse of Computer_Config_Settings_Enable above.
                        gpo.SetUserEnabled(true);
                        gpo.SetComputerEnabled(false);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            return "";

        }

        /// <summary>
        /// Filters dt_GPO in place down to unlinked GPOs. For each GPO in the domain it searches
        /// for containers that link it, and if any exist it removes the row whose GPO_ID equals the
        /// upper-cased id. Rows for ids that are not in the domain stay. A failure for one GPO is
        /// logged and skipped. The method costs one SOM search per GPO.
        /// </summary>
        public static DataTable searchUnlinkedGpos(GPOADMIN.AD_Domain objADDomain, DataTable dt_GPO)
        {
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();

                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    try
                    {
                        // Each GPO gets a fresh criteria object, because Add appends conditions
                        // and reusing one would combine this GPO's condition with the previous
                        // one's.
                        SearchCriteria = objGPM.CreateSearchCriteria();
                        SearchCriteria.Add(GPMSearchProperty.somLinks, GPMSearchOperation.opContains, item);
                        IGPMSOMCollection somCollection = objDomain.SearchSOMs(SearchCriteria);

                        if (somCollection.Count != 0)
                        {
                            DataRow[] drRemovingItem = dt_GPO.Select("GPO_ID='" + item.ID.ToUpper() + "'");
                            // Only the first matching row is removed, so duplicate rows for the
                            // same GPO keep their other copies.
                            if (drRemovingItem.Length > 0)
                            {
                                dt_GPO.Rows.Remove(drRemovingItem[0]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogError.Publish(e.Message);
                    }
                }
                return dt_GPO;
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return dt_GPO;
        }


        /// <summary>
        /// Works the opposite way to searchUnlinkedGpos: it removes the row of each GPO that no
        /// container links, leaving the linked GPOs. Per-GPO failures here are dropped without
        /// logging.
        /// </summary>
        public static DataTable searchlinkedGpos(GPOADMIN.AD_Domain objADDomain, DataTable dt_GPO)
        {
            try
            {
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();

                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);
                IGPMSOMCollection somCollection;
                DataRow[] drRemovingItem;
                foreach (IGPMGPO item in collection)
                {
                    try
                    {
                        SearchCriteria = objGPM.CreateSearchCriteria();
                        SearchCriteria.Add(GPMSearchProperty.somLinks, GPMSearchOperation.opContains, item);
                        somCollection = objDomain.SearchSOMs(SearchCriteria);

                        if (somCollection.Count == 0)
                        {
                            drRemovingItem = dt_GPO.Select("GPO_ID='" + item.ID.ToUpper() + "'");
                            if (drRemovingItem.Length > 0)
                            {
                                dt_GPO.Rows.Remove(drRemovingItem[0]);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return dt_GPO;
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return dt_GPO;
        }


        //Restore GPO's
        public static string RestoreBackupGPO(string gpoBkpId, GPOADMIN.AD_Domain objADDomain, string backupPath)
        {
            // Restores backup gpoBkpId from backupPath into the domain, then rebuilds the restored
            // GPO's links from the OULinks.xml saved next to the backup. A restore failure is
            // logged and returned as e.ToString(), stack trace included. Anything that fails in
            // the link step is swallowed, so "Successfully Restored" can come back with the links
            // unchanged.
            IGPM objGPM = null;
            try
            {
                objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                // The backup directory is opened by path; GetBackup below then picks the backup
                // inside it by its id.
                IGPMBackupDir objBkpDir = objGPM.GetBackupDir(backupPath);

                IGPMResult rslt;
                object objProgress = null;
                object objCancel = null;

                rslt = objDomain.RestoreGPO(objBkpDir.GetBackup(gpoBkpId), constants.DoNotValidateDC, ref objProgress, ref objCancel);
                // A failed restore becomes an exception here, so the link step never runs for it.
                rslt.OverallStatus();
                //Read the links
                try
                {
                    DataSet dsInfo = new DataSet();
                    DataSet dsBkupInfo = new DataSet();
                    DataSet dsBackup = new DataSet();
                    DataSet dsInput = new DataSet();
                    List<string> inputOUs = new List<string>();
                    // gpreport.xml, bkupInfo.xml, Backup.xml and OULinks.xml are all read first.
                    // If any of them is missing, ReadXml throws and the whole link step is
                    // skipped.
                    dsInfo.ReadXml(backupPath + "\\" + gpoBkpId + "\\" + "gpreport.xml");
                    dsBkupInfo.ReadXml(backupPath + "\\" + gpoBkpId + "\\" + "bkupInfo.xml");
                    dsBackup.ReadXml(backupPath + "\\" + gpoBkpId + "\\" + "Backup.xml");
                    // GPOGuid from the first BackupInst row identifies the GPO the restore wrote
                    // to, and it is the id used to unlink and relink below.
                    string GPO_GUID = dsBkupInfo.Tables["BackupInst"].Rows[0]["GPOGuid"].ToString();

                    //Restore the LINKS as it is only UN LINK in delete operation
                    dsInput.ReadXml(backupPath + "\\" + gpoBkpId + "\\" + "OULinks.xml");
                    DataTable dtGpoLinks = new DataTable();
                    dtGpoLinks.TableName = "GPO_LINKS";
                    dtGpoLinks.Columns.Add("Location");
                    dtGpoLinks.Columns.Add("Enforced");
                    dtGpoLinks.Columns.Add("Enabled");
                    dtGpoLinks.Columns.Add("Path");

                    try
                    {
                        // A read failure here leaves the table empty, so RemoveGPOLink below still
                        // clears the current links while LinkGPOs adds none.
                        dtGpoLinks.ReadXml(backupPath + "\\" + gpoBkpId + "\\" + "OULinks.xml");

                    }
                    catch (Exception)
                    {
                    }
                    if (dtGpoLinks != null)
                    {
                        foreach (DataRow row in dtGpoLinks.Rows)
                        {
                            // Only Path is taken, so each link is recreated at the end of its
                            // container's link order, with the Enabled and Enforced values
                            // CreateGPOLink gives a new link.
                            inputOUs.Add(row["Path"].ToString());
                        }
                    }

                    // Unlinking first normally leaves every saved container without this GPO's
                    // link, so LinkGPOs' already-linked check does not skip them. RemoveGPOLink
                    // also writes the GPO's current links to the deleted store under GPO_GUID.
                    RemoveGPOLink(objADDomain, GPO_GUID);
                    LinkGPOs(objADDomain, inputOUs, GPO_GUID);
                }
                catch (Exception)
                {
                }

                return "Successfully Restored";
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.ToString();
            }
            finally
            {
                objGPM = null;
            }

        }
        //GPO General Information
        public static DataTable GpoGeneralInfo(GPOADMIN.AD_Domain objADDomain, string GpoId, DataTable dtGeneralInfo)
        {
            // Adds one row to dtGeneralInfo for GPO GpoId, holding its id, owner, status text,
            // domain and comment. An empty GpoId leaves the table unchanged. The comment comes
            // from getGPOComments, which looks the GPO up again through the Microsoft.GroupPolicy
            // API. A failure while building the row is logged and no row is added.
            try
            {
                if (GpoId != "")
                {
                    IGPM objGPM = new GPMClass();
                    IGPMConstants constants = objGPM.GetConstants();
                    IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                    GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                    searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                    IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                    if (collection.Count >= 1)
                    {
                        // Cast to the concrete GPMGPO class because getGPOStringStatus takes that
                        // type.
                        GPMGPO gpoObj = (GPMGPO)collection[1];
                        try
                        {
                            DataRow dr = dtGeneralInfo.NewRow();
                            dr["Unique Id"] = gpoObj.ID;
                            // The owner is read from the GPO's security descriptor through the
                            // ActiveDs SecurityDescriptor type; getGpoCheckOutOwner and
                            // createGPODuplicate read it the same way.
                            SecurityDescriptor sd = (SecurityDescriptor)gpoObj.GetSecurityDescriptor(1);
                            dr["Owner"] = sd.Owner;
                            dr["Status"] = getGPOStringStatus(gpoObj);
                            dr["Domain"] = gpoObj.DomainName;
                            dr["Comment"] = getGPOComments(objADDomain, GpoId);


                            dtGeneralInfo.Rows.Add(dr);
                        }
                        catch (Exception Exc)
                        {
                            LogError.Publish(Exc);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return dtGeneralInfo;
        }

        //Get version for Gpo
        public static int getVersionsCount(GPOADMIN.AD_Domain objAdDomain, string gpoId)
        {
            // Counts the GPMC backups in the folder GlobalPath\<gpoId>; the criteria are empty, so
            // every backup there counts. A missing folder or any other failure is logged and
            // yields 0.
            IGPM objGPM = null;
            try
            {

                objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objAdDomain.DomainName, objAdDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMBackupDir objBackupDir = objGPM.GetBackupDir(objAdDomain.GlobalPath + "\\" + gpoId);
                GPMSearchCriteria objSearchCriteria = objGPM.CreateSearchCriteria();
                IGPMBackupCollection objBackups = objBackupDir.SearchBackups(objSearchCriteria);
                return objBackups.Count;
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return 0;
        }
        //Add GPO Comments
        public static string addGpoComments(GPOADMIN.AD_Domain objADDomain, string GpoId, string comments)
        {
            // Stores comments as the GPO's description through the Microsoft.GroupPolicy API
            // rather than GPMC; that API's collection is 0-based, unlike the 1-based GPMC
            // collections. Returns "Successfully Saved" even when no GPO has that id. A failure on
            // the assignment returns its message without logging; a failure before it is also
            // logged.
            try
            {
                GPDomain gpDomain = new GPDomain(objADDomain.DomainName);
                GPSearchCriteria searchCriteria = new GPSearchCriteria();
                searchCriteria.Add(SearchProperty.GpoId, SearchOperator.Equals, GpoId);
                GpoCollection objGpoCollection = gpDomain.SearchGpos(searchCriteria);

                if (objGpoCollection.Count > 0)
                {
                    try
                    {
                        objGpoCollection[0].Description = comments;
                    }
                    catch (Exception e)
                    {
                        return e.Message;
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }

            return "Successfully Saved";
        }
        //Get GPO Comments
        public static string getGPOComments(GPOADMIN.AD_Domain objADDomain, string GpoId)
        {
            // Reads back the description written by addGpoComments, returning "" when no GPO
            // matches or anything fails.
            try
            {
                GPDomain gpDomain = new GPDomain(objADDomain.DomainName);
                GPSearchCriteria searchCriteria = new GPSearchCriteria();
                searchCriteria.Add(SearchProperty.GpoId, SearchOperator.Equals, GpoId);
                GpoCollection objGpoCollection = gpDomain.SearchGpos(searchCriteria);

                if (objGpoCollection.Count > 0)
                {
                    try
                    {
                        return objGpoCollection[0].Description;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }

            return "";
        }

        //Create GPO 2 GPO
        public static Dictionary<string, string> createGPODuplicate(GPOADMIN.AD_Domain objADDomain, string idGpo, string gpoName)
        {
            // Creates a new GPO named gpoName that holds a copy of GPO idGpo's settings. After a
            // copy it returns {newId: owner}. If a GPO already has that display name it returns
            // {existingId: ""} and copies nothing. Any exception, whatever its cause, returns {"":
            // "Access Denied."}. null comes back when the new or the source GPO is not found by
            // id, for example when createGPO returned an error message instead of an id.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {

                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opEquals, gpoName);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                if (collection.Count < 1)
                {
                    // createGPO returns the new id or, on failure, the exception message; in the
                    // failure case the id search below simply finds nothing.
                    string result = createGPO(objADDomain, gpoName);
                    searchCriteria = objGPM.CreateSearchCriteria();
                    searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, result);
                    collection = objDomain.SearchGPOs(searchCriteria);

                    if (collection.Count >= 1)
                    {
                        IGPMGPO targetGpo = (IGPMGPO)collection[1];
                        //Build criteria for searching source gpo
                        searchCriteria = objGPM.CreateSearchCriteria();
                        searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, idGpo);
                        collection = objDomain.SearchGPOs(searchCriteria);
                        if (collection.Count >= 1)
                        {
                            IGPMGPO sourceGpo = (IGPMGPO)collection[1];


                            object objProgress = null;
                            object objCancel = null;
                            // The source is backed up to the application base directory and
                            // imported from there into the target. The temporary backup is then
                            // deleted, and a failed delete is ignored.
                            IGPMResult rslt = sourceGpo.Backup(AppDomain.CurrentDomain.BaseDirectory, "", ref objProgress, ref objCancel);
                            IGPMBackup backup = (IGPMBackup)rslt.Result;
                            ImportGpoSettings(targetGpo.ID, backup.ID, objADDomain, AppDomain.CurrentDomain.BaseDirectory);
                            try
                            {
                                backup.Delete();
                            }
                            catch (Exception)
                            {
                            }

                            // The returned owner is read from the target's security descriptor
                            // after the import.
                            SecurityDescriptor sd = (SecurityDescriptor)targetGpo.GetSecurityDescriptor(1);
                            dict.Add(targetGpo.ID, sd.Owner);
                            try
                            {
                                // DomainControllersDL.Replicate is called with "CREATEGPO"; its
                                // failure does not change the result.
                                DomainControllersDL.Replicate("CREATEGPO");
                            }
                            catch (Exception)
                            {
                            }

                            return dict;
                        }
                    }
                }
                else
                {
                    //GPO Name Already Exists
                    IGPMGPO targetGpo = (IGPMGPO)collection[1];
                    // An empty owner value marks the name-exists case for the caller.
                    dict.Add(targetGpo.ID, "");
                    return dict;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                dict.Add("", "Access Denied.");
                return dict;
            }
            return null;
        }
        //GPO Methods
        public static string createGPO(GPOADMIN.AD_Domain objADDomain, string gpoName)
        {
            IGPM objGPM;
            IGPMConstants constants;
            try
            {
                // Creates an empty GPO named gpoName, pauses the thread for 4000 ms, and grants
                // edit-security-and-delete rights to the executors group from GPO_WF_GROUP_NAMES
                // and to "Administrator". It then returns the new id. The permission call's result
                // is ignored, so a failed grant still returns the id. An exception before that
                // point returns its message in place of the id.
                objGPM = new GPMClass();
                constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);

                IGPMGPO newGPO = objDomain.CreateGPO();
                newGPO.DisplayName = gpoName;
                // The pause sits between naming the GPO and the permission step, which looks the
                // new GPO up by id through a separate session.
                System.Threading.Thread.Sleep(4000);

                List<GPOPermissionsConstants> lstPermission = new List<GPOPermissionsConstants>();
                lstPermission.Add(new GPOPermissionsConstants(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString(), "permGPOEditSecurityAndDelete", false));
                lstPermission.Add(new GPOPermissionsConstants("Administrator", "permGPOEditSecurityAndDelete", false));
                // addGPOPermission first removes existing entries for these trustee names and then
                // adds the listed entries.
                addGPOPermission(objADDomain, newGPO.ID, lstPermission);
                return newGPO.ID;
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            finally
            {
                objGPM = null;
                constants = null;
            }

        }

        public static string getGpoIdByName(GPOADMIN.AD_Domain objADDomain, string gpoName)
        {
            try
            {
                // Matches the display name exactly; when several GPOs share a name, the first one
                // GPMC returns wins. Returns "" when none matches or the search fails, in which
                // case the failure is logged.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opEquals, gpoName);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    return gpo.ID;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }

            return "";
        }

        public static string getGpoNameById(GPOADMIN.AD_Domain objADDomain, string gpoId)
        {
            try
            {
                // Returns the display name, "Not Found" when no GPO has the id, or the exception
                // message. searchGPOLinksOU calls it once for each row it adds.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, gpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    return gpo.DisplayName;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }

            return "Not Found";
        }

        public static string getGpoCheckOutOwner(GPOADMIN.AD_Domain objADDomain, string gpoName)
        {
            try
            {
                // Returns the owner from the security descriptor of the GPO whose display name
                // equals gpoName exactly, "" when there is none, or the exception message.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opEquals, gpoName);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    SecurityDescriptor sd = (SecurityDescriptor)gpo.GetSecurityDescriptor(1);
                    return sd.Owner;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }

            return "";
        }

        //search GPOLinks
        public static void searchGPOLinksOU(GPOADMIN.AD_Domain objADDomain, string ouPath, DataTable dtGpoLinks)
        {
            try
            {
                // Fills dtGpoLinks with the links of the container at ouPath; the table must have
                // GpoId, Gpo Name, OUPath, Container, Enabled and Enforced columns. It gets there
                // indirectly, visiting every GPO, every container that links it, and every link in
                // that container. Only containers whose path equals ouPath, ignoring case, are
                // kept. This costs one SOM search per GPO, plus one name lookup in its own session
                // per added row. Failures on a link are dropped; other failures are logged.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    // As in searchUnlinkedGpos, a fresh criteria object keeps only this GPO's
                    // condition.
                    searchCriteria = objGPM.CreateSearchCriteria();
                    searchCriteria.Add(GPMSearchProperty.somLinks, GPMSearchOperation.opContains, item);
                    IGPMSOMCollection somCollection = objDomain.SearchSOMs(searchCriteria);
                    foreach (IGPMSOM som in somCollection)
                    {
                        IGPMGPOLinksCollection links = som.GetGPOLinks();
                        foreach (IGPMGPOLink link in links)
                        {
                            try
                            {
                                // The GpoId and OUPath pair is the key. A link already present in
                                // the table is not added again, even though each SOM is visited
                                // once per linked GPO. Only links of the container at ouPath are added.
                                DataRow[] drExisting = dtGpoLinks.Select("GpoId='" + link.GPOID + "' AND OUPath='" + som.Path + "'");
                                if (drExisting != null && drExisting.Length == 0 && string.Equals(som.Path, ouPath, StringComparison.OrdinalIgnoreCase))
                                {
                                    DataRow dRow = dtGpoLinks.NewRow();
                                    dRow["GpoId"] = link.GPOID;
                                    dRow["Gpo Name"] = getGpoNameById(objADDomain, link.GPOID);
                                    dRow["OUPath"] = som.Path;
                                    dRow["Container"] = som.Name;
                                    dRow["Enabled"] = link.Enabled;
                                    dRow["Enforced"] = link.Enforced;
                                    dtGpoLinks.Rows.Add(dRow);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
        }

        public static void searchGPOLinks(GPOADMIN.AD_Domain objADDomain, DataTable dtGpoLinks, string GPOID)
        {
            try
            {
                // Adds one row to dtGpoLinks for each link of GPO GPOID, holding the container's
                // path and name and the link's Enabled and Enforced flags. The table must have the
                // GPO_LINKS columns its callers build. The method finds the GPO by id, then the
                // containers linking it, then walks each container's links. Rows are only
                // appended, so a reused table accumulates them.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GPOID);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    searchCriteria = objGPM.CreateSearchCriteria();
                    searchCriteria.Add(GPMSearchProperty.somLinks, GPMSearchOperation.opContains, item);
                    IGPMSOMCollection somCollection = objDomain.SearchSOMs(searchCriteria);
                    foreach (IGPMSOM som in somCollection)
                    {
                        IGPMGPOLinksCollection links = som.GetGPOLinks();
                        foreach (IGPMGPOLink link in links)
                        {
                            try
                            {
                                // A container lists links for every GPO linked to it, so only
                                // links for GPOID are kept. The comparison is upper-cased, so a
                                // lower-case GPOID still matches.
                                if (link.GPOID.ToUpper() == GPOID.ToUpper())
                                {
                                    DataRow dRow = dtGpoLinks.NewRow();
                                    dRow["Path"] = som.Path;
                                    dRow["Location"] = som.Name;
                                    dRow["Enabled"] = link.Enabled;
                                    dRow["Enforced"] = link.Enforced;
                                    dtGpoLinks.Rows.Add(dRow);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
        }
        public static string LinkGPOs(GPOADMIN.AD_Domain objADDomain, List<string> lstOus, string gpoId)
        {
            string errRes = "";
            try
            {
                // Links GPO gpoId to each container path in lstOus, appending the link at the end
                // of the container's link order (position -1). A container that already has a link
                // whose GPOID equals gpoId as written is skipped. Failures per path are joined
                // into the returned string with no separator. "" means every path was linked or
                // skipped, or that no GPO matched.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                if (collection.Count >= 1)
                {
                    try
                    {
                        foreach (string item in lstOus)
                        {
                            try
                            {
                                // Cast to the concrete GPMGPO class for CreateGPOLink below.
                                GPMGPO gpo = (GPMGPO)collection[1];
                                IGPMSOM som = objDomain.GetSOM(item);
                                IGPMGPOLinksCollection links = som.GetGPOLinks();
                                bool isLinked = false;
                                foreach (IGPMGPOLink link in links)
                                {
                                    if (link.GPOID == gpoId)
                                    {
                                        isLinked = true;
                                        break;
                                    }
                                }
                                if (isLinked)
                                    continue;
                                som.CreateGPOLink(-1, gpo);
                            }
                            catch (Exception r)
                            {
                                errRes += r.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError.Publish(ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return errRes;
        }


        public static string UNLinkGPOs(GPOADMIN.AD_Domain objADDomain, List<string> lstOus, string gpoId)
        {
            string errRes = "";
            try
            {
                // Removes every link to GPO gpoId from each container path in lstOus, matching ids
                // regardless of case; other GPOs' links are left alone. Failures per path are
                // joined into the returned string. "" is returned when none failed or no GPO
                // matched.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                if (collection.Count >= 1)
                {
                    try
                    {
                        foreach (string item in lstOus)
                        {
                            try
                            {
                                IGPMGPO gpo = (IGPMGPO)collection[1];
                                IGPMSOM som = objDomain.GetSOM(item);
                                IGPMGPOLinksCollection links = som.GetGPOLinks();

                                foreach (IGPMGPOLink link in links)
                                {
                                    if (link.GPOID.ToUpper() == gpoId.ToUpper())
                                    {
                                        link.Delete();
                                    }
                                }
                            }
                            catch (Exception r)
                            {
                                errRes += r.Message;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError.Publish(ex.Message);
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return errRes;
        }

        //operation on GPO Links
        public static string GPOLinkOperation(GPOADMIN.AD_Domain objADDomain, string ouPath, string gpoId, bool? enforced, bool? enable)
        {
            try
            {
                // Changes the Enforced and Enabled flags of the GPO's link at ouPath; a null
                // argument leaves that flag as it is, so enforced true with enable null sets
                // Enforced only. A failure while changing the link returns its message. A failure
                // before that is logged, and "" is returned, just as for success or a missing GPO.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                if (collection.Count >= 1)
                {
                    try
                    {
                        IGPMGPO gpo = (IGPMGPO)collection[1];
                        IGPMSOM som = objDomain.GetSOM(ouPath);
                        IGPMGPOLinksCollection links = som.GetGPOLinks();
                        foreach (IGPMGPOLink link in links)
                        {
                            if (link.GPOID.ToUpper() == gpoId.ToUpper())
                            {
                                if (enforced != null)
                                {
                                    link.Enforced = Convert.ToBoolean(enforced);
                                }
                                if (enable != null)
                                {
                                    link.Enabled = Convert.ToBoolean(enable);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        return e.Message;
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return "";
        }
        //Get GPO BY SELECTED STATUS
        public static DataTable getGposByStatus(GPOADMIN.AD_Domain objADDomain, DataTable dtGpos, AppConstants.GPO_STATUS gpoStatus)
        {
            try
            {
                // Deletes from dtGpos the row of every GPO whose enabled pair differs from
                // gpoStatus, leaving only the GPOs in that state.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);
                foreach (IGPMGPO item in gpoCollection)
                {
                    // Rows of GPOs whose computer or user side differs from gpoStatus are removed.
                    if (item.IsComputerEnabled() != (gpoStatus == AppConstants.GPO_STATUS.All_Enable || gpoStatus == AppConstants.GPO_STATUS.Computer_Config_Settings_Enable)
                        || item.IsUserEnabled() != (gpoStatus == AppConstants.GPO_STATUS.All_Enable || gpoStatus == AppConstants.GPO_STATUS.User_Config_Settings_Enable))
                    {
                        try
                        {
                            // Example: Computer_Config_Settings_Enable expects computer on and
                            // user off, so a GPO with both sides on fails the user test and its
                            // row is deleted. Delete only marks an accepted row as Deleted until
                            // AcceptChanges, unlike the Rows.Remove the other filters use. A GPO
                            // with no row makes [0] throw, which is ignored.
                            dtGpos.Select("GPO_ID='" + item.ID + "'")[0].Delete();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }

            return dtGpos;
        }
        //Get All GPO STATUS
        public static DataTable getAllGposStatus(GPOADMIN.AD_Domain objADDomain, DataTable dtGpos)
        {
            try
            {
                // Appends one row per GPO to dtGpos with Gpo_ID, DisplayName and a Status of "1"
                // when either side is enabled or "0" when both are disabled. A failure stops the
                // scan and is logged.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);

                foreach (IGPMGPO item in gpoCollection)
                {
                    if (item.IsComputerEnabled() || item.IsUserEnabled())
                    {
                        DataRow dr = dtGpos.NewRow();
                        dr["Gpo_ID"] = item.ID;
                        dr["DisplayName"] = item.DisplayName;
                        dr["Status"] = "1";
                        dtGpos.Rows.Add(dr);
                    }
                    else
                    {
                        DataRow dr = dtGpos.NewRow();
                        dr["Gpo_ID"] = item.ID;
                        dr["DisplayName"] = item.DisplayName;
                        dr["Status"] = "0";
                        dtGpos.Rows.Add(dr);
                    }
                }

            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }

            return dtGpos;
        }

        // To check the GPO WMI FILTER
        public static string getGpoWmiFilter(GPOADMIN.AD_Domain objADDomain, string gpoID)
        {
            // Returns the name of the WMI filter linked to the GPO, or "" when no GPO has that id.
            // Nothing is caught here, so binding, search and filter failures reach the caller.
            IGPM objGPM = new GPMClass();
            IGPMConstants constants = objGPM.GetConstants();
            IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
            GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
            searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, gpoID);
            IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
            if (collection.Count >= 1)
            {
                IGPMGPO gpo = (IGPMGPO)collection[1];
                return gpo.GetWMIFilter().Name;
            }
            return "";
        }

        public static string setGpoWmiFilter(GPOADMIN.AD_Domain objADDomain, string gpoID, string wmiId)
        {
            // Sets or clears the GPO's WMI filter by writing its directory container directly with
            // the domain's stored credentials, instead of going through GPMC. Every group policy
            // container under EntryPath is fetched and its name compared to gpoID, ignoring case.
            // Returns "Applied successfully", "Error" when no container matches, or the exception
            // message.
            DirectoryEntry entry = null;
            try
            {
                DirectorySearcher mysearcher;
                entry = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password);
                mysearcher = new DirectorySearcher(entry);
                mysearcher.Filter = "(objectClass=GROUPPOLICYCONTAINER)";
                SearchResultCollection results = mysearcher.FindAll();
                foreach (SearchResult subItem in results)
                {
                    DirectoryEntry childEntry = subItem.GetDirectoryEntry();
                    if (childEntry.Properties["name"].Value.ToString().ToUpper() == gpoID.ToUpper())
                    {
                        // A wmiId of "none", in any letter case, clears the filter instead of
                        // setting it.
                        if (wmiId.ToLower() != "none")
                        {
                            // The value is built as "[" + domain + ";" + wmiId + ";0]", so domain
                            // D and wmiId W give "[D;W;0]".
                            childEntry.Properties["gpcwqlfilter"].Value = "[" + objADDomain.DomainName + ";" + wmiId + ";0]";
                        }
                        else
                        {
                            childEntry.Properties["gpcwqlfilter"].Value = null;
                        }
                        // Nothing reaches the directory until CommitChanges, and the first
                        // matching container ends the search.
                        childEntry.CommitChanges();
                        return "Applied successfully";
                    }
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                entry.Close();
                entry.Dispose();
            }
            return "Error";
        }

        public static KeyValuePair<int, int> GPOSysVolVersions(GPOADMIN.AD_Domain objADDomain, string GpoId)
        {
            try
            {
                // Returns the GPO's directory (DS) version numbers, with user as Key and computer
                // as Value; SYSVOL numbers are not read. (-1, -1) means no GPO has that id or the
                // lookup failed.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria SearchCriteria = objGPM.CreateSearchCriteria();
                SearchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(SearchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    return new KeyValuePair<int, int>(gpo.UserDSVersionNumber, gpo.ComputerDSVersionNumber);
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
            return new KeyValuePair<int, int>(-1, -1);
        }

        public static Dictionary<string, string> getSecurityFilterToGPO(string gpoId, GPOADMIN.AD_Domain objADDomain)
        {
            Dictionary<string, string> lstPermission = new Dictionary<string, string>();
            try
            {
                // Lists the security filter of GPO gpoId as a map from SID to display name,
                // covering every trustee that holds permGPOApply. The GPO is fetched directly by
                // id rather than searched for. A SID seen twice makes Add throw; the catch logs it
                // and the entries gathered so far are returned.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMGPO objGPO = objDomain.GetGPO(gpoId);
                IGPMSecurityInfo objSecInfo = objGPO.GetSecurityInfo();


                foreach (IGPMPermission perm in objSecInfo)
                {
                    if (perm.Permission == GPMPermissionType.permGPOApply)
                    {
                        lstPermission.Add(perm.Trustee.TrusteeSid, perm.Trustee.TrusteeName);
                    }
                }


            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            return lstPermission;
        }

        public static string removeSecurityFilterToGPO(string gpoId, GPOADMIN.AD_Domain objADDomain, string filterID)
        {
            try
            {
                // Removes from GPO gpoId the apply permission whose trustee SID equals filterID
                // exactly, writes the security info back, and stops at the first match. Returns
                // "Successfully Removed" even when no SID matches; an exception returns its
                // message.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMGPO objGPO = objDomain.GetGPO(gpoId);
                GPMSecurityInfo objSecInfo = objGPO.GetSecurityInfo();
                foreach (GPMPermission permission in objSecInfo)
                {
                    if (permission.Permission == GPMPermissionType.permGPOApply)
                    {
                        if (filterID == permission.Trustee.TrusteeSid)
                        {
                            objSecInfo.Remove(permission);
                            objGPO.SetSecurityInfo(objSecInfo);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return "Successfully Removed";
        }

        public static string setSecurityFilterToGPO(string gpoId, GPOADMIN.AD_Domain objADDomain, Dictionary<string, string> lstObjects)
        {
            try
            {
                // Adds an apply permission to GPO gpoId for each object in lstObjects. Only the
                // values, which are LDAP paths, are used; the keys are not read. All the
                // permissions are written by the single SetSecurityInfo after the loop. An entry
                // whose path does not bind or lacks objectSID is skipped silently, and the others
                // are still written.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);

                IGPMGPO objGPO = objDomain.GetGPO(gpoId);
                GPMSecurityInfo objSecInfo = objGPO.GetSecurityInfo();


                foreach (KeyValuePair<string, string> item in lstObjects)
                {
                    try
                    {
                        // Each value is an LDAP path. CreatePermission takes the object's SID as the
                        // trustee; a domain SID cannot be translated to an account name here.
                        DirectoryEntry ent = new DirectoryEntry(item.Value, objADDomain.UserName, objADDomain.Password);
                        // The objectSID bytes are turned into the S-1-... string form that
                        // CreatePermission takes as trustee.
                        string sid = new SecurityIdentifier((byte[])ent.Properties["objectSID"].Value, 0).Value;
                        GPMPermission objPerm = objGPM.CreatePermission(sid, GPMPermissionType.permGPOApply, false);
                        objSecInfo.Add(objPerm);
                        ent.Close();
                        ent.Dispose();
                    }
                    catch (Exception)
                    {
                    }

                }

                objGPO.SetSecurityInfo(objSecInfo);

            }
            catch (Exception e)
            {
                return e.Message;
            }

            return "Successfully Added";
        }

        //Get GPO String STaus
        public static string getGPOStringStatus(GPMGPO gPMGPO)
        {
            // Turns the two enabled flags into display text that names the side that is off. User
            // on with computer off gives "Computer Configuration Settings Disabled"; user off with
            // computer on gives "User Configuration Settings Disabled". The branches cover all
            // four pairs, so "" comes back only after a logged exception.
            try
            {
                bool UserEnabled = gPMGPO.IsUserEnabled();
                bool ComputerEnabled = gPMGPO.IsComputerEnabled();

                if (!UserEnabled && !ComputerEnabled)
                {
                    return "All Settings Disabled";
                }
                else if (!UserEnabled)
                {
                    if (ComputerEnabled)
                    {
                        return "User Configuration Settings Disabled";
                    }
                }
                else if (UserEnabled && !ComputerEnabled)
                {
                    return "Computer Configuration Settings Disabled";
                }
                else if (UserEnabled)
                {
                    if (ComputerEnabled)
                    {
                        return "Enabled";
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
            return "";
        }

        //Get GPO Status
        public static bool getGPOStatus(GPOADMIN.AD_Domain objADDomain, string GpoId)
        {
            try
            {
                // Returns false only when the GPO is found with both sides disabled; a missing GPO
                // or a failed lookup (which is logged) returns true.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                if (collection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)collection[1];
                    if (!gpo.IsUserEnabled() && !gpo.IsComputerEnabled())
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
            return true;
        }

        public static DataTable getDuplicateNamedGPOS(GPOADMIN.AD_Domain objADDomain, DataTable dt_GPO)
        {
            // Returns a table with dt_GPO's columns holding every row whose Gpo Name matches
            // another row's, ignoring case; Copy then Clear keeps the schema but drops the rows.
            // Example: names A, a and B give the rows A and a. Every row rescans the whole table,
            // so the work grows with the square of the row count. A null Gpo Name throws; since
            // rows are copied only after the scan, the result is then empty.
            DataTable dt = dt_GPO.Copy();
            dt.Clear();
            try
            {
                ArrayList arrDup = new ArrayList();
                foreach (DataRow drow in dt_GPO.Rows)
                {
                    DataTable dup = dt_GPO.AsEnumerable().Where(dr => dr.Field<String>("Gpo Name").ToUpper().Equals(drow["Gpo Name"].ToString().ToUpper())).CopyToDataTable();

                    if (dup.Rows.Count > 1)
                    {
                        arrDup.Add(drow);
                    }
                }
                foreach (DataRow dr in arrDup)
                {
                    // ItemArray copies the values into a new row, since a DataRow cannot belong to
                    // two tables.
                    dt.Rows.Add(dr.ItemArray);
                }

            }
            catch (Exception)
            {

            }

            return dt;
        }

        //search did not have any security filter specified
        public static DataTable getNoSecurityFilterGPOS(GPOADMIN.AD_Domain objADDomain, DataTable dt_GPO)
        {
            // Filters dt_GPO in place down to GPOs with no security filter, removing every row of
            // any GPO that holds at least one apply permission. The scan of each GPO stops at its
            // first apply permission. There is no per-GPO try, so one failure ends the scan, is
            // logged, and leaves the remaining GPOs' rows in the table.
            IGPM objGPM = new GPMClass();
            IGPMSecurityInfo objSecInfo = null;
            try
            {
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();

                IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);

                foreach (IGPMGPO item in collection)
                {
                    objSecInfo = item.GetSecurityInfo();
                    foreach (IGPMPermission permission in objSecInfo)
                    {
                        if (permission.Permission == GPMPermissionType.permGPOApply)
                        {
                            // All rows with this id are removed, unlike the first-row-only removal
                            // in searchUnlinkedGpos.
                            DataRow[] drRemovingItem = dt_GPO.Select("GPO_ID='" + item.ID + "'");
                            foreach (DataRow row in drRemovingItem)
                            {
                                dt_GPO.Rows.Remove(row);
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
            }
            finally
            {
                objGPM = null;
            }
            return dt_GPO;
        }
        public static DataTable getOrphanedGPOS(GPOADMIN.AD_Domain objADDomain, DataTable dtGPOS)
        {
            // Appends a row for each SYSVOL policy folder that has no policy container in the
            // directory, with ID set to the folder name and PATH set to the full folder path.
            // dtGPOS must have those two columns. deleteOrphanedGPOS deletes a folder given such a
            // path.
            try
            {
                // The policy folders are listed from the domain's SYSVOL share, so a folder here
                // has no matching container in the directory when it is counted as orphaned below.
                // Only folders named like a GPO id ({...}) are policy folders; others, such as the
                // central store PolicyDefinitions, are not listed.
                string sysVol = @"\\" + objADDomain.DomainName + @"\SysVol\" + objADDomain.DomainName + @"\Policies";
                string[] dirs = System.IO.Directory.GetDirectories(sysVol, "{*}");
                foreach (string dir in dirs)
                {
                    // The folder name becomes the CN under CN=Policies,CN=System, bound on
                    // DomainController with the stored credentials.
                    DirectoryEntry entry = new DirectoryEntry("LDAP://" + objADDomain.DomainController
                        + "/CN="
                        + Path.GetFileName(dir)
                        + ",CN=Policies,CN=System,"
                        + General.buildDCPath(objADDomain.DomainName), objADDomain.UserName, objADDomain.Password);
                    try
                    {
                        // Reading Name forces the directory entry to bind. Only "no such object"
                        // means no policy container exists for this folder, and the catch records
                        // the folder as orphaned; any other bind failure ends the listing.
                        string name = entry.Name;
                    }
                    catch (DirectoryServicesCOMException e) when (e.ErrorCode == unchecked((int)0x80072030))
                    {
                        DataRow dr = dtGPOS.NewRow();
                        dr["ID"] = Path.GetFileName(dir);
                        dr["PATH"] = dir;
                        dtGPOS.Rows.Add(dr);
                    }

                    // An exception other than the one caught above escapes before Close and
                    // Dispose, and the outer catch then returns the rows found so far.
                    entry.Close();
                    entry.Dispose();
                }
                return dtGPOS;
            }
            catch (Exception)
            {
            }
            return dtGPOS;
        }

        public static string deleteOrphanedGPOS(string path)
        {
            // Deletes the folder at path and everything under it, returning "Deleted Successfully"
            // or the exception message.
            try
            {
                System.IO.Directory.Delete(path, true);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "Deleted Successfully";
        }
        //Download GPO report
        public static string downloadGPOReport(GPOADMIN.AD_Domain objADDomain, string bkpLoc)
        {
            // Writes an HTML report for every GPO except Copy_of_ working copies into bkpLoc +
            // ReportsFolderName, creating that folder first. The two strings are joined as they
            // are, so one of them must supply the separator. Files are named after the display
            // name, so GPOs sharing a name overwrite one file but are both counted. Returns null
            // on a failure outside the loop.
            string response = string.Empty;
            string results = string.Empty;
            int successCount = 0;
            int totalCount = 0;
            try
            {
                if (!Directory.Exists(bkpLoc + AppConstants.ReportsFolderName))
                {
                    Directory.CreateDirectory(bkpLoc + AppConstants.ReportsFolderName);
                }
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);
                foreach (IGPMGPO item in gpoCollection)
                {
                    try
                    {
                        if (!item.DisplayName.Contains(AppConstants.commons.Copy_of_.ToString()))
                        {
                            // totalCount rises before the report call, so a report that throws
                            // counts as missed. Example: 12 attempted with 2 failing give "10
                            // Reports are saved successfully.", a blank line, then "2 Reports are
                            // missed out."
                            totalCount++;
                            item.GenerateReportToFile(GPMReportType.repHTML, bkpLoc + AppConstants.ReportsFolderName +
                                @"\" + item.DisplayName + ".html");
                            successCount++;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                if ((totalCount - successCount) > 0)
                {
                    results = Convert.ToString(totalCount - successCount) + " Reports are missed out.";
                }
                response = successCount + " Reports are saved successfully. \n\n" + results;
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
                return null;
            }
            return response;
        }

        public static string downloadGPOReport(GPOADMIN.AD_Domain objADDomain, string GpoId, string bkpLoc, AppConstants.FileType fileType)
        {
            // Writes both an XML and an HTML report for GPO GpoId into the reports folder under
            // bkpLoc, named after its display name. Returns "Report Successfully Saved" even when
            // no GPO matches or generation fails. A failure before the loop, such as creating the
            // folder or binding the domain, yields null.
            string res = string.Empty;
            try
            {
                if (!Directory.Exists(bkpLoc + AppConstants.ReportsFolderName))
                {
                    Directory.CreateDirectory(bkpLoc + AppConstants.ReportsFolderName);
                }
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, GpoId);
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);
                foreach (IGPMGPO item in gpoCollection)
                {
                    try
                    {
                        // Each file is written in the report type its extension names.
                        item.GenerateReportToFile(GPMReportType.repXML, bkpLoc + AppConstants.ReportsFolderName +
                            @"\" + item.DisplayName + ".xml");

                        item.GenerateReportToFile(GPMReportType.repHTML, bkpLoc + AppConstants.ReportsFolderName +
                            @"\" + item.DisplayName + ".html");
                    }
                    catch (Exception)
                    {
                    }
                }
                res = "Report Successfully Saved";
            }
            catch (Exception e)
            {
                LogError.Publish(e.Message);
                return null;
            }
            return res;
        }

        //GPO PERMISSION
        public static DataTable getGPOPermissionInfo(GPOADMIN.AD_Domain objADDomain, string gpoid, DataTable dtPermission)
        {
            try
            {
                // Adds a row per permission entry of GPO gpoid, holding the trustee name, the
                // GPMPermissionType value and whether the entry is inherited. Rows that fail are
                // skipped. An outer failure is logged and the table is returned as filled so far.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, gpoid);
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);

                if (gpoCollection.Count >= 1)
                {
                    IGPMGPO item = (IGPMGPO)gpoCollection[1];
                    IGPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                    foreach (IGPMPermission permission in objSecInfo)
                    {
                        try
                        {
                            DataRow drPermission = dtPermission.NewRow();
                            drPermission["NAME"] = permission.Trustee.TrusteeName;
                            drPermission["PERMISSION"] = permission.Permission;
                            drPermission["INHERITED"] = permission.Inherited;
                            dtPermission.Rows.Add(drPermission);
                        }
                        catch (Exception)
                        {

                        }

                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
            return dtPermission;
        }
        //Copy GPOPERMISSION FROM 1 GPO TO OTHER

        public static void CopyGPOPermissionInfo(GPOADMIN.AD_Domain objADDomain, string gpoid, string copyGpoId)
        {
            try
            {
                // Copies GPO gpoid's whole permission set onto GPO copyGpoId, replacing the
                // target's set rather than merging into it. Nothing happens when either id matches
                // no GPO, and failures are logged.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, gpoid);
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);

                if (gpoCollection.Count >= 1)
                {
                    IGPMGPO item = (IGPMGPO)gpoCollection[1];
                    GPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                    //Apply Securiyt Info
                    searchCriteria = objGPM.CreateSearchCriteria();
                    searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, copyGpoId);
                    gpoCollection = objDomain.SearchGPOs(searchCriteria);
                    if (gpoCollection.Count >= 1)
                    {
                        IGPMGPO targetGPO = (IGPMGPO)gpoCollection[1];
                        targetGPO.SetSecurityInfo(objSecInfo);
                    }

                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }


        }

        //Removing GPO permission
        public static string removeGPOPermission(GPOADMIN.AD_Domain objADDomain, string gpoid, List<string> lstPermission)
        {
            try
            {
                // Removes from GPO gpoid every permission entry whose trustee name is in
                // lstPermission, using an exact, case-sensitive List.Contains. Entries that fail
                // to remove are skipped. Returns "" or the exception message.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, gpoid);
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);

                if (gpoCollection.Count >= 1)
                {
                    IGPMGPO item = (IGPMGPO)gpoCollection[1];
                    GPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                    foreach (GPMPermission permission in objSecInfo)
                    {
                        try
                        {
                            if (lstPermission.Contains(permission.Trustee.TrusteeName))
                            {
                                objSecInfo.Remove(permission);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The set is written once after the loop, so all the removals land in a single
                    // write.
                    item.SetSecurityInfo(objSecInfo);
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            return "";
        }

        public static string addGPOPermission(GPOADMIN.AD_Domain objADDomain, string gpoid, List<GPOPermissionsConstants> lstPermission)
        {
            try
            {
                // Replaces the listed trustees' permissions on GPO gpoid. Entries whose trustee
                // name matches any listed Name are removed first. Then one entry per item is
                // created from its Name, permission enum name (for example
                // "permGPOEditSecurityAndDelete") and Inherited flag. Everything is written in one
                // SetSecurityInfo. An item whose permission name does not parse is skipped after
                // its old entries were already removed.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                searchCriteria.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, gpoid);
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);


                if (gpoCollection.Count >= 1)
                {
                    IGPMGPO gpo = (IGPMGPO)gpoCollection[1];
                    GPMSecurityInfo objSecInfo = gpo.GetSecurityInfo();

                    foreach (GPMPermission perm in objSecInfo)
                    {
                        try
                        {
                            objGPM.CreateMigrationTable();
                            if (lstPermission.Any(obj => obj.Name == perm.Trustee.TrusteeName))
                            {
                                objSecInfo.Remove(perm);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                    foreach (GPOPermissionsConstants item in lstPermission)
                    {
                        try
                        {
                            GPMPermission objPerm = objGPM.CreatePermission(item.Name, (GPMPermissionType)Enum.Parse(typeof(GPMPermissionType), item.Permission), item.Inherited);
                            objSecInfo.Add(objPerm);
                        }
                        catch (Exception)
                        {

                        }

                    }

                    gpo.SetSecurityInfo(objSecInfo);
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            return "";
        }

        public static string grantGPOPermissionAll(GPOADMIN.AD_Domain objADDomain, string gpoid, List<GPOPermissionsConstants> lstPermission)
        {
            try
            {
                // Adds the listed permissions to every GPO except Copy_of_ working copies, without
                // removing existing entries. total counts the GPOs attempted and success counts
                // those whose write succeeded, so one failing write among ten gives "Permission
                // Applied on GPO'S 9/10". Entries that fail to create are skipped and do not
                // affect the count.
                int success = 0, total = 0;
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMGPOCollection gpoCollection = objDomain.SearchGPOs(searchCriteria);
                foreach (IGPMGPO gpo in gpoCollection)
                {
                    if (!gpo.DisplayName.Contains(AppConstants.commons.Copy_of_.ToString()) && !gpo.DisplayName.Contains(AppConstants.commons.Copy_of_.ToString()))
                    {
                        GPMSecurityInfo objSecInfo = gpo.GetSecurityInfo();
                        total++;
                        foreach (GPOPermissionsConstants item in lstPermission)
                        {
                            try
                            {
                                GPMPermission objPerm = objGPM.CreatePermission(item.Name, (GPMPermissionType)Enum.Parse(typeof(GPMPermissionType), item.Permission), item.Inherited);
                                objSecInfo.Add(objPerm);
                            }
                            catch (Exception)
                            {

                            }

                        }
                        try
                        {
                            gpo.SetSecurityInfo(objSecInfo);
                            success++;
                        }
                        catch (Exception)
                        { }

                    }
                }
                return "Permission Applied on GPO'S " + success + "/" + total;
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
        }

        //Domain Root Delegation Methods
        public static DataTable getGPODelegationInfo(GPOADMIN.AD_Domain objADDomain, DataTable dtPermission)
        {
            try
            {
                // Lists into dtPermission the permission entries on the SOM that GetSOM returns
                // for an empty path.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMSOM item = objDomain.GetSOM("");
                IGPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                foreach (IGPMPermission permission in objSecInfo)
                {
                    try
                    {
                        DataRow drPermission = dtPermission.NewRow();
                        drPermission["NAME"] = permission.Trustee.TrusteeName;
                        // Entries whose permission value is not a defined GPMPermissionType are
                        // dropped.
                        if (Enum.IsDefined(typeof(GPMPermissionType), permission.Permission))
                        {
                            drPermission["PERMISSION"] = permission.Permission;
                            drPermission["INHERITED"] = permission.Inherited;
                            dtPermission.Rows.Add(drPermission);
                        }

                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
            return dtPermission;
        }

        public static string setGPODelegation(GPOADMIN.AD_Domain objADDomain, List<GPOPermissionsConstants> lstPermission)
        {
            try
            {
                // Adds the listed permissions to the SOM returned for the empty path and writes
                // them all in one call. The loop has no inner try, so a permission name that does
                // not parse ends it; the catch logs and returns the message, and none of the
                // additions are written.
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMSOM item = objDomain.GetSOM("");
                GPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                foreach (GPOPermissionsConstants gpoPerm in lstPermission)
                {
                    GPMPermission objPerm = objGPM.CreatePermission(gpoPerm.Name, (GPMPermissionType)Enum.Parse(typeof(GPMPermissionType), gpoPerm.Permission), gpoPerm.Inherited);
                    objSecInfo.Add(objPerm);
                }
                item.SetSecurityInfo(objSecInfo);
            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            return "";
        }

        public static string removeGPODelegation(GPOADMIN.AD_Domain objADDomain, List<GPOPermissionsConstants> lstPermission)
        {
            try
            {
                // Removes entries on that SOM whose trustee name and permission both match a
                // listed item, and writes back only when something was removed. An item naming the
                // right trustee with a different permission removes nothing. A permission name
                // that does not parse throws, and the message is returned with nothing written.
                bool isModified = false;
                IGPM objGPM = new GPMClass();
                IGPMConstants constants = objGPM.GetConstants();
                IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                IGPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();
                IGPMSOM item = objDomain.GetSOM("");
                GPMSecurityInfo objSecInfo = item.GetSecurityInfo();

                foreach (GPMPermission perm in objSecInfo)
                {
                    if (lstPermission.Any(obj => obj.Name == perm.Trustee.TrusteeName
                                            && (GPMPermissionType)Enum.Parse(typeof(GPMPermissionType), obj.Permission) == perm.Permission))
                    {
                        objSecInfo.Remove(perm);
                        isModified = true;
                    }
                }

                if (isModified)
                    item.SetSecurityInfo(objSecInfo);

            }
            catch (Exception e)
            {
                LogError.Publish(e);
                return e.Message;
            }
            return "";
        }

        public static DataTable StringBasedSearch(GPOADMIN.AD_Domain objADDomain, DataTable dtGpos, string searchQuery)
        {
            // Returns the rows of dtGpos whose GPO's HTML report contains searchQuery, ignoring
            // case; the output has dtGpos's columns. Each row opens its own session and builds a
            // full report in memory, so the cost grows with the row count. The match runs over the
            // whole HTML text, markup included. A row whose lookup or report fails is skipped.
            DataTable outPut = dtGpos.Clone();
            string htmlReport = string.Empty;
            foreach (DataRow row in dtGpos.Rows)
            {
                try
                {
                    IGPM objGPM = new GPMClass();
                    IGPMConstants constants = objGPM.GetConstants();
                    IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, constants.UseAnyDC);
                    GPMSearchCriteria searchCriteria = objGPM.CreateSearchCriteria();

                    searchCriteria.Add(constants.SearchPropertyGPOID, constants.SearchOpEquals, row["GPO_ID"].ToString());
                    IGPMGPOCollection collection = objDomain.SearchGPOs(searchCriteria);
                    IGPMGPO gpo = (IGPMGPO)collection[1];

                    try
                    {
                        object objProgress = null;
                        object objCancel = null;
                        IGPMResult rslt = gpo.GenerateReport(GPMReportType.repHTML, ref objProgress, ref objCancel);
                        htmlReport = (string)rslt.Result;
                        if (!string.IsNullOrEmpty(htmlReport) && htmlReport.ToUpper().Contains(searchQuery.ToUpper()))
                        {
                            // ItemArray copies the values, since a DataRow cannot belong to two
                            // tables.
                            outPut.Rows.Add(row.ItemArray);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                catch (Exception)
                {
                }
            }
            return outPut;
        }

        //RSOP
        public static string GetRSOPData(GPOADMIN.AD_Domain objADDomain, RSOPObject rsopObj)
        {
            // Runs a Resultant Set of Policy query and returns its report as HTML text. Planning
            // mode simulates policy for the given computer and user, while logging mode reads the
            // policy that was applied. Nothing is caught here, so failures reach the caller.
            string result = string.Empty;
            IGPMConstants objConstants = null;
            IGPMRSOP objRSOP = null;
            IGPM objGPM = new GPMClass();
            objConstants = objGPM.GetConstants();
            IGPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, "", objConstants.UseAnyDC);


            // Non-empty names get the domain's first DNS label and a backslash in front, so
            // DomainName ab.cd with ComputerName PC1 gives ab\PC1. rsopObj is changed in place, so
            // passing the same object twice prefixes twice: ab\ab\PC1. Empty names stay empty and
            // select the no-computer or no-user handling below.
            rsopObj.ComputerName = string.IsNullOrEmpty(rsopObj.ComputerName) ? "" : objADDomain.DomainName.Split('.').FirstOrDefault() + "\\" + rsopObj.ComputerName;
            rsopObj.UserName = string.IsNullOrEmpty(rsopObj.UserName) ? "" : objADDomain.DomainName.Split('.').FirstOrDefault() + "\\" + rsopObj.UserName;
            if (rsopObj.Mode == RSOPObject.ModeEnum.PLANNING)
            {
                objRSOP = objGPM.GetRSOP(objConstants.RSOPModePlanning, "", 0);

                // With no computer, the planning flags start as the no-computer flag; otherwise
                // the named computer and, below, its ComputerSOM container are planned for.
                if (rsopObj.ComputerName == "")
                    objRSOP.PlanningFlags = objConstants.RsopLoggingNoComputer;
                else
                    objRSOP.PlanningComputer = rsopObj.ComputerName;
                if (rsopObj.UserName != "")
                    objRSOP.PlanningUser = rsopObj.UserName;
                if (rsopObj.ComputerName != "")
                    objRSOP.PlanningComputerSOM = rsopObj.ComputerSOM;

                // Planning runs on objADDomain.DomainController, not on a chosen DC.
                objRSOP.PlanningDomainController = objADDomain.DomainController;
                // Added to any flag set above, including the no-computer flag.
                objRSOP.PlanningFlags |= 131072;
                // The query results are created first, and the report below is built from them.
                objRSOP.CreateQueryResults();
                object objProgress = null;
                object objCancel = null;
                IGPMResult rslt = objRSOP.GenerateReport(GPMReportType.repHTML, ref objProgress, ref objCancel);
                // The report is generated in memory, so Result holds the HTML text itself.
                result = rslt.Result.ToString();

            }
            else
            {
                // In logging mode the named computer and user are queried as logged, and the
                // planning-only settings above do not apply.
                objRSOP = objGPM.GetRSOP(objConstants.RSOPModeLogging, "", 0);
                // When both names are empty, both the no-computer and the no-user flags are set.
                if (rsopObj.ComputerName == "")
                    objRSOP.LoggingFlags = objConstants.RsopLoggingNoComputer;
                else
                    objRSOP.LoggingComputer = rsopObj.ComputerName;

                if (rsopObj.UserName == "")
                    objRSOP.LoggingFlags |= objConstants.RsopLoggingNoUser;
                else
                    objRSOP.LoggingUser = rsopObj.UserName;

                objRSOP.CreateQueryResults();
                object objProgress = null;
                object objCancel = null;
                IGPMResult rslt = objRSOP.GenerateReport(GPMReportType.repHTML, ref objProgress, ref objCancel);
                result = rslt.Result.ToString();
            }

            return result;
        }

    }
}
