/*
 * Supplies the orphaned-GPO view for the domain's SYSVOL. The DAL loads it into the
 * SYSVOLORPHANEDGPOS schema, and the grid shows both its ID and Path columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    class OrphanedGPOSFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Orphaned GPO'S in DOMAIN'S SYSVOL Folder";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["ORPHANED"];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // Only objAdDomain is taken from the shared state, not dtAllGpos, and the DAL's table
            // is returned unchanged with no exception handling here.
            return GpoADDL.getOrphanedGPOS(objAdDomain, Table_Schemas.SYSVOLORPHANEDGPOS());
        }

        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                // Unlike most views, the ID is visible here and comes first, with Path after it;
                // no column is hidden.
                List<GridColumn> lstGrdColumns = new List<GridColumn>{new GridColumn("ID","ID",true,1),
                                                                       new GridColumn("Path","Path",true,2)};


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
                return AppConstants.ScopeNodesTypesEnum.ORPANEDGPOS;
            }
            set
            {
               
            }
        }

        #endregion
    }
}
