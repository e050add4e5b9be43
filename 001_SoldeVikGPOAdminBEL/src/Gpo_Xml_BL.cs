/*
 * Keeps per-GPO lock, cloak, check-out and scheduled-backup records in XML files. Most writers
 * follow one pattern: build an empty schema, load the existing file into it, update the first row
 * whose GPO_ID matches or append a new one, then write the whole file back. Lock and check-out
 * records share the global app-settings file in different tables, cloak records have their own
 * file, and backups go to a local settings file. The lock, cloak and status methods return an
 * empty string on success and the exception message on failure.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin.BEL
{
    public class Gpo_Xml_BL
    {
        public static string lockGPO(string _xmlPath, string GpoId, AppConstants.GPO_LOCK lockStatus, string changedby)
        {
            try
            {
                // The path argument is a folder prefix; the file name is appended here, so callers
                // pass the location, not the file.
                _xmlPath += AppConstants.gpoAppsettingsGlobal;
                DataSet dsNew = Table_Schemas.GPO_APP_SETTINGS("1");//global table
                // The file is merged only when it exists, so the first lock call writes a file
                // that holds just the schema plus this row.
                if (File.Exists(_xmlPath))
                {
                    DataSet dsExisting = XmlHelper.ReadXml(_xmlPath);                    
                    dsNew.Merge(dsExisting);
                }
                DataRow[] rows = null;
                // On an empty table rows stays null, which sends the call to the insert branch
                // below.
                if (dsNew.Tables["GPO_LOCK_SETTINGS"].Rows != null && dsNew.Tables["GPO_LOCK_SETTINGS"].Rows.Count > 0)
                {
                    rows = dsNew.Tables["GPO_LOCK_SETTINGS"].Select("GPO_ID='" + GpoId + "'");
                }
                if (rows != null && rows.Length > 0)
                {
                    // Only the first matching row is updated; any further rows with the same
                    // GPO_ID keep their old values.
                    dsNew.Tables["GPO_LOCK_SETTINGS"].Select("GPO_ID='" + GpoId + "'")[0]["Locked"] = lockStatus;
                    dsNew.Tables["GPO_LOCK_SETTINGS"].Select("GPO_ID='" + GpoId + "'")[0]["LockedBy"] = changedby;
                }
                else
                {

                    // New lock rows get an empty name and entry path, unlike cloakGPO, which
                    // stores the given name.
                    DataRow dr = dsNew.Tables["GPO_LOCK_SETTINGS"].NewRow();
                    dr["GPO_ID"] = GpoId;
                    dr["Gpo Name"] = "";
                    dr["Locked"] = lockStatus;
                    dr["ENTRYPATH"] = "";
                    dr["LockedBy"] = changedby;
                    dsNew.Tables["GPO_LOCK_SETTINGS"].Rows.Add(dr);
                }
                // The whole merged data set is written, so every other table in the global file is
                // rewritten from this copy as well.
                dsNew.WriteXml(_xmlPath);
                return "";
            }
            catch (Exception exp)
            {
                return exp.Message.ToString();
            }

        }
        public static string cloakGPO(string _xmlPath, string GpoId, string gpoName, AppConstants.GPO_CLOAK cloakStatus, string changedby)
        {
            try
            {
                // Cloak records live in their own file, read into a single table rather than a
                // data set.
                _xmlPath += AppConstants.gpoCloakSettingsGlobal;//global table
                DataTable dtExisting = Table_Schemas.GPO_CLOAK_SETTINGS();
                if (File.Exists(_xmlPath))
                {
                    XmlHelper.ReadXml(_xmlPath, dtExisting);
                }
                DataRow[] rows = null;
                if (dtExisting.Rows != null && dtExisting.Rows.Count > 0)
                {
                    rows = dtExisting.Select("GPO_ID='" + GpoId + "'");
                }
                if (rows != null && rows.Length > 0)
                {
                    dtExisting.Select("GPO_ID='" + GpoId + "'")[0]["Cloaked"] = cloakStatus;
                    dtExisting.Select("GPO_ID='" + GpoId + "'")[0]["CloakedBy"] = changedby;
                }
                else
                {
                    DataRow dr = dtExisting.NewRow();
                    dr["GPO_ID"] = GpoId;
                    dr["Gpo Name"] = gpoName;
                    dr["Cloaked"] = cloakStatus;
                    dr["CloakedBy"] = changedby;
                    dtExisting.Rows.Add(dr);
                }
                XmlHelper.WriteXml(dtExisting, _xmlPath);
                return "";
            }
            catch (Exception exp)
            {
                return exp.Message.ToString();
            }

        }
        /// <summary>
        /// Appends one backup schedule row and returns "Scheduled Successfully" on success, or logs
        /// the error and returns its message.
        /// </summary>
        public static string scheduleBackup(string gponame, string gpoId, string path, string scheduleFreq, string scheduleDate, string scheduleHr, string scheduleMin, string comments)
        {
            DataRow dr;
            string result;
            try
            {
                dr = null;
                DataTable dt = Table_Schemas.GPO_APP_SETTINGS_LOCAL();
                if (File.Exists(AppConstants.localSettingsXml2))
                {

                    // A null result leaves the empty schema in place; otherwise the file is read a
                    // second time for the table actually used.
                    DataTable dt1 = XmlHelper.ReadXml(AppConstants.localSettingsXml2, "");
                    if (dt1 == null)
                    {
                        dt = Table_Schemas.GPO_APP_SETTINGS_LOCAL();
                    }
                    else
                    {
                        dt = XmlHelper.ReadXml(AppConstants.localSettingsXml2, "");
                    }
                }
                // The first row in an empty table gets no ID set here, so later rows number on
                // from whatever it holds.
                if (dt.Rows.Count == 0)
                {
                    dt = Table_Schemas.GPO_APP_SETTINGS_LOCAL();
                    dr = dt.NewRow();
                }
                else
                {
                    // The next ID is the last row's ID plus one: a last ID of "7" gives "8". An ID
                    // that is not an integer makes int.Parse throw, and the message is returned.
                    string id = dt.Rows[dt.Rows.Count - 1]["ID"].ToString();
                   
                    dr = dt.NewRow();
                    dr["ID"] = (int.Parse(id) + 1).ToString();
                }
                dr["GPO_ID"] = gpoId;
                dr["Gpo Name"] = gponame;
                dr["Path"] = path;
                dr["Frequency"] = scheduleFreq;
                dr["Date"] = scheduleDate;
                dr["Hours"] = scheduleHr;
                dr["Minutes"] = scheduleMin;
                dr["Comments"] = comments;
                dt.Rows.Add(dr);
                dt.WriteXml(AppConstants.localSettingsXml2);

                result = "Scheduled Successfully";
            }
            catch (Exception exp)
            {
                // This is the only method here that logs the error as well as returning its
                // message.
                LogError.Publish(exp);
                result = exp.Message;
            }
            return result;

        }

        public static string gpoCheckedStatus(string _xmlPath, string GpoId, AppConstants.GPO_Checked_Status Status, string copyGuid, string changedBy)
        {
            try
            {
                _xmlPath += AppConstants.gpoAppsettingsGlobal;
                DataSet dsExisting = Table_Schemas.GPO_APP_SETTINGS("1");
                // The file is read with no existence check, unlike lockGPO and cloakGPO.
                XmlHelper.ReadXml(_xmlPath, dsExisting);
                DataRow[] rows = null;
                if (dsExisting.Tables["GPO_STATUS_SETTINGS"].Rows != null && dsExisting.Tables["GPO_STATUS_SETTINGS"].Rows.Count > 0)
                {
                    rows = dsExisting.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + GpoId + "'");
                }
                if (rows != null && rows.Length > 0)
                {
                    // Status, copy GUID and the user who made the change are all updated together
                    // on the first matching row.
                    dsExisting.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + GpoId + "'")[0]["Status"] = Status;
                    dsExisting.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + GpoId + "'")[0]["CopyGUID"] = copyGuid;
                    dsExisting.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + GpoId + "'")[0]["StatusChangedBy"] = changedBy;

                    
                }
                else
                {
                    //insert new row with an comple info                        

                    DataRow dr = dsExisting.Tables["GPO_STATUS_SETTINGS"].NewRow();
                    
                    dr["GPO_ID"] = GpoId;
                    dr["Status"] = Status;
                    dr["CopyGUID"] = copyGuid;
                    dr["StatusChangedBy"] = changedBy;

                    dsExisting.Tables["GPO_STATUS_SETTINGS"].Rows.Add(dr);                    
                }
                XmlHelper.WriteXml(dsExisting, _xmlPath);
                dsExisting.Dispose();
                return "";
            }
            catch (Exception exp)
            {
                return exp.Message.ToString();
            }
        }
        /// <summary>
        /// Returns who holds GpoId checked out. The result is empty if it is not checked out, or
        /// the exception message on failure, and callers cannot tell these from a user name.
        /// </summary>
        public static string gpoCheckedOUTBy(string _xmlPath, string GpoId)
        {
            try
            {
                _xmlPath += AppConstants.gpoAppsettingsGlobal;
                DataSet dsExisting = Table_Schemas.GPO_APP_SETTINGS("1");
                XmlHelper.ReadXml(_xmlPath,dsExisting);
                DataRow[] rows = null;
                if (dsExisting.Tables["GPO_STATUS_SETTINGS"].Rows != null && dsExisting.Tables["GPO_STATUS_SETTINGS"].Rows.Count > 0)
                {
                    rows = dsExisting.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + GpoId + "'");
                }
                // The stored text is compared with the CheckedOut enum name, so any other status,
                // a missing row or an empty table returns an empty string.
                if (rows != null && rows.Length > 0 && rows[0]["Status"].ToString() == AppConstants.GPO_Checked_Status.CheckedOut.ToString())
                {
                    return rows[0]["StatusChangedBy"].ToString();
                }                              
            }
            catch (Exception exp)
            {
                return exp.Message.ToString();
            }
            return "";
        }
    }
}
