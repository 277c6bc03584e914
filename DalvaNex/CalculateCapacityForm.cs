/*
 * Lets the user edit a grid's capacity-calculation options through data binding and run the
 * calculation on a worker thread while the UI thread keeps pumping messages. Assigning MyGrid
 * binds the subgrid list and the options object and keeps the combo box and the grid's active
 * subgrid in step both ways. MyGrid must be set before the form is shown, because the handlers use
 * _grid without a null check. A Calculate click checks license limits, starts PerformCalculation
 * on a thread, and waits in a Join/DoEvents loop. It then raises SubGridCalculated and
 * CalculatingStopped and turns the integer CalculationResult into a status text and, for failures,
 * a message box. While a run is active, a 500 ms timer shows the elapsed time and the grid's
 * CalcInfo, and Stop aborts the thread and sets the result to -1.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Collections.Generic;
using DalvaNex.Properties;
using DalvaNex.Validators;
using ExtensionMethods;

namespace DalvaNex
{
	/// <summary>
	/// Form for setting the options of a capacity calculation and running it.
	/// </summary>
	public partial class CalculateCapacityForm : SubForm
	{
        /// <summary>
        /// Raised after every run, whether it succeeded, failed or was stopped; the property name
        /// carried in the event args is a message text, not a real property name.
        /// </summary>
        public event PropertyChangedEventHandler SubGridCalculated;
        private void OnSubGridCalculated(string info)
        {
            if (SubGridCalculated != null)
            {
                SubGridCalculated(this, new PropertyChangedEventArgs(info));
            }
        }

        public event EventHandler Calculating;
        /// <summary>
        /// Disables Calculate before subscribers run, so a second run cannot start from the
        /// DoEvents loop; the stopwatch is restarted last so the timer's display starts at zero.
        /// </summary>
        private void OnCalculating(EventArgs e)
        {
            btnCalculate.Enabled = false;
            btnStop.Enabled = true;

            if (Calculating != null)
            {
                Calculating(this, e);
            }

            timer1.Enabled = true;
            ts.Restart();
        }

        public event EventHandler CalculatingStopped;
        /// <summary>
        /// Stops the stopwatch first, so the extra tick done for a successful result in
        /// ShowCalculationFinalMessage shows the final, frozen run time.
        /// </summary>
        private void OnCalculatingStopped(EventArgs e)
        {
            ts.Stop();
            timer1.Enabled = false;

            btnCalculate.Enabled = true;
            btnStop.Enabled = false;

            if (CalculatingStopped != null)
            {
                CalculatingStopped(this, e);
            }
        }

        /// <summary>
        /// The worker thread of the current run; it is still set after the run, which FormClosing
        /// and btnStop_Click rely on.
        /// </summary>
        private Thread t;
        /// <summary>
        /// Written by the worker (CheckGrid or BasicCapacityCalculation) or by btnStop_Click, and
        /// read on the UI thread only after the worker has joined.
        /// </summary>
        private int CalculationResult;
        private Grid _grid;
        StreamWriter _log = null;
        /// <summary>
        /// Only acts when a different grid instance is assigned, and expects a non-null grid. It
        /// moves the ActiveSubgridChanged subscription from the old grid to the new one.
        /// </summary>
        public Grid MyGrid
        {
            set
            {
                if (!Object.ReferenceEquals(_grid, value))
                {
                    if (_grid != null)
                    {
                        _grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
                    }

                    _grid = value;

                    _grid.ActiveSubgridChanged += Grid_ActiveSubgridChanged;

                    // Detached while the list is swapped, so the position changes caused by
                    // rebinding are not written back as the grid's active subgrid.
                    subGridBindingSource.CurrentChanged -= subGridBindingSource_CurrentChanged;
                    subGridBindingSource.DataSource = value.SubGrids;
                    // The lambda places the binding source on the grid's current active subgrid,
                    // so the combo box opens showing it.
                    netNameComboBox.ChangeBoundList(() => subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid));
                    subGridBindingSource.CurrentChanged += subGridBindingSource_CurrentChanged;

                    capacityOptionsBindingSource.DataSource = value.CapacityOptions;
                    // Must come after the data source is set; each setting marked read-only
                    // disables its control.
                    InitializeReadOnlyFields(value.CapacityOptions);
                }
            }
        }

        /// <summary>
        /// Follows active-subgrid changes made elsewhere. CurrentChanged stays attached here, so a
        /// position change assigns that same subgrid back through
        /// subGridBindingSource_CurrentChanged.
        /// </summary>
        private void Grid_ActiveSubgridChanged(object sender, EventArgs e)
        {
            netNameComboBox.ChangeBoundList(() => subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid));
        }

        /// <summary>
        /// A writer set here is used by PerformCalculation only when no log file is created, and is
        /// closed and cleared at the end of that run.
        /// </summary>
        public StreamWriter MyLog
        {
            set
            {
                _log = value;
            }
        }

        /// <summary>
        /// Unit choices are read once, when the constructor builds the bindings, so changing the
        /// units later does not rebind this form.
        /// </summary>
        private ViewOptions opt = ViewOptions.Instance;

        private void InitializeReadOnlyFields(CapacityOptions capacityOptions)
        {
            EnableControl(AllSubGridsCheckBox, capacityOptions.MultipleGridsSettings);
            EnableControl(forwardCalculatedUseCheckBox, capacityOptions.PassOnConsumptionSettings);
            EnableControl(outSideTemperatureTextBox, capacityOptions.OutsideTemperatureSettings);
            EnableControl(gasTemperatureTextBox, capacityOptions.GasTemperatureSettings);
            EnableControl(accuracyTextBox, capacityOptions.AccuracySettings);
            EnableControl(toleranceTextBox, capacityOptions.ConnectionToleranceSettings);
            EnableControl(projectedPipesCheckBox, capacityOptions.UseProjectedSettings);
            EnableControl(heightCheckBox, capacityOptions.UseAltitudesSettings);
            EnableControl(referentieHoogteTextBox, capacityOptions.ReferenceAltitudeSettings);
            EnableControl(profileMaxDistanceTextBox, capacityOptions.MaxProfileDistanceSettings);
            EnableControl(limitedCheckBox, capacityOptions.UseStationLimitedSettings);
            EnableControl(regulatorsCheckBox, capacityOptions.UseRegulatorsSettings);
        }

        /// <summary>
        /// A control is enabled exactly when its setting is not read-only.
        /// </summary>
        private void EnableControl(Control ctrl, DalvaNex.SettingsItem setting)
        {
            ctrl.Enabled = !setting.ReadOnly;
        }

		public CalculateCapacityForm()
		{
			InitializeComponent();
			// In demo mode the regulators option is disabled and unchecked.
			if( License.Instance.IsDemo )
			{
				regulatorsCheckBox.Enabled = false;
				regulatorsCheckBox.Checked = false;
			}
			else
			{
				regulatorsCheckBox.Enabled = true;
			}
			SetDatabindingUnits();
		}

		/// <summary>
		/// Each binding path is a property of an options value followed by the unit enum's name.
		/// For example, a temperature unit named X gives "DayTemperature.X". "F2" shows two
		/// decimals (12.5 becomes "12.50"), and OnPropertyChanged pushes every edit to the options
		/// at once.
		/// </summary>
		private void SetDatabindingUnits()
		{
            gridNameLabel.Text = Messages.CalculateCapacityForm07;
            AllSubGridsCheckBox.Text = Messages.CalculateCapacityForm08;
            forwardCalculatedUseCheckBox.Text = Messages.CalculateCapacityForm09;

            // Parse temperature
            string bindingPath = "DayTemperature." + opt.TemperatureUnits.ToString();
            outSideTemperatureTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, bindingPath, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
            outSideTemperatureLabel.Text = string.Format(Messages.CalculateCapacityForm10, Temperature.UnitString(opt.TemperatureUnits));


            // Gas temperature
            bindingPath = "GasTemperature." + opt.TemperatureUnits.ToString();
            gasTemperatureTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, bindingPath, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
            gasTemperatureLabel.Text = string.Format(Messages.CalculateCapacityForm11, Temperature.UnitString(opt.TemperatureUnits));
            accuracyLabel.Text = string.Format(Messages.CalculateCapacityForm12, "%");


            // Parse Tolerance
            bindingPath = "ConnectivityTolerance."  + opt.LengthUnits.ToString();
            toleranceTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, bindingPath, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
            toleranceLabel.Text = string.Format(Messages.CalculateCapacityForm13, Length.UnitString(opt.LengthUnits));
            projectedPipesCheckBox.Text = Messages.CalculateCapacityForm14;
            heightCheckBox.Text = Messages.CalculateCapacityForm15;

            bindingPath = "ProfileTolerance." + opt.LengthUnits.ToString();
            profileMaxDistanceTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, bindingPath, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
            maxDistanceLabel.Text = string.Format(Messages.CalculateCapacityForm17, Length.UnitString(opt.LengthUnits));

            bindingPath = "RefHeight." + opt.LengthUnits.ToString();
            referentieHoogteTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, bindingPath, true, DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
            referentieHoogteLabel.Text = string.Format(Messages.CalculateCapacityForm26, Length.UnitString(opt.LengthUnits));

            regulatorsCheckBox.Text = Messages.CalculateCapacityForm18;
            limitedCheckBox.Text = Messages.CalculateCapacityForm19;
            calculationParametersGroupBox.Text = Messages.CalculateCapacityForm20;
            stationOptionsGroupBox.Text = Messages.CalculateCapacityForm21;
            btnCalculate.Text = Messages.CalculateCapacityForm22;
            btnStop.Text = Messages.CalculateCapacityForm23;
            closeButton.Text = Messages.CalculateCapacityForm24;
        }


		/// <summary>
		/// Start performing <code>BasicCapacityCalculation()</code>.
		/// </summary>
		/// <preconditions>
		/// There is an active subgrid.
		/// </preconditions>
		/// <postconditions>
		/// A log file is created in the logging directory when it exists and is writable.
		/// </postconditions>
        private void PerformCalculation()
        {
            string dir = Directories.Instance.LogDir;
            if (Directory.Exists(dir) && FileTools.CheckAccess(WindowsIdentity.GetCurrent(), dir, FileSystemRights.WriteData))
            { // There is a need for a log
                _log = File.CreateText(dir + "\\" + (this.Owner as Form1).LogName);
                _log.WriteLine(DateTime.Now + " " + Messages.Form012);
            }
            // The finally block also runs when the thread is aborted, so the log is still written
            // to and closed after Stop.
            try
            {

                // If a check fails, the code it set stays as the result and the calculation is
                // skipped.
                if (CheckGrid())
                {
                    CalculationResult = _grid.BasicCapacityCalculation(_log);

                }
            }
            finally
            {
                if (_log != null)
                {
                    _log.WriteLine(DateTime.Now + " " + Messages.Form015);
                    _log.Close();
                    _log = null;
                }
            }
        }

        /// <summary>
        /// The checks run in order and the first failure wins: regulator flow tables give 4,
        /// station inlet pressures give 5, and pipeline material diameters give 6.
        /// </summary>
        private bool CheckGrid()
        {
            if (!_grid.CheckRegulatorValvePositionFlowTables(_log))
            {
                CalculationResult = 4;
                return false;
            }

            if (!_grid.CheckStationInletPressures(_log))
            {
                CalculationResult = 5;
                return false;
            }

            if (!_grid.CheckPipelineMaterialDiameters(_log))
            {
                CalculationResult = 6;
                return false;
            }

            return true;
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the yellow background a previous run with errors may have left.
                statuslabel.BackColor = System.Drawing.SystemColors.Control;

                SubGrid selectedSubgrid = (SubGrid)subGridBindingSource.Current;

                if (selectedSubgrid != null)
                {
                    // If this throws LicenseException, no thread starts and the catch below shows
                    // the message.
                    License.Instance.CanStartCapacityCalculation(
                        selectedSubgrid.Pipelines.Count,
                        selectedSubgrid.Stations.Count,
                        _grid.SubGrids.Count);

                    t = new Thread(PerformCalculation);
                    // Copies the UI culture so that resource messages written by the worker, such
                    // as the log lines, use the same language as the form.
                    t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    OnCalculating(EventArgs.Empty);
                    t.Start();
                        
                    // Wait in a loop until the calculation is finished or cancelled:
                    while (!t.Join(100))
                        Application.DoEvents();

                    OnSubGridCalculated(Messages.CalculateCapacityForm27);

                    OnCalculatingStopped(EventArgs.Empty);

                    ShowCalculationFinalMessage();
                }
            }
            catch (LicenseException Ex)
            {
                MessageBox.Show(Ex.Message, Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Code -1 means stopped and 0 means success. Codes 4 to 6 come from CheckGrid, and the
        /// other codes come from the calculation. For a code with no case, such as 9, that number
        /// is put into the message text.
        /// </summary>
        private void ShowCalculationFinalMessage()
        {
            string foutmelding;
            switch (CalculationResult)
            {
                case -1: //cancelled:
                    statuslabel.Text = Messages.CalculateCapacityForm02;
                    break;
                case 0:
                    // Refreshes the status with the final time and CalcInfo before the results are
                    // checked.
                    timer1_Tick(null, null);
                    IList<GridError> resultErrors = CalcResultValidator.CheckCapaResults(_grid);
                    // Validation errors do not raise a message box; they only turn the status
                    // yellow with a warning text.
                    if (resultErrors.Count > 0)
                    {
                        foutmelding = Messages.CalculateCapacityForm33;//Calculation completed with errors.
                        statuslabel.Text = foutmelding;
                        statuslabel.BackColor = System.Drawing.Color.Yellow;
                    }
                    break;
                case 1:
                    foutmelding = Messages.CalculateCapacityForm03;
                    statuslabel.Text = foutmelding;
                    MessageBox.Show(foutmelding, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 2:
                    foutmelding = Messages.CalculateCapacityForm04;
                    statuslabel.Text = foutmelding;
                    MessageBox.Show(foutmelding, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 3:
                    foutmelding = Messages.CalculateCapacityForm05;
                    statuslabel.Text = foutmelding;
                    MessageBox.Show(foutmelding, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 4:
                    foutmelding = Messages.CalculateCapacityForm25;
                    statuslabel.Text = foutmelding;
                    MessageBox.Show(foutmelding, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 5:
                    statuslabel.Text = Messages.CalculateCapacityForm28;
                    MessageBox.Show(Messages.CalculateCapacityForm28, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 6:
                    statuslabel.Text = Messages.CalculateCapacityForm29;
                    MessageBox.Show(Messages.CalculateCapacityForm29, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 7:
                    statuslabel.Text = Messages.CalculateCapacityForm31;
                    MessageBox.Show(Messages.CalculateCapacityForm31, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case 8:
                    statuslabel.Text = "Too many iterations in pressure loop (see Grid.CapacityCalculation)";
                    MessageBox.Show("Too many iterations in pressure loop", Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
				default:
					foutmelding = string.Format( Messages.CalculateCapacityForm30, CalculationResult); // Unknown error code.
					statuslabel.Text = foutmelding;
					MessageBox.Show( foutmelding, Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					break;
            }
        }

        private Stopwatch ts = new Stopwatch();

        /// <summary>
        /// TimeSpan.Minutes drops whole hours: 125 s shows "2:05 ", while 1 h 3 min 7 s shows "3:07
        /// ".
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            statuslabel.Text = string.Format("{0:#0}:{1:00} ", ts.Elapsed.Minutes, ts.Elapsed.Seconds) + _grid.CalcInfo;
        }

        /// <summary>
        /// Stop is enabled only during a run, so t is set here. The abort ends the worker, and the
        /// Join loop in btnCalculate_Click then returns and reports -1.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            t.Abort();
            CalculationResult = -1;
        }

        private void CalculateCapacityForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker is still running, which also keeps the Join loop
            // from running on a disposed form.
            e.Cancel = (t != null && t.IsAlive);
        }

		private void cbAlleDeelnetten_CheckedChanged(object sender, EventArgs e)
		{
			// When all subgrids are chosen, picking a single subgrid is turned off.
			netNameComboBox.Enabled = !AllSubGridsCheckBox.Checked;
		}

        private void regulatorsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The limited-stations option is only available while regulators are off.
            limitedCheckBox.Enabled = !regulatorsCheckBox.Checked;
        }

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void subGridBindingSource_CurrentChanged(object sender, System.EventArgs e)
		{
			// Choosing a subgrid in the combo box makes it the grid's active subgrid.
			_grid.ActiveSubGrid = (SubGrid)subGridBindingSource.Current;
		}

		private void CalculateCapacityForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (_grid != null)
			{
				// Unsubscribes so that the grid no longer calls into the closed form.
				_grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
			}
		}

		private void CalculateCapacityForm_Load(object sender, EventArgs e)
		{
			this.CenterToParent();
		}

        private void SetFormFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // A click on any status strip item opens the result-check view for the owner.
            Views.ShowResultaatControle(Owner);
        }

	}
}
