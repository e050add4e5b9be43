/*
 * Runs each context-menu action on real GPOs made for the test and checks the outcome in three
 * places: the message the handler returns, the directory through GpoADDL and GPO_AD, and the
 * settings files under the domain's global path. The constructor gives every test instance its own
 * temporary folder, builds the domain settings from it and points the static audit log path into
 * it. NewGpo and CheckOut record the names of the GPOs they make, and Dispose looks each name up
 * again to delete it. Dispose also clears the static paste option and BaseForm data, so a Copy or
 * a template form in one test cannot reach the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
    // The GPO actions of the main panel through ContextMenuActionHandler (and OpenCustomForms for
    // the check-out) against the Samba DC, with a repository folder of their own. Each test removes
    // the GPOs it creates.
    public class ActionsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder, domain
        /// settings and created list; the 32-digit GUID keeps folders of different runs apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;
        private readonly List<string> created = new List<string>();

        public ActionsTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            // This is a static setting, so it is set again for every test to keep audit entries
            // inside this test's folder, which Dispose deletes.
            WFConfiguration.AuditLogPath = folder + "\\audit";
        }

        public void Dispose()
        {
            // Names are stored rather than ids because pasted copies are known to the test only by
            // name. A name whose lookup gives an empty id is skipped, such as a GPO already
            // removed by check-in, undo or delete.
            foreach (string name in created)
            {
                string id = GpoADDL.getGpoIdByName(domain, name);
                if (id != "")
                    GpoADDL.deleteGPO(domain, id);
            }
            // MainFormBehaviour.pasteOption and BaseForm's data are cleared so that a Copy or a
            // set AdDomain from this test does not carry over to the next one.
            MainFormBehaviour.pasteOption = "";
            new BaseForm().ResetBaseData();
            // The delete is recursive, so the audit log and anything else written under the folder
            // go too.
            Directory.Delete(folder, true);
        }

        private DataRow NewGpo(string prefix)
        {
            // A random suffix keeps names unique on the DC. For example, the prefix "Actions Undo"
            // gives a name like "Actions Undo 3f9a0c1e", which uses the first 8 of the GUID's 32
            // hex digits.
            string name = prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The name is recorded before createGPO runs, so Dispose still removes the GPO if any
            // assertion after this point fails.
            created.Add(name);
            string id = GpoADDL.createGPO(domain, name);
            // createGPO returns the new GPO's id in braces; anything else fails the test here,
            // before any action runs.
            Assert.StartsWith("{", id);
            DataTable grid = Table_Schemas.getShowAllGPO_Schema();
            // The row lives in a fresh table of the main grid's schema and is filled by position:
            // id, name, Available status, two "No" flags, two timestamps and an empty last column.
            // The order must therefore follow that schema.
            return grid.Rows.Add(id, name, AppConstants.GPO_Checked_Status.Available.ToString(), "No", "No", DateTime.Now, DateTime.Now, "");
        }

        private string Perform(AppConstants.ContextMenuItemAction action, DataRow row, AD_Domain dom = null)
        {
            // The loading state the handler reports is ignored. The tests check only the returned
            // message, which is empty after a successful action and otherwise carries a refusal
            // text such as "Checked Out By Administrator".
            AppConstants.LOADING loading;
            return ContextMenuActionHandler.PerformAction(action, new ContextMenuItemActionParameter { Domain = dom ?? domain, FormType = AppConstants.FormType.MainForm, isWfAdmin = true }, row, out loading);
        }

        private DataRow Status(DataRow row)
        {
            // Each call reads the GPO_STATUS_SETTINGS table of the global settings file again and
            // picks this GPO's row; Single fails the test unless exactly one row matches.
            return XmlHelper.ReadXml(domain.GlobalPath + AppConstants.gpoAppsettingsGlobal, Table_Schemas.GPO_APP_SETTINGS("1")).Tables["GPO_STATUS_SETTINGS"].Select("GPO_ID='" + row["GPO_ID"] + "'").Single();
        }

        private string CheckOut(DataRow row)
        {
            // For a check-out the handler only answers CUSTOMACTION. The copy is made by
            // OpenCustomForms.customFormAction, which is called directly here with the same
            // parameters and a null argument.
            Assert.Equal("CUSTOMACTION", Perform(AppConstants.ContextMenuItemAction.CheckOut, row));
            AppConstants.LOADING loading = AppConstants.LOADING.None;
            OpenCustomForms.customFormAction(AppConstants.ContextMenuItemAction.CheckOut, row, new ContextMenuItemActionParameter { Domain = domain, FormType = AppConstants.FormType.MainForm, isWfAdmin = true }, null, ref loading);
            // The copy's name is the GPO's name, "_", Copy_of_ and the original id. It is recorded
            // so that Dispose removes the copy if the test ends before a check-in or undo drops
            // it.
            created.Add(row["Gpo Name"] + "_" + AppConstants.commons.Copy_of_ + row["GPO_ID"]);
            Assert.Equal(AppConstants.GPO_Checked_Status.CheckedOut.ToString(), Status(row)["Status"]);
            return Status(row)["CopyGUID"].ToString();
        }

        [Fact]
        public void CheckOutCheckInAndUndoAreRefusedToASecondUserAndCheckInPutsTheCopysSettingsIntoTheGpo()
        {
            DataRow row = NewGpo("Actions CheckIn");
            string copyId = CheckOut(row);
            Assert.Equal(row["Gpo Name"] + "_" + AppConstants.commons.Copy_of_ + row["GPO_ID"], GpoADDL.getGpoNameById(domain, copyId));
            // This second domain object is built the same way over the same folder and differs
            // only in its user name, so it sees the same check-out record.
            AD_Domain other = SettingsTests.Domain(folder);
            other.UserName = "requestor1";
            // Each of the three actions is refused with the owner's name. The checks after the
            // loop show that the refusals left both the status record and the copy unchanged.
            foreach (AppConstants.ContextMenuItemAction action in new[] { AppConstants.ContextMenuItemAction.CheckOut, AppConstants.ContextMenuItemAction.CheckIn, AppConstants.ContextMenuItemAction.Undo })
                Assert.Equal("Checked Out By Administrator", Perform(action, row, other));
            Assert.Equal(copyId, Status(row)["CopyGUID"]);
            Assert.Equal(row["Gpo Name"] + "_" + AppConstants.commons.Copy_of_ + row["GPO_ID"], GpoADDL.getGpoNameById(domain, copyId));

            // The copy's policy folder is written at an absolute SYSVOL path, so the test depends
            // on corp.test's SYSVOL being reachable there. The security template gives check-in a
            // setting to carry over into the original GPO.
            string secEdit = "/corp.test/SysVol/corp.test/Policies/" + copyId + "/Machine/Microsoft/Windows NT/SecEdit";
            Directory.CreateDirectory(secEdit);
            File.WriteAllText(secEdit + "/GptTmpl.inf", "[System Access]\r\nMinimumPasswordLength = 13\r\n");
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.CheckIn, row));

            // After check-in the original GPO's report shows the copy's setting, the copy is gone
            // and the GPO is Available again.
            Assert.Contains("MinimumPasswordLength", GPO_AD.ViewGPOReport(domain, row["GPO_ID"].ToString()));
            Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, copyId));
            Assert.Equal(AppConstants.GPO_Checked_Status.Available.ToString(), Status(row)["Status"]);
        }

        [Fact]
        public void UndoDropsTheCheckedOutCopy()
        {
            DataRow row = NewGpo("Actions Undo");
            string copyId = CheckOut(row);

            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Undo, row));

            Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, copyId));
            Assert.Equal(AppConstants.GPO_Checked_Status.Available.ToString(), Status(row)["Status"]);
        }

        [Fact]
        public void CloakHidesTheGpoFromOtherUsersUntilUnCloaked()
        {
            DataRow row = NewGpo("Actions Cloak");
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Cloak, row));
            // Rows[0] is taken as this GPO's cloak entry, so the cloak file must hold no other
            // record.
            DataRow cloak = XmlHelper.ReadXml(domain.GlobalPath + AppConstants.gpoCloakSettingsGlobal).Tables[0].Rows[0];
            Assert.Equal("CLOAK", cloak["Cloaked"]);
            Assert.Equal("Administrator", cloak["CloakedBy"]);
            // While the GPO is cloaked, the listing for this domain has no row with its id; after
            // UnCloak it has one again.
            Assert.DoesNotContain(GPO_AD.getAllGPO(domain, domain.GlobalPath, false).Rows.Cast<DataRow>(), r => r["GPO_ID"].Equals(row["GPO_ID"]));

            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.UnCloak, row));
            Assert.Contains(GPO_AD.getAllGPO(domain, domain.GlobalPath, false).Rows.Cast<DataRow>(), r => r["GPO_ID"].Equals(row["GPO_ID"]));
        }

        [Fact]
        public void DisableAndEnableSetTheGpoStatus()
        {
            DataRow row = NewGpo("Actions Status");
            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Disable, row));
            Assert.False(GpoADDL.getGPOStatus(domain, row["GPO_ID"].ToString()));

            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Enable, row));
            Assert.True(GpoADDL.getGPOStatus(domain, row["GPO_ID"].ToString()));
        }

        [Fact]
        public void PasteCreatesACopyOfTheCopiedGpo()
        {
            DataRow row = NewGpo("Actions Copy");
            // The pasted copy is named "Copy of " plus the original name. It is recorded before
            // pasting so that Dispose removes it.
            created.Add("Copy of " + row["Gpo Name"]);
            // Copy's own message is not checked; only what Paste then does is.
            Perform(AppConstants.ContextMenuItemAction.Copy, row);

            Assert.Equal("", Perform(AppConstants.ContextMenuItemAction.Paste, row));

            string copyId = GpoADDL.getGpoIdByName(domain, "Copy of " + row["Gpo Name"]);
            Assert.StartsWith("{", copyId);
            Assert.NotEqual(row["GPO_ID"].ToString(), copyId);
            // A second paste would produce the same name, so the handler refuses it.
            Assert.Equal("GPO Name Already Exists", Perform(AppConstants.ContextMenuItemAction.Paste, row));
        }

        [Fact]
        public void DeleteOfSeveralRowsBacksUpEachGpoInDel()
        {
            // Both rows use the same prefix; their random suffixes keep the names apart.
            List<DataRow> rows = new List<DataRow> { NewGpo("Actions Delete"), NewGpo("Actions Delete") };

            Assert.Equal("GPO Deleted Successfully", ContextMenuActionHandler.DeleteRows(domain, rows, true));

            // The backups kept in the del store location are read back. Each deleted GPO must
            // appear there exactly once, described as Deleted, and must also be gone from the
            // directory.
            DataTable deleted = GPO_LOCAL_MOD.ImportBackupGPO(domain, "", domain.GlobalPath + AppConstants.delStoreLocPath);
            foreach (DataRow row in rows)
            {
                Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, row["GPO_ID"].ToString()));
                Assert.Equal("Deleted", deleted.Select("[GPO ID]='" + row["GPO_ID"] + "'").Single()["Description"]);
            }
        }

        [Fact]
        public void NewTemplateIsKeptAsATemplateAndItsWorkingGpoRemoved()
        {
            // Form_Templates receives no domain of its own. The domain is set through BaseForm
            // before the form is made, and Dispose calls ResetBaseData afterwards.
            new BaseForm().AdDomain = domain;
            string name = "Actions Template " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The name is recorded even though a working GPO is not expected to remain, so one
            // left behind by a failing NewTemplate is still deleted.
            created.Add(name);
            Form_Templates form = new Form_Templates(new MasterGridSelectedItems("", "", "", "", null));

            Assert.Equal("Template Saved", form.NewTemplate(name));

            Assert.Equal(name, form.dtTemplates.Rows.Cast<DataRow>().Single()["Gpo Name"]);
            Assert.Equal("", GpoADDL.getGpoIdByName(domain, name));
        }

        [Fact]
        public void OrphanedPolicyFolderIsListedAndDeleted()
        {
            // This is a braced upper-case GUID with no GPO behind it in the directory; only its
            // policy folder will exist.
            string id = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            string orphan = "/corp.test/SysVol/corp.test/Policies/" + id;
            // Creating the Machine subfolder also creates the policy folder. With no directory
            // object behind it, the test expects the folder to be listed as orphaned.
            Directory.CreateDirectory(orphan + "/Machine");
            try
            {
                // getOrphanedGPOS is given an empty table with ID and PATH columns, and its result
                // is filtered by this id; Single requires the folder to be listed exactly once.
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("PATH");
                DataRow row = GpoADDL.getOrphanedGPOS(domain, dt).Select("ID='" + id + "'").Single();

                Assert.Equal("Deleted Successfully", GpoADDL.deleteOrphanedGPOS(row["PATH"].ToString()));
                Assert.False(Directory.Exists(orphan));
            }
            finally
            {
                // The folder is removed here only when the test stopped before deleteOrphanedGPOS
                // removed it.
                if (Directory.Exists(orphan))
                    Directory.Delete(orphan, true);
            }
        }
    }
}
