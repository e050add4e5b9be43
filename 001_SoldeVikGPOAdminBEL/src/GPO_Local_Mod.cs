/*
 * Queries a Group Policy backup directory and the live domain through the GPMC COM objects
 * (GPMGMTLib), returning the results as DataTables, report strings or status text. Each public
 * method builds its own GPM object and asks it for the domain. Where backups are involved, it also
 * opens the backup directory at the given path, then runs a search or fetches a backup by id, so
 * no state carries over between calls. The audited listing joins each backup row to a row of an
 * audit XML table through GetChangeSet, matching on the backup id. Four of the methods turn any
 * exception into a null result; the report method returns an empty string and the delete method
 * returns a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GPMGMTLib;
using System.Data;
using SoldeVik.GPOAdmin.Common;
namespace SoldeVik.GPOAdmin.BEL
{
    /// <summary>
    /// Carries the two audit fields copied from one matching audit row; GetChangeSet hands out an
    /// instance only when a row matched, and null otherwise.
    /// </summary>
    class CustomObject
    {
        public string Changeset { get; set; }
        public string ChangedBy { get; set; }
    }

    public class GPO_LOCAL_MOD
    {
        /// <summary>
        /// Lists the backups in mainbkpDirPath as one text row per backup. An empty gpoId adds no
        /// criterion, so every backup in the directory is listed; any other value, null included,
        /// is passed on as a GPO ID equality criterion. Null comes back instead of a table when any
        /// GPMC call throws, so callers must tell an empty table (no backups) apart from null
        /// (failure).
        /// </summary>
        public static DataTable ImportBackupGPO(AD_Domain objADDomain, string gpoId, string mainbkpDirPath)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Gpo Name", typeof(string));
            dt.Columns.Add("Time Stamp", typeof(string));
            dt.Columns.Add("Description", typeof(string));
            dt.Columns.Add("Domain", typeof(string));
            dt.Columns.Add("GPO ID", typeof(string));

            DataRow dr = null;
            GPM gpm = null;
            try
            {
                gpm = new GPM();
                GPMConstants gpmConstants = gpm.GetConstants();
                GPMDomain gpmDomain = gpm.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete,
                    gpmConstants.UseAnyDC);
                GPMBackupDir backupDir = gpm.GetBackupDir(mainbkpDirPath);

                GPMSearchCriteria gpmSearchCriteria = gpm.CreateSearchCriteria();
                if (gpoId != "")
                {
                    gpmSearchCriteria.Add(GPMSearchProperty.gpmSearchPropertyGPOID,
                                         GPMSearchOperation.gpmEquals, gpoId);
                }

                GPMBackupCollection gpmBackupsCollection = backupDir.SearchBackups(gpmSearchCriteria);
                foreach (GPMBackup gpmBackup in gpmBackupsCollection)
                {
                    dr = dt.NewRow();
                    dr["ID"] = gpmBackup.ID;
                    dr["Gpo Name"] = gpmBackup.GPODisplayName;
                    // Timestamp is stored through ToString, so it follows the current culture's
                    // date format and the column sorts as text, not by date.
                    dr["Time Stamp"] = gpmBackup.Timestamp.ToString();
                    dr["Description"] = gpmBackup.Comment;
                    dr["Domain"] = gpmBackup.GPODomain;
                    dr["GPO ID"] = gpmBackup.GPOID;
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception e)
            {
                return null;
            }
            finally
            {
                gpm = null;
            }
        }

        /// <summary>
        /// Same backup search as ImportBackupGPO with a different column set, plus Change Summary
        /// and Changed By taken from the audit file. The audit table starts as the empty
        /// GPO_CHANGES_AUDIT schema, so when the file is missing every row keeps DBNull in those
        /// two cells.
        /// </summary>
        public static DataTable ImportBackupGPOWithAudit(AD_Domain objADDomain, string gpoId, string mainbkpDirPath)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Version");
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Time Stamp", typeof(string));
            dt.Columns.Add("Comments", typeof(string));
            dt.Columns.Add("Change Summary", typeof(string));
            dt.Columns.Add("Changed By", typeof(string));
            dt.Columns.Add("GPO ID", typeof(string));

            DataRow dr = null;
            DataTable dtAudit = Table_Schemas.GPO_CHANGES_AUDIT();
            // The path is GlobalPath and the constant joined by plain concatenation, with no
            // separator added between them.
            if (System.IO.File.Exists(objADDomain.GlobalPath + AppConstants.gpoAuditsettingsGlobal))
            {
                // This read runs before the try block, so an exception from it is not turned into
                // null and reaches the caller.
                dtAudit = XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.gpoAuditsettingsGlobal, dtAudit);
            }

            GPM gpm = null;
            try
            {
                gpm = new GPM();
                GPMConstants gpmConstants = gpm.GetConstants();
                GPMDomain gpmDomain = gpm.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete,
                    gpmConstants.UseAnyDC);
                GPMBackupDir backupDir = gpm.GetBackupDir(mainbkpDirPath);

                GPMSearchCriteria gpmSearchCriteria = gpm.CreateSearchCriteria();
                if (gpoId != "")
                {
                    gpmSearchCriteria.Add(GPMSearchProperty.gpmSearchPropertyGPOID,
                                         GPMSearchOperation.gpmEquals, gpoId);
                }

                GPMBackupCollection gpmBackupsCollection = backupDir.SearchBackups(gpmSearchCriteria);
                foreach (GPMBackup gpmBackup in gpmBackupsCollection)
                {
                    dr = dt.NewRow();
                    dr["ID"] = gpmBackup.ID;
                    dr["Time Stamp"] = gpmBackup.Timestamp.ToString();
                    dr["Comments"] = gpmBackup.Comment;
                    dr["GPO ID"] = gpmBackup.GPOID;

                    // One Select runs per backup; a backup with no audit row gets null here and
                    // its two audit cells stay DBNull.
                    CustomObject objCustom = GetChangeSet(gpmBackup.ID, dtAudit);
                    if (objCustom != null)
                    {
                        dr["Change Summary"] = objCustom.Changeset;
                        dr["Changed By"] = objCustom.ChangedBy;
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception e)
            {
                return null;
            }
            finally
            {
                gpm = null;
            }
        }

        /// <summary>
        /// Finds the audit row for one backup id with a DataTable.Select filter built as
        /// BACKUP_ID='&lt;id&gt;'; for id abc the filter is BACKUP_ID='abc'. When several rows
        /// match, the first row Select returns is used. Null comes back for a null or empty table,
        /// for no match, and for any exception raised during the lookup.
        /// </summary>
        private static CustomObject GetChangeSet(string backupId, DataTable dtAudit)
        {
            CustomObject objCustom = new CustomObject();
            try
            {
                if (dtAudit != null && dtAudit.Rows != null && dtAudit.Rows.Count > 0)
                {
                    DataRow[] drAudit = dtAudit.Select("BACKUP_ID='" + backupId + "'");
                    if (drAudit != null && drAudit.Length > 0)
                    {
                        // DBNull.ToString gives an empty string, so a matching row with blank
                        // fields still yields a non-null object with empty values.
                        objCustom.Changeset = drAudit[0]["CHANGE_SUMMARY"].ToString();
                        objCustom.ChangedBy = drAudit[0]["CHANGED_BY"].ToString();
                        return objCustom;
                    }
                }
            }
            catch (Exception ex) { }
            return null;
        }

        /// <summary>
        /// Adds a most-recent criterion to the optional GPO ID filter and returns the XML report of
        /// the first backup the search yields, as the GPMResult's Result converted to text. Null
        /// comes back when the search finds nothing or any call throws.
        /// </summary>
        public static string GetRecentBackupGPOXml(AD_Domain objADDomain, string gpoId, string mainbkpDirPath)
        {
            GPM gpm = null;
            try
            {
                gpm = new GPM();
                GPMConstants gpmConstants = gpm.GetConstants();
                GPMDomain gpmDomain = gpm.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete,
                    gpmConstants.UseAnyDC);
                GPMBackupDir backupDir = gpm.GetBackupDir(mainbkpDirPath);
                GPMSearchCriteria gpmSearchCriteria = gpm.CreateSearchCriteria();
                
                if (gpoId != "")
                {
                    gpmSearchCriteria.Add(GPMSearchProperty.gpmSearchPropertyGPOID,
                                         GPMSearchOperation.gpmEquals, gpoId);
                }
                gpmSearchCriteria.Add(GPMSearchProperty.gpmSearchPropertyBackupMostRecent,
                                        GPMSearchOperation.gpmEquals, true);

                GPMBackupCollection gpmBackupsCollection = backupDir.SearchBackups(gpmSearchCriteria);

                // Only the first item is ever read: the return inside the loop ends the method, so
                // a search with several matches reports just the first one.
                foreach (GPMBackup gpmBackup in gpmBackupsCollection)
                {

                    object constant = null;
                    object data = null;
                    GPMResult gpmResult = gpmBackup.GenerateReport(GPMReportType.gpmReportXML, ref constant, ref data);
                    return gpmResult.Result.ToString();
                }
            }
            catch (Exception e)
            {
                return null;
            }
            finally
            {
                gpm = null;
            }return null;
        }

        /// <summary>
        /// Reports on the live GPO in the domain, not on a backup. Unlike the backup methods, it
        /// adds the GPO ID criterion unconditionally. If building the report for one matched GPO
        /// throws, that GPO is skipped and the next is tried; null comes back when none succeeds or
        /// the setup calls throw.
        /// </summary>
        public static string GetADGPOxml(AD_Domain objADDomain, string gpoId)
        {
            GPM gpm;
            GPMConstants gpmConstants;
            GPMDomain gpmDomain;

            try
            {
                gpm = new GPM();
                gpmConstants = gpm.GetConstants();
                gpmDomain = gpm.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete,
                    gpmConstants.UseAnyDC);

                GPMSearchCriteria gpmSearchCriteria = gpm.CreateSearchCriteria();

                gpmSearchCriteria.Add(GPMSearchProperty.gpmSearchPropertyGPOID, GPMSearchOperation.gpmEquals, gpoId);

                GPMGPOCollection gpmGPOs = gpmDomain.SearchGPOs(gpmSearchCriteria);
                foreach (GPMGPO gpmGpo in gpmGPOs)
                {
                    try
                    {
                        object constant = null;
                        object data = null;
                        GPMResult gpmResult = gpmGpo.GenerateReport(GPMReportType.gpmReportXML, ref constant, ref data);
                        return gpmResult.Result.ToString();
                    }
                    catch (Exception e) { }
                }
            }
            catch (Exception e)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Produces an HTML report, not XML. On error it logs and
        /// returns an empty string rather than null.
        /// </summary>
        public static string GetBackupReport(string bkpGPOId, AD_Domain objADDomain,string bkpDirPath)
        {
            string htmlReport = string.Empty;
            try
            {
                GPM GPMObj = new GPM();
                GPMConstants gpmConstants = GPMObj.GetConstants();
                GPMDomain gpmDomain = GPMObj.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, gpmConstants.UseAnyDC);

                GPMBackupDir objBackupDir = GPMObj.GetBackupDir(bkpDirPath);
                object objTypeValue = null;
                object objResultData = null;
                // GetBackup takes a backup id, the value ImportBackupGPO puts in its ID column,
                // and looks it up in bkpDirPath.
                GPMResult gpmResult = objBackupDir.GetBackup(bkpGPOId).GenerateReport(GPMReportType.gpmReportHTML, ref objTypeValue, ref objResultData);
                // The direct cast expects the HTML report's Result to be a string; if it is not,
                // the cast throws and the catch leaves htmlReport empty.
                htmlReport = (string)gpmResult.Result;
            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex.Message);
            }
            return htmlReport;
        }

        /// <summary>
        /// Each id is deleted on its own, so a missing or failing id does not stop the others. The
        /// success text is returned only if every delete succeeded; otherwise the last failure's
        /// message, as for setup errors.
        /// </summary>
        public static string DeleteBackupGPO(List<string> lstGPOS, AD_Domain objADDomain, string bkpDirPath)
        {
            string lastError = string.Empty;
            try
            {
                GPM GPMObj = new GPM();
                GPMConstants gpmConstants = GPMObj.GetConstants();
                GPMDomain gpmDomain = GPMObj.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, gpmConstants.UseAnyDC);
                GPMBackupDir objBackupDir = GPMObj.GetBackupDir(bkpDirPath);
                // An empty list skips the loop, so lastError stays empty and the success text is
                // returned.
                for (int i = 0; i < lstGPOS.Count; i++)
                {
                    try
                    {
                        objBackupDir.GetBackup(lstGPOS[i]).Delete();
                    }
                    catch (Exception ex) { lastError = ex.Message; }
                }
                // With ids a, b and c where b and c fail, lastError ends as c's message, because
                // each failure overwrites the one before.
                return lastError == string.Empty ? "Deleted Successfully" : lastError;
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }
    }
}
