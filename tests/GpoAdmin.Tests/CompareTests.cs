using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
            OpenCustomForms.compare(GpoADDL.getGpoIdByName(domain, "Unlinked Policy"), GpoADDL.getGpoIdByName(domain, "IT Security"), "Unlinked Policy", "IT Security", domain);
            FormCompare compare = Application.OpenForms.OfType<FormCompare>().Last();
            compare.Close();

            Assert.Equal("IT Security", compare.lblOld.Text);
            Assert.Matches("red[^>]*>MinimumPasswordLength<", compare.htmlTextOld);
            Assert.DoesNotContain("MinimumPasswordLength", compare.htmlTextNew);
        }

        [Fact]
        public void RsopLoggingOfASeededUserAndComputerNamesTheGposThatApply()
        {
            RSOPObject query = new RSOPObject { UserName = "requestor1", ComputerName = "WS01", ComputerSOM = "CN=WS01,OU=Workstations,OU=IT,DC=corp,DC=test", Mode = RSOPObject.ModeEnum.LOGGING };
            string report = GpoADDL.GetRSOPData(domain, query);

            Assert.Contains("<td>Sales Policy</td><td>Sales</td>", report);
            Assert.Contains("<td>IT Security</td>", report);
            Assert.Contains("<td>Disabled Settings Policy</td><td>Disabled GPO</td>", report);
        }

        [Fact]
        public void AdvanceSearchFindsAGpoByASetting()
        {
            DataTable found = new AdvanceSearch().Search("MinimumPasswordLength", true);

            Assert.Contains(found.Rows.Cast<DataRow>(), r => r["GPO Name"].ToString() == "IT Security");
            Assert.DoesNotContain(found.Rows.Cast<DataRow>(), r => r["GPO Name"].ToString() == "Sales Policy");
        }
    }
}
