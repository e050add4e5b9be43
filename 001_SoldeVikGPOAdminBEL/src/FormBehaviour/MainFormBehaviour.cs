/*
 * Supplies the main view of all domain GPOs, which GPO_AD loads with the shared domain and the
 * WF-admin flag, together with its grid layout. FilterContextMenu is a separate static step that
 * disables the listed commands on a menu strip. CustomGridColumns hides the Cloaked column from
 * users who are not WF admins or who are flagged as normal users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Common;
using System.Windows.Forms;
using SoldeVik.GPOAdmin;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.DAL;


namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class MainFormBehaviour : CommonFormBehaviour, IFormBehaviour
    {
        /// <summary>
        /// These are static and shared by all callers; GetFormData resets pasteOption to an empty
        /// string each time the main list loads.
        /// </summary>
        public static string pasteOption;
        public static string pasteName;
        #region IFormBehaviour Members

        public string FormTitle
        {
            get
            {
                return "Domain Group Policy Objects";
            }
            set
            {
            }
        }

        public List<ContextMenuItem> ContextMenuSource
        {
            get
            {
                return AppConstants.ContextMenuItems["Main"];
            }
            set
            {
            }
        }

        /// <summary>
        /// A call through an IFormBehaviour reference reaches the explicit implementation below
        /// instead; this overload always returns null.
        /// </summary>
        public Dictionary<DataTable, List<GridColumn>> GetFormData()
        {
            return null;
        }

        DataTable IFormBehaviour.GetFormData()
        {
            pasteOption = "";
            return GPO_AD.getAllGPO(objAdDomain, objAdDomain.GlobalPath, isWFAdmin);
        }

        /// <summary>
        /// Matching is against the upper-cased item text, so an item titled "Restore from backup"
        /// becomes "RESTORE FROM BACKUP" and is disabled.
        /// </summary>
        static List<string> lstUserBlockedItems = new List<string> { "LOCK", "CLOAK", "COPY", "IMPORT", "RESTORE FROM BACKUP", "RENAME", "UNDO", "BACKUP", "EXPORT", "DISABLE" };
        public static void FilterContextMenu(ContextMenuStrip cms)
        {
            try
            {
                foreach (ToolStripItem item in cms.Items)
                {
                    if (lstUserBlockedItems.Contains(item.Text.ToUpper()))
                    {
                        // Blocked items stay on the menu and are only greyed out. Any exception
                        // ends the loop and leaves the later items as they were.
                        item.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void CustomGridColumns(DataGridView dgv)
        {
            try
            {
                List<GridColumn> lstGrdColumns = new List<GridColumn>{
                                                                    new GridColumn("GPO_ID","ID",false,-1),
                                                                    new GridColumn("Gpo Name","Gpo Name",true,1),
                                                                    new GridColumn("Status","Status",true,2),
                                                                    new GridColumn("Locked","Locked",true,3),
                                                                    new GridColumn("Cloaked","Cloaked",true,4),
                                                                    new GridColumn("Created On","Created Date",true,5),
                                                                    new GridColumn("Last Modified On","Modified Date",true,6),
                                                                    new GridColumn("PATH","Path",false,-1)
                                                                  };
                // Index 4 is the Cloaked entry, and it is replaced with a hidden one. For example,
                // a WF admin who is also flagged as a normal user still has it hidden.
                if (!isWFAdmin || isNormalUser)
                    lstGrdColumns[4] = new GridColumn("Cloaked", "Cloaked", false, -1);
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
                return AppConstants.ScopeNodesTypesEnum.MAINFORM;
            }
            set
            {

            }
        }
        #endregion
    }
}
