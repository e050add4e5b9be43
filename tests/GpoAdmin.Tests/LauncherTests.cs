/*
 * Runs the first-start credentials dialog without showing it: fields are filled through reflection
 * and the Load, Shown and button handlers are invoked in the order a user would trigger them. The
 * constructor points the application's static settings paths at a temp folder with audit and
 * backup subfolders, keeping the previous values in saved; Dispose restores them, the workflow
 * domain details and the base data. Submitting publishes a repository location under the
 * application's OU in the directory, so the fields record beforehand whether that OU existed and
 * what location was published, and Dispose returns the directory to that state.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Reflection;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // The launcher's first start: the credentials dialog filled as a new user fills it, its handlers
    // called directly (never shown), with the settings folder redirected to a temp folder.
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// Read once for the class; the tests and the cleanup all sign in as Administrator with it.
        /// </summary>
        private static readonly string Password = Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD");
        private static readonly string Ou = "LDAP://OU=" + AppConstants.AppName + ",DC=corp,DC=test";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor changes these static paths, so they
        /// capture the values in force before the test.
        /// </summary>
        private readonly string[] saved = { AppConstants.tortatiaDirPath, AppConstants.localSettingsXml, AppConstants.ValidationXml, AppConstants.domainControllersSettingsPath };
        private readonly AD_Domain savedDetails = WFConfiguration.DomainDetails;
        /// <summary>
        /// Checked against the DC before the test runs, so Dispose deletes the OU only when the
        /// test created it.
        /// </summary>
        private readonly bool ouExisted = DirectoryEntry.Exists(Ou);
        /// <summary>
        /// The published repository location, or an empty string when none was published; Dispose
        /// uses it to choose between removing the test's volume entry and writing the old location
        /// back.
        /// </summary>
        private readonly string published = AdObjectsDL.checkNetworkShareVolume("corp.test", "Administrator", Password);

        public LauncherTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "audit"));
            Directory.CreateDirectory(Path.Combine(folder, "backup"));
            AppConstants.tortatiaDirPath = folder;
            AppConstants.localSettingsXml = folder + "\\Settings.xml";
            AppConstants.ValidationXml = folder + "\\Validation.xml";
            AppConstants.domainControllersSettingsPath = folder + "\\DC_Settings.xml";
            new BaseForm().ResetBaseData();
        }

        public void Dispose()
        {
            // The DC keeps what it had: the application OU, and the published repository location.
            string volume = "LDAP://CN=" + AppConstants.ShareName + "," + Ou.Substring(7);
            // Three cases: a new OU is deleted with its whole tree; an existing OU with nothing
            // published loses only the volume entry the test added; an old published location is
            // written back over the one the test left.
            if (!ouExisted && DirectoryEntry.Exists(Ou))
                new DirectoryEntry(Ou, "Administrator", Password).DeleteTree();
            else if (published == "" && DirectoryEntry.Exists(volume))
                new DirectoryEntry(volume, "Administrator", Password).DeleteTree();
            else if (published != "")
                AdObjectsDL.createNetworkShareVolume(new AD_Domain { DomainName = "corp.test", UserName = "Administrator", Password = Password }, published);
            AppConstants.tortatiaDirPath = saved[0];
            AppConstants.localSettingsXml = saved[1];
            AppConstants.ValidationXml = saved[2];
            AppConstants.domainControllersSettingsPath = saved[3];
            WFConfiguration.DomainDetails = savedDetails;
            new BaseForm().ResetBaseData();
            new BaseUC().ResetBaseData();
            Directory.Delete(folder, true);
        }

        private static object Call(Form_Domain_Credentials form, string handler)
        {
            MethodInfo m = typeof(Form_Domain_Credentials).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            // Handlers taking parameters are called as event handlers with a null sender and empty
            // args, the rest with no arguments.
            return m.Invoke(form, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        private static void Type(Form_Domain_Credentials form, string field, string text)
        {
            ((System.Windows.Forms.Control)typeof(Form_Domain_Credentials).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form)).Text = text;
        }

        // The dialog as it opens (Load, then Shown), with the user's entries on both tabs.
        private Form_Domain_Credentials Open(string user, string password)
        {
            Form_Domain_Credentials form = new Form_Domain_Credentials();
            Call(form, "Form_Domain_Credentials_Load");
            Call(form, "Form_Domain_Credentials_Shown");
            // A fresh dialog must open with no info message; a null user returns here, leaving
            // whatever the dialog prefilled.
            Assert.Equal("", form.lblInfoMessage.Text);
            if (user == null)
                return form;
            Type(form, "txtUserName", user);
            Type(form, "txtPassword", password);
            // The repository, audit and backup paths all point into the temp folder.
            Type(form, "txtNetworkPath", folder);
            Type(form, "txtAuditLogPath", Path.Combine(folder, "audit"));
            Type(form, "txtBkpPath", Path.Combine(folder, "backup"));
            return form;
        }

        [Fact]
        public void SubmitWritesSettingsThatAdDomainValidatesAndResubmitKeepsTheRepository()
        {
            Form_Domain_Credentials form = Open("CORP\\Administrator", Password);
            // The show-controllers button is pressed before submit, following the dialog's flow.
            Call(form, "btnShowDCS_Click");
            Call(form, "btnSubmit_Click");

            // The info message is passed as the failure text so a refused submit shows its reason.
            Assert.True(form.isSubmitted, form.lblInfoMessage.Text);
            AD_Domain domain = new AD_Domain(AppConstants.localSettingsXml);
            Assert.True(domain.DomainValidation);
            Assert.Equal("Administrator", domain.UserName);
            // The expected repository uses backslashes, whatever separator the temp path contains.
            string repository = folder.Replace("/", "\\");
            // The global path is the repository plus the global folder, and submitting must create
            // the workflow requests file there.
            Assert.Equal(repository + AppConstants.globalFolder, domain.GlobalPath);
            Assert.True(File.Exists(domain.GlobalPath + AppConstants.GpoWFRequestsFN));
            // The repository location must be published in the directory and readable with the
            // same credentials.
            Assert.Equal(repository, AdObjectsDL.checkNetworkShareVolume("corp.test", "Administrator", Password));

            // Opened again it is prefilled from the settings (repository with its folder) and submits as is.
            Form_Domain_Credentials again = Open(null, null);
            // Submitting the prefilled dialog unchanged must leave the global path as before, with
            // the global folder appended only once.
            Call(again, "btnSubmit_Click");
            Assert.True(again.isSubmitted, again.lblInfoMessage.Text);
            Assert.Equal(repository + AppConstants.globalFolder, new AD_Domain(AppConstants.localSettingsXml).GlobalPath);
        }

        [Fact]
        public void EmptyUserNameOrWrongPasswordIsRefusedAndWritesNothing()
        {
            Form_Domain_Credentials form = Open("", Password);
            Call(form, "btnSubmit_Click");
            // An empty user name is refused with a prompt to enter one.
            Assert.Equal("Please Enter User Name", form.lblInfoMessage.Text);

            Type(form, "txtUserName", "Administrator");
            Type(form, "txtPassword", "wrong-" + Password);
            Call(form, "btnSubmit_Click");
            // A wrong password is refused as invalid credentials, the dialog stays unsubmitted,
            // and no settings file is written.
            Assert.Equal("Invalid Credentials", form.lblInfoMessage.Text);
            Assert.False(form.isSubmitted);
            Assert.False(File.Exists(AppConstants.localSettingsXml));
        }
    }
}
