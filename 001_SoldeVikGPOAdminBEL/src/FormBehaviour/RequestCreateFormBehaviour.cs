/*
 * Supplies the workflow view of requests to create GPOs. GetFormData opens the shared request XML
 * file under the domain's global path exclusively, and retries while another process holds it. It
 * reads the file into the request DataSet schema, takes the GPO_CREATE_REQUESTS table, drops
 * placeholder rows and narrows the rows by the user's workflow role. The context menu follows the
 * shared isWFAdmin flag and the Execute setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Common;
using System.Windows.Forms;
using SoldeVik.Logger;
using System.Threading;
using System.IO;
using SoldeVik.GPOAdmin.Utils;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class RequestCreateFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Requests to Create GPO";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                // The executor menu needs both the WF-admin flag and the Execute setting;
                // otherwise the request menu is shown.
                if (isWFAdmin && WFConfiguration.Execute)
                {
                    return AppConstants.ContextMenuItems["Executor"];
                }
                else
                    return AppConstants.ContextMenuItems["Request"];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // This empty table with no columns is what comes back when workflow is disabled or the
            // file cannot be read.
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
                            // file, and that failure is what drives the retry loop.
                            using (FileStream _FileStream = new FileStream(objAdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath
                                            , FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                            {
                                // This is set as soon as the open succeeds, so a failure while
                                // reading or filtering is not retried. Its message is not a
                                // sharing one, so the catch breaks out.
                                readSuccess = true;

                                DataSet dsRequests = Table_Schemas.getWF_GPORequests();
                                dsRequests.ReadXml(_FileStream);
                                // Closing here releases the exclusive lock before filtering,
                                // instead of holding it to the end of the using block.
                                _FileStream.Close();
                                dt = dsRequests.Tables["GPO_CREATE_REQUESTS"];
                                try
                                {

                                    // Rows named exactly 'dummytestgpo' are removed. A failure
                                    // here is logged, and the method carries on.
                                    var drCurrentGpo = dt.Select(@"[Gpo Name]='dummytestgpo'");
                                    foreach (DataRow item in drCurrentGpo)
                                    {
                                        dt.Rows.Remove(item);
                                    }

                                }
                                catch (Exception exDataBlank)
                                {
                                    LogError.Publish(exDataBlank.Message);
                                }
                                // The checks run in this order, so a domain admin gets every row
                                // even with Execute or Approve set. A user with both Execute and
                                // Approve gets the executor filter, and a user with none of these
                                // flags gets the whole table.
                                if (WFConfiguration.isDomainAdmin)
                                    return dt;
                                else if (WFConfiguration.Execute && WFConfiguration.isExecutorExists)
                                {
                                    // Executors see the approved requests and those whose execution failed.
                                    DataRow[] drFiltered = dt.Select(@"RequestStatus='" + AppConstants.WorkFlowStatus.Approved + @"' OR RequestStatus='" + AppConstants.WorkFlowStatus.ExecutionFailed + "'");
                                    // Clone gives the same columns with no rows, so the grid keeps
                                    // its layout when nothing matches; CopyToDataTable throws on
                                    // an empty source.
                                    dt = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dt.Clone();
                                }
                                else if (WFConfiguration.Approve && WFConfiguration.isExecutorExists)
                                {
                                    // Approvers see only the requests that are still Requested.
                                    DataRow[] drFiltered = dt.Select(@"RequestStatus='" + AppConstants.WorkFlowStatus.Requested + "'");
                                    dt = drFiltered.Length > 0 ? drFiltered.CopyToDataTable() : dt.Clone();
                                }
                            }
                        }
                        catch (Exception exFileAccess)
                        {
                            // The sharing case is recognised by this English message text,
                            // compared in lower case. Each busy attempt shows this message box
                            // before waiting.
                            if (exFileAccess.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                MessageBox.Show("System is busy. Please refresh the page");
                            }
                            // Sharing failures are not logged, and neither is "the source contains
                            // no datarows", which is what CopyToDataTable throws for an empty
                            // source.
                            if (!exFileAccess.Message.ToLower().Contains("the source contains no datarows") &&
                                        !exFileAccess.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                LogError.Publish(exFileAccess.Message);
                            }
                            // noOfretries is 0 on the first attempt, so busy failures at counts 0
                            // to 4 retry and the sixth in a row gives up. That is five waits of 5
                            // seconds, about 25 seconds in all.
                            if (exFileAccess.Message.ToLower().Contains("because it is being used by another process") && noOfretries > 4)
                            {
                                MessageBox.Show("System is busy. Please try after sometime");
                                break;
                            }
                            else if (!exFileAccess.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                // Any failure other than a sharing one ends the loop at once, and
                                // dt is returned as it stands.
                                break;
                            }
                        }

                        noOfretries++;
                        // Only a failed open waits before the next try, and Thread.Sleep blocks
                        // the calling thread meanwhile.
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
            // The two columns headed "Status" are never both visible: Gpo Status is hidden, and
            // RequestStatus shows at display index 4.
            List<GridColumn> lstGrdColumns = new List<GridColumn>{new GridColumn("Id","ID",false,-1),
                                                                       new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                       new GridColumn("Templates Name","Template",true,2),
                                                                       new GridColumn("Templates ID","Template ID",false,-1),                                                                       
                                                                        new GridColumn("Comments","Comment",true,3),
                                                                        new GridColumn("Gpo Status","Status",false,-1),                                                                        
                                                                        new GridColumn("RequestStatus","Status",true,4),
                                                                        new GridColumn("WmiFilter","Wmi Filter",true,5),
                                                                        new GridColumn("RequestedBy","Requested By",true,6),
                                                                        new GridColumn("RequestedDate","Requested Date",true,7),
                                                                        new GridColumn("ModifiedBy","Modified By",true,8),
                                                                        new GridColumn("ModifiedDate","Modified Date",true,9),
                                                                        new GridColumn("Date","Schedule Date",true,10),
                                                                        new GridColumn("Time","Schedule Time",true,11),
                                                                        new GridColumn("Gpo Status ID","Gpo Status ID",false,-1)};

            PrepareGridColumns(lstGrdColumns, dgv);
        }

        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.CREATEGPOREQUESTS;
            }
            set
            {

            }
        }

        #endregion
    }
}
