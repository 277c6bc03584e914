using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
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
        /// Lets the tool strips of the container's panels take the size of their items, as Windows does:
        /// Mono keeps a strip's size, so an item whose text grew went to the overflow.
        /// </summary>
        public static void GrowStripsWithItems(this ToolStripContainer container)
        {
            foreach (ToolStripPanel panel in new[] { container.TopToolStripPanel, container.BottomToolStripPanel, container.LeftToolStripPanel, container.RightToolStripPanel })
                foreach (ToolStrip strip in panel.Controls.OfType<ToolStrip>())
                    strip.Layout += delegate
                    {
                        if (strip.AutoSize) strip.Size = strip.GetPreferredSize(Size.Empty);
                    };
        }

        /// <summary>
        /// Validates the focused control as ContainerControl.Validate does on Windows: Mono's Validate does
        /// nothing, so a value confirmed with Enter was taken only when the focus left its box.
        /// </summary>
        public static void ValidateActive(this ContainerControl container)
        {
            Control active = container.ActiveControl;
            if (active == null) return;
            var validating = new CancelEventArgs();
            typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(active, new object[] { validating });
            if (!validating.Cancel)
                typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(active, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs a reset or move of the BindingSource a ComboBox shows: Mono selects the new position before
        /// the box takes the new items (throwing past the old ones), so the box takes them first and reselects.
        /// </summary>
        public static void ChangeBoundList(this ComboBox comboBox, Action change)
        {
            typeof(ComboBox).GetMethod("SetItemsCore", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(comboBox, new object[] { (IList)comboBox.DataSource });
            change();
            int position = comboBox.BindingContext[comboBox.DataSource].Position;
            if (position < comboBox.Items.Count)
                comboBox.SelectedIndex = position;
        }

        /// <summary>
        /// Runs a change of the BindingSource a grid shows while the grid lets go of its rows: Mono moves the grid
        /// to the new position before it takes the new rows, onto its new-row line, which adds an item and throws.
        /// </summary>
        public static void ChangeBoundList(this DataGridView grid, Action change)
        {
            object shown = grid.DataSource;
            grid.DataSource = null;
            change();
            grid.DataSource = shown;
        }

        /// <summary>
        /// Runs a change of the list of the source this one is chained to (DataMember) while it waits and the given
        /// grids let go: Mono read the old place in the new list (throwing past its end), and a grid kept the
        /// columns of an empty list.
        /// </summary>
        public static void ChangeBoundList(this BindingSource source, Action change, params DataGridView[] grids)
        {
            Action run = delegate { ((ISupportInitialize)source).BeginInit(); change(); ((ISupportInitialize)source).EndInit(); };
            foreach (DataGridView grid in grids)
            {
                Action inner = run;
                run = () => grid.ChangeBoundList(inner);
            }
            run();
        }

        /// <summary>
        /// Makes a source the Designer chained to another (DataMember = dataMember) list that member of the
        /// other's current item, as Mono drops such a DataMember; the given grids let go of their rows meanwhile.
        /// </summary>
        public static void FollowMemberOf(this BindingSource source, string dataMember, params DataGridView[] grids)
        {
            BindingSource parent = (BindingSource)source.DataSource;
            PropertyDescriptor member = parent.GetItemProperties(null)[dataMember];
            Type list = member.PropertyType.GetInterface("IList`1");
            Type itemType = member.PropertyType.IsArray ? member.PropertyType.GetElementType() : list != null ? list.GetGenericArguments()[0] : member.PropertyType;
            EventHandler follow = delegate
            {
                // Mono's Current throws while the parent's list is being replaced by a shorter one.
                object current = parent.Position >= 0 && parent.Position < parent.Count ? parent[parent.Position] : null;
                object value = (current == null ? null : member.GetValue(current)) ?? itemType;
                if (source.DataSource == value)
                    return;
                object[] shown = new object[grids.Length];
                for (int i = 0; i < grids.Length; i++)
                {
                    shown[i] = grids[i].DataSource;
                    grids[i].DataSource = null;
                }
                source.DataSource = value;
                for (int i = 0; i < grids.Length; i++)
                    grids[i].DataSource = shown[i];
            };
            source.DataMember = "";
            parent.CurrentChanged += follow;
            parent.CurrentItemChanged += follow;
            parent.ListChanged += delegate { follow(parent, EventArgs.Empty); };
            follow(parent, EventArgs.Empty);
        }

        /// <summary>
        /// Gives a row the user starts in the row for new records the values of DefaultValuesNeeded, as Windows does:
        /// Mono never raises it and shows no values in that row, so an edit begun there starts from none and, once
        /// ended, turns the row into a record without them. The row gets them then, keeping the value the edit gave
        /// unless it is empty (null, "" or false).
        /// </summary>
        public static void RaiseDefaultValuesNeeded(this DataGridView grid)
        {
            bool raised = false;
            DataGridViewCell started = null;
            grid.DefaultValuesNeeded += delegate { raised = true; };
            grid.CellBeginEdit += (s, e) => { if (!raised && e.RowIndex == grid.NewRowIndex) started = grid.CurrentCell; };
            DataGridViewCellEventHandler fill = (s, e) =>
            {
                if (started == null || started.RowIndex < 0 || started.RowIndex == grid.NewRowIndex || started.IsInEditMode) return;
                object given = started.Value;
                typeof(DataGridView).GetMethod("OnDefaultValuesNeeded", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewRowEventArgs(started.OwningRow) });
                if (given != null && !"".Equals(given) && !false.Equals(given)) started.Value = given;
                raised = false;
                started = null;
            };
            grid.CellEndEdit += fill;
            grid.RowEnter += fill;
        }

        /// <summary>
        /// Lets bound check boxes (CheckState from a bool) and date pickers (Text from a date) here and below show
        /// the value: Mono's conversion of the bool throws, and a picker parses only text in its own format.
        /// </summary>
        public static void FormatBoundValues(this Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                DateTimePicker picker = control as DateTimePicker;
                foreach (Binding binding in control.DataBindings)
                    if (binding.PropertyName == "CheckState" || (picker != null && binding.PropertyName == "Text"))
                        binding.Format += delegate (object sender, ConvertEventArgs e)
                        {
                            if (e.Value is bool)
                                e.Value = (bool)e.Value ? CheckState.Checked : CheckState.Unchecked;
                            else if (picker != null && e.Value is DateTime)
                            {
                                picker.Value = (DateTime)e.Value;
                                e.Value = picker.Text;
                            }
                        };
                control.FormatBoundValues();
            }
        }

        /// <summary>
        /// Lets date pickers here and below set to a custom format without one show the short date, as Windows
        /// does: Mono shows them blank, and a date bound to their text was read back as none.
        /// </summary>
        public static void ShowCustomDates(this Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                DateTimePicker picker = control as DateTimePicker;
                if (picker != null && picker.Format == DateTimePickerFormat.Custom && picker.CustomFormat == null)
                    picker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                control.ShowCustomDates();
            }
        }

        /// <summary>
        /// Makes the bindings through a nested member ("p.mbar") here and below follow their BindingSource:
        /// Mono reads the nested object only once, when the member is first bound.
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

                    EventHandler reread = Reread(nested);
                    source.CurrentChanged += reread;
                    reread(source, EventArgs.Empty);
                }
                control.FollowNestedBindings();
            }
        }

        /// <summary>
        /// Rereads a hidden nested source from its parent's current item: EndInit does it.
        /// </summary>
        static EventHandler Reread(BindingSource nested)
        {
            return delegate { ((ISupportInitialize)nested).BeginInit(); ((ISupportInitialize)nested).EndInit(); };
        }

        /// <summary>
        /// Adds a binding through two or more nested members ("Climate.Tamp.kelvin"), which Mono cannot bind:
        /// it goes to the hidden source of the leading members, reread whenever its parent's item changes.
        /// </summary>
        public static Binding AddNested(this ControlBindingsCollection bindings, string propertyName, BindingSource source, string dataMember,
            DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnValidation, string formatString = "")
        {
            string[] members = dataMember.Split('.');
            for (int i = 0; i < members.Length - 2; i++)
            {
                BindingSource nested = (BindingSource)((ICurrencyManagerProvider)source).GetRelatedCurrencyManager(members[i]).List;
                source.CurrentChanged += Reread(nested);
                source = nested;
            }
            int first = Math.Max(0, members.Length - 2);
            return bindings.Add(propertyName, source, string.Join(".", members, first, members.Length - first), true, updateMode, null, formatString);
        }

        /// <summary>
        /// Turns on the formatting the bindings of this control and its children were made with: Mono drops the
        /// flag, so the format string went unused and a text that doesn't parse threw instead of keeping the value.
        /// </summary>
        public static void EnableFormatting(this Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                    binding.FormattingEnabled = true;
                control.EnableFormatting();
            }
        }
    }
}
