using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using Xunit;

namespace GpoAdmin.Tests
{
    public class VocabularyTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void EachSnapInNodeGetsItsOwnBehaviour()
        {
            var expected = new Dictionary<AppConstants.FormType, string>
            {
                { AppConstants.FormType.MainForm, "MainFormBehaviour" }, { AppConstants.FormType.CloakForm, "CloakFormBehaviour" },
                { AppConstants.FormType.LockForm, "LockFormBehaviour" }, { AppConstants.FormType.CheckOutForm, "CheckOutFormBehaviour" },
                { AppConstants.FormType.CheckOutByMe, "MyCheckOutFormBehaviour" }, { AppConstants.FormType.LinkForm, "LinkFormBehaviour" },
                { AppConstants.FormType.UNLinkForm, "UnLinkFormBehaviour" }, { AppConstants.FormType.DisableForm, "DisableFormBehaviour" },
                { AppConstants.FormType.DeleteForm, "DeleteFormBehaviour" }, { AppConstants.FormType.ScheduledBackups, "ScheduledBackupsFormBehaviour" },
                { AppConstants.FormType.RequestCreate, "RequestCreateFormBehaviour" }, { AppConstants.FormType.RequestModify, "RequestModifyFormBehaviour" },
                { AppConstants.FormType.RequestDelete, "RequestDeleteFormBehaviour" }, { AppConstants.FormType.ScheduleGPO, "ScheduleGPOFormBehaviour" },
                { AppConstants.FormType.MyRequests, "MyRequestFormBehaviour" }, { AppConstants.FormType.DupicateForm, "DuplicateGPOFromBehaviour" },
                { AppConstants.FormType.NoSecurityFiltering, "NoSecurityFilterGPOSFormBehaviour" }, { AppConstants.FormType.ORPANEDGPOS, "OrphanedGPOSFormBehaviour" },
            };
            // The panel maps a node's text back to its FormType the same way (ExtensionMasterControl.onFormLoad).
            foreach (string text in AppConstants.ScopeNodesTypesALL.Values)
            {
                var formType = AppConstants.ScopeNodesTypesALL.Where(k => string.Compare(k.Value, text, true) == 0).Select(k => k.Key).FirstOrDefault();
                Assert.Equal(expected[formType], FormLoadManager.GetFormBehaviour(formType).GetType().Name);
            }
            foreach (AppConstants.FilterBasedMenu filter in Enum.GetValues(typeof(AppConstants.FilterBasedMenu)))
                Assert.Equal("FilterFormBehaviour", FormLoadManager.GetFormBehaviour((AppConstants.FormType)Enum.Parse(typeof(AppConstants.FormType), filter.ToString())).GetType().Name);
            Assert.Equal(AppConstants.ScopeNodesTypesEnum.LOCKED, FormLoadManager.GetFormBehaviour(AppConstants.FormType.LockForm).FormID);
            Assert.Null(FormLoadManager.GetFormBehaviour(AppConstants.FormType.Null));
        }

        [Fact]
        public void LockAndCloakWrittenByGpoXmlBLAreReadByTheViews()
        {
            AD_Domain domain = new AD_Domain { GlobalPath = folder };
            Directory.CreateDirectory(domain.GlobalPath);
            DataTable all = Table_Schemas.getShowAllGPO_Schema("1");
            DataRow gpo = all.NewRow();
            gpo["GPO_ID"] = "{11111111-2222-3333-4444-555555555555}";
            gpo["Gpo Name"] = "Sales";
            all.Rows.Add(gpo);

            Assert.Equal("", Gpo_Xml_BL.lockGPO(domain.GlobalPath, "{11111111-2222-3333-4444-555555555555}", AppConstants.GPO_LOCK.LOCK, "alice"));
            Assert.Equal("", Gpo_Xml_BL.cloakGPO(domain.GlobalPath, "{11111111-2222-3333-4444-555555555555}", "Sales", AppConstants.GPO_CLOAK.CLOAK, "alice"));

            CommonFormBehaviour.objAdDomain = domain;
            CommonFormBehaviour.dtAllGpos = all;
            DataTable locked = FormLoadManager.GetFormBehaviour(AppConstants.FormType.LockForm).GetFormData();
            Assert.Equal("alice", locked.Rows.Cast<DataRow>().Single()["LockedBy"]);
            DataTable cloaked = GpoAppSettings_Xml_DL.getCloakedGPOS(Table_Schemas.GPO_CLOAK_SETTINGS(), domain.GlobalPath);
            Assert.Equal("Sales", cloaked.Rows.Cast<DataRow>().Single()["Gpo Name"]);

            Gpo_Xml_BL.lockGPO(domain.GlobalPath, "{11111111-2222-3333-4444-555555555555}", AppConstants.GPO_LOCK.UNLOCK, "alice");
            Assert.Empty(FormLoadManager.GetFormBehaviour(AppConstants.FormType.LockForm).GetFormData().Rows);
        }
    }
}
