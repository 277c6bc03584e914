/*
 * Fills two grids with the compressor stations and consumers of the selected subgrid, and lets the
 * user delete, locate, edit and bulk-update the selected rows. Each grid is fed from a DataTable
 * built from the subgrid, filtered by the polygon fence when that is enabled. Every row carries
 * the model object itself in its "This" column, and all handlers read it back to reach the station
 * or consumer. Selecting rows sums totals into a label and pushes the selection to the view for
 * highlighting. Bulk edits copy only the checked panel fields onto each selected object inside
 * BeginEdit/EndEdit, then reload the grid while keeping its view state, and redraw. The UseEnergy
 * setting decides whether capacities are shown and entered as energy in kW or as flow in the
 * chosen unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using EGIS.ShapeFileLib;
using ConversionLibrary.Energy;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using DalvaNex.Properties;
using ExtensionMethods;

namespace DalvaNex.GridViewForms {
  public partial class AssetsForm : Form {
    /// <summary>
    /// When true, and the fence is usable, the compressor and consumer tables are filtered by the
    /// polygon fence together with _insideSelection.
    /// </summary>
    private bool _usePolyFence;
    private Panel pnlConsumer;
    private ComboBox cbxConsumerDefinition;
    private TextBox edtConsumerQ;
    private TextBox edtConsumerName;
    private DataGridView dgvConsumers;
    /// <summary>
    /// Binding source behind dgvConsumers; every reload replaces its DataSource with a freshly
    /// built table.
    /// </summary>
    private BindingSource nodeConsumerBindingSource;
    /// <summary>
    /// Its Current item is the subgrid that every handler acts on; handlers do nothing when it is
    /// null.
    /// </summary>
    private BindingSource subGridsBindingSource;
    private CheckBox chkConsumerDefinition;
    private CheckBox chkConsumerQ;
    private CheckBox chkConsumerName;
    /// <summary>
    /// Error provider that the consumer demand field validation reports through.
    /// </summary>
    private ErrorProvider epPipeline;
    private DataGridView dgvCompressors;
    private BindingSource compressorBindingSource;
    private Panel pnlCompressor;
    private CheckBox chkCompressorStatus;
    private TextBox CompressorMaxCapacityField;
    private CheckBox chkCompressorMaxCapacity;
    private TextBox CompressorMinCapacityField;
    private CheckBox chkCompressorMinCapacity;
    private TextBox CompressorInletPressureField;
    private CheckBox chkCompressorInletPressure;
    private ComboBox CompressorStatusField;
    private CheckBox chkCompressorOutletPressure;
    private TextBox CompressorOutletPressureField;
    private CheckBox chkCompressorName;
    private TextBox CompressorNameField;
    private ComboBox CompressorPressureProfileField;
    private CheckBox chkCompressorPressureProfile;
    private Label lblConsumerTotals;
    private Label lblCompressorTotals;
    

    /// <summary>
    /// Adds the compressor grid columns in display order. Each DataPropertyName must match a column
    /// of the table from TableCompressors, and Double columns with decimalStyle format their
    /// numbers. With UseEnergy on, the max/min capacity columns bind to the kW fields
    /// Qmax_E/Qmin_E; otherwise they bind to qmax/qmin with the flow unit in the header. The
    /// calculated capacity appears both as flow and as kW in either mode.
    /// </summary>
    private void SetCompressorColumns() {
      DataGridViewColumn gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "code";
      gridCol.HeaderText = "Id";
      gridCol.ValueType = typeof(String);
      dgvCompressors.Columns.Add(gridCol);
      
      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "name";
      gridCol.HeaderText = Messages.StationGridView11;
      gridCol.ValueType = typeof(String);
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "state";
      gridCol.HeaderText = Messages.StationGridView12;
      gridCol.ValueType = typeof(String);
      dgvCompressors.Columns.Add(gridCol);

      // Only one pair of capacity columns is added, chosen by the setting, so the grid's column
      // count depends on UseEnergy.
      if (Properties.Settings.Default.UseEnergy) {
        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "Qmax_E";
        gridCol.HeaderText = String.Format(Messages.StationGridView1, "kW");
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvCompressors.Columns.Add(gridCol);

        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "Qmin_E";
        gridCol.HeaderText = String.Format(Messages.StationGridView2, "kW");
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvCompressors.Columns.Add(gridCol);
      } else {
        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "qmax";
        gridCol.HeaderText = String.Format(Messages.StationGridView1, Flow.UnitString(viewOptions.FlowUnits));
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvCompressors.Columns.Add(gridCol);

        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "qmin";
        gridCol.HeaderText = String.Format(Messages.StationGridView2, Flow.UnitString(viewOptions.FlowUnits)); 
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvCompressors.Columns.Add(gridCol);
      }
      
      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "calculatedCapacity";
      gridCol.HeaderText = String.Format(Messages.StationGridView3, Flow.UnitString(viewOptions.FlowUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "calculatedCapacity_E";
      gridCol.HeaderText = String.Format(Messages.StationGridView8, "kW");
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "calculatedPin";
      gridCol.HeaderText = String.Format(Messages.StationGridView6, Pressure.UnitString(viewOptions.PressureUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "p";
      gridCol.HeaderText = String.Format(Messages.StationGridView4, Pressure.UnitString(viewOptions.PressureUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "pin";
      gridCol.HeaderText = String.Format(Messages.StationGridView5, Pressure.UnitString(viewOptions.PressureUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "Limited";
      gridCol.HeaderText = Messages.StationGridView14;
      gridCol.ValueType = typeof(String);
      dgvCompressors.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "PressureProfileName";
      gridCol.HeaderText = "Drukprofiel";
      gridCol.ValueType = typeof(String);
      dgvCompressors.Columns.Add(gridCol);

      // The bulk panel checkbox labels reuse the header format strings, so each panel field shows
      // the same unit as its grid column.
      chkCompressorOutletPressure.Text = String.Format(Messages.StationGridView4, Pressure.UnitString(viewOptions.PressureUnits));
      chkCompressorInletPressure.Text = String.Format(Messages.StationGridView5, Pressure.UnitString(viewOptions.PressureUnits));

      // The capacity labels follow the same setting as the capacity columns, so the value typed in
      // the panel is read in kW or in the flow unit to match.
      if (Properties.Settings.Default.UseEnergy) {
        chkCompressorMaxCapacity.Text = String.Format(Messages.StationGridView1, "kW");
        chkCompressorMinCapacity.Text = String.Format(Messages.StationGridView2, "kW");
      } else {
        chkCompressorMaxCapacity.Text = String.Format(Messages.StationGridView1, Flow.UnitString(viewOptions.FlowUnits));
        chkCompressorMinCapacity.Text = String.Format(Messages.StationGridView2, Flow.UnitString(viewOptions.FlowUnits));
      }
    }
    
    // events
    private void btnDeleteCompressor_Click(object sender, EventArgs e) {
      // Removes every selected station from the subgrid and records each in undo/redo before
      // removing it. When more than one was removed, a single bulk entry with the count follows
      // the per-item entries. The cursor is reset in finally even if a cast or removal throws.
      try {
        Cursor = Cursors.WaitCursor;

        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          if (dgvCompressors.SelectedRows.Count > 0) {
            int deleteCount = 0;

            foreach (DataGridViewRow gridRow in dgvCompressors.SelectedRows) {

              // Each bound row is a DataRowView whose "This" column holds the Station object
              // itself, so removal acts on the model object, not on the table row.
              DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
              Station station = (Station)dataRow["This"];
              UndoRedo.Instance.InsertInUndoRedoForDelete(station);
              subGrid.Stations.Remove(station);
	            ++deleteCount;
            }
            if (deleteCount > 1) {
              UndoRedo.Instance.InsertInUndoRedoForBulk(deleteCount);
            }
            // After removal the subgrid bounds are reset and the table is rebuilt from scratch.
            // The position returns to the first row instead of restoring the saved grid state.
            subGrid.ResetBounds();
            compressorBindingSource.DataSource = Compressors(subGrid);
            compressorBindingSource.Position = 0;
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Zooms the view to the station of the current row only and ignores other selected rows;
    /// nothing happens without a subgrid or a current row.
    /// </summary>
    private void btnLocateCompressor_Click(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          if (compressorBindingSource.Current != null) {
            DataRow dataRow = (compressorBindingSource.Current as DataRowView).Row;
            int id = (int)dataRow["id"];
            IreneObject item = (Station)dataRow["This"];
            ZoomToSelected(item);
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Saves the grid view state, swaps in a freshly built table, then restores the state so the
    /// rebuild keeps the user's place. The save must come before the DataSource change.
    /// </summary>
    private void ReloadCompressors(SubGrid subgrid) {
      BindingSource bindingSource = compressorBindingSource;
      DataGridView dataGridView = dgvCompressors;
      this.SaveGridViewState(dataGridView, bindingSource);
      bindingSource.DataSource = Compressors(subgrid);
      this.RestoreGridViewState(dataGridView, bindingSource);
    }

    /// <summary>
    /// Fence filtering is requested only when the poly fence is enabled and the view reports the
    /// fence as valid; _insideSelection is passed on unchanged.
    /// </summary>
    private DataTable Compressors(SubGrid subgrid) {
      return IreneDataTables.TableCompressors(subgrid.SelectCompressors(_usePolyFence && ViewInterface.FenceValid, _insideSelection));
    }

    /// <summary>
    /// Recomputes the totals label and the view selection from the selected rows. The label is
    /// cleared first, so with no subgrid or no selection it stays empty and the view selection is
    /// left as it was.
    /// </summary>
    private void dgvCompressors_SelectionChanged(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        lblCompressorTotals.Text = string.Empty;
        if (subGrid != null) {
          if (dgvCompressors.SelectedRows.Count > 0) {

            // Totals are built with the subgrid gas heating value Hi and the UseEnergy flag, so
            // the same stations can sum differently for a different gas.
            CompressorTotals totals = new CompressorTotals(subGrid.selectedGas.Hi, Properties.Settings.Default.UseEnergy);

            List<IreneObject> selectedItems = new List<IreneObject>(dgvCompressors.SelectedRows.Count);
            foreach (DataGridViewRow gridRow in dgvCompressors.SelectedRows) {
              DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
              Station station = (Station)dataRow["This"];
              // Rows whose "This" is null are left out of both the selection and the totals.
              if (station != null) {
                selectedItems.Add(station);
                totals.AddTotals(station);
              }
            }

            lblCompressorTotals.Text = totals.ToString();
            // Assigning the list and then calling PaintSelectionsAndMarkings highlights exactly
            // these stations in the drawing.
            ViewInterface.SelectedItems = selectedItems;
            ViewInterface.PaintSelectionsAndMarkings();
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Opens a modal detail dialog for the station in the current row and, on OK, reloads the table
    /// while keeping the grid state. Cancelling leaves the grid untouched.
    /// </summary>
    private void dgvCompressors_DoubleClick(object sender, EventArgs e) {
      BindingSource bindingSource = compressorBindingSource;
      DataGridView dataGridView = dgvCompressors;
      // The early return comes before the try, so the wait cursor is never set when there is no
      // current row.
      if (bindingSource.Current == null) {
        return;
      }
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          DataRow dataRow = (bindingSource.Current as DataRowView).Row;
          Station station = (Station)dataRow["This"];
          if (station != null) {
            ViewInterface.PropertiesDialogsHide(); // to remove binding error for form when already open
            // Compressor stations open CompressorDetail and every other station kind opens
            // StationDetail; both paths reload the grid the same way.
            if (station.IsCompressor()) {
              using(DetailForms.CompressorDetail dialog = DetailForms.CompressorDetail.GetInstance(station, this)) {
                if (dialog.ShowDialog() == DialogResult.OK) {
                  this.SaveGridViewState(dataGridView, bindingSource);
                  bindingSource.DataSource = Compressors(subGrid);
                  this.RestoreGridViewState(dataGridView, bindingSource);
                }
              }
            } else {
              using (DetailForms.StationDetail dialog = DetailForms.StationDetail.GetInstance(station, this)) {
                if (dialog.ShowDialog() == DialogResult.OK) {
                  this.SaveGridViewState(dataGridView, bindingSource);
                  bindingSource.DataSource = Compressors(subGrid);
                  this.RestoreGridViewState(dataGridView, bindingSource);
                }
              }
            }
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }
    
    private void dgvCompressors_Click(object sender, EventArgs e) {
      // always show the data for the first (which might possibly be only) row
      if (dgvCompressors.RowCount == 1) {
        this.dgvCompressors_SelectionChanged(sender, e);
      }
    }
    
    /// <summary>
    /// Applies the bulk panel only when its controls pass IsValid, at least one row is selected and
    /// a subgrid is current. The update, reload, redraw order makes the grid and the drawing show
    /// the new values.
    /// </summary>
    private void uxApplyCompressorBulk_Click(object sender, EventArgs e) {
      if (IsValid(pnlCompressor.Controls)) {
        if (dgvCompressors.SelectedRows.Count > 0) {
          SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
          if (subGrid != null) {
            UpdateCompressors(subGrid);
            ReloadCompressors(subGrid);
            RefreshDrawing();
          }
        }
      }
    }

    /// <summary>
    /// Writes the checked bulk fields onto every selected station between BeginEdit and EndEdit;
    /// unchecked fields keep each station's own value. A null bulk result from failed validation
    /// skips all updates, but the finally block still refreshes the view and resets the cursor.
    /// </summary>
    private void UpdateCompressors(SubGrid subgrid) {
      try {
        DataGridView dataGridView = dgvCompressors;
        Cursor = Cursors.WaitCursor;
        int updateCount = 0;
        BulkCompressor bulkCompressor = GetBulkCompressorValues(subgrid);
        if (bulkCompressor != null) {
          foreach (DataGridViewRow gridRow in dataGridView.SelectedRows) {
            DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
            Station station = (Station)dataRow["This"];
            if (station != null) {
              station.BeginEdit();
              // Each checkbox gates its own field independently. For example, checking only the
              // status sets State on every selected station and changes nothing else.
              if (chkCompressorName.Checked)
                { station.Name = bulkCompressor.Name; }
              if (chkCompressorOutletPressure.Checked)
                { station.p.Pa = bulkCompressor.P.Pa; }
              if (chkCompressorInletPressure.Checked)
                { station.pin.Pa = bulkCompressor.Pin.Pa; }
              if (chkCompressorMaxCapacity.Checked) {
                station.qmin.m3h = bulkCompressor.Qmax.m3h;
                station.Qmin_E = bulkCompressor.Qmax_E;
              }
              if (chkCompressorMinCapacity.Checked) {
                station.qmax.m3h = bulkCompressor.Qmin.m3h;
                station.Qmax_E = bulkCompressor.Qmin_E;
              }
              if (chkCompressorStatus.Checked) {
                station.State = bulkCompressor.State;
              }
              if (chkCompressorPressureProfile.Checked) {
                station.PressureProfile = bulkCompressor.PressureProfile;
              }
              // updateCount counts only non-null stations, so the bulk undo entry reflects the
              // stations actually edited; a single edit gets no bulk entry.
              station.EndEdit();
              ++updateCount;
            }
          }
          if (updateCount > 1) {
            UndoRedo.Instance.InsertInUndoRedoForBulk(updateCount);
          }
        }
      } finally {
        ViewInterface.RefreshViewinterface(true);
        Cursor = Cursors.Default;
      }
    }
    
    /// <summary>
    /// Reads the checked panel fields into a BulkCompressor. Inlet pressure and both capacities are
    /// first parsed into a CompressorValidator, with 0 for unchecked fields, and checked against
    /// rule set "Group1". On failure a message box is shown and null is returned.
    /// </summary>
    private BulkCompressor GetBulkCompressorValues(SubGrid subGrid) {
      // Both converters use the subgrid gas heating value Hi, one from kW to m3/h and one back, so
      // the flow and energy forms of a capacity are derived from each other.
      ConversionLibrary.Energy.Converters.IEnergyConverter hj2m3hConverter = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, subGrid.selectedGas.Hi);
      ConversionLibrary.Energy.Converters.IEnergyConverter m3h2hjConverter = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, subGrid.selectedGas.Hi);
      
      CompressorValidator cv = new CompressorValidator();
      
      // take the inputvalues from the formfields
      cv.InletPressure = chkCompressorInletPressure.Checked ? System.Convert.ToDouble(CompressorInletPressureField.Text) : 0;
      cv.MaximumCapacity = chkCompressorMaxCapacity.Checked ? System.Convert.ToDouble(CompressorMaxCapacityField.Text) : 0;
      cv.MinimumCapacity = chkCompressorMinCapacity.Checked ? System.Convert.ToDouble(CompressorMinCapacityField.Text) : 0;
      ValidationResults vr = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<CompressorValidator>(cv, "Group1");
      
      if (vr.IsValid) {
        BulkCompressor bulk = new BulkCompressor();
        
        if (chkCompressorName.Checked) { bulk.Name = CompressorNameField.Text; }
        // Outlet pressure is parsed directly and is not part of the validator; all pressures are
        // read in the user's pressure unit.
        if (chkCompressorOutletPressure.Checked) { bulk.P.SetValueInUnit(Convert.ToDouble(CompressorOutletPressureField.Text), viewOptions.PressureUnits); }
        if (chkCompressorInletPressure.Checked) { bulk.Pin.SetValueInUnit(cv.InletPressure, viewOptions.PressureUnits); }
        if (chkCompressorMaxCapacity.Checked) {
          if (Properties.Settings.Default.UseEnergy) {
            // The entered capacity is negated before storing: typing 500 in energy mode gives
            // Qmax_E = -500, and Qmax.m3h becomes -500 kW converted to m3/h. In flow mode the
            // negated value is set in the chosen flow unit and the kW value is derived from its
            // m3/h figure.
            bulk.Qmax_E = cv.MaximumCapacity * -1;
            bulk.Qmax.m3h = hj2m3hConverter.Convert(bulk.Qmax_E);
          } else {
            bulk.Qmax.SetValueInUnit(cv.MaximumCapacity * -1, viewOptions.FlowUnits);
            bulk.Qmax_E = m3h2hjConverter.Convert(bulk.Qmax.m3h);
          }
        }
        if (chkCompressorMinCapacity.Checked) {
          if (Properties.Settings.Default.UseEnergy) {
            bulk.Qmin_E = cv.MinimumCapacity * -1;
            bulk.Qmin.m3h = hj2m3hConverter.Convert(bulk.Qmin_E);
          } else {
            bulk.Qmin.SetValueInUnit(cv.MinimumCapacity * -1, viewOptions.FlowUnits);
            bulk.Qmin_E = m3h2hjConverter.Convert(bulk.Qmin.m3h);
          }
        }
        // Profile and state are the selected combo box items cast to their types.
        if (chkCompressorPressureProfile.Checked) { 
          bulk.PressureProfile = (Profile)CompressorPressureProfileField.SelectedItem; 
        }
        if (chkCompressorStatus.Checked) {
          bulk.State = (Station.eStationState)CompressorStatusField.SelectedItem;
        }
        return bulk;
      } else {
        MessageBox.Show("Ingevulde waarden zijn niet geldig voor een compressor.");
        return null;
      }
    }
    
    /// <summary>
    /// Shared CheckedChanged handler for the compressor panel checkboxes; hands the panel and the
    /// changed checkbox to SetPanelCheckedItem.
    /// </summary>
    private void CompressorItem_CheckChanged(object sender, EventArgs e)
    {
      SetPanelCheckedItem(pnlCompressor, sender as CheckBox);
    }
    #region Consumers
    /// <summary>
    /// Adds the consumer grid columns. As for compressors, the demand column binds to Q_E in kW or
    /// to q in the flow unit depending on UseEnergy, while calculated demand is shown in both
    /// forms.
    /// </summary>
    private void SetConsumerColumns() {
      DataGridViewColumn gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "code";
      gridCol.HeaderText = "Id";
      gridCol.ValueType = typeof(String);
      dgvConsumers.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "name";
      gridCol.HeaderText = Messages.ConsumerGridView11;
      gridCol.ValueType = typeof(String);
      dgvConsumers.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "definitionName";
      gridCol.HeaderText = Messages.ConsumerGridView12;
      gridCol.ValueType = typeof(String);
      dgvConsumers.Columns.Add(gridCol);

      if (Properties.Settings.Default.UseEnergy) {
        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "Q_E";
        gridCol.HeaderText = String.Format(Messages.ConsumerGridView01, "kW");
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvConsumers.Columns.Add(gridCol);
      } else {
        gridCol = new DataGridViewTextBoxColumn();
        gridCol.DataPropertyName = "q";
        gridCol.HeaderText = String.Format(Messages.ConsumerGridView01, Flow.UnitString(viewOptions.FlowUnits));
        gridCol.ValueType = typeof(Double);
        gridCol.DefaultCellStyle = decimalStyle;
        dgvConsumers.Columns.Add(gridCol);
      }

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "Qcalc";
      gridCol.HeaderText = String.Format(Messages.ConsumerGridView16, Flow.UnitString(viewOptions.FlowUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvConsumers.Columns.Add(gridCol);
      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "Qcalc_E";
      gridCol.HeaderText = String.Format(Messages.ConsumerGridView19, "kW");
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvConsumers.Columns.Add(gridCol);
      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "p";
      gridCol.HeaderText = String.Format(Messages.ConsumerGridView15, Pressure.UnitString(viewOptions.PressureUnits));
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = decimalStyle;
      dgvConsumers.Columns.Add(gridCol);

      // Coordinates use a fixed format with group separators and three decimals, so 1234.5 shows
      // as 1,234.500 in a culture that groups with commas.
      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "X";
      gridCol.HeaderText = Messages.ConsumerGridView13;
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = new DataGridViewCellStyle { Format = "#,0.000" };
      dgvConsumers.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "Y";
      gridCol.HeaderText = Messages.ConsumerGridView14;
      gridCol.ValueType = typeof(Double);
      gridCol.DefaultCellStyle = new DataGridViewCellStyle { Format = "#,0.000" };
      dgvConsumers.Columns.Add(gridCol);

      gridCol = new DataGridViewTextBoxColumn();
      gridCol.DataPropertyName = "NearestFeed";
      // Only this column gets a Name, equal to its property name, so it can be looked up by name
      // in Columns.
      gridCol.Name = gridCol.DataPropertyName;
      gridCol.HeaderText = Messages.ProfileConsumerGridView20;
      gridCol.ValueType = typeof(String);
      dgvConsumers.Columns.Add(gridCol);

      // The bulk demand checkbox label uses the same unit as the demand column, matching how
      // GetBulkConsumerValues reads the field.
      if (Properties.Settings.Default.UseEnergy) {
        chkConsumerQ.Text = String.Format(Messages.ConsumerGridView01, "kW");
      } else {
        chkConsumerQ.Text = String.Format(Messages.ConsumerGridView01, Flow.UnitString(viewOptions.FlowUnits));
      }
    }
    
    /// <summary>
    /// Follows the compressor deletion pattern. Each selected consumer is recorded for undo and
    /// then removed from subGrid.Consumers, with one bulk entry when more than one was removed. A
    /// bounds reset and a full table rebuild, positioned on the first row, follow.
    /// </summary>
    private void btnDeleteConsumer_Click(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;

        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          if (dgvConsumers.SelectedRows.Count > 0) {
            int deleteCount = 0;

            foreach (DataGridViewRow gridRow in dgvConsumers.SelectedRows) {

              DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
              Consumer consumer = (Consumer)dataRow["This"];
              UndoRedo.Instance.InsertInUndoRedoForDelete(consumer);
              subGrid.Consumers.Remove(consumer);
	            ++deleteCount;
            }
            if (deleteCount > 1) {
              UndoRedo.Instance.InsertInUndoRedoForBulk(deleteCount);
            }
            subGrid.ResetBounds();
            nodeConsumerBindingSource.DataSource = Consumers(subGrid);
            nodeConsumerBindingSource.Position = 0;
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Zooms to the consumer in the current row only; other selected rows are ignored.
    /// </summary>
    private void btnLocateConsumer_Click(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          if (nodeConsumerBindingSource.Current != null) {
            DataRow dataRow = (nodeConsumerBindingSource.Current as DataRowView).Row;
            IreneObject item = (Consumer)dataRow["This"];
            ZoomToSelected(item);
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Mirrors the compressor selection handler: clears the totals label, sums ConsumerTotals over
    /// non-null consumers using the gas Hi and the UseEnergy flag, and hands the selection to the
    /// view for painting.
    /// </summary>
    private void dgvConsumers_SelectionChanged(object sender, EventArgs e) {
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        lblConsumerTotals.Text = string.Empty;
        if (subGrid != null) {
          if (dgvConsumers.SelectedRows.Count > 0) {

            ConsumerTotals totals = new ConsumerTotals(subGrid.selectedGas.Hi, Properties.Settings.Default.UseEnergy);

            List<IreneObject> selectedItems = new List<IreneObject>(dgvConsumers.SelectedRows.Count);
            foreach (DataGridViewRow gridRow in dgvConsumers.SelectedRows) {
              DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
              Consumer consumer = (Consumer)dataRow["This"];
              if (consumer != null) {
                selectedItems.Add(consumer);
                totals.AddTotals(consumer);
              }
            }

            lblConsumerTotals.Text = totals.ToString();
            ViewInterface.SelectedItems = selectedItems;
            ViewInterface.PaintSelectionsAndMarkings();
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Opens the ConsumerDetail dialog modally for the current row and, on OK, rebuilds the table
    /// between saving and restoring the grid state.
    /// </summary>
    private void dgvConsumers_DoubleClick(object sender, EventArgs e) {
      BindingSource bindingSource = nodeConsumerBindingSource;
      DataGridView dataGridView = dgvConsumers;
      if (nodeConsumerBindingSource.Current == null) {
        return;
      }
      try {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null) {
          DataRow dataRow = (bindingSource.Current as DataRowView).Row;
          Consumer consumer = (Consumer)dataRow["This"];
          if (consumer != null) {
            ViewInterface.PropertiesDialogsHide(); // to remove binding error for form when already open
            using(DetailForms.ConsumerDetail dialog = DetailForms.ConsumerDetail.GetInstance(consumer, this)) {
              if ( dialog.ShowDialog() == DialogResult.OK ) {
                this.SaveGridViewState(dataGridView, bindingSource);
                bindingSource.DataSource = Consumers(subGrid);
                this.RestoreGridViewState(dataGridView, bindingSource);
              }
            }
          }
        }
      } finally {
        Cursor = Cursors.Default;
      }
    }
    /// <summary>
    /// Copies the checked bulk fields onto each selected consumer between BeginEdit and EndEdit,
    /// and adds one bulk undo entry when more than one consumer changed. GetBulkConsumerValues
    /// never returns null, so the only gate is the panel check. A number that fails to parse throws
    /// before any consumer changes, while the finally block still refreshes the view and resets the
    /// cursor.
    /// </summary>
    private void UpdateConsumers(SubGrid subgrid)
    {
      try {
        DataGridView dataGridView = dgvConsumers;
        Cursor = Cursors.WaitCursor;
        int updateCount = 0;
        BulkConsumer bulk = GetBulkConsumerValues(subgrid);
        foreach (DataGridViewRow gridRow in dataGridView.SelectedRows) {
          DataRow dataRow = (gridRow.DataBoundItem as DataRowView).Row;
          Consumer consumer = (Consumer)dataRow["This"];
          if (consumer != null) {
            consumer.BeginEdit();
            if (chkConsumerName.Checked)
            { consumer.Name = bulk.Name; }
            // Flow and kW values are set together so both forms of the demand come from the same
            // entered figure.
            if (chkConsumerQ.Checked) {
              consumer.q.m3h = bulk.Q.m3h;
              consumer.Q_E = bulk.Q_E;
            }
            if (chkConsumerDefinition.Checked)
            { consumer.largeCustomerDefinition = bulk.LCDef; }
            consumer.EndEdit();
            ++updateCount;
          }
        }
        if (updateCount > 1) {
          UndoRedo.Instance.InsertInUndoRedoForBulk(updateCount);
        }
      } finally {
        ViewInterface.RefreshViewinterface(true);
        Cursor = Cursors.Default;
      }
    }
    
    /// <summary>
    /// Unlike the compressor version, values are taken without a validator and are not negated. The
    /// demand is read in kW or in the flow unit according to UseEnergy, and the other form is
    /// derived with the gas heating value Hi. For example, with UseEnergy on, typing 100 stores Q_E
    /// = 100 and Q.m3h as 100 kW converted to m3/h.
    /// </summary>
    private BulkConsumer GetBulkConsumerValues(SubGrid subGrid) {
      ConversionLibrary.Energy.Converters.IEnergyConverter hj2m3hConverter = EnergyConverterFactory.CreateConvertor(EnergyScale.kW, EnergyScale.m3h, subGrid.selectedGas.Hi);
      ConversionLibrary.Energy.Converters.IEnergyConverter m3h2hjConverter = EnergyConverterFactory.CreateConvertor(EnergyScale.m3h, EnergyScale.kW, subGrid.selectedGas.Hi);
      BulkConsumer bulk = new BulkConsumer();
      if (chkConsumerName.Checked) { bulk.Name = edtConsumerName.Text; }
      if (chkConsumerQ.Checked) {
        if (Properties.Settings.Default.UseEnergy) {
          bulk.Q_E = Convert.ToDouble(edtConsumerQ.Text);
          bulk.Q.m3h = hj2m3hConverter.Convert(bulk.Q_E);
        } else {
          bulk.Q.SetValueInUnit(Convert.ToDouble(edtConsumerQ.Text), viewOptions.FlowUnits);
          bulk.Q_E = m3h2hjConverter.Convert(bulk.Q.m3h);
        }
      }
      // The large-customer definition is the combo box's selected item cast to
      // LargeCustomerDefinition.
      if (chkConsumerDefinition.Checked) { bulk.LCDef = (LargeCustomerDefinition)cbxConsumerDefinition.SelectedItem; }
      return bulk;
    }
    
    /// <summary>
    /// Runs the same save, rebuild, restore sequence as ReloadCompressors, for the consumer grid.
    /// </summary>
    private void ReloadConsumers(SubGrid subgrid) {
      BindingSource bindingSource = nodeConsumerBindingSource;
      DataGridView dataGridView = dgvConsumers;
      this.SaveGridViewState(dataGridView, bindingSource);
      bindingSource.DataSource = Consumers(subgrid);
      this.RestoreGridViewState(dataGridView, bindingSource);
    }
    
    /// <summary>
    /// Fence filtering is requested only when the poly fence is enabled and the fence has at least
    /// three points; the subgrid's consumer collection goes to the table builder, which applies the
    /// filter.
    /// </summary>
    private DataTable Consumers(SubGrid subgrid) {
      return IreneDataTables.TableConsumers(_usePolyFence && ViewInterface.Fence.Count > 2, _insideSelection, subgrid.Consumers);
    }
    
    /// <summary>
    /// Uses the same gate as the compressor bulk apply: panel controls valid, at least one row
    /// selected and a current subgrid. It then updates, reloads and redraws in that order.
    /// </summary>
    private void btnApplyBulkConsumer_Click(object sender, EventArgs e) {
      if (IsValid(pnlConsumer.Controls)) {
        if (dgvConsumers.SelectedRows.Count > 0) {
          SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
          if (subGrid != null) {
            UpdateConsumers(subGrid);
            ReloadConsumers(subGrid);
            RefreshDrawing();
          }
        }
      }
    }
    
    /// <summary>
    /// Shared CheckedChanged handler for the consumer panel checkboxes, passing pnlConsumer and the
    /// changed checkbox.
    /// </summary>
    private void ConsumerItem_CheckedChanged(object sender, EventArgs e)
    {
      SetPanelCheckedItem(pnlConsumer, sender as CheckBox);
    }

    /// <summary>
    /// Sets a lower bound of 0 for the consumer demand field, with errors reported through
    /// epPipeline.
    /// </summary>
    void edtConsumerQ_Validating(object sender, CancelEventArgs e)
    {
      edtConsumerQ.MinNumberValidation(sender, e, epPipeline, 0d);
    }
    
    /// <summary>
    /// Acts only when Control is the sole modifier, so Ctrl+Shift+C or Ctrl+Alt+V do nothing here.
    /// Ctrl+C copies the grid and Ctrl+V pastes consumers from the clipboard.
    /// </summary>
    private void dgvConsumers_KeyUp(object sender, KeyEventArgs e) {
      if (e.Modifiers == Keys.Control) {
        if (e.KeyCode == Keys.C) {
          //pressing Ctrl+C , doing copy operation
          CopyToClipBoard(dgvConsumers);
        } else if (e.KeyCode == Keys.V) {
          //pressing Ctrl+V , doing paste operation
          PasteConsumersFromClipboard();
        }
      }
    }
    #endregion


  }
}
