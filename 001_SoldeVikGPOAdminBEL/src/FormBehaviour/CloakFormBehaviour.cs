/*
 * Supplies the cloaked-GPO view: its title, its context menu, its grid layout and a table of cloak
 * settings that the DAL reads from the domain's global path. GetFormData then drops each cloak row
 * whose GPO ID lookup in the domain comes back as "Not Found". It reads the shared objAdDomain and
 * isWFAdmin fields from CommonFormBehaviour, so those must be set before this view is loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.BEL.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;


namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class CloakFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Cloaked Group Policy Objects";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // Only WF admins get the cloak menu; everyone else gets null.
                if (isWFAdmin)
                    return AppConstants.ContextMenuItems["Cloak"];
                return null;
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            DataTable dtCloakedGpos = null;
            try
            {
                dtCloakedGpos = GpoAppSettings_Xml_DL.getCloakedGPOS(Table_Schemas.GPO_CLOAK_SETTINGS(), objAdDomain.GlobalPath);
                // Rows are collected first and removed in a second loop, because removing from
                // Rows while a foreach walks it throws InvalidOperationException.
                List<DataRow> lrToRemove = new List<DataRow>();
                foreach (DataRow item in dtCloakedGpos.Rows)
                {
                    // The lookup result "Not Found" is the only one that removes a row; any other
                    // name keeps it.
                    if (GpoADDL.getGpoNameById(objAdDomain, item["Gpo_ID"].ToString()) == "Not Found")
                    {
                        lrToRemove.Add(item);
                    }
                }
                foreach (DataRow item in lrToRemove)
                {
                    try
                    {
                        dtCloakedGpos.Rows.Remove(item);
                    }
                    catch (Exception)
                    { }
                }
            }
            catch (Exception)
            { }
            // If reading the settings throws, this returns null; if a lookup throws partway, the
            // loaded table comes back with no rows removed.
            return dtCloakedGpos;
        }

        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                // The GPO ID and the Cloaked flag stay hidden, so the grid shows only the name and
                // then who cloaked it.
                List<GridColumn> lstGrdColumns = new List<GridColumn>{
                                                                    new GridColumn("GPO_ID","ID",false,-1),
                                                                     new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                    new GridColumn("Cloaked","Cloaked",false,-1),
                                                                    new GridColumn("CloakedBy","Cloaked By",true,2)};

                PrepareGridColumns(lstGrdColumns, dgv);
            }
            catch (Exception exProcessing)
            {
                LogError.Publish(exProcessing);
            }
        }


        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.CLOAKED;
            }
            set
            {

            }
        }

        #endregion
    }
}
