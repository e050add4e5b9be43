using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL
{
    /// <summary>
    /// Carries out a scheduled workflow request for the service, as the executor would from the
    /// request views, then records the outcome on the request in GpoWFScheduleRequests.xml so
    /// that it does not run again.
    /// </summary>
    public class ServiceBL
    {
        public void ExecuteSchedule(AppConstants.FormType formType, AD_Domain objADDomain, DataRow dRow)
        {
            bool executed = false;
            AppConstants.TemplateName template = AppConstants.TemplateName.CREATE;
            try
            {
                if (formType == AppConstants.FormType.RequestCreate)
                {
                    executed = createGPO(objADDomain, dRow);
                }
                else if (formType == AppConstants.FormType.RequestModify)
                {
                    template = AppConstants.TemplateName.MODIFY;
                    executed = modifyGPO(objADDomain, dRow["GPO_ID"].ToString(), dRow["COPY_ID"].ToString(), dRow["Gpo Name"].ToString());
                }
                else if (formType == AppConstants.FormType.RequestDelete)
                {
                    template = AppConstants.TemplateName.DELETE;
                    string result = GpoADDL.deleteGPO(objADDomain, dRow["GPO_ID"].ToString());
                    executed = result == "GPO Deleted Successfully";
                    if (!executed)
                        LogError.Publish("Scheduled delete of " + dRow["Gpo Name"] + " failed: " + result);
                }
                else
                {
                    LogError.Publish("Scheduled request " + dRow.Table.TableName + " " + dRow["Id"] + " has no operation");
                    return;
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            setRequestStatus(objADDomain, dRow, executed ? AppConstants.WorkFlowStatus.Executed : AppConstants.WorkFlowStatus.ExecutionFailed);
            if (executed)
                SendMail.send(objADDomain, template, AppConstants.WorkFlowStatus.Executed, text(dRow, "Gpo Name"), text(dRow, "RequestedBy"));
        }

        /// <summary>
        /// New GPO with the request's name, then its template's settings, its enabled status, its
        /// WMI filter and its comment. Template "-1" and filter "None" stand for none.
        /// </summary>
        private bool createGPO(AD_Domain objADDomain, DataRow dRow)
        {
            string gpoId = GpoADDL.createGPO(objADDomain, dRow["Gpo Name"].ToString());
            // createGPO returns the new GPO's {GUID}, or an error message.
            if (!gpoId.StartsWith("{"))
            {
                LogError.Publish("Scheduled create of " + dRow["Gpo Name"] + " failed: " + gpoId);
                return false;
            }
            string templateId = text(dRow, "Templates ID");
            if (templateId != "" && templateId != "-1")
            {
                string result = GPO_AD.ImportGpoSettings(gpoId, templateId, objADDomain, objADDomain.GlobalPath + AppConstants.globalPathTemplates);
                if (result != "Successfully Restored")
                    LogError.Publish("Template " + text(dRow, "Templates Name") + " not applied to " + dRow["Gpo Name"] + ": " + result);
            }
            int status;
            if (int.TryParse(text(dRow, "Gpo Status ID"), out status))
                GpoADDL.GPOStatus(objADDomain, gpoId, status);
            // The request holds the filter's name, as the Create GPO dialog lists it; the GPO is linked to its id.
            string wmiFilter = text(dRow, "WmiFilter");
            if (wmiFilter != "" && !wmiFilter.Equals("None", StringComparison.OrdinalIgnoreCase))
                foreach (KeyValuePair<string, string> filter in AdObjectsDL.getWMIObjects(objADDomain, new Dictionary<string, string>()))
                    if (filter.Value == wmiFilter)
                        GpoADDL.setGpoWmiFilter(objADDomain, gpoId, filter.Key);
            string comments = text(dRow, "Comments");
            if (comments != "")
                GpoADDL.addGpoComments(objADDomain, gpoId, comments);
            return true;
        }

        /// <summary>
        /// Puts the settings of the checked-out copy into the live GPO, then deletes the copy and
        /// checks the GPO in. The copy's backup holds no OULinks.xml, so the import leaves the
        /// GPO's links (and their enforcement) as they are.
        /// </summary>
        private bool modifyGPO(AD_Domain objADDomain, string gpoId, string copyId, string gpoName)
        {
            string bkpDir = Path.Combine(Path.GetTempPath(), "GpoModify_" + Guid.NewGuid().ToString("N"));
            try
            {
                string backupId = GPO_AD.createVersion(objADDomain, copyId, bkpDir, "Scheduled modification of " + gpoName, "");
                if (backupId == "")
                {
                    LogError.Publish("Scheduled modify of " + gpoName + " failed: copy " + copyId + " not found");
                    return false;
                }
                string result = GPO_AD.ImportGpoSettings(gpoId, backupId, objADDomain, bkpDir);
                if (result != "Successfully Restored")
                {
                    LogError.Publish("Scheduled modify of " + gpoName + " failed: " + result);
                    return false;
                }
                GpoADDL.deleteGPO(objADDomain, copyId);
                Gpo_Xml_BL.gpoCheckedStatus(objADDomain.GlobalPath, gpoId, AppConstants.GPO_Checked_Status.Available, "", "");
                return true;
            }
            finally
            {
                try
                {
                    Directory.Delete(bkpDir, true);
                }
                catch (Exception)
                {
                }
            }
        }

        private static void setRequestStatus(AD_Domain objADDomain, DataRow dRow, AppConstants.WorkFlowStatus status)
        {
            try
            {
                string schedulePath = objADDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath;
                DataSet dsSchedule = XmlHelper.ReadXml(schedulePath, Table_Schemas.getWF_GPORequests());
                foreach (DataRow drRequest in dsSchedule.Tables[dRow.Table.TableName].Select("Id='" + dRow["Id"].ToString().Replace("'", "''") + "'"))
                {
                    drRequest["RequestStatus"] = status.ToString();
                    drRequest["ModifiedBy"] = objADDomain.UserName;
                    drRequest["ModifiedDate"] = DateTime.Now;
                }
                XmlHelper.WriteXml(dsSchedule, schedulePath);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private static string text(DataRow dRow, string column)
        {
            return dRow.Table.Columns.Contains(column) ? dRow[column].ToString().Trim() : "";
        }
    }
}
