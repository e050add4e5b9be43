using System;
using System.Drawing;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Builds the controls of the small dialogs in code: fixed positions for the input area, a grid
    /// docked to fill and a button bar docked to the bottom, so the layout holds under Mono as well.
    /// </summary>
    internal static class FormBuilder
    {
        // One font for every dialog: a font of its own could be finalized before its closed dialog,
        // whose finalizer then lays out text boxes with it (a fatal GDI+ error under Mono).
        static readonly Font DialogFont = new Font("Tahoma", 8.25f);

        internal static void Dialog(Form form, string title, int width, int height, bool sizable = false)
        {
            form.Text = title;
            form.Font = DialogFont;
            form.ClientSize = new Size(width, height);
            form.StartPosition = FormStartPosition.CenterParent;
            form.FormBorderStyle = sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            form.MaximizeBox = sizable;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
        }

        internal static T Add<T>(Control parent, T control, int x, int y, int width, int height, string text = null) where T : Control
        {
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            if (text != null)
            {
                control.Text = text;
            }
            parent.Controls.Add(control);
            return control;
        }

        internal static Label Label(Control parent, string text, int x, int y, int width = 110)
        {
            return Add(parent, new Label { TextAlign = ContentAlignment.MiddleLeft }, x, y, width, 21, text);
        }

        /// <summary>
        /// Panel docked to the top for the labels and input boxes.
        /// </summary>
        internal static Panel Top(Form form, int height)
        {
            Panel panel = new Panel { Dock = DockStyle.Top, Height = height };
            form.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Button bar docked to the bottom; buttons line up from the right in the order added.
        /// </summary>
        internal static FlowLayoutPanel Buttons(Form form)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            form.Controls.Add(bar);
            return bar;
        }

        internal static Button Button(Control bar, string text, EventHandler click, int width = 90)
        {
            Button button = new Button { Text = text, Size = new Size(width, 25), UseVisualStyleBackColor = true };
            button.Click += click;
            bar.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Read-only grid in the common style, filling what the top panel and the button bar leave.
        /// </summary>
        internal static DataGridView Grid(Control parent)
        {
            DataGridView grid = new DataGridView { ReadOnly = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            CommonControlStyles.gridStyle(grid);
            parent.Controls.Add(grid);
            grid.BringToFront();
            return grid;
        }

        /// <summary>
        /// Lets the user pick a folder, starting from the box's path, and puts the choice in the box.
        /// </summary>
        internal static void BrowseFolder(TextBox box)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = box.Text })
            {
                if (dialog.ShowDialog(box.FindForm()) == DialogResult.OK)
                {
                    box.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Hides the named columns whenever the grid is bound; Mono creates the columns only once
        /// the grid is shown, so they cannot be hidden right after setting DataSource.
        /// </summary>
        internal static void HideColumns(DataGridView grid, params string[] names)
        {
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (string name in names)
                {
                    if (grid.Columns.Contains(name))
                    {
                        grid.Columns[name].Visible = false;
                    }
                }
            };
        }
    }
}
