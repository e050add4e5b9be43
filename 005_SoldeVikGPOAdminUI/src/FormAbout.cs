/*
 * A small fixed dialog that shows the application name in bold 12-point Tahoma and the version of
 * the executing assembly, built directly in the constructor.
 */
using System.Reflection;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Product name and the version of this assembly.
    /// </summary>
    public class FormAbout : Form
    {
        public Label lblName;
        public Label lblVersion;

        public FormAbout()
        {
            FormBuilder.Dialog(this, "About " + AppConstants.AppName, 320, 110);
            lblName = FormBuilder.Label(this, AppConstants.AppName, 12, 12, 296);
            lblName.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold);
            lblName.Height = 26;
            lblVersion = FormBuilder.Label(this, "Version " + Assembly.GetExecutingAssembly().GetName().Version, 12, 44, 296);
            Button btnOk = FormBuilder.Add(this, new Button(), 223, 76, 85, 25, "OK");
            btnOk.Click += (s, e) => Close();
            AcceptButton = btnOk;
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog.
            CancelButton = btnOk;
        }
    }
}
