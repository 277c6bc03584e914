using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DalvaNex.GridViewForms
{
    /// <summary>
    /// Lists one collection of a subgrid (or of the grid) in a table whose cells edit the items
    /// directly, with a subgrid chooser and Add and Delete buttons. The derived views name the
    /// collection, its columns, how a new item is made and when an item may not be deleted.
    /// </summary>
    public class CollectionGridView : SubForm
    {
        /// <summary>
        /// One column: its header, how the cell value is read from an item and, unless read-only,
        /// how an edited cell value is written back.
        /// </summary>
        protected class Column
        {
            public string Header;
            public Func<object, object> Get;
            public Action<object, object> Set;
            public bool IsBool;
            public bool IsNumber;
        }

        private readonly List<Column> _columns = new List<Column>();
        private readonly ToolStripComboBox subGridComboBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 200 };
        private readonly ToolStripLabel subGridLabel = new ToolStripLabel("Subgrid:");
        protected readonly DataGridView dataGridView = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            RowHeadersWidth = 24
        };
        private IList _items;
        private bool _filling;

        public CollectionGridView()
        {
            ClientSize = new Size(720, 420);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;

            ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            ToolStripButton addButton = new ToolStripButton("Add");
            ToolStripButton deleteButton = new ToolStripButton("Delete");
            toolStrip.Items.AddRange(new ToolStripItem[] { subGridLabel, subGridComboBox, new ToolStripSeparator(), addButton, deleteButton });
            addButton.Click += addButton_Click;
            deleteButton.Click += deleteButton_Click;
            subGridComboBox.SelectedIndexChanged += (s, e) => ShowList(SelectedSubGrid == null ? null : ListOf(SelectedSubGrid));

            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(80, 0) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.Add(closeButton);
            CancelButton = closeButton;
            closeButton.Click += (s, e) => Close();

            Controls.Add(dataGridView);
            Controls.Add(toolStrip);
            Controls.Add(buttons);

            dataGridView.CellValueChanged += dataGridView_CellValueChanged;
            dataGridView.CellValidating += dataGridView_CellValidating;
            dataGridView.DataError += dataGridView_DataError;
            dataGridView.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // Check boxes commit at once, so their change is written without leaving the cell.
                if (dataGridView.CurrentCell is DataGridViewCheckBoxCell)
                    dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            dataGridView.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0) EditItem(dataGridView.Rows[e.RowIndex].Tag);
            };
        }

        private List<SubGrid> _subGrids;

        /// <summary>
        /// The subgrids to choose from; the active subgrid of their grid is shown first.
        /// </summary>
        public List<SubGrid> subGrids
        {
            set
            {
                _subGrids = value;
                subGridComboBox.ComboBox.DisplayMember = "NomPresId";
                subGridComboBox.Items.Clear();
                subGridComboBox.Items.AddRange(_subGrids.ToArray());
                if (_subGrids.Count > 0)
                {
                    int active = _subGrids.IndexOf(_subGrids[0].Parent.ActiveSubGrid);
                    subGridComboBox.SelectedIndex = active < 0 ? 0 : active;
                }
            }
            protected get { return _subGrids; }
        }

        protected SubGrid SelectedSubGrid
        {
            get { return subGridComboBox.SelectedItem as SubGrid; }
        }

        /// <summary>
        /// For a collection of the whole grid: hides the subgrid chooser and shows the list.
        /// </summary>
        protected void ShowGridList(IList items)
        {
            subGridLabel.Visible = false;
            subGridComboBox.Visible = false;
            ShowList(items);
        }

        protected virtual IList ListOf(SubGrid subGrid) { return null; }

        /// <summary>
        /// Makes a new item for the shown list, or returns null when none can be made.
        /// </summary>
        protected virtual object NewItem() { return null; }

        /// <summary>
        /// Returns why the item may not be deleted, or null when it may.
        /// </summary>
        protected virtual string CannotDelete(object item) { return null; }

        /// <summary>
        /// Puts a new item in the collection; subgrid collections go through SubGrid.Add, which
        /// numbers the item and links it to the subgrid.
        /// </summary>
        protected virtual void AddItem(object item)
        {
            if (SelectedSubGrid != null)
                SelectedSubGrid.Add(item, false);
            else
                _items.Add(item);
        }

        /// <summary>
        /// Takes an item out of the collection, through SubGrid.Remove for subgrid collections.
        /// </summary>
        protected virtual void DeleteItem(object item)
        {
            if (SelectedSubGrid != null)
                SelectedSubGrid.Remove(item, false);
            else
                _items.Remove(item);
        }

        /// <summary>
        /// Opens the item's own dialog, for collections whose items hold more than the table shows.
        /// </summary>
        protected virtual void EditItem(object item) { }

        protected void AddTextColumn(string header, Func<object, object> get, Action<object, object> set = null)
        {
            AddColumn(new Column { Header = header, Get = get, Set = set }, new DataGridViewTextBoxColumn());
        }

        protected void AddNumberColumn(string header, Func<object, double> get, Action<object, double> set = null, string format = "F3")
        {
            AddColumn(new Column { Header = header, Get = o => get(o), Set = set == null ? (Action<object, object>)null : (o, v) => set(o, (double)v), IsNumber = true },
                      new DataGridViewTextBoxColumn { DefaultCellStyle = { Format = format, Alignment = DataGridViewContentAlignment.MiddleRight } });
        }

        protected void AddBoolColumn(string header, Func<object, bool> get, Action<object, bool> set = null)
        {
            AddColumn(new Column { Header = header, Get = o => get(o), Set = set == null ? (Action<object, object>)null : (o, v) => set(o, (bool)v), IsBool = true },
                      new DataGridViewCheckBoxColumn());
        }

        private void AddColumn(Column column, DataGridViewColumn gridColumn)
        {
            gridColumn.HeaderText = column.Header;
            gridColumn.ReadOnly = column.Set == null;
            gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            _columns.Add(column);
            dataGridView.Columns.Add(gridColumn);
        }

        protected void ShowList(IList items)
        {
            _items = items;
            RefreshRows();
        }

        protected void RefreshRows()
        {
            _filling = true;
            try
            {
                dataGridView.Rows.Clear();
                if (_items == null) return;
                foreach (object item in _items)
                {
                    object[] values = new object[_columns.Count];
                    for (int i = 0; i < _columns.Count; i++)
                        values[i] = _columns[i].Get(item);
                    int row = dataGridView.Rows.Add(values);
                    dataGridView.Rows[row].Tag = item;
                }
            }
            finally
            {
                _filling = false;
            }
        }

        private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_filling || e.ColumnIndex < 0 || !_columns[e.ColumnIndex].IsNumber || dataGridView.Columns[e.ColumnIndex].ReadOnly)
                return;
            double value;
            if (!double.TryParse(Convert.ToString(e.FormattedValue), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                ShowNotANumber(e.FormattedValue);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Mono parses the typed text into the cell's value type before it raises CellValidating,
        /// so there a text that is no number ends here, with the cell still being edited.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex >= 0 && _columns[e.ColumnIndex].IsNumber && dataGridView.CurrentCell != null)
                ShowNotANumber(dataGridView.CurrentCell.EditedFormattedValue);
        }

        private void ShowNotANumber(object text)
        {
            MessageBox.Show(this, string.Format("'{0}' is not a number.", text), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            Column column = _columns[e.ColumnIndex];
            if (column.Set == null) return;
            DataGridViewRow row = dataGridView.Rows[e.RowIndex];
            object value = row.Cells[e.ColumnIndex].Value;
            if (column.IsNumber)
                value = value is double ? value : double.Parse(Convert.ToString(value), NumberStyles.Float, CultureInfo.CurrentCulture);
            else if (column.IsBool)
                value = value is bool && (bool)value;
            else
                value = Convert.ToString(value);
            column.Set(row.Tag, value);
            // The row shows the stored values again, formatted like the others; a change can move
            // another column too (By days gives a profile's Hours).
            _filling = true;
            try
            {
                for (int i = 0; i < _columns.Count; i++)
                    row.Cells[i].Value = _columns[i].Get(row.Tag);
            }
            finally
            {
                _filling = false;
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if (_items == null) return;
            object item = NewItem();
            if (item == null) return;
            if (!_items.Contains(item))
                AddItem(item);
            RefreshRows();
            if (dataGridView.Rows.Count > 0)
                dataGridView.CurrentCell = dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[0];
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (_items == null) return;
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                string reason = CannotDelete(row.Tag);
                if (reason != null)
                {
                    MessageBox.Show(this, reason, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    continue;
                }
                DeleteItem(row.Tag);
            }
            RefreshRows();
        }
    }
}
