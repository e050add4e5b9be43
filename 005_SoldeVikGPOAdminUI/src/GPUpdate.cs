/*
 * Starts a Group Policy refresh on remote computers and shows the status of each computer in a
 * grid. Computers picked from the directory are added to dtComputers without duplicates. Update
 * walks the rows in order on the UI thread and writes each computer's result from UpdateComputer
 * into its Status cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Management;
using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Remote Group Policy update: starts "gpupdate" on each chosen computer through WMI
    /// (Win32_Process.Create on the computer, with the domain credentials) and shows the outcome
    /// per computer.
    /// </summary>
    public class GPUpdate : BaseForm
    {
        public DataTable dtComputers;
        public DataGridView grdComputers;
        public CheckBox chkForce;

        public GPUpdate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GP Update", 520, 340, true);
            dtComputers = new DataTable { Columns = { "Computer", "Status" } };
            grdComputers = FormBuilder.Grid(this);
            grdComputers.Dock = DockStyle.Fill;
            grdComputers.DataSource = dtComputers;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            CancelButton = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Update", btnUpdate_Click);
            FormBuilder.Button(bar, "Add Computers", btnAdd_Click, 110);
            chkForce = new CheckBox { Text = "Force", Checked = true, Size = new System.Drawing.Size(70, 25) };
            bar.Controls.Add(chkForce);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (FormAdObjectPicker picker = new FormAdObjectPicker(new List<string> { "computer" }, false))
            {
                if (picker.ShowDialog() == DialogResult.OK)
                {
                    foreach (string name in picker.SelectedObjects.Keys)
                    {
                        // Quotes in a name are doubled for the Select filter, so O'Neil becomes
                        // 'O''Neil'. A computer that is already listed is skipped.
                        if (dtComputers.Select("Computer='" + name.Replace("'", "''") + "'").Length == 0)
                            dtComputers.Rows.Add(name, "");
                    }
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (dtComputers.Rows.Count == 0)
            {
                MessageBox.Show("Please Add Computers", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            foreach (DataRow row in dtComputers.Rows)
            {
                // Each call waits until the remote create returns or fails. An exception becomes a
                // Failed status instead of stopping the loop.
                row["Status"] = UpdateComputer(row["Computer"].ToString());
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starts gpupdate on the computer; returns the status text shown for it.
        /// </summary>
        public string UpdateComputer(string computer)
        {
            try
            {
                ConnectionOptions options = new ConnectionOptions { Username = (AdDomain.ONLYDOMAINNAME ?? AdDomain.DomainName) + "\\" + AdDomain.UserName, Password = AdDomain.Password, Impersonation = ImpersonationLevel.Impersonate };
                // The computer name is qualified with the domain name to reach its root\cimv2
                // namespace.
                ManagementScope scope = new ManagementScope("\\\\" + computer + "." + AdDomain.DomainName + "\\root\\cimv2", options);
                scope.Connect();
                using (ManagementClass process = new ManagementClass(scope, new ManagementPath("Win32_Process"), null))
                {
                    // The arguments of Win32_Process.Create are the command line, working
                    // directory, startup info, and an out slot that receives the process id, which
                    // is read back from args[3].
                    object[] args = { "gpupdate" + (chkForce.Checked ? " /force" : ""), null, null, 0 };
                    // Zero is the success code; any other value is reported together with the
                    // code.
                    uint result = Convert.ToUInt32(process.InvokeMethod("Create", args));
                    return result == 0 ? "Update Started (process " + args[3] + ")" : "Failed (Win32_Process.Create returned " + result + ")";
                }
            }
            catch (Exception ex)
            {
                LogError.Publish("GP Update on " + computer + ": " + ex.Message);
                return "Failed: " + ex.Message;
            }
        }
    }
}
