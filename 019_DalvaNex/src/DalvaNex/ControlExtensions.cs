using System;
using System.ComponentModel;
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

        /// <summary>
        /// Makes the bindings through a nested member ("p.mbar", "DayTemperature.Celsius") of
        /// this control and its children follow their BindingSource. Mono's BindingSource reads
        /// the nested object once, when the member is first bound, so a source the Designer typed
        /// and the form filled later left these fields blank.
        /// </summary>
        public static void FollowNestedBindings(this Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    BindingSource source = binding.DataSource as BindingSource;
                    string path = binding.BindingMemberInfo.BindingPath;
                    CurrencyManager related = source == null || path.Length == 0 ? null : ((ICurrencyManagerProvider)source).GetRelatedCurrencyManager(path);
                    BindingSource nested = related == null ? null : related.List as BindingSource;
                    if (nested == null)
                        continue;

                    // EndInit rereads the member from the source's current item.
                    EventHandler reread = delegate { ((ISupportInitialize)nested).BeginInit(); ((ISupportInitialize)nested).EndInit(); };
                    source.CurrentChanged += reread;
                    reread(source, EventArgs.Empty);
                }
                control.FollowNestedBindings();
            }
        }
    }
}
