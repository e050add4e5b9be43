/*
 * Supplies the settings for the view of locked Group Policy objects: a fixed title, the "Lock"
 * context menu items, a fixed form identifier, the grid column layout and the data table of locked
 * GPOs. The data is built from the domain and the full GPO table held in the shared
 * CommonFormBehaviour fields, with an empty app-settings schema passed in. Every property setter
 * discards its value, so these values cannot be changed from outside.
 */
using System;
using System.Collections.Generic;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class LockFormBehaviour : CommonFormBehaviour,IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Locked Group Policy Objects";
            }
            set
            {
            }
        }

        public System.Collections.Generic.List<SoldeVik.GPOAdmin.Common.Entities.ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["Lock"];
            }
            set
            {
            }
        }

        public System.Data.DataTable GetFormData()
        {
            try
            {
                // The locked rows are taken from the domain and full GPO list held in the shared
                // fields, so those fields must be filled before this is called.
                return GpoAppSettings_Xml_DL.getLockedGpos(CommonFormBehaviour.objAdDomain, CommonFormBehaviour.dtAllGpos, Table_Schemas.GPO_APP_SETTINGS("1"));
            }
            catch (Exception ex)
            {

            }

            return null;
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // Only the name and locked-by columns pass true and a positive number; the other
                // four pass false and -1.
                List<GridColumn> columnsSource = new List<GridColumn>()
                {
                    new GridColumn("GPO_ID", "ID", false, -1),
                    new GridColumn("Gpo Name", "Gpo Name", true, 1),
                    new GridColumn("LockedBy", "Locked By", true, 2),
                    new GridColumn("Created On", "Created Date", false, -1),
                    new GridColumn("Last Modified On", "Modified Date", false, -1),
                    new GridColumn("PATH", "Path", false, -1)
                };
                PrepareGridColumns(columnsSource, dgv);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        public SoldeVik.GPOAdmin.Common.AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.LOCKED;
            }
            set
            {
            }
        }

        #endregion
    }
}
