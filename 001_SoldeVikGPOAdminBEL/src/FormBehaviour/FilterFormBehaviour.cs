/*
 * Gives one grid view of group policy objects, and the form type passed to the constructor decides
 * which rows it holds: GPOs linked at domain, site or OU level, or GPOs with user or computer
 * settings disabled. GetFormData builds a fresh table from the GPO schema and passes it, with
 * objAdDomain, to the data-layer query that matches the form type. CustomGridColumns then sets
 * which of that table's columns show and in what order. Any other form type gets back the empty
 * schema table.
 */
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    class FilterFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        /// <summary>
        /// Set once, in the constructor. It is the only input that picks the query GetFormData
        /// runs.
        /// </summary>
        AppConstants.FormType formType;
       
        public string FormTitle
        {
            get
            {
                // This title, the Linked context menu and the UNLINKEDGPOS form ID are the same
                // for every form type, and their setters throw values away.
                return "UnLinked Group Policy Objects";
            }
            set
            {
            }
        }
        public FilterFormBehaviour(AppConstants.FormType _formType)
        {
            formType = _formType;
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems[AppConstants.wfRequestStatuses.Linked.ToString()];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // A table of this view's own: the shared dtAllGpos stays the full GPO list of the other views.
            DataTable dtGpos = Table_Schemas.getShowAllGPO_Schema("1");

           // Custom methods invoking
           if (formType == AppConstants.FormType.DOMAINLINKEDGPOS )
           {
               return AdObjectsDL.getDomainLinkedGPO(objAdDomain, dtGpos);    
           }
           else if (formType ==AppConstants.FormType.SITELINKEDGPOS)
           {
               return AdObjectsDL.getSiteLinkedGPO(objAdDomain, dtGpos);
           }
           else if (formType == AppConstants.FormType.OULINKEDGPOS)
           {
               return AdObjectsDL.getOULinkedGPO(objAdDomain, dtGpos);
           }
           else if (formType == AppConstants.FormType.USERSETTINGDISABLEDGPO)
           {
               // Only the two settings-flag views get the extra Settings column. The three linked
               // views return the schema columns unchanged.
               dtGpos.Columns.Add("Settings");
               // flags 1 (user settings disabled) or 3 (both disabled).
               return AdObjectsDL.getGPOBySettingFlags(objAdDomain, dtGpos, "(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=1)))");
           }
           else if (formType == AppConstants.FormType.COMPUTERSETTINGDISABLEDGPO)
           {
               dtGpos.Columns.Add("Settings");
               // flags 2 (computer settings disabled) or 3 (both disabled).
               return AdObjectsDL.getGPOBySettingFlags(objAdDomain, dtGpos, "(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=2)))");
           }
           else
           return dtGpos;
        }

        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                //Column Names
                List<GridColumn> colFieldNames = new List<GridColumn>()
                                {
                                    new GridColumn("GPO_ID","ID",false,-1),
                                    new GridColumn("Gpo Name","Gpo Name",true ,1),
                                    new GridColumn("Locked","Locked",true,2),
                                    new GridColumn("Created On","Created Date",true,3),
                                    new GridColumn("Last Modified On","Modified Date",true,4),
                                    new GridColumn("PATH","Path",false,-1)
                                };


                // GPO_ID and PATH are passed with false and -1, while the other four columns carry
                // true and positions 1 to 4. An exception here is logged, and the grid keeps
                // whatever columns it already had.
                PrepareGridColumns(colFieldNames, dgv);
            }
            catch (Exception exc)
            {Logger.LogError.Publish(exc);
            }
        }


        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.UNLINKEDGPOS;
            }
            set
            {
            }
        }
    }
}
