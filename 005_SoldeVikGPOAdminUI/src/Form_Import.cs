/*
 * Lists GPO backups from a folder in a grid and runs import, restore, delete, view, compare and
 * export actions on the selected rows. The form type passed to the constructor decides which menu
 * items FillFormControls binds and where backups are read from: txtBkpPath, which starts as
 * AdDomain.BackupPath, or the deleted store under AdDomain.GlobalPath. fillVersionGrid(bool) reads
 * and optionally filters the backup table, may close the form when it is empty, and hands it to
 * fillVersionGrid(DataTable), which rebuilds the lower pane. Both the context menu and the top
 * tool strip route clicks to cmsGrid_ItemClicked, which matches the item text. View swaps the grid
 * for an HTML report kept in htmlText, which Export later writes to disk and Back replaces with
 * the cached dtVersions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.DAL;
using System.IO;
using System.Reflection;
using SoldeVik.Logger;
using System.Threading;
using SoldeVik.GPOAdmin_UI.Base;
using System.Text.RegularExpressions;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Manage GPO Backup
    /// </summary>
    public partial class Form_Import : BaseForm
    {
        /// <summary>
        /// Source of the selected master-grid GPO's ID and name: the import target, the filter key
        /// for RESTOREFROMBACKUP, and the live side of Compare.
        /// </summary>
        MasterGridSelectedItems _Parent;
        /// <summary>
        /// Set once in the constructor; it picks the menu items, the folder to read from (deleted
        /// store or txtBkpPath) and the branches taken in the click handler.
        /// </summary>
        AppConstants.FORM_TYPES type;
        /// <summary>
        /// Last table loaded by fillVersionGrid(bool); Back rebinds this cached copy without
        /// reading the folder again.
        /// </summary>
        DataTable dtVersions;
        /// <summary>
        /// Report HTML from the last View; Export writes exactly this text, and Compare uses its
        /// own local variable, so this field is untouched by Compare.
        /// </summary>
        string htmlText; 
     
        /// <summary>
        /// Grid context menu; filled in FillFormControls and shown only on a right-click over a
        /// cell.
        /// </summary>
        ContextMenuStrip cmsGrid = new ContextMenuStrip();
        /// <summary>
        /// Created once and reused; fillVersionGrid(DataTable) adds it back to the lower pane each
        /// time, so it survives View replacing it with a browser.
        /// </summary>
        DataGridView grdVersionControl = new DataGridView();

        public Form_Import(MasterGridSelectedItems parent, AppConstants.FORM_TYPES Type)   
        {   
            // Must run first, because FillFormControls uses the designer controls such as pnlHead,
            // lblHeading and toolStripMenuTop.
            InitializeComponent();
            _Parent = parent;
            type = Type;
            // May end in Close() before the form is ever shown, when a type that loads with
            // closeIfEmpty true finds no backups.
            FillFormControls(type);
            btnBack.Visible = false;
        }

        /// <summary>
        /// Logic to enable back, export, search shown only when back button is loading report
        /// </summary>
        /// <param name="type"></param>
        private void FillFormControls(AppConstants.FORM_TYPES type) 
        {
            try
            {
                // The handlers are attached here, so this method is meant to run once; a second
                // call would attach each handler again and fire every click twice.
                cmsGrid.ItemClicked += new ToolStripItemClickedEventHandler(cmsGrid_ItemClicked);
                grdVersionControl.MouseDown += new MouseEventHandler(grdVersionControl_MouseDown);
                // Cleared before binding so the menu holds only the list chosen for this form
                // type.
                cmsGrid.Items.Clear();

                // Import closes the form when the saved backup folder holds no backups.
                if (type == AppConstants.FORM_TYPES.IMPORT) // menu Backup and Restore -> Import/ Menu Import
                {
                    pnlHead.Visible = true;
                    this.Text = "Import GPO";
                   
                    DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListImport);
                    DynamicControlsBinding.ToolStripMenuBind(toolStripMenuTop, AppConstants.ContextMenuListImport);
                    // Export and Back are appended after the bound items, so they always sit last;
                    // code below and in the click handler finds them as Count-2 and Count-1.
                    toolStripMenuTop.Items.Add("Export");
                    toolStripMenuTop.Items.Add("Back");

                    // If AdDomain.BackupPath is empty or missing, nothing loads and the lower pane
                    // stays empty until Browse is used.
                    AutoLoadBackupData(true);
                }
                else if (type == AppConstants.FORM_TYPES.RESTORE_BACKUP)   // menu Backup and Restore -> Restore/ Menu Restore
                {
                    pnlHead.Visible = true;
                    this.Text = "Restore Backup GPO";
                    lblHeading.Text = "Restore Group Policy Objects";
                    
                    DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListRestoreBkp);
                    DynamicControlsBinding.ToolStripMenuBind(toolStripMenuTop, AppConstants.ContextMenuListRestoreBkp);
                    toolStripMenuTop.Items.Add("Export");
                    toolStripMenuTop.Items.Add("Back");

                    // closeIfEmpty false: an empty folder shows an empty grid and the form stays
                    // open.
                    AutoLoadBackupData(false);
                }
                else if (type == AppConstants.FORM_TYPES.RESTOREALLFROMBACKUP) // menu Schedule -> Manage Backup 
                {
                    pnlHead.Visible = true;
                    this.Text = "Restore Backup GPO";
                    lblHeading.Text = "Restore Group Policy Objects";
                    
                    DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListRestoreBkp);
                    DynamicControlsBinding.ToolStripMenuBind(toolStripMenuTop, AppConstants.ContextMenuListRestoreBkp);
                    toolStripMenuTop.Items.Add("Export");
                    toolStripMenuTop.Items.Add("Back");

                    AutoLoadBackupData(false);
                }
                else if (type == AppConstants.FORM_TYPES.RESTOREFROMBACKUP) // menu Backup and Restore -> Restore From Backup  
                {
                    pnlHead.Visible = true;
                    this.Text = "Restore From Backup";
                    lblHeading.Text = "Restore Group Policy Objects";
                    
                    DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListRestoreFrmBkp);
                    DynamicControlsBinding.ToolStripMenuBind(toolStripMenuTop, AppConstants.ContextMenuListRestoreFrmBkp);
                    toolStripMenuTop.Items.Add("Export");
                    toolStripMenuTop.Items.Add("Back");
                    
                    // closeIfEmpty true, and fillVersionGrid keeps only backups of the GPO
                    // selected in the parent grid, so a GPO with no backups closes the form.
                    AutoLoadBackupData(true);
                }
                else if (type == AppConstants.FORM_TYPES.RESTORE_DELETED) // menu Restore Deleted GPOs
                {
                    pnlHead.Visible = true;
                    // The deleted store is a fixed location, so there is nothing to browse for.
                    pnlBrowse.Visible = false;
                    this.Text = "Restore Deleted GPO";
                    lblHeading.Text = "Restore Deleted Gpos";
                   
                    DynamicControlsBinding.ContextMenuBind(cmsGrid, AppConstants.ContextMenuListRestoreBkp);
                    DynamicControlsBinding.ToolStripMenuBind(toolStripMenuTop, AppConstants.ContextMenuListRestoreBkp);
                    toolStripMenuTop.Items.Add("Export");
                    toolStripMenuTop.Items.Add("Back");

                    // Bound directly through the DataTable overload, which skips the empty check
                    // and the tool strip Enabled logic of fillVersionGrid(bool).
                    dtVersions = GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", AdDomain.GlobalPath + AppConstants.delStoreLocPath);
                    fillVersionGrid(dtVersions);
                }
                
                try
                {
                    // When no branch matched, the strip has no items and these indexes throw; the
                    // inner catch only logs, so the outer method still completes.
                    toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 1].Visible = false; // back - hidden at first
                    toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 2].Visible = false; // Export - hidden at first
                }
                catch (Exception e) { Logger.LogError.Publish(e.Message); }
            }
            catch (Exception e)
            {
                Logger.LogError.Publish(e.Message);
            }
        }

        /// <summary>
        /// Autoloading the  gpo back up if the properties file has gpo backup path or Table value has BackupPath(DAL wise)
        /// </summary>
        /// <param name="closeIfEmpty"></param>
        private void AutoLoadBackupData(bool closeIfEmpty)
        {
            try
            {
                // Both checks are needed: an empty path is rejected before Directory.Exists is
                // asked about it.
                if (AdDomain.BackupPath != "" && Directory.Exists(AdDomain.BackupPath))
                {
                    txtBkpPath.Text = AdDomain.BackupPath;
                    fillVersionGrid(closeIfEmpty);
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
        }

        /// <summary>
        /// Gets Backup path from SmartFolder Dialog
        /// </summary>
        /// <param name="?"></param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog fd = new FolderBrowserDialog())
                {
                    // Sets the dialog's non-public rootFolder field by reflection so browsing
                    // starts at the Desktop; if GetField finds no such field it returns null,
                    // SetValue throws, and the outer catch logs it with no dialog shown.
                    Type t = fd.GetType();
                    FieldInfo fi = t.GetField("rootFolder", BindingFlags.NonPublic | BindingFlags.Instance);
                    fi.SetValue(fd, Environment.SpecialFolder.Desktop);
                    fd.Description = "Select or Create Folder";
                    // Starts the dialog at the folder already typed in, if there is one.
                    if (txtBkpPath.Text != "")
                    {
                        fd.SelectedPath = txtBkpPath.Text;
                    }
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        txtBkpPath.Text = fd.SelectedPath;
                    }
                    // This runs even when the dialog is cancelled, so an existing path already in
                    // the box is reloaded; the grid is loaded with closeIfEmpty false, so an empty folder
                    // shows an empty grid instead of closing the form.
                    if (Directory.Exists(txtBkpPath.Text))
                    {
                        fillVersionGrid(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Loading the backup folders 
        /// </summary>
        /// <param name="closeIfEmpty">whether an empty result closes the form</param>
        private void fillVersionGrid(bool closeIfEmpty)
        {
            try
            {
                // Deleted policies are listed from the deleted store, as the constructor loads them.
                dtVersions = GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", type == AppConstants.FORM_TYPES.RESTORE_DELETED ? AdDomain.GlobalPath + AppConstants.delStoreLocPath : txtBkpPath.Text);
                // Only Restore From Backup narrows the list to the parent's selected GPO.
                if (type == AppConstants.FORM_TYPES.RESTOREFROMBACKUP)
                {
                    try
                    {
                        if (dtVersions != null && dtVersions.Rows != null && dtVersions.Rows.Count > 0)
                        {
                            // Only backups whose GPO ID contains the selected policy's ID,
                            // ignoring case, are kept. CopyToDataTable throws when no row matches,
                            // and the catch turns that into null, which the closeIfEmpty check below
                            // treats as "no backups".
                            dtVersions = dtVersions.AsEnumerable().Where(dr => dr.Field<string>("GPO ID").ToUpper().Contains(_Parent.MasterGridSelectedID.ToUpper())).CopyToDataTable();
                            toolStripMenuTop.Enabled = true;
                        }
                        else
                        {
                            toolStripMenuTop.Enabled = false;
                        }
                    }
                    catch (Exception)
                    {
                        dtVersions = null;
                    }
                }
                if (closeIfEmpty == true)
                {
                    // With closeIfEmpty true (Import and Restore From Backup) an empty result ends the
                    // form at once, so the user never sees an empty grid; Close here can run from
                    // the constructor before the form is shown.
                    if (dtVersions == null || dtVersions.Rows == null || dtVersions.Rows.Count == 0)
                    {
                        MessageBox.Show("No backups Available", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        toolStripMenuTop.Enabled = false;
                        Close();
                        return;
                    }
                }
                // Enabled is reset here and decided again after binding, so the earlier
                // assignments inside the RESTOREFROMBACKUP branch never survive to the end.
                toolStripMenuTop.Enabled = true;
                // If binding throws, for example on a null or too narrow table, the catch below
                // logs it and the Enabled update after this line is skipped.
                fillVersionGrid(dtVersions);
                // Final Enabled decision: the strip is usable only when rows were bound.
                if (dtVersions == null || dtVersions.Rows == null || dtVersions.Rows.Count == 0)
                {
                    toolStripMenuTop.Enabled = false;
                }
                else
                {
                    toolStripMenuTop.Enabled = true;
                }
            }
            catch (Exception e)
            {
                LogError.Publish(e);
            }
        }

        /// <summary>
        /// Binding the backup data with Gpo View Grid
        /// </summary>
        /// <param name="dtVersions">Datatable with backup GPO data</param>
        private void fillVersionGrid(DataTable dtVersions)
        {
            // Removes whatever the pane holds, including a report browser from View, before the
            // grid is put back.
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.Controls.Add(grdVersionControl);
            CommonControlStyles.gridStyle(grdVersionControl);
            grdVersionControl.DataSource = dtVersions;
            // Column 0 stays bound though hidden: every action reads its value through Cells[0] as
            // the backup to act on. The table needs at least six columns, or the next line throws.
            grdVersionControl.Columns[0].Visible = false;
			// Column 5 is hidden too but still read by Restore, which passes it to the audit call
			// where Import passes the parent's GPO ID.
			grdVersionControl.Columns[5].Visible = false;
            grdVersionControl.AutoResizeColumns();
            // Parent is null for a top-level form, so the width is matched only when the form is
            // hosted in another control.
            if (this.Parent != null)
            {
                grdVersionControl.Width = this.Parent.ClientSize.Width;
            }
            // Runs after the width is set so the last column fills the width that remains.
            General.LastGridColumnFill(grdVersionControl);
        }

        /// <summary>
        /// Mouse click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdVersionControl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right-clicks open the menu; left-clicks keep the grid's normal selection
                // behaviour.
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo hitTestInfo = grdVersionControl.HitTest(e.X, e.Y);
                    // Header and blank-area hits are ignored, so the menu never opens without a
                    // row under the cursor.
                    if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                    {
                        // Makes the clicked cell current before the menu opens, so a following
                        // action has that row to work on.
                        grdVersionControl.CurrentCell = grdVersionControl[hitTestInfo.ColumnIndex, hitTestInfo.RowIndex];
                        cmsGrid.Show(grdVersionControl, e.X, e.Y);
                        this.BringToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Menu clicks according to the form type 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsGrid_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.BringToFront();
            string strMessage = string.Empty;
            // Reset in the finally block, so an early return or an exception still restores the
            // cursor.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cmsGrid.Close();
                Audit Audits = null;

                // With an empty grid every item is ignored, Back and Export included; after View
                // the grid keeps its rows, so those two still pass.
                if (grdVersionControl == null || grdVersionControl.Rows == null || grdVersionControl.Rows.Count == 0)
                {
                    return;
                }

                // The item text is upper-cased and trimmed and compared with the enum name, so a
                // menu item "Import" matches IMPORT; Compare and Back below are matched
                // case-sensitively, Export only upper-cased.
                if (e.ClickedItem.ToString().ToUpper().Trim() == AppConstants.commons.IMPORT.ToString()) // Apply
                {
                    if (MessageBox.Show(SoldeVik.GPOAdmin_UI.Properties.Resources.CONFIRM_APPLY, SoldeVik.GPOAdmin_UI.Properties.Resources.ALERT_BOX_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        Audits = new Audit();
                        // An audit snapshot of the target GPO is taken before its settings are
                        // overwritten.
                        Audits.IntelligentBackupAgent(AdDomain, _Parent.MasterGridSelectedID, _Parent.MasterGridSelectedGPOName, "GPO Imported", AdDomain.UserName);
                        // Only the first selected row is imported; with no selected row
                        // SelectedRows[0] throws and the outer catch shows the error.
                        strMessage = GpoADDL.ImportGpoSettings(_Parent.MasterGridSelectedID, grdVersionControl.SelectedRows[0].Cells[0].Value.ToString(), AdDomain, txtBkpPath.Text);
                        MessageBox.Show(strMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (e.ClickedItem.ToString().ToUpper().Trim() == AppConstants.commons.DELETE.ToString())  // Delete
                {
                    if (MessageBox.Show(Properties.Resources.CONFIRM_DELETE, Properties.Resources.ALERT_BOX_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        List<string> listID = new List<string>();
                        // Every selected row is deleted, unlike Import, which uses one.
                        for (int row = 0; row < grdVersionControl.SelectedRows.Count; row++)
                        {
                            listID.Add(grdVersionControl.SelectedRows[row].Cells[0].Value.ToString());
                        }
                        if (type != AppConstants.FORM_TYPES.RESTORE_DELETED)
                        {
                            strMessage = GPO_LOCAL_MOD.DeleteBackupGPO(listID, AdDomain, txtBkpPath.Text);
                        }
                        else
                        {
                            strMessage = GPO_LOCAL_MOD.DeleteBackupGPO(listID, AdDomain, AdDomain.GlobalPath + AppConstants.delStoreLocPath);
                        }
                        MessageBox.Show(strMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Reloads with closeIfEmpty false, so deleting the last backup leaves an
                        // empty grid instead of closing the form.
                        fillVersionGrid(false);
                    }
                }
                else if (e.ClickedItem.ToString().ToUpper().Trim() == AppConstants.commons.VIEW.ToString()) // View
                {
                    // Exactly one row is required; with zero selected rows nothing happens and no
                    // message is shown.
                    if (grdVersionControl.SelectedRows != null && grdVersionControl.SelectedRows.Count == 1)
                    {
                        if (type != AppConstants.FORM_TYPES.RESTORE_DELETED)
                        {
                            htmlText = GPO_LOCAL_MOD.GetBackupReport(grdVersionControl.SelectedRows[0].Cells[0].Value.ToString(), AdDomain, txtBkpPath.Text);
                        }
                        else
                        {
                            htmlText = GPO_LOCAL_MOD.GetBackupReport(grdVersionControl.SelectedRows[0].Cells[0].Value.ToString(), AdDomain, AdDomain.GlobalPath + AppConstants.delStoreLocPath);
                        }
                        WebBrowser browser = new WebBrowser();
                        browser.Dock = DockStyle.Fill;
                        // The browser reads the report from this stream; the pane is cleared next
                        // so the report replaces the grid.
                        MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(htmlText));
                        browser.DocumentStream = stream;
                        splitContainer1.Panel2.Controls.Clear();
                        splitContainer1.Panel2.Controls.Add(browser);
                        Report.ShowText(browser, htmlText);
                        // Shows Back and Export, which only make sense while a report is on
                        // screen.
                        toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 1].Visible = true;
                        toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 2].Visible = true;
                    }
                    else if (grdVersionControl.SelectedRows.Count > 1)
                    {
                        MessageBox.Show(Properties.Resources.SELECT_ONLY_ONE_GPO, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else if (e.ClickedItem.ToString().ToUpper().Trim() == AppConstants.commons.RESTORE.ToString())  // Restore
                {
                    if (MessageBox.Show(SoldeVik.GPOAdmin_UI.Properties.Resources.CONFIRM_RESTORE, SoldeVik.GPOAdmin_UI.Properties.Resources.ALERT_BOX_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        if (type != AppConstants.FORM_TYPES.RESTORE_DELETED)
                        {
                            Audits = new Audit();

                            // Every selected backup is restored, each after an audit snapshot of
                            // its own GPO (columns Gpo Name and GPO ID), but only the message from
                            // the last one survives in strMessage and is shown.
                            for (int row = 0; row < grdVersionControl.SelectedRows.Count; row++)
                            {
                                Audits.IntelligentBackupAgent(AdDomain, grdVersionControl.SelectedRows[row].Cells[5].Value.ToString(), grdVersionControl.SelectedRows[row].Cells[1].Value.ToString(), "GPO Restored", AdDomain.UserName);
                                strMessage = GpoADDL.RestoreBackupGPO(grdVersionControl.SelectedRows[row].Cells[0].Value.ToString(), AdDomain, txtBkpPath.Text);
                            }
                        }
                        else
                        {
                            // A deleted GPO is restored from the first selected row only, then
                            // that backup is removed from the deleted store and the store is read
                            // again; the table returned by that read is not kept, and the reload
                            // below replaces the grid anyway.
                            strMessage = GpoADDL.RestoreBackupGPO(grdVersionControl.SelectedRows[0].Cells[0].Value.ToString(), AdDomain, AdDomain.GlobalPath + AppConstants.delStoreLocPath);
                            GPO_LOCAL_MOD.DeleteBackupGPO(new List<string>() { grdVersionControl.SelectedRows[0].Cells[0].Value.ToString() }, AdDomain, AdDomain.GlobalPath + AppConstants.delStoreLocPath);
                            GPO_LOCAL_MOD.ImportBackupGPO(AdDomain, "", AdDomain.GlobalPath + AppConstants.delStoreLocPath);

                        }
                        // Blocks the UI thread for three seconds before the grid is read again.
                        Thread.Sleep(3000);
                        // closeIfEmpty false, so restoring leaves the form open even if the list
                        // is now empty.
                        fillVersionGrid(false);
                        MessageBox.Show(strMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (e.ClickedItem.ToString() == "Compare With Live") // Compare
                {
                    #region COMPARE_GP_REPORT

                    try
                    {
                        if (grdVersionControl.SelectedRows != null && grdVersionControl.SelectedRows.Count == 1)
                        {
                            // The backup report always comes from txtBkpPath, and the live report
                            // is for the parent's selected GPO, not for the GPO the backup row
                            // belongs to.
                            string htmlText = GPO_LOCAL_MOD.GetBackupReport(grdVersionControl.SelectedRows[0].Cells[0].Value.ToString(), AdDomain, txtBkpPath.Text);
                            string htmlText1 = GPO_AD.ViewGPOReport(AdDomain, _Parent.MasterGridSelectedID); //getting gp live report from gpo view grid
                            // An empty report on either side counts as failure; the catch below
                            // shows the same message for any exception.
                            if (htmlText == "" || htmlText1 == "")
                            {
                                MessageBox.Show("Unable to Compare this GPO Reports : Please Check Whether View GPO Report is in Correct Format ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                OpenCustomForms.compare(htmlText, htmlText1, "Backup", "Live");
                            }

                        }
                        else if (grdVersionControl.SelectedRows.Count > 1)
                        {
                            MessageBox.Show(Properties.Resources.SELECT_ONLY_ONE_GPO, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Unable to Compare this GPO Reports : Please Check Whether View GPO Report is in Correct Format ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    #endregion COMPARE_GP_REPORT
                }
                else if (e.ClickedItem.ToString() == "Back") // Back
                {
                    // Rebinds the cached dtVersions, replacing the report browser with the grid
                    // without reading the folder again.
                    btnBack_Click(null, null);    // Display data clearing the gp view report
                    toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 1].Visible = false; // back - hidden again after click
                    toolStripMenuTop.Items[toolStripMenuTop.Items.Count - 2].Visible = false; // Export - hidden again after click
                }
                else if (e.ClickedItem.ToString().ToUpper() == "EXPORT") // Export
                {
                    Export();  // Export to specified location in system
                }

            }
            catch (Exception err)
            {
                // Errors from any action are both shown to the user and logged.
                MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogError.Publish(err.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Method to Export the html as html file to some location
        /// </summary>
        private void Export()
        {
            try
            {
                //to specify the path to export
                FolderBrowser fb = new FolderBrowser();
                //to display popup
                fb.lblInfo.Text = "Location to Store GP Report";
                // Starts at the configured backup folder.
                fb.txtPath.Text = AdDomain.BackupPath;
                fb.ShowDialog();
                // Disposed right after closing; pathSelected and path are read afterwards to
                // decide whether to write.
                fb.Dispose();
                // Fixed name, so each export replaces the previous one: a chosen folder C:\Reports
                // gives C:\Reports\FileName.html, and File.WriteAllText overwrites an existing
                // file.
                string filename = @"\FileName.html";

                if (fb.pathSelected == true)
                {
                    // Writes the last View report held in htmlText; Export is only made visible
                    // after a View.
                    File.WriteAllText(fb.path + filename, htmlText);   // Writing text content to file after creating it
                    MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Clicks back button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the field, so it shows the last table loaded, including any reload after
                // Delete or Restore.
                fillVersionGrid(dtVersions);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Left empty; all setup happens in the constructor through FillFormControls.
        /// </summary>
        private void Form_Import_Load(object sender, EventArgs e)
        {

        }
       

    }
}
