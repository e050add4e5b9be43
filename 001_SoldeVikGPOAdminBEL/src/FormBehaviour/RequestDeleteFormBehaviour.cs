/*
 * Backs the grid of requests to delete GPOs in the workflow. GetFormData opens the workflow
 * requests XML file under the domain's global path exclusively, loads it into the request schema
 * dataset and takes its delete-requests table. It then narrows the rows by the user's workflow
 * role: domain admins see every row, executors see approved or failed-execution requests, and
 * approvers see only new requests. A file held by another process is retried every five seconds,
 * and the context menu likewise changes with the user's role and execute right.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    /// <summary>
    /// Requests to Delete Form Behaviour. 
    /// </summary>
    public class RequestDeleteFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        public string FormTitle
        {
            get
            {
                return "Request to Delete GPO";
            }
            set
            {
            }
        }

        /// <summary>
        /// Context menu items
        /// </summary>
        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // Workflow admins with the execute right get the Executor items, and every other
                // user gets the Request items. In both cases the View items follow, and Concat
                // builds a new list on each read.
                return isWFAdmin&&WFConfiguration.Execute ?
                   AppConstants.ContextMenuItems[AppConstants.wfRequestStatuses.Executor.ToString()].Concat(AppConstants.ContextMenuItems[AppConstants.wfRequestStatuses.View.ToString()]).ToList()
                   : AppConstants.ContextMenuItems[AppConstants.wfRequestStatuses.Request.ToString()].Concat(AppConstants.ContextMenuItems[AppConstants.wfRequestStatuses.View.ToString()]).ToList();
            }
            set
            {
            }
        }

        /// <summary>
        /// Get Dataset which contains all the Pending/ Rejected/ Deleted/ Ready to Execute Data.
        /// </summary>
        /// <returns></returns>
        public DataTable GetFormData()
        {
            // Returned as it stands, a table with no columns, when workflow is disabled or the
            // file can't be opened or read.
            DataTable dtDeleteRequests = new DataTable();

            if (!WFConfiguration.isWfDisabled)
            {
                try
                {

                    bool isDone = false;
                    int noOfretries = 0;
                    while (!isDone)
                    {
                        try
                        {


                            // FileShare.None holds the file exclusively while it is read. Another
                            // process that opens it at the same time fails with the in-use error
                            // the catch below retries on.
                            using (FileStream fs = new FileStream(objAdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                            {
                                // Set before the read, so an exception after the file has opened
                                // ends the loop instead of starting another attempt.
                                isDone = true;
                                DataSet dsResults = Table_Schemas.getWF_GPORequests();
                                dsResults.ReadXml(fs);
                                fs.Close();

                                dtDeleteRequests = dsResults.Tables["GPO_DELETE_REQUESTS"];

                                // Domain admins get every delete request, whatever its status. The
                                // return leaves the using block, which closes the stream.
                                if (WFConfiguration.isDomainAdmin)
                                    return dtDeleteRequests;

                                // Users who are neither an executor nor an approver, or where no
                                // executor exists, fall through with the full unfiltered table.
                                if (WFConfiguration.Execute && WFConfiguration.isExecutorExists)
                                {
                                    DataRow[] drFiltered = dtDeleteRequests.Select("RequestStatus='" + AppConstants.WorkFlowStatus.Approved.ToString() + "' OR RequestStatus='" + AppConstants.WorkFlowStatus.ExecutionFailed.ToString() + "'");
                                    // CopyToDataTable throws on an empty array, so no matching
                                    // rows gives an empty Clone that keeps the columns the grid
                                    // expects.
                                    dtDeleteRequests = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dtDeleteRequests.Clone();
                                }
                                else if (WFConfiguration.Approve && WFConfiguration.isExecutorExists)
                                {
                                    DataRow[] drFiltered = dtDeleteRequests.Select("RequestStatus='" + AppConstants.WorkFlowStatus.Requested.ToString() + "'");
                                    dtDeleteRequests = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dtDeleteRequests.Clone();
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // The in-use case is picked out by the text of the exception message.
                            // Each busy attempt shows this box before any retry decision.
                            if (exc.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                MessageBox.Show("System is busy. Please refresh the page");
                            }
                            Logger.LogError.Publish(exc.Message);
                            // A busy file breaks out only once noOfretries exceeds 4. Counting
                            // attempts 0 to 5, that is up to six tries, about 25 seconds of waits.
                            // Any other error ends the loop at once.
                            if (exc.Message.ToLower().Contains("because it is being used by another process") && noOfretries > 4)
                            {
                                MessageBox.Show("System is busy. Please try after sometime");
                                break;
                            }
                            else
                                if (!exc.Message.ToLower().Contains("because it is being used by another process"))
                                    break;
                        }
                        // Counts every pass, the successful one included. After a success isDone
                        // ends the loop, so the extra count has no effect.
                        noOfretries += 1;

                        // Waits only between attempts on a busy file.
                        if (!isDone)
                            Thread.Sleep(5000); // To avoid busy validation.
                    }

                }
                catch (Exception exc)
                {
                    Logger.LogError.Publish(exc.Message);
                }
            }
            

            // On a break, this is the table from before the failed attempt. Here that is the empty
            // one.
            return dtDeleteRequests;
        }


        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            //Column Names
            List<GridColumn> colFieldNames = new List<GridColumn>()
                       {
                           new GridColumn("Id","ID",false,-1),
                           new GridColumn("Gpo Name","Gpo Name",true,1),
                           new GridColumn("GPO_ID","GPO_ID",false,-1),
                           new GridColumn("RequestStatus","Status",true,2),
                           new GridColumn("RequestedBy","Requested By",true,3),
                           new GridColumn("RequestedDate","Requested Date",true,4),
                           new GridColumn("Comments","Comment",true,5),
                           new GridColumn("ModifiedBy","Modified By",true,6),
                           new GridColumn("ModifiedDate","Modified Date",true,7),
                           new GridColumn("Date","Schedule Date",true,8),
                           new GridColumn("Time","Schedule Time",true,9)
                       };
           
           
            // Id and GPO_ID are passed with false and -1 and the other nine columns with true and
            // positions 1 to 9. PrepareGridColumns applies the list to dgv.
            PrepareGridColumns(colFieldNames,dgv);
        }


        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.DELETEGPOREQUESTS;
            }
            set
            {
            }
        }
    }


}
