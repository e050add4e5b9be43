/*
 * Supplies the view of the current user's workflow requests, which the DAL reads from the request
 * file under the domain's global path and matches on objAdDomain.UserName. When workflow is
 * disabled no data is loaded, and the context menu offers only the delete-request item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin;
using SoldeVik.GPOAdmin.Common;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Utils;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class MyRequestFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "My Requests";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // A new one-item list is built on every read, with its text taken from
                // AppConstants.delRequest.
                return new List<ContextMenuItem> { new ContextMenuItem { ItemText= AppConstants.delRequest.ToString(), ImagePath = "Iamge1.jpg" } };
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // With workflow disabled this returns null, whereas the create and modify request
            // views return an empty DataTable in that case.
            if (!WFConfiguration.isWfDisabled)
            {
                // The path is GlobalPath with wfRequestsGlobalPath appended, which is the same
                // file the create and modify request views open exclusively.
                return GpoAppSettings_Xml_DL.getMyWFRequests(objAdDomain.UserName, objAdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath, Table_Schemas.getMYWFRequests());
            }
            else
            {
                return null;
            }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // The request ID is hidden, and the other seven columns show in list order at
                // display indices 1 to 7.
                List<GridColumn> lstGrdColumns = new List<GridColumn>{new GridColumn("Id","ID",false,-1),
                                                                    new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                    new GridColumn("Request Type","Request Type",true,2),                                                                    
                                                                    new GridColumn("RequestStatus","RequestStatus",true,3),
                                                                    new GridColumn("Comments","Comments",true,4),
                                                                    new GridColumn("Created Date","Created Date",true,5),
                                                                    new GridColumn("Modified By","Modified By",true,6),
                                                                    new GridColumn("Modified Date","Modified Date",true,7)};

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
                return AppConstants.ScopeNodesTypesEnum.MYREQUESTS;
            }
            set
            {

            }
        }

        #endregion
    }
}
