/*
 * Shows the domain's Group Policy Objects in a grid inside a user control, loading the list on a
 * background worker that the constructor starts and binding it to the grid when that worker
 * completes. The constructor turns the node type text into a form behaviour, binds the row context
 * menu from it, and sets the workflow admin flag used by the query. The load worker fetches the
 * GPOs, hands domain and table to CommonFormBehaviour, takes the behaviour's form data as the grid
 * source and hooks right-click handling. A right-click opens either the row menu or a one-item
 * Refresh menu, and the control keeps its size matched to its parent's client area.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using SoldeVik.Utils.FilesComparer;


using SoldeVik.Logger;

using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.DAL;

using SoldeVik.GPOAdmin_UI.Properties;


namespace SoldeVik.GPOAdmin_UI
{
    public partial class UCGpoListMain : UserControl
    {

        #region Variables
        /// <summary>
        /// This variable is holds the context menu of the grid.
        /// </summary>
        ContextMenuStrip cms;
        /// <summary>
        /// Second menu, shown when a right-click does not land on the selected row; its items are
        /// cleared and rebuilt with a single Refresh entry on each such click.
        /// </summary>
        ContextMenuStrip cmsGrid = new ContextMenuStrip();

        /// <summary>
        /// This Variable holds the forms behaviour(Enbling/Disabling context menu items Only
        /// </summary>
        public AppConstants.FormType _nodeType;
        /// <summary>
        /// Chosen in the constructor from _nodeType; it supplies the row menu items and, in the
        /// load worker, the table the grid finally shows.
        /// </summary>
        IFormBehaviour formBehaviour;

        /// <summary>
        /// Grid source; it starts as the schema from getShowAllGPO_Schema("1") and is replaced
        /// first by getAllGPO's result and then by GetFormData's result.
        /// </summary>
        DataTable dtAllGpos;
        DataTable dtAllGposCopy;
        AD_Domain objAdDomain;

        /// <summary>
        /// flag to check whether the user is Profile administration / Analysis administration/ all
        /// </summary>
        bool isWFAdmin;
        /// <summary>
        /// Set true at the start of each MouseDown and false in its finally block;
        /// bgWorkerContextMenuClick_DoWork spins until it reads false.
        /// </summary>
        bool progressflag = true;
        /// <summary>
        /// Static, so every instance of this control shares one copy id through
        /// MasterGridCopyGPOID.
        /// </summary>
        static string gpoCopyid = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// This property will return the ID of the selecte GPO
        /// </summary>
        public string MasterGridSelectedID
        {
            get
            {
                // Reads the GPO_ID column of the first selected row; with MultiSelect off and
                // full-row selection there is at most one, and with none selected the index
                // throws.
                return grdMasterGpoControl.SelectedRows[0].Cells["GPO_ID"].Value.ToString();
            }
        }


        /// <summary>
        /// Property to holds the gpo path of the selected Item
        /// </summary>
        public string MasterGridSelectedGPOPath
        {
            get
            {
                // Takes the path by position from the last column rather than by name; inserting
                // the icon column at index 0 leaves the last position unchanged.
                return grdMasterGpoControl.SelectedRows[0].Cells[(grdMasterGpoControl.Columns.Count - 1)].Value.ToString();
            }
        }

        public string MasterGridCopyGPOID
        {
            get
            {
                return gpoCopyid;
            }
            set
            {
                gpoCopyid = value;
            }
        }

        public string MasterGridSelectedGPOName
        {
            get
            {
                // The column name contains a space and must match the table's column exactly.
                return grdMasterGpoControl.SelectedRows[0].Cells["Gpo Name"].Value.ToString();
            }
        }

        #endregion

        #region ConstructorEvents

        /// <summary>
        /// This is the constructor of the class(Without nodes GPO form)
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="objAdDmn"></param>
        public UCGpoListMain(string nodeType, AD_Domain objAdDmn)
        {
            try
            {
                // Must run first, because it creates the grid, label and workers used by every
                // step below.
                InitializeComponent();

                CommonControlStyles.gridStyle(grdMasterGpoControl);

                objAdDomain = objAdDmn;
                lblMasterGridHeader.Text = nodeType;

                // Matches nodeType against the values of ScopeNodesTypesALL ignoring case and
                // keeps the key of the first match; with no match FirstOrDefault returns the key
                // type's default.
                _nodeType = AppConstants.ScopeNodesTypesALL.Where(k => String.Compare(k.Value, nodeType, true) == 0).Select(k => k.Key).FirstOrDefault();

                dtAllGpos = Table_Schemas.getShowAllGPO_Schema("1");

                // Resolved before the menu is bound, since ContextMenuSource comes from this
                // behaviour.
                formBehaviour = SoldeVik.GPOAdmin.BEL.FormBehaviour.FormLoadManager.GetFormBehaviour(_nodeType);

                cms = new ContextMenuStrip();
                DynamicControlsBinding.ContextMenuBind(cms, formBehaviour.ContextMenuSource);

                // Group membership gives the starting value; Execute then forces true, else
                // Request forces false, and with neither set the membership result stands; Execute
                // is checked first, so it wins when both are set.
                isWFAdmin = AdObjectsDL.isExistsInTortatiaGRPandAdmins(objAdDomain, objAdDomain.UserName);
                if (WFConfiguration.Execute)
                {
                    isWFAdmin = true;
                }
                else if (WFConfiguration.Request)
                {
                    isWFAdmin = false;
                }

                // Started last so the worker sees objAdDomain, isWFAdmin and formBehaviour already
                // set; any exception above is only logged, so the control is still created.
                bgWorkeronLoad.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }

        }

        #endregion

        #region UI Events
        /// <summary>
        /// This event occurs when the context menu is clicked. 
        /// </summary>
        void cms_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cms.Close();
                // Menu is closed before the item is handled.
                MasterGrid_ItemsClicked(sender, e);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
        #endregion

        #region Methods & Functions
        private void fillForm()
        {
            try
            {
                dtAllGpos.Clear();
                // The cleared table and the cloak settings schema go to getAllGPO, and its return
                // value replaces dtAllGpos.
                dtAllGpos = AdObjectsDL.getAllGPO(objAdDomain, dtAllGpos, isWFAdmin, Table_Schemas.GPO_CLOAK_SETTINGS());
                FilterTable();
                fillGrid();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }


        private void refresh()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Rebinds from the stored copy instead of querying the domain again, under a wait
                // cursor.
                dtAllGpos = dtAllGposCopy;

                FilterTable();
                fillGrid();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }

        private void FilterTable()
        {
        }

        private void fillGrid()
        {
            try
            {
                // Binding comes first because the grid generates its columns from the table; on an
                // empty table the bind still happens but none of the hiding, resizing or icon
                // steps run.
                grdMasterGpoControl.DataSource = dtAllGpos;
                if (dtAllGpos.Rows != null && dtAllGpos.Rows.Count > 0)
                {
                    if (grdMasterGpoControl.Columns["GPO_ID"] != null)
                    {
                        grdMasterGpoControl.Columns["GPO_ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["PATH"] != null)
                    {
                        grdMasterGpoControl.Columns["PATH"].Visible = false;
                    }

                    if (this.Parent != null)
                    {
                        this.Width = this.Parent.ClientSize.Width;
                        grdMasterGpoControl.Width = this.Parent.ClientSize.Width;
                    }



                    // The icon column is added before the remaining id columns are hidden; hiding
                    // is by name, so the shifted indexes do not matter.
                    addImagestoGrid();


                    if (grdMasterGpoControl.Columns["ID"] != null)
                    {
                        grdMasterGpoControl.Columns["ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["GPO ID"] != null)
                    {
                        grdMasterGpoControl.Columns["GPO ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["Templates ID"] != null)
                    {
                        grdMasterGpoControl.Columns["Templates ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["Gpo Status ID"] != null)
                    {
                        grdMasterGpoControl.Columns["Gpo Status ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["COPY_ID"] != null)
                    {
                        grdMasterGpoControl.Columns["COPY_ID"].Visible = false;
                    }

                    if (grdMasterGpoControl.Columns["Cloaked"] != null)
                    {
                        grdMasterGpoControl.Columns["Cloaked"].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void addImagestoGrid()
        {
            // Adds the icon column only when no column named img exists, so repeated fillGrid
            // calls never duplicate it; rows keep the gpoFull image unless getGPOStatus returns
            // false for their GPO_ID, which shows gpoDisabled.
            try
            {
                if (grdMasterGpoControl.Columns["img"] == null)
                {
                    DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();

                    imageColumn.Image = Resources.gpoFull;
                    imageColumn.Name = "img";
                    imageColumn.HeaderText = "";
                    // Index 0 keeps the icon leftmost; width 20 with AutoSizeMode None keeps it
                    // out of the grid's Fill sizing.
                    grdMasterGpoControl.Columns.Insert(0, imageColumn);

                    grdMasterGpoControl.Columns[0].Width = 20;
                    grdMasterGpoControl.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }

                try
                {
                    // One getGPOStatus call per row; the inner catch ends the loop at the first
                    // failing row, leaving later rows with the default icon.
                    foreach (DataGridViewRow row in grdMasterGpoControl.Rows)
                    {
                        if (!GpoADDL.getGPOStatus(objAdDomain, row.Cells["GPO_ID"].Value.ToString()))
                        {
                            DataGridViewImageCell cell = row.Cells["img"] as DataGridViewImageCell;
                            cell.Value = Resources.gpoDisabled;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        #endregion

        #region Background Events - OnLoad

        /// <summary>
        /// This Event occurs when the background worker starts OnLoad.
        /// </summary>
        private void bgWorkeronLoad_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {

                // Runs on the worker thread; the statics get the raw getAllGPO table before
                // GetFormData is called, and dtAllGpos is then replaced by what GetFormData
                // returns.
                dtAllGpos.Clear();
                dtAllGpos = AdObjectsDL.getAllGPO(objAdDomain, dtAllGpos, isWFAdmin, Table_Schemas.GPO_CLOAK_SETTINGS());
                CommonFormBehaviour.objAdDomain = objAdDomain;
                CommonFormBehaviour.dtAllGpos = dtAllGpos;
                dtAllGpos = formBehaviour.GetFormData();
                grdMasterGpoControl.MouseDown += grdMasterGpoControl_MouseDown;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// This event occurs when the background worker is completed.
        /// </summary>
        private void bgWorkeronLoad_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Runs on the UI thread, so binding happens here; switching the bar from the
                // designer's Marquee to Blocks marks the load as finished.
                fillGrid();
                progressBarBottom.Style = ProgressBarStyle.Blocks;

            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
        #endregion

        #region Grid Events
        private void grdMasterGpoControl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                progressflag = true;
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo hitInfo = grdMasterGpoControl.HitTest(e.X, e.Y);
                    // The row menu opens only for a cell in the already selected row; for example,
                    // with row 2 selected, a right-click on a cell in row 5, a header or empty
                    // space opens the Refresh menu instead, and the selection does not move.
                    if (hitInfo.Type == DataGridViewHitTestType.Cell && grdMasterGpoControl.SelectedRows.Count > 0 && hitInfo.RowIndex == grdMasterGpoControl.SelectedRows[0].Cells[0].RowIndex)
                    {
                        grdMasterGpoControl.CurrentCell = grdMasterGpoControl[hitInfo.ColumnIndex, hitInfo.RowIndex];
                        cms.Show(grdMasterGpoControl, e.X, e.Y);
                    }
                    else
                    {
                        cmsGrid.Items.Clear();
                        cmsGrid.Items.Add("Refresh");
                        cmsGrid.Show(grdMasterGpoControl, e.X, e.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            finally
            {
                // Runs whether or not the click raised, so a waiting context-menu worker can
                // always finish.
                progressflag = false;
            }
        }

        public void buildWfContextMenu()
        {
            // Compares the selected row's RequestStatus text with the enum names; a role other
            // than APPROVER or EXECUTER, or an error such as no selection or a missing column,
            // leaves the menu as it was.
            try
            {
                if (WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.APPROVER)
                {
                    if (grdMasterGpoControl.SelectedRows[0].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Approved.ToString())
                    {
                        // The row menu is rebound only for Approved and Requested. Any other
                        // status keeps the current menu.
                        DynamicControlsBinding.ContextMenuBind(cms, AppConstants.ContextMenuListWFReqActionsEx);
                    }
                    else if (grdMasterGpoControl.SelectedRows[0].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Requested.ToString())
                    {
                        DynamicControlsBinding.ContextMenuBind(cms, AppConstants.ContextMenuListWFReqActionsAp);
                    }
                }
                else if (WFConfiguration.maxPermissionType == WFConfiguration.WF_ContributerType.EXECUTER)
                {
                    // Executors get the approval action menu only, and only for
                    // Requested.
                    if (grdMasterGpoControl.SelectedRows[0].Cells["RequestStatus"].Value.ToString() == AppConstants.WorkFlowStatus.Requested.ToString())
                    {
                        DynamicControlsBinding.ContextMenuBind(cms, AppConstants.ContextMenuListWFReqActionsAp);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This function will compare
        /// </summary>
        /// <param name="htmlText1"></param>
        /// <param name="htmlText2"></param>
        public void compare(string htmlText1, string htmlText2)
        {
            // Builds an HTML diff of the two texts and shows it in a new Report window; any
            // failure is swallowed and no window appears.
            try
            {
                var diff = new HtmlDiff(htmlText1, htmlText2);
                string res = diff.Build();
                Report report = new Report();
                report.htmlText = res;
                report.fillBrowser();
                report.Show();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region ContextMenuClick
        /// <summary>
        /// this object of type class is used to store the selected item details and will be used to build the child form. 
        /// </summary>
        MasterGridSelectedItems gridselItems;

        /// <summary>
        /// This bgworker is used to perform the context menuclick actios and is responsible to make the progress bar waiting.
        /// </summary>
        private void bgWorkerContextMenuClick_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            // Marquee style keeps the bar animating while the loop waits for progressflag to turn
            // false. The bar belongs to the UI thread, so the style is set through it.
            progressBarBottom.Invoke(new MethodInvoker(() => progressBarBottom.Style = ProgressBarStyle.Marquee));
            // Waits while progressflag is true; RunWorkerCompleted then puts the bar back to
            // Blocks.
            do
            {

            } while (progressflag == true);
        }

        /// <summary>
        /// This event occurs when the background worker works on the context menu clicked.
        /// </summary>
        private void bgWorkerContextMenuClick_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Completion runs on the UI thread, so the style is set directly here.
            progressBarBottom.Style = ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// This event occurs when the user is clicked any menu item on context menu strip
        /// </summary>
        private void MasterGrid_ItemsClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                cms.Close();
                cmsGrid.Close();
                string gpoId = string.Empty;
                try
                {
                    // Column 1 is taken by position, which is the first column after the icon
                    // column once addImagestoGrid has inserted it.
                    gpoId = grdMasterGpoControl.SelectedRows[0].Cells[1].Value.ToString();
                    // The working copy is found by name, formed as the GPO name, "_", the Copy_of_
                    // constant and the value from column 1. If the lookup fails, the catch below
                    // leaves gridselItems unchanged.
                    MasterGridCopyGPOID = GpoADDL.getGpoIdByName(objAdDomain, MasterGridSelectedGPOName + "_" + AppConstants.commons.Copy_of_ + gpoId);

                    // Bundles the selected id, path, copy id, name and the current table; if any
                    // step above throws, the previous gridselItems stays in place.
                    gridselItems = new MasterGridSelectedItems(MasterGridSelectedID, MasterGridSelectedGPOPath, MasterGridCopyGPOID, MasterGridSelectedGPOName, dtAllGpos);
                }
                catch (Exception)
                {
                }
            }
            catch
            {
            }
        }

        private void UCGpoListMain_ParentChanged(object sender, EventArgs e)
        {
            try
            {
                // Fills the new parent and subscribes to its client size changes so later resizes
                // follow; on removal from a parent nothing is done.
                if (this.Parent != null)
                {
                    this.Size = this.Parent.ClientSize;
                    this.Parent.ClientSizeChanged += Parent_ClientSizeChanged;
                }

            }
            catch (Exception)
            {
            }
        }


        private void Parent_ClientSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the control the same size as its parent's client area on every resize.
                if (this.Parent != null)
                {
                    this.Size = this.Parent.ClientSize;
                }

            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
