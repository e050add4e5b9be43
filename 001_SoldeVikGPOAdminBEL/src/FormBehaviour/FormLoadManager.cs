/*
 * Maps a form type to a newly built IFormBehaviour, so no behaviour object is shared between forms
 * through this factory. Most types have a class of their own. The five link and setting-disabled
 * filter types share FilterFormBehaviour, which is given the matched type so one class serves all
 * five.
 */
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public class FormLoadManager
    {
        /// <summary>
        /// To get the form behaviour accroding the form types.
        /// </summary>
        public static IFormBehaviour GetFormBehaviour(AppConstants.FormType formType)
        {
            // This stays null for any FormType with no case below, and the switch has no default,
            // so callers must check the result before use.
            IFormBehaviour behaviour = null;

            switch (formType)
            {
                
                // Nothing is cached, so two calls with the same type return separate instances.
                case AppConstants.FormType.MainForm:
                    behaviour = new MainFormBehaviour();
                    break;

                case AppConstants.FormType.CloakForm:
                    behaviour = new CloakFormBehaviour();
                    break;

                case AppConstants.FormType.LockForm:
                    behaviour = new LockFormBehaviour();
                    break;

                case AppConstants.FormType.CheckOutForm:
                    behaviour = new CheckOutFormBehaviour();
                    break;

                // The deleted GPOs view.
                case AppConstants.FormType.DeleteForm:
                    behaviour = new DeleteFormBehaviour();
                    break;

                case AppConstants.FormType.DisableForm:
                    behaviour = new DisableFormBehaviour();
                    break;

                case AppConstants.FormType.LinkForm:
                    behaviour = new LinkFormBehaviour();
                    break;

                // The three request types each get their own class, unlike the filter types
                // further down.
                case AppConstants.FormType.RequestCreate:
                    behaviour = new RequestCreateFormBehaviour();
                    break;
                case AppConstants.FormType.RequestModify:
                    behaviour = new RequestModifyFormBehaviour();
                    break;
                case AppConstants.FormType.RequestDelete:
                    behaviour = new RequestDeleteFormBehaviour();
                    break;

                case AppConstants.FormType.ScheduleGPO:
                    behaviour = new ScheduleGPOFormBehaviour();
                    break;

                case AppConstants.FormType.MyRequests:
                    behaviour = new MyRequestFormBehaviour();
                    break;

                case AppConstants.FormType.ScheduledBackups:
                    behaviour = new ScheduledBackupsFormBehaviour();
                    break;
                case AppConstants.FormType.UNLinkForm:
                    behaviour = new UnLinkFormBehaviour();
                    break;
                // The checked-out-by-me view uses MyCheckOutFormBehaviour, while CheckOutForm uses
                // CheckOutFormBehaviour.
                case AppConstants.FormType.CheckOutByMe:
                    behaviour = new MyCheckOutFormBehaviour();
                    break;
                case AppConstants.FormType.DupicateForm:
                    behaviour = new DuplicateGPOFormBehaviour();
                    break;
                case AppConstants.FormType.NoSecurityFiltering:
                    behaviour = new NoSecurityFilterGPOSFormBehaviour();
                    break;
                case AppConstants.FormType.ORPANEDGPOS:
                    behaviour = new OrphanedGPOSFormBehaviour();
                    break;
                // Each of these five cases passes the same value it matched into the constructor.
                case AppConstants.FormType.DOMAINLINKEDGPOS:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.DOMAINLINKEDGPOS);
                    break;
                case AppConstants.FormType.SITELINKEDGPOS:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.SITELINKEDGPOS);
                    break;
                case AppConstants.FormType.OULINKEDGPOS:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.OULINKEDGPOS);
                    break;
                case AppConstants.FormType.USERSETTINGDISABLEDGPO:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.USERSETTINGDISABLEDGPO);
                    break;
                case AppConstants.FormType.COMPUTERSETTINGDISABLEDGPO:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.COMPUTERSETTINGDISABLEDGPO);
                    break;
            }

            return behaviour;
        }
    }
}
