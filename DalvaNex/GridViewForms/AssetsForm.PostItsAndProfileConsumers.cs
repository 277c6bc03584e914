/*
 * Handles the asset form's buttons and grids for profile consumers, pipeline codes and post-its.
 * Each grid is bound to a DataTable whose "This" column holds the domain object, and every handler
 * reads the selected rows back through that column before acting on the object. Edits are wrapped
 * in BeginEdit/EndEdit. Deletes record one undo entry per item, and a bulk undo call follows
 * whenever more than one object changed. After a change, the handler rebuilds the grid's data
 * source from the live lists and refreshes the drawing or view, so the tables never stay stale.
 * Two larger operations sit beside the grids: converting the small-customer counts of selected
 * pipelines into individual profile consumers, and giving blank or repeated pipeline codes new
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DalvaNex.DetailForms;
using DalvaNex.Properties;
using DalvaNex.GeoObjects;

namespace DalvaNex.GridViewForms
{
    public partial class AssetsForm : Form
    {
        #region Buttons Profile Consumers

        /// <summary>
        /// Turns each selected pipeline's small-customer counts into separate ProfileConsumer
        /// objects on the current subgrid, then empties those counts. Every new consumer gets the
        /// subgrid's first debit profile and a definition matched by name. It also gets a code made
        /// of the pressure prefix and a running number, and a position along the pipe.
        /// </summary>
        private void btnConvertLC_Click(object sender, EventArgs e)
        {
            // Nothing happens without a current subgrid that has at least one profile, because
            // First() below needs one.
            SubGrid currentSubgrid = subGridsBindingSource.Current as SubGrid;
            if (currentSubgrid == null || !currentSubgrid.HasProfiles())
                return;
            DebietProfile profile = currentSubgrid.DebietProfiles.First();

            // The prefix is the nominal pressure in mbar padded to four digits, so 100 mbar gives
            // "0100"; values of 10000 mbar or more print in full.
            var startCode =currentSubgrid.NominalPressure.mbar.ToString("0000");
            decimal maxCode = 0;
            // maxCode is the largest existing running number, read as a decimal after a leading
            // pressure prefix is removed. Convert.ToDecimal
            // throws on a code that is not a number, and in that case nothing is converted. With
            // no consumers yet, numbering starts at 1.
            if (currentSubgrid.ProfileConsumers.Count > 0)
                maxCode = currentSubgrid.ProfileConsumers.Max(pc => Convert.ToDecimal(pc.Code != null && pc.Code.Length > startCode.Length && pc.Code.StartsWith(startCode) ? pc.Code.Substring(startCode.Length) : pc.Code));

            // Rows whose pipeline has no small customers are skipped, so running the conversion
            // twice does not duplicate consumers.
            DataGridView dgv = dgvPipelines;
            foreach (DataGridViewRow row in dgv.SelectedRows)
            {
                // The row's "This" column carries the Pipeline object behind the grid row.
                Pipeline pipeline = (Pipeline)((DataRowView)row.DataBoundItem).Row["This"];
                if (pipeline.consumers.Count > 0)
                {
                    // The count takes whole consumers only, summed over every small-customer type
                    // on this pipe. All types take their positions from the same segment list
                    // through one shared segmentSplit.
                    int consumerCount = (Int32)pipeline.consumers.Sum(s => Math.Floor(s.count));
                    int segmentSplit = 0;
                    // The loop below reads positions[1] through positions[consumerCount] and takes
                    // element [0] of each, so index 0 is never used and the list must hold
                    // consumerCount+1 entries.
                    List<PointD[]> positions = pipeline.LineSegments(consumerCount + 1);
                    foreach (SmallCustomer sc in pipeline.consumers)
                    {
                        // Definitions are matched on name alone, so small customers that share a
                        // definition name reuse one large-customer definition across pipelines.
                        LargeCustomerDefinition lcd = currentSubgrid.largeCustomerDefinitions.Find(lcdx => lcdx.name == sc.smallCustomerDefinition.name);
                        if (lcd == null)
                        {
                            // With no definitions yet, ids start at 1. A
                            // new definition takes sfmax 1 and sfbase as qbase/qmax; for example,
                            // qbase 0.5 m3/h and qmax 2 m3/h give 0.25.
                            lcd = new LargeCustomerDefinition()
                            {
                                Parent = currentSubgrid,
                                name = sc.smallCustomerDefinition.name,
                                id = currentSubgrid.largeCustomerDefinitions.Select(n => n.id).DefaultIfEmpty().Max() + 1,
                                sfmax = 1,
                                sfbase = sc.smallCustomerDefinition.qbase.m3h / sc.smallCustomerDefinition.qmax.m3h,
                                tmax = sc.smallCustomerDefinition.tmax.Clone(),
                                tmin = sc.smallCustomerDefinition.tmin.Clone()
                            };
                            currentSubgrid.largeCustomerDefinitions.Add(lcd);
                        }
                        // The bound count - 0.999 rounds a fractional count down. A count of 3.0
                        // runs i = 0, 1, 2, giving three consumers, and 2.5 runs i = 0, 1, giving
                        // two, which matches the Math.Floor used for consumerCount.
                        for (int i = 0; i < sc.count - 0.999; i++)
                        {
                            // With prefix "0100" and maxCode 41, the next code is "0100" +
                            // "00000042". The peak flow and the temperature limits are cloned, so
                            // later edits to a consumer do not change the small-customer
                            // definition.
                            currentSubgrid.ProfileConsumers.Add(new ProfileConsumer()
                            {
                                Parent = pipeline.Parent, 
                                Code = startCode+(++maxCode).ToString("00000000"),
                                PeakConsumption = sc.smallCustomerDefinition.qmax.Clone(),
                                syc = new Flow(), 
                                OriginalPosition = new GeoPointD(positions[++segmentSplit][0], Conversion.DisplayCoordinateSystem), 
                                Profile = profile, 
                                Cdef = lcd
                            });
                        }
                    }
                    // Clearing the counts after conversion keeps the flow from being counted both
                    // as small customers and as profile consumers.
                    pipeline.consumers.Clear();
                }
            }
            // Reloading the pipeline table and redrawing shows the emptied counts and the new
            // consumer symbols.
            ReloadPipelines(currentSubgrid);
            RefreshDrawing();
        }

        #region Unique ID for pipelines
        /// <summary>
        /// Gives a "*nnnnn" code to every selected pipeline whose code is blank. Each later
        /// pipeline that repeats the code of the one before it in sorted order gets "*nnnnn " put
        /// before its old code. All changed pipelines are then grouped for undo.
        /// </summary>
        private void CreateUniqueIdForPipelines()
        {
            DataGridView dgv = dgvPipelines;
            if (dgv.SelectedRows.Count <= 0)
                return;
            SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
            if (subGrid == null)
                return;

            try
            {
                // The list-changed handler is detached during the bulk edit so the view does not
                // refresh after every single code change. The finally block attaches it again even
                // if an edit throws.
                subGrid.PipelinesListChanged -= new EventHandler(this.UpdateViewPipelines);
                this.Cursor = Cursors.WaitCursor;
                int counter = 0;

                // Only the selected pipelines are collected, so codes are made unique within the
                // selection, not across the whole subgrid.
                List<Pipeline> pipelines = new List<Pipeline>();
                foreach (DataGridViewRow row in dgv.SelectedRows)
                {
                    DataRow r = (row.DataBoundItem as DataRowView).Row;
                    Pipeline pl = ((Pipeline)r["This"]);
                    if (pl != null)
                    {
                        pipelines.Add(pl);
                    }
                }
                // Sorting by Code puts equal codes next to each other, which the duplicate scan
                // below relies on. BinarySearch also gives a meaningful answer only when the list
                // order matches the comparer it is given.
                pipelines.Sort((a, b) => a.Code.CompareTo(b.Code));
                Pipeline temp;
                int codeNumber = 0;
                foreach (Pipeline p in pipelines.Where(x => String.IsNullOrWhiteSpace(x.Code)))
                {
                    // codeNumber is stepped past any "*nnnnn" code already present among the selected
                    // pipelines. It is shared with the duplicate loop and only ever increases, so
                    // numbers do not repeat within one run. For example, three blanks get *00001
                    // to *00003 and the first duplicate starts at *00004.
                    do
                    {
                        temp = new Pipeline() { Code = "*" + (++codeNumber).ToString("00000") };
                    } while (pipelines.BinarySearch(temp, new Pipeline.IdxComparer()) >= 0);
                    p.BeginEdit();
                    p.Code = temp.Code;
                    p.EndEdit();
                    counter++;
                }
                // Blank codes are renamed before this scan, so pipelines that were blank no longer
                // match each other and are not treated as duplicates.
                temp = pipelines.First();
                List<Pipeline> pls = new List<Pipeline>();
                foreach (Pipeline pipeline in pipelines.Skip(1))
                {
                    if (pipeline.Code == temp.Code)
                        pls.Add(pipeline);
                    temp = pipeline;
                }
                // In each run of equal codes, the first pipeline keeps its code. With three
                // pipelines coded "A12" and codeNumber at 3, the second becomes "*00004 A12" and
                // the third "*00005 A12".
                foreach (Pipeline p in pls)
                {
                    do
                    {
                        temp = new Pipeline() { Code = "*" + (++codeNumber).ToString("00000") + " " + p.Code };
                    } while (pipelines.BinarySearch(temp, new Pipeline.IdxComparer()) >= 0);
                    p.BeginEdit();
                    p.Code = temp.Code;
                    p.EndEdit();
                    counter++;
                }
                // The bulk undo call receives the number of changed pipelines and is made only
                // when more than one changed.
                if (counter > 1)
                {
                    UndoRedo.Instance.InsertInUndoRedoForBulk(counter);
                }
            }
            finally
            {
                // The reload runs before the handler is attached again, so the rebuild does not
                // also trigger UpdateViewPipelines.
                ReloadPipelines(subGrid);
                subGrid.PipelinesListChanged += new EventHandler(this.UpdateViewPipelines);
                ViewInterface.RefreshViewinterface(true);
                this.Cursor = Cursors.Default;
            }
        }

        private void btnUniqueId_Click(object sender, EventArgs e)
        {
            CreateUniqueIdForPipelines();
        }
        #endregion
        #endregion
        #region Buttons Post Its
        /// <summary>
        /// Binds the post-it grid to the TimeStamp, ShortText, FullText and Position columns of the
        /// table from PostIts. All four fill the width, and none shrinks below its minimum.
        /// </summary>
        private void SetPostItColumns()
        {
            DataGridViewColumn col;

            col = (new DataGridViewTextBoxColumn() { DataPropertyName = "TimeStamp", HeaderText = Messages.PostItGridView01, ValueType = typeof(DateTime), MinimumWidth = 150, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgvPostIts.Columns.Add(col);
            col = (new DataGridViewTextBoxColumn() { DataPropertyName = "ShortText", HeaderText = Messages.PostItGridView02, ValueType = typeof(string), MinimumWidth = 200, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgvPostIts.Columns.Add(col);
            col = (new DataGridViewTextBoxColumn() { DataPropertyName = "FullText", HeaderText = Messages.PostItGridView03, ValueType = typeof(string), MinimumWidth = 200, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgvPostIts.Columns.Add(col);
            col = new DataGridViewTextBoxColumn() { DataPropertyName = "Position", HeaderText = Messages.PostItGridView04, ValueType = typeof(GeoPointD), MinimumWidth = 150, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            dgvPostIts.Columns.Add(col);
        }
        /// <summary>
        /// Post-its are held by the parent grid, not by the subgrid, so they are removed from
        /// subGrid.Parent.PostIts.
        /// </summary>
        private void btnDeletePostIt_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subGrid = CurrentSubGrid;
                if (subGrid != null && dgvPostIts.SelectedRows.Count > 0)
                {
                    int count = 0;
                    foreach (DataGridViewRow row in dgvPostIts.SelectedRows)
                    {
                        DataRow r = (row.DataBoundItem as DataRowView).Row;
                        DalvaNex.IreneObjects.PostIt postIt = (DalvaNex.IreneObjects.PostIt)r["This"];
                        // The delete is recorded in undo before the removal, while the object is
                        // still in its list.
                        UndoRedo.Instance.InsertInUndoRedoForDelete(postIt);
                        subGrid.Parent.PostIts.Remove(postIt);
                        count++;
                    }
                    if (count > 1)
                    {
                        UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                    }
                    subGrid.ResetBounds();
                    // The grid's table is rebuilt from the updated list and the position reset to
                    // the first row. The removed objects would otherwise still show in the old
                    // table.
                    this.postItsBindingSource.DataSource = PostIts(subGrid.Parent.PostIts);
                    postItsBindingSource.Position = 0;
                    RefreshDrawing();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Zooms the drawing to the post-it in the binding source's current row, not to the whole
        /// selection.
        /// </summary>
        private void btnLocatePostIt_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (CurrentSubGrid != null && postItsBindingSource.Current != null)
                {
                    DataRow r = (postItsBindingSource.Current as DataRowView).Row;
                    IreneObject ob = ((IreneObject)r["This"]);
                    ZoomToSelected(ob);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Rebuilds the post-it table for the given grid while keeping the grid's view state. The
        /// state is saved before the data source is swapped and restored after it.
        /// </summary>
        private void ReloadPostIts(Grid grid)
        {
            BindingSource bindingSource = postItsBindingSource;
            DataGridView viewGrid = dgvPostIts;
            SaveGridViewState(viewGrid, bindingSource);
            bindingSource.DataSource = PostIts(grid.PostIts);
            RestoreGridViewState(viewGrid, bindingSource);
        }
        /// <summary>
        /// The fence filter applies only when it is switched on and the view has a valid fence;
        /// _insideSelection is passed through as it stands.
        /// </summary>
        private DataTable PostIts(IEnumerable<DalvaNex.IreneObjects.PostIt> postIts)
        {
            return IreneDataTables.TablePostIts(_usePolyFence && ViewInterface.FenceValid, _insideSelection, postIts);
        }
        /// <summary>
        /// Copies the selected post-its into the view's selection and repaints the markings, so the
        /// grid selection shows on the drawing. Rows whose object is null are left out.
        /// </summary>
        private void dgvPostIts_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (CurrentSubGrid != null && dgvPostIts.SelectedRows.Count > 0)
                {
                    List<IreneObject> ios = new List<IreneObject>(dgvPostIts.SelectedRows.Count);
                    foreach (DataGridViewRow row in dgvPostIts.SelectedRows)
                    {
                        DataRow r = (row.DataBoundItem as DataRowView).Row;
                        IreneObject io = ((IreneObject)r["This"]);
                        if (io != null)
                        {
                            ios.Add(io);
                        }
                    }
                    ViewInterface.SelectedItems = ios;
                    ViewInterface.PaintSelectionsAndMarkings();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Opens the detail dialog for the current post-it as a modal dialog and reloads the table
        /// only when the dialog returns OK.
        /// </summary>
        private void dgvPostIts_DoubleClick(object sender, EventArgs e)
        {
            BindingSource bindingSource = postItsBindingSource;
            if (bindingSource.Current == null)
            {
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subGrid = CurrentSubGrid;
                if (subGrid != null)
                {
                    DataRow r = (bindingSource.Current as DataRowView).Row;
                    DalvaNex.IreneObjects.PostIt postIt = ((DalvaNex.IreneObjects.PostIt)r["This"]);
                    if (postIt != null)
                    {
                        // Other property dialogs are hidden first, so only this modal dialog is on
                        // screen.
                        ViewInterface.PropertiesDialogsHide();
                        using (frmPostIt dlg = frmPostIt.GetInstance(postIt, this))
                        {
                            DialogResult res = dlg.ShowDialog();
                            if (res == DialogResult.OK)
                            {
                                ReloadPostIts(subGrid.Parent);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Clicking the only row of a one-row grid does not change the selection, so
        /// SelectionChanged would not fire. The handler is called directly so the drawing still
        /// shows that post-it.
        /// </summary>
        private void dgvPostIts_Click(object sender, EventArgs e)
        {
            if (dgvPostIts.RowCount == 1)
            {
                dgvPostIts_SelectionChanged(sender, e);
            }
        }
        #endregion

        #region Bulk Post Its
        /// <summary>
        /// Applies the bulk post-it fields to the selected rows only when the controls in
        /// pnlCompressor pass IsValid and at least one row is selected. It then reloads the table
        /// and redraws.
        /// </summary>
        private void uxApplyPostItBulk_Click(object sender, EventArgs e)
        {
            if (IsValid(pnlCompressor.Controls) && dgvPostIts.SelectedRows.Count > 0)
            {
                SubGrid subGrid = this.CurrentSubGrid;
                if (subGrid != null)
                {
                    UpdatePostIts(subGrid);
                    ReloadPostIts(subGrid.Parent);
                    RefreshDrawing();
                }
            }
        }
        /// <summary>
        /// Only the fields whose check box is ticked are written, so unticked fields keep each
        /// post-it's own value. The count includes every non-null row, even when no box is ticked.
        /// </summary>
        private void UpdatePostIts(SubGrid subgrid)
        {
            try
            {
                DataGridView dgv = dgvPostIts;
                this.Cursor = Cursors.WaitCursor;
                int count = 0;
                foreach (DataGridViewRow row in dgv.SelectedRows)
                {
                    DataRow r = (row.DataBoundItem as DataRowView).Row;
                    DalvaNex.IreneObjects.PostIt io = ((DalvaNex.IreneObjects.PostIt)r["This"]);
                    if (io != null)
                    {
                        io.BeginEdit();
                        if (chkPostItTimeStamp.Checked)
                        {
                            io.TimeStamp = fieldPostItTimeStamp.Value;
                        }
                        if (chkPostItShortText.Checked)
                        {
                            io.ShortText = fieldPostItShortText.Text;
                        }
                        io.EndEdit();
                        count++;
                    }
                }
                if (count > 1)
                {
                    UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                }
            }
            finally
            {
                ViewInterface.RefreshViewinterface(true);
                this.Cursor = Cursors.Default;
            }
        }
     
        /// <summary>
        /// Passes the changed check box and pnlPostIt to SetPanelCheckedItem.
        /// </summary>
        private void PostItItem_CheckChanged(object sender, EventArgs e)
        {
            SetPanelCheckedItem(pnlPostIt, sender as CheckBox);
        }
        #endregion

        #region Profile consumers

        /// <summary>
        /// Builds the profile-consumer grid columns. Each column is named after its data property
        /// so code can look it up by property name. The energy setting chooses between kWh/y and kW
        /// columns and the flow columns in m3/y and the view's flow unit.
        /// </summary>
        private void SetProfileConsumerColumns()
        {
            System.Windows.Forms.DataGridViewColumn col;

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "eanAsText";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView11;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "name";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView22;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "ProfileName";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView12;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            // Only one pair of yearly and peak columns is added, either energy or flow. The Qcalc,
            // Qcalc_E and later columns are added in both cases.
            if (Settings.Default.UseEnergy)
            {
                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "SYC_E";
                col.Name = col.DataPropertyName;
                col.HeaderText = String.Format(Messages.ProfileConsumerGridView1, "kWh/y");
                col.ValueType = typeof(double);
                col.DefaultCellStyle = decimalStyle;
                dgvProfileConsumers.Columns.Add(col);

                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "Peak_E";
                col.Name = col.DataPropertyName;
                col.HeaderText = String.Format(Messages.ProfileConsumerGridView2, "kW");
                col.ValueType = typeof(double);
                col.DefaultCellStyle = decimalStyle;
                dgvProfileConsumers.Columns.Add(col);
            }
            else
            {
                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "syc";
                col.Name = col.DataPropertyName;
                col.HeaderText = String.Format(Messages.ProfileConsumerGridView1, Flow.UnitString(Flow.eFlowUnit.m3y));
                col.ValueType = typeof(double);
                col.DefaultCellStyle = decimalStyle;
                dgvProfileConsumers.Columns.Add(col);

                col = new DataGridViewTextBoxColumn();
                col.DataPropertyName = "peakConsumption";
                col.Name = col.DataPropertyName;
                col.HeaderText = String.Format(Messages.ProfileConsumerGridView2, Flow.UnitString(viewOptions.FlowUnits));
                col.ValueType = typeof(double);
                col.DefaultCellStyle = decimalStyle;
                dgvProfileConsumers.Columns.Add(col);
            }
            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "Qcalc";
            col.Name = col.DataPropertyName;
            col.HeaderText = String.Format(Messages.ProfileConsumerGridView21, Flow.UnitString(viewOptions.FlowUnits));
            col.ValueType = typeof(double);
            col.DefaultCellStyle = decimalStyle;
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "Qcalc_E";
            col.Name = col.DataPropertyName;
            col.HeaderText = String.Format(Messages.ProfileConsumerGridView26, "kW");
            col.ValueType = typeof(double);
            col.DefaultCellStyle = decimalStyle;
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "timeStamp";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView13;
            col.ValueType = typeof(DateTime);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "pipelineId";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView14;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "connection";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView15;
            col.ValueType = typeof(PointD);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "CdefName";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView16;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewCheckBoxColumn();
            col.DataPropertyName = "Connected";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView17;
            col.ValueType = typeof(bool);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "X";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView18;
            col.ValueType = typeof(double);
            // X and Y show three decimals with group separators; 12345.6789 appears as
            // "12,345.679" in a culture that uses a comma for groups.
            col.DefaultCellStyle = new DataGridViewCellStyle() { Format = "#,0.000" };
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "Y";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView19;
            col.ValueType = typeof(double);
            col.DefaultCellStyle = new DataGridViewCellStyle() { Format = "#,0.000" };
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "NearestFeed";
            col.Name = col.DataPropertyName;
            col.HeaderText = Messages.ProfileConsumerGridView20;
            col.ValueType = typeof(string);
            dgvProfileConsumers.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "P";
            col.Name = col.DataPropertyName;
            col.HeaderText = String.Format(Messages.ProfileConsumerGridView24, Pressure.UnitString(viewOptions.PressureUnits));
            col.ValueType = typeof(double);
            col.DefaultCellStyle = decimalStyle;
            dgvProfileConsumers.Columns.Add(col);

            // The bulk-edit check boxes get the same units as the grid headers, so bulk values are
            // read in the units the grid shows.
            if (Settings.Default.UseEnergy)
            {
                chkProfileConsumerSYC.Text = String.Format(Messages.ProfileConsumerGridView1, "kWh/y");
                chkProfileConsumerPeak.Text = String.Format(Messages.ProfileConsumerGridView2, "kW");
            }
            else
            {
                chkProfileConsumerSYC.Text = String.Format(Messages.ProfileConsumerGridView1, Flow.UnitString(Flow.eFlowUnit.m3y));
                chkProfileConsumerPeak.Text = String.Format(Messages.ProfileConsumerGridView2, Flow.UnitString(viewOptions.FlowUnits));
            }

        }
        /// <summary>
        /// Removes the selected profile consumers from the current subgrid, which owns them, and
        /// records an undo delete for each before it is removed. A bulk entry follows when more
        /// than one was deleted.
        /// </summary>
        private void btnDeleteProfileConsumer_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid sgrid = (subGridsBindingSource.Current as SubGrid);
                if (sgrid != null && dgvProfileConsumers.SelectedRows.Count > 0)
                {
                    int count = 0;
                    foreach (DataGridViewRow row in dgvProfileConsumers.SelectedRows)
                    {
                        DataRow r = (row.DataBoundItem as DataRowView).Row;
                        ProfileConsumer pc = ((ProfileConsumer)r["This"]);
                        UndoRedo.Instance.InsertInUndoRedoForDelete(pc);
                        sgrid.ProfileConsumers.Remove(pc);
                        count++;
                    }
                    if (count > 1)
                    {
                        UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                    }
                    // The bounds are reset and the table rebuilt from the subgrid, because the
                    // bound table still holds the deleted rows.
                    sgrid.ResetBounds();
                    this.profileConsumerBindingSource.DataSource = ProfileConsumers(sgrid);
                    profileConsumerBindingSource.Position = 0;
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        private void btnLocateProfileConsumer_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid sgrid = (subGridsBindingSource.Current as SubGrid);
                if (sgrid != null && profileConsumerBindingSource.Current != null)
                {
                    DataRow r = (profileConsumerBindingSource.Current as DataRowView).Row;
                    IreneObject ob = ((ProfileConsumer)r["This"]);
                    ZoomToSelected(ob);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Shows totals for the selected profile consumers in a label and passes them to the view
        /// as its selection.
        /// </summary>
        private void dgvProfileConsumers_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subGrid = (subGridsBindingSource.Current as SubGrid);
                // The label is cleared first, so it stays empty when no subgrid or no row is
                // selected.
                lblProfileConsumerTotals.Text = String.Empty;
                if (subGrid != null && dgvProfileConsumers.SelectedRows.Count > 0)
                {
                    // The totals object gets the selected gas's Hi value and the energy setting,
                    // and each non-null consumer is added to it.
                    ProfileConsumerTotals pct = new ProfileConsumerTotals(subGrid.selectedGas.Hi, DalvaNex.Properties.Settings.Default.UseEnergy);
                    List<IreneObject> ios = new List<IreneObject>(dgvProfileConsumers.SelectedRows.Count);
                    foreach (DataGridViewRow row in dgvProfileConsumers.SelectedRows)
                    {
                        DataRow r = (row.DataBoundItem as DataRowView).Row;
                        ProfileConsumer pc = ((ProfileConsumer)r["This"]);
                        if (pc != null)
                        {
                            ios.Add(pc);
                            pct.AddTotals(pc);
                        }
                    }
                    lblProfileConsumerTotals.Text = pct.ToString();
                    ViewInterface.SelectedItems = ios;
                    ViewInterface.PaintSelectionsAndMarkings();
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Opens the consumer detail dialog for the current row. Only when the dialog returns OK is
        /// the table rebuilt between saving and restoring the grid state, so scroll and selection
        /// survive the rebuild.
        /// </summary>
        private void dgvProfileConsumers_DoubleClick(object sender, EventArgs e)
        {
            BindingSource bindingSource = profileConsumerBindingSource;
            DataGridView viewGrid = dgvProfileConsumers;
            if (bindingSource.Current == null)
            {
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subGrid = (subGridsBindingSource.Current as SubGrid);
                if (subGrid != null)
                {
                    DataRow r = (bindingSource.Current as DataRowView).Row;
                    ProfileConsumer pc = ((ProfileConsumer)r["This"]);
                    if (pc != null)
                    {
                        ViewInterface.PropertiesDialogsHide();
                        using (ProfileConsumerDetail dlg = ProfileConsumerDetail.GetInstance(pc, this))
                        {
                            DialogResult res = dlg.ShowDialog();
                            if (res == DialogResult.OK)
                            {
                                SaveGridViewState(viewGrid, bindingSource);
                                bindingSource.DataSource = ProfileConsumers(subGrid);
                                RestoreGridViewState(viewGrid, bindingSource);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        #region Bulk Profile consumers
        /// <summary>
        /// Writes the bulk values to every selected consumer, one field group for each ticked check
        /// box, then groups the edits for undo and refreshes the view.
        /// </summary>
        private void UpdateProfileConsumers(SubGrid subgrid)
        {
            try
            {
                DataGridView dgv = dgvProfileConsumers;
                this.Cursor = Cursors.WaitCursor;
                int count = 0;
                // The bulk values are read once from the subgrid before the loop, so every
                // selected consumer gets the same values.
                BulkProfileConsumer bv = GetBulkProfileConsumerValue(subgrid);
                foreach (DataGridViewRow row in dgv.SelectedRows)
                {
                    DataRow r = (row.DataBoundItem as DataRowView).Row;
                    ProfileConsumer pc = ((ProfileConsumer)r["This"]);
                    if (pc != null)
                    {
                        pc.BeginEdit();
                        if (chkProfileConsumerDefinition.Checked)
                        {
                            pc.Cdef = bv.LCDef;
                        }
                        if (chkProfileConsumerPeak.Checked)
                        {
                            // The flow is written into each consumer's own Flow object instead of
                            // assigning bv's object, so consumers do not share one Flow instance.
                            // The matching energy value is set at the same time.
                            pc.PeakConsumption.m3h = bv.PeakConsumption.m3h;
                            pc.Peak_E = bv.PeakConsumption_E;
                        }
                        if (chkProfileConsumerProfile.Checked)
                        {
                            pc.Profile = bv.Profile;
                        }
                        if (chkProfileConsumerSYC.Checked)
                        {
                            pc.syc.m3h = bv.SYC.m3h;
                            pc.SYC_E = bv.SYC_E;
                        }
                        if (chkProfileConsumerTimestamp.Checked)
                        {
                            pc.timeStamp = bv.TimeStamp;
                        }
                        if (chkProfileConsumerState.Checked)
                        {
                            pc.state = bv.State;
                        }
                        pc.EndEdit();
                        count++;
                    }
                }
                // Edits are counted per non-null row, and the bulk undo call follows only when
                // more than one consumer was edited.
                if (count > 1)
                {
                    UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                }
            }
            finally
            {
                ViewInterface.RefreshViewinterface(true);
                this.Cursor = Cursors.Default;
            }

        }
        #endregion
        #endregion
    }
}
