/*
 * Compares two HTML report files chosen by path and shows them side by side with their differences
 * marked. The Browse buttons fill the path boxes. Compare checks that both files exist, reads
 * them, and passes the texts to Compare, which builds one marked document per side and loads each
 * into its browser pane. Read errors are logged and shown instead of being thrown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;
using SoldeVik.Utils.FilesComparer;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// The Comparer: two saved HTML reports side by side, the first with the words missing from
    /// the second in red, the second with the words missing from the first in green.
    /// </summary>
    public class HtmlCompare : BaseForm
    {
        public TextBox txtFirst;
        public TextBox txtSecond;
        public WebBrowser wbFirst;
        public WebBrowser wbSecond;
        /// <summary>
        /// Hold the last marked documents; they stay empty until Compare runs.
        /// </summary>
        public string htmlTextFirst = string.Empty;
        public string htmlTextSecond = string.Empty;

        public HtmlCompare()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Comparer", 1000, 640, true);
            Panel top = FormBuilder.Top(this, 66);
            FormBuilder.Label(top, "First Report :", 12, 8, 100);
            txtFirst = FormBuilder.Add(top, new TextBox(), 116, 8, 520, 21);
            FormBuilder.Add(top, new Button(), 642, 6, 84, 25, "Browse...").Click += (s, e) => browse(txtFirst);
            FormBuilder.Label(top, "Second Report :", 12, 36, 100);
            txtSecond = FormBuilder.Add(top, new TextBox(), 116, 36, 520, 21);
            FormBuilder.Add(top, new Button(), 642, 34, 84, 25, "Browse...").Click += (s, e) => browse(txtSecond);
            FormBuilder.Add(top, new Button(), 740, 20, 90, 25, "Compare").Click += btnCompare_Click;
            SplitContainer split = new SplitContainer { Size = new Size(1000, 538), Dock = DockStyle.Fill, SplitterDistance = 498 };
            wbFirst = new WebBrowser { Dock = DockStyle.Fill };
            wbSecond = new WebBrowser { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(wbFirst);
            split.Panel2.Controls.Add(wbSecond);
            Controls.Add(split);
            split.BringToFront();
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            CancelButton = FormBuilder.Button(bar, "Close", (s, e) => Close());
        }

        private void browse(TextBox target)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "HTML Reports (*.html;*.htm)|*.html;*.htm|All Files (*.*)|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            // An empty or missing path fails File.Exists, so nothing is read.
            if (!File.Exists(txtFirst.Text) || !File.Exists(txtSecond.Text))
            {
                MessageBox.Show("Please Select Two Existing Reports", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Compare(File.ReadAllText(txtFirst.Text), File.ReadAllText(txtSecond.Text));
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the two reports with their differences marked.
        /// </summary>
        public void Compare(string first, string second)
        {
            // The argument order is swapped between the two calls, so each side is marked against
            // the other.
            htmlTextFirst = new HtmlDiff(second, first, "red").Build();
            htmlTextSecond = new HtmlDiff(first, second, "green").Build();
            wbFirst.DocumentText = htmlTextFirst;
            wbSecond.DocumentText = htmlTextSecond;
            Report.ShowText(wbFirst, htmlTextFirst);
            Report.ShowText(wbSecond, htmlTextSecond);
        }
    }
}
