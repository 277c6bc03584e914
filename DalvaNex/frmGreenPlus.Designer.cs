namespace DalvaNex
{
    partial class frmGreenPlus
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGreenPlus));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series10 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.Label frameSpeed0Label;
            System.Windows.Forms.Label concMinLabel;
            System.Windows.Forms.Label concMacLabel;
            System.Windows.Forms.Label concentrationLabel;
            System.Windows.Forms.Label mLabel;
            System.Windows.Forms.Label intervalLabel;
            System.Windows.Forms.Label endLabel;
            System.Windows.Forms.Label startLabel;
            System.Windows.Forms.Label intervalLabelingLabel;
            System.Windows.Forms.Label endLabelingLabel;
            System.Windows.Forms.Label startLabelingLabel;
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series11 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series12 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series13 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series14 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series15 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.splitTemperature = new System.Windows.Forms.SplitContainer();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.temperatuurTextBox = new System.Windows.Forms.TextBox();
            this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbYearTemperatures = new System.Windows.Forms.ComboBox();
            this.greenPlusSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.yearTemperaturesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label15 = new System.Windows.Forms.Label();
            this.splitResults = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.label31 = new System.Windows.Forms.Label();
            this.lTimestamp = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbSubgridResults = new System.Windows.Forms.ComboBox();
            this.vsbResults = new System.Windows.Forms.VScrollBar();
            this.dgvHours = new System.Windows.Forms.DataGridView();
            this.hoursBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitChart = new System.Windows.Forms.SplitContainer();
            this.lblChartHelp = new System.Windows.Forms.Label();
            this.cbZoom = new System.Windows.Forms.CheckBox();
            this.chResults = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.gbGraph = new System.Windows.Forms.GroupBox();
            this.btnClearGraph = new System.Windows.Forms.Button();
            this.cbB = new System.Windows.Forms.CheckBox();
            this.cbPressure = new System.Windows.Forms.CheckBox();
            this.cbFlow = new System.Windows.Forms.CheckBox();
            this.cbPower = new System.Windows.Forms.CheckBox();
            this.cbA = new System.Windows.Forms.CheckBox();
            this.rbComponent = new System.Windows.Forms.RadioButton();
            this.rbQbuffer = new System.Windows.Forms.RadioButton();
            this.cbByDuration = new System.Windows.Forms.CheckBox();
            this.greenPlusResultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslParticles = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpCalc = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gbPeriode = new System.Windows.Forms.GroupBox();
            this.gbInterval = new System.Windows.Forms.GroupBox();
            this.rbSelection = new System.Windows.Forms.RadioButton();
            this.rbFullProfile = new System.Windows.Forms.RadioButton();
            this.rbSingleHour = new System.Windows.Forms.RadioButton();
            this.udEnd = new System.Windows.Forms.NumericUpDown();
            this.lblLastDay = new System.Windows.Forms.Label();
            this.udStartHour = new System.Windows.Forms.NumericUpDown();
            this.lblStartHour = new System.Windows.Forms.Label();
            this.udStart = new System.Windows.Forms.NumericUpDown();
            this.lblFirstDay = new System.Windows.Forms.Label();
            this.gbTemperatureBounds = new System.Windows.Forms.GroupBox();
            this.edtMaxTemperature = new System.Windows.Forms.TextBox();
            this.lblMaxTemperature = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.edtMinTemperature = new System.Windows.Forms.TextBox();
            this.lblMinTemperature = new System.Windows.Forms.Label();
            this.udInterval = new System.Windows.Forms.NumericUpDown();
            this.gbFlowJump = new System.Windows.Forms.GroupBox();
            this.lblFlowAfter = new System.Windows.Forms.Label();
            this.edtQafter = new System.Windows.Forms.TextBox();
            this.lblFlowBefore = new System.Windows.Forms.Label();
            this.edtQbefore = new System.Windows.Forms.TextBox();
            this.cmbSupplier = new System.Windows.Forms.ComboBox();
            this.profileConsumersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSupplier = new System.Windows.Forms.Label();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbFixedTemperature = new System.Windows.Forms.RadioButton();
            this.rbDayTemperature = new System.Windows.Forms.RadioButton();
            this.rbHourTemperature = new System.Windows.Forms.RadioButton();
            this.btnAdvancedSettingsButton = new System.Windows.Forms.Button();
            this.cmbErrorCondition = new System.Windows.Forms.ComboBox();
            this.errorConditionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rbCalculationBasic = new System.Windows.Forms.RadioButton();
            this.cbErrorConditions = new System.Windows.Forms.CheckBox();
            this.lblGridName = new System.Windows.Forms.Label();
            this.rbCalculationBounds = new System.Windows.Forms.RadioButton();
            this.rbCalculationJump = new System.Windows.Forms.RadioButton();
            this.cbSubgridCalculation = new System.Windows.Forms.ComboBox();
            this.cbAlleDeelnetten = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnErase = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnCalc = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tpResults = new System.Windows.Forms.TabPage();
            this.tpReport = new System.Windows.Forms.TabPage();
            this.rtbReport = new System.Windows.Forms.RichTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbSubgridReport = new System.Windows.Forms.ComboBox();
            this.tpTable = new System.Windows.Forms.TabPage();
            this.dgvTable = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAllSuppliers = new System.Windows.Forms.Button();
            this.btnAllStations = new System.Windows.Forms.Button();
            this.btnRemoveP = new System.Windows.Forms.Button();
            this.btnRemoveQ = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tpParticle = new System.Windows.Forms.TabPage();
            this.intervalLabelingTextBox = new System.Windows.Forms.TextBox();
            this.greenPlus_SettingsPTBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.endLabelingDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startLabelingDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label25 = new System.Windows.Forms.Label();
            this.edtInjectionPoint = new System.Windows.Forms.TextBox();
            this.concMinTextBox = new System.Windows.Forms.TextBox();
            this.concMaxTextBox = new System.Windows.Forms.TextBox();
            this.concentrationTextBox = new System.Windows.Forms.TextBox();
            this.edtAveraging = new System.Windows.Forms.TextBox();
            this.intervalTextBox = new System.Windows.Forms.TextBox();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.chConcentrations = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pnlPTbuttons = new System.Windows.Forms.Panel();
            this.btnProduceGIF = new System.Windows.Forms.Button();
            this.btnContinuePT = new System.Windows.Forms.Button();
            this.frameSpeed0TextBox = new System.Windows.Forms.TextBox();
            this.btnFaster = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSlower = new System.Windows.Forms.Button();
            this.btnStopPT = new System.Windows.Forms.Button();
            this.btnStartPT = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveGIFDialog = new System.Windows.Forms.SaveFileDialog();
            this.tmrDisplayLoop = new System.Windows.Forms.Timer(this.components);
            frameSpeed0Label = new System.Windows.Forms.Label();
            concMinLabel = new System.Windows.Forms.Label();
            concMacLabel = new System.Windows.Forms.Label();
            concentrationLabel = new System.Windows.Forms.Label();
            mLabel = new System.Windows.Forms.Label();
            intervalLabel = new System.Windows.Forms.Label();
            endLabel = new System.Windows.Forms.Label();
            startLabel = new System.Windows.Forms.Label();
            intervalLabelingLabel = new System.Windows.Forms.Label();
            endLabelingLabel = new System.Windows.Forms.Label();
            startLabelingLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitTemperature)).BeginInit();
            this.splitTemperature.Panel1.SuspendLayout();
            this.splitTemperature.Panel2.SuspendLayout();
            this.splitTemperature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlusSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yearTemperaturesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitResults)).BeginInit();
            this.splitResults.Panel1.SuspendLayout();
            this.splitResults.Panel2.SuspendLayout();
            this.splitResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).BeginInit();
            this.splitChart.Panel1.SuspendLayout();
            this.splitChart.Panel2.SuspendLayout();
            this.splitChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chResults)).BeginInit();
            this.gbGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlusResultsBindingSource)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpCalc.SuspendLayout();
            this.panel4.SuspendLayout();
            this.gbPeriode.SuspendLayout();
            this.gbInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStartHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStart)).BeginInit();
            this.gbTemperatureBounds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udInterval)).BeginInit();
            this.gbFlowJump.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumersBindingSource)).BeginInit();
            this.gbGeneral.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorConditionsBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.tpResults.SuspendLayout();
            this.tpReport.SuspendLayout();
            this.tpTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).BeginInit();
            this.panel3.SuspendLayout();
            this.tpParticle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlus_SettingsPTBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chConcentrations)).BeginInit();
            this.pnlPTbuttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitTemperature
            // 
            resources.ApplyResources(this.splitTemperature, "splitTemperature");
            this.splitTemperature.Name = "splitTemperature";
            // 
            // splitTemperature.Panel1
            // 
            this.splitTemperature.Panel1.Controls.Add(this.lblTemperature);
            this.splitTemperature.Panel1.Controls.Add(this.temperatuurTextBox);
            resources.ApplyResources(this.splitTemperature.Panel1, "splitTemperature.Panel1");
            // 
            // splitTemperature.Panel2
            // 
            this.splitTemperature.Panel2.Controls.Add(this.cbYearTemperatures);
            this.splitTemperature.Panel2.Controls.Add(this.label15);
            resources.ApplyResources(this.splitTemperature.Panel2, "splitTemperature.Panel2");
            this.splitTemperature.Panel2Collapsed = true;
            // 
            // lblTemperature
            // 
            resources.ApplyResources(this.lblTemperature, "lblTemperature");
            this.lblTemperature.Name = "lblTemperature";
            // 
            // temperatuurTextBox
            // 
            resources.ApplyResources(this.temperatuurTextBox, "temperatuurTextBox");
            this.temperatuurTextBox.Name = "temperatuurTextBox";
            // 
            // capacityOptionsBindingSource
            // 
            this.capacityOptionsBindingSource.DataMember = "CapacityOptions";
            this.capacityOptionsBindingSource.DataSource = this.gridBindingSource;
            this.capacityOptionsBindingSource.DataSourceChanged += new System.EventHandler(this.capacityOptionsBindingSource_DataSourceChanged);
            // 
            // gridBindingSource
            // 
            this.gridBindingSource.DataSource = typeof(DalvaNex.Grid);
            // 
            // cbYearTemperatures
            // 
            this.cbYearTemperatures.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.greenPlusSettingsBindingSource, "Temperatures", true));
            this.cbYearTemperatures.DataSource = this.yearTemperaturesBindingSource;
            this.cbYearTemperatures.DisplayMember = "Name";
            this.cbYearTemperatures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbYearTemperatures, "cbYearTemperatures");
            this.cbYearTemperatures.FormattingEnabled = true;
            this.cbYearTemperatures.Name = "cbYearTemperatures";
            // 
            // greenPlusSettingsBindingSource
            // 
            this.greenPlusSettingsBindingSource.AllowNew = false;
            this.greenPlusSettingsBindingSource.DataMember = "GreenPlusSettings";
            this.greenPlusSettingsBindingSource.DataSource = this.gridBindingSource;
            // 
            // yearTemperaturesBindingSource
            // 
            this.yearTemperaturesBindingSource.DataMember = "yearTemperatures";
            this.yearTemperaturesBindingSource.DataSource = this.subGridsBindingSource;
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataMember = "SubGrids";
            this.subGridsBindingSource.DataSource = this.gridBindingSource;
            this.subGridsBindingSource.PositionChanged += new System.EventHandler(this.subGridsBindingSource_PositionChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // splitResults
            // 
            resources.ApplyResources(this.splitResults, "splitResults");
            this.splitResults.Name = "splitResults";
            // 
            // splitResults.Panel1
            // 
            this.splitResults.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitResults.Panel2
            // 
            this.splitResults.Panel2.Controls.Add(this.splitChart);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.label31);
            this.splitContainer2.Panel1.Controls.Add(this.lTimestamp);
            this.splitContainer2.Panel1.Controls.Add(this.label23);
            this.splitContainer2.Panel1.Controls.Add(this.textBox2);
            this.splitContainer2.Panel1.Controls.Add(this.label16);
            this.splitContainer2.Panel1.Controls.Add(this.cbSubgridResults);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.vsbResults);
            this.splitContainer2.Panel2.Controls.Add(this.dgvHours);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // lTimestamp
            // 
            resources.ApplyResources(this.lTimestamp, "lTimestamp");
            this.lTimestamp.Name = "lTimestamp";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cbSubgridResults
            // 
            this.cbSubgridResults.DataSource = this.subGridsBindingSource;
            this.cbSubgridResults.DisplayMember = "NomPresId";
            this.cbSubgridResults.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubgridResults.FormattingEnabled = true;
            resources.ApplyResources(this.cbSubgridResults, "cbSubgridResults");
            this.cbSubgridResults.Name = "cbSubgridResults";
            // 
            // vsbResults
            // 
            resources.ApplyResources(this.vsbResults, "vsbResults");
            this.vsbResults.LargeChange = 1;
            this.vsbResults.Name = "vsbResults";
            this.vsbResults.ValueChanged += new System.EventHandler(this.vsbResults_ValueChanged);
            // 
            // dgvHours
            // 
            this.dgvHours.AllowUserToAddRows = false;
            this.dgvHours.AllowUserToDeleteRows = false;
            this.dgvHours.AllowUserToOrderColumns = true;
            this.dgvHours.AutoGenerateColumns = false;
            this.dgvHours.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgvHours.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHours.DataSource = this.hoursBindingSource;
            resources.ApplyResources(this.dgvHours, "dgvHours");
            this.dgvHours.MultiSelect = false;
            this.dgvHours.Name = "dgvHours";
            this.dgvHours.ReadOnly = true;
            this.dgvHours.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvHours.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // hoursBindingSource
            // 
            this.hoursBindingSource.DataSourceChanged += new System.EventHandler(this.hoursBindingSource_DataSourceChanged);
            this.hoursBindingSource.CurrentChanged += new System.EventHandler(this.hoursBindingSource_PositionChanged);
            // 
            // splitChart
            // 
            resources.ApplyResources(this.splitChart, "splitChart");
            this.splitChart.Name = "splitChart";
            // 
            // splitChart.Panel1
            // 
            this.splitChart.Panel1.Controls.Add(this.lblChartHelp);
            this.splitChart.Panel1.Controls.Add(this.cbZoom);
            this.splitChart.Panel1.Controls.Add(this.chResults);
            // 
            // splitChart.Panel2
            // 
            this.splitChart.Panel2.Controls.Add(this.gbGraph);
            // 
            // lblChartHelp
            // 
            this.lblChartHelp.AllowDrop = true;
            resources.ApplyResources(this.lblChartHelp, "lblChartHelp");
            this.lblChartHelp.Name = "lblChartHelp";
            this.lblChartHelp.DragDrop += new System.Windows.Forms.DragEventHandler(this.chResults_DragDrop);
            this.lblChartHelp.DragEnter += new System.Windows.Forms.DragEventHandler(this.chResults_DragEnter);
            // 
            // cbZoom
            // 
            resources.ApplyResources(this.cbZoom, "cbZoom");
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.UseVisualStyleBackColor = true;
            this.cbZoom.CheckedChanged += new System.EventHandler(this.cbZoom_CheckedChanged);
            // 
            // chResults
            // 
            this.chResults.AllowDrop = true;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea1.AxisX.Title = "Date/Time";
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea1.AxisY.Title = "mbar";
            chartArea1.AxisY.TitleForeColor = System.Drawing.Color.Fuchsia;
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.AxisY2.Title = "m³n/hr";
            chartArea1.AxisY2.TitleForeColor = System.Drawing.Color.ForestGreen;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            this.chResults.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chResults, "chResults");
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chResults.Legends.Add(legend1);
            this.chResults.Name = "chResults";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.Fuchsia;
            series1.Legend = "Legend1";
            series1.LegendText = "Pressure";
            series1.Name = "PressureA";
            series2.BorderWidth = 2;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.ForestGreen;
            series2.Legend = "Legend1";
            series2.LegendText = "Flow";
            series2.Name = "FlowA";
            series2.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series3.BorderWidth = 2;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Color = System.Drawing.Color.Orange;
            series3.Legend = "Legend1";
            series3.LegendText = "Power";
            series3.Name = "PowerA";
            series3.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series4.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series4.BorderWidth = 2;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Color = System.Drawing.Color.DarkMagenta;
            series4.Enabled = false;
            series4.IsVisibleInLegend = false;
            series4.Legend = "Legend1";
            series4.Name = "PressureB";
            series5.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series5.BorderWidth = 2;
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series5.Color = System.Drawing.Color.DarkGreen;
            series5.Enabled = false;
            series5.IsVisibleInLegend = false;
            series5.Legend = "Legend1";
            series5.Name = "FlowB";
            series5.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series6.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series6.BorderWidth = 2;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series6.Color = System.Drawing.Color.DarkOrange;
            series6.Enabled = false;
            series6.IsVisibleInLegend = false;
            series6.Legend = "Legend1";
            series6.Name = "PowerB";
            series6.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series7.BorderWidth = 2;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series7.Color = System.Drawing.Color.Fuchsia;
            series7.Enabled = false;
            series7.Legend = "Legend1";
            series7.Name = "Tbuffer";
            series8.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series8.BorderWidth = 2;
            series8.ChartArea = "ChartArea1";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series8.Color = System.Drawing.Color.DarkMagenta;
            series8.Enabled = false;
            series8.Legend = "Legend1";
            series8.Name = "TempMax";
            series9.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series9.BorderWidth = 2;
            series9.ChartArea = "ChartArea1";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series9.Color = System.Drawing.Color.Fuchsia;
            series9.Enabled = false;
            series9.Legend = "Legend1";
            series9.Name = "TempMin";
            series10.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.DashDot;
            series10.BorderWidth = 2;
            series10.ChartArea = "ChartArea1";
            series10.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series10.Color = System.Drawing.Color.Fuchsia;
            series10.Enabled = false;
            series10.Legend = "Legend1";
            series10.Name = "Qbuffer";
            this.chResults.Series.Add(series1);
            this.chResults.Series.Add(series2);
            this.chResults.Series.Add(series3);
            this.chResults.Series.Add(series4);
            this.chResults.Series.Add(series5);
            this.chResults.Series.Add(series6);
            this.chResults.Series.Add(series7);
            this.chResults.Series.Add(series8);
            this.chResults.Series.Add(series9);
            this.chResults.Series.Add(series10);
            title1.Name = "Title1";
            this.chResults.Titles.Add(title1);
            this.chResults.DragDrop += new System.Windows.Forms.DragEventHandler(this.chResults_DragDrop);
            this.chResults.DragEnter += new System.Windows.Forms.DragEventHandler(this.chResults_DragEnter);
            this.chResults.KeyUp += new System.Windows.Forms.KeyEventHandler(this.chResults_KeyUp);
            this.chResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chResults_MouseClick);
            // 
            // gbGraph
            // 
            this.gbGraph.Controls.Add(this.btnClearGraph);
            this.gbGraph.Controls.Add(this.cbB);
            this.gbGraph.Controls.Add(this.cbPressure);
            this.gbGraph.Controls.Add(this.cbFlow);
            this.gbGraph.Controls.Add(this.cbPower);
            this.gbGraph.Controls.Add(this.cbA);
            this.gbGraph.Controls.Add(this.rbComponent);
            this.gbGraph.Controls.Add(this.rbQbuffer);
            this.gbGraph.Controls.Add(this.cbByDuration);
            resources.ApplyResources(this.gbGraph, "gbGraph");
            this.gbGraph.Name = "gbGraph";
            this.gbGraph.TabStop = false;
            // 
            // btnClearGraph
            // 
            resources.ApplyResources(this.btnClearGraph, "btnClearGraph");
            this.btnClearGraph.Name = "btnClearGraph";
            this.btnClearGraph.UseVisualStyleBackColor = true;
            this.btnClearGraph.Click += new System.EventHandler(this.btnClearGraph_Click);
            // 
            // cbB
            // 
            resources.ApplyResources(this.cbB, "cbB");
            this.cbB.Name = "cbB";
            this.cbB.UseVisualStyleBackColor = true;
            this.cbB.CheckedChanged += new System.EventHandler(this.cbPressure_CheckedChanged);
            // 
            // cbPressure
            // 
            resources.ApplyResources(this.cbPressure, "cbPressure");
            this.cbPressure.Checked = true;
            this.cbPressure.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPressure.Name = "cbPressure";
            this.cbPressure.UseVisualStyleBackColor = true;
            this.cbPressure.CheckedChanged += new System.EventHandler(this.cbPressure_CheckedChanged);
            // 
            // cbFlow
            // 
            resources.ApplyResources(this.cbFlow, "cbFlow");
            this.cbFlow.Checked = true;
            this.cbFlow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFlow.Name = "cbFlow";
            this.cbFlow.UseVisualStyleBackColor = true;
            this.cbFlow.CheckedChanged += new System.EventHandler(this.cbPressure_CheckedChanged);
            // 
            // cbPower
            // 
            resources.ApplyResources(this.cbPower, "cbPower");
            this.cbPower.Name = "cbPower";
            this.cbPower.UseVisualStyleBackColor = true;
            this.cbPower.CheckedChanged += new System.EventHandler(this.cbPressure_CheckedChanged);
            // 
            // cbA
            // 
            resources.ApplyResources(this.cbA, "cbA");
            this.cbA.Name = "cbA";
            this.cbA.UseVisualStyleBackColor = true;
            this.cbA.CheckedChanged += new System.EventHandler(this.cbPressure_CheckedChanged);
            // 
            // rbComponent
            // 
            resources.ApplyResources(this.rbComponent, "rbComponent");
            this.rbComponent.Name = "rbComponent";
            this.rbComponent.UseVisualStyleBackColor = true;
            this.rbComponent.CheckedChanged += new System.EventHandler(this.GraphTypeChanged);
            // 
            // rbQbuffer
            // 
            resources.ApplyResources(this.rbQbuffer, "rbQbuffer");
            this.rbQbuffer.Checked = true;
            this.rbQbuffer.Name = "rbQbuffer";
            this.rbQbuffer.TabStop = true;
            this.rbQbuffer.UseVisualStyleBackColor = true;
            this.rbQbuffer.CheckedChanged += new System.EventHandler(this.GraphTypeChanged);
            // 
            // cbByDuration
            // 
            resources.ApplyResources(this.cbByDuration, "cbByDuration");
            this.cbByDuration.Name = "cbByDuration";
            this.cbByDuration.UseVisualStyleBackColor = true;
            this.cbByDuration.CheckedChanged += new System.EventHandler(this.cbByDuration_CheckedChanged);
            // 
            // frameSpeed0Label
            // 
            resources.ApplyResources(frameSpeed0Label, "frameSpeed0Label");
            frameSpeed0Label.Name = "frameSpeed0Label";
            // 
            // concMinLabel
            // 
            resources.ApplyResources(concMinLabel, "concMinLabel");
            concMinLabel.Name = "concMinLabel";
            // 
            // concMacLabel
            // 
            resources.ApplyResources(concMacLabel, "concMacLabel");
            concMacLabel.Name = "concMacLabel";
            // 
            // concentrationLabel
            // 
            resources.ApplyResources(concentrationLabel, "concentrationLabel");
            concentrationLabel.Name = "concentrationLabel";
            // 
            // mLabel
            // 
            resources.ApplyResources(mLabel, "mLabel");
            mLabel.Name = "mLabel";
            // 
            // intervalLabel
            // 
            resources.ApplyResources(intervalLabel, "intervalLabel");
            intervalLabel.Name = "intervalLabel";
            // 
            // endLabel
            // 
            resources.ApplyResources(endLabel, "endLabel");
            endLabel.Name = "endLabel";
            // 
            // startLabel
            // 
            resources.ApplyResources(startLabel, "startLabel");
            startLabel.Name = "startLabel";
            // 
            // intervalLabelingLabel
            // 
            resources.ApplyResources(intervalLabelingLabel, "intervalLabelingLabel");
            intervalLabelingLabel.Name = "intervalLabelingLabel";
            // 
            // endLabelingLabel
            // 
            resources.ApplyResources(endLabelingLabel, "endLabelingLabel");
            endLabelingLabel.Name = "endLabelingLabel";
            // 
            // startLabelingLabel
            // 
            resources.ApplyResources(startLabelingLabel, "startLabelingLabel");
            startLabelingLabel.Name = "startLabelingLabel";
            // 
            // greenPlusResultsBindingSource
            // 
            this.greenPlusResultsBindingSource.DataSource = typeof(DalvaNex.GreenPlus.Results);
            this.greenPlusResultsBindingSource.DataSourceChanged += new System.EventHandler(this.greenPlusResultsBindingSource_DataSourceChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus,
            this.tsslParticles});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            resources.ApplyResources(this.tsslStatus, "tsslStatus");
            this.tsslStatus.Spring = true;
            // 
            // tsslParticles
            // 
            this.tsslParticles.Name = "tsslParticles";
            resources.ApplyResources(this.tsslParticles, "tsslParticles");
            this.tsslParticles.Spring = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpCalc);
            this.tabControl1.Controls.Add(this.tpResults);
            this.tabControl1.Controls.Add(this.tpReport);
            this.tabControl1.Controls.Add(this.tpTable);
            this.tabControl1.Controls.Add(this.tpParticle);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // tpCalc
            // 
            this.tpCalc.Controls.Add(this.panel4);
            this.tpCalc.Controls.Add(this.panel1);
            resources.ApplyResources(this.tpCalc, "tpCalc");
            this.tpCalc.Name = "tpCalc";
            this.tpCalc.UseVisualStyleBackColor = true;
            this.tpCalc.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gbPeriode);
            this.panel4.Controls.Add(this.gbTemperatureBounds);
            this.panel4.Controls.Add(this.gbFlowJump);
            this.panel4.Controls.Add(this.gbGeneral);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            this.panel4.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // gbPeriode
            // 
            this.gbPeriode.Controls.Add(this.gbInterval);
            this.gbPeriode.Controls.Add(this.udEnd);
            this.gbPeriode.Controls.Add(this.lblLastDay);
            this.gbPeriode.Controls.Add(this.udStartHour);
            this.gbPeriode.Controls.Add(this.lblStartHour);
            this.gbPeriode.Controls.Add(this.udStart);
            this.gbPeriode.Controls.Add(this.lblFirstDay);
            resources.ApplyResources(this.gbPeriode, "gbPeriode");
            this.gbPeriode.Name = "gbPeriode";
            this.gbPeriode.TabStop = false;
            // 
            // gbInterval
            // 
            this.gbInterval.Controls.Add(this.rbSelection);
            this.gbInterval.Controls.Add(this.rbFullProfile);
            this.gbInterval.Controls.Add(this.rbSingleHour);
            resources.ApplyResources(this.gbInterval, "gbInterval");
            this.gbInterval.Name = "gbInterval";
            this.gbInterval.TabStop = false;
            // 
            // rbSelection
            // 
            resources.ApplyResources(this.rbSelection, "rbSelection");
            this.rbSelection.Name = "rbSelection";
            this.rbSelection.UseVisualStyleBackColor = true;
            this.rbSelection.CheckedChanged += new System.EventHandler(this.rbInterval_CheckedChanged);
            // 
            // rbFullProfile
            // 
            resources.ApplyResources(this.rbFullProfile, "rbFullProfile");
            this.rbFullProfile.Name = "rbFullProfile";
            this.rbFullProfile.UseVisualStyleBackColor = true;
            this.rbFullProfile.CheckedChanged += new System.EventHandler(this.rbInterval_CheckedChanged);
            // 
            // rbSingleHour
            // 
            resources.ApplyResources(this.rbSingleHour, "rbSingleHour");
            this.rbSingleHour.Name = "rbSingleHour";
            this.rbSingleHour.UseVisualStyleBackColor = true;
            this.rbSingleHour.CheckedChanged += new System.EventHandler(this.rbInterval_CheckedChanged);
            // 
            // udEnd
            // 
            resources.ApplyResources(this.udEnd, "udEnd");
            this.udEnd.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.udEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udEnd.Name = "udEnd";
            this.udEnd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblLastDay
            // 
            resources.ApplyResources(this.lblLastDay, "lblLastDay");
            this.lblLastDay.Name = "lblLastDay";
            // 
            // udStartHour
            // 
            resources.ApplyResources(this.udStartHour, "udStartHour");
            this.udStartHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.udStartHour.Name = "udStartHour";
            // 
            // lblStartHour
            // 
            resources.ApplyResources(this.lblStartHour, "lblStartHour");
            this.lblStartHour.Name = "lblStartHour";
            // 
            // udStart
            // 
            resources.ApplyResources(this.udStart, "udStart");
            this.udStart.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.udStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udStart.Name = "udStart";
            this.udStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblFirstDay
            // 
            resources.ApplyResources(this.lblFirstDay, "lblFirstDay");
            this.lblFirstDay.Name = "lblFirstDay";
            // 
            // gbTemperatureBounds
            // 
            this.gbTemperatureBounds.Controls.Add(this.edtMaxTemperature);
            this.gbTemperatureBounds.Controls.Add(this.lblMaxTemperature);
            this.gbTemperatureBounds.Controls.Add(this.lblInterval);
            this.gbTemperatureBounds.Controls.Add(this.edtMinTemperature);
            this.gbTemperatureBounds.Controls.Add(this.lblMinTemperature);
            this.gbTemperatureBounds.Controls.Add(this.udInterval);
            resources.ApplyResources(this.gbTemperatureBounds, "gbTemperatureBounds");
            this.gbTemperatureBounds.Name = "gbTemperatureBounds";
            this.gbTemperatureBounds.TabStop = false;
            // 
            // edtMaxTemperature
            // 
            resources.ApplyResources(this.edtMaxTemperature, "edtMaxTemperature");
            this.edtMaxTemperature.Name = "edtMaxTemperature";
            // 
            // lblMaxTemperature
            // 
            resources.ApplyResources(this.lblMaxTemperature, "lblMaxTemperature");
            this.lblMaxTemperature.Name = "lblMaxTemperature";
            // 
            // lblInterval
            // 
            resources.ApplyResources(this.lblInterval, "lblInterval");
            this.lblInterval.Name = "lblInterval";
            // 
            // edtMinTemperature
            // 
            resources.ApplyResources(this.edtMinTemperature, "edtMinTemperature");
            this.edtMinTemperature.Name = "edtMinTemperature";
            // 
            // lblMinTemperature
            // 
            resources.ApplyResources(this.lblMinTemperature, "lblMinTemperature");
            this.lblMinTemperature.Name = "lblMinTemperature";
            // 
            // udInterval
            // 
            this.udInterval.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.greenPlusSettingsBindingSource, "TemperatureIntervals", true));
            resources.ApplyResources(this.udInterval, "udInterval");
            this.udInterval.Name = "udInterval";
            this.udInterval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // gbFlowJump
            // 
            this.gbFlowJump.Controls.Add(this.lblFlowAfter);
            this.gbFlowJump.Controls.Add(this.edtQafter);
            this.gbFlowJump.Controls.Add(this.lblFlowBefore);
            this.gbFlowJump.Controls.Add(this.edtQbefore);
            this.gbFlowJump.Controls.Add(this.cmbSupplier);
            this.gbFlowJump.Controls.Add(this.lblSupplier);
            resources.ApplyResources(this.gbFlowJump, "gbFlowJump");
            this.gbFlowJump.Name = "gbFlowJump";
            this.gbFlowJump.TabStop = false;
            // 
            // lblFlowAfter
            // 
            resources.ApplyResources(this.lblFlowAfter, "lblFlowAfter");
            this.lblFlowAfter.Name = "lblFlowAfter";
            // 
            // edtQafter
            // 
            resources.ApplyResources(this.edtQafter, "edtQafter");
            this.edtQafter.Name = "edtQafter";
            // 
            // lblFlowBefore
            // 
            resources.ApplyResources(this.lblFlowBefore, "lblFlowBefore");
            this.lblFlowBefore.Name = "lblFlowBefore";
            // 
            // edtQbefore
            // 
            resources.ApplyResources(this.edtQbefore, "edtQbefore");
            this.edtQbefore.Name = "edtQbefore";
            // 
            // cmbSupplier
            // 
            this.cmbSupplier.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.greenPlusSettingsBindingSource, "Supplier", true));
            this.cmbSupplier.DataSource = this.profileConsumersBindingSource;
            this.cmbSupplier.DisplayMember = "Code";
            this.cmbSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSupplier.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSupplier, "cmbSupplier");
            this.cmbSupplier.Name = "cmbSupplier";
            this.cmbSupplier.SelectionChangeCommitted += new System.EventHandler(this.cbSupplier_SelectionChangeCommitted);
            // 
            // profileConsumersBindingSource
            // 
            this.profileConsumersBindingSource.DataMember = "ProfileConsumers";
            this.profileConsumersBindingSource.DataSource = this.subGridsBindingSource;
            // 
            // lblSupplier
            // 
            resources.ApplyResources(this.lblSupplier, "lblSupplier");
            this.lblSupplier.Name = "lblSupplier";
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.groupBox1);
            this.gbGeneral.Controls.Add(this.btnAdvancedSettingsButton);
            this.gbGeneral.Controls.Add(this.cmbErrorCondition);
            this.gbGeneral.Controls.Add(this.rbCalculationBasic);
            this.gbGeneral.Controls.Add(this.cbErrorConditions);
            this.gbGeneral.Controls.Add(this.lblGridName);
            this.gbGeneral.Controls.Add(this.rbCalculationBounds);
            this.gbGeneral.Controls.Add(this.rbCalculationJump);
            this.gbGeneral.Controls.Add(this.cbSubgridCalculation);
            this.gbGeneral.Controls.Add(this.cbAlleDeelnetten);
            resources.ApplyResources(this.gbGeneral, "gbGeneral");
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbFixedTemperature);
            this.groupBox1.Controls.Add(this.splitTemperature);
            this.groupBox1.Controls.Add(this.rbDayTemperature);
            this.groupBox1.Controls.Add(this.rbHourTemperature);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbFixedTemperature
            // 
            resources.ApplyResources(this.rbFixedTemperature, "rbFixedTemperature");
            this.rbFixedTemperature.Checked = true;
            this.rbFixedTemperature.Name = "rbFixedTemperature";
            this.rbFixedTemperature.TabStop = true;
            this.rbFixedTemperature.UseVisualStyleBackColor = true;
            this.rbFixedTemperature.CheckedChanged += new System.EventHandler(this.rbTemperature_CheckedChanged);
            // 
            // rbDayTemperature
            // 
            resources.ApplyResources(this.rbDayTemperature, "rbDayTemperature");
            this.rbDayTemperature.Name = "rbDayTemperature";
            this.rbDayTemperature.UseVisualStyleBackColor = true;
            this.rbDayTemperature.CheckedChanged += new System.EventHandler(this.rbTemperature_CheckedChanged);
            // 
            // rbHourTemperature
            // 
            resources.ApplyResources(this.rbHourTemperature, "rbHourTemperature");
            this.rbHourTemperature.Name = "rbHourTemperature";
            this.rbHourTemperature.UseVisualStyleBackColor = true;
            this.rbHourTemperature.CheckedChanged += new System.EventHandler(this.rbTemperature_CheckedChanged);
            // 
            // btnAdvancedSettingsButton
            // 
            resources.ApplyResources(this.btnAdvancedSettingsButton, "btnAdvancedSettingsButton");
            this.btnAdvancedSettingsButton.Name = "btnAdvancedSettingsButton";
            this.btnAdvancedSettingsButton.UseVisualStyleBackColor = true;
            this.btnAdvancedSettingsButton.Click += new System.EventHandler(this.AdvancedSettingsButton_Click);
            // 
            // cmbErrorCondition
            // 
            this.cmbErrorCondition.DataSource = this.errorConditionsBindingSource;
            this.cmbErrorCondition.DisplayMember = "Id";
            this.cmbErrorCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbErrorCondition, "cmbErrorCondition");
            this.cmbErrorCondition.FormattingEnabled = true;
            this.cmbErrorCondition.Name = "cmbErrorCondition";
            this.cmbErrorCondition.SelectedIndexChanged += new System.EventHandler(this.cmbErrorCondition_SelectedIndexChanged);
            // 
            // errorConditionsBindingSource
            // 
            this.errorConditionsBindingSource.DataMember = "ErrorConditions";
            this.errorConditionsBindingSource.DataSource = this.subGridsBindingSource;
            // 
            // rbCalculationBasic
            // 
            resources.ApplyResources(this.rbCalculationBasic, "rbCalculationBasic");
            this.rbCalculationBasic.Checked = true;
            this.rbCalculationBasic.Name = "rbCalculationBasic";
            this.rbCalculationBasic.TabStop = true;
            this.rbCalculationBasic.UseVisualStyleBackColor = true;
            this.rbCalculationBasic.CheckedChanged += new System.EventHandler(this.calculationType_CheckedChanged);
            // 
            // cbErrorConditions
            // 
            resources.ApplyResources(this.cbErrorConditions, "cbErrorConditions");
            this.cbErrorConditions.Name = "cbErrorConditions";
            this.cbErrorConditions.UseVisualStyleBackColor = true;
            this.cbErrorConditions.CheckedChanged += new System.EventHandler(this.cbErrorConditions_CheckedChanged);
            // 
            // lblGridName
            // 
            resources.ApplyResources(this.lblGridName, "lblGridName");
            this.lblGridName.Name = "lblGridName";
            // 
            // rbCalculationBounds
            // 
            resources.ApplyResources(this.rbCalculationBounds, "rbCalculationBounds");
            this.rbCalculationBounds.Name = "rbCalculationBounds";
            this.rbCalculationBounds.UseVisualStyleBackColor = true;
            this.rbCalculationBounds.CheckedChanged += new System.EventHandler(this.calculationType_CheckedChanged);
            // 
            // rbCalculationJump
            // 
            resources.ApplyResources(this.rbCalculationJump, "rbCalculationJump");
            this.rbCalculationJump.Name = "rbCalculationJump";
            this.rbCalculationJump.UseVisualStyleBackColor = true;
            this.rbCalculationJump.CheckedChanged += new System.EventHandler(this.calculationType_CheckedChanged);
            // 
            // cbSubgridCalculation
            // 
            this.cbSubgridCalculation.DataSource = this.subGridsBindingSource;
            this.cbSubgridCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubgridCalculation.FormattingEnabled = true;
            resources.ApplyResources(this.cbSubgridCalculation, "cbSubgridCalculation");
            this.cbSubgridCalculation.Name = "cbSubgridCalculation";
            // 
            // cbAlleDeelnetten
            // 
            this.cbAlleDeelnetten.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseAllSubgrids", true));
            resources.ApplyResources(this.cbAlleDeelnetten, "cbAlleDeelnetten");
            this.cbAlleDeelnetten.Name = "cbAlleDeelnetten";
            this.cbAlleDeelnetten.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnErase);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnCalc);
            this.panel1.Controls.Add(this.btnClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnErase
            // 
            resources.ApplyResources(this.btnErase, "btnErase");
            this.btnErase.Name = "btnErase";
            this.toolTip1.SetToolTip(this.btnErase, resources.GetString("btnErase.ToolTip"));
            this.btnErase.UseVisualStyleBackColor = true;
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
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
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // tpResults
            // 
            this.tpResults.Controls.Add(this.splitResults);
            resources.ApplyResources(this.tpResults, "tpResults");
            this.tpResults.Name = "tpResults";
            this.tpResults.UseVisualStyleBackColor = true;
            this.tpResults.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // tpReport
            // 
            this.tpReport.Controls.Add(this.rtbReport);
            this.tpReport.Controls.Add(this.label24);
            this.tpReport.Controls.Add(this.cbSubgridReport);
            resources.ApplyResources(this.tpReport, "tpReport");
            this.tpReport.Name = "tpReport";
            this.tpReport.UseVisualStyleBackColor = true;
            this.tpReport.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // rtbReport
            // 
            resources.ApplyResources(this.rtbReport, "rtbReport");
            this.rtbReport.Name = "rtbReport";
            this.rtbReport.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // cbSubgridReport
            // 
            this.cbSubgridReport.DataSource = this.subGridsBindingSource;
            this.cbSubgridReport.DisplayMember = "NomPresId";
            this.cbSubgridReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubgridReport.FormattingEnabled = true;
            resources.ApplyResources(this.cbSubgridReport, "cbSubgridReport");
            this.cbSubgridReport.Name = "cbSubgridReport";
            // 
            // tpTable
            // 
            this.tpTable.Controls.Add(this.dgvTable);
            this.tpTable.Controls.Add(this.panel3);
            resources.ApplyResources(this.tpTable, "tpTable");
            this.tpTable.Name = "tpTable";
            this.tpTable.UseVisualStyleBackColor = true;
            this.tpTable.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // dgvTable
            // 
            this.dgvTable.AllowDrop = true;
            this.dgvTable.AllowUserToAddRows = false;
            this.dgvTable.AllowUserToDeleteRows = false;
            this.dgvTable.AllowUserToOrderColumns = true;
            this.dgvTable.AllowUserToResizeRows = false;
            this.dgvTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dgvTable, "dgvTable");
            this.dgvTable.Name = "dgvTable";
            this.dgvTable.ReadOnly = true;
            this.dgvTable.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvTable_DragDrop);
            this.dgvTable.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvTable_DragEnter);
            this.dgvTable.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnAllSuppliers);
            this.panel3.Controls.Add(this.btnAllStations);
            this.panel3.Controls.Add(this.btnRemoveP);
            this.panel3.Controls.Add(this.btnRemoveQ);
            this.panel3.Controls.Add(this.btnClear);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel3.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // btnAllSuppliers
            // 
            resources.ApplyResources(this.btnAllSuppliers, "btnAllSuppliers");
            this.btnAllSuppliers.Name = "btnAllSuppliers";
            this.btnAllSuppliers.UseVisualStyleBackColor = true;
            this.btnAllSuppliers.Click += new System.EventHandler(this.btnAllSuppliers_Click);
            // 
            // btnAllStations
            // 
            resources.ApplyResources(this.btnAllStations, "btnAllStations");
            this.btnAllStations.Name = "btnAllStations";
            this.btnAllStations.UseVisualStyleBackColor = true;
            this.btnAllStations.Click += new System.EventHandler(this.btnAllStations_Click);
            // 
            // btnRemoveP
            // 
            resources.ApplyResources(this.btnRemoveP, "btnRemoveP");
            this.btnRemoveP.Name = "btnRemoveP";
            this.btnRemoveP.UseVisualStyleBackColor = true;
            this.btnRemoveP.Click += new System.EventHandler(this.btnRemoveP_Click);
            // 
            // btnRemoveQ
            // 
            resources.ApplyResources(this.btnRemoveQ, "btnRemoveQ");
            this.btnRemoveQ.Name = "btnRemoveQ";
            this.btnRemoveQ.UseVisualStyleBackColor = true;
            this.btnRemoveQ.Click += new System.EventHandler(this.btnRemoveQ_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tpParticle
            // 
            this.tpParticle.Controls.Add(intervalLabelingLabel);
            this.tpParticle.Controls.Add(this.intervalLabelingTextBox);
            this.tpParticle.Controls.Add(endLabelingLabel);
            this.tpParticle.Controls.Add(this.endLabelingDateTimePicker);
            this.tpParticle.Controls.Add(startLabelingLabel);
            this.tpParticle.Controls.Add(this.startLabelingDateTimePicker);
            this.tpParticle.Controls.Add(this.label25);
            this.tpParticle.Controls.Add(this.edtInjectionPoint);
            this.tpParticle.Controls.Add(concMinLabel);
            this.tpParticle.Controls.Add(this.concMinTextBox);
            this.tpParticle.Controls.Add(concMacLabel);
            this.tpParticle.Controls.Add(this.concMaxTextBox);
            this.tpParticle.Controls.Add(concentrationLabel);
            this.tpParticle.Controls.Add(this.concentrationTextBox);
            this.tpParticle.Controls.Add(mLabel);
            this.tpParticle.Controls.Add(this.edtAveraging);
            this.tpParticle.Controls.Add(intervalLabel);
            this.tpParticle.Controls.Add(this.intervalTextBox);
            this.tpParticle.Controls.Add(endLabel);
            this.tpParticle.Controls.Add(this.endDateTimePicker);
            this.tpParticle.Controls.Add(startLabel);
            this.tpParticle.Controls.Add(this.startDateTimePicker);
            this.tpParticle.Controls.Add(this.chConcentrations);
            this.tpParticle.Controls.Add(this.pnlPTbuttons);
            resources.ApplyResources(this.tpParticle, "tpParticle");
            this.tpParticle.Name = "tpParticle";
            this.tpParticle.UseVisualStyleBackColor = true;
            this.tpParticle.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // intervalLabelingTextBox
            // 
            this.intervalLabelingTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "IntervalLabeling", true));
            resources.ApplyResources(this.intervalLabelingTextBox, "intervalLabelingTextBox");
            this.intervalLabelingTextBox.Name = "intervalLabelingTextBox";
            this.intervalLabelingTextBox.Validated += new System.EventHandler(this.ClearConc);
            // 
            // greenPlus_SettingsPTBindingSource
            // 
            this.greenPlus_SettingsPTBindingSource.DataSource = typeof(DalvaNex.GreenPlus.SettingsPT);
            // 
            // endLabelingDateTimePicker
            // 
            resources.ApplyResources(this.endLabelingDateTimePicker, "endLabelingDateTimePicker");
            this.endLabelingDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.greenPlus_SettingsPTBindingSource, "EndLabeling", true));
            this.endLabelingDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endLabelingDateTimePicker.Name = "endLabelingDateTimePicker";
            // 
            // startLabelingDateTimePicker
            // 
            resources.ApplyResources(this.startLabelingDateTimePicker, "startLabelingDateTimePicker");
            this.startLabelingDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.greenPlus_SettingsPTBindingSource, "StartLabeling", true));
            this.startLabelingDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startLabelingDateTimePicker.Name = "startLabelingDateTimePicker";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // edtInjectionPoint
            // 
            this.edtInjectionPoint.AllowDrop = true;
            this.edtInjectionPoint.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "Injection", true));
            resources.ApplyResources(this.edtInjectionPoint, "edtInjectionPoint");
            this.edtInjectionPoint.Name = "edtInjectionPoint";
            this.edtInjectionPoint.ReadOnly = true;
            this.edtInjectionPoint.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtInjectionPoint_DragDrop);
            this.edtInjectionPoint.DragEnter += new System.Windows.Forms.DragEventHandler(this.edtInjectionPoint_DragEnter);
            // 
            // concMinTextBox
            // 
            this.concMinTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "ConcMin", true));
            resources.ApplyResources(this.concMinTextBox, "concMinTextBox");
            this.concMinTextBox.Name = "concMinTextBox";
            // 
            // concMaxTextBox
            // 
            this.concMaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "ConcMax", true));
            resources.ApplyResources(this.concMaxTextBox, "concMaxTextBox");
            this.concMaxTextBox.Name = "concMaxTextBox";
            // 
            // concentrationTextBox
            // 
            this.concentrationTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "Concentration", true));
            resources.ApplyResources(this.concentrationTextBox, "concentrationTextBox");
            this.concentrationTextBox.Name = "concentrationTextBox";
            // 
            // edtAveraging
            // 
            resources.ApplyResources(this.edtAveraging, "edtAveraging");
            this.edtAveraging.Name = "edtAveraging";
            // 
            // intervalTextBox
            // 
            this.intervalTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.greenPlus_SettingsPTBindingSource, "Interval", true));
            resources.ApplyResources(this.intervalTextBox, "intervalTextBox");
            this.intervalTextBox.Name = "intervalTextBox";
            // 
            // endDateTimePicker
            // 
            resources.ApplyResources(this.endDateTimePicker, "endDateTimePicker");
            this.endDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.greenPlus_SettingsPTBindingSource, "End", true));
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimePicker.Name = "endDateTimePicker";
            // 
            // startDateTimePicker
            // 
            resources.ApplyResources(this.startDateTimePicker, "startDateTimePicker");
            this.startDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.greenPlus_SettingsPTBindingSource, "Start", true));
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimePicker.Name = "startDateTimePicker";
            // 
            // chConcentrations
            // 
            this.chConcentrations.AllowDrop = true;
            chartArea2.AxisX.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea2.AxisX.Maximum = 1D;
            chartArea2.AxisX.Minimum = 0D;
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea2.AxisY.Maximum = 1D;
            chartArea2.AxisY.Minimum = 0D;
            chartArea2.Name = "ChartArea1";
            this.chConcentrations.ChartAreas.Add(chartArea2);
            resources.ApplyResources(this.chConcentrations, "chConcentrations");
            legend2.Name = "Legend1";
            this.chConcentrations.Legends.Add(legend2);
            this.chConcentrations.Name = "chConcentrations";
            series11.BorderWidth = 2;
            series11.ChartArea = "ChartArea1";
            series11.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series11.Legend = "Legend1";
            series11.Name = "Series1";
            series12.BorderWidth = 2;
            series12.ChartArea = "ChartArea1";
            series12.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series12.Legend = "Legend1";
            series12.Name = "Series2";
            series13.BorderWidth = 2;
            series13.ChartArea = "ChartArea1";
            series13.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series13.Legend = "Legend1";
            series13.Name = "Series3";
            series14.BorderWidth = 2;
            series14.ChartArea = "ChartArea1";
            series14.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series14.Legend = "Legend1";
            series14.Name = "Series4";
            series15.BorderWidth = 2;
            series15.ChartArea = "ChartArea1";
            series15.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series15.Legend = "Legend1";
            series15.Name = "Series5";
            this.chConcentrations.Series.Add(series11);
            this.chConcentrations.Series.Add(series12);
            this.chConcentrations.Series.Add(series13);
            this.chConcentrations.Series.Add(series14);
            this.chConcentrations.Series.Add(series15);
            this.chConcentrations.DragDrop += new System.Windows.Forms.DragEventHandler(this.chConcentrations_DragDrop);
            this.chConcentrations.DragEnter += new System.Windows.Forms.DragEventHandler(this.chConcentrations_DragEnter);
            this.chConcentrations.DoubleClick += new System.EventHandler(this.chConcentrations_DoubleClick);
            this.chConcentrations.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // pnlPTbuttons
            // 
            this.pnlPTbuttons.Controls.Add(this.btnProduceGIF);
            this.pnlPTbuttons.Controls.Add(this.btnContinuePT);
            this.pnlPTbuttons.Controls.Add(frameSpeed0Label);
            this.pnlPTbuttons.Controls.Add(this.frameSpeed0TextBox);
            this.pnlPTbuttons.Controls.Add(this.btnFaster);
            this.pnlPTbuttons.Controls.Add(this.btnReset);
            this.pnlPTbuttons.Controls.Add(this.btnSlower);
            this.pnlPTbuttons.Controls.Add(this.btnStopPT);
            this.pnlPTbuttons.Controls.Add(this.btnStartPT);
            resources.ApplyResources(this.pnlPTbuttons, "pnlPTbuttons");
            this.pnlPTbuttons.Name = "pnlPTbuttons";
            this.pnlPTbuttons.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // btnProduceGIF
            // 
            resources.ApplyResources(this.btnProduceGIF, "btnProduceGIF");
            this.btnProduceGIF.Name = "btnProduceGIF";
            this.toolTip1.SetToolTip(this.btnProduceGIF, resources.GetString("btnProduceGIF.ToolTip"));
            this.btnProduceGIF.UseVisualStyleBackColor = true;
            this.btnProduceGIF.Click += new System.EventHandler(this.btnProduceGIF_Click);
            // 
            // btnContinuePT
            // 
            resources.ApplyResources(this.btnContinuePT, "btnContinuePT");
            this.btnContinuePT.Name = "btnContinuePT";
            this.btnContinuePT.UseVisualStyleBackColor = true;
            this.btnContinuePT.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // frameSpeed0TextBox
            // 
            resources.ApplyResources(this.frameSpeed0TextBox, "frameSpeed0TextBox");
            this.frameSpeed0TextBox.Name = "frameSpeed0TextBox";
            // 
            // btnFaster
            // 
            resources.ApplyResources(this.btnFaster, "btnFaster");
            this.btnFaster.Name = "btnFaster";
            this.btnFaster.UseVisualStyleBackColor = true;
            this.btnFaster.Click += new System.EventHandler(this.btnFaster_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSlower
            // 
            resources.ApplyResources(this.btnSlower, "btnSlower");
            this.btnSlower.Name = "btnSlower";
            this.btnSlower.UseVisualStyleBackColor = true;
            this.btnSlower.Click += new System.EventHandler(this.btnSlower_Click);
            // 
            // btnStopPT
            // 
            resources.ApplyResources(this.btnStopPT, "btnStopPT");
            this.btnStopPT.Name = "btnStopPT";
            this.btnStopPT.UseVisualStyleBackColor = true;
            this.btnStopPT.Click += new System.EventHandler(this.btnStopPT_Click);
            // 
            // btnStartPT
            // 
            resources.ApplyResources(this.btnStartPT, "btnStartPT");
            this.btnStartPT.Name = "btnStartPT";
            this.btnStartPT.UseVisualStyleBackColor = true;
            this.btnStartPT.Click += new System.EventHandler(this.btnStartPT_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // saveGIFDialog
            // 
            this.saveGIFDialog.DefaultExt = "gif";
            resources.ApplyResources(this.saveGIFDialog, "saveGIFDialog");
            // 
            // tmrDisplayLoop
            // 
            this.tmrDisplayLoop.Tick += new System.EventHandler(this.tmrDisplayLoop_Tick);
            // 
            // frmGreenPlus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGreenPlus";
            this.TopMost = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGreenPlus_FormClosing);
            this.Load += new System.EventHandler(this.frmGreenPlus_Load);
            this.MouseEnter += new System.EventHandler(this.SetFormFocus);
            this.splitTemperature.Panel1.ResumeLayout(false);
            this.splitTemperature.Panel1.PerformLayout();
            this.splitTemperature.Panel2.ResumeLayout(false);
            this.splitTemperature.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitTemperature)).EndInit();
            this.splitTemperature.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlusSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yearTemperaturesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.splitResults.Panel1.ResumeLayout(false);
            this.splitResults.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitResults)).EndInit();
            this.splitResults.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).EndInit();
            this.splitChart.Panel1.ResumeLayout(false);
            this.splitChart.Panel1.PerformLayout();
            this.splitChart.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitChart)).EndInit();
            this.splitChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chResults)).EndInit();
            this.gbGraph.ResumeLayout(false);
            this.gbGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlusResultsBindingSource)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpCalc.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.gbPeriode.ResumeLayout(false);
            this.gbPeriode.PerformLayout();
            this.gbInterval.ResumeLayout(false);
            this.gbInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStartHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStart)).EndInit();
            this.gbTemperatureBounds.ResumeLayout(false);
            this.gbTemperatureBounds.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udInterval)).EndInit();
            this.gbFlowJump.ResumeLayout(false);
            this.gbFlowJump.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumersBindingSource)).EndInit();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorConditionsBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tpResults.ResumeLayout(false);
            this.tpReport.ResumeLayout(false);
            this.tpReport.PerformLayout();
            this.tpTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).EndInit();
            this.panel3.ResumeLayout(false);
            this.tpParticle.ResumeLayout(false);
            this.tpParticle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.greenPlus_SettingsPTBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chConcentrations)).EndInit();
            this.pnlPTbuttons.ResumeLayout(false);
            this.pnlPTbuttons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpCalc;
        private System.Windows.Forms.GroupBox gbGeneral;
        private System.Windows.Forms.Label lblGridName;
        private System.Windows.Forms.ComboBox cbSubgridCalculation;
        private System.Windows.Forms.CheckBox cbAlleDeelnetten;
        private System.Windows.Forms.RadioButton rbCalculationBounds;
        private System.Windows.Forms.RadioButton rbCalculationJump;
        private System.Windows.Forms.RadioButton rbCalculationBasic;
        private System.Windows.Forms.GroupBox gbFlowJump;
        private System.Windows.Forms.Label lblFlowAfter;
        private System.Windows.Forms.TextBox edtQafter;
        private System.Windows.Forms.Label lblFlowBefore;
        private System.Windows.Forms.TextBox edtQbefore;
        private System.Windows.Forms.ComboBox cmbSupplier;
        private System.Windows.Forms.Label lblSupplier;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TabPage tpResults;
        private System.Windows.Forms.DataVisualization.Charting.Chart chResults;
        private System.Windows.Forms.BindingSource greenPlusResultsBindingSource;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.BindingSource gridBindingSource;
        private System.Windows.Forms.BindingSource greenPlusSettingsBindingSource;
        private System.Windows.Forms.BindingSource capacityOptionsBindingSource;
        private System.Windows.Forms.BindingSource errorConditionsBindingSource;
        private System.Windows.Forms.BindingSource profileConsumersBindingSource;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private System.Windows.Forms.BindingSource hoursBindingSource;
        private System.Windows.Forms.Button btnErase;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabPage tpReport;
        private System.Windows.Forms.RichTextBox rtbReport;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cbSubgridReport;
        private System.Windows.Forms.SplitContainer splitResults;
        private System.Windows.Forms.TabPage tpTable;
        private System.Windows.Forms.DataGridView dgvTable;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnAllSuppliers;
        private System.Windows.Forms.Button btnAllStations;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnRemoveP;
        private System.Windows.Forms.Button btnRemoveQ;
        public System.Windows.Forms.BindingSource yearTemperaturesBindingSource;
        private System.Windows.Forms.Button btnAdvancedSettingsButton;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox gbGraph;
        private System.Windows.Forms.Button btnClearGraph;
        private System.Windows.Forms.CheckBox cbB;
        private System.Windows.Forms.CheckBox cbPressure;
        private System.Windows.Forms.CheckBox cbFlow;
        private System.Windows.Forms.CheckBox cbPower;
        private System.Windows.Forms.CheckBox cbA;
        private System.Windows.Forms.RadioButton rbComponent;
        private System.Windows.Forms.RadioButton rbQbuffer;
        private System.Windows.Forms.CheckBox cbByDuration;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lTimestamp;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cbSubgridResults;
        private System.Windows.Forms.VScrollBar vsbResults;
        private System.Windows.Forms.DataGridView dgvHours;
        private System.Windows.Forms.GroupBox gbTemperatureBounds;
        private System.Windows.Forms.TextBox edtMaxTemperature;
        private System.Windows.Forms.Label lblMaxTemperature;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.TextBox edtMinTemperature;
        private System.Windows.Forms.Label lblMinTemperature;
        private System.Windows.Forms.NumericUpDown udInterval;
        private System.Windows.Forms.GroupBox gbPeriode;
        private System.Windows.Forms.ComboBox cmbErrorCondition;
        private System.Windows.Forms.CheckBox cbErrorConditions;
        private System.Windows.Forms.GroupBox gbInterval;
        private System.Windows.Forms.RadioButton rbSelection;
        private System.Windows.Forms.RadioButton rbFullProfile;
        private System.Windows.Forms.RadioButton rbSingleHour;
        private System.Windows.Forms.NumericUpDown udEnd;
        private System.Windows.Forms.Label lblLastDay;
        private System.Windows.Forms.NumericUpDown udStartHour;
        private System.Windows.Forms.Label lblStartHour;
        private System.Windows.Forms.NumericUpDown udStart;
        private System.Windows.Forms.Label lblFirstDay;
        private System.Windows.Forms.SplitContainer splitTemperature;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.TextBox temperatuurTextBox;
        private System.Windows.Forms.ComboBox cbYearTemperatures;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton rbFixedTemperature;
        private System.Windows.Forms.RadioButton rbDayTemperature;
        private System.Windows.Forms.RadioButton rbHourTemperature;
        private System.Windows.Forms.SplitContainer splitChart;
        private System.Windows.Forms.CheckBox cbZoom;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblChartHelp;
        private System.Windows.Forms.TabPage tpParticle;
        private System.Windows.Forms.TextBox intervalLabelingTextBox;
        private System.Windows.Forms.DateTimePicker endLabelingDateTimePicker;
        private System.Windows.Forms.DateTimePicker startLabelingDateTimePicker;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox edtInjectionPoint;
        private System.Windows.Forms.TextBox concMinTextBox;
        private System.Windows.Forms.TextBox concMaxTextBox;
        private System.Windows.Forms.TextBox concentrationTextBox;
        private System.Windows.Forms.TextBox edtAveraging;
        private System.Windows.Forms.TextBox intervalTextBox;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.DataVisualization.Charting.Chart chConcentrations;
        private System.Windows.Forms.Panel pnlPTbuttons;
        private System.Windows.Forms.Button btnProduceGIF;
        private System.Windows.Forms.Button btnContinuePT;
        private System.Windows.Forms.TextBox frameSpeed0TextBox;
        private System.Windows.Forms.Button btnFaster;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnSlower;
        private System.Windows.Forms.Button btnStopPT;
        private System.Windows.Forms.Button btnStartPT;
        private System.Windows.Forms.BindingSource greenPlus_SettingsPTBindingSource;
        private System.Windows.Forms.SaveFileDialog saveGIFDialog;
        private System.Windows.Forms.Timer tmrDisplayLoop;
        private System.Windows.Forms.ToolStripStatusLabel tsslParticles;
    }
}
