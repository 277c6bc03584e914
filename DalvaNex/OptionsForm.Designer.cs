namespace DalvaNex
{
  partial class OptionsForm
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
      System.Windows.Forms.Label dichtheidLabel;
      System.Windows.Forms.Label nameLabel;
      System.Windows.Forms.Label dynamicViscosityLabel;
      System.Windows.Forms.Label qbaseLabel;
      System.Windows.Forms.Label qmaxLabel;
      System.Windows.Forms.Label tmaxLabel;
      System.Windows.Forms.Label tminLabel;
      System.Windows.Forms.Label hiLabel;
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
      this.colorDialog1 = new System.Windows.Forms.ColorDialog();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.pipeLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.stationLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.consumerLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.profileConsumerTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.valveLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.heightNodeLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.InactiveAlphaUpDown = new System.Windows.Forms.NumericUpDown();
      this.field_UseEnergy = new System.Windows.Forms.CheckBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageDisplay = new System.Windows.Forms.TabPage();
      this.compressorClosedClrPbx = new System.Windows.Forms.PictureBox();
      this.compressorOpenClrPbx = new System.Windows.Forms.PictureBox();
      this.label9 = new System.Windows.Forms.Label();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.label57 = new System.Windows.Forms.Label();
      this.pipeLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.label56 = new System.Windows.Forms.Label();
      this.label54 = new System.Windows.Forms.Label();
      this.label52 = new System.Windows.Forms.Label();
      this.label51 = new System.Windows.Forms.Label();
      this.nodeLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.profileConsumerLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.valveLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.stationLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.label60 = new System.Windows.Forms.Label();
      this.label59 = new System.Windows.Forms.Label();
      this.label49 = new System.Windows.Forms.Label();
      this.label48 = new System.Windows.Forms.Label();
      this.label47 = new System.Windows.Forms.Label();
      this.label46 = new System.Windows.Forms.Label();
      this.nodeSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.label42 = new System.Windows.Forms.Label();
      this.heightNodeSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.profileConsumerSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.consumerSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.valveSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.fontUpDown = new System.Windows.Forms.NumericUpDown();
      this.stationSizeUpDown = new System.Windows.Forms.NumericUpDown();
      this.pictureBox6 = new System.Windows.Forms.PictureBox();
      this.heightNodeClrPbx = new System.Windows.Forms.PictureBox();
      this.profileConsumerClrPbx = new System.Windows.Forms.PictureBox();
      this.consumerClrPbx = new System.Windows.Forms.PictureBox();
      this.stationClosedClrPbx = new System.Windows.Forms.PictureBox();
      this.valveClosedClrPbx = new System.Windows.Forms.PictureBox();
      this.valveOpenClrPbx = new System.Windows.Forms.PictureBox();
      this.stationOpenClrPbx = new System.Windows.Forms.PictureBox();
      this.pbxPipeLine = new System.Windows.Forms.PictureBox();
      this.label58 = new System.Windows.Forms.Label();
      this.label50 = new System.Windows.Forms.Label();
      this.label45 = new System.Windows.Forms.Label();
      this.label44 = new System.Windows.Forms.Label();
      this.label43 = new System.Windows.Forms.Label();
      this.label41 = new System.Windows.Forms.Label();
      this.label27 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.label21 = new System.Windows.Forms.Label();
      this.btnBackground = new System.Windows.Forms.Button();
      this.tabPageLabels = new System.Windows.Forms.TabPage();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.fieldShowPostIts = new System.Windows.Forms.CheckBox();
      this.fieldShowWorkplan = new System.Windows.Forms.CheckBox();
      this.checkBox5 = new System.Windows.Forms.CheckBox();
      this.checkBox4 = new System.Windows.Forms.CheckBox();
      this.checkBox3 = new System.Windows.Forms.CheckBox();
      this.checkBox2 = new System.Windows.Forms.CheckBox();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.cbxPipeLabel = new System.Windows.Forms.CheckBox();
      this.tabPageUnits = new System.Windows.Forms.TabPage();
      this.numericUpDownDecimals = new System.Windows.Forms.NumericUpDown();
      this.label39 = new System.Windows.Forms.Label();
      this.comboBoxTemperature = new System.Windows.Forms.ComboBox();
      this.label33 = new System.Windows.Forms.Label();
      this.comboBoxPressure = new System.Windows.Forms.ComboBox();
      this.label34 = new System.Windows.Forms.Label();
      this.comboBoxFlow = new System.Windows.Forms.ComboBox();
      this.label35 = new System.Windows.Forms.Label();
      this.comboBoxSpeed = new System.Windows.Forms.ComboBox();
      this.label36 = new System.Windows.Forms.Label();
      this.comboBoxDiameters = new System.Windows.Forms.ComboBox();
      this.label37 = new System.Windows.Forms.Label();
      this.comboBoxLength = new System.Windows.Forms.ComboBox();
      this.label38 = new System.Windows.Forms.Label();
      this.tabPageFolders = new System.Windows.Forms.TabPage();
      this.localMapDirButton = new System.Windows.Forms.Button();
      this.label8 = new System.Windows.Forms.Label();
      this.localMapDirField = new System.Windows.Forms.TextBox();
      this.btnCompanySettingsDir = new System.Windows.Forms.Button();
      this.lblCompanySettings = new System.Windows.Forms.Label();
      this.edtCompanySettingsDir = new System.Windows.Forms.TextBox();
      this.btnLicenseFile = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.edtLicenseFile = new System.Windows.Forms.TextBox();
      this.btnImportDir = new System.Windows.Forms.Button();
      this.label40 = new System.Windows.Forms.Label();
      this.btnMapDir = new System.Windows.Forms.Button();
      this.btnLogDir = new System.Windows.Forms.Button();
      this.label32 = new System.Windows.Forms.Label();
      this.label31 = new System.Windows.Forms.Label();
      this.btnManualDir = new System.Windows.Forms.Button();
      this.label30 = new System.Windows.Forms.Label();
      this.edtImportDir = new System.Windows.Forms.TextBox();
      this.edtMapDir = new System.Windows.Forms.TextBox();
      this.edtLogDir = new System.Windows.Forms.TextBox();
      this.edtManualDir = new System.Windows.Forms.TextBox();
      this.tabPageCalculation = new System.Windows.Forms.TabPage();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.limitedCheckBox = new System.Windows.Forms.CheckBox();
      this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.regulatorsCheckBox = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.referentieHoogteLabel = new System.Windows.Forms.Label();
      this.profileMaxDistanceLabel = new System.Windows.Forms.Label();
      this.profileMaxDistanceTextBox = new System.Windows.Forms.TextBox();
      this.referentieHoogteTextBox = new System.Windows.Forms.TextBox();
      this.toleranceLabel = new System.Windows.Forms.Label();
      this.toleranceTextBox = new System.Windows.Forms.TextBox();
      this.heightCheckBox = new System.Windows.Forms.CheckBox();
      this.doorgevenVerbruikCheckBox = new System.Windows.Forms.CheckBox();
      this.projectedCheckBox = new System.Windows.Forms.CheckBox();
      this.nauwkeurigheidTextBox = new System.Windows.Forms.TextBox();
      this.gasTemperatuurTextBox = new System.Windows.Forms.TextBox();
      this.temperatuurTextBox = new System.Windows.Forms.TextBox();
      this.nauwkeurigheidLabel = new System.Windows.Forms.Label();
      this.gasTemperatuurLabel = new System.Windows.Forms.Label();
      this.temperatuurLabel = new System.Windows.Forms.Label();
      this.cbAlleDeelnetten = new System.Windows.Forms.CheckBox();
      this.tabPageDefaultGas = new System.Windows.Forms.TabPage();
      this.hiTextBox = new System.Windows.Forms.TextBox();
      this.gasBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.label2 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.HeatCapacityConstantPressure = new System.Windows.Forms.TextBox();
      this.HeatCapacityRatio = new System.Windows.Forms.TextBox();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.dichtheidTextBox = new System.Windows.Forms.TextBox();
      this.textBox4 = new System.Windows.Forms.TextBox();
      this.textBox3 = new System.Windows.Forms.TextBox();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.textBox5 = new System.Windows.Forms.TextBox();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.kinematischeViscositeitTextBox = new System.Windows.Forms.TextBox();
      this.tabPageDefaultProfile = new System.Windows.Forms.TabPage();
      this.qbaseTextBox = new System.Windows.Forms.TextBox();
      this.defaultProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.qmaxTextBox = new System.Windows.Forms.TextBox();
      this.tmaxTextBox = new System.Windows.Forms.TextBox();
      this.tminTextBox = new System.Windows.Forms.TextBox();
      this.tabPageDefaultLanguage = new System.Windows.Forms.TabPage();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.tabPageBackground = new System.Windows.Forms.TabPage();
      this.btnUpdateWorldIndexFile = new System.Windows.Forms.Button();
      this.label7 = new System.Windows.Forms.Label();
      this.comboBoxMapCS = new System.Windows.Forms.ComboBox();
      this.comboBoxMapProvider = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.comboBoxDynamicMode = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.comboBoxMapMode = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.fieldGoogleAPIKey = new System.Windows.Forms.TextBox();
      this.lblGoogleAPIKey = new System.Windows.Forms.Label();
      this.fieldOpenWeatherAPIKey = new System.Windows.Forms.TextBox();
      this.lblOpenWeatherAPIKey = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnApply = new System.Windows.Forms.Button();
      dichtheidLabel = new System.Windows.Forms.Label();
      nameLabel = new System.Windows.Forms.Label();
      dynamicViscosityLabel = new System.Windows.Forms.Label();
      qbaseLabel = new System.Windows.Forms.Label();
      qmaxLabel = new System.Windows.Forms.Label();
      tmaxLabel = new System.Windows.Forms.Label();
      tminLabel = new System.Windows.Forms.Label();
      hiLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.InactiveAlphaUpDown)).BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabPageDisplay.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.compressorClosedClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.compressorOpenClrPbx)).BeginInit();
      this.groupBox4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pipeLineSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nodeLineSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerLineSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveLineSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationLineSizeUpDown)).BeginInit();
      this.groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nodeSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.heightNodeSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.consumerSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.fontUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationSizeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.heightNodeClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.consumerClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationClosedClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveClosedClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveOpenClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationOpenClrPbx)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbxPipeLine)).BeginInit();
      this.tabPageLabels.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.tabPageUnits.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).BeginInit();
      this.tabPageFolders.SuspendLayout();
      this.tabPageCalculation.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.tabPageDefaultGas.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).BeginInit();
      this.groupBox6.SuspendLayout();
      this.tabPageDefaultProfile.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.defaultProfileBindingSource)).BeginInit();
      this.tabPageDefaultLanguage.SuspendLayout();
      this.tabPageBackground.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // dichtheidLabel
      // 
      resources.ApplyResources(dichtheidLabel, "dichtheidLabel");
      dichtheidLabel.Name = "dichtheidLabel";
      // 
      // nameLabel
      // 
      resources.ApplyResources(nameLabel, "nameLabel");
      nameLabel.Name = "nameLabel";
      // 
      // dynamicViscosityLabel
      // 
      resources.ApplyResources(dynamicViscosityLabel, "dynamicViscosityLabel");
      dynamicViscosityLabel.Name = "dynamicViscosityLabel";
      // 
      // qbaseLabel
      // 
      resources.ApplyResources(qbaseLabel, "qbaseLabel");
      qbaseLabel.Name = "qbaseLabel";
      // 
      // qmaxLabel
      // 
      resources.ApplyResources(qmaxLabel, "qmaxLabel");
      qmaxLabel.Name = "qmaxLabel";
      // 
      // tmaxLabel
      // 
      resources.ApplyResources(tmaxLabel, "tmaxLabel");
      tmaxLabel.Name = "tmaxLabel";
      // 
      // tminLabel
      // 
      resources.ApplyResources(tminLabel, "tminLabel");
      tminLabel.Name = "tminLabel";
      // 
      // hiLabel
      // 
      resources.ApplyResources(hiLabel, "hiLabel");
      hiLabel.Name = "hiLabel";
      // 
      // colorDialog1
      // 
      this.colorDialog1.AnyColor = true;
      this.colorDialog1.FullOpen = true;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      // 
      // pipeLabelTSB
      // 
      this.pipeLabelTSB.CheckOnClick = true;
      this.pipeLabelTSB.Name = "pipeLabelTSB";
      resources.ApplyResources(this.pipeLabelTSB, "pipeLabelTSB");
      // 
      // stationLabelTSB
      // 
      this.stationLabelTSB.CheckOnClick = true;
      this.stationLabelTSB.Name = "stationLabelTSB";
      resources.ApplyResources(this.stationLabelTSB, "stationLabelTSB");
      // 
      // consumerLabelTSB
      // 
      this.consumerLabelTSB.CheckOnClick = true;
      this.consumerLabelTSB.Name = "consumerLabelTSB";
      resources.ApplyResources(this.consumerLabelTSB, "consumerLabelTSB");
      // 
      // profileConsumerTSB
      // 
      this.profileConsumerTSB.CheckOnClick = true;
      this.profileConsumerTSB.Name = "profileConsumerTSB";
      resources.ApplyResources(this.profileConsumerTSB, "profileConsumerTSB");
      // 
      // valveLabelTSB
      // 
      this.valveLabelTSB.CheckOnClick = true;
      this.valveLabelTSB.Name = "valveLabelTSB";
      resources.ApplyResources(this.valveLabelTSB, "valveLabelTSB");
      // 
      // heightNodeLabelTSB
      // 
      this.heightNodeLabelTSB.CheckOnClick = true;
      this.heightNodeLabelTSB.Name = "heightNodeLabelTSB";
      resources.ApplyResources(this.heightNodeLabelTSB, "heightNodeLabelTSB");
      // 
      // InactiveAlphaUpDown
      // 
      this.InactiveAlphaUpDown.Increment = new decimal(new int[] { 5, 0, 0, 0 });
      resources.ApplyResources(this.InactiveAlphaUpDown, "InactiveAlphaUpDown");
      this.InactiveAlphaUpDown.Name = "InactiveAlphaUpDown";
      this.toolTip.SetToolTip(this.InactiveAlphaUpDown, resources.GetString("InactiveAlphaUpDown.ToolTip"));
      // 
      // field_UseEnergy
      // 
      resources.ApplyResources(this.field_UseEnergy, "field_UseEnergy");
      this.field_UseEnergy.Name = "field_UseEnergy";
      this.toolTip.SetToolTip(this.field_UseEnergy, resources.GetString("field_UseEnergy.ToolTip"));
      this.field_UseEnergy.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPageDisplay);
      this.tabControl1.Controls.Add(this.tabPageLabels);
      this.tabControl1.Controls.Add(this.tabPageUnits);
      this.tabControl1.Controls.Add(this.tabPageFolders);
      this.tabControl1.Controls.Add(this.tabPageCalculation);
      this.tabControl1.Controls.Add(this.tabPageDefaultGas);
      this.tabControl1.Controls.Add(this.tabPageDefaultProfile);
      this.tabControl1.Controls.Add(this.tabPageDefaultLanguage);
      this.tabControl1.Controls.Add(this.tabPageBackground);
      this.tabControl1.Controls.Add(this.tabPage1);
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Multiline = true;
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      // 
      // tabPageDisplay
      // 
      this.tabPageDisplay.Controls.Add(this.compressorClosedClrPbx);
      this.tabPageDisplay.Controls.Add(this.compressorOpenClrPbx);
      this.tabPageDisplay.Controls.Add(this.label9);
      this.tabPageDisplay.Controls.Add(this.groupBox4);
      this.tabPageDisplay.Controls.Add(this.groupBox3);
      this.tabPageDisplay.Controls.Add(this.pictureBox6);
      this.tabPageDisplay.Controls.Add(this.heightNodeClrPbx);
      this.tabPageDisplay.Controls.Add(this.profileConsumerClrPbx);
      this.tabPageDisplay.Controls.Add(this.consumerClrPbx);
      this.tabPageDisplay.Controls.Add(this.stationClosedClrPbx);
      this.tabPageDisplay.Controls.Add(this.valveClosedClrPbx);
      this.tabPageDisplay.Controls.Add(this.valveOpenClrPbx);
      this.tabPageDisplay.Controls.Add(this.stationOpenClrPbx);
      this.tabPageDisplay.Controls.Add(this.pbxPipeLine);
      this.tabPageDisplay.Controls.Add(this.label58);
      this.tabPageDisplay.Controls.Add(this.label50);
      this.tabPageDisplay.Controls.Add(this.label45);
      this.tabPageDisplay.Controls.Add(this.label44);
      this.tabPageDisplay.Controls.Add(this.label43);
      this.tabPageDisplay.Controls.Add(this.label41);
      this.tabPageDisplay.Controls.Add(this.label27);
      this.tabPageDisplay.Controls.Add(this.label25);
      this.tabPageDisplay.Controls.Add(this.label24);
      this.tabPageDisplay.Controls.Add(this.label23);
      this.tabPageDisplay.Controls.Add(this.label20);
      this.tabPageDisplay.Controls.Add(this.label22);
      this.tabPageDisplay.Controls.Add(this.label21);
      this.tabPageDisplay.Controls.Add(this.btnBackground);
      resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
      this.tabPageDisplay.Name = "tabPageDisplay";
      this.tabPageDisplay.UseVisualStyleBackColor = true;
      // 
      // compressorClosedClrPbx
      // 
      resources.ApplyResources(this.compressorClosedClrPbx, "compressorClosedClrPbx");
      this.compressorClosedClrPbx.Name = "compressorClosedClrPbx";
      this.compressorClosedClrPbx.TabStop = false;
      this.compressorClosedClrPbx.Tag = "compressorclosed";
      this.compressorClosedClrPbx.Click += new System.EventHandler(this.compressorClosedClrPbx_Click);
      this.compressorClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // compressorOpenClrPbx
      // 
      resources.ApplyResources(this.compressorOpenClrPbx, "compressorOpenClrPbx");
      this.compressorOpenClrPbx.Name = "compressorOpenClrPbx";
      this.compressorOpenClrPbx.TabStop = false;
      this.compressorOpenClrPbx.Tag = "compressoropen";
      this.compressorOpenClrPbx.Click += new System.EventHandler(this.compressorOpenClrPbx_Click);
      this.compressorOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.label57);
      this.groupBox4.Controls.Add(this.pipeLineSizeUpDown);
      this.groupBox4.Controls.Add(this.label56);
      this.groupBox4.Controls.Add(this.label54);
      this.groupBox4.Controls.Add(this.label52);
      this.groupBox4.Controls.Add(this.label51);
      this.groupBox4.Controls.Add(this.nodeLineSizeUpDown);
      this.groupBox4.Controls.Add(this.profileConsumerLineSizeUpDown);
      this.groupBox4.Controls.Add(this.valveLineSizeUpDown);
      this.groupBox4.Controls.Add(this.stationLineSizeUpDown);
      resources.ApplyResources(this.groupBox4, "groupBox4");
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.TabStop = false;
      // 
      // label57
      // 
      resources.ApplyResources(this.label57, "label57");
      this.label57.Name = "label57";
      // 
      // pipeLineSizeUpDown
      // 
      this.pipeLineSizeUpDown.DecimalPlaces = 1;
      this.pipeLineSizeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      resources.ApplyResources(this.pipeLineSizeUpDown, "pipeLineSizeUpDown");
      this.pipeLineSizeUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.pipeLineSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.pipeLineSizeUpDown.Name = "pipeLineSizeUpDown";
      this.pipeLineSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      this.pipeLineSizeUpDown.ValueChanged += new System.EventHandler(this.LineSizeUpDown_ValueChanged);
      // 
      // label56
      // 
      resources.ApplyResources(this.label56, "label56");
      this.label56.Name = "label56";
      // 
      // label54
      // 
      resources.ApplyResources(this.label54, "label54");
      this.label54.Name = "label54";
      // 
      // label52
      // 
      resources.ApplyResources(this.label52, "label52");
      this.label52.Name = "label52";
      // 
      // label51
      // 
      resources.ApplyResources(this.label51, "label51");
      this.label51.Name = "label51";
      // 
      // nodeLineSizeUpDown
      // 
      this.nodeLineSizeUpDown.DecimalPlaces = 1;
      this.nodeLineSizeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      resources.ApplyResources(this.nodeLineSizeUpDown, "nodeLineSizeUpDown");
      this.nodeLineSizeUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.nodeLineSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.nodeLineSizeUpDown.Name = "nodeLineSizeUpDown";
      this.nodeLineSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      this.nodeLineSizeUpDown.ValueChanged += new System.EventHandler(this.LineSizeUpDown_ValueChanged);
      // 
      // profileConsumerLineSizeUpDown
      // 
      this.profileConsumerLineSizeUpDown.DecimalPlaces = 1;
      this.profileConsumerLineSizeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      resources.ApplyResources(this.profileConsumerLineSizeUpDown, "profileConsumerLineSizeUpDown");
      this.profileConsumerLineSizeUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.profileConsumerLineSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.profileConsumerLineSizeUpDown.Name = "profileConsumerLineSizeUpDown";
      this.profileConsumerLineSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      this.profileConsumerLineSizeUpDown.ValueChanged += new System.EventHandler(this.LineSizeUpDown_ValueChanged);
      // 
      // valveLineSizeUpDown
      // 
      this.valveLineSizeUpDown.DecimalPlaces = 1;
      this.valveLineSizeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      resources.ApplyResources(this.valveLineSizeUpDown, "valveLineSizeUpDown");
      this.valveLineSizeUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.valveLineSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.valveLineSizeUpDown.Name = "valveLineSizeUpDown";
      this.valveLineSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      this.valveLineSizeUpDown.ValueChanged += new System.EventHandler(this.LineSizeUpDown_ValueChanged);
      // 
      // stationLineSizeUpDown
      // 
      this.stationLineSizeUpDown.DecimalPlaces = 1;
      this.stationLineSizeUpDown.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
      resources.ApplyResources(this.stationLineSizeUpDown, "stationLineSizeUpDown");
      this.stationLineSizeUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.stationLineSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.stationLineSizeUpDown.Name = "stationLineSizeUpDown";
      this.stationLineSizeUpDown.Value = new decimal(new int[] { 5, 0, 0, 65536 });
      this.stationLineSizeUpDown.ValueChanged += new System.EventHandler(this.LineSizeUpDown_ValueChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.label60);
      this.groupBox3.Controls.Add(this.label59);
      this.groupBox3.Controls.Add(this.label49);
      this.groupBox3.Controls.Add(this.label48);
      this.groupBox3.Controls.Add(this.label47);
      this.groupBox3.Controls.Add(this.label46);
      this.groupBox3.Controls.Add(this.nodeSizeUpDown);
      this.groupBox3.Controls.Add(this.label42);
      this.groupBox3.Controls.Add(this.InactiveAlphaUpDown);
      this.groupBox3.Controls.Add(this.heightNodeSizeUpDown);
      this.groupBox3.Controls.Add(this.profileConsumerSizeUpDown);
      this.groupBox3.Controls.Add(this.consumerSizeUpDown);
      this.groupBox3.Controls.Add(this.valveSizeUpDown);
      this.groupBox3.Controls.Add(this.fontUpDown);
      this.groupBox3.Controls.Add(this.stationSizeUpDown);
      resources.ApplyResources(this.groupBox3, "groupBox3");
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.TabStop = false;
      // 
      // label60
      // 
      resources.ApplyResources(this.label60, "label60");
      this.label60.Name = "label60";
      // 
      // label59
      // 
      resources.ApplyResources(this.label59, "label59");
      this.label59.Name = "label59";
      // 
      // label49
      // 
      resources.ApplyResources(this.label49, "label49");
      this.label49.Name = "label49";
      // 
      // label48
      // 
      resources.ApplyResources(this.label48, "label48");
      this.label48.Name = "label48";
      // 
      // label47
      // 
      resources.ApplyResources(this.label47, "label47");
      this.label47.Name = "label47";
      // 
      // label46
      // 
      resources.ApplyResources(this.label46, "label46");
      this.label46.Name = "label46";
      // 
      // nodeSizeUpDown
      // 
      resources.ApplyResources(this.nodeSizeUpDown, "nodeSizeUpDown");
      this.nodeSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.nodeSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.nodeSizeUpDown.Name = "nodeSizeUpDown";
      this.nodeSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // label42
      // 
      resources.ApplyResources(this.label42, "label42");
      this.label42.Name = "label42";
      // 
      // heightNodeSizeUpDown
      // 
      this.heightNodeSizeUpDown.DecimalPlaces = 1;
      resources.ApplyResources(this.heightNodeSizeUpDown, "heightNodeSizeUpDown");
      this.heightNodeSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.heightNodeSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.heightNodeSizeUpDown.Name = "heightNodeSizeUpDown";
      this.heightNodeSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // profileConsumerSizeUpDown
      // 
      this.profileConsumerSizeUpDown.DecimalPlaces = 1;
      resources.ApplyResources(this.profileConsumerSizeUpDown, "profileConsumerSizeUpDown");
      this.profileConsumerSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.profileConsumerSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.profileConsumerSizeUpDown.Name = "profileConsumerSizeUpDown";
      this.profileConsumerSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // consumerSizeUpDown
      // 
      this.consumerSizeUpDown.DecimalPlaces = 1;
      resources.ApplyResources(this.consumerSizeUpDown, "consumerSizeUpDown");
      this.consumerSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.consumerSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.consumerSizeUpDown.Name = "consumerSizeUpDown";
      this.consumerSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // valveSizeUpDown
      // 
      this.valveSizeUpDown.DecimalPlaces = 1;
      resources.ApplyResources(this.valveSizeUpDown, "valveSizeUpDown");
      this.valveSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.valveSizeUpDown.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
      this.valveSizeUpDown.Name = "valveSizeUpDown";
      this.valveSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // fontUpDown
      // 
      this.fontUpDown.DecimalPlaces = 1;
      this.fontUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
      resources.ApplyResources(this.fontUpDown, "fontUpDown");
      this.fontUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
      this.fontUpDown.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
      this.fontUpDown.Name = "fontUpDown";
      this.fontUpDown.Value = new decimal(new int[] { 4, 0, 0, 0 });
      // 
      // stationSizeUpDown
      // 
      resources.ApplyResources(this.stationSizeUpDown, "stationSizeUpDown");
      this.stationSizeUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
      this.stationSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.stationSizeUpDown.Name = "stationSizeUpDown";
      this.stationSizeUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // pictureBox6
      // 
      resources.ApplyResources(this.pictureBox6, "pictureBox6");
      this.pictureBox6.Name = "pictureBox6";
      this.pictureBox6.TabStop = false;
      this.pictureBox6.Tag = "node";
      this.pictureBox6.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // heightNodeClrPbx
      // 
      resources.ApplyResources(this.heightNodeClrPbx, "heightNodeClrPbx");
      this.heightNodeClrPbx.Name = "heightNodeClrPbx";
      this.heightNodeClrPbx.TabStop = false;
      this.heightNodeClrPbx.Tag = "heightnode";
      this.heightNodeClrPbx.Click += new System.EventHandler(this.heightNodeClrPbx_Click);
      this.heightNodeClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // profileConsumerClrPbx
      // 
      resources.ApplyResources(this.profileConsumerClrPbx, "profileConsumerClrPbx");
      this.profileConsumerClrPbx.Name = "profileConsumerClrPbx";
      this.profileConsumerClrPbx.TabStop = false;
      this.profileConsumerClrPbx.Tag = "profileconsumer";
      this.profileConsumerClrPbx.Click += new System.EventHandler(this.profileConsumerClrPbx_Click);
      this.profileConsumerClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // consumerClrPbx
      // 
      resources.ApplyResources(this.consumerClrPbx, "consumerClrPbx");
      this.consumerClrPbx.Name = "consumerClrPbx";
      this.consumerClrPbx.TabStop = false;
      this.consumerClrPbx.Tag = "consumer";
      this.consumerClrPbx.Click += new System.EventHandler(this.consumerClrPbx_Click);
      this.consumerClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // stationClosedClrPbx
      // 
      resources.ApplyResources(this.stationClosedClrPbx, "stationClosedClrPbx");
      this.stationClosedClrPbx.Name = "stationClosedClrPbx";
      this.stationClosedClrPbx.TabStop = false;
      this.stationClosedClrPbx.Tag = "stationclosed";
      this.stationClosedClrPbx.Click += new System.EventHandler(this.stationClosedClrPbx_Click);
      this.stationClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // valveClosedClrPbx
      // 
      resources.ApplyResources(this.valveClosedClrPbx, "valveClosedClrPbx");
      this.valveClosedClrPbx.Name = "valveClosedClrPbx";
      this.valveClosedClrPbx.TabStop = false;
      this.valveClosedClrPbx.Tag = "valveclosed";
      this.valveClosedClrPbx.Click += new System.EventHandler(this.valveClosedClrPbx_Click);
      this.valveClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // valveOpenClrPbx
      // 
      resources.ApplyResources(this.valveOpenClrPbx, "valveOpenClrPbx");
      this.valveOpenClrPbx.Name = "valveOpenClrPbx";
      this.valveOpenClrPbx.TabStop = false;
      this.valveOpenClrPbx.Tag = "valveopen";
      this.valveOpenClrPbx.Click += new System.EventHandler(this.valveOpenClrPbx_Click);
      this.valveOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // stationOpenClrPbx
      // 
      resources.ApplyResources(this.stationOpenClrPbx, "stationOpenClrPbx");
      this.stationOpenClrPbx.Name = "stationOpenClrPbx";
      this.stationOpenClrPbx.TabStop = false;
      this.stationOpenClrPbx.Tag = "stationopen";
      this.stationOpenClrPbx.Click += new System.EventHandler(this.stationOpenClrPbx_Click);
      this.stationOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.ClrPbx_Paint);
      // 
      // pbxPipeLine
      // 
      resources.ApplyResources(this.pbxPipeLine, "pbxPipeLine");
      this.pbxPipeLine.Name = "pbxPipeLine";
      this.pbxPipeLine.TabStop = false;
      this.pbxPipeLine.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxPipeLine_Paint);
      // 
      // label58
      // 
      resources.ApplyResources(this.label58, "label58");
      this.label58.Name = "label58";
      // 
      // label50
      // 
      resources.ApplyResources(this.label50, "label50");
      this.label50.Name = "label50";
      // 
      // label45
      // 
      resources.ApplyResources(this.label45, "label45");
      this.label45.Name = "label45";
      // 
      // label44
      // 
      resources.ApplyResources(this.label44, "label44");
      this.label44.Name = "label44";
      // 
      // label43
      // 
      resources.ApplyResources(this.label43, "label43");
      this.label43.Name = "label43";
      // 
      // label41
      // 
      resources.ApplyResources(this.label41, "label41");
      this.label41.Name = "label41";
      // 
      // label27
      // 
      resources.ApplyResources(this.label27, "label27");
      this.label27.Name = "label27";
      // 
      // label25
      // 
      resources.ApplyResources(this.label25, "label25");
      this.label25.Name = "label25";
      // 
      // label24
      // 
      resources.ApplyResources(this.label24, "label24");
      this.label24.Name = "label24";
      // 
      // label23
      // 
      resources.ApplyResources(this.label23, "label23");
      this.label23.Name = "label23";
      // 
      // label20
      // 
      resources.ApplyResources(this.label20, "label20");
      this.label20.Name = "label20";
      // 
      // label22
      // 
      resources.ApplyResources(this.label22, "label22");
      this.label22.Name = "label22";
      // 
      // label21
      // 
      resources.ApplyResources(this.label21, "label21");
      this.label21.Name = "label21";
      // 
      // btnBackground
      // 
      resources.ApplyResources(this.btnBackground, "btnBackground");
      this.btnBackground.Name = "btnBackground";
      this.btnBackground.UseVisualStyleBackColor = false;
      this.btnBackground.Click += new System.EventHandler(this.colorbutton_Click);
      // 
      // tabPageLabels
      // 
      this.tabPageLabels.Controls.Add(this.groupBox5);
      resources.ApplyResources(this.tabPageLabels, "tabPageLabels");
      this.tabPageLabels.Name = "tabPageLabels";
      this.tabPageLabels.UseVisualStyleBackColor = true;
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.fieldShowPostIts);
      this.groupBox5.Controls.Add(this.fieldShowWorkplan);
      this.groupBox5.Controls.Add(this.checkBox5);
      this.groupBox5.Controls.Add(this.checkBox4);
      this.groupBox5.Controls.Add(this.checkBox3);
      this.groupBox5.Controls.Add(this.checkBox2);
      this.groupBox5.Controls.Add(this.checkBox1);
      this.groupBox5.Controls.Add(this.cbxPipeLabel);
      resources.ApplyResources(this.groupBox5, "groupBox5");
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.TabStop = false;
      // 
      // fieldShowPostIts
      // 
      resources.ApplyResources(this.fieldShowPostIts, "fieldShowPostIts");
      this.fieldShowPostIts.Name = "fieldShowPostIts";
      this.fieldShowPostIts.UseVisualStyleBackColor = true;
      // 
      // fieldShowWorkplan
      // 
      resources.ApplyResources(this.fieldShowWorkplan, "fieldShowWorkplan");
      this.fieldShowWorkplan.Name = "fieldShowWorkplan";
      this.fieldShowWorkplan.UseVisualStyleBackColor = true;
      // 
      // checkBox5
      // 
      resources.ApplyResources(this.checkBox5, "checkBox5");
      this.checkBox5.Name = "checkBox5";
      this.checkBox5.UseVisualStyleBackColor = true;
      // 
      // checkBox4
      // 
      resources.ApplyResources(this.checkBox4, "checkBox4");
      this.checkBox4.Name = "checkBox4";
      this.checkBox4.UseVisualStyleBackColor = true;
      // 
      // checkBox3
      // 
      resources.ApplyResources(this.checkBox3, "checkBox3");
      this.checkBox3.Name = "checkBox3";
      this.checkBox3.UseVisualStyleBackColor = true;
      // 
      // checkBox2
      // 
      resources.ApplyResources(this.checkBox2, "checkBox2");
      this.checkBox2.Name = "checkBox2";
      this.checkBox2.UseVisualStyleBackColor = true;
      // 
      // checkBox1
      // 
      resources.ApplyResources(this.checkBox1, "checkBox1");
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // cbxPipeLabel
      // 
      resources.ApplyResources(this.cbxPipeLabel, "cbxPipeLabel");
      this.cbxPipeLabel.Name = "cbxPipeLabel";
      this.cbxPipeLabel.UseVisualStyleBackColor = true;
      // 
      // tabPageUnits
      // 
      this.tabPageUnits.Controls.Add(this.field_UseEnergy);
      this.tabPageUnits.Controls.Add(this.numericUpDownDecimals);
      this.tabPageUnits.Controls.Add(this.label39);
      this.tabPageUnits.Controls.Add(this.comboBoxTemperature);
      this.tabPageUnits.Controls.Add(this.label33);
      this.tabPageUnits.Controls.Add(this.comboBoxPressure);
      this.tabPageUnits.Controls.Add(this.label34);
      this.tabPageUnits.Controls.Add(this.comboBoxFlow);
      this.tabPageUnits.Controls.Add(this.label35);
      this.tabPageUnits.Controls.Add(this.comboBoxSpeed);
      this.tabPageUnits.Controls.Add(this.label36);
      this.tabPageUnits.Controls.Add(this.comboBoxDiameters);
      this.tabPageUnits.Controls.Add(this.label37);
      this.tabPageUnits.Controls.Add(this.comboBoxLength);
      this.tabPageUnits.Controls.Add(this.label38);
      resources.ApplyResources(this.tabPageUnits, "tabPageUnits");
      this.tabPageUnits.Name = "tabPageUnits";
      this.tabPageUnits.UseVisualStyleBackColor = true;
      // 
      // numericUpDownDecimals
      // 
      resources.ApplyResources(this.numericUpDownDecimals, "numericUpDownDecimals");
      this.numericUpDownDecimals.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
      this.numericUpDownDecimals.Name = "numericUpDownDecimals";
      // 
      // label39
      // 
      resources.ApplyResources(this.label39, "label39");
      this.label39.Name = "label39";
      // 
      // comboBoxTemperature
      // 
      this.comboBoxTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxTemperature.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxTemperature, "comboBoxTemperature");
      this.comboBoxTemperature.Name = "comboBoxTemperature";
      // 
      // label33
      // 
      resources.ApplyResources(this.label33, "label33");
      this.label33.Name = "label33";
      // 
      // comboBoxPressure
      // 
      this.comboBoxPressure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxPressure.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxPressure, "comboBoxPressure");
      this.comboBoxPressure.Name = "comboBoxPressure";
      // 
      // label34
      // 
      resources.ApplyResources(this.label34, "label34");
      this.label34.Name = "label34";
      // 
      // comboBoxFlow
      // 
      this.comboBoxFlow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxFlow.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxFlow, "comboBoxFlow");
      this.comboBoxFlow.Name = "comboBoxFlow";
      // 
      // label35
      // 
      resources.ApplyResources(this.label35, "label35");
      this.label35.Name = "label35";
      // 
      // comboBoxSpeed
      // 
      this.comboBoxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxSpeed.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxSpeed, "comboBoxSpeed");
      this.comboBoxSpeed.Name = "comboBoxSpeed";
      // 
      // label36
      // 
      resources.ApplyResources(this.label36, "label36");
      this.label36.Name = "label36";
      // 
      // comboBoxDiameters
      // 
      this.comboBoxDiameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxDiameters.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxDiameters, "comboBoxDiameters");
      this.comboBoxDiameters.Name = "comboBoxDiameters";
      // 
      // label37
      // 
      resources.ApplyResources(this.label37, "label37");
      this.label37.Name = "label37";
      // 
      // comboBoxLength
      // 
      this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxLength.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxLength, "comboBoxLength");
      this.comboBoxLength.Name = "comboBoxLength";
      // 
      // label38
      // 
      resources.ApplyResources(this.label38, "label38");
      this.label38.Name = "label38";
      // 
      // tabPageFolders
      // 
      this.tabPageFolders.Controls.Add(this.localMapDirButton);
      this.tabPageFolders.Controls.Add(this.label8);
      this.tabPageFolders.Controls.Add(this.localMapDirField);
      this.tabPageFolders.Controls.Add(this.btnCompanySettingsDir);
      this.tabPageFolders.Controls.Add(this.lblCompanySettings);
      this.tabPageFolders.Controls.Add(this.edtCompanySettingsDir);
      this.tabPageFolders.Controls.Add(this.btnLicenseFile);
      this.tabPageFolders.Controls.Add(this.label1);
      this.tabPageFolders.Controls.Add(this.edtLicenseFile);
      this.tabPageFolders.Controls.Add(this.btnImportDir);
      this.tabPageFolders.Controls.Add(this.label40);
      this.tabPageFolders.Controls.Add(this.btnMapDir);
      this.tabPageFolders.Controls.Add(this.btnLogDir);
      this.tabPageFolders.Controls.Add(this.label32);
      this.tabPageFolders.Controls.Add(this.label31);
      this.tabPageFolders.Controls.Add(this.btnManualDir);
      this.tabPageFolders.Controls.Add(this.label30);
      this.tabPageFolders.Controls.Add(this.edtImportDir);
      this.tabPageFolders.Controls.Add(this.edtMapDir);
      this.tabPageFolders.Controls.Add(this.edtLogDir);
      this.tabPageFolders.Controls.Add(this.edtManualDir);
      resources.ApplyResources(this.tabPageFolders, "tabPageFolders");
      this.tabPageFolders.Name = "tabPageFolders";
      this.tabPageFolders.UseVisualStyleBackColor = true;
      // 
      // localMapDirButton
      // 
      resources.ApplyResources(this.localMapDirButton, "localMapDirButton");
      this.localMapDirButton.Name = "localMapDirButton";
      this.localMapDirButton.UseVisualStyleBackColor = true;
      this.localMapDirButton.Click += new System.EventHandler(this.localMapsDirButton_Click);
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // localMapDirField
      // 
      resources.ApplyResources(this.localMapDirField, "localMapDirField");
      this.localMapDirField.Name = "localMapDirField";
      this.localMapDirField.ReadOnly = true;
      // 
      // btnCompanySettingsDir
      // 
      resources.ApplyResources(this.btnCompanySettingsDir, "btnCompanySettingsDir");
      this.btnCompanySettingsDir.Name = "btnCompanySettingsDir";
      this.btnCompanySettingsDir.UseVisualStyleBackColor = true;
      this.btnCompanySettingsDir.Click += new System.EventHandler(this.btnCompanySettingsDir_Click);
      // 
      // lblCompanySettings
      // 
      resources.ApplyResources(this.lblCompanySettings, "lblCompanySettings");
      this.lblCompanySettings.Name = "lblCompanySettings";
      // 
      // edtCompanySettingsDir
      // 
      resources.ApplyResources(this.edtCompanySettingsDir, "edtCompanySettingsDir");
      this.edtCompanySettingsDir.Name = "edtCompanySettingsDir";
      this.edtCompanySettingsDir.ReadOnly = true;
      this.edtCompanySettingsDir.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // btnLicenseFile
      // 
      resources.ApplyResources(this.btnLicenseFile, "btnLicenseFile");
      this.btnLicenseFile.Name = "btnLicenseFile";
      this.btnLicenseFile.UseVisualStyleBackColor = true;
      this.btnLicenseFile.Click += new System.EventHandler(this.btnLicenseFile_Click);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // edtLicenseFile
      // 
      resources.ApplyResources(this.edtLicenseFile, "edtLicenseFile");
      this.edtLicenseFile.Name = "edtLicenseFile";
      this.edtLicenseFile.ReadOnly = true;
      this.edtLicenseFile.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // btnImportDir
      // 
      resources.ApplyResources(this.btnImportDir, "btnImportDir");
      this.btnImportDir.Name = "btnImportDir";
      this.btnImportDir.UseVisualStyleBackColor = true;
      this.btnImportDir.Click += new System.EventHandler(this.btnImportDir_Click);
      // 
      // label40
      // 
      resources.ApplyResources(this.label40, "label40");
      this.label40.Name = "label40";
      // 
      // btnMapDir
      // 
      resources.ApplyResources(this.btnMapDir, "btnMapDir");
      this.btnMapDir.Name = "btnMapDir";
      this.btnMapDir.UseVisualStyleBackColor = true;
      this.btnMapDir.Click += new System.EventHandler(this.btnMapDir_Click);
      // 
      // btnLogDir
      // 
      resources.ApplyResources(this.btnLogDir, "btnLogDir");
      this.btnLogDir.Name = "btnLogDir";
      this.btnLogDir.UseVisualStyleBackColor = true;
      this.btnLogDir.Click += new System.EventHandler(this.btnLogDir_Click);
      // 
      // label32
      // 
      resources.ApplyResources(this.label32, "label32");
      this.label32.Name = "label32";
      // 
      // label31
      // 
      resources.ApplyResources(this.label31, "label31");
      this.label31.Name = "label31";
      // 
      // btnManualDir
      // 
      resources.ApplyResources(this.btnManualDir, "btnManualDir");
      this.btnManualDir.Name = "btnManualDir";
      this.btnManualDir.UseVisualStyleBackColor = true;
      this.btnManualDir.Click += new System.EventHandler(this.btnManualDir_Click);
      // 
      // label30
      // 
      resources.ApplyResources(this.label30, "label30");
      this.label30.Name = "label30";
      // 
      // edtImportDir
      // 
      resources.ApplyResources(this.edtImportDir, "edtImportDir");
      this.edtImportDir.Name = "edtImportDir";
      this.edtImportDir.ReadOnly = true;
      this.edtImportDir.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // edtMapDir
      // 
      resources.ApplyResources(this.edtMapDir, "edtMapDir");
      this.edtMapDir.Name = "edtMapDir";
      this.edtMapDir.ReadOnly = true;
      this.edtMapDir.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // edtLogDir
      // 
      resources.ApplyResources(this.edtLogDir, "edtLogDir");
      this.edtLogDir.Name = "edtLogDir";
      this.edtLogDir.ReadOnly = true;
      this.edtLogDir.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // edtManualDir
      // 
      resources.ApplyResources(this.edtManualDir, "edtManualDir");
      this.edtManualDir.Name = "edtManualDir";
      this.edtManualDir.ReadOnly = true;
      this.edtManualDir.TextChanged += new System.EventHandler(this.edt_TextChanged);
      // 
      // tabPageCalculation
      // 
      this.tabPageCalculation.Controls.Add(this.groupBox2);
      this.tabPageCalculation.Controls.Add(this.groupBox1);
      resources.ApplyResources(this.tabPageCalculation, "tabPageCalculation");
      this.tabPageCalculation.Name = "tabPageCalculation";
      this.tabPageCalculation.UseVisualStyleBackColor = true;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.limitedCheckBox);
      this.groupBox2.Controls.Add(this.regulatorsCheckBox);
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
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
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.referentieHoogteLabel);
      this.groupBox1.Controls.Add(this.profileMaxDistanceLabel);
      this.groupBox1.Controls.Add(this.profileMaxDistanceTextBox);
      this.groupBox1.Controls.Add(this.referentieHoogteTextBox);
      this.groupBox1.Controls.Add(this.toleranceLabel);
      this.groupBox1.Controls.Add(this.toleranceTextBox);
      this.groupBox1.Controls.Add(this.heightCheckBox);
      this.groupBox1.Controls.Add(this.doorgevenVerbruikCheckBox);
      this.groupBox1.Controls.Add(this.projectedCheckBox);
      this.groupBox1.Controls.Add(this.nauwkeurigheidTextBox);
      this.groupBox1.Controls.Add(this.gasTemperatuurTextBox);
      this.groupBox1.Controls.Add(this.temperatuurTextBox);
      this.groupBox1.Controls.Add(this.nauwkeurigheidLabel);
      this.groupBox1.Controls.Add(this.gasTemperatuurLabel);
      this.groupBox1.Controls.Add(this.temperatuurLabel);
      this.groupBox1.Controls.Add(this.cbAlleDeelnetten);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // referentieHoogteLabel
      // 
      resources.ApplyResources(this.referentieHoogteLabel, "referentieHoogteLabel");
      this.referentieHoogteLabel.Name = "referentieHoogteLabel";
      // 
      // profileMaxDistanceLabel
      // 
      resources.ApplyResources(this.profileMaxDistanceLabel, "profileMaxDistanceLabel");
      this.profileMaxDistanceLabel.Name = "profileMaxDistanceLabel";
      // 
      // profileMaxDistanceTextBox
      // 
      this.profileMaxDistanceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "ProfileTolerance.m", true));
      resources.ApplyResources(this.profileMaxDistanceTextBox, "profileMaxDistanceTextBox");
      this.profileMaxDistanceTextBox.Name = "profileMaxDistanceTextBox";
      // 
      // referentieHoogteTextBox
      // 
      resources.ApplyResources(this.referentieHoogteTextBox, "referentieHoogteTextBox");
      this.referentieHoogteTextBox.Name = "referentieHoogteTextBox";
      // 
      // toleranceLabel
      // 
      resources.ApplyResources(this.toleranceLabel, "toleranceLabel");
      this.toleranceLabel.Name = "toleranceLabel";
      // 
      // toleranceTextBox
      // 
      this.toleranceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "ConnectivityTolerance.m", true));
      resources.ApplyResources(this.toleranceTextBox, "toleranceTextBox");
      this.toleranceTextBox.Name = "toleranceTextBox";
      // 
      // heightCheckBox
      // 
      this.heightCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseHeight", true));
      resources.ApplyResources(this.heightCheckBox, "heightCheckBox");
      this.heightCheckBox.Name = "heightCheckBox";
      this.heightCheckBox.UseVisualStyleBackColor = true;
      // 
      // doorgevenVerbruikCheckBox
      // 
      this.doorgevenVerbruikCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseExternalDemand", true));
      resources.ApplyResources(this.doorgevenVerbruikCheckBox, "doorgevenVerbruikCheckBox");
      this.doorgevenVerbruikCheckBox.Name = "doorgevenVerbruikCheckBox";
      this.doorgevenVerbruikCheckBox.UseVisualStyleBackColor = true;
      // 
      // projectedCheckBox
      // 
      this.projectedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseProjected", true));
      resources.ApplyResources(this.projectedCheckBox, "projectedCheckBox");
      this.projectedCheckBox.Name = "projectedCheckBox";
      this.projectedCheckBox.UseVisualStyleBackColor = true;
      // 
      // nauwkeurigheidTextBox
      // 
      this.nauwkeurigheidTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "Accuracy", true));
      resources.ApplyResources(this.nauwkeurigheidTextBox, "nauwkeurigheidTextBox");
      this.nauwkeurigheidTextBox.Name = "nauwkeurigheidTextBox";
      // 
      // gasTemperatuurTextBox
      // 
      this.gasTemperatuurTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "GasTemperature.Celsius", true));
      resources.ApplyResources(this.gasTemperatuurTextBox, "gasTemperatuurTextBox");
      this.gasTemperatuurTextBox.Name = "gasTemperatuurTextBox";
      // 
      // temperatuurTextBox
      // 
      this.temperatuurTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "DayTemperature.Celsius", true));
      resources.ApplyResources(this.temperatuurTextBox, "temperatuurTextBox");
      this.temperatuurTextBox.Name = "temperatuurTextBox";
      // 
      // nauwkeurigheidLabel
      // 
      resources.ApplyResources(this.nauwkeurigheidLabel, "nauwkeurigheidLabel");
      this.nauwkeurigheidLabel.Name = "nauwkeurigheidLabel";
      // 
      // gasTemperatuurLabel
      // 
      resources.ApplyResources(this.gasTemperatuurLabel, "gasTemperatuurLabel");
      this.gasTemperatuurLabel.Name = "gasTemperatuurLabel";
      // 
      // temperatuurLabel
      // 
      resources.ApplyResources(this.temperatuurLabel, "temperatuurLabel");
      this.temperatuurLabel.Name = "temperatuurLabel";
      // 
      // cbAlleDeelnetten
      // 
      this.cbAlleDeelnetten.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseAllSubgrids", true));
      resources.ApplyResources(this.cbAlleDeelnetten, "cbAlleDeelnetten");
      this.cbAlleDeelnetten.Name = "cbAlleDeelnetten";
      this.cbAlleDeelnetten.UseVisualStyleBackColor = true;
      // 
      // tabPageDefaultGas
      // 
      resources.ApplyResources(this.tabPageDefaultGas, "tabPageDefaultGas");
      this.tabPageDefaultGas.Controls.Add(hiLabel);
      this.tabPageDefaultGas.Controls.Add(this.hiTextBox);
      this.tabPageDefaultGas.Controls.Add(this.label2);
      this.tabPageDefaultGas.Controls.Add(this.label6);
      this.tabPageDefaultGas.Controls.Add(this.HeatCapacityConstantPressure);
      this.tabPageDefaultGas.Controls.Add(this.HeatCapacityRatio);
      this.tabPageDefaultGas.Controls.Add(this.groupBox6);
      this.tabPageDefaultGas.Controls.Add(this.label18);
      this.tabPageDefaultGas.Controls.Add(this.textBox5);
      this.tabPageDefaultGas.Controls.Add(nameLabel);
      this.tabPageDefaultGas.Controls.Add(this.nameTextBox);
      this.tabPageDefaultGas.Controls.Add(this.kinematischeViscositeitTextBox);
      this.tabPageDefaultGas.Controls.Add(dynamicViscosityLabel);
      this.tabPageDefaultGas.Name = "tabPageDefaultGas";
      this.tabPageDefaultGas.UseVisualStyleBackColor = true;
      // 
      // hiTextBox
      // 
      this.hiTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "Hi", true));
      resources.ApplyResources(this.hiTextBox, "hiTextBox");
      this.hiTextBox.Name = "hiTextBox";
      // 
      // gasBindingSource
      // 
      this.gasBindingSource.DataSource = typeof(Gas);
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
      // HeatCapacityConstantPressure
      // 
      resources.ApplyResources(this.HeatCapacityConstantPressure, "HeatCapacityConstantPressure");
      this.HeatCapacityConstantPressure.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "Cp", true));
      this.HeatCapacityConstantPressure.Name = "HeatCapacityConstantPressure";
      // 
      // HeatCapacityRatio
      // 
      resources.ApplyResources(this.HeatCapacityRatio, "HeatCapacityRatio");
      this.HeatCapacityRatio.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "K", true));
      this.HeatCapacityRatio.Name = "HeatCapacityRatio";
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.dichtheidTextBox);
      this.groupBox6.Controls.Add(dichtheidLabel);
      this.groupBox6.Controls.Add(this.textBox4);
      this.groupBox6.Controls.Add(this.textBox3);
      this.groupBox6.Controls.Add(this.label16);
      this.groupBox6.Controls.Add(this.label17);
      resources.ApplyResources(this.groupBox6, "groupBox6");
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.TabStop = false;
      // 
      // dichtheidTextBox
      // 
      this.dichtheidTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "DichtheidNormaalCondities", true));
      resources.ApplyResources(this.dichtheidTextBox, "dichtheidTextBox");
      this.dichtheidTextBox.Name = "dichtheidTextBox";
      // 
      // textBox4
      // 
      this.textBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "PRef.bara", true));
      resources.ApplyResources(this.textBox4, "textBox4");
      this.textBox4.Name = "textBox4";
      // 
      // textBox3
      // 
      this.textBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "TRef.Kelvin", true));
      resources.ApplyResources(this.textBox3, "textBox3");
      this.textBox3.Name = "textBox3";
      // 
      // label16
      // 
      resources.ApplyResources(this.label16, "label16");
      this.label16.Name = "label16";
      // 
      // label17
      // 
      resources.ApplyResources(this.label17, "label17");
      this.label17.Name = "label17";
      // 
      // label18
      // 
      resources.ApplyResources(this.label18, "label18");
      this.label18.Name = "label18";
      // 
      // textBox5
      // 
      this.textBox5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "compressibility", true));
      resources.ApplyResources(this.textBox5, "textBox5");
      this.textBox5.Name = "textBox5";
      // 
      // nameTextBox
      // 
      this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "Name", true));
      resources.ApplyResources(this.nameTextBox, "nameTextBox");
      this.nameTextBox.Name = "nameTextBox";
      // 
      // kinematischeViscositeitTextBox
      // 
      this.kinematischeViscositeitTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "DynamischeViscositeit", true));
      resources.ApplyResources(this.kinematischeViscositeitTextBox, "kinematischeViscositeitTextBox");
      this.kinematischeViscositeitTextBox.Name = "kinematischeViscositeitTextBox";
      // 
      // tabPageDefaultProfile
      // 
      this.tabPageDefaultProfile.Controls.Add(qbaseLabel);
      this.tabPageDefaultProfile.Controls.Add(this.qbaseTextBox);
      this.tabPageDefaultProfile.Controls.Add(qmaxLabel);
      this.tabPageDefaultProfile.Controls.Add(this.qmaxTextBox);
      this.tabPageDefaultProfile.Controls.Add(tmaxLabel);
      this.tabPageDefaultProfile.Controls.Add(this.tmaxTextBox);
      this.tabPageDefaultProfile.Controls.Add(tminLabel);
      this.tabPageDefaultProfile.Controls.Add(this.tminTextBox);
      resources.ApplyResources(this.tabPageDefaultProfile, "tabPageDefaultProfile");
      this.tabPageDefaultProfile.Name = "tabPageDefaultProfile";
      this.tabPageDefaultProfile.UseVisualStyleBackColor = true;
      // 
      // qbaseTextBox
      // 
      this.qbaseTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "sfbase", true));
      resources.ApplyResources(this.qbaseTextBox, "qbaseTextBox");
      this.qbaseTextBox.Name = "qbaseTextBox";
      // 
      // defaultProfileBindingSource
      // 
      this.defaultProfileBindingSource.DataSource = typeof(LargeCustomerDefinition);
      // 
      // qmaxTextBox
      // 
      this.qmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "sfmax", true));
      resources.ApplyResources(this.qmaxTextBox, "qmaxTextBox");
      this.qmaxTextBox.Name = "qmaxTextBox";
      // 
      // tmaxTextBox
      // 
      this.tmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "tmax.Celsius", true));
      resources.ApplyResources(this.tmaxTextBox, "tmaxTextBox");
      this.tmaxTextBox.Name = "tmaxTextBox";
      // 
      // tminTextBox
      // 
      this.tminTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "tmin.Celsius", true));
      resources.ApplyResources(this.tminTextBox, "tminTextBox");
      this.tminTextBox.Name = "tminTextBox";
      // 
      // tabPageDefaultLanguage
      // 
      this.tabPageDefaultLanguage.Controls.Add(this.comboBox1);
      resources.ApplyResources(this.tabPageDefaultLanguage, "tabPageDefaultLanguage");
      this.tabPageDefaultLanguage.Name = "tabPageDefaultLanguage";
      this.tabPageDefaultLanguage.UseVisualStyleBackColor = true;
      // 
      // comboBox1
      // 
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FormattingEnabled = true;
      resources.ApplyResources(this.comboBox1, "comboBox1");
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
      // 
      // tabPageBackground
      // 
      this.tabPageBackground.Controls.Add(this.btnUpdateWorldIndexFile);
      this.tabPageBackground.Controls.Add(this.label7);
      this.tabPageBackground.Controls.Add(this.comboBoxMapCS);
      this.tabPageBackground.Controls.Add(this.comboBoxMapProvider);
      this.tabPageBackground.Controls.Add(this.label5);
      this.tabPageBackground.Controls.Add(this.comboBoxDynamicMode);
      this.tabPageBackground.Controls.Add(this.label4);
      this.tabPageBackground.Controls.Add(this.comboBoxMapMode);
      this.tabPageBackground.Controls.Add(this.label3);
      resources.ApplyResources(this.tabPageBackground, "tabPageBackground");
      this.tabPageBackground.Name = "tabPageBackground";
      this.tabPageBackground.UseVisualStyleBackColor = true;
      // 
      // btnUpdateWorldIndexFile
      // 
      resources.ApplyResources(this.btnUpdateWorldIndexFile, "btnUpdateWorldIndexFile");
      this.btnUpdateWorldIndexFile.Name = "btnUpdateWorldIndexFile";
      this.btnUpdateWorldIndexFile.UseVisualStyleBackColor = true;
      this.btnUpdateWorldIndexFile.Click += new System.EventHandler(this.UpdateWorldlIndexFile);
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // comboBoxMapCS
      // 
      this.comboBoxMapCS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxMapCS.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxMapCS, "comboBoxMapCS");
      this.comboBoxMapCS.Name = "comboBoxMapCS";
      // 
      // comboBoxMapProvider
      // 
      this.comboBoxMapProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxMapProvider.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxMapProvider, "comboBoxMapProvider");
      this.comboBoxMapProvider.Name = "comboBoxMapProvider";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // comboBoxDynamicMode
      // 
      this.comboBoxDynamicMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxDynamicMode.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxDynamicMode, "comboBoxDynamicMode");
      this.comboBoxDynamicMode.Name = "comboBoxDynamicMode";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // comboBoxMapMode
      // 
      this.comboBoxMapMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxMapMode.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxMapMode, "comboBoxMapMode");
      this.comboBoxMapMode.Name = "comboBoxMapMode";
      this.comboBoxMapMode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMapMode_SelectionChangeCommitted);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.fieldGoogleAPIKey);
      this.tabPage1.Controls.Add(this.lblGoogleAPIKey);
      this.tabPage1.Controls.Add(this.fieldOpenWeatherAPIKey);
      this.tabPage1.Controls.Add(this.lblOpenWeatherAPIKey);
      resources.ApplyResources(this.tabPage1, "tabPage1");
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // fieldGoogleAPIKey
      // 
      resources.ApplyResources(this.fieldGoogleAPIKey, "fieldGoogleAPIKey");
      this.fieldGoogleAPIKey.Name = "fieldGoogleAPIKey";
      // 
      // lblGoogleAPIKey
      // 
      resources.ApplyResources(this.lblGoogleAPIKey, "lblGoogleAPIKey");
      this.lblGoogleAPIKey.Name = "lblGoogleAPIKey";
      // 
      // fieldOpenWeatherAPIKey
      // 
      resources.ApplyResources(this.fieldOpenWeatherAPIKey, "fieldOpenWeatherAPIKey");
      this.fieldOpenWeatherAPIKey.Name = "fieldOpenWeatherAPIKey";
      // 
      // lblOpenWeatherAPIKey
      // 
      resources.ApplyResources(this.lblOpenWeatherAPIKey, "lblOpenWeatherAPIKey");
      this.lblOpenWeatherAPIKey.Name = "lblOpenWeatherAPIKey";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnApply);
      this.panel1.Controls.Add(this.btnOk);
      this.panel1.Controls.Add(this.btnCancel);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // btnApply
      // 
      resources.ApplyResources(this.btnApply, "btnApply");
      this.btnApply.Name = "btnApply";
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // OptionsForm
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OptionsForm";
      ((System.ComponentModel.ISupportInitialize)(this.InactiveAlphaUpDown)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabPageDisplay.ResumeLayout(false);
      this.tabPageDisplay.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.compressorClosedClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.compressorOpenClrPbx)).EndInit();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pipeLineSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nodeLineSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerLineSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveLineSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationLineSizeUpDown)).EndInit();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nodeSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.heightNodeSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.consumerSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.fontUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationSizeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.heightNodeClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.profileConsumerClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.consumerClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationClosedClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveClosedClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.valveOpenClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stationOpenClrPbx)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbxPipeLine)).EndInit();
      this.tabPageLabels.ResumeLayout(false);
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.tabPageUnits.ResumeLayout(false);
      this.tabPageUnits.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).EndInit();
      this.tabPageFolders.ResumeLayout(false);
      this.tabPageFolders.PerformLayout();
      this.tabPageCalculation.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tabPageDefaultGas.ResumeLayout(false);
      this.tabPageDefaultGas.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).EndInit();
      this.groupBox6.ResumeLayout(false);
      this.groupBox6.PerformLayout();
      this.tabPageDefaultProfile.ResumeLayout(false);
      this.tabPageDefaultProfile.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.defaultProfileBindingSource)).EndInit();
      this.tabPageDefaultLanguage.ResumeLayout(false);
      this.tabPageBackground.ResumeLayout(false);
      this.tabPageBackground.PerformLayout();
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPageCalculation;
    private System.Windows.Forms.TabPage tabPageDisplay;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.TabPage tabPageFolders;
    private System.Windows.Forms.TabPage tabPageDefaultGas;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.CheckBox limitedCheckBox;
    private System.Windows.Forms.CheckBox regulatorsCheckBox;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox profileMaxDistanceTextBox;
    private System.Windows.Forms.TextBox referentieHoogteTextBox;
    private System.Windows.Forms.Label toleranceLabel;
    private System.Windows.Forms.TextBox toleranceTextBox;
    private System.Windows.Forms.CheckBox heightCheckBox;
    private System.Windows.Forms.CheckBox doorgevenVerbruikCheckBox;
    private System.Windows.Forms.CheckBox projectedCheckBox;
    private System.Windows.Forms.TextBox nauwkeurigheidTextBox;
    private System.Windows.Forms.TextBox gasTemperatuurTextBox;
    private System.Windows.Forms.TextBox temperatuurTextBox;
    private System.Windows.Forms.Label nauwkeurigheidLabel;
    private System.Windows.Forms.Label gasTemperatuurLabel;
    private System.Windows.Forms.Label temperatuurLabel;
    private System.Windows.Forms.CheckBox cbAlleDeelnetten;
    private System.Windows.Forms.TabPage tabPageDefaultProfile;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.TextBox textBox3;
    private System.Windows.Forms.TextBox textBox4;
    private System.Windows.Forms.TextBox textBox5;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.TextBox dichtheidTextBox;
    private System.Windows.Forms.TextBox kinematischeViscositeitTextBox;
    private System.Windows.Forms.TextBox qbaseTextBox;
    private System.Windows.Forms.TextBox qmaxTextBox;
    private System.Windows.Forms.TextBox tmaxTextBox;
    private System.Windows.Forms.TextBox tminTextBox;
    private System.Windows.Forms.NumericUpDown fontUpDown;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Button btnBackground;
    private System.Windows.Forms.NumericUpDown profileConsumerSizeUpDown;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.NumericUpDown consumerSizeUpDown;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.NumericUpDown valveSizeUpDown;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.NumericUpDown stationSizeUpDown;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.NumericUpDown heightNodeSizeUpDown;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.ColorDialog colorDialog1;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private System.Windows.Forms.Button btnManualDir;
    private System.Windows.Forms.TextBox edtManualDir;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Button btnMapDir;
    private System.Windows.Forms.Button btnLogDir;
    private System.Windows.Forms.TextBox edtMapDir;
    private System.Windows.Forms.TextBox edtLogDir;
    private System.Windows.Forms.Label label32;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.BindingSource capacityOptionsBindingSource;
    private System.Windows.Forms.TabPage tabPageUnits;
    private System.Windows.Forms.ComboBox comboBoxTemperature;
    private System.Windows.Forms.Label label33;
    private System.Windows.Forms.ComboBox comboBoxPressure;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.ComboBox comboBoxFlow;
    private System.Windows.Forms.Label label35;
    private System.Windows.Forms.ComboBox comboBoxSpeed;
    private System.Windows.Forms.Label label36;
    private System.Windows.Forms.ComboBox comboBoxDiameters;
    private System.Windows.Forms.Label label37;
    private System.Windows.Forms.ComboBox comboBoxLength;
    private System.Windows.Forms.Label label38;
    private System.Windows.Forms.NumericUpDown numericUpDownDecimals;
    private System.Windows.Forms.Label label39;
    private System.Windows.Forms.Label label40;
    private System.Windows.Forms.Button btnImportDir;
    private System.Windows.Forms.TextBox edtImportDir;
    private System.Windows.Forms.Label label42;
    private System.Windows.Forms.NumericUpDown InactiveAlphaUpDown;
    private System.Windows.Forms.Label label41;
    private System.Windows.Forms.Button btnApply;
    private System.Windows.Forms.NumericUpDown nodeSizeUpDown;
    private System.Windows.Forms.Label label43;
    private System.Windows.Forms.Label label50;
    private System.Windows.Forms.Label label49;
    private System.Windows.Forms.Label label48;
    private System.Windows.Forms.Label label47;
    private System.Windows.Forms.Label label46;
    private System.Windows.Forms.Label label45;
    private System.Windows.Forms.Label label44;
    private System.Windows.Forms.Label label56;
    private System.Windows.Forms.Label label54;
    private System.Windows.Forms.Label label52;
    private System.Windows.Forms.Label label51;
    private System.Windows.Forms.NumericUpDown nodeLineSizeUpDown;
    private System.Windows.Forms.NumericUpDown profileConsumerLineSizeUpDown;
    private System.Windows.Forms.NumericUpDown valveLineSizeUpDown;
    private System.Windows.Forms.NumericUpDown stationLineSizeUpDown;
    private System.Windows.Forms.Label label57;
    private System.Windows.Forms.NumericUpDown pipeLineSizeUpDown;
    private System.Windows.Forms.Label label58;
    private System.Windows.Forms.PictureBox pbxPipeLine;
    private System.Windows.Forms.PictureBox profileConsumerClrPbx;
    private System.Windows.Forms.PictureBox consumerClrPbx;
    private System.Windows.Forms.PictureBox valveOpenClrPbx;
    private System.Windows.Forms.PictureBox stationOpenClrPbx;
    private System.Windows.Forms.PictureBox pictureBox6;
    private System.Windows.Forms.PictureBox heightNodeClrPbx;
    private System.Windows.Forms.PictureBox stationClosedClrPbx;
    private System.Windows.Forms.PictureBox valveClosedClrPbx;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.Label label60;
    private System.Windows.Forms.Label label59;
    private System.Windows.Forms.TabPage tabPageLabels;
    private System.Windows.Forms.ToolStripMenuItem pipeLabelTSB;
    private System.Windows.Forms.ToolStripMenuItem stationLabelTSB;
    private System.Windows.Forms.ToolStripMenuItem consumerLabelTSB;
    private System.Windows.Forms.ToolStripMenuItem profileConsumerTSB;
    private System.Windows.Forms.ToolStripMenuItem valveLabelTSB;
    private System.Windows.Forms.ToolStripMenuItem heightNodeLabelTSB;
    private System.Windows.Forms.CheckBox cbxPipeLabel;
    private System.Windows.Forms.GroupBox groupBox5;
    private System.Windows.Forms.CheckBox checkBox5;
    private System.Windows.Forms.CheckBox checkBox4;
    private System.Windows.Forms.CheckBox checkBox3;
    private System.Windows.Forms.CheckBox checkBox2;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.TabPage tabPageDefaultLanguage;
    private System.Windows.Forms.Label profileMaxDistanceLabel;
    private System.Windows.Forms.Label referentieHoogteLabel;
    private System.Windows.Forms.ComboBox comboBox1;
    private System.Windows.Forms.Button btnLicenseFile;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox edtLicenseFile;
    private System.Windows.Forms.BindingSource defaultProfileBindingSource;
    private System.Windows.Forms.Button btnCompanySettingsDir;
    private System.Windows.Forms.Label lblCompanySettings;
    private System.Windows.Forms.TextBox edtCompanySettingsDir;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.TabPage tabPageBackground;
    private System.Windows.Forms.ComboBox comboBoxMapProvider;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.ComboBox comboBoxDynamicMode;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ComboBox comboBoxMapMode;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox fieldShowWorkplan;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox HeatCapacityConstantPressure;
    private System.Windows.Forms.TextBox HeatCapacityRatio;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.ComboBox comboBoxMapCS;
    private System.Windows.Forms.Button localMapDirButton;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox localMapDirField;
    private System.Windows.Forms.PictureBox compressorClosedClrPbx;
    private System.Windows.Forms.PictureBox compressorOpenClrPbx;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Button btnUpdateWorldIndexFile;
    private System.Windows.Forms.TextBox hiTextBox;
    private System.Windows.Forms.BindingSource gasBindingSource;
    private System.Windows.Forms.CheckBox field_UseEnergy;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TextBox fieldGoogleAPIKey;
    private System.Windows.Forms.Label lblGoogleAPIKey;
    private System.Windows.Forms.TextBox fieldOpenWeatherAPIKey;
    private System.Windows.Forms.Label lblOpenWeatherAPIKey;
    private System.Windows.Forms.CheckBox fieldShowPostIts;
  }
}
