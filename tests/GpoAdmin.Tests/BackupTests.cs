/*
 * Each test drives the application's backup, restore, import, report and schedule code against a
 * live domain controller, then checks the result in the directory, in SYSVOL or in files under a
 * per-test temp folder. The constructor points the schedule settings file, the audit log path and
 * the domain's backup path into that folder. Dispose puts the saved static paths back, deletes the
 * test's GPO and OU if they were made, and removes the folder. The helpers build a GPO with a
 * known password-length value, link it to a new OU and take a backup whose ID the restore and
 * import tests use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Text;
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
    // Backup, restore, import, reports and backup schedules against the Samba DC, on a GPO and an OU
    // of the test's own (removed afterwards) and the seed read only.
    public class BackupTests : IDisposable
    {
        /// <summary>
        /// Unique per instance, and xUnit creates a new instance for each test, so no two tests
        /// share a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the static paths as
        /// they were before the constructor redirects them; Dispose restores them from here.
        /// </summary>
        private readonly string schedules = AppConstants.localSettingsXml2, auditLog = WFConfiguration.AuditLogPath;
        private readonly AD_Domain domain;
        /// <summary>
        /// The random suffix keeps the GPO and OU names of different runs apart; bkp is assigned
        /// once, in the constructor.
        /// </summary>
        private readonly string name = "BackupTest " + Guid.NewGuid().ToString("N").Substring(0, 8), bkp;
        /// <summary>
        /// Both stay null until a test creates the GPO or OU, and Dispose uses that to decide what
        /// to remove.
        /// </summary>
        private string gpoId, ou;

        public BackupTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            // The chained assignment makes the domain's backup path and the bkp field the same
            // folder, which the schedule test later expects in the stored Path column.
            bkp = domain.BackupPath = Directory.CreateDirectory(Path.Combine(folder, "bkp")).FullName;
            AppConstants.localSettingsXml2 = Path.Combine(folder, "GPO_APP_SETTINGS_LOCAL.xml");
            WFConfiguration.AuditLogPath = Path.Combine(folder, "audit");
            // Dispose undoes this through ResetBaseData on another BaseForm instance.
            new BaseForm().AdDomain = domain;
        }

        public void Dispose()
        {
            // Deletes only while the id still resolves to this test's own name, so a GPO that a
            // test already deleted is left alone; a null id is passed as an empty string so the
            // lookup can still run.
            if (GpoADDL.getGpoNameById(domain, gpoId ?? "") == name)
                GpoADDL.deleteGPO(domain, gpoId);
            // DeleteTree removes the OU together with anything under it; the link lives in the
            // OU's own gPLink attribute, so it goes with the OU.
            if (ou != null)
                new DirectoryEntry("LDAP://dc1/" + ou, domain.UserName, domain.Password).DeleteTree();
            AppConstants.localSettingsXml2 = schedules;
            WFConfiguration.AuditLogPath = auditLog;
            new BaseForm().ResetBaseData();
            Directory.Delete(folder, true);
        }

        // The test's GPO with a password-length setting in its SYSVOL folder, linked to the test's OU.
        private void LinkedGpoWithSetting(string value)
        {
            gpoId = GpoADDL.createGPO(domain, name);
            // The id must start with "{" before the setting and the link are made with it.
            Assert.StartsWith("{", gpoId);
            SetPasswordLength(value);
            NewOu(false);
            // LinkGPOs returns an empty string when the link succeeded, as this assertion
            // requires.
            Assert.Equal("", GpoADDL.LinkGPOs(domain, new List<string> { ou }, gpoId));
        }

        /// <summary>
        /// Creates an OU named after the test directly under the domain root and records its DN for
        /// Linked and Dispose; when blocked is true, gPOptions set to 1 makes the OU block
        /// inheritance.
        /// </summary>
        private void NewOu(bool blocked)
        {
            DirectoryEntry entry = new DirectoryEntry("LDAP://dc1/DC=corp,DC=test", domain.UserName, domain.Password).Children.Add("OU=" + name, "organizationalUnit");
            if (blocked)
                entry.Properties["gPOptions"].Value = "1";
            // Nothing reaches the directory until CommitChanges; ou is set only after it, so
            // Dispose never tries to remove an OU that was not created.
            entry.CommitChanges();
            ou = "OU=" + name + ",DC=corp,DC=test";
        }

        /// <summary>
        /// Writes the security template straight into the GPO's SYSVOL folder as UTF-16 with the
        /// [Unicode] header. Each call replaces the whole file, so SetPasswordLength("13") and then
        /// ("5") leaves only "MinimumPasswordLength = 5" under [System Access].
        /// </summary>
        private void SetPasswordLength(string value)
        {
            string dir = "/corp.test/SysVol/corp.test/Policies/" + gpoId + "/Machine/Microsoft/Windows NT/SecEdit";
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "/GptTmpl.inf", "[Unicode]\r\nUnicode=yes\r\n[System Access]\r\nMinimumPasswordLength = " + value + "\r\n[Version]\r\nsignature=\"$CHICAGO$\"\r\nRevision=1\r\n", Encoding.Unicode);
        }

        private bool Linked()
        {
            // Both sides are upper-cased, so the match does not depend on the letter case in which
            // gPLink stores the id.
            return DalTests.GPLink(domain, ou).ToUpper().Contains(gpoId.ToUpper());
        }

        /// <summary>
        /// Backs up the GPO into bkp and returns the ID of the first backup listed for it. Each
        /// test takes only one backup, and that ID names the backup's folder under bkp, as the
        /// import test relies on.
        /// </summary>
        private string Backup()
        {
            Assert.Equal("SUCCESS", GpoADDL.backupGPO(domain, gpoId, bkp, "test backup"));
            return GPO_LOCAL_MOD.ImportBackupGPO(domain, gpoId, bkp).Rows[0]["ID"].ToString();
        }

        [Fact]
        public void RestoreBringsBackChangedSettingsAndLinks()
        {
            // The backup holds 13 and the link; afterwards both the setting (set to 5) and the
            // link are changed, so the restore has to bring back both.
            LinkedGpoWithSetting("13");
            string backupId = Backup();
            SetPasswordLength("5");
            GpoADDL.UNLinkGPOs(domain, new List<string> { ou }, gpoId);
            Assert.False(Linked());

            Assert.Equal("Successfully Restored", GpoADDL.RestoreBackupGPO(backupId, domain, bkp));

            // The report separates a setting's name and value with a tab; replacing it with " = "
            // lets the check use the same form as the template line.
            Assert.Contains("MinimumPasswordLength = 13", Report.PlainText(GPO_AD.ViewGPOReport(domain, gpoId)).Replace("\t", " = "));
            Assert.True(Linked());
        }

        [Fact]
        public void DeletedGpoIsRestoredFromTheDeletedView()
        {
            LinkedGpoWithSetting("11");
            // After deletion the id no longer resolves, so the GPO can only come back through the
            // deleted view.
            Assert.Equal("GPO Deleted Successfully", GpoADDL.deleteGPO(domain, gpoId));
            Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, gpoId));
            CommonFormBehaviour.objAdDomain = domain;
            // These statics are set before the delete view loads its data.
            CommonFormBehaviour.dtAllGpos = null;
            // Single fails the test if the deleted GPO appears zero times or more than once; ids
            // are compared upper-cased.
            DataRow deleted = new DeleteFormBehaviour().GetFormData().Rows.Cast<DataRow>().Single(r => r["GPO_ID"].ToString().ToUpper() == gpoId.ToUpper());

            AppConstants.LOADING loading;
            // The restore takes the same context-menu path the deleted view uses, as a workflow
            // admin; the returned loading state is not checked.
            string result = ContextMenuActionHandler.PerformAction(AppConstants.ContextMenuItemAction.Restore, new ContextMenuItemActionParameter { FormType = AppConstants.FormType.DeleteForm, isWfAdmin = true, Domain = domain }, deleted, out loading);

            Assert.Equal("Successfully Restored", result);
            Assert.Equal(name, GpoADDL.getGpoNameById(domain, gpoId));
            Assert.Contains("MinimumPasswordLength", GPO_AD.ViewGPOReport(domain, gpoId));
            Assert.True(Linked());
        }

        [Fact]
        public void ImportOfABackupWithoutLinksKeepsTheLinksAndAFailureIsNoSuccess()
        {
            LinkedGpoWithSetting("12");
            string backupId = Backup();
            // Removing OULinks.xml leaves a backup with settings but no link list; the import must
            // still restore 12 and keep the existing link.
            File.Delete(Path.Combine(bkp, backupId, "OULinks.xml"));
            SetPasswordLength("3");

            Assert.Equal("Successfully Restored", GpoADDL.ImportGpoSettings(gpoId, backupId, domain, bkp));
            Assert.Contains("MinimumPasswordLength = 12", Report.PlainText(GPO_AD.ViewGPOReport(domain, gpoId)).Replace("\t", " = "));
            Assert.True(Linked());

            // An id with no backup behind it must give some result other than success and must
            // leave the link in place.
            Assert.NotEqual("Successfully Restored", GpoADDL.ImportGpoSettings(gpoId, "{0BADBAD0-0000-0000-0000-000000000000}", domain, bkp));
            Assert.True(Linked());
        }

        [Fact]
        public void AuditVersionKeepsItsLinksInTheGposVersionFolderOnly()
        {
            LinkedGpoWithSetting("9");

            new Audit().IntelligentBackupAgent(domain, gpoId, name, null, "first", domain.UserName);

            // Assert.Single fails unless there is exactly one version folder under the GPO's
            // folder in the global path.
            string version = Assert.Single(Directory.GetDirectories(domain.GlobalPath + "\\" + gpoId));
            Assert.True(File.Exists(Path.Combine(version, "OULinks.xml")));
            // The only directory in the global path whose name starts with "{" must be the GPO's
            // own, so the link file is kept nowhere but inside the version folder.
            Assert.Equal(new[] { gpoId }, Directory.GetDirectories(domain.GlobalPath, "{*").Select(Path.GetFileName));
        }

        [Fact]
        public void TemplateEditedWithoutChangeKeepsItsVersion()
        {
            // No GPO is needed; empty selection items are enough to open the templates form.
            Form_Templates form = new Form_Templates(new MasterGridSelectedItems("", "", "", "", null));
            Assert.Equal("Template Saved", form.NewTemplate(name));
            DataRow template = form.dtTemplates.Rows.Cast<DataRow>().Single();
            string id = template["ID"].ToString();

            // Saving the template without any change must not create a new row or change its ID.
            Assert.Equal("Template Saved", form.EditTemplate(template));

            Assert.Equal(id, form.dtTemplates.Rows.Cast<DataRow>().Single()["ID"]);
        }

        [Fact]
        public void ReportDownloadWritesXmlAndHtml()
        {
            gpoId = GpoADDL.createGPO(domain, name);

            // HTML is requested, yet both an XML and an HTML file are expected in the reports
            // folder under folder, each named after the GPO.
            Assert.Equal("Report Successfully Saved", GpoADDL.downloadGPOReport(domain, gpoId, folder, AppConstants.FileType.HTML));

            string reports = folder + AppConstants.ReportsFolderName;
            // The first element whose local name is Name, whatever its namespace, must hold the
            // GPO's name.
            Assert.Equal(name, System.Xml.Linq.XDocument.Load(Path.Combine(reports, name + ".xml")).Descendants().First(e => e.Name.LocalName == "Name").Value);
            Assert.Contains("<html", File.ReadAllText(Path.Combine(reports, name + ".html")), StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void BackupScheduleIsWrittenAndDeleted()
        {
            gpoId = GpoADDL.createGPO(domain, name);
            Form_Backup form = new Form_Backup(new MasterGridSelectedItems(gpoId, "", "", name, null));
            // These set the form's controls the way a user would before Backup reads them.
            form.rdnScheduleBkp.Checked = true;
            form.cmbFrequency.SelectedItem = "Weekly";
            form.txtComments.Text = "weekly backup";
            bool done;

            Assert.Equal("Scheduled Successfully", form.Backup(out done));
            // The schedule goes to the redirected settings file, which holds only this test's row,
            // so Single can demand exactly one.
            DataRow row = XmlHelper.ReadXml(AppConstants.localSettingsXml2, Table_Schemas.GPO_APP_SETTINGS_LOCAL()).Rows.Cast<DataRow>().Single();
            // Path must equal bkp because the constructor made that folder the domain's backup
            // path.
            Assert.Equal(new[] { gpoId, name, bkp, "Weekly", "weekly backup" }, new[] { row["GPO_ID"], row["Gpo Name"], row["Path"], row["Frequency"], row["Comments"] });

            AppConstants.LOADING loading;
            // Deletion is given the row just read back from the file, and afterwards the file must
            // hold no rows.
            ContextMenuActionHandler.PerformAction(AppConstants.ContextMenuItemAction.DeleteSchedule, new ContextMenuItemActionParameter { FormType = AppConstants.FormType.ScheduledBackups, Domain = domain }, row, out loading);

            Assert.Empty(XmlHelper.ReadXml(AppConstants.localSettingsXml2, Table_Schemas.GPO_APP_SETTINGS_LOCAL()).Rows);
        }

        [Fact]
        public void BlockedInheritanceReportListsTheOu()
        {
            NewOu(true);
            // The columns are named beforehand; the report method fills this table and returns it.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "Distinguished Name", "Path", "Inheritance Blocked", "When Created", "When Changed" })
                dt.Columns.Add(c);

            dt = AdObjectsDL.getGPOBlockedInheritanceOU(domain, dt);

            // Other OUs may also block inheritance; only the test's own row is picked, and it must
            // read "Yes".
            Assert.Equal("Yes", dt.Rows.Cast<DataRow>().Single(r => r["Distinguished Name"].ToString() == ou)["Inheritance Blocked"]);
        }

        [Theory]
        [InlineData("OU", "Sales Policy")]
        [InlineData("All", "Disabled Settings Policy")]
        [InlineData("Unlinked", "Unlinked Policy")]
        [InlineData("(&(objectClass=groupPolicyContainer)(flags=3))", "Disabled Settings Policy")]
        [InlineData("(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=1)))", "Disabled Settings Policy")]
        [InlineData("(&(objectClass=groupPolicyContainer)(|(flags=3)(flags=2)))", "Disabled Settings Policy")]
        public void ReportsMenuReportListsTheSeededGpo(string report, string gpo)
        {
            // Report names and LDAP filters share one parameter; a value starting with "(" is a
            // filter, and those reports also get a Settings column.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "GPO_ID", "Gpo Name", "Created On", "Last Modified On", "Path" })
                dt.Columns.Add(c);
            if (report.StartsWith("("))
                dt.Columns.Add("Settings");
            // "OU", "All" and "Unlinked" each select their own query; any other value is passed to
            // the settings-flag query as a filter.
            dt = report == "OU" ? AdObjectsDL.getOULinkedGPO(domain, dt) : report == "All" ? AdObjectsDL.getAllLinkedGPO(domain, dt)
                : report == "Unlinked" ? AdObjectsDL.getUnlinkedGPO(domain, dt, true, Table_Schemas.GPO_CLOAK_SETTINGS())
                : AdObjectsDL.getGPOBySettingFlags(domain, dt, report);
            FormReportDomainLinkedGPO form = new FormReportDomainLinkedGPO { dtDomainLinkedGpo = dt };

            // BindReport sets the record-count label that is checked below.
            form.BindReport();

            List<string> names = dt.Rows.Cast<DataRow>().Select(r => r["Gpo Name"].ToString()).ToList();
            Assert.Contains(gpo, names);
            // IT Security must appear in the OU and All reports and in none of the others.
            Assert.Equal(report == "OU" || report == "All", names.Contains("IT Security"));
            Assert.Equal("No. of Records : " + dt.Rows.Count, form.lblCount.Text);
        }
    }
}
