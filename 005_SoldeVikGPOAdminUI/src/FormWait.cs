using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// "Please wait" window without buttons, closed by its owner when the work is done.
    /// </summary>
    public class FormWait : Form
    {
        public Label lblMessage;

        public FormWait()
        {
            FormBuilder.Dialog(this, SoldeVik.GPOAdmin.Common.AppConstants.AppName, 260, 50);
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            lblMessage = FormBuilder.Label(this, "Please Wait...", 12, 14, 236);
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }
    }
}
