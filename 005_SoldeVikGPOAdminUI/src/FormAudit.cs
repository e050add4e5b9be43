/*
 * Lists the audit report files of the chosen day range and deletes them on request. GetAuditFiles
 * finds files by the audit prefix in the audit folder, keeps those whose name parses to a day
 * inside the range, and counts each file's GPO_AUDIT_TBL rows. ListAuditReports binds the sorted
 * view of that table and keeps the table in dtFiles. Delete works on dtFiles, the set last listed,
 * then lists again so the grid shows what is left.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Deletes the daily audit reports (GpoWFAuditing_dd MMM yyyy.xml in the audit folder) of a
    /// date range.
    /// </summary>
    public class FormAudit : BaseForm
    {
        public DateTimePicker dtpFrom;
        public DateTimePicker dtpTo;
        public DataGridView grdAudit;
        /// <summary>
        /// Last listed files with their full paths; Delete acts on these rows, not on the current
        /// picker dates.
        /// </summary>
        public DataTable dtFiles;

        public FormAudit()
        {
            InitializeComponent();
            ListAuditReports();
        }

        /// <summary>
        /// The hidden PATH column still holds each file's full path, which the delete and the audit
        /// report form read.
        /// </summary>
        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Delete Audit Reports", 520, 380, true);
            Panel top = FormBuilder.Top(this, 36);
            FormBuilder.Label(top, "From :", 12, 8, 45);
            dtpFrom = FormBuilder.Add(top, new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddMonths(-1) }, 58, 8, 120, 21);
            FormBuilder.Label(top, "To :", 190, 8, 35);
            dtpTo = FormBuilder.Add(top, new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today }, 226, 8, 120, 21);
            Button btnShow = FormBuilder.Add(top, new Button(), 358, 7, 80, 23, "Show");
            btnShow.Click += (s, e) => ListAuditReports();
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Delete", btnDelete_Click);
            grdAudit = FormBuilder.Grid(this);
            FormBuilder.HideColumns(grdAudit, "PATH");
        }

        /// <summary>
        /// Folder of the daily audit reports: the audit path of the settings plus \GPOAuditReports.
        /// </summary>
        public static string AuditFolder(AD_Domain domain)
        {
            return domain.AuditPath + AppConstants.AuditPath;
        }

        /// <summary>
        /// The audit report files whose day lies in the range, with their number of entries.
        /// </summary>
        public static DataTable GetAuditFiles(string folder, DateTime from, DateTime to)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Report Date", typeof(DateTime));
            dt.Columns.Add("Entries", typeof(int));
            dt.Columns.Add("PATH");
            // Leading backslashes are trimmed so the constant can serve as the start of a file
            // name and as the search pattern.
            string prefix = AppConstants.wfAuditingGlobalPath.TrimStart('\\');
            if (!Directory.Exists(folder))
            {
                return dt;
            }
            foreach (FileInfo file in new DirectoryInfo(folder).GetFiles(prefix + "*.xml"))
            {
                DateTime day;
                // The part after the prefix must be exactly a dd MMM yyyy date in the current
                // culture's month names, else the file is skipped. .Date drops the pickers' time
                // of day so both ends are whole days: a From of 3 May 14:00 still takes the report
                // of 3 May.
                if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(file.Name).Substring(prefix.Length), "dd MMM yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out day)
                    && day >= from.Date && day <= to.Date)
                {
                    DataSet ds = XmlHelper.ReadXml(file.FullName, OpenCustomForms.GPOAuditDt());
                    dt.Rows.Add(day, ds.Tables["GPO_AUDIT_TBL"].Rows.Count, file.FullName);
                }
            }
            // Only the view is sorted; the rows stay in directory order, so callers wanting date
            // order read DefaultView.
            dt.DefaultView.Sort = "Report Date";
            return dt;
        }

        public void ListAuditReports()
        {
            try
            {
                dtFiles = GetAuditFiles(AuditFolder(AdDomain), dtpFrom.Value, dtpTo.Value);
                grdAudit.DataSource = dtFiles.DefaultView;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dtFiles == null || dtFiles.Rows.Count == 0)
            {
                MessageBox.Show("No Audit Reports in the Selected Dates", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show("Delete " + dtFiles.Rows.Count + " Audit Report(s)?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                MessageBox.Show(DeleteAuditReports(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ListAuditReports();
            }
        }

        /// <summary>
        /// Deletes the listed audit reports; returns the message for the user.
        /// </summary>
        public string DeleteAuditReports()
        {
            int deleted = 0;
            // A failing delete is logged and skipped so the rest still go; only successes are
            // counted in the message.
            foreach (DataRow row in dtFiles.Rows)
            {
                try
                {
                    File.Delete(row["PATH"].ToString());
                    deleted++;
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex);
                }
            }
            return deleted + " Audit Report(s) Deleted";
        }
    }
}
