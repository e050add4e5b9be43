/*
 * Checks domain validation, Domain Admins membership and orphaned policy folder detection against
 * a live domain controller, using the password from the GPOADMIN_PASSWORD environment variable.
 * Each test writes a Settings.xml into its own temp folder holding that password encrypted with
 * TripleDESEncrypt and loads an AD_Domain from it; appending "x" to the password gives the
 * wrong-credential cases.
 */
using System;
using System.IO;
using System.Linq;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using Xunit;

namespace GpoAdmin.Tests
{
    // Needs the Samba DC (stubs/dc/dc.sh start) and its logon session (dc.sh env).
    public class DirectoryTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));

        public DirectoryTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Each call rewrites the same Settings.xml with the given password and loads a new
        /// AD_Domain from it.
        /// </summary>
        private AD_Domain DomainWithPassword(string password)
        {
            string path = Path.Combine(folder, "Settings.xml");
            XmlHelper.WriteXml(SettingsTests.SettingsRow(new Encryption().TripleDESEncrypt(password)), path);
            return new AD_Domain(path);
        }

        [Fact]
        public void AdDomainValidatesBareAdministratorAgainstTheDc()
        {
            Assert.True(DomainWithPassword(Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD")).DomainValidation);
            Assert.False(DomainWithPassword(Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD") + "x").DomainValidation);
        }

        [Fact]
        public void DomainAdminsMembershipIsReadFromTheDc()
        {
            AD_Domain domain = DomainWithPassword(Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD"));
            Assert.True(AdObjectsDL.isExistsInDomainAdmins(domain, "Administrator"));
            Assert.False(AdObjectsDL.isExistsInDomainAdmins(domain, "requestor1"));
        }

        [Fact]
        public void OrphanedPolicyFoldersAreOnlyGpoFoldersWithNoGpo()
        {
            // The SysVol policies path of the test domain; a braced GUID folder with no matching
            // GPO must be reported as orphaned, while PolicyDefinitions, which is not a GPO
            // folder, must not.
            string policies = "/corp.test/SysVol/corp.test/Policies/", orphan = "{0DA10000-0000-0000-0000-000000000002}";
            Directory.CreateDirectory(policies + orphan);
            Directory.CreateDirectory(policies + "PolicyDefinitions");
            try
            {
                string password = Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD");
                // With valid credentials the result is exactly the orphan's id; with a wrong
                // password the scan yields no rows rather than throwing.
                Assert.Equal(new[] { orphan }, GpoADDL.getOrphanedGPOS(DomainWithPassword(password), Table_Schemas.SYSVOLORPHANEDGPOS()).Rows.Cast<System.Data.DataRow>().Select(r => r["ID"]));
                Assert.Empty(GpoADDL.getOrphanedGPOS(DomainWithPassword(password + "x"), Table_Schemas.SYSVOLORPHANEDGPOS()).Rows);
            }
            finally
            {
                // Both folders are removed in finally so SysVol is left as it was, whatever the
                // assertions did.
                Directory.Delete(policies + orphan);
                Directory.Delete(policies + "PolicyDefinitions");
            }
        }
    }
}
