/*
 * Supplies the view of GPOs checked out by the current user, built by the DAL from the shared
 * domain, the shared dtAllGpos table and an app-settings schema. dtAllGpos is passed in as
 * whatever it currently holds, so it has to be filled before this view loads. The grid shows the
 * name, the lock state and who checked the GPO out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class MyCheckOutFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Checked Out by Me Group Policy Objects";
            }
            // The title is fixed; assignments through the setter are ignored.
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["CheckedOut"];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // The DAL's table is returned directly, with no exception handling here, so a DAL
            // failure reaches the caller.
            return GpoAppSettings_Xml_DL.getCheckedOutGpos(objAdDomain, dtAllGpos, Table_Schemas.GPO_APP_SETTINGS("1"), 1);
        }

        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                // The date and path columns are listed only so that they can be hidden. The
                // visible order is name, Locked, then Checked Out By.
                List<GridColumn> lstGrdColumns = new List<GridColumn>{
                                                                    new GridColumn("GPO_ID","ID",false,-1),
                                                                     new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                     new GridColumn("Locked","Locked",true,2),
                                                                    new GridColumn("Created On","Created Date",false,-1),
                                                                    new GridColumn("Last Modified On","Modified Date",false,-1),
                                                                    new GridColumn("PATH","Path",false,-1),
                                                                    new GridColumn("CheckOutBy","Checked Out By",true,3)};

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
                return AppConstants.ScopeNodesTypesEnum.CHECKEDOUTBYME;
            }
            set
            {

            }
        }

        #endregion
    }
}
