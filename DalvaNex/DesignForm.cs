/*
 * Runs a pipe-sizing design calculation for the selected sub-grid of a Grid, and an optimizer that
 * works on pasted pressure measurements. The MyGrid setter points the binding sources at the
 * grid's sub-grids and option objects. Changing the current sub-grid makes it the grid's active
 * one and reloads the material families and diameters. btnCalc_Click runs LocalWork on a worker
 * thread and pumps messages with DoEvents until the thread joins, while timer1 shows the elapsed
 * time. DesignResult and Lsteps are written on the worker thread and read on the UI thread after
 * the join, and closing is refused while that thread is alive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExtensionMethods;
using DalvaNex.Properties;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
	public partial class DesignForm : Form
	{
		#region data handling
		/// <summary>
		/// Raised after each design run, with a status message passed as the property name.
		/// </summary>
		public event PropertyChangedEventHandler SubGridCalculated;
		private void OnSubGridCalculated(string info)
		{
			if (SubGridCalculated != null)
				SubGridCalculated(this, new PropertyChangedEventArgs(info));
		}
		#endregion
	
		/// <summary>
		/// Worker thread of the latest design or optimize run; DesignForm_FormClosing checks it to
		/// refuse closing while it is alive.
		/// </summary>
		private Thread t;
		public event EventHandler Calculating;
		/// <summary>
		/// Locks the UI for a run: Calculate off, Stop on, and the fence checkbox copied through
		/// UseFence (which may untick it again). Listeners are then told, the 500 ms timer starts,
		/// and the stopwatch restarts so the status shows time from zero.
		/// </summary>
		private void OnCalculating(EventArgs e)
		{
			btnCalc.Enabled = false;
			btnStop.Enabled = true;
			UseFence = fldUseFence.Checked;
			if (Calculating != null)
				Calculating(this, e);
			timer1.Enabled = true;
			st.Restart();
		}

		public event EventHandler CalculatingStopped;
		/// <summary>
		/// Reverses OnCalculating: stops the stopwatch and timer and recomputes Accept/Reject from
		/// the sub-grid. It then re-enables Calculate and the change group, and notifies listeners
		/// last.
		/// </summary>
		private void OnCalculatingStopped(EventArgs e, SubGrid subGrid)
		{
			st.Stop();
			timer1.Enabled = false;
			EnableButtons(subGrid);
			btnCalc.Enabled = true;
			btnStop.Enabled = false;
			changeGridGroupBox.Enabled = true;
			if (CalculatingStopped != null)
				CalculatingStopped(this, e);
		}

		private Grid _grid;
		/// <summary>
		/// Set by LocalWork from DesignCalculation's return value, or to Aborted by btnStop_Click;
		/// read by btnCalc_Click after the worker joins.
		/// </summary>
		private eDesignResult DesignResult;
		/// <summary>
		/// Passed by ref to DesignCalculation and shown in the DesignOk message.
		/// </summary>
		private int Lsteps;
        private bool _useFence;
		/// <summary>
		/// Supplied through MyLog or opened by LocalWork; LocalWork closes and nulls it after the
		/// run, so any writer is used for at most one run.
		/// </summary>
		private StreamWriter _log;

		/// <summary>
		/// A true value only holds when ViewInterface.FenceValid; otherwise the field, the grid's
		/// design option and the checkbox all become false together. Example: ticking the box with
		/// no valid fence leaves it unticked once a run starts.
		/// </summary>
		private bool UseFence
		{
			get { return _useFence; }
			set
			{
				if (value && ViewInterface.FenceValid)
				{
					_useFence = true;
					_grid.DesignOptions.UseFence = true;
					fldUseFence.Checked = true;
				}
				else
				{
					_useFence = false;
					_grid.DesignOptions.UseFence = false;
					fldUseFence.Checked = false;
				}
			}
		}

		/// <summary>
		/// Does nothing when the same grid is assigned again. The old grid's event is dropped first
		/// so it can no longer move this form's selection.
		/// </summary>
		public Grid MyGrid
		{
			set
			{
				if (_grid != value)
				{
					if (_grid != null)
						_grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
					_grid = value;
					_grid.ActiveSubgridChanged += Grid_ActiveSubgridChanged;
					// CurrentChanged is detached while the data source and position are replaced,
					// so these programmatic moves do not write back to the grid or reload
					// materials. Materials are loaded once below, and then the handler is
					// reattached.
					subGridBindingSource.CurrentChanged -= subGridBindingSource_CurrentChanged;
					subGridBindingSource.DataSource = value.SubGrids;
					subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
					capacityOptionsBindingSource.DataSource = value.CapacityOptions;
					designOptionsBindingSource.DataSource = value.DesignOptions;
					// Read after Position is set, so this is the grid's active sub-grid; its
					// materials must be non-null.
					SubGrid sub = GetCurrentSubGrid;
					MateriaalDiameters = sub.materials;
                    MateriaalFamilies = sub.materials.materialFamilyList;
					EnableButtons(sub);
					subGridBindingSource.CurrentChanged += subGridBindingSource_CurrentChanged;
					InitializeReadOnlyFields(value.CapacityOptions);
				}
				
			}
		}

		/// <summary>
		/// Follows active sub-grid changes made elsewhere; the resulting CurrentChanged writes the
		/// same sub-grid back to the grid.
		/// </summary>
		private void Grid_ActiveSubgridChanged(object sender, EventArgs e)
		{
			subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
		}

		/// <summary>
		/// Current item of the sub-grid binding source, or null when the list is empty.
		/// </summary>
		private SubGrid GetCurrentSubGrid
		{
			get { return (SubGrid) subGridBindingSource.Current; }
		}

		public StreamWriter MyLog
		{
			set { _log = value; }
		}

		/// <summary>
		/// Supplies the unit choices used to build binding paths and labels in SetDatabindingUnits.
		/// </summary>
		private readonly ViewOptions opt = ViewOptions.Instance;
		/// <summary>
		/// Times design and optimize runs for the status label.
		/// </summary>
		readonly Stopwatch st = new Stopwatch();

		/// <summary>
		/// A demo license forces the regulators option off and locks it. Unit-dependent bindings
		/// are added in code after InitializeComponent because their paths depend on the chosen
		/// units.
		/// </summary>
		public DesignForm()
		{
			InitializeComponent();
			profileConsumersBindingSource.FollowMemberOf("ProfileConsumers", dgvProfileConsumers);
			this.FormatBoundValues();
			if (License.Instance.IsDemo)
			{
				regulatorsCheckBox.Enabled = false;
				regulatorsCheckBox.Checked = false;
			}
			else
				regulatorsCheckBox.Enabled = true;
            SetDatabindingUnits();
            this.EnableFormatting();
		}

		/// <summary>
		/// Each capacity control is disabled when its settings item is read-only; this runs again
		/// for each grid, since the flags come from that grid's CapacityOptions.
		/// </summary>
		private void InitializeReadOnlyFields(CapacityOptions capacityOptions)
		{
			EnableControl(cbAlleDeelnetten, capacityOptions.MultipleGridsSettings);
			EnableControl(forwardConsumptionCheckBox, capacityOptions.PassOnConsumptionSettings);
			EnableControl(nauwkeurigheidTextBox, capacityOptions.AccuracySettings);
			EnableControl(projectedPipesCheckBox, capacityOptions.UseProjectedSettings);
			EnableControl(heightCheckBox, capacityOptions.UseAltitudesSettings);
			EnableControl(limitedCheckBox, capacityOptions.UseStationLimitedSettings);
			EnableControl(regulatorsCheckBox, capacityOptions.UseRegulatorsSettings);
		}

		private static void EnableControl(Control ctrl, SettingsItem setting)
		{
			ctrl.Enabled = !setting.ReadOnly;
		}

		/// <summary>
		/// Each path is the property name plus the chosen unit, so the box edits that unit's view
		/// of the value. OnPropertyChanged pushes every keystroke into the source, and F2 shows two
		/// decimals. pMin is bound to the sub-grid source, so it follows the selected sub-grid; the
		/// other boxes edit the grid's shared design options.
		/// </summary>
		private void SetDatabindingUnits()
		{
			gridNameLabel.Text = Messages.DesignForm16;

			string t = "DesignTemperature." + opt.TemperatureUnits;
			designTemperatureTextBox.DataBindings.Add(new Binding("Text", designOptionsBindingSource, t, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
			designTemperatureLabel.Text = string.Format(Messages.DesignForm17, Temperature.UnitString(opt.TemperatureUnits));

			t = "NminOneTemperature." + opt.TemperatureUnits;
			tempNMinOneTextBox.DataBindings.Add(new Binding("Text", designOptionsBindingSource, t, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
			tempNMinOneLabel.Text = string.Format(Messages.DesignForm18, Temperature.UnitString(opt.TemperatureUnits));

			t = "minimalPressure." + opt.PressureUnits;
			pMinTextBox.DataBindings.Add(new Binding("Text", subGridBindingSource, t, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
			pMinLabel.Text = string.Format(Messages.DesignForm19, Pressure.UnitString(opt.PressureUnits));

            t = "NminOneFlow." + opt.FlowUnits;
            nminoneFlowTextBox.DataBindings.Add(new Binding("Text", designOptionsBindingSource, t, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));

			maxSizinglabel.Text = Messages.DesignForm20;
			initDiameterCheckBox.Text = Messages.DesignForm21;
			nMinOneCheckBox.Text = Messages.DesignForm22;

			accuracyLabel.Text = string.Format(Messages.DesignForm24, "%");

			btnAccept.Text = Messages.DesignForm28;
			btnReject.Text = Messages.DesignForm29;
			btnCalc.Text = Messages.DesignForm31;
			btnStop.Text = Messages.DesignForm32;
			btnClose.Text = Messages.DesignForm33;
			settingsTabPage.Text = Messages.DesignForm34;
			diametersTabPage.Text = Messages.DesignForm35;
			designParametersGroupBox.Text = Messages.DesignForm36;
			capacityParametersGroupBox.Text = Messages.DesignForm37;
			changeGridGroupBox.Text = Messages.DesignForm38;
			fldUseFence.Text = Messages.DesignForm42;

			forwardConsumptionCheckBox.Text = Messages.CalculateCapacityForm09;
			projectedPipesCheckBox.Text = Messages.CalculateCapacityForm14;
			heightCheckBox.Text = Messages.CalculateCapacityForm15;
			regulatorsCheckBox.Text = Messages.CalculateCapacityForm18;
			limitedCheckBox.Text = Messages.CalculateCapacityForm19;
		}

		#region Localwork
		/// <summary>
		/// Runs on the worker thread. A log file is opened only when the log directory exists and
		/// the current Windows user may write to it; its name comes from the owner, which must be a
		/// Form1.
		/// </summary>
		private void LocalWork()
		{
			if (Directory.Exists(Directories.Instance.LogDir) &&
			    FileTools.CheckAccess(WindowsIdentity.GetCurrent(), Directories.Instance.LogDir,
			                          FileSystemRights.WriteData))
			{
				_log = File.CreateText(Directories.Instance.LogDir + "\\" + (Owner as Form1).LogName);
				_log.WriteLine(DateTime.Now + " " + Messages.Form012);
			}
			try
			{
				SubGrid sub = GetCurrentSubGrid;
				if (sub != null)
				{
					if (_log != null)
					{
						_log.Write(string.Format(Messages.DesignForm01, sub.Municipality, sub.NomPresId));
					}
					Lsteps = 0;
					// With external demand on, the stations of every sub-grid with a lower nominal
					// pressure are passed in; otherwise the list stays empty.
					List<Station> stations = new List<Station>();
					if (_grid.CapacityOptions.UseExternalDemand)
					{
						foreach (SubGrid g in _grid.SubGrids)
						{
							if (g.NominalPressure < sub.NominalPressure)
								stations.AddRange(g.Stations);
						}
					}
					DesignResult = sub.DesignCalculation(_grid.CapacityOptions, _grid.DesignOptions, stations, _log, ref Lsteps);
				}
			}
			finally
			{
				// Runs even if the calculation throws, so the log always gets the end line; the
				// warning boxes here appear only when a log was open.
				if (_log != null)
				{
					_log.WriteLine(DateTime.Now + " " + Messages.Form015);
					switch (DesignResult)
					{
						case eDesignResult.Aborted:
							_log.WriteLine(Messages.DesignForm03);
							break;
						case eDesignResult.DesignOk:
							_log.WriteLine(string.Format(Messages.DesignForm04, Lsteps));
							break;
						case eDesignResult.NoSolution:
							_log.WriteLine(Messages.DesignForm05);
							MessageBox.Show(Messages.DesignForm05, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						case eDesignResult.NoDesignDiameters:
							_log.WriteLine(Messages.DesignForm06);
							MessageBox.Show(Messages.DesignForm06, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						case eDesignResult.NoDesignPipes:
							_log.WriteLine(Messages.DesignForm07);
							MessageBox.Show(Messages.DesignForm07, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						case eDesignResult.NoProjectedPipes:
							_log.WriteLine(Messages.DesignForm08);
							MessageBox.Show(Messages.DesignForm08, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						case eDesignResult.NoN1Solution:
							_log.WriteLine(Messages.DesignForm09);
							MessageBox.Show(Messages.DesignForm09, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
						default:
							_log.WriteLine(Messages.DesignForm10);
							MessageBox.Show(Messages.DesignForm10, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
					}
					if (_log != null)
						_log.WriteLine(tsslDesign.Text);
					// Closed and cleared so the next run opens a fresh file.
					_log.Close();
					_log = null;
				}
			}
		} 
		#endregion
		
		/// <summary>
		/// The license check runs first; a LicenseException is shown below, and no thread is
		/// started. The UI thread then waits in 100 ms Join steps with DoEvents, so Stop and the
		/// timer keep working.
		/// </summary>
		private void btnCalc_Click(object sender, EventArgs e)
		{
			try
			{
				SubGrid sub = GetCurrentSubGrid;
				if (sub != null)
				{
					License.Instance.CanStartCapacityCalculation(sub.Pipelines.Count, sub.Stations.Count, _grid.SubGrids.Count);
					t = new Thread(LocalWork);
					// Resource strings follow CurrentUICulture, so the worker's log text uses the
					// same language as the UI.
					t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
					OnCalculating(EventArgs.Empty);
					try
					{
						// Kept true only for the worker's lifetime and reset in the finally, even
						// if the wait loop throws.
						IreneObject.dontRunHandler = true;
						t.Start();
						while (!t.Join(100))
							Application.DoEvents();
					}
					finally
					{
						IreneObject.dontRunHandler = false;
						// Listeners are told and the buttons restored first, then the result text
						// replaces the timer's last status text.
						OnSubGridCalculated(Messages.DesignForm39);
						OnCalculatingStopped(EventArgs.Empty, sub);
						switch (DesignResult)
						{
							case eDesignResult.Aborted:
								tsslDesign.Text = Messages.DesignForm03;
								break;
							case eDesignResult.DesignOk:
								tsslDesign.Text = string.Format(Messages.DesignForm04, Lsteps);
								break;
							case eDesignResult.NoSolution:
								tsslDesign.Text = Messages.DesignForm05;
								break;
							case eDesignResult.NoDesignDiameters:
								tsslDesign.Text = Messages.DesignForm06;
								break;
							case eDesignResult.NoDesignPipes:
								tsslDesign.Text = Messages.DesignForm07;
								break;
							case eDesignResult.NoProjectedPipes:
								tsslDesign.Text = Messages.DesignForm08;
								break;
							case eDesignResult.NoN1Solution:
								tsslDesign.Text = Messages.DesignForm09;
								break;
							default:
								tsslDesign.Text = Messages.DesignForm10;
								break;
						}
					}
				}
			}
			catch (LicenseException le)
			{
				MessageBox.Show(le.Message, Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

        /// <summary>
        /// Accept and Reject are enabled only when the sub-grid holds pending DesignPipelines.
        /// </summary>
        private void EnableButtons(SubGrid sub)
		{
			if (sub != null)
			{
				btnAccept.Enabled = sub.DesignPipelines != null;
				btnReject.Enabled = sub.DesignPipelines != null;
			}
			else
			{
				btnAccept.Enabled = false;
				btnReject.Enabled = false;
			}

		}

		/// <summary>
		/// Wrapped in OnCalculating/OnCalculatingStopped so buttons and listeners treat it as a
		/// run; the count AcceptDimensioning returns goes into the status text.
		/// </summary>
		private void btnAccept_Click(object sender, EventArgs e)
		{
            SubGrid sub = GetCurrentSubGrid;
            if (sub == null) return;
			OnCalculating(EventArgs.Empty);
            int n = sub.AcceptDimensioning();
			tsslDesign.Text = string.Format(Messages.DesignForm14, n);
			OnCalculatingStopped(EventArgs.Empty, sub);
		}

		private void btnReject_Click(object sender, EventArgs e)
		{
            SubGrid sub = GetCurrentSubGrid;
            if (sub == null) return;
			OnCalculating(EventArgs.Empty);
            int n = sub.DeclineDimensioning();
			tsslDesign.Text = string.Format(Messages.DesignForm15, n);
			OnCalculatingStopped(EventArgs.Empty, sub);
		}

		/// <summary>
		/// Pipelines now in Design go back to their original state, and then every marked pipeline
		/// becomes Design, so the design set is replaced by the current marking. Example: pipe A in
		/// Design but unmarked reverts; marked pipe B becomes Design.
		/// </summary>
		private void btnMarkToDesign_Click(object sender, EventArgs e)
		{
			SubGrid sub = GetCurrentSubGrid;
			foreach (Pipeline pipeline in sub.Pipelines)
			{
				if (pipeline.state == Pipeline.eState.Design)
					pipeline.state = pipeline.OriginalState;
				if (ViewInterface.IsMarkedObject(pipeline))
					pipeline.state = Pipeline.eState.Design;
			}
			ViewInterface.Paint();
		}

		/// <summary>
		/// Shows the elapsed time and the sub-grid's DesignInfo; 75 seconds reads "00:01:15".
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			SubGrid sub = GetCurrentSubGrid;
			if (sub != null)
				tsslDesign.Text = st.Elapsed.ToString(@"hh\:mm\:ss") + " " + sub.DesignInfo;
		}

		/// <summary>
		/// Only requests a stop; the worker ends itself and the Join loop then finishes. LocalWork
		/// later overwrites this Aborted with what DesignCalculation returns.
		/// </summary>
		private void btnStop_Click(object sender, EventArgs e)
		{
			if (GetCurrentSubGrid != null)
				GetCurrentSubGrid.RequestStopDimensioning();
			DesignResult = eDesignResult.Aborted;
		}

		private void DesignForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = t != null && t.IsAlive;
		}

		/// <summary>
		/// Makes the selection the grid's active sub-grid and reloads materials. MateriaalDiameters
		/// must be set before MateriaalFamilies because filling the families filters the diameters.
		/// </summary>
		private void subGridBindingSource_CurrentChanged(object sender, EventArgs e)
		{
            SubGrid sub = GetCurrentSubGrid;
			_grid.ActiveSubGrid = sub;
            MateriaalDiameters = sub.materials;
            MateriaalFamilies = sub.materials.materialFamilyList;
            EnableButtons(sub);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Detaches from the grid so it no longer calls into this closed form.
		/// </summary>
		private void DesignForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_grid != null)
				_grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
		}

		/// <summary>
		/// The tuning tab is taken out at load, so its controls exist but are not shown.
		/// </summary>
		private void DesignForm_Load(object sender, EventArgs e)
		{
            CenterToParent();
            TabControl.TabPages.Remove(tpTuning);
		}

		private void SetFormFocus(object sender, EventArgs e)
		{
			Focus();
		}

        /// <summary>
        /// Loads the static Optimizer, runs Optimize on a worker thread with the same DoEvents
        /// wait, and writes results back. Only selected consumers with a Cdef and positive syc flow
        /// are included, each paired with a clone of its syc.
        /// </summary>
        private void btnOptimize_Click(object sender, EventArgs e)
        {
            Optimizer.Numdiff = cbNumDiff.Checked;
            Optimizer.MySubgrid = GetCurrentSubGrid;
            Optimizer.PCData.Clear();
            foreach (DataGridViewRow row in dgvProfileConsumers.SelectedRows)
            {
                ProfileConsumer pc = row.DataBoundItem as ProfileConsumer;
                if (pc != null && pc.Cdef != null && pc.syc.m3h > 0)
                    Optimizer.PCData.Add(pc, pc.syc.Clone());
            }
            Optimizer.MeasData.Clear();
            foreach (DataGridViewRow row in dgvData.Rows)
            {
                // Rows are read only if they hold at least five cells and a non-null first cell;
                // the result loop below skips rows by the same rule.
                if (!row.IsNewRow && row.Cells.Count >= 5)
                    if (row.Cells[0].Value != null)
                    {
                        PressureData pd = new PressureData { 
                            L = new GeoPointD(Convert.ToDouble(row.Cells[0].Value), Convert.ToDouble(row.Cells[1].Value), Conversion.DisplayCoordinateSystem),
                            DT = Convert.ToDateTime(row.Cells[2].Value), 
                            Tmeas = new Temperature { Celsius = Convert.ToDouble(row.Cells[3].Value) }, 
                            Pmeas = new Pressure { mbar = Convert.ToDouble(row.Cells[4].Value) } 
                        };
                        Optimizer.MeasData.Add(pd);
                    }
            }
            // DeltaL is read as metres and DeltaT as Kelvin.
            Optimizer.DeltaL.m = Convert.ToDouble(edtDeltaL.Text); 
            Optimizer.DeltaT.Kelvin = Convert.ToDouble(edtDeltaT.Text);
            Optimizer.PCWeight = Convert.ToDouble(edtPCw.Text);

            // Nothing starts without both consumers and measurements, though the Optimizer inputs
            // have already been replaced.
            if (Optimizer.PCData.Count == 0 || Optimizer.MeasData.Count == 0)
                return;
            btnOptimize.Enabled = false;
            Cursor = Cursors.WaitCursor;
            st.Restart();
            timer1.Enabled = true;
            IreneObject.dontRunHandler = true;
            t = new Thread(Optimizer.Optimize);
            t.Start();
            while (t.IsAlive)
            {
                Application.DoEvents();
                t.Join(100);
            }
            IreneObject.dontRunHandler = false;
            st.Stop();
            timer1.Enabled = false;
            // One direct tick shows the final elapsed time after the timer is stopped.
            timer1_Tick(null, null);
            btnOptimize.Enabled = true;
            Cursor = Cursors.Default;
            // Walks dgvData with the collection loop's skip rule, so each result lands on the row
            // its measurement came from. Example: data, empty, data means the second result goes
            // to row 2.
            int i = 0;
            foreach (PressureData pressureData in Optimizer.MeasData)
            {
                while (dgvData.Rows[i].IsNewRow || dgvData.Rows[i].Cells.Count < 5 || dgvData.Rows[i].Cells[0].Value == null)
                    i++;
                dgvData.Rows[i].Cells[5].Value = pressureData.Tdisc.ToString("c");
                dgvData.Rows[i].Cells[6].Value = pressureData.Pcalc.ToString("mbar");
                i++;
            }
            // Column 3 is cleared, then filled with each returned flow's m3y at the consumer's
            // index in ProfileConsumers, which assumes the rows follow the list order.
            foreach (DataGridViewRow row in dgvProfileConsumers.Rows)
                row.Cells[3].Value = "";
            foreach (KeyValuePair<ProfileConsumer, Flow> pair in Optimizer.PCData)
                dgvProfileConsumers.Rows[Optimizer.MySubgrid.ProfileConsumers.IndexOf(pair.Key)].Cells[3].Value = pair.Value.m3y;
        }

        private void dgvData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 22) //paste
            {
                e.Handled = true;
                // Each clipboard line is split on tabs. Lines with fewer than five fields, or with
                // fields that fail the cell checks, are skipped, and the two calculated columns
                // start at "0". For example,
                // "1\t2\t3\t4\t5" adds one row.
                string[] clipboard = Clipboard.GetText().Split(new[]{'\n', '\r'}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string row in clipboard)
                {
                    string[] d = row.Split('\t');
                    double n;
                    DateTime dt;
                    // The parsed numbers are discarded: only the check matters, and the raw text
                    // is what goes into the cells.
                    if (d.Length >= 5 && double.TryParse(d[0], out n) && double.TryParse(d[1], out n) && DateTime.TryParse(d[2], out dt) && double.TryParse(d[3], out n) && double.TryParse(d[4], out n))
                        dgvData.Rows.Add(d[0], d[1], d[2], d[3], d[4], 0.ToString(), 0.ToString());
                }
            }
        }

        private void bynClearData_Click(object sender, EventArgs e)
        {
            dgvData.Rows.Clear();
        }

        /// <summary>
        /// Toggles by the first row: if it is selected, all rows are deselected; otherwise all are
        /// selected.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            if (dgvProfileConsumers.Rows.Count == 0)
                return;
            bool state = dgvProfileConsumers.Rows[0].Selected;
            foreach (DataGridViewRow row in dgvProfileConsumers.Rows)
                row.Selected = !state;
        }

	    /// <summary>
	    /// Columns 0, 1, 3 and 4 must parse as numbers and column 2 as a date; cancelling keeps the
	    /// cell in edit mode.
	    /// </summary>
	    private void dgvData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	    {
	        double d;
	        if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 3 || e.ColumnIndex == 4)
	            if (e.FormattedValue is string && !double.TryParse((string)e.FormattedValue, out d))
	                e.Cancel = true;
	        DateTime t;
	        if (e.ColumnIndex == 2)
                if (e.FormattedValue is string && !DateTime.TryParse((string)e.FormattedValue, out t))
                    e.Cancel = true;
	    }

	    /// <summary>
	    /// Shared by the three optimizer text boxes; focus stays until the text parses as a double
	    /// in the current culture.
	    /// </summary>
	    private void ValidateDouble(object sender, CancelEventArgs e)
	    {
	        double d;
	        e.Cancel = !double.TryParse((sender as TextBox).Text, out d);
	    }

	    /// <summary>
	    /// Shows how many consumers are selected.
	    /// </summary>
	    private void dgvProfileConsumers_SelectionChanged(object sender, EventArgs e)
	    {
            lSum.Text = dgvProfileConsumers.SelectedRows.Count.ToString();
	    }

        #region MaterialsAndDiameters
        /// <summary>
        /// Picks the first family's diameters right away, because SelectionChangeCommitted fires
        /// only on user choices; First() throws on an empty list.
        /// </summary>
        private void FillComboBox()
        {
            fieldMaterialFamily.DataSource = MateriaalFamilies;
            fieldMaterialFamily.DisplayMember = "name";
            fieldMaterialFamily.ValueMember = "Idx";
            // Initialize materials and diameters
            UpdateMaterialFamily(MateriaalFamilies.First());
        }

        private List<MaterialFamily> materiaalFamilies;
        /// <summary>
        /// List.Sort works in place, so the sub-grid's own family list is reordered by name before
        /// the combo box is refilled.
        /// </summary>
        private List<MaterialFamily> MateriaalFamilies
        {
            get { return materiaalFamilies; }
            set
            {
                materiaalFamilies = value;
                materiaalFamilies.Sort((m1, m2) => m1.name.CompareTo(m2.name));
                FillComboBox();
            }
        }

        private MaterialFamily materialFamily;
        /// <summary>
        /// Filters the full diameter list to entries whose family is == to the new one.
        /// </summary>
        public MaterialFamily MaterialFamily
        {
            get { return materialFamily; }
            set
            {
                materialFamily = value;
                MaterialDiameters = MateriaalDiameters.FindAll(n => n.materialFamily == materialFamily);
            }
        }

        private List<MaterialDiameter> materialDiameters;
        /// <summary>
        /// Sorts ascending by inside diameter, then shows the list in dataGridView1.
        /// </summary>
        private List<MaterialDiameter> MaterialDiameters
        {
            get { return materialDiameters; }
            set
            {
                materialDiameters = value;
                materialDiameters.Sort((m1, m2) => m1.insideDiameter.CompareTo(m2.insideDiameter));
                materialDiameterBindingSource.DataSource = materialDiameters;
            }
        }

        /// <summary>
        /// Every diameter of the current sub-grid; the family filter reads it.
        /// </summary>
        private List<MaterialDiameter> MateriaalDiameters { get; set; }
		#endregion
		
        private void fieldMaterialFamily_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateMaterialFamily((MaterialFamily)fieldMaterialFamily.SelectedItem);
        }

        /// <summary>
        /// Single path for both the initial fill and the user's choice.
        /// </summary>
        private void UpdateMaterialFamily(MaterialFamily item)
        {
            MaterialFamily = item;
        }
    }
}
