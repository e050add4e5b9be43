/*
 * Runs the grid's context-menu and toolbar actions for group policy objects. Each action opens the
 * matching dialog or operation, and the ref parameter tells the caller how much of the grid to
 * reload. Most actions only open a modal form built from the selected grid items. View and
 * CompareWithLive build HTML policy reports and hide the summary block before showing them. Edit
 * and CheckOut lock the shared workflow requests file across processes, then reuse or create a
 * duplicate of the policy, record the checkout, open the copy for editing and add a row to the
 * day's audit XML file. The compare overloads turn two reports into a pair of coloured diffs, and
 * ThreadProcProgress shows a progress dialog on its own thread while long exports run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Properties;
using SoldeVik.Logger;
using SoldeVik.Utils.FilesComparer;
using SoldeVik.GPOAdmin.Utils;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Only static members and no fields, so each call works from its parameters and the shared
    /// configuration classes it reads.
    /// </summary>
    public class OpenCustomForms
    {
        /// <summary>
        /// Returns an empty string only when a checkout is refused because another user holds the
        /// policy. Every other path returns null, including exceptions caught at the bottom.
        /// isLoadBack is written only by actions that change what the grid shows (Partial) or the
        /// connection or workflow setup (Full); otherwise it keeps the caller's value. dRow must
        /// have the columns the chosen action reads, such as GPO_ID and Gpo Name.
        /// </summary>
        public static string customFormAction(AppConstants.ContextMenuItemAction action, DataRow dRow, ContextMenuItemActionParameter actionParameter, MasterGridSelectedItems gridselItems, ref AppConstants.LOADING isLoadBack)
        {

            // An exception not handled inside a case is logged here and swallowed. The caller then
            // gets null, and isLoadBack holds whatever it had been set to before the throw.
            try
            {
                switch (action)
                {
                    #region "VIEW ACTIONS"
                    // There are three report sources: the stored backup report of a deleted
                    // policy; another policy's report shown under this row's name, when the
                    // selection carries a copy source; or the live report of the row's own GPO_ID.
                    case AppConstants.ContextMenuItemAction.View:
                        using (Report r = new Report())
                        {
                            string htmlText = string.Empty;
                            if (actionParameter.FormType == AppConstants.FormType.DeleteForm)
                            {
                                // A deleted policy is read from the backup store, the domain
                                // global path plus the delete-store folder, and is found by the
                                // row's ID column rather than GPO_ID.
                                htmlText = GPO_LOCAL_MOD.GetBackupReport(dRow["ID"].ToString(), actionParameter.Domain, actionParameter.Domain.GlobalPath + AppConstants.delStoreLocPath);
                            }
                            else if (!string.IsNullOrEmpty(gridselItems.MasterGridCopyGPOID))
                            {
                                // MasterGridCopyGPOID holds a policy name here, and that name is
                                // turned into an id before the report is fetched.
                                string GPO_ID = GpoADDL.getGpoIdByName(actionParameter.Domain, gridselItems.MasterGridCopyGPOID);
                                htmlText = GPO_AD.ViewGPOReport(actionParameter.Domain, GPO_ID);
                                if (!string.IsNullOrEmpty(htmlText))
                                {
                                    // Adds an inline display:none style to the summary block, so
                                    // that block is hidden and the rest of the report still shows.
                                    htmlText = General.replaceHtmlText(htmlText, "<div class=\"gposummary\">", "<div class=\"gposummary\" style=\"display: none;\">");
                                    // Replaces every occurrence of the source policy's name with
                                    // this row's name, so the report reads as if it belonged to
                                    // the selected row.
                                    htmlText = General.replaceHtmlText(htmlText, gridselItems.MasterGridCopyGPOID, dRow["Gpo Name"].ToString());
                                }
                            }
                            else
                            {
                                htmlText = GPO_AD.ViewGPOReport(actionParameter.Domain, dRow["GPO_ID"].ToString());
                            }
                            // htmlText is set before fillBrowser, which loads the text the form
                            // holds at that moment. The using block disposes the dialog after it
                            // closes.
                            r.htmlText = htmlText;
                            r.fillBrowser();
                            r.lblName.Text = dRow["Gpo Name"].ToString();
                            r.ShowDialog();
                        }
                        break;
                    #endregion
                    #region "WIZARDS"
                    // Linking does not request a reload, so isLoadBack keeps its incoming value.
                    case AppConstants.ContextMenuItemAction.Link:
                        using (GPOLink gpoLink = new GPOLink(gridselItems))
                        {
                            gpoLink.ShowDialog();
                        }
                        break;
                    #endregion

                    // Edit and CheckOut share one path: take the lock on the workflow requests
                    // file, find or create the working copy, record it as checked out to this
                    // user, open the copy in the editor, then write an audit row.
                    case AppConstants.ContextMenuItemAction.Edit:
                    case AppConstants.ContextMenuItemAction.CheckOut:
                        {
                            // The cursor goes back to the default on the early exit after the lock
                            // loop and at the end of editing.
                            Cursor.Current = Cursors.WaitCursor;

                            #region "GPO CHECKOUT"
                            #region Checkout
                            string copyguid = string.Empty;
                            bool checkedbyme = false;
                            DataSet gpo_app_ds = Table_Schemas.GPO_APP_SETTINGS("1");
                            // isdone ends the lock loop. isComplete records that the checkout
                            // status was written. attempts counts sharing-violation retries.
                            bool isdone = false;
                            bool isComplete = false;
                            int attempts = 0;
                            while (!isdone)
                            {
                                try
                                {
                                    // The workflow requests file is opened with FileShare.None and
                                    // used as a cross-process lock. While this stream is open, no
                                    // other console can read or change checkout state. A second
                                    // instance fails here with a sharing violation and goes to
                                    // the retry logic in the catch block. A missing file is created empty.
                                    using (FileStream fs = new FileStream(actionParameter.Domain.GlobalPath + AppConstants.wfRequestsGlobalPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                                    {
                                        // A newly created, empty file gets the empty requests
                                        // schema written into it, so the file holds an XML
                                        // document rather than nothing.
                                        if (fs.Length == 0)
                                            Table_Schemas.getWF_GPORequests().WriteXml(fs);
                                        // Set as soon as the lock is held. An exception after this
                                        // point, even a sharing violation, ends the loop once the
                                        // catch has run instead of leading to a retry.
                                        isdone = true;
                                        // The status settings are read while the lock is held, so
                                        // no other console that takes the same lock can change
                                        // them between this read and the status write below.
                                        gpo_app_ds = XmlHelper.ReadXml(actionParameter.Domain.GlobalPath + AppConstants.gpoAppsettingsGlobal, gpo_app_ds);
                                        DataRow[] dr1 = null;
                                        if (gpo_app_ds.Tables["GPO_STATUS_SETTINGS"] != null && gpo_app_ds.Tables["GPO_STATUS_SETTINGS"].Rows.Count > 0)
                                        {
                                            // Single quotes in the id are doubled to keep the
                                            // DataTable.Select literal valid; for example, an id
                                            // a'b becomes the filter GPO_ID='a''b'.
                                            dr1 = gpo_app_ds.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + dRow["GPO_ID"].ToString().Replace("'", "''") + "'");
                                        }
                                        // A status row with a non-empty StatusChangedBy and the
                                        // CheckedOut status means the policy is already checked
                                        // out. Any other row is treated as free, so a new copy is made.
                                        if (dr1 != null && dr1.Length > 0 && dr1[0]["StatusChangedBy"].ToString() != "" && dr1[0]["Status"].ToString() == AppConstants.GPO_Checked_Status.CheckedOut.ToString())
                                        {

                                            if (dr1[0]["StatusChangedBy"].ToString().ToUpper() == actionParameter.Domain.UserName.ToUpper() || dr1[0]["StatusChangedBy"].ToString().ToUpper() == actionParameter.Domain.ONLYDOMAINNAME.ToUpper() + "\\" + actionParameter.Domain.UserName.ToUpper())
                                            {
                                                copyguid = dr1[0]["CopyGUID"].ToString();
                                                // An older status row may lack CopyGUID. In that
                                                // case the copy is found by its naming rule: the
                                                // policy name, "_", Copy_of_, then the original
                                                // GPO_ID.
                                                if (copyguid == "")
                                                {
                                                    copyguid = GpoADDL.getGpoIdByName(actionParameter.Domain, dRow["GPO Name"].ToString() + "_" + AppConstants.commons.Copy_of_ + dRow["GPO_ID"].ToString());
                                                }
                                                // Marks the existing copy for reuse, so no new
                                                // duplicate is made below. The status row is still
                                                // written again for this user.
                                                checkedbyme = true;
                                            }
                                            else
                                            {
                                                // The lock is released before the modal message, so
                                                // other consoles are not held up while it is open.
                                                // Disposing the already closed stream at the end of
                                                // the using block has no further effect.
                                                fs.Close();
                                                MessageBox.Show("Checked Out By " + dr1[0]["StatusChangedBy"].ToString(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                // Returning from inside the using block still
                                                // disposes the stream. The empty string tells the
                                                // caller the checkout was refused.
                                                isLoadBack = AppConstants.LOADING.Partial;
                                                return "";
                                            }
                                        }
                                        if (!checkedbyme)
                                        {
                                            // The duplicate's name must match the naming rule used
                                            // above and in CompareWithLive, or later lookups
                                            // of the copy will fail.
                                            Dictionary<string, string> duplicate = GpoADDL.createGPODuplicate(actionParameter.Domain, dRow["GPO_ID"].ToString(), dRow["GPO Name"].ToString() + "_" + AppConstants.commons.Copy_of_ + dRow["GPO_ID"].ToString());
                                            // The duplicate helper reports through its first
                                            // entry. A non-empty key is the id of the new copy; an
                                            // empty key means the value holds the error text to
                                            // show.
                                            if (duplicate != null && duplicate.ToList()[0].Key != "")
                                            {
                                                copyguid = duplicate.ToList()[0].Key;
                                            }
                                            else
                                            {
                                                fs.Close();
                                                MessageBox.Show(duplicate == null ? "The copy of the GPO could not be created" : duplicate.ToList()[0].Value, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                // This break leaves the while loop, not the switch.
                                                // isComplete stays false, so the check after the loop
                                                // stops the action before editing starts.
                                                break;
                                            }
                                        }
                                        // Records the policy as checked out to this user together
                                        // with the copy's id. The next Edit or CheckOut then finds
                                        // this row and reuses the copy through CopyGUID.
                                        Gpo_Xml_BL.gpoCheckedStatus(actionParameter.Domain.GlobalPath, dRow["GPO_ID"].ToString(), AppConstants.GPO_Checked_Status.CheckedOut, copyguid, actionParameter.Domain.UserName);
                                        fs.Close();
                                        // isComplete is set only after the status write returns.
                                        // An exception in that write leaves it false, and the
                                        // action stops after the loop.
                                        isComplete = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The message is logged twice, once with a prefix and once on
                                    // its own.
                                    LogError.Publish("Exception in customFormAction" + ex.Message);
                                    LogError.Publish(ex.Message);
                                    // A sharing violation (.NET and Mono wordings) is retried every
                                    // 5 seconds and gives up with the busy message on the sixth
                                    // failed attempt; any other error gives up at once.
                                    bool busy = ex.Message.ToLower().Contains("because it is being used by another process") || ex.Message.ToLower().Contains("sharing violation");
                                    // attempts is checked before it is increased. Failures one to
                                    // five see attempts 0 to 4, sleep and retry; the sixth sees 5
                                    // and gives up. The longest wait is therefore five sleeps of
                                    // 5000 ms, about 25 seconds.
                                    if (!busy || attempts > 4)
                                    {
                                        MessageBox.Show(busy ? "System is busy. Please try after sometime" : ex.Message);
                                        break;
                                    }
                                    attempts++;
                                    // The 5000 ms sleep runs on the calling thread between
                                    // attempts.
                                    Thread.Sleep(5000);
                                }
                            }
                            // Reached when the lock step or the copy step did not finish. This
                            // break leaves the switch, so editing and auditing are skipped.
                            if (!isComplete)
                            {
                                Cursor.Current = Cursors.Default;
                                break;
                            }
                            #endregion
                            #region "Editing GPO"
                            string copyLdapPath = "LDAP://" + actionParameter.Domain.DomainControllerComplete + "/cn=" + copyguid + ",cn=policies,cn=system," + General.buildDCPath(actionParameter.Domain.DomainName);

                            // The editor is opened on the copy, not on the live policy. The
                            // original GPO_ID is passed along with the copy id.
                            bMasterContextMenu.bMasterContextMenu_Click("EDIT_GPO", copyLdapPath, dRow["GPO_ID"].ToString(), actionParameter.Domain, copyguid, null);

                            // Set before auditing, so the grid still reloads if the audit write
                            // below throws and the outer catch swallows the exception.
                            isLoadBack = AppConstants.LOADING.Partial;
                            // The audit folder is created when needed, before the day's audit file
                            // is read or written.
                            if (!Directory.Exists(WFConfiguration.AuditLogPath))
                            {
                                Directory.CreateDirectory(WFConfiguration.AuditLogPath);
                            }
                            DataSet auditingTable = new DataSet();
                            // There is one audit file per day: the audit prefix followed by the
                            // date in dd MMM yyyy form, so every edit on the same day goes into
                            // the same file.
                            string auditFileName = AppConstants.wfAuditingGlobalPath + System.DateTime.Now.ToString("dd MMM yyyy") + ".xml";
                            // The empty audit schema is passed as the dataset for the read to fill
                            // from the existing file.
                            auditingTable = XmlHelper.ReadXml(WFConfiguration.AuditLogPath + auditFileName, GPOAuditDt());
                            DataRow dr2 = null;
                            // If the read did not produce the audit table, a fresh empty schema is
                            // used, so there is always a table to add the row to.
                            if (auditingTable.Tables["GPO_AUDIT_TBL"] != null)
                            {
                                dr2 = auditingTable.Tables["GPO_AUDIT_TBL"].NewRow();
                            }
                            else
                            {
                                auditingTable = GPOAuditDt();
                                dr2 = auditingTable.Tables["GPO_AUDIT_TBL"].NewRow();
                            }
                            // Id and WmiFilter are left unset, and both Gpo Status and Gpo Status
                            // ID take the row's Status value.
                            dr2["Gpo Name"] = dRow["Gpo Name"].ToString();
                            dr2["Templates Name"] = "";
                            dr2["Templates ID"] = "";
                            dr2["Comments"] = "Edit";
                            dr2["Gpo Status"] = dRow["Status"].ToString();
                            dr2["Gpo Status ID"] = dRow["Status"].ToString();
                            dr2["Username"] = actionParameter.Domain.UserName;
                            // Workflow admins are logged as having modified the policy; everyone
                            // else as requesting the edit.
                            if (actionParameter.isWfAdmin)
                            {
                                dr2["Action"] = "Modified Policy";
                            }
                            else
                            {
                                dr2["Action"] = "Request Edit Policy";
                            }
                            dr2["Date"] = DateTime.Now;
                            auditingTable.Tables["GPO_AUDIT_TBL"].Rows.Add(dr2);
                            // The whole dataset, including rows read from the file earlier, is
                            // written back to the day's file.
                            XmlHelper.WriteXml(auditingTable, WFConfiguration.AuditLogPath + auditFileName);
                            Cursor.Current = Cursors.Default;
                            #endregion
                            #endregion
                        }
                        break;


                    #region "TOOLS ACTIONS"    
                    case AppConstants.ContextMenuItemAction.Properties:
                        using (Form_Properties frmGPOProperties = new Form_Properties(gridselItems))
                        {
                            frmGPOProperties.ShowDialog();
                        }
                        break;
                    // Import, Paste and Copy all open the same dialog in IMPORT mode. The
                    // IsDisposed check skips ShowDialog for a form that is already disposed when
                    // its constructor returns.
                    case AppConstants.ContextMenuItemAction.Import:
                        using (Form_Import fMigration = new Form_Import(gridselItems, AppConstants.FORM_TYPES.IMPORT))
                        {
                            if (!fMigration.IsDisposed)
                            {
                                fMigration.ShowDialog();
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Paste:
                        using (Form_Import fMigration = new Form_Import(gridselItems, AppConstants.FORM_TYPES.IMPORT))
                        {
                            if (!fMigration.IsDisposed)
                            {
                                fMigration.ShowDialog();
                            }
                        }
                        break;
                    // Opens the backup dialog with the immediate-backup option preselected.
                    // ScheduleBackup opens the same form with the schedule option instead.
                    case AppConstants.ContextMenuItemAction.BackUp:
                        {
                            Form_Backup bkp = new Form_Backup(gridselItems);
                            bkp.rdnImmediateBkp.Checked = true;
                            bkp.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.RestoreAllFromBackup:
                    case AppConstants.ContextMenuItemAction.RestoreFromBackup:
                        // One dialog serves both restores: RestoreFromBackup maps to
                        // RESTOREFROMBACKUP and RestoreAllFromBackup to RESTOREALLFROMBACKUP.
                        using (Form_Import fMigration = new Form_Import(gridselItems, action == AppConstants.ContextMenuItemAction.RestoreFromBackup ? AppConstants.FORM_TYPES.RESTOREFROMBACKUP : AppConstants.FORM_TYPES.RESTOREALLFROMBACKUP))
                        {
                            if (!fMigration.IsDisposed)
                            {
                                fMigration.ShowDialog();
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Copy:
                        using (Form_Import fMigration = new Form_Import(gridselItems, AppConstants.FORM_TYPES.IMPORT))
                        {
                            if (!fMigration.IsDisposed)
                            {
                                fMigration.ShowDialog();
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.WMIFILTER:
                        using (FormFilters filters = new FormFilters(AppConstants.FORM_TYPES.WMIFILTER, gridselItems))
                        {
                            filters.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.SECURITYFILTER:
                        using (FormSecurityFilter securityFilter = new FormSecurityFilter(gridselItems))
                        {
                            securityFilter.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.SHOWHISTORY:
                        using (History history = new History(gridselItems, true))
                        {
                            if (!history.IsDisposed)
                            {
                                // Activate is called on the history form before it is shown
                                // modally.
                                history.Activate();
                                history.ShowDialog();
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.ADDCOMMENTS:
                        using (FormGpoComments gpocomments = new FormGpoComments(gridselItems))
                        {
                            gpocomments.ShowDialog();
                            // A partial reload is requested each time the comments dialog closes,
                            // whether or not anything was saved.
                            isLoadBack = AppConstants.LOADING.Partial;
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.CREATEGPO:
                        // The create dialog gets the full policy list rather than the current
                        // selection.
                        using (FormCreateGPO creategpo = new FormCreateGPO(gridselItems.ALLGPOS))
                        {
                            creategpo.ShowDialog();
                            // Only workflow admins trigger a reload after creation; for others the
                            // grid keeps its content.
                            if (actionParameter.isWfAdmin)
                            {
                                isLoadBack = AppConstants.LOADING.Partial;
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.TEMPLATES:
                        using (Form_Templates template = new Form_Templates(gridselItems))
                        {
                            // The templates form is built before the permission check. Non-admins
                            // get the access-denied message, and the using block disposes the
                            // unshown form.
                            if (!actionParameter.isWfAdmin)
                            {
                                MessageBox.Show(Resources.ACCESS_DENIED, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                template.ShowDialog();
                                isLoadBack = AppConstants.LOADING.Partial;
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.CREATETEMPLATE:
                        // Unlike TEMPLATES, this action makes no workflow-admin check before
                        // opening the form.
                        using (Form_Templates template = new Form_Templates(gridselItems))
                        {
                            template.ShowDialog();
                            isLoadBack = AppConstants.LOADING.Partial;
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.CompareWithLive:
                        {
                            // Compares the checked-out copy with the live policy. The copy is
                            // found by the same naming rule used at checkout, and that suffix is
                            // removed from the copy's report so the name alone does not show as a
                            // difference.
                            string GPO_ID = GpoADDL.getGpoIdByName(actionParameter.Domain, dRow["GPO Name"].ToString() + "_" + AppConstants.commons.Copy_of_ + dRow["GPO_ID"].ToString());
                            string htmlText1 = GPO_AD.ViewGPOReport(actionParameter.Domain, GPO_ID);
                            htmlText1 = General.replaceHtmlText(htmlText1, "_" + AppConstants.commons.Copy_of_ + dRow["GPO_ID"].ToString(), "");
                            string htmlText2 = GPO_AD.ViewGPOReport(actionParameter.Domain, dRow["GPO_ID"].ToString());
                            if (!string.IsNullOrEmpty(htmlText1))
                            {
                                htmlText1 = General.replaceHtmlText(htmlText1, "<div class=\"gposummary\">", "<div class=\"gposummary\" style=\"display: none;\">");
                            }
                            if (!string.IsNullOrEmpty(htmlText2))
                            {
                                htmlText2 = General.replaceHtmlText(htmlText2, "<div class=\"gposummary\">", "<div class=\"gposummary\" style=\"display: none;\">");
                            }
                            // The copy's report goes in first and the live report second, into the
                            // two-string overload, which labels the panes itself.
                            compare(htmlText1, htmlText2);
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.ScheduleBackup:
                        using (Form_Backup bkp = new Form_Backup(gridselItems))
                        {
                            bkp.rdnScheduleBkp.Checked = true;
                            bkp.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Connect:
                        using (Form_Domain_Credentials credentialsForm = new Form_Domain_Credentials())
                        {
                            credentialsForm.ShowDialog();

                            // A full reload is requested only when the credentials were submitted.
                            // Cancelling leaves isLoadBack as it was.
                            if (credentialsForm.isSubmitted == true)
                            {
                                isLoadBack = AppConstants.LOADING.Full;
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.WorkFlow:
                        using (FormWFConfiguration configuration = new FormWFConfiguration())
                        {
                            configuration.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.ConfigureWorkFlow:
                        using (FormWFConfiguration configuration = new FormWFConfiguration())
                        {
                            configuration.ShowDialog();
                            if (configuration.isSubmitted)
                            {
                                // A 2000 ms pause runs on this thread before the full reload is
                                // requested.
                                Thread.Sleep(2000);
                                isLoadBack = AppConstants.LOADING.Full;
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.About:
                        using (FormAbout form_About = new FormAbout())
                        {
                            form_About.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Rename:
                        using (Form_Rename frmrename = new Form_Rename(gridselItems, gridselItems.ALLGPOS))
                        {
                            frmrename.ShowDialog();
                            // The Edited flag set by the rename form decides whether the grid
                            // reloads.
                            if (frmrename.Edited)
                            {
                                isLoadBack = AppConstants.LOADING.Partial;
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Replication:
                        using (Replication replication = new Replication())
                        {
                            replication.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.BackupAllGPOs:
                        using (FolderBrowser folder = new FolderBrowser())
                        {
                            // The folder dialog is seeded with the domain's backup path, and the
                            // backup runs only when a path was chosen and the prompt is confirmed.
                            folder.lblInfo.Text = "Location to Store All Backups";
                            folder.txtPath.Text = actionParameter.Domain.BackupPath;
                            folder.ShowDialog();
                            if (folder.pathSelected)
                            {
                                if (MessageBox.Show("Proceed Getting All GPO Backups?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                {
                                    // The progress dialog runs on its own thread while the backup
                                    // blocks this one, and that thread is ended with Abort once
                                    // the backup returns.
                                    Thread t = new Thread(new ParameterizedThreadStart(ThreadProcProgress));
                                    t.Start("Backup in Progress Please Wait..");
                                    // With workflow enabled, admin rights come from the caller's
                                    // workflow-admin flag. With workflow disabled, a domain admin
                                    // counts as an admin. Otherwise the value stays false.
                                    bool iswfadmin = false;
                                    if (!WFConfiguration.isWfDisabled)
                                    {
                                        iswfadmin = actionParameter.isWfAdmin;
                                    }
                                    else if (WFConfiguration.isDomainAdmin)
                                    {
                                        iswfadmin = true;
                                    }
                                    // New settings and cloak-settings schemas are passed in here,
                                    // separate from the settings dataset read elsewhere in this
                                    // method.
                                    string gpoBackedUpstatus = GpoADDL.backupAllGPO(actionParameter.Domain, folder.path, Table_Schemas.GPO_APP_SETTINGS("1"), Table_Schemas.GPO_CLOAK_SETTINGS(), iswfadmin);
                                    t.Abort();
                                    MessageBox.Show(gpoBackedUpstatus, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Export:
                        {
                            try
                            {

                                // Exports only the selected policy's report, as HTML, into the
                                // chosen folder. Errors are logged and shown here instead of
                                // reaching the outer catch.
                                FolderBrowser folder = new FolderBrowser();
                                folder.lblInfo.Text = "Location to Store GPO Report";
                                folder.txtPath.Text = actionParameter.Domain.BackupPath;
                                folder.ShowDialog();
                                folder.Dispose();
                                if (folder.pathSelected)
                                {
                                    string message = GpoADDL.downloadGPOReport(actionParameter.Domain, gridselItems.MasterGridSelectedID, folder.path, AppConstants.FileType.HTML);
                                    MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            catch (Exception ex)
                            {
                                LogError.Publish(ex);
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.SaveAllGPOReports:
                        {
                            // The folder last used for exporting all reports is stored, and an
                            // empty stored path falls back to the domain's backup path.
                            string storedPath = Startup_Directories.getReportPath();
                            storedPath = (storedPath == "") ? actionParameter.Domain.BackupPath : storedPath;
                            FolderBrowser folder = new FolderBrowser();
                            folder.lblInfo.Text = "Location to Store All GPO Reports";
                            folder.txtPath.Text = storedPath;
                            folder.ShowDialog();
                            folder.Dispose();
                            if (folder.pathSelected)
                            {
                                if (MessageBox.Show("Proceed Getting All GPO Reports?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                {
                                    storedPath = folder.path;
                                    Thread t = new Thread(new ParameterizedThreadStart(ThreadProcProgress));
                                    t.Start("GPO Reports in Progress Please Wait..");
                                    // DoEvents lets pending window messages run before the long
                                    // download blocks this thread.
                                    Application.DoEvents();
                                    string message = GpoADDL.downloadGPOReport(actionParameter.Domain, storedPath);
                                    t.Abort();
                                    // The chosen folder is saved only after the download returns,
                                    // so it becomes the default the next time.
                                    Startup_Directories.saveReportPath(storedPath);
                                    MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Permissions:
                        using (GPOPermissions perm = new GPOPermissions(gridselItems))
                        {
                            perm.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.GrantPermissiononAllGPOs:
                        using (GPOPermissions perm = new GPOPermissions(gridselItems))
                        {
                            // Opens the same permissions dialog as Permissions, with the
                            // apply-to-all box forced on and locked so it cannot be cleared.
                            perm.chkApplyAll.Checked = true;
                            perm.chkApplyAll.Enabled = false;
                            perm.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Delegation:
                        using (Delegation del = new Delegation())
                        {
                            del.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.OpenMigrationTableEditor:
                        {
                            // Starts the external migration table editor by its executable name.
                            General.OpenMigTable("mtedit.exe");
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.AdvanceSearch:
                        using (AdvanceSearch search = new AdvanceSearch())
                        {
                            search.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.ShowReports:
                        using (FormReportsOP reports = new FormReportsOP())
                        {
                            reports.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Schedule:
                        {
                            // Approvers are looked up only when the row has a ModifiedBy column
                            // and that column is empty. In every other case approvers stays null.
                            Dictionary<string, string> approvers = null;
                            if (dRow.Table.Columns.Contains("ModifiedBy") && string.IsNullOrEmpty(dRow["ModifiedBy"].ToString()))
                            {
                                // Gets the members of the approvers group, whose name is the enum
                                // member's name.
                                approvers = AdObjectsDL.getGroupMembers(actionParameter.Domain, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS.ToString());
                            }
                            // Scheduling is allowed in three cases: the Execute setting is on, the
                            // request already has a ModifiedBy, or it has none and there are no
                            // approvers to approve it. Otherwise the request still awaits
                            // approval. A grid without the ModifiedBy column counts as none.
                            if (WFConfiguration.Execute || !dRow.Table.Columns.Contains("ModifiedBy") || !string.IsNullOrEmpty(dRow["ModifiedBy"].ToString()) || (string.IsNullOrEmpty(dRow["ModifiedBy"].ToString()) && (approvers == null || approvers.Count == 0)))
                            {
                                if (WFConfiguration.isDomainAdmin)
                                {
                                    // Only domain admins reach this check. A rejected request is
                                    // refused however the status is cased, since it is compared
                                    // through ToUpper.
                                    if (dRow["RequestStatus"].ToString().ToUpper() == "REJECTED")
                                    {
                                        MessageBox.Show("Cannot Schedule the Rejected GPO");
                                    }
                                    else
                                    {
                                        // Maps the grid's form type to the requests table name
                                        // passed to the schedule dialog. Any other form type
                                        // passes an empty string.
                                        string requestsType = "";
                                        if (actionParameter.FormType == AppConstants.FormType.RequestCreate)
                                        {
                                            requestsType = "GPO_CREATE_REQUESTS";
                                        }
                                        else if (actionParameter.FormType == AppConstants.FormType.RequestModify)
                                        {
                                            requestsType = "GPO_MODIFY_REQUESTS";
                                        }
                                        else if (actionParameter.FormType == AppConstants.FormType.RequestDelete)
                                        {
                                            requestsType = "GPO_DELETE_REQUESTS";
                                        }
                                        else if (actionParameter.FormType == AppConstants.FormType.ScheduleGPO)
                                        {
                                            requestsType = "GPO_SCHEDULE_REQUESTS";
                                        }
                                        ScheduleDeployment schedule;
                                        // A row without a Request Type column passes an empty
                                        // type. The Id column is read in both cases.
                                        if (dRow.Table.Columns.Contains("Request Type"))
                                        {
                                            schedule = new ScheduleDeployment(gridselItems, dRow["Request Type"].ToString(), dRow["Id"].ToString(), requestsType);
                                        }
                                        else
                                        {
                                            schedule = new ScheduleDeployment(gridselItems,"", dRow["Id"].ToString(), requestsType);
                                        }
                                        
                                        schedule.ShowDialog();
                                        // Disposed directly because this dialog is not in a using
                                        // block. A partial reload follows whether or not a
                                        // schedule was saved.
                                        schedule.Dispose();
                                        isLoadBack = AppConstants.LOADING.Partial;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("User do not have permissions to schedule");
                                }
                            }
                            else
                            {
                                MessageBox.Show("Cannot Schedule the GPO Unless and Untill it Approved");
                            }

                        }
                        break;
                    case AppConstants.ContextMenuItemAction.ExportMigrationData:
                        using (CreateXMLEnvironment createEnv = new CreateXMLEnvironment())
                        {
                            createEnv.ShowDialog();
                        }
                        break;

                    case AppConstants.ContextMenuItemAction.ImportMigrationData:
                        using (CreateEnvironmentFromXML createEnv = new CreateEnvironmentFromXML())
                        {
                            createEnv.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.RSOPCompare:
                        using (FrmRSOP rsop = new FrmRSOP())
                        {
                            rsop.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.Comparer:
                        using (HtmlCompare hc = new HtmlCompare())
                        {
                            hc.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.RSOP:
                        using (GPRSOP grs = new GPRSOP())
                        {
                            grs.ShowDialog();
                        }
                        break;
                    case AppConstants.ContextMenuItemAction.GPUpdate:
                        using (GPUpdate gu = new GPUpdate())
                        {
                            gu.ShowDialog();
                        }
                        break;
                        #endregion


                }
            }
            catch (Exception ex)
            {
                LogError.Publish("Exception1 in customFormAction" + ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Builds the empty audit schema: one table, GPO_AUDIT_TBL, with eleven columns of the
        /// default string type, so values such as Date are stored as text. It is used as the fill
        /// target when the day's audit file is read, and as the fallback when that read gives no
        /// table.
        /// </summary>
        public static DataSet GPOAuditDt()
        {
            DataSet Newds = new DataSet();
            DataTable dt = new DataTable("GPO_AUDIT_TBL");
            dt.Columns.Add("Id");
            dt.Columns.Add("Gpo Name");
            dt.Columns.Add("Templates Name");
            dt.Columns.Add("Templates ID");
            dt.Columns.Add("Comments");
            dt.Columns.Add("Gpo Status");
            dt.Columns.Add("Gpo Status ID");
            dt.Columns.Add("WmiFilter");
            dt.Columns.Add("Username");
            dt.Columns.Add("Action");
            dt.Columns.Add("Date");
            Newds.Tables.Add(dt);
            return Newds;
        }

        /// <summary>
        /// Thread body for the progress display. It shows a modal ProgressForm with the given
        /// message on the new thread, which runs its own message loop until the dialog closes or
        /// the thread is aborted.
        /// </summary>
        public static void ThreadProcProgress(object data)
        {
            ProgressForm newFrm = new ProgressForm(data.ToString());
            newFrm.StartPosition = FormStartPosition.CenterParent;
            try
            {
                newFrm.ShowDialog();
                newFrm.Refresh();
            }
            finally
            {
                // The owner ends this thread with Abort; the form goes with it.
                newFrm.Dispose();
            }
        }

        /// <summary>
        /// Builds two diffs of the same pair of reports. The first treats htmlText1 as old and
        /// marks changes red; the second reverses the order and marks them green. They go to the
        /// old and new panes of a form fixed to the labels Live and CheckedOut.
        /// </summary>
        public static void compare(string htmlText1, string htmlText2)
        {
            try
            {
                // The message does not return from the method, and the diff and the form are still
                // built from whatever text is present.
                if (htmlText1 == "" || htmlText2 == "")
                {
                    MessageBox.Show(Resources.REPORT_ERROR, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                    HtmlDiff diff = new HtmlDiff(htmlText1, htmlText2, "red");
                    string temp = diff.Build();
                    FormCompare fcompare = new FormCompare();
                    fcompare.htmlTextOld = temp;
                    diff = new HtmlDiff(htmlText2, htmlText1, "green");
                    temp = diff.Build();
                    fcompare.lblOld.Text = "Live";
                    fcompare.lblNew.Text = "CheckedOut";
                    fcompare.htmlTextNew = temp;
                    fcompare.fillForm();
                    // Show rather than ShowDialog, so the compare form stays open without
                    // blocking, and this method does not dispose it.
                    fcompare.Show();
                
            }
            catch (Exception ex)
            {
                LogError.Publish("Exception in compare two parameter" + ex.Message);
            }
        }
        /// <summary>
        /// Works like the two-string overload, except that the caller supplies the pane labels:
        /// LabelOld goes over the pane built with htmlText1 as old, and LabelNew over the reversed
        /// diff.
        /// </summary>
        public static void compare(string htmlText1, string htmlText2, string LabelNew, string LabelOld)
        {
            try
            {
                if (htmlText1 == "" || htmlText2 == "")
                {
                    MessageBox.Show(Resources.REPORT_ERROR, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                    HtmlDiff diff = new HtmlDiff(htmlText1, htmlText2, "red");
                    string temp = diff.Build();
                    FormCompare fcompare = new FormCompare();
                    fcompare.htmlTextOld = temp;
                    diff = new HtmlDiff(htmlText2, htmlText1, "green");
                    temp = diff.Build();
                    fcompare.lblOld.Text = LabelOld;
                    fcompare.lblNew.Text = LabelNew;
                    fcompare.htmlTextNew = temp;
                    fcompare.fillForm();
                    fcompare.Show();
                
            }
            catch (Exception ex)
            {
                LogError.Publish("Exception in compare four parameter" + ex.Message);
            }
        }
        /// <summary>
        /// Fetches both reports by id from the directory first, then builds the diffs as the other
        /// overloads do. LabelSecond goes on the old pane and LabelFirst on the new one. Unlike the
        /// other overloads, an exception is shown to the user as well as logged.
        /// </summary>
        public static void compare(string gpoidFirst, string gpoIdSecond, string LabelFirst, string LabelSecond, AD_Domain objAdDomain)
        {
            try
            {
                string htmlText1 = GPO_AD.ViewGPOReport(objAdDomain, gpoidFirst);
                string htmlText2 = GPO_AD.ViewGPOReport(objAdDomain, gpoIdSecond);
                if (htmlText1 == "" || htmlText2 == "")
                {
                    MessageBox.Show(Resources.REPORT_ERROR, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                HtmlDiff diff = new HtmlDiff(htmlText1, htmlText2, "red");
                    string temp = diff.Build();
                    FormCompare fcompare = new FormCompare();
                    fcompare.htmlTextOld = temp;
                    diff = new HtmlDiff(htmlText2, htmlText1, "green");
                    temp = diff.Build();
                    fcompare.lblOld.Text = LabelSecond;
                    fcompare.lblNew.Text = LabelFirst;
                    fcompare.htmlTextNew = temp;
                    fcompare.fillForm();
                    fcompare.Show();
                
            }
            catch (Exception ex)
            {
                LogError.Publish("Exception in compare five parameter" + ex.Message);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

}
