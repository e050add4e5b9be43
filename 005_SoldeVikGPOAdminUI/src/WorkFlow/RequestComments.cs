using System;
using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI.WorkFlow
{
    /// <summary>
    /// Asks for the comment of a workflow step (approve, reject, schedule). The text is kept in the
    /// static comment, which the step's code reads after the dialog closes; Cancel leaves it empty.
    /// </summary>
    public class RequestComments : BaseForm
    {
        public static string comment = "";
        public TextBox txtComments;

        public RequestComments(string title)
        {
            comment = "";
            InitializeComponent(title);
        }

        private void InitializeComponent(string title)
        {
            FormBuilder.Dialog(this, title, 400, 200);
            FormBuilder.Label(this, "Comments :", 12, 8, 200);
            txtComments = FormBuilder.Add(this, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, MaxLength = 1000 }, 12, 32, 376, 120);
            Button btnOk = FormBuilder.Add(this, new Button(), 212, 164, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 303, 164, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            comment = txtComments.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
