/*
 * Builds the unlinked-GPO view. GetFormData passes the domain and the base class's table of all
 * GPOs, dtAllGpos, to GpoADDL.searchUnlinkedGpos and returns that table as it comes.
 * CustomGridColumns maps its columns (GPO_ID, name, lock, dates, path) to grid headers. Title,
 * menu and form id are fixed values whose setters ignore assignment.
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
    /// List view of the GPOs that are linked nowhere, filtered from the full GPO table the base
    /// class holds (the table AdObjectsDL.getUnlinkedGPO would read again).
    /// </summary>
    public class UnLinkFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour members

        public string FormTitle
        {
            get
            {
                return "UnLinked Group Policy Objects";
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // Unlike the deleted view, nothing here catches errors, so whatever searchUnlinkedGpos
            // returns or throws reaches the caller directly.
            return GpoADDL.searchUnlinkedGpos(objAdDomain, dtAllGpos);
        }

        /// <summary>
        /// The linked view's menu: Link, Delete, View.
        /// </summary>
        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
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
                // These data column names must match the columns of the table searchUnlinkedGpos
                // returns; here GPO_ID is shown under the header ID.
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
                // Column setup errors are logged and not rethrown, so the form still opens.
                LogError.Publish(ex);
            }
        }

        #endregion

        /// <summary>
        /// Identifies this view as UNLINKEDGPOS. Assignments are ignored.
        /// </summary>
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
