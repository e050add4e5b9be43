/*
 * Lets the user pick up to two user/computer pairs from directory pickers, fetches RSOP data for
 * each pair in logging or planning mode, and shows the two reports side by side as HTML, each
 * diffed against the other. The two computer buttons share one lazily created picker, and the two
 * user buttons share another. A picked computer's distinguished name is kept on the matching
 * label's SpecialAttr until the compare handler reads it back. btnGet_Click validates with
 * FormValid, fetches side one and then side two, and stops at the first failed fetch. Scroll
 * syncing between the panes is attached each time a page finishes loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using SoldeVik.Utils.FilesComparer;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.DAL.Objects;
using SoldeVik.GPOAdmin_UI.Base;

namespace SoldeVik.GPOAdmin_UI.Controls
{
    /// <summary>
    /// RSOP Control for retrieving RSOP Data for Users and Computers
    /// </summary>
    public partial class RSOP : BaseUC
    {
        /// <summary>
        /// Created on first use and reused afterwards, so the same dialog instance is shown for
        /// both computer buttons; frmUserPicker is shared the same way by btnUser and btnUser2.
        /// </summary>
        private FormAdObjectPicker frmComputerPicker;
        private FormAdObjectPicker frmUserPicker;
        // The two diffed reports last shown (Mono's WebBrowser keeps no document to read them back from).
        public string leftHtml = string.Empty, rightHtml = string.Empty;

        public RSOP()
        {
            InitializeComponent();
            // default the mode as Logging
            cBoxMode.SelectedIndex = 0;
            // The result panes stay hidden and the control stays short until a successful compare,
            // which uncollapses Panel2 and sets the height to 777.
            splitContainer1.Panel2Collapsed = true;
            this.Height = 300;
            // Each page loads after its stream is assigned, into a window of its own, so the scroll
            // sync is hooked as each page completes.
            webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            webBrowser2.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            // The shared pickers go with the control, and so with the window that holds it.
            Disposed += (s, e) =>
            {
                if (frmUserPicker != null) frmUserPicker.Dispose();
                if (frmComputerPicker != null) frmComputerPicker.Dispose();
            };
        }
        /// <summary>
        /// Only drops the picker references; the pickers themselves are disposed in the Disposed
        /// handler set in the constructor.
        /// </summary>
        ~RSOP()
        {
            frmComputerPicker = null;
            frmUserPicker = null;
        }
        /// <summary>
        /// Web brower scroll event to syn the both data window b/w user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_Scroll(object sender, HtmlElementEventArgs e)
        {
            // Whichever pane's window scrolled raises this; its body's scroll top is copied to
            // both panes, including the one that raised the event, so they stay aligned.
            HtmlWindow win = sender as HtmlWindow;

            if (win == null) { return; }

            int scrollPos = win.Document.Body.ScrollRectangle.Top;

            webBrowser1.Document.Body.ScrollTop = scrollPos;
            webBrowser2.Document.Body.ScrollTop = scrollPos;
        }
        void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Each completed load yields a new document and window, so the scroll handler has to
            // be attached again for every page; when Document is null the page gets no scroll
            // sync.
            HtmlDocument document = ((WebBrowser)sender).Document;
            if (document != null) // none under Mono
            {
                document.Window.Scroll += new HtmlElementEventHandler(Window_Scroll);
            }
        }
        /// <summary>
        /// Picking Users from AD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUser_Click(object sender, EventArgs e)
        {
            // The wait cursor only covers the first-time picker construction and is reset before
            // the modal dialog opens.
            Cursor.Current = Cursors.WaitCursor;
            if (frmUserPicker == null)
            {
                frmUserPicker = new FormAdObjectPicker(new List<string> { "user" }, true);
            }
            Cursor.Current = Cursors.Default;
            frmUserPicker.ShowDialog();
            // When the picker reports no selected paths, the text box keeps whatever it held
            // before.
            if (frmUserPicker.lstSelectedPaths.Count > 0)
            {
                txtUser1.Text = frmUserPicker.Name;
            }
        }
        /// <summary>
        /// Picking Computers from AD
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComputer_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (frmComputerPicker == null)
            {
                frmComputerPicker = new FormAdObjectPicker(new List<string> { "computer" }, true);
            }
            Cursor.Current = Cursors.Default;
            frmComputerPicker.ShowDialog();
            if (frmComputerPicker.lstSelectedPaths.Count > 0)
            {
                txtComputer1.Text = frmComputerPicker.Name;
                // The distinguished name is parked on the label's SpecialAttr and read back in
                // btnGet_Click as ComputerSOM; user picks store nothing comparable.
                lblComp1.SpecialAttr = frmComputerPicker.DistinguishedName;
            }
           
        }
        /// <summary>
        /// Fetching RSOP Data and displaying for 2 instances in HTML window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGet_Click(object sender, EventArgs e)
        {
            // Raw report text for side one and side two; both must be fetched before any diff is
            // built.
            string paneOne = string.Empty;
            string paneTwo = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // FormValid shows its own warning, so a false result just skips everything and
                // leaves the panes as they were.
                if (FormValid())
                {
                    RSOPObject rsopQuery = new RSOPObject();
                    rsopQuery.UserName = txtUser1.Text;
                    rsopQuery.ComputerName = txtComputer1.Text;
                    rsopQuery.ComputerSOM = lblComp1.SpecialAttr;
                    
                    // Index 0 is the first combo item, Logging; any other index (only Planning at
                    // 1 exists) maps to PLANNING.
                    if (cBoxMode.SelectedIndex == 0)
                    {
                        rsopQuery.Mode = RSOPObject.ModeEnum.LOGGING;
                    }
                    else
                    {
                        rsopQuery.Mode = RSOPObject.ModeEnum.PLANNING;
                    }
                    try
                    {
                        //DDL call to retrieve RSOP data
                        paneOne = GpoADDL.GetRSOPData(this.AdDomain, rsopQuery);
                    }
                    catch (Exception ex)
                    {
                        // The error text is matched by substring to pick a friendlier message
                        // naming the side-one computer and user; unmatched errors are shown as
                        // they are.
                        LogError.Publish("Exception1 in btnGet_Click" + ex.Message);
                        if (ex.Message.Contains("The RPC server is unavailable"))
                        {
                            MessageBox.Show("Remote computer " + txtComputer1.Text + " is unavailable to connect", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (ex.Message.Contains("Exception from HRESULT: 0x8004100E"))
                        {
                            MessageBox.Show("Unable to connect to remote computer " + txtComputer1.Text + " with this user " + txtUser1.Text, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Returning here skips side two and the diff, and the finally block still
                        // restores the cursor.
                        return;
                    }
                    // A fresh query object, so nothing from side one carries over; the mode is
                    // derived again from the same combo index.
                    rsopQuery = new RSOPObject();
                    if (cBoxMode.SelectedIndex == 0)
                    {
                        rsopQuery.Mode = RSOPObject.ModeEnum.LOGGING;
                    }
                    else
                    {
                        rsopQuery.Mode = RSOPObject.ModeEnum.PLANNING;
                    }
                    rsopQuery.UserName = txtUser2.Text;
                    rsopQuery.ComputerName = txtComputer2.Text;
                    rsopQuery.ComputerSOM = lblComp2.SpecialAttr;
                    
                    try
                    {
                        //DDL call to retrieve RSOP data
                        paneTwo = GpoADDL.GetRSOPData(this.AdDomain, rsopQuery);
                    }
                    catch (Exception ex)
                    {
                        LogError.Publish("Exception2 in btnGet_Click" + ex.Message);
                        if (ex.Message.Contains("The RPC server is unavailable"))
                        {
                            MessageBox.Show("Remote computer " + txtComputer2.Text + " is unavailable to connect", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (ex.Message.Contains("Exception from HRESULT: 0x8004100E"))
                        {
                            MessageBox.Show("Unable to connect to remote computer " + txtComputer2.Text + " with this user " + txtUser2.Text, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return;
                    }

                    //Preparing HTML and diffs to the both side of the UI
                    HtmlDiff left = new HtmlDiff(paneTwo, paneOne, "red");
                    // Each pane is diffed against the other with the arguments swapped: the left
                    // pane builds from (paneTwo, paneOne) and the right from (paneOne, paneTwo),
                    // both marked in red; the results are kept in the public fields.
                    leftHtml = left.Build();

                    HtmlDiff right = new HtmlDiff(paneOne, paneTwo, "red");
                    rightHtml = right.Build();

                    // Assigning a stream starts a load, and its DocumentCompleted is where the
                    // scroll sync gets attached for that pane.
                    MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(leftHtml));
                    webBrowser1.DocumentStream = stream;
                    MemoryStream stream1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(rightHtml));
                    webBrowser2.DocumentStream = stream1;
                    // After the streams are assigned, the same HTML is also passed to
                    // Report.ShowText for each pane.
                    Report.ShowText(webBrowser1, leftHtml);
                    Report.ShowText(webBrowser2, rightHtml);
                    // Reached only when both fetches succeeded; reveals the result panes and
                    // enlarges the control to make room for them.
                    splitContainer1.Panel2Collapsed = false;
                    this.Height = 777;
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the two fetch calls, such as in validation, diffing or
                // loading the panes.
                LogError.Publish("Exception3 in btnGet_Click" + ex.Message);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Checking all RSOP requirements
        /// </summary>
        /// <returns>bool</returns>
        private bool FormValid()
        {
            // Checks run in order and the first match wins. Example: all four boxes empty stops
            // here; both user boxes empty with both computers "PC1" fails the next check; side one
            // empty but side two filled fails the third.
            if (string.IsNullOrEmpty(txtUser1.Text) && string.IsNullOrEmpty(txtComputer1.Text) && string.IsNullOrEmpty(txtUser2.Text) && string.IsNullOrEmpty(txtComputer2.Text))
            {
                MessageBox.Show("Please select Users or Computers", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Duplicates are only compared in the computer-only case; if either user box holds
            // text, equal computers pass.
            if (string.IsNullOrEmpty(txtUser1.Text) && string.IsNullOrEmpty(txtUser2.Text) && txtComputer1.Text.Equals(txtComputer2.Text))
            {
                MessageBox.Show("Please select diffrent Computers", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Each side needs at least a user or a computer, and side one is checked before side
            // two.
            if (string.IsNullOrEmpty(txtUser1.Text) && string.IsNullOrEmpty(txtComputer1.Text))
            {
                MessageBox.Show("Please select another User or Computer", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (string.IsNullOrEmpty(txtUser2.Text) && string.IsNullOrEmpty(txtComputer2.Text))
            {
                MessageBox.Show("Please Select another User or Computer", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Computer selection from ADObject Picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComputer2_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (frmComputerPicker == null)
            {
                frmComputerPicker = new FormAdObjectPicker(new List<string> { "computer" }, true);
            }
            Cursor.Current = Cursors.Default;
            frmComputerPicker.ShowDialog();
            if (frmComputerPicker.lstSelectedPaths.Count > 0)
            {
                // Uses the same picker instance as btnComputer_Click, so both sides pick from one
                // dialog; the selection fills only the side-two box and label.
                txtComputer2.Text = frmComputerPicker.Name;
                lblComp2.SpecialAttr = frmComputerPicker.DistinguishedName;
            }
        }
        /// <summary>
        /// User selection from ADobject picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUser2_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (frmUserPicker == null)
            {
                frmUserPicker = new FormAdObjectPicker(new List<string> { "user" }, true);
            }
            Cursor.Current = Cursors.Default;
            // Shared with btnUser_Click; a selection here fills only the side-two box.
            frmUserPicker.ShowDialog();
            if (frmUserPicker.lstSelectedPaths.Count > 0)
            {
                txtUser2.Text = frmUserPicker.Name;
            }
        }
        /// <summary>
        /// Closing the RSOP form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gpM_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the whole hosting form, not just this control; if there is no parent
                // form, the resulting exception is only logged.
                this.ParentForm.Close();
            }
            catch (Exception ex)
            {
                LogError.Publish("gpM_Close_Click : " + ex.Message);
            }
        }

    }
}
