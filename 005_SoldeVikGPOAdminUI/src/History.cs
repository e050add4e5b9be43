/*
 * Lists the saved versions of the selected GPO and lets the user view, compare, restore or delete
 * them. FillHistory loads the versions from the GPO's folder under GlobalPath and rebinds the
 * grid; restore and delete call it again so the list matches the folder. View, compare and restore
 * go through SelectedVersion, which requires exactly one selected row and yields its ID cell. The
 * backup methods take that ID together with VersionsPath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Version history of the selected GPO: the backups kept under GlobalPath\{GPO id} with the
    /// change summary of the audit. Versions can be viewed, compared with the live GPO, restored
    /// and deleted. As a dialog (isDialog) it disposes itself when there is no history, so callers
    /// check IsDisposed; embedded in the details window it stays with an empty grid.
    /// </summary>
    public class History : BaseForm
    {
        MasterGridSelectedItems _Parent;
        /// <summary>
        /// Adds the Close button and makes the form dispose itself when the history is empty.
        /// </summary>
        bool isDialog;
        public DataGridView grdHistory;
        public DataTable dtHistory;

        public History(MasterGridSelectedItems parent, bool isDialog)
        {
            _Parent = parent;
            this.isDialog = isDialog;
            InitializeComponent();
            // InitializeComponent must run first, because FillHistory binds data to the grdHistory
            // it creates.
            FillHistory();
            if (isDialog && dtHistory.Rows.Count == 0)
            {
                MessageBox.Show("No History Available for this GPO", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Dispose();
            }
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "History - " + _Parent.MasterGridSelectedGPOName, 760, 420, true);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            if (isDialog)
            {
                FormBuilder.Button(bar, "Close", (s, e) => Close());
            }
            FormBuilder.Button(bar, "Delete", btnDelete_Click);
            FormBuilder.Button(bar, "Restore", btnRestore_Click);
            FormBuilder.Button(bar, "Compare With Live", btnCompare_Click, 120);
            FormBuilder.Button(bar, "View", btnView_Click);
            grdHistory = FormBuilder.Grid(this);
            FormBuilder.HideColumns(grdHistory, "ID", "GPO ID");
        }

        private string VersionsPath
        {
            // The GPO's version folder is GlobalPath joined to the GPO id with a backslash.
            get { return AdDomain.GlobalPath + "\\" + _Parent.MasterGridSelectedID; }
        }

        public void FillHistory()
        {
            // A null result becomes an empty table, so the numbering loop and the empty-history
            // check still work.
            dtHistory = GPO_LOCAL_MOD.ImportBackupGPOWithAudit(AdDomain, _Parent.MasterGridSelectedID, VersionsPath) ?? new DataTable();
            for (int i = 0; i < dtHistory.Rows.Count; i++)
            {
                // Numbers the versions 1 to n in the order the import returns them. This runs on
                // every reload, so numbers shift: after version 2 of 3 is deleted, the old version
                // 3 shows as 2.
                dtHistory.Rows[i]["Version"] = (i + 1).ToString();
            }
            grdHistory.DataSource = dtHistory;
        }

        /// <summary>
        /// Size of the grid when the form is embedded in another window.
        /// </summary>
        public void setGridViewSize(int height, int width)
        {
            grdHistory.Dock = DockStyle.None;
            grdHistory.Width++; grdHistory.Width--;
            grdHistory.Size = new System.Drawing.Size(width, height);
        }

        private string SelectedVersion()
        {
            // Zero or several selected rows both give the warning and null, which every caller
            // treats as cancel.
            if (grdHistory.SelectedRows.Count != 1)
            {
                MessageBox.Show("Please Select One Version", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // The hidden ID column, not the shown Version number, identifies the backup.
            return grdHistory.SelectedRows[0].Cells["ID"].Value.ToString();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            string id = SelectedVersion();
            if (id != null)
            {
                Report report = new Report();
                report.htmlText = GPO_LOCAL_MOD.GetBackupReport(id, AdDomain, VersionsPath);
                report.lblName.Text = _Parent.MasterGridSelectedGPOName;
                report.fillBrowser();
                report.ShowDialog(this);
                // A form shown with ShowDialog is not disposed on close, so it is disposed here.
                report.Dispose();
            }
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            string id = SelectedVersion();
            if (id != null)
            {
                string backup = GPO_LOCAL_MOD.GetBackupReport(id, AdDomain, VersionsPath);
                string live = GPO_AD.ViewGPOReport(AdDomain, _Parent.MasterGridSelectedID);
                // An empty report on either side means it could not be produced, so no comparison
                // is opened.
                if (backup == "" || live == "")
                {
                    MessageBox.Show("Unable to Compare this GPO Reports : Please Check Whether View GPO Report is in Correct Format ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    OpenCustomForms.compare(backup, live, "Backup", "Live");
                }
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            string id = SelectedVersion();
            if (id != null && MessageBox.Show("Restore the GPO to the Selected Version?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                string message = RestoreVersion(id);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Imports the version's settings into the GPO (the current state is kept as a new
        /// version first) and reloads the history; returns the message for the user.
        /// </summary>
        public string RestoreVersion(string versionId)
        {
            // The version id and VersionsPath locate the backup whose settings are imported into
            // the live GPO.
            string message = GPO_AD.ImportGpoSettings(_Parent.MasterGridSelectedID, versionId, AdDomain, VersionsPath);
            // Reloads the grid so the version kept before the import appears.
            FillHistory();
            return message;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (grdHistory.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select a Version", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Delete the Selected Version(s)?", "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                List<string> ids = new List<string>();
                // Unlike the other actions, Delete takes every selected row, so several versions
                // can go at once.
                foreach (DataGridViewRow row in grdHistory.SelectedRows)
                {
                    ids.Add(row.Cells["ID"].Value.ToString());
                }
                GPO_LOCAL_MOD.DeleteBackupGPO(ids, AdDomain, VersionsPath);
                FillHistory();
            }
        }
    }
}
