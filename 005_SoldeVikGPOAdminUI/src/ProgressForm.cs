using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Busy indicator shown on its own thread while a long operation runs on the UI thread; the
    /// owner ends that thread when the work is done, and the thread disposes the form.
    /// </summary>
    public class ProgressForm : Form
    {
        public Label lblMessage;
        List<Form> disabled = new List<Form>();

        public ProgressForm(string message)
        {
            FormBuilder.Dialog(this, SoldeVik.GPOAdmin.Common.AppConstants.AppName, 360, 80);
            ControlBox = false;
            TopMost = true;
            lblMessage = FormBuilder.Label(this, message, 12, 10, 336);
            FormBuilder.Add(this, new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 }, 12, 42, 336, 20);
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnShown(EventArgs e)
        {
            disabled = Application.OpenForms.Cast<Form>().Where(f => f != this && !f.Enabled).ToList();
            base.OnShown(e);
        }

        /// <summary>
        /// Mono's modal loop gives the other windows back only when it returns normally, not when
        /// the thread is aborted; so the windows it disabled are enabled again here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (Form form in disabled.Where(f => disposing && f.IsHandleCreated && !f.IsDisposed))
                form.BeginInvoke(new MethodInvoker(() => form.Enabled = true));
            disabled.Clear();
            base.Dispose(disposing);
        }
    }
}
