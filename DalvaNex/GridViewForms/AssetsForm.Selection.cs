/*
 * Keeps the asset grids' selection and their SelectionChanged handlers in step, routes the shared
 * context menu's copy and paste to the right grid's routines, and sorts bound grids on several
 * columns at once. Each Select* method wraps SelectObjects so its grid's handler runs once
 * afterwards. Copy and paste find the grid through the menu's SourceControl, which is set only
 * when a data cell was right-clicked. Header clicks build a sort string from a list of clicked
 * column indexes that persists between clicks.
 */
using EGIS.ShapeFileLib;
using DalvaNex.Properties;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex.GridViewForms {
    public partial class AssetsForm : Form {
        /// <summary>
        /// The handler is detached while SelectObjects changes the selection and then called once
        /// with null sender and args, so it runs a single time rather than once per row change.
        /// Each handler therefore has to cope with null arguments. The other Select* methods follow
        /// the same order.
        /// </summary>
        private void SelectPipelines() {
            dgvPipelines.SelectionChanged -= dgvPipelines_SelectionChanged;
            SelectObjects(dgvPipelines);
            dgvPipelines_SelectionChanged(null, null);
            dgvPipelines.SelectionChanged += dgvPipelines_SelectionChanged;
        }

        private void SelectStations() {
            dgvStations.SelectionChanged -= dgvStations_SelectionChanged;
            SelectObjects(dgvStations);
            dgvStations_SelectionChanged(null, null);
            dgvStations.SelectionChanged += dgvStations_SelectionChanged;
        }

        private void SelectValves() {
            dgvValves.SelectionChanged -= dgvValves_SelectionChanged;
            SelectObjects(dgvValves);
            dgvValves_SelectionChanged(null, null);
            dgvValves.SelectionChanged += dgvValves_SelectionChanged;
        }

        private void SelectConsumers() {
            dgvConsumers.SelectionChanged -= dgvConsumers_SelectionChanged;
            SelectObjects(dgvConsumers);
            dgvConsumers_SelectionChanged(null, null);
            dgvConsumers.SelectionChanged += dgvConsumers_SelectionChanged;
        }

        private void SelectProfileConsumers() {
            dgvProfileConsumers.SelectionChanged -= dgvProfileConsumers_SelectionChanged;
            SelectObjects(dgvProfileConsumers);
            dgvProfileConsumers_SelectionChanged(null, null);
            dgvProfileConsumers.SelectionChanged += dgvProfileConsumers_SelectionChanged;
        }

        private void SelectHeights() {
            dgvHeights.SelectionChanged -= dgvHeights_SelectionChanged;
            SelectObjects(dgvHeights);
            dgvHeights_SelectionChanged(null, null);
            dgvHeights.SelectionChanged += dgvHeights_SelectionChanged;
        }

        private void SelectCompressors() {
            dgvCompressors.SelectionChanged -= dgvCompressors_SelectionChanged;
            SelectObjects(dgvCompressors);
            dgvCompressors_SelectionChanged(null, null);
            dgvCompressors.SelectionChanged += dgvCompressors_SelectionChanged;
        }

        private void SelectSuppliers() {
            dgvSuppliers.SelectionChanged -= dgvSupplier_SelectionChanged;
            SelectObjects(dgvSuppliers);
            dgvSupplier_SelectionChanged(null, null);
            dgvSuppliers.SelectionChanged += dgvSupplier_SelectionChanged;
        }

        private void SelectPostIts() {
            dgvPostIts.SelectionChanged -= dgvPostIts_SelectionChanged;
            SelectObjects(dgvPostIts);
            dgvPostIts_SelectionChanged(null, null);
            dgvPostIts.SelectionChanged += dgvPostIts_SelectionChanged;
        }

        /// <summary>
        /// Focusing the grid on mouse enter sends keyboard and wheel input to the grid under the
        /// pointer without a click.
        /// </summary>
        private void DataGridView_MouseEnter(object sender, EventArgs e) {
            (sender as DataGridView).Select();
        }

        /// <summary>
        /// The clicked grid is found through the menu item's owning ContextMenuStrip. Stations have
        /// their own copy routine, and every other grid uses the generic CopyToClipBoard.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            var toolStrip = (ToolStripMenuItem)sender;
            var ms = (ContextMenuStrip)toolStrip.Owner;
            var dgv = (DataGridView)ms.SourceControl;

            if (dgv is not null) {
                if (dgv == dgvStations) {
                    CopyStationsToClipboard();
                    return;
                }
                CopyToClipBoard(dgv);
            }
        }

        /// <summary>
        /// Only pipelines, stations, consumers, profile consumers and heights have paste routines.
        /// Any other grid gets a message box instead.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
            var toolStrip = (ToolStripMenuItem)sender;
            var ms = (ContextMenuStrip)toolStrip.Owner;
            var dgv = (DataGridView)ms.SourceControl;

            if (dgv is not null) {
                if (dgv == dgvPipelines) {
                    ImportPipelinesFromClipboard();
                    return;
                }
                if (dgv == dgvStations) {
                    PasteStationsFromClipboard();
                    return;
                }
                if (dgv == dgvConsumers) {
                    PasteConsumersFromClipboard();
                    return;
                }
                if (dgv == dgvProfileConsumers) {
                    PasteProfileConsumersFromClipboard();
                    return;
                }
                if (dgv == dgvHeights) {
                    PasteHeightsFromClipBoard();
                    return;
                }
                MessageBox.Show("Plakken is (nog) niet mogelijk voor dit object");
            }
        }

        private void dgvPipelines_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e) {
            var dgv = (DataGridView)sender;
            // A row or column index of -1 means a header cell, so the grid's menu is cleared
            // there. Copy and paste can then only start from a data cell.
            var ms = e.RowIndex == -1 || e.ColumnIndex == -1 ? null : contextMenuStrip1;
            dgv.ContextMenuStrip = ms;
        }

        private void dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            if(sender is not DataGridView dgv) {
                return;
            }
            // Only grids bound through a BindingSource can be sorted here, because the sort is
            // applied to BindingSource.Sort.
            if(dgv.DataSource is not BindingSource bindingSource) {
                return;
            }

            // sorting on multiple columns
            // See https://stackoverflow.com/questions/134916/datagridview-sorting-multiple-columns-in-the-back-end

            // Remove previous direction of clicked column
            var importance = headerclicks.FindIndex(x => x == e.ColumnIndex);
            // headerclicks keeps column indexes with the most recent click first, so the clicked
            // column becomes the primary sort key. For example, clicks on columns 2, 5 and then 2
            // leave the list as [2, 5].
            if (importance >= 0) {
                headerclicks.RemoveRange(importance, 1);
            }
            headerclicks.Insert(0, e.ColumnIndex);

            // programmatically sort
            var c = dgv.Columns[e.ColumnIndex];
            c.SortMode = DataGridViewColumnSortMode.Programmatic;
            // The direction flips on each click. A column that has not been sorted yet (None)
            // starts Ascending.
            c.HeaderCell.SortGlyphDirection = c.HeaderCell.SortGlyphDirection == SortOrder.Ascending
                ? SortOrder.Descending : SortOrder.Ascending;

            // Get the sort statement of all columns
            var s = "";
            // The one headerclicks list is used whatever grid raised the event, so indexes past
            // this grid's column count are skipped.
            foreach (var h in headerclicks) {
                if (h < dgv.Columns.Count) {
                    s += ", " + dgv.Columns[h].DataPropertyName +
                    (dgv.Columns[h].HeaderCell.SortGlyphDirection == SortOrder.Descending ? " DESC" : " ASC");
                }
            }
            // Substring(2) removes the leading ", ". The clicked column is always in range, so s
            // is never empty. For example, [5, 2] with column 2 descending gives "P5 ASC, P2
            // DESC", where P5 and P2 are those columns' DataPropertyName values.
            bindingSource.Sort = s.Substring(2);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit Dispose call, not from a finalizer pass.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
