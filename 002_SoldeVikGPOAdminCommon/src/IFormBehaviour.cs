/*
 * The contract a form implementation fulfils: it supplies the grid's DataTable, adjusts the
 * DataGridView columns, and carries its identifier, title and context menu entries.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common.Entities;

namespace SoldeVik.GPOAdmin.Common
{
    public interface IFormBehaviour
    {
        DataTable GetFormData();
        void CustomGridColumns(DataGridView dgv);
        AppConstants.ScopeNodesTypesEnum FormID {get; set;}
        string FormTitle { get; set; }
        List<ContextMenuItem> ContextMenuSource { get; set; }

    }
}
