// Stand-in for DgvFilterPopup (not served by any package registry): column filters on a
// DataGridView bound to a DataView, a DataTable or a BindingSource over one.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DgvFilterPopup
{
    /// <summary>
    /// A right click on a column header of the grid opens a list of the column's values; picking one
    /// shows only the rows holding it, "(Alle)" drops that column's filter. The filters of all
    /// columns apply together, as the row filter of the grid's data view.
    /// </summary>
    public class DgvFilterManager
    {
        private const string AllValues = "(Alle)";

        private readonly DataGridView grid;
        private readonly Dictionary<string, string> filters = new Dictionary<string, string>();
        private bool active = true;

        public DgvFilterManager(DataGridView dataGridView, bool autoCreateFilters)
        {
            grid = dataGridView;
            if (autoCreateFilters)
                grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
        }

        /// <summary>Turns every column filter on or off; off shows all rows and forgets the filters.</summary>
        public void ActivateAllFilters(bool active)
        {
            this.active = active;
            if (!active) filters.Clear();
            ApplyFilters();
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.ColumnIndex < 0) return;
            string column = grid.Columns[e.ColumnIndex].DataPropertyName;
            DataView view = GetView();
            if (view == null || string.IsNullOrEmpty(column) || !view.Table.Columns.Contains(column)) return;

            var menu = new ContextMenuStrip();
            menu.Items.Add(AllValues, null, (s, a) => SetFilter(column, null));
            IEnumerable<string> values = view.Table.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => Convert.ToString(r[column]))
                .Distinct().OrderBy(v => v, StringComparer.CurrentCulture);
            foreach (string value in values)
            {
                var item = (ToolStripMenuItem)menu.Items.Add(value, null, (s, a) => SetFilter(column, ((ToolStripItem)s).Text));
                string current;
                item.Checked = filters.TryGetValue(column, out current) && current == value;
            }
            menu.Show(grid, grid.PointToClient(Control.MousePosition));
        }

        private void SetFilter(string column, string value)
        {
            if (value == null) filters.Remove(column);
            else filters[column] = value;
            active = true;
            ApplyFilters();
        }

        private void ApplyFilters()
        {
            string expression = !active ? "" : string.Join(" AND ", filters.Select(f =>
                "ISNULL(CONVERT([" + f.Key.Replace("]", "\\]") + "], 'System.String'), '') = '" + f.Value.Replace("'", "''") + "'"));
            var bindingSource = grid.DataSource as BindingSource;
            if (bindingSource != null)
            {
                if (bindingSource.SupportsFiltering) bindingSource.Filter = expression;
                return;
            }
            DataView view = GetView();
            if (view != null) view.RowFilter = expression;
        }

        private DataView GetView()
        {
            object source = grid.DataSource;
            var bindingSource = source as BindingSource;
            if (bindingSource != null) return bindingSource.List as DataView;
            var table = source as DataTable;
            if (table != null) return table.DefaultView;
            var set = source as DataSet;
            if (set != null && set.Tables.Contains(grid.DataMember)) return set.Tables[grid.DataMember].DefaultView;
            return source as DataView;
        }
    }
}
