using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace SoldeVik.GPOAdmin_UI.Controls
{
    /// <summary>
    /// TextBox subclass that applies a fixed black Tahoma 8.25 font and a single-line border when
    /// constructed.
    /// </summary>
    public class GPM_TextBox : System.Windows.Forms.TextBox
    {
        private static Color _fore = Color.Black;
        /// <summary>
        /// Free-form string for callers to use. This class never reads it.
        /// </summary>
        public string SpecialAttr { get; set; }
        
        /// <summary>
        /// The Font object and the fore color are each one static value shared by all instances,
        /// so no font is left undisposed per text box.
        /// </summary>
        private static Font _font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        private BorderStyle _borderStyle = BorderStyle.FixedSingle;
        

        public GPM_TextBox()
        {
            this.ForeColor = _fore;
            this.Font = _font;
            this.BorderStyle = _borderStyle;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
        }
    }
}
