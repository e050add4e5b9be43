using System.Windows.Forms;
using System.Drawing;


namespace SoldeVik.GPOAdmin_UI.Controls
{
    public class GPM_Label : Label
    {
        /// <summary>
        /// One Font instance is shared by all labels, so none is left undisposed per label.
        /// </summary>
        private static Font _font = new Font("Tahoma", 8.25f, FontStyle.Regular);
        private static Color _fore = Color.Black;
        public string SpecialAttr { get; set; }
        /// <summary>
        /// Style is applied at construction, so later property assignments, including designer
        /// ones, override it.
        /// </summary>
        public GPM_Label()
        {
            this.ForeColor = _fore;
            this.FlatStyle = FlatStyle.Flat;
            this.Font = _font;
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
        }
    }
}
