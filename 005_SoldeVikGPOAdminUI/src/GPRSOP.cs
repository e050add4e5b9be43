/*
 * Lets the operator pick a user and a computer from directory picker dialogs, then requests a
 * policy result report for that pair and opens it in a Report window. Each picker button creates
 * its picker on first use and copies the chosen name into a read-only text box. The computer
 * picker also leaves its distinguished name on lblComp1.SpecialAttr, which btnGet_Click later
 * sends as ComputerSOM. Get validates both boxes, builds an RSOPObject with the chosen mode,
 * passes it with AdDomain to GpoADDL.GetRSOPData, and turns failures into message boxes.
 */
using SoldeVik.GPOAdmin.DAL.Objects;
using SoldeVik.GPOAdmin_UI.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.DAL;

namespace SoldeVik.GPOAdmin_UI
{
    public partial class GPRSOP : BaseForm
    {

        private FormAdObjectPicker frmUserPicker;
        private FormAdObjectPicker frmComputerPicker;

        public GPRSOP()
        {
            InitializeComponent();
            // Starts on the first item, "Logging" in the designer's item order, so btnGet_Click
            // always sees a mode chosen.
            cBoxMode.SelectedIndex = 0;
            // The pickers kept for reuse go with the window; a window shown again builds them anew.
            FormClosed += (s, e) =>
            {
                if (frmUserPicker != null) frmUserPicker.Dispose();
                if (frmComputerPicker != null) frmComputerPicker.Dispose();
                frmUserPicker = frmComputerPicker = null;
            };
        }

        ~GPRSOP()
        {
            frmUserPicker = null;
            frmComputerPicker = null;
        }
        private void btnUser_Click(object sender, EventArgs e)
        {
            // The wait cursor covers only building the picker and is reset before the modal dialog
            // opens.
            Cursor.Current = Cursors.WaitCursor;
            // Built on the first click only, so later clicks show the same picker again.
            if (frmUserPicker == null)
            {
                frmUserPicker = new FormAdObjectPicker(new List<string>() { "user" }, true);
            }
            Cursor.Current = Cursors.Default;
            frmUserPicker.ShowDialog();
            // The text box changes only when at least one path is selected; otherwise the previous
            // choice stays.
            if (frmUserPicker.lstSelectedPaths.Count > 0 )
            {
                txtUser1.Text = frmUserPicker.Name;
            }
        }

        private void btnComputer_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (frmComputerPicker == null)
            {
                frmComputerPicker = new FormAdObjectPicker(new List<string>() { "computer" }, true);
            }
            Cursor.Current = Cursors.Default;
            frmComputerPicker.ShowDialog();
            if (frmComputerPicker.lstSelectedPaths.Count > 0)
            {
                txtComputer1.Text = frmComputerPicker.Name;
                // SpecialAttr is set only here, so it stays null until a computer has been picked.
                lblComp1.SpecialAttr = frmComputerPicker.DistinguishedName;
            }
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (FormValid())
                {
                    RSOPObject oRSOPObj = new RSOPObject();
                    oRSOPObj.UserName = txtUser1.Text;
                    oRSOPObj.ComputerName = txtComputer1.Text;
                    oRSOPObj.ComputerSOM = lblComp1.SpecialAttr;
                    // Index 0 maps to logging; any other index, which with the designer's two
                    // items is "Planning", maps to planning.
                    if (cBoxMode.SelectedIndex == 0) //logging
                    {
                        oRSOPObj.Mode = RSOPObject.ModeEnum.LOGGING;
                    }
                    else                                //planning
                    {
                        oRSOPObj.Mode = RSOPObject.ModeEnum.PLANNING;
                    }
                    string reportContent = GpoADDL.GetRSOPData(AdDomain, oRSOPObj);
                    Report rep = new Report();
                    rep.htmlText = reportContent;
                    // For user "u1" and computer "pc1" this gives the title "RSOP_u1_pc1".
                    rep.lblName.Text = "RSOP_" + txtUser1.Text + "_" + txtComputer1.Text;
                    rep.fillBrowser();
                    rep.Show();
                }
            }
           
            catch (Exception ex)
            {
                // Known failures are recognised by substring matches on the message text, and each
                // gets a friendlier alert naming the computer or user; any other message is shown
                // as it is.
                if (ex.Message.Contains("The RPC server is unavailable"))
                {
                    MessageBox.Show("Remote computer(" + txtComputer1.Text + ") is unavailable to connect", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (ex.Message.Contains("Exception from HRESULT: 0x8004100E"))
                {
                    MessageBox.Show("Unable to connect to remote computer(" + txtComputer1.Text + ") with this user(" + txtUser1.Text + ")", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            finally
            {
                // Runs on every path, including a failed validation or an exception, so the cursor
                // is always restored.
                Cursor.Current = Cursors.Default;
            }
        }

        private bool FormValid()
        {
            // Trim makes whitespace-only text count as empty; the user is checked first, so only
            // one warning shows per click.
            if (string.IsNullOrEmpty(txtUser1.Text.Trim()))
            {
                MessageBox.Show("Please Select User", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (string.IsNullOrEmpty(txtComputer1.Text.Trim()))
            {
                MessageBox.Show("Please Select Computer", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void gpM_Close_Click(object sender, EventArgs e)
        {
            Close();
        }


    }
}
