/*
 * Round-trips migration data against the directory server. The test creates a GPO, an OU and a
 * link between them, exports the environment to an XML file and a migration table in a temp
 * folder, and then deletes the GPO and the OU. It then imports the XML and checks that a GPO of
 * the same name is back and linked on the recreated OU. The constructor gives each instance its
 * own folder and hands the domain to BaseForm; Dispose resets that data and deletes the folder.
 * The finally block removes whatever GPOs and OUs the import recreated, so a rerun starts from the
 * same state.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // Export and Import Migration Data against the Samba DC, through the GPMC scripts' stand-in (stubs/GpmcScripts on PATH).
    public class MigrationTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps the export files of one run apart from those of any
        /// other.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The eight-character suffix makes the GPO and OU names unique on the shared DC, for
        /// example "MigrationTest 1a2b3c4d".
        /// </summary>
        private readonly string name = "MigrationTest " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly AD_Domain domain;

        public MigrationTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            // The domain is set on one new BaseForm and reset from another in Dispose, so the test
            // relies on that value being shared across instances.
            new BaseForm().AdDomain = domain;
        }

        public void Dispose()
        {
            new BaseForm().ResetBaseData();
            Directory.Delete(folder, true);
        }

        private static bool Exists(string dn)
        {
            // Checks the object through host dc1 without passing credentials; dn must be a full
            // distinguished name.
            return DirectoryEntry.Exists("LDAP://dc1/" + dn);
        }

        [Fact]
        public void ExportedDataRecreatesADeletedGpoWithItsOuAndLink()
        {
            // createGPO returns the new GPO's id, which is used to link the GPO now and to delete
            // it before the import.
            string ou = "OU=" + name + ",DC=corp,DC=test", gpoId = GpoADDL.createGPO(domain, name);
            // The lists start with the test's own GPO and OU, so the finally block still cleans up
            // if an assertion fails before the exported XML is read.
            List<string> gpos = new List<string> { name }, ous = new List<string> { ou };
            try
            {
                // Creates the OU under the domain root with the admin credentials before linking;
                // LinkGPOs returning an empty string is taken as success.
                new DirectoryEntry("LDAP://dc1/DC=corp,DC=test", domain.UserName, domain.Password).Children.Add("OU=" + name, "organizationalUnit").CommitChanges();
                Assert.Equal("", GpoADDL.LinkGPOs(domain, new List<string> { ou }, gpoId));
                CreateXMLEnvironment export = new CreateXMLEnvironment();
                export.txtName.Text = "env1";
                export.txtPath.Text = folder;
                // Export reports the file it wrote, built as the folder, a backslash, the name
                // typed in txtName and ".xml".
                Assert.Equal("Migration Data Exported to " + folder + "\\env1.xml", export.Export());
                Assert.True(File.Exists(Path.Combine(folder, AppConstants.migrationTableName)));

                // Removing both objects before the import makes any recreation visible to the
                // checks below.
                GpoADDL.deleteGPO(domain, gpoId);
                new DirectoryEntry("LDAP://dc1/" + ou, domain.UserName, domain.Password).DeleteTree();
                XElement data = XDocument.Load(Path.Combine(folder, "env1.xml")).Root;
                // What the import recreates: the test's objects, and any the export caught that their owners removed since.
                gpos = data.Elements("GPO").Select(g => (string)g.Attribute("Name")).Where(n => GpoADDL.getGpoIdByName(domain, n) == "").ToList();
                // OU entries in the XML hold the DN without the domain part, so ",DC=corp,DC=test"
                // is appended before the existence check.
                ous = data.Elements("OU").Select(o => (string)o.Attribute("DN") + ",DC=corp,DC=test").Where(o => !Exists(o)).ToList();
                Assert.Contains(name, gpos);
                Assert.Contains(ou, ous);

                // The import is given the file name and the folder separately.
                MigrationBL.createEnvironmentFromXML("env1.xml", folder, domain, false, false);
                string id = GpoADDL.getGpoIdByName(domain, name);
                // A found id starts with a brace; getGpoIdByName gives an empty string when no GPO
                // has that name.
                Assert.StartsWith("{", id);
                // Both sides are upper-cased so that letter case in the gPLink text cannot hide a
                // match.
                Assert.Contains(id.ToUpper(), DalTests.GPLink(domain, ou).ToUpper());
            }
            finally
            {
                foreach (string n in gpos.Where(n => GpoADDL.getGpoIdByName(domain, n) != ""))
                    GpoADDL.deleteGPO(domain, GpoADDL.getGpoIdByName(domain, n));
                // OrderBy reads all of ous and checks Exists before any delete; deleting the
                // longest DNs first removes child OUs before their parents, so no DeleteTree
                // targets an OU already removed with its parent.
                foreach (string o in ous.Where(Exists).OrderBy(o => -o.Length))
                    new DirectoryEntry("LDAP://dc1/" + o, domain.UserName, domain.Password).DeleteTree();
            }
        }
    }
}
