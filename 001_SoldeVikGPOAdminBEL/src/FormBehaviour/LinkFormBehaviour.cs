/*
 * Supplies the grid settings for the view of GPOs that have links: the title, data from
 * searchlinkedGpos over the inherited dtAllGpos, the Linked context menu entries, the column
 * layout and the LINKEDGPOS scope node. Each setter discards what is assigned, so the form always
 * sees the values below.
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
    /// The class is public, and FormLoadManager builds a new one for each LinkForm request.
    /// </summary>
    public class LinkFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour members

        public string FormTitle
        {
            get
            {
                return "Linked Group Policy Objects";
            }
            // Assignments to the title are ignored.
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
            // searchlinkedGpos receives the inherited objAdDomain and dtAllGpos and returns the
            // table the grid shows.
            return GpoADDL.searchlinkedGpos(objAdDomain, dtAllGpos);
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // The "Linked" key must be present in ContextMenuItems, or the indexer throws.
                return AppConstants.ContextMenuItems["Linked"];
            }
            set
            {
            }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // Only GPO_ID and PATH are passed false and -1, and the four others get true with
                // positions 1 to 4.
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
                
                // A failure while preparing columns is logged, and the caller carries on.
                LogError.Publish(ex);
            }
        }

        #endregion


        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.LINKEDGPOS;
            }
            set
            {
            }
        }
    }
}
