/*
 * Supplies the workflow view of requests to modify GPOs. GetFormData reads the same shared request
 * file as the create-request view, with the same exclusive open, retry loop and role filtering. It
 * takes the GPO_MODIFY_REQUESTS table instead and removes no placeholder rows. Its context menu is
 * the role menu with the Compare items appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPOAdmin.Common.Entities;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using System.Windows.Forms;
using SoldeVik.Logger;
using System.Threading;
using System.IO;
using SoldeVik.GPOAdmin.Utils;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class RequestModifyFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Request To Modify GPO";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                if (isWFAdmin && WFConfiguration.Execute)
                {
                    // Concat and ToList build a new list on each read, leaving the stored menu
                    // lists unchanged, and the Compare items come after the role items.
                    return AppConstants.ContextMenuItems["Executor"].Concat(AppConstants.ContextMenuItems["Compare"]).ToList<ContextMenuItem>();
                }
                else
                    return AppConstants.ContextMenuItems["Request"].Concat(AppConstants.ContextMenuItems["Compare"]).ToList<ContextMenuItem>();
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // This empty table with no columns is returned when workflow is disabled or every
            // attempt fails.
            DataTable dt = new DataTable();
            if (!WFConfiguration.isWfDisabled)
            {
                try
                {
                    bool readSuccess = false;
                    int noOfretries = 0;

                    while (!readSuccess)
                    {
                        try
                        {
                            // With FileShare.None, the open fails while any other handle holds the
                            // file, and that failure is what the loop retries.
                            using (FileStream _FileStream = new FileStream(objAdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath
                                            , FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                            {
                                // This is marked before reading, so read or filter errors break
                                // out rather than retry.
                                readSuccess = true;

                                DataSet dsRequests = Table_Schemas.getWF_GPORequests();
                                dsRequests.ReadXml(_FileStream);
                                // The file is released before filtering, so other readers are not
                                // kept waiting on it.
                                _FileStream.Close();
                                dt = dsRequests.Tables["GPO_MODIFY_REQUESTS"];
                                // A domain admin is checked first and gets every row; executors
                                // come next and then approvers. With none of these flags, the
                                // whole table is returned.
                                if (WFConfiguration.isDomainAdmin)
                                    return dt;
                                else if (WFConfiguration.Execute && WFConfiguration.isExecutorExists)
                                {
                                    // Executors see the approved requests and those whose execution failed.
                                    DataRow[] drFiltered = dt.Select(@"RequestStatus='" + AppConstants.WorkFlowStatus.Approved + @"' OR RequestStatus='" + AppConstants.WorkFlowStatus.ExecutionFailed + "'");
                                    // When nothing matches, Clone gives a copy with the columns
                                    // and no rows, since CopyToDataTable throws when there are no
                                    // rows.
                                    dt = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dt.Clone();
                                }
                                else if (WFConfiguration.Approve && WFConfiguration.isExecutorExists)
                                {
                                    // Approvers see only the rows that are still at Requested.
                                    DataRow[] drFiltered = dt.Select(@"RequestStatus='" + AppConstants.WorkFlowStatus.Requested + "'");
                                    dt = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dt.Clone();
                                }
                            }
                        }
                        catch (Exception exFileAccess)
                        {
                            if (exFileAccess.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                MessageBox.Show("System is busy. Please refresh the page");
                            }
                            // Unlike the create view, every failure message is logged here, busy
                            // ones included, so each busy attempt writes a log entry.
                            LogError.Publish(exFileAccess.Message);
                            // Counting from 0, busy failures retry until noOfretries passes 4. The
                            // sixth busy failure in a row shows the final message and stops, after
                            // five 5-second waits.
                            if (exFileAccess.Message.ToLower().Contains("because it is being used by another process") && noOfretries > 4)
                            {
                                MessageBox.Show("System is busy. Please try after sometime");
                                break;
                            }
                            else if (!exFileAccess.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                // Any other error stops the loop at once, and dt is returned as it
                                // stands.
                                break;
                            }
                        }

                        noOfretries++;
                        // Thread.Sleep blocks the calling thread between attempts.
                        if (!readSuccess)
                            Thread.Sleep(5000);
                    }
                }
                catch (Exception exGetDtFromFile)
                {
                    LogError.Publish(exGetDtFromFile.Message);
                }
            }

            return dt;
        }



        public void CustomGridColumns(DataGridView dgv)
        {
            // GPO_ID and COPY_ID are carried in the grid but hidden. The visible order runs from
            // name and status through requester and comment to the schedule date and time.
            List<GridColumn> lstGrdColumns = new List<GridColumn>{new GridColumn("Id","ID",false,-1),
                                                                       new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                       new GridColumn("GPO_ID","Gpo Id",false,-1),
                                                                       new GridColumn("COPY_ID","Copy Id",false,-1),
                                                                       new GridColumn("RequestStatus","Status",true,2),
                                                                       new GridColumn("RequestedBy","Requested By",true,3),
                                                                        new GridColumn("RequestedDate","Requested Date",true,4),
                                                                        new GridColumn("Comments","Comment",true,5),
                                                                        new GridColumn("ModifiedBy","Modified By",true,6),
                                                                        new GridColumn("ModifiedDate","Modified Date",true,7),
                                                                        new GridColumn("Date","Schedule Date",true,8),
                                                                        new GridColumn("Time","Schedule Time",true,9)};


            PrepareGridColumns(lstGrdColumns, dgv);
        }

        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.MODIFYGPOREQUESTS;
            }
            set
            {

            }
        }

        #endregion
    }
}
