/*
 * Checks what each panel view lists, using the directory server's seeded GPOs plus what each test
 * adds. View reproduces the panel's load: it sets CommonFormBehaviour's static domain, admin flag
 * and full GPO table, asks FormLoadManager for the view's behaviour, and reduces the rows to
 * sorted names from a fixed set. Because of that filter, GPOs made by other tests do not disturb
 * the comparisons. Other tests build a real ExtensionMasterControl through Load, which pumps
 * messages until the panel enables itself, and drive its search and grid through reflection. The
 * constructor shares the domain through BaseUC and turns workflow on; Dispose resets the shared
 * data and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // The panel's views on the DC's seed plus what each test adds, through FormLoadManager and the
    // behaviour as the panel loads them, with the repository in a folder of its own.
    public class ViewTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;

        public ViewTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            new BaseUC().AdDomain = domain;
            // The flag is static, so each instance sets it; the request views below are checked
            // with workflow enabled.
            WFConfiguration.isWfDisabled = false;
        }

        public void Dispose()
        {
            new BaseUC().ResetBaseData();
            Directory.Delete(folder, true);
        }

        // What the panel's LoadGPOS does for a view: all GPOs first, then the behaviour's data.
        private string[] View(AppConstants.FormType view, AD_Domain user = null)
        {
            // user lets a view run as another account, such as requestor1, while the GPO list is
            // still read with the admin domain.
            CommonFormBehaviour.objAdDomain = user ?? domain;
            CommonFormBehaviour.isWFAdmin = true;
            // The full GPO table is read again on each call, so changes made on the DC since the
            // previous call show up.
            CommonFormBehaviour.dtAllGpos = AdObjectsDL.getAllGPO(domain, Table_Schemas.getShowAllGPO_Schema("1"), true, Table_Schemas.GPO_CLOAK_SETTINGS());
            // Rows without a "Gpo Name" column fall back to ID, which is how the orphan folder's
            // id is matched. Ordinal sorting puts capitals first, giving "New Policy", "Unlinked
            // Policy", "dummytestgpo".
            DataTable rows = FormLoadManager.GetFormBehaviour(view).GetFormData();
            // The grid shows no row marked deleted; GPOs other tests make on the DC are left out.
            return rows.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => rows.Columns.Contains("Gpo Name") ? r["Gpo Name"].ToString() : r["ID"].ToString())
                .Where(n => n == orphanId || n == "IT Security" || n == "dummytestgpo" || n.EndsWith(" Policy")).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// A fresh upper-case GUID in braces, used both as the orphan folder name and as a value
        /// the filter in View lets through. Field initializers run before the constructor, so it is
        /// set before any test calls View.
        /// </summary>
        private string orphanId = "{" + Guid.NewGuid().ToString().ToUpper() + "}";

        private string Id(string name)
        {
            return GpoADDL.getGpoIdByName(domain, name);
        }

        [Fact]
        public void LockCheckOutAndCloakViewsShowTheRowsOfTheRepository()
        {
            // Each call writes one repository row: a lock, two check-outs by different users with
            // their own checkout ids, and a cloak.
            Gpo_Xml_BL.lockGPO(domain.GlobalPath, Id("Sales Policy"), AppConstants.GPO_LOCK.LOCK, "Administrator");
            Gpo_Xml_BL.gpoCheckedStatus(domain.GlobalPath, Id("IT Security"), AppConstants.GPO_Checked_Status.CheckedOut, "{C1}", "Administrator");
            Gpo_Xml_BL.gpoCheckedStatus(domain.GlobalPath, Id("Unlinked Policy"), AppConstants.GPO_Checked_Status.CheckedOut, "{C2}", "requestor1");
            Gpo_Xml_BL.cloakGPO(domain.GlobalPath, Id("Disabled Settings Policy"), "Disabled Settings Policy", AppConstants.GPO_CLOAK.CLOAK, "Administrator");

            Assert.Equal(new[] { "Sales Policy" }, View(AppConstants.FormType.LockForm));
            Assert.Equal(new[] { "IT Security", "Unlinked Policy" }, View(AppConstants.FormType.CheckOutForm));
            // Only the Administrator's check-out is expected here, because the domain's user is
            // Administrator.
            Assert.Equal(new[] { "IT Security" }, View(AppConstants.FormType.CheckOutByMe));
            Assert.Equal(new[] { "Disabled Settings Policy" }, View(AppConstants.FormType.CloakForm));
        }

        [Fact]
        public void DirectoryViewsShowLinksFlagsDuplicatesPermissionsOrphansAndDeletedGpos()
        {
            // A second GPO named "Sales Policy" creates the duplicate; its id is kept for the
            // cleanup.
            string copy = GpoADDL.createGPO(domain, "Sales Policy");
            // A policy folder under an absolute SysVol path with no matching GPO object, which the
            // orphan view is expected to report.
            string orphan = "/corp.test/SysVol/corp.test/Policies/" + orphanId;
            Directory.CreateDirectory(orphan);
            try
            {
                // Leaves only computer settings enabled on the copy, so the copy is the one Sales
                // Policy in the user-settings-disabled view.
                GpoADDL.GPOStatus(domain, copy, (int)AppConstants.GPO_STATUS.Computer_Config_Settings_Enable);
                GpoADDL.removeGPOPermission(domain, copy, new List<string> { "Authenticated Users" });

                Assert.Equal(new[] { "Default Domain Controllers Policy", "Default Domain Policy", "Disabled Settings Policy", "IT Security", "Sales Policy" }, View(AppConstants.FormType.LinkForm));
                // The seeded Sales Policy is linked; this Sales Policy row is the unlinked copy.
                Assert.Equal(new[] { "Sales Policy", "Unlinked Policy" }, View(AppConstants.FormType.UNLinkForm));
                Assert.Equal(new[] { "Disabled Settings Policy" }, View(AppConstants.FormType.DisableForm));
                Assert.Equal(new[] { "Sales Policy", "Sales Policy" }, View(AppConstants.FormType.DupicateForm));
                Assert.Equal(new[] { "Sales Policy" }, View(AppConstants.FormType.NoSecurityFiltering));
                Assert.Equal(new[] { orphanId }, View(AppConstants.FormType.ORPANEDGPOS));
                Assert.Equal(new[] { "Default Domain Policy", "IT Security" }, View(AppConstants.FormType.DOMAINLINKEDGPOS));
                Assert.Empty(View(AppConstants.FormType.SITELINKEDGPOS));
                // Contains rather than Equal leaves room for other OU-linked rows that pass the
                // name filter.
                Assert.Contains("Sales Policy", View(AppConstants.FormType.OULINKEDGPOS));
                Assert.Equal(new[] { "Disabled Settings Policy", "Sales Policy" }, View(AppConstants.FormType.USERSETTINGDISABLEDGPO));
                Assert.Equal(new[] { "Disabled Settings Policy" }, View(AppConstants.FormType.COMPUTERSETTINGDISABLEDGPO));
            }
            finally
            {
                GpoADDL.deleteGPO(domain, copy);
                Directory.Delete(orphan, true);
            }
            // Runs after finally, so it sees the copy already deleted and expects the delete view
            // to list it by name.
            Assert.Equal(new[] { "Sales Policy" }, View(AppConstants.FormType.DeleteForm));
        }

        [Fact]
        public void RequestViewsShowTheRequestsEachRoleActsOn()
        {
            DataSet requests = Table_Schemas.getWF_GPORequests();
            // Create rows are positional: ID, name, five empty columns, status, one empty column,
            // requester.
            requests.Tables["GPO_CREATE_REQUESTS"].Rows.Add("1", "New Policy", null, null, null, null, null, AppConstants.WorkFlowStatus.Requested.ToString(), null, "requestor1");
            requests.Tables["GPO_CREATE_REQUESTS"].Rows.Add("2", "dummytestgpo", null, null, null, null, null, AppConstants.WorkFlowStatus.Requested.ToString(), null, "requestor1");
            requests.Tables["GPO_MODIFY_REQUESTS"].Rows.Add("3", Id("Sales Policy"), null, "Sales Policy", AppConstants.WorkFlowStatus.Approved.ToString(), "user1");
            requests.Tables["GPO_DELETE_REQUESTS"].Rows.Add("4", Id("Unlinked Policy"), "Unlinked Policy", AppConstants.WorkFlowStatus.Requested.ToString(), "requestor1");
            // Pending requests go to the requests file; the two rows below go to the separate
            // schedule file.
            requests.WriteXml(domain.GlobalPath + AppConstants.wfRequestsGlobalPath);
            DataSet scheduled = Table_Schemas.getWF_GPORequests();
            scheduled.Tables["GPO_CREATE_REQUESTS"].Rows.Add("5", "Later Policy", null, null, null, null, null, AppConstants.WorkFlowStatus.Scheduled.ToString(), null, "requestor1");
            scheduled.Tables["GPO_DELETE_REQUESTS"].Rows.Add("6", "{0F0F0F0F-0000-0000-0000-000000000000}", "Gone Policy", AppConstants.WorkFlowStatus.Scheduled.ToString(), "user1");
            scheduled.WriteXml(domain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);
            // The requestor has only a user name and the test folder as its repository, which is
            // enough for the views filtered by who asked.
            AD_Domain requestor = new AD_Domain { UserName = "requestor1", GlobalPath = folder };

            // The role flags are static and switched step by step, so each block of assertions
            // sees every flag set above it; Approve is cleared at the end because the flags
            // outlive the test.
            WFConfiguration.isDomainAdmin = true;
            WFConfiguration.Execute = true;
            Assert.Equal(new[] { "New Policy" }, View(AppConstants.FormType.RequestCreate));
            Assert.Equal(new[] { "Gone Policy", "Later Policy" }, View(AppConstants.FormType.ScheduleGPO));
            WFConfiguration.isDomainAdmin = false;
            WFConfiguration.isExecutorExists = true;
            // As executor, the test expects no create request to act on, because the create rows
            // are only Requested; the Approved modify row shows under RequestModify.
            Assert.Empty(View(AppConstants.FormType.RequestCreate));
            Assert.Equal(new[] { "Sales Policy" }, View(AppConstants.FormType.RequestModify));
            Assert.Empty(View(AppConstants.FormType.RequestDelete));
            WFConfiguration.Execute = false;
            WFConfiguration.Approve = true;
            // As approver, the test expects the Requested create and delete rows, and no longer
            // the Approved modify row.
            Assert.Equal(new[] { "New Policy" }, View(AppConstants.FormType.RequestCreate));
            Assert.Empty(View(AppConstants.FormType.RequestModify));
            Assert.Equal(new[] { "Unlinked Policy" }, View(AppConstants.FormType.RequestDelete));
            Assert.Equal(new[] { "Later Policy" }, View(AppConstants.FormType.ScheduleGPO, requestor));
            // Only requestor1's rows from the requests file are expected; Later Policy, from the
            // schedule file, is not.
            Assert.Equal(new[] { "New Policy", "Unlinked Policy", "dummytestgpo" }, View(AppConstants.FormType.MyRequests, requestor));
            WFConfiguration.Approve = false;
        }

        [Fact]
        public void ScheduledBackupsViewShowsTheSchedulesAndViewingScheduledGpoKeepsTheRequests()
        {
            // scheduleBackup writes to the static local path, which this class does not redirect,
            // so the real file is saved here and restored or deleted afterwards.
            string saved = File.Exists(AppConstants.localSettingsXml2) ? File.ReadAllText(AppConstants.localSettingsXml2) : null;
            try
            {
                // A one-off schedule far in the future, which nothing in the test can run.
                Gpo_Xml_BL.scheduleBackup("Sales Policy", Id("Sales Policy"), folder, "Once", "2099-01-01", "1", "0", "view test");
                Assert.Contains("Sales Policy", View(AppConstants.FormType.ScheduledBackups));
            }
            finally
            {
                if (saved == null) File.Delete(AppConstants.localSettingsXml2); else File.WriteAllText(AppConstants.localSettingsXml2, saved);
            }

            DataSet requests = Table_Schemas.getWF_GPORequests();
            requests.Tables["GPO_DELETE_REQUESTS"].Rows.Add("1", "{0F0F0F0F-0000-0000-0000-000000000000}", "Gone Policy", AppConstants.WorkFlowStatus.Executed.ToString(), "Administrator");
            requests.WriteXml(domain.GlobalPath + AppConstants.wfRequestsGlobalPath);
            // The same DataSet is written twice: the requests file holds only the executed delete,
            // while the schedule file gets both rows because the create row is added after the
            // first write.
            requests.Tables["GPO_CREATE_REQUESTS"].Rows.Add("2", "Later Policy", null, null, null, null, null, AppConstants.WorkFlowStatus.Scheduled.ToString(), null, "Administrator");
            requests.WriteXml(domain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);
            ExtensionMasterControl panel = Load("Scheduled GPO");
            // The Scheduled GPO panel is expected to show both schedule rows, and opening it must
            // leave the single delete row in the requests file.
            Assert.Equal(2, ((DataTable)panel.grdMasterGpoControl.DataSource).Rows.Count);
            Assert.Single(XmlHelper.ReadXml(domain.GlobalPath + AppConstants.wfRequestsGlobalPath, Table_Schemas.getWF_GPORequests()).Tables["GPO_DELETE_REQUESTS"].Rows);
        }

        [Fact]
        public void SearchByNameAndBySettingTextNarrowsTheMainView()
        {
            ExtensionMasterControl panel = Load("GPO Manager");
            // DataTable column lookup falls back to a case-insensitive match, so "GPO Name" also
            // finds a "Gpo Name" column.
            Assert.Contains(((DataTable)panel.grdMasterGpoControl.DataSource).Rows.Cast<DataRow>(), r => r["GPO Name"].ToString() == "IT Security");

            // Search type 0 matches by name, so lower-case "sales" finds "Sales Policy"; type 1
            // searches the settings text.
            Assert.Equal(new[] { "Sales Policy" }, Search(panel, 0, "sales"));
            Assert.Equal(new[] { "IT Security" }, Search(panel, 1, "MinimumPasswordLength"));
            // A view name that is not known still ends enabled, so Load returns without waiting
            // out its full 60 seconds.
            Assert.True(Load("No Such View").Enabled);
        }

        [Fact]
        public void MainViewShownFillsTheSelectedGposDetailsOnTheUiThread()
        {
            // Mono logs a control touched from the worker only when it checks cross-thread calls.
            string log = AppConstants.tortatiaDirPath + "\\ErrorLog.txt";
            // Records the log length before the test, so that only text appended during the test
            // is checked.
            int logged = File.Exists(log) ? File.ReadAllText(log).Length : 0;
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                ExtensionMasterControl panel = Load("GPO Manager", true);
                // The label showing the selected grid id shows the details were filled in.
                Assert.Equal(panel.MasterGridSelectedID, Field<Label>(panel, "lblUniqueId").Text);
                Assert.DoesNotContain("Cross-thread", File.Exists(log) ? File.ReadAllText(log).Substring(logged) : "");
            }
            finally
            {
                // The flag is static, so it is turned off again for the other tests.
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        [Fact]
        public void CloakedRowGivesAdminsUnCloakAndKeepsViewForUsers()
        {
            DataTable grid = Table_Schemas.getShowAllGPO_Schema();
            // Values follow the schema's column order: id, name, then three status columns.
            DataRow row = grid.Rows.Add(Id("Sales Policy"), "Sales Policy", "Available", "No", "YES");
            // Returns the menu's item texts for a row, with the admin flag as the only value that
            // changes.
            Func<bool, string[]> menu = admin => CustomContextMenu.customContextMenuMain(row, admin, true).Select(m => m.ItemText).ToArray();

            Assert.Contains("UnCloak", menu(true));
            // DoesNotContain on an array compares whole items, so "UnCloak" does not count as
            // "Cloak".
            Assert.DoesNotContain("Cloak", menu(true));
            Assert.Contains("View", menu(false));
            Assert.DoesNotContain("UnCloak", menu(false));
        }

        // The panel as the console shows it (its windows made when shown), once its background load has ended.
        internal static ExtensionMasterControl Load(string view, bool shown = false)
        {
            ExtensionMasterControl panel = new ExtensionMasterControl(view);
            // CreateControl makes the window handles as if the panel were shown.
            if (shown)
                panel.CreateControl();
            // Waits at most 1200 times 50 ms, about 60 seconds; DoEvents handles messages posted
            // to this thread, so the end of the background load can run and enable the panel.
            for (int wait = 0; wait < 1200 && !panel.Enabled; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return panel;
        }

        private string[] Search(ExtensionMasterControl panel, int searchType, string text)
        {
            Field<ComboBox>(panel, "cBoxSearch").SelectedIndex = searchType;
            Field<TextBox>(panel, "txtMainSearch").Text = text;
            // Calls the private click handler directly with a null sender, as a click on the
            // search button would.
            typeof(ExtensionMasterControl).GetMethod("btnSearch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });
            return ((DataTable)panel.grdMasterGpoControl.DataSource).Rows.Cast<DataRow>().Select(r => r["GPO Name"].ToString()).ToArray();
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name; GetField returns null for an unknown name,
            // and GetValue then throws, failing the test.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }
}
