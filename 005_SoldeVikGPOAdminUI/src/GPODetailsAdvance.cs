/*
 * Builds a GPO details window from the grid selection passed in. The Settings tab shows the GPO's
 * HTML report, with any search text highlighted, and offers export as XML or HTML. If the
 * selection is not locked, the filtering, link, permission, version and replication forms are
 * embedded in the other tabs. Otherwise those tabs are removed. The report text is kept in a
 * field, so Export HTML saves the same text the browser shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;
using System.Security.Principal;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;

namespace SoldeVik.GPOAdmin_UI
{
    public partial class GPODetailsAdvance : BaseForm
    {
        /// <summary>
        /// Selection state (ids, names, search settings, lock flag) read by every method; it is
        /// also handed to each embedded form.
        /// </summary>
        private MasterGridSelectedItems _Parent;

        /// <summary>
        /// Filled by FillTabs and written out unchanged by Export HTML, so the saved file includes
        /// highlighting and copy renaming.
        /// </summary>
        private String htmlText = string.Empty;

        /// <summary>
        /// Creates the details window for the selected GPO.
        /// </summary>
        /// <param name="parent"></param>
        public GPODetailsAdvance(MasterGridSelectedItems parent)
        {
            // Must run first: FillTabs adds forms to the designer's tab pages and browser, which
            // would still be null before it.
            InitializeComponent();
            _Parent = parent;
            lblGpoName.Text = _Parent.MasterGridSelectedGPOName;
            FillTabs();
        }

        /// <summary>
        /// Function to fill the Tab pages.
        /// </summary>
        public void FillTabs()
        {
            try
            {
                string gpoId;
                // A copy is reported through the source GPO, whose id is looked up by the name in
                // MasterGridCopyGPOID; otherwise the selected id is used directly.
                if (string.IsNullOrEmpty(_Parent.MasterGridCopyGPOID))
                {
                    htmlText = GPO_AD.ViewGPOReport(AdDomain, _Parent.MasterGridSelectedID);
                }
                else
                {
                    gpoId = GpoADDL.getGpoIdByName(AdDomain, _Parent.MasterGridCopyGPOID);
                    htmlText = GPO_AD.ViewGPOReport(AdDomain, gpoId);
                    if (!string.IsNullOrEmpty(htmlText))
                    {
                        // The copied report's summary block is kept in the markup but hidden with
                        // display:none.
                        htmlText = General.replaceHtmlText(htmlText, "<div class=\"gposummary\">",
                                                             "<div class=\"gposummary\" style=\"display: none;\">");
                        // Every occurrence of the source name is replaced with the selected name,
                        // so the report reads as the copy's own.
                        htmlText = General.replaceHtmlText(htmlText, _Parent.MasterGridCopyGPOID,
                                                             _Parent.MasterGridSelectedGPOName);
                    }
                }
                // Highlighting runs after the copy edits, so it sees the renamed text.
                if (_Parent.SearchType == AppConstants.GPO_Search.StringBased)
                {
                    htmlText = HighLightSearchString(htmlText, _Parent.SearchText);
                }
                // The report is set as the browser's document stream and also passed to
                // Report.ShowText.
                var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(htmlText));
                webBrowser1.DocumentStream = memoryStream;
                Report.ShowText(webBrowser1, htmlText);
            }
            catch (Exception e)
            {
                // On any failure the exception message takes the report's place. htmlText keeps
                // whatever it last held, which is what Export HTML would save.
                var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(e.Message));
                webBrowser1.DocumentStream = memoryStream;
                Report.ShowText(webBrowser1, e.Message);
            }
            // Only an unlocked selection gets the editing tabs; a locked one is left with Settings
            // alone.
            if (!_Parent.Locked)
            {
                // Filtering
                var panelFilter = new Panel { Dock = DockStyle.Fill };
                // Each form is embedded as a borderless child control. With TopLevel false it can
                // sit inside a panel, and it fills the tab page so its button bar stays in view.
                var filter = new FormSecurityFilter(_Parent)
                {
                    TopLevel = false,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill,
                    Visible = true
                };
                // The dialog's own Cancel button is hidden while the form sits inside the tab.
                filter.btnCancel.Visible = false;
                filter.Show();
                panelFilter.Controls.Add(filter);
                tabFiltering.Controls.Add(panelFilter);

                // Link
                var panelLink = new Panel { Dock = DockStyle.Fill };
                var link = new GPOLink(_Parent)
                {
                    TopLevel = false,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill,
                    Visible = true
                };
                link.btnClose.Visible = false;
                link.Show();
                panelLink.Controls.Add(link);
                tabLink.Controls.Add(panelLink);

                // Permission
                var panelPermission = new Panel { Dock = DockStyle.Fill };
                var permission = new GPOPermissions(_Parent)
                {
                    TopLevel = false,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill,
                    Visible = true
                };
                permission.btnCancel.Visible = false;
                permission.btnOk.Visible = false;
                // Collapsing the first panel leaves only the second panel of the permission form
                // visible, with its OK and Cancel buttons hidden too.
                permission.splitContainer1.Panel1Collapsed = true;
                permission.Show();
                panelPermission.Controls.Add(permission);
                tabDelegation.Controls.Add(panelPermission);

                // Versions
                var panelVersion = new Panel { Dock = DockStyle.Fill };
                var version = new History(_Parent, false)
                {
                    TopLevel = false,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill,
                    TopMost = true
                };
                // Called before the form is shown and added to its panel.
                version.setGridViewSize(400, 770);
                version.Visible = true;
                version.Show();
                panelVersion.Controls.Add(version);
                tabVersions.Controls.Add(panelVersion);

                // Status
                var status = new FormDetectReplication(_Parent.MasterGridSelectedID)
                    {
                        TopLevel = false,
                        FormBorderStyle = FormBorderStyle.None,
                        Dock = DockStyle.Fill,
                        Visible = true
                };
                status.Show();
                // Replication status goes into the designer's panel rather than a new one.
                pnlStatus.Controls.Add(status);
                // Mono's ShowDialog disables every open form, the embedded ones too; once shown
                // they are enabled again.
                Shown += (s, e) => filter.Enabled = link.Enabled = permission.Enabled = version.Enabled = status.Enabled = true;
            }
            else
            {
                // All five extra tabs are removed from the tab control, not just hidden.
                GPOTabs.TabPages.Remove(tabDelegation);
                GPOTabs.TabPages.Remove(tabFiltering);
                GPOTabs.TabPages.Remove(tabVersions);
                GPOTabs.TabPages.Remove(tabLink);
                GPOTabs.TabPages.Remove(tabStatus);
            }
        }

        /// <summary>
        /// Function to Highlight HTML text.
        /// </summary>
        /// <param name="htmlText">HTML text</param>
        /// <param name="searchString">Text to search</param>
        /// <returns>HTML text</returns>
        private string HighLightSearchString(string htmlText, string searchString)
        {
            // Result is built in three steps: the text before the summary div, then the div tag
            // itself, then the rest with matches wrapped.
            string highlightedHtml = string.Empty;
            try
            {
                const string pattern = @"(?(<[^>]*>)(?([^\w\W])|(<[^>]*>))|(?(&nbsp;)(&nbsp;)|([^\w\W])))";
                var replacePattern = string.Format(pattern, searchString);
                // The summary div is kept as found, so a copy's hidden summary stays hidden. A report
                // without it throws, and the exception propagates to FillTabs, which displays its message.
                string[] splitHtmlTxt = Regex.Split(htmlText, "(<div class=\"gposummary\"[^>]*>)");
                // Regex.Split keeps the captured div tag, so index 0 is the text before it, 1 the
                // tag and 2 everything after.
                highlightedHtml += splitHtmlTxt[0] + splitHtmlTxt[1];

                // The remainder is split into pieces, ignoring case; tag pieces and text pieces
                // are then handled apart.
                string[] splitArr = Regex.Split(splitHtmlTxt[2], replacePattern, RegexOptions.IgnoreCase);
                for (int i = 0; i<splitArr.Length; i++)
                {
                    // Pieces that start with "<" or are a bare line break pass through untouched,
                    // so markup is never wrapped.
                    if (splitArr[i].StartsWith("<") || splitArr[i].Equals("\r\n"))
                    {
                        highlightedHtml += splitArr[i];
                    }
                    else if (splitArr[i].ToUpper().Contains(searchString.ToUpper()))
                    {
                        // Case is ignored by upper-casing both sides: the piece "Password Policy"
                        // with search "policy" matches and is wrapped whole in bold
                        // yellow-on-black.
                        highlightedHtml += "<b><font color=yellow style='background-color: #000000'>" +
                                         splitArr[i] + "</font></b>";
                    }
                    else
                    {
                        highlightedHtml += splitArr[i];
                    }
                }
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack; FillTabs's catch shows the message in the
                // browser.
                throw;
            }
            return highlightedHtml;
        }

        /// <summary>
        /// Function to Export the GPO as XML.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportXML_Click(object sender, EventArgs e)
        {
            try
            {                
                    FolderBrowser browser = new FolderBrowser();
                    browser.lblInfo.Text = "Location to Store GPO Report";
                    // Suggested folder is the backup path plus the reports folder name; this
                    // default differs from the HTML export's.
                    browser.txtPath.Text = AdDomain.BackupPath + AppConstants.ReportsFolderName;
                    browser.ShowDialog();
                    browser.Dispose();
                    // pathSelected is true only when a folder was confirmed in the dialog. Otherwise
                    // nothing is written.
                    if (browser.pathSelected)
                    {
                        // The id is chosen by the same copy rule as in FillTabs, so the XML
                        // matches the report that was shown.
                        string gpoId = string.Empty;
                        if (string.IsNullOrEmpty(_Parent.MasterGridCopyGPOID))
                        {
                            gpoId = _Parent.MasterGridSelectedID;
                        }
                        else
                        {
                            gpoId = GpoADDL.getGpoIdByName(AdDomain, _Parent.MasterGridCopyGPOID);
                        }
                        // The data layer writes the file and returns the text shown in the
                        // information box.
                        string msg = GpoADDL.downloadGPOReport(AdDomain, gpoId, browser.path,
                                                               AppConstants.FileType.XML);
                        MessageBox.Show(msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog, id lookup or download is reported in an error box
                // rather than thrown.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Function to Export the GPO as HTML.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportHtml_Click(object sender, EventArgs e)
        {

            FolderBrowser browser = new FolderBrowser();
            // Suggested folder is the backup path alone.
            browser.txtPath.Text = AdDomain.BackupPath;
            browser.lblInfo.Text = "Location to Store GP Report";
            browser.ShowDialog();
            browser.Dispose();
            // Leading backslash joins the name to the chosen folder: "C:\Out" and GPO "Default"
            // give "C:\Out\Default.html".
            string fileName = @"\" + _Parent.MasterGridSelectedGPOName + ".html";
            if (browser.pathSelected)
            {
                // Writes the stored report text, not a fresh fetch, so it matches what the
                // Settings tab displays.
                File.WriteAllText(browser.path + fileName, htmlText);
                MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
