/*
 * Backs up one GPO or all GPOs to a folder right away through GpoADDL, or passes the same choice,
 * with frequency, start date and time, to Gpo_Xml_BL.scheduleBackup. Backup validates the folder
 * first and returns a message plus a done flag. The OK handler shows the message and closes the
 * dialog only when done is true. The Schedule group is enabled only while Schedule Backup is
 * ticked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Backs up the selected GPO (or all GPOs) with a comment to a folder, now or on a schedule
    /// that the service runs. The caller ticks rdnImmediateBkp or rdnScheduleBkp before showing it.
    /// </summary>
    public class Form_Backup : BaseForm
    {
        MasterGridSelectedItems _Parent;
        public RadioButton rdnImmediateBkp;
        public RadioButton rdnScheduleBkp;
        public CheckBox chkAllGpos;
        public TextBox txtPath;
        public TextBox txtComments;
        public ComboBox cmbFrequency;
        public DateTimePicker dtpDate;
        public ComboBox cmbHours;
        public ComboBox cmbMinutes;
        GroupBox grpSchedule;

        public Form_Backup(MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            try
            {
                // The default folder comes from the domain settings; a failure is logged and
                // leaves the box empty.
                txtPath.Text = AdDomain.BackupPath;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Backup GPO", 460, 330);
            FormBuilder.Label(this, "GPO :", 12, 12, 90);
            FormBuilder.Label(this, _Parent.MasterGridSelectedGPOName, 104, 12, 250);
            chkAllGpos = FormBuilder.Add(this, new CheckBox(), 360, 12, 90, 21, "All GPOs");
            FormBuilder.Label(this, "Location :", 12, 42, 90);
            txtPath = FormBuilder.Add(this, new TextBox(), 104, 42, 250, 21);
            Button btnBrowse = FormBuilder.Add(this, new Button(), 360, 41, 88, 23, "Browse...");
            btnBrowse.Click += btnBrowse_Click;
            FormBuilder.Label(this, "Comments :", 12, 72, 90);
            txtComments = FormBuilder.Add(this, new TextBox { Multiline = true }, 104, 72, 344, 50);
            rdnImmediateBkp = FormBuilder.Add(this, new RadioButton { Checked = true }, 104, 130, 140, 21, "Backup Now");
            rdnScheduleBkp = FormBuilder.Add(this, new RadioButton(), 250, 130, 150, 21, "Schedule Backup");
            rdnScheduleBkp.CheckedChanged += (s, e) => grpSchedule.Enabled = rdnScheduleBkp.Checked;
            grpSchedule = FormBuilder.Add(this, new GroupBox { Enabled = false }, 12, 158, 436, 124, "Schedule");
            FormBuilder.Label(grpSchedule, "Frequency :", 10, 20, 80);
            cmbFrequency = FormBuilder.Add(grpSchedule, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 92, 20, 150, 21);
            cmbFrequency.Items.AddRange(AppConstants.Gpo_Schedule_BackupFreq.ToArray());
            cmbFrequency.SelectedIndex = 0;
            FormBuilder.Label(grpSchedule, "Start Date :", 10, 52, 80);
            dtpDate = FormBuilder.Add(grpSchedule, new DateTimePicker { Format = DateTimePickerFormat.Short }, 92, 52, 150, 21);
            FormBuilder.Label(grpSchedule, "Time :", 10, 84, 80);
            cmbHours = FormBuilder.Add(grpSchedule, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 92, 84, 60, 21);
            cmbHours.Items.AddRange(AppConstants.Gpo_Schedule_Backup_Hrs.ToArray());
            cmbHours.SelectedIndex = 0;
            cmbMinutes = FormBuilder.Add(grpSchedule, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 158, 84, 60, 21);
            cmbMinutes.Items.AddRange(AppConstants.Gpo_Schedule_Backup_Mins.ToArray());
            cmbMinutes.SelectedIndex = 0;
            Button btnOk = FormBuilder.Add(this, new Button(), 272, 294, 85, 25, "OK");
            btnOk.Click += btnOk_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 363, 294, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FormBuilder.BrowseFolder(txtPath);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool done;
            string message = Backup(out done);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, done ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            if (done)
            {
                Close();
            }
        }

        /// <summary>
        /// Runs the backup now, or stores the schedule (GPO_ID "0" stands for all GPOs); returns
        /// the message for the user.
        /// </summary>
        public string Backup(out bool done)
        {
            done = false;
            try
            {
                // Spaces and trailing slashes are removed before the checks, so " D:\Bkp\ "
                // becomes D:\Bkp.
                string path = txtPath.Text.Trim().TrimEnd('\\', '/');
                if (path == "")
                {
                    return "Please Select Backup Location";
                }
                if (!Directory.Exists(path))
                {
                    return "Invalid Path";
                }
                string comments = txtComments.Text.Trim();
                if (rdnScheduleBkp.Checked)
                {
                    // With All GPOs ticked, the schedule is stored under the name All GPOs and ID
                    // 0. done is set only on the exact text Scheduled Successfully.
                    string result = Gpo_Xml_BL.scheduleBackup(chkAllGpos.Checked ? "All GPOs" : _Parent.MasterGridSelectedGPOName, chkAllGpos.Checked ? "0" : _Parent.MasterGridSelectedID,
                        path, cmbFrequency.Text, dtpDate.Value.ToShortDateString(), cmbHours.Text, cmbMinutes.Text, comments);
                    done = result == "Scheduled Successfully";
                    return result;
                }
                if (chkAllGpos.Checked)
                {
                    // For all GPOs, done is true whatever text backupAllGPO returns, so the dialog
                    // closes after showing it.
                    done = true;
                    return GpoADDL.backupAllGPO(AdDomain, path, Table_Schemas.GPO_APP_SETTINGS("1"), Table_Schemas.GPO_CLOAK_SETTINGS(), IS_WF_Admin);
                }
                string status = GpoADDL.backupGPO(AdDomain, _Parent.MasterGridSelectedID, path, comments);
                // Only SUCCESS counts. Any other status is shown as it is, and the dialog stays
                // open for a correction.
                done = status == "SUCCESS";
                return done ? "Backup Successfully Created" : status;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                // An exception is logged and its message returned, with done still false.
                return ex.Message;
            }
        }
    }
}
