/*
 * Sets up and runs a CML calculation on a grid's subgrid and, on a second page, a multiple-run
 * simulation. The MyGrid setter points the binding sources at the grid's CMLSettings and subgrid
 * list, so the bound boxes edit those settings directly. btnCalc_Click runs LocalWork on the
 * worker thread t and pumps messages until it ends, while timers show elapsed time and repaint the
 * map; CMLresult and refused carry the outcome back. On the multiple-run page,
 * tabControl1_Selected builds a fresh CMLMultiple, the subgrid combo initializes it, and
 * btnCalcM_Click runs its Simulate on the same field t, so only one run of either kind exists at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Text;
using ExtensionMethods;
using static DalvaNex.CML;


namespace DalvaNex
{
    public partial class CMLForm : SubForm
    {
        /// <summary>
        /// Set only through MyGrid; timer2_Tick locks on it while repainting.
        /// </summary>
        private Grid _grid;
        /// <summary>
        /// Created per run in LocalWork and per report in btnReport_Click; LocalWork closes it and
        /// sets it back to null.
        /// </summary>
        private StreamWriter _log;
        /// <summary>
        /// Worker for both the single calculation and the multiple simulation; btnCalcM_Click and
        /// CMLForm_FormClosing check IsAlive on it.
        /// </summary>
        private Thread t;
        /// <summary>
        /// Written by the worker or by btnStop_Click, and read by btnCalc_Click only after the
        /// thread has joined.
        /// </summary>
        private int CMLresult;
        // The licence refuses on the worker thread, where it would end the program; it is shown afterwards.
        private LicenseException refused;

        /// <summary>
        /// Rebinds the unit-dependent boxes to the sub-property named by the current view option.
        /// The path is built from the unit enum's name, so a unit printing as Celsius binds
        /// "CapacitySettings.DayTemperature.Celsius"; enum names must therefore match property
        /// names on the value types. Each box is cleared first, because WinForms refuses two
        /// bindings on the same control property.
        /// </summary>
        private void SetDatabindingUnits()
        {
            var mc = ViewOptions.Instance;

            label3.Text = Properties.Messages.CalculateCapacityForm07;

            cbUseAllSubgrids.Text = Properties.Messages.CalculateCapacityForm08;

            var ds = "CapacitySettings.DayTemperature." + mc.TemperatureUnits.ToString();
            celsiusTextBox4.DataBindings.Clear();
            celsiusTextBox4.DataBindings.AddNested("Text", cML_SettingsBindingSource, ds, DataSourceUpdateMode.OnPropertyChanged, "F2");
            celsiusLabel4.Text = string.Format(Properties.Messages.CalculateCapacityForm10, Temperature.UnitString(mc.TemperatureUnits));

            ds = "CapacitySettings.GasTemperature." + mc.TemperatureUnits.ToString();
            celsiusTextBox5.DataBindings.Clear();
            celsiusTextBox5.DataBindings.AddNested("Text", cML_SettingsBindingSource, ds, DataSourceUpdateMode.OnPropertyChanged, "F2");
            celsiusLabel5.Text = string.Format(Properties.Messages.CalculateCapacityForm11, Temperature.UnitString(mc.TemperatureUnits));

            accuracyLabel.Text = string.Format(Properties.Messages.CalculateCapacityForm12, "%");
            
            ds = "CapacitySettings.ConnectivityTolerance." + mc.LengthUnits.ToString();
            mTextBox.DataBindings.Clear();
            mTextBox.DataBindings.AddNested("Text", cML_SettingsBindingSource, ds, DataSourceUpdateMode.OnPropertyChanged, "F2");
            mLabel.Text = string.Format(Properties.Messages.CalculateCapacityForm13, Length.UnitString(mc.LengthUnits));

            useProjectedCheckBox.Text = Properties.Messages.CalculateCapacityForm14;

            useHeightCheckBox.Text = Properties.Messages.CalculateCapacityForm15;

            ds = "CapacitySettings.ProfileTolerance." + mc.LengthUnits.ToString();
            mTextBox1.DataBindings.Clear();
            mTextBox1.DataBindings.AddNested("Text", cML_SettingsBindingSource, ds, DataSourceUpdateMode.OnPropertyChanged, "F2");
            mLabel1.Text = string.Format(Properties.Messages.CalculateCapacityForm17, Length.UnitString(mc.LengthUnits));

            ds = "CapacitySettings.RefHeight." + mc.LengthUnits.ToString();
            mTextBox2.DataBindings.Clear();
            mTextBox2.DataBindings.AddNested("Text", cML_SettingsBindingSource, ds, DataSourceUpdateMode.OnPropertyChanged, "F2");
            mLabel2.Text = string.Format(Properties.Messages.CalculateCapacityForm26, Length.UnitString(mc.LengthUnits));

            useRegulatorsCheckBox.Text = Properties.Messages.CalculateCapacityForm18;

            useStationLimitsCheckBox.Text = Properties.Messages.CalculateCapacityForm19;

            gbCapacity.Text = Properties.Messages.CalculateCapacityForm20;

            gbStations.Text = Properties.Messages.CalculateCapacityForm21;

            //CTdMax
            edtCTdMax.DataBindings.Clear();
            // The climate and simulation temperature boxes use fixed sub-properties (Celsius or
            // Kelvin) rather than the view option, with one decimal, and write back when the box
            // validates.
            edtCTdMax.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "CTdMax.Celsius", true, DataSourceUpdateMode.OnValidation, null, "N1"));

            //CTdMin
            edtCTdMin.DataBindings.Clear();
            edtCTdMin.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "CTdMin.Celsius", true, DataSourceUpdateMode.OnValidation, null, "N1"));

            //CTdRms
            edtCTdRms.DataBindings.Clear();
            edtCTdRms.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "CTdRms.Kelvin", true, DataSourceUpdateMode.OnValidation, null, "N1"));

            edtSimTdInt.DataBindings.Clear();
            edtSimTdInt.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "SimTdInt.Kelvin", true, DataSourceUpdateMode.OnValidation, null, "N1"));

            edtSimTdMax.DataBindings.Clear();
            edtSimTdMax.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "SimTdMax.Celsius", true, DataSourceUpdateMode.OnValidation, null, "N1"));
            edtSimTdMin.DataBindings.Clear();
            edtSimTdMin.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "SimTdMin.Celsius", true, DataSourceUpdateMode.OnValidation, null, "N1"));
            edtSimTdAdd.DataBindings.Clear();
            edtSimTdAdd.DataBindings.Add(new Binding("Text", cMLMultipleBindingSource, "SimTdAdd.Kelvin", true, DataSourceUpdateMode.OnValidation, null, "N1"));
        }

        //Stopwatch
        private Stopwatch ts = new Stopwatch();
        /// <summary>
        /// Layout state of each multiple-run group box: 0 collapsed to hmin, 1 raised to a fixed
        /// height, 2 sharing the free page height. It is filled when the page is first selected.
        /// </summary>
        private Dictionary<Control, int> gbState = new Dictionary<Control, int>();

        /// <summary>
        /// Order matters: InitializeComponent creates the Designer bindings, and the loop removes
        /// them from the listed boxes. The four climate boxes are bound again just below, and the
        /// five capacity boxes in SetDatabindingUnits. Dropping that last call would leave those
        /// five unbound.
        /// </summary>
        public CMLForm()
        {
            InitializeComponent();
            // Mono fails on the Designer's bindings two members deep once the first binding is
            // added in code; they are bound again through AddNested, here and in SetDatabindingUnits.
            foreach (Control c in new Control[] { celsiusTextBox4, celsiusTextBox5, mTextBox, mTextBox1, mTextBox2, celsiusTextBox3, edtTrms, celsiusTextBox1, edtTamp })
                c.DataBindings.Clear();
            this.FormatBoundValues();
            // Same paths and formats as the Designer bindings these replace, now added through
            // AddNested.
            celsiusTextBox3.DataBindings.AddNested("Text", cML_SettingsBindingSource, "DefaultClimate.Tdig.Celsius", DataSourceUpdateMode.OnValidation, "N2");
            edtTrms.DataBindings.AddNested("Text", cML_SettingsBindingSource, "DefaultClimate.Trms.Kelvin");
            celsiusTextBox1.DataBindings.AddNested("Text", cML_SettingsBindingSource, "DefaultClimate.Tavg.Celsius", DataSourceUpdateMode.OnValidation, "N2");
            edtTamp.DataBindings.AddNested("Text", cML_SettingsBindingSource, "DefaultClimate.Tamp.Kelvin");
            componentsBindingSource.FollowMemberOf("Components", componentsDataGridView);
            inspectionsBindingSource.FollowMemberOf("Inspections", inspectionsDataGridView);
            dbSimRunResultsBindingSource.FollowMemberOf("dbSimRunResults", dgvSimRunResults);
            dbSituationsBindingSource.FollowMemberOf("dbSituations", dgvSituations);
            dbFailEventsBindingSource.FollowMemberOf("dbFailEvents", dgvFailEvents);
            situationsRiskBindingSource.FollowMemberOf("SituationsRisk");
            listLostByDayBindingSource.FollowMemberOf("ListLostByDay");
            tdayAverageBindingSource.FollowMemberOf("TdayAverage");
            listStationsByDayBindingSource.FollowMemberOf("ListStationsByDay", dgvStationsByDay);
            runtypesBindingSource.FollowMemberOf("Runtypes", dgvRuntypes);
            runtypesBindingSource1.FollowMemberOf("Runtypes");
            stationsMBindingSource.FollowMemberOf("StationsM", dgvStationSettings);
            inspBindingSource.FollowMemberOf("Insp", dgvInspM);
            SetDatabindingUnits();
        }

        /// <summary>
        /// Raised in btnCalc_Click's finally, so it fires after every run, including stopped or
        /// refused ones.
        /// </summary>
        public event PropertyChangedEventHandler SubGridCalculated;
        private void OnSubGridCalculated(string info)
        {
            if (SubGridCalculated != null)
                SubGridCalculated(this, new PropertyChangedEventArgs(info));
        }
        public event EventHandler Calculating;
        /// <summary>
        /// Buttons are switched before the event is raised, so handlers already see the form in its
        /// calculating state.
        /// </summary>
        private void OnCalculating(EventArgs e)
        {
            ToggleButtons(true);
            if (Calculating != null)
                Calculating(this, e);
        }
        public event EventHandler CalculatingStopped;
        private void OnCalculatingStopped(EventArgs e)
        {
            ToggleButtons(false);
            if (CalculatingStopped != null)
                CalculatingStopped(this, e);
        }
        /// <summary>
        /// Covers only the single-run panel; btnCalcM_Click enables and disables the multiple-run
        /// controls itself.
        /// </summary>
        private void ToggleButtons(bool calculating)
        {
            btnCalc.Enabled = !calculating;
            btnReport.Enabled = !calculating;
            btnErase.Enabled = !calculating;
            btnClose.Enabled = !calculating;

            btnStop.Enabled = calculating;
        }

        /// <summary>
        /// Assigning the same grid does nothing. The value must not be null, because the
        /// subscription below dereferences it.
        /// </summary>
        public Grid MyGrid
        {
            set
            {
                if (_grid != value)
                {
                    if (_grid != null)
                    {
                        // Unhooked so the previous grid no longer moves this form's subgrid
                        // selection.
                        _grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
                    }

                    _grid = value;                    

                    _grid.ActiveSubgridChanged += Grid_ActiveSubgridChanged;

                    // The grid's capacity options are copied into the CML settings each time a new
                    // grid is assigned, so the capacity boxes start from them.
                    _grid.CapacityOptions.CopyTo(_grid.CMLSettings.CapacitySettings);

                    // CurrentChanged is detached while the list and position are set; otherwise
                    // that handler would write the combo's value back to ActiveSubGrid part-way
                    // through.
                    subGridBindingSource.CurrentChanged -= subGridBindingSource_CurrentChanged;
                    subGridBindingSource.DataSource = value.SubGrids;
                    subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
                    subGridBindingSource.CurrentChanged += subGridBindingSource_CurrentChanged;
                    cML_SettingsBindingSource.DataSource = _grid.CMLSettings;
                    cML_StationDataTypeBindingSource.DataSource = _grid.CMLSettings.DefaultStations;

                    if (_grid.ActiveSubGrid == null)
                    {
                        tbCMLSubgrid.Text = string.Empty;
                    }
                    else 
                    {
                        tbCMLSubgrid.Text = string.Format(Properties.Messages.CMLForm01,
                            _grid.ActiveSubGrid.CMLpmin.ToString(),
                            _grid.ActiveSubGrid.CMLpminmin.ToString(),
                            _grid.ActiveSubGrid.CMLfmin.ToString());
                    }
                    // The summary is hidden when all subgrids are used; its visibility is set here
                    // only, when the grid is assigned.
                    tbCMLSubgrid.Visible = !_grid.CMLSettings.CapacitySettings.UseAllSubgrids;

                }
            }
        }

        /// <summary>
        /// Keeps the combo in step when the grid's active subgrid changes elsewhere; moving
        /// Position raises CurrentChanged, which reads the combo's value back.
        /// </summary>
        void Grid_ActiveSubgridChanged(object sender, EventArgs e)
        {
            subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
        }

        /// <summary>
        /// LocalWork and btnReport_Click assign _log themselves, so a writer set here only lasts
        /// until the next run or report.
        /// </summary>
        public StreamWriter MyLog
        {
            set { _log = value; }
        }

        //----------------------------------------------------------------------------------
        private void LocalWork(object o)
        {
            // Expects object[] { Station, Pipeline }. On any other argument it returns without
            // touching CMLresult, so btnCalc_Click sees the 0 it set. The as-casts below turn null
            // entries into "no single item chosen".
            if (!(o is Object[])) return;
            var args = (Object[])o;
            if (args.Length < 2) return;

            // A new log is written only when the directory exists and the current Windows identity
            // may write to it; otherwise _log keeps whatever MyLog set, and the finally then
            // closes that writer.
            string logDir = Directories.Instance.LogDir;
            if (Directory.Exists(logDir))
            {
                if (FileTools.CheckAccess(WindowsIdentity.GetCurrent(), logDir, FileSystemRights.WriteData))
                {
                    // The file name comes from the owner's LogName, so the owner must be a Form1.
                    _log = File.CreateText(logDir + "\\" + ((Form1)Owner).LogName);
                    _log.WriteLine(DateTime.Now + " " + Properties.Messages.Form012);
                }
            }

            try
            {
                // The return value becomes the result code that btnCalc_Click's switch interprets.
                CMLresult = _grid.CMLcalc(_log, args[0] as Station, args[1] as Pipeline);
            }
            catch (LicenseException le)
            {
                refused = le;
                // -1 makes the status show the stopped text; the licence message itself is shown
                // after the join.
                CMLresult = -1;
            }
            finally
            {
                // This finally also runs when btnStop_Click aborts the thread, so the log is
                // closed and cleared in every case.
                if (_log != null)
                {
                    _log.WriteLine(DateTime.Now + " " + Properties.Messages.Form015);
                    _log.Close();
                    _log = null;
                }
            }
        }

        /// <summary>
        /// Asks whether to restrict the run to the selected station or pipeline, warns about large
        /// runs, then runs LocalWork on t. While it waits, it pumps messages so the timers and the
        /// Stop button keep working, and afterwards it reports the outcome.
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            // A subgrid must be current; the code below works on _grid.ActiveSubGrid, which
            // CurrentChanged keeps equal to it.
            if ((SubGrid)subGridBindingSource.Current == null) return;
            CMLresult = 0;
            refused = null;
            Station a = null;
            Pipeline m = null;

            // A station or pipeline is offered only when its kind is enabled in the settings and
            // the user answers Yes; otherwise both stay null.
            if (ViewInterface.SelectionValid)
            {
                if (_grid.CMLSettings.UseStations &&
                      ViewInterface.SelectedItm is Station)
                {
                    if (MessageBox.Show(Properties.Messages.CMLForm03,
                        Properties.Messages.MessageboxCaptionOption,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                        a = (ViewInterface.SelectedItm) as Station;
                }
                if (_grid.CMLSettings.UseMains &&
                     ViewInterface.SelectedItm is Pipeline)
                {
                    if (MessageBox.Show(Properties.Messages.CMLForm04,
                        Properties.Messages.MessageboxCaptionOption,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                        m = (ViewInterface.SelectedItm) as Pipeline;
                }
            }

            // Counts pipelines at or above the minimum diameter and longer than Lmin. With a
            // Diameter of 0.1 m and an Lmin of 5 m, a 0.1 m by 6 m pipe counts, but a 0.1 m by 5 m
            // pipe does not.
            var count = _grid.ActiveSubGrid.Pipelines.Count(ps =>
                ps.diameter.m >= _grid.CMLSettings.Diameter.m && ps.length.m > _grid.CMLSettings.Lmin.m);
            // The warning appears only when mains are used, more than 1000 pipelines qualify and
            // no single pipeline was chosen; Cancel ends the handler before anything starts.
            if (_grid.CMLSettings.UseMains && count > 1000 && m == null &&
                MessageBox.Show(String.Format("Calculation involves {0} pipelines.\nContinue?", count), "Warning",
                                MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            try
            {
                OnCalculating(EventArgs.Empty);

                t = new Thread(LocalWork);
                // The worker takes the UI culture, so resource messages it writes to the log are
                // in the same language.
                t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                timer1.Enabled = true;
                timer2.Enabled = true;
                ts.Reset();
                ts.Start();

                try
                {
                    object arg = new object[] { a, m };
                    t.Start(arg);

                    // Join(100) plus DoEvents keeps the window responsive while this handler stays
                    // on the stack. Re-entry is blocked because ToggleButtons disabled Calc, and
                    // CMLForm_FormClosing refuses to close while t is alive.
                    while (!t.Join(100))
                    {
                        Application.DoEvents();
                    }
                }
                finally
                {
                    //Tell the world something important has happened
                    OnSubGridCalculated(Properties.Messages.CMLForm06);

                    timer1.Enabled = false;
                    timer2.Enabled = false;
                    ts.Stop();
                    OnCalculatingStopped(EventArgs.Empty);
                    ViewInterface.ResetActiveLimits();

                    // One last repaint after timer2 stops, so the map shows the final results.
                    timer2_Tick(null, null);
                }
                // Shown here on the UI thread rather than on the worker.
                if (refused != null)
                    MessageBox.Show(refused.Message, Properties.Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Result codes: -1 means stopped by btnStop or refused, 0 means done and shows the elapsed
                // time and info line, 1 means nothing was selected, and any other value is shown
                // in the message.
                switch (CMLresult)
                {
                    case -1:
                        statuslabel.Text = Properties.Messages.CMLForm07;
                        break;
                    case 0:
                        timer1_Tick(null, null);
                        break;
                    case 1:
                        statuslabel.Text = "Er is niks geselecteerd om te berekenen!";
                        break;
                    default:
                        statuslabel.Text = string.Format(Properties.Messages.CMLForm02, CMLresult);
                        break;
                }
            }
            catch (Exception xx)
            {
                MessageBox.Show(xx.Message, Properties.Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Shows elapsed time and the grid's CMLInfo. Hours is the 0–23 component of Elapsed, so 1
        /// h 2 min 3 s gives "1:02:03 " and whole days are not shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // doing my best to set the text of statuslabel to something that isn't clipped, 
            //  falling back to removing character from tail

            var message = string.Format("{0:#0}:{1:00}:{2:00} ", ts.Elapsed.Hours, ts.Elapsed.Minutes, ts.Elapsed.Seconds) + _grid.CMLInfo;

            Graphics g = statusStrip1.CreateGraphics();
            // Also note the check on Length > 1
            // Calculation depends on width of statusStrip1 => reduce when form resizes
            while (g.MeasureString(message, statuslabel.Font).Width > (statusStrip1.Width - 10) && message.Length > 1)
            {
                message = message.Remove(message.Length - 1);
            }
            statuslabel.Text = message;
        }

        /// <summary>
        /// Runs every 5000 ms during a single run, and once more from btnCalc_Click at the end.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            lock (_grid)
            {
                ViewInterface.UpdateActiveThemes();
                ViewInterface.Paint();
            }
        }

        /// <summary>
        /// Stop is enabled only during a run, so t is set here. Setting -1 after the abort makes
        /// the switch in btnCalc_Click show the stopped text.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            t.Abort();
            CMLresult = -1;
        }

        private void CMLForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while either kind of run is still alive.
            e.Cancel = (t != null && t.IsAlive);
        }

        private void cbUseAllSubgrids_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CMLForm_Load(object sender, EventArgs e)
        {
            CenterToParent();
            // The multiple-run page is taken out of the tab control when the form loads.
            tabControl1.TabPages.Remove(tpMultiple);
        }

        private void useRegulatorsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Station limits cannot be changed while regulators are used.
            useStationLimitsCheckBox.Enabled = !useRegulatorsCheckBox.Checked;
        }

        /// <summary>
        /// Writes the active subgrid's report to the same log file as a calculation, replacing its
        /// contents, then opens it with the shell's default program. If the log directory is
        /// missing, CMLreport gets null and nothing is opened.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            if (_grid.ActiveSubGrid == null)
                return;

            string logDir = Directories.Instance.LogDir;

            _log = null;
            if (Directory.Exists(logDir))
                _log = File.CreateText(logDir + "\\" + ((Form1)Owner).LogName);

            _grid.ActiveSubGrid.CMLreport(_log);

            if (_log == null)
                return;

            _log.Close();

            Process.Start(logDir + "\\" + ((Form1)Owner).LogName);
        }

        private void btnErase_Click(object sender, EventArgs e)
        {
            // Clears results on every subgrid, not just the active one, then resets limits and
            // repaints.
            _grid.SubGrids.ForEach(delegate(SubGrid sg) { sg.cmlResults = null; });

            ViewInterface.ResetActiveLimits();
            ViewInterface.UpdateActiveThemes();
            ViewInterface.Paint();
        }

        /// <summary>
        /// Both cbDeelnet and cobSubgridM use subGridBindingSource, so a choice in either combo
        /// becomes the grid's active subgrid. The selected value is assumed to be a SubGrid,
        /// because the text below reads its CML fields.
        /// </summary>
        private void subGridBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            _grid.ActiveSubGrid = (SubGrid)cbDeelnet.SelectedValue;

            tbCMLSubgrid.Text = string.Format(Properties.Messages.CMLForm01,
                _grid.ActiveSubGrid.CMLpmin.ToString(),
                _grid.ActiveSubGrid.CMLpminmin.ToString(),
                _grid.ActiveSubGrid.CMLfmin.ToString());
        }

        private void CMLForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_grid != null)
            {
                // Unhooked so the grid no longer calls into the closed form.
                _grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
            }
        }

        /// <summary>
        /// Wired to MouseEnter of the form, the tab control, the pages and two grids.
        /// </summary>
        private void SetFormFocus(object sender, EventArgs e)
        {
            Focus();
        }

        #region CMLMultiple

        #region Util

        /// <summary>
        /// Collapsed height, in pixels, of a multiple-run group box.
        /// </summary>
        private const int hmin = 20;

        /// <summary>
        /// Wired to Click on the group boxes' caption labels; a label's Parent is its group box.
        /// Each click moves the box one step: 0 to 1 raises it to 100 px (200 for the report and
        /// analysis boxes); 1 to 2 collapses every other box and lets tpMultiple_Resize fill the
        /// page; 2 to 0 collapses it again.
        /// </summary>
        private void Label_DoubleClick(object sender, EventArgs e)
        {
            var c = sender as Control;
            if (c == null) return;
            if (sender is Label) c = (sender as Label).Parent;
            if (!gbState.ContainsKey(c)) return;
            switch (gbState[c])
            {
                case 0:     // to max
                    var max = 100;
                    if (c == gbReportM) max = 200;
                    if (c == gbAnalysisM) max = 200;
                    c.Height = max;
                    gbState[c] = 1;
                    break;
                case 1:     // to min
                    foreach (var cx in gbState.Keys.ToList().Where(cx => cx != c))
                    {
                        gbState[cx] = 0;
                        cx.Height = hmin;
                    }
                    gbState[c] = 2;
                    tpMultiple_Resize(null, null);
                    break;
                case 2:     // to normal
                    c.Height = hmin;
                    gbState[c] = 0;
                    break;
            }
        }

        /// <summary>
        /// Shares the height left over among boxes in state 2. With a page client height of 700 and
        /// non-filling boxes totalling 280, one filling box gets 700 - 280 - 40 = 380. With no box
        /// in state 2, the loop has nothing to divide.
        /// </summary>
        private void tpMultiple_Resize(object sender, EventArgs e)
        {
            var n = gbState.Values.Count(v => v == 2);
            var h = gbState.Where(kv => kv.Value != 2).Sum(kv => kv.Key.Height);
            foreach (var c in gbState.Keys.Where(c => gbState[c] == 2))
                c.Height = (tpMultiple.ClientSize.Height - h - 40) / n;
        }

        #endregion

        #region selected
        /// <summary>
        /// Each selection of the page builds a new CMLMultiple, discarding any earlier one.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tpMultiple)
            {
                var cmlm = new CMLMultiple();

                dgvRuntypes.AutoGenerateColumns = false;
                dgvStationsByDay.AutoGenerateColumns = false;
                // Removes the bound "Key" column from dgvStationsByDay; after the first time it is
                // gone, n stays -1 and nothing is removed.
                var n = -1;
                for (var i = 0; i < dgvStationsByDay.Columns.Count; i++)
                    if (dgvStationsByDay.Columns[i].DataPropertyName == "Key") n = i;
                if (n >= 0) dgvStationsByDay.Columns.RemoveAt(n);

                cMLMultipleBindingSource.DataSource = cmlm;
                statuslabel.Text = cmlm.Status;

                // Boxes are registered once, all collapsed; later selections keep their states.
                if (!gbState.ContainsKey(gbSettingsM)) gbState.Add(gbSettingsM, 0);
                if (!gbState.ContainsKey(gbStationsM)) gbState.Add(gbStationsM, 0);
                if (!gbState.ContainsKey(gbRunsM)) gbState.Add(gbRunsM, 0);
                if (!gbState.ContainsKey(gbClimateM)) gbState.Add(gbClimateM, 0);
                if (!gbState.ContainsKey(gbReportM)) gbState.Add(gbReportM, 0);
                if (!gbState.ContainsKey(gbAnalysisM)) gbState.Add(gbAnalysisM, 0);

                // The view's active subgrid is preselected only when it belongs to the view's
                // grid. Setting SelectedItem raises SelectedIndexChanged, which initializes the
                // new CMLMultiple.
                cobSubgridM.SelectedIndex = -1;
                if (ViewInterface.MyGrid != null && ViewInterface.MyGrid.SubGrids.Contains(ViewInterface.ActiveSubgrid))
                {
                    cobSubgridM.SelectedItem = ViewInterface.ActiveSubgrid;
                }
            }
            else
            {
                statuslabel.Text = string.Empty;
            }
        }

        #endregion

        #region other events
        private void cobSubgridM_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            if (cobSubgridM.SelectedValue == null) return;

            // Initialize rebuilds the model for the chosen subgrid; ResetBindings(false) then
            // refreshes every bound control, and the false marks the schema as unchanged.
            cmlm.Initialize(cobSubgridM.SelectedValue as SubGrid);
            statuslabel.Text = cmlm.Status;

            cMLMultipleBindingSource.ResetBindings(false);
        }

        private void btnCalcM_Click(object sender, EventArgs e)
        {
            // No new simulation starts while any worker, single or multiple, is alive.
            if (t != null && t.IsAlive) return;
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            if (cmlm.Sg == null)
            {
                statuslabel.Text = "No subgrid selected";
                return;
            }

            // Simulate receives SimRuns as the thread argument at Start.
            t = new Thread(cmlm.Simulate);

            btnCalcM.Enabled = false;
            btnStopM.Enabled = true;
            btnDelM.Enabled = false;
            // The input group boxes are disabled so their bound settings cannot change while the
            // simulation reads them.
            gbSettingsM.Enabled = false;
            gbStationsM.Enabled = false;
            gbRunsM.Enabled = false;
            gbClimateM.Enabled = false;
            Cursor = Cursors.WaitCursor;

            timer3.Enabled = true;
            ts.Restart();

            try
            {
                t.Start(cmlm.SimRuns);
                // Waits in 500 ms steps with DoEvents, so timer3 and the Stop button stay active.
                while (!t.Join(500))
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                // The finally restores the controls even when Start throws or the thread is
                // aborted.
                btnCalcM.Enabled = true;
                btnStopM.Enabled = false;
                btnDelM.Enabled = true;
                gbSettingsM.Enabled = true;
                gbStationsM.Enabled = true;
                gbRunsM.Enabled = true;
                gbClimateM.Enabled = true;
                ts.Stop();
                timer3.Enabled = false;

                Cursor = Cursors.Default;
            }

            // Bindings are refreshed and the report rebuilt after every run, including an aborted
            // one.
            cMLMultipleBindingSource.ResetBindings(false);
            btnReptM_Click(btnReptM, null);

            statuslabel.Text = cmlm.Status;
        }

        private void btnStopM_Click(object sender, EventArgs e)
        {
            if (t != null && t.IsAlive) t.Abort();
        }

        private void btnDelM_Click(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            // btnDelM and btnDelMT share this handler; the flag is true only for btnDelMT. The
            // status line then shows the remaining run count.
            cmlm.ClearSituations(sender == btnDelMT);
            statuslabel.Text = cmlm.Status + "(" + cmlm.TotSimRuns + " simulation runs)";
        }

        /// <summary>
        /// Rewrites the report text and rebinds the three charts; dgvStationsByDay is not rebound
        /// here.
        /// </summary>
        private void btnReptM_Click(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            rtbReportM.Clear();
            rtbReportM.AppendText(cmlm.Report());

            chTday.DataBind();
            chLostByDay.DataBind();
            chRisk.DataBind();
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            // hh gives the 0–23 hour component, as in timer1_Tick.
            var message = ts.Elapsed.ToString(@"hh\:mm\:ss") + " " + cmlm.Status;
            var g = statusStrip1.CreateGraphics();
            // Also note the check on Length > 1
            // Calculation depends on width of statusStrip1 => reduce when form resizes
            while (g.MeasureString(message, statuslabel.Font).Width > (statusStrip1.Width - 10) && message.Length > 1)
            {
                message = message.Remove(message.Length - 1);
            }
            statuslabel.Text = message;
        }
        private void inspBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            // New inspection rows added through inspBindingNavigator are InspM objects.
            e.NewObject = new InspM();
        }

        private void runtypesBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            // A new run type starts with fresh Pressure objects for Reg, Saf and SafDev instead of
            // nulls.
            e.NewObject = new Runtype
            {
                Reg = new Pressure(),
                Saf = new Pressure(),
                SafDev = new Pressure()
            };
        }

        private void btnOpenM_Click(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            Cursor = Cursors.WaitCursor;

            // The save dialog takes the opened name, so a later save defaults to the same file;
            // btnSaveM_Click mirrors this the other way.
            saveFileDialog1.FileName = openFileDialog1.FileName;
            cmlm.Load(openFileDialog1.FileName);
            cMLMultipleBindingSource.ResetBindings(false);
            btnReptM_Click(null, null);

            statuslabel.Text = cmlm.Status;
            Cursor = Cursors.Default;
        }

        private void btnSaveM_Click(object sender, EventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;

            openFileDialog1.FileName = saveFileDialog1.FileName;
            cmlm.Save(openFileDialog1.FileName);
        }

        private void dgvKeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 3 is what Ctrl+C produces in KeyPress. Selected rows are copied as
            // tab-separated lines, and the key counts as handled even when nothing was selected.
            if (e.KeyChar == 3)
            {
                StringBuilder sb = new StringBuilder();
                if (sender == dgvFailEvents)
                {
                    foreach (DataGridViewRow dr1 in dgvFailEvents.SelectedRows)
                    {
                        foreach (DataGridViewCell dc in dr1.Cells)
                        {
                            sb.Append(Convert.ToString(dc.Value) + "\t");
                        }
                        sb.AppendLine();
                    }
                }
                if (sender == dgvSituations)
                {
                    foreach (DataGridViewRow dr1 in dgvSituations.SelectedRows)
                    {
                        Situation s = dr1.DataBoundItem as Situation;
                        // A situation line holds its index, Tday in °C to one decimal, then each
                        // failed object's index; for example, situation 4 at 12.34 °C with failed
                        // objects 7 and 9 gives "4\t12.3\t7\t9\t".
                        sb.Append(s.idx.ToString() + "\t" + s.Tday.Celsius.ToString("0.0") + "\t");
                        foreach (FailEvent fe in s.FailedObjects)
                            sb.Append(fe.idx.ToString() + "\t");
                        sb.AppendLine();
                    }
                }
                if (sender == dgvSimRunResults)
                {
                    foreach (DataGridViewRow dr1 in dgvSimRunResults.SelectedRows)
                    {
                        foreach (DataGridViewCell dc in dr1.Cells)
                        {
                            sb.Append(Convert.ToString(dc.Value) + "\t");
                        }
                        sb.AppendLine();
                    }
                }
                if (sb.Length > 0)
                    Clipboard.SetText(sb.ToString());
                e.Handled = true;
            }
        }

        #endregion

        #region dgvStationsByDay Rendering
        /// <summary>
        /// Fills the two unbound columns: column 0 gets the fail event's code, and column 1 gets a
        /// bitmap the size of the cell. The bitmap is a strip of daily counts in gray, with
        /// inspection days marked in red.
        /// </summary>
        private void dgvStationsByDay_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var cmlm = cMLMultipleBindingSource.DataSource as CMLMultiple;
            if (cmlm == null) return;
            var dgvStationsByDay = (sender as DataGridView);
            if (dgvStationsByDay != this.dgvStationsByDay) return;

            // m is the largest count over all rows and is recomputed for every cell, so the
            // shading is comparable from row to row.
            var fm = (KeyValuePair<FailEvent, int[]>)dgvStationsByDay.Rows[e.RowIndex].DataBoundItem;

            // find maximum value
            var m = (listStationsByDayBindingSource.List as List<KeyValuePair<FailEvent, int[]>>).Max(kvm => kvm.Value.Max());

            var X = fm.Value.Length;

            if (e.ColumnIndex == 0)
                e.Value = fm.Key.Code;

            if (e.ColumnIndex == 1)
            {
                var b = new Bitmap( dgvStationsByDay.Columns[1].Width, dgvStationsByDay.Rows[e.RowIndex].Height );
                var g = Graphics.FromImage(b);
                var pen = new Pen(Color.White);

                // first build gray bitmap
                if (m > 0)
                    for (var n = 0; n < b.Width; n++)
                    {
                        // Pixel column n samples day X*n/width; a count of 0 gives white and a
                        // count of m gives black. With X = 365, width 100 and n = 50, day 182 is
                        // sampled; with m = 10 and a count of 4, the gray level is 255 - 1020/10 =
                        // 153. The m > 0 check avoids dividing by zero.
                        var v = 255 - fm.Value[X * n / b.Width] * 255 / m;
                        pen.Color = Color.FromArgb(v, v, v);
                        g.DrawLine(pen, n, 0, n, b.Height);
                    }

                // second over-plot readouts in red
                var si = cmlm.ToStationSetting(fm.Key).Insp;
                // v1 steps through inspection cycles of SimInsp whole days. Each inspection at i
                // days is drawn at x = (v1+i+1)*width/X; for X = 365, width 100, SimInsp 100 and i
                // = 30, lines fall at 8, 35, 63 and 90.
                var v1 = 0;
                while (v1 < X)
                {
                    foreach (var i in si.Select(i => (int)i.TotalDays))
                    {
                        var v2 = (v1 + i + 1) * b.Width / X;
                        if (v2 < b.Width) g.DrawLine(Pens.Red, v2, 0, v2, b.Height);
                    }
                    v1 += (int)cmlm.SimInsp.TotalDays;
                }
                e.Value = b;
            }
        }
        #endregion

        /// <summary>
        /// The five report views form a cycle: each double-click hides the sender and shows the
        /// next view, in the order text, lost-by-day chart, Tday chart, risk chart, stations grid,
        /// and back to the text.
        /// </summary>
        private void Report_DoubleClick(object sender, EventArgs e)
        {
            if (sender == rtbReportM)
            {
                rtbReportM.Hide();
                chLostByDay.Show();
                return;
            }
            if (sender == chLostByDay)
            {
                chLostByDay.Hide();
                chTday.Show();
                return;
            }
            if (sender == chTday)
            {
                chTday.Hide();
                chRisk.Show();
                return;
            }
            if (sender == chRisk)
            {
                chRisk.Hide();
                dgvStationsByDay.Show();
                return;
            }
            if (sender == dgvStationsByDay)
            {
                dgvStationsByDay.Hide();
                rtbReportM.Show();
            }
        }

        //copies the text of a textbox, or else an image of the control, to clipboard
        private void tscmiToClipboard_Click(object sender, EventArgs e)
        {
            var tsmi = sender as ToolStripItem;
            if (tsmi == null) return;
            var cms = tsmi.Owner as ContextMenuStrip;
            if (cms == null) return;
            // SourceControl is the control the menu was opened on; the menu is shared by the
            // charts, the stations grid and the report text box.
            var c = cms.SourceControl;
            if (c is RichTextBox)
            {
                Clipboard.SetText((c as RichTextBox).Text);
                return;
            }
            // The image is the control's full size, as DrawToBitmap renders it.
            var image = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(image, new Rectangle(Point.Empty, image.Size));
            Clipboard.SetImage(image);
        }

        #endregion
    }
}
