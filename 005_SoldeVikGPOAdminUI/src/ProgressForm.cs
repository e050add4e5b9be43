using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Busy indicator shown on its own thread while a long operation runs on the UI thread; the
    /// owner ends that thread when the work is done.
    /// </summary>
    public class ProgressForm : Form
    {
        public Label lblMessage;

        public ProgressForm(string message)
        {
            FormBuilder.Dialog(this, SoldeVik.GPOAdmin.Common.AppConstants.AppName, 360, 80);
            ControlBox = false;
            TopMost = true;
            lblMessage = FormBuilder.Label(this, message, 12, 10, 336);
            FormBuilder.Add(this, new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 }, 12, 42, 336, 20);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
