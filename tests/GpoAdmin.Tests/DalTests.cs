/*
 * Exercises the data layer directly against the seeded domain controller: listing GPOs with their
 * dates and status, OU links and the OU tree, lookup by id, backup and import, and a deletion that
 * must be refused. Each test gets a temp folder and a domain from SettingsTests.Domain; anything a
 * test adds to the directory is removed in finally blocks. GPLink is also used by the backup tests
 * to read the link attribute of an object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using Xunit;

namespace GpoAdmin.Tests
{
    // The data layer against the Samba DC and its seed (stubs/dc/dc.sh).
    public class DalTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;

        public DalTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        internal static string GPLink(AD_Domain domain, string dn)
        {
            // Reads gPLink from the object at the given DN; when the attribute is missing, the
            // result is an empty string, so callers can search it without a null check.
            return new DirectoryEntry("LDAP://dc1/" + dn, domain.UserName, domain.Password).Properties["gPLink"].Value as string ?? "";
        }

        [Fact]
        public void SeededGposAreListedWithTheirDates()
        {
            DataTable all = AdObjectsDL.getAllGPO(domain, Table_Schemas.getShowAllGPO_Schema("1"), true, Table_Schemas.GPO_CLOAK_SETTINGS());

            // Select takes DataTable filter syntax; Single requires exactly one matching row.
            DataRow it = all.Select("[Gpo Name]='IT Security'").Single();
            Assert.Equal(GpoADDL.getGpoIdByName(domain, "IT Security").ToUpper(), it["GPO_ID"].ToString().ToUpper());
            // The created date must be a DateTime no earlier than 2020 and not in the future.
            Assert.InRange((DateTime)it["Created On"], new DateTime(2020, 1, 1), DateTime.Now);
            Assert.Contains(all.Rows.Cast<DataRow>(), r => (string)r["Gpo Name"] == "Sales Policy");

            // A copy is filtered, so the all table stays as loaded.
            DataTable enabled = GpoADDL.getGposByStatus(domain, all.Copy(), AppConstants.GPO_STATUS.All_Enable);
            Assert.Single(enabled.Select("[Gpo Name]='IT Security'"));
            Assert.Empty(enabled.Select("[Gpo Name]='Disabled Settings Policy'"));
        }

        [Fact]
        public void LinksOfOneOuAreListed()
        {
            DataTable links = Table_Schemas.GPO_LINKS_COLLECTION();
            // searchGPOLinksOU fills the table it is given instead of returning one.
            GpoADDL.searchGPOLinksOU(domain, "OU=Sales,DC=corp,DC=test", links);
            Assert.Equal(new object[] { "Sales Policy" }, links.Rows.Cast<DataRow>().Select(r => r["Gpo Name"]));
        }

        [Fact]
        public void OuTreeHasEachContainerOnceUnderItsOwnDn()
        {
            // A nested OU is added so the tree has three levels to check; it is removed in finally
            // even when an assertion fails.
            DirectoryEntry ou = new DirectoryEntry("LDAP://dc1/OU=Workstations,OU=IT,DC=corp,DC=test", domain.UserName, domain.Password).Children.Add("OU=DalTest", "organizationalUnit");
            ou.CommitChanges();
            try
            {
                TreeView tree = new TreeView();
                AdObjectsDL.FillTreeView(domain, tree, "(objectClass=organizationalUnit)");

                // Find with true searches every level by node key, and that key must be the full
                // DN; Single fails if a container appears twice.
                TreeNode it = tree.Nodes.Find("OU=IT,DC=corp,DC=test", true).Single();
                Assert.Equal("OU=Workstations,OU=IT,DC=corp,DC=test", it.Nodes.Cast<TreeNode>().Single().Name);
                Assert.Equal("OU=DalTest,OU=Workstations,OU=IT,DC=corp,DC=test", it.Nodes[0].Nodes.Cast<TreeNode>().Single().Name);
            }
            finally
            {
                ou.DeleteTree();
            }
        }

        [Fact]
        public void UnknownGpoIdGivesNotFound()
        {
            Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, "{0BADBAD0-0000-0000-0000-000000000000}"));
        }

        [Fact]
        public void BackupIsListedAndImportedIntoANewGpoWhoseReportNamesTheSetting()
        {
            string source = GpoADDL.getGpoIdByName(domain, "IT Security");
            string bkp = Path.Combine(folder, "bkp");
            // The backup goes into a folder of the test's own, so the listing below holds only
            // this backup.
            Assert.Equal("SUCCESS", GpoADDL.backupGPO(domain, source, bkp, "before import"));
            DataRow backup = GPO_LOCAL_MOD.ImportBackupGPO(domain, source, bkp).Rows.Cast<DataRow>().Single();
            Assert.Equal("before import", backup["Description"]);

            string target = GpoADDL.createGPO(domain, "DalTest " + Guid.NewGuid().ToString("N").Substring(0, 8));
            try
            {
                Assert.StartsWith("{", target);
                // A new GPO has no password setting, so the setting showing up after the import
                // proves it came from the backup.
                Assert.DoesNotContain("MinimumPasswordLength", GPO_AD.ViewGPOReport(domain, target));

                GpoADDL.ImportGpoSettings(target, backup["ID"].ToString(), domain, bkp);

                Assert.Contains("MinimumPasswordLength", GPO_AD.ViewGPOReport(domain, target));

                // A deleted store that cannot be written to keeps the GPO from being deleted.
                string del = (domain.GlobalPath + AppConstants.delStoreLocPath).Replace('\\', '/');
                Directory.CreateDirectory(del);
                // chattr +i makes the folder immutable, so nothing can be written into it until -i
                // is applied; WaitForExit makes sure the flag is set before the delete runs.
                System.Diagnostics.Process.Start("chattr", "+i " + del).WaitForExit();
                try
                {
                    // The delete must report failure, and the GPO must still resolve.
                    Assert.NotEqual("GPO Deleted Successfully", GpoADDL.deleteGPO(domain, target));
                    Assert.NotEqual("Not Found", GpoADDL.getGpoNameById(domain, target));
                }
                finally
                {
                    // The flag is cleared in finally so that Dispose can still delete the temp
                    // folder.
                    System.Diagnostics.Process.Start("chattr", "-i " + del).WaitForExit();
                }
            }
            finally
            {
                // Runs whether or not the assertions passed; the check after it confirms that the
                // GPO is gone.
                GpoADDL.deleteGPO(domain, target);
            }
            Assert.Equal("Not Found", GpoADDL.getGpoNameById(domain, target));
        }
    }
}
