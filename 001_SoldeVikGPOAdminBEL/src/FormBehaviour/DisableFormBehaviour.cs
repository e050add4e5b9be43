/*
 * Supplies the fixed settings a GPO grid form reads through IFormBehaviour: title, data filtered
 * by status from the inherited objAdDomain and dtAllGpos, context menu entries, column layout and
 * scope node ID. Each setter discards what is assigned, so the getters keep returning the same
 * values.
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
    /// List view of the GPOs whose status is All_Settings_Disabled.
    /// </summary>
    public class DisableFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour members

        public string FormTitle
        {
            get
            {
                return "Disabled Group Policy Objects";
            }
            set
            {
            }
        }

        /// <summary>
        /// To get the data.
        /// </summary>
        /// <returns>Data Table</returns>
        public DataTable GetFormData()
        {
            // getGposByStatus applies the status filter to dtAllGpos, which is inherited from
            // CommonFormBehaviour along with objAdDomain.
            return GpoADDL.getGposByStatus(objAdDomain, dtAllGpos, AppConstants.GPO_STATUS.All_Settings_Disabled);
            }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // The "Disabled" key must be present in ContextMenuItems, or the indexer throws.
                return AppConstants.ContextMenuItems["Disabled"];
            }
            set
            {
            }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // GPO_ID and PATH are passed false and -1, and the other four get true with
                // positions 1 to 4. The duplicate-name and linked views build the same list.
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
                
                // The exception is logged, and the grid stays in whatever state PrepareGridColumns
                // left it.
                LogError.Publish(ex);
            }
        }

        #endregion
        /// <summary>
        /// FormID sits outside the IFormBehaviour region, and its setter also ignores assignments.
        /// </summary>
        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.DISABLEDGPOS;
            }
            set
            {
            }
        }
    }
}
