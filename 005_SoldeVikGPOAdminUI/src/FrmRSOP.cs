using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.GPOAdmin_UI.Controls;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// RSOP Compare: hosts the RSOP control, which fetches the resultant policy of two
    /// user/computer pairs and shows them side by side; its Close button closes this form.
    /// </summary>
    public class FrmRSOP : BaseForm
    {
        public RSOP rsopControl;

        public FrmRSOP()
        {
            FormBuilder.Dialog(this, "RSOP Compare", 900, 640, true);
            rsopControl = new RSOP { Dock = DockStyle.Fill };
            Controls.Add(rsopControl);
        }
    }
}
