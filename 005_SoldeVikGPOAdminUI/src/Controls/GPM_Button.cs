using System.Drawing;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI.Controls
{
    /// <summary>
    /// Button with the fixed Tahoma 8.25 font; designer settings made after construction win.
    /// </summary>
    public class GPM_Button : Button
    {
        private Font _font = new Font("Tahoma", 8.25f, FontStyle.Regular);
        public string SpecialAttr { get; set; }

        public GPM_Button()
        {
            this.Font = _font;
            this.FlatStyle = FlatStyle.Flat;
        }
    }
}
