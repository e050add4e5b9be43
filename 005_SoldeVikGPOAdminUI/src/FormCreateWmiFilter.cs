/*
 * Lets a user list, create, edit and delete Group Policy WMI filters. Load binds the grid through
 * AdObjectsDL.getWMIObjects into a four-column DataTable. Clicking a row copies its values into
 * the text boxes and the hidden TxtWmi_ID, which acts as the mode switch: when it is empty, save
 * creates a filter; otherwise save updates it and delete removes it. Each change builds a New-,
 * Set- or Remove-GPWmiFilter command and runs it through ExecutePowerShellScript after the text of
 * the hidden richTextBox1. On success the fields are cleared and the grid rebound; PowerShell
 * errors surface as exceptions shown in message boxes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using System.Management.Automation;
using System.Management.Automation.Runspaces;

using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;

namespace SoldeVik.GPOAdmin_UI
{
    public partial class FormCreateWmiFilter : Form
    {
        /// <summary>
        /// Passed to getWMIObjects on every bind, so whatever value it holds when Load runs decides
        /// which filters the grid lists.
        /// </summary>
        public AD_Domain adDomain = new AD_Domain();

        public FormCreateWmiFilter()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Checks the three fields in order and stops at the first blank one (whitespace-only
        /// counts as blank), then checks the name against the grid, then creates or updates. Each
        /// early return resets the cursor itself because the reset at the end is skipped.
        /// </summary>
        private void BtnSaveFilter_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (TxtFilterName.Text.Trim() == "")
            {
                MessageBox.Show("Please enter filter name", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TxtFilterName.Focus();
                this.Cursor = Cursors.Default;
                return;
            }

            if (TxtFilterDescription.Text.Trim() == "")
            {
                MessageBox.Show("Please enter filter description", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TxtFilterDescription.Focus();
                this.Cursor = Cursors.Default;
                return;
            }

            if (TxtFilterExpression.Text.Trim() == "")
            {
                MessageBox.Show("Please enter filter expression", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TxtFilterExpression.Focus();
                this.Cursor = Cursors.Default;
                return;
            }

            // The duplicate check reads the table from the last bind, so it only knows filters
            // listed at that time.
            DataTable dtWMI = (DataTable)dataGridViewWmiFilter.DataSource;

            // Single quotes are doubled to keep the Select expression valid, e.g. Win'10 becomes
            // [FilterName] = 'Win''10'. With the DataTable's default case-insensitive comparison,
            // Servers and servers also match.
            DataRow[] foundRows = dtWMI.Select("[FilterName] = '" + TxtFilterName.Text.Trim().Replace("'", "''") + "'");
            bool nameTaken = false;
            foreach (DataRow row in foundRows)
            {
                // A match whose GUID, braces removed, equals TxtWmi_ID is the filter being edited,
                // so keeping its own name is no conflict. In create mode TxtWmi_ID is empty and
                // every match counts, e.g. an edited row {ABC} compares as ABC and leaves
                // nameTaken false.
                if (row["GUID"].ToString().Replace("{", "").Replace("}", "") != TxtWmi_ID.Text)
                {
                    nameTaken = true;
                }
            }
            if (nameTaken)
            {
                MessageBox.Show("Filter name already exists", "Invalid Input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                TxtFilterName.Clear();
                TxtFilterName.Focus();
                this.Cursor = Cursors.Default;
                return;
            }

            // TxtWmi_ID is empty until a grid row is clicked, and every clear or successful change
            // empties it again.
            if (TxtWmi_ID.Text == "")
            {
                CreateWmiFilter();
            }
            else
            {
                UpdateWmiFilter();
            }

            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Emptying TxtWmi_ID along with the visible fields returns the next save to create mode.
        /// </summary>
        private void BtnClearForm_Click(object sender, EventArgs e)
        {
            try
            {
                TxtWmi_ID.Text = "";
                TxtFilterName.Text = "";
                TxtFilterDescription.Text = "";
                TxtFilterExpression.Text = "";
                dataGridViewWmiFilter.ClearSelection();
            }
            catch
            {
            }
        }


        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Builds a single New-GPWmiFilter command from the three trimmed fields and rebinds the
        /// grid once it succeeds.
        /// </summary>
        private void CreateWmiFilter()
        {
            StringBuilder strScript = new StringBuilder();
            try
            {
                // Each value sits inside a single-quoted PowerShell string, so embedded quotes are
                // doubled, e.g. It's is sent as 'It''s'.
                strScript.AppendLine("New-GPWmiFilter -Name '"
                    + TxtFilterName.Text.Trim().Replace("'", "''") + "' -Expression '" + TxtFilterExpression.Text.Trim().Replace("'", "''")
                    + "' -Description '" + TxtFilterDescription.Text.Trim().Replace("'", "''") + "'");

                Collection<PSObject> PSOutput = ExecutePowerShellScript(strScript.ToString());
                // Failures arrive as exceptions from ExecutePowerShellScript and go to the catch
                // below, so this branch handles a command that reported no error.
                if (PSOutput != null)
                {
                    MessageBox.Show("WMI filter created successfully.", "WMI Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    TxtWmi_ID.Text = "";
                    TxtFilterName.Text = "";
                    TxtFilterDescription.Text = "";
                    TxtFilterExpression.Text = "";
                    BindWmiFilters();
                    dataGridViewWmiFilter.ClearSelection();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Targets the filter by GUID rather than name, so the name itself can be changed in the
        /// same call.
        /// </summary>
        private void UpdateWmiFilter()
        {
            StringBuilder strScript = new StringBuilder();
            try
            {
                // The GUID comes from the hidden box that CellClick fills, with braces already
                // stripped.
                strScript.AppendLine("Set-GPWmiFilter -Guid '" + TxtWmi_ID.Text.Replace("'", "''")
                    + "' -Name '" + TxtFilterName.Text.Trim().Replace("'", "''") + "'  -Expression '"
                    + TxtFilterExpression.Text.Trim().Replace("'", "''") + "' -Description '"
                    + TxtFilterDescription.Text.Trim().Replace("'", "''") + "'");

                Collection<PSObject> PSOutput = ExecutePowerShellScript(strScript.ToString());

                if (PSOutput != null)
                {
                    TxtWmi_ID.Text = "";
                    TxtFilterName.Text = "";
                    TxtFilterDescription.Text = "";
                    TxtFilterExpression.Text = "";
                    BindWmiFilters();
                    dataGridViewWmiFilter.ClearSelection();
                    MessageBox.Show("WMI filter saved successfully.", "WMI Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// A fresh table replaces the grid's DataSource on each call; its column order GUID,
        /// FilterName, Description, Expression is what CellClick reads by position.
        /// </summary>
        private void BindWmiFilters()
        {
            DataTable dtWMI = new DataTable();
            try
            {
                dtWMI.Columns.Add("GUID", typeof(string));
                dtWMI.Columns.Add("FilterName", typeof(string));
                dtWMI.Columns.Add("Description", typeof(string));
                dtWMI.Columns.Add("Expression", typeof(string));

                AdObjectsDL.getWMIObjects(adDomain, dtWMI);

                dataGridViewWmiFilter.DataSource = dtWMI;
                
                if (dtWMI != null && dtWMI.Rows.Count > 0)
                {
                    LblFilterCount.Text = dtWMI.Rows.Count.ToString();
                }
                else
                {
                    LblFilterCount.Text = "0";
                }

                if ((dataGridViewWmiFilter.Columns != null) && (dataGridViewWmiFilter.Columns.Count > 0))
                {
                    // Column 0 is the GUID, which is hidden from view but still read by CellClick
                    // through Cells[0].
                    dataGridViewWmiFilter.Columns[0].Visible = false;
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Runs in a new PowerShell instance per call, with the richTextBox1 script added before
        /// the command, and disposes the instance afterwards. Non-terminating errors are not thrown
        /// by Invoke but land in Streams.Error, so they are joined into one message and thrown
        /// here.
        /// </summary>
        private Collection<PSObject> ExecutePowerShellScript(string strScript)
        {
            Collection<PSObject> PSOutput = new Collection<PSObject>();
            StringBuilder sb = new StringBuilder();
            string strError = string.Empty;
            try
            {
                sb.AppendLine(strScript);

                using (PowerShell PowerShellInst = PowerShell.Create())
                {
                    PowerShellInst.AddScript(richTextBox1.Text);
                    // Concatenating with an empty string turns the StringBuilder into its text.
                    PowerShellInst.AddScript(sb + "");
                    PSOutput = PowerShellInst.Invoke();

                    if (PowerShellInst.Streams.Error.Count > 0)
                    {
                        foreach (var err in PowerShellInst.Streams.Error)
                        {
                            strError += err.Exception.Message;
                        }
                        // This one runtime-loading message is removed so that, when it is the only
                        // error, the call still returns its output instead of throwing.
                        strError = strError.Replace("Mixed mode assembly is built against version 'v2.0.50727' of the runtime and cannot be loaded in the 4.0 runtime without additional configuration information.", "");
                        if (strError != "")
                        {
                            throw new Exception(strError);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return PSOutput;
        }

        private void FormCreateWmiFilter_Load(object sender, EventArgs e)
        {
            try
            {
                // Focus is requested before binding so the cursor starts in the name box, ready
                // for a new filter.
                TxtFilterName.Focus();
                // The selection is cleared after binding to leave the form in create mode.
                BindWmiFilters();
                dataGridViewWmiFilter.ClearSelection();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the edit fields from the clicked row (CellClick, so binding never fills them) by
        /// column position: GUID, name, description, expression. This order must match the columns
        /// BindWmiFilters adds.
        /// </summary>
        private void dataGridViewWmiFilter_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                // Braces are stripped here so the value matches both the comparison in save and
                // the -Guid arguments.
                TxtWmi_ID.Text = dataGridViewWmiFilter.Rows[e.RowIndex].Cells[0].Value.ToString().Replace("{", "").Replace("}", "");
                TxtFilterName.Text = dataGridViewWmiFilter.Rows[e.RowIndex].Cells[1].Value.ToString();
                TxtFilterDescription.Text = dataGridViewWmiFilter.Rows[e.RowIndex].Cells[2].Value.ToString();
                TxtFilterExpression.Text = dataGridViewWmiFilter.Rows[e.RowIndex].Cells[3].Value.ToString();
            }
        }

        private void BtnCloseDialog_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Requires a selected grid row, confirms with the user, then removes the filter whose GUID
        /// is in TxtWmi_ID and rebinds the grid.
        /// </summary>
        private void BtnDeleteFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // With FullRowSelect, clicking any cell selects its row, so this count reflects
                // the row the user clicked.
                if (dataGridViewWmiFilter.SelectedRows.Count > 0)
                {
                    DialogResult resultValue = MessageBox.Show("Are you sure to delete the selected filter.", "Confirm to delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (resultValue == DialogResult.Yes)
                    {
                        this.Cursor = Cursors.WaitCursor;

                        // TxtWmi_ID holds the filter from the last row clicked, which is what gets
                        // removed.
                        string strScript = "Remove-GPWmiFilter -Guid '" + TxtWmi_ID.Text.Replace("'", "''") + "'";
                        Collection<PSObject> PSOutput = ExecutePowerShellScript(strScript);
                        if (PSOutput != null)
                        {
                            TxtWmi_ID.Text = "";
                            TxtFilterName.Text = "";
                            TxtFilterDescription.Text = "";
                            TxtFilterExpression.Text = "";
                            BindWmiFilters();
                            dataGridViewWmiFilter.ClearSelection();
                            MessageBox.Show("WMI filter deleted successfully.", "WMI Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a row to delete.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Placed after the try so the cursor resets after a Yes, a No, or an error alike.
            this.Cursor = Cursors.Default;
        }
    }
}
