using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    /// <summary>
    /// Maps each form type to the behaviour that supplies its title, data, grid columns and context
    /// menu.
    /// </summary>
    public class FormLoadManager
    {
        /// <summary>
        /// To get the form behaviour accroding the form types.
        /// </summary>
        public static IFormBehaviour GetFormBehaviour(AppConstants.FormType formType)
        {
            // Any form type without a case here returns null, so callers must check before use.
            IFormBehaviour behaviour = null;

            switch (formType)
            {
                
                case AppConstants.FormType.ALL_GPOS_MAIN:
                    behaviour = new MainFormBehaviour();
                    break;

                case AppConstants.FormType.CLOAKED_GPOS:
                    behaviour = new CloakFormBehaviour();
                    break;

                case AppConstants.FormType.LOCKED_GPOS:
                    behaviour = new LockFormBehaviour();
                    break;

                case AppConstants.FormType.MYCHECKEDOUT_GPOS:
                    behaviour = new CheckOutFormBehaviour();
                    break;

                // Pending requests are shown with DeleteFormBehaviour.
                case AppConstants.FormType.MYPENDINGREQUESTS_GPOS:
                    behaviour = new DeleteFormBehaviour();
                    break;

                case AppConstants.FormType.DISABLED_GPOS:
                    behaviour = new DisableFormBehaviour();
                    break;

                case AppConstants.FormType.LINKED_GPOS:
                    behaviour = new LinkFormBehaviour();
                    break;

                case AppConstants.FormType.REQUEST_CREATE:
                    behaviour = new RequestCreateFormBehaviour();
                    break;
                case AppConstants.FormType.REQUEST_MODIFY:
                    behaviour = new RequestModifyFormBehaviour();
                    break;
                case AppConstants.FormType.REQUEST_DELETE:
                    behaviour = new RequestDeleteFormBehaviour();
                    break;

                case AppConstants.FormType.GPO_SCHEDULER:
                    behaviour = new ScheduleGPOFormBehaviour();
                    break;

                case AppConstants.FormType.MY_REQUESTS:
                    behaviour = new MyRequestFormBehaviour();
                    break;

                case AppConstants.FormType.SCHEDULED_BACKUPS:
                    behaviour = new ScheduledBackupsFormBehaviour();
                    break;
                case AppConstants.FormType.UNLINKED_GPOS:
                    behaviour = new UnLinkFormBehaviour();
                    break;
                // The checked-in view uses MyCheckOutFormBehaviour, while MYCHECKEDOUT_GPOS uses
                // CheckOutFormBehaviour.
                case AppConstants.FormType.MYCHECKEDEDIN_GPOS:
                    behaviour = new MyCheckOutFormBehaviour();
                    break;
                case AppConstants.FormType.DUPLICATE_GPOS:
                    behaviour = new DuplicateGPOFromBehaviour();
                    break;
                case AppConstants.FormType.NO_SECURITY_FILTER_GPOS:
                    behaviour = new NoSecurityFilterGPOSFormBehaviour();
                    break;
                case AppConstants.FormType.ORPHANED_GPOS:
                    behaviour = new OrphanedGPOSFormBehaviour();
                    break;
                // All filter views share one class, told apart by the form type passed in.
                case AppConstants.FormType.NTFS:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.NTFS);
                    break;
                case AppConstants.FormType.WMI_NAME_SPACE_CHILD:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.WMI_NAME_SPACE_CHILD);
                    break;
                case AppConstants.FormType.WMI_CLASS:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.WMI_CLASS);
                    break;
                case AppConstants.FormType.WMI_NAME_SPACE:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.WMI_NAME_SPACE);
                    break;
                case AppConstants.FormType.UDV:
                    behaviour = new FilterFormBehaviour(AppConstants.FormType.UDV);
                    break;
            }

            return behaviour;
        }
    }
}
