/*
 * Runs the operations window for a pipe network: it keeps a list of workplans, each holding timed
 * actions on grid objects, lets the user edit them in grids and in a day chart, and runs a
 * capacity calculation for a chosen moment. MyGrid must be set before the form loads, because the
 * setter binds the sub-grids, workplans and capacity options that every handler reads. One
 * operator workplan, found by its code, is kept at index 0 and is taken out of the list while
 * files are loaded or saved and while workplans are validated. A calculation runs
 * Operations.GridOpCapacityCalculation on a worker thread while the UI thread keeps pumping
 * messages, then shows the result code and marks fast pipelines if a leak was built. Built grid
 * changes are undone on New, on close, and when the plan tabs are selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
	public class OperationsForm : SubForm
	{
		private System.ComponentModel.IContainer components;
        private BindingSource workplanBindingSource;
		private BindingSource workplanDataBindingSource;
		private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Code that identifies the operator workplan. File loading looks it up by this code, and
        /// any workplan with this code is treated as the operator workplan.
        /// </summary>
        private const string operatorworkplancode = "****";
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Action whose value is being edited in the edtValue overlay. It is set by
        /// dgvActions_CellClick and cleared when the edit is applied or dropped. The validation
        /// handlers do nothing while it is null.
        /// </summary>
        private WorkplanAction _selectedAction;
        /// <summary>
        /// The operator workplan that is kept at index 0. New, file loading and RemoveActions all
        /// rely on it. Save and the error tab take it out of the list and then put it back.
        /// </summary>
        private Workplan _operatorWorkplan;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		/// <summary>
		/// Leak sizes shown in cbxLeakSize. The combo's SelectedIndex picks the matching entry of
		/// leakfactors by position, so the order of the two must agree.
		/// </summary>
		[TypeConverter(typeof(LocalizedEnumConverter))]
		private enum eLeakSize
		{
     		full,
     		large,
     		minor
		}
        private BindingSource capacityOptionsBindingSource;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Holds the workplan list, name, comments and change stamp that are bound to the form,
        /// loaded from file and saved. Timestamp is set to DateTime.Now whenever a workplan is
        /// edited.
        /// </summary>
        private WorkplanData wpd = new WorkplanData() { Timestamp = DateTime.MinValue };
        private BindingSource subGridBindingSource;
        /// <summary>
        /// Day temperature in Kelvin saved on Load. FormClosing writes it back, so edits made in
        /// this form do not outlast it.
        /// </summary>
        private double originaldaytemperature;

        /// <summary>
        /// Raised from the finally block of PerformCalculation, so it fires after every
        /// calculation, including one that was stopped or failed.
        /// </summary>
        public event PropertyChangedEventHandler SubGridCalculated;

        private void OnSubGridCalculated(string info)
        {
            SubGridCalculated?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        public event EventHandler Calculating;

        /// <summary>
        /// Disables Calculate and enables Stop before listeners are told. While the worker runs,
        /// only the stop path is offered.
        /// </summary>
        private void OnCalculating(EventArgs e)
        {
            btnCalc.Enabled = false;
            btnStop.Enabled = true;
            Calculating?.Invoke(this, e);
        }

        public event EventHandler CalculatingStopped;

        /// <summary>
        /// Reverses the button states set by OnCalculating and then tells listeners.
        /// </summary>
        private void OnCalculatingStopped(EventArgs e)
        {
            btnCalc.Enabled = true;
            btnStop.Enabled = false;
            CalculatingStopped?.Invoke(this, e);
        }

        /// <summary>
        /// Bypass length in metres that AddAction gives to a new bypass object and to its
        /// BypassBuildData.
        /// </summary>
        private const double defaultbypasslengthM = 5;

        private bool UseExternalWorkplans
        {
            get
            {
                return this.fieldUseExternalWorkplans.Checked;
            }
        }

        /// <summary>
        /// The workplan at the current position of workplanBindingSource, or null when the list is
        /// empty or the current item is not a Workplan. Most handlers return early on null.
        /// </summary>
        public Workplan ActiveWorkplan
        {
            get
            {
                return workplanBindingSource.Current as Workplan;
            }
        }

        private Grid _grid;

        public Grid MyGrid
        {
            private get
            {
                return _grid;
            }

            // Ignores a repeated assignment of the same grid. A non-null value is required,
            // because value.SubGrids is read without a check. The setter moves the
            // ActiveSubgridChanged subscription to the new grid and points every binding source at
            // the new grid's data.
            set
            {
                if (_grid != value)
                {
                    if (_grid != null)
                    {
                        _grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
                    }

                    _grid = value;
                    _grid.ActiveSubgridChanged += Grid_ActiveSubgridChanged;

                    // The handler is detached while DataSource and Position change. Otherwise the
                    // rebinding would write the first list item back into _grid.ActiveSubGrid
                    // before the position is restored.
                    subGridBindingSource.CurrentChanged -= subGridBindingSource_CurrentChanged;
                    subGridBindingSource.DataSource = value.SubGrids;
                    subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
                    subGridBindingSource.CurrentChanged += subGridBindingSource_CurrentChanged;

                    // wpd is handed the grid's parent and its workplan list. The workplan grid,
                    // the navigators and the file routines then all work on the list that the
                    // grid's Operations calls see.
                    wpd.Parent = _grid;
                    wpd.Workplans = _grid.Workplans;
                    workplanBindingSource.DataSource = wpd.Workplans;
                    workplanDataBindingSource.DataSource = wpd;
                    capacityOptionsBindingSource.DataSource = _grid.CapacityOptions;
                }
            }
        }

        /// <summary>
        /// Keeps the sub-grid combo in line when the active sub-grid is changed outside this form.
        /// </summary>
        private void Grid_ActiveSubgridChanged(object sender, EventArgs e)
        {
            subGridBindingSource.Position = _grid.SubGrids.IndexOf(_grid.ActiveSubGrid);
        }

        /// <summary>
        /// Action value stored for a new leak. The value is picked by cbxLeakSize.SelectedIndex:
        /// index 0 gives 15, index 1 gives 30 and index 2 gives 100.
        /// </summary>
        private double[] leakfactors = { 15, 30, 100 };

		/// <summary>
		/// Default text for edtCapacityFactor. StartCalculation parses the box, not this constant,
		/// so the typed value is the one used.
		/// </summary>
		private const double CapacityFactor = 2.25;
		private const double LeakMarkV = 20; // minimal v to mark lines with leaks attached

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton newToolStripButton;
		private System.Windows.Forms.ToolStripButton openToolStripButton;
		private System.Windows.Forms.ToolStripButton saveToolStripButton;
		private System.Windows.Forms.ToolStripButton miSaveAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Timer tmrRepeater;
		private System.Windows.Forms.BindingSource actionsBindingSource;

		// timing of (re)calculation
		private static readonly object[] Intervals = { TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(30), TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(15) };
		/// <summary>
		/// Look-ahead offsets added to DateTime.Now for a repeated or Calculate Now run. Entry 0 is
		/// zero, so the first choice calculates for the present moment.
		/// </summary>
		private static readonly object[] LookAhead = { TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(30), TimeSpan.FromHours(1), TimeSpan.FromHours(2), TimeSpan.FromHours(3), TimeSpan.FromHours(6), TimeSpan.FromHours(12), TimeSpan.FromHours(24) };

		/// <summary>
		/// Layout of the plan chart in pixels. v0 is the left edge of the day columns, vm the right
		/// margin, h0 the top of the first asset row and hb the top of the day columns. Rows are 20
		/// px high. Because h0 equals hb, the mouse handlers find a row with (Y - hb) / 20.
		/// </summary>
		private const int h0 = 20, hb = 20, v0 = 75, vm = 15;

		/// <summary>
		/// LeakReport lists only pipelines longer than this many metres.
		/// </summary>
		private const double lminM = 2;

        private System.Windows.Forms.TabPage tpCapacity;
        private System.Windows.Forms.GroupBox calculationParametersGroupBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton fieldUseExternalWorkplans;
        private System.Windows.Forms.RadioButton fieldUseInternalWorkplans;
        private System.Windows.Forms.Label lblErrorOpenWeatherAPI;
        private System.Windows.Forms.Button btnAdvCapSettings;
        private System.Windows.Forms.TextBox edtTday;
        private System.Windows.Forms.Label gridNameLabel;
        private System.Windows.Forms.ComboBox netNameComboBox;
        private System.Windows.Forms.Label dayTemperatureLabel;
        private System.Windows.Forms.CheckBox AllSubGridsCheckBox;
        private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.GroupBox gbLeakSettings;
        private System.Windows.Forms.CheckBox cbLeakLog;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edtCapacityFactor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox edtLeakMarkV;
		private System.Windows.Forms.GroupBox gbRepeting;
		private System.Windows.Forms.Button btnCalculateNow;
        public System.Windows.Forms.CheckBox cbRepeaterOn;
        public System.Windows.Forms.ComboBox cbLookAhead;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlActions;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Panel pnlDateButtons;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.DateTimePicker dtpCapacity;
        private System.Windows.Forms.Button btnWadd;
        private System.Windows.Forms.Button btnDadd;
        private System.Windows.Forms.Button btnHadd;
        private System.Windows.Forms.Button btnNow;
        private System.Windows.Forms.Button btnHmin;
        private System.Windows.Forms.Button btnDmin;
        private System.Windows.Forms.Button btnWmin;
        private System.Windows.Forms.TabPage tpPlanning;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox edtValue;
        private System.Windows.Forms.DataGridView dgvActions;
        private System.Windows.Forms.DataGridViewImageColumn MyAssetIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn AssetCoordinate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActionDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn persistentDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionDataStringDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingNavigator bnWorkplanObjects;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem2;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem2;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem2;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem2;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator6;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem2;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator7;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem2;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem2;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator8;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem2;
        private System.Windows.Forms.ToolStripButton tbLocalizeObject;
        private System.Windows.Forms.ToolStripButton tbAddObject;
        private System.Windows.Forms.PictureBox pbPlan;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbCode;
        private System.Windows.Forms.TextBox tbR;
        private System.Windows.Forms.TextBox tbwpComments;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.TextBox tbwpName;
        private System.Windows.Forms.ComboBox cbState;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.TabPage tpPlans;
        private System.Windows.Forms.DataGridView dgvWorkplans;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.TextBox tbComments;
        private System.Windows.Forms.BindingNavigator bnWorkplans;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem1;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem1;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator3;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem1;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator4;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem1;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnLocateWorkplan;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.CheckBox chbxUseProfiles;
        private System.Windows.Forms.CheckBox cbxUseTemperature;
        private System.Windows.Forms.TabPage tpLog;
        private System.Windows.Forms.RichTextBox rtbxLog;
        private System.Windows.Forms.TabPage tpErrors;
        private System.Windows.Forms.DataGridView dgvErrors;
        private System.Windows.Forms.DataGridViewImageColumn iconDataGridViewImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn locationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource errorsBindingSource;
        private System.Windows.Forms.StatusStrip ssErrors;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private System.Windows.Forms.ComboBox cbxLeakSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Code;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn startDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn endDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        /// <summary>
        /// The interval and look-ahead combos get their TimeSpan lists here. Both state columns get
        /// the workplan state enum values. The binding of the action grid's Actions column is set
        /// up right after InitializeComponent.
        /// </summary>
        public OperationsForm() : base()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            InitializeComponent();
            actionsBindingSource.FollowMemberOf("Actions", dgvActions);
            this.FormatBoundValues();

			// Items are boxed TimeSpans. cbInterval_SelectedIndexChanged and StartCalculation cast
			// SelectedItem back to TimeSpan, so only TimeSpans may be added.
			cbInterval.Items.AddRange(Intervals);
			cbLookAhead.Items.AddRange(LookAhead);

			tabControl1.SelectedTab = tpCapacity;
            this.cbState.DataSource = System.Enum.GetValues(typeof(Workplan.eWorkplanState));
            this.Status.DataSource = System.Enum.GetValues(typeof(Workplan.eWorkplanState));
        }

        /// <summary>
        /// Refreshes the workplan-data bindings, then the workplan grid and chart, then the map
        /// view.
        /// </summary>
        private void UpdateControls()
        {
            workplanDataBindingSource.ResetBindings(false);
            RefreshWorkplans();
            ViewInterface.Paint();
        }

        /// <summary>
        /// ChangeBoundList wraps the reset of the workplan list. Clearing pbPlanAssets forces the
        /// chart to rebuild its action-to-asset map on the next paint.
        /// </summary>
        private void RefreshWorkplans()
        {
            dgvWorkplans.ChangeBoundList(() => workplanBindingSource.ResetBindings(false));
            pbPlanAssets = null;
            pbPlan.Invalidate();
        }

        /// <summary>
        /// Runs once the owner and MyGrid are set. It needs Owner to be a Form1 and _grid to be
        /// non-null. It starts a fresh workplan set with only the operator workplan, then loads the
        /// .ioml file beside the main XML file if one exists.
        /// </summary>
        private void OperationsForm_Load(object sender, EventArgs e)
		{
            this.CenterToParent();
            ((Form1)Owner).OpenOperations();

            this.cbState.DataSource = System.Enum.GetValues(typeof(Workplan.eWorkplanState));

            // Kept in Kelvin, whatever unit is on display, so it can be restored exactly on close.
            originaldaytemperature = _grid.CapacityOptions.DayTemperature.Kelvin;
            ViewOptions vo = ViewOptions.Instance;
            // Binds to the DayTemperature sub-property named after the view's unit, shown with two
            // decimals. It writes back on every change of the text, not only on leaving the box.
            edtTday.DataBindings.Add("Text", capacityOptionsBindingSource, "DayTemperature." + vo.TemperatureUnits.ToString(), true, DataSourceUpdateMode.OnPropertyChanged, null, "F2");
            dayTemperatureLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm10, Temperature.UnitString(vo.TemperatureUnits));

			edtLeakMarkV.Text = LeakMarkV.ToString();
			edtCapacityFactor.Text = CapacityFactor.ToString();
			cbxLeakSize.DataSource = System.Enum.GetValues(typeof(eLeakSize));
			cbxLeakSize.SelectedIndex = 0;
			cbInterval.SelectedIndex = 0;
			cbLookAhead.SelectedIndex = 0;

            // Called with null arguments to reuse the New logic. It undoes built actions and seeds
            // the operator workplan before any file is read.
            newToolStripMenuItem_Click(null, null);
            // The workplan file shares the main file's name. For example, "net.xml" becomes
            // "net.ioml". If that file exists, it is loaded and also becomes the save target.
            openFileDialog1.FileName = Path.ChangeExtension(Form1.MainXMLFileName, "ioml");
            if (File.Exists(openFileDialog1.FileName))
            {
                openFileDialog1_FileOk(null, null);
                saveFileDialog1.FileName = openFileDialog1.FileName;
            }

            tabControl1.SelectedTab = tpPlans;
        }

        /// <summary>
        /// Selecting a sub-grid in the combo makes it the grid's active sub-grid.
        /// </summary>
        void subGridBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            _grid.ActiveSubGrid = (SubGrid)subGridBindingSource.Current;
        }

        /// <summary>
        /// Undoes every built action and empties the grid's workplans, so no planned state remains
        /// on the grid after the form closes. It then restores the saved day temperature, clears
        /// marks and repaints the map.
        /// </summary>
        private void OperationsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Operations.Build_UndoAll(_grid);
            _grid.Workplans.Clear();
            _grid.CapacityOptions.DayTemperature.Kelvin = originaldaytemperature;
            ViewInterface.ClearMarkedObjectList();
            ViewInterface.Paint();
			((Form1)Owner).CloseOperations();
			Globals.APIInterval = DateTime.MinValue;			
        }

        /// <summary>
        /// Drops the grid subscription, so the grid no longer calls into the closed form.
        /// </summary>
        private void OperationsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_grid != null)
            {
                _grid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
            }
        }

        /// <summary>
        /// Starts an empty set of workplans that holds only a new operator workplan. The operator
        /// workplan is approved and runs from today 00:00 to tomorrow 00:00.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Operations.Build_UndoAll(_grid);
            wpd.Clear();
            // The operator workplan belongs to the grid and has no Parent sub-grid.
            _operatorWorkplan = new Workplan() { MyGrid = _grid, Code = operatorworkplancode, Name = "Operator", Status = Workplan.eWorkplanState.wsApproved, StartDate = DateTime.Today, EndDate = DateTime.Today + TimeSpan.FromDays(1) };
            wpd.Workplans.Add(_operatorWorkplan);
            UpdateControls();
        }

        /// <summary>
        /// Ctrl plus a mouse press on a data row starts a move drag whose data is that row's
        /// workplan. The header row, at index -1, is ignored.
        /// </summary>
        private void dgvWorkplans_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && e.RowIndex >= 0) dgvWorkplans.DoDragDrop(dgvWorkplans.Rows[e.RowIndex].DataBoundItem, DragDropEffects.Move);
        }

        /// <summary>
        /// Adds actions for the item selected on the map to the current workplan. The actions are
        /// scheduled 8 to 16 hours after the workplan start.
        /// </summary>
        private void AddWorkplanActions(object sender, System.EventArgs e)
        {
            Operations.AddWorkplanActions(this.ActiveWorkplan, ViewInterface.SelectedItm, TimeSpan.FromHours(8), TimeSpan.FromHours(16));
            RefreshWorkplans();
        }

        /// <summary>
        /// The same as the toolbar handler, but the item is the first one the grid finds near the
        /// clicked point.
        /// </summary>
        public void AddWorkplanActions(GeoObjects.GeoPointD p)
		{
            Operations.AddWorkplanActions(this.ActiveWorkplan, _grid.SearchItem(p, ViewInterface.MouseTolerance(4.24)).FirstOrDefault(), TimeSpan.FromHours(8), TimeSpan.FromHours(16));
			RefreshWorkplans();
		}

        /// <summary>
        /// Creates a new object from a map click (or from the points p and pe for bypasses and
        /// pipelines) and records it as an action in the current workplan. Each case builds the
        /// object (destio) and its action data (arg). The leak, gasbag, bypass and split cases
        /// first snap to the nearest pipeline near the click and show a message if none is found.
        /// The construct cases need a workplan with a parent sub-grid.
        /// </summary>
        public void AddAction(GeoObjects.GeoPointD p, WorkplanAction.eActionDescriptor ad, GeoObjects.GeoPointD pe = new GeoObjects.GeoPointD())
        {
            Workplan wp = this.ActiveWorkplan;
            if (wp == null) return;  // No Workplan selected

            IreneObject io;
            double dist;

            // New objects are parented to the workplan's sub-grid, or to the grid's active
            // sub-grid when the workplan has none.
            SubGrid sb = wp.Parent;
            if (sb == null) sb = _grid.ActiveSubGrid;

            IreneObject destio = null;
            object arg = null;
            // Default schedule for the action: 8 and 16 hours after the workplan start. Only the
            // leak case changes it.
            TimeSpan argschedtime1 = TimeSpan.FromHours(8);
            TimeSpan argschedtime2 = TimeSpan.FromHours(16);
			switch (ad)
			{
			case WorkplanAction.eActionDescriptor.LeakBuild:
                // Of the items within the mouse tolerance, only pipelines are kept, and the one
                // closest to the click is used.
                io = _grid.SearchItem(p, ViewInterface.MouseTolerance(4.24)).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(p)).FirstOrDefault();
				if (io == null)
				{
					MessageBox.Show(DalvaNex.Properties.Messages.OperationsForm14);
					return;
				}
				// locate leak (respect pipeline geometry)
				p = (io as Pipeline).NearestPoint(p, out dist);
                destio = new DalvaNex.IreneObjects.Leak() { OriginalPosition = p, Parent = sb };
				// Leak action data is a double taken from leakfactors by leak size. ActionColor
				// and the value editor both expect a double here.
				arg = leakfactors[cbxLeakSize.SelectedIndex];
                // Times are stored as offsets from the workplan start. A leak runs from now until
                // one hour later. For example, with a start at today 00:00 and now at 14:30, the
                // offsets are 14:30 and 15:30.
                argschedtime1 = DateTime.Now - wp.StartDate;
                argschedtime2 = DateTime.Now + TimeSpan.FromHours(1) - wp.StartDate;
				break;
			case WorkplanAction.eActionDescriptor.GasbagBuild:
                io = _grid.SearchItem(p, ViewInterface.MouseTolerance(4.24)).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(p)).FirstOrDefault();
                if (io == null)
				{
					MessageBox.Show(DalvaNex.Properties.Messages.OperationsForm14);
					return;
				}
				// locate gasbag (respect pipeline geometry)
				p = (io as Pipeline).NearestPoint(p, out dist);
                destio = new DalvaNex.IreneObjects.Gasbag() { OriginalPosition = p, Parent = sb };
				arg = true;
				break;
			case WorkplanAction.eActionDescriptor.BypassBuild:
                IreneObject io1 = _grid.SearchItem(p, ViewInterface.MouseTolerance(4.24)).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(p)).FirstOrDefault();
                IreneObject io2 = _grid.SearchItem(pe, ViewInterface.MouseTolerance(4.24)).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(pe)).FirstOrDefault();
				if (io1 == null || io2 == null)
				{
					MessageBox.Show(DalvaNex.Properties.Messages.OperationsForm14);
					return;
				}
				p = (io1 as Pipeline).NearestPoint(p, out dist);
				pe = (io2 as Pipeline).NearestPoint(pe, out dist);
                // The bypass starts on the first pipeline and ends at pB on the second. It takes
                // the material of the first pipeline.
                destio = new DalvaNex.IreneObjects.Bypass() { OriginalPosition = p, Parent = sb, pB = pe, L = new Length() {m = defaultbypasslengthM}};
				arg = new WorkplanAction.BypassBuildData() { NodeB = (destio as DalvaNex.IreneObjects.Bypass).pB, L = new Length() { m = defaultbypasslengthM }, MatDiam = (io1 as Pipeline).material };
				break;
			case WorkplanAction.eActionDescriptor.SplitPipeline:
                io = _grid.SearchItem(p, ViewInterface.MouseTolerance(4.24)).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(p)).FirstOrDefault();
				if (io == null)
				{
					MessageBox.Show(DalvaNex.Properties.Messages.OperationsForm14);
					return;
				}
				// locate pipesplit (respect pipeline geometry)
				p = (io as Pipeline).NearestPoint(p, out dist);
                destio = new DalvaNex.IreneObjects.Pipesplit() { OriginalPosition = p, Parent = sb };
				arg = true;
				break;
			case WorkplanAction.eActionDescriptor.ConstructPipeline:
				// A constructed object needs a workplan with a parent sub-grid. The parent's
				// materials and definitions are used for the defaults.
				if (wp.Parent == null) return;
                Pipeline newpipe = new Pipeline { OriginalPosition = p, Parent = sb };
                newpipe.Coordinates.Add(p);
                newpipe.Coordinates.Add(pe);
                // The length is computed from the two coordinates p and pe. The action data takes
                // a clone, so later edits to one do not change the other.
                newpipe.length.m = newpipe.CalculateLength().m;
                newpipe.material = wp.Parent.materials.FirstOrDefault();
                destio = newpipe;
                arg = new WorkplanAction.ConstructPipelineData()
                {
                    Id = newpipe.Name,
                    Trajectory = newpipe.Coordinates.Skip(1).ToList(),
                    MatDiam = newpipe.material,
                    L = newpipe.length.Clone(),
                    Consumers = newpipe.consumers.Select(x => new Tuple<SmallCustomerDefinition, double>(x.smallCustomerDefinition, x.count)).ToList()
                };
				break;
			case WorkplanAction.eActionDescriptor.ConstructStation:
				if (wp.Parent == null) return;
				Station newstation = new Station { OriginalPosition = p, Parent = sb, qmax = new Flow() { m3h = 2000 } };
                newstation.p.Pa = wp.Parent == null ? ViewInterface.ActiveSubgrid.NominalPressure.Pa : wp.Parent.NominalPressure.Pa;
				destio = newstation;
				arg = new WorkplanAction.ConstructStationData()
				{
					Id = newstation.Name,
					P = newstation.p.Clone(),
					Q = newstation.qmax.Clone()
				};
				break;
			case WorkplanAction.eActionDescriptor.ConstructValve:
				if (wp.Parent == null) return;
				destio = new Valve { OriginalPosition = p, Parent = sb, state = Valve.eState.Closed };
				arg = new WorkplanAction.ConstructValveData() { Id = destio.Name };
				break;
			case WorkplanAction.eActionDescriptor.ConstructConsumer:
				if (wp.Parent == null) return;
				Consumer newconsumer = new Consumer { OriginalPosition = p, Parent = sb };
                // A new consumer takes the first large-customer definition of the sub-grid. A
                // profile consumer also takes the first debit profile. Both start at 1 m3/h.
                newconsumer.largeCustomerDefinition = sb.largeCustomerDefinitions[0];
                newconsumer.q = new Flow() { m3h = 1 };
                destio = newconsumer;
				arg = new WorkplanAction.ConstructConsumerData() { Id = newconsumer.Name, LCdef = newconsumer.largeCustomerDefinition, Q = newconsumer.q.Clone() };
				break;
			case WorkplanAction.eActionDescriptor.ConstructProfileConsumer:
				if (wp.Parent == null) return;
				ProfileConsumer newpc = new ProfileConsumer { OriginalPosition = p, Parent = sb };
                newpc.Cdef = sb.largeCustomerDefinitions[0];
                newpc.Profile = sb.DebietProfiles[0];
                newpc.PeakConsumption = new Flow() { m3h = 1 };
                newpc.syc = new Flow();
                destio = newpc;
				arg = new WorkplanAction.ConstructProfileConsumerData() { Id = newpc.Name, LCdef = newpc.Cdef, PCdef = newpc.Profile, Peak = newpc.PeakConsumption.Clone(), SYC = newpc.syc.Clone() };
				break;
			}
            // One call records the action in the workplan. Descriptors that no case handles reach
            // it with destio and arg still null.
            Operations.AddActions(destio, wp, argschedtime1, argschedtime2, arg, ad);
			RefreshWorkplans();
		}

        /// <summary>
        /// Loads workplans from openFileDialog1.FileName into wpd. It is also called directly from
        /// Load, with null arguments.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Import result codes: 0 means success, 1 shows the file message with a warning
            // caption, 2 shows it with an error caption, and any other code shows a fixed text.
            switch (XmlImport.ReadWorkplanData(openFileDialog1.FileName, wpd))
			{
			case 1:
                MessageBox.Show(string.Format(DalvaNex.Properties.Messages.OperationsForm1, openFileDialog1.FileName), DalvaNex.Properties.Messages.MessageboxCaptionWarning);
				break;
			case 2:
                MessageBox.Show(string.Format(DalvaNex.Properties.Messages.OperationsForm1, openFileDialog1.FileName), DalvaNex.Properties.Messages.MessageboxCaptionError);
				break;
			case 0:
				break;
			default:
				MessageBox.Show("Workplan file error. No workplans imported", DalvaNex.Properties.Messages.MessageboxCaptionWarning);
				break;
			}

            // A workplan in the file with the operator code becomes the operator workplan and
            // loses its parent sub-grid. Otherwise a new one is made like the one in New.
            if (wpd.Workplans.Exists(wp => wp.Code == operatorworkplancode))
            {
                _operatorWorkplan = wpd.Workplans.Find(wp => wp.Code == operatorworkplancode);
                _operatorWorkplan.Parent = null;
            }
            else
            {
                _operatorWorkplan = new Workplan() { MyGrid = _grid, Code = operatorworkplancode, Name = "Operator", Status = Workplan.eWorkplanState.wsApproved, StartDate = DateTime.Today, EndDate = DateTime.Today + TimeSpan.FromDays(1) };
            }
            // The operator workplan is taken out while the workplans are checked, so it is not
            // validated. It is then put back at index 0.
            wpd.Workplans.Remove(_operatorWorkplan);

            CheckWorkplans();
         
            wpd.Workplans.Insert(0, _operatorWorkplan);
 
			UpdateControls();
		}

		/// <summary>
		/// Geklikt op Openen
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Only picks the file. If the dialog returns OK, its FileOk handler has already loaded
			// it. The chosen name is then reused for saving.
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

			saveFileDialog1.FileName = openFileDialog1.FileName;
		}

		/// <summary>
		/// Geklikt op Opslaan
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            // Asks for a name only when none is known yet. Otherwise it writes straight to the
            // last file name.
            if (string.IsNullOrWhiteSpace(saveFileDialog1.FileName))
                saveFileDialog1.ShowDialog();
            else
                saveFileDialog1_FileOk(null, null);
		}

		/// <summary>
		/// Geklikt op Opslaan Als
		/// </summary>
		private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.ShowDialog();
		}

		/// <summary>
		/// The operator workplan is left out of the saved file and put back at index 0 afterwards.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
            wpd.Workplans.Remove(_operatorWorkplan);
            XMLExport.SaveWorkplanData(saveFileDialog1.FileName, wpd);
            if (!(_operatorWorkplan == null)){
                wpd.Workplans.Insert(0, _operatorWorkplan);
            }
		}
        
        /// <summary>
        /// A different workplan needs a new action-to-asset map and a repaint of the chart.
        /// </summary>
        void workplanBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            pbPlanAssets = null;
            pbPlan.Invalidate();
        }

        private void tbXY_DoubleClick(object sender, EventArgs e)
        {
            Workplan wp = workplanBindingSource.Current as Workplan;
            if (wp == null) return;
            if (wp.Position.IsInvalid) return;
            ViewInterface.ZoomToObject(wp);
        }
        
        /// <summary>
        /// Gives the colour of an action's mark in the chart. Red means closing, off or disabled,
        /// and lime means opening or on. Set-value actions are blue or light blue. A construct
        /// action is lime while it has data, and a leak is lime when its factor is above zero.
        /// ActionData is cast to the type that each descriptor expects.
        /// </summary>
        private Color ActionColor(WorkplanAction wa)
        {
            switch (wa.Ad)
            {
                case WorkplanAction.eActionDescriptor.StationState:
                    return ((Station.eStationState)wa.ActionData == Station.eStationState.closed) ? Color.Red : Color.Lime;
                case WorkplanAction.eActionDescriptor.MainState:
                    return ((Pipeline.eState)wa.ActionData == Pipeline.eState.OutOfService) ? Color.Red : Color.Lime;
                case WorkplanAction.eActionDescriptor.ValveState:
                    return ((Valve.eState)wa.ActionData == Valve.eState.Closed) ? Color.Red : Color.Lime;
                case WorkplanAction.eActionDescriptor.StationPressure:
                    return Color.LightBlue;
                case WorkplanAction.eActionDescriptor.StationCapacity:
                case WorkplanAction.eActionDescriptor.ConsumerDemand:
                case WorkplanAction.eActionDescriptor.ProfileConsumerDemand:
                    return Color.Blue;
                case WorkplanAction.eActionDescriptor.ConsumerState:
                case WorkplanAction.eActionDescriptor.ProfileConsumerState:
                case WorkplanAction.eActionDescriptor.GasbagBuild:
                    // For a gasbag, the stored true means built and shows lime.
                    return ((bool)wa.ActionData == false) ? Color.Red : Color.Lime;
                case WorkplanAction.eActionDescriptor.LeakBuild:
                    return !((double)wa.ActionData > 0) ? Color.Red : Color.Lime;
                case WorkplanAction.eActionDescriptor.BypassBuild:
                case WorkplanAction.eActionDescriptor.SplitPipeline:
                case WorkplanAction.eActionDescriptor.ConstructStation:
                case WorkplanAction.eActionDescriptor.ConstructValve:
                case WorkplanAction.eActionDescriptor.ConstructConsumer:
                case WorkplanAction.eActionDescriptor.ConstructProfileConsumer:
                case WorkplanAction.eActionDescriptor.ConstructPipeline:
                    return (wa.ActionData != null) ? Color.Lime : Color.Red;
                default:
                    return Color.Gray;
            }
        }

		/// <summary>
		/// Draws the plan chart of the current workplan. There is one column per calendar day the
		/// plan touches, with weekend days filled grey, and below them one row per distinct asset.
		/// Each row has a vertical mark for every action on that asset, placed by its scheduled
		/// time.
		/// </summary>
		private void pbPlan_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            Workplan wp = (Workplan)workplanBindingSource.Current;
			Graphics g = e.Graphics;
			// Counts the calendar days covered. One second is taken off the end, so an end at
			// exactly midnight adds no column. For example, a start at 08:00 on one day and an end
			// at 00:00 two days later gives 1 + 1 = 2 days.
			int numd = (((wp.EndDate - TimeSpan.FromSeconds(1)).Date - wp.StartDate.Date).Days + 1);

			// The drawing width is shared evenly between the days, and integer division drops the
			// remainder. For example, 500 px and 2 days give (500 - 75 - 15) / 2 = 205 px per day.
			int daywidth = (pbPlan.Width - v0 - vm) / numd;

			Rectangle r1 = new Rectangle(v0, 0, pbPlan.Width - v0 - vm, h0 - 2);
			Rectangle r2 = new Rectangle(0, hb, daywidth - 2 , pbPlan.Height - hb - 10);

			// Rows are cut to whole day columns. For example, 410 px over 3 days gives 136 px per
			// day and rows 408 px wide.
			r1.Width = numd * daywidth;

			for (int i = 0; i < numd; i++)
			{
                DateTime dt = wp.StartDate.Date + TimeSpan.FromDays(i);
				g.DrawString(dt.ToString("d-M"), this.Font, Brushes.Black, v0 + i * daywidth, 1);
				r2.X = v0 + i * daywidth;
                // The day columns use a fixed date; only their X position changes in the loop.
                if ((dt.DayOfWeek == DayOfWeek.Saturday) || (dt.DayOfWeek == DayOfWeek.Sunday))
					g.FillRectangle(Brushes.LightGray, r2);
                else
					g.FillRectangle(Brushes.White, r2);
				g.DrawRectangle(Pens.Black, r2);
			}

            // The action-to-asset map is cached until RefreshWorkplans or a change of workplan
            // clears it.
            if (pbPlanAssets == null)
            {
                pbPlanAssets = ActiveWorkplan.GetAssets();
            }
			Pen p = new Pen(Color.Gray, 1);
			p.Width = 3;
            int counter = 0;
            // Null assets are left out, and each asset gets one row, however many actions it has.
            // Row i starts at y = 20 + 20·i.
            foreach (IreneObject io in pbPlanAssets.Values.Where(x => x != null).Distinct().ToList())
            {
                string s = io.Name;
                if (string.IsNullOrEmpty(s))
                    s = io.Code;
                if (string.IsNullOrEmpty(s))
                    s = io.GetType().Name;
                r1.Y = h0 + counter*20;
				g.DrawRectangle(Pens.Black, r1);
				g.DrawString(s, this.Font, Brushes.Black, 10, r1.Top);
                foreach (WorkplanAction xa in wp.Actions.Where(xa => pbPlanAssets[xa] == io))
				{
                    // The mark position counts from midnight of the start day. For example, a
                    // start at 06:00 and an action 12 hours in give 0.75 day. With 205 px per day
                    // that is 153 px, plus v0, so x = 228.
                    int xpos = v0 + (int)((wp.StartDate - wp.StartDate.Date + xa.ScheduledAt).TotalDays * daywidth);
                    p.Color = ActionColor(xa);
                    g.DrawLine(p, xpos, r1.Top, xpos, r1.Bottom);
				}
                counter++;
			}
		}

        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            wpd.Timestamp = DateTime.Now;
            pbPlan.Invalidate();
        }

        private WorkplanAction pbPlanAction;
        private Dictionary<WorkplanAction, IreneObject> pbPlanAssets;
        
        /// <summary>
        /// Finds the action nearest to the pressed point in the pressed asset row. MouseUp moves
        /// that action; a right click on the action grid sets it as well.
        /// </summary>
        private void pbPlan_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.ActiveWorkplan == null) return;  // No Workplan selected
            pbPlanAction = null;
            if (pbPlanAssets == null)
            {
                pbPlanAssets = ActiveWorkplan.GetAssets();
            }
            // The row index comes from Y. For example, Y = 65 gives (65 - 20) / 20 = 2, the third
            // asset. A click above hb also gives 0, since integer division truncates toward zero.
            IreneObject io = pbPlanAssets.Values.Distinct().ElementAtOrDefault((e.Y - hb) / 20);
            if (io == null) return;
			int numd = ((ActiveWorkplan.EndDate - TimeSpan.FromSeconds(1) - ActiveWorkplan.StartDate.Date).Days + 1);
			// Converts the mouse x into a time offset. The fraction of the day-area width is
			// scaled to the number of days. Example: x = 311 on an 800 px panel with 3 days gives
			// 236 / 710 * 3 ≈ 1.0 day from midnight of the start date; the start's time of day is
			// taken off, as ScheduledAt counts from the start.
			TimeSpan ats = TimeSpan.FromDays((double)(e.X - v0) / (pbPlan.Width - vm - v0) * numd) - (ActiveWorkplan.StartDate - ActiveWorkplan.StartDate.Date);
            // Among the actions of that asset, the one whose scheduled time is closest to the
            // pressed time wins.
            pbPlanAction = pbPlanAssets.Keys.Where(x => pbPlanAssets[x] == io).OrderBy(x => (x.ScheduledAt - ats).Duration()).FirstOrDefault();
        }

        /// <summary>
        /// Completes a left-button drag in the chart. The action picked on MouseDown gets the time
        /// under the release point, but only if the release is in the same asset row.
        /// </summary>
        private void pbPlan_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ActiveWorkplan == null) return;  // No Workplan selected
            if (e.Button != MouseButtons.Left)
                return;
            if (pbPlanAction == null)
                return;
			if (pbPlanAssets == null)
            {
                pbPlanAssets = ActiveWorkplan.GetAssets();
            }
            IreneObject io = pbPlanAssets.Values.Distinct().ElementAtOrDefault((e.Y - hb) / 20);
            // Releasing in another row cancels the move.
            if (io != pbPlanAssets[pbPlanAction]) return;
            int numd = ((ActiveWorkplan.EndDate - TimeSpan.FromSeconds(1) - ActiveWorkplan.StartDate.Date).Days + 1);
            TimeSpan ats = TimeSpan.FromDays((double)(e.X - v0) / (pbPlan.Width - vm - v0) * numd) - (ActiveWorkplan.StartDate - ActiveWorkplan.StartDate.Date);
            // A time before the start, or past the workplan's Duration, is ignored, so an action
            // cannot be dragged outside its plan.
            if (ats < TimeSpan.Zero || ats > ActiveWorkplan.Duration) return;
            pbPlanAction.ScheduledAt = ats;
            WorkplanChanged(null, null);
            workplanBindingSource.ResetBindings(false);
            pbPlan.Invalidate();
        }

        /// <summary>
        /// Reacts only to clicks in the ActionDataString column. State-like values (bool, station,
        /// valve and pipeline states) flip at once; for example, a closed valve becomes opened.
        /// Numeric and composite values open the edtValue overlay over the cell for typing.
        /// </summary>
        private void dgvActions_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0) return;
            if (e.ColumnIndex >= dgvActions.Columns.Count) return;
            if (dgvActions.Columns[e.ColumnIndex].DataPropertyName != "ActionDataString") return;

            _selectedAction = (WorkplanAction)dgvActions.Rows[e.RowIndex].DataBoundItem;
            if (_selectedAction == null || _selectedAction.ActionData == null)
            {
                _selectedAction = null;
                edtValue.Visible = false;
                return;
            }
            object o = _selectedAction.ActionData;
            // The flipped value is a new boxed value, so it is stored back into ActionData before
            // the grid and chart are refreshed.
            if (o is bool || o is Station.eStationState || o is Valve.eState || o is Pipeline.eState)
            {
                if (o is bool) o = !((bool)o);
                else if (o is Station.eStationState) o = (Station.eStationState)o == Station.eStationState.closed ? Station.eStationState.open : Station.eStationState.closed;
                else if (o is Valve.eState) o = (Valve.eState)o == Valve.eState.Closed ? Valve.eState.Opened : Valve.eState.Closed;
                else if (o is Pipeline.eState) o = (Pipeline.eState)o == Pipeline.eState.InService ? Pipeline.eState.OutOfService : Pipeline.eState.InService;
                _selectedAction.ActionData = o;
                _selectedAction = null;
                workplanBindingSource.ResetBindings(false);
                pbPlan.Invalidate();
                return;
            }
            switch (_selectedAction.Ad)
            {
                case WorkplanAction.eActionDescriptor.StationCapacity:
                case WorkplanAction.eActionDescriptor.ConsumerDemand:
                    edtValue.Text = (o as Flow).m3h.ToString();
                    break;
                case WorkplanAction.eActionDescriptor.StationPressure:
                    edtValue.Text = (o as Pressure).mbar.ToString();
                    break;
                case WorkplanAction.eActionDescriptor.BypassBuild:
                    edtValue.Text = o.ToString();
                    break;
				case WorkplanAction.eActionDescriptor.ConstructStation:
					edtValue.Text = o.ToString();
					break;
				case WorkplanAction.eActionDescriptor.ConstructValve:
					edtValue.Text = o.ToString();
					break;
				case WorkplanAction.eActionDescriptor.ConstructConsumer:
					edtValue.Text = o.ToString();
					break;
				case WorkplanAction.eActionDescriptor.ConstructProfileConsumer:
					edtValue.Text = o.ToString();
					break;
				case WorkplanAction.eActionDescriptor.ConstructPipeline:
					edtValue.Text = o.ToString();
					break;
                case WorkplanAction.eActionDescriptor.LeakBuild:
                    edtValue.Text = ((double)o).ToString();
                    break;
                default:
                    edtValue.Visible = false;
                    return;
            }
            // The cell rectangle is relative to the grid, while edtValue sits beside the grid in
            // the same panel. Adding the grid's location moves the box onto the cell.
            edtValue.Bounds = dgvActions.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			edtValue.Location += new Size(dgvActions.Location);
            edtValue.Visible = true;
            edtValue.Focus();
        }

        /// <summary>
        /// Cancelling keeps the focus in the overlay until the text parses for the action's data
        /// type. The composite data types use their own TryParse against the plan's parent
        /// sub-grid; a valve id only needs to be non-blank.
        /// </summary>
        private void edtValue_Validating(object sender, CancelEventArgs e)
        {
            // Mono validates the hidden box too when the form closes; Windows only the box with the focus.
            if (_selectedAction == null)
                return;
			WorkplanAction.BypassBuildData wabbd;
			if ((wabbd = (_selectedAction.ActionData as WorkplanAction.BypassBuildData)) != null)
			{
				e.Cancel = !wabbd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			}
			WorkplanAction.ConstructStationData wacsd;
			if ((wacsd = (_selectedAction.ActionData as WorkplanAction.ConstructStationData)) != null)
				e.Cancel = !wacsd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructValveData wacvd;
			if ((wacvd = (_selectedAction.ActionData as WorkplanAction.ConstructValveData)) != null)
				e.Cancel = String.IsNullOrWhiteSpace(edtValue.Text);
			WorkplanAction.ConstructConsumerData wacod;
			if ((wacod = (_selectedAction.ActionData as WorkplanAction.ConstructConsumerData)) != null)
                e.Cancel = !wacod.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructProfileConsumerData wacpcd;
			if ((wacpcd = (_selectedAction.ActionData as WorkplanAction.ConstructProfileConsumerData)) != null)
				e.Cancel = !wacpcd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructPipelineData wacpd;
			if ((wacpd = (_selectedAction.ActionData as WorkplanAction.ConstructPipelineData)) != null)
				e.Cancel = !wacpd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			double d;
			// Plain doubles, Flows and Pressures only need text that parses as a double in the
			// current culture.
			if (_selectedAction.ActionData is double)
			{
				d = (double)_selectedAction.ActionData;
				e.Cancel = !double.TryParse(edtValue.Text, out d);
			}
			if (_selectedAction.ActionData is Flow || _selectedAction.ActionData is Pressure)
				e.Cancel = !double.TryParse(edtValue.Text, out d);
        }

        /// <summary>
        /// Applies the text that passed validation. It then hides the overlay and stamps the
        /// workplan data as changed.
        /// </summary>
        private void edtValue_Validated(object sender, EventArgs e)
        {
            if (_selectedAction == null)
                return;
            
			if (_selectedAction.ActionData is Pressure)
			{
				(_selectedAction.ActionData as Pressure).mbar = double.Parse(edtValue.Text);
			}
			if (_selectedAction.ActionData is Flow)
			{
				(_selectedAction.ActionData as Flow).m3h = double.Parse(edtValue.Text);
			}
			// A double is boxed, so the new value must be stored back. Flow and Pressure are
			// changed in place, in m3/h and mbar.
			if (_selectedAction.ActionData is double)
			{
				_selectedAction.ActionData = double.Parse(edtValue.Text);
			}
			WorkplanAction.BypassBuildData wabbd;
			if ((wabbd = _selectedAction.ActionData as WorkplanAction.BypassBuildData) != null)
			{
				wabbd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			}
			WorkplanAction.ConstructStationData wacsd;
			if ((wacsd = _selectedAction.ActionData as WorkplanAction.ConstructStationData) != null)
				wacsd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructValveData wacvd;
			if ((wacvd = _selectedAction.ActionData as WorkplanAction.ConstructValveData) != null)
				wacvd.Id = edtValue.Text;
			WorkplanAction.ConstructConsumerData wacod;
			if ((wacod = _selectedAction.ActionData as WorkplanAction.ConstructConsumerData) != null)
				wacod.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructProfileConsumerData wacpcd;
			if ((wacpcd = _selectedAction.ActionData as WorkplanAction.ConstructProfileConsumerData) != null)
				wacpcd.TryParse(edtValue.Text, ActiveWorkplan.Parent);
			WorkplanAction.ConstructPipelineData wacpd;
			if ((wacpd = _selectedAction.ActionData as WorkplanAction.ConstructPipelineData) != null)
				wacpd.TryParse(edtValue.Text, ActiveWorkplan.Parent);

            _selectedAction = null;
            edtValue.Visible = false;
            WorkplanChanged(null, null);
        }

        /// <summary>
        /// Double-clicking the coordinate or date column zooms the map to the action's asset.
        /// </summary>
        private void dgvActions_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            WorkplanAction wa = (WorkplanAction)dgvActions.Rows[e.RowIndex].DataBoundItem;
            if (wa == null) return;
            if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
            {
                ViewInterface.ZoomTo(wa.AssetCoordinate);
            }
        }

        /// <summary>
        /// Duplicates the action and inserts the copy just before the original in its workplan.
        /// Flow and Pressure data are cloned for the copy, so editing one leaves the other as it
        /// was. Every other kind of data is set to null on the copy.
        /// </summary>
        private void dgvActions_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            WorkplanAction wa = (WorkplanAction)dgvActions.Rows[e.RowIndex].DataBoundItem;
            WorkplanAction wan = wa.Clone();
            switch (wa.Ad)
            {
                case WorkplanAction.eActionDescriptor.StationCapacity:
                case WorkplanAction.eActionDescriptor.ConsumerDemand:
                case WorkplanAction.eActionDescriptor.ProfileConsumerDemand:
                    wan.ActionData = (wa.ActionData as Flow).Clone();
                    break;
                case WorkplanAction.eActionDescriptor.StationPressure:
                    wan.ActionData = (wa.ActionData as Pressure).Clone();
                    break;
                default:
                    wan.ActionData = null;
                    break;
            }
            wa.Parent.Actions.Insert(wa.Parent.Actions.IndexOf(wa), wan);
            RefreshWorkplans();
        }

        /// <summary>
        /// Ends the worker that PerformCalculation is waiting on. The result code then stays -1.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            opthread.Abort();
        }

        /// <summary>
        /// timer1 runs only during a calculation. It refreshes the elapsed time in the status bar.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            UpdateProgress();
        }

        /// <summary>
        /// Shows elapsed minutes and seconds, then the message text and the calculation time and
        /// date. For example, 2 min 5 s gives "2:05" followed by the time.
        /// </summary>
        private void UpdateProgress()
        {
            tsslStatus.Text = string.Format("{0:#0}:{1:00} {2}{3:HH:mm} {4}", ts.Elapsed.Minutes, ts.Elapsed.Seconds, DalvaNex.Properties.Messages.OperationsForm16, _calcDate, _calcDate.ToShortDateString());
        }
        private void UpdateStatus(string message)
        {
            tsslStatus.Text = message;
        }

		Thread opthread;
		DateTime _calcDate;
        private System.Diagnostics.Stopwatch ts = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Runs a single calculation and blocks the caller until it ends. A second call while one
        /// is running returns at once. It reports the result code in the status bar, and if a leak
        /// build is on the grid's stack, it marks every active pipeline whose speed exceeds
        /// calcLeakMarkV.
        /// </summary>
        private void PerformCalculation(StreamWriter log, DateTime calcDate, Temperature tday, double calcCapacityFactor, double calcLeakMarkV)
        {
			if (opthread != null)
				return;
            int ec = -1;
            // The licence refuses on the worker thread, where it would end the program; it is shown afterwards.
            LicenseException refused = null;
			// The worker gets the UI thread's culture, so the texts it writes are in the user's
			// language.
			opthread = new Thread(() => { try { ec = Operations.GridOpCapacityCalculation(_grid, wpd, log, calcDate, tday, calcCapacityFactor); } catch (LicenseException le) { refused = le; } })
			{
				CurrentUICulture = Thread.CurrentThread.CurrentUICulture
			};
            OnCalculating(new EventArgs());
            timer1.Enabled = true;
            ts.Restart();
            try
            {
				opthread.Start();
                // Join returns false every 100 ms while the worker runs. DoEvents then lets the
                // timer, the Stop button and repaints run on the UI thread.
                while (!opthread.Join(100))
                    Application.DoEvents();
            }
            finally
            {
                timer1.Enabled = false;
                ts.Stop();
                opthread = null;
                OnCalculatingStopped(new EventArgs());
                if (log != null)
                    log.WriteLine(DateTime.Now.ToString() + DalvaNex.Properties.Messages.OperationsForm18);
                OnSubGridCalculated(DalvaNex.Properties.Messages.OperationsForm5);
            }
            if (refused != null)
                MessageBox.Show(refused.Message, DalvaNex.Properties.Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // -1 is left when the worker did not return a code, for example after Stop or a
            // refused licence. Code 0 shows the final elapsed time, 1 to 6 show their own
            // messages, and any other code is formatted into a general message.
            switch (ec)
            {
				case -1:
					UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm02);
					break;
				case 0:
					UpdateProgress();
					break;
				case 1:
					UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm03);
					break;
				case 2:
					UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm04);
					break;
				case 3:
					UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm05);
					break;
				case 4:
					UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm25);
					break;
                case 5:
                    UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm28);
                    break;
                case 6:
                    UpdateStatus(DalvaNex.Properties.Messages.CalculateCapacityForm29);
                    break;
				default:
					UpdateStatus(string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm30, ec));
					break;
            }

            // If any leak build is on the stack, the optional leak report is written and the map
            // marks are rebuilt. Both pipes of the picked leak are set valid.
            BuildUnbuildObject sbuo = _grid.BuildUnbuildStack.LastOrDefault(x => x.Initiator.Ad == WorkplanAction.eActionDescriptor.LeakBuild);
            if (sbuo != null)
            {
				if (cbLeakLog.Checked && log != null) LeakReport(log, calcLeakMarkV);
                ViewInterface.ClearMarkedObjectList();
                (sbuo.Initiator.Asset as DalvaNex.IreneObjects.Leak).Pipe1.IsValid = true;
                (sbuo.Initiator.Asset as DalvaNex.IreneObjects.Leak).Pipe2.IsValid = true;
				// Only the active sub-grid's pipelines are checked against the speed threshold.
				foreach (Pipeline pl in _grid.ActiveSubGrid.Pipelines)
					if (pl.speedAbs.ms > calcLeakMarkV) ViewInterface.AddMarkedObject(pl, Color.OrangeRed);
                ViewInterface.MarkObjects = true;
            }
            else
            {
                ViewInterface.ClearMarkedObjectList();
            }
			opthread = null;
            ViewInterface.Paint();
        }

        /// <summary>
        /// Validates the grid's workplans and shows only the number of errors found.
        /// </summary>
        private void CheckWorkplans()
        {
            List<Validators.GridError> errorlist = new List<Validators.GridError>();
            Operations.CheckWorkplans(_grid, true, errorlist);
            UpdateStatus(string.Format(DalvaNex.Properties.Messages.OperationsForm27, errorlist.Count));
        }

        /// <summary>
        /// Plan tabs need the grid in its unbuilt state, so all builds are undone. The capacity tab
        /// moves to the first workplan. The log tab loads the log file, and shows it empty if the
        /// file cannot be read. The error tab validates and lists every problem.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tpPlanning || e.TabPage == tpPlans)
            {
                Operations.Build_UndoAll(_grid);
            }
            if (e.TabPage == tpCapacity)
            {
                workplanBindingSource.MoveFirst();
            }
            if (e.TabPage == tpLog)
            {
                string logfile = Path.Combine(Directories.Instance.LogDir, ((Form1)Owner).LogName);
                try
                {
                    rtbxLog.LoadFile(logfile, RichTextBoxStreamType.PlainText);
                }
                catch (Exception)
                {
                    rtbxLog.Clear();
                }
            }
			if (e.TabPage == tpErrors)
            {
                IList<Validators.GridError> errorlist = new List<Validators.GridError>();

                // The operator workplan is left out of validation and put back at index 0.
                _grid.Workplans.Remove(_operatorWorkplan);
                Operations.CheckWorkplans(_grid, true, errorlist);
                if (_operatorWorkplan != null)
                {
                    _grid.Workplans.Insert(0, _operatorWorkplan);
                }
                errorsBindingSource.DataSource = errorlist;
                tsslStatus.Text = string.Format(DalvaNex.Properties.Messages.OperationsForm27, errorlist.Count);
            }
        }

        private void CopyToClipBoard(DataGridView dataGridView)
        {
            dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(dataGridView.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show(DalvaNex.Properties.Messages.ConsumerGridView02);
                }
            }
        }

        /// <summary>
        /// Ctrl+C copies the selected cells without headers. Ctrl+V reads tab-separated rows into
        /// workplans.
        /// </summary>
        private void dgvWorkplans_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    CopyToClipBoard(dgvWorkplans);
                }
                else if (e.KeyCode == Keys.V)
                {
                    if (!Clipboard.ContainsText()) return;
                    // Row fields in order: code, name, start, end, then optional status and X, Y
                    // in display coordinates. For example, "W1<tab>Repair<tab>start<tab>end" gives
                    // a workplan W1 with that name and those dates.
                    string[] lines = Clipboard.GetText(TextDataFormat.Text).Split('\n');
                    int added = 0;
                    int existing = 0;
                    foreach (string line in lines)
                    {
                        string[] sc = line.Split('\t');
                        try
                        {
                            // Rows with fewer than four fields, or with a blank code, are skipped
                            // without a message.
                            if (sc.Length < 4) continue;
                            if (string.IsNullOrWhiteSpace(sc[0])) continue;
                            // A code already in the list (compared ignoring case) updates that
                            // workplan and counts as existing. Otherwise a new workplan is added.
                            Workplan wp = _grid.Workplans.Find(wpf => string.Compare(wpf.Code, sc[0], true) == 0);
                            bool isnew = wp == null;
                            if (isnew) wp = new Workplan() { Code = sc[0] };
							if (sc.Length > 1)
                                wp.Name = sc[1];
                            if (sc.Length > 3)
                            {
								wp.StartDate = Convert.ToDateTime(sc[2]);
								wp.EndDate = Convert.ToDateTime(sc[3]);
							}
                            if (sc.Length > 4)
                                wp.Status = (Workplan.eWorkplanState)(Enum.Parse(typeof(Workplan.eWorkplanState), sc[4]));
                            if (sc.Length > 6)
                                wp.OriginalPosition = new GeoObjects.GeoPointD(Convert.ToDouble(sc[5]), Convert.ToDouble(sc[6]), Conversion.DisplayCoordinateSystem);
							if (isnew)
							{
                                _grid.Workplans.Add(wp);
                                added++;
							}
                            else
                            {
                                existing++;
                            }
                        }
                        catch
                        {
                            // A row that fails to parse shows a message. Cancel stops the import;
                            // OK goes on with the next row.
                            if (MessageBox.Show(string.Format(DalvaNex.Properties.Messages.OperationsForm29, line), DalvaNex.Properties.Messages.MessageboxCaptionWarning, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                break;
                        }
                    }
                    MessageBox.Show(string.Format(DalvaNex.Properties.Messages.ProfileConsumerGridView7, added, existing));
                    workplanBindingSource.ResetBindings(false);
                }
            }
        }


        /// <summary>
        /// Zooms to the workplan of the first selected row. With no row selected, it uses the row
        /// of the first selected cell. Workplans without a valid position are skipped.
        /// </summary>
        private void btnLocateWorkplan_Click(object sender, EventArgs e)
        {
            Workplan wp;
            var selectedrows = this.dgvWorkplans.SelectedRows;
            if (selectedrows.Count > 0)
            {
                wp = (Workplan)selectedrows[0].DataBoundItem;
            }
            else
            {
                var selectedcells = this.dgvWorkplans.SelectedCells;
                if (selectedcells.Count == 0)
                    return;
                wp = (Workplan)(this.dgvWorkplans.Rows[selectedcells[0].RowIndex].DataBoundItem);
            }
            if (wp.Position.IsInvalid) return;
            ViewInterface.ZoomTo(wp.Position);
        }


        /// <summary>
        /// Each date button moves dtpCapacity by its step, or sets it to now, and starts a
        /// calculation for the new value at once.
        /// </summary>
        private void btnSetCalcDT(object sender, EventArgs e)
        {
            if (sender == btnNow)
            {
                dtpCapacity.Value = DateTime.Now;
            }
            else if (sender == btnHmin)
            {
                dtpCapacity.Value -= TimeSpan.FromHours(1);
            }
            else if (sender == btnHadd)
            {
                dtpCapacity.Value += TimeSpan.FromHours(1);
            }
            else if (sender == btnDmin)
            {
                dtpCapacity.Value -= TimeSpan.FromDays(1);
            }
            else if (sender == btnDadd)
            {
                dtpCapacity.Value += TimeSpan.FromDays(1);
            }
            else if (sender == btnWmin)
            {
                dtpCapacity.Value -= TimeSpan.FromDays(7);
            }
            else if (sender == btnWadd)
            {
                dtpCapacity.Value += TimeSpan.FromDays(7);
            }
            StartCalculation(dtpCapacity.Value);
        }

        /// <summary>
        /// Removes operator actions: all of them when io is null, otherwise those at io's position.
        /// The grid's build state is rewound first and rebuilt afterwards.
        /// </summary>
        public void RemoveActions(IreneObject io)
        {
            Stack<WorkplanAction> stkwa = new Stack<WorkplanAction>();
            // Unbuilds from the top of the stack while the top entry's action date is at or after
            // the operator workplan start. Actions of other workplans are kept aside.
            while (_grid.BuildUnbuildStack.Count > 0 && _grid.BuildUnbuildStack.Peek().Initiator.ActionDate >= _operatorWorkplan.StartDate)
            {
                if (_grid.BuildUnbuildStack.Peek().Initiator.Parent != _operatorWorkplan)
                {
                    stkwa.Push(_grid.BuildUnbuildStack.Peek().Initiator);
                }
                Operations.Unbuild(_grid);
            }
            if (io == null)
                _operatorWorkplan.Actions.Clear();
            else
                _operatorWorkplan.Actions.RemoveAll(x => x.AssetCoordinate.Equals(io.Position));
            // Entries are pushed top first and popped last first, so they are rebuilt in their
            // first order. For example, unbuilding C, then B gives Build(B), then Build(C).
            while (stkwa.Count > 0)
            {
                Operations.Build(_grid, stkwa.Pop());
            }
            ViewInterface.SelectedItems.Clear();
            ViewInterface.Paint();
        }

		/// <summary>
		/// Writes one tab-separated line per leak build on the stack. Each line holds the time, the
		/// day temperature in °C, the leak X and Y, the negated capacity of the leak's station, and
		/// the higher speed of its two pipes. Then come the codes of pipelines over the speed
		/// threshold.
		/// </summary>
		private void LeakReport(StreamWriter sw, double calcLeakMarkV)
        {
            IEnumerable<BuildUnbuildObject> leaklist;
            leaklist = _grid.BuildUnbuildStack.Where(sbuo => sbuo.Initiator.Ad == WorkplanAction.eActionDescriptor.LeakBuild);
            foreach (BuildUnbuildObject sbuo in leaklist)
            {
                sw.Write(DateTime.Now);
                sw.Write("\t" + _grid.CapacityOptions.DayTemperature.Celsius);
                sw.Write("\t" + sbuo.Initiator.AssetCoordinate.X + "\t" + sbuo.Initiator.AssetCoordinate.Y);
                DalvaNex.IreneObjects.Leak l = sbuo.Initiator.Asset as DalvaNex.IreneObjects.Leak;
                // The sign of calculatedCapacity is flipped before writing.
                sw.Write("\t" + (-l.Station.calculatedCapacity));
                sw.Write("\t" + (Math.Max(l.Pipe1.speedAbs.ms, l.Pipe2.speedAbs.ms)));
                if (Math.Max(l.Pipe1.speedAbs.ms, l.Pipe2.speedAbs.ms) >= calcLeakMarkV) sw.Write("\t" + l.Pipe0.Code);

                // Lists pipelines longer than lminM and faster than the threshold, leaving out the
                // two pipes of the leak itself.
                foreach (Pipeline pl in _grid.ActiveSubGrid.Pipelines)
                    if (pl.length.m > lminM && pl.speedAbs.ms > calcLeakMarkV && pl != l.Pipe1 && pl != l.Pipe2)
						sw.Write("\t" + pl.Code);
				sw.WriteLine();
            }
        }

        /// <summary>
        /// For example, 30 s becomes 30000 ms for the repeat timer.
        /// </summary>
        private void cbInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tmrRepeater.Interval = (int)((TimeSpan)cbInterval.SelectedItem).TotalMilliseconds;
        }

        /// <summary>
        /// Only when temperature use is on, fetches the temperature at the centre of the map view
        /// and writes it into tbx. Without immediate, a request is made only when the 10-minute
        /// interval checked by Globals has passed. A failed request shows the error label.
        /// </summary>
        private void UpdateDayTemperature(TextBox tbx, bool immediate)
        {
            if (!cbxUseTemperature.Checked) return;
            this.Cursor = Cursors.WaitCursor;
            GeoObjects.GeoPointD dc = new GeoObjects.GeoPointD(ViewInterface.ToWorldCoordinates(new PointD(0.5 * ViewInterface.MyPictureBox.Width, 0.5 * ViewInterface.MyPictureBox.Height)), Conversion.DisplayCoordinateSystem);
            if (immediate || Globals.IsIntervalExpired(TimeSpan.FromMinutes(10)))
            {
                Temperature dt;
                if (Operations.DoTemperatureRequest(dc, out dt))
                {
                    // The box is bound in the view's temperature unit.
                    tbx.Text = dt.GetValueInUnit(ViewOptions.Instance.TemperatureUnits).ToString();
                    lblErrorOpenWeatherAPI.Visible = false;
                }
                else
                {
                    lblErrorOpenWeatherAPI.Visible = true;
                    lblErrorOpenWeatherAPI.Text = DalvaNex.Properties.Messages.OperationsForm30;
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Chooses the calculation time from the control that fired. The repeat timer and Calculate
        /// Now use now plus the look-ahead; for example, 10:15 plus 2 hours gives 12:15. Calculate
        /// uses the picker, and any other sender reuses the last _calcDate.
        /// </summary>
        private void StartCalculation(object sender, EventArgs e)
        {
            if (sender == tmrRepeater)
			{
				StartCalculation(DateTime.Now + (TimeSpan)cbLookAhead.SelectedItem);
			}
            else if (sender == btnCalculateNow)
			{
				StartCalculation(DateTime.Now + (TimeSpan)cbLookAhead.SelectedItem);
			}
            else if (sender == btnCalc)
			{
				StartCalculation(dtpCapacity.Value);
			}
            else
                StartCalculation(_calcDate);
		}

		/// <summary>
		/// Does nothing while a calculation is running. It refreshes the temperature, optionally
		/// reloads external workplans, parses the leak settings, opens a fresh log and runs the
		/// calculation.
		/// </summary>
		public void StartCalculation(DateTime calcdate)
		{
			if (opthread != null)
				return;
			UpdateDayTemperature(edtTday, false);
			_calcDate = calcdate;
			// With external workplans chosen, the file is read again before each run. Build state
			// and workplans are cleared first, and the operator workplan is put back at index 0.
			if (this.UseExternalWorkplans && File.Exists(openFileDialog1.FileName))
			{
				Operations.Build_UndoAll(_grid);
				_grid.Workplans.Clear();
				int importresult = XmlImport.ReadWorkplanData(openFileDialog1.FileName, wpd);
				if (_operatorWorkplan != null)
				{
					_grid.Workplans.Insert(0, _operatorWorkplan);
				}
				UpdateControls();
			}
			double capacityfactor;
			// A failed parse leaves 0, which is then passed on as the factor or the threshold.
			double.TryParse(edtCapacityFactor.Text, out capacityfactor);
			double leakmarkv;
			double.TryParse(edtLeakMarkV.Text, out leakmarkv);
			double tdaycelsius;
			tdaycelsius = _grid.CapacityOptions.DayTemperature.Celsius;
			StreamWriter sw = CreateLogFile();
			PerformCalculation(sw, _calcDate, new Temperature() { Celsius = tdaycelsius }, capacityfactor, leakmarkv);
			if (sw != null)
				sw.Close();
		}

		/// <summary>
		/// Returns null when the log directory does not exist; callers check for null before
		/// writing. File.CreateText replaces any earlier log with the same name.
		/// </summary>
		private StreamWriter CreateLogFile()
		{
			StreamWriter sw = null;
			if (Directory.Exists(Directories.Instance.LogDir))
			{
                sw = File.CreateText(Path.Combine(Directories.Instance.LogDir, ((Form1)Owner).LogName));
				sw.WriteLine(DateTime.Now + DalvaNex.Properties.Messages.OperationsForm17);
			}
			return sw;
		}

        /// <summary>
        /// With repetition on, the manual date and calculate controls are hidden and only the
        /// repeat timer and Calculate Now are used.
        /// </summary>
        private void rbRepeaterOn_CheckedChanged(object sender, EventArgs e)
        {
            pnlActions.Visible = !cbRepeaterOn.Checked;
            pnlDateButtons.Visible = !cbRepeaterOn.Checked;
            dtpCapacity.Visible = !cbRepeaterOn.Checked;
            tmrRepeater.Enabled = cbRepeaterOn.Checked;
            btnCalculateNow.Visible = cbRepeaterOn.Checked;
        }

        private int _sortedcolumnidx;
        private SortOrder _sortorder;

        /// <summary>
        /// Clicking the same column again flips an ascending sort to descending; any other click
        /// sorts ascending. Only the name, code, start, end and status columns sort the list.
        /// </summary>
        private void dgvWorkplans_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn dgvc = dgvWorkplans.Columns[e.ColumnIndex];
            if (e.ColumnIndex == _sortedcolumnidx && _sortorder == SortOrder.Ascending)
            {
                _sortorder = SortOrder.Descending;
            }
            else
            {
                _sortorder = SortOrder.Ascending;
            }

            _sortedcolumnidx = e.ColumnIndex;
            switch (dgvc.DataPropertyName.ToLower())
            {
                case "name":
                    wpd.Workplans.Sort((s1, s2) => ((_sortorder == SortOrder.Ascending) ? 1 : -1) * s1.Name.CompareTo(s2.Name));
                    break;
                case "code":
                    wpd.Workplans.Sort((s1, s2) => ((_sortorder == SortOrder.Ascending) ? 1 : -1) * s1.Code.CompareTo(s2.Code));
                    break;
                case "startdate":
                    wpd.Workplans.Sort((s1, s2) => ((_sortorder == SortOrder.Ascending) ? 1 : -1) * s1.StartDate.CompareTo(s2.StartDate));
                    break;
                case "enddate":
                    wpd.Workplans.Sort((s1, s2) => ((_sortorder == SortOrder.Ascending) ? 1 : -1) * s1.EndDate.CompareTo(s2.EndDate));
                    break;
                case "status":
                    wpd.Workplans.Sort((s1, s2) => ((_sortorder == SortOrder.Ascending) ? 1 : -1) * s1.Status.CompareTo(s2.Status));
                    break;
            }

            workplanBindingSource.ResetBindings(false);

        }

        /// <summary>
        /// Moves the current workplan to the given map point.
        /// </summary>
        public void PlaceWorkplan(GeoObjects.GeoPointD p)
        {
            Workplan wp = workplanBindingSource.Current as Workplan;
            if (wp == null) return;
            wp.OriginalPosition = p;
        }

        private void tbLocalizeObject_Click(object sender, EventArgs e)
        {
            WorkplanAction wa = actionsBindingSource.Current as WorkplanAction;
            if (wa == null) return;
            if (wa.AssetCoordinate.IsInvalid) return;
            ViewInterface.ZoomTo(wa.AssetCoordinate);
        }

        /// <summary>
        /// Takes the focus when the mouse enters the form, the tabs or the plans page.
        /// </summary>
        private void SetFormFocus(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void dgvActions_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            RefreshWorkplans();
        }

        /// <summary>
        /// Keeps the overlay over the ActionDataString column when the grid is resized. Only the X
        /// position is adjusted.
        /// </summary>
        private void DgvActions_SizeChanged(object sender, EventArgs e)
        {
            if (edtValue.Visible)
            {
                int colindex = dgvActions.Columns.IndexOf(dgvActions.Columns["ActionDataString"]);
                if (colindex > 0)
                {
                    edtValue.Left = dgvActions.GetCellDisplayRectangle(colindex, 0, false).Left;
                }
            }
        }

        /// <summary>
        /// A right click selects the row under the mouse and makes its action the one picked for a
        /// chart move. Any other button clears that pick.
        /// </summary>
        private void dgvActions_MouseDown(object sender, MouseEventArgs e)
        {
            pbPlanAction = null;
            if (e.Button == MouseButtons.Right)
            {
                var loc = dgvActions.HitTest(e.X, e.Y);
                if (loc.RowIndex != -1)
                {
                    dgvActions.ClearSelection();
                    dgvActions.Rows[loc.RowIndex].Selected = true;
                    actionsBindingSource.Position = loc.RowIndex;
                    pbPlanAction = (WorkplanAction)actionsBindingSource.Current;
                }
            }
        }

        /// <summary>
        /// New workplans from the navigator belong to the grid and to its active sub-grid.
        /// </summary>
        private void workplanBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new Workplan() { MyGrid = _grid, Parent = _grid.ActiveSubGrid };
        }

        /// <summary>
        /// Deletes the current action. For gasbag, bypass and leak, every action of that kind at
        /// exactly the same coordinate is removed, so all actions on that object go together.
        /// </summary>
        private void bindingNavigatorDeleteItem2_Click(object sender, EventArgs e)
        {
            Workplan wp = (Workplan)workplanBindingSource.Current;
            if (wp == null) return;
            WorkplanAction wpa = (WorkplanAction)actionsBindingSource.Current;
            if (wpa == null) return;
            if (wpa.Ad == WorkplanAction.eActionDescriptor.GasbagBuild || wpa.Ad == WorkplanAction.eActionDescriptor.BypassBuild || wpa.Ad == WorkplanAction.eActionDescriptor.LeakBuild)
            {
                wp.Actions.RemoveAll(x => x.Ad == wpa.Ad && x.AssetCoordinate.Distance(wpa.AssetCoordinate) == 0);
            }
            else
            {
                wp.Actions.Remove(wpa);
            }
            RefreshWorkplans();
            ViewInterface.Paint();
        }

        /// <summary>
        /// Opens the advanced capacity options for the grid as a modal dialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (AdvancedCapacityOptionsForm fm = new AdvancedCapacityOptionsForm(_grid.CapacityOptions, false))
            {
                fm.ShowDialog();
            }
        }

        /// <summary>
        /// Any edit stamps the workplan data with the current time.
        /// </summary>
        private void WorkplanChanged(object sender, EventArgs e)
        {
            wpd.Timestamp = DateTime.Now;
        }

        /// <summary>
        /// Turning temperature use on fetches at once, without waiting for the interval.
        /// </summary>
        private void cbxUseTemperature_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDayTemperature(edtTday, true);
        }

        /// <summary>
        /// Zooms the map to the error's location when it has a valid one.
        /// </summary>
        private void dgvErrors_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            Validators.GridError ge  = dgvErrors.Rows[e.RowIndex].DataBoundItem as Validators.GridError;
            if (ge == null) return;
            if (ge.Location.IsInvalid) return;
            ViewInterface.ZoomTo(ge.Location);
        }

        /// <summary>
        /// The chart is repainted after a cell edit, because dates shown in the grid also set mark
        /// positions.
        /// </summary>
        private void dgvActions_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            pbPlan.Invalidate();
        }

        /// <summary>
        /// Shows binding errors from the action grid as a message instead of the grid's default
        /// error dialog.
        /// </summary>
        private void dgvActions_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        /// <summary>
        /// Disposes the designer-owned components, such as the timers and binding sources, before
        /// the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the events. The repeat timer, Calculate and Calculate Now
        /// all call StartCalculation(object, EventArgs), and every date button calls btnSetCalcDT.
        /// actionsBindingSource follows the Actions of the current workplan. Internal workplans are
        /// selected by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.actionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.workplanBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.workplanDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.subGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.miSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnWmin = new System.Windows.Forms.Button();
            this.btnDmin = new System.Windows.Forms.Button();
            this.btnHmin = new System.Windows.Forms.Button();
            this.btnNow = new System.Windows.Forms.Button();
            this.btnHadd = new System.Windows.Forms.Button();
            this.btnDadd = new System.Windows.Forms.Button();
            this.btnWadd = new System.Windows.Forms.Button();
            this.edtLeakMarkV = new System.Windows.Forms.TextBox();
            this.edtCapacityFactor = new System.Windows.Forms.TextBox();
            this.cbLeakLog = new System.Windows.Forms.CheckBox();
            this.tbR = new System.Windows.Forms.TextBox();
            this.cbCode = new System.Windows.Forms.ComboBox();
            this.dgvActions = new System.Windows.Forms.DataGridView();
            this.MyAssetIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.AssetCoordinate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.persistentDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.actionDataStringDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbxUseTemperature = new System.Windows.Forms.CheckBox();
            this.chbxUseProfiles = new System.Windows.Forms.CheckBox();
            this.btnCalculateNow = new System.Windows.Forms.Button();
            this.dgvErrors = new System.Windows.Forms.DataGridView();
            this.iconDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.locationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tmrRepeater = new System.Windows.Forms.Timer(this.components);
            this.tpCapacity = new System.Windows.Forms.TabPage();
            this.calculationParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fieldUseExternalWorkplans = new System.Windows.Forms.RadioButton();
            this.fieldUseInternalWorkplans = new System.Windows.Forms.RadioButton();
            this.lblErrorOpenWeatherAPI = new System.Windows.Forms.Label();
            this.btnAdvCapSettings = new System.Windows.Forms.Button();
            this.edtTday = new System.Windows.Forms.TextBox();
            this.gridNameLabel = new System.Windows.Forms.Label();
            this.netNameComboBox = new System.Windows.Forms.ComboBox();
            this.dayTemperatureLabel = new System.Windows.Forms.Label();
            this.AllSubGridsCheckBox = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbLeakSettings = new System.Windows.Forms.GroupBox();
            this.cbxLeakSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.gbRepeting = new System.Windows.Forms.GroupBox();
            this.cbRepeaterOn = new System.Windows.Forms.CheckBox();
            this.cbLookAhead = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbInterval = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlActions = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnCalc = new System.Windows.Forms.Button();
            this.pnlDateButtons = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.dtpCapacity = new System.Windows.Forms.DateTimePicker();
            this.tpPlanning = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.edtValue = new System.Windows.Forms.TextBox();
            this.bnWorkplanObjects = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem2 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem2 = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem2 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem2 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem2 = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem2 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem2 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorDeleteItem2 = new System.Windows.Forms.ToolStripButton();
            this.tbLocalizeObject = new System.Windows.Forms.ToolStripButton();
            this.tbAddObject = new System.Windows.Forms.ToolStripButton();
            this.pbPlan = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbwpComments = new System.Windows.Forms.TextBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.tbwpName = new System.Windows.Forms.TextBox();
            this.cbState = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.tpPlans = new System.Windows.Forms.TabPage();
            this.dgvWorkplans = new System.Windows.Forms.DataGridView();
            this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbComments = new System.Windows.Forms.TextBox();
            this.bnWorkplans = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem1 = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem1 = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem1 = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateWorkplan = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpLog = new System.Windows.Forms.TabPage();
            this.rtbxLog = new System.Windows.Forms.RichTextBox();
            this.tpErrors = new System.Windows.Forms.TabPage();
            this.ssErrors = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.actionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workplanBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.workplanDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsBindingSource)).BeginInit();
            this.tpCapacity.SuspendLayout();
            this.calculationParametersGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.gbLeakSettings.SuspendLayout();
            this.gbRepeting.SuspendLayout();
            this.pnlActions.SuspendLayout();
            this.pnlDateButtons.SuspendLayout();
            this.tpPlanning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnWorkplanObjects)).BeginInit();
            this.bnWorkplanObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlan)).BeginInit();
            this.panel2.SuspendLayout();
            this.tpPlans.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkplans)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnWorkplans)).BeginInit();
            this.bnWorkplans.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpLog.SuspendLayout();
            this.tpErrors.SuspendLayout();
            this.ssErrors.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionsBindingSource
            // 
            this.actionsBindingSource.DataMember = "Actions";
            this.actionsBindingSource.DataSource = this.workplanBindingSource;
            // 
            // workplanBindingSource
            // 
            this.workplanBindingSource.DataSource = typeof(Workplan);
            this.workplanBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.workplanBindingSource_AddingNew);
            this.workplanBindingSource.CurrentChanged += new System.EventHandler(this.workplanBindingSource_CurrentChanged);
            // 
            // workplanDataBindingSource
            // 
            this.workplanDataBindingSource.DataSource = this.workplanBindingSource;
            // 
            // subGridBindingSource
            // 
            this.subGridBindingSource.DataSource = typeof(SubGrid);
            // 
            // capacityOptionsBindingSource
            // 
            this.capacityOptionsBindingSource.DataSource = typeof(CapacityOptions);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "ioml";
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "ioml";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ActionData";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowDrop = true;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.miSaveAs,
            this.toolStripSeparator5});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.newToolStripButton, "newToolStripButton");
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.openToolStripButton, "openToolStripButton");
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveToolStripButton, "saveToolStripButton");
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // miSaveAs
            // 
            this.miSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.miSaveAs, "miSaveAs");
            this.miSaveAs.Name = "miSaveAs";
            this.miSaveAs.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // btnWmin
            // 
            resources.ApplyResources(this.btnWmin, "btnWmin");
            this.btnWmin.FlatAppearance.BorderSize = 0;
            this.btnWmin.Name = "btnWmin";
            this.toolTip1.SetToolTip(this.btnWmin, resources.GetString("btnWmin.ToolTip"));
            this.btnWmin.UseVisualStyleBackColor = true;
            this.btnWmin.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnDmin
            // 
            resources.ApplyResources(this.btnDmin, "btnDmin");
            this.btnDmin.FlatAppearance.BorderSize = 0;
            this.btnDmin.Name = "btnDmin";
            this.toolTip1.SetToolTip(this.btnDmin, resources.GetString("btnDmin.ToolTip"));
            this.btnDmin.UseVisualStyleBackColor = true;
            this.btnDmin.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnHmin
            // 
            resources.ApplyResources(this.btnHmin, "btnHmin");
            this.btnHmin.FlatAppearance.BorderSize = 0;
            this.btnHmin.Name = "btnHmin";
            this.toolTip1.SetToolTip(this.btnHmin, resources.GetString("btnHmin.ToolTip"));
            this.btnHmin.UseVisualStyleBackColor = true;
            this.btnHmin.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnNow
            // 
            resources.ApplyResources(this.btnNow, "btnNow");
            this.btnNow.FlatAppearance.BorderSize = 0;
            this.btnNow.Name = "btnNow";
            this.toolTip1.SetToolTip(this.btnNow, resources.GetString("btnNow.ToolTip"));
            this.btnNow.UseVisualStyleBackColor = true;
            this.btnNow.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnHadd
            // 
            resources.ApplyResources(this.btnHadd, "btnHadd");
            this.btnHadd.FlatAppearance.BorderSize = 0;
            this.btnHadd.Name = "btnHadd";
            this.toolTip1.SetToolTip(this.btnHadd, resources.GetString("btnHadd.ToolTip"));
            this.btnHadd.UseVisualStyleBackColor = true;
            this.btnHadd.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnDadd
            // 
            resources.ApplyResources(this.btnDadd, "btnDadd");
            this.btnDadd.FlatAppearance.BorderSize = 0;
            this.btnDadd.Name = "btnDadd";
            this.toolTip1.SetToolTip(this.btnDadd, resources.GetString("btnDadd.ToolTip"));
            this.btnDadd.UseVisualStyleBackColor = true;
            this.btnDadd.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // btnWadd
            // 
            resources.ApplyResources(this.btnWadd, "btnWadd");
            this.btnWadd.FlatAppearance.BorderSize = 0;
            this.btnWadd.Name = "btnWadd";
            this.toolTip1.SetToolTip(this.btnWadd, resources.GetString("btnWadd.ToolTip"));
            this.btnWadd.UseVisualStyleBackColor = true;
            this.btnWadd.Click += new System.EventHandler(this.btnSetCalcDT);
            // 
            // edtLeakMarkV
            // 
            resources.ApplyResources(this.edtLeakMarkV, "edtLeakMarkV");
            this.edtLeakMarkV.Name = "edtLeakMarkV";
            this.toolTip1.SetToolTip(this.edtLeakMarkV, resources.GetString("edtLeakMarkV.ToolTip"));
            // 
            // edtCapacityFactor
            // 
            resources.ApplyResources(this.edtCapacityFactor, "edtCapacityFactor");
            this.edtCapacityFactor.Name = "edtCapacityFactor";
            this.toolTip1.SetToolTip(this.edtCapacityFactor, resources.GetString("edtCapacityFactor.ToolTip"));
            // 
            // cbLeakLog
            // 
            resources.ApplyResources(this.cbLeakLog, "cbLeakLog");
            this.cbLeakLog.Name = "cbLeakLog";
            this.toolTip1.SetToolTip(this.cbLeakLog, resources.GetString("cbLeakLog.ToolTip"));
            this.cbLeakLog.UseVisualStyleBackColor = true;
            // 
            // tbR
            // 
            this.tbR.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "Radius_m", true));
            resources.ApplyResources(this.tbR, "tbR");
            this.tbR.Name = "tbR";
            this.toolTip1.SetToolTip(this.tbR, resources.GetString("tbR.ToolTip"));
            this.tbR.DoubleClick += new System.EventHandler(this.tbXY_DoubleClick);
            this.tbR.Validated += new System.EventHandler(this.WorkplanChanged);
            // 
            // cbCode
            // 
            this.cbCode.DataSource = this.workplanBindingSource;
            this.cbCode.DisplayMember = "Code";
            this.cbCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode.FormattingEnabled = true;
            resources.ApplyResources(this.cbCode, "cbCode");
            this.cbCode.Name = "cbCode";
            this.toolTip1.SetToolTip(this.cbCode, resources.GetString("cbCode.ToolTip"));
            // 
            // dgvActions
            // 
            this.dgvActions.AllowDrop = true;
            this.dgvActions.AllowUserToAddRows = false;
            this.dgvActions.AllowUserToDeleteRows = false;
            this.dgvActions.AutoGenerateColumns = false;
            this.dgvActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvActions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MyAssetIcon,
            this.AssetCoordinate,
            this.ActionDate,
            this.persistentDataGridViewCheckBoxColumn,
            this.actionDataStringDataGridViewTextBoxColumn});
            this.dgvActions.DataSource = this.actionsBindingSource;
            resources.ApplyResources(this.dgvActions, "dgvActions");
            this.dgvActions.MultiSelect = false;
            this.dgvActions.Name = "dgvActions";
            this.toolTip1.SetToolTip(this.dgvActions, resources.GetString("dgvActions.ToolTip"));
            this.dgvActions.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvActions_CellClick);
            this.dgvActions.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvActions_CellDoubleClick);
            this.dgvActions.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvActions_CellValidated);
            this.dgvActions.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvActions_DataError);
            this.dgvActions.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvActions_UserDeletedRow);
            this.dgvActions.SizeChanged += new System.EventHandler(this.DgvActions_SizeChanged);
            this.dgvActions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvActions_MouseDown);
            // 
            // MyAssetIcon
            // 
            this.MyAssetIcon.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MyAssetIcon.DataPropertyName = "MyAssetIcon";
            this.MyAssetIcon.FillWeight = 30F;
            resources.ApplyResources(this.MyAssetIcon, "MyAssetIcon");
            this.MyAssetIcon.Name = "MyAssetIcon";
            this.MyAssetIcon.ReadOnly = true;
            // 
            // AssetCoordinate
            // 
            this.AssetCoordinate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AssetCoordinate.DataPropertyName = "AssetCoordinate";
            dataGridViewCellStyle1.Format = "N0";
            this.AssetCoordinate.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.AssetCoordinate, "AssetCoordinate");
            this.AssetCoordinate.Name = "AssetCoordinate";
            this.AssetCoordinate.ReadOnly = true;
            // 
            // ActionDate
            // 
            this.ActionDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ActionDate.DataPropertyName = "ActionDate";
            dataGridViewCellStyle2.Format = "g";
            dataGridViewCellStyle2.NullValue = null;
            this.ActionDate.DefaultCellStyle = dataGridViewCellStyle2;
            this.ActionDate.FillWeight = 150F;
            resources.ApplyResources(this.ActionDate, "ActionDate");
            this.ActionDate.Name = "ActionDate";
            // 
            // persistentDataGridViewCheckBoxColumn
            // 
            this.persistentDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.persistentDataGridViewCheckBoxColumn.DataPropertyName = "Persistent";
            this.persistentDataGridViewCheckBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.persistentDataGridViewCheckBoxColumn, "persistentDataGridViewCheckBoxColumn");
            this.persistentDataGridViewCheckBoxColumn.Name = "persistentDataGridViewCheckBoxColumn";
            // 
            // actionDataStringDataGridViewTextBoxColumn
            // 
            this.actionDataStringDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.actionDataStringDataGridViewTextBoxColumn.DataPropertyName = "ActionDataString";
            resources.ApplyResources(this.actionDataStringDataGridViewTextBoxColumn, "actionDataStringDataGridViewTextBoxColumn");
            this.actionDataStringDataGridViewTextBoxColumn.Name = "actionDataStringDataGridViewTextBoxColumn";
            this.actionDataStringDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // cbxUseTemperature
            // 
            resources.ApplyResources(this.cbxUseTemperature, "cbxUseTemperature");
            this.cbxUseTemperature.Name = "cbxUseTemperature";
            this.toolTip1.SetToolTip(this.cbxUseTemperature, resources.GetString("cbxUseTemperature.ToolTip"));
            this.cbxUseTemperature.UseVisualStyleBackColor = true;
            this.cbxUseTemperature.CheckedChanged += new System.EventHandler(this.cbxUseTemperature_CheckedChanged);
            // 
            // chbxUseProfiles
            // 
            resources.ApplyResources(this.chbxUseProfiles, "chbxUseProfiles");
            this.chbxUseProfiles.Name = "chbxUseProfiles";
            this.toolTip1.SetToolTip(this.chbxUseProfiles, resources.GetString("chbxUseProfiles.ToolTip"));
            this.chbxUseProfiles.UseVisualStyleBackColor = true;
            // 
            // btnCalculateNow
            // 
            resources.ApplyResources(this.btnCalculateNow, "btnCalculateNow");
            this.btnCalculateNow.Name = "btnCalculateNow";
            this.toolTip1.SetToolTip(this.btnCalculateNow, resources.GetString("btnCalculateNow.ToolTip"));
            this.btnCalculateNow.UseVisualStyleBackColor = true;
            this.btnCalculateNow.Click += new System.EventHandler(this.StartCalculation);
            // 
            // dgvErrors
            // 
            this.dgvErrors.AllowUserToAddRows = false;
            this.dgvErrors.AllowUserToDeleteRows = false;
            this.dgvErrors.AutoGenerateColumns = false;
            this.dgvErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.iconDataGridViewImageColumn,
            this.locationDataGridViewTextBoxColumn,
            this.messageDataGridViewTextBoxColumn});
            this.dgvErrors.DataSource = this.errorsBindingSource;
            resources.ApplyResources(this.dgvErrors, "dgvErrors");
            this.dgvErrors.Name = "dgvErrors";
            this.dgvErrors.ReadOnly = true;
            this.toolTip1.SetToolTip(this.dgvErrors, resources.GetString("dgvErrors.ToolTip"));
            this.dgvErrors.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvErrors_CellDoubleClick);
            // 
            // iconDataGridViewImageColumn
            // 
            this.iconDataGridViewImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.iconDataGridViewImageColumn.DataPropertyName = "Icon";
            resources.ApplyResources(this.iconDataGridViewImageColumn, "iconDataGridViewImageColumn");
            this.iconDataGridViewImageColumn.Name = "iconDataGridViewImageColumn";
            this.iconDataGridViewImageColumn.ReadOnly = true;
            // 
            // locationDataGridViewTextBoxColumn
            // 
            this.locationDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.locationDataGridViewTextBoxColumn.DataPropertyName = "Location";
            resources.ApplyResources(this.locationDataGridViewTextBoxColumn, "locationDataGridViewTextBoxColumn");
            this.locationDataGridViewTextBoxColumn.Name = "locationDataGridViewTextBoxColumn";
            this.locationDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // messageDataGridViewTextBoxColumn
            // 
            this.messageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.messageDataGridViewTextBoxColumn.DataPropertyName = "Message";
            resources.ApplyResources(this.messageDataGridViewTextBoxColumn, "messageDataGridViewTextBoxColumn");
            this.messageDataGridViewTextBoxColumn.Name = "messageDataGridViewTextBoxColumn";
            this.messageDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // errorsBindingSource
            // 
            this.errorsBindingSource.DataSource = typeof(DalvaNex.Validators.GridError);
            // 
            // tmrRepeater
            // 
            this.tmrRepeater.Tick += new System.EventHandler(this.StartCalculation);
            // 
            // tpCapacity
            // 
            this.tpCapacity.Controls.Add(this.calculationParametersGroupBox);
            this.tpCapacity.Controls.Add(this.panel3);
            resources.ApplyResources(this.tpCapacity, "tpCapacity");
            this.tpCapacity.Name = "tpCapacity";
            this.tpCapacity.UseVisualStyleBackColor = true;
            // 
            // calculationParametersGroupBox
            // 
            this.calculationParametersGroupBox.Controls.Add(this.chbxUseProfiles);
            this.calculationParametersGroupBox.Controls.Add(this.cbxUseTemperature);
            this.calculationParametersGroupBox.Controls.Add(this.groupBox1);
            this.calculationParametersGroupBox.Controls.Add(this.lblErrorOpenWeatherAPI);
            this.calculationParametersGroupBox.Controls.Add(this.btnAdvCapSettings);
            this.calculationParametersGroupBox.Controls.Add(this.edtTday);
            this.calculationParametersGroupBox.Controls.Add(this.gridNameLabel);
            this.calculationParametersGroupBox.Controls.Add(this.netNameComboBox);
            this.calculationParametersGroupBox.Controls.Add(this.dayTemperatureLabel);
            this.calculationParametersGroupBox.Controls.Add(this.AllSubGridsCheckBox);
            resources.ApplyResources(this.calculationParametersGroupBox, "calculationParametersGroupBox");
            this.calculationParametersGroupBox.Name = "calculationParametersGroupBox";
            this.calculationParametersGroupBox.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fieldUseExternalWorkplans);
            this.groupBox1.Controls.Add(this.fieldUseInternalWorkplans);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // fieldUseExternalWorkplans
            // 
            resources.ApplyResources(this.fieldUseExternalWorkplans, "fieldUseExternalWorkplans");
            this.fieldUseExternalWorkplans.Name = "fieldUseExternalWorkplans";
            this.fieldUseExternalWorkplans.UseVisualStyleBackColor = true;
            // 
            // fieldUseInternalWorkplans
            // 
            resources.ApplyResources(this.fieldUseInternalWorkplans, "fieldUseInternalWorkplans");
            this.fieldUseInternalWorkplans.Checked = true;
            this.fieldUseInternalWorkplans.Name = "fieldUseInternalWorkplans";
            this.fieldUseInternalWorkplans.TabStop = true;
            this.fieldUseInternalWorkplans.UseVisualStyleBackColor = true;
            // 
            // lblErrorOpenWeatherAPI
            // 
            resources.ApplyResources(this.lblErrorOpenWeatherAPI, "lblErrorOpenWeatherAPI");
            this.lblErrorOpenWeatherAPI.ForeColor = System.Drawing.Color.Red;
            this.lblErrorOpenWeatherAPI.Name = "lblErrorOpenWeatherAPI";
            // 
            // btnAdvCapSettings
            // 
            resources.ApplyResources(this.btnAdvCapSettings, "btnAdvCapSettings");
            this.btnAdvCapSettings.Name = "btnAdvCapSettings";
            this.btnAdvCapSettings.UseVisualStyleBackColor = true;
            this.btnAdvCapSettings.Click += new System.EventHandler(this.button1_Click);
            // 
            // edtTday
            // 
            resources.ApplyResources(this.edtTday, "edtTday");
            this.edtTday.Name = "edtTday";
            // 
            // gridNameLabel
            // 
            resources.ApplyResources(this.gridNameLabel, "gridNameLabel");
            this.gridNameLabel.Name = "gridNameLabel";
            // 
            // netNameComboBox
            // 
            this.netNameComboBox.DataSource = this.subGridBindingSource;
            this.netNameComboBox.DisplayMember = "NomPresId";
            this.netNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.netNameComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.netNameComboBox, "netNameComboBox");
            this.netNameComboBox.Name = "netNameComboBox";
            this.netNameComboBox.ValueMember = "This";
            // 
            // dayTemperatureLabel
            // 
            resources.ApplyResources(this.dayTemperatureLabel, "dayTemperatureLabel");
            this.dayTemperatureLabel.Name = "dayTemperatureLabel";
            // 
            // AllSubGridsCheckBox
            // 
            this.AllSubGridsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseAllSubgrids", true));
            resources.ApplyResources(this.AllSubGridsCheckBox, "AllSubGridsCheckBox");
            this.AllSubGridsCheckBox.Name = "AllSubGridsCheckBox";
            this.AllSubGridsCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbLeakSettings);
            this.panel3.Controls.Add(this.gbRepeting);
            this.panel3.Controls.Add(this.pnlActions);
            this.panel3.Controls.Add(this.pnlDateButtons);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // gbLeakSettings
            // 
            this.gbLeakSettings.Controls.Add(this.cbxLeakSize);
            this.gbLeakSettings.Controls.Add(this.label2);
            this.gbLeakSettings.Controls.Add(this.cbLeakLog);
            this.gbLeakSettings.Controls.Add(this.label6);
            this.gbLeakSettings.Controls.Add(this.edtCapacityFactor);
            this.gbLeakSettings.Controls.Add(this.label5);
            this.gbLeakSettings.Controls.Add(this.edtLeakMarkV);
            resources.ApplyResources(this.gbLeakSettings, "gbLeakSettings");
            this.gbLeakSettings.Name = "gbLeakSettings";
            this.gbLeakSettings.TabStop = false;
            // 
            // cbxLeakSize
            // 
            this.cbxLeakSize.FormattingEnabled = true;
            resources.ApplyResources(this.cbxLeakSize, "cbxLeakSize");
            this.cbxLeakSize.Name = "cbxLeakSize";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // gbRepeting
            // 
            this.gbRepeting.Controls.Add(this.btnCalculateNow);
            this.gbRepeting.Controls.Add(this.cbRepeaterOn);
            this.gbRepeting.Controls.Add(this.cbLookAhead);
            this.gbRepeting.Controls.Add(this.label8);
            this.gbRepeting.Controls.Add(this.cbInterval);
            this.gbRepeting.Controls.Add(this.label7);
            resources.ApplyResources(this.gbRepeting, "gbRepeting");
            this.gbRepeting.Name = "gbRepeting";
            this.gbRepeting.TabStop = false;
            // 
            // cbRepeaterOn
            // 
            resources.ApplyResources(this.cbRepeaterOn, "cbRepeaterOn");
            this.cbRepeaterOn.Name = "cbRepeaterOn";
            this.cbRepeaterOn.UseVisualStyleBackColor = true;
            this.cbRepeaterOn.CheckedChanged += new System.EventHandler(this.rbRepeaterOn_CheckedChanged);
            // 
            // cbLookAhead
            // 
            this.cbLookAhead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLookAhead.FormatString = "dd\\.hh\\:mm";
            this.cbLookAhead.FormattingEnabled = true;
            resources.ApplyResources(this.cbLookAhead, "cbLookAhead");
            this.cbLookAhead.Name = "cbLookAhead";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbInterval
            // 
            this.cbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInterval.FormattingEnabled = true;
            resources.ApplyResources(this.cbInterval, "cbInterval");
            this.cbInterval.Name = "cbInterval";
            this.cbInterval.SelectedIndexChanged += new System.EventHandler(this.cbInterval_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // pnlActions
            // 
            this.pnlActions.Controls.Add(this.btnStop);
            this.pnlActions.Controls.Add(this.btnCalc);
            resources.ApplyResources(this.pnlActions, "pnlActions");
            this.pnlActions.Name = "pnlActions";
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnCalc
            // 
            resources.ApplyResources(this.btnCalc, "btnCalc");
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.UseVisualStyleBackColor = true;
            this.btnCalc.Click += new System.EventHandler(this.StartCalculation);
            // 
            // pnlDateButtons
            // 
            this.pnlDateButtons.Controls.Add(this.label14);
            this.pnlDateButtons.Controls.Add(this.dtpCapacity);
            this.pnlDateButtons.Controls.Add(this.btnWadd);
            this.pnlDateButtons.Controls.Add(this.btnDadd);
            this.pnlDateButtons.Controls.Add(this.btnHadd);
            this.pnlDateButtons.Controls.Add(this.btnNow);
            this.pnlDateButtons.Controls.Add(this.btnHmin);
            this.pnlDateButtons.Controls.Add(this.btnDmin);
            this.pnlDateButtons.Controls.Add(this.btnWmin);
            resources.ApplyResources(this.pnlDateButtons, "pnlDateButtons");
            this.pnlDateButtons.Name = "pnlDateButtons";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // dtpCapacity
            // 
            resources.ApplyResources(this.dtpCapacity, "dtpCapacity");
            this.dtpCapacity.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCapacity.Name = "dtpCapacity";
            // 
            // tpPlanning
            // 
            this.tpPlanning.Controls.Add(this.splitContainer1);
            this.tpPlanning.Controls.Add(this.panel2);
            resources.ApplyResources(this.tpPlanning, "tpPlanning");
            this.tpPlanning.Name = "tpPlanning";
            this.tpPlanning.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.edtValue);
            this.splitContainer1.Panel1.Controls.Add(this.dgvActions);
            this.splitContainer1.Panel1.Controls.Add(this.bnWorkplanObjects);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pbPlan);
            // 
            // edtValue
            // 
            resources.ApplyResources(this.edtValue, "edtValue");
            this.edtValue.Name = "edtValue";
            this.edtValue.Validating += new System.ComponentModel.CancelEventHandler(this.edtValue_Validating);
            this.edtValue.Validated += new System.EventHandler(this.edtValue_Validated);
            // 
            // bnWorkplanObjects
            // 
            this.bnWorkplanObjects.AddNewItem = this.bindingNavigatorAddNewItem2;
            this.bnWorkplanObjects.BindingSource = this.actionsBindingSource;
            this.bnWorkplanObjects.CountItem = this.bindingNavigatorCountItem2;
            this.bnWorkplanObjects.DeleteItem = null;
            this.bnWorkplanObjects.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bnWorkplanObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem2,
            this.bindingNavigatorMovePreviousItem2,
            this.bindingNavigatorSeparator6,
            this.bindingNavigatorPositionItem2,
            this.bindingNavigatorCountItem2,
            this.bindingNavigatorSeparator7,
            this.bindingNavigatorMoveNextItem2,
            this.bindingNavigatorMoveLastItem2,
            this.bindingNavigatorSeparator8,
            this.bindingNavigatorAddNewItem2,
            this.bindingNavigatorDeleteItem2,
            this.tbLocalizeObject,
            this.tbAddObject});
            resources.ApplyResources(this.bnWorkplanObjects, "bnWorkplanObjects");
            this.bnWorkplanObjects.MoveFirstItem = this.bindingNavigatorMoveFirstItem2;
            this.bnWorkplanObjects.MoveLastItem = this.bindingNavigatorMoveLastItem2;
            this.bnWorkplanObjects.MoveNextItem = this.bindingNavigatorMoveNextItem2;
            this.bnWorkplanObjects.MovePreviousItem = this.bindingNavigatorMovePreviousItem2;
            this.bnWorkplanObjects.Name = "bnWorkplanObjects";
            this.bnWorkplanObjects.PositionItem = this.bindingNavigatorPositionItem2;
            // 
            // bindingNavigatorAddNewItem2
            // 
            this.bindingNavigatorAddNewItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem2, "bindingNavigatorAddNewItem2");
            this.bindingNavigatorAddNewItem2.Name = "bindingNavigatorAddNewItem2";
            // 
            // bindingNavigatorCountItem2
            // 
            this.bindingNavigatorCountItem2.Name = "bindingNavigatorCountItem2";
            resources.ApplyResources(this.bindingNavigatorCountItem2, "bindingNavigatorCountItem2");
            // 
            // bindingNavigatorMoveFirstItem2
            // 
            this.bindingNavigatorMoveFirstItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem2, "bindingNavigatorMoveFirstItem2");
            this.bindingNavigatorMoveFirstItem2.Name = "bindingNavigatorMoveFirstItem2";
            // 
            // bindingNavigatorMovePreviousItem2
            // 
            this.bindingNavigatorMovePreviousItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem2, "bindingNavigatorMovePreviousItem2");
            this.bindingNavigatorMovePreviousItem2.Name = "bindingNavigatorMovePreviousItem2";
            // 
            // bindingNavigatorSeparator6
            // 
            this.bindingNavigatorSeparator6.Name = "bindingNavigatorSeparator6";
            resources.ApplyResources(this.bindingNavigatorSeparator6, "bindingNavigatorSeparator6");
            // 
            // bindingNavigatorPositionItem2
            // 
            resources.ApplyResources(this.bindingNavigatorPositionItem2, "bindingNavigatorPositionItem2");
            this.bindingNavigatorPositionItem2.Name = "bindingNavigatorPositionItem2";
            // 
            // bindingNavigatorSeparator7
            // 
            this.bindingNavigatorSeparator7.Name = "bindingNavigatorSeparator7";
            resources.ApplyResources(this.bindingNavigatorSeparator7, "bindingNavigatorSeparator7");
            // 
            // bindingNavigatorMoveNextItem2
            // 
            this.bindingNavigatorMoveNextItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveNextItem2, "bindingNavigatorMoveNextItem2");
            this.bindingNavigatorMoveNextItem2.Name = "bindingNavigatorMoveNextItem2";
            // 
            // bindingNavigatorMoveLastItem2
            // 
            this.bindingNavigatorMoveLastItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveLastItem2, "bindingNavigatorMoveLastItem2");
            this.bindingNavigatorMoveLastItem2.Name = "bindingNavigatorMoveLastItem2";
            // 
            // bindingNavigatorSeparator8
            // 
            this.bindingNavigatorSeparator8.Name = "bindingNavigatorSeparator8";
            resources.ApplyResources(this.bindingNavigatorSeparator8, "bindingNavigatorSeparator8");
            // 
            // bindingNavigatorDeleteItem2
            // 
            this.bindingNavigatorDeleteItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem2, "bindingNavigatorDeleteItem2");
            this.bindingNavigatorDeleteItem2.Name = "bindingNavigatorDeleteItem2";
            this.bindingNavigatorDeleteItem2.Click += new System.EventHandler(this.bindingNavigatorDeleteItem2_Click);
            // 
            // tbLocalizeObject
            // 
            this.tbLocalizeObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLocalizeObject.Image = DalvaNex.Properties.Resources.crosshair;
            resources.ApplyResources(this.tbLocalizeObject, "tbLocalizeObject");
            this.tbLocalizeObject.Name = "tbLocalizeObject";
            this.tbLocalizeObject.Click += new System.EventHandler(this.tbLocalizeObject_Click);
            // 
            // tbAddObject
            // 
            this.tbAddObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tbAddObject, "tbAddObject");
            this.tbAddObject.Name = "tbAddObject";
            this.tbAddObject.Click += new System.EventHandler(this.AddWorkplanActions);
            // 
            // pbPlan
            // 
            this.pbPlan.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.pbPlan, "pbPlan");
            this.pbPlan.Name = "pbPlan";
            this.pbPlan.TabStop = false;
            this.pbPlan.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPlan_Paint);
            this.pbPlan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbPlan_MouseDown);
            this.pbPlan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbPlan_MouseUp);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.cbCode);
            this.panel2.Controls.Add(this.tbR);
            this.panel2.Controls.Add(this.tbwpComments);
            this.panel2.Controls.Add(this.dtpStart);
            this.panel2.Controls.Add(this.tbwpName);
            this.panel2.Controls.Add(this.cbState);
            this.panel2.Controls.Add(this.dtpEnd);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbwpComments
            // 
            this.tbwpComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "Comments", true));
            resources.ApplyResources(this.tbwpComments, "tbwpComments");
            this.tbwpComments.Name = "tbwpComments";
            this.tbwpComments.Validated += new System.EventHandler(this.WorkplanChanged);
            // 
            // dtpStart
            // 
            resources.ApplyResources(this.dtpStart, "dtpStart");
            this.dtpStart.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "StartDate", true));
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Validated += new System.EventHandler(this.dtp_ValueChanged);
            // 
            // tbwpName
            // 
            this.tbwpName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "Name", true));
            resources.ApplyResources(this.tbwpName, "tbwpName");
            this.tbwpName.Name = "tbwpName";
            this.tbwpName.Validated += new System.EventHandler(this.WorkplanChanged);
            // 
            // cbState
            // 
            this.cbState.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "Status", true));
            this.cbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbState.FormattingEnabled = true;
            resources.ApplyResources(this.cbState, "cbState");
            this.cbState.Name = "cbState";
            this.cbState.Validated += new System.EventHandler(this.WorkplanChanged);
            // 
            // dtpEnd
            // 
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            this.dtpEnd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanBindingSource, "EndDate", true));
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Validated += new System.EventHandler(this.dtp_ValueChanged);
            // 
            // tpPlans
            // 
            this.tpPlans.Controls.Add(this.dgvWorkplans);
            this.tpPlans.Controls.Add(this.panel1);
            this.tpPlans.Controls.Add(this.bnWorkplans);
            resources.ApplyResources(this.tpPlans, "tpPlans");
            this.tpPlans.Name = "tpPlans";
            this.tpPlans.UseVisualStyleBackColor = true;
            this.tpPlans.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // dgvWorkplans
            // 
            this.dgvWorkplans.AutoGenerateColumns = false;
            this.dgvWorkplans.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWorkplans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Code,
            this.nameDataGridViewTextBoxColumn,
            this.startDateDataGridViewTextBoxColumn,
            this.endDateDataGridViewTextBoxColumn,
            this.Status,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgvWorkplans.DataSource = this.workplanBindingSource;
            resources.ApplyResources(this.dgvWorkplans, "dgvWorkplans");
            this.dgvWorkplans.Name = "dgvWorkplans";
            this.dgvWorkplans.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvWorkplans_CellMouseDown);
            this.dgvWorkplans.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvWorkplans_ColumnHeaderMouseClick);
            this.dgvWorkplans.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvWorkplans_KeyUp);
            // 
            // Code
            // 
            this.Code.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Code.DataPropertyName = "Code";
            resources.ApplyResources(this.Code, "Code");
            this.Code.Name = "Code";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.FillWeight = 150F;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // startDateDataGridViewTextBoxColumn
            // 
            this.startDateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.startDateDataGridViewTextBoxColumn.DataPropertyName = "StartDate";
            resources.ApplyResources(this.startDateDataGridViewTextBoxColumn, "startDateDataGridViewTextBoxColumn");
            this.startDateDataGridViewTextBoxColumn.Name = "startDateDataGridViewTextBoxColumn";
            this.startDateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // endDateDataGridViewTextBoxColumn
            // 
            this.endDateDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.endDateDataGridViewTextBoxColumn.DataPropertyName = "EndDate";
            resources.ApplyResources(this.endDateDataGridViewTextBoxColumn, "endDateDataGridViewTextBoxColumn");
            this.endDateDataGridViewTextBoxColumn.Name = "endDateDataGridViewTextBoxColumn";
            this.endDateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.FillWeight = 50F;
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "X";
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn2.FillWeight = 70F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Y";
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn3.FillWeight = 70F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbName);
            this.panel1.Controls.Add(this.tbComments);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanDataBindingSource, "Name", true));
            this.tbName.Name = "tbName";
            // 
            // tbComments
            // 
            resources.ApplyResources(this.tbComments, "tbComments");
            this.tbComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.workplanDataBindingSource, "Comments", true));
            this.tbComments.Name = "tbComments";
            // 
            // bnWorkplans
            // 
            this.bnWorkplans.AddNewItem = this.bindingNavigatorAddNewItem1;
            this.bnWorkplans.BindingSource = this.workplanBindingSource;
            this.bnWorkplans.CountItem = this.bindingNavigatorCountItem1;
            this.bnWorkplans.DeleteItem = this.bindingNavigatorDeleteItem1;
            this.bnWorkplans.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bnWorkplans.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem1,
            this.bindingNavigatorMovePreviousItem1,
            this.bindingNavigatorSeparator3,
            this.bindingNavigatorPositionItem1,
            this.bindingNavigatorCountItem1,
            this.bindingNavigatorSeparator4,
            this.bindingNavigatorMoveNextItem1,
            this.bindingNavigatorMoveLastItem1,
            this.bindingNavigatorSeparator5,
            this.bindingNavigatorAddNewItem1,
            this.bindingNavigatorDeleteItem1,
            this.toolStripSeparator3,
            this.btnLocateWorkplan});
            resources.ApplyResources(this.bnWorkplans, "bnWorkplans");
            this.bnWorkplans.MoveFirstItem = this.bindingNavigatorMoveFirstItem1;
            this.bnWorkplans.MoveLastItem = this.bindingNavigatorMoveLastItem1;
            this.bnWorkplans.MoveNextItem = this.bindingNavigatorMoveNextItem1;
            this.bnWorkplans.MovePreviousItem = this.bindingNavigatorMovePreviousItem1;
            this.bnWorkplans.Name = "bnWorkplans";
            this.bnWorkplans.PositionItem = this.bindingNavigatorPositionItem1;
            // 
            // bindingNavigatorAddNewItem1
            // 
            this.bindingNavigatorAddNewItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem1, "bindingNavigatorAddNewItem1");
            this.bindingNavigatorAddNewItem1.Name = "bindingNavigatorAddNewItem1";
            // 
            // bindingNavigatorCountItem1
            // 
            this.bindingNavigatorCountItem1.Name = "bindingNavigatorCountItem1";
            resources.ApplyResources(this.bindingNavigatorCountItem1, "bindingNavigatorCountItem1");
            // 
            // bindingNavigatorDeleteItem1
            // 
            this.bindingNavigatorDeleteItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem1, "bindingNavigatorDeleteItem1");
            this.bindingNavigatorDeleteItem1.Name = "bindingNavigatorDeleteItem1";
            // 
            // bindingNavigatorMoveFirstItem1
            // 
            this.bindingNavigatorMoveFirstItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem1, "bindingNavigatorMoveFirstItem1");
            this.bindingNavigatorMoveFirstItem1.Name = "bindingNavigatorMoveFirstItem1";
            // 
            // bindingNavigatorMovePreviousItem1
            // 
            this.bindingNavigatorMovePreviousItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem1, "bindingNavigatorMovePreviousItem1");
            this.bindingNavigatorMovePreviousItem1.Name = "bindingNavigatorMovePreviousItem1";
            // 
            // bindingNavigatorSeparator3
            // 
            this.bindingNavigatorSeparator3.Name = "bindingNavigatorSeparator3";
            resources.ApplyResources(this.bindingNavigatorSeparator3, "bindingNavigatorSeparator3");
            // 
            // bindingNavigatorPositionItem1
            // 
            resources.ApplyResources(this.bindingNavigatorPositionItem1, "bindingNavigatorPositionItem1");
            this.bindingNavigatorPositionItem1.Name = "bindingNavigatorPositionItem1";
            // 
            // bindingNavigatorSeparator4
            // 
            this.bindingNavigatorSeparator4.Name = "bindingNavigatorSeparator4";
            resources.ApplyResources(this.bindingNavigatorSeparator4, "bindingNavigatorSeparator4");
            // 
            // bindingNavigatorMoveNextItem1
            // 
            this.bindingNavigatorMoveNextItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveNextItem1, "bindingNavigatorMoveNextItem1");
            this.bindingNavigatorMoveNextItem1.Name = "bindingNavigatorMoveNextItem1";
            // 
            // bindingNavigatorMoveLastItem1
            // 
            this.bindingNavigatorMoveLastItem1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveLastItem1, "bindingNavigatorMoveLastItem1");
            this.bindingNavigatorMoveLastItem1.Name = "bindingNavigatorMoveLastItem1";
            // 
            // bindingNavigatorSeparator5
            // 
            this.bindingNavigatorSeparator5.Name = "bindingNavigatorSeparator5";
            resources.ApplyResources(this.bindingNavigatorSeparator5, "bindingNavigatorSeparator5");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnLocateWorkplan
            // 
            this.btnLocateWorkplan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLocateWorkplan.Image = DalvaNex.Properties.Resources.crosshair;
            resources.ApplyResources(this.btnLocateWorkplan, "btnLocateWorkplan");
            this.btnLocateWorkplan.Name = "btnLocateWorkplan";
            this.btnLocateWorkplan.Click += new System.EventHandler(this.btnLocateWorkplan_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpPlans);
            this.tabControl1.Controls.Add(this.tpPlanning);
            this.tabControl1.Controls.Add(this.tpCapacity);
            this.tabControl1.Controls.Add(this.tpLog);
            this.tabControl1.Controls.Add(this.tpErrors);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // tpLog
            // 
            this.tpLog.Controls.Add(this.rtbxLog);
            resources.ApplyResources(this.tpLog, "tpLog");
            this.tpLog.Name = "tpLog";
            this.tpLog.UseVisualStyleBackColor = true;
            // 
            // rtbxLog
            // 
            this.rtbxLog.BackColor = System.Drawing.SystemColors.Info;
            this.rtbxLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtbxLog, "rtbxLog");
            this.rtbxLog.Name = "rtbxLog";
            this.rtbxLog.ReadOnly = true;
            // 
            // tpErrors
            // 
            this.tpErrors.Controls.Add(this.dgvErrors);
            resources.ApplyResources(this.tpErrors, "tpErrors");
            this.tpErrors.Name = "tpErrors";
            this.tpErrors.UseVisualStyleBackColor = true;
            // 
            // ssErrors
            // 
            this.ssErrors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus});
            resources.ApplyResources(this.ssErrors, "ssErrors");
            this.ssErrors.Name = "ssErrors";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            resources.ApplyResources(this.tsslStatus, "tsslStatus");
            // 
            // OperationsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ssErrors);
            this.Controls.Add(this.toolStrip1);
            this.MinimizeBox = false;
            this.Name = "OperationsForm";
            this.TopMost = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OperationsForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OperationsForm_FormClosed);
            this.Load += new System.EventHandler(this.OperationsForm_Load);
            this.MouseEnter += new System.EventHandler(this.SetFormFocus);
            ((System.ComponentModel.ISupportInitialize)(this.actionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workplanBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.workplanDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsBindingSource)).EndInit();
            this.tpCapacity.ResumeLayout(false);
            this.calculationParametersGroupBox.ResumeLayout(false);
            this.calculationParametersGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.gbLeakSettings.ResumeLayout(false);
            this.gbLeakSettings.PerformLayout();
            this.gbRepeting.ResumeLayout(false);
            this.gbRepeting.PerformLayout();
            this.pnlActions.ResumeLayout(false);
            this.pnlDateButtons.ResumeLayout(false);
            this.pnlDateButtons.PerformLayout();
            this.tpPlanning.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bnWorkplanObjects)).EndInit();
            this.bnWorkplanObjects.ResumeLayout(false);
            this.bnWorkplanObjects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlan)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tpPlans.ResumeLayout(false);
            this.tpPlans.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkplans)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnWorkplans)).EndInit();
            this.bnWorkplans.ResumeLayout(false);
            this.bnWorkplans.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpLog.ResumeLayout(false);
            this.tpErrors.ResumeLayout(false);
            this.ssErrors.ResumeLayout(false);
            this.ssErrors.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
