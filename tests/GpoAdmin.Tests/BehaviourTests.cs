/*
 * Tests of workflow rights, of the shared GPO list and of search, each run against the test domain
 * controller as a given user. Domain writes one connection settings file per user, with every path
 * pointing at the same temp folder, so all connections in a test share one repository.
 * SaveWorkflow writes the workflow configuration into that repository. WFConfiguration is
 * constructed for a user and its static flags are read right after, so each check reflects only
 * the latest construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.Utils;
using Xunit;

namespace GpoAdmin.Tests
{
    // Needs the Samba DC (stubs/dc/dc.sh start) and its logon session (dc.sh env).
    public class BehaviourTests : IDisposable
    {
        /// <summary>
        /// Unique per instance, so each test has its own repository; Dispose deletes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));

        public BehaviourTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // The connection of one user; every user shares the repository under folder.
        private AD_Domain Domain(string user, string password)
        {
            Encryption em = new Encryption();
            // Every field except PRIMARY and DOMAIN is stored encrypted with TripleDESEncrypt, and
            // the three paths all point at folder.
            DataTable dt = new DataTable("Connection_Settings") { Columns = { "PRIMARY", "DOMAIN", "USERNAME", "PASSWORD", "NETWORKPATH", "ENTRYPATH", "BACKUPPATH", "AUDITPATH", "DN" } };
            dt.Rows.Add("Yes", "corp.test", em.TripleDESEncrypt(user), em.TripleDESEncrypt(password), em.TripleDESEncrypt(folder),
                em.TripleDESEncrypt("dc1"), em.TripleDESEncrypt(folder), em.TripleDESEncrypt(folder), em.TripleDESEncrypt("DC=corp,DC=test"));
            // One file per user name, so the connections of several users can sit in the same
            // folder.
            string path = Path.Combine(folder, user + ".xml");
            XmlHelper.WriteXml(dt, path);
            AD_Domain domain = new AD_Domain(path);
            // The global path is created here so that code writing under it finds the folder.
            Directory.CreateDirectory(domain.GlobalPath);
            return domain;
        }

        private void SaveWorkflow(AD_Domain domain, AppConstants.GPO_WF_Disabled enabled)
        {
            DataTable dt = WFConfig_XML.getWFConfigXML(domain);
            // Clearing first leaves exactly one configuration row: executor available, the given
            // enabled state, notifications not available, saved by the connection's user at the
            // current time.
            dt.Rows.Clear();
            dt.Rows.Add(AppConstants.GPO_WF_EXECUTOR.EXECUTOR_AVAL.ToString(), enabled.ToString(), AppConstants.Email_Notifications_Enum.NOTAVAILABLE.ToString(), domain.UserName, DateTime.Now);
            Assert.Equal("Saved Successfully", WFConfig_XML.setWFConfigXML(dt, domain));
        }

        [Fact]
        public void WorkflowSettingsGiveTheSeededUsersTheirRights()
        {
            AD_Domain admin = Domain("Administrator", Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD"));
            string userPassword = Environment.GetEnvironmentVariable("GPOADMIN_USER_PASSWORD");
            // The workflow groups are created under the application's group names, and the
            // returned values identify them in the membership calls below.
            string approvers = AdObjectsDL.createGroup(admin, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS.ToString());
            string executors = AdObjectsDL.createGroup(admin, AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS.ToString());
            AdObjectsDL.addUsersToGroup(admin, new Dictionary<string, string> { { "approver1", "CN=approver1,OU=IT,DC=corp,DC=test" } }, approvers);
            AdObjectsDL.addUsersToGroup(admin, new Dictionary<string, string> { { "executor1", "CN=executor1,OU=IT,DC=corp,DC=test" } }, executors);

            // With the workflow enabled, each construction below sets the static rights for the
            // named user.
            SaveWorkflow(admin, AppConstants.GPO_WF_Disabled.Enabled);
            new WFConfiguration("requestor1", Domain("requestor1", userPassword));
            // requestor1 is added to neither group and gets request rights only.
            Assert.True(WFConfiguration.Request && !WFConfiguration.Approve && !WFConfiguration.Execute);
            Assert.Equal(WFConfiguration.WF_ContributerType.REQUESTOR, WFConfiguration.maxPermissionType);
            new WFConfiguration("approver1", Domain("approver1", userPassword));
            Assert.True(WFConfiguration.Approve && !WFConfiguration.Execute);
            Assert.Equal(WFConfiguration.WF_ContributerType.APPROVER, WFConfiguration.maxPermissionType);
            // The rights are the named user's, whoever the connection binds as.
            new WFConfiguration("approver1", admin);
            Assert.Equal(WFConfiguration.WF_ContributerType.APPROVER, WFConfiguration.maxPermissionType);
            new WFConfiguration("executor1", Domain("executor1", userPassword));
            Assert.True(WFConfiguration.Execute && !WFConfiguration.Request);
            Assert.Equal(WFConfiguration.WF_ContributerType.EXECUTER, WFConfiguration.maxPermissionType);

            // Once the workflow is disabled, even the requestor may execute, and executer becomes
            // the highest permission.
            SaveWorkflow(admin, AppConstants.GPO_WF_Disabled.Disabled);
            new WFConfiguration("requestor1", Domain("requestor1", userPassword));
            Assert.True(WFConfiguration.isWfDisabled && WFConfiguration.Execute);
            Assert.Equal(WFConfiguration.WF_ContributerType.EXECUTER, WFConfiguration.maxPermissionType);
        }

        [Fact]
        public void SettingsFlagAndScheduledBackupViewsLeaveTheSharedGpoListAsItIs()
        {
            AD_Domain admin = Domain("Administrator", Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD"));
            DataTable all = GPO_AD.getAllGPO(admin, admin.GlobalPath, true);
            CommonFormBehaviour.objAdDomain = admin;
            // The shared list is set to a known table so the last assertion can check, by
            // reference, that neither view replaced it.
            CommonFormBehaviour.dtAllGpos = all;

            DataTable disabled = FormLoadManager.GetFormBehaviour(AppConstants.FormType.USERSETTINGDISABLEDGPO).GetFormData();
            FormLoadManager.GetFormBehaviour(AppConstants.FormType.ScheduledBackups).GetFormData();

            Assert.Contains("Disabled Settings Policy", disabled.Rows.Cast<DataRow>().Select(r => r["Gpo Name"].ToString()));
            // Assert.Same compares references, so a view that rebuilt or reassigned the shared
            // list fails even when the contents are equal.
            Assert.Same(all, CommonFormBehaviour.dtAllGpos);
        }

        [Fact]
        public void SearchByNameFindsTheGpoWhileAGpoIsLockedAndNoneCheckedOut()
        {
            AD_Domain admin = Domain("Administrator", Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD"));
            string id = GpoADDL.getGpoIdByName(admin, "Sales Policy");
            // lockGPO returns an empty string on success, as asserted; the lock is taken as
            // Administrator.
            Assert.Equal("", Gpo_Xml_BL.lockGPO(admin.GlobalPath, id, AppConstants.GPO_LOCK.LOCK, "Administrator"));

            DataRow found = GPO_AD.searchGPO(admin, "Sales Policy", admin.GlobalPath).Rows.Cast<DataRow>().Single();

            // Locked must read "Yes" while the check-out status stays Available; being locked and
            // being checked out are checked as separate states.
            Assert.Equal(new object[] { id, "Yes", AppConstants.GPO_Checked_Status.Available.ToString() }, new[] { found["GPO_ID"], found["Locked"], found["Status"] });
        }
    }
}
