using System;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
    /// <summary>
    /// Base of the dialogs that edit one object or one set of settings. Beyond Form it
    /// makes the unit fields bound through a nested member follow their source, keeps the
    /// formatting its bindings were made with, shows its custom date pickers, and lets a dialog
    /// close under Mono as it does on Windows.
    /// </summary>
    public class DetailForm : Form
    {
        static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.FollowNestedBindings();
            this.EnableFormatting();
            this.ShowCustomDates();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Mono validates every field on closing, also one never visited (the empty EAN of a
            // newly placed profile consumer), and then refuses to close; Windows validates only
            // the field that has the focus, which the button click has already done.
            if (IsMono && e.Cancel && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = false;
            base.OnFormClosing(e);
        }
    }
}
