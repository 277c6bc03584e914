namespace DalvaNex
{
	partial class DesignForm
	{
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsslDesign = new System.Windows.Forms.ToolStripStatusLabel();
			this.TabControl = new System.Windows.Forms.TabControl();
			this.settingsTabPage = new System.Windows.Forms.TabPage();
			this.capacityParametersGroupBox = new System.Windows.Forms.GroupBox();
			this.limitedCheckBox = new System.Windows.Forms.CheckBox();
			this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.regulatorsCheckBox = new System.Windows.Forms.CheckBox();
			this.heightCheckBox = new System.Windows.Forms.CheckBox();
			this.forwardConsumptionCheckBox = new System.Windows.Forms.CheckBox();
			this.projectedPipesCheckBox = new System.Windows.Forms.CheckBox();
			this.nauwkeurigheidTextBox = new System.Windows.Forms.TextBox();
			this.accuracyLabel = new System.Windows.Forms.Label();
			this.cbAlleDeelnetten = new System.Windows.Forms.CheckBox();
			this.changeGridGroupBox = new System.Windows.Forms.GroupBox();
			this.btnAccept = new System.Windows.Forms.Button();
			this.btnReject = new System.Windows.Forms.Button();
			this.designParametersGroupBox = new System.Windows.Forms.GroupBox();
			this.btnMarkToDesign = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.fldUseFence = new System.Windows.Forms.CheckBox();
			this.nminoneFlowTextBox = new System.Windows.Forms.TextBox();
			this.fldAllInDesign = new System.Windows.Forms.CheckBox();
			this.designOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.nMinOneCheckBox = new System.Windows.Forms.CheckBox();
			this.gridNameLabel = new System.Windows.Forms.Label();
			this.gridNameCombobox = new System.Windows.Forms.ComboBox();
			this.subGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.initDiameterCheckBox = new System.Windows.Forms.CheckBox();
			this.maxSizinglabel = new System.Windows.Forms.Label();
			this.maxSizingNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.tempNMinOneTextBox = new System.Windows.Forms.TextBox();
			this.pMinTextBox = new System.Windows.Forms.TextBox();
			this.tempNMinOneLabel = new System.Windows.Forms.Label();
			this.pMinLabel = new System.Windows.Forms.Label();
			this.designTemperatureTextBox = new System.Windows.Forms.TextBox();
			this.designTemperatureLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnCalc = new System.Windows.Forms.Button();
			this.diametersTabPage = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.fieldMaterialFamily = new System.Windows.Forms.ComboBox();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.ForDesign = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.familyNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.diameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.materialDiameterBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tpTuning = new System.Windows.Forms.TabPage();
			this.dgvProfileConsumers = new System.Windows.Forms.DataGridView();
			this.nameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.syc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColSYCcalc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.profileConsumersBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dgvData = new System.Windows.Forms.DataGridView();
			this.ColMeasX = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColMeasY = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColMeasDT = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTmeas = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColPmeas = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTdisc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColPcalc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbNumDiff = new System.Windows.Forms.CheckBox();
			this.lSum = new System.Windows.Forms.Label();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.bynClearData = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.edtDeltaT = new System.Windows.Forms.TextBox();
			this.edtPCw = new System.Windows.Forms.TextBox();
			this.edtDeltaL = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOptimize = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.statusStrip1.SuspendLayout();
			this.TabControl.SuspendLayout();
			this.settingsTabPage.SuspendLayout();
			this.capacityParametersGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
			this.changeGridGroupBox.SuspendLayout();
			this.designParametersGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.designOptionsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maxSizingNumericUpDown)).BeginInit();
			this.panel1.SuspendLayout();
			this.diametersTabPage.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.materialDiameterBindingSource)).BeginInit();
			this.tpTuning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvProfileConsumers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.profileConsumersBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip1
			// 
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsslDesign});
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.MouseEnter += new System.EventHandler(this.SetFormFocus);
			// 
			// tsslDesign
			// 
			this.tsslDesign.Name = "tsslDesign";
			resources.ApplyResources(this.tsslDesign, "tsslDesign");
			// 
			// TabControl
			// 
			this.TabControl.Controls.Add(this.settingsTabPage);
			this.TabControl.Controls.Add(this.diametersTabPage);
			this.TabControl.Controls.Add(this.tpTuning);
			resources.ApplyResources(this.TabControl, "TabControl");
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.MouseEnter += new System.EventHandler(this.SetFormFocus);
			// 
			// settingsTabPage
			// 
			this.settingsTabPage.Controls.Add(this.capacityParametersGroupBox);
			this.settingsTabPage.Controls.Add(this.changeGridGroupBox);
			this.settingsTabPage.Controls.Add(this.designParametersGroupBox);
			this.settingsTabPage.Controls.Add(this.panel1);
			resources.ApplyResources(this.settingsTabPage, "settingsTabPage");
			this.settingsTabPage.Name = "settingsTabPage";
			this.settingsTabPage.UseVisualStyleBackColor = true;
			this.settingsTabPage.MouseEnter += new System.EventHandler(this.SetFormFocus);
			// 
			// capacityParametersGroupBox
			// 
			this.capacityParametersGroupBox.Controls.Add(this.limitedCheckBox);
			this.capacityParametersGroupBox.Controls.Add(this.regulatorsCheckBox);
			this.capacityParametersGroupBox.Controls.Add(this.heightCheckBox);
			this.capacityParametersGroupBox.Controls.Add(this.forwardConsumptionCheckBox);
			this.capacityParametersGroupBox.Controls.Add(this.projectedPipesCheckBox);
			this.capacityParametersGroupBox.Controls.Add(this.nauwkeurigheidTextBox);
			this.capacityParametersGroupBox.Controls.Add(this.accuracyLabel);
			this.capacityParametersGroupBox.Controls.Add(this.cbAlleDeelnetten);
			resources.ApplyResources(this.capacityParametersGroupBox, "capacityParametersGroupBox");
			this.capacityParametersGroupBox.Name = "capacityParametersGroupBox";
			this.capacityParametersGroupBox.TabStop = false;
			// 
			// limitedCheckBox
			// 
			this.limitedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseStationLimits", true));
			resources.ApplyResources(this.limitedCheckBox, "limitedCheckBox");
			this.limitedCheckBox.Name = "limitedCheckBox";
			this.limitedCheckBox.UseVisualStyleBackColor = true;
			// 
			// capacityOptionsBindingSource
			// 
			this.capacityOptionsBindingSource.DataSource = typeof(CapacityOptions);
			// 
			// regulatorsCheckBox
			// 
			this.regulatorsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseRegulators", true));
			resources.ApplyResources(this.regulatorsCheckBox, "regulatorsCheckBox");
			this.regulatorsCheckBox.Name = "regulatorsCheckBox";
			this.regulatorsCheckBox.UseVisualStyleBackColor = true;
			// 
			// heightCheckBox
			// 
			this.heightCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseHeight", true));
			resources.ApplyResources(this.heightCheckBox, "heightCheckBox");
			this.heightCheckBox.Name = "heightCheckBox";
			this.heightCheckBox.UseVisualStyleBackColor = true;
			// 
			// forwardConsumptionCheckBox
			// 
			this.forwardConsumptionCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseExternalDemand", true));
			resources.ApplyResources(this.forwardConsumptionCheckBox, "forwardConsumptionCheckBox");
			this.forwardConsumptionCheckBox.Name = "forwardConsumptionCheckBox";
			this.forwardConsumptionCheckBox.UseVisualStyleBackColor = true;
			// 
			// projectedPipesCheckBox
			// 
			this.projectedPipesCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseProjected", true));
			resources.ApplyResources(this.projectedPipesCheckBox, "projectedPipesCheckBox");
			this.projectedPipesCheckBox.Name = "projectedPipesCheckBox";
			this.projectedPipesCheckBox.UseVisualStyleBackColor = true;
			// 
			// nauwkeurigheidTextBox
			// 
			this.nauwkeurigheidTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "Accuracy", true));
			resources.ApplyResources(this.nauwkeurigheidTextBox, "nauwkeurigheidTextBox");
			this.nauwkeurigheidTextBox.Name = "nauwkeurigheidTextBox";
			// 
			// accuracyLabel
			// 
			resources.ApplyResources(this.accuracyLabel, "accuracyLabel");
			this.accuracyLabel.Name = "accuracyLabel";
			// 
			// cbAlleDeelnetten
			// 
			resources.ApplyResources(this.cbAlleDeelnetten, "cbAlleDeelnetten");
			this.cbAlleDeelnetten.Name = "cbAlleDeelnetten";
			this.cbAlleDeelnetten.UseVisualStyleBackColor = true;
			// 
			// changeGridGroupBox
			// 
			this.changeGridGroupBox.Controls.Add(this.btnAccept);
			this.changeGridGroupBox.Controls.Add(this.btnReject);
			resources.ApplyResources(this.changeGridGroupBox, "changeGridGroupBox");
			this.changeGridGroupBox.Name = "changeGridGroupBox";
			this.changeGridGroupBox.TabStop = false;
			// 
			// btnAccept
			// 
			resources.ApplyResources(this.btnAccept, "btnAccept");
			this.btnAccept.Name = "btnAccept";
			this.toolTip1.SetToolTip(this.btnAccept, resources.GetString("btnAccept.ToolTip"));
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// btnReject
			// 
			resources.ApplyResources(this.btnReject, "btnReject");
			this.btnReject.Name = "btnReject";
			this.toolTip1.SetToolTip(this.btnReject, resources.GetString("btnReject.ToolTip"));
			this.btnReject.UseVisualStyleBackColor = true;
			this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
			// 
			// designParametersGroupBox
			// 
			this.designParametersGroupBox.Controls.Add(this.btnMarkToDesign);
			this.designParametersGroupBox.Controls.Add(this.label5);
			this.designParametersGroupBox.Controls.Add(this.fldUseFence);
			this.designParametersGroupBox.Controls.Add(this.nminoneFlowTextBox);
			this.designParametersGroupBox.Controls.Add(this.fldAllInDesign);
			this.designParametersGroupBox.Controls.Add(this.nMinOneCheckBox);
			this.designParametersGroupBox.Controls.Add(this.gridNameLabel);
			this.designParametersGroupBox.Controls.Add(this.gridNameCombobox);
			this.designParametersGroupBox.Controls.Add(this.initDiameterCheckBox);
			this.designParametersGroupBox.Controls.Add(this.maxSizinglabel);
			this.designParametersGroupBox.Controls.Add(this.maxSizingNumericUpDown);
			this.designParametersGroupBox.Controls.Add(this.tempNMinOneTextBox);
			this.designParametersGroupBox.Controls.Add(this.pMinTextBox);
			this.designParametersGroupBox.Controls.Add(this.tempNMinOneLabel);
			this.designParametersGroupBox.Controls.Add(this.pMinLabel);
			this.designParametersGroupBox.Controls.Add(this.designTemperatureTextBox);
			this.designParametersGroupBox.Controls.Add(this.designTemperatureLabel);
			resources.ApplyResources(this.designParametersGroupBox, "designParametersGroupBox");
			this.designParametersGroupBox.Name = "designParametersGroupBox";
			this.designParametersGroupBox.TabStop = false;
			// 
			// btnMarkToDesign
			// 
			resources.ApplyResources(this.btnMarkToDesign, "btnMarkToDesign");
			this.btnMarkToDesign.Name = "btnMarkToDesign";
			this.toolTip1.SetToolTip(this.btnMarkToDesign, resources.GetString("btnMarkToDesign.ToolTip"));
			this.btnMarkToDesign.UseVisualStyleBackColor = true;
			this.btnMarkToDesign.Click += new System.EventHandler(this.btnMarkToDesign_Click);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// fldUseFence
			// 
			resources.ApplyResources(this.fldUseFence, "fldUseFence");
			this.fldUseFence.Name = "fldUseFence";
			this.fldUseFence.UseVisualStyleBackColor = true;
			// 
			// nminoneFlowTextBox
			// 
			resources.ApplyResources(this.nminoneFlowTextBox, "nminoneFlowTextBox");
			this.nminoneFlowTextBox.Name = "nminoneFlowTextBox";
			// 
			// fldAllInDesign
			// 
			resources.ApplyResources(this.fldAllInDesign, "fldAllInDesign");
			this.fldAllInDesign.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.designOptionsBindingSource, "AllInDesign", true));
			this.fldAllInDesign.Name = "fldAllInDesign";
			this.fldAllInDesign.UseVisualStyleBackColor = true;
			// 
			// designOptionsBindingSource
			// 
			this.designOptionsBindingSource.DataSource = typeof(DesignOptions);
			// 
			// nMinOneCheckBox
			// 
			this.nMinOneCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.designOptionsBindingSource, "NminOne", true));
			this.nMinOneCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.designOptionsBindingSource, "NminOne", true));
			resources.ApplyResources(this.nMinOneCheckBox, "nMinOneCheckBox");
			this.nMinOneCheckBox.Name = "nMinOneCheckBox";
			this.nMinOneCheckBox.UseVisualStyleBackColor = true;
			// 
			// gridNameLabel
			// 
			resources.ApplyResources(this.gridNameLabel, "gridNameLabel");
			this.gridNameLabel.Name = "gridNameLabel";
			// 
			// gridNameCombobox
			// 
			this.gridNameCombobox.DataSource = this.subGridBindingSource;
			this.gridNameCombobox.DisplayMember = "NomPresId";
			this.gridNameCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.gridNameCombobox.FormattingEnabled = true;
			resources.ApplyResources(this.gridNameCombobox, "gridNameCombobox");
			this.gridNameCombobox.Name = "gridNameCombobox";
			this.gridNameCombobox.ValueMember = "This";
			// 
			// subGridBindingSource
			// 
			this.subGridBindingSource.DataSource = typeof(SubGrid);
			// 
			// initDiameterCheckBox
			// 
			this.initDiameterCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.designOptionsBindingSource, "InitSmall", true));
			resources.ApplyResources(this.initDiameterCheckBox, "initDiameterCheckBox");
			this.initDiameterCheckBox.Name = "initDiameterCheckBox";
			this.initDiameterCheckBox.UseVisualStyleBackColor = true;
			// 
			// maxSizinglabel
			// 
			resources.ApplyResources(this.maxSizinglabel, "maxSizinglabel");
			this.maxSizinglabel.Name = "maxSizinglabel";
			// 
			// maxSizingNumericUpDown
			// 
			this.maxSizingNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.designOptionsBindingSource, "MaxFirst", true));
			resources.ApplyResources(this.maxSizingNumericUpDown, "maxSizingNumericUpDown");
			this.maxSizingNumericUpDown.Name = "maxSizingNumericUpDown";
			// 
			// tempNMinOneTextBox
			// 
			resources.ApplyResources(this.tempNMinOneTextBox, "tempNMinOneTextBox");
			this.tempNMinOneTextBox.Name = "tempNMinOneTextBox";
			// 
			// pMinTextBox
			// 
			resources.ApplyResources(this.pMinTextBox, "pMinTextBox");
			this.pMinTextBox.Name = "pMinTextBox";
			// 
			// tempNMinOneLabel
			// 
			resources.ApplyResources(this.tempNMinOneLabel, "tempNMinOneLabel");
			this.tempNMinOneLabel.Name = "tempNMinOneLabel";
			// 
			// pMinLabel
			// 
			resources.ApplyResources(this.pMinLabel, "pMinLabel");
			this.pMinLabel.Name = "pMinLabel";
			// 
			// designTemperatureTextBox
			// 
			resources.ApplyResources(this.designTemperatureTextBox, "designTemperatureTextBox");
			this.designTemperatureTextBox.Name = "designTemperatureTextBox";
			// 
			// designTemperatureLabel
			// 
			resources.ApplyResources(this.designTemperatureLabel, "designTemperatureLabel");
			this.designTemperatureLabel.Name = "designTemperatureLabel";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnStop);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnCalc);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnStop
			// 
			resources.ApplyResources(this.btnStop, "btnStop");
			this.btnStop.Name = "btnStop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnCalc
			// 
			resources.ApplyResources(this.btnCalc, "btnCalc");
			this.btnCalc.Name = "btnCalc";
			this.btnCalc.UseVisualStyleBackColor = true;
			this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
			// 
			// diametersTabPage
			// 
			this.diametersTabPage.Controls.Add(this.dataGridView1);
			this.diametersTabPage.Controls.Add(this.panel3);
			resources.ApplyResources(this.diametersTabPage, "diametersTabPage");
			this.diametersTabPage.Name = "diametersTabPage";
			this.diametersTabPage.UseVisualStyleBackColor = true;
			this.diametersTabPage.MouseEnter += new System.EventHandler(this.SetFormFocus);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.Controls.Add(this.fieldMaterialFamily);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.panel3.Name = "panel3";
			// 
			// fieldMaterialFamily
			// 
			this.fieldMaterialFamily.FormattingEnabled = true;
			resources.ApplyResources(this.fieldMaterialFamily, "fieldMaterialFamily");
			this.fieldMaterialFamily.Name = "fieldMaterialFamily";
			this.fieldMaterialFamily.SelectionChangeCommitted += new System.EventHandler(this.fieldMaterialFamily_SelectionChangeCommitted);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ForDesign,
			this.nameDataGridViewTextBoxColumn,
			this.familyNameDataGridViewTextBoxColumn,
			this.diameterDataGridViewTextBoxColumn});
			this.dataGridView1.DataSource = this.materialDiameterBindingSource;
			resources.ApplyResources(this.dataGridView1, "dataGridView1");
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// ForDesign
			// 
			this.ForDesign.DataPropertyName = "ForDesign";
			this.ForDesign.FillWeight = 40F;
			resources.ApplyResources(this.ForDesign, "ForDesign");
			this.ForDesign.Name = "ForDesign";
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "name";
			this.nameDataGridViewTextBoxColumn.FillWeight = 90F;
			resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// familyNameDataGridViewTextBoxColumn
			// 
			this.familyNameDataGridViewTextBoxColumn.DataPropertyName = "FamilyName";
			this.familyNameDataGridViewTextBoxColumn.FillWeight = 50F;
			resources.ApplyResources(this.familyNameDataGridViewTextBoxColumn, "familyNameDataGridViewTextBoxColumn");
			this.familyNameDataGridViewTextBoxColumn.Name = "familyNameDataGridViewTextBoxColumn";
			this.familyNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// diameterDataGridViewTextBoxColumn
			// 
			this.diameterDataGridViewTextBoxColumn.DataPropertyName = "diameter";
			this.diameterDataGridViewTextBoxColumn.FillWeight = 50F;
			resources.ApplyResources(this.diameterDataGridViewTextBoxColumn, "diameterDataGridViewTextBoxColumn");
			this.diameterDataGridViewTextBoxColumn.Name = "diameterDataGridViewTextBoxColumn";
			this.diameterDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// materialDiameterBindingSource
			// 
			this.materialDiameterBindingSource.DataSource = typeof(MaterialDiameter);
			// 
			// tpTuning
			// 
			this.tpTuning.Controls.Add(this.dgvProfileConsumers);
			this.tpTuning.Controls.Add(this.dgvData);
			this.tpTuning.Controls.Add(this.panel2);
			resources.ApplyResources(this.tpTuning, "tpTuning");
			this.tpTuning.Name = "tpTuning";
			this.tpTuning.UseVisualStyleBackColor = true;
			// 
			// dgvProfileConsumers
			// 
			this.dgvProfileConsumers.AllowUserToAddRows = false;
			this.dgvProfileConsumers.AllowUserToDeleteRows = false;
			this.dgvProfileConsumers.AutoGenerateColumns = false;
			this.dgvProfileConsumers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvProfileConsumers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nameDataGridViewTextBoxColumn1,
			this.codeDataGridViewTextBoxColumn,
			this.syc,
			this.ColSYCcalc});
			this.dgvProfileConsumers.DataSource = this.profileConsumersBindingSource;
			resources.ApplyResources(this.dgvProfileConsumers, "dgvProfileConsumers");
			this.dgvProfileConsumers.Name = "dgvProfileConsumers";
			this.dgvProfileConsumers.ReadOnly = true;
			this.dgvProfileConsumers.RowHeadersVisible = false;
			this.dgvProfileConsumers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvProfileConsumers.SelectionChanged += new System.EventHandler(this.dgvProfileConsumers_SelectionChanged);
			// 
			// nameDataGridViewTextBoxColumn1
			// 
			this.nameDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.nameDataGridViewTextBoxColumn1.DataPropertyName = "Name";
			this.nameDataGridViewTextBoxColumn1.FillWeight = 50F;
			resources.ApplyResources(this.nameDataGridViewTextBoxColumn1, "nameDataGridViewTextBoxColumn1");
			this.nameDataGridViewTextBoxColumn1.Name = "nameDataGridViewTextBoxColumn1";
			this.nameDataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// codeDataGridViewTextBoxColumn
			// 
			this.codeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
			this.codeDataGridViewTextBoxColumn.FillWeight = 120F;
			resources.ApplyResources(this.codeDataGridViewTextBoxColumn, "codeDataGridViewTextBoxColumn");
			this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
			this.codeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// syc
			// 
			this.syc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.syc.DataPropertyName = "syc";
			dataGridViewCellStyle1.Format = "y";
			this.syc.DefaultCellStyle = dataGridViewCellStyle1;
			this.syc.FillWeight = 50F;
			resources.ApplyResources(this.syc, "syc");
			this.syc.Name = "syc";
			this.syc.ReadOnly = true;
			// 
			// ColSYCcalc
			// 
			this.ColSYCcalc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Format = "0";
			this.ColSYCcalc.DefaultCellStyle = dataGridViewCellStyle2;
			this.ColSYCcalc.FillWeight = 50F;
			resources.ApplyResources(this.ColSYCcalc, "ColSYCcalc");
			this.ColSYCcalc.Name = "ColSYCcalc";
			this.ColSYCcalc.ReadOnly = true;
			this.ColSYCcalc.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColSYCcalc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// profileConsumersBindingSource
			// 
			this.profileConsumersBindingSource.AllowNew = true;
			this.profileConsumersBindingSource.DataMember = "ProfileConsumers";
			this.profileConsumersBindingSource.DataSource = this.subGridBindingSource;
			// 
			// dgvData
			// 
			this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColMeasX,
			this.ColMeasY,
			this.ColMeasDT,
			this.ColTmeas,
			this.ColPmeas,
			this.ColTdisc,
			this.ColPcalc});
			resources.ApplyResources(this.dgvData, "dgvData");
			this.dgvData.Name = "dgvData";
			this.dgvData.RowHeadersVisible = false;
			this.dgvData.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvData_CellValidating);
			this.dgvData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvData_KeyPress);
			// 
			// ColMeasX
			// 
			this.ColMeasX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColMeasX, "ColMeasX");
			this.ColMeasX.Name = "ColMeasX";
			// 
			// ColMeasY
			// 
			this.ColMeasY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColMeasY, "ColMeasY");
			this.ColMeasY.Name = "ColMeasY";
			// 
			// ColMeasDT
			// 
			this.ColMeasDT.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColMeasDT, "ColMeasDT");
			this.ColMeasDT.Name = "ColMeasDT";
			// 
			// ColTmeas
			// 
			this.ColTmeas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColTmeas, "ColTmeas");
			this.ColTmeas.Name = "ColTmeas";
			// 
			// ColPmeas
			// 
			this.ColPmeas.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColPmeas, "ColPmeas");
			this.ColPmeas.Name = "ColPmeas";
			// 
			// ColTdisc
			// 
			this.ColTdisc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColTdisc, "ColTdisc");
			this.ColTdisc.Name = "ColTdisc";
			this.ColTdisc.ReadOnly = true;
			// 
			// ColPcalc
			// 
			this.ColPcalc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColPcalc, "ColPcalc");
			this.ColPcalc.Name = "ColPcalc";
			this.ColPcalc.ReadOnly = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.cbNumDiff);
			this.panel2.Controls.Add(this.lSum);
			this.panel2.Controls.Add(this.btnSelectAll);
			this.panel2.Controls.Add(this.bynClearData);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.edtDeltaT);
			this.panel2.Controls.Add(this.edtPCw);
			this.panel2.Controls.Add(this.edtDeltaL);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.btnOptimize);
			this.panel2.Controls.Add(this.comboBox1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// cbNumDiff
			// 
			resources.ApplyResources(this.cbNumDiff, "cbNumDiff");
			this.cbNumDiff.Name = "cbNumDiff";
			this.cbNumDiff.UseVisualStyleBackColor = true;
			// 
			// lSum
			// 
			resources.ApplyResources(this.lSum, "lSum");
			this.lSum.Name = "lSum";
			// 
			// btnSelectAll
			// 
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// bynClearData
			// 
			resources.ApplyResources(this.bynClearData, "bynClearData");
			this.bynClearData.Name = "bynClearData";
			this.bynClearData.UseVisualStyleBackColor = true;
			this.bynClearData.Click += new System.EventHandler(this.bynClearData_Click);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// edtDeltaT
			// 
			resources.ApplyResources(this.edtDeltaT, "edtDeltaT");
			this.edtDeltaT.Name = "edtDeltaT";
			this.edtDeltaT.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDouble);
			// 
			// edtPCw
			// 
			resources.ApplyResources(this.edtPCw, "edtPCw");
			this.edtPCw.Name = "edtPCw";
			this.edtPCw.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDouble);
			// 
			// edtDeltaL
			// 
			resources.ApplyResources(this.edtDeltaL, "edtDeltaL");
			this.edtDeltaL.Name = "edtDeltaL";
			this.edtDeltaL.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateDouble);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnOptimize
			// 
			resources.ApplyResources(this.btnOptimize, "btnOptimize");
			this.btnOptimize.Name = "btnOptimize";
			this.btnOptimize.UseVisualStyleBackColor = true;
			this.btnOptimize.Click += new System.EventHandler(this.btnOptimize_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.DataSource = this.subGridBindingSource;
			this.comboBox1.DisplayMember = "NomPresId";
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			resources.ApplyResources(this.comboBox1, "comboBox1");
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.ValueMember = "This";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "syc";
			dataGridViewCellStyle3.Format = "y";
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn1.FillWeight = 50F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "syc";
			dataGridViewCellStyle4.Format = "y";
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewTextBoxColumn2.FillWeight = 50F;
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// DesignForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.TabControl);
			this.Controls.Add(this.statusStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DesignForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DesignForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DesignForm_FormClosed);
			this.Load += new System.EventHandler(this.DesignForm_Load);
			this.MouseEnter += new System.EventHandler(this.SetFormFocus);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.TabControl.ResumeLayout(false);
			this.settingsTabPage.ResumeLayout(false);
			this.capacityParametersGroupBox.ResumeLayout(false);
			this.capacityParametersGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
			this.changeGridGroupBox.ResumeLayout(false);
			this.designParametersGroupBox.ResumeLayout(false);
			this.designParametersGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.designOptionsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maxSizingNumericUpDown)).EndInit();
			this.panel1.ResumeLayout(false);
			this.diametersTabPage.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.materialDiameterBindingSource)).EndInit();
			this.tpTuning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvProfileConsumers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.profileConsumersBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.TabControl TabControl;
		private System.Windows.Forms.TabPage settingsTabPage;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.BindingSource materialDiameterBindingSource;
		private System.Windows.Forms.GroupBox changeGridGroupBox;
		private System.Windows.Forms.GroupBox capacityParametersGroupBox;
		private System.Windows.Forms.GroupBox designParametersGroupBox;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnAccept;
		private System.Windows.Forms.Button btnReject;
		private System.Windows.Forms.Button btnCalc;
		private System.Windows.Forms.CheckBox heightCheckBox;
		private System.Windows.Forms.CheckBox forwardConsumptionCheckBox;
		private System.Windows.Forms.CheckBox projectedPipesCheckBox;
		private System.Windows.Forms.TextBox nauwkeurigheidTextBox;
		private System.Windows.Forms.Label accuracyLabel;
		private System.Windows.Forms.CheckBox cbAlleDeelnetten;
		private System.Windows.Forms.CheckBox regulatorsCheckBox;
		private System.Windows.Forms.CheckBox limitedCheckBox;
		private System.Windows.Forms.TextBox tempNMinOneTextBox;
		private System.Windows.Forms.TextBox pMinTextBox;
		private System.Windows.Forms.Label tempNMinOneLabel;
		private System.Windows.Forms.Label pMinLabel;
		private System.Windows.Forms.TextBox designTemperatureTextBox;
		private System.Windows.Forms.Label designTemperatureLabel;
		private System.Windows.Forms.CheckBox initDiameterCheckBox;
		private System.Windows.Forms.Label maxSizinglabel;
		private System.Windows.Forms.NumericUpDown maxSizingNumericUpDown;
		private System.Windows.Forms.ComboBox gridNameCombobox;
		private System.Windows.Forms.Label gridNameLabel;
		private System.Windows.Forms.BindingSource subGridBindingSource;
		private System.Windows.Forms.BindingSource capacityOptionsBindingSource;
		private System.Windows.Forms.BindingSource designOptionsBindingSource;
		private System.Windows.Forms.CheckBox nMinOneCheckBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolStripStatusLabel tsslDesign;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TabPage diametersTabPage;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ForDesign;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn familyNameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn diameterDataGridViewTextBoxColumn;
		private System.Windows.Forms.CheckBox fldAllInDesign;
		private System.Windows.Forms.TabPage tpTuning;
		private System.Windows.Forms.DataGridView dgvData;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOptimize;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edtDeltaT;
		private System.Windows.Forms.TextBox edtPCw;
		private System.Windows.Forms.TextBox edtDeltaL;
		private System.Windows.Forms.DataGridView dgvProfileConsumers;
		private System.Windows.Forms.BindingSource profileConsumersBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColMeasX;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColMeasY;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColMeasDT;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColTmeas;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColPmeas;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColTdisc;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColPcalc;
		private System.Windows.Forms.Button bynClearData;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Label lSum;
		private System.Windows.Forms.CheckBox cbNumDiff;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn syc;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColSYCcalc;
		private System.Windows.Forms.TextBox nminoneFlowTextBox;
		private System.Windows.Forms.CheckBox fldUseFence;
		private System.Windows.Forms.Button btnMarkToDesign;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox fieldMaterialFamily;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
	}
}
