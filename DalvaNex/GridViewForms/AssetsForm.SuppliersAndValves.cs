/*
 * Serves the station, supplier and valve tabs of the assets form. Stations can be copied to the
 * clipboard as tab-separated text and pasted back to create or update stations. Supplier and valve
 * grids get their columns built here, plus handlers for delete, locate, selection, double-click
 * and bulk edit. Each handler reads the current SubGrid from subGridsBindingSource, takes the
 * domain object from the "This" column of the DataRow behind each grid row, changes the SubGrid,
 * then rebinds the grid to a freshly built DataTable. Bulk supplier edits run GetBulkSupplierValue
 * first, which validates the typed values and converts between energy and flow with the selected
 * gas's Hi, and UpdateSuppliers then copies only the checked fields onto every selected supplier.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DalvaNex.DetailForms;
using DalvaNex.GeoObjects;
using DalvaNex.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace DalvaNex.GridViewForms
{
  public partial class AssetsForm : Form
  {
    #region Station methods

    /// <summary>
    /// Writes one header line of visible column titles, then one line per selected row, with tabs
    /// between cells and a newline after each row; with no selected rows the clipboard is left
    /// untouched.
    /// </summary>
    private void CopyStationsToClipboard()
    {
      if (dgvStations.SelectedRows.Count > 0)
      {
        //copy headers of visible columns first
        StringBuilder sb = new StringBuilder();
        // Indexes of invisible columns, collected while writing headers so the row loop can skip
        // exactly the same cells; each visible header, the last one included, gets a trailing tab.
        var hidden = new List<int>();
        for (int i = 0; i < dgvStations.Columns.Count; i++)
        {
          if (dgvStations.Columns[i].Visible)
          {
            sb.Append(dgvStations.Columns[i].HeaderText + "\t");
          }
          else
          {
            hidden.Add(i);
          }
        }
        sb.Append("\n");
        // The hidden-column branch skips cells whose index is in hidden, but the last cell always
        // writes the newline even when hidden. Example: four cells a, b, c, d with index 3 hidden
        // give "a\tb\tc\t\n".
        if (hidden.Count > 0)
        {
          foreach (DataGridViewRow viewRow in dgvStations.SelectedRows)
          {
            // Each grid row is bound to a DataRowView; the "This" column of its DataRow holds the
            // Station object itself.
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            Station station = (Station)row["This"];
            for (int i = 0; i < viewRow.Cells.Count; i++)
            {
              if (i == (viewRow.Cells.Count - 1))
              {
                if (!hidden.Contains(i))
                {
                  sb.Append(viewRow.Cells[i].Value);
                }
                sb.Append("\n");
              }
              else
              {
                if (!hidden.Contains(i)) sb.Append((viewRow.Cells[i].Value) + "\t");
              }
            }
          }
        }
        else
        {
          // With every column visible, each cell is written and the last cell of a row ends with a
          // newline instead of a tab.
          foreach (DataGridViewRow viewRow in dgvStations.SelectedRows)
          {
            //copy rows
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            Station station = (Station)row["This"];
            for (int i = 0; i < viewRow.Cells.Count; i++)
            {
              if (i == (viewRow.Cells.Count - 1))
              {
                sb.Append((viewRow.Cells[i].Value) + "\n");
              }
              else
              {
                sb.Append((viewRow.Cells[i].Value) + "\t");
              }
            }
          }
        }
        // The builder always holds at least the header newline, so SetText is never handed an
        // empty string, which it would reject.
        Clipboard.SetText(sb.ToString());
      }
    }

    /// <summary>
    /// Reads clipboard text, splits it into lines on '\n', and handles only lines with exactly 15
    /// tab-separated fields; others are skipped silently. A copied header of 15 visible columns
    /// ends with a tab and so splits into 16 fields, and the empty text after the final newline is
    /// one field, so neither is imported.
    /// </summary>
    private void PasteStationsFromClipboard()
    {
      if (!Clipboard.ContainsText()) return;

      var textLines = Clipboard.GetText(TextDataFormat.Text).Split('\n');

      SubGrid subgrid = (SubGrid)subGridsBindingSource.Current;
      // Converters in both directions between kW and m3/h for the current subgrid's gas Hi, so
      // whichever of energy or flow is entered, the other is derived from it.
      ConversionLibrary.Energy.Converters.IEnergyConverter eEnergyFlow = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.kW, ConversionLibrary.Energy.EnergyScale.m3h, subgrid.selectedGas.Hi);
      ConversionLibrary.Energy.Converters.IEnergyConverter eFlowEnergy = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.m3h, ConversionLibrary.Energy.EnergyScale.kW, subgrid.selectedGas.Hi);

      int added = 0;
      int updated = 0;
      foreach (var line in textLines)
      {
        // Field order: 0 code, 1 name, 2 state, 3 qmax, 4 qmin, 5 calculated capacity, 6
        // calculated pin, 7 p, 8 pin, 9 Vp_refProc, 10 regulator name, 11 limited text, 12 feed
        // count, 13 and 14 the coordinates read in the display coordinate system.
        var sc = line.Split('\t');
        int fields = sc.Length;
        if (fields == 15)
        {
          // Any FormatException from a field, including an unknown limited text, ends this line
          // and shows it to the user; OK goes on with the next line, Cancel stops the loop. Lines
          // handled before keep their changes either way.
          try
          {
            //Location, uid, timestamp are not part of editable fields
            var loc = new GeoObjects.GeoPointD(Convert.ToDouble(sc[13]), Convert.ToDouble(sc[14]), Conversion.DisplayCoordinateSystem);

            // Position is the match key: a station whose Position.P equals the pasted point is
            // updated in place; otherwise a new Station is filled in.
            Station station = subgrid.Stations.Find(stat => stat.Position.P == loc.P);
            bool isNew = station == null;
            if (isNew)
            {
              station = new Station();
            }
            else
            {
              updated++;
            }
            station.Code = sc[0];
            station.Name = sc[1];
            // Any state text other than the localized open text, an empty one included, becomes
            // closed.
            station.State = (sc[2] == Messages.eStationState_open) ? Station.eStationState.open : Station.eStationState.closed;
            // With energy mode on, columns 3 and 4 are read as kW and flow is derived; otherwise
            // they are read in the view's flow unit and energy is derived from the m3/h value.
            if (Settings.Default.UseEnergy)
            {
              station.Qmax_E = Convert.ToDouble(sc[3]);
              station.Qmin_E = Convert.ToDouble(sc[4]);
              station.qmax.m3h = eEnergyFlow.Convert(station.Qmax_E);
              station.qmin.m3h = eEnergyFlow.Convert(station.Qmin_E);
            }
            else
            {
              station.qmax.SetValueInUnit(Convert.ToDouble(sc[3]), viewOptions.FlowUnits);
              station.qmin.SetValueInUnit(Convert.ToDouble(sc[4]), viewOptions.FlowUnits);
              station.Qmax_E = eFlowEnergy.Convert(station.qmax.m3h);
              station.Qmin_E = eFlowEnergy.Convert(station.qmin.m3h);
            }
            // These values are read in the view's current flow and pressure units, so a paste is
            // only consistent when those units match the ones used when the text was copied.
            station.calculatedCapacity.SetValueInUnit(Convert.ToDouble(sc[5]), viewOptions.FlowUnits);
            station.calculatedPin.SetValueInUnit(Convert.ToDouble(sc[6]), viewOptions.PressureUnits);
            station.p.SetValueInUnit(Convert.ToDouble(sc[7]), viewOptions.PressureUnits);
            station.pin.SetValueInUnit(Convert.ToDouble(sc[8]), viewOptions.PressureUnits);
            station.Vp_refProc = Convert.ToDouble(sc[9]);
            // The regulator is looked up by exact name; with no match Find returns null and the
            // station gets no regulator.
            station.regulator = subgrid.regulators.Find(reg => reg.name == sc[10]);
            // GetLimitedFromText throws FormatException for unknown text, so the catch below
            // handles it like a bad number.
            station.Limited = GetLimitedFromText(sc[11]);
            station.FeedCount = Convert.ToDouble(sc[12]);
            station.OriginalPosition = loc;
            if (isNew)
            {
              // A new station is added to the subgrid only after every field has been parsed, so a
              // line that fails never adds a half-filled station.
              subgrid.Add(station, false);
              added++;
            }
          }
          catch (FormatException)
          {
            //input wasn't valid, ask whether to continue
            if (MessageBox.Show(string.Format(Messages.StationGridView17, line), Messages.MessageboxCaptionWarning, MessageBoxButtons.OKCancel) == DialogResult.Cancel) break;
          }
        }
      }
      // Counts are reported and the station grid reloaded whether the loop finished or was
      // cancelled.
      MessageBox.Show(string.Format(Messages.StationGridview16, added, updated));
      ReloadStations(subgrid);
    }

    /// <summary>
    /// Maps the localized limited texts to the enum by exact, case-sensitive comparison; any other
    /// text, including null, throws FormatException for the paste loop to catch.
    /// </summary>
    private Station.eStationLimited GetLimitedFromText(string limited)
    {
      if (limited == Messages.Station2)
        return Station.eStationLimited.open;
      if (limited == Messages.Station3)
        return Station.eStationLimited.closed;
      if (limited == Messages.Station7)
        return Station.eStationLimited.limitedMax;
      if (limited == Messages.Station6)
        return Station.eStationLimited.limitedMin;

      throw new FormatException("GetLimitedFromText failed");
    }

    #endregion

    #region Supplier

    /// <summary>
    /// Appends supplier grid columns bound by DataPropertyName to the columns of the table built in
    /// Suppliers. In energy mode, annual and peak supply show SYC_E and Peak_E in kWh/y and kW;
    /// otherwise syc and peakConsumption are shown. Because each call appends, running it twice
    /// would duplicate the columns.
    /// </summary>
    private void SetSupplierColumns()
    {
      DataGridViewColumn col = new DataGridViewTextBoxColumn();

      col.DataPropertyName = "eanAsText";
      col.HeaderText = Messages.ProfileConsumerGridView11;
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "name";
      col.HeaderText = "Naam";
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "ProfileName";
      col.HeaderText = Messages.ProfileConsumerGridView12;
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      if (Settings.Default.UseEnergy)
      {
        col = new DataGridViewTextBoxColumn();
        col.DataPropertyName = "SYC_E";
        // Energy columns also get a Name equal to their property.
        col.Name = col.DataPropertyName;
        col.HeaderText = string.Format(Messages.SupplierGridView02, "kWh/y");
        col.ValueType = typeof(double);
        col.DefaultCellStyle = decimalStyle;
        dgvSuppliers.Columns.Add(col);

        col = new DataGridViewTextBoxColumn();
        col.DataPropertyName = "Peak_E";
        col.Name = col.DataPropertyName;
        col.HeaderText = string.Format(Messages.SupplierGridView03, "kW");
        col.ValueType = typeof(double);
        col.DefaultCellStyle = decimalStyle;
        dgvSuppliers.Columns.Add(col);
      }
      else
      {
        col = new DataGridViewTextBoxColumn();
        col.DataPropertyName = "syc";
        // Annual supply is always labelled in m3/y, while peak supply and Qcalc follow the view's
        // flow unit.
        col.HeaderText = string.Format(Messages.SupplierGridView02, Flow.UnitString(Flow.eFlowUnit.m3y));
        col.ValueType = typeof(double);
        col.DefaultCellStyle = decimalStyle;
        dgvSuppliers.Columns.Add(col);

        col = new DataGridViewTextBoxColumn();
        col.DataPropertyName = "peakConsumption";
        col.HeaderText = string.Format(Messages.SupplierGridView03, Flow.UnitString(viewOptions.FlowUnits));
        col.ValueType = typeof(double);
        col.DefaultCellStyle = decimalStyle;
        dgvSuppliers.Columns.Add(col);
      }

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "Qcalc";
      col.HeaderText = string.Format(Messages.SupplierGridView06, Flow.UnitString(viewOptions.FlowUnits));
      col.ValueType = typeof(double);
      col.DefaultCellStyle = decimalStyle;
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "Qcalc_E";
      col.HeaderText = string.Format(Messages.SupplierGridView07, "kW");
      col.ValueType = typeof(double);
      col.DefaultCellStyle = decimalStyle;
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "P";
      col.HeaderText = string.Format(Messages.SupplierGridView05, Pressure.UnitString(viewOptions.PressureUnits));
      col.ValueType = typeof(double);
      col.DefaultCellStyle = decimalStyle;
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "timeStamp";
      col.HeaderText = Messages.ProfileConsumerGridView13;
      col.ValueType = typeof(DateTime);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "pipelineId";
      col.HeaderText = Messages.ProfileConsumerGridView14;
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "connection";
      col.HeaderText = Messages.ProfileConsumerGridView15;
      col.ValueType = typeof(PointD);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "CdefName";
      col.HeaderText = Messages.ProfileConsumerGridView16;
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewCheckBoxColumn();
      col.DataPropertyName = "Connected";
      col.HeaderText = Messages.ProfileConsumerGridView17;
      col.ValueType = typeof(Boolean);
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "X";
      col.HeaderText = Messages.ProfileConsumerGridView18;
      col.ValueType = typeof(double);
      // X and Y show thousands separators and three decimals; for example 12345.6789 appears as
      // 12,345.679 under an English culture.
      col.DefaultCellStyle = new DataGridViewCellStyle() { Format = "#,0.000" };
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "Y";
      col.HeaderText = Messages.ProfileConsumerGridView19;
      col.ValueType = typeof(double);
      col.DefaultCellStyle = new DataGridViewCellStyle() { Format = "#,0.000" };
      dgvSuppliers.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "NearestFeed";
      col.HeaderText = Messages.ProfileConsumerGridView20;
      col.ValueType = typeof(string);
      dgvSuppliers.Columns.Add(col);

      // The bulk checkbox captions name the same units in which GetBulkSupplierValue later reads
      // the typed annual and peak values.
      if (Settings.Default.UseEnergy)
      {
        chkSupplierAnnualSupply.Text = string.Format(Messages.SupplierGridView02, "kWh/y");
        chkSupplierPeakSupply.Text = string.Format(Messages.SupplierGridView03, "kW");
      }
      else
      {
        chkSupplierAnnualSupply.Text = string.Format(Messages.SupplierGridView02, Flow.UnitString(Flow.eFlowUnit.m3y));
        chkSupplierPeakSupply.Text = string.Format(Messages.SupplierGridView03, Flow.UnitString(viewOptions.FlowUnits));
      }
    }

    /// <summary>
    /// Each selected supplier gets its own undo entry before it is removed from ProfileConsumers.
    /// When more than one was removed, a bulk entry with the count is added. Bounds are then reset
    /// and the grid is rebound to a table rebuilt from the remaining suppliers, with the first row
    /// made current.
    /// </summary>
    private void btnDeleteSupplier_Click(object sender, System.EventArgs e)
    {
      try
      {
        // The try/finally restores the normal cursor even when a step throws.
        Cursor = Cursors.WaitCursor;
        var subGrid = (SubGrid)subGridsBindingSource.Current;
        if ((subGrid != null) && (dgvSuppliers.SelectedRows.Count > 0))
        {
          int deleted = 0;
          foreach (DataGridViewRow viewRow in dgvSuppliers.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            ProfileConsumer supplier = (ProfileConsumer)row["This"];
            UndoRedo.Instance.InsertInUndoRedoForDelete(supplier);
            subGrid.ProfileConsumers.Remove(supplier);
            deleted++;
          }
          if (deleted > 1)
          {
            UndoRedo.Instance.InsertInUndoRedoForBulk(deleted);
          }
          subGrid.ResetBounds();
          supplierBindingSource.DataSource = Suppliers(subGrid);
          supplierBindingSource.Position = 0;
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Zooms the map to the current row of the binding source, not to every selected row.
    /// </summary>
    private void btnLocateSupplier_Click(object sender, System.EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if ((subGrid != null) && (supplierBindingSource.Current != null))
        {
          DataRow row = (supplierBindingSource.Current as DataRowView).Row;
          IreneObject iraObject = (ProfileConsumer)row["This"];
          ZoomToSelected(iraObject);
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Sums the selected suppliers into SupplierTotals, built with the gas Hi and the energy
    /// setting, and shows the sum in the label. The same suppliers become the map selection, which
    /// is then repainted. The label is cleared first, so an empty selection shows no totals.
    /// </summary>
    private void dgvSupplier_SelectionChanged(Object sender, System.EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        lblSupplierTotals.Text = string.Empty;
        if ((subGrid != null) && (dgvSuppliers.SelectedRows.Count > 0))
        {
          // Rows whose "This" value is null add nothing to either the totals or the map selection.
          var totals = new SupplierTotals(subGrid.selectedGas.Hi, Settings.Default.UseEnergy);
          var iraObjects = new List<IreneObject>(dgvSuppliers.SelectedRows.Count);

          foreach (DataGridViewRow viewRow in dgvSuppliers.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            ProfileConsumer supplier = (ProfileConsumer)row["This"];
            if (supplier != null)
            {
              //collect selectedsuppliers so they can be positioned in middle of screen.
              iraObjects.Add(supplier);
              totals.AddTotals(supplier);
            }
          }
          lblSupplierTotals.Text = totals.ToString();
          ViewInterface.SelectedItems = iraObjects;
          ViewInterface.PaintSelectionsAndMarkings();
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Opens SupplierDetail for the current row after hiding any open property dialogs. Only on OK
    /// is the grid state saved, the table rebuilt and the state restored, so the view keeps its
    /// place; Cancel leaves the grid as it was.
    /// </summary>
    private void dgvSupplier_DoubleClick(Object sender, System.EventArgs e)
    {
      BindingSource bindingSource = supplierBindingSource;
      DataGridView dgv = dgvSuppliers;
      if (bindingSource.Current == null) return;

      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null)
        {
          DataRow row = (bindingSource.Current as DataRowView).Row;
          ProfileConsumer supplier = (ProfileConsumer)row["This"];
          if (supplier != null)
          {
            ViewInterface.PropertiesDialogsHide();

            using (SupplierDetail detailDialog = SupplierDetail.GetInstance(supplier, this))
            {
              if (detailDialog.ShowDialog() == DialogResult.OK)
              {
                SaveGridViewState(dgv, bindingSource);
                bindingSource.DataSource = Suppliers(subGrid);
                RestoreGridViewState(dgv, bindingSource);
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
    /// Rebuilds the supplier table while saving and restoring the grid state around the rebind.
    /// </summary>
    private void ReloadSuppliers(SubGrid subgrid)
    {
      BindingSource bindingSource = supplierBindingSource;
      DataGridView dgv = dgvSuppliers;
      SaveGridViewState(dgv, bindingSource);
      bindingSource.DataSource = Suppliers(subgrid);
      RestoreGridViewState(dgv, bindingSource);
    }

    /// <summary>
    /// Builds the table from the subgrid's ProfileConsumers for which IsSupplier is true; fence
    /// filtering is requested only when _usePolyFence is set and the view's fence is valid, and
    /// _insideSelection is passed along with it.
    /// </summary>
    private DataTable Suppliers(SubGrid subgrid)
    {
      return IreneDataTables.TableSuppliers(_usePolyFence && ViewInterface.FenceValid,
        _insideSelection, subgrid.ProfileConsumers.Where(pc => pc.IsSupplier()));
    }

    /// <summary>
    /// Applies the bulk panel to the selected suppliers, then rebuilds the grid and redraws, but
    /// only when the panel's controls validate and at least one row is selected.
    /// </summary>
    private void uxApplySupplierBulk_Click(object sender, EventArgs e)
    {
      //no validation possible when suppliers was empty
      if (IsValid(pnlSupplier.Controls) && (dgvSuppliers.SelectedRows.Count > 0))
      {
        var subgrid = (SubGrid)subGridsBindingSource.Current;
        if (subgrid != null)
        {
          UpdateSuppliers(subgrid);
          ReloadSuppliers(subgrid);
          RefreshDrawing();
        }
      }
    }

    /// <summary>
    /// GetBulkSupplierValue returns null when validation fails, after showing its message, and then
    /// no supplier changes. Otherwise each selected supplier gets only the checked fields, set
    /// between BeginEdit and EndEdit. A bulk undo entry is added when more than one was updated,
    /// and the view is refreshed in every case.
    /// </summary>
    private void UpdateSuppliers(SubGrid subgrid)
    {
      try
      {
        var supplierView = dgvSuppliers;
        Cursor = Cursors.WaitCursor;

        int updated = 0;

        BulkSupplier bulkValue = GetBulkSupplierValue(subgrid);

        if (bulkValue != null)
        {
          foreach (DataGridViewRow viewRow in supplierView.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            ProfileConsumer supplier = (ProfileConsumer)row["This"];
            if (supplier != null)
            {
              supplier.BeginEdit();
              if (chkSupplierConsumerDef.Checked)
              {
                supplier.Cdef = bulkValue.LCDef;
              }

              if (chkSupplierPeakSupply.Checked)
              {
                // Flow and energy figures are both assigned, so the two forms of peak supply stay
                // in step on the supplier.
                supplier.PeakConsumption.m3h = bulkValue.PeakConsumption.m3h;
                supplier.Peak_E = bulkValue.PeakConsumption_E;
              }

              if (chkSupplierProfileDef.Checked)
              {
                supplier.Profile = bulkValue.Profile;
              }

              if (chkSupplierAnnualSupply.Checked)
              {
                // Annual supply is likewise copied as both the m3h value and its energy figure.
                supplier.syc.m3h = bulkValue.SYC.m3h;
                supplier.SYC_E = bulkValue.SYC_E;
              }

              if (chkSupplierTimestamp.Checked)
              {
                supplier.timeStamp = bulkValue.TimeStamp;
              }

              if (chkSupplierConnectionState.Checked)
              {
                supplier.state = bulkValue.State;
              }

              if (chkSupplierMaxPressure.Checked)
              {
                supplier.Pmax.Pa = bulkValue.Pmax.Pa;
              }

              if (chkSupplierPressureProfile.Checked)
              {
                supplier.PressureProfile = bulkValue.PressureProfile;
              }

              supplier.EndEdit();
              updated++;
            }
          }
          if (updated > 1)
          {
            UndoRedo.Instance.InsertInUndoRedoForBulk(updated);
          }
        }
      }
      finally
      {
        ViewInterface.RefreshViewinterface(true);
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Validates the typed numbers with SupplierValidator under the "Group1" rule set, then builds
    /// a BulkSupplier holding only the checked fields. Boxes whose checkbox is clear are set to 1
    /// instead of being read from their text boxes, so only typed values that will be used are
    /// parsed and judged.
    /// </summary>
    private BulkSupplier GetBulkSupplierValue(SubGrid subGrid)
    {
      // Peak supply converts between kW and m3/h, while annual supply uses the kWh/y pair; all
      // four converters use the current subgrid's gas Hi.
      var eEnergyFlow = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.kW, ConversionLibrary.Energy.EnergyScale.m3h, subGrid.selectedGas.Hi);
      var eFlowEnergy = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.m3h, ConversionLibrary.Energy.EnergyScale.kW, subGrid.selectedGas.Hi);
      var eEnergyVolume = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.kWhy, ConversionLibrary.Energy.EnergyScale.m3h, subGrid.selectedGas.Hi);
      var eVolumeEnergy = ConversionLibrary.Energy.EnergyConverterFactory.CreateConvertor(ConversionLibrary.Energy.EnergyScale.m3h, ConversionLibrary.Energy.EnergyScale.kWhy, subGrid.selectedGas.Hi);

      SupplierValidator sv = new SupplierValidator();
      sv.AnnualSupply = chkSupplierAnnualSupply.Checked ? Convert.ToDouble(SupplierAnnualSupplyField.Text) : 1;
      sv.PeakSupply = chkSupplierPeakSupply.Checked ? Convert.ToDouble(SupplierPeakSupplyField.Text) : 1;
      sv.MaxPressure = chkSupplierMaxPressure.Checked ? Convert.ToDouble(SupplierMaxPressureField.Text) : 1;

      ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate(sv, "Group1");
      if (results.IsValid)
      {
        BulkSupplier bulkSupplier = new BulkSupplier();

        //assign what is necessary
        if (chkSupplierConsumerDef.Checked)
          bulkSupplier.LCDef = (LargeCustomerDefinition)SupplierConsumerDefinitionField.SelectedItem;

        if (chkSupplierPeakSupply.Checked)
        {
          if (Settings.Default.UseEnergy)
          {
            // The typed peak is negated before storing; entering 500 gives PeakConsumption_E of
            // -500 and a negative m3/h flow derived from it.
            bulkSupplier.PeakConsumption_E = Convert.ToDouble(SupplierPeakSupplyField.Text) * -1;
            bulkSupplier.PeakConsumption.m3h = eEnergyFlow.Convert(bulkSupplier.PeakConsumption_E);
          }
          else
          {
            // In flow mode the typed peak is read in the view's flow unit, negated, and the energy
            // figure is derived from the resulting m3/h.
            bulkSupplier.PeakConsumption.SetValueInUnit(Convert.ToDouble(SupplierPeakSupplyField.Text) * -1, viewOptions.FlowUnits);
            bulkSupplier.PeakConsumption_E = eFlowEnergy.Convert(bulkSupplier.PeakConsumption.m3h);
          }
        }

        if (chkSupplierProfileDef.Checked)
          bulkSupplier.Profile = (DebietProfile)SupplierProfileField.SelectedItem;

        if (chkSupplierAnnualSupply.Checked)
        {
          if (Settings.Default.UseEnergy)
          {
            // Annual supply goes through the kWh/y converters, not the kW/flow pair used for
            // peak supply. The value is negated the same way as peak supply.
            bulkSupplier.SYC_E = Convert.ToDouble(SupplierAnnualSupplyField.Text) * -1;
            bulkSupplier.SYC.m3h = eEnergyVolume.Convert(bulkSupplier.SYC_E);
          }
          else
          {
            // In flow mode annual supply is read in m3/y whatever the view's flow unit is,
            // matching the column header and checkbox caption, and is negated the same way.
            bulkSupplier.SYC.SetValueInUnit(Convert.ToDouble(SupplierAnnualSupplyField.Text) * -1, Flow.eFlowUnit.m3y);
            bulkSupplier.SYC_E = eVolumeEnergy.Convert(bulkSupplier.SYC.m3h);
          }
        }

        if (chkSupplierTimestamp.Checked)
          bulkSupplier.TimeStamp = SupplierTimestampField.Value;

        if (chkSupplierConnectionState.Checked)
          bulkSupplier.State = (ProfileConsumer.eConnectionState)SupplierConnectionStateField.SelectedItem;

        if (chkSupplierMaxPressure.Checked)
          bulkSupplier.Pmax.SetValueInUnit(Convert.ToDouble(SupplierMaxPressureField.Text), viewOptions.PressureUnits);

        if (chkSupplierPressureProfile.Checked)
          bulkSupplier.PressureProfile = (DrukProfile)SupplierPressureProfileField.SelectedItem;

        return bulkSupplier;
      }
      else
      {
        // The caller receives null after this message and treats it as "change nothing".
        MessageBox.Show("Ingevulde waarden zijn niet geldig voor een invoeder.");
      }
      return null;
    }

    private void SupplierItem_CheckedChanged(object sender, System.EventArgs e)
    {
      // A sender that is not a CheckBox reaches SetPanelCheckedItem as null.
      SetPanelCheckedItem(pnlSupplier, sender as CheckBox);
    }

    //suppliers
    private void dgvSuppliers_Click(object sender, EventArgs e)
    {
      //convenience item: show data immediate if only one container
      //present. Usually after importing.
      if (dgvSuppliers.RowCount == 1)
      {
        // With a single row, clicking it does not change the selection, so SelectionChanged would
        // not fire and the totals and map selection are computed by calling the handler here.
        dgvSupplier_SelectionChanged(sender, e);
      }
    }

    #endregion

    #region Valves
    /// <summary>
    /// Adds three text columns for the valve grid, bound to code, name and state.
    /// </summary>
    private void SetValveColumns()
    {
      DataGridViewColumn col = new DataGridViewTextBoxColumn();

      col.DataPropertyName = "code";
      col.HeaderText = "Id";
      col.ValueType = typeof(string);
      dgvValves.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "name";
      col.HeaderText = Messages.ValveGridView01;
      col.ValueType = typeof(string);
      dgvValves.Columns.Add(col);

      col = new DataGridViewTextBoxColumn();
      col.DataPropertyName = "state";
      col.HeaderText = Messages.ValveGridView02;
      col.ValueType = typeof(string);
      dgvValves.Columns.Add(col);
    }

    /// <summary>
    /// Follows the supplier delete pattern: an undo entry per valve, a bulk entry when more than
    /// one was removed, then bounds reset and a rebind with the first row current.
    /// </summary>
    private void btnDeleteValve_Click(object sender, System.EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if ((subGrid != null) && (dgvValves.SelectedRows.Count > 0))
        {
          int deleted = 0;
          foreach (DataGridViewRow viewRow in dgvValves.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            Valve valve = (Valve)row["This"];
            UndoRedo.Instance.InsertInUndoRedoForDelete(valve);
            subGrid.Valves.Remove(valve);
            deleted++;
          }
          if (deleted > 1)
          {
            UndoRedo.Instance.InsertInUndoRedoForBulk(deleted);
          }
          subGrid.ResetBounds();
          valveBindingSource.DataSource = Valves(subGrid);
          valveBindingSource.Position = 0;
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Zooms the map to the valve in the current row of the binding source.
    /// </summary>
    private void btnLocateValve_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if ((subGrid != null) && (valveBindingSource.Current != null))
        {
          DataRow row = (valveBindingSource.Current as DataRowView).Row;
          IreneObject iraObject = (IreneObject)(Valve)row["This"];
          ZoomToSelected(iraObject);
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// When a subgrid is current and rows are selected, rebinds the valve grid to a rebuilt table
    /// and makes the first row current.
    /// </summary>
    private void UpdateValves()
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if ((subGrid != null) && (dgvValves.SelectedRows.Count > 0))
        {
          foreach (DataGridViewRow viewRow in dgvValves.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            Valve valve = (Valve)row["This"];
          }
          valveBindingSource.DataSource = Valves(subGrid);
          valveBindingSource.Position = 0;
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Shows ValveTotals for the selected valves and makes them the map selection; the label is
    /// cleared first, so an empty selection shows nothing.
    /// </summary>
    private void dgvValves_SelectionChanged(Object sender, System.EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        lblValveTotals.Text = string.Empty;
        if ((subGrid != null) && (dgvValves.SelectedRows.Count > 0))
        {
          var totals = new ValveTotals();
          var iraObjects = new List<IreneObject>(dgvValves.SelectedRows.Count);

          foreach (DataGridViewRow viewRow in dgvValves.SelectedRows)
          {
            DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
            Valve valve = (Valve)row["This"];
            if (valve != null)
            {
              //collect selectedvalves so they can be positioned in middle of screen.
              iraObjects.Add(valve);
              totals.AddTotals(valve);
            }
          }
          lblValveTotals.Text = totals.ToString();
          ViewInterface.SelectedItems = iraObjects;
          ViewInterface.PaintSelectionsAndMarkings();
        }
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Opens ValveDetail for the current row; on OK the table is rebuilt with the grid state saved
    /// and restored around the rebind, and Cancel leaves the grid untouched.
    /// </summary>
    private void dgvValves_DoubleClick(Object sender, System.EventArgs e)
    {
      BindingSource bindingSource = valveBindingSource;
      DataGridView dgv = dgvValves;
      if (bindingSource.Current == null) return;

      try
      {
        Cursor = Cursors.WaitCursor;
        SubGrid subGrid = (SubGrid)subGridsBindingSource.Current;
        if (subGrid != null)
        {
          DataRow row = (bindingSource.Current as DataRowView).Row;
          Valve valve = (Valve)row["This"];
          if (valve != null)
          {
            ViewInterface.PropertiesDialogsHide();

            using (ValveDetail detailDialog = ValveDetail.GetInstance(valve, this))
            {
              if (detailDialog.ShowDialog() == DialogResult.OK)
              {
                SaveGridViewState(dgv, bindingSource);
                bindingSource.DataSource = Valves(subGrid);
                RestoreGridViewState(dgv, bindingSource);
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
    /// Applies the checked name and state from the valve bulk panel to each selected valve inside
    /// BeginEdit and EndEdit. A bulk undo entry is added when more than one valve changed, and the
    /// view is refreshed even if an update throws.
    /// </summary>
    private void UpdateValve(SubGrid subgrid)
    {
      try
      {
        var valveView = dgvValves;
        Cursor = Cursors.WaitCursor;

        int updated = 0;

        foreach (DataGridViewRow viewRow in valveView.SelectedRows)
        {
          DataRow row = (viewRow.DataBoundItem as DataRowView).Row;
          Valve valve = (Valve)row["This"];
          if (valve != null)
          {
            valve.BeginEdit();
            if (chkValveName.Checked) valve.Name = edtValveName.Text;
            // When the state box is checked, cbxValveState must have an item selected, since
            // unboxing a null SelectedItem to the enum throws.
            if (chkValveState.Checked) valve.state = (Valve.eState)cbxValveState.SelectedItem;
            valve.EndEdit();
            updated++;
          }
        }
        if (updated > 1)
        {
          UndoRedo.Instance.InsertInUndoRedoForBulk(updated);
        }
      }
      finally
      {
        ViewInterface.RefreshViewinterface(true);
        Cursor = Cursors.Default;
      }
    }
    #endregion
  }
}
