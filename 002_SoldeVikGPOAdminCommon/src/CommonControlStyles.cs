/*
 * Applies a fixed look to WinForms controls: a grid style, menu strip colors, and owner-drawn tab
 * headers filled teal with white text. Each public static method sets properties on, or draws
 * onto, the control it is given and keeps no state between calls. FillTabColors is meant to run
 * inside a tab control's DrawItem handler, once for each tab. The nested renderer and color table
 * paint top-level menu items orange when selected and teal otherwise.
 */
using System;

using SoldeVik.Logger;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin.Common
{
    public class CommonControlStyles
    {
        /// <summary>
        /// Sets every style property on the given grid. If any setting throws, the exception is
        /// logged and swallowed, so settings applied before the failure stay in place and the
        /// caller is not told.
        /// </summary>
        public static void gridStyle(DataGridView control)
        {
		   try
           { 
                   DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
                     DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
                
                     // This gray is replaced by the later assignment to White, so the grid ends up
                     // with a white background.
                     control.BackgroundColor = System.Drawing.Color.FromArgb(247, 247, 247);

                     headerStyle.BackColor = Color.FromArgb(204, 204, 204);
                     headerStyle.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                     headerStyle.ForeColor = SystemColors.WindowText;
                     headerStyle.SelectionBackColor = Color.FromArgb(0,104,139);
                     headerStyle.SelectionForeColor = Color.Black;
                     headerStyle.WrapMode = DataGridViewTriState.True;
                     alternatingRowStyle.BackColor = Color.FromArgb(232, 238, 238);

                     control.ColumnHeadersDefaultCellStyle = headerStyle;
                     control.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
                     // Later set to DisableResizing, so the header height stays fixed at the 22
                     // assigned below.
                     control.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                     control.DefaultCellStyle.SelectionBackColor = Color.FromArgb(75, 162, 191);
                     control.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
                     control.ImeMode = ImeMode.Disable;
                     control.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                     control.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
                     control.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.White;
                     control.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                     control.AllowUserToAddRows = false;
                     control.AllowUserToDeleteRows = false;
                     control.AllowUserToResizeRows = false;
                     control.BackgroundColor = Color.White;
                     control.BorderStyle = BorderStyle.None;
                     control.CellBorderStyle = DataGridViewCellBorderStyle.None;
                     control.ColumnHeadersHeight = 22;
                     control.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                     control.Dock = DockStyle.Fill;
                     // Users cannot start editing from the UI; a cell only enters edit mode when
                     // code calls BeginEdit.
                     control.EditMode = DataGridViewEditMode.EditProgrammatically;                 
                     control.MultiSelect = true;                 
                     control.RowHeadersVisible = false;                 
                     // Row heights follow the content of every cell, and AllowUserToResizeRows
                     // above stops users from dragging them.
                     control.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells; 
                     control.SelectionMode =  DataGridViewSelectionMode.FullRowSelect;
                     control.TabIndex = 2;                 
                 
             }
             catch (Exception ex)
             {
                 LogError.Publish(ex);
             }          
           }

         /// <summary>
         /// Colors only the top level and its direct drop-down entries; deeper submenus keep their
         /// colors. Each top-level item must be a ToolStripMenuItem and each direct entry a
         /// ToolStripDropDownItem, because the foreach loops cast every element.
         /// </summary>
         public static void ToolStripRenderStyles(MenuStrip MenuStripTop)
        {
            foreach (ToolStripMenuItem item in MenuStripTop.Items)
            {
                foreach (ToolStripDropDownItem itemsSub in item.DropDownItems)
                {
                    itemsSub.BackColor = Color.FromArgb(0, 104, 132);
                    itemsSub.ForeColor = Color.White;
                }
                item.ForeColor = Color.White;
            
            }

          }

         #region Tab Render Image back ground code


        /// <summary>
        /// Paints the one tab header picked by e.Index, so it must be called from the tab control's
        /// DrawItem event with owner drawing on. The caller supplies the font, and sender is not
        /// read.
        /// </summary>
        public static void FillTabColors(object sender, DrawItemEventArgs e,Font font,System.Windows.Forms.TabControl GPOTabs)
        {
            TabPage _tabPage = GPOTabs.TabPages[e.Index];

            //draw your background color
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(0,104,132)))
                e.Graphics.FillRectangle(brush, e.Bounds);

            //draw your text
            Rectangle r = e.Bounds;
            // This is an equality test. Selected text moves up 2 pixels and other text down 1, and
            // both shift right 1. A state that combines Selected with other flags, such as focus,
            // takes the down-1 path.
            int Offset = (e.State == DrawItemState.Selected) ? -2 : 1;
            r.Offset(1, Offset);
            TextRenderer.DrawText(e.Graphics,_tabPage.Text, font, r, System.Drawing.Color.White);

        }

        #endregion

        /// <summary>
        /// Draws the base menu item background first, then covers top-level items (not drop-downs)
        /// with orange when selected or teal otherwise. Its color table supplies the orange used
        /// inside drop-downs.
        /// </summary>
        private class MyRenderer : ToolStripProfessionalRenderer
        {
            public MyRenderer() : base(new MyColors())
            {
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderMenuItemBackground(e);
                Rectangle rc = new Rectangle(Point.Empty, e.Item.Size);
                if (!e.ToolStrip.IsDropDown)
                {
                    if (e.Item.Selected)
                    {
                        e.Graphics.FillRectangle(Brushes.Orange, rc);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 104, 132)), rc);
                    }
                    // Set after the fill, so it only affects drawing done later on this Graphics.
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                }
            }
        }

        /// <summary>
        /// Color overrides that ToolStripProfessionalRenderer reads through MyRenderer. Selected
        /// items get a flat orange because both gradient ends match.
        /// </summary>
        private class MyColors : ProfessionalColorTable
        {
            public override Color MenuItemSelected
            {
                get { return Color.Orange; }
            }

            public override Color MenuItemSelectedGradientBegin
            {
                get { return Color.Orange; }
            }

            public override Color MenuItemSelectedGradientEnd
            {
                get { return Color.Orange; }
            }

            public override Color CheckPressedBackground
            {
                get { return Color.Black; }
            }

            public override Color ButtonSelectedHighlight
            {
                get { return Color.Red; }
            }
        }
    }
}
