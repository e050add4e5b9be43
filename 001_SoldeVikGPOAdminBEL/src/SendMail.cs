using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using Scheduler = SoldeVik.GPOAdmin.Common.Scheduler;
using System.ComponentModel;
namespace SoldeVik.GPOAdmin.BEL
{
    /// <summary>
    /// Sends workflow notification mail on a background thread, with the request details passed
    /// to each worker as its argument.
    /// </summary>
    public class SendMail
    {
        public static AD_Domain objAdDomain;
        public static AppConstants.TemplateName TemplateName;
        public static AppConstants.WorkFlowStatus request;
        public static string GPOName;
        public static string requesterName;
        
        /// <summary>
        /// The static fields are overwritten on every call; each worker gets this call's values as
        /// its argument, so two sends close together each mail their own request.
        /// </summary>
        public static void send(AD_Domain _objAdDomain, AppConstants.TemplateName _TemplateName, AppConstants.WorkFlowStatus _request, string _GPOName, string _requesterName)
        {
            try
            {
                objAdDomain = _objAdDomain;
                TemplateName = _TemplateName;
                request = _request;
                GPOName = _GPOName;
                requesterName = _requesterName;
                
                BackgroundWorker bgSendMail = new BackgroundWorker();
                bgSendMail.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgSendMail.RunWorkerAsync(new object[] { _objAdDomain, _TemplateName, _request, _GPOName, _requesterName });
            }
            catch (Exception)
            {
            }
        }

        // Run the heavy task in a second thread
        static void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                object[] args = (object[])e.Argument;
                AD_Domain objAdDomain = (AD_Domain)args[0];
                AppConstants.TemplateName TemplateName = (AppConstants.TemplateName)args[1];
                AppConstants.WorkFlowStatus request = (AppConstants.WorkFlowStatus)args[2];
                string GPOName = (string)args[3], requesterName = (string)args[4];
                DataTable dt = WFConfig_XML.getWFConfigXML(objAdDomain);
                // Mail goes out only when the first workflow config row has Notifications equal to
                // AVAILABLE; a config table with no rows throws and is logged.
                if (dt != null && dt.Rows != null && dt.Rows[0]["Notifications"].ToString().ToUpper() != AppConstants.Email_Notifications_Enum.AVAILABLE.ToString().ToUpper())
                    return;
                // No rows in SMTPsettings.xml means no mail, but the cleanup below still runs.
                DataTable dtSmtpSettings = XmlHelper.ReadXml(objAdDomain.GlobalPath + "\\SMTPsettings.xml", "");

                if (dtSmtpSettings != null && dtSmtpSettings.Rows != null && dtSmtpSettings.Rows.Count > 0)
                {
                    Scheduler.MailTemplateParams tmpParam = new Scheduler.MailTemplateParams(TemplateName.ToString(), objAdDomain);
                    tmpParam["REQUEST_TYPE"] = request.ToString();
                    tmpParam["GPO_NAME"] = GPOName;
                    tmpParam["CREATED_BY"] = objAdDomain.UserName;
                    WFConfiguration configData = new WFConfiguration(objAdDomain.UserName, objAdDomain);
                    // Executors are mailed when the current user may execute or approve and an
                    // executor exists; otherwise, if the approver group is empty, executors stand
                    // in as approvers.
                    if ((SoldeVik.GPOAdmin.Utils.WFConfiguration.Execute || SoldeVik.GPOAdmin.Utils.WFConfiguration.Approve) && SoldeVik.GPOAdmin.Utils.WFConfiguration.isExecutorExists)
                    {
                        Scheduler.MailUtil.SendMail(AdObjectsDL.getEmailExecutors(objAdDomain, requesterName), objAdDomain, tmpParam);
                    }
                    else if (!hasApprovers(objAdDomain) && SoldeVik.GPOAdmin.Utils.WFConfiguration.isExecutorExists)
                    {
                        Scheduler.MailUtil.SendMail(AdObjectsDL.getEmailExecutors_AsApprovers(objAdDomain, requesterName), objAdDomain, tmpParam);                        
                    }
                    else
                        Scheduler.MailUtil.SendMail(AdObjectsDL.getEmailApprovers(objAdDomain, requesterName), objAdDomain, tmpParam);
                }
                // A null config or SMTP table throws here and lands in the catch; clearing
                // objAdDomain clears this worker's copy only.
                dt.Dispose();
                dtSmtpSettings.Dispose();
                objAdDomain = null;
                
                

            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// True when the approvers group has at least one member.
        /// </summary>
        protected static bool hasApprovers(AD_Domain objAdDomain)
        {
            bool approversFound=false;
            Dictionary<string, string> users = AdObjectsDL.getGroupMembers(objAdDomain, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS.ToString());
            if (users.Count > 0)
            { 
                approversFound=true; 
            }
            return approversFound;
        }
    }
     
}
