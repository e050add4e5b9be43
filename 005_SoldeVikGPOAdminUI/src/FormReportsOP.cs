/*
 * Lists the saved HTML GPO reports of a folder, newest first, and opens the selected one in a
 * Report window. When a path is stored, the starting folder is built from Startup_Directories and
 * AppConstants.ReportsFolderName; Browse replaces it with any folder. The grid is bound to the
 * table's sorted view. The hidden PATH column holds the full file name, which View or a
 * double-click reads back to open the report.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Lists the GPO reports saved by "Save All GPO Reports" (the folder last used for it, plus
    /// \Reports) and opens one in the report window.
    /// </summary>
    public class FormReportsOP : Form
    {
        public TextBox txtPath;
        public DataGridView grdReports;
        public DataTable dtReports;

        public FormReportsOP()
        {
            InitializeComponent();
            string stored = Startup_Directories.getReportPath();
            if (stored != "")
            {
                // Trailing slashes are trimmed first, so a stored path with or without one gives
                // the same folder. With nothing stored, the list stays empty until Browse is used.
                LoadReports(stored.TrimEnd('\\', '/') + AppConstants.ReportsFolderName);
            }
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Reports", 620, 420, true);
            Panel top = FormBuilder.Top(this, 36);
            FormBuilder.Label(top, "Reports Folder :", 12, 8, 100);
            txtPath = FormBuilder.Add(top, new TextBox { ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right }, 114, 8, 400, 21);
            Button btnBrowse = FormBuilder.Add(top, new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right }, 520, 7, 88, 23, "Browse...");
            btnBrowse.Click += btnBrowse_Click;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "View", (s, e) => ViewSelected());
            grdReports = FormBuilder.Grid(this);
            grdReports.MultiSelect = false;
            FormBuilder.HideColumns(grdReports, "PATH");
            grdReports.DoubleClick += (s, e) => ViewSelected();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the folder shown now.
                dialog.SelectedPath = txtPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadReports(dialog.SelectedPath);
                }
            }
        }

        /// <summary>
        /// Lists the .html files of the folder, newest first.
        /// </summary>
        public void LoadReports(string folder)
        {
            txtPath.Text = folder;
            dtReports = new DataTable();
            dtReports.Columns.Add("Report Name");
            dtReports.Columns.Add("Saved On", typeof(DateTime));
            dtReports.Columns.Add("PATH");
            try
            {
                // A missing folder gives an empty list. An error while reading is logged, and the
                // rows added so far are kept.
                if (Directory.Exists(folder))
                {
                    foreach (FileInfo file in new DirectoryInfo(folder).GetFiles("*.html"))
                    {
                        dtReports.Rows.Add(Path.GetFileNameWithoutExtension(file.Name), file.LastWriteTime, file.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            dtReports.DefaultView.Sort = "Saved On DESC";
            // Binding the view rather than the table keeps the newest-first order and makes each
            // bound row a DataRowView, as ViewSelected expects.
            grdReports.DataSource = dtReports.DefaultView;
        }

        private void ViewSelected()
        {
            if (grdReports.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select a Report", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataRowView row = (DataRowView)grdReports.SelectedRows[0].DataBoundItem;
            Report report = OpenReport(row["PATH"].ToString());
            report.ShowDialog(this);
            // ShowDialog does not dispose a form when it closes, so it is disposed here.
            report.Dispose();
        }

        /// <summary>
        /// Report window filled with the saved report file.
        /// </summary>
        public static Report OpenReport(string file)
        {
            Report report = new Report();
            // The whole file is read before fillBrowser is called, and the caller owns and must
            // dispose the returned Report.
            report.htmlText = File.ReadAllText(file);
            report.lblName.Text = Path.GetFileNameWithoutExtension(file);
            report.fillBrowser();
            return report;
        }
    }
}
