/*
 * Gives a combo box a fixed black Tahoma font and, unless BorderStyle is None, draws a rectangle
 * border over the control after it has painted. The BorderColor and BorderStyle setters invalidate
 * the control, so the next WM_PAINT redraws the border with the new values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SoldeVik.GPOAdmin_UI.Controls
{
    /// <summary>
    /// ComboBox with the fixed black Tahoma 8.25 font and a border drawn in BorderColor and
    /// BorderStyle after the control paints itself.
    /// </summary>
    public class GPM_ComboBox : ComboBox
    {
        private const int WM_PAINT = 0xF;
        private static Color _fore = Color.Black;
        private Font _font = new Font("Tahoma", 8.25f, FontStyle.Regular);
        private Color _borderColor = Color.Black;
        private ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;

        public string SpecialAttr { get; set; }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        public ButtonBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public GPM_ComboBox()
        {
            this.ForeColor = _fore;
            this.Font = _font;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The base call comes first because anything drawn before it would be covered by the
            // control's own painting. With BorderStyle set to None, no border is drawn and the
            // control keeps its plain look.
            if (m.Msg == WM_PAINT && _borderStyle != ButtonBorderStyle.None)
            {
                // The Graphics made from the window handle is created for each paint and disposed
                // by the using block.
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, _borderStyle);
                }
            }
        }
    }
}
