/*
 * Contract for classes that hold an AD domain, a workflow configuration and an admin flag, with a
 * reset method.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin.BEL;

namespace SoldeVik.GPOAdmin_UI.Base
{
    public interface IBase
    {
        AD_Domain AdDomain { get; set; }
        WFConfiguration WF_Configuration { get; set; }
        bool IS_WF_Admin { get; set; }

        void ResetBaseData(); 
    }
}
