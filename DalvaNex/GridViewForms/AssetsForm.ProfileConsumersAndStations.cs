/*
 * Builds bulk-edit values for profile consumers and stations from panel fields that are each gated
 * by a checkbox. It applies them to the rows selected in the grids, then rebinds those grids to
 * fresh tables from the current sub grid. When the UseEnergy setting is on, the typed number is
 * the energy value and the flow is derived; otherwise the flow is typed and the energy is derived.
 * Either way both stay in step, using converters built from the selected gas's Hi. Profile
 * consumers can also be pasted as tab-separated lines from the clipboard, which adds new consumers
 * by code or updates matching ones. Every reload wraps the rebinding in SaveGridViewState and
 * RestoreGridViewState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Forms;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;
using ExtensionMethods;
using GeoPoint = DalvaNex.GeoObjects.GeoPointD;

namespace DalvaNex.GridViewForms
{
    public partial class AssetsForm : Form
    {
        /// <summary>
        /// Returns a BulkProfileConsumer in which only the fields whose panel checkbox is checked
        /// are filled in; the other fields keep whatever the BulkProfileConsumer constructor gives
        /// them. Converters are built for both directions, so whichever unit the user typed, the
        /// other unit is computed from it.
        /// </summary>
        private BulkProfileConsumer GetBulkProfileConsumerValue(SubGrid subGrid)
        {
            // Peak values convert between kW and m3/h, and yearly consumption converts between
            // kWh/y and m3/h. All four converters are scaled by the heating value Hi of the sub
            // grid's selected gas.
            IEnergyConverter peakConverterToM3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, subGrid.selectedGas.Hi);
            IEnergyConverter peakConverterToKw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, subGrid.selectedGas.Hi);
            IEnergyConverter consumptionConverterToM3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kWhy, EnergyScale.m3h, subGrid.selectedGas.Hi);
            IEnergyConverter consumptionConverterToKwhy = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kWhy, subGrid.selectedGas.Hi);

            BulkProfileConsumer pc = new BulkProfileConsumer();

            if (chkProfileConsumerDefinition.Checked)
            {
                pc.LCDef = (LargeCustomerDefinition)cbxProfileConsumerDefinition.SelectedItem;
            }
            if (chkProfileConsumerPeak.Checked)
            {
                if (Properties.Settings.Default.UseEnergy)
                {
                    pc.PeakConsumption_E = Convert.ToDouble(edtProfileConsumerPeak.Text);
                    pc.PeakConsumption.m3h = peakConverterToM3h.Convert(pc.PeakConsumption_E);
                }
                else
                {
                    pc.PeakConsumption.SetValueInUnit(Convert.ToDouble(edtProfileConsumerPeak.Text), viewOptions.FlowUnits);
                    pc.PeakConsumption_E = peakConverterToKw.Convert(pc.PeakConsumption.m3h);
                }
            }
            if (chkProfileConsumerProfile.Checked)
            {
                pc.Profile = (DebietProfile)cbxProfileConsumerProfile.SelectedItem;
            }
            if (chkProfileConsumerSYC.Checked)
            {
                if (Properties.Settings.Default.UseEnergy)
                {
                    // In energy mode the yearly consumption is typed in kWh/y and converted to
                    // m3/h for the flow counterpart.
                    pc.SYC_E = Convert.ToDouble(edtProfileConsumerSYC.Text);
                    pc.SYC.m3h = consumptionConverterToM3h.Convert(pc.SYC_E);
                }
                else
                {
                    // The yearly consumption flow is always entered in m3/y, whatever the view's
                    // flow units are. The energy counterpart is in kWh/y.
                    pc.SYC.SetValueInUnit(Convert.ToDouble(edtProfileConsumerSYC.Text), Flow.eFlowUnit.m3y);
                    pc.SYC_E = consumptionConverterToKwhy.Convert(pc.SYC.m3h);
                }
            }
            if (chkProfileConsumerTimestamp.Checked)
            {
                pc.TimeStamp = dtProfielConsumerTimeStamp.Value;
            }
            if (chkProfileConsumerState.Checked)
            {
                // The cast expects the combo box items to be eConnectionState values.
                pc.State = (ProfileConsumer.eConnectionState)cbxProfileConsumerState.SelectedItem;
            }
            return pc;
        }

        /// <summary>
        /// Rebinds the profile consumer grid to a freshly built table. SaveGridViewState runs
        /// before DataSource is replaced and RestoreGridViewState runs after, so what they record
        /// survives the rebinding.
        /// </summary>
        private void ReloadProfileConsumers(SubGrid subgrid)
        {
            BindingSource source = profileConsumerBindingSource;
            DataGridView grid = dgvProfileConsumers;
            SaveGridViewState(grid, source);
            source.DataSource = ProfileConsumers(subgrid);
            RestoreGridViewState(grid, source);
        }

        private DataTable ProfileConsumers(SubGrid subgrid)
        {
            // The fence filter is only requested when _usePolyFence is set and the view's fence is
            // valid; _insideSelection is passed as is. Consumers for which IsSupplier() returns
            // true are excluded before the table is built.
            return IreneDataTables.TableProfileConsumers(_usePolyFence && ViewInterface.FenceValid, _insideSelection, subgrid.ProfileConsumers.Where(pc => !pc.IsSupplier()));
        }

        private void btnApplyBulkProfileConsumer_Click(object sender, EventArgs e)
        {
            // Nothing happens unless every control in the panel validates and at least one grid
            // row is selected. The update, reload and redraw then run in that order, so the grid
            // and the drawing both show the new values.
            if (IsValid(pnlProfileConsumer.Controls) && dgvProfileConsumers.SelectedRows.Count > 0)
            {
                SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
                if (subGrid != null)
                {
                    UpdateProfileConsumers(subGrid);
                    ReloadProfileConsumers(subGrid);
                    RefreshDrawing();
                }
            }
        }

        private void ProfileConsumerItem_CheckedChanged(object sender, EventArgs e)
        {
            // One handler serves all the profile consumer panel checkboxes; SetPanelCheckedItem
            // receives the checkbox that changed.
            SetPanelCheckedItem(pnlProfileConsumer, sender as CheckBox);
        }

        private void edtProfileConsumerSYC_Validating(object sender, CancelEventArgs e)
        {
            // MinNumberValidation reports failures through the epPipeline error provider; the
            // other Validating handlers in this file share that provider.
            edtProfileConsumerSYC.MinNumberValidation(sender, e, epPipeline);
        }
        private void edtProfileConsumerPeak_Validating(object sender, CancelEventArgs e)
        {
            edtProfileConsumerPeak.MinNumberValidation(sender, e, epPipeline);
        }

        private void dgvProfileConsumers_KeyUp(object sender, KeyEventArgs e)
        {
            // Modifiers must equal exactly Control, so Ctrl+Shift+C or Ctrl+Alt+V do not trigger
            // copy or paste.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    CopyToClipBoard(dgvProfileConsumers);
                }
                else if (e.KeyCode == Keys.V)
                {
                    PasteProfileConsumersFromClipboard();
                }
            }
        }

        /// <summary>
        /// Each clipboard line is one consumer, with tab-separated columns: 0 code, 1 name, 2
        /// profile name, 3 yearly consumption, 4 peak, 6 timestamp, 7 pipeline id, 9 large customer
        /// definition name, 11 and 12 X and Y. Columns 5, 8 and 10 are not read. A row whose code
        /// matches an existing consumer updates it; any other row adds a new one.
        /// </summary>
        private void PasteProfileConsumersFromClipboard()
        {
            if (!Clipboard.ContainsText())
                return;

            string[] data = Clipboard.GetText(TextDataFormat.Text).Split(new char[] { '\n' });
            // With more than 10 lines, the sub grid's ProfileConsumers list is sorted by Code in
            // place. The lookup further down uses List.Find in both cases, so the sort only
            // changes the list's order.
            bool sort = data.Length > 10;

            SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
            IEnergyConverter consumptionConverterToM3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kWhy, EnergyScale.m3h, subgrid.selectedGas.Hi);
            IEnergyConverter consumptionConverterToKwhy = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kWhy, subgrid.selectedGas.Hi);
            IEnergyConverter peakConverterToM3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, subgrid.selectedGas.Hi);
            IEnergyConverter peakConverterToKw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, subgrid.selectedGas.Hi);
            if (sort)
            {
                subgrid.ProfileConsumers.Sort((pc1, pc2) => pc1.Code.CompareTo(pc2.Code));
            }
            // Large customer definitions are fetched once and matched by name against column 9 of
            // each row.
            IEnumerable<LargeCustomerDefinition> cdefs = subgrid.LargeCustDefAsset();
            int added = 0;
            int updated = 0;
            foreach (string datastring in data)
            {
                string[] datarow = datastring.Split(new char[] { '\t' });
                int datalength = datarow.Length;
                string code;
                decimal x;
                // A FormatException anywhere in this block, whether from a number conversion or
                // from an unknown profile, goes to the catch below. That catch lets the user skip
                // the line or stop the import.
                try
                {
                    code = datarow[0].Trim();
                    // Split always returns at least one element, so datarow[0] is safe. Rows with
                    // fewer than 3 columns or a blank code are skipped silently and count as
                    // neither added nor updated.
                    if (datalength < 3 || code == string.Empty)
                    {
                        continue;
                    }
                    // format code if it is in the form of _0000001
                    if (code.StartsWith("_") && decimal.TryParse(code.TrimStart(new char[] { '_' }), out x))
                    {
                        code = code.TrimStart(new char[] { '_' });
                    }
                    // The new consumer gets Parent set so the lookups below can reach the sub
                    // grid's lists. It is only added to the sub grid if no consumer with the same
                    // code exists.
                    ProfileConsumer datapc = new ProfileConsumer { Parent = subgrid, Code = code };
                    datapc.Name = datarow[1].Trim();
                    if (datalength >= 2)
                    {
                        // This condition always holds here because shorter rows were skipped. The
                        // profile is matched by exact name against datarow[2], which is not
                        // trimmed.
                        datapc.Profile = datapc.Parent.DebietProfiles.Find(pr => pr.name == datarow[2]);
                    }
                    if (datapc.Profile == null)
                    {
                        // This message is not what the user sees; the catch below formats
                        // ProfileConsumerGridView5 with the raw line instead.
                        throw new FormatException(Properties.Messages.ProfileConsumerGridView4);
                    }
                    // Column 3 uses the same units as the bulk panel: kWh/y in energy mode,
                    // otherwise m3/y whatever the view's flow units are.
                    if (datalength > 3)
                    {
                        if (Properties.Settings.Default.UseEnergy)
                        {
                            datapc.SYC_E = Convert.ToDouble(datarow[3]);
                            datapc.syc.m3h = consumptionConverterToM3h.Convert(datapc.SYC_E);
                        }
                        else
                        {
                            datapc.syc.SetValueInUnit(Convert.ToDouble(datarow[3]), Flow.eFlowUnit.m3y);
                            datapc.SYC_E = consumptionConverterToKwhy.Convert(datapc.syc.m3h);
                        }
                    }
                    // Column 4 is the peak, in kW in energy mode or in the view's flow units
                    // otherwise, with the other unit derived as in GetBulkProfileConsumerValue.
                    if (datalength > 4)
                    {
                        if (Properties.Settings.Default.UseEnergy)
                        {
                            datapc.Peak_E = Convert.ToDouble(datarow[4]);
                            datapc.PeakConsumption.m3h = peakConverterToM3h.Convert(datapc.Peak_E);
                        }
                        else
                        {
                            datapc.PeakConsumption.SetValueInUnit(Convert.ToDouble(datarow[4]), viewOptions.FlowUnits);
                            datapc.Peak_E = peakConverterToKw.Convert(datapc.PeakConsumption.m3h);
                        }
                    }
                    // A timestamp that does not parse is ignored, so the row is still imported
                    // with timeStamp left at the new object's default.
                    try
                    {
                        if (datalength > 6)
                        {
                            datapc.timeStamp = Convert.ToDateTime(datarow[6]);
                        }
                    }
                    catch (FormatException)
                    {
                    }
                    if (datalength > 7)
                    {
                        datapc.pipelineId = datarow[7].Trim();
                    }
                    // Any row with at least 8 columns gets state Automatic; shorter rows keep the
                    // ProfileConsumer default state.
                    if (datalength >= 8)
                    {
                        datapc.state = ProfileConsumer.eConnectionState.Automatic;
                    }
                    if (datalength > 9)
                    {
                        // An unknown or empty definition name falls back to the parent's
                        // LCdefProfileConsumer. Rows with 9 or fewer columns leave Cdef at its
                        // default.
                        LargeCustomerDefinition cdef = cdefs.FirstOrDefault(lc => lc.name == datarow[9]);
                        datapc.Cdef = cdef ?? subgrid.Parent.LCdefProfileConsumer;
                    }
                    if (datalength > 12)
                    {
                        // Coordinates need at least 13 columns. They are read as X from column 11
                        // and Y from column 12 in the display coordinate system; a non-numeric
                        // value raises FormatException for the whole row.
                        datapc.OriginalPosition = new GeoPoint(Convert.ToDouble(datarow[11]), Convert.ToDouble(datarow[12]), Conversion.DisplayCoordinateSystem);
                    }
                    // Matching uses exact, case-sensitive equality of the code after the
                    // underscore handling above; both branches of the conditional run the same
                    // Find.
                    ProfileConsumer findllDatapc = sort ? datapc.Parent.ProfileConsumers.Find(p => p.Code.Equals(datapc.Code)) : datapc.Parent.ProfileConsumers.Find(p => p.Code.Equals(datapc.Code));
                    if (findllDatapc == null)
                    {
                        // No match was found, so the new consumer is added to the sub grid.
                        datapc.Parent.Add(datapc, false);
                        added++;
                    }
                    else
                    {
                        // Update Present Profile Consumer
                        findllDatapc.Name = datapc.Name;
                        findllDatapc.Profile = datapc.Profile;
                        findllDatapc.syc.m3h = datapc.syc.m3h;
                        findllDatapc.SYC_E = datapc.SYC_E;
                        findllDatapc.PeakConsumption.m3h = datapc.PeakConsumption.m3h;
                        findllDatapc.Peak_E = datapc.Peak_E;
                        findllDatapc.timeStamp = datapc.timeStamp;
                        findllDatapc.Cdef = datapc.Cdef;
                        // The position is only replaced when the pasted one is not invalid, so a
                        // row without usable coordinates keeps the existing position.
                        if (!datapc.OriginalPosition.IsInvalid)
                        {
                            findllDatapc.OriginalPosition = datapc.OriginalPosition;
                        }
                        updated++;
                    }
                }
                catch (FormatException)
                {
                    // OK continues with the next line and Cancel stops the loop. Rows already
                    // added or updated before the failing line stay changed.
                    if (MessageBox.Show(string.Format(Properties.Messages.ProfileConsumerGridView5, datastring), Properties.Messages.MessageboxCaptionWarning, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        break;
                    }
                }
            }
            // The summary reports the added and updated counts, and the grid and drawing are
            // refreshed once after all lines are done rather than per row.
            MessageBox.Show(string.Format(Properties.Messages.ProfileConsumerGridView7, added, updated));
            ReloadProfileConsumers(subgrid);
            RefreshDrawing();
        }

        private void dgvProfileConsumers_Click(object sender, EventArgs e)
        {
            // With exactly one row, the selection handler is run directly so clicking that row
            // still reruns the selection logic.
            if (dgvProfileConsumers.RowCount == 1)
            {
                dgvProfileConsumers_SelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Creates the station grid columns in code. Each DataPropertyName must match a column of
        /// the table built by IreneDataTables.TableStations. Qmax and Qmin bind to the _E energy
        /// columns in kW in energy mode, or to qmax/qmin in the view's flow units otherwise.
        /// Calculated capacity is shown both as flow and as kW in either mode.
        /// </summary>
        private void SetStationColumns()
        {
            DataGridViewColumn code = new DataGridViewTextBoxColumn() { DataPropertyName = "code", HeaderText = @"Id", ValueType = typeof(string) };
            dgvStations.Columns.Add(code);

            DataGridViewColumn name = new DataGridViewTextBoxColumn() { DataPropertyName = "name", HeaderText = Properties.Messages.StationGridView11, ValueType = typeof(string) };
            dgvStations.Columns.Add(name);

            DataGridViewColumn state = new DataGridViewTextBoxColumn() { DataPropertyName = "state", HeaderText = Properties.Messages.StationGridView12, ValueType = typeof(string) };
            dgvStations.Columns.Add(state);

            DataGridViewColumn Qmax;
            DataGridViewColumn Qmin;
            if (Properties.Settings.Default.UseEnergy)
            {
                Qmax = new DataGridViewTextBoxColumn() { DataPropertyName = "Qmax_E", HeaderText = string.Format(Properties.Messages.StationGridView1, "kW"), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
                dgvStations.Columns.Add(Qmax);

                Qmin = new DataGridViewTextBoxColumn() { DataPropertyName = "Qmin_E", HeaderText = string.Format(Properties.Messages.StationGridView2, "kW"), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
                dgvStations.Columns.Add(Qmin);
            }
            else
            {
                Qmax = new DataGridViewTextBoxColumn() { DataPropertyName = "qmax", HeaderText = string.Format(Properties.Messages.StationGridView1, Flow.UnitString(viewOptions.FlowUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
                dgvStations.Columns.Add(Qmax);

                Qmin = new DataGridViewTextBoxColumn() { DataPropertyName = "qmin", HeaderText = string.Format(Properties.Messages.StationGridView2, Flow.UnitString(viewOptions.FlowUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
                dgvStations.Columns.Add(Qmin);
            }

            // Capacity gets both a flow column and a kW column, whatever UseEnergy is set to.
            DataGridViewColumn cap = new DataGridViewTextBoxColumn() { DataPropertyName = "calculatedCapacity", HeaderText = string.Format(Properties.Messages.StationGridView3, Flow.UnitString(viewOptions.FlowUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(cap);

            DataGridViewColumn cap_E = new DataGridViewTextBoxColumn() { DataPropertyName = "calculatedCapacity_E", HeaderText = string.Format(Properties.Messages.StationGridView8, "kW"), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(cap_E);

            DataGridViewColumn calPin = new DataGridViewTextBoxColumn() { DataPropertyName = "calculatedPin", HeaderText = string.Format(Properties.Messages.StationGridView6, Pressure.UnitString(viewOptions.PressureUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(calPin);

            DataGridViewColumn pout = new DataGridViewTextBoxColumn() { DataPropertyName = "p", HeaderText = string.Format(Properties.Messages.StationGridView4, Pressure.UnitString(viewOptions.PressureUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(pout);

            DataGridViewColumn pin = new DataGridViewTextBoxColumn() { DataPropertyName = "pin", HeaderText = string.Format(Properties.Messages.StationGridView5, Pressure.UnitString(viewOptions.PressureUnits)), ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(pin);

            DataGridViewColumn vpRef = new DataGridViewTextBoxColumn() { DataPropertyName = "Vp_refProc", HeaderText = "Klepstand(%)", ValueType = typeof(double), DefaultCellStyle = decimalStyle };
            dgvStations.Columns.Add(vpRef);

            DataGridViewColumn regulator = new DataGridViewTextBoxColumn() { DataPropertyName = "RegulatorBrand", HeaderText = Properties.Messages.StationGridView13, ValueType = typeof(string) };
            dgvStations.Columns.Add(regulator);

            DataGridViewColumn limited = new DataGridViewTextBoxColumn() { DataPropertyName = "Limited", HeaderText = Properties.Messages.StationGridView14, ValueType = typeof(string) };
            dgvStations.Columns.Add(limited);

            DataGridViewColumn feedCount = new DataGridViewTextBoxColumn() { DataPropertyName = "FeedCount", HeaderText = Properties.Messages.StationGridView7, ValueType = typeof(int) };
            dgvStations.Columns.Add(feedCount);

            // X and Y use a thousands separator and three decimals.
            DataGridViewColumn X = new DataGridViewTextBoxColumn() { DataPropertyName = "X", HeaderText = @"X", ValueType = typeof(double), DefaultCellStyle = new DataGridViewCellStyle { Format = "#,0.000" } };
            dgvStations.Columns.Add(X);

            DataGridViewColumn Y = new DataGridViewTextBoxColumn() { DataPropertyName = "Y", HeaderText = @"Y", ValueType = typeof(double), DefaultCellStyle = new DataGridViewCellStyle { Format = "#,0.000" } };
            dgvStations.Columns.Add(Y);

            // The panel checkbox captions carry the same units that GetBulkStationValues uses to
            // read the matching text boxes, so the typed values are interpreted consistently.
            chkStationPout.Text = string.Format(Properties.Messages.StationGridView4, Pressure.UnitString(viewOptions.PressureUnits));
            chkStationPin.Text = string.Format(Properties.Messages.StationGridView5, Pressure.UnitString(viewOptions.PressureUnits));

            if (Properties.Settings.Default.UseEnergy)
            {
                chkStationQmin.Text = string.Format(Properties.Messages.StationGridView2, "kW");
                chkStationQmax.Text = string.Format(Properties.Messages.StationGridView1, "kW");
            }
            else
            {
                chkStationQmin.Text = string.Format(Properties.Messages.StationGridView2, Flow.UnitString(viewOptions.FlowUnits));
                chkStationQmax.Text = string.Format(Properties.Messages.StationGridView1, Flow.UnitString(viewOptions.FlowUnits));
            }
        }

        /// <summary>
        /// Deletes every selected station from the current sub grid. An undo entry is recorded for
        /// each station before it is removed, and a bulk undo entry with the count is added when
        /// more than one was deleted. The grid is then rebound directly with its position reset to
        /// 0, and the cursor is restored even if an exception occurs.
        /// </summary>
        private void btnDeleteStation_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
                if (subGrid != null && dgvStations.SelectedRows.Count > 0)
                {
                    int count = 0;
                    foreach (DataGridViewRow dgsr in dgvStations.SelectedRows)
                    {
                        // Each bound row is a DataRowView whose hidden "This" column holds the
                        // Station object itself.
                        DataRow dr = (dgsr.DataBoundItem as DataRowView).Row;
                        Station station = (Station)dr["This"];
                        UndoRedo.Instance.InsertInUndoRedoForDelete(station);
                        subGrid.Stations.Remove(station);
                        count++;
                    }
                    if (count > 1)
                    {
                        UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                    }
                    // ResetBounds runs after the removals so it sees the sub grid without the
                    // deleted stations.
                    subGrid.ResetBounds();
                    stationBindingSource.DataSource = Stations(subGrid);
                    stationBindingSource.Position = 0;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void btnLocateStation_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null && stationBindingSource.Current != null)
                {
                    // Zooms the view to the station in the grid's current row, which is not
                    // necessarily every selected row.
                    DataRow dr = (stationBindingSource.Current as DataRowView).Row;
                    IreneObject iObject = (Station)dr["This"];
                    ZoomToSelected(iObject);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Applies the checked bulk fields to each selected station between BeginEdit and EndEdit.
        /// Pressures are copied in Pa and flows in m3/h together with their energy value, so each
        /// pair stays consistent. The finally block refreshes the view and resets the cursor even
        /// if reading the panel values throws.
        /// </summary>
        private void UpdateStations(SubGrid subgrid)
        {
            try
            {
                DataGridView grid = dgvStations;
                this.Cursor = Cursors.WaitCursor;
                BulkStation bulkStation = GetBulkStationValues(subgrid);

                int count = 0;
                foreach (DataGridViewRow dgsr in grid.SelectedRows)
                {
                    DataRow dr = (dgsr.DataBoundItem as DataRowView).Row;
                    Station station = (Station)dr["This"];
                    if (station != null)
                    {
                        station.BeginEdit();
                        if (chkStationName.Checked)
                        {
                            station.Name = bulkStation.Name;
                        }
                        if (chkStationPout.Checked)
                        {
                            // Copying the base units (Pa here, m3/h for flows) avoids a second
                            // unit conversion, because GetBulkStationValues already normalized the
                            // typed values.
                            station.p.Pa = bulkStation.P.Pa;
                        }
                        if (chkStationPin.Checked)
                        {
                            station.pin.Pa = bulkStation.Pin.Pa;
                        }
                        if (chkStationQmax.Checked)
                        {
                            station.qmax.m3h = bulkStation.Qmax.m3h;
                            station.Qmax_E = bulkStation.Qmax_E;
                        }
                        if (chkStationQmin.Checked)
                        {
                            station.qmin.m3h = bulkStation.Qmin.m3h;
                            station.Qmin_E = bulkStation.Qmin_E;
                        }
                        if (chkStationReferenceValve.Checked)
                        {
                            station.Vp_refProc = bulkStation.Vp_refProc;
                        }
                        if (chkStationRegulator.Checked)
                        {
                            station.regulator = bulkStation.Regulator;
                        }
                        if (chkStationState.Checked)
                        {
                            station.State = bulkStation.State;
                        }
                        station.EndEdit();
                        count++;
                    }
                }

                // A single edited station gets no bulk undo entry; two or more add one entry with
                // the count.
                if (count > 1)
                {
                    UndoRedo.Instance.InsertInUndoRedoForBulk(count);
                }
            }
            finally
            {
                ViewInterface.RefreshViewinterface(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as GetBulkProfileConsumerValue, using kW/m3h converters scaled by the gas's
        /// Hi. Pressures are typed in the view's pressure units and stored through SetValueInUnit.
        /// Only checked fields are filled; the others keep their BulkStation defaults.
        /// </summary>
        private BulkStation GetBulkStationValues(SubGrid subGrid)
        {
            IEnergyConverter qConverterToM3h = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, subGrid.selectedGas.Hi);
            IEnergyConverter qConverterToKw = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, subGrid.selectedGas.Hi);

            BulkStation BulkStation = new BulkStation();

            if (chkStationName.Checked)
            {
                BulkStation.Name = edtStationName.Text;
            }
            if (chkStationPout.Checked)
            {
                BulkStation.P.SetValueInUnit(Convert.ToDouble(edtStationPout.Text), viewOptions.PressureUnits);
            }
            if (chkStationPin.Checked)
            {
                BulkStation.Pin.SetValueInUnit(Convert.ToDouble(edtStationPin.Text), viewOptions.PressureUnits);
            }
            if (chkStationQmax.Checked)
            {
                if (Properties.Settings.Default.UseEnergy)
                {
                    BulkStation.Qmax_E = Convert.ToDouble(edtStationQmax.Text);
                    BulkStation.Qmax.m3h = qConverterToM3h.Convert(BulkStation.Qmax_E);
                }
                else
                {
                    BulkStation.Qmax.SetValueInUnit(Convert.ToDouble(edtStationQmax.Text), viewOptions.FlowUnits);
                    BulkStation.Qmax_E = qConverterToKw.Convert(BulkStation.Qmax.m3h);
                }
            }
            if (chkStationQmin.Checked)
            {
                if (Properties.Settings.Default.UseEnergy)
                {
                    BulkStation.Qmin_E = Convert.ToDouble(edtStationQmin.Text);
                    BulkStation.Qmin.m3h = qConverterToM3h.Convert(BulkStation.Qmin_E);
                }
                else
                {
                    BulkStation.Qmin.SetValueInUnit(Convert.ToDouble(edtStationQmin.Text), viewOptions.FlowUnits);
                    BulkStation.Qmin_E = qConverterToKw.Convert(BulkStation.Qmin.m3h);
                }
            }
            if (chkStationReferenceValve.Checked)
            {
                // The reference valve value is stored exactly as typed, with no unit conversion.
                BulkStation.Vp_refProc = Convert.ToDouble(edtStationReferenceValve.Text);
            }
            if (chkStationRegulator.Checked)
            {
                BulkStation.Regulator = (Regulator)cbxStationRegulator.SelectedItem;
            }
            if (chkStationState.Checked)
            {
                BulkStation.State = (Station.eStationState)cbxStationState.SelectedItem;
            }
            return BulkStation;
        }

        /// <summary>
        /// Same save, rebind and restore sequence as ReloadProfileConsumers, using the station grid
        /// and binding source.
        /// </summary>
        private void ReloadStations(SubGrid subgrid)
        {
            BindingSource source = stationBindingSource;
            DataGridView grid = dgvStations;
            SaveGridViewState(grid, source);
            source.DataSource = Stations(subgrid);
            RestoreGridViewState(grid, source);
        }

        private System.Data.DataTable Stations(SubGrid subgrid)
        {
            // UpdateStationFeed gets the same fence and selection arguments as the profile
            // consumer table, and its result is turned into the grid's DataTable.
            return IreneDataTables.TableStations(subgrid.UpdateStationFeed(_usePolyFence && ViewInterface.FenceValid, _insideSelection));
        }

        private void chkStationItem_CheckedChanged(object sender, EventArgs e)
        {
            SetPanelCheckedItem(pnlStation, sender as CheckBox);
        }

        private void btnApplyBulkStation_Click(object sender, EventArgs e)
        {
            // Same guard and update, reload, redraw order as the profile consumer apply button.
            if (IsValid(pnlStation.Controls) && dgvStations.SelectedRows.Count > 0)
            {
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    UpdateStations(subgrid);
                    ReloadStations(subgrid);
                    RefreshDrawing();
                }
            }
        }

        private void dgvStations_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                // The label is cleared first so it stays blank when nothing is selected or there
                // is no current sub grid.
                lblStationTotals.Text = string.Empty; // set blank

                if (subgrid != null && dgvStations.SelectedRows.Count > 0)
                {
                    // Totals use the gas's Hi and the UseEnergy setting. Rows whose "This" value
                    // is null are skipped both from the totals and from the view selection.
                    StationTotals totals = new StationTotals(subgrid.selectedGas.Hi, Properties.Settings.Default.UseEnergy);
                    List<IreneObject> selectedStations = new List<IreneObject>(dgvStations.SelectedRows.Count);
                    foreach (DataGridViewRow dgr in dgvStations.SelectedRows)
                    {
                        DataRow dr = (dgr.DataBoundItem as DataRowView).Row;
                        Station station = (Station)dr["This"];
                        if (station != null)
                        {
                            selectedStations.Add(station);
                            totals.AddTotals(station);
                        }
                    }
                    lblStationTotals.Text = totals.ToString();
                    // The view's selection is replaced by the stations selected in the grid and
                    // then repainted, so the map highlights the same stations.
                    ViewInterface.SelectedItems = selectedStations;
                    ViewInterface.PaintSelectionsAndMarkings();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the compressor or station detail dialog depending on IsCompressor, after hiding
        /// the view's property dialogs. The grid is rebuilt only when the dialog returns OK, and
        /// the using blocks dispose the dialog in both cases.
        /// </summary>
        void dgvStations_DoubleClick(object sender, EventArgs e)
        {
            BindingSource source = stationBindingSource;
            DataGridView grid = dgvStations;
            if (source.Current == null)
            {
                return;
            }
            try
            {
                this.Cursor = Cursors.WaitCursor;
                SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
                if (subgrid != null)
                {
                    DataRow dr = (source.Current as DataRowView).Row;
                    Station station = (Station)dr["This"];
                    if (station != null)
                    {
                        ViewInterface.PropertiesDialogsHide();
                        if (station.IsCompressor())
                        {
                            using (var detail = DetailForms.CompressorDetail.GetInstance(station, this))
                            {
                                if (detail.ShowDialog() == DialogResult.OK)
                                {
                                    SaveGridViewState(grid, source);
                                    source.DataSource = Stations(subgrid);
                                    RestoreGridViewState(grid, source);
                                }
                            }
                        }
                        else
                        {
                            using (var detail = DetailForms.StationDetail.GetInstance(station, this))
                            {
                                if (detail.ShowDialog() == DialogResult.OK)
                                {
                                    SaveGridViewState(grid, source);
                                    source.DataSource = Stations(subgrid);
                                    RestoreGridViewState(grid, source);
                                }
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
        /// The station text boxes are validated with the same minimum-number rule as the profile
        /// consumer fields.
        /// </summary>
        private void edtStationPout_Validating(object sender, CancelEventArgs e)
        {
            edtStationPout.MinNumberValidation(sender, e, epPipeline);
        }
        private void edtStationReferenceValve_Validating(object sender, CancelEventArgs e)
        {
            edtStationReferenceValve.MinNumberValidation(sender, e, epPipeline);
        }
        private void edtStationPin_Validating(object sender, CancelEventArgs e)
        {
            edtStationPin.MinNumberValidation(sender, e, epPipeline);
        }
        private void edtStationQmin_Validating(object sender, CancelEventArgs e)
        {
            edtStationQmin.MinNumberValidation(sender, e, epPipeline);
        }
        private void edtStationQmax_Validating(object sender, CancelEventArgs e)
        {
            edtStationQmax.MinNumberValidation(sender, e, epPipeline);
        }

        private void dgvStations_Click(object sender, EventArgs e)
        {
            // Same single-row workaround as dgvProfileConsumers_Click.
            if (dgvStations.RowCount == 1)
            {
                dgvStations_SelectionChanged(sender, e);
            }
        }

        private void dgvStations_KeyUp(object sender, KeyEventArgs e)
        {
            // Unlike the profile consumer grid, which copies through the generic CopyToClipBoard,
            // stations use their own copy and paste routines.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    CopyStationsToClipboard();
                }
                else if (e.KeyCode == Keys.V)
                {
                    PasteStationsFromClipboard();
                }
            }
        }
    }
}
