using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Shows one HTML report (GPO, backup or RSOP). The caller sets htmlText and lblName, then
    /// calls fillBrowser and shows the form.
    /// </summary>
    public class Report : Form
    {
        public string htmlText = string.Empty;
        public Label lblName;
        public WebBrowser webBrowser1;
        public TextBox txtReport;

        public Report()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "GPO Report", 900, 600, true);
            StartPosition = FormStartPosition.CenterScreen;
            webBrowser1 = new WebBrowser { Dock = DockStyle.Fill, AllowWebBrowserDrop = false };
            txtReport = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Both, WordWrap = false, Visible = false };
            Controls.Add(webBrowser1);
            Controls.Add(txtReport);
            lblName = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold) };
            Controls.Add(lblName);
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Close", (s, e) => Close());
            FormBuilder.Button(bar, "Export", btnExport_Click);
            webBrowser1.BringToFront();
            txtReport.BringToFront();
        }

        /// <summary>
        /// Mono's WebBrowser has no rendering engine and keeps no document, so there the report is
        /// shown as plain text instead.
        /// </summary>
        internal static readonly bool noEngine = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Loads htmlText into the browser (or the plain-text view where the browser cannot show it).
        /// </summary>
        public void fillBrowser()
        {
            webBrowser1.DocumentText = htmlText ?? string.Empty;
            txtReport.Text = noEngine ? PlainText(htmlText) : string.Empty;
            txtReport.Visible = noEngine;
            webBrowser1.Visible = !noEngine;
        }

        /// <summary>
        /// Where the browser cannot render (noEngine), lays a read-only text view of html over it;
        /// the runs that HtmlDiff marks are drawn in their colour, and the settings search's match
        /// (yellow on black in GPODetailsAdvance) in blue (Mono draws no back colour).
        /// </summary>
        public static void ShowText(WebBrowser browser, string html)
        {
            if (!noEngine)
                return;
            RichTextBox box = browser.Parent.Controls.OfType<RichTextBox>().FirstOrDefault();
            if (box == null)
            {
                box = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, BackColor = SystemColors.Window };
                browser.Parent.Controls.Add(box);
                box.BringToFront();
            }
            // HtmlDiff's marks and the search match hold text only; they pass through PlainText as control characters.
            string marked = Regex.Replace(html ?? string.Empty, "<span style=\"background-color:(\\w+)\">(.*?)</span>", "\u0001$1\u0002$2\u0003", RegexOptions.Singleline);
            marked = Regex.Replace(marked, "<font color=yellow style='background-color: #000000'>(.*?)</font>", "\u0001Blue\u0002$1\u0003", RegexOptions.Singleline);
            string[] runs = Regex.Split(PlainText(marked).Replace("\r\n", "\n"), "\u0001(\\w+)\u0002(.*?)\u0003", RegexOptions.Singleline);
            // Mono keeps the colours of the earlier text when the same text is set again.
            box.Clear();
            box.Text = string.Concat(runs.Where((run, i) => i % 3 != 1));
            // Formats take only once the box has its handle.
            IntPtr handle = box.Handle;
            int at = runs[0].Length;
            for (int i = 1; i < runs.Length; i += 3)
            {
                box.Select(at, runs[i + 1].Length);
                box.SelectionColor = Color.FromName(runs[i]);
                at += runs[i + 1].Length + runs[i + 2].Length;
            }
            box.Select(0, 0);
        }

        /// <summary>
        /// Text of an HTML report, one line per block element, without style and script blocks and
        /// without elements hidden with display: none (none of which holds an element of its own kind).
        /// </summary>
        public static string PlainText(string html)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<(style|script|\w+\b(?=[^>]*display:\s*none))[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(br|/tr|/p|/div|/h\d|/li|/table)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</t[dh]>", "\t", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            return Regex.Replace(text, @"(\s*\r?\n){2,}", "\r\n").Trim();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowser fb = new FolderBrowser();
                fb.lblInfo.Text = "Location to Store GP Report";
                fb.ShowDialog();
                fb.Dispose();
                if (fb.pathSelected)
                {
                    File.WriteAllText(fb.path + "\\" + lblName.Text + ".html", htmlText);
                    MessageBox.Show("Successfully Saved", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
