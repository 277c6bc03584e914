/*
 * The window keeps no copy of its own: FillConditions reloads the set list from the active
 * subgrid's ErrorConditions and selects a set, and ShowCondition copies the selected set into the
 * Id box, the Active box and the member list. The button handlers and the two edit controls change
 * the ErrorCondition objects directly, then call one of these two to redraw. The member list is
 * built in four runs (stations, suppliers, station MOPs, supplier MOPs), and removeButton_Click
 * maps a row back to its list by that same order. Until Grid is set, the window reports no active
 * subgrid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using static DalvaNex.GreenPlus;

namespace DalvaNex
{
    /// <summary>
    /// Edits the failure sets (error conditions) of the active subgrid that GreenPlus calculates
    /// with: each set names stations and suppliers that stop supplying or exceed their MOP. The
    /// objects selected on the map are added to the chosen set. The window is made once and
    /// hidden, not disposed, when closed.
    /// </summary>
    public class frmErrorConditions : SubForm
    {
        /// <summary>
        /// Read again on every use through SubGrid, so the subgrid that is active at that moment is
        /// the one edited.
        /// </summary>
        private Grid _grid;
        /// <summary>
        /// Holds the ErrorCondition objects themselves, shown by their Id through DisplayMember;
        /// Selected casts the chosen item back.
        /// </summary>
        private readonly ListBox conditionsListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        /// <summary>
        /// Holds plain strings only, so a row's position is the sole link back to the object it
        /// names.
        /// </summary>
        private readonly ListBox membersListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox idTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox activeCheckBox = new CheckBox { Text = "Active", AutoSize = true };
        /// <summary>
        /// Chooses, at the moment of adding, which pair of lists the selection goes into; it does
        /// not filter what is shown.
        /// </summary>
        private readonly CheckBox mopCheckBox = new CheckBox { Text = "Add as exceeding MOP", AutoSize = true };
        private readonly Label subGridLabel = new Label { Dock = DockStyle.Top, Padding = new Padding(6), AutoSize = true };

        public frmErrorConditions()
        {
            Text = "Failure sets";
            ClientSize = new System.Drawing.Size(560, 360);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.Controls.Add(new Label { Text = "Sets", AutoSize = true }, 0, 0);
            table.Controls.Add(conditionsListBox, 0, 1);
            table.SetRowSpan(conditionsListBox, 2);
            FlowLayoutPanel edit = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            edit.Controls.Add(new Label { Text = "Id", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
            idTextBox.Width = 140;
            edit.Controls.Add(idTextBox);
            edit.Controls.Add(activeCheckBox);
            table.Controls.Add(edit, 1, 0);
            table.Controls.Add(new Label { Text = "Stations and suppliers in the set", AutoSize = true }, 1, 1);
            table.Controls.Add(membersListBox, 1, 2);

            Button newButton = DialogLayout.Button("New set");
            Button deleteButton = DialogLayout.Button("Delete set");
            Button addButton = DialogLayout.Button("Add selection");
            Button removeButton = DialogLayout.Button("Remove");
            Button closeButton = DialogLayout.Button("Close");
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { newButton, deleteButton, addButton, mopCheckBox, removeButton, closeButton });
            Controls.Add(table);
            Controls.Add(subGridLabel);
            Controls.Add(buttons);

            newButton.Click += newButton_Click;
            deleteButton.Click += deleteButton_Click;
            addButton.Click += addButton_Click;
            removeButton.Click += removeButton_Click;
            // Hiding keeps this instance and its state for the next showing.
            closeButton.Click += (s, e) => Hide();
            conditionsListBox.SelectedIndexChanged += (s, e) => ShowCondition();
            // Validated fires when focus leaves the box, so the Id changes once per edit; the list
            // is refilled with the same set selected so that its shown text takes the new Id.
            idTextBox.Validated += (s, e) =>
            {
                if (Selected == null) return;
                Selected.Id = idTextBox.Text;
                FillConditions(Selected);
            };
            // This also fires when ShowCondition sets Checked, but Selected is then already the
            // set being shown, so the same value is written back.
            activeCheckBox.CheckedChanged += (s, e) => { if (Selected != null) Selected.Active = activeCheckBox.Checked; };
            // Each showing reloads from the subgrid that is active now and selects the first set.
            VisibleChanged += (s, e) => { if (Visible) FillConditions(null); };
        }

        public Grid Grid
        {
            set { _grid = value; }
        }

        private SubGrid SubGrid
        {
            get { return _grid?.ActiveSubGrid; }
        }

        private ErrorCondition Selected
        {
            get { return conditionsListBox.SelectedItem as ErrorCondition; }
        }

        private void FillConditions(ErrorCondition select)
        {
            conditionsListBox.Items.Clear();
            subGridLabel.Text = SubGrid == null ? "No active subgrid." : "Subgrid: " + SubGrid.NomPresId;
            if (SubGrid == null) return;
            conditionsListBox.DisplayMember = "Id";
            // ToArray gives a snapshot; the list box does not follow later changes to the
            // collection, which is why every edit ends in a refill.
            conditionsListBox.Items.AddRange(SubGrid.ErrorConditions.ToArray());
            // Setting the selection raises SelectedIndexChanged and so ShowCondition; the explicit
            // call below covers an empty list, where no selection is made.
            if (select != null)
                conditionsListBox.SelectedItem = select;
            else if (conditionsListBox.Items.Count > 0)
                conditionsListBox.SelectedIndex = 0;
            ShowCondition();
        }

        private void ShowCondition()
        {
            ErrorCondition condition = Selected;
            membersListBox.Items.Clear();
            // With no set selected, the Id and Active controls are cleared and disabled, so their
            // handlers have nothing to write to.
            idTextBox.Enabled = activeCheckBox.Enabled = condition != null;
            idTextBox.Text = condition?.Id ?? string.Empty;
            activeCheckBox.Checked = condition != null && condition.Active;
            if (condition == null) return;
            // The order of these four runs is the order removeButton_Click relies on.
            membersListBox.Items.AddRange(condition.Stations.Select(s => "Station " + s.Name).ToArray());
            membersListBox.Items.AddRange(condition.Customers.Select(c => "Supplier " + c.Name).ToArray());
            membersListBox.Items.AddRange(condition.StationMOPs.Select(s => "Station " + s.Name + " (MOP)").ToArray());
            membersListBox.Items.AddRange(condition.CustomerMOPs.Select(c => "Supplier " + c.Name + " (MOP)").ToArray());
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            if (SubGrid == null) return;
            // Idx and the number in the Id come from the current count: with two sets, the new one
            // gets Idx 2 and Id "Set 3".
            ErrorCondition condition = new ErrorCondition
            {
                Idx = SubGrid.ErrorConditions.Count,
                Id = "Set " + (SubGrid.ErrorConditions.Count + 1)
            };
            SubGrid.ErrorConditions.Add(condition);
            FillConditions(condition);
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (SubGrid == null || Selected == null) return;
            SubGrid.ErrorConditions.Remove(Selected);
            FillConditions(null);
        }

        /// <summary>
        /// Adds the stations and profile consumers selected on the map; other objects are left
        /// out with a message.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            ErrorCondition condition = Selected;
            if (condition == null)
            {
                MessageBox.Show(this, "Make or choose a set first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int skipped = 0;
            // Each selected object is sorted by type; anything that is neither a Station nor a
            // ProfileConsumer is only counted.
            foreach (IreneObject item in ViewInterface.SelectedItems)
            {
                if (item is Station station)
                {
                    var list = mopCheckBox.Checked ? condition.StationMOPs : condition.Stations;
                    // Contains keeps duplicates out of one list, yet a station can sit in both
                    // Stations and StationMOPs if it is added once with the box cleared and once
                    // with it ticked.
                    if (!list.Contains(station)) list.Add(station);
                }
                else if (item is ProfileConsumer customer)
                {
                    var list = mopCheckBox.Checked ? condition.CustomerMOPs : condition.Customers;
                    if (!list.Contains(customer)) list.Add(customer);
                }
                else
                {
                    skipped++;
                }
            }
            // The note also appears when nothing is selected, so an add that changed nothing is
            // not silent.
            if (skipped > 0 || ViewInterface.SelectedItems.Count == 0)
                MessageBox.Show(this, "Only stations and suppliers selected on the map are added.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            ShowCondition();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            ErrorCondition condition = Selected;
            // Rows run stations, suppliers, station MOPs, supplier MOPs, so the index is reduced
            // by each run's count until it falls inside one: with 2 stations, 1 supplier and 1
            // station MOP, row 3 becomes 1 after the stations and 0 after the suppliers, and
            // StationMOPs[0] is removed.
            int i = membersListBox.SelectedIndex;
            if (condition == null || i < 0) return;
            if (i < condition.Stations.Count) { condition.Stations.RemoveAt(i); ShowCondition(); return; }
            i -= condition.Stations.Count;
            if (i < condition.Customers.Count) { condition.Customers.RemoveAt(i); ShowCondition(); return; }
            i -= condition.Customers.Count;
            if (i < condition.StationMOPs.Count) { condition.StationMOPs.RemoveAt(i); ShowCondition(); return; }
            i -= condition.StationMOPs.Count;
            condition.CustomerMOPs.RemoveAt(i);
            ShowCondition();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Form1 keeps this one instance and shows it again later.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled; a close for any other reason goes on, so the
                // form can be disposed.
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
