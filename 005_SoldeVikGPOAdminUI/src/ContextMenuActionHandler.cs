/*
 * Runs one context-menu action on one row. A switch picks a BL or DAL call, and most branches pass
 * its answer to Done, which writes an audit row and asks for a partial reload only when the call
 * reports success. Workflow edits go through EditRequests, which reads and rewrites a requests
 * file while holding it exclusively. A workflow admin's check-in or request execution is first
 * copied into the schedule requests file by Schedule. RunNow then executes it and reads the
 * recorded status back. For others, a delete or check-in becomes a new request. PerformAction logs
 * any exception and returns its message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI.Properties;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Carries out the panel's actions that need no dialog, on one grid row: lock and cloak state,
    /// GPO status, delete (backed up to the repository's Del folder first), check-in and undo of a
    /// checked-out copy, restore of a deleted GPO, orphan folders, backup schedules and workflow
    /// requests. Dialog actions are answered with "CUSTOMACTION" so that the panel hands them to
    /// OpenCustomForms.customFormAction. The answer is otherwise a message for the user ("" = none),
    /// and isLoadBack tells the panel whether to reload.
    /// </summary>
    public static class ContextMenuActionHandler
    {
        /// <summary>
        /// What counts as success depends on the call. Lock, cloak, status and undo expect "", the
        /// backup delete expects "Deleted Successfully", and restore expects "Successfully
        /// Restored". Done passes the text back unchanged, so a success text such as "Deleted
        /// Successfully" is still shown to the user.
        /// </summary>
        public static string PerformAction(AppConstants.ContextMenuItemAction action, ContextMenuItemActionParameter actionParameter, DataRow dRow, out AppConstants.LOADING isLoadBack)
        {
            // isLoadBack starts at None. A declined confirmation, Copy, or a failed call therefore
            // leaves the panel as it is.
            isLoadBack = AppConstants.LOADING.None;
            AD_Domain dom = actionParameter.Domain;
            string result;
            try
            {
                switch (action)
                {
                    case AppConstants.ContextMenuItemAction.Lock:
                    case AppConstants.ContextMenuItemAction.Unlock:
                        bool locking = action == AppConstants.ContextMenuItemAction.Lock;
                        // Lock and Unlock share one call. The flag picks both the stored enum
                        // value and the audit text.
                        result = Gpo_Xml_BL.lockGPO(dom.GlobalPath, Text(dRow, "GPO_ID"), locking ? AppConstants.GPO_LOCK.LOCK : AppConstants.GPO_LOCK.UNLOCK, dom.UserName);
                        return Done(result, result == "", dRow, dom, locking ? "Locked Policy" : "Unlocked Policy", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Cloak:
                    case AppConstants.ContextMenuItemAction.UnCloak:
                        bool cloaking = action == AppConstants.ContextMenuItemAction.Cloak;
                        result = Gpo_Xml_BL.cloakGPO(dom.GlobalPath, Text(dRow, "GPO_ID"), Text(dRow, "Gpo Name"), cloaking ? AppConstants.GPO_CLOAK.CLOAK : AppConstants.GPO_CLOAK.UNCLOAK, dom.UserName);
                        return Done(result, result == "", dRow, dom, cloaking ? "Cloaked Policy" : "UnCloaked Policy", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Enable:
                    case AppConstants.ContextMenuItemAction.Disable:
                        bool enabling = action == AppConstants.ContextMenuItemAction.Enable;
                        // GPOStatus takes the GPO_STATUS value as an int: all enabled for Enable,
                        // all settings disabled for Disable.
                        result = GpoADDL.GPOStatus(dom, Text(dRow, "GPO_ID"), (int)(enabling ? AppConstants.GPO_STATUS.All_Enable : AppConstants.GPO_STATUS.All_Settings_Disabled));
                        return Done(result, result == "", dRow, dom, enabling ? "Enabled Policy" : "Disabled Policy", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Delete:
                        if (!Confirm(Resources.CONFIRM_DELETE, Text(dRow, "Gpo Name")))
                            return "";
                        if (actionParameter.FormType == AppConstants.FormType.DeleteForm)
                        {
                            // A row of the Deleted GPOs view is a backup in the Del folder; deleting it drops the backup.
                            result = GPO_LOCAL_MOD.DeleteBackupGPO(new List<string> { Text(dRow, "ID") }, dom, dom.GlobalPath + AppConstants.delStoreLocPath);
                            return Done(result, result == "Deleted Successfully", dRow, dom, "Deleted Backup", ref isLoadBack);
                        }
                        // For any other view, DeleteGpo chooses between a real delete and a delete
                        // request by the workflow-admin flag.
                        return DeleteGpo(dom, dRow, actionParameter.isWfAdmin, ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Restore:
                    case AppConstants.ContextMenuItemAction.RestoreBackup:
                        // Both restore actions take the row's ID column and restore from the Del
                        // folder under the global path.
                        result = GpoADDL.RestoreBackupGPO(Text(dRow, "ID"), dom, dom.GlobalPath + AppConstants.delStoreLocPath);
                        return Done(result, result == "Successfully Restored", dRow, dom, "Restored Deleted Policy", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.CheckIn:
                        result = CheckedOutByOther(dom, dRow);
                        // A check-out held by someone else returns its message directly, with no
                        // audit and no reload.
                        return result != "" ? result : CheckIn(dom, dRow, actionParameter.isWfAdmin, ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Undo:
                    case AppConstants.ContextMenuItemAction.UndoCheckOut:
                        result = CheckedOutByOther(dom, dRow);
                        if (result != "")
                            return result;
                        // If the copy is found it is deleted first. The status is reset to
                        // Available with empty holder fields even when no copy is found, so a
                        // stale check-out still clears.
                        string copyId = CopyId(dom, dRow);
                        if (copyId != "")
                            GpoADDL.deleteGPO(dom, copyId);
                        result = Gpo_Xml_BL.gpoCheckedStatus(dom.GlobalPath, Text(dRow, "GPO_ID"), AppConstants.GPO_Checked_Status.Available, "", "");
                        return Done(result, result == "", dRow, dom, "Undo Check Out", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Edit:
                    case AppConstants.ContextMenuItemAction.CheckOut:
                        // Another user's check-out is refused here; OpenCustomForms checks again under the file lock.
                        result = CheckedOutByOther(dom, dRow);
                        // A non-empty answer from CheckedOutByOther reaches the user. "" becomes
                        // CUSTOMACTION, so the panel opens the edit or check-out dialog.
                        return result == "" ? "CUSTOMACTION" : result;
                    case AppConstants.ContextMenuItemAction.Copy:
                        // Only the source GPO_ID is stored, in a static field. It stays there
                        // until the next Copy, so Paste can come from any later row. Copy neither
                        // audits nor reloads.
                        MainFormBehaviour.pasteOption = Text(dRow, "GPO_ID");
                        return "";
                    case AppConstants.ContextMenuItemAction.Paste:
                        if (string.IsNullOrEmpty(MainFormBehaviour.pasteOption))
                            return "";
                        Dictionary<string, string> pasted = GpoADDL.createGPODuplicate(dom, MainFormBehaviour.pasteOption, "Copy of " + GpoADDL.getGpoNameById(dom, MainFormBehaviour.pasteOption));
                        KeyValuePair<string, string> copy = pasted == null ? new KeyValuePair<string, string>("", "GPO could not be pasted") : pasted.First();
                        // If the first pair's Key is empty, its Value is the message; a null
                        // answer becomes ("", "GPO could not be pasted"), which shows that text. A
                        // pair with a Key and an empty Value gives "GPO Name Already Exists". Only
                        // a pair with both filled counts as success.
                        result = copy.Key == "" ? copy.Value : copy.Value == "" ? "GPO Name Already Exists" : "";
                        return Done(result, result == "", dRow, dom, "Pasted Policy", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.DeleteOrphanGPO:
                        if (!Confirm(Resources.CONFIRM_DELETE, Text(dRow, "PATH")))
                            return "";
                        result = GpoADDL.deleteOrphanedGPOS(Text(dRow, "PATH"));
                        return Done(result, result == "Deleted Successfully", dRow, dom, "Deleted Orphaned Policy Folder", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.DeleteSchedule:
                        // The local schedule file is read into the GPO_APP_SETTINGS_LOCAL layout.
                        // Rows whose ID matches (quotes doubled for the filter) are marked
                        // deleted, and the table is written back.
                        DataTable schedules = XmlHelper.ReadXml(AppConstants.localSettingsXml2, Table_Schemas.GPO_APP_SETTINGS_LOCAL());
                        foreach (DataRow schedule in schedules.Select("ID='" + Text(dRow, "ID").Replace("'", "''") + "'"))
                            schedule.Delete();
                        result = XmlHelper.WriteXml(schedules, AppConstants.localSettingsXml2);
                        // "Saved Successfully" is turned into "" so that a successful delete shows
                        // no message but is still audited and reloaded.
                        return Done(result == "Saved Successfully" ? "" : result, result == "Saved Successfully", dRow, dom, "Deleted Backup Schedule", ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.Approve:
                    case AppConstants.ContextMenuItemAction.Reject:
                    case AppConstants.ContextMenuItemAction.Execute:
                    case AppConstants.ContextMenuItemAction.DeleteRequest:
                        return Workflow(action, actionParameter, dRow, ref isLoadBack);
                    case AppConstants.ContextMenuItemAction.REFRESH:
                        // REFRESH performs no action and only asks for a full reload.
                        isLoadBack = AppConstants.LOADING.Full;
                        return "";
                    case AppConstants.ContextMenuItemAction.NotFound:
                    case AppConstants.ContextMenuItemAction.Default:
                        return "";
                    default:
                        // Any action not listed is treated as a dialog action.
                        return "CUSTOMACTION";
                }
            }
            catch (Exception ex)
            {
                // isLoadBack keeps whatever value it reached before the exception.
                LogError.Publish(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Deletes the selected GPOs of the grid after one confirmation and shows the outcome.
        /// </summary>
        public static void MultipleDelete(AD_Domain objAdDomain, DataGridView grid, bool isWfAdmin)
        {
            // The question names the count, e.g. "3 GPO(s)" for three selected rows. Nothing
            // happens without a selection or an OK.
            if (grid.SelectedRows.Count == 0 || !Confirm(Resources.CONFIRM_DELETE, grid.SelectedRows.Count + " GPO(s)"))
                return;
            string message = DeleteRows(objAdDomain, grid.SelectedRows.Cast<DataGridViewRow>().Select(row => ((DataRowView)row.DataBoundItem).Row).ToList(), isWfAdmin);
            MessageBox.Show(message, Resources.ALERT_BOX_HEADER, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Deletes (or requests the delete of) each row's GPO; returns the distinct messages.
        /// </summary>
        public static string DeleteRows(AD_Domain objAdDomain, List<DataRow> rows, bool isWfAdmin)
        {
            // Each delete's reload flag is collected here and then dropped. MultipleDelete only
            // shows the message.
            AppConstants.LOADING loading = AppConstants.LOADING.None;
            List<string> messages = new List<string>();
            foreach (DataRow row in rows)
            {
                try
                {
                    // Each row is handled on its own, so one failure does not stop the rest; its
                    // exception message joins the list.
                    messages.Add(DeleteGpo(objAdDomain, row, isWfAdmin, ref loading));
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex);
                    messages.Add(ex.Message);
                }
            }
            // Empty answers are dropped and repeats merged. Three successful deletes therefore
            // show one "GPO Deleted Successfully" line, and three requests show one "Request
            // submitted for approval".
            return string.Join(Environment.NewLine, messages.Where(m => m != "").Distinct());
        }

        /// <summary>
        /// Workflow admins delete the GPO (GpoADDL.deleteGPO backs it up to the Del folder and keeps
        /// its links there first); anyone else files a delete request.
        /// </summary>
        private static string DeleteGpo(AD_Domain dom, DataRow dRow, bool isWfAdmin, ref AppConstants.LOADING isLoadBack)
        {
            // The empty copy id marks this as a delete request. NewRequest uses it to pick the
            // audit text.
            if (!isWfAdmin)
                return NewRequest(dom, dRow, "GPO_DELETE_REQUESTS", "", ref isLoadBack);
            string result = GpoADDL.deleteGPO(dom, Text(dRow, "GPO_ID"));
            return Done(result, result == "GPO Deleted Successfully", dRow, dom, "Deleted Policy", ref isLoadBack);
        }

        /// <summary>
        /// "Checked Out By" the holder when another user has the row's GPO checked out, else "".
        /// </summary>
        private static string CheckedOutByOther(AD_Domain dom, DataRow dRow)
        {
            string holder = Gpo_Xml_BL.gpoCheckedOUTBy(dom.GlobalPath, Text(dRow, "GPO_ID"));
            // The holder counts as the current user when it matches the user name, with or without
            // the NetBIOS domain prefix, ignoring case. For user "user1" in domain "CORP", both
            // "user1" and "corp\USER1" pass.
            return holder == "" || string.Equals(holder, dom.UserName, StringComparison.OrdinalIgnoreCase) || string.Equals(holder, dom.ONLYDOMAINNAME + "\\" + dom.UserName, StringComparison.OrdinalIgnoreCase) ? "" : "Checked Out By " + holder;
        }

        /// <summary>
        /// Puts the checked-out copy's settings into the GPO: an executor's check-in runs at once as
        /// a modify request (ServiceBL, recorded in the schedule requests file); anyone else's
        /// becomes a modify request for approval.
        /// </summary>
        private static string CheckIn(AD_Domain dom, DataRow dRow, bool isWfAdmin, ref AppConstants.LOADING isLoadBack)
        {
            string copyId = CopyId(dom, dRow);
            // Without the copy there is nothing to check in, so no request is filed either.
            if (copyId == "")
                return "The checked out copy of " + Text(dRow, "Gpo Name") + " was not found";
            if (!isWfAdmin)
                return NewRequest(dom, dRow, "GPO_MODIFY_REQUESTS", copyId, ref isLoadBack);
            // The row comes from a fresh schema table and is never added to it. It only carries
            // values for Schedule, which copies every column except Id.
            DataRow request = Table_Schemas.getWF_GPORequests().Tables["GPO_MODIFY_REQUESTS"].NewRow();
            request["GPO_ID"] = Text(dRow, "GPO_ID");
            request["COPY_ID"] = copyId;
            request["Gpo Name"] = Text(dRow, "Gpo Name");
            request["RequestedBy"] = dom.UserName;
            request["RequestedDate"] = DateTime.Now;
            request["Comments"] = "Check In";
            DataRow entry = Schedule(dom, request);
            // A null entry means the schedule requests file could not be opened, so nothing is
            // executed.
            return entry == null ? "System is busy. Please try after sometime" : RunNow(dom, entry, dRow, "Checked In Policy", ref isLoadBack);
        }

        /// <summary>
        /// Approve, Reject, Execute or Delete Request on a request row of GpoWFRequests.xml (or of
        /// GpoWFScheduleRequests.xml in the Scheduled GPO view), under the file lock the request
        /// views use.
        /// </summary>
        private static string Workflow(AppConstants.ContextMenuItemAction action, ContextMenuItemActionParameter actionParameter, DataRow dRow, ref AppConstants.LOADING isLoadBack)
        {
            AD_Domain dom = actionParameter.Domain;
            // In the Scheduled GPO view the row belongs to the schedule requests file, so that
            // file is edited instead.
            bool scheduled = actionParameter.FormType == AppConstants.FormType.ScheduleGPO;
            string table = RequestTable(actionParameter.FormType, dRow);
            DataRow request = null;
            // The lambda assigns request, and the steps after the file is released use it.
            string result = EditRequests(dom, scheduled ? AppConstants.wfScheduleReqGlobalPath : AppConstants.wfRequestsGlobalPath, ds =>
            {
                request = ds.Tables[table].Select("Id='" + Text(dRow, "Id").Replace("'", "''") + "'").FirstOrDefault();
                if (request == null)
                    return "The request no longer exists";
                // Delete is checked before the Executed test, so an executed request can still be
                // deleted.
                if (action == AppConstants.ContextMenuItemAction.DeleteRequest)
                {
                    request.Delete();
                    return "";
                }
                // An Executed request can be neither approved, rejected nor executed again.
                if (request["RequestStatus"].ToString() == AppConstants.WorkFlowStatus.Executed.ToString())
                    return "The request is already Executed";
                if (action == AppConstants.ContextMenuItemAction.Execute)
                {
                    if (request["RequestStatus"].ToString() == AppConstants.WorkFlowStatus.Rejected.ToString())
                        return "Cannot Execute the Rejected GPO";
                    // Execute changes nothing in this pass; the file is rewritten unchanged. The
                    // copy keeps the row's values and table for Schedule and RunNow. In the
                    // scheduled view its Id equals the file entry's Id, which RunNow looks up.
                    DataRow copy = request.Table.NewRow();
                    copy.ItemArray = request.ItemArray;
                    request = copy;
                    return "";
                }
                request["RequestStatus"] = (action == AppConstants.ContextMenuItemAction.Approve ? AppConstants.WorkFlowStatus.Approved : AppConstants.WorkFlowStatus.Rejected).ToString();
                request["ModifiedBy"] = dom.UserName;
                request["ModifiedDate"] = DateTime.Now;
                return "";
            });
            if (result != "")
                return result;
            if (action == AppConstants.ContextMenuItemAction.Execute)
            {
                // Schedule runs before the original is removed. If the schedule file is busy, the
                // request stays in the requests file untouched.
                if (!scheduled)
                {
                    // The request moves to the schedule requests file, where its execution is recorded.
                    string id = request["Id"].ToString();
                    request = Schedule(dom, request);
                    if (request == null)
                        return "System is busy. Please try after sometime";
                    // The outcome of this removal is not checked; execution goes ahead either way.
                    EditRequests(dom, AppConstants.wfRequestsGlobalPath, ds =>
                    {
                        foreach (DataRow moved in ds.Tables[table].Select("Id='" + id + "'"))
                            moved.Delete();
                        return "";
                    });
                }
                return RunNow(dom, request, dRow, "Request Executed", ref isLoadBack);
            }
            // Mail goes out only for Approve and Reject, with the template chosen by the request's
            // table.
            if (action != AppConstants.ContextMenuItemAction.DeleteRequest)
                SendMail.send(dom, Template(table), action == AppConstants.ContextMenuItemAction.Approve ? AppConstants.WorkFlowStatus.Approved : AppConstants.WorkFlowStatus.Rejected, request["Gpo Name"].ToString(), request["RequestedBy"].ToString());
            // Reaching this point means the file was written, so Done is always told the action
            // succeeded.
            return Done("", true, dRow, dom, action == AppConstants.ContextMenuItemAction.DeleteRequest ? "Request Deleted" : action == AppConstants.ContextMenuItemAction.Approve ? "Request Approved" : "Request Rejected", ref isLoadBack);
        }

        /// <summary>
        /// Enters a request in the schedule requests file for now, as Approved (not Scheduled, so
        /// that the service does not run it as well); null when the file is busy.
        /// </summary>
        private static DataRow Schedule(AD_Domain dom, DataRow request)
        {
            // The request's table name picks the matching table in the schedule file.
            string table = request.Table.TableName;
            DataRow entry = null;
            EditRequests(dom, AppConstants.wfScheduleReqGlobalPath, ds =>
            {
                entry = ds.Tables[table].NewRow();
                foreach (DataColumn column in request.Table.Columns)
                    if (column.ColumnName != "Id" && ds.Tables[table].Columns.Contains(column.ColumnName))
                        entry[column.ColumnName] = request[column.ColumnName];
                entry["RequestStatus"] = AppConstants.WorkFlowStatus.Approved.ToString();
                entry["Date"] = DateTime.Now.ToString();
                // Date holds the full current date and time as text, and Time holds only hours and
                // minutes, e.g. "14:05".
                entry["Time"] = DateTime.Now.ToString("HH:mm");
                ds.Tables[table].Rows.Add(entry);
                return "";
            });
            // entry is set only once the lambda runs, so a file that cannot be opened gives null.
            return entry;
        }

        /// <summary>
        /// Executes a request of the schedule requests file now through ServiceBL.ExecuteSchedule,
        /// the executor the service uses, which records the outcome on that entry.
        /// </summary>
        private static string RunNow(AD_Domain dom, DataRow entry, DataRow dRow, string auditAction, ref AppConstants.LOADING isLoadBack)
        {
            string table = entry.Table.TableName;
            // The table name maps to the request form type. Any table other than create or modify
            // is run as a delete.
            AppConstants.FormType type = table == "GPO_CREATE_REQUESTS" ? AppConstants.FormType.RequestCreate : table == "GPO_MODIFY_REQUESTS" ? AppConstants.FormType.RequestModify : AppConstants.FormType.RequestDelete;
            new ServiceBL().ExecuteSchedule(type, dom, entry);
            // The schedule file is read again to see the status ExecuteSchedule recorded on the
            // entry. Only Executed counts as success; a missing entry counts as failure.
            DataRow outcome = XmlHelper.ReadXml(dom.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests()).Tables[table].Select("Id='" + entry["Id"] + "'").FirstOrDefault();
            bool executed = outcome != null && outcome["RequestStatus"].ToString() == AppConstants.WorkFlowStatus.Executed.ToString();
            // Partial is set even on failure, so the panel shows the recorded state.
            isLoadBack = AppConstants.LOADING.Partial;
            return Done(executed ? "" : "Execution of " + entry["Gpo Name"] + " failed", executed, dRow, dom, auditAction, ref isLoadBack);
        }

        /// <summary>
        /// Files a delete or modify request for the row's GPO, as Requested, and tells the approvers.
        /// </summary>
        private static string NewRequest(AD_Domain dom, DataRow dRow, string table, string copyId, ref AppConstants.LOADING isLoadBack)
        {
            // The new row is added in the requests file with status Requested, dated now.
            string result = EditRequests(dom, AppConstants.wfRequestsGlobalPath, ds =>
            {
                DataRow request = ds.Tables[table].NewRow();
                request["GPO_ID"] = Text(dRow, "GPO_ID");
                request["Gpo Name"] = Text(dRow, "Gpo Name");
                if (copyId != "")
                    request["COPY_ID"] = copyId;
                request["RequestStatus"] = AppConstants.WorkFlowStatus.Requested.ToString();
                request["RequestedBy"] = dom.UserName;
                request["RequestedDate"] = DateTime.Now;
                ds.Tables[table].Rows.Add(request);
                return "";
            });
            if (result != "")
                return result;
            // Mail and audit follow only after the file was written. The fixed text replaces
            // Done's empty answer so the user sees that approval is pending.
            SendMail.send(dom, Template(table), AppConstants.WorkFlowStatus.Requested, Text(dRow, "Gpo Name"), dom.UserName);
            Done("", true, dRow, dom, copyId == "" ? "Request Delete Policy" : "Request Modify Policy", ref isLoadBack);
            return "Request submitted for approval";
        }

        /// <summary>
        /// Reads, changes and writes back a requests file while holding it with FileShare.None.
        /// </summary>
        private static string EditRequests(AD_Domain dom, string file, Func<DataSet, string> edit)
        {
            try
            {
                // FileShare.None makes a second opener fail with an IOException, which becomes the
                // busy message. OpenOrCreate lets a missing file start as an empty data set, since
                // the read is skipped at zero length.
                using (FileStream fs = new FileStream(dom.GlobalPath + file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    DataSet ds = Table_Schemas.getWF_GPORequests();
                    if (fs.Length > 0)
                        ds.ReadXml(fs);
                    string result = edit(ds);
                    // Only an edit that returns "" is written. Any other answer leaves the file as
                    // it was and is passed back.
                    if (result == "")
                    {
                        // Truncating first keeps a shorter data set from leaving old XML after the
                        // new content.
                        fs.SetLength(0);
                        ds.WriteXml(fs);
                    }
                    return result;
                }
            }
            catch (IOException ex)
            {
                LogError.Publish(ex);
                return "System is busy. Please try after sometime";
            }
        }

        /// <summary>
        /// Table of a request row: by the view, else by the row's Request Type (Create/Modify/Delete).
        /// </summary>
        private static string RequestTable(AppConstants.FormType formType, DataRow dRow)
        {
            if (formType == AppConstants.FormType.RequestCreate) return "GPO_CREATE_REQUESTS";
            if (formType == AppConstants.FormType.RequestModify) return "GPO_MODIFY_REQUESTS";
            if (formType == AppConstants.FormType.RequestDelete) return "GPO_DELETE_REQUESTS";
            // A view-independent row is matched on its Request Type against the values of
            // workFlowReqTypes, ignoring case, so "delete" finds the key whose value is "Delete".
            // With no match, the row's own table name is used.
            string type = Text(dRow, "Request Type");
            return AppConstants.workFlowReqTypes.Where(t => string.Compare(t.Value, type, true) == 0).Select(t => t.Key).FirstOrDefault() ?? dRow.Table.TableName;
        }

        private static AppConstants.TemplateName Template(string table)
        {
            // Any table other than create or modify gets the delete mail template.
            return table == "GPO_CREATE_REQUESTS" ? AppConstants.TemplateName.CREATE : table == "GPO_MODIFY_REQUESTS" ? AppConstants.TemplateName.MODIFY : AppConstants.TemplateName.DELETE;
        }

        /// <summary>
        /// The checked-out copy of the row's GPO: the CopyGUID of its status row, else the copy's
        /// name rule (name_Copy_of_id).
        /// </summary>
        private static string CopyId(AD_Domain dom, DataRow dRow)
        {
            DataSet settings = XmlHelper.ReadXml(dom.GlobalPath + AppConstants.gpoAppsettingsGlobal, Table_Schemas.GPO_APP_SETTINGS("1"));
            DataRow status = settings.Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + Text(dRow, "GPO_ID").Replace("'", "''") + "'").FirstOrDefault();
            string copyId = status == null ? "" : status["CopyGUID"].ToString();
            // With no CopyGUID recorded, the copy is looked up by name: the GPO name, "_", the
            // Copy_of_ constant and the GPO_ID.
            return copyId != "" ? copyId : GpoADDL.getGpoIdByName(dom, Text(dRow, "Gpo Name") + "_" + AppConstants.commons.Copy_of_ + Text(dRow, "GPO_ID"));
        }

        /// <summary>
        /// On success writes the audit row and asks the panel to reload; returns the message.
        /// </summary>
        private static string Done(string result, bool ok, DataRow dRow, AD_Domain dom, string auditAction, ref AppConstants.LOADING isLoadBack)
        {
            // A failure neither audits nor changes isLoadBack.
            if (ok)
            {
                WriteAudit(dRow, dom, auditAction);
                isLoadBack = AppConstants.LOADING.Partial;
            }
            return result;
        }

        /// <summary>
        /// Appends a row to the day's audit file (AuditLogPath\GpoWFAuditing_dd MMM yyyy.xml), as
        /// the edit action and ScheduleDeployment do.
        /// </summary>
        private static void WriteAudit(DataRow dRow, AD_Domain dom, string auditAction)
        {
            try
            {
                Directory.CreateDirectory(WFConfiguration.AuditLogPath);
                // One audit file per calendar day. ReadXml with the GPOAuditDt layout supplies the
                // table to append to, also for a day's first entry.
                string file = WFConfiguration.AuditLogPath + AppConstants.wfAuditingGlobalPath + DateTime.Now.ToString("dd MMM yyyy") + ".xml";
                DataSet audit = XmlHelper.ReadXml(file, OpenCustomForms.GPOAuditDt());
                DataRow dr = audit.Tables["GPO_AUDIT_TBL"].NewRow();
                dr["Gpo Name"] = Text(dRow, "Gpo Name");
                dr["Templates Name"] = "";
                dr["Templates ID"] = "";
                dr["Comments"] = auditAction;
                // The row's Status text fills both the status and status-id columns. The template
                // columns stay blank because these actions use no template.
                dr["Gpo Status"] = Text(dRow, "Status");
                dr["Gpo Status ID"] = Text(dRow, "Status");
                dr["Username"] = dom.UserName;
                dr["Action"] = auditAction;
                dr["Date"] = DateTime.Now;
                audit.Tables["GPO_AUDIT_TBL"].Rows.Add(dr);
                XmlHelper.WriteXml(audit, file);
            }
            catch (Exception ex)
            {
                // An audit failure is only logged and does not change the action's answer.
                LogError.Publish(ex);
            }
        }

        private static bool Confirm(string question, string subject)
        {
            // Only OK confirms; Cancel or closing the box declines.
            return MessageBox.Show(question + Environment.NewLine + subject, Resources.ALERT_BOX_HEADER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        private static string Text(DataRow dRow, string column)
        {
            // A null row or a missing column gives "". This lets rows from views with different
            // columns share these helpers.
            return dRow != null && dRow.Table.Columns.Contains(column) ? dRow[column].ToString() : "";
        }
    }
}
