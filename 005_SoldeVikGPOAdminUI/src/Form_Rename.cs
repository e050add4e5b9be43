/*
 * Renames the GPO selected in the master grid after checking the new name against the current one
 * and against the names in the table of loaded GPOs passed in. RenameGpo returns the message to
 * show and sets Edited only when GpoADDL reports a rename. The dialog closes only then.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Renames the selected GPO. Edited tells the caller to reload the grid.
    /// </summary>
    public class Form_Rename : BaseForm
    {
        MasterGridSelectedItems _Parent;
        DataTable dtAllGpos;
        public bool Edited = false;
        public TextBox txtGpoName;
        public Button btnOk;

        public Form_Rename(MasterGridSelectedItems parent, DataTable allGpos)
        {
            _Parent = parent;
            dtAllGpos = allGpos;
            InitializeComponent();
            txtGpoName.Text = _Parent.MasterGridSelectedGPOName;
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Rename GPO", 420, 110);
            FormBuilder.Label(this, "Current Name :", 12, 12, 100);
            FormBuilder.Label(this, _Parent.MasterGridSelectedGPOName, 116, 12, 290);
            FormBuilder.Label(this, "New Name :", 12, 42, 100);
            txtGpoName = FormBuilder.Add(this, new TextBox { MaxLength = 255 }, 116, 42, 290, 21);
            btnOk = FormBuilder.Add(this, new Button(), 230, 76, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 321, 76, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string message = RenameGpo(txtGpoName.Text);
            Cursor.Current = Cursors.Default;
            // When Edited is false, a warning icon is shown and the dialog stays open so the name
            // can be corrected.
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, Edited ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            if (Edited)
            {
                Close();
            }
        }

        /// <summary>
        /// Checks the new name against the loaded GPOs and renames the GPO; returns the message
        /// for the user.
        /// </summary>
        public string RenameGpo(string newName)
        {
            try
            {
                newName = newName.Trim();
                if (newName == "")
                {
                    return "Please Enter GPO Name";
                }
                if (newName == _Parent.MasterGridSelectedGPOName)
                {
                    return "Please Enter a Different Name";
                }
                // This match ignores case and includes the current GPO's own row. So a change only
                // in case, such as Sales to SALES, passes the check above but is refused here.
                if (dtAllGpos != null && dtAllGpos.Columns.Contains("GPO Name") && dtAllGpos.AsEnumerable().Any(r => string.Equals(r["GPO Name"].ToString(), newName, StringComparison.OrdinalIgnoreCase)))
                {
                    return "GPO Name Already Exists";
                }
                string result = GpoADDL.RenameGPO(AdDomain, _Parent.MasterGridSelectedID, newName);
                // Edited is set only on this exact text; an empty result is shown as GPO Not
                // Found.
                Edited = result == "Gpo Renamed Successfully";
                return result == "" ? "GPO Not Found" : result;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                // Exceptions are logged and their message returned, with Edited unchanged.
                return ex.Message;
            }
        }
    }
}
