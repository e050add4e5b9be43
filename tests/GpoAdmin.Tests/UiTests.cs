/*
 * Exercises the main panel's context-menu actions through ContextMenuActionHandler, using a domain
 * built in memory with only a user name and a temp repository folder. Lock writes a LOCK row
 * naming the user to the repository's settings file and adds an entry to that day's audit log
 * under the folder. Unlock, issued from the lock view, turns the same row to UNLOCK. Edit returns
 * CUSTOMACTION instead of acting.
 */
using System;
using System.Data;
using System.IO;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI;
using Xunit;

namespace GpoAdmin.Tests
{
    // The main panel's actions through ContextMenuActionHandler, against a repository folder of
    // their own.
    public class UiTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// No settings file is read; only UserName is set here and GlobalPath is set in the
        /// constructor, and LockedBy is expected to come from UserName.
        /// </summary>
        private readonly AD_Domain domain = new AD_Domain { UserName = "Administrator" };

        public UiTests()
        {
            domain.GlobalPath = folder;
            Directory.CreateDirectory(domain.GlobalPath);
            // AuditLogPath is static; pointing it inside the folder means Dispose removes the
            // audit file with it.
            WFConfiguration.AuditLogPath = folder + "\\audit";
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Perform(AppConstants.ContextMenuItemAction action, AppConstants.FormType view, DataRow row, out AppConstants.LOADING loading)
        {
            // Every call uses the test's domain with isWfAdmin set; only the action, the view and
            // the row change.
            ContextMenuItemActionParameter parameter = new ContextMenuItemActionParameter { Domain = domain, FormType = view, isWfAdmin = true };
            return ContextMenuActionHandler.PerformAction(action, parameter, row, out loading);
        }

        [Fact]
        public void LockAndUnlockAreWrittenToTheRepositoryWithAnAuditRow()
        {
            DataTable grid = new DataTable();
            grid.Columns.Add("GPO_ID");
            grid.Columns.Add("Gpo Name");
            DataRow row = grid.Rows.Add("{6AC1786C-016F-11D2-945F-00C04FB984F9}", "Default Domain Controllers Policy");
            AppConstants.LOADING loading;

            // An empty result with Partial loading is what the test expects for a lock from the
            // main view.
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Lock, AppConstants.FormType.MainForm, row, out loading));
            Assert.Equal(AppConstants.LOADING.Partial, loading);
            DataRow locked = XmlHelper.ReadXml(domain.GlobalPath + AppConstants.gpoAppsettingsGlobal).Tables["GPO_LOCK_SETTINGS"].Rows[0];
            Assert.Equal("LOCK", locked["Locked"]);
            Assert.Equal("Administrator", locked["LockedBy"]);
            // The audit file is named after today as two-digit day, abbreviated month and
            // four-digit year.
            string audit = File.ReadAllText(WFConfiguration.AuditLogPath + AppConstants.wfAuditingGlobalPath + DateTime.Now.ToString("dd MMM yyyy") + ".xml");
            Assert.Contains("Locked Policy", audit);

            // Unlock is sent from the lock view, and its returned text is not checked.
            Perform(AppConstants.ContextMenuItemAction.Unlock, AppConstants.FormType.LockForm, row, out loading);
            Assert.Equal("UNLOCK", XmlHelper.ReadXml(domain.GlobalPath + AppConstants.gpoAppsettingsGlobal).Tables["GPO_LOCK_SETTINGS"].Rows[0]["Locked"]);
            Assert.Equal("CUSTOMACTION", Perform(AppConstants.ContextMenuItemAction.Edit, AppConstants.FormType.MainForm, row, out loading));
        }
    }
}
