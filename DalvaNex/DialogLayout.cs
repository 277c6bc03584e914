using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Builds the plain layout of the dialogs that have no Designer file: a two-column table of
    /// labelled fields above a row of buttons at the bottom right.
    /// </summary>
    internal static class DialogLayout
    {
        public static TableLayoutPanel Table(Form form)
        {
            TableLayoutPanel table = new TableLayoutPanel
            {
                ColumnCount = 2,
                Dock = DockStyle.Fill,
                Padding = new Padding(8),
                AutoScroll = true
            };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            form.Controls.Add(table);
            return table;
        }

        /// <summary>
        /// Adds a row with a label and the control; a null label lets the control span both
        /// columns.
        /// </summary>
        public static T Row<T>(TableLayoutPanel table, string label, T control) where T : Control
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Labels keep to the top of their row: the last row takes the table's spare height.
            if (control is Label)
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            else
                control.Dock = DockStyle.Fill;
            if (label == null)
            {
                table.Controls.Add(control, 0, row);
                table.SetColumnSpan(control, 2);
            }
            else
            {
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) }, 0, row);
                table.Controls.Add(control, 1, row);
            }
            return control;
        }

        /// <summary>
        /// Adds the buttons right-aligned in a strip at the bottom; the first with DialogResult
        /// OK becomes the accept button and the one with Cancel the cancel button.
        /// </summary>
        public static FlowLayoutPanel Buttons(Form form, params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
                Padding = new Padding(6)
            };
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                Button button = buttons[i];
                // Mono passes a button's DialogResult on only when the form is the button's
                // direct parent, so the button sets it itself; handlers added later can still
                // set it back to None to keep the dialog open.
                if (button.DialogResult != DialogResult.None)
                    button.Click += (s, e) => form.DialogResult = button.DialogResult;
                panel.Controls.Add(buttons[i]);
                if (buttons[i].DialogResult == DialogResult.OK && form.AcceptButton == null) form.AcceptButton = buttons[i];
                if (buttons[i].DialogResult == DialogResult.Cancel) form.CancelButton = buttons[i];
            }
            form.Controls.Add(panel);
            return panel;
        }

        public static Button Button(string text, DialogResult result = DialogResult.None)
        {
            return new DialogButton { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(80, 0) };
        }

        /// <summary>
        /// A button whose Click handlers can refuse by setting the form's DialogResult back to None,
        /// which keeps a modal dialog open. Mono closes the dialog as soon as the button sets the
        /// result, before those handlers run; so its closing (Mono's close_raised, a field Windows
        /// lacks) waits until they have run.
        /// </summary>
        private class DialogButton : Button
        {
            static readonly FieldInfo closeRaised = typeof(Form).GetField("close_raised", BindingFlags.NonPublic | BindingFlags.Instance);

            protected override void OnClick(EventArgs e)
            {
                Form form = FindForm();
                if (closeRaised == null || DialogResult == DialogResult.None || form == null || !form.Modal)
                {
                    base.OnClick(e);
                    return;
                }
                closeRaised.SetValue(form, true);
                try
                {
                    base.OnClick(e);
                }
                finally
                {
                    closeRaised.SetValue(form, false);
                    form.DialogResult = form.DialogResult;
                }
            }
        }

        /// <summary>
        /// Common settings of a dialog: fixed border, centred on its owner, no task bar entry.
        /// </summary>
        public static void Dialog(Form form, string title, int width, int height)
        {
            form.Text = title;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.Sizable;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
