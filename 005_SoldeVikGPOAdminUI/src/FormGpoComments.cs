/*
 * Loads the comment of the GPO selected in the master grid when the form is built, and writes the
 * trimmed text back through GpoADDL on Save. Both calls use BaseForm's AdDomain and the ID from
 * the MasterGridSelectedItems passed in.
 */
using System;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Shows and edits the comment (description) of the selected GPO.
    /// </summary>
    public class FormGpoComments : BaseForm
    {
        MasterGridSelectedItems _Parent;
        public TextBox txtComments;

        public FormGpoComments(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            try
            {
                // A failed read is only logged, so the form still opens with an empty box.
                txtComments.Text = GpoADDL.getGPOComments(AdDomain, _Parent.MasterGridSelectedID);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Comments", 420, 220);
            FormBuilder.Label(this, "GPO : " + _Parent.MasterGridSelectedGPOName, 12, 10, 396);
            txtComments = FormBuilder.Add(this, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, MaxLength = 2047 }, 12, 36, 396, 140);
            Button btnSave = FormBuilder.Add(this, new Button(), 232, 186, 85, 25, "Save");
            btnSave.Click += btnSave_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 323, 186, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string message = SaveComments(txtComments.Text);
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Success is recognised only by this exact text; any other message keeps the dialog
            // open with the typed comment.
            if (message == "Successfully Saved")
            {
                Close();
            }
        }

        /// <summary>
        /// Writes the comment to the GPO; returns the message for the user.
        /// </summary>
        public string SaveComments(string comments)
        {
            return GpoADDL.addGpoComments(AdDomain, _Parent.MasterGridSelectedID, comments.Trim());
        }
    }
}
