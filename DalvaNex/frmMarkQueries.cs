/*
 * The grid rows are the working copy: the constructor fills them from
 * MarkQueries.GetQueriesFromSettings, and ReadQueries turns them back into QueryDesc objects,
 * every row for Save and only the ticked rows for Mark. The column order set in the constructor
 * fixes the cell indexes 0 to 4 that SetDefaults and the Rows.Add call use: Use, Object,
 * Condition, Colour, Favourite. A query's colour lives in the Colour cell's back colour, not in
 * its value. Mark passes the queries and the chosen subgrids to ViewInterface.UpdateMarkedObjects;
 * Clear empties ViewInterface's marked list and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
    /// <summary>
    /// Edits the marking queries (object type, a dynamic LINQ condition such as "year &lt; 1970",
    /// colour, favourite) kept in the settings, and marks the objects of the active subgrid, or
    /// of all subgrids, that meet the checked queries.
    /// </summary>
    public class frmMarkQueries : SubForm
    {
        /// <summary>
        /// Users add queries through the new row at the bottom, which DefaultValuesNeeded fills.
        /// </summary>
        private readonly DataGridView queriesGridView = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = true,
            AllowUserToDeleteRows = true,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            RowHeadersWidth = 24,
            // Mono gives a combo box cell its drop-down list only when the cell edits on entering.
            EditMode = DataGridViewEditMode.EditOnEnter
        };
        private readonly DataGridViewComboBoxColumn typeColumn = new DataGridViewComboBoxColumn { HeaderText = "Object", FillWeight = 25 };
        private readonly DataGridViewTextBoxColumn queryColumn = new DataGridViewTextBoxColumn { HeaderText = "Condition", FillWeight = 60 };
        private readonly DataGridViewButtonColumn colorColumn = new DataGridViewButtonColumn { HeaderText = "Colour", FillWeight = 15, FlatStyle = FlatStyle.Flat };
        private readonly DataGridViewCheckBoxColumn favoriteColumn = new DataGridViewCheckBoxColumn { HeaderText = "Favourite", FillWeight = 12 };
        private readonly DataGridViewCheckBoxColumn useColumn = new DataGridViewCheckBoxColumn { HeaderText = "Use", FillWeight = 10 };
        private readonly CheckBox allSubGridsCheckBox = new CheckBox { Text = "All subgrids", AutoSize = true, Margin = new Padding(3, 8, 3, 3) };

        public frmMarkQueries()
        {
            Text = "Markings";
            ClientSize = new Size(640, 340);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The cell holds a type name; ReadQueries looks it up in MarkQueries.Types to get the
            // type.
            typeColumn.Items.AddRange(MarkQueries.Types.Keys.ToArray());
            queriesGridView.Columns.AddRange(new DataGridViewColumn[] { useColumn, typeColumn, queryColumn, colorColumn, favoriteColumn });
            Button markButton = DialogLayout.Button("Mark");
            Button clearButton = DialogLayout.Button("Clear markings");
            Button saveButton = DialogLayout.Button("Save");
            Button closeButton = DialogLayout.Button("Close");
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { allSubGridsCheckBox, markButton, clearButton, saveButton, closeButton });
            Controls.Add(queriesGridView);
            Controls.Add(buttons);

            markButton.Click += markButton_Click;
            clearButton.Click += (s, e) =>
            {
                ViewInterface.ClearMarkedObjectList();
                ViewInterface.Paint();
            };
            saveButton.Click += (s, e) =>
            {
                IList<QueryDesc> queries;
                if (ReadQueries(false, out queries))
                    MarkQueries.Save(queries);
            };
            closeButton.Click += (s, e) => Close();
            queriesGridView.CellContentClick += queriesGridView_CellContentClick;
            // Raised when the user enters the new row, so that row starts with the values of
            // SetDefaults.
            queriesGridView.DefaultValuesNeeded += (s, e) => SetDefaults(e.Row);
            queriesGridView.RaiseDefaultValuesNeeded();

            foreach (QueryDesc query in MarkQueries.GetQueriesFromSettings())
            {
                // The Colour cell gets an empty text; its back colour, set next, is the query's
                // colour. Loaded rows start with Use ticked.
                int row = queriesGridView.Rows.Add(true, query.T.Name, query.Q, string.Empty, query.Favorite);
                queriesGridView.Rows[row].Cells[3].Style.BackColor = query.C;
            }
        }

        private static void SetDefaults(DataGridViewRow row)
        {
            row.Cells[0].Value = true;
            row.Cells[1].Value = "Pipeline";
            row.Cells[3].Style.BackColor = Color.Red;
            row.Cells[4].Value = false;
        }

        private void queriesGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks come with RowIndex -1, and clicks in other columns are not on the
            // colour button.
            if (e.RowIndex < 0 || e.ColumnIndex != colorColumn.Index) return;
            DataGridViewCell cell = queriesGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The dialog opens at the current colour; cancelling leaves the cell unchanged.
            using (ColorDialog dialog = new ColorDialog { Color = cell.Style.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    cell.Style.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// Reads the table; a row without a condition is refused with a message. With onlyUsed
        /// only the rows whose Use box is ticked are returned.
        /// </summary>
        private bool ReadQueries(bool onlyUsed, out IList<QueryDesc> queries)
        {
            // Commits the cell still being edited; with EditOnEnter a cell is nearly always in
            // edit mode, and its last typed text would otherwise be missed.
            queriesGridView.EndEdit();
            queries = new List<QueryDesc>();
            foreach (DataGridViewRow row in queriesGridView.Rows)
            {
                if (row.IsNewRow) continue;
                string query = Convert.ToString(row.Cells[queryColumn.Index].Value);
                string type = Convert.ToString(row.Cells[typeColumn.Index].Value);
                // This check runs before the Use filter, so an incomplete row blocks Mark as well
                // as Save even when unticked; reading stops at the first such row.
                if (string.IsNullOrWhiteSpace(query) || !MarkQueries.Types.ContainsKey(type))
                {
                    MessageBox.Show(this, string.Format("Row {0} needs an object type and a condition.", row.Index + 1), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // The is bool test turns a null or non-bool cell value into unticked instead of an
                // invalid cast.
                if (onlyUsed && !(row.Cells[useColumn.Index].Value is bool && (bool)row.Cells[useColumn.Index].Value)) continue;
                queries.Add(new QueryDesc
                {
                    T = MarkQueries.Types[type],
                    Q = query.Trim(),
                    C = row.Cells[colorColumn.Index].Style.BackColor,
                    Favorite = row.Cells[favoriteColumn.Index].Value is bool && (bool)row.Cells[favoriteColumn.Index].Value
                });
            }
            return true;
        }

        private void markButton_Click(object sender, EventArgs e)
        {
            IList<QueryDesc> queries;
            if (!ReadQueries(true, out queries)) return;
            // Without All subgrids the list holds the active subgrid, or nothing when none is
            // active, so UpdateMarkedObjects never gets a null entry from here.
            IList<SubGrid> subGrids = allSubGridsCheckBox.Checked
                ? ViewInterface.MyGrid.SubGrids
                : new List<SubGrid> { ViewInterface.ActiveSubgrid }.Where(sg => sg != null).ToList();
            ViewInterface.UpdateMarkedObjects(subGrids, queries);
        }
    }
}
