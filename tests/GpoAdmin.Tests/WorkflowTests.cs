/*
 * Drives GPO workflow requests end to end through the application's own dialogs, form behaviours
 * and context-menu handler, switching the signed-in user with As between steps. Each test submits
 * or prepares a request, moves it through approve, reject, schedule, execute or delete, and checks
 * the request views, the request XML store and the GPO in the directory. The sign-in state lives
 * in static or shared members (BaseForm, BaseUC, CommonFormBehaviour, WFConfiguration), so the
 * last As call decides whose connection each step uses. The constructor prepares a fresh
 * repository and workflow configuration, and Dispose resets the shared state and removes the GPO
 * and the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QualeTor;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // Workflow requests walked by the seeded requestor1, approver1 and executor1 against the Samba DC,
    // with the repository in a temp folder; the workflow groups are made by UCWFUsers when missing.
    public class WorkflowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own repository folder and
        /// GPO name, e.g. "WF 3f2a9c1b", and tests cannot see each other's requests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain admin;
        private readonly string name = "WF " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public WorkflowTests()
        {
            Directory.CreateDirectory(folder);
            // Administrator signs in first; its connection is kept in admin for direct directory
            // checks and cleanup, whoever is signed in later.
            admin = As("Administrator");
            // Writes the request tables from Table_Schemas.getWF_GPORequests to the shared global
            // path, so the request store starts from that schema in this test's folder.
            Table_Schemas.getWF_GPORequests().WriteXml(admin.GlobalPath + AppConstants.wfRequestsGlobalPath);
            new UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS).AddMembers(new Dictionary<string, string> { { "approver1", "CN=approver1,OU=IT,DC=corp,DC=test" } });
            new UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS).AddMembers(new Dictionary<string, string> { { "executor1", "CN=executor1,OU=IT,DC=corp,DC=test" } });
            // Executor step on, workflow enabled, mail off; the mail test turns mail on again
            // itself.
            Configure(false);
        }

        public void Dispose()
        {
            // Values set through one new BaseForm are read back through another (see Perform), so
            // this clears shared data that would otherwise carry into the next test.
            new BaseForm().ResetBaseData();
            new BaseUC().ResetBaseData();
            string id;
            // getGpoIdByName returns "" once no GPO has the name, so the loop deletes every GPO
            // with it, duplicates included.
            while ((id = GpoADDL.getGpoIdByName(admin, name)) != "")
                GpoADDL.deleteGPO(admin, id);
            // Recursive delete also removes the per-user XML files, the audit folder and the
            // global request files.
            Directory.Delete(folder, true);
        }

        // Signs the user in: its connection (sharing the repository), the dialogs' domain and the role flags.
        private AD_Domain As(string user)
        {
            Encryption em = new Encryption();
            // Only Administrator reads GPOADMIN_PASSWORD; every seeded user shares
            // GPOADMIN_USER_PASSWORD.
            string password = Environment.GetEnvironmentVariable(user == "Administrator" ? "GPOADMIN_PASSWORD" : "GPOADMIN_USER_PASSWORD");
            DataTable dt = new DataTable("Connection_Settings") { Columns = { "PRIMARY", "DOMAIN", "USERNAME", "PASSWORD", "NETWORKPATH", "ENTRYPATH", "BACKUPPATH", "AUDITPATH", "DN" } };
            // Network, backup and audit paths all point at the temp folder, which is how the three
            // users share one repository; every value but PRIMARY and DOMAIN is stored
            // TripleDES-encrypted.
            dt.Rows.Add("Yes", "corp.test", em.TripleDESEncrypt(user), em.TripleDESEncrypt(password), em.TripleDESEncrypt(folder),
                em.TripleDESEncrypt("dc1"), em.TripleDESEncrypt(folder), em.TripleDESEncrypt(folder), em.TripleDESEncrypt("DC=corp,DC=test"));
            XmlHelper.WriteXml(dt, Path.Combine(folder, user + ".xml"));
            AD_Domain domain = new AD_Domain(Path.Combine(folder, user + ".xml"));
            // AD_Domain derives GlobalPath from the settings, so the folder is created before
            // anything is written there.
            Directory.CreateDirectory(domain.GlobalPath);
            // Reset comes before the assignments so no data of the previously signed-in user
            // survives the switch.
            new BaseForm().ResetBaseData();
            new BaseUC().ResetBaseData();
            new BaseForm().AdDomain = domain;
            new BaseUC().AdDomain = domain;
            // Read after AdDomain is set, so the workflow-admin flag reflects the new user.
            CommonFormBehaviour.isWFAdmin = new BaseForm().IS_WF_Admin;
            CommonFormBehaviour.objAdDomain = domain;
            WFConfiguration.AuditLogPath = folder + "/audit";
            return domain;
        }

        private string Configure(bool mail)
        {
            // Returns the dialog's save message, "Saved Successfully" on success.
            FormWFConfiguration configuration = new FormWFConfiguration();
            configuration.chkExecutor.Checked = true;
            configuration.chkWfDisabled.Checked = false;
            configuration.chkEmailNotification.Checked = mail;
            return configuration.SaveConfiguration();
        }

        private string Perform(AppConstants.ContextMenuItemAction action, AppConstants.FormType view, DataRow row)
        {
            AppConstants.LOADING loading;
            // Always runs as workflow admin with the domain of the last As call; the loading state
            // is discarded.
            return ContextMenuActionHandler.PerformAction(action, new ContextMenuItemActionParameter { Domain = new BaseForm().AdDomain, FormType = view, isWfAdmin = true }, row, out loading);
        }

        private static DataRow Row(DataTable view, string gpoName)
        {
            // Returns null both for a missing view and for no matching row, which the tests use to
            // assert a request has left a view.
            return view == null ? null : view.Rows.Cast<DataRow>().FirstOrDefault(r => r["Gpo Name"].ToString() == gpoName);
        }

        private string RequestCreate()
        {
            As("requestor1");
            // Under the enabled workflow, CreateGpo only files a request; the GPO appears only
            // after approval and execution.
            FormCreateGPO create = new FormCreateGPO(null);
            create.cmbWmiFilter.SelectedItem = "Workstations Only";
            create.txtComments.Text = "asked by requestor1";
            return create.CreateGpo(name);
        }

        [Fact]
        public void ConfigurationSavedByTheDialogIsWhatWFConfigurationReads()
        {
            Assert.Equal("Saved Successfully", Configure(true));
            FormWFConfiguration again = new FormWFConfiguration();
            // A freshly opened dialog loads the saved values, showing the settings were persisted
            // rather than kept in the first dialog.
            Assert.True(again.chkExecutor.Checked && again.chkEmailNotification.Checked && !again.chkWfDisabled.Checked);
            As("executor1");
            // WFConfiguration flags depend on the signed-in user: executor1 gets Execute,
            // approver1 gets Approve but not Execute.
            Assert.True(WFConfiguration.isExecutorExists && WFConfiguration.Execute && !WFConfiguration.isWfDisabled);
            As("approver1");
            Assert.True(WFConfiguration.Approve && !WFConfiguration.Execute);
        }

        [Fact]
        public void CreateRequestIsApprovedThenExecutedAndTheGpoIsCreated()
        {
            Assert.Equal("Request to Create GPO Submitted Successfully", RequestCreate());
            As("approver1");
            DataRow request = Row(new RequestCreateFormBehaviour().GetFormData(), name);
            Assert.Equal(AppConstants.WorkFlowStatus.Requested.ToString(), request["RequestStatus"]);
            // The action handler returns "" on success and a message otherwise.
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Approve, AppConstants.FormType.RequestCreate, request));
            // Approval alone creates nothing in the directory.
            Assert.Equal("", GpoADDL.getGpoIdByName(admin, name));

            As("executor1");
            request = Row(new RequestCreateFormBehaviour().GetFormData(), name);
            Assert.Equal(AppConstants.WorkFlowStatus.Approved.ToString(), request["RequestStatus"]);
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Execute, AppConstants.FormType.RequestCreate, request));

            string gpoId = GpoADDL.getGpoIdByName(admin, name);
            // A created GPO's id is a braced GUID, so a leading "{" shows execution made a real
            // GPO.
            Assert.StartsWith("{", gpoId);
            Assert.Equal("Workstations Only", GpoADDL.getGpoWmiFilter(admin, gpoId));
            Assert.Equal("asked by requestor1", GpoADDL.getGPOComments(admin, gpoId));
            // Once executed, the request leaves the Create view and shows in the ScheduleGPO view
            // with status Executed.
            Assert.Null(Row(new RequestCreateFormBehaviour().GetFormData(), name));
            DataRow executed = Row(FormLoadManager.GetFormBehaviour(AppConstants.FormType.ScheduleGPO).GetFormData(), name);
            Assert.Equal(AppConstants.WorkFlowStatus.Executed.ToString(), executed["RequestStatus"]);
            // A second Execute is refused with a message, and the next line checks the status did
            // not change.
            Assert.Equal("The request is already Executed", Perform(AppConstants.ContextMenuItemAction.Execute, AppConstants.FormType.ScheduleGPO, executed));
            Assert.Equal(AppConstants.WorkFlowStatus.Executed.ToString(), Row(FormLoadManager.GetFormBehaviour(AppConstants.FormType.ScheduleGPO).GetFormData(), name)["RequestStatus"]);
        }

        // Right-clicks the request row through the panel's own MouseDown handler: the items of the menu it opens, or null.
        private string[] RightClick(string view)
        {
            ExtensionMasterControl panel = ViewTests.Load(view);
            using (Form host = new Form { Size = new System.Drawing.Size(1000, 700) })
            {
                host.Controls.Add(panel);
                panel.Dock = DockStyle.Fill;
                // The panel is shown and pumped so the grid lays out rows; GetCellDisplayRectangle
                // would give an empty rectangle otherwise.
                host.Show();
                Application.DoEvents();
                DataGridView grid = panel.grdMasterGpoControl;
                // Single throws unless exactly one row has the test's GPO name.
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Gpo Name"].Value.ToString() == name);
                grid.ClearSelection();
                row.Selected = true;
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns["Gpo Name"].Index, row.Index, false);
                // The private handler is invoked by reflection with a right-button event 5 pixels
                // inside the cell, so its own hit-testing and role checks decide the menu.
                typeof(ExtensionMasterControl).GetMethod("grdMasterGpoControl_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0) });
                ContextMenuStrip menu = (ContextMenuStrip)typeof(ExtensionMasterControl).GetField("cmsRow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                // A menu the handler did not open is not Visible, giving null; it is closed
                // afterwards so it does not stay open over later tests.
                string[] items = menu.Visible ? menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray() : null;
                menu.Close();
                return items;
            }
        }

        [Fact]
        public void ApproverRightClickingARequestedRowIsOfferedApproveAndRejectTheRequestorNothing()
        {
            RequestCreate();
            // The requestor gets no menu on its own Requested row; only the approver is offered
            // Approve and Reject.
            Assert.Null(RightClick("Requests to Create GPO"));
            As("approver1");
            Assert.Equal(new[] { "Approve", "Reject" }, RightClick("Requests to Create GPO"));
        }

        [Fact]
        public void RejectedDeleteRequestLeavesTheGpo()
        {
            // The GPO is made directly as Administrator, so the delete request targets an existing
            // GPO.
            string gpoId = GpoADDL.createGPO(admin, name);
            // A bare table with only the two columns the request needs stands for the selected
            // grid row.
            DataTable grid = new DataTable { Columns = { "GPO_ID", "Gpo Name" } };
            As("requestor1");
            // Arguments to the private static NewRequest: domain, selected row, target request
            // table, an empty string and the loading state.
            object[] args = { new BaseForm().AdDomain, grid.Rows.Add(gpoId, name), "GPO_DELETE_REQUESTS", "", AppConstants.LOADING.None };
            Assert.Equal("Request submitted for approval", typeof(ContextMenuActionHandler).GetMethod("NewRequest", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args));

            As("approver1");
            DataRow request = Row(new RequestDeleteFormBehaviour().GetFormData(), name);
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Reject, AppConstants.FormType.RequestDelete, request));
            As("executor1");
            // Execution of a rejected request is refused with a message, so the delete never runs.
            Assert.Equal("Cannot Execute the Rejected GPO", Perform(AppConstants.ContextMenuItemAction.Execute, AppConstants.FormType.RequestDelete, request));

            // Same id as before: the GPO was neither deleted nor recreated.
            Assert.Equal(gpoId, GpoADDL.getGpoIdByName(admin, name));
            As("requestor1");
            Assert.Equal(AppConstants.WorkFlowStatus.Rejected.ToString(), Row(new MyRequestFormBehaviour().GetFormData(), name)["RequestStatus"]);
        }

        [Fact]
        public void ScheduledRequestIsRunByTheServiceAtItsTime()
        {
            RequestCreate();
            As("approver1");
            DataRow request = Row(new RequestCreateFormBehaviour().GetFormData(), name);
            Perform(AppConstants.ContextMenuItemAction.Approve, AppConstants.FormType.RequestCreate, request);
            // After second 50 it sleeps into the next minute, e.g. at 55 s for 6 s, so scheduling
            // and the service run happen well before the minute changes.
            if (DateTime.Now.Second > 50)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            As("Administrator");
            ScheduleDeployment schedule = new ScheduleDeployment(null, "", request["Id"].ToString(), "GPO_CREATE_REQUESTS");
            // Shown and pumped so the date and time pickers hold the values set before
            // ScheduleRequest reads them.
            schedule.Show();
            schedule.calScheduleDate.Value = schedule.calTime.Value = DateTime.Now;
            System.Windows.Forms.Application.DoEvents();
            schedule.txtComments.Text = "tonight";

            Assert.Equal("Scheduled Successfully", schedule.ScheduleRequest());
            // Scheduling moves the request out of the Create view into the ScheduleGPO view with
            // status Scheduled.
            Assert.Null(Row(new RequestCreateFormBehaviour().GetFormData(), name));
            DataRow entry = Row(FormLoadManager.GetFormBehaviour(AppConstants.FormType.ScheduleGPO).GetFormData(), name);
            Assert.Equal(AppConstants.WorkFlowStatus.Scheduled.ToString(), entry["RequestStatus"]);
            string settings = AppConstants.localSettingsXml;
            // JobCheck reads its connection from localSettingsXml, so it is pointed at
            // Administrator's settings file and restored in finally for later tests.
            AppConstants.localSettingsXml = Path.Combine(folder, "Administrator.xml");
            try
            {
                // One pass over due deployments; the request scheduled for now is run and marked
                // Executed.
                new JobCheck().runScheduledDeployments();
            }
            finally
            {
                AppConstants.localSettingsXml = settings;
            }
            Assert.StartsWith("{", GpoADDL.getGpoIdByName(admin, name));
            Assert.Equal(AppConstants.WorkFlowStatus.Executed.ToString(), Row(FormLoadManager.GetFormBehaviour(AppConstants.FormType.ScheduleGPO).GetFormData(), name)["RequestStatus"]);
        }

        [Fact]
        public void RequestStaysWhenTheScheduleFileCannotBeWritten()
        {
            RequestCreate();
            As("approver1");
            DataRow request = Row(new RequestCreateFormBehaviour().GetFormData(), name);
            Perform(AppConstants.ContextMenuItemAction.Approve, AppConstants.FormType.RequestCreate, request);
            As("Administrator");
            // The dialog is built before the lock, so only ScheduleRequest meets the held file.
            ScheduleDeployment schedule = new ScheduleDeployment(null, "", request["Id"].ToString(), "GPO_CREATE_REQUESTS");

            // The schedule file is held open, as by the service reading it.
            using (new FileStream(admin.GlobalPath + AppConstants.wfScheduleReqGlobalPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                Assert.NotEqual("Scheduled Successfully", schedule.ScheduleRequest());
            // The failed schedule leaves the request in the Create view instead of losing it.
            Assert.NotNull(Row(new RequestCreateFormBehaviour().GetFormData(), name));
        }

        [Fact]
        public void DeletedRequestIsGoneFromMyRequests()
        {
            RequestCreate();
            DataRow mine = Row(new MyRequestFormBehaviour().GetFormData(), name);
            // My Requests labels a creation request "Create".
            Assert.Equal("Create", mine["Request Type"]);

            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.DeleteRequest, AppConstants.FormType.MyRequests, mine));

            Assert.Null(Row(new MyRequestFormBehaviour().GetFormData(), name));
            // Read straight from the XML store, so the delete is checked on disk and not only in
            // the view.
            Assert.Empty(XmlHelper.ReadXml(admin.GlobalPath + AppConstants.wfRequestsGlobalPath, Table_Schemas.getWF_GPORequests()).Tables["GPO_CREATE_REQUESTS"].Rows);
        }

        [Fact]
        public void ApprovalMailReachesTheSmtpServerFilledFromTheTemplate()
        {
            // Binding to port 0 makes the OS pick a free port, which is released so the SMTP
            // server can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            StringBuilder log = new StringBuilder();
            // -u keeps Python's output unbuffered so each mail line reaches the handler promptly;
            // DebuggingServer prints every received message to standard output.
            Process smtpd = new Process { StartInfo = new ProcessStartInfo("python3", "-u -m smtpd -n -c DebuggingServer 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true } };
            // Output arrives on another thread, so the builder is only touched under its lock, as
            // in Wait.
            smtpd.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            smtpd.Start();
            smtpd.BeginOutputReadLine();
            try
            {
                SMTPConfiguration smtp = new SMTPConfiguration();
                smtp.txtServer.Text = "127.0.0.1";
                smtp.txtFrom.Text = "gpomanager@corp.test";
                smtp.txtPort.Text = port.ToString();
                Assert.Equal("Saved Successfully", smtp.SaveSettings());
                Configure(true);
                Assert.Equal("Request to Create GPO Submitted Successfully", RequestCreate());
                // The subject is filled from the template with the GPO name and the Requested
                // status.
                Assert.True(Wait(log, "Subject: GPO Manager: request to create " + name + " Requested"));
                As("approver1");
                Perform(AppConstants.ContextMenuItemAction.Approve, AppConstants.FormType.RequestCreate, Row(new RequestCreateFormBehaviour().GetFormData(), name));

                Assert.True(Wait(log, "The request to create the GPO \"" + name + "\" is Approved by approver1."));
                string mails;
                lock (log) mails = log.ToString();
                // The approval mail lists both the approver and the executor addresses as
                // recipients.
                Assert.Contains("approver1@corp.test", mails);
                Assert.Contains("executor1@corp.test", mails);

                // Two sends in a row: each mails its own request.
                SendMail.send(admin, AppConstants.TemplateName.CREATE, AppConstants.WorkFlowStatus.Requested, name + " one", "requestor1");
                SendMail.send(admin, AppConstants.TemplateName.CREATE, AppConstants.WorkFlowStatus.Requested, name + " two", "requestor1");
                Assert.True(Wait(log, "request to create " + name + " one Requested"));
                Assert.True(Wait(log, "request to create " + name + " two Requested"));
            }
            finally
            {
                // In finally, so the server process ends even when an assertion fails.
                smtpd.Kill();
            }
        }

        private static bool Wait(StringBuilder log, string text)
        {
            // Checks up to 60 times, sleeping one second after each miss, so it gives up after
            // about a minute.
            for (int i = 0; i < 60; i++, Thread.Sleep(1000))
                lock (log)
                    if (log.ToString().Contains(text))
                        return true;
            // False lets the caller's Assert.True fail instead of waiting forever.
            return false;
        }
    }
}
