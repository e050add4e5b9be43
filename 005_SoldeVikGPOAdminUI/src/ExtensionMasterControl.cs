/*
 * Shows the Group Policy objects of one view in a grid and runs the actions chosen from the top
 * menu, the toolbar or the grid's context menus. onFormLoad and onFormLoadWithFilter turn a view's
 * display text into _nodeType and pick a behaviour through FormLoadManager. They rebuild the menus
 * for the user's role, disable the control and start bgWorkerOnLoad. DoWork fills dtGposonLoad
 * through LoadGPOS. RunWorkerCompleted then binds the grid, restores the selection, sets the
 * toolbar and enables the control again. Every menu, toolbar and context-menu click goes to
 * cmsRow_ItemClicked, which runs the action for each selected row and reloads as the returned
 * LoadStatus asks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.Logger;
using Microsoft.Win32;
using System.IO;
using System.Linq;

namespace SoldeVik.GPOAdmin_UI
{
    public partial class ExtensionMasterControl :Base.BaseUC
    {
        /// <summary>
        /// Upper-case texts of row context-menu items that are disabled for normal users and for
        /// approvers who are not domain admins. grdMasterGpoControl_MouseDown compares them with
        /// item.Text.ToUpper(), so an entry must match the menu text exactly, spaces included. For
        /// example, "Add Comments" becomes "ADD COMMENTS" and is disabled.
        /// </summary>
        private static List<string> lstUserBlockedItems = new List<string> { "LOCK", "CLOAK", "COPY", "IMPORT", "RESTORE FROM BACKUP", "RENAME", "UNDO", "BACKUP", "EXPORT", "DISABLE" , "ADD COMMENTS"};
        /// <summary>
        /// Static, so a value written through the MasterGridCopyGPOID setter is shared by every
        /// instance of this control. The getter rebuilds its result from the grid and the domain
        /// instead of reading this.
        /// </summary>
        private static string gpoCopyid = string.Empty;
        /// <summary>
        /// cmsRow is the menu for a right click on a selected row, and cmsGrid is the menu for a
        /// click anywhere else in the grid. Both are cleared and rebound on each right click, and
        /// both send their clicks to cmsRow_ItemClicked.
        /// </summary>
        ContextMenuStrip cmsRow = new ContextMenuStrip();
        ContextMenuStrip cmsGrid = new ContextMenuStrip();
        private string pasteName = string.Empty;
        /// <summary>
        /// Behaviour of the current view. It supplies the context-menu source, the grid data, the
        /// column setup and the FormID read by ChangeToolBarCommandStatus. It is assigned before
        /// bgWorkerOnLoad starts, because LoadGPOS calls it on the worker thread.
        /// </summary>
        IFormBehaviour formBehaviour;
        /// <summary>
        /// Holds the text passed to the constructor. onFormLoad has a parameter of the same name
        /// that hides this field, so switching views from the menus leaves it unchanged, and a
        /// Partial reload returns here.
        /// </summary>
        string nodeType;
        /// <summary>
        /// The last term entered in the search box. LoadGPOS filters only when it is neither empty
        /// nor AppConstants.SearchText. Because it persists, every later reload reapplies the same
        /// filter until Home or a failed search clears it.
        /// </summary>
        string strSearchText = "";

        /// <summary>
        /// Text that FillNotAvailable writes into every details label.
        /// </summary>
        static string NotAvail = "N/A";
        /// <summary>
        /// Index of the last grid row an action was run on, or -1 when none was. After a reload it
        /// is selected again, but only while the grid still has that many rows.
        /// </summary>
        int rowIndex = -1;
        /// <summary>
        /// Index of the row most recently acted on or right-clicked. It is overwritten by every
        /// action loop and every row context menu.
        /// </summary>
        int selectedRowIndex = -1;
        /// <summary>
        /// The view as an enum, found by matching the display text against
        /// AppConstants.ScopeNodesTypesALL with case ignored. When no value matches, FirstOrDefault
        /// gives the enum's default value.
        /// </summary>
        public AppConstants.FormType _nodeType;
        /// <summary>
        /// Set by btnSearch_Click from the search combo: index 0 ("Name") gives Name and any other
        /// index gives StringBased. LoadGPOS reads it to pick the filter.
        /// </summary>
        public AppConstants.GPO_Search SearchType { get; set; }
        FormWait frmWait = new FormWait();
        /// <summary>
        /// Each timer closes its context menu 1000 ms after the pointer leaves it, unless the
        /// pointer comes back first and stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer gridRowContextMenuTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer gridContextMenuTimer = new System.Windows.Forms.Timer();
        
        /// <summary>
        /// Snapshot of the selected GPO's ID, path, copy name, name and the loaded table. It is
        /// handed to OpenCustomForms.customFormAction and to GPODetailsAdvance.
        /// </summary>
        MasterGridSelectedItems gridselItems;
        /// <summary>
        /// Rows of the current view. LoadGPOS writes this table, sometimes on the worker thread,
        /// and the UI-thread code reads it only after loading ends: grid binding, the toolbar state
        /// and the record count.
        /// </summary>
        DataTable dtGposonLoad;

        /// <summary>
        /// This is a composite format template: {0} is filled with the selected GPO name and {1}
        /// with the selected GPO ID, joined by "_" and the text of AppConstants.commons.Copy_of_. For a
        /// GPO named "Sales" with ID "X", the result is "Sales_" + that text + "X". The result is
        /// looked up by name in MasterGridCopyGPOID.
        /// </summary>
        private string copyNameFormat = string.Concat("{0}_", AppConstants.commons.Copy_of_.ToString(), "{1}");
        /// <summary>
        /// Wires the event handlers, builds the role-dependent menus and starts the first load for
        /// _nodeType. Any exception is only logged, so the control can appear with menus built but
        /// no data.
        /// </summary>
        public ExtensionMasterControl(string _nodeType)
        {
            // Must run first: every statement below uses the controls it creates.
            InitializeComponent();

            try
            {
                // The node type is kept so that reloads after actions (Partial and Full) return to
                // the node this control was created for.
                nodeType = _nodeType;
                grdMasterGpoControl.MouseDown += new MouseEventHandler(grdMasterGpoControl_MouseDown);
                // Both context menus share one dispatcher, which tells an action apart by the
                // clicked item's Name or Text, not by which menu raised it.
                cmsRow.ItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                cmsGrid.ItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                // Filters and WorkFlow entries are views, so they switch the grid's view by their
                // text instead of running an action.
                tsmiCategorize.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsmiCategorize_DropDownItemClicked);
                tsWorkflow.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsmiCategorize_DropDownItemClicked);
                // Restore Deleted GPOs sits in this drop-down, so one click on it reaches this
                // dispatcher and also tsmiRestoreDeleted_Click.
                tsmiBackupRestore.DropDownItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                tsmiRestoreDeleted.Click += new EventHandler(tsmiRestoreDeleted_Click);
                // Reports, More, Configuration and Create entries are actions or dialogs, decided
                // in cmsRow_ItemClicked.
                tsmiReports.DropDownItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                tsOther.DropDownItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                tsmiConfiguration.DropDownItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                tsCreate.DropDownItemClicked += new ToolStripItemClickedEventHandler(cmsRow_ItemClicked);
                // Home and Help have no drop-down, so MenuStripTop_ItemClicked also forwards their
                // clicks to cmsRow_ItemClicked.
                tsmiHome.Click += new EventHandler(tsmiHome_Click);
                tsmiHelp.Click += new EventHandler(tsmiHelp_Click);
                // Mono raises no ItemClicked for toolbar items shown in the overflow, only their Click.
                if (Type.GetType("Mono.Runtime") != null)
                    foreach (ToolStripItem item in toolStrip2.Items)
                        item.Click += (s, a) => { if (((ToolStripItem)s).IsOnOverflow) toolStrip2_ItemClicked(toolStrip2, new ToolStripItemClickedEventArgs((ToolStripItem)s)); };
                // Builds the menus once before the first load; onFormLoad calls it again for each
                // view it loads.
                dynamicMenuContents();
                // Starts the first view load; the control stays disabled until bgWorkerOnLoad
                // completes.
                onFormLoad(_nodeType, AdDomain);
              
                // Each top drop-down closes as soon as the pointer leaves it.
                tsWorkflow.DropDown.MouseLeave += new EventHandler(Hide_tsWorkflowMenu);
                tsCreate.DropDown.MouseLeave += new EventHandler(Hide_tsCreateMenu);
                tsmiCategorize.DropDown.MouseLeave += new EventHandler(Hide_tsmiCategorizeMenu);
                tsmiBackupRestore.DropDown.MouseLeave += new EventHandler(Hide_tsmiBackupRestoreMenu);
                tsmiReports.DropDown.MouseLeave += new EventHandler(Hide_tsmiReportsMenu);
                tsmiConfiguration.DropDown.MouseLeave += new EventHandler(Hide_tsmiConfigurationMenu);
                tsOther.DropDown.MouseLeave += new EventHandler(Hide_tsOtherMenu);
                // Enter stops and leave starts the close timer for each context menu.
                cmsGrid.MouseEnter += new EventHandler(cmsGrid_MouseEnter);
                cmsGrid.MouseLeave += new EventHandler(cmsGrid_MouseLeave);
                cmsRow.MouseLeave += new EventHandler(cmsRow_MouseLeave);
                cmsRow.MouseEnter += new EventHandler(cmsRow_MouseEnter);
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the full exception.
                LogError.Publish(ex.Message);
            }
        }

        ~ExtensionMasterControl()
        {
        }

        /// <summary>
        /// Rebuilds the top menu items for the user's role. Static WFConfiguration flags
        /// (isNormalUser, isDomainAdmin, isWfDisabled) are combined with instance flags of
        /// WF_Configuration (isApprover, isExecutor). It runs from the constructor and from every
        /// load, so each drop-down is cleared before it is refilled.
        /// </summary>
        public void dynamicMenuContents()
        {
            try
            {
                WFConfiguration wfConfig = WF_Configuration;
                // Deleting audit reports is off for normal users and for approvers who are not
                // domain admins, and on for everyone else.
                if (WFConfiguration.isNormalUser)
                {
                    tsmiDeleteGPOAudit.Enabled = false;
                }
                else if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                {
                    tsmiDeleteGPOAudit.Enabled = false;
                }
                else
                {
                    tsmiDeleteGPOAudit.Enabled = true;
                }
                // The WorkFlow menu follows the workflow switch alone, whatever the role.
                if (WFConfiguration.isWfDisabled)
                {
                    tsWorkflow.Enabled = false;
                }
                else
                {
                    tsWorkflow.Enabled = true;
                }
                // The Filters list is the scope node names except "Deleted GPOs", plus five fixed
                // texts and Advance Search. Those texts must stay identical to the ones compared
                // in tsmiCategorize_DropDownItemClicked, or the item falls through to onFormLoad
                // as a plain view name.
                tsmiCategorize.DropDownItems.Clear();
                foreach (string item in AppConstants.ScopeNodesTypes.Values)
                {
                    if (item != "Deleted GPOs")
                    {
                        tsmiCategorize.DropDownItems.Add(item);
                    }
                }
                tsmiCategorize.DropDownItems.Add("Domain Linked GPOs");
                tsmiCategorize.DropDownItems.Add("Site Linked GPOs");
                tsmiCategorize.DropDownItems.Add("OU Linked GPOs");
                tsmiCategorize.DropDownItems.Add("Computer Settings Disabled GPOs");
                tsmiCategorize.DropDownItems.Add("User Settings Disabled GPOs");
                tsmiCategorize.DropDownItems.Add(AppConstants.AdvanceSearch);

                // With overflow allowed, Help, More, Configuration and Reports, set to AsNeeded,
                // move into the overflow button when the menu is too narrow.
                MenuStripTop.CanOverflow = true;
                // Mono shows no overflow button, so there the menu also takes the logo's room.
                splitContainer3.Panel2Collapsed = Type.GetType("Mono.Runtime") != null;
                tsmiHelp.Overflow = ToolStripItemOverflow.AsNeeded;
                tsOther.Overflow = ToolStripItemOverflow.AsNeeded;
                tsmiConfiguration.Overflow = ToolStripItemOverflow.AsNeeded;
                tsmiReports.Overflow = ToolStripItemOverflow.AsNeeded;
                // Workflow admins who are not normal users get the role-based items. Everyone else
                // gets the reduced menus in the else branch.
                if (this.IS_WF_Admin && !WFConfiguration.isNormalUser)
                {

                    if (WFConfiguration.isNormalUser)
                    {
                        // WMI filter creation is disabled for approvers without domain admin
                        // rights and enabled for the remaining admins.
                        tsmiCreateWMIFilter.Enabled = false;
                    }
                    else if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                    {
                        tsmiCreateWMIFilter.Enabled = false;
                    }
                    else
                    {
                        tsmiCreateWMIFilter.Enabled = true;
                    }

                    if (WFConfiguration.isNormalUser)
                    {
                        // Both restore items follow the same role rule as WMI filter creation.
                        tsmiRestoreDeleted.Enabled = false;
                        tsmiRestoreBackup.Enabled = false;
                    }
                    else if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                    {
                        tsmiRestoreDeleted.Enabled = false;
                        tsmiRestoreBackup.Enabled = false;
                    }
                    else
                    {
                        tsmiRestoreDeleted.Enabled = true;
                        tsmiRestoreBackup.Enabled = true;
                    }

                    // The WorkFlow drop-down lists the workflow scope nodes. Approvers who are not
                    // domain admins also get "My Requests".
                    tsWorkflow.DropDownItems.Clear();
                    foreach (string item in AppConstants.ScopeNodesWorkFlow.Values)
                    {
                        tsWorkflow.DropDownItems.Add(item);
                    }
                    if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                    {
                        tsWorkflow.DropDownItems.Add("My Requests");
                    }
                    tsmiConfiguration.DropDownItems.Clear();
                    // Executors, or approvers while the workflow is disabled, get the admin
                    // configuration list, the More menu and the deleted-GPO view appended to
                    // Filters. Any other admin gets the user list and More disabled.
                    if (wfConfig.isExecutor || (wfConfig.isApprover && WFConfiguration.isWfDisabled))
                    {
                        foreach (string item in AppConstants.MenuStripWFAdmin)
                        {
                            tsmiConfiguration.DropDownItems.Add(item);
                        }
                        tsOther.Enabled = true;
                        tsmiCategorize.DropDownItems.Add(AppConstants.ScopeNodesTypesALL[AppConstants.FormType.DeleteForm]);
                    }
                    else
                    {
                        foreach (string item in AppConstants.MenuStripWFUser)
                        {
                            tsmiConfiguration.DropDownItems.Add(item);
                        }
                        tsOther.Enabled = false;
                    }
                }
                else
                {
                    // Non-admins, or admins who are normal users, get only My Requests and
                    // Scheduled GPO under WorkFlow and the user configuration list. More, both
                    // restores and WMI filter creation are switched off.
                    tsWorkflow.DropDownItems.Clear();
                    tsmiConfiguration.DropDownItems.Clear();
                    tsWorkflow.DropDownItems.Add("My Requests");
                    tsWorkflow.DropDownItems.Add("Scheduled GPO");
                    foreach (string item in AppConstants.MenuStripWFUser)
                    {
                        tsmiConfiguration.DropDownItems.Add(item);
                    }
                    tsOther.Enabled = false;
                    tsmiRestoreDeleted.Enabled = false;
                    tsmiRestoreBackup.Enabled = false;
                    tsmiCreateWMIFilter.Enabled = false;
                }

                // GP Update is taken out of More when General.isOSHigherThanWin7 returns false.
                if (!General.isOSHigherThanWin7())
                {
                    tsOther.DropDownItems.Remove(tsGPUpdate);
                }

                CommonControlStyles.ToolStripRenderStyles(this.MenuStripTop);
                // Resets the search type to "Name" on every rebuild. Since each load rebuilds the
                // menus, the combo returns to Name after any view change.
                cBoxSearch.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Shows a modal ProgressForm titled with data.ToString(). The object parameter matches the
        /// ParameterizedThreadStart delegate, and ShowDialog blocks the calling thread until the
        /// form closes.
        /// </summary>
        public static void ThreadProcProgress(object data)
        {
            try
            {
                ProgressForm frmProgress = new ProgressForm(data.ToString());
                frmProgress.ShowDialog();
                frmProgress.Activate();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        void tsmiHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help path through the shell. A missing file or unknown extension
                // throws and is only logged.
                System.Diagnostics.Process.Start(AppConstants.helpFilePath);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        void tsmiRestoreDeleted_Click(object sender, EventArgs e)
        {
            // Loads the view whose display text is the DELETEDGPOS entry of
            // AppConstants.ScopeNodesTypes.
            onFormLoad(AppConstants.ScopeNodesTypes["DELETEDGPOS"].ToString(), AdDomain);
        }

        void tsmiHome_Click(object sender, EventArgs e)
        {
            // Clearing strSearchText as well as the box makes LoadGPOS skip filtering for the main
            // view.
            txtMainSearch.Text = AppConstants.SearchText;
            strSearchText = "";
            onFormLoad(AppConstants.AppName, AdDomain);
        }

        /// <summary>
        /// Switches the grid to the clicked Filters or WorkFlow entry. The five linked or
        /// disabled-settings texts load the "Linked GPOs" node with a filter enum, Advance Search
        /// is handed to the action dispatcher, and any other text is loaded as a view name. For
        /// example, "Site Linked GPOs" calls onFormLoadWithFilter("Linked GPOs", ...,
        /// SITELINKEDGPOS).
        /// </summary>
        private void tsmiCategorize_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Only the box text is reset here; strSearchText keeps its value.
                txtMainSearch.Text = AppConstants.SearchText;
                if (e.ClickedItem.Text == AppConstants.AdvanceSearch)
                {
                    cmsRow_ItemClicked(sender, e);
                }
                else if (e.ClickedItem.Text == "Domain Linked GPOs")
                {
                    onFormLoadWithFilter("Linked GPOs", AdDomain, AppConstants.FilterBasedMenu.DOMAINLINKEDGPOS);
                }
                else if (e.ClickedItem.Text == "Site Linked GPOs")
                {
                    onFormLoadWithFilter("Linked GPOs", AdDomain, AppConstants.FilterBasedMenu.SITELINKEDGPOS);
                }
                else if (e.ClickedItem.Text == "OU Linked GPOs")
                {
                    onFormLoadWithFilter("Linked GPOs", AdDomain, AppConstants.FilterBasedMenu.OULINKEDGPOS);
                }
                else if (e.ClickedItem.Text == "Computer Settings Disabled GPOs")
                {
                    onFormLoadWithFilter("Linked GPOs", AdDomain, AppConstants.FilterBasedMenu.COMPUTERSETTINGDISABLEDGPO);
                }
                else if (e.ClickedItem.Text == "User Settings Disabled GPOs")
                {
                    onFormLoadWithFilter("Linked GPOs", AdDomain, AppConstants.FilterBasedMenu.USERSETTINGDISABLEDGPO);
                }
                else
                {
                    onFormLoad(e.ClickedItem.Text, AdDomain);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Starts loading the view named by nodeType, a display text. The parameter hides the field
        /// of the same name, so the field is not updated. Steps run in a fixed order: resolve
        /// _nodeType, rebuild the menus, style the grid, disable the control, set the shared
        /// CommonFormBehaviour fields, fetch the behaviour, bind its context menu, then start the
        /// worker.
        /// </summary>
        void onFormLoad(string nodeType, AD_Domain objAdDmn)
        {
            try
            {
                // Marquee signals loading; RunWorkerCompleted or the catch below sets Blocks
                // again.
                progressBarBottom.Style = ProgressBarStyle.Marquee;
                lblMasterGridHeader.Text = nodeType;
                // A text matching no entry leaves _nodeType at the enum's default.
                // GetFormBehaviour then decides what that view shows.
                _nodeType = AppConstants.ScopeNodesTypesALL.Where(k => string.Compare(k.Value, nodeType, true) == 0).Select(k => k.Key).FirstOrDefault();
                dynamicMenuContents();
                CommonControlStyles.gridStyle(grdMasterGpoControl);
                // Blocks clicks while the worker fills dtGposonLoad. The finally block of
                // RunWorkerCompleted is what enables the control again.
                this.Enabled = false;
                // These static fields are written before the behaviour is fetched and before the
                // worker runs, so any code reading them during the load sees this control's domain
                // and role.
                CommonFormBehaviour.objAdDomain = AdDomain;
                CommonFormBehaviour.isWFAdmin = this.IS_WF_Admin;
                CommonFormBehaviour.isNormalUser = IS_NORMAL_USER;
                formBehaviour = FormLoadManager.GetFormBehaviour(_nodeType);
                // The row menu is rebound to the new behaviour's source. A right click on a row
                // rebuilds it again in grdMasterGpoControl_MouseDown.
                cmsRow.Items.Clear();
                DynamicControlsBinding.ContextMenuBind(cmsRow, formBehaviour.ContextMenuSource);
                // Shows the account of the current AdDomain connection under the grid header.
                lblConnectedName.Text = "Connected By: " + AdDomain.UserName;

                // If the details panel is open, the toggle shows "-" so a click collapses it.
                if (!splitContainerGPODetails.Panel1Collapsed)
                {
                    lblCollapse.Text = "-";
                }
                // RunWorkerAsync throws InvalidOperationException when the worker is still busy.
                // The catch below then enables the control while the earlier load finishes and
                // rebinds the grid.
                bgWorkerOnLoad.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // A view without a behaviour never starts the worker that re-enables the panel.
                this.Enabled = true;
                progressBarBottom.Style = ProgressBarStyle.Blocks;
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Loads a view like onFormLoad, then replaces the behaviour with the one for
        /// FilterCondition and sets a matching header. The row menu stays bound to the base node's
        /// behaviour, while the data and toolbar come from the filter's behaviour. A filter
        /// matching no branch keeps the base behaviour and leaves the previous header text.
        /// </summary>
        void onFormLoadWithFilter(string nodeType, AD_Domain objAdDmn, AppConstants.FilterBasedMenu FilterCondition)
        {
            try
            {
                progressBarBottom.Style = ProgressBarStyle.Marquee;
                _nodeType = AppConstants.ScopeNodesTypesALL.Where(k => string.Compare(k.Value, nodeType, true) == 0).Select(k => k.Key).FirstOrDefault();
                dynamicMenuContents();
                CommonControlStyles.gridStyle(grdMasterGpoControl);
                this.Enabled = false;
                CommonFormBehaviour.objAdDomain = AdDomain;
                CommonFormBehaviour.isWFAdmin = this.IS_WF_Admin;
                CommonFormBehaviour.isNormalUser = IS_NORMAL_USER;
                formBehaviour = FormLoadManager.GetFormBehaviour(_nodeType);
                cmsRow.Items.Clear();
                DynamicControlsBinding.ContextMenuBind(cmsRow, formBehaviour.ContextMenuSource);
                // The base node is "Linked GPOs" for all five Filters entries, so only the
                // behaviour chosen here makes them differ.
                if (FilterCondition == AppConstants.FilterBasedMenu.DOMAINLINKEDGPOS)
                {
                    formBehaviour = FormLoadManager.GetFormBehaviour(AppConstants.FormType.DOMAINLINKEDGPOS);
                    lblMasterGridHeader.Text = "Domain Linked GPOs";
                }
                else if (FilterCondition == AppConstants.FilterBasedMenu.SITELINKEDGPOS)
                {
                    formBehaviour = FormLoadManager.GetFormBehaviour(AppConstants.FormType.SITELINKEDGPOS);
                    lblMasterGridHeader.Text = "Site Linked GPOs";
                }
                else if (FilterCondition == AppConstants.FilterBasedMenu.OULINKEDGPOS)
                {
                    formBehaviour = FormLoadManager.GetFormBehaviour(AppConstants.FormType.OULINKEDGPOS);
                    lblMasterGridHeader.Text = "OU Linked GPO";
                }
                else if (FilterCondition == AppConstants.FilterBasedMenu.COMPUTERSETTINGDISABLEDGPO)
                {
                    formBehaviour = FormLoadManager.GetFormBehaviour(AppConstants.FormType.COMPUTERSETTINGDISABLEDGPO);
                    lblMasterGridHeader.Text = "Computer Settings Disabled GPOs";
                }
                else if (FilterCondition == AppConstants.FilterBasedMenu.USERSETTINGDISABLEDGPO)
                {
                    formBehaviour = FormLoadManager.GetFormBehaviour(AppConstants.FormType.USERSETTINGDISABLEDGPO);
                    lblMasterGridHeader.Text = "User Settings Disabled GPOs";
                }
                lblConnectedName.Text = "Connected By: " + AdDomain.UserName;

                if (!splitContainerGPODetails.Panel1Collapsed)
                {
                    lblCollapse.Text = "-";
                }
                bgWorkerOnLoad.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // A view without a behaviour never starts the worker that re-enables the panel.
                this.Enabled = true;
                progressBarBottom.Style = ProgressBarStyle.Blocks;
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Runs every menu, toolbar and context-menu command. Reports, audits and WMI filter
        /// creation are picked by item Name and open dialogs. Any other item becomes an action
        /// through buildActionParameters and runs once per selected row through
        /// ContextMenuActionHandler.PerformAction. The finally block reloads according to the
        /// LoadStatus the action or custom form returned: Partial reloads this view, Full rereads
        /// the role and rebuilds.
        /// </summary>
        void cmsRow_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Stays None unless PerformAction or customFormAction sets it, so dialogs and reports
            // never trigger a reload.
            AppConstants.LOADING LoadStatus = AppConstants.LOADING.None;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Compare and Delete have their own Click handlers. Their toolbar ItemClicked also
                // arrives here and is ignored, so they do not run twice.
                if (e.ClickedItem.Name != "tsCompare" && e.ClickedItem.Name != "tsDelete")
                {
                    // Items named in this list are handled by the branches further down; any other
                    // item is treated as an action on the selected rows.
                    if (e.ClickedItem.Name != "tsmiDomainLinkedGPO" && e.ClickedItem.Name != "tsmiSiteLinkedGPOs" && e.ClickedItem.Name != "tsmiOULinkedGPO"
                        && e.ClickedItem.Name != "tsmiGPOBlockedInheritanceContainers" && e.ClickedItem.Name != "tsmiAllSettingsDisabledGPOs"
                        && e.ClickedItem.Name != "tsmiUserSettingsDisabledGPOs" && e.ClickedItem.Name != "tsmiComputerSettingsDisabledGPOs"
                        && e.ClickedItem.Name != "tsmiUnlinkedGPOs" && e.ClickedItem.Name != "tsmiAllLinkedGPOs" && e.ClickedItem.Name != "tsmiCreateWMIFilter" 
                        && e.ClickedItem.Name != "tsmiDeleteGPOAudit" && e.ClickedItem.Name != "tsmiShowGPOAudit")
                    {
                        // Both menus are hidden before any dialog or message box appears.
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        if (e.ClickedItem.ToString().ToUpper() == AppConstants.ContextMenuItemAction.RestoreFromBackup.ToString().ToUpper())
                        {
                            ClearForm();
                            LoadStatus = AppConstants.LOADING.None;
                        }

                        // isWfAdmin comes from WFConfiguration.Execute, not from IS_WF_Admin,
                        // which the menus use.
                        ContextMenuItemActionParameter actionParms = new ContextMenuItemActionParameter();
                        actionParms.FormType = _nodeType;
                        actionParms.isWfAdmin = WFConfiguration.Execute;
                        actionParms.Domain = AdDomain;
                        AppConstants.ContextMenuItemAction actionType = buildActionParameters(actionParms, e);

                        int i = 0;
                        string returnMessage = String.Empty;
                        DataRowView drView = null;
                        DataRow drRow = null;
                        // Runs the action once per selected row. returnMessage, LoadStatus, drRow
                        // and rowIndex end with the last row's values. For example, with two
                        // selected rows PerformAction runs twice, and only the second call's
                        // message is shown or decides CUSTOMACTION.
                        for (i = 0; i < grdMasterGpoControl.SelectedRows.Count; i++)
                        {
                            if (grdMasterGpoControl.SelectedRows.Count > i)
                            {
                                selectedRowIndex = grdMasterGpoControl.SelectedRows[i].Index;
                                // With no rows in the grid, drRow keeps its previous value, null
                                // on the first pass.
                                if (grdMasterGpoControl != null && grdMasterGpoControl.Rows != null && grdMasterGpoControl.Rows.Count > 0)
                                {
                                    rowIndex = selectedRowIndex;
                                    drView = (DataRowView)grdMasterGpoControl.Rows[selectedRowIndex].DataBoundItem;
                                    drRow = drView.Row;
                                }
                                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                // Without a selection the loop never runs, returnMessage stays
                                // empty and nothing is shown.
                                returnMessage = ContextMenuActionHandler.PerformAction(actionType, actionParms, drRow, out LoadStatus);
                            }
                        }
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                        // "CUSTOMACTION" means the action needs its own form. customFormAction
                        // gets the last row, the parameters and the selection snapshot, and can
                        // set LoadStatus through ref.
                        if (returnMessage == "CUSTOMACTION")
                        {
                            actionParms.Domain = AdDomain;
                            try
                            {
                                // Building the snapshot reads the selection and queries the domain
                                // for a copy. A failure is only logged, so customFormAction may
                                // receive the snapshot built on an earlier call.
                                gridselItems = new MasterGridSelectedItems(MasterGridSelectedID, MasterGridSelectedGPOPath, MasterGridCopyGPOID, MasterGridSelectedGPOName, dtGposonLoad);
                            }
                            catch (Exception ex)
                            {
                                SoldeVik.Logger.LogError.Publish(ex.Message);
                            }
                            OpenCustomForms.customFormAction(actionType, drRow, actionParms, gridselItems, ref LoadStatus);
                        }
                        else if (returnMessage != "" && returnMessage != null)
                            MessageBox.Show(returnMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (e.ClickedItem.Name == "tsmiCreateWMIFilter")
                    {
                        // The WMI filter dialog is modal, owned by this control, and disposed as
                        // soon as it closes.
                        FormCreateWmiFilter formWmi = new FormCreateWmiFilter();
                        formWmi.adDomain = AdDomain;
                        formWmi.ShowDialog(this);
                        formWmi.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiDeleteGPOAudit")
                    {
                        // The delete-audit and show-audit dialogs are opened the same way, without
                        // the domain.
                        FormAudit frmAudit = new FormAudit();
                        frmAudit.ShowDialog(this);
                        frmAudit.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiShowGPOAudit")
                    {
                        FormAuditReport frmAudit = new FormAuditReport();
                        frmAudit.ShowDialog(this);
                        frmAudit.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiDomainLinkedGPO")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        // Each report fills a table built with named string columns through an
                        // AdObjectsDL query and shows its result in FormReportDomainLinkedGPO.
                        // This first report keeps the form's default heading and title, while the
                        // later ones set both.
                        DataTable dtDomainLinked = new DataTable();
                        dtDomainLinked.Columns.Add("GPO_ID", typeof(string));
                        dtDomainLinked.Columns.Add("Gpo Name", typeof(string));
                        dtDomainLinked.Columns.Add("Created On", typeof(string));
                        dtDomainLinked.Columns.Add("Last Modified On", typeof(string));
                        dtDomainLinked.Columns.Add("PATH", typeof(string));
                        dtDomainLinked = AdObjectsDL.getDomainLinkedGPO(AdDomain, dtDomainLinked);
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtDomainLinked;
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiSiteLinkedGPOs")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        DataTable dtSiteLinked = new DataTable();
                        dtSiteLinked.Columns.Add("GPO_ID", typeof(string));
                        dtSiteLinked.Columns.Add("Gpo Name", typeof(string));
                        dtSiteLinked.Columns.Add("Created On", typeof(string));
                        dtSiteLinked.Columns.Add("Last Modified On", typeof(string));
                        dtSiteLinked.Columns.Add("PATH", typeof(string));
                        dtSiteLinked = AdObjectsDL.getSiteLinkedGPO(AdDomain, dtSiteLinked);
                        FormReportDomainLinkedGPO frmSiteLinked = new FormReportDomainLinkedGPO();
                        frmSiteLinked.dtDomainLinkedGpo = dtSiteLinked;
                        frmSiteLinked.lblReportHeading.Text = "Site Linked GPOs Report";
                        frmSiteLinked.Text = "Site Linked GPOs Report";
                        frmSiteLinked.ShowDialog(this);
                        frmSiteLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiOULinkedGPO")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        DataTable dtOULinked = new DataTable();
                        dtOULinked.Columns.Add("GPO_ID", typeof(string));
                        dtOULinked.Columns.Add("Gpo Name", typeof(string));
                        dtOULinked.Columns.Add("Created On", typeof(string));
                        dtOULinked.Columns.Add("Last Modified On", typeof(string));
                        dtOULinked.Columns.Add("PATH", typeof(string));
                        dtOULinked = AdObjectsDL.getOULinkedGPO(AdDomain, dtOULinked);
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtOULinked;
                        frmDmLinked.lblReportHeading.Text = "OU Linked GPOs Report";
                        frmDmLinked.Text = "OU Linked GPOs Report";
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiGPOBlockedInheritanceContainers")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        DataTable dtBlockedInheritance = new DataTable();
                        // This report lists containers rather than GPOs, so its columns differ
                        // from the other reports.
                        dtBlockedInheritance.Columns.Add("Distinguished Name", typeof(string));
                        dtBlockedInheritance.Columns.Add("Path", typeof(string));
                        dtBlockedInheritance.Columns.Add("Inheritance Blocked", typeof(string));
                        dtBlockedInheritance.Columns.Add("When Created", typeof(string));
                        dtBlockedInheritance.Columns.Add("When Changed", typeof(string));
                        dtBlockedInheritance = AdObjectsDL.getGPOBlockedInheritanceOU(AdDomain, dtBlockedInheritance);
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtBlockedInheritance;
                        frmDmLinked.lblReportHeading.Text = "GPO Blocked Inheritance Containers Report";
                        frmDmLinked.Text = "GPO Blocked Inheritance Containers Report";
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiAllSettingsDisabledGPOs" || e.ClickedItem.Name == "tsmiUserSettingsDisabledGPOs" || e.ClickedItem.Name == "tsmiComputerSettingsDisabledGPOs")
                    {
                        // In the groupPolicyContainer flags attribute, 1 disables user settings, 2
                        // disables computer settings and 3 disables both. The user report
                        // therefore matches flags 1 or 3, the computer report flags 2 or 3, and
                        // the all-settings report only flags 3. The starting "0" is replaced in
                        // every case that reaches here.
                        string LDAPQuery = "0";
                        string headerText = "";
                        cmsRow.Hide();
                        cmsGrid.Hide();

                        if (e.ClickedItem.Name == "tsmiUserSettingsDisabledGPOs")
                        {
                            LDAPQuery = "(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=1)))";
                            headerText = "User Settings Disabled GPOs Report";
                        }
                        else if (e.ClickedItem.Name == "tsmiComputerSettingsDisabledGPOs")
                        {
                            LDAPQuery = "(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=2)))";
                            headerText = "Computer Settings Disabled GPOs Report";
                        }
                        else if (e.ClickedItem.Name == "tsmiAllSettingsDisabledGPOs")
                        {
                            LDAPQuery = "(&(objectClass=groupPolicyContainer)(flags=3))";
                            headerText = "All Settings Disabled GPOs Report";
                        }
                        DataTable dtSettingsDisabled = new DataTable();
                        dtSettingsDisabled.Columns.Add("GPO_ID", typeof(string));
                        dtSettingsDisabled.Columns.Add("Gpo Name", typeof(string));
                        dtSettingsDisabled.Columns.Add("Created On", typeof(string));
                        dtSettingsDisabled.Columns.Add("Last Modified On", typeof(string));
                        dtSettingsDisabled.Columns.Add("Path", typeof(string));
                        dtSettingsDisabled.Columns.Add("Settings", typeof(string));
                        dtSettingsDisabled = AdObjectsDL.getGPOBySettingFlags(AdDomain, dtSettingsDisabled, LDAPQuery);
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtSettingsDisabled;
                        frmDmLinked.lblReportHeading.Text = headerText;
                        frmDmLinked.Text = headerText;
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiUnlinkedGPOs")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        DataTable dtUnlinked = new DataTable();
                        dtUnlinked.Columns.Add("GPO_ID", typeof(string));
                        dtUnlinked.Columns.Add("Gpo Name", typeof(string));
                        dtUnlinked.Columns.Add("Created On", typeof(string));
                        dtUnlinked.Columns.Add("Last Modified On", typeof(string));
                        dtUnlinked.Columns.Add("Path", typeof(string));
                        // This query also receives IS_WF_Admin and the cloak-settings schema,
                        // which none of the other reports take.
                        dtUnlinked = AdObjectsDL.getUnlinkedGPO(AdDomain, dtUnlinked,IS_WF_Admin, Table_Schemas.GPO_CLOAK_SETTINGS());
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtUnlinked;
                        frmDmLinked.lblReportHeading.Text = "Unlinked GPOs Report";
                        frmDmLinked.Text = "Unlinked GPOs Report";
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                    else if (e.ClickedItem.Name == "tsmiAllLinkedGPOs")
                    {
                        cmsRow.Hide();
                        cmsGrid.Hide();
                        DataTable dtAllLinkedGPOs = new DataTable();
                        dtAllLinkedGPOs.Columns.Add("GPO_ID", typeof(string));
                        dtAllLinkedGPOs.Columns.Add("Gpo Name", typeof(string));
                        dtAllLinkedGPOs.Columns.Add("Created On", typeof(string));
                        dtAllLinkedGPOs.Columns.Add("Last Modified On", typeof(string));
                        dtAllLinkedGPOs.Columns.Add("Path", typeof(string));
                        dtAllLinkedGPOs = AdObjectsDL.getAllLinkedGPO(AdDomain, dtAllLinkedGPOs);
                        FormReportDomainLinkedGPO frmDmLinked = new FormReportDomainLinkedGPO();
                        frmDmLinked.dtDomainLinkedGpo = dtAllLinkedGPOs;
                        frmDmLinked.lblReportHeading.Text = "All linked GPOs Report";
                        frmDmLinked.Text = "All linked GPOs Report";
                        frmDmLinked.ShowDialog(this);
                        frmDmLinked.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged. The finally block still runs, so a LoadStatus set
                // before the failure still triggers its reload.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogError.Publish(ex);
            }
            finally
            {
                // Runs after every command, including ignored Compare and Delete clicks and failed
                // ones.
                try
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;

                    // Partial rebuilds the current node. onFormLoad already starts the worker,
                    // which is why the second start is guarded by IsBusy.
                    if (LoadStatus == AppConstants.LOADING.Partial)
                    {
                        // The field nodeType is used here, so a Partial reload goes back to the
                        // constructor's view even after a switch to another view from the menus.
                        onFormLoad(nodeType, AdDomain);
                        this.Enabled = false;
                        this.progressBarBottom.Style= ProgressBarStyle.Marquee;
                        if (!bgWorkerOnLoad.IsBusy)
                        {
                            bgWorkerOnLoad.RunWorkerAsync();
                        }
                        // rowIndex comes from the last processed row. It is reapplied only when
                        // the grid still has that row.
                        if (rowIndex != -1 && grdMasterGpoControl.Rows.Count > rowIndex)
                        {
                            // This runs while the worker may still be loading, against the rows
                            // bound before the reload. RunWorkerCompleted selects rowIndex again
                            // once the new rows are bound.
                            this.grdMasterGpoControl.Rows[rowIndex].Selected = true;
                        }
                    }
                    else if (LoadStatus == AppConstants.LOADING.Full)
                    {
                        // The role is read again for the connection now saved; the snap-in then
                        // rebuilds its scope tree and panels, or, without one, this view reloads.
                        new WFConfiguration(this.AdDomain.UserName, AdDomain);
                        // BindNameSpace returning false means no snap-in rebuilt the tree, so this
                        // view reloads itself.
                        if (!SoldeVik.GPOAdmin.UI.GPMC_SnapIN.BindNameSpace())
                            onFormLoad(nodeType, AdDomain);
                    }
                    // Any exception here, a null ParentForm included, falls into the catch. There
                    // row 0 is selected when rows exist but none is selected.
                    this.ParentForm.Activate();
                }
                catch (Exception)
                {
                    if ((grdMasterGpoControl != null && grdMasterGpoControl.Rows != null && grdMasterGpoControl.SelectedRows != null && grdMasterGpoControl.SelectedRows.Count == 0 && grdMasterGpoControl.Rows.Count > 0))
                    {
                        grdMasterGpoControl.Rows[0].Selected = true;
                    }
                }
            }
        }

        private void ClearForm()
        {

        }

        /// <summary>
        /// Maps a clicked item to an action in three steps: parse the text as an enum name, then
        /// look the text up in ContextMenuItemActionOthers, then in ContextMenuItemActionGrid. Both
        /// lookups compare with case ignored. The result stays Default only when parsing failed or
        /// produced Default, and no lookup ran.
        /// </summary>
        AppConstants.ContextMenuItemAction buildActionParameters(ContextMenuItemActionParameter actionParms, ToolStripItemClickedEventArgs e)
        {
            AppConstants.ContextMenuItemAction action = AppConstants.ContextMenuItemAction.Default;
            try
            {
                try
                {
                    // The item text with spaces removed is parsed as an enum name, so "Add
                    // Comments" becomes "AddComments". Case is ignored, so "Refresh" is REFRESH. When it
                    // fails, the error is logged and the action stays Default.
                    action = (AppConstants.ContextMenuItemAction)Enum.Parse(typeof(AppConstants.ContextMenuItemAction), e.ClickedItem.Text.Replace(" ", ""), true);
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex.Message);
                }

                // The second lookup runs only when parsing gave nothing. The grid lookup runs only
                // when the second one yields NotFound.
                if (action == AppConstants.ContextMenuItemAction.Default)
                {
                    action = AppConstants.ContextMenuItemActionOthers.Where(k => string.Compare(k.Value, e.ClickedItem.Text, true) == 0).Select(k => k.Key).FirstOrDefault();
                    if (action == AppConstants.ContextMenuItemAction.NotFound)
                    {
                        action = AppConstants.ContextMenuItemActionGrid.Where(k => string.Compare(k.Value, e.ClickedItem.Text, true) == 0).Select(k => k.Key).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            return action;
        }

        /// <summary>
        /// GPO_ID of the first selected row. It returns "" when nothing is selected or the grid has
        /// no GPO_ID column, because indexing either throws inside the try.
        /// </summary>
        public string MasterGridSelectedID
        {
            get
            {
                try
                {
                    // Indexing SelectedRows[0] or an unknown column name throws, so this probe
                    // turns both cases into "".
                    if (grdMasterGpoControl.SelectedRows[0].Cells["GPO_ID"] == null) { return ""; }
                }
                catch (Exception)
                {
                    return "";
                }
                if ((grdMasterGpoControl.SelectedRows.Count != 0) && (grdMasterGpoControl.SelectedRows[0].Cells["GPO_ID"] != null))
                    return grdMasterGpoControl.SelectedRows[0].Cells["GPO_ID"].Value.ToString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Path of the first selected row, read from the last grid column. It holds only while the
        /// behaviour's columns end with the path, so adding a column after it changes this value.
        /// </summary>
        public string MasterGridSelectedGPOPath
        {
            get
            {
                try
                {
                    if (grdMasterGpoControl.SelectedRows[0].Cells[grdMasterGpoControl.Columns.Count - 1] == null) { return ""; }
                }
                catch (Exception)
                {
                    return "";
                }
                if ((grdMasterGpoControl.SelectedRows.Count != 0) && (grdMasterGpoControl.SelectedRows[0].Cells[grdMasterGpoControl.Columns.Count - 1] != null))
                    return grdMasterGpoControl.SelectedRows[0].Cells[grdMasterGpoControl.Columns.Count - 1].Value.ToString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Looks for a copy of the selected GPO by its formatted copy name. It returns that name,
        /// not an ID, when the domain has a GPO by that name, "" when it does not, and null after a
        /// logged failure. Each read queries the domain, and reads happen on every selection
        /// snapshot.
        /// </summary>
        public string MasterGridCopyGPOID
        {
            get
            {
                try
                {
                    string copyName = string.Format(copyNameFormat, MasterGridSelectedGPOName, MasterGridSelectedID);
                    string copyGpoId = GpoADDL.getGpoIdByName(AdDomain, copyName);
                    if (!string.IsNullOrEmpty(copyGpoId))
                    {
                        return copyName;
                    }
                    return "";
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex.Message);
                }
                return null;
            }
            // The setter stores into the static gpoCopyid, which the getter does not consult.
            set { gpoCopyid = value; }
        }

        /// <summary>
        /// Name of the first selected row, or "" with no selection or no such column.
        /// </summary>
        public string MasterGridSelectedGPOName
        {
            get
            {
                try
                {
                    if (grdMasterGpoControl.SelectedRows[0].Cells["GPO Name"] == null) { return ""; }
                }
                catch (Exception)
                {
                    return "";
                }
                if ((grdMasterGpoControl.SelectedRows.Count != 0) && (grdMasterGpoControl.SelectedRows[0].Cells["GPO Name"] != null))
                    return grdMasterGpoControl.SelectedRows[0].Cells["Gpo Name"].Value.ToString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Fills the details labels for the selected GPO from GpoADDL.GpoGeneralInfo and opens the
        /// details area. It counts stored versions from the backup folder named after the GPO ID
        /// and updates the record count. It runs on every selection change, so each change costs a
        /// domain query. When no information comes back, FillNotAvailable shows N/A and switches
        /// the toolbar off.
        /// </summary>
        private void FillDetails()
        {
            try
            {
                DataTable gpoGenInfoDt = GpoADDL.GpoGeneralInfo(AdDomain, MasterGridSelectedID, Table_Schemas.GPO_GENERAL_INFO());
                if (gpoGenInfoDt != null && gpoGenInfoDt.Rows != null && gpoGenInfoDt.Rows.Count > 0)
                {
                    lblUniqueId.Text = gpoGenInfoDt.Rows[0]["Unique Id"].ToString();
                    lblOwner.Text = gpoGenInfoDt.Rows[0]["Owner"].ToString();
                    lblStatus.Text = gpoGenInfoDt.Rows[0]["Status"].ToString();
                    lblDomain.Text = gpoGenInfoDt.Rows[0]["Domain"].ToString();
                    lblComments.Text = gpoGenInfoDt.Rows[0]["Comment"].ToString();
                    // Enables and shows the lower pane of splitContDetails.
                    // grdMasterGpoControl_DoubleClick opens the detail dialog only while this pane
                    // is visible.
                    splitContDetails.Panel2.Enabled = true;
                    if (splitContDetails.Panel2Collapsed)
                        splitContDetails.Panel2Collapsed = false;
                    try
                    {
                        // The folder is GlobalPath plus a backslash and the GPO ID. For example,
                        // GlobalPath "D:\Store" with ID "A" gives "D:\Store\A". The version count
                        // is the number of rows returned for it.
                        DataTable dtGpoVersions = GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", this.AdDomain.GlobalPath + @"\" + MasterGridSelectedID);
                        // A null table throws when Rows is read, and the catch below then shows 0.
                        if (dtGpoVersions != null || dtGpoVersions.Rows != null || dtGpoVersions.Rows.Count > 0)
                        {
                            lblVersions.Text = dtGpoVersions.Rows.Count.ToString();
                        }
                    }
                    catch (Exception)
                    {
                        lblVersions.Text = "0";
                    }
                }
                else
                {
                    FillNotAvailable();
                }
                // The record count is updated whether or not details were found.
                if (dtGposonLoad != null && dtGposonLoad.Rows != null)
                {
                    lblNoofRecords.Text = dtGposonLoad.Rows.Count.ToString();
                }
            }
            catch (Exception)
            {
                // Any failure above, an empty selection included, leaves the labels at N/A and the
                // toolbar switched off.
                FillNotAvailable();
            }
        }
        /// <summary>
        /// Writes N/A into every details label and disables every toolbar button except Refresh, so
        /// the user can still reload.
        /// </summary>
        void FillNotAvailable()
        {
            try
            {
                lblUniqueId.Text = NotAvail;
                lblOwner.Text = NotAvail;
                lblStatus.Text = NotAvail;
                lblDomain.Text = NotAvail;
                lblComments.Text = NotAvail;
                lblVersions.Text = NotAvail;
                foreach (ToolStripItem item in toolStrip2.Items)
                {
                    item.Enabled = false;
                }
                // Looked up by Name, so the designer name "tsRefresh" must not change.
                this.toolStrip2.Items["tsRefresh"].Enabled = true;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// The toolbar is set first and FillDetails runs second. When no details are found,
        /// FillNotAvailable's disabling overrides the toolbar state just set.
        /// </summary>
        void grdMasterGpoControl_SelectionChanged(object sender, EventArgs e)
        {
            ChangeToolBarCommandStatus();
            FillDetails();
        }

        /// <summary>
        /// Sets six toolbar buttons together and leaves Refresh alone. Lookups go by item Name, so
        /// an unknown name throws and is only logged, and the remaining buttons after it are left
        /// unchanged.
        /// </summary>
        private void ToolStripButtonsEnable(bool isEnable)
        {
            try
            {
                toolStrip2.Items["tsLock"].Enabled = isEnable;
                toolStrip2.Items["tsCloak"].Enabled = isEnable;
                toolStrip2.Items["tsDelete"].Enabled = isEnable;
                toolStrip2.Items["tsEdit"].Enabled = isEnable;
                toolStrip2.Items["tsCompare"].Enabled = isEnable;
                toolStrip2.Items["tsScheduleBackup"].Enabled = isEnable;
            }
            catch (Exception ex) { LogError.Publish(ex.Message); }
        }

        /// <summary>
        /// Sizes the control to its parent's client area and keeps following the parent's resizes.
        /// Each new parent gets its own ClientSizeChanged handler.
        /// </summary>
        private void Extension_Master_Control_ParentChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Parent != null)
                {
                    this.Size = this.Parent.ClientSize;
                    this.Parent.ClientSizeChanged += new EventHandler(Parent_ClientSizeChanged);
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        private void Parent_ClientSizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Parent != null)
                {
                    this.Size = this.Parent.ClientSize;
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Closes both context menus on every mouse press; on a right press it builds and shows
        /// one. Several selected rows show nothing, except in the Scheduled Backups view. In the
        /// main view, a click on a selected row gets a role-dependent row menu built from the GPO's
        /// status, and any other click gets the grid menu. Other views use the behaviour's menu,
        /// skip locked rows and apply the My Requests rules below.
        /// </summary>
        void grdMasterGpoControl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                cmsGrid.Close();
                cmsRow.Close();
                if (e.Button == MouseButtons.Right)
                {
                    if (_nodeType != AppConstants.FormType.ScheduledBackups && grdMasterGpoControl.SelectedRows.Count > 1)
                    {
                        return;
                    }
                    // A hit outside the rows gives RowIndex -1, which the row-menu tests below
                    // treat as a grid click or catch as an exception.
                    DataGridView.HitTestInfo hit = grdMasterGpoControl.HitTest(e.X, e.Y);
                    if (_nodeType == AppConstants.FormType.MainForm)
                    {
                        // The grid does not select a row on right click, so a click on an
                        // unselected row falls to the grid menu.
                        if (hit.Type == DataGridViewHitTestType.Cell && grdMasterGpoControl.SelectedRows.Count > 0
                            && hit.RowIndex == grdMasterGpoControl.Rows[hit.RowIndex].Cells[0].RowIndex && grdMasterGpoControl.Rows[hit.RowIndex].Selected == true)
                        {
                            cmsRow.Items.Clear();
                            WFConfiguration wfConfig = WF_Configuration;
                            if (WFConfiguration.isNormalUser)
                            {
                                // Normal users and approvers without domain admin get the menu
                                // built as non-admin; everyone else passes IS_WF_Admin. The GPO
                                // status comes from MasterGridSelectedID, the single selected row.
                                DynamicControlsBinding.ContextMenuBind(cmsRow, CustomContextMenu.customContextMenuMain(((DataRowView)grdMasterGpoControl.Rows[hit.RowIndex].DataBoundItem).Row, false, GpoADDL.getGPOStatus(AdDomain, MasterGridSelectedID)));
                            }
                            else if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                            {
                                DynamicControlsBinding.ContextMenuBind(cmsRow, CustomContextMenu.customContextMenuMain(((DataRowView)grdMasterGpoControl.Rows[hit.RowIndex].DataBoundItem).Row, false, GpoADDL.getGPOStatus(AdDomain, MasterGridSelectedID)));
                            }
                            else
                            {
                                DynamicControlsBinding.ContextMenuBind(cmsRow, CustomContextMenu.customContextMenuMain(((DataRowView)grdMasterGpoControl.Rows[hit.RowIndex].DataBoundItem).Row, this.IS_WF_Admin, GpoADDL.getGPOStatus(AdDomain, MasterGridSelectedID)));
                            }

                            // Items whose upper-cased text is in lstUserBlockedItems stay in the
                            // menu but are disabled for these two roles.
                            if (WFConfiguration.isNormalUser)
                            {
                                foreach (ToolStripItem item in cmsRow.Items)
                                {
                                    if (lstUserBlockedItems.Contains(item.Text.ToUpper()))
                                    {
                                        item.Enabled = false;
                                    }
                                }
                            }
                            else if (!WFConfiguration.isDomainAdmin && wfConfig.isApprover)
                            {
                                foreach (ToolStripItem item in cmsRow.Items)
                                {
                                    if (lstUserBlockedItems.Contains(item.Text.ToUpper()))
                                    {
                                        item.Enabled = false;
                                    }
                                }
                            }
                            // Non-admins get one more pass over the built menu through
                            // MainFormBehaviour.FilterContextMenu.
                            if (!this.IS_WF_Admin)
                            {
                                MainFormBehaviour.FilterContextMenu(cmsRow);
                            }
                            // The menu opens 2 pixels up and left of the pointer, so the pointer
                            // starts inside it.
                            cmsRow.Show(grdMasterGpoControl, e.X - 2, e.Y - 2);
                            selectedRowIndex = hit.RowIndex;
                            cmsRow.Focus();
                        }
                        else
                        {
                            cmsGrid.Items.Clear();
                            DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListGrid);
                            // Item 1 of the grid menu is enabled only while
                            // MainFormBehaviour.pasteOption is non-empty, so ContextMenuListGrid
                            // must keep that item second.
                            if (MainFormBehaviour.pasteOption == "")
                            {
                                cmsGrid.Items[1].Enabled = false;
                            }
                            else
                            {
                                cmsGrid.Items[1].Enabled = true;
                            }
                            cmsGrid.Show(grdMasterGpoControl, e.X - 2, e.Y - 2);
                            cmsGrid.Focus();
                        }
                    }
                    else
                    {
                        cmsRow.Items.Clear();
                        try
                        {
                            // A row whose Locked cell reads "YES", with case ignored, gets no menu
                            // at all. A click outside the rows throws on Rows[-1], is logged, and
                            // the code continues.
                            if (grdMasterGpoControl.Columns.Contains("Locked") && grdMasterGpoControl.Rows[hit.RowIndex].Cells["Locked"] != null)
                            {
                                if (grdMasterGpoControl.Rows[hit.RowIndex].Cells["Locked"].Value.ToString().ToUpper() == "YES")
                                    return;
                            }
                        }
                        catch (Exception ec)
                        {
                            LogError.Publish(ec);
                        }

                        // Every other view starts from the behaviour's own menu source.
                        DynamicControlsBinding.ContextMenuBind(cmsRow, formBehaviour.ContextMenuSource);
                        if (hit.Type == DataGridViewHitTestType.Cell && grdMasterGpoControl.SelectedRows.Count > 0
                            && hit.RowIndex == grdMasterGpoControl.Rows[hit.RowIndex].Cells[0].RowIndex && grdMasterGpoControl.Rows[hit.RowIndex].Selected == true)
                        {
                            try
                            {
                                if (IS_WF_Admin && _nodeType == AppConstants.FormType.MyRequests)
                                {
                                    // For workflow admins in My Requests, a Requested row becomes Reject
                                    // when its GPO is checked out with a copy, and Delete Request
                                    // otherwise. An Approved row becomes Delete Request. Any other
                                    // status keeps the behaviour's own menu.
                                    if (grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"] != null && (grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Requested.ToString()
                                        || grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Approved.ToString()))
                                    {
                                        if (grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Requested.ToString())
                                        {
                                            if (isCheckedOutWithCopy(grdMasterGpoControl.Rows[hit.RowIndex].Cells["GPO_ID"].Value.ToString()))
                                            {

                                                cmsRow.Items.Clear();
                                                cmsRow.Items.Add("Reject");
                                            }
                                            else
                                            {
                                                cmsRow.Items.Clear();

                                                cmsRow.Items.Add("Delete Request");
                                            }
                                        }
                                        else
                                        {                                            
                                            cmsRow.Items.Clear();
                                            
                                            cmsRow.Items.Add("Delete Request");
                                        }

                                    }
                                }
                                else if (!IS_WF_Admin)
                                {
                                    // For non-admins, Requested (pending) or Rejected rows
                                    // get no menu.
                                    if (grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Requested.ToString()
                                                               || grdMasterGpoControl.Rows[hit.RowIndex].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Rejected.ToString())
                                    {
                                        return;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LogError.Publish(ex.Message);
                            }

                            // Making the clicked cell current keeps the grid's current row on the
                            // row the menu acts on.
                            grdMasterGpoControl.CurrentCell = grdMasterGpoControl[hit.ColumnIndex, hit.RowIndex];
                            cmsRow.Show(grdMasterGpoControl, e.X - 2, e.Y - 2);
                            selectedRowIndex = hit.RowIndex;
                            cmsRow.Focus();
                        }
                        else
                        {
                            cmsGrid.Items.Clear();
                            DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListGrid);
                            // Outside the main view, item 1 of the grid menu is always disabled.
                            cmsGrid.Items[1].Enabled = false;
                            cmsGrid.Show(grdMasterGpoControl, e.X - 2, e.Y - 2);
                            cmsGrid.Focus();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Reports whether the GPO is recorded as checked out with a copy. It reads the global
        /// app-settings XML into the GPO_APP_SETTINGS schema and selects the GPO's rows in
        /// GPO_STATUS_SETTINGS. It returns true when the last matching row has Status "CHECKEDOUT",
        /// with case ignored, and a non-empty CopyGUID. Any failure returns false.
        /// </summary>
        protected bool isCheckedOutWithCopy(string gpoid)
        {
            bool retVal = false;
            try
            {
                string Status = string.Empty;
                string CopyGuid = string.Empty;
                ContextMenuItemActionParameter actionParms = new ContextMenuItemActionParameter();
                actionParms.FormType = _nodeType;
                actionParms.isWfAdmin = WFConfiguration.Execute;
                actionParms.Domain = AdDomain;
                DataSet dsGPOStatus = Table_Schemas.GPO_APP_SETTINGS("1");
                dsGPOStatus = XmlHelper.ReadXml(actionParms.Domain.GlobalPath + AppConstants.gpoAppsettingsGlobal, dsGPOStatus);
                // The ID goes inside single quotes. An ID containing a quote makes the expression
                // invalid, Select throws, and the result is false.
                string filterExpression = "GPO_ID = '" + gpoid + "'";
                // Select returns an empty array when nothing matches, so Status stays "" and the
                // result is false.
                DataRow[] statusRows = dsGPOStatus.Tables["GPO_STATUS_SETTINGS"].Select(filterExpression);
                if (statusRows != null)
                {
                    foreach (DataRow statusRow in statusRows)
                    {
                        Status = statusRow["Status"].ToString();
                        CopyGuid = statusRow["CopyGUID"].ToString();

                    }
                }                

                if ((statusRows != null) && (Status.ToUpper() == "CHECKEDOUT"))
                {
                    if (!string.IsNullOrEmpty(CopyGuid))
                    {
                        retVal = true;
                    }
                }          
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Runs a search on the UI thread. It stores the term, picks the search type from the combo
        /// and calls LoadGPOS directly instead of through the worker. The completion handler is
        /// then called with null arguments, and it enables the control and resets the progress bar
        /// even though neither was changed here.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                
                // If the box still holds AppConstants.SearchText, LoadGPOS treats the term as no
                // search.
                strSearchText = txtMainSearch.Text;
                if (cBoxSearch.SelectedIndex == 0)
                {
                    SearchType = AppConstants.GPO_Search.Name;
                }
                else
                {
                    SearchType = AppConstants.GPO_Search.StringBased;
                }
                LoadGPOS();
                // LoadGPOS runs synchronously here on the UI thread, unlike the worker path; the
                // result is shown as a load shows it (columns, status icons, toolbar).
                bgWorkerOnLoad_RunWorkerCompleted(this, null);
            }
            catch(Exception)
            {
                // Any exception from loading or showing the results is reported as "No Records
                // Found".
                MessageBox.Show("No Records Found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        private void txtMainSearch_MouseClick(object sender, MouseEventArgs e)
        {
            // Every click in the box clears it, typed text included.
            txtMainSearch.Text = "";
        }

        /// <summary>
        /// Binds the table first, because the behaviour's CustomGridColumns configures columns that
        /// binding creates.
        /// </summary>
        void fillMasterGrid(DataTable dtGpos)
        {
            try
            {
                grdMasterGpoControl.DataSource = dtGpos;
                formBehaviour.CustomGridColumns(grdMasterGpoControl);
            }
            catch (Exception ex) { LogError.Publish(ex.Message); }
        }

        /// <summary>
        /// This runs on the BackgroundWorker thread. Binding the grid and filling the details are
        /// left to RunWorkerCompleted, which runs on the UI thread.
        /// </summary>
        private void bgWorkerOnLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadGPOS();           
        }

        /// <summary>
        /// Fills dtGposonLoad for the current view, then applies the stored search. The main view
        /// asks the behaviour alone. Filtered, My Requests, Site Policy and Schedule GPO views put
        /// an empty all-GPO table into CommonFormBehaviour.dtAllGpos first. Any other view first
        /// loads every GPO from the domain into that shared table, and the behaviour derives its
        /// rows from it.
        /// </summary>
        private void LoadGPOS()
        {
            try
            {
                // The branches differ only in what CommonFormBehaviour.dtAllGpos holds before
                // GetFormData runs.
                if (_nodeType == AppConstants.FormType.MainForm)
                {
                    dtGposonLoad = formBehaviour.GetFormData();
                }
                else if (_nodeType == AppConstants.FormType.FormFilteredGPO || _nodeType == AppConstants.FormType.MyRequests || _nodeType == AppConstants.FormType.FormSitePolicy)
                {
                    dtGposonLoad = Table_Schemas.getShowAllGPO_Schema("1");
                    CommonFormBehaviour.objAdDomain = AdDomain;
                    CommonFormBehaviour.dtAllGpos = dtGposonLoad;
                    dtGposonLoad = formBehaviour.GetFormData();
                }
                else if (_nodeType == AppConstants.FormType.ScheduleGPO)
                {
                    dtGposonLoad = Table_Schemas.getShowAllGPO_Schema("1");
                    CommonFormBehaviour.objAdDomain = AdDomain;
                    CommonFormBehaviour.dtAllGpos = dtGposonLoad;
                    dtGposonLoad = formBehaviour.GetFormData();
                }
                else
                {
                    dtGposonLoad = Table_Schemas.getShowAllGPO_Schema("1");
                    // IS_WF_Admin and the cloak-settings schema are passed to the full GPO query.
                    dtGposonLoad = AdObjectsDL.getAllGPO(AdDomain, dtGposonLoad, IS_WF_Admin, Table_Schemas.GPO_CLOAK_SETTINGS());
                    CommonFormBehaviour.objAdDomain = AdDomain;
                    CommonFormBehaviour.dtAllGpos = dtGposonLoad;
                    dtGposonLoad = formBehaviour.GetFormData();
                }



                // Name search keeps rows whose "GPO Name" contains the term, with case ignored.
                // For example, "sal" keeps "Sales Policy". CopyToDataTable throws
                // InvalidOperationException when no row matches, so an empty name search ends in
                // the catch with "No Records Found".
                if (strSearchText != AppConstants.SearchText && strSearchText != "")
                {
                    if (SearchType == AppConstants.GPO_Search.Name)
                    {
                        dtGposonLoad = dtGposonLoad.AsEnumerable().Where(dr => dr.Field<string>("GPO Name").ToUpper().Contains(strSearchText.ToUpper())).CopyToDataTable();
                    }
                    else
                    {
                        // Settings search is done by GpoADDL.StringBasedSearch. An empty result
                        // clears the term and the box so the next reload is unfiltered.
                        dtGposonLoad = GpoADDL.StringBasedSearch(AdDomain, dtGposonLoad, strSearchText);
                        if (dtGposonLoad.Rows.Count == 0)
                        {
                            strSearchText = "";
                            Invoke(new MethodInvoker(() => { txtMainSearch.Text = ""; MessageBox.Show("No Records Found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information); }));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The table is emptied, not replaced, so the grid binds a table with its columns
                // but no rows.
                strSearchText = "";
                dtGposonLoad.Clear();
                // LoadGPOS may run on the worker, so the search box and the message go through the UI thread.
                Invoke(new MethodInvoker(() => { txtMainSearch.Text = ""; MessageBox.Show("No Records Found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information); }));
            }
        }

        private void bgWorkerOnLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread after DoWork. The finally block always re-enables the
            // control and stops the marquee.
            try
            {
                // Binds the loaded rows, adds the status images, selects the restored row again
                // and updates the toolbar. The main view also refreshes the details panel.
                fillMasterGrid(dtGposonLoad);
                // General.addImagestoGrid adds the status images using the gpoFull and gpoDisabled
                // resources.
                General.addImagestoGrid(AdDomain, grdMasterGpoControl, Properties.Resources.gpoFull, Properties.Resources.gpoDisabled);
                if (rowIndex != -1 && grdMasterGpoControl.Rows.Count > rowIndex)
                {
                    this.grdMasterGpoControl.Rows[rowIndex].Selected = true;
                    // Row 0 is deselected so only the restored row stays selected.
                    if (rowIndex != 0)
                    {
                        this.grdMasterGpoControl.Rows[0].Selected = false;
                    }
                }
                // The All-GPO view shows the details of the row now selected.
                if (_nodeType == AppConstants.FormType.MainForm)
                    FillDetails();
                ChangeToolBarCommandStatus();
                // Viewing the scheduled backups or scheduled GPOs changes no request file.
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            finally
            {
                this.Enabled = true;
                this.progressBarBottom.Style = ProgressBarStyle.Blocks;
            }
        }

        /// <summary>
        /// Sets toolbar buttons and texts from dtGposonLoad, the view's FormID and the selection.
        /// All buttons start enabled. Some views then disable all of them, LOCKED and DELETEDGPOS
        /// relabel Lock or Cloak, and plain views turn Cloak off. The selection adjusts the rest.
        /// With a null table nothing changes, and texts set here stay until a later call changes
        /// them.
        /// </summary>
        private void ChangeToolBarCommandStatus()
        {
            try
            {
                if (dtGposonLoad != null && dtGposonLoad.Rows != null)
                {
                    if (dtGposonLoad.Rows.Count > 0)
                    {
                        ToolStripButtonsEnable(true);
                        // Request, schedule and linked views start with all six buttons off.
                        if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.MYREQUESTS || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.SCHEDULEBKPS || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.ScheduleGPO || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.DELETEGPOREQUESTS || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.LINKEDGPOS)
                        {
                            ToolStripButtonsEnable(false);
                        }
                        else if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormAuditedGpo)
                        {
                            ToolStripButtonsEnable(false);
                        }
                        else if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.LOCKED)
                        {
                            ToolStripButtonsEnable(true);
                            toolStrip2.Items["tsLock"].Enabled = false;
                            toolStrip2.Items["tsCloak"].Text = "UnCloak";
                        }
                        else if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormGpoEventLogs)
                        {
                            ToolStripButtonsEnable(false);
                        }
                        else if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.DELETEDGPOS)
                        {
                            // In the deleted-GPO view only Lock stays enabled, renamed "Unlock".
                            // The dispatcher parses the text, so the new name selects the action.
                            ToolStripButtonsEnable(false);
                            toolStrip2.Items["tsLock"].Enabled = true;
                            toolStrip2.Items["tsCloak"].Enabled = false;
                            toolStrip2.Items["tsLock"].Text = "Unlock";
                        }
                        else if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormStarterGpo || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormWMIFilter || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.CHECKEDOUTBYME || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.CLOAKED || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.UNLINKEDGPOS || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormFilteredGPO || formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.MAINFORM)
                        {
                            ToolStripButtonsEnable(true);
                            toolStrip2.Items["tsCloak"].Enabled = false;
                        }
                        // Trace for the main view with one selected row, Locked "Yes" and Cloaked
                        // "No". Everything is enabled, then Cloak is turned off. Compare goes off,
                        // Lock becomes "Unlock", and Edit, Delete and Schedule Backup go off.
                        // Cloak reads "Cloak" but stays disabled, leaving Lock and Refresh usable.
                        if (grdMasterGpoControl.SelectedRows.Count > 0)
                        {
                            if (grdMasterGpoControl.SelectedRows.Count > 1)
                            {
                                // Several selected rows leave only Delete and Compare enabled.
                                // Delete stays off in deleted-GPO and audited views, and
                                // tsCompare_Click accepts exactly two rows.
                                ToolStripButtonsEnable(false);
                                if (formBehaviour.FormID != AppConstants.ScopeNodesTypesEnum.DELETEDGPOS)
                                {
                                    this.toolStrip2.Items["tsDelete"].Enabled = true;
                                }
                                if (formBehaviour.FormID == AppConstants.ScopeNodesTypesEnum.FormAuditedGpo)
                                {
                                    toolStrip2.Items["tsDelete"].Enabled = false;
                                }
                                this.toolStrip2.Items["tsCompare"].Enabled = true;
                            }
                            else
                            {
                                this.toolStrip2.Items["tsCompare"].Enabled = false;

                                if (grdMasterGpoControl.Columns.Contains("Locked"))
                                {
                                    // Case is ignored here, so "yes" counts as locked.
                                    if (grdMasterGpoControl.SelectedRows[0].Cells["Locked"].Value.ToString().ToUpper() == "YES")
                                    {
                                        toolStrip2.Items["tsLock"].Text = "Unlock";
                                        toolStrip2.Items["tsEdit"].Enabled = false;
                                        toolStrip2.Items["tsDelete"].Enabled = false;
                                        toolStrip2.Items["tsScheduleBackup"].Enabled = false;
                                    }
                                    else
                                    {
                                        toolStrip2.Items["tsLock"].Text = "Lock";
                                        toolStrip2.Items["tsEdit"].Enabled = true;
                                        toolStrip2.Items["tsDelete"].Enabled = true;
                                        toolStrip2.Items["tsScheduleBackup"].Enabled = true;
                                    }
                                }

                                // The LOCKED view keeps the "UnCloak" text set above instead of
                                // reading the Cloaked column.
                                if (formBehaviour.FormID != AppConstants.ScopeNodesTypesEnum.LOCKED && grdMasterGpoControl.Columns.Contains("Cloaked"))
                                {

                                    if (grdMasterGpoControl.SelectedRows[0].Cells["Cloaked"].Value.ToString().ToUpper() == "YES")
                                    {
                                        toolStrip2.Items["tsCloak"].Text = "UnCloak";
                                    }
                                    else
                                    {
                                        toolStrip2.Items["tsCloak"].Text = "Cloak";
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty view turns all six buttons off; Refresh stays as it was.
                        ToolStripButtonsEnable(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Forwards the click to cmsRow_ItemClicked and logs anything that escapes it.
        /// </summary>
        void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cmsRow_ItemClicked(sender, e);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Opens the workflow configuration dialog modally and disposes it when it closes.
        /// </summary>
        void tsWFSettings_Click(object sender, EventArgs e)
        {
            try
            {
                FormWFConfiguration frmWF = new FormWFConfiguration();
                frmWF.ShowDialog();
                frmWF.Dispose();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Toolbar clicks reach the dispatcher by item text. The relabelling in
        /// ChangeToolBarCommandStatus ("Lock" or "Unlock", "Cloak" or "UnCloak") therefore decides
        /// which action runs.
        /// </summary>
        void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cmsRow_ItemClicked(sender, e);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Compares exactly two selected GPOs by ID and name. Any other count shows the
        /// SELECT_TWO_GPOS resource message.
        /// </summary>
        void tsCompare_Click(object sender, EventArgs e)
        {
            try
            {
                if (grdMasterGpoControl.SelectedRows.Count == 2)
                {
                    OpenCustomForms.compare(grdMasterGpoControl.SelectedRows[0].Cells["GPO_ID"].Value.ToString(), grdMasterGpoControl.SelectedRows[1].Cells["GPO_ID"].Value.ToString(), grdMasterGpoControl.SelectedRows[0].Cells["GPO Name"].Value.ToString(), grdMasterGpoControl.SelectedRows[1].Cells["Gpo Name"].Value.ToString(), AdDomain);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.SELECT_TWO_GPOS, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Forwards the click to cmsRow_ItemClicked and logs anything that escapes it.
        /// </summary>
        void MenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cmsRow_ItemClicked(sender, e);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        void MenuStripTop_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // A top item with a drop-down (WorkFlow, Filters, ...) only opens it.
                if (!(e.ClickedItem is ToolStripDropDownItem) || !((ToolStripDropDownItem)e.ClickedItem).HasDropDownItems)
                    cmsRow_ItemClicked(sender, e);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Opens GPODetailsAdvance for the selected GPO, but only while the details pane of
        /// splitContDetails is visible. The snapshot also carries the search type and box text.
        /// Locked is true only for the exact text "Yes", and a view without a Locked column throws,
        /// is logged, and opens no dialog.
        /// </summary>
        void grdMasterGpoControl_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!splitContDetails.Panel2Collapsed)
                {
                    gridselItems = new MasterGridSelectedItems(MasterGridSelectedID, MasterGridSelectedGPOPath, MasterGridCopyGPOID, MasterGridSelectedGPOName, dtGposonLoad);
                    gridselItems.SearchType = this.SearchType;
                    gridselItems.SearchText = this.txtMainSearch.Text;
                    gridselItems.Locked = grdMasterGpoControl.SelectedRows[0].Cells["Locked"].Value.ToString() == "Yes" ? true : false;
                    GPODetailsAdvance frm = new GPODetailsAdvance(gridselItems);
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected GPOs through ContextMenuActionHandler.MultipleDelete, then reloads
        /// through the worker if it is idle. Unlike onFormLoad, this reload leaves the control
        /// enabled. The marquee is reset in finally right after the worker starts, not when it
        /// ends.
        /// </summary>
        void tsDelete_Click(object sender, EventArgs e)
        {
            progressBarBottom.Style = ProgressBarStyle.Marquee;
            try
            {
                ContextMenuActionHandler.MultipleDelete(AdDomain, grdMasterGpoControl, IS_WF_Admin);
                if (!this.bgWorkerOnLoad.IsBusy)
                {
                    this.bgWorkerOnLoad.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progressBarBottom.Style = ProgressBarStyle.Blocks;
            }
        }

        private void lblCollapse_DoubleClick(object sender, EventArgs e)
        {
            ShowHideDetails();
        }

        /// <summary>
        /// Swaps the two panes of splitContainerGPODetails. One pane shows the ID, owner, status,
        /// domain, comments and version labels, marked by "-". The other shows the hint text and
        /// record count, marked by "+". Both directions refill the details.
        /// </summary>
        void ShowHideDetails()
        {
            if (this.splitContainerGPODetails.Panel1Collapsed)
            {
                this.splitContainerGPODetails.Panel1Collapsed = false;
                this.splitContainerGPODetails.Panel2Collapsed = true;
                FillDetails();
                lblCollapse.Text = "-";
            }
            else
            {
                this.splitContainerGPODetails.Panel1Collapsed = true;
                this.splitContainerGPODetails.Panel2Collapsed = false;
                FillDetails();
                lblCollapse.Text = "+";
            }
        }

        private void lblCollapse_Click(object sender, EventArgs e)
        {
            ShowHideDetails();
        }

        /// <summary>
        /// Having a handler at all stops the grid from showing its default error dialog for a bad
        /// cell value; the error is dropped.
        /// </summary>
        private void grdMasterGpoControl_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }       
        /// <summary>
        /// Closes the WorkFlow drop-down when the pointer leaves it. The six methods below do the
        /// same for their own menus.
        /// </summary>
        protected void Hide_tsWorkflowMenu(object sender, EventArgs e)
        {
            tsWorkflow.DropDown.Close();
        }

        protected void Hide_tsCreateMenu(object sender, EventArgs e)
        {
            tsCreate.DropDown.Close();
        }

        protected void Hide_tsmiCategorizeMenu(object sender, EventArgs e)
        {
            tsmiCategorize.DropDown.Close();
        }

        protected void Hide_tsmiBackupRestoreMenu(object sender, EventArgs e)
        {
            tsmiBackupRestore.DropDown.Close();
        }

        protected void Hide_tsmiReportsMenu(object sender, EventArgs e)
        {
            tsmiReports.DropDown.Close();
        }

        protected void Hide_tsmiConfigurationMenu(object sender, EventArgs e)
        {
            tsmiConfiguration.DropDown.Close();
        }

        protected void Hide_tsOtherMenu(object sender, EventArgs e)
        {
            tsOther.DropDown.Close();
        }
        #region Grid Context Menu Timer
        /// <summary>
        /// Starts the one-second close timer for the grid menu when the pointer leaves it. The Tick
        /// handler is attached on each leave.
        /// </summary>
        protected void cmsGrid_MouseLeave(object sender, EventArgs e)
        {
            this.gridContextMenuTimer.Interval = 1000;
            this.gridContextMenuTimer.Start();
            gridContextMenuTimer.Tick += new EventHandler(gridContextMenuTimer_Tick);
        }

        /// <summary>
        /// Coming back into the menu before the second passes keeps it open.
        /// </summary>
        protected void cmsGrid_MouseEnter(object sender, EventArgs e)
        {
            this.gridContextMenuTimer.Stop();
        }
        #endregion        

        #region CMS Row Context Menu Timer

        /// <summary>
        /// Starts the one-second close timer for the row menu when the pointer leaves it.
        /// </summary>
        protected void cmsRow_MouseLeave(object sender, EventArgs e)
        {
            this.gridRowContextMenuTimer.Interval = 1000;
            this.gridRowContextMenuTimer.Start();
            gridRowContextMenuTimer.Tick += new EventHandler(gridRowContextMenuTimer_Tick);
        }

        protected void cmsRow_MouseEnter(object sender, EventArgs e)
        {
            this.gridRowContextMenuTimer.Stop();
        }

        /// <summary>
        /// Stops the timer after closing, so one leave closes the menu once.
        /// </summary>
        protected void gridRowContextMenuTimer_Tick(object sender, EventArgs e)
        {
            cmsRow.Close();
            gridRowContextMenuTimer.Stop();
        }

        /// <summary>
        /// Same as the row timer, for the grid menu.
        /// </summary>
        protected void gridContextMenuTimer_Tick(object sender, EventArgs e)
        {
            cmsGrid.Close();
            this.gridContextMenuTimer.Stop();
        }

        #endregion

        private void txtMainSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter sends a carriage return, so Enter searches the same way as the
            // search button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnSearch_Click(null, null);
            }
        }

        private void toolStripMenuItem23_Click(object sender, EventArgs e)
        {
        }        
    }
}
