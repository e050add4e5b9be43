/*
 * Supplies the grid settings for the view of GPOs whose name another GPO also has: the title, data
 * from getDuplicateNamedGPOS over the inherited dtAllGpos, the Duplicate context menu entries, the
 * column layout and the DUPLICATEGPOS scope node. The setters discard what is assigned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    /// <summary>
    /// The class has no access modifier, so it is internal to this assembly; FormLoadManager builds
    /// it for DupicateForm.
    /// </summary>
    class DuplicateGPOFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour members

        public string FormTitle
        {
            get
            {
                return "Duplicate Name GPO'S";
                
            }
            set
            { }
        }

        /// <summary>
        /// To get the data.
        /// </summary>
        /// <returns>Data Table</returns>
        public DataTable GetFormData()
        {
            // Both objAdDomain and dtAllGpos come from CommonFormBehaviour.
            return GpoADDL.getDuplicateNamedGPOS(objAdDomain,dtAllGpos);
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["Duplicate"];
            }
            set
            { }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // The column list matches the disabled and linked views entry for entry.
                List<GridColumn> Columns = new List<GridColumn>
                {
                    new GridColumn("GPO_ID", "ID", false, -1),
                    new GridColumn("Gpo Name", "Gpo Name", true, 1),
                    new GridColumn("Locked", "Locked", true, 2),
                    new GridColumn("Created On", "Created Date", true, 3),
                    new GridColumn("Last Modified On", "Modified Date", true, 4),
                    new GridColumn("PATH", "Path", false, -1) 
                };
                PrepareGridColumns(Columns, dgv);
            }
            catch (Exception ex)
            {
                
                // A failure while preparing columns is logged and not passed to the caller.
                LogError.Publish(ex);
            }
        }

        #endregion


        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.DUPLICATEGPOS;
            }
            set
            {
            }
        }
    }
}
