/*
 * Runs the GreenPlus calculation for a Grid and shows its results in a tabbed window. Setting
 * MyGrid binds the grid, subgrid, settings and results binding sources. It then calls
 * SyncCalculationSettings(false) to copy the stored settings into the controls. The calculate
 * button calls SyncCalculationSettings(true) to write the controls back. It then runs
 * GreenPlus2.GreenPlusCalc on a worker thread while the UI keeps pumping messages, and rebinds
 * greenPlusResultsBindingSource. The change handler on that source fills the chart series, the
 * hour table and the report, and tabs refresh when they are selected. The table tab builds a
 * DataTable keyed on hour timestamps. The particle tab animates particle positions with a timer
 * and can record one loop as a GIF. MyGrid must be set before the form loads, because Load reads
 * MyGrid.ActiveSubGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Drawing2D;

using DalvaNex;

using DgvFilterPopup;
using ExtensionMethods;

namespace DalvaNex
{
    public partial class frmGreenPlus : SubForm
    {
        /// <summary>
        /// Signature for listeners that want a short text whenever the shown results change, such
        /// as after clearing results or moving to another hour.
        /// </summary>
        public delegate void CalculationResultsChangeHandler(string Message);

        /// <summary>
        /// Raised with a short message after results are cleared and after a different hour is
        /// applied to the subgrids.
        /// </summary>
        public event CalculationResultsChangeHandler CalculationResultsChange;
        /// <summary>
        /// Raises CalculationResultsChange only when at least one listener is attached.
        /// </summary>
        private void OnCalculationResultsChange(string Message)
        {
            // Invoking a null delegate would throw, so the call happens only when a handler
            // exists.
            if (CalculationResultsChange != null)
                CalculationResultsChange(Message);
        }

        /// <summary>
        /// Raised when a calculation starts, after the button states have been switched.
        /// </summary>
        public event EventHandler Calculating;
        /// <summary>
        /// Disables Calculate and enables Stop so that a second run cannot start while the worker
        /// thread is busy. It then notifies listeners.
        /// </summary>
        private void OnCalculating(EventArgs e)
        {
            btnCalc.Enabled = false;
            btnStop.Enabled = true;

            // Copies the delegate to a local before the null check, so the check and the call see
            // the same handler list.
            EventHandler handler = Calculating;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised when a calculation has ended, whether it finished or was stopped.
        /// </summary>
        public event EventHandler CalculatingStopped;
        /// <summary>
        /// Mirrors OnCalculating: it restores Calculate, disables Stop and notifies listeners.
        /// </summary>
        private void OnCalculatingStopped(EventArgs e)
        {
            btnCalc.Enabled = true;
            btnStop.Enabled = false;

            EventHandler handler = CalculatingStopped;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The settings object bound through greenPlusSettingsBindingSource. It is null when that
        /// source has no current item, and several callers check for null before using it.
        /// </summary>
        public GreenPlus.Settings GreenPlusSettings
        {
            get
            {
                return (GreenPlus.Settings)greenPlusSettingsBindingSource.Current;
            }
        }

        #region Properties


        /// <summary>
        /// Holds the grid's UseStationLimits value from before this form forced it to true. It is
        /// written back when the form is closed or hidden.
        /// </summary>
        private bool currentUseStationLimits;
        /// <summary>
        /// The up to two components plotted in the component chart. A is the most recent drop and B
        /// the one before it.
        /// </summary>
        private IreneObject iioA, iioB;
        /// <summary>
        /// Backing fields for the three period modes chosen with the interval radio buttons.
        /// </summary>
        private bool _singleHour;
        private bool _selection;
        private bool _fullProfile;
        /// <summary>
        /// The supplier last committed in the supplier list. Its peak and syc flows give the
        /// default flow after a jump.
        /// </summary>
        private ProfileConsumer _selectedSupplier;

        /// <summary>
        /// The grid whose subgrids, settings and results this form shows. It is read back from
        /// gridBindingSource, so it is only as current as that source.
        /// </summary>
        public Grid MyGrid
        {
            get
            {
                return (Grid)gridBindingSource.DataSource;
            }
            // The setter binds the grid and moves the subgrid source to the grid's active subgrid.
            // It then reloads all options into the controls.
            set
            {
                // Detaches the position handler so that binding a new grid does not run the
                // subgrid switch logic while the sources are half set up. The handler is attached
                // again right after the position is set.
                subGridsBindingSource.PositionChanged -= subGridsBindingSource_PositionChanged;
                gridBindingSource.DataSource = value;
                subGridsBindingSource.Position = value.SubGrids.IndexOf(value.ActiveSubGrid);
                subGridsBindingSource.PositionChanged += subGridsBindingSource_PositionChanged;

                UpdateGreenPlusCapacityOptions();
            }
        }

        /// <summary>
        /// Refreshes the chart, remembers and overrides the station limit option, rebinds capacity
        /// options, and resets the results and error condition sources. Finally it loads the stored
        /// GreenPlus settings into the controls.
        /// </summary>
        private void UpdateGreenPlusCapacityOptions()
        {
            // RefreshData calls ShowChart, which reads GreenPlusSettings, so the grid must already
            // be bound.
            RefreshData();

            Grid mygrid = (Grid)gridBindingSource.DataSource;
            // Saves the user's setting first, because the next line forces station limits on for
            // as long as this form is in use.
            currentUseStationLimits = mygrid.CapacityOptions.UseStationLimits;
            mygrid.CapacityOptions.UseStationLimits = true;
            capacityOptionsBindingSource.DataSource = mygrid.CapacityOptions;
            greenPlusResultsBindingSource.ResetBindings(false);
            errorConditionsBindingSource.ResetBindings(false);

            SyncCalculationSettings(false);
        }
        #endregion

        #region Form closing and loading
        /// <summary>
        /// Builds the controls, links each child binding source to its member, and adds the
        /// bindings on nested temperature properties.
        /// </summary>
        public frmGreenPlus()
        {
            InitializeComponent();
            capacityOptionsBindingSource.FollowMemberOf("CapacityOptions");
            greenPlusSettingsBindingSource.FollowMemberOf("GreenPlusSettings");
            subGridsBindingSource.FollowMemberOf("SubGrids");
            yearTemperaturesBindingSource.FollowMemberOf("yearTemperatures");
            profileConsumersBindingSource.FollowMemberOf("ProfileConsumers");
            errorConditionsBindingSource.FollowMemberOf("ErrorConditions");
            // Bound here, once their sources list the right items: Mono checks a binding as it
            // is added, and the Designer added these before their sources were set.
            temperatuurTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, "DayTemperature.Celsius", true));
            edtMaxTemperature.DataBindings.Add(new Binding("Text", greenPlusSettingsBindingSource, "UpperTemperature.Celsius", true));
            edtMinTemperature.DataBindings.Add(new Binding("Text", greenPlusSettingsBindingSource, "LowerTemperature.Celsius", true));
        }

        /// <summary>
        /// The table shown on the table tab. It is built up column by column as components are
        /// added, and it is keyed on the hour timestamp.
        /// </summary>
        private DataTable MyDataTable = new DataTable("GreenPlusResultsDataTable");
        /// <summary>
        /// Return value of the last GreenPlusCalc run. It is set to -1 when a run is stopped.
        /// </summary>
        private int CalcResult = -1;

        /// <summary>
        /// Needs MyGrid set beforehand, because it binds results from MyGrid.ActiveSubGrid.
        /// </summary>
        private void frmGreenPlus_Load(object sender, EventArgs e)
        {
            CenterToParent();
            dgvTable.DataSource = MyDataTable;
            dgvHours.AutoGenerateColumns = false;

            // Adds the fixed hour table columns. SetVisibilityOfResults later looks them up by
            // name.
            SetResultColumns();

            greenPlusResultsBindingSource.DataSource = MyGrid.ActiveSubGrid.greenPlusResults;

            // Each form gets a fresh particle settings object. All particle handlers reach it
            // through this binding source.
            greenPlus_SettingsPTBindingSource.DataSource = new GreenPlus.SettingsPT();
            // Binds the averaging length through its m property. Unlike the designer bindings,
            // this one has formatting off.
            edtAveraging.DataBindings.Add(new Binding("Text", greenPlus_SettingsPTBindingSource, "AveragingLength" + ".m"));

            // The particle tab is removed from the tab control at load, and its status label is
            // hidden with it.
            tabControl1.TabPages.Remove(tpParticle);
            tsslParticles.Visible = false;
        }

        /// <summary>
        /// A close by the user only hides the form, so it keeps its state and can be shown again.
        /// Other close reasons, such as application exit, go ahead normally.
        /// </summary>
        private void frmGreenPlus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores the station limit option that UpdateGreenPlusCapacityOptions overrode,
            // before the form is hidden.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                ((Grid)gridBindingSource.DataSource).CapacityOptions.UseStationLimits = currentUseStationLimits;
                e.Cancel = true;
                this.Visible = false;
            }
        }

        /// <summary>
        /// Close button: restores the saved station limit option and hides the form instead of
        /// closing it, like a user close in frmGreenPlus_FormClosing.
        /// </summary>
        private void closeButton_Click(Object sender, EventArgs e)
        {

            ((Grid)gridBindingSource.DataSource).CapacityOptions.UseStationLimits = currentUseStationLimits;
            this.Visible = false;

        }
        #endregion

        #region Calculation settings
        /// <summary>
        /// A fixed temperature shows the single temperature box (Panel1). Day or hour temperatures
        /// show the year temperature list (Panel2). The selected year temperature is marked active
        /// only when fixed is not chosen.
        /// </summary>
        private void rbTemperature_CheckedChanged(object sender, EventArgs e)
        {
            splitTemperature.Panel1Collapsed = !rbFixedTemperature.Checked;
            splitTemperature.Panel2Collapsed = rbFixedTemperature.Checked;

            cbYearTemperatures.Enabled = !rbFixedTemperature.Checked;
            // The list can be empty, and SelectedValue is then null.
            if (cbYearTemperatures.SelectedValue != null)
                (cbYearTemperatures.SelectedValue as YearTemperature).Active = (!rbFixedTemperature.Checked);
        }

        private void cbYearTemperatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            SubGrid sg = SelectedSubgrid;
            if (sg == null) return;
            sg.yearTemperatures.ForEach((yt) => yt.Active = ((object)yt == cbYearTemperatures.SelectedValue));
        }

        /// <summary>
        /// With full profile on, the period covers day 1 up to the selected subgrid's
        /// MinProfileDaysCount. The day and hour inputs are disabled while it is on.
        /// </summary>
        public bool FullProfile
        {
            get
            {
                return _fullProfile;
            }
            set
            {
                _fullProfile = value;
                if (_fullProfile)
                {
                    udStart.Value = 1;
                    // udEnd only accepts 1 to 400, and NumericUpDown throws for a value outside
                    // that range. Math.Max keeps a zero day count at 1.
                    udEnd.Value = Math.Max(udEnd.Minimum, SelectedSubgrid.MinProfileDaysCount);
                    udEnd.Enabled = false;
                    udStart.Enabled = false;
                    udStartHour.Enabled = false;
                }
            }
        }

        /// <summary>
        /// With selection on, all period inputs can be edited, and the stored end moves to midnight
        /// after the last chosen day. For udEnd = 3 in 2021, End becomes 4 January 00:00, so days 1
        /// to 3 are fully included.
        /// </summary>
        public bool Selection
        {
            get
            {
                return _selection;
            }
            set
            {
                _selection = value;
                if (_selection)
                {
                    udStartHour.Enabled = true;
                    udStart.Enabled = true;
                    udEnd.Enabled = true;
                    MyGrid.GreenPlusSettings.End = new DateTime(MyGrid.GreenPlusSettings.Start.Year, 1, 1).AddDays((double)udEnd.Value);
                }

            }
        }

        /// <summary>
        /// Single hour mode copies the start day into the end day, disables the end day, and sets
        /// End to one hour after Start. For example, Start 3 January 06:00 gives End 07:00.
        /// </summary>
        public bool SingleHour
        {
            get
            {
                return _singleHour;
            }
            set
            {
                _singleHour = value;
                if (_singleHour)
                {
                    udEnd.Value = udStart.Value;
                    udStart.Enabled = true;
                    udEnd.Enabled = false;
                    udStartHour.Enabled = true;
                    MyGrid.GreenPlusSettings.End = MyGrid.GreenPlusSettings.Start.AddHours(1);
                }
            }
        }

        /// <summary>
        /// Handles all three interval radio buttons. All three setters run on every call, but each
        /// acts only when its own mode is checked, so only the checked mode changes the controls.
        /// </summary>
        private void rbInterval_CheckedChanged(object sender, EventArgs e)
        {
            FullProfile = rbFullProfile.Checked;
            SingleHour = rbSingleHour.Checked;
            Selection = rbSelection.Checked;
        }

        private void udStartHour_ValueChanged(object sender, EventArgs e)
        {
        }

        private void udEnd_ValueChanged(object sender, EventArgs e)
        {
            udStart.Value = Math.Min(udStart.Value, udEnd.Value);
        }

        private void udStart_ValueChanged(object sender, EventArgs e)
        {
            udEnd.Value = Math.Max(udStart.Value, udEnd.Value);
        }

        /// <summary>
        /// Erases all GreenPlus results. The button stays disabled until the next calculation
        /// completes.
        /// </summary>
        private void btnErase_Click(object sender, EventArgs e)
        {
            ClearGreenPlusResults();
        }

        /// <summary>
        /// Drops the results of every subgrid, not only the selected one. It then resets the grid
        /// bindings so that dependent sources see the nulls, and tells listeners.
        /// </summary>
        private void ClearGreenPlusResults()
        {
            btnErase.Enabled = false;
            MyGrid.SubGrids.ForEach((sg) => sg.greenPlusResults = null);
            gridBindingSource.ResetBindings(false);

            OnCalculationResultsChange("Results cleared");
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for a choice the user makes, so setting the list
        /// from code does not overwrite the flow field.
        /// </summary>
        private void cbSupplier_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectedSupplier = (ProfileConsumer)cmbSupplier.SelectedItem;
        }

        /// <summary>
        /// Setting a supplier fills the after-jump flow with minus the smaller of its peak and syc
        /// flows, in the current flow units. For peak 500 and syc 300 the box shows -300.
        /// SyncCalculationSettings negates the text again when it stores Qafter.
        /// </summary>
        public ProfileConsumer SelectedSupplier
        {
            get
            {
                return _selectedSupplier;
            }
            set
            {
                _selectedSupplier = value;
                edtQafter.Text = (-1.0 * Math.Min(_selectedSupplier.PeakConsumption.GetValueInUnit(ViewOptions.Instance.FlowUnits), _selectedSupplier.syc.GetValueInUnit(ViewOptions.Instance.FlowUnits))).ToString();
            }
        }

        #region Calculation
        /// <summary>
        /// Setting the type checks the matching radio button. That runs
        /// calculationType_CheckedChanged, which shows or hides the jump and bounds groups.
        /// </summary>
        public GreenPlus.eGreenPlusCalculationType CalculationType
        {
            get
            {
                return _calculationType;
            }
            set
            {
                _calculationType = value;
                switch (_calculationType)
                {
                    case GreenPlus.eGreenPlusCalculationType.basic:
                        rbCalculationBasic.Checked = true;
                        break;
                    case GreenPlus.eGreenPlusCalculationType.jump:
                        rbCalculationJump.Checked = true;
                        break;
                    case GreenPlus.eGreenPlusCalculationType.bounds:
                        rbCalculationBounds.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Also written directly by calculationType_CheckedChanged, so the radio buttons and this
        /// field stay in step without going through the setter.
        /// </summary>
        private GreenPlus.eGreenPlusCalculationType _calculationType;

        /// <summary>
        /// Body of the worker thread. It opens a log file when it can, runs the calculation on
        /// MyGrid, and records the result code in CalcResult.
        /// </summary>
        private void LocalWork()
        {
            StreamWriter logfile = null;
            string logdir = Directories.Instance.LogDir;
            // A log is written only if the log directory exists and the current Windows identity
            // has write access to it. Otherwise the calculation runs with a null log.
            // File.CreateText overwrites a log of the same name.
            if (Directory.Exists(logdir) && FileTools.CheckAccess(System.Security.Principal.WindowsIdentity.GetCurrent(), logdir, System.Security.AccessControl.FileSystemRights.WriteData))
                logfile = File.CreateText(logdir + "\\" + ((Form1)this.Owner).LogName);
            // The finally block closes the log even when the calculation throws or the thread is
            // aborted from btnStop_Click.
            try
            {
                if (logfile != null) logfile.WriteLine(DateTime.Now + " " + DalvaNex.Properties.Messages.Form012);
                CalcResult = GreenPlus2.GreenPlusCalc(MyGrid, logfile);
                if (logfile != null) logfile.WriteLine(MyGrid.GreenPlusInfo);
                if (logfile != null) logfile.WriteLine(DateTime.Now + " " + DalvaNex.Properties.Messages.Form015);
            }
            finally
            {
                if (logfile != null) logfile.Close();
            }
        }

        /// <summary>
        /// The running calculation thread. btnStop_Click aborts it.
        /// </summary>
        System.Threading.Thread t;
        /// <summary>
        /// Measures calculation time for the status line that timer1_Tick writes.
        /// </summary>
        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Runs a calculation only with the GreenPlus module licensed. It writes the controls into
        /// the settings first, and a jump calculation also needs a supplier and two different
        /// flows. The UI thread waits in 100 ms steps and pumps messages in between, so the window
        /// stays responsive and Stop can be clicked.
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            if (!License.Instance.GreenPlusModule) return;

            // Must come before the jump checks, because those read Qbefore and Qafter, which this
            // call parses from the text boxes.
            SyncCalculationSettings(true);

            if (CalculationType == GreenPlus.eGreenPlusCalculationType.jump)
            {
                if (cmbSupplier.SelectedItem == null)
                {
                    tsslStatus.Text = DalvaNex.Properties.Messages.frmGreenPlus21;
                    return;
                }
                // Equal before and after flows give no jump, so the run is refused with a status
                // message.
                if (GreenPlusSettings.Qbefore.m3h == GreenPlusSettings.Qafter.m3h)
                {
                    tsslStatus.Text = DalvaNex.Properties.Messages.frmGreenPlus20;
                    return;
                }
            }

            OnCalculating(EventArgs.Empty);
            // Restarts the stopwatch and enables the 200 ms timer, which shows elapsed time and
            // progress text while the worker runs.
            sw.Restart();
            this.timer1.Enabled = true;
            try
            {
                t = new System.Threading.Thread(LocalWork);
                // The worker uses the UI thread's culture, so resource messages written during the
                // run are in the same language.
                t.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                t.Start();
                // Join returns false after 100 ms while the worker is still running. DoEvents then
                // processes pending input, including the Stop button.
                while (!t.Join(100))
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                // Rebinds results even if the run failed or was aborted. Assigning a new source
                // raises DataSourceChanged by itself. When the source already held an object, the
                // reference may be unchanged, so the bindings are reset and the change handler is
                // called by hand.
                if (greenPlusResultsBindingSource.DataSource == null)
                    greenPlusResultsBindingSource.DataSource = SelectedSubgrid.greenPlusResults;
                else
                {
                    greenPlusResultsBindingSource.ResetBindings(false);
                    greenPlusResultsBindingSource_DataSourceChanged(null, null);
                }
                OnCalculatingStopped(EventArgs.Empty);
                // The table tab's columns and rows come from the previous results, so they are
                // cleared.
                ClearTable();
                sw.Stop();
                this.timer1.Enabled = false;
                // A final tick writes the finished elapsed time and the last progress text after
                // the timer has stopped.
                timer1_Tick(null, null);
            }
            // Reached only when the finally block completes without an exception.
            btnErase.Enabled = true;
        }

        /// <summary>
        /// Copies settings between the controls and GreenPlusSettings. With true it stores the
        /// control values before a run. With false it shows the stored values. Nothing happens
        /// while no settings object is current.
        /// </summary>
        private void SyncCalculationSettings(bool toGreenPlus)
        {
            if (GreenPlusSettings != null)
            {
                if (toGreenPlus)
                {
                    GreenPlusSettings.GreenPlusCalculationtype = CalculationType;
                    GreenPlusSettings.UseDefaultDayTemperatures = rbFixedTemperature.Checked;
                    // Error conditions apply only when the box is checked and the selected subgrid
                    // has an error condition list.
                    GreenPlusSettings.ApplyErrorCondition = (cbErrorConditions.Checked && SelectedSubgrid.ErrorConditions != null);
                    GreenPlusSettings.UseDayTemperatures = rbDayTemperature.Checked;
                    // Day numbers start at 1: udStart = 3 gives 3 January of the start year. The
                    // next line keeps that date and adds the start hour, so udStartHour = 6 gives
                    // 3 January 06:00. The next line reads Start back through
                    // MyGrid.GreenPlusSettings.
                    GreenPlusSettings.Start = new DateTime(MyGrid.GreenPlusSettings.Start.Year, 1, 1).AddDays((double)(udStart.Value - 1));
                    GreenPlusSettings.Start = MyGrid.GreenPlusSettings.Start.Date.AddHours((int)udStartHour.Value);
                    if ((CalculationType == GreenPlus.eGreenPlusCalculationType.jump) && (cmbSupplier.SelectedItem != null))
                    {
                        GreenPlusSettings.Supplier = (ProfileConsumer)cmbSupplier.SelectedItem;
                        double qbefore, qafter;
                        // Empty or unparsable text counts as zero flow and is written back as 0.
                        // Otherwise the value is negated, matching the negated display in
                        // SelectedSupplier and in the load branch below.
                        if (String.IsNullOrWhiteSpace(edtQbefore.Text) || !double.TryParse(edtQbefore.Text, out qbefore))
                        {
                            GreenPlusSettings.Qbefore.SetValueInUnit(0.0, ViewOptions.Instance.FlowUnits);
                            edtQbefore.Text = "0";
                        }
                        else
                        {
                            GreenPlusSettings.Qbefore.SetValueInUnit(-1.0 * qbefore, ViewOptions.Instance.FlowUnits);
                        }
                        if (String.IsNullOrWhiteSpace(edtQafter.Text) || !double.TryParse(edtQafter.Text, out qafter))
                        {
                            GreenPlusSettings.Qafter.SetValueInUnit(0.0, ViewOptions.Instance.FlowUnits);
                            edtQafter.Text = "0";
                        }
                        else
                        {
                            GreenPlusSettings.Qafter.SetValueInUnit(-1.0 * qafter, ViewOptions.Instance.FlowUnits);
                        }
                    }
                    // Single hour mode ends one hour after Start. Any other mode ends at midnight
                    // after day udEnd, for example udEnd = 31 gives 1 February 00:00.
                    if (SingleHour)
                    {
                        MyGrid.GreenPlusSettings.End = MyGrid.GreenPlusSettings.Start.AddHours(1);
                    }
                    else
                    {
                        MyGrid.GreenPlusSettings.End = new DateTime(MyGrid.GreenPlusSettings.Start.Year, 1, 1).AddDays((double)udEnd.Value);
                    }
                    // Full profile replaces both ends. Start becomes 1 January, and End lies
                    // MinProfileDaysCount days later, counted over the whole grid when all
                    // subgrids are used and over the selected subgrid otherwise. With 365 days in
                    // 2021, End is 1 January 2022.
                    if (_fullProfile)
                    {
                        GreenPlusSettings.Start = new DateTime(GreenPlusSettings.Start.Year, 1, 1);
                        if (cbAlleDeelnetten.Checked)
                            GreenPlusSettings.End = new DateTime(GreenPlusSettings.Start.Year, 1, 1).AddDays(MyGrid.MinProfileDaysCount);
                        else
                            GreenPlusSettings.End = new DateTime(GreenPlusSettings.Start.Year, 1, 1).AddDays(SelectedSubgrid.MinProfileDaysCount);
                    }
                    // Stores the chosen error condition on the selected subgrid only when error
                    // conditions are switched on.
                    if (cbErrorConditions.Checked)
                    {
                        SelectedSubgrid.ActiveErrorCondition = (GreenPlus.ErrorCondition)cmbErrorCondition.SelectedItem;
                    }
                }
                else
                {
                    // Setting CalculationType also checks the matching radio button.
                    CalculationType = GreenPlusSettings.GreenPlusCalculationtype;
                    cbErrorConditions.Checked = GreenPlusSettings.ApplyErrorCondition;

                    // When a subgrid is selected, error conditions stay checked only if that
                    // subgrid has any. The check box is disabled for a subgrid with none, and the
                    // stored active condition is selected when the list contains it.
                    if (SelectedSubgrid != null)
                    {
                        cbErrorConditions.Checked = (GreenPlusSettings.ApplyErrorCondition && (SelectedSubgrid.ErrorConditions.Count > 0));
                        cbErrorConditions.Enabled = SelectedSubgrid.ErrorConditions.Count > 0;

                        if ((SelectedSubgrid.ActiveErrorCondition != null) && cmbErrorCondition.Items.Contains(SelectedSubgrid.ActiveErrorCondition))
                            cmbErrorCondition.SelectedItem = SelectedSubgrid.ActiveErrorCondition;
                    }

                    // The stored supplier is selected only if it belongs to the selected subgrid,
                    // because the supplier list holds only that subgrid's suppliers.
                    if ((MyGrid.GreenPlusSettings.Supplier != null) && ((SelectedSubgrid) == MyGrid.GreenPlusSettings.Supplier.Parent))
                        cmbSupplier.SelectedItem =  MyGrid.GreenPlusSettings.Supplier;

                    // Flows are shown negated, as the reverse of the negation applied when they
                    // are stored.
                    edtQbefore.Text = (-1.0 * GreenPlusSettings.Qbefore.GetValueInUnit(ViewOptions.Instance.FlowUnits)).ToString();
                    edtQafter.Text = (-1.0 * GreenPlusSettings.Qafter.GetValueInUnit(ViewOptions.Instance.FlowUnits)).ToString();

                    rbFixedTemperature.Checked = GreenPlusSettings.UseDefaultDayTemperatures;
                    rbHourTemperature.Checked = (!GreenPlusSettings.UseDefaultDayTemperatures && !GreenPlusSettings.UseDefaultDayTemperatures);
                    rbDayTemperature.Checked = (GreenPlusSettings.UseDayTemperatures && !GreenPlusSettings.UseDefaultDayTemperatures);

                    // A stored start hour of 0 selects the day range mode, and any other hour
                    // selects single hour mode. Checking the radio button runs
                    // rbInterval_CheckedChanged, which can rewrite End.
                    if (GreenPlusSettings.StartHour == 0)
                        rbSelection.Checked = true;
                    else
                        rbSingleHour.Checked = true;
                    // In full profile mode the day inputs are disabled and already hold the
                    // profile range, so they are not overwritten.
                    if (!_fullProfile)
                    {
                        udStartHour.Value = GreenPlusSettings.StartHour;
                        udStart.Value = GreenPlusSettings.StartDay;
                        udEnd.Value = GreenPlusSettings.LastDay;
                    }
                }
            }
        }

        /// <summary>
        /// Shows elapsed minutes and seconds with the calculation's progress text. For 75 s the
        /// status starts with 1:15.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            tsslStatus.Text = string.Format("{0:#0}:{1:00} {2}", sw.Elapsed.Minutes, sw.Elapsed.Seconds, MyGrid.GreenPlusInfo);
        }

        /// <summary>
        /// Aborts the worker thread, which ends the Join loop in btnCalc_Click and lets its finally
        /// block rebind whatever results exist. A stop message is appended to the progress text,
        /// and -1 is recorded as the result.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            t.Abort();
            MyGrid.GreenPlusInfo += DalvaNex.Properties.Messages.GreenPlusInfo_Status1;
            CalcResult = -1;
        }

        // kind of get lazy loading, load results viewers as they are opened for performance reasons
        public void RefreshTabs()
        {
            // The results tab shows the time stamp and comment of the bound results, blank when
            // there are none, and redraws the chart.
            if (tabControl1.SelectedTab == tpResults)
            {
                if (greenPlusResultsBindingSource.DataSource == null)
                {
                    lTimestamp.Text = "";
                    textBox2.Text = "";
                }
                else
                {
                    lTimestamp.Text = (greenPlusResultsBindingSource.DataSource as GreenPlus.Results).TimeStamp.ToShortDateString();
                    textBox2.Text = (greenPlusResultsBindingSource.DataSource as GreenPlus.Results).Comment;
                }
                ShowChart();
            }
            else if (tabControl1.SelectedTab == tpReport)
            {
                rtbReport.Clear();
                // The report is rebuilt from the selected subgrid each time its tab is opened.
                rtbReport.Lines = GreenPlus2.GreenPlusReport(SelectedSubgrid).ToArray();
            }
            else if (tabControl1.SelectedTab == tpCalc)
            {
                dgvHours.Visible = false;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshTabs();
        }

        /// <summary>
        /// Handles CurrentChanged on the hour rows. The selected row index is applied as the hour
        /// to show in every subgrid whose results have that many hours. Listeners are then told so
        /// they can redraw. A position of -1 means no row, and then nothing is applied.
        /// </summary>
        private void hoursBindingSource_PositionChanged(object sender, EventArgs e)
        {
            int position = hoursBindingSource.Position;
            if (position < 0) return;
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                if (sg.greenPlusResults != null)
                    if (position < sg.greenPlusResults.Hours.Count)
                    {
                        sg.SetCapacityResult(sg.greenPlusResults.Hours[position].HourlyData);
                    }
            }
            OnCalculationResultsChange("GreenPlus Hours");
        }

        #endregion
        #endregion Form closing
        #region Results
        /// <summary>
        /// GIF recording state for the particle animation. gEnc is null except while a loop is
        /// being recorded into gifStream.
        /// </summary>
        private GifEncoder gEnc;
        private System.IO.MemoryStream gifStream;

        #region Chart

        /// <summary>
        /// Maps a click on the time chart to an hour row. The pixel is turned into a percentage of
        /// the chart, then of the chart area, then of the inner plot. With a 1000 px wide chart, a
        /// click at x = 600 gives 60%. With the area spanning 0 to 100% and the plot at X 10 and
        /// width 80, that becomes 62.5%. With 48 hours the position is row 30.
        /// </summary>
        private void chResults_MouseClick(object sender, MouseEventArgs e)
        {
            chResults.Focus();
            // In duration mode the x axis is a rank, not a time, so a click does not pick an hour.
            if (cbByDuration.Checked) return;
            PointF p = new PointF((100.0f * e.X) / chResults.Width, (100.0f * e.Y) / chResults.Height);
            ElementPosition ep = chResults.ChartAreas[0].Position;
            p = new PointF((100.0f * (p.X - ep.X)) / ep.Width, (100.0f * (p.Y - ep.Y)) / ep.Height);
            ep = chResults.ChartAreas[0].InnerPlotPosition;
            p = new PointF((100.0f * (p.X - ep.X)) / ep.Width, (100.0f * (p.Y - ep.Y)) / ep.Height);
            if (hoursBindingSource.Count > 0)
            {
                hoursBindingSource.Position = (int)((hoursBindingSource.Count) * p.X / 100);
            }
        }

        /// <summary>
        /// Accepts a map point or a component of one of the four supported kinds. Any other data is
        /// refused.
        /// </summary>
        private void chResults_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) != null) e.Effect = DragDropEffects.Move;
            else if (e.Data.GetData(typeof(Station)) != null ||
                    e.Data.GetData(typeof(Pipeline)) != null ||
                    e.Data.GetData(typeof(Consumer)) != null ||
                    e.Data.GetData(typeof(ProfileConsumer)) != null) e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// Plots the component under a dropped map point. The component becomes series A and the
        /// previous A moves to B. A component already shown only has its check box checked again. A
        /// drop that does not resolve to a station, pipeline, consumer or profile consumer is
        /// ignored.
        /// </summary>
        private void chResults_DragDrop(object sender, DragEventArgs e)
        {
            IreneObject io = null;
            string iiotext = "";
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) != null)
            {
                GeoObjects.GeoPointD p = (GeoObjects.GeoPointD)e.Data.GetData(typeof(GeoObjects.GeoPointD));
                // Takes the first component found near the point, using the form's mouse
                // tolerance.
                List<IreneObject> ios = MyGrid.SearchItem(p, ViewInterface.MouseTolerance(4.24));
                if (ios.Count == 0) return;
                io = ios[0];
                if ((!(io is Station)) && (!(io is Pipeline)) && (!(io is Consumer)) && (!(io is ProfileConsumer))) return;
            }
            // When the data is not a map point, io is still null here, so the final else returns.
            if (io is Station)
            {
                if ((io as Station).IsCompressor())
                    iiotext = DalvaNex.Properties.Messages.frmGreenPlus16 + ": " + io.Code;
                else
                    iiotext = DalvaNex.Properties.Messages.frmGreenPlus15 + ": " + io.Code;
            }
            else if (io is Pipeline)
            {
                iiotext = DalvaNex.Properties.Messages.frmGreenPlus19 + ": " + io.Code;
            }
            else if (io is Consumer)
            {
                iiotext = DalvaNex.Properties.Messages.frmGreenPlus17 + ": " + io.Code;
            }
            else if (io is ProfileConsumer)
            {
                if ((io as ProfileConsumer).IsSupplier())
                    iiotext = DalvaNex.Properties.Messages.frmGreenPlus18 + ": " + io.Code;
                else
                    iiotext = DalvaNex.Properties.Messages.frmGreenPlus17 + ": " + io.Code;
            }
            else return;
            // Example: dropping X and then Y gives A = Y and B = X. Dropping a third component Z
            // gives A = Z and B = Y, so X is no longer plotted.
            if ((iioA!=io)&&(iioB!=io))
            {
                iioB = iioA;
                cbB.Text = cbA.Text;
                iioA = io;
                cbA.Text = iiotext;
                cbA.Checked = iioA != null;
                cbB.Checked = iioB != null;
                cbA.Visible = iioA != null;
                cbB.Visible = iioB != null;
            }
            else
            {
                if (iioA == io) cbA.Checked = true;
                if (iioB == io) cbB.Checked = true;
            }
            if (cbByDuration.Checked)
            {
                FillComponentSeriesByDuration(0);
                FillComponentSeriesByDuration(1);
            }
            else
            {
                FillComponentSeries(0);
                FillComponentSeries(1);
            }
            // Checking the component radio button redraws through GraphTypeChanged. If it is
            // already checked, the chart is redrawn directly.
            if (!rbComponent.Checked)
            {
                rbComponent.Checked = true;
            }
            else
            {
                ShowChart();
            }
        }

        /// <summary>
        /// Refills the buffer and temperature limit series from all result hours. An infinite
        /// buffer time (TimeSpan.MaxValue) is stored as 100000 hours. ShowChartTimeBuffer ignores
        /// that value when scaling.
        /// </summary>
        void FillSeries(GreenPlus.Results gpr)
        {

            chResults.Series["Tbuffer"].Points.Clear();
            chResults.Series["Qbuffer"].Points.Clear();
            chResults.Series["TempMax"].Points.Clear();
            chResults.Series["TempMin"].Points.Clear();

            foreach (GreenPlus.HourlyResult hr in gpr.Hours)
            {
                chResults.Series["Tbuffer"].Points.AddXY(hr.TimeStamp, hr.Tbuffer == TimeSpan.MaxValue ? 100000.0 : hr.Tbuffer.TotalHours);
                chResults.Series["Qbuffer"].Points.AddXY(hr.TimeStamp, hr.Qbuffer);
                chResults.Series["TempMax"].Points.AddXY(hr.TimeStamp, hr.TempMax.Celsius);
                chResults.Series["TempMin"].Points.AddXY(hr.TimeStamp, hr.TempMin.Celsius);
            }
        }

        /// <summary>
        /// Fills the pressure, flow and power series for component 0 (A) or 1 (B) over time. The
        /// component's own subgrid supplies the results. The series are cleared first, and they
        /// stay empty when that subgrid has no results.
        /// </summary>
        void FillComponentSeries(int serie)
        {
            IreneObject io;
            if (serie == 0) io = iioA; else io = iioB;
            if (io == null) return;
            Series sqin, sfin, spin;
            InitializeSeries(serie, out sqin, out sfin, out spin);
            SubGrid mygrid = io.Parent;
            if (mygrid.greenPlusResults == null) return;
            if (io is Station)
            {
                Station ist = (Station)io;
                double fact = 1.0;
                // Compressor flow is plotted negated. Power is plotted only for compressors and is
                // computed per hour from flow, outlet and inlet pressure, gas temperature and the
                // subgrid's gas.
                if (ist.IsCompressor()) fact = -1.0;
                foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                {
                    sqin.Points.AddXY(hr.TimeStamp, hr.HourlyData.StationResults[ist].P.mbar);
                    sfin.Points.AddXY(hr.TimeStamp, fact * hr.HourlyData.StationResults[ist].Q.m3h);
                    if (ist.IsCompressor())
                        spin.Points.AddXY(hr.TimeStamp, GreenPlus2.CompressionPower(hr.HourlyData.StationResults[ist].Q, hr.HourlyData.StationResults[ist].P, MyGrid.CapacityOptions.GasTemperature, hr.HourlyData.StationResults[ist].Pin, mygrid.selectedGas));
                }
            }
            else if (io is ProfileConsumer)
            {
                ProfileConsumer pc = (ProfileConsumer)io;
                double fact = 1.0;
                foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                {
                    Pressure p = hr.HourlyData.ProfileConsumerResults[pc].P;
                    // Negative pressures are plotted as zero, the same for consumers and pipeline
                    // ends below.
                    if (p.mbar < 0.0) p.mbar = 0.0;
                    sqin.Points.AddXY(hr.TimeStamp, p.GetValueInUnit(ViewOptions.Instance.PressureUnits));
                    // Supplier flow is plotted negated.
                    if (pc.IsSupplier())
                        fact = -1.0;
                    sfin.Points.AddXY(hr.TimeStamp, fact *
                        hr.HourlyData.ProfileConsumerResults[pc].Q.m3h);
                }
            }
            else if (io is Consumer)
            {
                Consumer cc = (Consumer)io;
                foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                {
                    Pressure p = hr.HourlyData.NodeConsumerResults[cc].P;
                    if (p.mbar < 0.0) p.mbar = 0.0;
                    sqin.Points.AddXY(hr.TimeStamp, p.GetValueInUnit(ViewOptions.Instance.PressureUnits));
                    sfin.Points.AddXY(hr.TimeStamp, hr.HourlyData.NodeConsumerResults[cc].Q.m3h);
                }
            }
            else if (io is Pipeline)
            {
                Pipeline pl = (Pipeline)io;
                // Pipeline points carry two Y values, the pressure at each end, so the pressure
                // series needs two values per point.
                sqin.YValuesPerPoint = 2;
                foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                {
                    Pressure p1 = hr.HourlyData.MainResults[pl].P1;
                    if (p1.mbar < 0.0) p1.mbar = 0.0;
                    Pressure p2 = hr.HourlyData.MainResults[pl].P2;
                    if (p2.mbar < 0.0) p2.mbar = 0.0;
                    sqin.Points.AddXY(hr.TimeStamp, p1.GetValueInUnit(ViewOptions.Instance.PressureUnits), p2.GetValueInUnit(ViewOptions.Instance.PressureUnits));
                    // Pipeline flow is plotted as an absolute value, so the flow direction does
                    // not affect the curve.
                    sfin.Points.AddXY(hr.TimeStamp, Math.Abs(hr.HourlyData.MainResults[pl].Q.m3h));
                }
            }
        }

        /// <summary>
        /// Builds duration curves: each quantity is sorted from high to low and sampled at
        /// GreenPlus.Nduration evenly spaced ranks. With 8760 hours and 100 samples, rank 1 takes
        /// index 87 and rank 99 takes index 8672. Power is filled only for stations, and stays zero
        /// for other kinds.
        /// </summary>
        void FillComponentSeriesByDuration(int serie)
        {
            IreneObject io;
            if (serie == 0) io = iioA; else io = iioB;
            if (io == null) return;
            SubGrid mygrid = io.Parent;
            if (mygrid.greenPlusResults == null) return;
            int len = mygrid.greenPlusResults.Hours.Count;
            // With no hours there is nothing to sort, and the series are left untouched.
            if (len > 0)
            {
                Series sqin, sfin, spin;
                InitializeSeries(serie, out sqin, out sfin, out spin);
                double[] flowdur = new double[len];
                double[] powdur = new double[len];
                double[] pregdur = new double[len];
                int ii = 0;
                if (io is Station)
                {
                    Station ist = (io as Station);
                    double fact = 1.0;
                    if (ist.IsCompressor()) fact = -1.0;
                    foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                    {
                        flowdur[ii] = fact * hr.HourlyData.StationResults[ist].Q.m3h;
                        powdur[ii] = GreenPlus2.CompressionPower(hr.HourlyData.StationResults[ist].Q, hr.HourlyData.StationResults[ist].P, MyGrid.CapacityOptions.GasTemperature, hr.HourlyData.StationResults[ist].Pin, mygrid.selectedGas);

                        // Station pressure is kept in mbar. The other kinds are converted to the
                        // display pressure unit below.
                        pregdur[ii] = hr.HourlyData.StationResults[ist].P.mbar;
                        ii++;
                    }
                }
                else if (io is ProfileConsumer)
                {
                    ProfileConsumer pc = (ProfileConsumer)io;
                    double fact = 1.0;
                    if (pc.IsSupplier()) fact = -1.0;
                    int pcidx = mygrid.ProfileConsumers.IndexOf(pc);
                    foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                    {
                        ProfileConsumerResult pcr = hr.HourlyData.ProfileConsumerResults[pc];
                        flowdur[ii] = fact * pcr.Q.m3h;
                        // Pressures that are zero or negative are counted as zero.
                        if (pcr.P.mbar > 0.0)
                        {
                            pregdur[ii] = pcr.P.GetValueInUnit(ViewOptions.Instance.PressureUnits);
                        }
                        else pregdur[ii] = 0.0;
                        ii++;
                    }
                }
                else if (io is Consumer)
                {
                    Consumer cc = (Consumer)io;
                    foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                    {
                        flowdur[ii] = hr.HourlyData.NodeConsumerResults[cc].Q.m3h;
                        if (hr.HourlyData.NodeConsumerResults[cc].P.mbar > 0.0)
                        {
                            pregdur[ii] = hr.HourlyData.NodeConsumerResults[cc].P.GetValueInUnit(ViewOptions.Instance.PressureUnits);
                        }
                        else pregdur[ii] = 0.0;
                        ii++;
                    }
                }
                else if (io is Pipeline)
                {
                    Pipeline pl = (Pipeline)io;
                    foreach (GreenPlus.HourlyResult hr in mygrid.greenPlusResults.Hours)
                    {
                        flowdur[ii] = Math.Abs(hr.HourlyData.MainResults[pl].Q.m3h);
                        // The lower of the two end pressures gives the duration curve for a
                        // pipeline.
                        Pressure pmin = hr.HourlyData.MainResults[pl].P1 > hr.HourlyData.MainResults[pl].P2 ? hr.HourlyData.MainResults[pl].P2 : hr.HourlyData.MainResults[pl].P1;
                        if (pmin.mbar > 0.0)
                        {
                            pregdur[ii] = pmin.GetValueInUnit(ViewOptions.Instance.PressureUnits);
                        }
                        else pregdur[ii] = 0.0;
                        ii++;
                    }
                }
                // Sorting ascending and then reversing gives descending order, so rank 0 is the
                // largest value.
                Array.Sort(flowdur); Array.Reverse(flowdur);
                Array.Sort(pregdur); Array.Reverse(pregdur);
                Array.Sort(powdur); Array.Reverse(powdur);
                for (int jj = 0; jj < GreenPlus.Nduration; jj++)
                {
                    // jj * len / Nduration uses integer division and stays below len for every jj,
                    // so no index runs past the array.
                    sqin.Points.AddXY(jj, pregdur[jj * len / GreenPlus.Nduration]);
                    sfin.Points.AddXY(jj, flowdur[jj * len / GreenPlus.Nduration]);
                    spin.Points.AddXY(jj, powdur[jj * len / GreenPlus.Nduration]);
                }
            }
        }

        /// <summary>
        /// Picks the A series for index 0 and the B series otherwise, and clears their points
        /// before they are refilled.
        /// </summary>
        private void InitializeSeries(int ii, out Series sPres, out Series sFlow, out Series sPowe)
        {
            if (ii == 0)
            {
                sPres = chResults.Series["PressureA"];
                sFlow = chResults.Series["FlowA"];
                sPowe = chResults.Series["PowerA"];
            }
            else
            {
                sPres = chResults.Series["PressureB"];
                sFlow = chResults.Series["FlowB"];
                sPowe = chResults.Series["PowerB"];
            }
            sPres.Points.Clear();
            sFlow.Points.Clear();
            sPowe.Points.Clear();
        }

        private void cbByDuration_CheckedChanged(object sender, EventArgs e)
        {
            ShowChart();
        }

        /// <summary>
        /// Sets the x axis for duration curves: plain numbers from 0 to Nduration - 1, with no
        /// custom labels.
        /// </summary>
        private void SetDurationChart()
        {
            chResults.ChartAreas[0].AxisX.CustomLabels.Clear();

            chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Number;
            chResults.ChartAreas[0].AxisX.Minimum = 0;
            chResults.ChartAreas[0].AxisX.Maximum = GreenPlus.Nduration - 1;
            chResults.ChartAreas[0].AxisX.LabelStyle.Format = "0";
            chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus07;
            chResults.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
        }

        /// <summary>
        /// Sets the time axis to run from midnight of the first hour to midnight after the last
        /// hour of the selected subgrid's results. For hours 3 January 06:00 to 23:00 the span is
        /// exactly one day, so labels show hours. A longer span switches to M-d day labels.
        /// </summary>
        private void SetTimeChart()
        {
            chResults.ChartAreas[0].AxisX.CustomLabels.Clear();
            chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Hours;
            chResults.ChartAreas[0].AxisX.LabelStyle.Format = "H:mm";
            chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus09;
            chResults.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            if (SelectedSubgrid.greenPlusResults != null)
            {
                List<GreenPlus.HourlyResult> greenhours = SelectedSubgrid.greenPlusResults.Hours;
                if (greenhours.Count > 0)
                {
                    DateTime mintime = greenhours.First().TimeStamp.Date;
                    DateTime maxtime = greenhours.Last().TimeStamp.Date.AddDays(1.0);
                    chResults.ChartAreas[0].AxisX.Minimum = mintime.ToOADate();
                    chResults.ChartAreas[0].AxisX.Maximum = maxtime.ToOADate();
                    if ((maxtime - mintime) > TimeSpan.FromDays(1.0))
                    {
                        chResults.ChartAreas[0].AxisX.LabelStyle.Format = "M-d";
                        chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus08;
                        chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Days;
                    }
                    else
                    {
                        chResults.ChartAreas[0].AxisX.LabelStyle.Format = "H:mm";
                        chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Hours;
                        chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus09;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides result controls and series to suit the calculation type that the settings
        /// hold. Without results, or with zero hours, the grid, scroll bar, chart and graph options
        /// are hidden. GreenPlusSettings must not be null here.
        /// </summary>
        private void SetVisibilityOfResults()
        {
            GreenPlus.Results gpr = greenPlusResultsBindingSource.DataSource as GreenPlus.Results;
            if (gpr == null) {
                dgvHours.Visible = false;
                vsbResults.Visible = false;
                chResults.Visible = false;
                gbGraph.Visible = false;
                return;
            }
            dgvHours.Visible = gpr.Hours.Count > 0;
            chResults.Visible = gpr.Hours.Count > 0;
            vsbResults.Visible = gpr.Hours.Count > 0;
            gbGraph.Visible = gpr.Hours.Count > 0;
            // The scroll bar covers all hours. When error condition data exists, its count sets
            // the maximum instead.
            if (gpr.Hours.Count > 0) vsbResults.Maximum = gpr.Hours.Count-1;
            if (gpr.ErrorConditionData.Count > 0) vsbResults.Maximum = gpr.ErrorConditionData.Count-1;
            rbComponent.Visible = GreenPlusSettings.CalcBasic;
            rbQbuffer.Visible = GreenPlusSettings.CalcBasic;
            // The graph options panel is used only by the basic calculation, so it is collapsed
            // for jump and bounds runs.
            splitChart.Panel2Collapsed = GreenPlusSettings.CalcJump || GreenPlusSettings.CalcBounds;
            chResults.Series["Tbuffer"].Enabled = GreenPlusSettings.CalcJump;
            chResults.Series["TempMax"].Enabled = GreenPlusSettings.CalcBounds;
            chResults.Series["TempMin"].Enabled = GreenPlusSettings.CalcBounds;
            chResults.Series["Qbuffer"].Enabled = GreenPlusSettings.CalcBasic && rbQbuffer.Checked;
            dgvHours.Columns["Qbuffer"].Visible = GreenPlusSettings.CalcBasic;
            dgvHours.Columns["Tbuffer"].Visible = GreenPlusSettings.CalcJump;
            dgvHours.Columns["TempMin"].Visible = GreenPlusSettings.CalcBounds;
            dgvHours.Columns["TempMax"].Visible = GreenPlusSettings.CalcBounds;
            dgvHours.Columns["temperature"].Visible = !GreenPlusSettings.CalcBounds;
            cbA.Visible = IsComponentSeriesVisible() && (iioA != null);
            cbB.Visible = IsComponentSeriesVisible() && (iioB != null);
            cbPressure.Visible = IsComponentSeriesVisible();
            cbFlow.Visible = IsComponentSeriesVisible();
            cbPower.Visible = IsComponentSeriesVisible();
            cbByDuration.Visible = IsComponentSeriesVisible();
            btnClearGraph.Visible = IsComponentSeriesVisible();
            chResults.Series["PressureA"].Enabled = IsComponentSeriesVisible();
            chResults.Series["PressureB"].Enabled = IsComponentSeriesVisible();
            chResults.Series["FlowA"].Enabled = IsComponentSeriesVisible();
            chResults.Series["FlowB"].Enabled = IsComponentSeriesVisible();
            chResults.Series["PowerA"].Enabled = IsComponentSeriesVisible();
            chResults.Series["PowerB"].Enabled = IsComponentSeriesVisible();
        }

        /// <summary>
        /// Component series are shown only for a basic calculation with the component graph
        /// selected.
        /// </summary>
        private bool IsComponentSeriesVisible()
        {
            return GreenPlusSettings.CalcBasic && rbComponent.Checked;
        }

        /// <summary>
        /// Moves the current hour row to the scroll bar value when that many hours exist. Through
        /// CurrentChanged this applies the hour to the subgrids.
        /// </summary>
        private void vsbResults_ValueChanged(object sender, EventArgs e)
        {
            GreenPlus.Results gpr = greenPlusResultsBindingSource.DataSource as GreenPlus.Results;
            if (gpr != null)
            {
                if (gpr.Hours.Count > vsbResults.Value)
                {
                    hoursBindingSource.Position = vsbResults.Value;
                    hoursBindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Shared handler for the A, B, pressure, flow and power check boxes. At least one of
        /// pressure, flow and power must stay checked: unchecking the last one checks the sender
        /// again and stops. Otherwise the chart title lists the checked components, and each series
        /// is enabled only when both its component and its quantity are checked.
        /// </summary>
        private void cbPressure_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbPressure.Checked && !cbFlow.Checked && !cbPower.Checked)
            {
                ((CheckBox)sender).Checked = true;
                return;
            }
            chResults.Titles[0].Text = "";
            if ((cbA.Checked) && (iioA != null)) chResults.Titles[0].Text += " " + iioA.Name;
            if ((cbB.Checked) && (iioB != null)) chResults.Titles[0].Text += " " + iioB.Name;
            chResults.Series["PressureA"].Enabled = cbA.Checked && cbPressure.Checked;
            chResults.Series["PressureB"].Enabled = cbB.Checked && cbPressure.Checked;
            chResults.Series["FlowA"].Enabled = cbA.Checked && cbFlow.Checked;
            chResults.Series["FlowB"].Enabled = cbB.Checked && cbFlow.Checked;
            chResults.Series["PowerA"].Enabled = cbA.Checked && cbPower.Checked;
            chResults.Series["PowerB"].Enabled = cbB.Checked && cbPower.Checked;
            // Redraws before the axes are rescaled, so the scale reflects only the series now
            // enabled.
            chResults.Update();
            chResults.ChartAreas[0].RecalculateAxesScale();
        }


        private void GraphTypeChanged(object sender, EventArgs e)
        {
            ShowChart();
        }

        /// <summary>
        /// Chooses the chart for the stored calculation type: component or buffer flow for basic,
        /// buffer time for jump, temperature limits for bounds. The help label appears only when
        /// the component chart has nothing to show.
        /// </summary>
        private void ShowChart()
        {
            SetVisibilityOfResults();
            if (GreenPlusSettings.CalcBasic)
            {
                lblChartHelp.Visible = rbComponent.Checked && (iioA==null)&& (iioB==null);
                chResults.AllowDrop = true;
                if (rbComponent.Visible && rbComponent.Checked)
                {
                    ShowChartComponent();
                }
                if (rbQbuffer.Visible && rbQbuffer.Checked)
                {
                    ShowChartBuffer();
                }
            }
            else
            {
                lblChartHelp.Visible = false;
                chResults.AllowDrop = false;
                if (GreenPlusSettings.CalcJump)
                {
                    ShowChartTimeBuffer();
                }
                else if (GreenPlusSettings.CalcBounds)
                {
                    ShowChartTemperatureLimits();
                }
            }
        }

        /// <summary>
        /// Scales the y axis to the buffer flow in steps of at least 1, with one extra step above
        /// the maximum. With no points the axis is left as it was.
        /// </summary>
        private void ShowChartBuffer()
        {
            SetTimeChart();
            Axis ay = chResults.ChartAreas[0].AxisY;
            if (chResults.Series["Qbuffer"].Points.Count == 0) return;
            double minQ = chResults.Series["Qbuffer"].Points.Min(dp => dp.YValues[0]);
            double maxQ = chResults.Series["Qbuffer"].Points.Max(dp => dp.YValues[0]);
            double tickstep = Math.Max(1.0, ViewInterface.NiceNumber((maxQ - minQ) / 5.0));
            ay.Minimum = ViewInterface.NiceNumber(minQ, tickstep);
            ay.Maximum = ViewInterface.NiceNumber(maxQ, tickstep) + tickstep;
            ay.Interval = tickstep;
            ay.Title = DalvaNex.Properties.Messages.frmGreenPlus13;
            chResults.Titles[0].Text = DalvaNex.Properties.Messages.frmGreenPlus10;
        }

        /// <summary>
        /// Scales the y axis to the lowest minimum and highest maximum temperature limit. The
        /// literal range is used for a series that has no points.
        /// </summary>
        private void ShowChartTemperatureLimits()
        {
            SetTimeChart();
            Axis ay = chResults.ChartAreas[0].AxisY;
            double minT = -12.00;
            double maxT = 18.00; ;
            if (chResults.Series["TempMin"].Points.Count > 0)
            {
                minT = chResults.Series["TempMin"].Points.Min(tt => tt.YValues[0]);
            }
            if (chResults.Series["TempMax"].Points.Count > 0)
            {
                maxT = chResults.Series["TempMax"].Points.Max(tt => tt.YValues[0]);
            }
            double tickstep = Math.Max(1.0, ViewInterface.NiceNumber((maxT - minT) / 5.0));
            ay.Minimum = ViewInterface.NiceNumber(minT, tickstep);
            ay.Maximum = ViewInterface.NiceNumber(maxT, tickstep) + tickstep;
            ay.Interval = tickstep;
            ay.Title = Temperature.UnitString(ViewOptions.Instance.TemperatureUnits);
            chResults.Titles[0].Text = DalvaNex.Properties.Messages.frmGreenPlus11;
        }

        /// <summary>
        /// Scales the buffer time axis from 0, in steps of at least 0.1. Hours stored as the 100000
        /// sentinel count as 0, so an infinite buffer time does not stretch the axis.
        /// </summary>
        private void ShowChartTimeBuffer()
        {
            SetTimeChart();
            Axis ay = chResults.ChartAreas[0].AxisY;
            double minT = 0.0;
            if (chResults.Series["Tbuffer"].Points.Count == 0) return;
            double maxT = chResults.Series["Tbuffer"].Points.Max(tt => tt.YValues[0] >= 100000.0 ? 0.0 : tt.YValues[0]);
            double tickstep = Math.Max(0.1, ViewInterface.NiceNumber((maxT - minT) / 5.0));
            ay.Minimum = ViewInterface.NiceNumber(minT, tickstep);
            ay.Maximum = ViewInterface.NiceNumber(maxT, tickstep) + tickstep;
            ay.Interval = tickstep;
            ay.Title = DalvaNex.Properties.Messages.frmGreenPlus14;
            chResults.Titles[0].Text = DalvaNex.Properties.Messages.frmGreenPlus12;
        }

        /// <summary>
        /// Draws the A and B component series either as duration curves or over time. It then
        /// switches every axis to automatic scaling and applies the check box states. The time
        /// range comes from A's results, or from B's when A has none, and the method returns early
        /// without results.
        /// </summary>
        private void ShowChartComponent()
        {
            if (cbByDuration.Checked)
            {
                SetDurationChart();
                chResults.Series["PressureA"].XValueType = ChartValueType.Double;
                chResults.Series["FlowA"].XValueType = ChartValueType.Double;
                chResults.Series["PowerA"].XValueType = ChartValueType.Double;
                chResults.Series["PressureB"].XValueType = ChartValueType.Double;
                chResults.Series["FlowB"].XValueType = ChartValueType.Double;
                chResults.Series["PowerB"].XValueType = ChartValueType.Double;
                FillComponentSeriesByDuration(0);
                FillComponentSeriesByDuration(1);
            }
            else
            {
                SetTimeChart();
                chResults.Series["PressureA"].XValueType = ChartValueType.DateTime;
                chResults.Series["FlowA"].XValueType = ChartValueType.DateTime;
                chResults.Series["PowerA"].XValueType = ChartValueType.DateTime;
                chResults.Series["PressureB"].XValueType = ChartValueType.DateTime;
                chResults.Series["FlowB"].XValueType = ChartValueType.DateTime;
                chResults.Series["PowerB"].XValueType = ChartValueType.DateTime;
                FillComponentSeries(0);
                FillComponentSeries(1);
                List<GreenPlus.HourlyResult> gpr;
                if ((iioA != null) && (iioA.Parent.greenPlusResults != null))
                    gpr = iioA.Parent.greenPlusResults.Hours;
                else if ((iioB != null) && (iioB.Parent.greenPlusResults != null))
                    gpr = iioB.Parent.greenPlusResults.Hours;
                else return;
                if (gpr.Count > 0)
                {
                    DateTime mintime = gpr.First().TimeStamp.Date;
                    DateTime maxtime = gpr.Last().TimeStamp.Date.AddDays(1.0);
                    chResults.ChartAreas[0].AxisX.Minimum = mintime.ToOADate();
                    chResults.ChartAreas[0].AxisX.Maximum = maxtime.ToOADate();
                    if ((maxtime - mintime) > TimeSpan.FromDays(1.0))
                    {
                        chResults.ChartAreas[0].AxisX.LabelStyle.Format = "M-d";
                        chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus08;
                        chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Days;
                    }
                    else
                    {
                        chResults.ChartAreas[0].AxisX.LabelStyle.Format = "H:mm";
                        chResults.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Hours;
                        chResults.ChartAreas[0].AxisX.Title = DalvaNex.Properties.Messages.frmGreenPlus09;
                    }
                }
            }
            Axis ayleft = chResults.ChartAreas[0].AxisY;
            Axis ayright = chResults.ChartAreas[0].AxisY2;
            ayleft.Title = Pressure.UnitString(ViewOptions.Instance.PressureUnits);
            // NaN returns minimum, maximum and interval to automatic scaling, replacing the fixed
            // values left by the buffer and temperature charts.
            ayleft.Minimum = double.NaN; ayleft.Maximum = double.NaN; ayleft.Interval = double.NaN;
            ayright.Minimum = double.NaN; ayright.Maximum = double.NaN; ayright.Interval = double.NaN;
            cbPressure_CheckedChanged(null, null); // in-/uitschakelen pressure serie
            // The right axis title adds W only when a power series has points.
            if ((chResults.Series["PowerA"].Points.Count > 0) || (chResults.Series["PowerB"].Points.Count > 0))
                ayright.Title = "m³n/hr, W";  // set righty title
            else
                ayright.Title = "m³n/hr";

            double minpres = double.MaxValue;
            if (chResults.Series["PressureA"].Points.Count > 0)
                minpres = Math.Min(minpres, chResults.Series["PressureA"].Points.Min(p => p.YValues[0]));
            if (chResults.Series["PressureB"].Points.Count > 0)
                minpres = Math.Min(minpres, chResults.Series["PressureB"].Points.Min(p => p.YValues[0]));
            // The left axis is fixed at 0 when a plotted pressure is negative.
            if (minpres < 0.0) ayleft.Minimum = 0.0;
        }

        /// <summary>
        /// Clears both component series and the title, forgets A and B, resets the check box
        /// labels, and shows the drop help again.
        /// </summary>
        private void btnClearGraph_Click(object sender, EventArgs e)
        {
            chResults.Series["PressureA"].Points.Clear();
            chResults.Series["FlowA"].Points.Clear();
            chResults.Series["PowerA"].Points.Clear();
            chResults.Series["PressureB"].Points.Clear();
            chResults.Series["FlowB"].Points.Clear();
            chResults.Series["PowerB"].Points.Clear();
            chResults.Titles[0].Text = "";
            iioA = null;
            iioB = null;
            cbA.Checked = false;
            cbB.Checked = false;
            cbA.Text = "A";
            cbB.Text = "B";
            lblChartHelp.Visible = true;
        }

        /// <summary>
        /// Ctrl+C copies the chart to the clipboard as a bitmap of its current size.
        /// </summary>
        private void chResults_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                Bitmap abitmap = new Bitmap(chResults.Width, chResults.Height);
                chResults.DrawToBitmap(abitmap, new Rectangle(new Point(0, 0), abitmap.Size));
                Clipboard.SetImage(abitmap);
            }
        }

        /// <summary>
        /// Zoom collapses the hour grid and the graph options, so the chart takes the whole results
        /// tab.
        /// </summary>
        private void cbZoom_CheckedChanged(object sender, EventArgs e)
        {
            splitResults.Panel1Collapsed = cbZoom.Checked;
            splitChart.Panel2Collapsed = cbZoom.Checked;
        }

        #endregion
        #region Table

        /// <summary>
        /// Fills the table with pressure and flow columns for every station of
        /// ViewInterface.ActiveSubgrid, which is not necessarily the subgrid selected in this form.
        /// Columns already present are reused, so earlier added components stay in the table.
        /// </summary>
        private void btnAllStations_Click(object sender, EventArgs e)
        {
            dgvTable.DataSource = null;
            GreenPlus.Results gpres = ViewInterface.ActiveSubgrid.greenPlusResults;
            if ((gpres == null) || (gpres.Hours.Count == 0)) return;
            AddHourColumn();
            AddHourlyData(gpres.Hours);

            // BeginLoadData suspends constraint checks and index updates while many rows are
            // loaded, and EndLoadData applies them again.
            MyDataTable.BeginLoadData();
            foreach (Station station in ViewInterface.ActiveSubgrid.Stations)
            {

                DataColumn colq, colp;

                AddStationColumns(station, out colq, out colp);

                AddStationData(station, colq, colp, gpres.Hours);

            }
            MyDataTable.EndLoadData();

            CreateDGVColumns();
        }

        /// <summary>
        /// Adds pressure and flow columns for each supplier, both profile consumers and node
        /// consumers, of ViewInterface.ActiveSubgrid. Supplier flows are stored negated.
        /// </summary>
        private void btnAllSuppliers_Click(object sender, EventArgs e)
        {
            dgvTable.DataSource = null;
            GreenPlus.Results gpres = ViewInterface.ActiveSubgrid.greenPlusResults;
            if ((gpres == null) || (gpres.Hours.Count == 0)) return;
            AddHourColumn();
            AddHourlyData(gpres.Hours);

            MyDataTable.BeginLoadData();

            IEnumerable<ProfileConsumer> profiles = ViewInterface.ActiveSubgrid.ProfileConsumers.Where(p => p.IsSupplier());
            foreach (ProfileConsumer profile in profiles)
            {

                DataColumn colq, colp;

                AddProfileConsumerColumns(profile, out colp, out colq);

                AddProfileConsumerData(profile, colp, colq, gpres.Hours);

            }

            IEnumerable<Consumer> consumers = ViewInterface.ActiveSubgrid.Consumers.Where(c => c.IsSupplier());
            foreach (Consumer consumer in consumers)
            {

                DataColumn colq, colp;

                AddConsumerColumns(consumer, out colp, out colq);

                AddConsumerData(consumer, colp, colq, gpres.Hours);

            }

            MyDataTable.EndLoadData();


            CreateDGVColumns();

        }

        /// <summary>
        /// Allows a drop only of a map point or of one of the four component kinds.
        /// </summary>
        private void dgvTable_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) == null && (e.Data.GetData(typeof(Station))) == null && e.Data.GetData(typeof(Pipeline)) == null && e.Data.GetData(typeof(Consumer)) == null && e.Data.GetData(typeof(ProfileConsumer)) == null) e.Effect = DragDropEffects.None;
            else e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Adds the dropped component's columns to the table, using the results of the component's
        /// own subgrid. A map point is resolved to the first component near it. Nothing changes
        /// when that subgrid has no hours.
        /// </summary>
        private void dgvTable_DragDrop(object sender, DragEventArgs e)
        {
            IreneObject io = null;
            GreenPlus.Results gpres;
            DataColumn colq, colp;
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) != null)
            {
                GeoObjects.GeoPointD p = (GeoObjects.GeoPointD)e.Data.GetData(typeof(GeoObjects.GeoPointD));
                List<IreneObject> ios = MyGrid.SearchItem(p, ViewInterface.MouseTolerance(4.24));
                if (ios.Count == 0) return;
                io = ios[0];
            }
            else if (e.Data.GetData(typeof(Station)) != null)
                io = (Station)e.Data.GetData(typeof(Station));
            else if (e.Data.GetData(typeof(Pipeline)) != null)
                io = (Pipeline)e.Data.GetData(typeof(Pipeline));
            else if (e.Data.GetData(typeof(Consumer)) != null)
                io = (Consumer)e.Data.GetData(typeof(Consumer));
            else if (e.Data.GetData(typeof(ProfileConsumer)) != null)
                io = (ProfileConsumer)e.Data.GetData(typeof(ProfileConsumer));
            else return;
            gpres = io.Parent.greenPlusResults;
            if ((gpres == null) || (gpres.Hours.Count == 0)) return;
            dgvTable.DataSource = null;
            MyDataTable.BeginLoadData();
            AddHourColumn();
            AddHourlyData(gpres.Hours);
            if (io is Station)
            {
                Station st = (Station)io;
                AddStationColumns(st, out colq, out colp);
                AddStationData(st, colq, colp, gpres.Hours);
            }
            else if (io is Consumer)
            {
                Consumer consumer = (Consumer)io;
                AddConsumerColumns(consumer, out colq, out colp);
                AddConsumerData(consumer, colq, colp, gpres.Hours);
            }
            else if (io is ProfileConsumer)
            {
                ProfileConsumer profile = (ProfileConsumer)io;
                AddProfileConsumerColumns(profile, out colq, out colp);
                AddProfileConsumerData(profile, colq, colp, gpres.Hours);
            }
            else if (io is Pipeline)
            {
                Pipeline pipe = (Pipeline)io;
                AddPipelineColumns(pipe, out colq);
                AddPipelineData(pipe, colq, gpres.Hours);
            }
            MyDataTable.EndLoadData();
            CreateDGVColumns();
        }

        /// <summary>
        /// Creates the hour column once and makes it the primary key. Rows.Find in the Add...Data
        /// methods looks rows up by this timestamp.
        /// </summary>
        private void AddHourColumn()
        {
            if (MyDataTable.Columns.Count == 0)
            {
                DataColumn col = new DataColumn("Hour", typeof(DateTime));
                col.Caption = DalvaNex.Properties.Messages.frmGreenPlus22;
                MyDataTable.Columns.Add(col);
                MyDataTable.PrimaryKey = new DataColumn[] { col };
            }
        }

        /// <summary>
        /// Rebuilds the rows, one per hour, only when the row count differs from the hour count.
        /// With the same count the existing rows and their filled columns are kept.
        /// </summary>
        private void AddHourlyData(List<GreenPlus.HourlyResult> hours)
        {
            if (MyDataTable.Rows.Count != hours.Count)
            {
                MyDataTable.Clear();
                MyDataTable.Rows.Clear();
                foreach (GreenPlus.HourlyResult hr in hours)
                {
                    DataRow row = MyDataTable.NewRow();
                    row[0] = hr.TimeStamp;
                    MyDataTable.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Adds a pressure and a flow column for a station, named from its index (for example
        /// 12_S_P and 12_S_Q). Each column is added only if its name is not already in the table.
        /// The out columns are always new objects, so callers find the real column by name.
        /// </summary>
        private void AddStationColumns(Station station, out DataColumn colq, out DataColumn colp)
        {
            string parent = string.Empty;
            colq = new DataColumn();
            colp = new DataColumn();

            parent = station.Idx.ToString() + "_S";

            colp.ColumnName = parent + "_P";
            colp.Caption = station.Name + "_P " + Pressure.UnitString(ViewOptions.Instance.PressureUnits);
            colp.DataType = typeof(Pressure);
            if (MyDataTable.Columns.IndexOf(colp.ColumnName) < 0) MyDataTable.Columns.Add(colp);

            colq.ColumnName = parent + "_Q";
            colq.Caption = station.Name + "_Q " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
            colq.DataType = typeof(Flow);
            if (MyDataTable.Columns.IndexOf(colq.ColumnName) < 0) MyDataTable.Columns.Add(colq);
        }

        /// <summary>
        /// Writes each hour's station flow and pressure into the row with that timestamp.
        /// LoadDataRow with OverwriteChanges matches the row by primary key and replaces its
        /// values, which needs the hour timestamps to be unique.
        /// </summary>
        private void AddStationData(Station station, DataColumn colq, DataColumn colp, List<GreenPlus.HourlyResult> results)
        {

            int qidx = MyDataTable.Columns.IndexOf(colq.ColumnName);
            int pidx = MyDataTable.Columns.IndexOf(colp.ColumnName);

            foreach (GreenPlus.HourlyResult hr in results)
            {

                // Rows.Find returns null for a timestamp missing from the table, so the rows must
                // come from the same hours.
                object[] row1 = MyDataTable.Rows.Find(hr.TimeStamp).ItemArray;

                row1[qidx] = hr.HourlyData.StationResults[station].Q;
                row1[pidx] = hr.HourlyData.StationResults[station].P;

                MyDataTable.LoadDataRow(row1, LoadOption.OverwriteChanges);
            }
        }

        /// <summary>
        /// Same scheme as the station columns, with a _C tag after the consumer index.
        /// </summary>
        private void AddConsumerColumns(Consumer consumer, out DataColumn colq, out DataColumn colp)
        {
            string parent = string.Empty;
            colq = new DataColumn();
            colp = new DataColumn();

            parent = consumer.Idx.ToString() + "_C";

            colp.ColumnName = parent + "_P";
            colp.Caption = consumer.Name + "_P " + Pressure.UnitString(ViewOptions.Instance.PressureUnits);
            colp.DataType = typeof(Pressure);
            if (MyDataTable.Columns.IndexOf(colp.ColumnName) < 0) MyDataTable.Columns.Add(colp);

            colq.ColumnName = parent + "_Q";
            colq.Caption = consumer.Name + "_Q " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
            colq.DataType = typeof(Flow);
            if (MyDataTable.Columns.IndexOf(colq.ColumnName) < 0) MyDataTable.Columns.Add(colq);
        }

        /// <summary>
        /// Same as AddStationData for node consumers. Supplier flow is negated before it is stored.
        /// </summary>
        private void AddConsumerData(Consumer consumer, DataColumn colq, DataColumn colp, List<GreenPlus.HourlyResult> results)
        {

            int qidx = MyDataTable.Columns.IndexOf(colq.ColumnName);
            int pidx = MyDataTable.Columns.IndexOf(colp.ColumnName);

            foreach (GreenPlus.HourlyResult hr in results)
            {

                object[] row1 = MyDataTable.Rows.Find(hr.TimeStamp).ItemArray;
                if (consumer.IsSupplier())
                {
                    row1[qidx] = -1.0 * hr.HourlyData.NodeConsumerResults[consumer].Q;
                }
                else
                {
                    row1[qidx] = hr.HourlyData.NodeConsumerResults[consumer].Q;
                }
                row1[pidx] = hr.HourlyData.NodeConsumerResults[consumer].P;

                MyDataTable.LoadDataRow(row1, LoadOption.OverwriteChanges);

            }

        }

        /// <summary>
        /// Profile consumer columns are named from eanAsText rather than an index, with a _PC tag.
        /// </summary>
        private void AddProfileConsumerColumns(ProfileConsumer profileConsumer, out DataColumn colq, out DataColumn colp)
        {
            string parent = string.Empty;
            colq = new DataColumn();
            colp = new DataColumn();

            parent = profileConsumer.eanAsText + "_PC";

            colp.ColumnName = parent + "_P";
            colp.Caption = profileConsumer.Name + "_P " + Pressure.UnitString(ViewOptions.Instance.PressureUnits);
            colp.DataType = typeof(Pressure);
            if (MyDataTable.Columns.IndexOf(colp.ColumnName) < 0) MyDataTable.Columns.Add(colp);

            colq.ColumnName = parent + "_Q";
            colq.Caption = profileConsumer.Name + "_Q " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
            colq.DataType = typeof(Flow);
            if (MyDataTable.Columns.IndexOf(colq.ColumnName) < 0) MyDataTable.Columns.Add(colq);
        }

        /// <summary>
        /// Same as AddConsumerData, using the profile consumer results.
        /// </summary>
        private void AddProfileConsumerData(ProfileConsumer profileConsumer, DataColumn colq, DataColumn colp, List<GreenPlus.HourlyResult> results)
        {

            int qidx = MyDataTable.Columns.IndexOf(colq.ColumnName);
            int pidx = MyDataTable.Columns.IndexOf(colp.ColumnName);

            foreach (GreenPlus.HourlyResult hr in results)
            {

                object[] row1 = MyDataTable.Rows.Find(hr.TimeStamp).ItemArray;
                if (profileConsumer.IsSupplier())
                {
                    row1[qidx] = -1.0 * hr.HourlyData.ProfileConsumerResults[profileConsumer].Q;
                }
                else
                {
                    row1[qidx] = hr.HourlyData.ProfileConsumerResults[profileConsumer].Q;
                }
                row1[pidx] = hr.HourlyData.ProfileConsumerResults[profileConsumer].P;

                MyDataTable.LoadDataRow(row1, LoadOption.OverwriteChanges);

            }

        }

        /// <summary>
        /// Pipelines get only a flow column, tagged _L.
        /// </summary>
        private void AddPipelineColumns(Pipeline pipeline, out DataColumn colq)
        {
            string parent = string.Empty;
            colq = new DataColumn();

            parent = pipeline.Idx.ToString() + "_L";

            colq.ColumnName = parent + "_Q";
            colq.Caption = pipeline.Name + "_Q " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
            colq.DataType = typeof(Flow);
            if (MyDataTable.Columns.IndexOf(colq.ColumnName) < 0) MyDataTable.Columns.Add(colq);
        }

        /// <summary>
        /// Writes each hour's pipeline flow into its row, matched by timestamp as in
        /// AddStationData.
        /// </summary>
        private void AddPipelineData(Pipeline pipeline, DataColumn colq, List<GreenPlus.HourlyResult> results)
        {

            int qidx = MyDataTable.Columns.IndexOf(colq.ColumnName);

            foreach (GreenPlus.HourlyResult hr in results)
            {

                object[] row1 = MyDataTable.Rows.Find(hr.TimeStamp).ItemArray;

                row1[qidx] = hr.HourlyData.MainResults[pipeline].Q;

                MyDataTable.LoadDataRow(row1, LoadOption.OverwriteChanges);

            }

        }

        private void CreateDGVColumns()
        {
            dgvTable.Hide();
            dgvTable.DataSource = null;
            dgvTable.Columns.Clear();
            dgvTable.DataSource = MyDataTable;

            foreach (DataGridViewColumn col in dgvTable.Columns)
            {
                col.HeaderText = MyDataTable.Columns[col.HeaderText].Caption;
                if (col.ValueType == typeof(DateTime))
                {
                    col.DefaultCellStyle.Format = "dd-MM HH:mm";
                }
                if (col.ValueType == typeof(Flow))
                {
                    col.DefaultCellStyle.Format = Flow.Format(ViewOptions.Instance.FlowUnits);
                    col.Width = 50;
                }
                if (col.ValueType == typeof(Pressure))
                {
                    col.DefaultCellStyle.Format = Pressure.Format(ViewOptions.Instance.PressureUnits);
                    col.Width = 50;
                }

                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            dgvTable.Show();

        }
        #region Clear
        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearTable();
        }

        /// <summary>
        /// The primary key is removed before the columns, because DataTable refuses to remove a
        /// column that is part of the key.
        /// </summary>
        private void ClearTable()
        {
            MyDataTable.Clear();
            MyDataTable.PrimaryKey = null;
            MyDataTable.Columns.Clear();
        }

        /// <summary>
        /// Removes every flow column. The matches are copied to a list first, because removing
        /// items while enumerating the column collection throws.
        /// </summary>
        private void btnRemoveQ_Click(object sender, EventArgs e)
        {
            dgvTable.DataSource = null;
            var columnsToRemove = MyDataTable.Columns.OfType<DataColumn>().Where(c => c.DataType.Equals(typeof(Flow))).ToList();
            foreach (DataColumn col in columnsToRemove)
            {
                MyDataTable.Columns.Remove(col);
            }
            CreateDGVColumns();
        }

        /// <summary>
        /// Removes every pressure column, in the same way as btnRemoveQ_Click.
        /// </summary>
        private void btnRemoveP_Click(object sender, EventArgs e)
        {
            dgvTable.DataSource = null;
            var columnsToRemove = MyDataTable.Columns.OfType<DataColumn>().Where(c => c.DataType.Equals(typeof(Pressure))).ToList();
            foreach (DataColumn col in columnsToRemove)
            {
                MyDataTable.Columns.Remove(col);
            }
            CreateDGVColumns();
        }
        #endregion
        #endregion
        #region code/controls

        /// <summary>
        /// The subgrid at the current position of subGridsBindingSource. The setter moves only to a
        /// subgrid that the source contains, and ignores null.
        /// </summary>
        private SubGrid SelectedSubgrid
        {
            get
            {
                return (SubGrid)subGridsBindingSource.Current;
            }
            set
            {
                if (value != null)
                {
                    int pos = subGridsBindingSource.IndexOf(value);
                    if (pos != -1) subGridsBindingSource.Position = pos;
                }
            }
        }

        /// <summary>
        /// On a subgrid switch, makes the subgrid active in the grid, and limits the supplier list
        /// to its suppliers. It restores its active year temperature and picks a default supplier
        /// when the settings have none. It then enables error conditions only if it has some and
        /// binds its results, or null.
        /// </summary>
        private void subGridsBindingSource_PositionChanged(object sender, EventArgs e)
        {
            SubGrid subgrid = SelectedSubgrid;
            if (subgrid == null) return;
            MyGrid.ActiveSubGrid = subgrid;
            cmbSupplier.DataSource = subgrid.ProfileConsumers.FindAll((pc) => pc.IsSupplier());
            cbYearTemperatures.SelectedItem = subgrid.yearTemperatures.Find((yt) => yt.Active);
            // The default supplier is the first supplier of the subgrid, applied through
            // SelectedSupplier so the after-jump flow box is filled as well.
            if ((GreenPlusSettings != null) && (GreenPlusSettings.Supplier == null) && ((cmbSupplier.DataSource as List<ProfileConsumer>)).Count > 0)
                SelectedSupplier = (cmbSupplier.DataSource as List<ProfileConsumer>)[0];
            if (subgrid.ErrorConditions.Count > 0)
                cbErrorConditions.Enabled = true;
            else
            {
                cbErrorConditions.Checked = false;
                cbErrorConditions.Enabled = false;
            }

            if (subgrid.greenPlusResults == null)
            {
                try
                {
                    greenPlusResultsBindingSource.DataSource = null;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
                greenPlusResultsBindingSource.DataSource = subgrid.greenPlusResults;
        }

        /// <summary>
        /// Redraws the chart from the bound results.
        /// </summary>
        private void RefreshData()
        {
            ShowChart();
        }

        /// <summary>
        /// Opens the advanced options dialog modally on the grid's capacity options. The using
        /// block disposes the dialog afterwards.
        /// </summary>
        private void AdvancedSettingsButton_Click(object sender, EventArgs e)
        {
            using (AdvancedCapacityOptionsForm frmo = new AdvancedCapacityOptionsForm(MyGrid.CapacityOptions, true))
            {
                frmo.ShowDialog();
            }

        }


        /// <summary>
        /// Records the chosen calculation type and shows the input group that goes with it. The
        /// flow jump group is shown for jump, the temperature bounds group for bounds, and the
        /// temperature choice group is hidden for bounds.
        /// </summary>
        private void calculationType_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCalculationBasic.Checked) _calculationType = GreenPlus.eGreenPlusCalculationType.basic; 
            if (rbCalculationJump.Checked) _calculationType = GreenPlus.eGreenPlusCalculationType.jump; 
            if (rbCalculationBounds.Checked) _calculationType = GreenPlus.eGreenPlusCalculationType.bounds; 
            gbFlowJump.Visible = rbCalculationJump.Checked;
            gbTemperatureBounds.Visible = rbCalculationBounds.Checked;
            groupBox1.Visible = (!rbCalculationBounds.Checked);
            return;
        }

        /// <summary>
        /// Resets the bindings so that bound controls read the new capacity options object.
        /// </summary>
        private void capacityOptionsBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            capacityOptionsBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Enables the condition list together with the check box, and applies the current choice
        /// at once when the box is checked.
        /// </summary>
        private void cbErrorConditions_CheckedChanged(object sender, EventArgs e)
        {
            cmbErrorCondition.Enabled = cbErrorConditions.Checked;
            if (cbErrorConditions.Checked) cmbErrorCondition_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Stores the selected condition on the subgrid only while the list is enabled and has a
        /// selection.
        /// </summary>
        private void cmbErrorCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbErrorCondition.Enabled && cmbErrorCondition.SelectedItem != null)
            {
                SelectedSubgrid.ActiveErrorCondition = (GreenPlus.ErrorCondition)cmbErrorCondition.SelectedItem;
            }
        }

        #region Calculation
        /// <summary>
        /// Adds the fixed columns of the hour results grid. SetVisibilityOfResults looks them up by
        /// Name. Numeric columns use F with the configured number of decimals, so 2 decimals gives
        /// F2.
        /// </summary>
        private void SetResultColumns()
        {
            DataGridViewCellStyle cellformat = new DataGridViewCellStyle();
            cellformat.Format = string.Format("F{0}", ViewOptions.Instance.Decimals);
            cellformat.Alignment = DataGridViewContentAlignment.MiddleRight;
            DataGridViewCellStyle celldate = new DataGridViewCellStyle();
            celldate.Alignment = DataGridViewContentAlignment.MiddleRight;

            DataGridViewColumn col;

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "date2";
            col.HeaderText = DalvaNex.Properties.Messages.frmGreenPlus01;
            col.ValueType = typeof(string);
            col.Name = "date";
            dgvHours.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "temperature";
            col.HeaderText = string.Format(DalvaNex.Properties.Messages.frmGreenPlus02, Temperature.UnitString(ViewOptions.Instance.TemperatureUnits));
            col.ValueType = typeof(double);
            col.DefaultCellStyle = cellformat;
            col.Name = "temperature";
            dgvHours.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "Qbuffer";
            col.HeaderText = string.Format(DalvaNex.Properties.Messages.frmGreenPlus03, DalvaNex.Properties.Messages.frmGreenPlus13);
            col.ValueType = typeof(double);
            col.DefaultCellStyle = cellformat;
            col.Name = "Qbuffer";
            dgvHours.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "Tbuffer";
            col.HeaderText = DalvaNex.Properties.Messages.frmGreenPlus04;
            col.ValueType = typeof(string);
            col.DefaultCellStyle = celldate;
            col.Name = "Tbuffer";
            dgvHours.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "TempMin";
            col.HeaderText = string.Format(DalvaNex.Properties.Messages.frmGreenPlus05, Temperature.UnitString(ViewOptions.Instance.TemperatureUnits));
            col.ValueType = typeof(double);
            col.DefaultCellStyle = cellformat;
            col.Name = "TempMin";
            dgvHours.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = "TempMax";
            col.HeaderText = string.Format(DalvaNex.Properties.Messages.frmGreenPlus06, Temperature.UnitString(ViewOptions.Instance.TemperatureUnits));
            col.ValueType = typeof(double);
            col.DefaultCellStyle = cellformat;
            col.Name = "TempMax";
            dgvHours.Columns.Add(col);
        }

        #endregion
        #region particles

        /// <summary>
        /// Only a map point can be dropped on the injection point field.
        /// </summary>
        private void edtInjectionPoint_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) != null)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Stores the dropped map point as the particle injection point, then resets the bindings
        /// so the read-only text box shows it.
        /// </summary>
        private void edtInjectionPoint_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) == null)
            {
                return;
            }
            (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT).Injection = (GeoObjects.GeoPointD)e.Data.GetData(typeof(GeoObjects.GeoPointD));
            greenPlus_SettingsPTBindingSource.ResetBindings(false);
        }

        private void chConcentrations_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(GeoObjects.GeoPointD)) != null)
            {
                e.Effect = DragDropEffects.Move;
            }
        }
        /// <summary>
        /// Adds a dropped point to the concentration chart. At most five points are kept, and the
        /// oldest is removed first. The chart is redrawn over the particle start to end time, with
        /// the y axis fixed from 0 to 1.
        /// </summary>
        private void chConcentrations_DragDrop(object sender, DragEventArgs e)
        {
            GreenPlus.SettingsPT sPT = greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT;
            sPT.ConcPoints.Add((GeoObjects.GeoPointD)e.Data.GetData(typeof(GeoObjects.GeoPointD)));
            if (sPT.ConcPoints.Count > 5) sPT.ConcPoints.RemoveAt(0);
            GreenPlus.FillChart(chConcentrations.Series, sPT);
            chConcentrations.ChartAreas[0].AxisX.Minimum = sPT.Start.ToOADate();
            chConcentrations.ChartAreas[0].AxisX.Maximum = sPT.End.ToOADate();
            chConcentrations.ChartAreas[0].AxisX.LabelStyle.Format = "H:mm";
            chConcentrations.ChartAreas[0].AxisX.Title = "Time";
            chConcentrations.ChartAreas[0].AxisY.Minimum = 0.0;
            chConcentrations.ChartAreas[0].AxisY.Maximum = 1.0;
            chConcentrations.Invalidate();
        }

        /// <summary>
        /// A double click removes all concentration points and redraws the empty chart.
        /// </summary>
        private void chConcentrations_DoubleClick(object sender, EventArgs e)
        {
            GreenPlus.SettingsPT sPT = greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT;
            sPT.ConcPoints.Clear();
            GreenPlus.FillChart(chConcentrations.Series, sPT);
            chConcentrations.Invalidate();
        }

        /// <summary>
        /// Advances the particle animation one step per tick and wraps to step 0 after the last
        /// location of the first particle. It then updates concentrations and redraws the map, and
        /// adds the map image as a frame when recording. The tick interval follows the frame speed:
        /// a speed of 4 gives 250 ms.
        /// </summary>
        private void tmrDisplayLoop_Tick(object sender, EventArgs e)
        {
            GreenPlus.SettingsPT sPT = (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT);
            if (sPT.Particles.Count == 0) return;
            sPT.Tsim++;
            if (sPT.Tsim >= sPT.Particles.First().Locations.Count())
            {
                sPT.Tsim = 0;
                // A disabled GIF button means recording was requested. At the first wrap an
                // encoder is started, so the GIF begins at step 0. At the next wrap the encoder is
                // written to the chosen file and released, so the GIF holds exactly one full loop.
                if (!btnProduceGIF.Enabled)
                {
                    if (gEnc == null)
                    {
                        gifStream = new MemoryStream();
                        gEnc = new GifEncoder(gifStream);
                    }
                    else
                    {
                        gifStream.Position = 0;
                        using (FileStream gifFile = new FileStream(saveGIFDialog.FileName, FileMode.Create))
                        {
                            gifStream.CopyTo(gifFile);
                        }
                        gEnc.Dispose();
                        gEnc = null;
                        btnProduceGIF.Enabled = true;
                        btnStopPT.Enabled = true;
                    }
                }
            }
            GreenPlus.UpdateConc(MyGrid, sPT);
            if (tmrDisplayLoop.Interval != ((int)(1000.0 / sPT.GetFrameSpeed))) tmrDisplayLoop.Interval = ((int)(1000.0 / sPT.GetFrameSpeed));
            // Shows the simulated time. With a 15 minute interval, step 8 shows Start plus 2
            // hours.
            tsslStatus.Text = (sPT.Start + TimeSpan.FromHours(sPT.Tsim * sPT.Interval.TotalHours)).ToString();
            ViewInterface.Paint();
            if (gEnc != null)
            {
                gEnc.AddFrame(ViewInterface.MyPictureBox.Image);
            }

        }

        /// <summary>
        /// Speed buttons change the frame speed on the settings object, and the next tick picks it
        /// up through GetFrameSpeed.
        /// </summary>
        private void btnSlower_Click(object sender, EventArgs e)
        {
            (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT).DecreaseFrameSpeed();
        }

        private void btnFaster_Click(object sender, EventArgs e)
        {
            (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT).IncreaseFrameSpeed();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT).SetFrameSpeed();
        }

        /// <summary>
        /// Starts the particle run only when every subgrid has hourly results. It moves all
        /// particle dates into the results' year, computes the particles synchronously under a wait
        /// cursor, activates the LPT theme, and starts the animation from step 0.
        /// </summary>
        private void btnStartPT_Click(object sender, EventArgs e)
        {
            if (MyGrid.SubGrids.Any(s => (s.greenPlusResults == null|| s.greenPlusResults.Hours.Count==0)))
            {
                MessageBox.Show("No hourly data available. Do calculations first.");
                return;
            }
            GreenPlus.SettingsPT sPT = (greenPlus_SettingsPTBindingSource.DataSource as GreenPlus.SettingsPT);
            // The year comes from the first hour of the first subgrid. For example, a start of 1
            // March 2000 becomes 1 March 2021 when the results are for 2021.
            int greenplusyear = MyGrid.SubGrids[0].greenPlusResults.Hours[0].TimeStamp.Year;
            sPT.Start = sPT.Start.AddYears(greenplusyear - sPT.Start.Year);
            sPT.End = sPT.End.AddYears(greenplusyear - sPT.End.Year);
            sPT.StartLabeling = sPT.StartLabeling.AddYears(greenplusyear - sPT.StartLabeling.Year);
            sPT.EndLabeling = sPT.EndLabeling.AddYears(greenplusyear - sPT.EndLabeling.Year);
            greenPlus_SettingsPTBindingSource.ResetBindings(false);
            tsslParticles.Text = "Calculating particles...";
            this.Cursor = Cursors.WaitCursor;
            GreenPlus.CalcParticles(MyGrid, sPT);
            tsslParticles.Text = "Npart = " + sPT.Particles.Count() + ", Nsteps = " + sPT.Particles.First().Locations.Count();
            sPT.Tsim = 0;
            this.Cursor = Cursors.Default;
            ViewInterface.SetThemeState(Theme.eThemeCategory.LPT, Theme.eState.Active);
            btnStartPT.Enabled = false;
            btnContinuePT.Enabled = false;
            btnStopPT.Enabled = true;
            this.tmrDisplayLoop.Start();
        }

        /// <summary>
        /// Pausing keeps the current step. Continue resumes from it without recomputing, while
        /// Start recomputes.
        /// </summary>
        private void btnStopPT_Click(object sender, EventArgs e)
        {
            btnContinuePT.Enabled = true;
            btnStopPT.Enabled = false;
            btnStartPT.Enabled = true;
            this.tmrDisplayLoop.Stop();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            btnContinuePT.Enabled = false;
            btnStopPT.Enabled = true;
            btnStartPT.Enabled = false;
            this.tmrDisplayLoop.Start();
        }
        #endregion
        #endregion
        #endregion

        private void frmGreenPlus_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                this.tmrDisplayLoop.Stop();
            }
        }

        /// <summary>
        /// Runs after the labeling interval box is validated, and empties the grid's concentration
        /// pipe list.
        /// </summary>
        private void ClearConc(object sender, EventArgs e)
        {
            MyGrid.ConcPipes.Clear();
        }

        /// <summary>
        /// After a file is chosen, the disabled GIF button tells the display loop to record the
        /// next full loop. Stop is disabled so the loop cannot be halted while it is being
        /// recorded.
        /// </summary>
        private void btnProduceGIF_Click(object sender, EventArgs e)
        {
            if (saveGIFDialog.ShowDialog() != DialogResult.OK) return;
            btnProduceGIF.Enabled = false;
            btnStopPT.Enabled = false;
        }

        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (!btnProduceGIF.Enabled) e.Cancel = true;
        }

        /// <summary>
        /// Refills everything that depends on the bound results: the chart series and graph options
        /// when hours exist, the hour table from tblResults, the report and the chart.
        /// btnCalc_Click also calls it directly.
        /// </summary>
        private void greenPlusResultsBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            GreenPlus.Results gpr = greenPlusResultsBindingSource.DataSource as GreenPlus.Results;
            if (gpr != null)
            {
                if (gpr.AreHoursAvailable())
                {
                    FillSeries(gpr);
                    gbGraph.Visible = true;
                }
                else
                {
                    gbGraph.Visible = false;
                }
                hoursBindingSource.DataSource = gpr.tblResults();
            }
            else
            {
                hoursBindingSource.DataSource = null;
            }
            rtbReport.Clear();
            rtbReport.Lines = GreenPlus2.GreenPlusReport(SelectedSubgrid).ToArray();
            ShowChart();
        }

        /// <summary>
        /// Each new hour table gets a new filter manager on the hour grid. Without a table the
        /// manager is dropped.
        /// </summary>
        private void hoursBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            DataTable dt = hoursBindingSource.DataSource as DataTable;
            if (dt != null)
            {
                filterManagerResults = null;
                filterManagerResults = new DgvFilterManager(dgvHours, true);
            }
            else
            {
                filterManagerResults = null;
            }
        }

        private DgvFilterManager filterManagerResults;

        /// <summary>
        /// Moves focus to this form when the pointer enters the form or any control wired to this
        /// handler.
        /// </summary>
        private void SetFormFocus(object sender, EventArgs e)
        {
            this.Focus();
        }
    }
}
