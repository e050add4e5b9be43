/*
 * Works out a user's workflow role in one AD domain and stores most of the result in static flags,
 * so readers see the outcome of the most recent construction. The constructor resets those flags
 * and reads the domain's workflow config row to learn whether the workflow is disabled and whether
 * a separate executor stage exists. It then checks admin and group membership to raise the user
 * from requestor to approver or executor, and finally loads the audit log path from local
 * settings. Any exception in the outer body is swallowed, leaving the flags as set up to that
 * point.
 */
using System;
using System.Data;
using System.Security.Principal;
using System.Data.SqlClient;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using System.Security.AccessControl;
using Microsoft.Win32;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.Utils
{
    public class WFConfiguration
    {
        /// <summary>
        /// Not reset at the start of the constructor; it is first overwritten at the requestor
        /// step.
        /// </summary>
        public static WF_ContributerType maxPermissionType;
        public bool isRequestor { get; set; }
        public bool isApprover { get; set; }
        public bool isExecutor { get; set; }
        public static bool Request { get; set; }
        public static bool Approve { get; set; }
        public static bool Execute { get; set; }
        public static bool isWfDisabled { get; set; }
        public static bool isExecutorExists = false;
        public static bool isDomainAdmin { get; set; }
        public static bool isNormalUser { get; set; }
        public static AD_Domain DomainDetails { get; set; }
        public WFConfiguration(string userName,AD_Domain objADDomain)
        {
            try
            {
                isNormalUser = true;
                Approve = false;
                Request = false; 
                Execute = false;
                isWfDisabled = false;
                isExecutorExists = false;
                isDomainAdmin = false;
                try
                {

                    // Only Rows[0] is read. An empty table throws inside this inner try, and the
                    // catch then treats the workflow as enabled.
                    DataTable wfXml = WFConfig_XML.getWFConfigXML(objADDomain);
                    if (wfXml != null && wfXml.Rows != null)
                    {
                        if (wfXml.Rows[0]["WFEnabled"].ToString().ToUpper() == AppConstants.GPO_WF_Disabled.Disabled.ToString().ToUpper())
                        {
                            isWfDisabled = true;
                            Execute = true;
                            // This value is overwritten by the requestor step below and restored
                            // by the final disabled-mode block.
                            maxPermissionType = WF_ContributerType.EXECUTER;
                        }
                        else
                        {
                            isWfDisabled = false;
                        }

                        // A value matching neither constant leaves isExecutorExists at the false
                        // it was reset to.
                        if (wfXml.Rows[0]["EXECUTOR"].ToString().ToUpper() == AppConstants.GPO_WF_EXECUTOR.EXECUTOR_AVAL.ToString().ToUpper())
                            isExecutorExists = true;
                        else if (wfXml.Rows[0]["EXECUTOR"].ToString().ToUpper() == AppConstants.GPO_WF_EXECUTOR.EXECUTOR_UNAVAL.ToString().ToUpper())
                            isExecutorExists = false;

                    }
                }
                catch (Exception)
                {
                    isWfDisabled = false;
                }
                // Every user starts as a requestor and is raised by the checks that follow.
                isRequestor = true;
                maxPermissionType = WF_ContributerType.REQUESTOR;
                Request = true;
                // Either admin check sets isExecutor but not Execute or maxPermissionType. An
                // admin outside the workflow groups therefore stays at REQUESTOR while the
                // workflow is enabled.
                if (AdObjectsDL.isExistsInAdmins(objADDomain, userName))
                {
                    isDomainAdmin = true;
                    isNormalUser = false;
                    isExecutor = true;
                }
                if (AdObjectsDL.isExistsInDomainAdmins(objADDomain, userName))
                {
                    isDomainAdmin = true;
                    isNormalUser = false;
                    isExecutor = true;
                }
                if (!isWfDisabled)
                {
                    if (AdObjectsDL.isExistsInGROUPSandAdmins(objADDomain, userName, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS.ToString()))
                    {
                        isApprover = true;
                        isNormalUser = false;
                        // With no separate executor stage, an approver also executes and stops
                        // requesting. Otherwise the approver approves and keeps Request true.
                        if (!isExecutorExists)
                        {
                            maxPermissionType = WF_ContributerType.EXECUTER;
                            Execute = true;
                            Request = false;
                            isExecutor = true;
                        }
                        else
                        {
                            maxPermissionType = WF_ContributerType.APPROVER;
                            Approve = true;
                            Execute = false;
                            Request = true;
                        }
                    }
                    else
                    {
                        isApprover = false;
                    }
                    // Runs after the approver block, so an approver who is also in the executor
                    // group ends at EXECUTER with Request false, while Approve stays true.
                    if (isExecutorExists)
                    {



                        if (AdObjectsDL.isExistsInGROUPSandAdmins(objADDomain, userName, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString()))
                        {
                            isNormalUser = false;
                            isExecutor = true;
                            maxPermissionType = WF_ContributerType.EXECUTER;
                            Execute = true;
                            Request = false;
                        }
                        else
                        {
                            // This also clears the isExecutor set by the admin checks above when
                            // the user is not in the executor group.
                            isExecutor = false;
                            Execute = false;
                        }
                    }

                }
                // The disabled-mode rights must be reapplied because the requestor step overwrote
                // maxPermissionType. Request stays true here.
                if (isWfDisabled)
                {
                    
                    isWfDisabled = true;
                    Execute = true;
                    maxPermissionType = WF_ContributerType.EXECUTER;                    
                }
                getAuditLogPath();
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Ordered so that a higher value means more rights.
        /// </summary>
        public enum WF_ContributerType
        {
            None = 0,
            REQUESTOR = 1,
            APPROVER = 2,
            EXECUTER = 3
        }
        public static string AuditLogPath = "";

        /// <summary>
        /// Decrypts AUDITPATH from the first settings row marked PRIMARY='Yes' and appends the
        /// fixed audit suffix. If no row matches or the file read fails, the error is logged and
        /// AuditLogPath keeps its previous value.
        /// </summary>
        public void getAuditLogPath()
        {
            DataSet ds = null;
            try
            {
                ds = XmlHelper.ReadXml(AppConstants.localSettingsXml);

                Encryption ecm = new Encryption();
                DataRow[] drLocal = ds.Tables[0].Select("PRIMARY='Yes'");
                AuditLogPath = ecm.TripleDESDecrypt(drLocal[0]["AUDITPATH"].ToString());
                AuditLogPath = AuditLogPath + AppConstants.AuditPath;

            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

    }
}
