/*
 * Supplies the scheduled-backups view: the DAL fills a fresh local app-settings table with the
 * backup schedules, and the grid shows each GPO's frequency, date, time and comments. Unlike the
 * other data views, it passes neither objAdDomain nor dtAllGpos to the DAL. Its menu is the
 * Schedule list from AppConstants.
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
    public class ScheduledBackupsFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Scheduled Backups";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["Schedule"];
            }
            set
            {
            }
        }

        public DataTable GetFormData()
        {
            // A table of this view's own, so the shared dtAllGpos stays the domain GPO list of the
            // views that read it.
            DataTable dtSchedules = Table_Schemas.GPO_APP_SETTINGS_LOCAL();
            // Whatever table the DAL returns goes straight to the caller. There is no exception
            // handling here, so a DAL failure reaches the caller.
            return GpoAppSettings_Xml_DL.getScheduledBackups(dtSchedules);
        }

        public void CustomGridColumns(System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                // Both IDs, the path and Status are hidden. The visible columns run Gpo Name,
                // Frequency, Date, Hours, Minutes and Comments at display indices 1 to 6, with the
                // time split into separate Hours and Minutes columns.
                List<GridColumn> lstGrdColumns = new List<GridColumn>{new GridColumn("ID","ID",false,-1),
                                                                    new GridColumn("GPO_ID","GPO Id",false,-1),
                                                                    new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                    new GridColumn("Path","Path",false,-1),
                                                                    new GridColumn("Frequency","Frequency",true,2),
                                                                    new GridColumn("Date","Date",true,3),
                                                                    new GridColumn("Hours","Hours",true,4),
                                                                    new GridColumn("Minutes","Minutes",true,5),
                                                                    new GridColumn("Comments","Comments",true,6),
                                                                    new GridColumn("Status","Status",false,-1)};

                PrepareGridColumns(lstGrdColumns, dgv);
            }
            catch (Exception exProcessing)
            {
                LogError.Publish(exProcessing);
            }
        }


        /// <summary>
        /// The value is fixed at SCHEDULEBKPS, and the setter ignores assignments, as the FormTitle
        /// and ContextMenuSource setters also do.
        /// </summary>
        public AppConstants.ScopeNodesTypesEnum FormID
        {
            get
            {
                return AppConstants.ScopeNodesTypesEnum.SCHEDULEBKPS;
            }
            set
            {

            }
        }

        #endregion
    }
}
