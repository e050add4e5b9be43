/*
 * Shows a report DataTable supplied by the caller in a grid with a record count, and exports it as
 * a CSV file. The table is bound only in the Load handler, so dtDomainLinkedGpo must be assigned
 * before the form is shown. The GPO_ID column stays hidden. Export asks for a folder and names the
 * file after the heading label.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Grid for the Reports menu (linked, unlinked, blocked-inheritance and settings-disabled
    /// GPOs). The caller sets dtDomainLinkedGpo and, for reports other than domain-linked GPOs,
    /// lblReportHeading and Text; the grid is bound when the form loads.
    /// </summary>
    public class FormReportDomainLinkedGPO : Form
    {
        public DataTable dtDomainLinkedGpo;
        public Label lblReportHeading;
        public Label lblCount;
        public DataGridView grdReport;

        public FormReportDomainLinkedGPO()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Domain Linked GPOs Report", 760, 460, true);
            Panel top = FormBuilder.Top(this, 32);
            lblReportHeading = FormBuilder.Label(top, "Domain Linked GPOs Report", 12, 6, 500);
            lblReportHeading.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold);
            lblCount = FormBuilder.Label(top, "", 520, 6, 228);
            lblCount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Export", btnExport_Click);
            grdReport = FormBuilder.Grid(this);
            FormBuilder.HideColumns(grdReport, "GPO_ID");
            Load += (s, e) => BindReport();
        }

        public void BindReport()
        {
            grdReport.DataSource = dtDomainLinkedGpo;
            // A null table is counted as 0 records instead of failing.
            lblCount.Text = "No. of Records : " + (dtDomainLinkedGpo == null ? 0 : dtDomainLinkedGpo.Rows.Count);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowser fb = new FolderBrowser();
                fb.lblInfo.Text = "Location to Store the Report";
                fb.ShowDialog();
                fb.Dispose();
                // The file is written only when a folder was chosen. Its name is the heading plus
                // .csv, so folder C:\Out with heading Unlinked GPOs gives C:\Out\Unlinked
                // GPOs.csv.
                if (fb.pathSelected)
                {
                    File.WriteAllText(fb.path + "\\" + lblReportHeading.Text + ".csv", ToCsv(dtDomainLinkedGpo));
                    MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Comma-separated text of the table with a header line; every value is quoted.
        /// </summary>
        public static string ToCsv(DataTable dt)
        {
            // Header names and values are each wrapped in double quotes with inner quotes doubled,
            // so 5" Disk becomes "5"" Disk". Null and DBNull become "", and each line ends with
            // CRLF.
            Func<object, string> quote = v => "\"" + Convert.ToString(v).Replace("\"", "\"\"") + "\"";
            string csv = string.Join(",", dt.Columns.Cast<DataColumn>().Select(c => quote(c.ColumnName))) + "\r\n";
            foreach (DataRow row in dt.Rows)
            {
                csv += string.Join(",", row.ItemArray.Select(quote)) + "\r\n";
            }
            return csv;
        }
    }
}
