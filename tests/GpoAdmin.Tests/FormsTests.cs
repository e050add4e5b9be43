/*
 * Exercises the GPO dialogs through their own methods against a test domain, never showing a
 * message box. The constructor gives each test a temp folder with backup and audit paths under it
 * and publishes the domain through BaseForm. NewGpo creates a uniquely named GPO and records its
 * id in gpoId; tests that create the GPO through a dialog instead look the id up by name
 * afterwards, so in either case Dispose can delete it before resetting base data and removing the
 * folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // The small dialogs' jobs against the Samba DC through each form's own code (never reaching a
    // message box). Each test works on a GPO and folders of its own and removes them.
    public class FormsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;
        /// <summary>
        /// The random suffix keeps the GPO name unique, so a GPO of that name left behind elsewhere
        /// does not clash with this run.
        /// </summary>
        private readonly string gpoName = "FormsTest " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private string gpoId;

        public FormsTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            // Backup and audit paths point into the temp folder; only the backup folder is created
            // up front.
            domain.BackupPath = Path.Combine(folder, "bkp");
            domain.AuditPath = Path.Combine(folder, "audit");
            Directory.CreateDirectory(domain.BackupPath);
            new BaseForm().AdDomain = domain;
        }

        public void Dispose()
        {
            // gpoId stays null when no step created a GPO, and then nothing is deleted.
            if (!string.IsNullOrEmpty(gpoId))
                GpoADDL.deleteGPO(domain, gpoId);
            new BaseForm().ResetBaseData();
            Directory.Delete(folder, true);
        }

        private MasterGridSelectedItems NewGpo()
        {
            // createGPO returns the new id in braces; the assertion stops the test early if
            // creation failed.
            gpoId = GpoADDL.createGPO(domain, gpoName);
            Assert.StartsWith("{", gpoId);
            DataTable all = Table_Schemas.getShowAllGPO_Schema();
            // The all-GPOs table holds the new GPO as its only row, with status Enabled;
            // Form_Rename checks new names against it.
            all.Rows.Add(gpoId, gpoName, "Enabled", "NO", "NO", DateTime.Now, DateTime.Now, "");
            return new MasterGridSelectedItems(gpoId, "", "", gpoName, all);
        }

        [Fact]
        public void RenameChangesTheGpoName()
        {
            MasterGridSelectedItems gpo = NewGpo();
            Form_Rename form = new Form_Rename(gpo, gpo.ALLGPOS);

            // The duplicate check ignores case, so the same name in upper case is refused with a
            // message.
            Assert.Equal("GPO Name Already Exists", form.RenameGpo(gpoName.ToUpper()));
            // After a real rename Edited is set and the directory reports the new name for the id.
            form.RenameGpo(gpoName + " renamed");

            Assert.True(form.Edited);
            Assert.Equal(gpoName + " renamed", GpoADDL.getGpoNameById(domain, gpoId));
        }

        [Fact]
        public void CommentIsSavedAndShownAgain()
        {
            MasterGridSelectedItems gpo = NewGpo();
            // SaveComments stores the text on the GPO, so a second dialog for the same GPO loads
            // it into its box.
            Assert.Equal("Successfully Saved", new FormGpoComments(gpo).SaveComments("owned by the forms test"));

            Assert.Equal("owned by the forms test", new FormGpoComments(gpo).txtComments.Text);
        }

        [Fact]
        public void BackupWritesABackupWithTheComment()
        {
            Form_Backup form = new Form_Backup(NewGpo());
            form.txtComments.Text = "before change";
            bool done;

            // Backup reports success through its out parameter; the backup read from the domain's
            // backup folder must be the only one and carry the dialog's comment as its
            // description.
            form.Backup(out done);

            Assert.True(done);
            DataTable backups = GPO_LOCAL_MOD.ImportBackupGPO(domain, gpoId, domain.BackupPath);
            Assert.Equal("before change", backups.Rows.Cast<DataRow>().Single()["Description"]);
        }

        [Fact]
        public void PropertiesStatusDisablesTheGpo()
        {
            Form_Properties form = new Form_Properties(NewGpo());
            // A new GPO opens as Enabled; saving the index of "All Settings disabled" from the
            // status list makes getGPOStatus return false.
            Assert.Equal("Enabled", form.cmbStatus.Text);

            form.SaveStatus(AppConstants.lstGpoStatus.IndexOf("All Settings disabled"));

            Assert.False(GpoADDL.getGPOStatus(domain, gpoId));
        }

        [Fact]
        public void CreateGpoMakesTheGpoWithItsComment()
        {
            FormCreateGPO form = new FormCreateGPO(Table_Schemas.getShowAllGPO_Schema());
            form.txtComments.Text = "created by the forms test";

            // CreateGpo sets Created and stores the comment box's text as the GPO comment; the id
            // is read by name so Dispose can delete the GPO.
            form.CreateGpo(gpoName);
            gpoId = GpoADDL.getGpoIdByName(domain, gpoName);

            Assert.True(form.Created);
            Assert.Equal("created by the forms test", GpoADDL.getGPOComments(domain, gpoId));
        }

        [Fact]
        public void HistoryListsAndRestoresAVersion()
        {
            MasterGridSelectedItems gpo = NewGpo();
            // One intelligent backup gives the history exactly one version, whose ID is handed
            // back to RestoreVersion.
            new Audit().IntelligentBackupAgent(domain, gpoId, gpoName, "first version", domain.UserName);
            History history = new History(gpo, false);

            Assert.Single(history.dtHistory.Rows);
            Assert.Equal("Successfully Restored", history.RestoreVersion(history.dtHistory.Rows[0]["ID"].ToString()));
        }

        [Fact]
        public void ReportShowsTheGpoReportText()
        {
            NewGpo();
            Report report = new Report();
            // The report HTML comes from the directory; after fillBrowser the GPO name is searched
            // for in the text box and the browser document together.
            report.htmlText = GPO_AD.ViewGPOReport(domain, gpoId);

            report.fillBrowser();

            Assert.Contains(gpoName, report.txtReport.Text + report.webBrowser1.DocumentText);
        }

        [Fact]
        public void DomainLinkedReportCountsTheLinkedGpos()
        {
            // The assertions read dt itself, so getDomainLinkedGPO must fill the table it is
            // given; the label must then state that table's row count.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "GPO_ID", "Gpo Name", "Created On", "Last Modified On", "PATH" })
                dt.Columns.Add(c);
            FormReportDomainLinkedGPO form = new FormReportDomainLinkedGPO { dtDomainLinkedGpo = AdObjectsDL.getDomainLinkedGPO(domain, dt) };

            form.BindReport();

            Assert.Contains(dt.Rows.Cast<DataRow>(), r => r["Gpo Name"].ToString() == "Default Domain Policy");
            Assert.Equal("No. of Records : " + dt.Rows.Count, form.lblCount.Text);
        }

        [Fact]
        public void SavedReportsAreListedAndOpened()
        {
            NewGpo();
            // downloadGPOReport saves reports under the folder's reports subfolder; LoadReports
            // lists them, and the HTML that OpenReport returns for the listed path must contain
            // the GPO name as plain text.
            GpoADDL.downloadGPOReport(domain, folder);
            FormReportsOP form = new FormReportsOP();

            form.LoadReports(folder + AppConstants.ReportsFolderName);
            DataRow row = form.dtReports.Rows.Cast<DataRow>().Single(r => r["Report Name"].ToString() == gpoName);

            Assert.Contains(gpoName, Report.PlainText(FormReportsOP.OpenReport(row["PATH"].ToString()).htmlText));
        }

        [Fact]
        public void AuditReportShowsAndDeleteRemovesTheDaysReport()
        {
            string auditFolder = FormAudit.AuditFolder(domain);
            Directory.CreateDirectory(auditFolder);
            DataSet ds = OpenCustomForms.GPOAuditDt();
            ds.Tables[0].Rows.Add("1", "Sales", "", "", "Edit", "Enabled", "2", "", "Administrator", "Modified Policy", DateTime.Now.ToString());
            // The audit file is named by today's date in "dd MMM yyyy" form, so asking for actions
            // from today to today must return its one action.
            string file = auditFolder + AppConstants.wfAuditingGlobalPath + DateTime.Now.ToString("dd MMM yyyy") + ".xml";
            XmlHelper.WriteXml(ds, file);

            Assert.Equal("Modified Policy", FormAuditReport.GetAuditActions(auditFolder, DateTime.Today, DateTime.Today).Rows[0]["Action"]);
            FormAudit form = new FormAudit();
            // DeleteAuditReports reports one deleted report, and the day's file must be gone
            // afterwards.
            Assert.Equal("1 Audit Report(s) Deleted", form.DeleteAuditReports());
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void TemplateIsListedAndAGpoIsCreatedFromIt()
        {
            NewGpo();
            GpoADDL.addGpoComments(domain, gpoId, "template body");
            // Saving a version into the templates folder makes the GPO the only listed template;
            // the GPO is then deleted so the create step below can reuse its name.
            GPO_AD.createVersion(domain, gpoId, domain.GlobalPath, "", AppConstants.globalPathTemplates.TrimStart('\\'));
            Form_Templates templates = new Form_Templates(new MasterGridSelectedItems(gpoId, "", "", gpoName, null));
            Assert.Equal(gpoName, templates.dtTemplates.Rows.Cast<DataRow>().Single()["Gpo Name"]);
            GpoADDL.deleteGPO(domain, gpoId);

            FormCreateGPO form = new FormCreateGPO(Table_Schemas.getShowAllGPO_Schema());
            // The template is chosen at position 1 of the combo box, a GPO is created from it
            // under the same name, and its id is looked up again for cleanup.
            form.cmbTemplates.SelectedIndex = 1;
            form.CreateGpo(gpoName);
            gpoId = GpoADDL.getGpoIdByName(domain, gpoName);

            Assert.StartsWith("{", gpoId);
        }

        [Fact]
        public void RestoreDeletedListIsReloadedFromTheDeletedStore()
        {
            MasterGridSelectedItems gpo = NewGpo();
            // Backs the GPO up into the deleted store with the label "Deleted", giving the
            // restore-deleted form one entry to list.
            GpoADDL.backupGPO(domain, gpoId, domain.GlobalPath + AppConstants.delStoreLocPath, "Deleted");
            Form_Import form = new Form_Import(gpo, AppConstants.FORM_TYPES.RESTORE_DELETED);

            // The reload that follows Restore and Delete.
            typeof(Form_Import).GetMethod("fillVersionGrid", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null).Invoke(form, new object[] { false });

            // After the reload, the private version grid's table must hold exactly that GPO.
            DataGridView grid = (DataGridView)typeof(Form_Import).GetField("grdVersionControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal(gpoName, ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Single()["Gpo Name"]);
        }

        [Fact]
        public void FolderBrowserAcceptsOnlyAnExistingFolder()
        {
            FolderBrowser fb = new FolderBrowser();

            // A missing folder is refused; an existing one given with a trailing backslash is
            // accepted, and path keeps it without the separator.
            Assert.False(fb.SelectPath(Path.Combine(folder, "missing")));
            Assert.True(fb.SelectPath(folder + "\\"));
            Assert.Equal(folder, fb.path);
        }
    }
}
