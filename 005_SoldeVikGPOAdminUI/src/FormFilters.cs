using System;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// WMI filtering of the selected GPO: lists the domain's WMI filters, shows the one the GPO
    /// uses, and attaches or detaches a filter.
    /// </summary>
    public class FormFilters : BaseForm
    {
        MasterGridSelectedItems _Parent;
        public DataTable dtWMI;
        public DataGridView grdFilters;
        public Label lblCurrent;
        public Button btnClose;

        /// <summary>
        /// type is the filter kind the menu asked for (WMIFILTER); security filtering has its own form.
        /// </summary>
        public FormFilters(AppConstants.FORM_TYPES type, MasterGridSelectedItems parent)
        {
            _Parent = parent;
            InitializeComponent();
            fillFilters();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "WMI Filters : " + _Parent.MasterGridSelectedGPOName, 640, 360, true);
            Panel top = FormBuilder.Top(this, 34);
            lblCurrent = FormBuilder.Label(top, "", 12, 6, 600);
            grdFilters = FormBuilder.Grid(this);
            grdFilters.Dock = DockStyle.Fill;
            grdFilters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdFilters.MultiSelect = false;
            FormBuilder.HideColumns(grdFilters, "GUID");
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            btnClose = FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Detach", btnDetach_Click);
            FormBuilder.Button(bar, "Attach", btnAttach_Click);
            CancelButton = btnClose;
        }

        private void fillFilters()
        {
            dtWMI = new DataTable();
            dtWMI.Columns.Add("GUID");
            dtWMI.Columns.Add("FilterName");
            dtWMI.Columns.Add("Description");
            dtWMI.Columns.Add("Expression");
            AdObjectsDL.getWMIObjects(AdDomain, dtWMI);
            grdFilters.DataSource = dtWMI;
            lblCurrent.Text = "Current WMI Filter : " + CurrentFilter();
        }

        /// <summary>
        /// Name of the GPO's WMI filter, or "None".
        /// </summary>
        public string CurrentFilter()
        {
            try
            {
                string name = GpoADDL.getGpoWmiFilter(AdDomain, _Parent.MasterGridSelectedID);
                return string.IsNullOrEmpty(name) ? "None" : name;
            }
            catch (Exception ex)
            {
                // A GPO without a filter has nothing to read.
                LogError.Publish(ex.Message);
                return "None";
            }
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            if (grdFilters.CurrentRow == null)
            {
                MessageBox.Show("Please Select a WMI Filter", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show(AttachFilter(grdFilters.CurrentRow.Cells["GUID"].Value.ToString()), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnDetach_Click(object sender, EventArgs e)
        {
            MessageBox.Show(AttachFilter("none"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sets the GPO's WMI filter to wmiId ("none" removes it); returns the message for the user.
        /// </summary>
        public string AttachFilter(string wmiId)
        {
            string result = GpoADDL.setGpoWmiFilter(AdDomain, _Parent.MasterGridSelectedID, wmiId);
            lblCurrent.Text = "Current WMI Filter : " + CurrentFilter();
            return result;
        }
    }
}
