using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DalvaNex
{
    partial class CMLForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label idLabel;
            System.Windows.Forms.Label celsiusLabel;
            System.Windows.Forms.Label celsiusLabel1;
            System.Windows.Forms.Label lTrms;
            System.Windows.Forms.Label dampLabel;
            System.Windows.Forms.Label drmsLabel;
            System.Windows.Forms.Label celsiusLabel3;
            System.Windows.Forms.Label failRateLabel;
            System.Windows.Forms.Label downTimeLabel;
            System.Windows.Forms.Label downTimeLabel1;
            System.Windows.Forms.Label failRateLabel1;
            System.Windows.Forms.Label leakSizeLabel;
            System.Windows.Forms.Label downTimeLabel2;
            System.Windows.Forms.Label failRateLabel2;
            System.Windows.Forms.Label leakSizeLabel1;
            System.Windows.Forms.Label firstWeekLabel;
            System.Windows.Forms.Label lastWeekLabel;
            System.Windows.Forms.Label celsiusLabel6;
            System.Windows.Forms.Label temperatureIntervalsLabel;
            System.Windows.Forms.Label celsiusLabel7;
            System.Windows.Forms.Label mmLabel;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label simSizeLabel;
            System.Windows.Forms.Label celsiusLabel2;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label12;
            System.Windows.Forms.Label cTdCorrLabel;
            System.Windows.Forms.Label cTdPeakDayLabel;
            System.Windows.Forms.Label cTdPeriodLabel;
            System.Windows.Forms.Label simInspLabel;
            System.Windows.Forms.Label kelvinLabel;
            System.Windows.Forms.Label label13;
            System.Windows.Forms.Label label14;
            System.Windows.Forms.Label kelvinLabel1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMLForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mLabel2 = new System.Windows.Forms.Label();
            this.mLabel1 = new System.Windows.Forms.Label();
            this.celsiusLabel5 = new System.Windows.Forms.Label();
            this.celsiusLabel4 = new System.Windows.Forms.Label();
            this.mLabel = new System.Windows.Forms.Label();
            this.accuracyLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpCalc = new System.Windows.Forms.TabPage();
            this.gbCML = new System.Windows.Forms.GroupBox();
            this.tbCMLSubgrid = new System.Windows.Forms.RichTextBox();
            this.useStationsCheckBox = new System.Windows.Forms.CheckBox();
            this.cML_SettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.useMainsCheckBox = new System.Windows.Forms.CheckBox();
            this.useClimateCheckBox = new System.Windows.Forms.CheckBox();
            this.lastWeekTextBox = new System.Windows.Forms.TextBox();
            this.firstWeekTextBox = new System.Windows.Forms.TextBox();
            this.commentsTextBox = new System.Windows.Forms.TextBox();
            this.gbStations = new System.Windows.Forms.GroupBox();
            this.useStationLimitsCheckBox = new System.Windows.Forms.CheckBox();
            this.useRegulatorsCheckBox = new System.Windows.Forms.CheckBox();
            this.gbCapacity = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbDeelnet = new System.Windows.Forms.ComboBox();
            this.subGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mTextBox2 = new System.Windows.Forms.TextBox();
            this.mTextBox1 = new System.Windows.Forms.TextBox();
            this.celsiusTextBox5 = new System.Windows.Forms.TextBox();
            this.celsiusTextBox4 = new System.Windows.Forms.TextBox();
            this.mTextBox = new System.Windows.Forms.TextBox();
            this.accuracyTextBox = new System.Windows.Forms.TextBox();
            this.useExternalDemandCheckBox = new System.Windows.Forms.CheckBox();
            this.cbUseAllSubgrids = new System.Windows.Forms.CheckBox();
            this.useHeightCheckBox = new System.Windows.Forms.CheckBox();
            this.useProjectedCheckBox = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnErase = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnCalc = new System.Windows.Forms.Button();
            this.tpCML = new System.Windows.Forms.TabPage();
            this.useStationModelCheckBox = new System.Windows.Forms.CheckBox();
            this.useMainSamplingCheckBox = new System.Windows.Forms.CheckBox();
            this.useIterativeCutoffCheckBox = new System.Windows.Forms.CheckBox();
            this.useDefaultStationsCheckBox = new System.Windows.Forms.CheckBox();
            this.useDefaultMainsCheckBox = new System.Windows.Forms.CheckBox();
            this.useDefaultClimateCheckBox = new System.Windows.Forms.CheckBox();
            this.celsiusTextBox7 = new System.Windows.Forms.TextBox();
            this.temperatureIntervalsTextBox = new System.Windows.Forms.TextBox();
            this.celsiusTextBox6 = new System.Windows.Forms.TextBox();
            this.useTemperatureTailsCheckBox = new System.Windows.Forms.CheckBox();
            this.tpClimate = new System.Windows.Forms.TabPage();
            this.celsiusTextBox3 = new System.Windows.Forms.TextBox();
            this.drmsTextBox = new System.Windows.Forms.TextBox();
            this.dampTextBox = new System.Windows.Forms.TextBox();
            this.edtTrms = new System.Windows.Forms.TextBox();
            this.celsiusTextBox1 = new System.Windows.Forms.TextBox();
            this.edtTamp = new System.Windows.Forms.TextBox();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.tpStation = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.componentsDataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.failOpenDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.failCloseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.componentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cML_StationDataTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.inspectionsDataGridView = new System.Windows.Forms.DataGridView();
            this.functionalDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.startDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.intervalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inspectionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.downTimeTextBox = new System.Windows.Forms.TextBox();
            this.failRateTextBox = new System.Windows.Forms.TextBox();
            this.tpMains = new System.Windows.Forms.TabPage();
            this.edtMinLength = new System.Windows.Forms.TextBox();
            this.edtMaxInterval = new System.Windows.Forms.TextBox();
            this.edtMinDiam = new System.Windows.Forms.TextBox();
            this.gbLP = new System.Windows.Forms.GroupBox();
            this.downTimeTextBox2 = new System.Windows.Forms.TextBox();
            this.failRateTextBox2 = new System.Windows.Forms.TextBox();
            this.leakSizeTextBox1 = new System.Windows.Forms.TextBox();
            this.gbHighPressure = new System.Windows.Forms.GroupBox();
            this.downTimeTextBox1 = new System.Windows.Forms.TextBox();
            this.failRateTextBox1 = new System.Windows.Forms.TextBox();
            this.leakSizeTextBox = new System.Windows.Forms.TextBox();
            this.tpMultiple = new System.Windows.Forms.TabPage();
            this.gbAnalysisM = new System.Windows.Forms.GroupBox();
            this.dgvSimRunResults = new System.Windows.Forms.DataGridView();
            this.item1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.item2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.item3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbSimRunResultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cMLMultipleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvSituations = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbSituationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvFailEvents = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvFailObjectDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvLocationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbFailEventsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label16 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDelMT = new System.Windows.Forms.Button();
            this.btnOpenM = new System.Windows.Forms.Button();
            this.btnSaveM = new System.Windows.Forms.Button();
            this.btnDelM = new System.Windows.Forms.Button();
            this.btnCloseM = new System.Windows.Forms.Button();
            this.btnReptM = new System.Windows.Forms.Button();
            this.btnStopM = new System.Windows.Forms.Button();
            this.btnCalcM = new System.Windows.Forms.Button();
            this.gbReportM = new System.Windows.Forms.GroupBox();
            this.chRisk = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tscmiToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.situationsRiskBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chLostByDay = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.listLostByDayBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chTday = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tdayAverageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvStationsByDay = new System.Windows.Forms.DataGridView();
            this.colStation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMDays = new System.Windows.Forms.DataGridViewImageColumn();
            this.keyDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.listStationsByDayBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rtbReportM = new System.Windows.Forms.RichTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.gbClimateM = new System.Windows.Forms.GroupBox();
            this.cTdPeriodTextBox = new System.Windows.Forms.TextBox();
            this.cTdPeakDayTextBox = new System.Windows.Forms.TextBox();
            this.cTdCorrTextBox = new System.Windows.Forms.TextBox();
            this.edtCTdRms = new System.Windows.Forms.TextBox();
            this.edtCTdMin = new System.Windows.Forms.TextBox();
            this.edtCTdMax = new System.Windows.Forms.TextBox();
            this.dgvCTds = new System.Windows.Forms.DataGridView();
            this.celsiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label8 = new System.Windows.Forms.Label();
            this.cbUseClimateM = new System.Windows.Forms.CheckBox();
            this.gbRunsM = new System.Windows.Forms.GroupBox();
            this.dgvRuntypes = new System.Windows.Forms.DataGridView();
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Reg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Saf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SafDev = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fail0DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fail1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fail2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.runtypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label9 = new System.Windows.Forms.Label();
            this.gbStationsM = new System.Windows.Forms.GroupBox();
            this.inspBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.inspBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.stationsMBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.dgvInspM = new System.Windows.Forms.DataGridView();
            this.totalDaysDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.simInspTextBox = new System.Windows.Forms.TextBox();
            this.repairAllCheckBox = new System.Windows.Forms.CheckBox();
            this.dgvStationSettings = new System.Windows.Forms.DataGridView();
            this.stationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.runDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.runtypesBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.closedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Age_Yr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label10 = new System.Windows.Forms.Label();
            this.gbSettingsM = new System.Windows.Forms.GroupBox();
            this.edtSimTdAdd = new System.Windows.Forms.TextBox();
            this.edtSimTdMin = new System.Windows.Forms.TextBox();
            this.edtSimTdMax = new System.Windows.Forms.TextBox();
            this.edtSimTdInt = new System.Windows.Forms.TextBox();
            this.keepResultCheckBox = new System.Windows.Forms.CheckBox();
            this.cobSubgridM = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudSimRuns = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.simSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statuslabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            idLabel = new System.Windows.Forms.Label();
            celsiusLabel = new System.Windows.Forms.Label();
            celsiusLabel1 = new System.Windows.Forms.Label();
            lTrms = new System.Windows.Forms.Label();
            dampLabel = new System.Windows.Forms.Label();
            drmsLabel = new System.Windows.Forms.Label();
            celsiusLabel3 = new System.Windows.Forms.Label();
            failRateLabel = new System.Windows.Forms.Label();
            downTimeLabel = new System.Windows.Forms.Label();
            downTimeLabel1 = new System.Windows.Forms.Label();
            failRateLabel1 = new System.Windows.Forms.Label();
            leakSizeLabel = new System.Windows.Forms.Label();
            downTimeLabel2 = new System.Windows.Forms.Label();
            failRateLabel2 = new System.Windows.Forms.Label();
            leakSizeLabel1 = new System.Windows.Forms.Label();
            firstWeekLabel = new System.Windows.Forms.Label();
            lastWeekLabel = new System.Windows.Forms.Label();
            celsiusLabel6 = new System.Windows.Forms.Label();
            temperatureIntervalsLabel = new System.Windows.Forms.Label();
            celsiusLabel7 = new System.Windows.Forms.Label();
            mmLabel = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            simSizeLabel = new System.Windows.Forms.Label();
            celsiusLabel2 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            cTdCorrLabel = new System.Windows.Forms.Label();
            cTdPeakDayLabel = new System.Windows.Forms.Label();
            cTdPeriodLabel = new System.Windows.Forms.Label();
            simInspLabel = new System.Windows.Forms.Label();
            kelvinLabel = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            kelvinLabel1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tpCalc.SuspendLayout();
            this.gbCML.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cML_SettingsBindingSource)).BeginInit();
            this.gbStations.SuspendLayout();
            this.gbCapacity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            this.tpCML.SuspendLayout();
            this.tpClimate.SuspendLayout();
            this.tpStation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.componentsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.componentsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cML_StationDataTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsBindingSource)).BeginInit();
            this.tpMains.SuspendLayout();
            this.gbLP.SuspendLayout();
            this.gbHighPressure.SuspendLayout();
            this.tpMultiple.SuspendLayout();
            this.gbAnalysisM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimRunResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSimRunResultsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMLMultipleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSituations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSituationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFailEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbFailEventsBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.gbReportM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chRisk)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.situationsRiskBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLostByDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listLostByDayBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chTday)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tdayAverageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationsByDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listStationsByDayBindingSource)).BeginInit();
            this.gbClimateM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCTds)).BeginInit();
            this.gbRunsM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRuntypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtypesBindingSource)).BeginInit();
            this.gbStationsM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inspBindingNavigator)).BeginInit();
            this.inspBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inspBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationsMBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInspM)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtypesBindingSource1)).BeginInit();
            this.gbSettingsM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSimRuns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simSizeNumericUpDown)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // idLabel
            // 
            resources.ApplyResources(idLabel, "idLabel");
            idLabel.Name = "idLabel";
            // 
            // celsiusLabel
            // 
            resources.ApplyResources(celsiusLabel, "celsiusLabel");
            celsiusLabel.Name = "celsiusLabel";
            // 
            // celsiusLabel1
            // 
            resources.ApplyResources(celsiusLabel1, "celsiusLabel1");
            celsiusLabel1.Name = "celsiusLabel1";
            // 
            // lTrms
            // 
            resources.ApplyResources(lTrms, "lTrms");
            lTrms.Name = "lTrms";
            // 
            // dampLabel
            // 
            resources.ApplyResources(dampLabel, "dampLabel");
            dampLabel.Name = "dampLabel";
            // 
            // drmsLabel
            // 
            resources.ApplyResources(drmsLabel, "drmsLabel");
            drmsLabel.Name = "drmsLabel";
            // 
            // celsiusLabel3
            // 
            resources.ApplyResources(celsiusLabel3, "celsiusLabel3");
            celsiusLabel3.Name = "celsiusLabel3";
            // 
            // failRateLabel
            // 
            resources.ApplyResources(failRateLabel, "failRateLabel");
            failRateLabel.Name = "failRateLabel";
            // 
            // downTimeLabel
            // 
            resources.ApplyResources(downTimeLabel, "downTimeLabel");
            downTimeLabel.Name = "downTimeLabel";
            // 
            // downTimeLabel1
            // 
            resources.ApplyResources(downTimeLabel1, "downTimeLabel1");
            downTimeLabel1.Name = "downTimeLabel1";
            // 
            // failRateLabel1
            // 
            resources.ApplyResources(failRateLabel1, "failRateLabel1");
            failRateLabel1.Name = "failRateLabel1";
            // 
            // leakSizeLabel
            // 
            resources.ApplyResources(leakSizeLabel, "leakSizeLabel");
            leakSizeLabel.Name = "leakSizeLabel";
            // 
            // downTimeLabel2
            // 
            resources.ApplyResources(downTimeLabel2, "downTimeLabel2");
            downTimeLabel2.Name = "downTimeLabel2";
            // 
            // failRateLabel2
            // 
            resources.ApplyResources(failRateLabel2, "failRateLabel2");
            failRateLabel2.Name = "failRateLabel2";
            // 
            // leakSizeLabel1
            // 
            resources.ApplyResources(leakSizeLabel1, "leakSizeLabel1");
            leakSizeLabel1.Name = "leakSizeLabel1";
            // 
            // firstWeekLabel
            // 
            resources.ApplyResources(firstWeekLabel, "firstWeekLabel");
            firstWeekLabel.Name = "firstWeekLabel";
            // 
            // lastWeekLabel
            // 
            resources.ApplyResources(lastWeekLabel, "lastWeekLabel");
            lastWeekLabel.Name = "lastWeekLabel";
            // 
            // celsiusLabel6
            // 
            resources.ApplyResources(celsiusLabel6, "celsiusLabel6");
            celsiusLabel6.Name = "celsiusLabel6";
            // 
            // temperatureIntervalsLabel
            // 
            resources.ApplyResources(temperatureIntervalsLabel, "temperatureIntervalsLabel");
            temperatureIntervalsLabel.Name = "temperatureIntervalsLabel";
            // 
            // celsiusLabel7
            // 
            resources.ApplyResources(celsiusLabel7, "celsiusLabel7");
            celsiusLabel7.Name = "celsiusLabel7";
            // 
            // mmLabel
            // 
            resources.ApplyResources(mmLabel, "mmLabel");
            mmLabel.Name = "mmLabel";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // simSizeLabel
            // 
            resources.ApplyResources(simSizeLabel, "simSizeLabel");
            simSizeLabel.Name = "simSizeLabel";
            // 
            // celsiusLabel2
            // 
            resources.ApplyResources(celsiusLabel2, "celsiusLabel2");
            celsiusLabel2.Name = "celsiusLabel2";
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            // 
            // cTdCorrLabel
            // 
            resources.ApplyResources(cTdCorrLabel, "cTdCorrLabel");
            cTdCorrLabel.Name = "cTdCorrLabel";
            // 
            // cTdPeakDayLabel
            // 
            resources.ApplyResources(cTdPeakDayLabel, "cTdPeakDayLabel");
            cTdPeakDayLabel.Name = "cTdPeakDayLabel";
            // 
            // cTdPeriodLabel
            // 
            resources.ApplyResources(cTdPeriodLabel, "cTdPeriodLabel");
            cTdPeriodLabel.Name = "cTdPeriodLabel";
            // 
            // simInspLabel
            // 
            resources.ApplyResources(simInspLabel, "simInspLabel");
            simInspLabel.Name = "simInspLabel";
            // 
            // kelvinLabel
            // 
            resources.ApplyResources(kelvinLabel, "kelvinLabel");
            kelvinLabel.Name = "kelvinLabel";
            this.toolTip1.SetToolTip(kelvinLabel, resources.GetString("kelvinLabel.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            this.toolTip1.SetToolTip(label13, resources.GetString("label13.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            this.toolTip1.SetToolTip(label14, resources.GetString("label14.ToolTip"));
            // 
            // kelvinLabel1
            // 
            resources.ApplyResources(kelvinLabel1, "kelvinLabel1");
            kelvinLabel1.Name = "kelvinLabel1";
            // 
            // mLabel2
            // 
            resources.ApplyResources(this.mLabel2, "mLabel2");
            this.mLabel2.Name = "mLabel2";
            // 
            // mLabel1
            // 
            resources.ApplyResources(this.mLabel1, "mLabel1");
            this.mLabel1.Name = "mLabel1";
            // 
            // celsiusLabel5
            // 
            resources.ApplyResources(this.celsiusLabel5, "celsiusLabel5");
            this.celsiusLabel5.Name = "celsiusLabel5";
            // 
            // celsiusLabel4
            // 
            resources.ApplyResources(this.celsiusLabel4, "celsiusLabel4");
            this.celsiusLabel4.Name = "celsiusLabel4";
            // 
            // mLabel
            // 
            resources.ApplyResources(this.mLabel, "mLabel");
            this.mLabel.Name = "mLabel";
            // 
            // accuracyLabel
            // 
            resources.ApplyResources(this.accuracyLabel, "accuracyLabel");
            this.accuracyLabel.Name = "accuracyLabel";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpCalc);
            this.tabControl1.Controls.Add(this.tpCML);
            this.tabControl1.Controls.Add(this.tpClimate);
            this.tabControl1.Controls.Add(this.tpStation);
            this.tabControl1.Controls.Add(this.tpMains);
            this.tabControl1.Controls.Add(this.tpMultiple);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // tpCalc
            // 
            this.tpCalc.Controls.Add(this.gbCML);
            this.tpCalc.Controls.Add(this.gbStations);
            this.tpCalc.Controls.Add(this.gbCapacity);
            this.tpCalc.Controls.Add(this.panel2);
            resources.ApplyResources(this.tpCalc, "tpCalc");
            this.tpCalc.Name = "tpCalc";
            this.tpCalc.UseVisualStyleBackColor = true;
            this.tpCalc.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // gbCML
            // 
            this.gbCML.Controls.Add(this.tbCMLSubgrid);
            this.gbCML.Controls.Add(this.useStationsCheckBox);
            this.gbCML.Controls.Add(this.useMainsCheckBox);
            this.gbCML.Controls.Add(this.useClimateCheckBox);
            this.gbCML.Controls.Add(lastWeekLabel);
            this.gbCML.Controls.Add(this.lastWeekTextBox);
            this.gbCML.Controls.Add(firstWeekLabel);
            this.gbCML.Controls.Add(this.firstWeekTextBox);
            this.gbCML.Controls.Add(this.commentsTextBox);
            resources.ApplyResources(this.gbCML, "gbCML");
            this.gbCML.Name = "gbCML";
            this.gbCML.TabStop = false;
            // 
            // tbCMLSubgrid
            // 
            resources.ApplyResources(this.tbCMLSubgrid, "tbCMLSubgrid");
            this.tbCMLSubgrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCMLSubgrid.Name = "tbCMLSubgrid";
            this.tbCMLSubgrid.ReadOnly = true;
            // 
            // useStationsCheckBox
            // 
            this.useStationsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseStations", true));
            resources.ApplyResources(this.useStationsCheckBox, "useStationsCheckBox");
            this.useStationsCheckBox.Name = "useStationsCheckBox";
            this.useStationsCheckBox.UseVisualStyleBackColor = true;
            // 
            // cML_SettingsBindingSource
            // 
            this.cML_SettingsBindingSource.DataSource = typeof(CML.Settings);
            // 
            // useMainsCheckBox
            // 
            this.useMainsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseMains", true));
            resources.ApplyResources(this.useMainsCheckBox, "useMainsCheckBox");
            this.useMainsCheckBox.Name = "useMainsCheckBox";
            this.useMainsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useClimateCheckBox
            // 
            this.useClimateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseClimate", true));
            resources.ApplyResources(this.useClimateCheckBox, "useClimateCheckBox");
            this.useClimateCheckBox.Name = "useClimateCheckBox";
            this.useClimateCheckBox.UseVisualStyleBackColor = true;
            // 
            // lastWeekTextBox
            // 
            this.lastWeekTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "LastWeek", true));
            resources.ApplyResources(this.lastWeekTextBox, "lastWeekTextBox");
            this.lastWeekTextBox.Name = "lastWeekTextBox";
            // 
            // firstWeekTextBox
            // 
            this.firstWeekTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "FirstWeek", true));
            resources.ApplyResources(this.firstWeekTextBox, "firstWeekTextBox");
            this.firstWeekTextBox.Name = "firstWeekTextBox";
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "Comments", true));
            resources.ApplyResources(this.commentsTextBox, "commentsTextBox");
            this.commentsTextBox.Name = "commentsTextBox";
            // 
            // gbStations
            // 
            this.gbStations.Controls.Add(this.useStationLimitsCheckBox);
            this.gbStations.Controls.Add(this.useRegulatorsCheckBox);
            resources.ApplyResources(this.gbStations, "gbStations");
            this.gbStations.Name = "gbStations";
            this.gbStations.TabStop = false;
            // 
            // useStationLimitsCheckBox
            // 
            this.useStationLimitsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseStationLimits", true));
            resources.ApplyResources(this.useStationLimitsCheckBox, "useStationLimitsCheckBox");
            this.useStationLimitsCheckBox.Name = "useStationLimitsCheckBox";
            this.useStationLimitsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useRegulatorsCheckBox
            // 
            this.useRegulatorsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseRegulators", true));
            resources.ApplyResources(this.useRegulatorsCheckBox, "useRegulatorsCheckBox");
            this.useRegulatorsCheckBox.Name = "useRegulatorsCheckBox";
            this.useRegulatorsCheckBox.UseVisualStyleBackColor = true;
            this.useRegulatorsCheckBox.CheckedChanged += new System.EventHandler(this.useRegulatorsCheckBox_CheckedChanged);
            // 
            // gbCapacity
            // 
            this.gbCapacity.Controls.Add(this.label3);
            this.gbCapacity.Controls.Add(this.cbDeelnet);
            this.gbCapacity.Controls.Add(this.mLabel2);
            this.gbCapacity.Controls.Add(this.mTextBox2);
            this.gbCapacity.Controls.Add(this.mLabel1);
            this.gbCapacity.Controls.Add(this.mTextBox1);
            this.gbCapacity.Controls.Add(this.celsiusLabel5);
            this.gbCapacity.Controls.Add(this.celsiusTextBox5);
            this.gbCapacity.Controls.Add(this.celsiusLabel4);
            this.gbCapacity.Controls.Add(this.celsiusTextBox4);
            this.gbCapacity.Controls.Add(this.mLabel);
            this.gbCapacity.Controls.Add(this.mTextBox);
            this.gbCapacity.Controls.Add(this.accuracyLabel);
            this.gbCapacity.Controls.Add(this.accuracyTextBox);
            this.gbCapacity.Controls.Add(this.useExternalDemandCheckBox);
            this.gbCapacity.Controls.Add(this.cbUseAllSubgrids);
            this.gbCapacity.Controls.Add(this.useHeightCheckBox);
            this.gbCapacity.Controls.Add(this.useProjectedCheckBox);
            resources.ApplyResources(this.gbCapacity, "gbCapacity");
            this.gbCapacity.Name = "gbCapacity";
            this.gbCapacity.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbDeelnet
            // 
            this.cbDeelnet.DataSource = this.subGridBindingSource;
            this.cbDeelnet.DisplayMember = "NomPresId";
            this.cbDeelnet.FormattingEnabled = true;
            resources.ApplyResources(this.cbDeelnet, "cbDeelnet");
            this.cbDeelnet.Name = "cbDeelnet";
            this.cbDeelnet.ValueMember = "This";
            // 
            // subGridBindingSource
            // 
            this.subGridBindingSource.DataSource = typeof(SubGrid);
            // 
            // mTextBox2
            // 
            this.mTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.RefHeight.m", true));
            resources.ApplyResources(this.mTextBox2, "mTextBox2");
            this.mTextBox2.Name = "mTextBox2";
            // 
            // mTextBox1
            // 
            this.mTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.ProfileTolerance.m", true));
            resources.ApplyResources(this.mTextBox1, "mTextBox1");
            this.mTextBox1.Name = "mTextBox1";
            // 
            // celsiusTextBox5
            // 
            this.celsiusTextBox5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.GasTemperature.Celsius", true));
            resources.ApplyResources(this.celsiusTextBox5, "celsiusTextBox5");
            this.celsiusTextBox5.Name = "celsiusTextBox5";
            // 
            // celsiusTextBox4
            // 
            this.celsiusTextBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.DayTemperature.Celsius", true));
            resources.ApplyResources(this.celsiusTextBox4, "celsiusTextBox4");
            this.celsiusTextBox4.Name = "celsiusTextBox4";
            this.celsiusTextBox4.ReadOnly = true;
            // 
            // mTextBox
            // 
            this.mTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.ConnectivityTolerance.m", true));
            resources.ApplyResources(this.mTextBox, "mTextBox");
            this.mTextBox.Name = "mTextBox";
            // 
            // accuracyTextBox
            // 
            this.accuracyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "CapacitySettings.Accuracy", true));
            resources.ApplyResources(this.accuracyTextBox, "accuracyTextBox");
            this.accuracyTextBox.Name = "accuracyTextBox";
            // 
            // useExternalDemandCheckBox
            // 
            this.useExternalDemandCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseExternalDemand", true));
            resources.ApplyResources(this.useExternalDemandCheckBox, "useExternalDemandCheckBox");
            this.useExternalDemandCheckBox.Name = "useExternalDemandCheckBox";
            this.useExternalDemandCheckBox.UseVisualStyleBackColor = true;
            // 
            // cbUseAllSubgrids
            // 
            resources.ApplyResources(this.cbUseAllSubgrids, "cbUseAllSubgrids");
            this.cbUseAllSubgrids.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseAllSubgrids", true));
            this.cbUseAllSubgrids.Name = "cbUseAllSubgrids";
            this.cbUseAllSubgrids.UseVisualStyleBackColor = true;
            this.cbUseAllSubgrids.CheckedChanged += new System.EventHandler(this.cbUseAllSubgrids_CheckedChanged);
            // 
            // useHeightCheckBox
            // 
            resources.ApplyResources(this.useHeightCheckBox, "useHeightCheckBox");
            this.useHeightCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseHeight", true));
            this.useHeightCheckBox.Name = "useHeightCheckBox";
            this.useHeightCheckBox.UseVisualStyleBackColor = true;
            // 
            // useProjectedCheckBox
            // 
            resources.ApplyResources(this.useProjectedCheckBox, "useProjectedCheckBox");
            this.useProjectedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "CapacitySettings.UseProjected", true));
            this.useProjectedCheckBox.Name = "useProjectedCheckBox";
            this.useProjectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.btnErase);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnReport);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnCalc);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnErase
            // 
            resources.ApplyResources(this.btnErase, "btnErase");
            this.btnErase.Name = "btnErase";
            this.btnErase.UseVisualStyleBackColor = true;
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnReport
            // 
            resources.ApplyResources(this.btnReport, "btnReport");
            this.btnReport.Name = "btnReport";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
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
            // tpCML
            // 
            resources.ApplyResources(this.tpCML, "tpCML");
            this.tpCML.Controls.Add(this.useStationModelCheckBox);
            this.tpCML.Controls.Add(this.useMainSamplingCheckBox);
            this.tpCML.Controls.Add(this.useIterativeCutoffCheckBox);
            this.tpCML.Controls.Add(this.useDefaultStationsCheckBox);
            this.tpCML.Controls.Add(this.useDefaultMainsCheckBox);
            this.tpCML.Controls.Add(this.useDefaultClimateCheckBox);
            this.tpCML.Controls.Add(celsiusLabel7);
            this.tpCML.Controls.Add(this.celsiusTextBox7);
            this.tpCML.Controls.Add(temperatureIntervalsLabel);
            this.tpCML.Controls.Add(this.temperatureIntervalsTextBox);
            this.tpCML.Controls.Add(celsiusLabel6);
            this.tpCML.Controls.Add(this.celsiusTextBox6);
            this.tpCML.Controls.Add(this.useTemperatureTailsCheckBox);
            this.tpCML.Name = "tpCML";
            this.tpCML.UseVisualStyleBackColor = true;
            this.tpCML.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // useStationModelCheckBox
            // 
            this.useStationModelCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseStationModel", true));
            resources.ApplyResources(this.useStationModelCheckBox, "useStationModelCheckBox");
            this.useStationModelCheckBox.Name = "useStationModelCheckBox";
            this.useStationModelCheckBox.UseVisualStyleBackColor = true;
            // 
            // useMainSamplingCheckBox
            // 
            this.useMainSamplingCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseMainSampling", true));
            resources.ApplyResources(this.useMainSamplingCheckBox, "useMainSamplingCheckBox");
            this.useMainSamplingCheckBox.Name = "useMainSamplingCheckBox";
            this.useMainSamplingCheckBox.UseVisualStyleBackColor = true;
            // 
            // useIterativeCutoffCheckBox
            // 
            this.useIterativeCutoffCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseIterativeCutoff", true));
            resources.ApplyResources(this.useIterativeCutoffCheckBox, "useIterativeCutoffCheckBox");
            this.useIterativeCutoffCheckBox.Name = "useIterativeCutoffCheckBox";
            this.useIterativeCutoffCheckBox.UseVisualStyleBackColor = true;
            // 
            // useDefaultStationsCheckBox
            // 
            this.useDefaultStationsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseDefaultStations", true));
            resources.ApplyResources(this.useDefaultStationsCheckBox, "useDefaultStationsCheckBox");
            this.useDefaultStationsCheckBox.Name = "useDefaultStationsCheckBox";
            this.useDefaultStationsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useDefaultMainsCheckBox
            // 
            this.useDefaultMainsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseDefaultMains", true));
            resources.ApplyResources(this.useDefaultMainsCheckBox, "useDefaultMainsCheckBox");
            this.useDefaultMainsCheckBox.Name = "useDefaultMainsCheckBox";
            this.useDefaultMainsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useDefaultClimateCheckBox
            // 
            this.useDefaultClimateCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseDefaultClimate", true));
            resources.ApplyResources(this.useDefaultClimateCheckBox, "useDefaultClimateCheckBox");
            this.useDefaultClimateCheckBox.Name = "useDefaultClimateCheckBox";
            this.useDefaultClimateCheckBox.UseVisualStyleBackColor = true;
            // 
            // celsiusTextBox7
            // 
            this.celsiusTextBox7.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "UpperTemperature.Celsius", true));
            resources.ApplyResources(this.celsiusTextBox7, "celsiusTextBox7");
            this.celsiusTextBox7.Name = "celsiusTextBox7";
            // 
            // temperatureIntervalsTextBox
            // 
            this.temperatureIntervalsTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "TemperatureIntervals", true));
            resources.ApplyResources(this.temperatureIntervalsTextBox, "temperatureIntervalsTextBox");
            this.temperatureIntervalsTextBox.Name = "temperatureIntervalsTextBox";
            // 
            // celsiusTextBox6
            // 
            this.celsiusTextBox6.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "LowerTemperature.Celsius", true));
            resources.ApplyResources(this.celsiusTextBox6, "celsiusTextBox6");
            this.celsiusTextBox6.Name = "celsiusTextBox6";
            // 
            // useTemperatureTailsCheckBox
            // 
            this.useTemperatureTailsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cML_SettingsBindingSource, "UseTemperatureTails", true));
            resources.ApplyResources(this.useTemperatureTailsCheckBox, "useTemperatureTailsCheckBox");
            this.useTemperatureTailsCheckBox.Name = "useTemperatureTailsCheckBox";
            this.useTemperatureTailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // tpClimate
            // 
            resources.ApplyResources(this.tpClimate, "tpClimate");
            this.tpClimate.Controls.Add(celsiusLabel3);
            this.tpClimate.Controls.Add(this.celsiusTextBox3);
            this.tpClimate.Controls.Add(drmsLabel);
            this.tpClimate.Controls.Add(this.drmsTextBox);
            this.tpClimate.Controls.Add(dampLabel);
            this.tpClimate.Controls.Add(this.dampTextBox);
            this.tpClimate.Controls.Add(lTrms);
            this.tpClimate.Controls.Add(this.edtTrms);
            this.tpClimate.Controls.Add(celsiusLabel1);
            this.tpClimate.Controls.Add(this.celsiusTextBox1);
            this.tpClimate.Controls.Add(celsiusLabel);
            this.tpClimate.Controls.Add(this.edtTamp);
            this.tpClimate.Controls.Add(idLabel);
            this.tpClimate.Controls.Add(this.idTextBox);
            this.tpClimate.Name = "tpClimate";
            this.tpClimate.UseVisualStyleBackColor = true;
            this.tpClimate.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // celsiusTextBox3
            // 
            this.celsiusTextBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Tdig.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            resources.ApplyResources(this.celsiusTextBox3, "celsiusTextBox3");
            this.celsiusTextBox3.Name = "celsiusTextBox3";
            // 
            // drmsTextBox
            // 
            this.drmsTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Drms", true));
            resources.ApplyResources(this.drmsTextBox, "drmsTextBox");
            this.drmsTextBox.Name = "drmsTextBox";
            // 
            // dampTextBox
            // 
            this.dampTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Damp", true));
            resources.ApplyResources(this.dampTextBox, "dampTextBox");
            this.dampTextBox.Name = "dampTextBox";
            // 
            // edtTrms
            // 
            this.edtTrms.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Trms.Kelvin", true));
            resources.ApplyResources(this.edtTrms, "edtTrms");
            this.edtTrms.Name = "edtTrms";
            // 
            // celsiusTextBox1
            // 
            this.celsiusTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Tavg.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            resources.ApplyResources(this.celsiusTextBox1, "celsiusTextBox1");
            this.celsiusTextBox1.Name = "celsiusTextBox1";
            // 
            // edtTamp
            // 
            this.edtTamp.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Tamp.Kelvin", true));
            resources.ApplyResources(this.edtTamp, "edtTamp");
            this.edtTamp.Name = "edtTamp";
            // 
            // idTextBox
            // 
            this.idTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultClimate.Id", true));
            resources.ApplyResources(this.idTextBox, "idTextBox");
            this.idTextBox.Name = "idTextBox";
            // 
            // tpStation
            // 
            resources.ApplyResources(this.tpStation, "tpStation");
            this.tpStation.Controls.Add(this.label2);
            this.tpStation.Controls.Add(this.componentsDataGridView);
            this.tpStation.Controls.Add(this.label1);
            this.tpStation.Controls.Add(this.inspectionsDataGridView);
            this.tpStation.Controls.Add(downTimeLabel);
            this.tpStation.Controls.Add(this.downTimeTextBox);
            this.tpStation.Controls.Add(failRateLabel);
            this.tpStation.Controls.Add(this.failRateTextBox);
            this.tpStation.Name = "tpStation";
            this.tpStation.UseVisualStyleBackColor = true;
            this.tpStation.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // componentsDataGridView
            // 
            this.componentsDataGridView.AutoGenerateColumns = false;
            this.componentsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.componentsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.usedDataGridViewCheckBoxColumn,
            this.failOpenDataGridViewTextBoxColumn,
            this.failCloseDataGridViewTextBoxColumn});
            this.componentsDataGridView.DataSource = this.componentsBindingSource;
            resources.ApplyResources(this.componentsDataGridView, "componentsDataGridView");
            this.componentsDataGridView.Name = "componentsDataGridView";
            this.componentsDataGridView.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "Id";
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            // 
            // usedDataGridViewCheckBoxColumn
            // 
            this.usedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.usedDataGridViewCheckBoxColumn.DataPropertyName = "Used";
            this.usedDataGridViewCheckBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.usedDataGridViewCheckBoxColumn, "usedDataGridViewCheckBoxColumn");
            this.usedDataGridViewCheckBoxColumn.Name = "usedDataGridViewCheckBoxColumn";
            // 
            // failOpenDataGridViewTextBoxColumn
            // 
            this.failOpenDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.failOpenDataGridViewTextBoxColumn.DataPropertyName = "FailOpen";
            resources.ApplyResources(this.failOpenDataGridViewTextBoxColumn, "failOpenDataGridViewTextBoxColumn");
            this.failOpenDataGridViewTextBoxColumn.Name = "failOpenDataGridViewTextBoxColumn";
            // 
            // failCloseDataGridViewTextBoxColumn
            // 
            this.failCloseDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.failCloseDataGridViewTextBoxColumn.DataPropertyName = "FailClose";
            resources.ApplyResources(this.failCloseDataGridViewTextBoxColumn, "failCloseDataGridViewTextBoxColumn");
            this.failCloseDataGridViewTextBoxColumn.Name = "failCloseDataGridViewTextBoxColumn";
            // 
            // componentsBindingSource
            // 
            this.componentsBindingSource.DataMember = "Components";
            this.componentsBindingSource.DataSource = this.cML_StationDataTypeBindingSource;
            // 
            // cML_StationDataTypeBindingSource
            // 
            this.cML_StationDataTypeBindingSource.DataSource = typeof(CML.StationDataType);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // inspectionsDataGridView
            // 
            this.inspectionsDataGridView.AutoGenerateColumns = false;
            this.inspectionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.inspectionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.functionalDataGridViewCheckBoxColumn,
            this.startDataGridViewTextBoxColumn,
            this.intervalDataGridViewTextBoxColumn});
            this.inspectionsDataGridView.DataSource = this.inspectionsBindingSource;
            resources.ApplyResources(this.inspectionsDataGridView, "inspectionsDataGridView");
            this.inspectionsDataGridView.Name = "inspectionsDataGridView";
            this.inspectionsDataGridView.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // functionalDataGridViewCheckBoxColumn
            // 
            this.functionalDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.functionalDataGridViewCheckBoxColumn.DataPropertyName = "Functional";
            resources.ApplyResources(this.functionalDataGridViewCheckBoxColumn, "functionalDataGridViewCheckBoxColumn");
            this.functionalDataGridViewCheckBoxColumn.Name = "functionalDataGridViewCheckBoxColumn";
            // 
            // startDataGridViewTextBoxColumn
            // 
            this.startDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.startDataGridViewTextBoxColumn.DataPropertyName = "Start";
            resources.ApplyResources(this.startDataGridViewTextBoxColumn, "startDataGridViewTextBoxColumn");
            this.startDataGridViewTextBoxColumn.Name = "startDataGridViewTextBoxColumn";
            // 
            // intervalDataGridViewTextBoxColumn
            // 
            this.intervalDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.intervalDataGridViewTextBoxColumn.DataPropertyName = "Interval";
            resources.ApplyResources(this.intervalDataGridViewTextBoxColumn, "intervalDataGridViewTextBoxColumn");
            this.intervalDataGridViewTextBoxColumn.Name = "intervalDataGridViewTextBoxColumn";
            // 
            // inspectionsBindingSource
            // 
            this.inspectionsBindingSource.DataMember = "Inspections";
            this.inspectionsBindingSource.DataSource = this.cML_StationDataTypeBindingSource;
            // 
            // downTimeTextBox
            // 
            this.downTimeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultStations.DownTime", true));
            resources.ApplyResources(this.downTimeTextBox, "downTimeTextBox");
            this.downTimeTextBox.Name = "downTimeTextBox";
            // 
            // failRateTextBox
            // 
            this.failRateTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultStations.FailRate", true));
            resources.ApplyResources(this.failRateTextBox, "failRateTextBox");
            this.failRateTextBox.Name = "failRateTextBox";
            // 
            // tpMains
            // 
            this.tpMains.Controls.Add(label5);
            this.tpMains.Controls.Add(this.edtMinLength);
            this.tpMains.Controls.Add(this.edtMaxInterval);
            this.tpMains.Controls.Add(label4);
            this.tpMains.Controls.Add(mmLabel);
            this.tpMains.Controls.Add(this.edtMinDiam);
            this.tpMains.Controls.Add(this.gbLP);
            this.tpMains.Controls.Add(this.gbHighPressure);
            resources.ApplyResources(this.tpMains, "tpMains");
            this.tpMains.Name = "tpMains";
            this.tpMains.UseVisualStyleBackColor = true;
            this.tpMains.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // edtMinLength
            // 
            this.edtMinLength.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "Lmin.m", true));
            resources.ApplyResources(this.edtMinLength, "edtMinLength");
            this.edtMinLength.Name = "edtMinLength";
            // 
            // edtMaxInterval
            // 
            this.edtMaxInterval.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "Linterval.m", true));
            resources.ApplyResources(this.edtMaxInterval, "edtMaxInterval");
            this.edtMaxInterval.Name = "edtMaxInterval";
            // 
            // edtMinDiam
            // 
            this.edtMinDiam.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "Diameter.mm", true));
            resources.ApplyResources(this.edtMinDiam, "edtMinDiam");
            this.edtMinDiam.Name = "edtMinDiam";
            // 
            // gbLP
            // 
            this.gbLP.Controls.Add(downTimeLabel2);
            this.gbLP.Controls.Add(this.downTimeTextBox2);
            this.gbLP.Controls.Add(failRateLabel2);
            this.gbLP.Controls.Add(this.failRateTextBox2);
            this.gbLP.Controls.Add(leakSizeLabel1);
            this.gbLP.Controls.Add(this.leakSizeTextBox1);
            resources.ApplyResources(this.gbLP, "gbLP");
            this.gbLP.Name = "gbLP";
            this.gbLP.TabStop = false;
            // 
            // downTimeTextBox2
            // 
            this.downTimeTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultLowPressureMains.DownTime", true));
            resources.ApplyResources(this.downTimeTextBox2, "downTimeTextBox2");
            this.downTimeTextBox2.Name = "downTimeTextBox2";
            // 
            // failRateTextBox2
            // 
            this.failRateTextBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultLowPressureMains.FailRate", true));
            resources.ApplyResources(this.failRateTextBox2, "failRateTextBox2");
            this.failRateTextBox2.Name = "failRateTextBox2";
            // 
            // leakSizeTextBox1
            // 
            this.leakSizeTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultLowPressureMains.LeakSize", true));
            resources.ApplyResources(this.leakSizeTextBox1, "leakSizeTextBox1");
            this.leakSizeTextBox1.Name = "leakSizeTextBox1";
            // 
            // gbHighPressure
            // 
            this.gbHighPressure.Controls.Add(downTimeLabel1);
            this.gbHighPressure.Controls.Add(this.downTimeTextBox1);
            this.gbHighPressure.Controls.Add(failRateLabel1);
            this.gbHighPressure.Controls.Add(this.failRateTextBox1);
            this.gbHighPressure.Controls.Add(leakSizeLabel);
            this.gbHighPressure.Controls.Add(this.leakSizeTextBox);
            resources.ApplyResources(this.gbHighPressure, "gbHighPressure");
            this.gbHighPressure.Name = "gbHighPressure";
            this.gbHighPressure.TabStop = false;
            // 
            // downTimeTextBox1
            // 
            this.downTimeTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultHighPressureMains.DownTime", true));
            resources.ApplyResources(this.downTimeTextBox1, "downTimeTextBox1");
            this.downTimeTextBox1.Name = "downTimeTextBox1";
            // 
            // failRateTextBox1
            // 
            this.failRateTextBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultHighPressureMains.FailRate", true));
            resources.ApplyResources(this.failRateTextBox1, "failRateTextBox1");
            this.failRateTextBox1.Name = "failRateTextBox1";
            // 
            // leakSizeTextBox
            // 
            this.leakSizeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cML_SettingsBindingSource, "DefaultHighPressureMains.LeakSize", true));
            resources.ApplyResources(this.leakSizeTextBox, "leakSizeTextBox");
            this.leakSizeTextBox.Name = "leakSizeTextBox";
            // 
            // tpMultiple
            // 
            this.tpMultiple.Controls.Add(this.gbAnalysisM);
            this.tpMultiple.Controls.Add(this.panel1);
            this.tpMultiple.Controls.Add(this.gbReportM);
            this.tpMultiple.Controls.Add(this.gbClimateM);
            this.tpMultiple.Controls.Add(this.gbRunsM);
            this.tpMultiple.Controls.Add(this.gbStationsM);
            this.tpMultiple.Controls.Add(this.gbSettingsM);
            resources.ApplyResources(this.tpMultiple, "tpMultiple");
            this.tpMultiple.Name = "tpMultiple";
            this.tpMultiple.UseVisualStyleBackColor = true;
            this.tpMultiple.Resize += new System.EventHandler(this.tpMultiple_Resize);
            // 
            // gbAnalysisM
            // 
            this.gbAnalysisM.Controls.Add(this.dgvSimRunResults);
            this.gbAnalysisM.Controls.Add(this.dgvSituations);
            this.gbAnalysisM.Controls.Add(this.dgvFailEvents);
            this.gbAnalysisM.Controls.Add(this.label16);
            resources.ApplyResources(this.gbAnalysisM, "gbAnalysisM");
            this.gbAnalysisM.Name = "gbAnalysisM";
            this.gbAnalysisM.TabStop = false;
            // 
            // dgvSimRunResults
            // 
            this.dgvSimRunResults.AllowUserToAddRows = false;
            this.dgvSimRunResults.AllowUserToDeleteRows = false;
            this.dgvSimRunResults.AllowUserToResizeRows = false;
            this.dgvSimRunResults.AutoGenerateColumns = false;
            this.dgvSimRunResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSimRunResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.item1DataGridViewTextBoxColumn,
            this.item2DataGridViewTextBoxColumn,
            this.item3DataGridViewTextBoxColumn});
            this.dgvSimRunResults.DataSource = this.dbSimRunResultsBindingSource;
            resources.ApplyResources(this.dgvSimRunResults, "dgvSimRunResults");
            this.dgvSimRunResults.Name = "dgvSimRunResults";
            this.dgvSimRunResults.ReadOnly = true;
            this.dgvSimRunResults.RowHeadersVisible = false;
            this.dgvSimRunResults.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvKeyPress);
            // 
            // item1DataGridViewTextBoxColumn
            // 
            this.item1DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.item1DataGridViewTextBoxColumn.DataPropertyName = "Item1";
            resources.ApplyResources(this.item1DataGridViewTextBoxColumn, "item1DataGridViewTextBoxColumn");
            this.item1DataGridViewTextBoxColumn.Name = "item1DataGridViewTextBoxColumn";
            this.item1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // item2DataGridViewTextBoxColumn
            // 
            this.item2DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.item2DataGridViewTextBoxColumn.DataPropertyName = "Item2";
            resources.ApplyResources(this.item2DataGridViewTextBoxColumn, "item2DataGridViewTextBoxColumn");
            this.item2DataGridViewTextBoxColumn.Name = "item2DataGridViewTextBoxColumn";
            this.item2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // item3DataGridViewTextBoxColumn
            // 
            this.item3DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.item3DataGridViewTextBoxColumn.DataPropertyName = "Item3";
            resources.ApplyResources(this.item3DataGridViewTextBoxColumn, "item3DataGridViewTextBoxColumn");
            this.item3DataGridViewTextBoxColumn.Name = "item3DataGridViewTextBoxColumn";
            this.item3DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dbSimRunResultsBindingSource
            // 
            this.dbSimRunResultsBindingSource.DataMember = "dbSimRunResults";
            this.dbSimRunResultsBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // cMLMultipleBindingSource
            // 
            this.cMLMultipleBindingSource.DataSource = typeof(CML.CMLMultiple);
            // 
            // dgvSituations
            // 
            this.dgvSituations.AllowUserToAddRows = false;
            this.dgvSituations.AllowUserToDeleteRows = false;
            this.dgvSituations.AllowUserToResizeRows = false;
            this.dgvSituations.AutoGenerateColumns = false;
            this.dgvSituations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSituations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.descriptorDataGridViewTextBoxColumn});
            this.dgvSituations.DataSource = this.dbSituationsBindingSource;
            resources.ApplyResources(this.dgvSituations, "dgvSituations");
            this.dgvSituations.Name = "dgvSituations";
            this.dgvSituations.ReadOnly = true;
            this.dgvSituations.RowHeadersVisible = false;
            this.dgvSituations.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvKeyPress);
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column2.DataPropertyName = "idx";
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // descriptorDataGridViewTextBoxColumn
            // 
            this.descriptorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptorDataGridViewTextBoxColumn.DataPropertyName = "Descriptor";
            resources.ApplyResources(this.descriptorDataGridViewTextBoxColumn, "descriptorDataGridViewTextBoxColumn");
            this.descriptorDataGridViewTextBoxColumn.Name = "descriptorDataGridViewTextBoxColumn";
            this.descriptorDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dbSituationsBindingSource
            // 
            this.dbSituationsBindingSource.DataMember = "dbSituations";
            this.dbSituationsBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // dgvFailEvents
            // 
            this.dgvFailEvents.AllowUserToAddRows = false;
            this.dgvFailEvents.AllowUserToDeleteRows = false;
            this.dgvFailEvents.AllowUserToResizeRows = false;
            this.dgvFailEvents.AutoGenerateColumns = false;
            this.dgvFailEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFailEvents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.gvFailObjectDataGridViewTextBoxColumn,
            this.gvLocationDataGridViewTextBoxColumn,
            this.gvCodeDataGridViewTextBoxColumn,
            this.gvWeight});
            this.dgvFailEvents.DataSource = this.dbFailEventsBindingSource;
            resources.ApplyResources(this.dgvFailEvents, "dgvFailEvents");
            this.dgvFailEvents.Name = "dgvFailEvents";
            this.dgvFailEvents.ReadOnly = true;
            this.dgvFailEvents.RowHeadersVisible = false;
            this.dgvFailEvents.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvKeyPress);
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Column3.DataPropertyName = "idx";
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // gvFailObjectDataGridViewTextBoxColumn
            // 
            this.gvFailObjectDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.gvFailObjectDataGridViewTextBoxColumn.DataPropertyName = "gvFailObject";
            this.gvFailObjectDataGridViewTextBoxColumn.FillWeight = 20F;
            resources.ApplyResources(this.gvFailObjectDataGridViewTextBoxColumn, "gvFailObjectDataGridViewTextBoxColumn");
            this.gvFailObjectDataGridViewTextBoxColumn.Name = "gvFailObjectDataGridViewTextBoxColumn";
            this.gvFailObjectDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // gvLocationDataGridViewTextBoxColumn
            // 
            this.gvLocationDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gvLocationDataGridViewTextBoxColumn.DataPropertyName = "gvLocation";
            resources.ApplyResources(this.gvLocationDataGridViewTextBoxColumn, "gvLocationDataGridViewTextBoxColumn");
            this.gvLocationDataGridViewTextBoxColumn.Name = "gvLocationDataGridViewTextBoxColumn";
            this.gvLocationDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // gvCodeDataGridViewTextBoxColumn
            // 
            this.gvCodeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gvCodeDataGridViewTextBoxColumn.DataPropertyName = "gvCode";
            resources.ApplyResources(this.gvCodeDataGridViewTextBoxColumn, "gvCodeDataGridViewTextBoxColumn");
            this.gvCodeDataGridViewTextBoxColumn.Name = "gvCodeDataGridViewTextBoxColumn";
            this.gvCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // gvWeight
            // 
            this.gvWeight.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.gvWeight.DataPropertyName = "gvWeight";
            this.gvWeight.FillWeight = 50F;
            resources.ApplyResources(this.gvWeight, "gvWeight");
            this.gvWeight.Name = "gvWeight";
            this.gvWeight.ReadOnly = true;
            // 
            // dbFailEventsBindingSource
            // 
            this.dbFailEventsBindingSource.DataMember = "dbFailEvents";
            this.dbFailEventsBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.label16.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btnDelMT);
            this.panel1.Controls.Add(this.btnOpenM);
            this.panel1.Controls.Add(this.btnSaveM);
            this.panel1.Controls.Add(this.btnDelM);
            this.panel1.Controls.Add(this.btnCloseM);
            this.panel1.Controls.Add(this.btnReptM);
            this.panel1.Controls.Add(this.btnStopM);
            this.panel1.Controls.Add(this.btnCalcM);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnDelMT
            // 
            resources.ApplyResources(this.btnDelMT, "btnDelMT");
            this.btnDelMT.Name = "btnDelMT";
            this.toolTip1.SetToolTip(this.btnDelMT, resources.GetString("btnDelMT.ToolTip"));
            this.btnDelMT.UseVisualStyleBackColor = true;
            this.btnDelMT.Click += new System.EventHandler(this.btnDelM_Click);
            // 
            // btnOpenM
            // 
            resources.ApplyResources(this.btnOpenM, "btnOpenM");
            this.btnOpenM.Name = "btnOpenM";
            this.toolTip1.SetToolTip(this.btnOpenM, resources.GetString("btnOpenM.ToolTip"));
            this.btnOpenM.UseVisualStyleBackColor = true;
            this.btnOpenM.Click += new System.EventHandler(this.btnOpenM_Click);
            // 
            // btnSaveM
            // 
            resources.ApplyResources(this.btnSaveM, "btnSaveM");
            this.btnSaveM.Name = "btnSaveM";
            this.toolTip1.SetToolTip(this.btnSaveM, resources.GetString("btnSaveM.ToolTip"));
            this.btnSaveM.UseVisualStyleBackColor = true;
            this.btnSaveM.Click += new System.EventHandler(this.btnSaveM_Click);
            // 
            // btnDelM
            // 
            resources.ApplyResources(this.btnDelM, "btnDelM");
            this.btnDelM.Name = "btnDelM";
            this.toolTip1.SetToolTip(this.btnDelM, resources.GetString("btnDelM.ToolTip"));
            this.btnDelM.UseVisualStyleBackColor = true;
            this.btnDelM.Click += new System.EventHandler(this.btnDelM_Click);
            // 
            // btnCloseM
            // 
            resources.ApplyResources(this.btnCloseM, "btnCloseM");
            this.btnCloseM.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCloseM.Name = "btnCloseM";
            this.toolTip1.SetToolTip(this.btnCloseM, resources.GetString("btnCloseM.ToolTip"));
            this.btnCloseM.UseVisualStyleBackColor = true;
            this.btnCloseM.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnReptM
            // 
            resources.ApplyResources(this.btnReptM, "btnReptM");
            this.btnReptM.Name = "btnReptM";
            this.toolTip1.SetToolTip(this.btnReptM, resources.GetString("btnReptM.ToolTip"));
            this.btnReptM.UseVisualStyleBackColor = true;
            this.btnReptM.Click += new System.EventHandler(this.btnReptM_Click);
            // 
            // btnStopM
            // 
            resources.ApplyResources(this.btnStopM, "btnStopM");
            this.btnStopM.Name = "btnStopM";
            this.toolTip1.SetToolTip(this.btnStopM, resources.GetString("btnStopM.ToolTip"));
            this.btnStopM.UseVisualStyleBackColor = true;
            this.btnStopM.Click += new System.EventHandler(this.btnStopM_Click);
            // 
            // btnCalcM
            // 
            resources.ApplyResources(this.btnCalcM, "btnCalcM");
            this.btnCalcM.Name = "btnCalcM";
            this.toolTip1.SetToolTip(this.btnCalcM, resources.GetString("btnCalcM.ToolTip"));
            this.btnCalcM.UseVisualStyleBackColor = true;
            this.btnCalcM.Click += new System.EventHandler(this.btnCalcM_Click);
            // 
            // gbReportM
            // 
            this.gbReportM.Controls.Add(this.chRisk);
            this.gbReportM.Controls.Add(this.chLostByDay);
            this.gbReportM.Controls.Add(this.chTday);
            this.gbReportM.Controls.Add(this.dgvStationsByDay);
            this.gbReportM.Controls.Add(this.rtbReportM);
            this.gbReportM.Controls.Add(this.label15);
            resources.ApplyResources(this.gbReportM, "gbReportM");
            this.gbReportM.Name = "gbReportM";
            this.gbReportM.TabStop = false;
            // 
            // chRisk
            // 
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisX.Maximum = 0.1;
            chartArea1.AxisX.Minimum = 1E-06;
            chartArea1.AxisX.Title = "Freq";
            chartArea1.AxisY.IsLogarithmic = true;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisY.Maximum = 10000D;
            chartArea1.AxisY.Minimum = 1D;
            chartArea1.AxisY.Title = "Effect (CDL)";
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            this.chRisk.ChartAreas.Add(chartArea1);
            this.chRisk.ContextMenuStrip = this.contextMenuStrip1;
            this.chRisk.DataSource = this.situationsRiskBindingSource;
            resources.ApplyResources(this.chRisk, "chRisk");
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chRisk.Legends.Add(legend1);
            this.chRisk.Name = "chRisk";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series1.Color = System.Drawing.Color.Red;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series1.XValueMember = "Item2";
            series1.YValueMembers = "Item3";
            this.chRisk.Series.Add(series1);
            this.chRisk.DoubleClick += new System.EventHandler(this.Report_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscmiToClipboard});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // tscmiToClipboard
            // 
            this.tscmiToClipboard.Name = "tscmiToClipboard";
            resources.ApplyResources(this.tscmiToClipboard, "tscmiToClipboard");
            this.tscmiToClipboard.Click += new System.EventHandler(this.tscmiToClipboard_Click);
            // 
            // situationsRiskBindingSource
            // 
            this.situationsRiskBindingSource.DataMember = "SituationsRisk";
            this.situationsRiskBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // chLostByDay
            // 
            chartArea2.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea2.AxisY.Title = "CDL (avg)";
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "ChartArea1";
            this.chLostByDay.ChartAreas.Add(chartArea2);
            this.chLostByDay.ContextMenuStrip = this.contextMenuStrip1;
            this.chLostByDay.DataSource = this.listLostByDayBindingSource;
            resources.ApplyResources(this.chLostByDay, "chLostByDay");
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            this.chLostByDay.Legends.Add(legend2);
            this.chLostByDay.Name = "chLostByDay";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            series2.YValueMembers = "Item1";
            this.chLostByDay.Series.Add(series2);
            this.chLostByDay.DoubleClick += new System.EventHandler(this.Report_DoubleClick);
            // 
            // listLostByDayBindingSource
            // 
            this.listLostByDayBindingSource.DataMember = "ListLostByDay";
            this.listLostByDayBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // chTday
            // 
            chartArea3.AxisX.IsStartedFromZero = false;
            chartArea3.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea3.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea3.AxisY.Title = "Tday (avg) [oC]";
            chartArea3.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea3.Name = "ChartArea1";
            this.chTday.ChartAreas.Add(chartArea3);
            this.chTday.ContextMenuStrip = this.contextMenuStrip1;
            this.chTday.DataSource = this.tdayAverageBindingSource;
            resources.ApplyResources(this.chTday, "chTday");
            legend3.Enabled = false;
            legend3.Name = "Legend1";
            this.chTday.Legends.Add(legend3);
            this.chTday.Name = "chTday";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            series3.YValueMembers = "Celsius";
            this.chTday.Series.Add(series3);
            this.chTday.DoubleClick += new System.EventHandler(this.Report_DoubleClick);
            // 
            // tdayAverageBindingSource
            // 
            this.tdayAverageBindingSource.DataMember = "TdayAverage";
            this.tdayAverageBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // dgvStationsByDay
            // 
            this.dgvStationsByDay.AllowUserToAddRows = false;
            this.dgvStationsByDay.AllowUserToDeleteRows = false;
            this.dgvStationsByDay.AllowUserToResizeRows = false;
            this.dgvStationsByDay.AutoGenerateColumns = false;
            this.dgvStationsByDay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStationsByDay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStation,
            this.colMDays,
            this.keyDataGridViewTextBoxColumn});
            this.dgvStationsByDay.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvStationsByDay.DataSource = this.listStationsByDayBindingSource;
            resources.ApplyResources(this.dgvStationsByDay, "dgvStationsByDay");
            this.dgvStationsByDay.Name = "dgvStationsByDay";
            this.dgvStationsByDay.RowHeadersVisible = false;
            this.dgvStationsByDay.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvStationsByDay_CellValueNeeded);
            this.dgvStationsByDay.DoubleClick += new System.EventHandler(this.Report_DoubleClick);
            // 
            // colStation
            // 
            this.colStation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colStation, "colStation");
            this.colStation.Name = "colStation";
            this.colStation.ReadOnly = true;
            // 
            // colMDays
            // 
            this.colMDays.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colMDays, "colMDays");
            this.colMDays.Name = "colMDays";
            this.colMDays.ReadOnly = true;
            // 
            // keyDataGridViewTextBoxColumn
            // 
            this.keyDataGridViewTextBoxColumn.DataPropertyName = "Key";
            resources.ApplyResources(this.keyDataGridViewTextBoxColumn, "keyDataGridViewTextBoxColumn");
            this.keyDataGridViewTextBoxColumn.Name = "keyDataGridViewTextBoxColumn";
            this.keyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // listStationsByDayBindingSource
            // 
            this.listStationsByDayBindingSource.DataMember = "ListStationsByDay";
            this.listStationsByDayBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // rtbReportM
            // 
            this.rtbReportM.BackColor = System.Drawing.SystemColors.Info;
            this.rtbReportM.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.rtbReportM, "rtbReportM");
            this.rtbReportM.Name = "rtbReportM";
            this.rtbReportM.ReadOnly = true;
            this.rtbReportM.DoubleClick += new System.EventHandler(this.Report_DoubleClick);
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.label15.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // gbClimateM
            // 
            this.gbClimateM.Controls.Add(cTdPeriodLabel);
            this.gbClimateM.Controls.Add(this.cTdPeriodTextBox);
            this.gbClimateM.Controls.Add(cTdPeakDayLabel);
            this.gbClimateM.Controls.Add(this.cTdPeakDayTextBox);
            this.gbClimateM.Controls.Add(cTdCorrLabel);
            this.gbClimateM.Controls.Add(this.cTdCorrTextBox);
            this.gbClimateM.Controls.Add(this.edtCTdRms);
            this.gbClimateM.Controls.Add(this.edtCTdMin);
            this.gbClimateM.Controls.Add(this.edtCTdMax);
            this.gbClimateM.Controls.Add(label12);
            this.gbClimateM.Controls.Add(label11);
            this.gbClimateM.Controls.Add(celsiusLabel2);
            this.gbClimateM.Controls.Add(this.dgvCTds);
            this.gbClimateM.Controls.Add(this.label8);
            this.gbClimateM.Controls.Add(this.cbUseClimateM);
            resources.ApplyResources(this.gbClimateM, "gbClimateM");
            this.gbClimateM.Name = "gbClimateM";
            this.gbClimateM.TabStop = false;
            // 
            // cTdPeriodTextBox
            // 
            this.cTdPeriodTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdPeriod", true));
            resources.ApplyResources(this.cTdPeriodTextBox, "cTdPeriodTextBox");
            this.cTdPeriodTextBox.Name = "cTdPeriodTextBox";
            // 
            // cTdPeakDayTextBox
            // 
            this.cTdPeakDayTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdPeakDay", true));
            resources.ApplyResources(this.cTdPeakDayTextBox, "cTdPeakDayTextBox");
            this.cTdPeakDayTextBox.Name = "cTdPeakDayTextBox";
            // 
            // cTdCorrTextBox
            // 
            this.cTdCorrTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdCorr", true));
            resources.ApplyResources(this.cTdCorrTextBox, "cTdCorrTextBox");
            this.cTdCorrTextBox.Name = "cTdCorrTextBox";
            // 
            // edtCTdRms
            // 
            this.edtCTdRms.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdRms", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            resources.ApplyResources(this.edtCTdRms, "edtCTdRms");
            this.edtCTdRms.Name = "edtCTdRms";
            // 
            // edtCTdMin
            // 
            this.edtCTdMin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdMin", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            resources.ApplyResources(this.edtCTdMin, "edtCTdMin");
            this.edtCTdMin.Name = "edtCTdMin";
            // 
            // edtCTdMax
            // 
            this.edtCTdMax.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "CTdMax", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            resources.ApplyResources(this.edtCTdMax, "edtCTdMax");
            this.edtCTdMax.Name = "edtCTdMax";
            // 
            // dgvCTds
            // 
            this.dgvCTds.AllowUserToResizeRows = false;
            this.dgvCTds.AutoGenerateColumns = false;
            this.dgvCTds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCTds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.celsiusDataGridViewTextBoxColumn});
            this.dgvCTds.DataMember = "CTds";
            this.dgvCTds.DataSource = this.cMLMultipleBindingSource;
            resources.ApplyResources(this.dgvCTds, "dgvCTds");
            this.dgvCTds.Name = "dgvCTds";
            this.dgvCTds.RowHeadersVisible = false;
            // 
            // celsiusDataGridViewTextBoxColumn
            // 
            this.celsiusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.celsiusDataGridViewTextBoxColumn.DataPropertyName = "Celsius";
            dataGridViewCellStyle1.Format = "0.0";
            this.celsiusDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.celsiusDataGridViewTextBoxColumn, "celsiusDataGridViewTextBoxColumn");
            this.celsiusDataGridViewTextBoxColumn.Name = "celsiusDataGridViewTextBoxColumn";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // cbUseClimateM
            // 
            this.cbUseClimateM.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.cMLMultipleBindingSource, "UseClimate", true));
            resources.ApplyResources(this.cbUseClimateM, "cbUseClimateM");
            this.cbUseClimateM.Name = "cbUseClimateM";
            this.cbUseClimateM.UseVisualStyleBackColor = true;
            // 
            // gbRunsM
            // 
            this.gbRunsM.Controls.Add(this.dgvRuntypes);
            this.gbRunsM.Controls.Add(this.label9);
            resources.ApplyResources(this.gbRunsM, "gbRunsM");
            this.gbRunsM.Name = "gbRunsM";
            this.gbRunsM.TabStop = false;
            // 
            // dgvRuntypes
            // 
            this.dgvRuntypes.AllowUserToResizeColumns = false;
            this.dgvRuntypes.AllowUserToResizeRows = false;
            this.dgvRuntypes.AutoGenerateColumns = false;
            this.dgvRuntypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRuntypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codeDataGridViewTextBoxColumn,
            this.Reg,
            this.Saf,
            this.SafDev,
            this.fail0DataGridViewTextBoxColumn,
            this.fail1DataGridViewTextBoxColumn,
            this.fail2DataGridViewTextBoxColumn});
            this.dgvRuntypes.DataSource = this.runtypesBindingSource;
            resources.ApplyResources(this.dgvRuntypes, "dgvRuntypes");
            this.dgvRuntypes.Name = "dgvRuntypes";
            // 
            // codeDataGridViewTextBoxColumn
            // 
            this.codeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
            resources.ApplyResources(this.codeDataGridViewTextBoxColumn, "codeDataGridViewTextBoxColumn");
            this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
            // 
            // Reg
            // 
            this.Reg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Reg.DataPropertyName = "Reg_mbar";
            resources.ApplyResources(this.Reg, "Reg");
            this.Reg.Name = "Reg";
            // 
            // Saf
            // 
            this.Saf.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Saf.DataPropertyName = "Saf_mbar";
            resources.ApplyResources(this.Saf, "Saf");
            this.Saf.Name = "Saf";
            // 
            // SafDev
            // 
            this.SafDev.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.SafDev.DataPropertyName = "SafDev_mbar";
            resources.ApplyResources(this.SafDev, "SafDev");
            this.SafDev.Name = "SafDev";
            // 
            // fail0DataGridViewTextBoxColumn
            // 
            this.fail0DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fail0DataGridViewTextBoxColumn.DataPropertyName = "Fail0";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fail0DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.fail0DataGridViewTextBoxColumn, "fail0DataGridViewTextBoxColumn");
            this.fail0DataGridViewTextBoxColumn.Name = "fail0DataGridViewTextBoxColumn";
            // 
            // fail1DataGridViewTextBoxColumn
            // 
            this.fail1DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fail1DataGridViewTextBoxColumn.DataPropertyName = "Fail1";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fail1DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.fail1DataGridViewTextBoxColumn, "fail1DataGridViewTextBoxColumn");
            this.fail1DataGridViewTextBoxColumn.Name = "fail1DataGridViewTextBoxColumn";
            // 
            // fail2DataGridViewTextBoxColumn
            // 
            this.fail2DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fail2DataGridViewTextBoxColumn.DataPropertyName = "Fail2";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fail2DataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.fail2DataGridViewTextBoxColumn, "fail2DataGridViewTextBoxColumn");
            this.fail2DataGridViewTextBoxColumn.Name = "fail2DataGridViewTextBoxColumn";
            // 
            // runtypesBindingSource
            // 
            this.runtypesBindingSource.DataMember = "Runtypes";
            this.runtypesBindingSource.DataSource = this.cMLMultipleBindingSource;
            this.runtypesBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.runtypesBindingSource_AddingNew);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.label9.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // gbStationsM
            // 
            this.gbStationsM.Controls.Add(this.inspBindingNavigator);
            this.gbStationsM.Controls.Add(this.dgvInspM);
            this.gbStationsM.Controls.Add(this.panel3);
            this.gbStationsM.Controls.Add(this.dgvStationSettings);
            this.gbStationsM.Controls.Add(this.label10);
            resources.ApplyResources(this.gbStationsM, "gbStationsM");
            this.gbStationsM.Name = "gbStationsM";
            this.gbStationsM.TabStop = false;
            // 
            // inspBindingNavigator
            // 
            this.inspBindingNavigator.AddNewItem = this.bindingNavigatorAddNewItem;
            this.inspBindingNavigator.BindingSource = this.inspBindingSource;
            this.inspBindingNavigator.CountItem = null;
            this.inspBindingNavigator.DeleteItem = this.bindingNavigatorDeleteItem;
            this.inspBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem});
            resources.ApplyResources(this.inspBindingNavigator, "inspBindingNavigator");
            this.inspBindingNavigator.MoveFirstItem = null;
            this.inspBindingNavigator.MoveLastItem = null;
            this.inspBindingNavigator.MoveNextItem = null;
            this.inspBindingNavigator.MovePreviousItem = null;
            this.inspBindingNavigator.Name = "inspBindingNavigator";
            this.inspBindingNavigator.PositionItem = null;
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            // 
            // inspBindingSource
            // 
            this.inspBindingSource.DataMember = "Insp";
            this.inspBindingSource.DataSource = this.stationsMBindingSource;
            this.inspBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.inspBindingSource_AddingNew);
            // 
            // stationsMBindingSource
            // 
            this.stationsMBindingSource.DataMember = "StationsM";
            this.stationsMBindingSource.DataSource = this.cMLMultipleBindingSource;
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            // 
            // dgvInspM
            // 
            this.dgvInspM.AutoGenerateColumns = false;
            this.dgvInspM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInspM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.totalDaysDataGridViewTextBoxColumn});
            this.dgvInspM.DataSource = this.inspBindingSource;
            resources.ApplyResources(this.dgvInspM, "dgvInspM");
            this.dgvInspM.Name = "dgvInspM";
            this.dgvInspM.RowHeadersVisible = false;
            // 
            // totalDaysDataGridViewTextBoxColumn
            // 
            this.totalDaysDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.totalDaysDataGridViewTextBoxColumn.DataPropertyName = "TotalDays";
            dataGridViewCellStyle6.Format = "0";
            this.totalDaysDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.totalDaysDataGridViewTextBoxColumn, "totalDaysDataGridViewTextBoxColumn");
            this.totalDaysDataGridViewTextBoxColumn.Name = "totalDaysDataGridViewTextBoxColumn";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.simInspTextBox);
            this.panel3.Controls.Add(this.repairAllCheckBox);
            this.panel3.Controls.Add(simInspLabel);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // simInspTextBox
            // 
            this.simInspTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "SimInsp", true));
            resources.ApplyResources(this.simInspTextBox, "simInspTextBox");
            this.simInspTextBox.Name = "simInspTextBox";
            // 
            // repairAllCheckBox
            // 
            this.repairAllCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cMLMultipleBindingSource, "RepairAll", true));
            resources.ApplyResources(this.repairAllCheckBox, "repairAllCheckBox");
            this.repairAllCheckBox.Name = "repairAllCheckBox";
            this.toolTip1.SetToolTip(this.repairAllCheckBox, resources.GetString("repairAllCheckBox.ToolTip"));
            this.repairAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // dgvStationSettings
            // 
            this.dgvStationSettings.AllowUserToAddRows = false;
            this.dgvStationSettings.AllowUserToDeleteRows = false;
            this.dgvStationSettings.AllowUserToResizeRows = false;
            this.dgvStationSettings.AutoGenerateColumns = false;
            this.dgvStationSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStationSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.stationDataGridViewTextBoxColumn,
            this.runDataGridViewTextBoxColumn,
            this.closedDataGridViewCheckBoxColumn,
            this.Age_Yr});
            this.dgvStationSettings.DataSource = this.stationsMBindingSource;
            resources.ApplyResources(this.dgvStationSettings, "dgvStationSettings");
            this.dgvStationSettings.Name = "dgvStationSettings";
            // 
            // stationDataGridViewTextBoxColumn
            // 
            this.stationDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.stationDataGridViewTextBoxColumn.DataPropertyName = "Station";
            this.stationDataGridViewTextBoxColumn.FillWeight = 150F;
            resources.ApplyResources(this.stationDataGridViewTextBoxColumn, "stationDataGridViewTextBoxColumn");
            this.stationDataGridViewTextBoxColumn.Name = "stationDataGridViewTextBoxColumn";
            this.stationDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // runDataGridViewTextBoxColumn
            // 
            this.runDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.runDataGridViewTextBoxColumn.DataPropertyName = "Run";
            this.runDataGridViewTextBoxColumn.DataSource = this.runtypesBindingSource1;
            this.runDataGridViewTextBoxColumn.DisplayMember = "Code";
            resources.ApplyResources(this.runDataGridViewTextBoxColumn, "runDataGridViewTextBoxColumn");
            this.runDataGridViewTextBoxColumn.Name = "runDataGridViewTextBoxColumn";
            this.runDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.runDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.runDataGridViewTextBoxColumn.ValueMember = "This";
            // 
            // runtypesBindingSource1
            // 
            this.runtypesBindingSource1.DataMember = "Runtypes";
            this.runtypesBindingSource1.DataSource = this.cMLMultipleBindingSource;
            // 
            // closedDataGridViewCheckBoxColumn
            // 
            this.closedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.closedDataGridViewCheckBoxColumn.DataPropertyName = "Closed";
            this.closedDataGridViewCheckBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.closedDataGridViewCheckBoxColumn, "closedDataGridViewCheckBoxColumn");
            this.closedDataGridViewCheckBoxColumn.Name = "closedDataGridViewCheckBoxColumn";
            // 
            // Age_Yr
            // 
            this.Age_Yr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Age_Yr.DataPropertyName = "Age_Yr";
            dataGridViewCellStyle7.Format = "0.0";
            this.Age_Yr.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.Age_Yr, "Age_Yr");
            this.Age_Yr.Name = "Age_Yr";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.label10.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // gbSettingsM
            // 
            this.gbSettingsM.Controls.Add(kelvinLabel1);
            this.gbSettingsM.Controls.Add(this.edtSimTdAdd);
            this.gbSettingsM.Controls.Add(label14);
            this.gbSettingsM.Controls.Add(label13);
            this.gbSettingsM.Controls.Add(this.edtSimTdMin);
            this.gbSettingsM.Controls.Add(this.edtSimTdMax);
            this.gbSettingsM.Controls.Add(kelvinLabel);
            this.gbSettingsM.Controls.Add(this.edtSimTdInt);
            this.gbSettingsM.Controls.Add(this.keepResultCheckBox);
            this.gbSettingsM.Controls.Add(this.cobSubgridM);
            this.gbSettingsM.Controls.Add(this.label7);
            this.gbSettingsM.Controls.Add(simSizeLabel);
            this.gbSettingsM.Controls.Add(this.nudSimRuns);
            this.gbSettingsM.Controls.Add(this.label6);
            this.gbSettingsM.Controls.Add(this.simSizeNumericUpDown);
            resources.ApplyResources(this.gbSettingsM, "gbSettingsM");
            this.gbSettingsM.Name = "gbSettingsM";
            this.gbSettingsM.TabStop = false;
            // 
            // edtSimTdAdd
            // 
            this.edtSimTdAdd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "SimTdAdd", true));
            resources.ApplyResources(this.edtSimTdAdd, "edtSimTdAdd");
            this.edtSimTdAdd.Name = "edtSimTdAdd";
            this.toolTip1.SetToolTip(this.edtSimTdAdd, resources.GetString("edtSimTdAdd.ToolTip"));
            // 
            // edtSimTdMin
            // 
            this.edtSimTdMin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "SimTdMin", true));
            resources.ApplyResources(this.edtSimTdMin, "edtSimTdMin");
            this.edtSimTdMin.Name = "edtSimTdMin";
            this.toolTip1.SetToolTip(this.edtSimTdMin, resources.GetString("edtSimTdMin.ToolTip"));
            // 
            // edtSimTdMax
            // 
            this.edtSimTdMax.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "SimTdMax", true));
            resources.ApplyResources(this.edtSimTdMax, "edtSimTdMax");
            this.edtSimTdMax.Name = "edtSimTdMax";
            this.toolTip1.SetToolTip(this.edtSimTdMax, resources.GetString("edtSimTdMax.ToolTip"));
            // 
            // edtSimTdInt
            // 
            this.edtSimTdInt.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cMLMultipleBindingSource, "SimTdInt", true));
            resources.ApplyResources(this.edtSimTdInt, "edtSimTdInt");
            this.edtSimTdInt.Name = "edtSimTdInt";
            // 
            // keepResultCheckBox
            // 
            this.keepResultCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.cMLMultipleBindingSource, "KeepResult", true));
            resources.ApplyResources(this.keepResultCheckBox, "keepResultCheckBox");
            this.keepResultCheckBox.Name = "keepResultCheckBox";
            this.toolTip1.SetToolTip(this.keepResultCheckBox, resources.GetString("keepResultCheckBox.ToolTip"));
            this.keepResultCheckBox.UseVisualStyleBackColor = true;
            // 
            // cobSubgridM
            // 
            this.cobSubgridM.DataSource = this.subGridBindingSource;
            this.cobSubgridM.DisplayMember = "NomPresId";
            this.cobSubgridM.FormattingEnabled = true;
            resources.ApplyResources(this.cobSubgridM, "cobSubgridM");
            this.cobSubgridM.Name = "cobSubgridM";
            this.cobSubgridM.ValueMember = "This";
            this.cobSubgridM.SelectedIndexChanged += new System.EventHandler(this.cobSubgridM_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.label7.Click += new System.EventHandler(this.Label_DoubleClick);
            // 
            // nudSimRuns
            // 
            this.nudSimRuns.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.cMLMultipleBindingSource, "SimRuns", true));
            resources.ApplyResources(this.nudSimRuns, "nudSimRuns");
            this.nudSimRuns.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudSimRuns.Name = "nudSimRuns";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // simSizeNumericUpDown
            // 
            this.simSizeNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.cMLMultipleBindingSource, "SimSize", true));
            resources.ApplyResources(this.simSizeNumericUpDown, "simSizeNumericUpDown");
            this.simSizeNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.simSizeNumericUpDown.Name = "simSizeNumericUpDown";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statuslabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statuslabel
            // 
            this.statuslabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statuslabel.Name = "statuslabel";
            resources.ApplyResources(this.statuslabel, "statuslabel");
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 5000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "dat";
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "dat";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // CMLForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "CMLForm";
            this.TopMost = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CMLForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CMLForm_FormClosed);
            this.Load += new System.EventHandler(this.CMLForm_Load);
            this.MouseEnter += new System.EventHandler(this.SetFormFocus);
            this.tabControl1.ResumeLayout(false);
            this.tpCalc.ResumeLayout(false);
            this.gbCML.ResumeLayout(false);
            this.gbCML.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cML_SettingsBindingSource)).EndInit();
            this.gbStations.ResumeLayout(false);
            this.gbCapacity.ResumeLayout(false);
            this.gbCapacity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tpCML.ResumeLayout(false);
            this.tpCML.PerformLayout();
            this.tpClimate.ResumeLayout(false);
            this.tpClimate.PerformLayout();
            this.tpStation.ResumeLayout(false);
            this.tpStation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.componentsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.componentsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cML_StationDataTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inspectionsBindingSource)).EndInit();
            this.tpMains.ResumeLayout(false);
            this.tpMains.PerformLayout();
            this.gbLP.ResumeLayout(false);
            this.gbLP.PerformLayout();
            this.gbHighPressure.ResumeLayout(false);
            this.gbHighPressure.PerformLayout();
            this.tpMultiple.ResumeLayout(false);
            this.gbAnalysisM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSimRunResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSimRunResultsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMLMultipleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSituations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSituationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFailEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbFailEventsBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.gbReportM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chRisk)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.situationsRiskBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chLostByDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listLostByDayBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chTday)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tdayAverageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationsByDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listStationsByDayBindingSource)).EndInit();
            this.gbClimateM.ResumeLayout(false);
            this.gbClimateM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCTds)).EndInit();
            this.gbRunsM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRuntypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtypesBindingSource)).EndInit();
            this.gbStationsM.ResumeLayout(false);
            this.gbStationsM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inspBindingNavigator)).EndInit();
            this.inspBindingNavigator.ResumeLayout(false);
            this.inspBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inspBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationsMBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInspM)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtypesBindingSource1)).EndInit();
            this.gbSettingsM.ResumeLayout(false);
            this.gbSettingsM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSimRuns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simSizeNumericUpDown)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label mLabel2;
        private Label mLabel1;
        private Label celsiusLabel5;
        private Label celsiusLabel4;
        private Label mLabel;
        private Label accuracyLabel;

        private TabControl tabControl1;
        private TabPage tpCalc;
        private TabPage tpCML;
        private TabPage tpClimate;
        private TabPage tpStation;
        private TabPage tpMains;
        private StatusStrip statusStrip1;
        private GroupBox gbLP;
        private GroupBox gbHighPressure;
        private TextBox celsiusTextBox1;
        private TextBox edtTamp;
        private TextBox idTextBox;
        private TextBox edtTrms;
        private TextBox celsiusTextBox3;
        private TextBox drmsTextBox;
        private TextBox dampTextBox;
        private TextBox downTimeTextBox;
        private BindingSource cML_StationDataTypeBindingSource;
        private TextBox failRateTextBox;
        private DataGridView inspectionsDataGridView;
        private BindingSource inspectionsBindingSource;
        private DataGridView componentsDataGridView;
        private BindingSource componentsBindingSource;
        private CheckBox useTemperatureTailsCheckBox;
        private BindingSource cML_SettingsBindingSource;
        private GroupBox gbCML;
        private Panel panel2;
        private Button btnStop;
        private Button btnCalc;
        private TextBox downTimeTextBox2;
        private TextBox failRateTextBox2;
        private TextBox leakSizeTextBox1;
        private TextBox downTimeTextBox1;
        private TextBox failRateTextBox1;
        private TextBox leakSizeTextBox;
        private GroupBox gbStations;
        private GroupBox gbCapacity;
        private TextBox mTextBox2;
        private TextBox mTextBox1;
        private TextBox celsiusTextBox5;
        private TextBox celsiusTextBox4;
        private TextBox mTextBox;
        private TextBox accuracyTextBox;
        private CheckBox useExternalDemandCheckBox;
        private CheckBox useHeightCheckBox;
        private CheckBox useProjectedCheckBox;
        private CheckBox useRegulatorsCheckBox;
        private CheckBox useStationLimitsCheckBox;
        private TextBox commentsTextBox;
        private Label label2;
        private Label label1;
        private CheckBox useStationsCheckBox;
        private CheckBox useMainsCheckBox;
        private CheckBox useClimateCheckBox;
        private TextBox lastWeekTextBox;
        private TextBox firstWeekTextBox;

        private CheckBox useStationModelCheckBox;
        private CheckBox useMainSamplingCheckBox;
        private CheckBox useIterativeCutoffCheckBox;
        private CheckBox useDefaultStationsCheckBox;
        private CheckBox useDefaultMainsCheckBox;
        private CheckBox useDefaultClimateCheckBox;
        private TextBox celsiusTextBox7;
        private TextBox temperatureIntervalsTextBox;
        private TextBox celsiusTextBox6;

        private Button btnReport;
        private Label label3;
        private ComboBox cbDeelnet;
        private BindingSource subGridBindingSource;
        private Button btnClose;
        private ToolStripStatusLabel statuslabel;
        private Timer timer1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewCheckBoxColumn usedDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn failOpenDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn failCloseDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn functionalDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn startDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn intervalDataGridViewTextBoxColumn;
        private RichTextBox tbCMLSubgrid;
        private Button btnErase;
        private CheckBox cbUseAllSubgrids;
        private TextBox edtMinDiam;
        private Timer timer2;
        private TextBox edtMinLength;
        private TextBox edtMaxInterval;

        #region CMLMultiple

        private TabPage tpMultiple;
        private NumericUpDown nudSimRuns;
        private Label label6;
        private Panel panel1;
        private Button btnDelM;
        private Button btnCloseM;
        private Button btnReptM;
        private Button btnStopM;
        private Button btnCalcM;
        private CheckBox cbUseClimateM;
        private NumericUpDown simSizeNumericUpDown;
        private ToolTip toolTip1;
        private GroupBox gbClimateM;
        private GroupBox gbRunsM;
        private GroupBox gbStationsM;
        private GroupBox gbSettingsM;
        private Label label7;
        private DataGridView dgvCTds;
        private Label label8;
        private Label label9;
        private Label label10;
        private DataGridView dgvRuntypes;
        private DataGridView dgvStationSettings;
        private BindingSource cMLMultipleBindingSource;
        private BindingSource stationsMBindingSource;
        private BindingSource runtypesBindingSource;
        private ComboBox cobSubgridM;
        private Timer timer3;
        private TextBox edtCTdMax;
        private TextBox edtCTdRms;
        private TextBox edtCTdMin;
        private TextBox cTdPeriodTextBox;
        private TextBox cTdPeakDayTextBox;
        private TextBox cTdCorrTextBox;
        private TextBox simInspTextBox;
        private DataGridViewTextBoxColumn celsiusDataGridViewTextBoxColumn;
        private CheckBox repairAllCheckBox;
        private DataGridView dgvInspM;
        private BindingSource inspBindingSource;
        private TextBox edtSimTdInt;
        private CheckBox keepResultCheckBox;

        private TextBox edtSimTdMin;
        private TextBox edtSimTdMax;
        private DataGridViewTextBoxColumn totalDaysDataGridViewTextBoxColumn;
        private BindingSource runtypesBindingSource1;
        private DataGridViewTextBoxColumn stationDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn runDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn closedDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn Age_Yr;
        private DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn Reg;
        private DataGridViewTextBoxColumn Saf;
        private DataGridViewTextBoxColumn SafDev;
        private DataGridViewTextBoxColumn fail0DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn fail1DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn fail2DataGridViewTextBoxColumn;
        private GroupBox gbReportM;
        private Label label15;
        private RichTextBox rtbReportM;
        private Panel panel3;
        private Button btnOpenM;
        private Button btnSaveM;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private GroupBox gbAnalysisM;
        private Label label16;
        private DataGridView dgvFailEvents;
        private BindingSource dbFailEventsBindingSource;
        private DataGridView dgvSituations;
        private BindingSource dbSituationsBindingSource;
        private DataGridView dgvSimRunResults;
        private DataGridViewTextBoxColumn item1DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn item2DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn item3DataGridViewTextBoxColumn;
        private BindingSource dbSimRunResultsBindingSource;
        private BindingSource tdayAverageBindingSource;
        private DataGridView dgvStationsByDay;
        private BindingSource listStationsByDayBindingSource;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn descriptorDataGridViewTextBoxColumn;
        private Chart chTday;
        private Chart chLostByDay;
        private BindingSource listLostByDayBindingSource;
        private DataGridViewTextBoxColumn colStation;
        private DataGridViewImageColumn colMDays;
        private DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tscmiToClipboard;
        private TextBox edtSimTdAdd;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn gvFailObjectDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn gvLocationDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn gvCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn gvWeight;
        private BindingNavigator inspBindingNavigator;
        private ToolStripButton bindingNavigatorAddNewItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private Button btnDelMT;
        private Chart chRisk;
        private BindingSource situationsRiskBindingSource;

        #endregion
    }
}
