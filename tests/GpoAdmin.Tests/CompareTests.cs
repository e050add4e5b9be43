/*
 * Checks the compare, text view, RSOP and advanced search output against the seeded GPOs by
 * reading form fields and generated HTML. The constructor gives the domain to the UI base through
 * a BaseForm; Dispose resets it and deletes the temp folder. Forms a test opens are closed or
 * disposed within that test, and private controls are reached by reflection.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.DAL.Objects;
using SoldeVik.GPOAdmin_UI;
using SoldeVik.GPOAdmin_UI.Base;
using Xunit;

namespace GpoAdmin.Tests
{
    // Compare, RSOP and advance search against the seeded GPOs of the Samba DC.
    public class CompareTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        private readonly AD_Domain domain;

        public CompareTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            new BaseForm().AdDomain = domain;
        }

        public void Dispose()
        {
            new BaseForm().ResetBaseData();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CompareOfTwoGposMarksTheSettingOnlyOneHas()
        {
            // compare opens a form instead of returning one, so the newest FormCompare among the
            // open forms is taken; it is closed at once, and its fields are still read after
            // closing.
            OpenCustomForms.compare(GpoADDL.getGpoIdByName(domain, "Unlinked Policy"), GpoADDL.getGpoIdByName(domain, "IT Security"), "Unlinked Policy", "IT Security", domain);
            FormCompare compare = Application.OpenForms.OfType<FormCompare>().Last();
            compare.Close();

            // The second GPO passed to compare is shown on the old side.
            Assert.Equal("IT Security", compare.lblOld.Text);
            // Only IT Security has the setting, so its side marks the setting in red and the other
            // side does not contain it.
            Assert.Matches("red[^>]*>MinimumPasswordLength<", compare.htmlTextOld);
            Assert.DoesNotContain("MinimumPasswordLength", compare.htmlTextNew);
        }

        [Fact]
        public void TextViewMarksTheSearchMatchOnceAndLeavesOutTheHiddenSummary()
        {
            // A GPO found by a settings search, as its details open; then its report shown again unmarked in the same pane.
            MasterGridSelectedItems found = new MasterGridSelectedItems(GpoADDL.getGpoIdByName(domain, "IT Security"), "", "", "IT Security", null) { Locked = true, SearchType = AppConstants.GPO_Search.StringBased, SearchText = "MinimumPasswordLength" };
            using (GPODetailsAdvance details = new GPODetailsAdvance(found))
            {
                // The browser and the HTML are private fields read by reflection; the rendered
                // text appears in the single RichTextBox that sits beside the browser.
                WebBrowser browser = (WebBrowser)typeof(GPODetailsAdvance).GetField("webBrowser1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
                string shown = (string)typeof(GPODetailsAdvance).GetField("htmlText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
                RichTextBox box = browser.Parent.Controls.OfType<RichTextBox>().Single();
                // Selecting the first character of the first match lets SelectionColor report how
                // the match is marked.
                box.Select(box.Text.IndexOf("MinimumPasswordLength"), 1);
                Assert.Equal(Color.Blue, box.SelectionColor);
                // "Unique ID" belongs to the summary, which is shown while the GPO is not checked
                // out.
                Assert.Contains("Unique ID", box.Text);

                // With the yellow highlight turned to black, the same text must render without the
                // blue mark, so the blue comes from that highlight.
                Report.ShowText(browser, shown.Replace("color=yellow", "color=black"));
                box.Select(box.Text.IndexOf("MinimumPasswordLength"), 1);
                Assert.NotEqual(Color.Blue, box.SelectionColor);
            }

            // Checked out: the details show the working copy (here IT Security itself) with its summary hidden, and the match marked.
            found.MasterGridCopyGPOID = "IT Security";
            // With a copy id set, the details treat the GPO as checked out.
            using (GPODetailsAdvance details = new GPODetailsAdvance(found))
            {
                WebBrowser browser = (WebBrowser)typeof(GPODetailsAdvance).GetField("webBrowser1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(details);
                RichTextBox box = browser.Parent.Controls.OfType<RichTextBox>().Single();
                Assert.DoesNotContain("Unique ID", box.Text);
                box.Select(box.Text.IndexOf("MinimumPasswordLength"), 1);
                Assert.Equal(Color.Blue, box.SelectionColor);
            }
        }

        [Fact]
        public void RsopLoggingOfASeededUserAndComputerNamesTheGposThatApply()
        {
            RSOPObject query = new RSOPObject { UserName = "requestor1", ComputerName = "WS01", ComputerSOM = "CN=WS01,OU=Workstations,OU=IT,DC=corp,DC=test", Mode = RSOPObject.ModeEnum.LOGGING };
            string report = GpoADDL.GetRSOPData(domain, query);

            // In the report's HTML table, each row pairs a GPO with the container it is linked to.
            Assert.Contains("<td>Sales Policy</td><td>Sales</td>", report);
            Assert.Contains("<td>IT Security</td>", report);
            Assert.Contains("<td>Disabled Settings Policy</td><td>Disabled GPO</td>", report);
        }

        [Fact]
        public void AdvanceSearchFindsAGpoByASetting()
        {
            DataTable found = new AdvanceSearch().Search("MinimumPasswordLength", true);

            Assert.Contains(found.Rows.Cast<DataRow>(), r => r["GPO Name"].ToString() == "IT Security");
            // The search must not return Sales Policy.
            Assert.DoesNotContain(found.Rows.Cast<DataRow>(), r => r["GPO Name"].ToString() == "Sales Policy");
        }
    }
}
