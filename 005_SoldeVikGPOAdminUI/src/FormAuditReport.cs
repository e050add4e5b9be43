/*
 * Fills two grids. One shows the actions of all daily audit reports whose day falls in the picker
 * range. The other shows the GPO change audit file, which is read whole and not filtered by date.
 * Both load when the form is first shown and again on Show.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Shows the audit: the actions logged in the daily audit reports of a date range, and the GPO
    /// change audit that Audit writes with each new version (GPOAuditSettings.xml).
    /// </summary>
    public class FormAuditReport : BaseForm
    {
        public DateTimePicker dtpFrom;
        public DateTimePicker dtpTo;
        public DataGridView grdActions;
        public DataGridView grdChanges;
        public DataTable dtActions;

        public FormAuditReport()
        {
            InitializeComponent();
            Load += (s, e) => ShowAudit();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Audit Reports", 820, 480, true);
            Panel top = FormBuilder.Top(this, 36);
            FormBuilder.Label(top, "From :", 12, 8, 45);
            dtpFrom = FormBuilder.Add(top, new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddDays(-7) }, 58, 8, 120, 21);
            FormBuilder.Label(top, "To :", 190, 8, 35);
            dtpTo = FormBuilder.Add(top, new DateTimePicker { Format = DateTimePickerFormat.Short, Value = DateTime.Today }, 226, 8, 120, 21);
            Button btnShow = FormBuilder.Add(top, new Button(), 358, 7, 80, 23, "Show");
            btnShow.Click += (s, e) => ShowAudit();
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add("Actions");
            tabs.TabPages.Add("GPO Changes");
            Controls.Add(tabs);
            tabs.BringToFront();
            grdActions = FormBuilder.Grid(tabs.TabPages[0]);
            grdChanges = FormBuilder.Grid(tabs.TabPages[1]);
            FormBuilder.HideColumns(grdActions, "Id");
        }

        /// <summary>
        /// Rows of all daily audit reports of the range, in file order.
        /// </summary>
        public static DataTable GetAuditActions(string folder, DateTime from, DateTime to)
        {
            DataSet ds = OpenCustomForms.GPOAuditDt();
            // ToTable copies the date-sorted view, so the files are read in day order into the one
            // DataSet built above, whose GPO_AUDIT_TBL collects their rows.
            foreach (DataRow file in FormAudit.GetAuditFiles(folder, from, to).DefaultView.ToTable().Rows)
            {
                XmlHelper.ReadXml(file["PATH"].ToString(), ds);
            }
            return ds.Tables["GPO_AUDIT_TBL"];
        }

        public void ShowAudit()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                dtActions = GetAuditActions(FormAudit.AuditFolder(AdDomain), dtpFrom.Value, dtpTo.Value);
                grdActions.DataSource = dtActions;
                grdChanges.DataSource = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.gpoAuditsettingsGlobal, Table_Schemas.GPO_CHANGES_AUDIT());
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            finally
            {
                // Restored in finally so an error still leaves the normal cursor.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
