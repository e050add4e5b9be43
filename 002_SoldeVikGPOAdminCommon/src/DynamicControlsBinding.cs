using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.Common
{
    /// <summary>
    /// Fills menus and tool strips from the menu tables. Each item carries its text as Text and
    /// Name; the click handlers dispatch on the text, so nothing else is attached.
    /// </summary>
    public class DynamicControlsBinding
    {
        /// <summary>
        /// Replaces the menu's items. A null list (a row that offers no actions) leaves it empty.
        /// An item's image is loaded when its file is shipped in the program folder.
        /// </summary>
        public static void ContextMenuBind(ContextMenuStrip cms, List<ContextMenuItem> items)
        {
            cms.Items.Clear();
            if (items == null)
                return;
            foreach (ContextMenuItem item in items)
            {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(item.ItemText) { Name = item.ItemText };
                try
                {
                    string imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, item.ImagePath ?? "");
                    if (!string.IsNullOrEmpty(item.ImagePath) && File.Exists(imagePath))
                        tsmi.Image = Image.FromFile(imagePath);
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex.Message);
                }
                cms.Items.Add(tsmi);
            }
        }

        public static void ContextMenuBind(ContextMenuStrip cms, List<string> items)
        {
            cms.Items.Clear();
            foreach (string item in items)
                cms.Items.Add(new ToolStripMenuItem(item) { Name = item });
        }

        public static void ToolStripMenuBind(ToolStrip toolStrip, List<string> items)
        {
            toolStrip.Items.Clear();
            foreach (string item in items)
                toolStrip.Items.Add(item).Name = item;
        }
    }
}
