/*
 * Builds the deleted-GPO view. GetFormData reads the backups in the repository's deletion store
 * through GPO_LOCAL_MOD.ImportBackupGPO and renames their GPO id column. It then drops each backup
 * whose GPO id is found in dtAllGpos, the base class's table of current GPOs. CustomGridColumns
 * maps the resulting columns to headers. Title, menu and form id are fixed values whose setters
 * ignore assignment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    /// <summary>
    /// List view of the deleted GPOs: the backups GpoADDL.deleteGPO keeps in the repository's Del
    /// folder, one row per backup (ID is the backup id, used by View and Restore). GPOs that
    /// exist again in the domain are left out.
    /// </summary>
    public class DeleteFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour members

        public string FormTitle
        {
            get
            {
                return "Deleted Group Policy Objects";
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            DataTable dtDeleted = GPO_LOCAL_MOD.ImportBackupGPO(objAdDomain, "", objAdDomain.GlobalPath + AppConstants.delStoreLocPath);
            if (dtDeleted == null)
            {
                // With no backups to read, this returns an empty table with the same columns,
                // already using GPO_ID, so the grid still gets the layout CustomGridColumns
                // expects.
                return new DataTable() { Columns = { "ID", "Gpo Name", "Time Stamp", "Description", "Domain", "GPO_ID" } };
            }
            // The import calls the column "GPO ID". Renaming it lets the filter below and the grid
            // column list share the name GPO_ID.
            dtDeleted.Columns["GPO ID"].ColumnName = "GPO_ID";
            try
            {
                if (dtAllGpos != null)
                {
                    // Select() returns an array of the rows, so removing rows from dtDeleted
                    // inside this loop does not disturb the enumeration.
                    foreach (DataRow dr in dtDeleted.Select())
                    {
                        // Single quotes are doubled so the id stays one literal in the filter
                        // expression. Any match means a GPO with that id exists now, so its backup
                        // row is removed.
                        if (dtAllGpos.Select("GPO_ID='" + dr["GPO_ID"].ToString().Replace("'", "''") + "'").Length > 0)
                            dtDeleted.Rows.Remove(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while filtering is logged, and the rows processed so far stay removed.
                LogError.Publish(ex);
            }
            return dtDeleted;
        }

        /// <summary>
        /// Restore, View, Delete.
        /// </summary>
        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["Deleted"];
            }
            set
            {
            }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // Data column names here must match those GetFormData returns, including the
                // renamed GPO_ID.
                List<GridColumn> Columns = new List<GridColumn>
                {
                    new GridColumn("ID", "Backup ID", false, -1),
                    new GridColumn("Gpo Name", "Gpo Name", true, 1),
                    new GridColumn("Time Stamp", "Deleted On", true, 2),
                    new GridColumn("Description", "Comment", true, 3),
                    new GridColumn("Domain", "Domain", false, -1),
                    new GridColumn("GPO_ID", "GPO ID", false, -1)
                };
                PrepareGridColumns(Columns, dgv);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        #endregion

        /// <summary>
        /// Identifies this view as DELETEDGPOS. Assignments are ignored.
        /// </summary>
        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.DELETEDGPOS;
            }
            set
            {
            }
        }
    }
}
