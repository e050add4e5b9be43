using System.Drawing;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI.Controls
{
    /// <summary>
    /// MenuStrip on the panel's blue background; item colours come from
    /// CommonControlStyles.ToolStripRenderStyles.
    /// </summary>
    public class GPM_MenuStrip : MenuStrip
    {
        private static Color _back = Color.FromArgb(0, 104, 132);
        public string SpecialAttr { get; set; }

        public GPM_MenuStrip()
        {
            this.BackColor = _back;
            this.ForeColor = Color.White;
            this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
        }
    }
}
