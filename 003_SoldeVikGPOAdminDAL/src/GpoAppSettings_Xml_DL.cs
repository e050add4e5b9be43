using System;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.DAL
{
    /// <summary>
    /// Reads the repository's settings and request files for the list views: locks and check-out
    /// status (GpoAppSettings.xml), cloaks (GpoCloakSettings.xml), backup schedules
    /// (GPO_APP_SETTINGS_LOCAL.xml), requests (GpoWFRequests.xml) and scheduled requests
    /// (GpoWFScheduleRequests.xml). Stored values are enum names, compared as text; a missing
    /// file gives an empty list.
    /// </summary>
    public class GpoAppSettings_Xml_DL
    {
        /// <summary>
        /// GPOs of dtAllGpos whose lock row reads LOCK, with LockedBy in place of the Locked
        /// column (the panel offers no menu on a row whose Locked cell is Yes, and this view must
        /// offer Unlock).
        /// </summary>
        public static DataTable getLockedGpos(AD_Domain objADDomain, DataTable dtAllGpos, DataSet dsAppSettings)
        {
            DataTable dtLocked = dtAllGpos.Clone();
            if (dtLocked.Columns.Contains("Locked"))
                dtLocked.Columns.Remove("Locked");
            dtLocked.Columns.Add("LockedBy");
            try
            {
                XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal, dsAppSettings);
                foreach (DataRow drLock in dsAppSettings.Tables["GPO_LOCK_SETTINGS"].Select("Locked='" + AppConstants.GPO_LOCK.LOCK.ToString() + "'"))
                {
                    foreach (DataRow drGpo in dtAllGpos.Select("GPO_ID='" + drLock["GPO_ID"].ToString().Replace("'", "''") + "'"))
                        addGpoRow(dtLocked, drGpo)["LockedBy"] = drLock["LockedBy"];
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtLocked;
        }

        /// <summary>
        /// GPOs of dtAllGpos whose status row reads CheckedOut, with CheckOutBy; with onlyMine 1
        /// only those checked out by the connected user.
        /// </summary>
        public static DataTable getCheckedOutGpos(AD_Domain objADDomain, DataTable dtAllGpos, DataSet dsAppSettings, int onlyMine)
        {
            DataTable dtCheckedOut = dtAllGpos.Clone();
            dtCheckedOut.Columns.Add("CheckOutBy");
            try
            {
                XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.gpoAppsettingsGlobal, dsAppSettings);
                foreach (DataRow drStatus in dsAppSettings.Tables["GPO_STATUS_SETTINGS"].Select("Status='" + AppConstants.GPO_Checked_Status.CheckedOut.ToString() + "'"))
                {
                    string checkedOutBy = drStatus["StatusChangedBy"].ToString();
                    // The check-out records the user as typed at connection, with or without the
                    // NetBIOS domain.
                    if (onlyMine == 1 && !string.Equals(checkedOutBy, objADDomain.UserName, StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(checkedOutBy, objADDomain.ONLYDOMAINNAME + "\\" + objADDomain.UserName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    foreach (DataRow drGpo in dtAllGpos.Select("GPO_ID='" + drStatus["GPO_ID"].ToString().Replace("'", "''") + "'"))
                        addGpoRow(dtCheckedOut, drGpo)["CheckOutBy"] = checkedOutBy;
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtCheckedOut;
        }

        /// <summary>
        /// The rows of GpoCloakSettings.xml under globalPath whose Cloaked reads CLOAK.
        /// </summary>
        public static DataTable getCloakedGPOS(DataTable dtCloakSettings, string globalPath)
        {
            DataTable dtCloaked = dtCloakSettings.Clone();
            try
            {
                DataTable dtStored = XmlHelper.ReadXml(globalPath + AppConstants.gpoCloakSettingsGlobal, dtCloakSettings);
                if (dtStored != null)
                {
                    foreach (DataRow dr in dtStored.Select("Cloaked='" + AppConstants.GPO_CLOAK.CLOAK.ToString() + "'"))
                        dtCloaked.ImportRow(dr);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtCloaked;
        }

        /// <summary>
        /// The backup schedules in GPO_APP_SETTINGS_LOCAL.xml, read into the given layout.
        /// </summary>
        public static DataTable getScheduledBackups(DataTable dtSchedules)
        {
            return XmlHelper.ReadXml(AppConstants.localSettingsXml2, dtSchedules) ?? dtSchedules.Clone();
        }

        /// <summary>
        /// The create, modify and delete requests in requestsPath that userName made, as rows of
        /// the My Requests layout; Request Type is the table's action word (Create, Modify,
        /// Delete).
        /// </summary>
        public static DataTable getMyWFRequests(string userName, string requestsPath, DataTable dtMyRequests)
        {
            try
            {
                DataSet dsRequests = XmlHelper.ReadXml(requestsPath);
                foreach (DataTable dtRequests in dsRequests.Tables)
                {
                    if (!AppConstants.workFlowReqTypes.ContainsKey(dtRequests.TableName) || !dtRequests.Columns.Contains("RequestedBy"))
                        continue;
                    foreach (DataRow drRequest in dtRequests.Select("RequestedBy='" + userName.Replace("'", "''") + "'"))
                    {
                        DataRow dr = dtMyRequests.NewRow();
                        dr["Id"] = value(drRequest, "Id");
                        dr["Gpo Name"] = value(drRequest, "Gpo Name");
                        dr["Request Type"] = AppConstants.workFlowReqTypes[dtRequests.TableName];
                        dr["RequestStatus"] = value(drRequest, "RequestStatus");
                        dr["Comments"] = value(drRequest, "Comments");
                        dr["Created Date"] = dateValue(drRequest, "RequestedDate");
                        dr["Modified By"] = value(drRequest, "ModifiedBy");
                        dr["Modified Date"] = dateValue(drRequest, "ModifiedDate");
                        dtMyRequests.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtMyRequests;
        }

        /// <summary>
        /// The scheduled requests in schedulePath as rows of the Scheduled GPO layout: every
        /// request for "Admin", otherwise only those userName made.
        /// </summary>
        public static DataTable getScheduleRequests(string userName, string userType, string schedulePath, DataTable dtSchedule)
        {
            try
            {
                DataSet dsRequests = XmlHelper.ReadXml(schedulePath);
                foreach (DataTable dtRequests in dsRequests.Tables)
                {
                    if (!AppConstants.workFlowReqTypes.ContainsKey(dtRequests.TableName))
                        continue;
                    foreach (DataRow drRequest in dtRequests.Rows)
                    {
                        if (userType != "Admin" && !string.Equals(value(drRequest, "RequestedBy"), userName, StringComparison.OrdinalIgnoreCase))
                            continue;
                        DataRow dr = dtSchedule.NewRow();
                        dr["Id"] = value(drRequest, "Id");
                        dr["Gpo Name"] = value(drRequest, "Gpo Name");
                        dr["Request Type"] = AppConstants.workFlowReqTypes[dtRequests.TableName];
                        dr["RequestStatus"] = value(drRequest, "RequestStatus");
                        dr["Requested By"] = value(drRequest, "RequestedBy");
                        dr["Templates ID"] = value(drRequest, "Templates ID");
                        dr["Gpo Status ID"] = value(drRequest, "Gpo Status ID");
                        dr["Templates Name"] = value(drRequest, "Templates Name");
                        dr["WmiFilter"] = value(drRequest, "WmiFilter");
                        dr["Comments"] = value(drRequest, "Comments");
                        dr["Created Date"] = dateValue(drRequest, "RequestedDate");
                        dr["Modified By"] = value(drRequest, "ModifiedBy");
                        dr["Modified Date"] = dateValue(drRequest, "ModifiedDate");
                        dr["Schedule Date"] = value(drRequest, "Date");
                        dr["Schedule Time"] = value(drRequest, "Time");
                        dr["GPO_ID"] = value(drRequest, "GPO_ID");
                        dr["COPY_ID"] = value(drRequest, "COPY_ID");
                        dtSchedule.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtSchedule;
        }

        // Copies the columns the two tables share and adds the row.
        private static DataRow addGpoRow(DataTable dtTo, DataRow drGpo)
        {
            DataRow dr = dtTo.NewRow();
            foreach (DataColumn dc in drGpo.Table.Columns)
            {
                if (dtTo.Columns.Contains(dc.ColumnName))
                    dr[dc.ColumnName] = drGpo[dc];
            }
            dtTo.Rows.Add(dr);
            return dr;
        }

        // Files written without a schema leave out empty columns, so a column may be absent.
        private static string value(DataRow dr, string column)
        {
            return dr.Table.Columns.Contains(column) ? dr[column].ToString() : "";
        }

        private static object dateValue(DataRow dr, string column)
        {
            DateTime date;
            return DateTime.TryParse(value(dr, column), out date) ? (object)date : DBNull.Value;
        }
    }
}
