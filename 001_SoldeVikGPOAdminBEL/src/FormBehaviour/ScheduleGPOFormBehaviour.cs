/*
 * Supplies the scheduled-GPO form with its title, context menu, data table, grid layout and form
 * identity. The menu and the data both branch on the same test: a workflow admin with execution
 * configured gets the "Executor" items and the "Admin" request list, and everyone else gets
 * "Request" items and the "NormalUser" list. Data is read from the schedule-request store under
 * the domain's global path, shaped by the shared schema. The column list is handed to the base
 * class's PrepareGridColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPOAdmin.Common;
using System.Data;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin.DAL;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class ScheduleGPOFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        /// <summary>
        /// The title is fixed, and the setter discards any value assigned to it.
        /// </summary>
        public string FormTitle
        {
            get
            {
                return "Scheduled GPO";
            }
            set
            {
            }
        }

        /// <summary>
        /// Each read builds a new list, with the "View" items always placed after the role-specific
        /// items. The setter is ignored.
        /// </summary>
        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                if (isWFAdmin && WFConfiguration.Execute)
                {
                    return AppConstants.ContextMenuItems["Executor"].Concat(AppConstants.ContextMenuItems["View"]).ToList();
                }
                else
                { return AppConstants.ContextMenuItems["Request"].Concat(AppConstants.ContextMenuItems["View"]).ToList(); }
            }
            set { }
        }

        public DataTable GetFormData()
        {
            // When workflow is disabled this returns null instead of an empty table, so callers
            // must handle null.
            if (!WFConfiguration.isWfDisabled)
            {
                if (isWFAdmin && WFConfiguration.Execute)
                {
                    // Only the role string differs between the two calls. The store path is the
                    // domain's global path joined with the schedule-request subpath.
                    return GpoAppSettings_Xml_DL.getScheduleRequests(objAdDomain.UserName, "Admin", objAdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getScheduleRequests());
                }

                else
                { return GpoAppSettings_Xml_DL.getScheduleRequests(objAdDomain.UserName, "NormalUser", objAdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getScheduleRequests()); }
            }

            else
                return null;
        }


        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                // Each entry gives the column name, header, visibility and position. ID, Templates
                // ID, Gpo Status ID, GPO_ID and COPY_ID stay hidden, while their data remains
                // available to the row.
                List<GridColumn> gridColumns = new List<GridColumn>()
                    {
                        new GridColumn("Id","ID",false,-1),                                                     
                        new GridColumn("Gpo Name","Gpo Name",true,1),
                        new GridColumn("Request Type","Request Type",true,2),
                        new GridColumn("RequestStatus","RequestStatus",true,3),
                        new GridColumn("Templates ID","Templates ID",false,4),
                        new GridColumn("Gpo Status ID","Gpo Status ID",false,5),
                        new GridColumn("Templates Name","Templates Name",true,6),
                        new GridColumn("WmiFilter","WmiFilter",true,7),
                        new GridColumn("Requested By","Requested By",true,8),
                        new GridColumn("Comments","Comments",true,9),
                        new GridColumn("Created Date","Created Date",true,10),
                        new GridColumn("Modified By","Modified By",true,11),
                        new GridColumn("Modified Date","Modified Date",true,12),
                        new GridColumn("Schedule Date","Schedule Date",true,13),
                        new GridColumn("Schedule Time","Schedule Time",true,14),
                        new GridColumn("GPO_ID","GPO_ID",false,15),
                        new GridColumn("COPY_ID","COPY_ID",false,16)
                    };

                this.PrepareGridColumns(gridColumns, dgv);
            }
            catch (Exception ex)
            {
                // A failure while preparing the columns is logged and swallowed, so the form still
                // opens with the grid in whatever state it reached.
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// The form identity is fixed to ScheduleGPO, and assignments to it are ignored.
        /// </summary>
        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.ScheduleGPO;
            }
            set
            {

            }
        }
    }
}
