/*
 * Describes the grid view of checked-out Group Policy Objects for the shared form behaviour
 * contract. It supplies a fixed title, a context menu looked up under "CheckedOut", rows from the
 * checked-out query and a seven-column grid layout.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class CheckOutFormBehaviour : CommonFormBehaviour,IFormBehaviour
    {
        /// <summary>
        /// The empty setter discards assignments, so the title stays constant.
        /// </summary>
        public string FormTitle { get { return "Checked Out Group Policy Objects"; } set { } }
        public List<ContextMenuItem> ContextMenuSource { get { return AppConstants.ContextMenuItems["CheckedOut"]; } set { } }

        public System.Data.DataTable GetFormData()
        {
            // Uses the domain and the all-GPO table inherited from the base behaviour, so those
            // must be set before this runs.
            return GpoAppSettings_Xml_DL.getCheckedOutGpos(objAdDomain, dtAllGpos, (Table_Schemas.GPO_APP_SETTINGS("1")), 0);
        }

        void IFormBehaviour.CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                List<GridColumn> lstCol = new List<GridColumn>()
                {
                    new GridColumn("GPO_ID","ID",false,-1),
                    new GridColumn("Gpo Name","Gpo Name",true,1),	
                    new GridColumn("Locked","Locked",true,2),			
                    new GridColumn("Created On","Created Date",false,-1),
                    new GridColumn("Last Modified On","Modified Date",false,-1),
                    new GridColumn("PATH","Path",false,-1),
                    new GridColumn("CheckOutBy","Checked Out By",true,3),
                };
                // Any exception here is logged and swallowed, so the caller never sees it.
                PrepareGridColumns(lstCol, dgv);
            }
            catch (Exception ex) { LogError.Publish(ex); }
        }

        public AppConstants.ScopeNodesTypesEnum FormID { get { return AppConstants.ScopeNodesTypesEnum.CHECKEDOUTGPOS; } set { } }
    }
}
