/*
 * Gives every form lazily built access to the domain settings and the workflow configuration, held
 * in static fields so all forms share one copy. The configuration is built from the domain, and an
 * admin flag is derived from the permission state exposed on the WFConfiguration type.
 * ResetBaseData clears all three so they are rebuilt on next access.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Utils;
using System;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI.Base
{
    public class BaseForm : Form, IBase
    {
        /// <summary>
        /// Static, so one instance serves all forms and is created on the first read of AdDomain.
        /// </summary>
        private static AD_Domain _AdDomain = null;
        private static SoldeVik.GPOAdmin.Utils.WFConfiguration _WF_Configuration;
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
            set
            {
                _AdDomain = value;
            }
        }

        public WFConfiguration WF_Configuration
        {
            get
            {
                if (_WF_Configuration == null)
                {
                    // Reading AdDomain here builds the domain first if needed.
                    _WF_Configuration = new WFConfiguration(AdDomain.UserName, AdDomain);
                }
                return _WF_Configuration;
            }
            set
            {
                _WF_Configuration = value;
            }
        }

        public bool IS_WF_Admin
        {
            get
            {
                // Forces the configuration to be built before the permission state is read.
                _WF_Configuration = WF_Configuration;
                if(WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.EXECUTER || 
                   WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.APPROVER ||
                    WFConfiguration.isWfDisabled)
                { 
                    // If Execute, Approve, Request and isWfDisabled are all false, the flag keeps
                    // whatever value an earlier read or set left.
                    if(WFConfiguration.Execute || WFConfiguration.isWfDisabled || WFConfiguration.Approve)
                    {
                        _IS_WF_Admin = true;
                    }
                    else if(WFConfiguration.Request)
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
            set
            {
                _IS_WF_Admin = value;
            }
        }
        
        public void ResetBaseData()
        {
            try
            {
                // Clearing the static fields affects every form, and the next read rebuilds them.
                AdDomain = null;
                IS_WF_Admin = false;
                WF_Configuration = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown.
                SoldeVik.Logger.LogError.Publish("Exception in ResetBaseData" + ex.Message);
            }
        }
    }
}
