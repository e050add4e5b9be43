/*
 * Tests the settings layer. A Connection_Settings table with encrypted values is written to
 * Settings.xml and read back through AD_Domain; TripleDES encryption round-trips and gives null on
 * damaged input; XmlHelper writes and reads DataSets. SettingsRow and Domain are shared helpers,
 * and the other test classes call Domain to get an AD_Domain whose repository sits in their temp
 * folder. The password for that domain comes from the GPOADMIN_PASSWORD environment variable.
 */
using System;
using System.Data;
using System.IO;
using SoldeVik.GPOAdmin.Common;
using Xunit;

namespace GpoAdmin.Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds a one-row table in which PRIMARY, DOMAIN and COMMENTS are plain text and every
        /// other value is encrypted here; the password arrives already encrypted, so each caller
        /// chooses it.
        /// </summary>
        internal static DataTable SettingsRow(string password, string dc = "dc1", string networkPath = "/srv/gpo")
        {
            Encryption em = new Encryption();
            DataTable dt = new DataTable("Connection_Settings");
            foreach (string c in new[] { "PRIMARY", "DOMAIN", "USERNAME", "PASSWORD", "NETWORKPATH", "ENTRYPATH", "BACKUPPATH", "AUDITPATH", "DN", "COMMENTS" })
                dt.Columns.Add(c);
            // The values follow the column order above, so ENTRYPATH holds the DC name and DN
            // holds the domain's distinguished name.
            dt.Rows.Add("Yes", "corp.test", em.TripleDESEncrypt("Administrator"), password, em.TripleDESEncrypt(networkPath),
                em.TripleDESEncrypt(dc), em.TripleDESEncrypt("/srv/bkp"), em.TripleDESEncrypt("/srv/audit"), em.TripleDESEncrypt("DC=corp,DC=test"), "");
            return dt;
        }

        // The domain as Settings.xml gives it for the DC's admin, with the repository under the folder.
        internal static AD_Domain Domain(string folder)
        {
            string path = Path.Combine(folder, "Settings.xml");
            // The network path is the test's folder, which places GlobalPath under that folder.
            XmlHelper.WriteXml(SettingsRow(new Encryption().TripleDESEncrypt(Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD")), "dc1", folder), path);
            AD_Domain domain = new AD_Domain(path);
            // GlobalPath can be longer than the network path (the test below checks only its
            // start), so it is created before any repository file is written.
            Directory.CreateDirectory(domain.GlobalPath);
            return domain;
        }

        [Fact]
        public void SettingsRowWrittenEncryptedIsReadBackByAdDomain()
        {
            string path = Path.Combine(folder, "Settings.xml");
            XmlHelper.WriteXml(SettingsRow(new Encryption().TripleDESEncrypt("secret")), path);

            // Each value is decrypted while Settings.xml is read; EntryPath is expected to combine
            // the DC name and DN into an LDAP path.
            AD_Domain domain = new AD_Domain(path);

            Assert.Equal("corp.test", domain.DomainName);
            Assert.Equal("Administrator", domain.UserName);
            Assert.Equal("secret", domain.Password);
            Assert.Equal("dc1", domain.DomainController);
            Assert.Equal("/srv/bkp", domain.BackupPath);
            Assert.StartsWith("/srv/gpo", domain.GlobalPath);
            Assert.Equal("LDAP://dc1/DC=corp,DC=test", domain.EntryPath);
        }

        [Fact]
        public void DamagedEncryptedValueGivesNull()
        {
            Encryption em = new Encryption();
            // These eight bytes are not a value this Encryption produced; decryption is expected
            // to give null rather than throw.
            Assert.Null(em.TripleDESDecrypt(Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 })));
            Assert.Equal("x", em.TripleDESDecrypt(em.TripleDESEncrypt("x")));
        }

        [Fact]
        public void XmlHelperWritesAndReadsADataSet()
        {
            string path = Path.Combine(folder, "data.xml");
            DataSet ds = new DataSet();
            DataTable dt = new DataTable("GPO_APP_SETTINGS");
            dt.Columns.Add("Gpo Name");
            dt.Columns.Add("Status");
            dt.Rows.Add("Default Domain Policy", "Locked");
            ds.Tables.Add(dt);

            XmlHelper.WriteXml(ds, path);

            // The overload that takes a string returns a single DataTable and, as the last
            // assertion shows, null for a missing file.
            DataTable back = XmlHelper.ReadXml(path, "");
            Assert.Equal("Default Domain Policy", back.Rows[0]["Gpo Name"]);
            Assert.Equal("Locked", XmlHelper.ReadXml(path).Tables["GPO_APP_SETTINGS"].Rows[0]["Status"]);
            Assert.Null(XmlHelper.ReadXml(Path.Combine(folder, "missing.xml"), ""));
        }
    }
}
