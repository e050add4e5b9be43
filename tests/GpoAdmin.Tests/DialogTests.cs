/*
 * Drives the application's dialogs and user controls against a test directory domain by calling
 * their public and non-public methods directly instead of showing them. The constructor makes a
 * per-test folder, builds the domain with SettingsTests.Domain and assigns it through throwaway
 * BaseForm and BaseUC instances, so dialogs built later with no domain argument depend on that
 * assignment having happened first. Dispose resets the base data and deletes the folder. Several
 * tests change the directory (links, WMI filters, permissions, delegation, group members) and undo
 * the change before asserting it is gone, some from a finally block so the undo runs even after a
 * failed assertion.
 */
using System;
using System.Collections.Generic;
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
    // The dialogs' jobs against the Samba DC and its seed, through each dialog's own code
    // (never reaching a message box).
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test its own folder, since xUnit builds a new class instance
        /// for every test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;

        public DialogTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            // This must run before any dialog is constructed, because the dialogs below that take
            // no domain argument read it from here.
            new BaseForm().AdDomain = domain;
            new BaseUC().AdDomain = domain;
        }

        public void Dispose()
        {
            // Resets the base data so the domain set by this test does not stay behind for tests
            // in other classes.
            new BaseForm().ResetBaseData();
            new BaseUC().ResetBaseData();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Looks the GPO id up by display name on every call; the other constructor arguments are
        /// left empty or null for these dialogs.
        /// </summary>
        private MasterGridSelectedItems Gpo(string name)
        {
            return new MasterGridSelectedItems(GpoADDL.getGpoIdByName(domain, name), "", "", name, null);
        }

        [Fact]
        public void LinkMadeInGpoLinkShowsInGPLinkAndInItsGrid()
        {
            GPOLink link = new GPOLink(Gpo("Unlinked Policy"));
            string ou = "OU=IT,DC=corp,DC=test", id = Gpo("Unlinked Policy").MasterGridSelectedID;
            // The container tree is filled when the dialog is constructed, and its top level must
            // hold the domain root before linking is tried.
            Assert.Contains(link.tvContainers.Nodes.Cast<TreeNode>(), n => n.Name == "DC=corp,DC=test");

            try
            {
                // LinkTo returns its message instead of showing it; the OU's gPLink attribute,
                // read straight from the directory, must then hold the GPO id, compared in upper
                // case so letter case cannot matter.
                Assert.Equal("GPO Linked Successfully", link.LinkTo(new List<string> { ou }));
                Assert.Contains(id.ToUpper(), DalTests.GPLink(domain, ou).ToUpper());
                // The links grid is rebound after linking, so its DataSource already carries a row
                // whose Path is the OU.
                DataTable links = (DataTable)link.grdLinks.DataSource;
                Assert.Contains(links.Rows.Cast<DataRow>(), r => r["Path"].ToString() == ou);

                // After the link is marked enforced, this GPO's entry in gPLink must end in option
                // 2, and the rebound grid's Enforced column for the OU must read true.
                Assert.Equal("Link Updated Successfully", link.SetLinkOption(ou, true, null));
                Assert.Contains(id.ToUpper() + ",CN=POLICIES,CN=SYSTEM,DC=CORP,DC=TEST;2]", DalTests.GPLink(domain, ou).ToUpper());
                Assert.True(Convert.ToBoolean(((DataTable)link.grdLinks.DataSource).Select("Path='" + ou + "'").Single()["Enforced"]));
            }
            finally
            {
                // Unlinking in finally leaves the seeded OU without the link even after a failed
                // assertion; the check after the block confirms the id has left gPLink.
                link.UnlinkFrom(new List<string> { ou });
            }
            Assert.DoesNotContain(id.ToUpper(), DalTests.GPLink(domain, ou).ToUpper());
        }

        [Fact]
        public void PickerFindsASeededUserAndGivesItsNameAndDn()
        {
            FormAdObjectPicker picker = new FormAdObjectPicker(new List<string> { "user" }, true);
            // Node 0 is the root of the object tree, and the seeded user requestor1 must appear
            // exactly once among its direct children.
            TreeNode user = picker.tvObjects.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "requestor1");
            picker.tvObjects.SelectedNode = user;

            // AcceptSelection returns the number of objects chosen; with one node selected it is
            // 1, and Name, DistinguishedName and lstSelectedPaths then describe that user, whose
            // DN places it in the Sales OU.
            Assert.Equal(1, picker.AcceptSelection());
            Assert.Equal("requestor1", picker.Name);
            Assert.StartsWith("CN=requestor1,OU=Sales,", picker.DistinguishedName);
            Assert.Single(picker.lstSelectedPaths);
        }

        [Fact]
        public void SmtpSettingsSavedAreReadBackEncryptedAsMailUtilReadsThem()
        {
            // The SMTP dialog's fields are filled as a user would fill them, with authentication
            // switched on and a user name and password given.
            SMTPConfiguration smtp = new SMTPConfiguration();
            smtp.txtServer.Text = "127.0.0.1";
            smtp.txtFrom.Text = "gpo@corp.test";
            smtp.chkAuthentication.Checked = true;
            smtp.txtUserName.Text = "mailer";
            smtp.txtPassword.Text = "mail-pw";
            smtp.txtPort.Text = "2525";

            // SaveSettings writes SMTPsettings.xml under the domain's global path; reading it back
            // shows the server in plain text but the user name only in its encrypted form, which
            // Encryption.Decrypt with true turns back into the typed name.
            Assert.Equal("Saved Successfully", smtp.SaveSettings());
            DataTable dt = XmlHelper.ReadXml(domain.GlobalPath + "\\SMTPsettings.xml", "");
            Assert.Equal("127.0.0.1", dt.Rows[0]["SERVERIP"]);
            Assert.NotEqual("mailer", dt.Rows[0]["SMTPUserName"]);
            Assert.Equal("mailer", Encryption.Decrypt(dt.Rows[0]["SMTPUserName"].ToString(), true));
            // A fresh dialog loads the saved file and shows the password as typed, completing the
            // round trip.
            Assert.Equal("mail-pw", new SMTPConfiguration().txtPassword.Text);
        }

        /// <summary>
        /// Invokes a non-public instance method by name and rethrows the inner exception, so a test
        /// sees the method's own exception and message rather than TargetInvocationException.
        /// </summary>
        private static object Call(object o, string method, params object[] args)
        {
            try { return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        [Fact]
        public void WmiFilterCreatedEditedAttachedAndDeleted()
        {
            // An eight-hex-digit random suffix keeps the filter name unique; id stays null until
            // the grid click fills it, which tells the finally block whether there is a filter to
            // remove.
            string name = "DialogTest " + Guid.NewGuid().ToString("N").Substring(0, 8), id = null;
            FormCreateWmiFilter form = new FormCreateWmiFilter { adDomain = domain };
            FormFilters filters = new FormFilters(AppConstants.FORM_TYPES.WMIFILTER, Gpo("Unlinked Policy"));
            try
            {
                // The filter is created through the form's own PowerShell runner, then the Load
                // handler is run again so the grid lists it.
                Call(form, "ExecutePowerShellScript", "New-GPWmiFilter -Name '" + name + "' -Expression 'SELECT * FROM Win32_ComputerSystem' -Description 'made'");
                Call(form, "FormCreateWmiFilter_Load", null, EventArgs.Empty);
                // The grid and the id box are private fields reached by reflection; column 1 holds
                // the filter name and column 0 the id in braces.
                DataGridView grid = (DataGridView)typeof(FormCreateWmiFilter).GetField("dataGridViewWmiFilter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[1].Value.ToString() == name).Index;
                // Clicking the name cell copies the filter's id, without braces, into TxtWmi_ID,
                // which the assertion checks against column 0.
                Call(form, "dataGridViewWmiFilter_CellClick", grid, new DataGridViewCellEventArgs(1, row));
                id = ((TextBox)typeof(FormCreateWmiFilter).GetField("TxtWmi_ID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text;
                Assert.Equal(grid.Rows[row].Cells[0].Value.ToString(), "{" + id + "}");

                // The edit goes through the same runner by GUID, changing name and description, so
                // the attached filter's current name must show the edit.
                Call(form, "ExecutePowerShellScript", "Set-GPWmiFilter -Guid '" + id + "' -Name '" + name + " edited' -Expression 'SELECT * FROM Win32_ComputerSystem' -Description 'edited'");
                // AttachFilter takes the id in braces; passing "none" detaches, after which
                // CurrentFilter reports "None".
                Assert.Equal("Applied successfully", filters.AttachFilter("{" + id + "}"));
                Assert.Equal(name + " edited", filters.CurrentFilter());
                filters.AttachFilter("none");
                Assert.Equal("None", filters.CurrentFilter());
            }
            finally
            {
                if (id != null) Call(form, "ExecutePowerShellScript", "Remove-GPWmiFilter -Guid '" + id + "'");
            }
            // After removal no WMI object read into an empty copy of the form's table has a name
            // starting with the test's name, which covers the edited name too; a second removal
            // fails with a "was not found" message passed up through Call.
            Assert.Empty(AdObjectsDL.getWMIObjects(domain, filters.dtWMI.Clone()).Select("FilterName LIKE '" + name + "*'"));
            Assert.Contains("was not found", Assert.ThrowsAny<Exception>(() => Call(form, "ExecutePowerShellScript", "Remove-GPWmiFilter -Guid '" + id + "'")).Message);
        }

        [Fact]
        public void SecurityFilterAddsAndRemovesApply()
        {
            FormSecurityFilter filter = new FormSecurityFilter(Gpo("Sales Policy"));
            FormAdObjectPicker picker = new FormAdObjectPicker(AppConstants.PICKER_TYPES.USERS, false);
            // The picker's object table supplies the path of the seeded user1, because AddFilters
            // takes name-to-path pairs.
            string path = picker.dtObjects.Select("Name='user1'").Single()["PATH"].ToString();

            filter.AddFilters(new Dictionary<string, string> { { "user1", path } });
            DataRow row = filter.dtFilters.Select("Name='user1'").Single();
            // RemoveFilters is keyed by SID, taken from the row that AddFilters put into the
            // form's table.
            filter.RemoveFilters(new List<string> { row["SID"].ToString() });
            Assert.Empty(filter.dtFilters.Select("Name='user1'"));
        }

        [Fact]
        public void ApplyPermissionGrantedToAGroupShowsAndIsRemoved()
        {
            GPOPermissions permissions = new GPOPermissions(Gpo("Unlinked Policy"));

            string group = AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS.ToString();

            // Grants the apply permission to the approvers workflow group; the permissions table
            // must then list that group with the same permission key, and RemovePermission takes
            // the group name to drop it.
            Assert.Equal("Permission Applied Successfully", permissions.GrantPermission(new List<string> { group }, "permGPOApply", false));
            Assert.Equal("permGPOApply", permissions.dtPermissions.Select("NAME='" + group + "'").Single()["PERMISSION"].ToString());
            permissions.RemovePermission(new List<string> { group });
            Assert.Empty(permissions.dtPermissions.Select("NAME='" + group + "'"));
        }

        [Fact]
        public void DelegationOnTheDomainAddedAndRemoved()
        {
            Delegation delegation = new Delegation();

            // Unlike the other dialogs here, a successful AddDelegation is expected to return an
            // empty string rather than a success message.
            Assert.Equal("", delegation.AddDelegation(new List<string> { "executor1" }, "permSOMLink"));
            Assert.Single(delegation.dtDelegation.Select("NAME='executor1' AND PERMISSION='permSOMLink'"));
            // Removal is described by name, permission and a flag set to false; afterwards no
            // executor1 row remains for any permission.
            delegation.RemoveDelegation(new List<GPOPermissionsConstants> { new GPOPermissionsConstants("executor1", "permSOMLink", false) });
            Assert.Empty(delegation.dtDelegation.Select("NAME='executor1'"));
        }

        [Fact]
        public void ReplicationSettingsSavedAreShownAgainWithTheControllers()
        {
            Replication replication = new Replication();
            // chkReplicate is indexed by action key; only CREATEGPO is ticked, so a reloaded
            // dialog must show it checked and DELETEGPO unchecked.
            replication.chkReplicate["CREATEGPO"].Checked = true;

            Assert.Equal("Replication Settings Saved Successfully", replication.SaveSettings());
            Replication again = new Replication();
            Assert.True(again.chkReplicate["CREATEGPO"].Checked);
            Assert.False(again.chkReplicate["DELETEGPO"].Checked);
            // The reloaded dialog also lists the domain controllers, matched case-insensitively,
            // and DC1 must be among them.
            Assert.Contains(again.dtDCs.Rows.Cast<DataRow>(), r => r["DCName"].ToString().ToUpper() == "DC1");
        }

        [Fact]
        public void ReplicationStatusOfAGpoPerController()
        {
            // The status table has one row per controller; Single requires exactly one controller
            // here, and the seeded GPO must be in sync on it.
            DataTable status = new FormDetectReplication(Gpo("Sales Policy").MasterGridSelectedID).dtStatus;

            DataRow dc = status.Rows.Cast<DataRow>().Single();
            Assert.Equal("In Sync", dc["Status"]);
        }

        [Fact]
        public void WorkflowGroupMemberAddedAndRemoved()
        {
            UCWFUsers users = new UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS);

            // AddMembers takes name-to-DN pairs while RemoveMembers takes DNs; the members table
            // must show user1 after adding and no longer after removing.
            Assert.Equal("Added Successfully", users.AddMembers(new Dictionary<string, string> { { "user1", "CN=user1,CN=Users,DC=corp,DC=test" } }));
            Assert.Single(users.dtMembers.Select("Name='user1'"));
            Assert.Equal("Removed Successfully", users.RemoveMembers(new List<string> { "CN=user1,CN=Users,DC=corp,DC=test" }));
            Assert.Empty(users.dtMembers.Select("Name='user1'"));
        }

        [Fact]
        public void ComparerMarksTheDifferences()
        {
            HtmlCompare compare = new HtmlCompare();
            // Only the differing words are marked: gamma in the second text inside markup naming
            // green, beta in the first inside markup naming red, with the patterns allowing any
            // attributes between the colour and the closing bracket.
            compare.Compare("<p>alpha beta</p>", "<p>alpha gamma</p>");

            Assert.Matches("green[^>]*>gamma<", compare.htmlTextSecond);
            Assert.Matches("red[^>]*>beta<", compare.htmlTextFirst);
        }

        [Fact]
        public void RemoteGpUpdateFailureIsReported()
        {
            // The update to WS01 is expected to fail in this environment, and the failure is
            // returned as text starting with "Failed" rather than thrown.
            Assert.StartsWith("Failed", new GPUpdate().UpdateComputer("WS01"));
        }
    }
}
