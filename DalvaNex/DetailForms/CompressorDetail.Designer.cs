namespace DalvaNex.DetailForms
{
	partial class CompressorDetail
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label nameLabel;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompressorDetail));
			System.Windows.Forms.Label xLabel1;
			System.Windows.Forms.Label yLabel1;
			System.Windows.Forms.Label stateLabel;
			System.Windows.Forms.Label nomPresIdLabel;
			System.Windows.Forms.Label downTimeLabel;
			System.Windows.Forms.Label failRateLabel;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.qmaxTextBox = new System.Windows.Forms.TextBox();
			this.pinTextBox = new System.Windows.Forms.TextBox();
			this.qminTextBox = new System.Windows.Forms.TextBox();
			this.calculatedCapacityLabel = new System.Windows.Forms.Label();
			this.pLabel = new System.Windows.Forms.Label();
			this.pinLabel = new System.Windows.Forms.Label();
			this.qmaxLabel = new System.Windows.Forms.Label();
			this.qminLabel = new System.Windows.Forms.Label();
			this.calculatedCapacityTextBox = new System.Windows.Forms.TextBox();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.stationBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.pTextBox = new System.Windows.Forms.TextBox();
			this.xTextBox = new System.Windows.Forms.TextBox();
			this.yTextBox = new System.Windows.Forms.TextBox();
			this.stateComboBox = new System.Windows.Forms.ComboBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.codeField = new System.Windows.Forms.TextBox();
			this.lPressureProfile = new System.Windows.Forms.Label();
			this.cbPressureProfile = new System.Windows.Forms.CheckBox();
			this.cbxPressureProfile = new System.Windows.Forms.ComboBox();
			this.profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.nomPresIdTextBox = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.fieldCalculatedCapacity_E = new System.Windows.Forms.TextBox();
			this.CalculatedPinField = new System.Windows.Forms.TextBox();
			this.CalculatedPinLabel = new System.Windows.Forms.Label();
			this.pCalcLabel = new System.Windows.Forms.Label();
			this.pCalcTextBox = new System.Windows.Forms.TextBox();
			this.cbLimited = new System.Windows.Forms.ComboBox();
			this.limitedLabel = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tpCML = new System.Windows.Forms.TabPage();
			this.gbCMLData = new System.Windows.Forms.GroupBox();
			this.btnErase = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.componentsDataGridView = new System.Windows.Forms.DataGridView();
			this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.usedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.failOpenDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.failCloseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.componentsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.stationDataTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.inspectionsDataGridView = new System.Windows.Forms.DataGridView();
			this.functionalDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.startDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.intervalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.inspectionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.downTimeTextBox = new System.Windows.Forms.TextBox();
			this.failRateTextBox = new System.Windows.Forms.TextBox();
			this.gbCMLResults = new System.Windows.Forms.GroupBox();
			this.tbCML = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbML = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tpN1 = new System.Windows.Forms.TabPage();
			this.fieldQmaxn1 = new System.Windows.Forms.TextBox();
			this.labelQmaxn1 = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			nameLabel = new System.Windows.Forms.Label();
			xLabel1 = new System.Windows.Forms.Label();
			yLabel1 = new System.Windows.Forms.Label();
			stateLabel = new System.Windows.Forms.Label();
			nomPresIdLabel = new System.Windows.Forms.Label();
			downTimeLabel = new System.Windows.Forms.Label();
			failRateLabel = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.stationBindingSource)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tpCML.SuspendLayout();
			this.gbCMLData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.componentsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.componentsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stationDataTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inspectionsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inspectionsBindingSource)).BeginInit();
			this.gbCMLResults.SuspendLayout();
			this.tpN1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			resources.ApplyResources(nameLabel, "nameLabel");
			nameLabel.Name = "nameLabel";
			// 
			// xLabel1
			// 
			resources.ApplyResources(xLabel1, "xLabel1");
			xLabel1.Name = "xLabel1";
			// 
			// yLabel1
			// 
			resources.ApplyResources(yLabel1, "yLabel1");
			yLabel1.Name = "yLabel1";
			// 
			// stateLabel
			// 
			resources.ApplyResources(stateLabel, "stateLabel");
			stateLabel.Name = "stateLabel";
			// 
			// nomPresIdLabel
			// 
			resources.ApplyResources(nomPresIdLabel, "nomPresIdLabel");
			nomPresIdLabel.Name = "nomPresIdLabel";
			// 
			// downTimeLabel
			// 
			resources.ApplyResources(downTimeLabel, "downTimeLabel");
			downTimeLabel.Name = "downTimeLabel";
			// 
			// failRateLabel
			// 
			resources.ApplyResources(failRateLabel, "failRateLabel");
			failRateLabel.Name = "failRateLabel";
			// 
			// label5
			// 
			resources.ApplyResources(label5, "label5");
			label5.Name = "label5";
			// 
			// qmaxTextBox
			// 
			resources.ApplyResources(this.qmaxTextBox, "qmaxTextBox");
			this.qmaxTextBox.Name = "qmaxTextBox";
			// 
			// pinTextBox
			// 
			resources.ApplyResources(this.pinTextBox, "pinTextBox");
			this.pinTextBox.Name = "pinTextBox";
			this.toolTip1.SetToolTip(this.pinTextBox, resources.GetString("pinTextBox.ToolTip"));
			// 
			// qminTextBox
			// 
			resources.ApplyResources(this.qminTextBox, "qminTextBox");
			this.qminTextBox.Name = "qminTextBox";
			// 
			// calculatedCapacityLabel
			// 
			resources.ApplyResources(this.calculatedCapacityLabel, "calculatedCapacityLabel");
			this.calculatedCapacityLabel.Name = "calculatedCapacityLabel";
			// 
			// pLabel
			// 
			resources.ApplyResources(this.pLabel, "pLabel");
			this.pLabel.Name = "pLabel";
			// 
			// pinLabel
			// 
			resources.ApplyResources(this.pinLabel, "pinLabel");
			this.pinLabel.Name = "pinLabel";
			// 
			// qmaxLabel
			// 
			resources.ApplyResources(this.qmaxLabel, "qmaxLabel");
			this.qmaxLabel.Name = "qmaxLabel";
			// 
			// qminLabel
			// 
			resources.ApplyResources(this.qminLabel, "qminLabel");
			this.qminLabel.Name = "qminLabel";
			// 
			// calculatedCapacityTextBox
			// 
			resources.ApplyResources(this.calculatedCapacityTextBox, "calculatedCapacityTextBox");
			this.calculatedCapacityTextBox.Name = "calculatedCapacityTextBox";
			this.calculatedCapacityTextBox.ReadOnly = true;
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "name", true));
			this.nameTextBox.Name = "nameTextBox";
			// 
			// stationBindingSource
			// 
			this.stationBindingSource.DataSource = typeof(Station);
			// 
			// pTextBox
			// 
			resources.ApplyResources(this.pTextBox, "pTextBox");
			this.pTextBox.Name = "pTextBox";
			this.toolTip1.SetToolTip(this.pTextBox, resources.GetString("pTextBox.ToolTip"));
			// 
			// xTextBox
			// 
			resources.ApplyResources(this.xTextBox, "xTextBox");
			this.xTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "X", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
			this.xTextBox.Name = "xTextBox";
			// 
			// yTextBox
			// 
			resources.ApplyResources(this.yTextBox, "yTextBox");
			this.yTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "Y", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
			this.yTextBox.Name = "yTextBox";
			// 
			// stateComboBox
			// 
			resources.ApplyResources(this.stateComboBox, "stateComboBox");
			this.stateComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "state", true));
			this.stateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stateComboBox.FormattingEnabled = true;
			this.stateComboBox.Name = "stateComboBox";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tpCML);
			this.tabControl1.Controls.Add(this.tpN1);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Controls.Add(label5);
			this.tabPage1.Controls.Add(this.codeField);
			this.tabPage1.Controls.Add(this.lPressureProfile);
			this.tabPage1.Controls.Add(this.cbPressureProfile);
			this.tabPage1.Controls.Add(this.cbxPressureProfile);
			this.tabPage1.Controls.Add(nomPresIdLabel);
			this.tabPage1.Controls.Add(this.nomPresIdTextBox);
			this.tabPage1.Controls.Add(this.qminTextBox);
			this.tabPage1.Controls.Add(stateLabel);
			this.tabPage1.Controls.Add(this.stateComboBox);
			this.tabPage1.Controls.Add(this.qminLabel);
			this.tabPage1.Controls.Add(this.qmaxTextBox);
			this.tabPage1.Controls.Add(this.qmaxLabel);
			this.tabPage1.Controls.Add(this.pinTextBox);
			this.tabPage1.Controls.Add(nameLabel);
			this.tabPage1.Controls.Add(this.pinLabel);
			this.tabPage1.Controls.Add(this.nameTextBox);
			this.tabPage1.Controls.Add(this.pTextBox);
			this.tabPage1.Controls.Add(this.pLabel);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// codeField
			// 
			resources.ApplyResources(this.codeField, "codeField");
			this.codeField.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "Code", true));
			this.codeField.Name = "codeField";
			// 
			// lPressureProfile
			// 
			resources.ApplyResources(this.lPressureProfile, "lPressureProfile");
			this.lPressureProfile.Name = "lPressureProfile";
			// 
			// cbPressureProfile
			// 
			resources.ApplyResources(this.cbPressureProfile, "cbPressureProfile");
			this.cbPressureProfile.Name = "cbPressureProfile";
			this.cbPressureProfile.UseVisualStyleBackColor = true;
			this.cbPressureProfile.CheckedChanged += new System.EventHandler(this.cbPressureProfile_CheckedChanged);
			// 
			// cbxPressureProfile
			// 
			resources.ApplyResources(this.cbxPressureProfile, "cbxPressureProfile");
			this.cbxPressureProfile.DataSource = this.profileBindingSource;
			this.cbxPressureProfile.DisplayMember = "name";
			this.cbxPressureProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxPressureProfile.FormattingEnabled = true;
			this.cbxPressureProfile.Name = "cbxPressureProfile";
			this.cbxPressureProfile.SelectionChangeCommitted += new System.EventHandler(this.cbxPressureProfile_SelectionChangeCommitted);
			// 
			// profileBindingSource
			// 
			this.profileBindingSource.DataSource = typeof(Profile);
			// 
			// nomPresIdTextBox
			// 
			resources.ApplyResources(this.nomPresIdTextBox, "nomPresIdTextBox");
			this.nomPresIdTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationBindingSource, "Parent.NomPresId", true));
			this.nomPresIdTextBox.Name = "nomPresIdTextBox";
			this.nomPresIdTextBox.ReadOnly = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.label6);
			this.tabPage3.Controls.Add(this.fieldCalculatedCapacity_E);
			this.tabPage3.Controls.Add(this.CalculatedPinField);
			this.tabPage3.Controls.Add(this.CalculatedPinLabel);
			this.tabPage3.Controls.Add(this.pCalcLabel);
			this.tabPage3.Controls.Add(this.pCalcTextBox);
			this.tabPage3.Controls.Add(this.cbLimited);
			this.tabPage3.Controls.Add(this.limitedLabel);
			this.tabPage3.Controls.Add(this.calculatedCapacityLabel);
			this.tabPage3.Controls.Add(this.calculatedCapacityTextBox);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// fieldCalculatedCapacity_E
			// 
			resources.ApplyResources(this.fieldCalculatedCapacity_E, "fieldCalculatedCapacity_E");
			this.fieldCalculatedCapacity_E.Name = "fieldCalculatedCapacity_E";
			this.fieldCalculatedCapacity_E.ReadOnly = true;
			// 
			// CalculatedPinField
			// 
			resources.ApplyResources(this.CalculatedPinField, "CalculatedPinField");
			this.CalculatedPinField.Name = "CalculatedPinField";
			this.CalculatedPinField.ReadOnly = true;
			// 
			// CalculatedPinLabel
			// 
			resources.ApplyResources(this.CalculatedPinLabel, "CalculatedPinLabel");
			this.CalculatedPinLabel.Name = "CalculatedPinLabel";
			// 
			// pCalcLabel
			// 
			resources.ApplyResources(this.pCalcLabel, "pCalcLabel");
			this.pCalcLabel.Name = "pCalcLabel";
			// 
			// pCalcTextBox
			// 
			resources.ApplyResources(this.pCalcTextBox, "pCalcTextBox");
			this.pCalcTextBox.Name = "pCalcTextBox";
			this.pCalcTextBox.ReadOnly = true;
			// 
			// cbLimited
			// 
			resources.ApplyResources(this.cbLimited, "cbLimited");
			this.cbLimited.DataSource = this.stationBindingSource;
			this.cbLimited.DisplayMember = "Limited";
			this.cbLimited.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLimited.FormattingEnabled = true;
			this.cbLimited.Name = "cbLimited";
			this.cbLimited.ValueMember = "Limited";
			// 
			// limitedLabel
			// 
			resources.ApplyResources(this.limitedLabel, "limitedLabel");
			this.limitedLabel.Name = "limitedLabel";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.yTextBox);
			this.tabPage2.Controls.Add(yLabel1);
			this.tabPage2.Controls.Add(this.xTextBox);
			this.tabPage2.Controls.Add(xLabel1);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// tpCML
			// 
			this.tpCML.Controls.Add(this.gbCMLData);
			this.tpCML.Controls.Add(this.gbCMLResults);
			resources.ApplyResources(this.tpCML, "tpCML");
			this.tpCML.Name = "tpCML";
			this.tpCML.UseVisualStyleBackColor = true;
			// 
			// gbCMLData
			// 
			this.gbCMLData.Controls.Add(this.btnErase);
			this.gbCMLData.Controls.Add(this.label3);
			this.gbCMLData.Controls.Add(this.componentsDataGridView);
			this.gbCMLData.Controls.Add(this.label4);
			this.gbCMLData.Controls.Add(this.inspectionsDataGridView);
			this.gbCMLData.Controls.Add(downTimeLabel);
			this.gbCMLData.Controls.Add(this.downTimeTextBox);
			this.gbCMLData.Controls.Add(failRateLabel);
			this.gbCMLData.Controls.Add(this.failRateTextBox);
			resources.ApplyResources(this.gbCMLData, "gbCMLData");
			this.gbCMLData.Name = "gbCMLData";
			this.gbCMLData.TabStop = false;
			// 
			// btnErase
			// 
			resources.ApplyResources(this.btnErase, "btnErase");
			this.btnErase.FlatAppearance.BorderSize = 0;
			this.btnErase.Name = "btnErase";
			this.btnErase.UseVisualStyleBackColor = true;
			this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// componentsDataGridView
			// 
			this.componentsDataGridView.AutoGenerateColumns = false;
			this.componentsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.componentsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.idDataGridViewTextBoxColumn,
			this.usedDataGridViewCheckBoxColumn,
			this.failOpenDataGridViewTextBoxColumn,
			this.failCloseDataGridViewTextBoxColumn});
			this.componentsDataGridView.DataSource = this.componentsBindingSource;
			resources.ApplyResources(this.componentsDataGridView, "componentsDataGridView");
			this.componentsDataGridView.Name = "componentsDataGridView";
			this.componentsDataGridView.RowHeadersVisible = false;
			// 
			// idDataGridViewTextBoxColumn
			// 
			this.idDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			this.idDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.idDataGridViewTextBoxColumn.FillWeight = 50F;
			resources.ApplyResources(this.idDataGridViewTextBoxColumn, "idDataGridViewTextBoxColumn");
			this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
			// 
			// usedDataGridViewCheckBoxColumn
			// 
			this.usedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.usedDataGridViewCheckBoxColumn.DataPropertyName = "Used";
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
			this.componentsBindingSource.DataSource = this.stationDataTypeBindingSource;
			// 
			// stationDataTypeBindingSource
			// 
			this.stationDataTypeBindingSource.DataMember = "CMLdata";
			this.stationDataTypeBindingSource.DataSource = typeof(Station);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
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
			// 
			// functionalDataGridViewCheckBoxColumn
			// 
			this.functionalDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.functionalDataGridViewCheckBoxColumn.DataPropertyName = "Functional";
			this.functionalDataGridViewCheckBoxColumn.FillWeight = 50F;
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
			this.inspectionsBindingSource.DataSource = this.stationDataTypeBindingSource;
			// 
			// downTimeTextBox
			// 
			resources.ApplyResources(this.downTimeTextBox, "downTimeTextBox");
			this.downTimeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationDataTypeBindingSource, "DownTime", true));
			this.downTimeTextBox.Name = "downTimeTextBox";
			// 
			// failRateTextBox
			// 
			resources.ApplyResources(this.failRateTextBox, "failRateTextBox");
			this.failRateTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.stationDataTypeBindingSource, "FailRate", true));
			this.failRateTextBox.Name = "failRateTextBox";
			// 
			// gbCMLResults
			// 
			this.gbCMLResults.Controls.Add(this.tbCML);
			this.gbCMLResults.Controls.Add(this.label2);
			this.gbCMLResults.Controls.Add(this.tbML);
			this.gbCMLResults.Controls.Add(this.label1);
			resources.ApplyResources(this.gbCMLResults, "gbCMLResults");
			this.gbCMLResults.Name = "gbCMLResults";
			this.gbCMLResults.TabStop = false;
			// 
			// tbCML
			// 
			resources.ApplyResources(this.tbCML, "tbCML");
			this.tbCML.Name = "tbCML";
			this.tbCML.ReadOnly = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// tbML
			// 
			resources.ApplyResources(this.tbML, "tbML");
			this.tbML.Name = "tbML";
			this.tbML.ReadOnly = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tpN1
			// 
			this.tpN1.Controls.Add(this.fieldQmaxn1);
			this.tpN1.Controls.Add(this.labelQmaxn1);
			resources.ApplyResources(this.tpN1, "tpN1");
			this.tpN1.Name = "tpN1";
			this.tpN1.UseVisualStyleBackColor = true;
			// 
			// fieldQmaxn1
			// 
			resources.ApplyResources(this.fieldQmaxn1, "fieldQmaxn1");
			this.fieldQmaxn1.Name = "fieldQmaxn1";
			this.fieldQmaxn1.ReadOnly = true;
			// 
			// labelQmaxn1
			// 
			resources.ApplyResources(this.labelQmaxn1, "labelQmaxn1");
			this.labelQmaxn1.Name = "labelQmaxn1";
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonOk);
			this.panel1.Controls.Add(this.buttonApply);
			this.panel1.Controls.Add(this.buttonCancel);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// CompressorDetail
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ControlBox = true;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Name = "CompressorDetail";
			this.Shown += new System.EventHandler(this.CompressorDetail_Shown);
			((System.ComponentModel.ISupportInitialize)(this.stationBindingSource)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tpCML.ResumeLayout(false);
			this.gbCMLData.ResumeLayout(false);
			this.gbCMLData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.componentsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.componentsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stationDataTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inspectionsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inspectionsBindingSource)).EndInit();
			this.gbCMLResults.ResumeLayout(false);
			this.gbCMLResults.PerformLayout();
			this.tpN1.ResumeLayout(false);
			this.tpN1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.BindingSource stationBindingSource;
		private System.Windows.Forms.TextBox calculatedCapacityTextBox;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.TextBox pTextBox;
		private System.Windows.Forms.TextBox pinTextBox;
		private System.Windows.Forms.TextBox qmaxTextBox;
		private System.Windows.Forms.TextBox qminTextBox;
		private System.Windows.Forms.TextBox xTextBox;
		private System.Windows.Forms.TextBox yTextBox;
		private System.Windows.Forms.ComboBox stateComboBox;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ComboBox cbLimited;
		private System.Windows.Forms.Label limitedLabel;
		private System.Windows.Forms.TextBox nomPresIdTextBox;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Label pLabel;
		private System.Windows.Forms.Label pinLabel;
		private System.Windows.Forms.Label qmaxLabel;
		private System.Windows.Forms.Label qminLabel;
		private System.Windows.Forms.Label calculatedCapacityLabel;
		private System.Windows.Forms.Label pCalcLabel;
		private System.Windows.Forms.TextBox pCalcTextBox;
		private System.Windows.Forms.TabPage tpCML;
		private System.Windows.Forms.GroupBox gbCMLData;
		private System.Windows.Forms.GroupBox gbCMLResults;
		private System.Windows.Forms.TextBox tbCML;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbML;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox downTimeTextBox;
		private System.Windows.Forms.TextBox failRateTextBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridView componentsDataGridView;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DataGridView inspectionsDataGridView;
		private System.Windows.Forms.Button btnErase;
		private System.Windows.Forms.BindingSource stationDataTypeBindingSource;
		private System.Windows.Forms.BindingSource componentsBindingSource;
		private System.Windows.Forms.BindingSource inspectionsBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn usedDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn failOpenDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn failCloseDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn functionalDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn startDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn intervalDataGridViewTextBoxColumn;
		private System.Windows.Forms.CheckBox cbPressureProfile;
		private System.Windows.Forms.ComboBox cbxPressureProfile;
		private System.Windows.Forms.BindingSource profileBindingSource;
		private System.Windows.Forms.TextBox CalculatedPinField;
		private System.Windows.Forms.Label CalculatedPinLabel;
		private System.Windows.Forms.TabPage tpN1;
		private System.Windows.Forms.TextBox fieldQmaxn1;
		private System.Windows.Forms.Label labelQmaxn1;
		private System.Windows.Forms.Label lPressureProfile;
		private System.Windows.Forms.TextBox codeField;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox fieldCalculatedCapacity_E;
	}
}
