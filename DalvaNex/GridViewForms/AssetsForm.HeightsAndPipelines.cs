/*
 * Lists, edits and imports the height nodes and pipelines of the subgrid currently selected in
 * subGridsBindingSource, in two DataGridViews. Each grid row is a DataRowView whose "This" column
 * carries the model object, and every handler reads that column to delete, bulk-edit, locate, open
 * a detail dialog, or push the selection and totals to ViewInterface. After the model changes, the
 * grid is rebound to a newly built table from IreneDataTables, filtered by the polygon fence and
 * _insideSelection. SaveGridViewState and RestoreGridViewState bracket most of these rebinds. Bulk
 * edits change only the fields whose checkbox is ticked, and undo entries go to UndoRedo.Instance,
 * with a bulk entry added when more than one object changed. Tab-separated clipboard text can add
 * or update height nodes, update pipelines, or mark pipelines by code.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DalvaNex.Properties;
using DalvaNex.GeoObjects;
using System.ComponentModel;
using ExtensionMethods;
using DalvaNex.DetailForms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace DalvaNex.GridViewForms
{
    public partial class AssetsForm : Form
    {
        /// <summary>
        /// Builds the five height-grid columns, bound by DataPropertyName to the fields of the
        /// table that HeightNodes returns. The height header embeds the current length unit, so
        /// viewOptions must be set before this runs. The altitude checkbox gets the same text so
        /// that the edit panel and the grid name the same unit.
        /// </summary>
        private void SetHeightColumns()
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "code";
            column.HeaderText = "Id";
            column.ValueType = typeof(string);
            dgvHeights.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "name";
            column.HeaderText = Messages.HeightNodeGridView11;
            column.ValueType = typeof(string);
            dgvHeights.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "height";
            column.HeaderText = string.Format(Messages.HeightNodeGridView1, Length.UnitString(viewOptions.LengthUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvHeights.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "X";
            column.HeaderText = @"X";
            column.ValueType = typeof(double);
            // X and Y show three decimals with digit grouping, for example 123456.5 displays as
            // 123,456.500 (separators follow the current culture).
            column.DefaultCellStyle = new DataGridViewCellStyle { Format = @"#,0.000" };
            dgvHeights.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "Y";
            column.HeaderText = @"Y";
            column.ValueType = typeof(double);
            column.DefaultCellStyle = new DataGridViewCellStyle { Format = @"#,0.000" };
            dgvHeights.Columns.Add(column);

            chkHeightNodeAltitude.Text = string.Format(Messages.HeightNodeGridView1, Length.UnitString(viewOptions.LengthUnits));
        }

        /// <summary>
        /// Removes every selected height node from subgrid.HeightNodes, records undo data for each,
        /// then rebinds the grid to a new table and moves to its first row.
        /// </summary>
        private void btnDeleteHeight_Click(object sender, EventArgs e)
        {
            try
            {
                // The cursor is restored in the finally block, so it is reset even if a cast or
                // the model call throws.
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    if (dgvHeights.SelectedRows.Count > 0)
                    {
                        // Opgelet!!! dataRow door opvragen 'this' is geen referentie naar in-model staande hoogtemarkering
                        int number = 0;
                        
                        foreach (DataGridViewRow row in dgvHeights.SelectedRows)
                        {
                            DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                            HeightNode node = (HeightNode)dataRow["This"];
                            // The delete undo entry is recorded before the node leaves the list,
                            // one entry per node.
                            UndoRedo.Instance.InsertInUndoRedoForDelete(node);
                            subgrid.HeightNodes.Remove(node);
                            number++;
                        }
                        // Undo-actie
                        if (number > 1)
                        {
                            // A bulk entry carrying the count follows the individual entries only
                            // when several nodes went, e.g. three deletions give three delete
                            // entries and then bulk(3); a single deletion gets no bulk entry.
                            UndoRedo.Instance.InsertInUndoRedoForBulk(number);
                        }
                        // Bounds are recomputed after the removals, and the grid is then rebound
                        // because its table was built from the list before the nodes were removed.
                        subgrid.ResetBounds();
                        heightNodeBindingSource.DataSource = HeightNodes(subgrid);
                        heightNodeBindingSource.Position = 0;
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Zooms the view to the height node of the current binding-source row, not to the whole
        /// selection.
        /// </summary>
        private void btnLocateHeight_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    if (heightNodeBindingSource.Current != null)
                    {
                        DataRow heightNodeRow = (heightNodeBindingSource.Current as DataRowView).Row;
                        IreneObject heightNode = (HeightNode)heightNodeRow["This"];
                        ZoomToSelected(heightNode);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the ticked name and altitude fields to every selected node and rebinds with
        /// position 0. Unlike the overload taking a SubGrid, it uses no BeginEdit/EndEdit, records
        /// no undo entries and does not restore grid state.
        /// </summary>
        private void UpdateHeightNodes()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    if (dgvHeights.SelectedRows.Count > 0)
                    {
                        // Opgelet!!! dataRow door opvragen 'this' is geen referentie naar in-model staande hoogtemarkering
                        foreach (DataGridViewRow row in dgvHeights.SelectedRows)
                        {
                            DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                            HeightNode node = (HeightNode)dataRow["This"];
                            if (node != null)
                            {
                                if (chkHeightNodeName.Checked)
                                {
                                    node.Name = edtHeightNodeName.Text;
                                }
                                if (chkHeightNodeAltitude.Checked)
                                {
                                    // The text is parsed with the current culture and read in the
                                    // display length unit; non-numeric text throws FormatException
                                    // out of the loop, leaving nodes already processed changed.
                                    node.height.SetValueInUnit(Convert.ToDouble(edtHeightNodeAltitude.Text), viewOptions.LengthUnits);
                                }
                            }
                        }
                        heightNodeBindingSource.DataSource = HeightNodes(subgrid);
                        heightNodeBindingSource.Position = 0;
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Recomputes the totals label and the view's selection whenever the grid selection
        /// changes.
        /// </summary>
        private void dgvHeights_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;

                // hintbox voor totalen
                lblHeightTotals.Text = string.Empty;

                if (subgrid != null)
                {
                    if (dgvHeights.SelectedRows.Count > 0)
                    {
                        HeightTotals totals = new HeightTotals();
                        // The list is pre-sized to the number of selected rows; rows whose "This"
                        // is null are skipped and so add neither to the list nor to the totals.
                        List<IreneObject> heightnodes = new List<IreneObject>(dgvHeights.SelectedRows.Count);

                        foreach (DataGridViewRow row in dgvHeights.SelectedRows)
                        {
                            DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                            HeightNode heightnode = (HeightNode)dataRow["This"];
                            if (heightnode != null)
                            {
                                heightnodes.Add(heightnode);
                                totals.AddTotals(heightnode);
                            }
                        }
                        lblHeightTotals.Text = totals.ToString();
                        // The selected nodes become the view's selection and are repainted,
                        // keeping the map in step with the grid.
                        ViewInterface.SelectedItems = heightnodes;
                        ViewInterface.PaintSelectionsAndMarkings();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the detail dialog for the current height node and, only when it closes with OK,
        /// rebuilds the table so edits made in the dialog appear.
        /// </summary>
        private void dgvHeights_DoubleClick(object sender, EventArgs e)
        {
            BindingSource bindingSource = heightNodeBindingSource;
            DataGridView grid = dgvHeights;
            // Returns before the cursor is changed when the grid has no current row.
            if (bindingSource.Current == null) return;
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    DataRow dataRow = (bindingSource.Current as DataRowView).Row;
                    HeightNode node = (HeightNode)dataRow["This"];
                    if (node != null)
                    {
                        // Other property dialogs of the view are hidden before this modal one
                        // opens.
                        ViewInterface.PropertiesDialogsHide();
                        using (HeightNodeDetail form = HeightNodeDetail.GetInstance(node, this))
                        {
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // Grid state is saved before the DataSource is replaced and
                                // restored afterwards, because assigning a new table rebinds the
                                // grid.
                                SaveGridViewState(grid, bindingSource);
                                bindingSource.DataSource = HeightNodes(subgrid);
                                RestoreGridViewState(grid, bindingSource);
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Bulk-applies the ticked name and altitude to the selected nodes, wrapping each in
        /// BeginEdit/EndEdit and counting the nodes changed. The subgrid argument is not read here;
        /// the nodes come from the grid rows.
        /// </summary>
        private void UpdateHeightNodes(SubGrid subgrid)
        {
            try
            {
                DataGridView grd = dgvHeights;
                Cursor = Cursors.WaitCursor;

                int number = 0;
                // Opgelet!!! dataRow door opvragen 'this' is geen referentie naar in-model staande hoogtemarkering
                foreach (DataGridViewRow row in grd.SelectedRows)
                {
                    DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                    HeightNode node = (HeightNode)dataRow["This"];
                    if (node != null)
                    {
                        node.BeginEdit();
                        if (chkHeightNodeName.Checked)
                        {
                            node.Name = edtHeightNodeName.Text;
                        }
                        if (chkHeightNodeAltitude.Checked)
                        {
                            node.height.SetValueInUnit(Convert.ToDouble(edtHeightNodeAltitude.Text), viewOptions.LengthUnits);
                        }
                        node.EndEdit();
                        // Only non-null nodes count, so the bulk undo entry reflects objects
                        // actually edited.
                        number++;
                    }
                }
                // Undo-actie
                if (number > 1)
                {
                    // As with deletion, a bulk entry is added only when more than one node was
                    // edited.
                    UndoRedo.Instance.InsertInUndoRedoForBulk(number);
                }
            }
            finally
            {
                // The view is refreshed in finally, so it also runs when a conversion throws
                // part-way and some nodes are already changed.
                ViewInterface.RefreshViewinterface(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebinds the height grid to a fresh table, keeping its state across the swap; state must
        /// be saved before DataSource is assigned.
        /// </summary>
        private void ReloadHeightNodes(SubGrid subgrid)
        {
            BindingSource bindingSource = heightNodeBindingSource;
            DataGridView grid = dgvHeights;
            SaveGridViewState(grid, bindingSource);
            bindingSource.DataSource = HeightNodes(subgrid);
            RestoreGridViewState(grid, bindingSource);
        }

        /// <summary>
        /// The fence filter is requested only when _usePolyFence is on and the view reports a valid
        /// fence; otherwise false is passed while _insideSelection is passed as is.
        /// </summary>
        private DataTable HeightNodes(SubGrid subgrid)
        {
            return IreneDataTables.TableHeightNodes
                (this._usePolyFence && ViewInterface.FenceValid, this._insideSelection, subgrid.HeightNodes);
        }

        private void btnApplyBulkHeightNodes_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the panel's controls validate and at least one row is
            // selected, which guards the conversions in UpdateHeightNodes.
            if (IsValid(pnlHeightNode.Controls) && dgvHeights.SelectedRows.Count > 0)
            {
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    // Update comes before reload so the rebuilt table shows the new values, and
                    // the drawing is refreshed last.
                    UpdateHeightNodes(subgrid);
                    ReloadHeightNodes(subgrid);
                    // de lijnen van de hoogtemarkeringen
                    RefreshDrawing();
                }
            }
        }

        private void HeightNodeItem_CheckedChanged(object sender, EventArgs e)
        {
            // Routes each height-panel checkbox change to SetPanelCheckedItem with the panel and
            // the checkbox that raised it.
            SetPanelCheckedItem(pnlHeightNode, sender as CheckBox);
        }

        private void edtHeightNodeAltitude_Validating(object sender, CancelEventArgs e)
        {
            // The altitude box reports number errors through epPipeline, the error provider also
            // used by the pipeline panel.
            edtHeightNodeAltitude.NumberValidation(sender, e, epPipeline);
        }

        private void dgvHeights_Click(object sender, EventArgs e)
        {
            // With exactly one row, clicking it again does not change the selection, so no
            // SelectionChanged is raised; the handler is called directly to refresh totals and the
            // view selection.
            if (dgvHeights.RowCount == 1) dgvHeights_SelectionChanged(sender, e);
        }

        private void dgvHeights_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Ctrl without Shift or Alt matches, since Modifiers must equal Keys.Control
            // exactly.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V) PasteHeightsFromClipBoard();
        }

        /// <summary>
        /// Reads tab-separated rows of code, name, height, X, Y and either updates the height node
        /// with the same code or adds a new one to the current subgrid.
        /// </summary>
        private void PasteHeightsFromClipBoard()
        {
            if (Clipboard.ContainsText())
            {
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid == null) return;
                string[] rows = Clipboard.GetText(TextDataFormat.Text).Split('\n');
                int modified = 0, inserted = 0;
                foreach (string row in rows)
                {
                    string[] columns = row.Split('\t');
                    // Rows with fewer than five columns, such as an empty last line, are skipped
                    // without a message; extra columns are ignored.
                    if (columns.Length >= 5)
                    {
                        try
                        {
                            // The new node is filled in first and used either for insertion or as
                            // the source of values copied into an existing node.
                            HeightNode node = new HeightNode { Parent = subgrid };
                            node.Code = columns[0];
                            node.Name = columns[1];
                            // The height is taken as metres regardless of viewOptions.LengthUnits,
                            // e.g. "2.5" becomes 2.5 m.
                            node.height = new Length { m = Convert.ToDouble(columns[2]) };
                            DalvaNex.GeoObjects.GeoPointD position = new DalvaNex.GeoObjects.GeoPointD(
                                Convert.ToDouble(columns[3]), Convert.ToDouble(columns[4]), Conversion.DisplayCoordinateSystem);
                            node.OriginalPosition = position;
                            // Matching is by exact Code equality, and the first match in
                            // HeightNodes wins.
                            HeightNode found = subgrid.HeightNodes.Find(hh => hh.Code == node.Code);
                            if (found == null)
                            {
                                subgrid.Add(node, false);
                                inserted++;
                            }
                            else
                            {
                                found.Name = node.Name;
                                // Only the metre value is copied into the existing Length object,
                                // rather than swapping in the new Length.
                                found.height.m = node.height.m;
                                found.OriginalPosition = node.OriginalPosition;
                                modified++;
                            }
                        }
                        catch (FormatException)
                        {
                            // A bad number shows the row and asks to continue; Cancel stops
                            // processing the remaining rows, but rows already imported stay and
                            // the summary still appears. Exceptions other than FormatException are
                            // not caught here.
                            if (MessageBox.Show(string.Format(@"String {0} niet geschikt voor conversie naar hoogte-markering.", row),
                                Messages.MessageboxCaptionWarning, MessageBoxButtons.OKCancel) == DialogResult.Cancel) break;
                        }
                    }
                }
                // Reports the inserted and modified counts, then reloads the grid and redraws so
                // the new nodes appear.
                MessageBox.Show(string.Format(Messages.ProfileConsumerGridView7, inserted, modified));
                // herladen onder juiste gebied en uitrekenen
                ReloadHeightNodes((SubGrid)subGridsBindingSource.Current);
                RefreshDrawing();
            }
        }

        /// <summary>
        /// Builds the thirteen pipeline-grid columns. Diameter, length, flow, pressure and speed
        /// headers embed their own configured units, while the energy flow column is fixed to kW.
        /// </summary>
        private void SetPipelineColumns()
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "code";
            column.HeaderText = "Id";
            column.ValueType = typeof(string);
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "name";
            column.HeaderText = Messages.PipelineGridView11;
            column.ValueType = typeof(string);
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "materialName";
            column.HeaderText = Messages.PipelineGridView12;
            column.ValueType = typeof(string);
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "diameter";
            column.HeaderText = string.Format(@"Diameter [{0}]", Length.UnitString(viewOptions.DiameterUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "length";
            column.HeaderText = string.Format(Messages.PipelineGridView2, Length.UnitString(viewOptions.LengthUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "state";
            column.HeaderText = Messages.PipelineGridView13;
            column.ValueType = typeof(string);
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "year";
            column.HeaderText = Messages.PipelineGridView14;

            column.ValueType = typeof(int);
            column.DefaultCellStyle = integerStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "numberofconsumers";
            column.HeaderText = Messages.PipelineGridView15;
            // The consumer count is typed double, like SmallCustomer.count, but is displayed with
            // integerStyle.
            column.ValueType = typeof(double);
            column.DefaultCellStyle = integerStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "flowAbs";
            column.HeaderText = string.Format(Messages.PipelineGridView1, Flow.UnitString(viewOptions.FlowUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "flowAbs_E";
            column.HeaderText = string.Format(Messages.PipelineGridView6, @"kW");
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "remainingPressure1";
            column.HeaderText = string.Format(Messages.PipelineGridView3, Pressure.UnitString(viewOptions.PressureUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "remainingPressure2";
            column.HeaderText = string.Format(Messages.PipelineGridView4, Pressure.UnitString(viewOptions.PressureUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "speedAbs";
            column.HeaderText = string.Format(Messages.PipelineGridView5, Velocity.UnitString(viewOptions.SpeedUnits));
            column.ValueType = typeof(double);
            column.DefaultCellStyle = decimalStyle;
            dgvPipelines.Columns.Add(column);

            // The panel's diameter label and length checkbox get the same unit texts as the grid
            // headers.
            label3.Text = string.Format(@"Diameter [{0}]", Length.UnitString(viewOptions.DiameterUnits));
            chkPipelineLength.Text = string.Format(Messages.PipelineGridView2, Length.UnitString(viewOptions.LengthUnits));
        }

        /// <summary>
        /// Two columns for dgvSmallCustomers: customer name and count.
        /// </summary>
        private void SetSmallCustomerColumns()
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "name";
            column.HeaderText = Messages.PipelineGridView16;
            column.ValueType = typeof(string);
            dgvSmallCustomers.Columns.Add(column);

            column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = "count";
            column.HeaderText = Messages.PipelineGridView17;
            column.ValueType = typeof(double);
            dgvSmallCustomers.Columns.Add(column);
        }

        /// <summary>
        /// Deletes the selected pipelines the same way heights are deleted, skipping rows whose
        /// "This" is null. It then reloads with grid state kept and redraws.
        /// </summary>
        private void btnDeletePipeline_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    if (dgvPipelines.SelectedRows.Count > 0)
                    {
                        int number = 0;
                        foreach (DataGridViewRow row in dgvPipelines.SelectedRows)
                        {
                            DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                            Pipeline pipeline = (Pipeline)dataRow["This"];
                            if (pipeline != null)
                            {
                                // Undo-actie
                                UndoRedo.Instance.InsertInUndoRedoForDelete(pipeline);
                                subgrid.Pipelines.Remove(pipeline);
                                number++;
                            }
                        }
                        if (number > 1)
                        {
                            UndoRedo.Instance.InsertInUndoRedoForBulk(number);
                        }
                        subgrid.ResetBounds();
                        ReloadPipelines(subgrid);
                        RefreshDrawing();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the pipeline detail dialog for the current row. The dialog result is not checked
        /// and the grid is not reloaded afterwards.
        /// </summary>
        private void dgvPipelines_DoubleClick(object sender, EventArgs e)
        {
            BindingSource bindingSource = pipelineBindingSource;
            DataGridView grid = dgvPipelines;
            if (bindingSource.Current == null) return;
            try
            {
                Cursor = Cursors.WaitCursor;

                // This handler reads the Subgrid property, while the others in this file cast
                // subGridsBindingSource.Current.
                SubGrid subgrid = Subgrid;
                if (subgrid != null)
                {
                    DataRow dataRow = (bindingSource.Current as DataRowView).Row;
                    Pipeline pipeline = (Pipeline)dataRow["This"];
                    if (pipeline != null)
                    {
                        ViewInterface.PropertiesDialogsHide();
                        using (PipelineDetail form = PipelineDetail.GetInstance(pipeline, this))
                        {
                            form.ShowDialog();
                        }
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnLocatePipeline_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    if (pipelineBindingSource.Current != null)
                    {
                        DataRow pipelineRow = (pipelineBindingSource.Current as DataRowView).Row;
                        IreneObject pipeline = (Pipeline)pipelineRow["This"];
                        ZoomToSelected(pipeline);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void dgvPipelines_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+M marks pipelines listed on the clipboard; Ctrl+V updates existing pipelines
            // from it.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.M) MarkPipelinesFromClipboard();
                if (e.KeyCode == Keys.V) ImportPipelinesFromClipboard(); // import from clipboard
            }
        }

        /// <summary>
        /// Updates existing pipelines only; no pipeline is ever created here. Rows are matched
        /// against the table currently bound to the grid, so pipelines filtered out by the fence or
        /// selection are not found. The column order follows the grid's: 0 code, 1 name, 2 material
        /// name, 4 length in metres, 6 year, 7 space-separated consumer counts. Columns 3 and 5 are
        /// not read.
        /// </summary>
        private void ImportPipelinesFromClipboard()
        {
            if (!Clipboard.ContainsText()) return;
            DataTable table = pipelineBindingSource.DataSource as DataTable;
            // Splitting on both '\n' and '\r' with RemoveEmptyEntries drops blank lines and CRLF
            // remnants.
            string[] rows = Clipboard.GetText(TextDataFormat.Text).Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            int counter = 0;
            foreach (string row in rows)
            {
                string[] cols = row.Split('\t');
                if (cols.Length > 1)
                {
                    // Single quotes in the code are doubled for the Select filter, e.g. O'Brien
                    // becomes 'O''Brien'.
                    DataRow[] found = table.Select(string.Format("code = '{0}'", cols[0].Replace("'", "''")));
                    // A code matching no row or several rows leaves the pipelines untouched.
                    if (found.Length == 1)
                    {
                        bool foundModified = false;
                        Pipeline pipeline = found[0]["This"] as Pipeline;
                        // The name is always assigned for a matched row, since the outer check
                        // already needs two columns, so every matched row counts as modified.
                        if (cols.Length > 1) { pipeline.Name = cols[1]; foundModified = true; }
                        if (cols.Length > 2)
                        {
                            // The material is looked up by exact name in the subgrid's list; an
                            // unknown name leaves the current material in place.
                            MaterialDiameter md = Subgrid.materials.Find(mdd => mdd.name == cols[2]);
                            if (md != null) { pipeline.material = md; foundModified = true; }
                        }
                        if (cols.Length > 4)
                        {
                            double len = 0d;
                            // The length is parsed with the current culture; values that do not
                            // parse, and zero or negative values, are ignored.
                            if (double.TryParse(cols[4], out len) && len > 0d) { pipeline.length.m = len; foundModified = true; }
                        }
                        if (cols.Length > 6)
                        {
                            int el = 0;
                            // Any integer is accepted as the year.
                            if (int.TryParse(cols[6], out el)) { pipeline.year = el; foundModified = true; }
                        }
                        if (cols.Length > 7) // perform consumer count check
                        {
                            // Tokens that do not parse become 0, e.g. "3 x 1.5" gives [3, 0, 1.5].
                            double[] cc = cols[7].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                .Select(s => { double c = 0d; double.TryParse(s, out c); return c; }).ToArray();
                            // Counts are applied only when there are between one and as many
                            // counts as customer definitions; with two definitions, "4 2 1" is
                            // ignored entirely.
                            if (cc.Length > 0 && cc.Length <= Subgrid.smallCustomerDefinitions.Count)
                            {
                                // Existing consumers are cleared and the counts are matched to
                                // definitions by position, adding only positive ones: "3 0 1.5"
                                // gives 3 of definition 0 and 1.5 of definition 2.
                                pipeline.consumers.Clear();
                                for (int i = 0; i < cc.Length; i++)
                                {
                                    if (cc[i] > 0d)
                                    {
                                        pipeline.AddSmallCustomer(new SmallCustomer { smallCustomerDefinition = Subgrid.smallCustomerDefinitions[i], count = cc[i] });
                                    }
                                }
                                foundModified = true;
                            }
                        }
                        if (foundModified) counter++;
                    }
                }
            }
            // Shows the number of modified pipelines, then reloads the grid and redraws so the
            // changes appear.
            MessageBox.Show(counter + @" pipelines modified.");
            ReloadPipelines(Subgrid);
            RefreshDrawing();
        }

        /// <summary>
        /// Inlezen van selectiecodes op het klembord en in de diagrammen een markering tonen (kleur kiezen)
        /// </summary>
        private void MarkPipelinesFromClipboard()
        {
            if (!Clipboard.ContainsText()) return;
            // The colour chosen here is used for every mark; the dialog result is not checked, so
            // Cancel keeps the dialog's previous Color.
            colorDialog1.ShowDialog();
            DataTable table = pipelineBindingSource.DataSource as DataTable;
            string[] rows = Clipboard.GetText(TextDataFormat.Text).Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string row in rows)
            {
                string[] cols = row.Split(new char[] { '\t' });
                // Every tab-separated cell counts as a code, so multi-column text marks any
                // pipeline whose code equals any cell; blank cells are skipped.
                foreach (string code in cols)
                {
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        // Quotes are escaped as in the import, and every row with that code is
                        // marked.
                        DataRow[] found = table.Select(string.Format("code = '{0}'", code.Replace("'", "''")));
                        foreach (DataRow dr in found)
                        {
                            ViewInterface.AddMarkedObject((IreneObject)dr["This"], colorDialog1.Color);
                        }
                    }
                }
            }
            // Marking is switched on in the view before repainting.
            ViewInterface.MarkObjects = true;
            ViewInterface.PaintSelectionsAndMarkings();
        }

        /// <summary>
        /// Bulk-applies the ticked name, material, length, state and year to each selected pipeline
        /// inside BeginEdit/EndEdit, counting the pipelines edited.
        /// </summary>
        private void UpdatePipelines(SubGrid subgrid)
        {
            try
            {
                DataGridView grd = dgvPipelines;
                Cursor = Cursors.WaitCursor;

                int number = 0;
                foreach (DataGridViewRow row in grd.SelectedRows)
                {
                    DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                    Pipeline pipeline = (Pipeline)dataRow["This"];
                    if (pipeline != null)
                    {
                        pipeline.BeginEdit();
                        if (chkPipelineName.Checked) pipeline.Name = edtPipelineName.Text;
                        // The material is the one chosen earlier through btnPipelineMaterial_Click
                        // and held in selectedMaterial.
                        if (chkPipelineMaterial.Checked) pipeline.material = this.selectedMaterial;
                        // Length text is read in the display length unit and year text as an int;
                        // either conversion can throw and leave earlier pipelines already changed.
                        if (chkPipelineLength.Checked) pipeline.length.SetValueInUnit(Convert.ToDouble(edtPipelineLength.Text), viewOptions.LengthUnits);
                        // The state combo's selected item is cast directly to Pipeline.eState.
                        if (chkPipelineState.Checked) pipeline.state = (Pipeline.eState)cbxPipelineState.SelectedItem;
                        if (chkPipelineYear.Checked) pipeline.year = Convert.ToInt32(edtPipelineYear.Text);
                        pipeline.EndEdit();
                        number++;
                    }
                }
                // Undo-actie
                if (number > 1)
                {
                    UndoRedo.Instance.InsertInUndoRedoForBulk(number);
                }
            }
            finally
            {
                // The view is refreshed in finally, so it also runs when a conversion fails
                // part-way.
                ViewInterface.RefreshViewinterface(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the pipeline DataSet with the fence and selection filter and binds its first
        /// table through ChangeBoundList. It then attaches smallCustomersBindingSource to the
        /// pipeline binding source, restores grid state and sets the small-customer position to 0.
        /// </summary>
        private void ReloadPipelines(SubGrid subgrid)
        {
            BindingSource bindingSource = pipelineBindingSource;
            DataGridView grid = dgvPipelines;
            SaveGridViewState(grid, bindingSource);
            DataSet pipelines = IreneDataTables.TablePipelines(this._usePolyFence && ViewInterface.FenceValid, this._insideSelection, subgrid.Pipelines);
            smallCustomersBindingSource.ChangeBoundList(() => bindingSource.DataSource = pipelines.Tables[0], grid, dgvSmallCustomers);
            smallCustomersBindingSource.DataSource = bindingSource;
            RestoreGridViewState(grid, bindingSource);
            smallCustomersBindingSource.Position = 0;
        }

        /// <summary>
        /// Builds the same filtered pipeline DataSet that ReloadPipelines creates inline.
        /// </summary>
        private DataSet PipeLines(SubGrid subgrid)
        {
            return IreneDataTables.TablePipelines(this._usePolyFence && ViewInterface.FenceValid, this._insideSelection, subgrid.Pipelines);
        }

        private void btnApplyBulkPipeline_Click(object sender, EventArgs e)
        {
            // Only runs when the panel validates and at least one row is selected.
            if (IsValid(pnlPipeline.Controls) && dgvPipelines.SelectedRows.Count > 0)
            {
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    // UpdateViewPipelines is detached while the pipelines are edited and reloaded,
                    // so pipeline list-change notifications do not reach it during the bulk
                    // update, and it is attached again afterwards.
                    subgrid.PipelinesListChanged -= UpdateViewPipelines;
                    UpdatePipelines(subgrid);
                    ReloadPipelines(subgrid);
                    subgrid.PipelinesListChanged += UpdateViewPipelines;
                }
                // Themes and the drawing are refreshed after the edit, and also when no subgrid is
                // current.
                ViewInterface.UpdateActiveThemes();
                RefreshDrawing();
            }
        }

        /// <summary>
        /// Same pattern as the height grid: clears the totals label, sums the selected pipelines
        /// with PipelineTotals and sends them to the view as its selection.
        /// </summary>
        private void dgvPipelines_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                lblPipeTotals.Text = string.Empty;
                if (subgrid != null)
                {
                    if (dgvPipelines.SelectedRows.Count > 0)
                    {
                        PipelineTotals totals = new PipelineTotals();
                        List<IreneObject> pipelines = new List<IreneObject>(dgvPipelines.SelectedRows.Count);
                        foreach (DataGridViewRow row in dgvPipelines.SelectedRows)
                        {
                            DataRow dataRow = (row.DataBoundItem as DataRowView).Row;
                            Pipeline pipeline = (Pipeline)dataRow["This"];
                            if (pipeline != null)
                            {
                                pipelines.Add(pipeline);
                                totals.AddTotals(pipeline);
                            }
                        }
                        lblPipeTotals.Text = totals.ToString();
                        ViewInterface.SelectedItems = pipelines;
                        ViewInterface.PaintSelectionsAndMarkings();
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void YearValidating(object sender, CancelEventArgs e)
        {
            // The year box reports through epPipeline.
            edtPipelineYear.YearValidation(sender, e, epPipeline);
        }

        private void chkPipelineName_CheckedChanged(object sender, EventArgs e)
        {
            // Links the name box's validation to its checkbox through SetValidation.
            SetValidation(edtPipelineName, chkPipelineName, epPipeline);
        }

        /// <summary>
        /// Besides validation, greys the material and diameter display boxes when the material is
        /// not to be applied and restores the window colour when it is.
        /// </summary>
        private void chkPipelineMaterial_CheckedChanged(object sender, EventArgs e)
        {
            SetValidation(btnPipelineMaterial, chkPipelineMaterial, epPipeline);
            if (!chkPipelineMaterial.Checked)
            {
                edtPipelineMaterial.BackColor = SystemColors.InactiveCaptionText;
                edtPipelineDiameter.BackColor = SystemColors.InactiveCaptionText;
            }
            else
            {
                edtPipelineMaterial.BackColor = SystemColors.Window;
                edtPipelineDiameter.BackColor = SystemColors.Window;
            }
        }

        private void PipelineItems_CheckChanged(object sender, EventArgs e)
        {
            // Routes each pipeline-panel checkbox change to SetPanelCheckedItem with the panel and
            // the checkbox that raised it.
            SetPanelCheckedItem(pnlPipeline, sender as CheckBox);
        }

        /// <summary>
        /// Lets the user pick a material and diameter for the bulk edit and shows the choice in the
        /// panel.
        /// </summary>
        private void btnPipelineMaterial_Click(object sender, EventArgs e)
        {
            try
            {
                // Dialoogvenster om materiaal-diamter te kiezen
                using (SelectMaterial form = new SelectMaterial())
                {
                    form.Owner = this;
                    // The picker starts at the chosen material or, when none is chosen yet, at the
                    // subgrid's first material; with no subgrid, no preset is given.
                    if (this.selectedMaterial == null)
                    {
                        SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                        if (subgrid != null)
                        {
                            // An empty material list throws, and the catch below shows it as an
                            // error message instead of opening the dialog.
                            form.MaterialDiameter = (subgrid.materials.FirstOrDefault() ?? throw new Exception("No materialdiameters available"));
                        }
                    }
                    else
                    {
                        form.MaterialDiameter = this.selectedMaterial;
                    }

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        this.selectedMaterial = form.SelectedMaterial;
                        edtPipelineMaterial.Text = this.selectedMaterial.name;
                        // The diameter is shown in the configured diameter unit with two decimals,
                        // e.g. 110 becomes "110.00".
                        edtPipelineDiameter.Text = this.selectedMaterial.diameter.GetValueInUnit(this.viewOptions.DiameterUnits).ToString("F2");
                        this.label3.Text = string.Format(Messages.PipelineDetail1, Length.UnitString(viewOptions.DiameterUnits));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Messages.MessageboxCaptionError);
            }
        }

        /// <summary>
        /// Keeps focus on the material button until a material is chosen, showing a validation
        /// error on it.
        /// </summary>
        private void btnPipelineMaterial_Validating(object sender, CancelEventArgs e)
        {
            if (this.selectedMaterial == null)
            {
                e.Cancel = true;
                epPipeline.SetError(btnPipelineMaterial, Messages.Validation4);
            }
        }

        private void LengthValidating(object sender, CancelEventArgs e)
        {
            // The length box must hold a number of at least 0.0.
            edtPipelineLength.MinNumberValidation(sender, e, epPipeline, 0.0);
        }

        private void dgvPipelines_Click(object sender, EventArgs e)
        {
            // Same single-row case as the height grid: clicking the only row raises no
            // SelectionChanged, so the handler is called directly.
            if (dgvPipelines.RowCount == 1) dgvPipelines_SelectionChanged(sender, e);
        }
    }
}
