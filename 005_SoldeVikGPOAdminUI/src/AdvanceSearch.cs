/*
 * Finds GPOs by text and shows each found GPO's report. Search first loads every GPO the user may
 * see through AdObjectsDL.getAllGPO, passing the workflow-admin flag and the cloak layout. It then
 * either hands the whole table to GpoADDL.StringBasedSearch or keeps the rows whose name contains
 * the text. The result is stored in dtResult, bound to the grid and counted in lblCount.
 * ViewSelected reads GPO_ID and GPO Name from the selected row and opens a Report dialog.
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
    /// Finds GPOs whose name or whose settings report contains a text; a found GPO's report opens
    /// on double-click or View.
    /// </summary>
    public class AdvanceSearch : BaseForm
    {
        public TextBox txtSearch;
        public RadioButton rdnName;
        public RadioButton rdnSettings;
        public Label lblCount;
        public DataGridView grdResult;
        public DataTable dtResult;

        public AdvanceSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings option starts checked, so settings is the default search. AcceptButton
        /// makes Enter run a search. The hidden GPO_ID column stays in each bound row, where
        /// ViewSelected reads it.
        /// </summary>
        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, SoldeVik.GPOAdmin.Common.AppConstants.AdvanceSearch, 700, 440, true);
            Panel top = FormBuilder.Top(this, 64);
            FormBuilder.Label(top, "Search Text :", 12, 8, 90);
            txtSearch = FormBuilder.Add(top, new TextBox(), 104, 8, 380, 21);
            Button btnSearch = FormBuilder.Add(top, new Button(), 492, 7, 85, 23, "Search");
            btnSearch.Click += btnSearch_Click;
            rdnSettings = FormBuilder.Add(top, new RadioButton { Checked = true }, 104, 36, 130, 21, "GPO Settings");
            rdnName = FormBuilder.Add(top, new RadioButton(), 240, 36, 130, 21, "GPO Name");
            lblCount = FormBuilder.Label(top, "", 492, 36, 196);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "View", (s, e) => ViewSelected());
            grdResult = FormBuilder.Grid(this);
            grdResult.MultiSelect = false;
            FormBuilder.HideColumns(grdResult, "GPO_ID", "PATH");
            grdResult.DoubleClick += (s, e) => ViewSelected();
            AcceptButton = btnSearch;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (txtSearch.Text.Trim() == "")
            {
                MessageBox.Show("Please Enter Search Text", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            Search(txtSearch.Text.Trim(), rdnSettings.Checked);
            Cursor.Current = Cursors.Default;
            // Search always assigns dtResult (an empty table on error), so the count check cannot
            // meet null.
            if (dtResult.Rows.Count == 0)
            {
                MessageBox.Show("No Records Found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Loads the GPOs the user may see and keeps those whose settings report (or name)
        /// contains the text.
        /// </summary>
        public DataTable Search(string text, bool inSettings)
        {
            try
            {
                DataTable dtGpos = AdObjectsDL.getAllGPO(AdDomain, Table_Schemas.getShowAllGPO_Schema("1"), IS_WF_Admin, Table_Schemas.GPO_CLOAK_SETTINGS());
                // The name test ignores case, so "pol" matches "Default Policy". Aggregate imports
                // each match into a clone of dtGpos, so both branches yield the same columns for
                // the grid.
                dtResult = inSettings ? GpoADDL.StringBasedSearch(AdDomain, dtGpos, text)
                    : dtGpos.AsEnumerable().Where(r => r["GPO Name"].ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).Aggregate(dtGpos.Clone(), (dt, r) => { dt.ImportRow(r); return dt; });
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                dtResult = new DataTable();
            }
            grdResult.DataSource = dtResult;
            lblCount.Text = "No. of GPOs : " + dtResult.Rows.Count;
            return dtResult;
        }

        private void ViewSelected()
        {
            if (grdResult.SelectedRows.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so the first selected row is the only one.
            DataRow row = ((DataRowView)grdResult.SelectedRows[0].DataBoundItem).Row;
            Report report = new Report();
            report.htmlText = GPO_AD.ViewGPOReport(AdDomain, row["GPO_ID"].ToString());
            report.lblName.Text = row["GPO Name"].ToString();
            report.fillBrowser();
            report.ShowDialog(this);
            report.Dispose();
        }
    }
}
