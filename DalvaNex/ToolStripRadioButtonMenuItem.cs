using System;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// A menu item that behaves as a radio button: clicking it checks it and unchecks the other
    /// radio items of the same drop-down. Clicking a checked item leaves it checked.
    /// </summary>
    public class ToolStripRadioButtonMenuItem : ToolStripMenuItem
    {
        public ToolStripRadioButtonMenuItem(string text) : base(text)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (!Checked || Owner == null)
            {
                return;
            }
            foreach (ToolStripItem item in Owner.Items)
            {
                ToolStripRadioButtonMenuItem radio = item as ToolStripRadioButtonMenuItem;
                if (radio != null && radio != this && radio.Checked)
                {
                    radio.Checked = false;
                }
            }
        }
    }
}
