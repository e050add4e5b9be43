using System.Drawing;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// One domain controller in the credentials dialog's list: a radio button to make it the
    /// controller in use (named after the controller, so the dialog can untick the others) and
    /// its state. An unavailable controller cannot be chosen.
    /// </summary>
    public class UCDomainController : UserControl
    {
        public RadioButton rdnPrimary;
        public Label lblStatus;

        public UCDomainController(string dcName, bool isAvailable, bool isPrimary)
        {
            Size = new Size(360, 24);
            rdnPrimary = new RadioButton { Name = dcName, Text = dcName, Location = new Point(4, 2), Size = new Size(240, 20), Enabled = isAvailable, Checked = isAvailable && isPrimary };
            lblStatus = new Label { Text = isAvailable ? (isPrimary ? "Available (PDC)" : "Available") : "Unavailable", Location = new Point(250, 4), Size = new Size(106, 18) };
            Controls.Add(rdnPrimary);
            Controls.Add(lblStatus);
        }
    }
}
