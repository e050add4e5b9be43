/*
 * Supplies the view of GPOs without security filtering, which the DAL works out from the shared
 * domain and the shared dtAllGpos table. The class is internal to its assembly.
 */
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    class NoSecurityFilterGPOSFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "GPO's With No Security Filtering";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["NoSecurityFilter"];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            return GpoADDL.getNoSecurityFilterGPOS(objAdDomain, dtAllGpos);
        }
        /// <summary>
        /// This is left empty, so PrepareGridColumns never runs. The grid keeps its default
        /// headers, visibility and widths, including no 300-pixel minimum on the second column.
        /// </summary>
        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
        }

        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.NOSECURITYFILTERING;
            }
            set
            {
               
            }
        }

        #endregion
    }
}
