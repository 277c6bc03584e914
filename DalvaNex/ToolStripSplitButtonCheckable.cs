using System.Drawing;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// A split button with an on/off state, drawn like a checked tool strip button (a framed,
    /// highlighted button part) while Checked is set.
    /// </summary>
    public class ToolStripSplitButtonCheckable : ToolStripSplitButton
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_checked)
            {
                Rectangle r = ButtonBounds;
                r.Width -= 1;
                r.Height -= 1;
                using (Brush b = new SolidBrush(ProfessionalColors.ButtonCheckedGradientMiddle))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                using (Pen p = new Pen(ProfessionalColors.ButtonSelectedBorder))
                {
                    e.Graphics.DrawRectangle(p, r);
                }
            }
            base.OnPaint(e);
        }
    }
}
