using System;
using System.Windows.Forms;

namespace ExtensionMethods
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Sets Checked without running the given CheckedChanged handler, so code can show a
        /// stored state without the handler treating it as a user's choice.
        /// </summary>
        public static void SetCheckProgrmmaticaly(this CheckBox checkBox, EventHandler handler, bool value)
        {
            checkBox.CheckedChanged -= handler;
            checkBox.Checked = value;
            checkBox.CheckedChanged += handler;
        }
    }
}
