using System;
using System.IO;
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
    }
}
