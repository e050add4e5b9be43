using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Utils;
using System;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI.Base
{
    /// <summary>
    /// UserControl twin of BaseForm: every control shares one cached domain and configuration, so a
    /// reset on one (Form_Domain_Credentials does it through a new BaseUC) clears them for all.
    /// </summary>
    public class BaseUC : UserControl, IBase
    {
        private static AD_Domain _AdDomain = null;
        private static WFConfiguration _WF_Configuration;
        private bool _IS_WF_Admin;

        public AD_Domain AdDomain
        {
            get
            {
                if (_AdDomain == null)
                {
                    _AdDomain = new AD_Domain(AppConstants.localSettingsXml);
                }
                return _AdDomain;
            }
            set { _AdDomain = value; }
        }

        public WFConfiguration WF_Configuration
        {
            get
            {
                if (_WF_Configuration == null)
                {
                    _WF_Configuration = new WFConfiguration(AdDomain.UserName, AdDomain);
                }
                return _WF_Configuration;
            }
            set { _WF_Configuration = value; }
        }

        /// <summary>
        /// Same rule as BaseForm.IS_WF_Admin: executors, approvers and everyone while the workflow
        /// is disabled administer the workflow.
        /// </summary>
        public bool IS_WF_Admin
        {
            get
            {
                _WF_Configuration = WF_Configuration;
                if (WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.EXECUTER ||
                    WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.APPROVER ||
                    WFConfiguration.isWfDisabled)
                {
                    if (WFConfiguration.Execute || WFConfiguration.isWfDisabled || WFConfiguration.Approve)
                    {
                        _IS_WF_Admin = true;
                    }
                    else if (WFConfiguration.Request)
                    {
                        _IS_WF_Admin = false;
                    }
                }
                else
                {
                    _IS_WF_Admin = false;
                }
                return _IS_WF_Admin;
            }
            set { _IS_WF_Admin = value; }
        }

        /// <summary>
        /// True for a user in neither the admin groups nor the workflow groups (set by WFConfiguration).
        /// </summary>
        public bool IS_NORMAL_USER
        {
            get
            {
                _WF_Configuration = WF_Configuration;
                return WFConfiguration.isNormalUser;
            }
        }

        public void ResetBaseData()
        {
            try
            {
                AdDomain = null;
                IS_WF_Admin = false;
                WF_Configuration = null;
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in ResetBaseData" + ex.Message);
            }
        }
    }
}
