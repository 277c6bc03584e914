namespace DalvaNex
{
    partial class frmGenerateProfile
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label useSumConstraintLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGenerateProfile));
            System.Windows.Forms.Label maxTminLabel;
            System.Windows.Forms.Label maxSfbaseLabel;
            System.Windows.Forms.Label maxTmaxLabel;
            System.Windows.Forms.Label maxSfmaxLabel;
            System.Windows.Forms.Label minTminLabel;
            System.Windows.Forms.Label minTmaxLabel;
            System.Windows.Forms.Label minSfmaxLabel;
            System.Windows.Forms.Label minSfbaseLabel;
            System.Windows.Forms.Label idLabel;
            System.Windows.Forms.Label peakLabel;
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpCalculate = new System.Windows.Forms.TabPage();
            this.nudHour = new System.Windows.Forms.NumericUpDown();
            this.chGenprof = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.bnvDayDefC = new System.Windows.Forms.BindingNavigator(this.components);
            this.dayDefinitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.debietProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.generateProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.cbSkipZeros = new System.Windows.Forms.CheckBox();
            this.cbUseSumConstraint = new System.Windows.Forms.CheckBox();
            this.maxTminTextBox = new System.Windows.Forms.TextBox();
            this.peakTextBox = new System.Windows.Forms.TextBox();
            this.maxSfbaseTextBox = new System.Windows.Forms.TextBox();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.maxTmaxTextBox = new System.Windows.Forms.TextBox();
            this.minSfbaseTextBox = new System.Windows.Forms.TextBox();
            this.maxSfmaxTextBox = new System.Windows.Forms.TextBox();
            this.minSfmaxTextBox = new System.Windows.Forms.TextBox();
            this.minTminTextBox = new System.Windows.Forms.TextBox();
            this.minTmaxTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.dgvDQT = new System.Windows.Forms.DataGridView();
            this.dDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.generateProfile_DemandValueBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tpResult = new System.Windows.Forms.TabPage();
            this.bnvDayDefR = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.edtDayDef = new System.Windows.Forms.TextBox();
            this.dgvHours = new System.Windows.Forms.DataGridView();
            this.hrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tminAsCelsiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sfmaxDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmaxAsCelsiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sfbaseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hoursBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tpDays = new System.Windows.Forms.TabPage();
            this.dgvDayDef = new System.Windows.Forms.DataGridView();
            this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDeleteDay = new System.Windows.Forms.Button();
            this.dgvProfileDayOfWeek = new System.Windows.Forms.DataGridView();
            this.wDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dayOfWeekProfileDayBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvSpecialDays = new System.Windows.Forms.DataGridView();
            this.dDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcbcSpecialDaysDayType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.specialDaysBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn7 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn8 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn9 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn10 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn11 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn12 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn13 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn14 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn15 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn16 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn17 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn18 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn19 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn20 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn21 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn22 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn23 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn24 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn25 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn26 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn27 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn28 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn29 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn30 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn31 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn32 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn33 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn34 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn35 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn36 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn37 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn38 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn39 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn40 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn41 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn42 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn43 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            useSumConstraintLabel = new System.Windows.Forms.Label();
            maxTminLabel = new System.Windows.Forms.Label();
            maxSfbaseLabel = new System.Windows.Forms.Label();
            maxTmaxLabel = new System.Windows.Forms.Label();
            maxSfmaxLabel = new System.Windows.Forms.Label();
            minTminLabel = new System.Windows.Forms.Label();
            minTmaxLabel = new System.Windows.Forms.Label();
            minSfmaxLabel = new System.Windows.Forms.Label();
            minSfbaseLabel = new System.Windows.Forms.Label();
            idLabel = new System.Windows.Forms.Label();
            peakLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tpCalculate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chGenprof)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnvDayDefC)).BeginInit();
            this.bnvDayDefC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.debietProfileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generateProfileBindingSource)).BeginInit();
            this.gbSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDQT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generateProfile_DemandValueBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).BeginInit();
            this.tpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnvDayDefR)).BeginInit();
            this.bnvDayDefR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).BeginInit();
            this.tpDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDayDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProfileDayOfWeek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayOfWeekProfileDayBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpecialDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.specialDaysBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // useSumConstraintLabel
            // 
            resources.ApplyResources(useSumConstraintLabel, "useSumConstraintLabel");
            useSumConstraintLabel.Name = "useSumConstraintLabel";
            this.toolTip1.SetToolTip(useSumConstraintLabel, resources.GetString("useSumConstraintLabel.ToolTip"));
            // 
            // maxTminLabel
            // 
            resources.ApplyResources(maxTminLabel, "maxTminLabel");
            maxTminLabel.Name = "maxTminLabel";
            this.toolTip1.SetToolTip(maxTminLabel, resources.GetString("maxTminLabel.ToolTip"));
            // 
            // maxSfbaseLabel
            // 
            resources.ApplyResources(maxSfbaseLabel, "maxSfbaseLabel");
            maxSfbaseLabel.Name = "maxSfbaseLabel";
            this.toolTip1.SetToolTip(maxSfbaseLabel, resources.GetString("maxSfbaseLabel.ToolTip"));
            // 
            // maxTmaxLabel
            // 
            resources.ApplyResources(maxTmaxLabel, "maxTmaxLabel");
            maxTmaxLabel.Name = "maxTmaxLabel";
            this.toolTip1.SetToolTip(maxTmaxLabel, resources.GetString("maxTmaxLabel.ToolTip"));
            // 
            // maxSfmaxLabel
            // 
            resources.ApplyResources(maxSfmaxLabel, "maxSfmaxLabel");
            maxSfmaxLabel.Name = "maxSfmaxLabel";
            this.toolTip1.SetToolTip(maxSfmaxLabel, resources.GetString("maxSfmaxLabel.ToolTip"));
            // 
            // minTminLabel
            // 
            resources.ApplyResources(minTminLabel, "minTminLabel");
            minTminLabel.Name = "minTminLabel";
            this.toolTip1.SetToolTip(minTminLabel, resources.GetString("minTminLabel.ToolTip"));
            // 
            // minTmaxLabel
            // 
            resources.ApplyResources(minTmaxLabel, "minTmaxLabel");
            minTmaxLabel.Name = "minTmaxLabel";
            this.toolTip1.SetToolTip(minTmaxLabel, resources.GetString("minTmaxLabel.ToolTip"));
            // 
            // minSfmaxLabel
            // 
            resources.ApplyResources(minSfmaxLabel, "minSfmaxLabel");
            minSfmaxLabel.Name = "minSfmaxLabel";
            this.toolTip1.SetToolTip(minSfmaxLabel, resources.GetString("minSfmaxLabel.ToolTip"));
            // 
            // minSfbaseLabel
            // 
            resources.ApplyResources(minSfbaseLabel, "minSfbaseLabel");
            minSfbaseLabel.Name = "minSfbaseLabel";
            this.toolTip1.SetToolTip(minSfbaseLabel, resources.GetString("minSfbaseLabel.ToolTip"));
            // 
            // idLabel
            // 
            resources.ApplyResources(idLabel, "idLabel");
            idLabel.Name = "idLabel";
            this.toolTip1.SetToolTip(idLabel, resources.GetString("idLabel.ToolTip"));
            // 
            // peakLabel
            // 
            resources.ApplyResources(peakLabel, "peakLabel");
            peakLabel.Name = "peakLabel";
            this.toolTip1.SetToolTip(peakLabel, resources.GetString("peakLabel.ToolTip"));
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tpCalculate);
            this.tabControl1.Controls.Add(this.tpResult);
            this.tabControl1.Controls.Add(this.tpDays);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
            this.tabControl1.Deselected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Deselected);
            // 
            // tpCalculate
            // 
            resources.ApplyResources(this.tpCalculate, "tpCalculate");
            this.tpCalculate.Controls.Add(this.nudHour);
            this.tpCalculate.Controls.Add(this.chGenprof);
            this.tpCalculate.Controls.Add(this.bnvDayDefC);
            this.tpCalculate.Controls.Add(this.gbSettings);
            this.tpCalculate.Controls.Add(this.panel1);
            this.tpCalculate.Controls.Add(this.dgvDQT);
            this.tpCalculate.Name = "tpCalculate";
            this.toolTip1.SetToolTip(this.tpCalculate, resources.GetString("tpCalculate.ToolTip"));
            this.tpCalculate.UseVisualStyleBackColor = true;
            // 
            // nudHour
            // 
            resources.ApplyResources(this.nudHour, "nudHour");
            this.nudHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudHour.Name = "nudHour";
            this.toolTip1.SetToolTip(this.nudHour, resources.GetString("nudHour.ToolTip"));
            this.nudHour.ValueChanged += new System.EventHandler(this.nudHour_ValueChanged);
            // 
            // chGenprof
            // 
            resources.ApplyResources(this.chGenprof, "chGenprof");
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            this.chGenprof.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chGenprof.Legends.Add(legend1);
            this.chGenprof.Name = "chGenprof";
            series1.BorderWidth = 3;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Color = System.Drawing.Color.Blue;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.BorderWidth = 3;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Color = System.Drawing.Color.Red;
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Color = System.Drawing.Color.Blue;
            series3.Legend = "Legend1";
            series3.Name = "Series3";
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Color = System.Drawing.Color.Red;
            series4.Legend = "Legend1";
            series4.Name = "Series4";
            this.chGenprof.Series.Add(series1);
            this.chGenprof.Series.Add(series2);
            this.chGenprof.Series.Add(series3);
            this.chGenprof.Series.Add(series4);
            title1.Name = "Title1";
            title1.Text = "xxx";
            this.chGenprof.Titles.Add(title1);
            this.toolTip1.SetToolTip(this.chGenprof, resources.GetString("chGenprof.ToolTip"));
            this.chGenprof.DoubleClick += new System.EventHandler(this.chGenprof_DoubleClick);
            // 
            // bnvDayDefC
            // 
            resources.ApplyResources(this.bnvDayDefC, "bnvDayDefC");
            this.bnvDayDefC.AddNewItem = null;
            this.bnvDayDefC.BindingSource = this.dayDefinitionsBindingSource;
            this.bnvDayDefC.CountItem = null;
            this.bnvDayDefC.DeleteItem = null;
            this.bnvDayDefC.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bnvDayDefC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripButton3});
            this.bnvDayDefC.MoveFirstItem = null;
            this.bnvDayDefC.MoveLastItem = null;
            this.bnvDayDefC.MoveNextItem = this.toolStripButton3;
            this.bnvDayDefC.MovePreviousItem = this.toolStripButton2;
            this.bnvDayDefC.Name = "bnvDayDefC";
            this.bnvDayDefC.PositionItem = null;
            this.toolTip1.SetToolTip(this.bnvDayDefC, resources.GetString("bnvDayDefC.ToolTip"));
            // 
            // dayDefinitionsBindingSource
            // 
            this.dayDefinitionsBindingSource.DataMember = "DayDefinitions";
            this.dayDefinitionsBindingSource.DataSource = this.debietProfileBindingSource;
            this.dayDefinitionsBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.dayDefinitionsBindingSource_AddingNew);
            this.dayDefinitionsBindingSource.PositionChanged += new System.EventHandler(this.dayDefinitionsBindingSource_PositionChanged);
            // 
            // debietProfileBindingSource
            // 
            this.debietProfileBindingSource.DataMember = "DebietProfile";
            this.debietProfileBindingSource.DataSource = this.generateProfileBindingSource;
            // 
            // generateProfileBindingSource
            // 
            this.generateProfileBindingSource.DataSource = typeof(GenerateProfile);
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripButton3
            // 
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // gbSettings
            // 
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Controls.Add(this.cbSkipZeros);
            this.gbSettings.Controls.Add(idLabel);
            this.gbSettings.Controls.Add(this.cbUseSumConstraint);
            this.gbSettings.Controls.Add(useSumConstraintLabel);
            this.gbSettings.Controls.Add(this.maxTminTextBox);
            this.gbSettings.Controls.Add(peakLabel);
            this.gbSettings.Controls.Add(maxTminLabel);
            this.gbSettings.Controls.Add(this.peakTextBox);
            this.gbSettings.Controls.Add(this.maxSfbaseTextBox);
            this.gbSettings.Controls.Add(maxSfbaseLabel);
            this.gbSettings.Controls.Add(this.idTextBox);
            this.gbSettings.Controls.Add(this.maxTmaxTextBox);
            this.gbSettings.Controls.Add(minSfbaseLabel);
            this.gbSettings.Controls.Add(maxTmaxLabel);
            this.gbSettings.Controls.Add(this.minSfbaseTextBox);
            this.gbSettings.Controls.Add(this.maxSfmaxTextBox);
            this.gbSettings.Controls.Add(minSfmaxLabel);
            this.gbSettings.Controls.Add(maxSfmaxLabel);
            this.gbSettings.Controls.Add(this.minSfmaxTextBox);
            this.gbSettings.Controls.Add(this.minTminTextBox);
            this.gbSettings.Controls.Add(minTmaxLabel);
            this.gbSettings.Controls.Add(minTminLabel);
            this.gbSettings.Controls.Add(this.minTmaxTextBox);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.TabStop = false;
            this.toolTip1.SetToolTip(this.gbSettings, resources.GetString("gbSettings.ToolTip"));
            // 
            // cbSkipZeros
            // 
            resources.ApplyResources(this.cbSkipZeros, "cbSkipZeros");
            this.cbSkipZeros.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.generateProfileBindingSource, "SkipZeros", true));
            this.cbSkipZeros.Name = "cbSkipZeros";
            this.toolTip1.SetToolTip(this.cbSkipZeros, resources.GetString("cbSkipZeros.ToolTip"));
            this.cbSkipZeros.UseVisualStyleBackColor = true;
            // 
            // cbUseSumConstraint
            // 
            resources.ApplyResources(this.cbUseSumConstraint, "cbUseSumConstraint");
            this.cbUseSumConstraint.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.generateProfileBindingSource, "UseSumConstraint", true));
            this.cbUseSumConstraint.Name = "cbUseSumConstraint";
            this.toolTip1.SetToolTip(this.cbUseSumConstraint, resources.GetString("cbUseSumConstraint.ToolTip"));
            this.cbUseSumConstraint.UseVisualStyleBackColor = true;
            // 
            // maxTminTextBox
            // 
            resources.ApplyResources(this.maxTminTextBox, "maxTminTextBox");
            this.maxTminTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MaxTmin", true));
            this.maxTminTextBox.Name = "maxTminTextBox";
            this.toolTip1.SetToolTip(this.maxTminTextBox, resources.GetString("maxTminTextBox.ToolTip"));
            // 
            // peakTextBox
            // 
            resources.ApplyResources(this.peakTextBox, "peakTextBox");
            this.peakTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "Peak", true));
            this.peakTextBox.Name = "peakTextBox";
            this.toolTip1.SetToolTip(this.peakTextBox, resources.GetString("peakTextBox.ToolTip"));
            // 
            // maxSfbaseTextBox
            // 
            resources.ApplyResources(this.maxSfbaseTextBox, "maxSfbaseTextBox");
            this.maxSfbaseTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MaxSfbase", true));
            this.maxSfbaseTextBox.Name = "maxSfbaseTextBox";
            this.toolTip1.SetToolTip(this.maxSfbaseTextBox, resources.GetString("maxSfbaseTextBox.ToolTip"));
            // 
            // idTextBox
            // 
            resources.ApplyResources(this.idTextBox, "idTextBox");
            this.idTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.debietProfileBindingSource, "name", true));
            this.idTextBox.Name = "idTextBox";
            this.toolTip1.SetToolTip(this.idTextBox, resources.GetString("idTextBox.ToolTip"));
            // 
            // maxTmaxTextBox
            // 
            resources.ApplyResources(this.maxTmaxTextBox, "maxTmaxTextBox");
            this.maxTmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MaxTmax", true));
            this.maxTmaxTextBox.Name = "maxTmaxTextBox";
            this.toolTip1.SetToolTip(this.maxTmaxTextBox, resources.GetString("maxTmaxTextBox.ToolTip"));
            // 
            // minSfbaseTextBox
            // 
            resources.ApplyResources(this.minSfbaseTextBox, "minSfbaseTextBox");
            this.minSfbaseTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MinSfbase", true));
            this.minSfbaseTextBox.Name = "minSfbaseTextBox";
            this.toolTip1.SetToolTip(this.minSfbaseTextBox, resources.GetString("minSfbaseTextBox.ToolTip"));
            // 
            // maxSfmaxTextBox
            // 
            resources.ApplyResources(this.maxSfmaxTextBox, "maxSfmaxTextBox");
            this.maxSfmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MaxSfmax", true));
            this.maxSfmaxTextBox.Name = "maxSfmaxTextBox";
            this.toolTip1.SetToolTip(this.maxSfmaxTextBox, resources.GetString("maxSfmaxTextBox.ToolTip"));
            // 
            // minSfmaxTextBox
            // 
            resources.ApplyResources(this.minSfmaxTextBox, "minSfmaxTextBox");
            this.minSfmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MinSfmax", true));
            this.minSfmaxTextBox.Name = "minSfmaxTextBox";
            this.toolTip1.SetToolTip(this.minSfmaxTextBox, resources.GetString("minSfmaxTextBox.ToolTip"));
            // 
            // minTminTextBox
            // 
            resources.ApplyResources(this.minTminTextBox, "minTminTextBox");
            this.minTminTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MinTmin", true));
            this.minTminTextBox.Name = "minTminTextBox";
            this.toolTip1.SetToolTip(this.minTminTextBox, resources.GetString("minTminTextBox.ToolTip"));
            // 
            // minTmaxTextBox
            // 
            resources.ApplyResources(this.minTmaxTextBox, "minTmaxTextBox");
            this.minTmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.generateProfileBindingSource, "MinTmax", true));
            this.minTmaxTextBox.Name = "minTmaxTextBox";
            this.toolTip1.SetToolTip(this.minTmaxTextBox, resources.GetString("minTmaxTextBox.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnCopy);
            this.panel1.Controls.Add(this.btnCalculate);
            this.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.toolTip1.SetToolTip(this.btnReset, resources.GetString("btnReset.ToolTip"));
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.toolTip1.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnCalculate
            // 
            resources.ApplyResources(this.btnCalculate, "btnCalculate");
            this.btnCalculate.Name = "btnCalculate";
            this.toolTip1.SetToolTip(this.btnCalculate, resources.GetString("btnCalculate.ToolTip"));
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // dgvDQT
            // 
            resources.ApplyResources(this.dgvDQT, "dgvDQT");
            this.dgvDQT.AutoGenerateColumns = false;
            this.dgvDQT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDQT.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dDataGridViewTextBoxColumn,
            this.qDataGridViewTextBoxColumn,
            this.tDataGridViewTextBoxColumn});
            this.dgvDQT.DataSource = this.generateProfile_DemandValueBindingSource;
            this.dgvDQT.Name = "dgvDQT";
            this.toolTip1.SetToolTip(this.dgvDQT, resources.GetString("dgvDQT.ToolTip"));
            this.dgvDQT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvDQT_KeyPress);
            // 
            // dDataGridViewTextBoxColumn
            // 
            this.dDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dDataGridViewTextBoxColumn.DataPropertyName = "D";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.dDataGridViewTextBoxColumn.FillWeight = 200F;
            resources.ApplyResources(this.dDataGridViewTextBoxColumn, "dDataGridViewTextBoxColumn");
            this.dDataGridViewTextBoxColumn.Name = "dDataGridViewTextBoxColumn";
            // 
            // qDataGridViewTextBoxColumn
            // 
            this.qDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.qDataGridViewTextBoxColumn.DataPropertyName = "Q";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N1";
            dataGridViewCellStyle2.NullValue = null;
            this.qDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.qDataGridViewTextBoxColumn.FillWeight = 130F;
            resources.ApplyResources(this.qDataGridViewTextBoxColumn, "qDataGridViewTextBoxColumn");
            this.qDataGridViewTextBoxColumn.Name = "qDataGridViewTextBoxColumn";
            // 
            // tDataGridViewTextBoxColumn
            // 
            this.tDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tDataGridViewTextBoxColumn.DataPropertyName = "T";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N1";
            dataGridViewCellStyle3.NullValue = null;
            this.tDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.tDataGridViewTextBoxColumn.FillWeight = 70F;
            resources.ApplyResources(this.tDataGridViewTextBoxColumn, "tDataGridViewTextBoxColumn");
            this.tDataGridViewTextBoxColumn.Name = "tDataGridViewTextBoxColumn";
            // 
            // generateProfile_DemandValueBindingSource
            // 
            this.generateProfile_DemandValueBindingSource.DataSource = this.dataBindingSource;
            // 
            // dataBindingSource
            // 
            this.dataBindingSource.DataMember = "Data";
            this.dataBindingSource.DataSource = this.generateProfileBindingSource;
            // 
            // tpResult
            // 
            resources.ApplyResources(this.tpResult, "tpResult");
            this.tpResult.Controls.Add(this.bnvDayDefR);
            this.tpResult.Controls.Add(this.edtDayDef);
            this.tpResult.Controls.Add(this.dgvHours);
            this.tpResult.Name = "tpResult";
            this.toolTip1.SetToolTip(this.tpResult, resources.GetString("tpResult.ToolTip"));
            this.tpResult.UseVisualStyleBackColor = true;
            // 
            // bnvDayDefR
            // 
            resources.ApplyResources(this.bnvDayDefR, "bnvDayDefR");
            this.bnvDayDefR.AddNewItem = null;
            this.bnvDayDefR.BindingSource = this.dayDefinitionsBindingSource;
            this.bnvDayDefR.CountItem = null;
            this.bnvDayDefR.DeleteItem = null;
            this.bnvDayDefR.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bnvDayDefR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorMoveNextItem});
            this.bnvDayDefR.MoveFirstItem = null;
            this.bnvDayDefR.MoveLastItem = null;
            this.bnvDayDefR.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bnvDayDefR.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bnvDayDefR.Name = "bnvDayDefR";
            this.bnvDayDefR.PositionItem = null;
            this.toolTip1.SetToolTip(this.bnvDayDefR, resources.GetString("bnvDayDefR.ToolTip"));
            // 
            // bindingNavigatorMovePreviousItem
            // 
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            // 
            // bindingNavigatorMoveNextItem
            // 
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            // 
            // edtDayDef
            // 
            resources.ApplyResources(this.edtDayDef, "edtDayDef");
            this.edtDayDef.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtDayDef.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dayDefinitionsBindingSource, "Id", true));
            this.edtDayDef.Name = "edtDayDef";
            this.edtDayDef.ReadOnly = true;
            this.toolTip1.SetToolTip(this.edtDayDef, resources.GetString("edtDayDef.ToolTip"));
            // 
            // dgvHours
            // 
            resources.ApplyResources(this.dgvHours, "dgvHours");
            this.dgvHours.AutoGenerateColumns = false;
            this.dgvHours.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHours.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hrDataGridViewTextBoxColumn,
            this.tminAsCelsiusDataGridViewTextBoxColumn,
            this.sfmaxDataGridViewTextBoxColumn,
            this.tmaxAsCelsiusDataGridViewTextBoxColumn,
            this.sfbaseDataGridViewTextBoxColumn});
            this.dgvHours.DataSource = this.hoursBindingSource;
            this.dgvHours.Name = "dgvHours";
            this.toolTip1.SetToolTip(this.dgvHours, resources.GetString("dgvHours.ToolTip"));
            // 
            // hrDataGridViewTextBoxColumn
            // 
            this.hrDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.hrDataGridViewTextBoxColumn.DataPropertyName = "Hr";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            this.hrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.hrDataGridViewTextBoxColumn, "hrDataGridViewTextBoxColumn");
            this.hrDataGridViewTextBoxColumn.Name = "hrDataGridViewTextBoxColumn";
            this.hrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // tminAsCelsiusDataGridViewTextBoxColumn
            // 
            this.tminAsCelsiusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tminAsCelsiusDataGridViewTextBoxColumn.DataPropertyName = "TminAsCelsius";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.tminAsCelsiusDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.tminAsCelsiusDataGridViewTextBoxColumn, "tminAsCelsiusDataGridViewTextBoxColumn");
            this.tminAsCelsiusDataGridViewTextBoxColumn.Name = "tminAsCelsiusDataGridViewTextBoxColumn";
            this.tminAsCelsiusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sfmaxDataGridViewTextBoxColumn
            // 
            this.sfmaxDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sfmaxDataGridViewTextBoxColumn.DataPropertyName = "Sfmax";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N3";
            dataGridViewCellStyle6.NullValue = null;
            this.sfmaxDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.sfmaxDataGridViewTextBoxColumn, "sfmaxDataGridViewTextBoxColumn");
            this.sfmaxDataGridViewTextBoxColumn.Name = "sfmaxDataGridViewTextBoxColumn";
            this.sfmaxDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // tmaxAsCelsiusDataGridViewTextBoxColumn
            // 
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.DataPropertyName = "TmaxAsCelsius";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            dataGridViewCellStyle7.NullValue = null;
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.tmaxAsCelsiusDataGridViewTextBoxColumn, "tmaxAsCelsiusDataGridViewTextBoxColumn");
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.Name = "tmaxAsCelsiusDataGridViewTextBoxColumn";
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sfbaseDataGridViewTextBoxColumn
            // 
            this.sfbaseDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sfbaseDataGridViewTextBoxColumn.DataPropertyName = "Sfbase";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N3";
            dataGridViewCellStyle8.NullValue = null;
            this.sfbaseDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.sfbaseDataGridViewTextBoxColumn, "sfbaseDataGridViewTextBoxColumn");
            this.sfbaseDataGridViewTextBoxColumn.Name = "sfbaseDataGridViewTextBoxColumn";
            // 
            // hoursBindingSource
            // 
            this.hoursBindingSource.DataMember = "Hours";
            this.hoursBindingSource.DataSource = this.dayDefinitionsBindingSource;
            // 
            // tpDays
            // 
            resources.ApplyResources(this.tpDays, "tpDays");
            this.tpDays.Controls.Add(this.dgvDayDef);
            this.tpDays.Controls.Add(this.btnDeleteDay);
            this.tpDays.Controls.Add(this.dgvProfileDayOfWeek);
            this.tpDays.Controls.Add(this.dgvSpecialDays);
            this.tpDays.Name = "tpDays";
            this.toolTip1.SetToolTip(this.tpDays, resources.GetString("tpDays.ToolTip"));
            this.tpDays.UseVisualStyleBackColor = true;
            // 
            // dgvDayDef
            // 
            resources.ApplyResources(this.dgvDayDef, "dgvDayDef");
            this.dgvDayDef.AutoGenerateColumns = false;
            this.dgvDayDef.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDayDef.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn});
            this.dgvDayDef.DataSource = this.dayDefinitionsBindingSource;
            this.dgvDayDef.Name = "dgvDayDef";
            this.dgvDayDef.RowHeadersVisible = false;
            this.toolTip1.SetToolTip(this.dgvDayDef, resources.GetString("dgvDayDef.ToolTip"));
            // 
            // idDataGridViewTextBoxColumn
            // 
            this.idDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
            resources.ApplyResources(this.idDataGridViewTextBoxColumn, "idDataGridViewTextBoxColumn");
            this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
            // 
            // btnDeleteDay
            // 
            resources.ApplyResources(this.btnDeleteDay, "btnDeleteDay");
            this.btnDeleteDay.Name = "btnDeleteDay";
            this.toolTip1.SetToolTip(this.btnDeleteDay, resources.GetString("btnDeleteDay.ToolTip"));
            this.btnDeleteDay.UseVisualStyleBackColor = true;
            this.btnDeleteDay.Click += new System.EventHandler(this.btnDeleteDay_Click);
            // 
            // dgvProfileDayOfWeek
            // 
            resources.ApplyResources(this.dgvProfileDayOfWeek, "dgvProfileDayOfWeek");
            this.dgvProfileDayOfWeek.AllowUserToAddRows = false;
            this.dgvProfileDayOfWeek.AllowUserToDeleteRows = false;
            this.dgvProfileDayOfWeek.AutoGenerateColumns = false;
            this.dgvProfileDayOfWeek.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProfileDayOfWeek.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.wDataGridViewTextBoxColumn,
            this.tDataGridViewTextBoxColumn1});
            this.dgvProfileDayOfWeek.DataSource = this.dayOfWeekProfileDayBindingSource;
            this.dgvProfileDayOfWeek.Name = "dgvProfileDayOfWeek";
            this.toolTip1.SetToolTip(this.dgvProfileDayOfWeek, resources.GetString("dgvProfileDayOfWeek.ToolTip"));
            this.dgvProfileDayOfWeek.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvProfileDayOfWeek_CellValidated);
            // 
            // wDataGridViewTextBoxColumn
            // 
            this.wDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.wDataGridViewTextBoxColumn.DataPropertyName = "W";
            resources.ApplyResources(this.wDataGridViewTextBoxColumn, "wDataGridViewTextBoxColumn");
            this.wDataGridViewTextBoxColumn.Name = "wDataGridViewTextBoxColumn";
            // 
            // tDataGridViewTextBoxColumn1
            // 
            this.tDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tDataGridViewTextBoxColumn1.DataPropertyName = "T";
            resources.ApplyResources(this.tDataGridViewTextBoxColumn1, "tDataGridViewTextBoxColumn1");
            this.tDataGridViewTextBoxColumn1.Name = "tDataGridViewTextBoxColumn1";
            this.tDataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.tDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dayOfWeekProfileDayBindingSource
            // 
            this.dayOfWeekProfileDayBindingSource.DataSource = typeof(GenerateProfile.DayOfWeekProfileDay);
            // 
            // dgvSpecialDays
            // 
            resources.ApplyResources(this.dgvSpecialDays, "dgvSpecialDays");
            this.dgvSpecialDays.AutoGenerateColumns = false;
            this.dgvSpecialDays.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSpecialDays.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dDataGridViewTextBoxColumn1,
            this.dgvcbcSpecialDaysDayType});
            this.dgvSpecialDays.DataSource = this.specialDaysBindingSource;
            this.dgvSpecialDays.Name = "dgvSpecialDays";
            this.toolTip1.SetToolTip(this.dgvSpecialDays, resources.GetString("dgvSpecialDays.ToolTip"));
            // 
            // dDataGridViewTextBoxColumn1
            // 
            this.dDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dDataGridViewTextBoxColumn1.DataPropertyName = "D";
            resources.ApplyResources(this.dDataGridViewTextBoxColumn1, "dDataGridViewTextBoxColumn1");
            this.dDataGridViewTextBoxColumn1.Name = "dDataGridViewTextBoxColumn1";
            // 
            // dgvcbcSpecialDaysDayType
            // 
            this.dgvcbcSpecialDaysDayType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcbcSpecialDaysDayType.DataPropertyName = "T";
            resources.ApplyResources(this.dgvcbcSpecialDaysDayType, "dgvcbcSpecialDaysDayType");
            this.dgvcbcSpecialDaysDayType.Name = "dgvcbcSpecialDaysDayType";
            this.dgvcbcSpecialDaysDayType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvcbcSpecialDaysDayType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // specialDaysBindingSource
            // 
            this.specialDaysBindingSource.DataMember = "SpecialDays";
            this.specialDaysBindingSource.DataSource = this.generateProfileBindingSource;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn1.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn2.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn3
            // 
            this.dataGridViewComboBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn3.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn3, "dataGridViewComboBoxColumn3");
            this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
            this.dataGridViewComboBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn4
            // 
            this.dataGridViewComboBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn4.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn4, "dataGridViewComboBoxColumn4");
            this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
            this.dataGridViewComboBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn5
            // 
            this.dataGridViewComboBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn5.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn5, "dataGridViewComboBoxColumn5");
            this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
            this.dataGridViewComboBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn6
            // 
            this.dataGridViewComboBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn6.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn6, "dataGridViewComboBoxColumn6");
            this.dataGridViewComboBoxColumn6.Name = "dataGridViewComboBoxColumn6";
            this.dataGridViewComboBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn7
            // 
            this.dataGridViewComboBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn7.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn7, "dataGridViewComboBoxColumn7");
            this.dataGridViewComboBoxColumn7.Name = "dataGridViewComboBoxColumn7";
            this.dataGridViewComboBoxColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn8
            // 
            this.dataGridViewComboBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn8.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn8, "dataGridViewComboBoxColumn8");
            this.dataGridViewComboBoxColumn8.Name = "dataGridViewComboBoxColumn8";
            this.dataGridViewComboBoxColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn9
            // 
            this.dataGridViewComboBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn9.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn9, "dataGridViewComboBoxColumn9");
            this.dataGridViewComboBoxColumn9.Name = "dataGridViewComboBoxColumn9";
            this.dataGridViewComboBoxColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn10
            // 
            this.dataGridViewComboBoxColumn10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn10.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn10, "dataGridViewComboBoxColumn10");
            this.dataGridViewComboBoxColumn10.Name = "dataGridViewComboBoxColumn10";
            this.dataGridViewComboBoxColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn11
            // 
            this.dataGridViewComboBoxColumn11.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn11.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn11, "dataGridViewComboBoxColumn11");
            this.dataGridViewComboBoxColumn11.Name = "dataGridViewComboBoxColumn11";
            this.dataGridViewComboBoxColumn11.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn12
            // 
            this.dataGridViewComboBoxColumn12.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn12.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn12, "dataGridViewComboBoxColumn12");
            this.dataGridViewComboBoxColumn12.Name = "dataGridViewComboBoxColumn12";
            this.dataGridViewComboBoxColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn13
            // 
            this.dataGridViewComboBoxColumn13.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn13.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn13, "dataGridViewComboBoxColumn13");
            this.dataGridViewComboBoxColumn13.Name = "dataGridViewComboBoxColumn13";
            this.dataGridViewComboBoxColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn14
            // 
            this.dataGridViewComboBoxColumn14.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn14.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn14, "dataGridViewComboBoxColumn14");
            this.dataGridViewComboBoxColumn14.Name = "dataGridViewComboBoxColumn14";
            this.dataGridViewComboBoxColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn15
            // 
            this.dataGridViewComboBoxColumn15.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn15.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn15, "dataGridViewComboBoxColumn15");
            this.dataGridViewComboBoxColumn15.Name = "dataGridViewComboBoxColumn15";
            this.dataGridViewComboBoxColumn15.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn15.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn16
            // 
            this.dataGridViewComboBoxColumn16.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn16.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn16, "dataGridViewComboBoxColumn16");
            this.dataGridViewComboBoxColumn16.Name = "dataGridViewComboBoxColumn16";
            this.dataGridViewComboBoxColumn16.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn16.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn17
            // 
            this.dataGridViewComboBoxColumn17.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn17.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn17, "dataGridViewComboBoxColumn17");
            this.dataGridViewComboBoxColumn17.Name = "dataGridViewComboBoxColumn17";
            this.dataGridViewComboBoxColumn17.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn17.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn18
            // 
            this.dataGridViewComboBoxColumn18.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn18.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn18, "dataGridViewComboBoxColumn18");
            this.dataGridViewComboBoxColumn18.Name = "dataGridViewComboBoxColumn18";
            this.dataGridViewComboBoxColumn18.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn18.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn19
            // 
            this.dataGridViewComboBoxColumn19.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn19.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn19, "dataGridViewComboBoxColumn19");
            this.dataGridViewComboBoxColumn19.Name = "dataGridViewComboBoxColumn19";
            this.dataGridViewComboBoxColumn19.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn19.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn20
            // 
            this.dataGridViewComboBoxColumn20.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn20.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn20, "dataGridViewComboBoxColumn20");
            this.dataGridViewComboBoxColumn20.Name = "dataGridViewComboBoxColumn20";
            this.dataGridViewComboBoxColumn20.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn20.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn21
            // 
            this.dataGridViewComboBoxColumn21.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn21.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn21, "dataGridViewComboBoxColumn21");
            this.dataGridViewComboBoxColumn21.Name = "dataGridViewComboBoxColumn21";
            this.dataGridViewComboBoxColumn21.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn21.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn22
            // 
            this.dataGridViewComboBoxColumn22.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn22.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn22, "dataGridViewComboBoxColumn22");
            this.dataGridViewComboBoxColumn22.Name = "dataGridViewComboBoxColumn22";
            this.dataGridViewComboBoxColumn22.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn22.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn23
            // 
            this.dataGridViewComboBoxColumn23.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn23.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn23, "dataGridViewComboBoxColumn23");
            this.dataGridViewComboBoxColumn23.Name = "dataGridViewComboBoxColumn23";
            this.dataGridViewComboBoxColumn23.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn23.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn24
            // 
            this.dataGridViewComboBoxColumn24.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn24.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn24, "dataGridViewComboBoxColumn24");
            this.dataGridViewComboBoxColumn24.Name = "dataGridViewComboBoxColumn24";
            this.dataGridViewComboBoxColumn24.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn24.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn25
            // 
            this.dataGridViewComboBoxColumn25.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn25.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn25, "dataGridViewComboBoxColumn25");
            this.dataGridViewComboBoxColumn25.Name = "dataGridViewComboBoxColumn25";
            this.dataGridViewComboBoxColumn25.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn25.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn26
            // 
            this.dataGridViewComboBoxColumn26.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn26.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn26, "dataGridViewComboBoxColumn26");
            this.dataGridViewComboBoxColumn26.Name = "dataGridViewComboBoxColumn26";
            this.dataGridViewComboBoxColumn26.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn26.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn27
            // 
            this.dataGridViewComboBoxColumn27.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn27.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn27, "dataGridViewComboBoxColumn27");
            this.dataGridViewComboBoxColumn27.Name = "dataGridViewComboBoxColumn27";
            this.dataGridViewComboBoxColumn27.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn27.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn28
            // 
            this.dataGridViewComboBoxColumn28.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn28.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn28, "dataGridViewComboBoxColumn28");
            this.dataGridViewComboBoxColumn28.Name = "dataGridViewComboBoxColumn28";
            this.dataGridViewComboBoxColumn28.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn28.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn29
            // 
            this.dataGridViewComboBoxColumn29.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn29.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn29, "dataGridViewComboBoxColumn29");
            this.dataGridViewComboBoxColumn29.Name = "dataGridViewComboBoxColumn29";
            this.dataGridViewComboBoxColumn29.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn29.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn30
            // 
            this.dataGridViewComboBoxColumn30.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn30.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn30, "dataGridViewComboBoxColumn30");
            this.dataGridViewComboBoxColumn30.Name = "dataGridViewComboBoxColumn30";
            this.dataGridViewComboBoxColumn30.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn30.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn31
            // 
            this.dataGridViewComboBoxColumn31.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn31.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn31, "dataGridViewComboBoxColumn31");
            this.dataGridViewComboBoxColumn31.Name = "dataGridViewComboBoxColumn31";
            this.dataGridViewComboBoxColumn31.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn31.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn32
            // 
            this.dataGridViewComboBoxColumn32.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn32.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn32, "dataGridViewComboBoxColumn32");
            this.dataGridViewComboBoxColumn32.Name = "dataGridViewComboBoxColumn32";
            this.dataGridViewComboBoxColumn32.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn32.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn33
            // 
            this.dataGridViewComboBoxColumn33.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn33.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn33, "dataGridViewComboBoxColumn33");
            this.dataGridViewComboBoxColumn33.Name = "dataGridViewComboBoxColumn33";
            this.dataGridViewComboBoxColumn33.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn33.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn34
            // 
            this.dataGridViewComboBoxColumn34.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn34.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn34, "dataGridViewComboBoxColumn34");
            this.dataGridViewComboBoxColumn34.Name = "dataGridViewComboBoxColumn34";
            this.dataGridViewComboBoxColumn34.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn34.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn35
            // 
            this.dataGridViewComboBoxColumn35.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn35.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn35, "dataGridViewComboBoxColumn35");
            this.dataGridViewComboBoxColumn35.Name = "dataGridViewComboBoxColumn35";
            this.dataGridViewComboBoxColumn35.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn35.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn36
            // 
            this.dataGridViewComboBoxColumn36.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn36.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn36, "dataGridViewComboBoxColumn36");
            this.dataGridViewComboBoxColumn36.Name = "dataGridViewComboBoxColumn36";
            this.dataGridViewComboBoxColumn36.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn36.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn37
            // 
            this.dataGridViewComboBoxColumn37.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn37.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn37, "dataGridViewComboBoxColumn37");
            this.dataGridViewComboBoxColumn37.Name = "dataGridViewComboBoxColumn37";
            this.dataGridViewComboBoxColumn37.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn37.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn38
            // 
            this.dataGridViewComboBoxColumn38.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn38.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn38, "dataGridViewComboBoxColumn38");
            this.dataGridViewComboBoxColumn38.Name = "dataGridViewComboBoxColumn38";
            this.dataGridViewComboBoxColumn38.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn38.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn39
            // 
            this.dataGridViewComboBoxColumn39.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn39.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn39, "dataGridViewComboBoxColumn39");
            this.dataGridViewComboBoxColumn39.Name = "dataGridViewComboBoxColumn39";
            this.dataGridViewComboBoxColumn39.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn39.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn40
            // 
            this.dataGridViewComboBoxColumn40.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn40.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn40, "dataGridViewComboBoxColumn40");
            this.dataGridViewComboBoxColumn40.Name = "dataGridViewComboBoxColumn40";
            this.dataGridViewComboBoxColumn40.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn40.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn41
            // 
            this.dataGridViewComboBoxColumn41.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn41.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn41, "dataGridViewComboBoxColumn41");
            this.dataGridViewComboBoxColumn41.Name = "dataGridViewComboBoxColumn41";
            this.dataGridViewComboBoxColumn41.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn41.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn42
            // 
            this.dataGridViewComboBoxColumn42.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn42.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn42, "dataGridViewComboBoxColumn42");
            this.dataGridViewComboBoxColumn42.Name = "dataGridViewComboBoxColumn42";
            this.dataGridViewComboBoxColumn42.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn42.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumn43
            // 
            this.dataGridViewComboBoxColumn43.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn43.DataPropertyName = "T";
            resources.ApplyResources(this.dataGridViewComboBoxColumn43, "dataGridViewComboBoxColumn43");
            this.dataGridViewComboBoxColumn43.Name = "dataGridViewComboBoxColumn43";
            this.dataGridViewComboBoxColumn43.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn43.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // frmGenerateProfile
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmGenerateProfile";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmGenerateProfile_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpCalculate.ResumeLayout(false);
            this.tpCalculate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chGenprof)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnvDayDefC)).EndInit();
            this.bnvDayDefC.ResumeLayout(false);
            this.bnvDayDefC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.debietProfileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generateProfileBindingSource)).EndInit();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDQT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generateProfile_DemandValueBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource)).EndInit();
            this.tpResult.ResumeLayout(false);
            this.tpResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnvDayDefR)).EndInit();
            this.bnvDayDefR.ResumeLayout(false);
            this.bnvDayDefR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).EndInit();
            this.tpDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDayDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProfileDayOfWeek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayOfWeekProfileDayBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpecialDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.specialDaysBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpCalculate;
        private System.Windows.Forms.TabPage tpResult;
        private System.Windows.Forms.TabPage tpDays;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.DataGridView dgvDQT;
        private System.Windows.Forms.BindingSource generateProfile_DemandValueBindingSource;
        private System.Windows.Forms.TextBox minSfbaseTextBox;
        private System.Windows.Forms.BindingSource generateProfileBindingSource;
        private System.Windows.Forms.TextBox minSfmaxTextBox;
        private System.Windows.Forms.TextBox minTmaxTextBox;
        private System.Windows.Forms.TextBox minTminTextBox;
        private System.Windows.Forms.TextBox maxSfmaxTextBox;
        private System.Windows.Forms.TextBox maxTmaxTextBox;
        private System.Windows.Forms.TextBox maxSfbaseTextBox;
        private System.Windows.Forms.TextBox maxTminTextBox;
        private System.Windows.Forms.CheckBox cbUseSumConstraint;
        private System.Windows.Forms.TextBox idTextBox;
        private System.Windows.Forms.DataVisualization.Charting.Chart chGenprof;
        private System.Windows.Forms.TextBox peakTextBox;
        private System.Windows.Forms.DataGridView dgvSpecialDays;
        private System.Windows.Forms.BindingSource specialDaysBindingSource;
        private System.Windows.Forms.DataGridView dgvProfileDayOfWeek;
        private System.Windows.Forms.BindingSource dayOfWeekProfileDayBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn wDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn tDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.DataGridView dgvDayDef;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.BindingSource debietProfileBindingSource;
        private System.Windows.Forms.BindingSource dayDefinitionsBindingSource;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
        private System.Windows.Forms.Button btnDeleteDay;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn6;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn7;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.DataGridView dgvHours;
        private System.Windows.Forms.BindingSource hoursBindingSource;
        private System.Windows.Forms.TextBox edtDayDef;
        private System.Windows.Forms.BindingNavigator bnvDayDefR;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn8;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn9;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn10;
        private System.Windows.Forms.NumericUpDown nudHour;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn11;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn12;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn13;
        private System.Windows.Forms.BindingSource dataBindingSource;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn14;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn15;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn16;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn17;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn18;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn19;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn20;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn21;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn22;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn23;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn24;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn25;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn26;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn27;
        private System.Windows.Forms.BindingNavigator bnvDayDefC;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.DataGridViewTextBoxColumn hrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tminAsCelsiusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sfmaxDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmaxAsCelsiusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sfbaseDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn28;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn29;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn30;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn31;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn32;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn33;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn34;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn35;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn36;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn37;
        private System.Windows.Forms.CheckBox cbSkipZeros;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn38;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn39;
        private System.Windows.Forms.DataGridViewTextBoxColumn dDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn qDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn40;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvcbcSpecialDaysDayType;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn41;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn42;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn43;
    }
}
