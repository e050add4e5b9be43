/*
 * Checks the mapping from panel nodes to behaviours. Each node text in ScopeNodesTypesALL is
 * turned back into its FormType the way the panel does it, and FormLoadManager must return the
 * behaviour class the expected table names for that type. Every FilterBasedMenu value, parsed as
 * the FormType of the same name, must give FilterFormBehaviour. LockForm's behaviour must report
 * the LOCKED id, and FormType.Null gives no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.Common;
using Xunit;

namespace GpoAdmin.Tests
{
    public class VocabularyTests
    {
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
                { AppConstants.FormType.MyRequests, "MyRequestFormBehaviour" }, { AppConstants.FormType.DupicateForm, "DuplicateGPOFormBehaviour" },
                { AppConstants.FormType.NoSecurityFiltering, "NoSecurityFilterGPOSFormBehaviour" }, { AppConstants.FormType.ORPANEDGPOS, "OrphanedGPOSFormBehaviour" },
            };
            // The panel maps a node's text back to its FormType the same way (ExtensionMasterControl.onFormLoad).
            foreach (string text in AppConstants.ScopeNodesTypesALL.Values)
            {
                // The match ignores case and FirstOrDefault takes the first key with that text, so
                // two nodes sharing a text would map to one FormType. A FormType missing from
                // expected makes the indexer below throw KeyNotFoundException, failing the test.
                var formType = AppConstants.ScopeNodesTypesALL.Where(k => string.Compare(k.Value, text, true) == 0).Select(k => k.Key).FirstOrDefault();
                Assert.Equal(expected[formType], FormLoadManager.GetFormBehaviour(formType).GetType().Name);
            }
            // Enum.Parse throws for any filter that has no FormType of the same name, which also
            // fails the test.
            foreach (AppConstants.FilterBasedMenu filter in Enum.GetValues(typeof(AppConstants.FilterBasedMenu)))
                Assert.Equal("FilterFormBehaviour", FormLoadManager.GetFormBehaviour((AppConstants.FormType)Enum.Parse(typeof(AppConstants.FormType), filter.ToString())).GetType().Name);
            Assert.Equal(AppConstants.ScopeNodesTypesEnum.LOCKED, FormLoadManager.GetFormBehaviour(AppConstants.FormType.LockForm).FormID);
            Assert.Null(FormLoadManager.GetFormBehaviour(AppConstants.FormType.Null));
        }
    }
}
