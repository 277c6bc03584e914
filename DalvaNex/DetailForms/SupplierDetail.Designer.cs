namespace DalvaNex.DetailForms
{
    partial class SupplierDetail
    {
        /// <summary>
        /// Vereiste ontwerpvariabele.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gebruikte resources opschonen.
        /// </summary>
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
            System.Windows.Forms.Label eanLabel;
            System.Windows.Forms.Label profileIdLabel;
            System.Windows.Forms.Label stateLabel;
            System.Windows.Forms.Label timeStampLabel;
            System.Windows.Forms.Label xLabel;
            System.Windows.Forms.Label yLabel;
            System.Windows.Forms.Label xLabel1;
            System.Windows.Forms.Label yLabel1;
            System.Windows.Forms.Label nomPresIdLabel;
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupplierDetail));
            this.pipelineIdLabel = new System.Windows.Forms.Label();
            this.cdefLabel = new System.Windows.Forms.Label();
            this.lPmax = new System.Windows.Forms.Label();
            this.lSidx = new System.Windows.Forms.Label();
            this.sycLabel = new System.Windows.Forms.Label();
            this.eanTextBox = new System.Windows.Forms.TextBox();
            this.profileConsumerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.peakConsumptionTextBox = new System.Windows.Forms.TextBox();
            this.pipelineIdTextBox = new System.Windows.Forms.TextBox();
            this.sycTextBox = new System.Windows.Forms.TextBox();
            this.timeStampDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.xPositionTextBox = new System.Windows.Forms.TextBox();
            this.yPositionTextBox = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.stateComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbPmax = new System.Windows.Forms.TextBox();
            this.cbPprof = new System.Windows.Forms.ComboBox();
            this.pProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.udSidx = new System.Windows.Forms.NumericUpDown();
            this.UsePressureProfileField = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.peakConsumptionLabel = new System.Windows.Forms.Label();
            this.cdefComboBox = new System.Windows.Forms.ComboBox();
            this.largeCustomerDefinitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbProf = new System.Windows.Forms.ComboBox();
            this.profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.nameField = new System.Windows.Forms.TextBox();
            this.nomPresIdTextBox = new System.Windows.Forms.TextBox();
            this.tabPageResults = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.fieldCalcQ_E = new System.Windows.Forms.TextBox();
            this.calculatedFlowLabel = new System.Windows.Forms.Label();
            this.calculatedPressureLabel = new System.Windows.Forms.Label();
            this.textBoxCalcQ = new System.Windows.Forms.TextBox();
            this.textBoxCalcP = new System.Windows.Forms.TextBox();
            this.tabPageCoordinates = new System.Windows.Forms.TabPage();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            eanLabel = new System.Windows.Forms.Label();
            profileIdLabel = new System.Windows.Forms.Label();
            stateLabel = new System.Windows.Forms.Label();
            timeStampLabel = new System.Windows.Forms.Label();
            xLabel = new System.Windows.Forms.Label();
            yLabel = new System.Windows.Forms.Label();
            xLabel1 = new System.Windows.Forms.Label();
            yLabel1 = new System.Windows.Forms.Label();
            nomPresIdLabel = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingSource)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pProfileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSidx)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabPageResults.SuspendLayout();
            this.tabPageCoordinates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // eanLabel
            resources.ApplyResources(eanLabel, "eanLabel");
            this.errorProvider1.SetError(eanLabel, resources.GetString("eanLabel.Error"));
            this.errorProvider1.SetIconAlignment(eanLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("eanLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(eanLabel, ((int)(resources.GetObject("eanLabel.IconPadding"))));
            eanLabel.Name = "eanLabel";
            // profileIdLabel
            resources.ApplyResources(profileIdLabel, "profileIdLabel");
            this.errorProvider1.SetError(profileIdLabel, resources.GetString("profileIdLabel.Error"));
            this.errorProvider1.SetIconAlignment(profileIdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("profileIdLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(profileIdLabel, ((int)(resources.GetObject("profileIdLabel.IconPadding"))));
            profileIdLabel.Name = "profileIdLabel";
            // stateLabel
            resources.ApplyResources(stateLabel, "stateLabel");
            this.errorProvider1.SetError(stateLabel, resources.GetString("stateLabel.Error"));
            this.errorProvider1.SetIconAlignment(stateLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("stateLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(stateLabel, ((int)(resources.GetObject("stateLabel.IconPadding"))));
            stateLabel.Name = "stateLabel";
            // timeStampLabel
            resources.ApplyResources(timeStampLabel, "timeStampLabel");
            this.errorProvider1.SetError(timeStampLabel, resources.GetString("timeStampLabel.Error"));
            this.errorProvider1.SetIconAlignment(timeStampLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("timeStampLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(timeStampLabel, ((int)(resources.GetObject("timeStampLabel.IconPadding"))));
            timeStampLabel.Name = "timeStampLabel";
            // xLabel
            resources.ApplyResources(xLabel, "xLabel");
            this.errorProvider1.SetError(xLabel, resources.GetString("xLabel.Error"));
            this.errorProvider1.SetIconAlignment(xLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(xLabel, ((int)(resources.GetObject("xLabel.IconPadding"))));
            xLabel.Name = "xLabel";
            // yLabel
            resources.ApplyResources(yLabel, "yLabel");
            this.errorProvider1.SetError(yLabel, resources.GetString("yLabel.Error"));
            this.errorProvider1.SetIconAlignment(yLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(yLabel, ((int)(resources.GetObject("yLabel.IconPadding"))));
            yLabel.Name = "yLabel";
            // xLabel1
            resources.ApplyResources(xLabel1, "xLabel1");
            this.errorProvider1.SetError(xLabel1, resources.GetString("xLabel1.Error"));
            this.errorProvider1.SetIconAlignment(xLabel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xLabel1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(xLabel1, ((int)(resources.GetObject("xLabel1.IconPadding"))));
            xLabel1.Name = "xLabel1";
            // yLabel1
            resources.ApplyResources(yLabel1, "yLabel1");
            this.errorProvider1.SetError(yLabel1, resources.GetString("yLabel1.Error"));
            this.errorProvider1.SetIconAlignment(yLabel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yLabel1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(yLabel1, ((int)(resources.GetObject("yLabel1.IconPadding"))));
            yLabel1.Name = "yLabel1";
            // nomPresIdLabel
            resources.ApplyResources(nomPresIdLabel, "nomPresIdLabel");
            this.errorProvider1.SetError(nomPresIdLabel, resources.GetString("nomPresIdLabel.Error"));
            this.errorProvider1.SetIconAlignment(nomPresIdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nomPresIdLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(nomPresIdLabel, ((int)(resources.GetObject("nomPresIdLabel.IconPadding"))));
            nomPresIdLabel.Name = "nomPresIdLabel";
            // label2
            resources.ApplyResources(label2, "label2");
            this.errorProvider1.SetError(label2, resources.GetString("label2.Error"));
            this.errorProvider1.SetIconAlignment(label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(label2, ((int)(resources.GetObject("label2.IconPadding"))));
            label2.Name = "label2";
            // pipelineIdLabel
            resources.ApplyResources(this.pipelineIdLabel, "pipelineIdLabel");
            this.errorProvider1.SetError(this.pipelineIdLabel, resources.GetString("pipelineIdLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.pipelineIdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pipelineIdLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.pipelineIdLabel, ((int)(resources.GetObject("pipelineIdLabel.IconPadding"))));
            this.pipelineIdLabel.Name = "pipelineIdLabel";
            // cdefLabel
            resources.ApplyResources(this.cdefLabel, "cdefLabel");
            this.errorProvider1.SetError(this.cdefLabel, resources.GetString("cdefLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.cdefLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cdefLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.cdefLabel, ((int)(resources.GetObject("cdefLabel.IconPadding"))));
            this.cdefLabel.Name = "cdefLabel";
            // lPmax
            resources.ApplyResources(this.lPmax, "lPmax");
            this.errorProvider1.SetError(this.lPmax, resources.GetString("lPmax.Error"));
            this.errorProvider1.SetIconAlignment(this.lPmax, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lPmax.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.lPmax, ((int)(resources.GetObject("lPmax.IconPadding"))));
            this.lPmax.Name = "lPmax";
            // lSidx
            resources.ApplyResources(this.lSidx, "lSidx");
            this.errorProvider1.SetError(this.lSidx, resources.GetString("lSidx.Error"));
            this.errorProvider1.SetIconAlignment(this.lSidx, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lSidx.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.lSidx, ((int)(resources.GetObject("lSidx.IconPadding"))));
            this.lSidx.Name = "lSidx";
            // sycLabel
            resources.ApplyResources(this.sycLabel, "sycLabel");
            this.errorProvider1.SetError(this.sycLabel, resources.GetString("sycLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.sycLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sycLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.sycLabel, ((int)(resources.GetObject("sycLabel.IconPadding"))));
            this.sycLabel.Name = "sycLabel";
            // eanTextBox
            resources.ApplyResources(this.eanTextBox, "eanTextBox");
            this.eanTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "Code", true));
            this.errorProvider1.SetError(this.eanTextBox, resources.GetString("eanTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.eanTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("eanTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.eanTextBox, ((int)(resources.GetObject("eanTextBox.IconPadding"))));
            this.eanTextBox.Name = "eanTextBox";
            this.eanTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.eanTextBox_Validating);
            this.eanTextBox.Validated += new System.EventHandler(this.eanTextBox_Validated);
            // profileConsumerBindingSource
            this.profileConsumerBindingSource.AllowNew = false;
            this.profileConsumerBindingSource.DataSource = typeof(ProfileConsumer);
            // peakConsumptionTextBox
            resources.ApplyResources(this.peakConsumptionTextBox, "peakConsumptionTextBox");
            this.errorProvider1.SetError(this.peakConsumptionTextBox, resources.GetString("peakConsumptionTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.peakConsumptionTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("peakConsumptionTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.peakConsumptionTextBox, ((int)(resources.GetObject("peakConsumptionTextBox.IconPadding"))));
            this.peakConsumptionTextBox.Name = "peakConsumptionTextBox";
            // pipelineIdTextBox
            resources.ApplyResources(this.pipelineIdTextBox, "pipelineIdTextBox");
            this.pipelineIdTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "pipelineId", true));
            this.errorProvider1.SetError(this.pipelineIdTextBox, resources.GetString("pipelineIdTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.pipelineIdTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pipelineIdTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.pipelineIdTextBox, ((int)(resources.GetObject("pipelineIdTextBox.IconPadding"))));
            this.pipelineIdTextBox.Name = "pipelineIdTextBox";
            this.pipelineIdTextBox.ReadOnly = true;
            // sycTextBox
            resources.ApplyResources(this.sycTextBox, "sycTextBox");
            this.errorProvider1.SetError(this.sycTextBox, resources.GetString("sycTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.sycTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sycTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.sycTextBox, ((int)(resources.GetObject("sycTextBox.IconPadding"))));
            this.sycTextBox.Name = "sycTextBox";
            // timeStampDateTimePicker
            resources.ApplyResources(this.timeStampDateTimePicker, "timeStampDateTimePicker");
            this.timeStampDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.profileConsumerBindingSource, "timeStamp", true));
            this.errorProvider1.SetError(this.timeStampDateTimePicker, resources.GetString("timeStampDateTimePicker.Error"));
            this.timeStampDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.errorProvider1.SetIconAlignment(this.timeStampDateTimePicker, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("timeStampDateTimePicker.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.timeStampDateTimePicker, ((int)(resources.GetObject("timeStampDateTimePicker.IconPadding"))));
            this.timeStampDateTimePicker.Name = "timeStampDateTimePicker";
            // xTextBox
            resources.ApplyResources(this.xTextBox, "xTextBox");
            this.xTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "XConnection", true));
            this.errorProvider1.SetError(this.xTextBox, resources.GetString("xTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.xTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.xTextBox, ((int)(resources.GetObject("xTextBox.IconPadding"))));
            this.xTextBox.Name = "xTextBox";
            this.xTextBox.ReadOnly = true;
            // yTextBox
            resources.ApplyResources(this.yTextBox, "yTextBox");
            this.yTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "YConnection", true));
            this.errorProvider1.SetError(this.yTextBox, resources.GetString("yTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.yTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.yTextBox, ((int)(resources.GetObject("yTextBox.IconPadding"))));
            this.yTextBox.Name = "yTextBox";
            this.yTextBox.ReadOnly = true;
            // xPositionTextBox
            resources.ApplyResources(this.xPositionTextBox, "xPositionTextBox");
            this.xPositionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "X", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
            this.errorProvider1.SetError(this.xPositionTextBox, resources.GetString("xPositionTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.xPositionTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xPositionTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.xPositionTextBox, ((int)(resources.GetObject("xPositionTextBox.IconPadding"))));
            this.xPositionTextBox.Name = "xPositionTextBox";
            // yPositionTextBox
            resources.ApplyResources(this.yPositionTextBox, "yPositionTextBox");
            this.yPositionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "Y", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
            this.errorProvider1.SetError(this.yPositionTextBox, resources.GetString("yPositionTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.yPositionTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yPositionTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.yPositionTextBox, ((int)(resources.GetObject("yPositionTextBox.IconPadding"))));
            this.yPositionTextBox.Name = "yPositionTextBox";
            // tabControl1
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPageResults);
            this.tabControl1.Controls.Add(this.tabPageCoordinates);
            this.errorProvider1.SetError(this.tabControl1, resources.GetString("tabControl1.Error"));
            this.errorProvider1.SetIconAlignment(this.tabControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControl1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tabControl1, ((int)(resources.GetObject("tabControl1.IconPadding"))));
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // tabPage1
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // groupBox4
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.stateComboBox);
            this.groupBox4.Controls.Add(stateLabel);
            this.groupBox4.Controls.Add(this.xTextBox);
            this.groupBox4.Controls.Add(xLabel);
            this.groupBox4.Controls.Add(this.pipelineIdLabel);
            this.groupBox4.Controls.Add(this.yTextBox);
            this.groupBox4.Controls.Add(this.pipelineIdTextBox);
            this.groupBox4.Controls.Add(yLabel);
            this.errorProvider1.SetError(this.groupBox4, resources.GetString("groupBox4.Error"));
            this.errorProvider1.SetIconAlignment(this.groupBox4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox4.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox4, ((int)(resources.GetObject("groupBox4.IconPadding"))));
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // stateComboBox
            resources.ApplyResources(this.stateComboBox, "stateComboBox");
            this.stateComboBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "state", true));
            this.stateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.stateComboBox, resources.GetString("stateComboBox.Error"));
            this.stateComboBox.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.stateComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("stateComboBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.stateComboBox, ((int)(resources.GetObject("stateComboBox.IconPadding"))));
            this.stateComboBox.Name = "stateComboBox";
            this.stateComboBox.SelectionChangeCommitted += new System.EventHandler(this.stateComboBox_SelectionChangeCommitted);
            // groupBox3
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.tbPmax);
            this.groupBox3.Controls.Add(this.lPmax);
            this.groupBox3.Controls.Add(this.cbPprof);
            this.groupBox3.Controls.Add(this.lSidx);
            this.groupBox3.Controls.Add(this.udSidx);
            this.groupBox3.Controls.Add(this.UsePressureProfileField);
            this.groupBox3.Controls.Add(this.label1);
            this.errorProvider1.SetError(this.groupBox3, resources.GetString("groupBox3.Error"));
            this.errorProvider1.SetIconAlignment(this.groupBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox3.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox3, ((int)(resources.GetObject("groupBox3.IconPadding"))));
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // tbPmax
            resources.ApplyResources(this.tbPmax, "tbPmax");
            this.errorProvider1.SetError(this.tbPmax, resources.GetString("tbPmax.Error"));
            this.errorProvider1.SetIconAlignment(this.tbPmax, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tbPmax.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tbPmax, ((int)(resources.GetObject("tbPmax.IconPadding"))));
            this.tbPmax.Name = "tbPmax";
            // cbPprof
            resources.ApplyResources(this.cbPprof, "cbPprof");
            this.cbPprof.DataSource = this.pProfileBindingSource;
            this.cbPprof.DisplayMember = "name";
            this.cbPprof.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cbPprof, resources.GetString("cbPprof.Error"));
            this.cbPprof.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.cbPprof, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbPprof.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.cbPprof, ((int)(resources.GetObject("cbPprof.IconPadding"))));
            this.cbPprof.Name = "cbPprof";
            this.cbPprof.SelectionChangeCommitted += new System.EventHandler(this.cbPprof_SelectionChangeCommitted);
            // pProfileBindingSource
            this.pProfileBindingSource.AllowNew = false;
            this.pProfileBindingSource.DataSource = typeof(Profile);
            // udSidx
            resources.ApplyResources(this.udSidx, "udSidx");
            this.udSidx.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.profileConsumerBindingSource, "Sidx", true));
            this.errorProvider1.SetError(this.udSidx, resources.GetString("udSidx.Error"));
            this.errorProvider1.SetIconAlignment(this.udSidx, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("udSidx.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.udSidx, ((int)(resources.GetObject("udSidx.IconPadding"))));
            this.udSidx.Name = "udSidx";
            // UsePressureProfileField
            resources.ApplyResources(this.UsePressureProfileField, "UsePressureProfileField");
            this.errorProvider1.SetError(this.UsePressureProfileField, resources.GetString("UsePressureProfileField.Error"));
            this.errorProvider1.SetIconAlignment(this.UsePressureProfileField, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("UsePressureProfileField.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.UsePressureProfileField, ((int)(resources.GetObject("UsePressureProfileField.IconPadding"))));
            this.UsePressureProfileField.Name = "UsePressureProfileField";
            this.UsePressureProfileField.UseVisualStyleBackColor = true;
            this.UsePressureProfileField.CheckedChanged += new System.EventHandler(this.UsePressureProfileField_CheckedChanged);
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetError(this.label1, resources.GetString("label1.Error"));
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // groupBox2
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.sycTextBox);
            this.groupBox2.Controls.Add(this.sycLabel);
            this.groupBox2.Controls.Add(this.peakConsumptionTextBox);
            this.groupBox2.Controls.Add(this.peakConsumptionLabel);
            this.groupBox2.Controls.Add(this.cdefComboBox);
            this.groupBox2.Controls.Add(this.cdefLabel);
            this.groupBox2.Controls.Add(this.cbProf);
            this.groupBox2.Controls.Add(profileIdLabel);
            this.errorProvider1.SetError(this.groupBox2, resources.GetString("groupBox2.Error"));
            this.errorProvider1.SetIconAlignment(this.groupBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox2, ((int)(resources.GetObject("groupBox2.IconPadding"))));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // peakConsumptionLabel
            resources.ApplyResources(this.peakConsumptionLabel, "peakConsumptionLabel");
            this.errorProvider1.SetError(this.peakConsumptionLabel, resources.GetString("peakConsumptionLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.peakConsumptionLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("peakConsumptionLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.peakConsumptionLabel, ((int)(resources.GetObject("peakConsumptionLabel.IconPadding"))));
            this.peakConsumptionLabel.Name = "peakConsumptionLabel";
            // cdefComboBox
            resources.ApplyResources(this.cdefComboBox, "cdefComboBox");
            this.cdefComboBox.DataSource = this.largeCustomerDefinitionsBindingSource;
            this.cdefComboBox.DisplayMember = "name";
            this.cdefComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cdefComboBox, resources.GetString("cdefComboBox.Error"));
            this.cdefComboBox.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.cdefComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cdefComboBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.cdefComboBox, ((int)(resources.GetObject("cdefComboBox.IconPadding"))));
            this.cdefComboBox.Name = "cdefComboBox";
            this.cdefComboBox.SelectionChangeCommitted += new System.EventHandler(this.cdefComboBox_SelectionChangeCommitted);
            // largeCustomerDefinitionsBindingSource
            this.largeCustomerDefinitionsBindingSource.DataSource = typeof(LargeCustomerDefinition);
            // cbProf
            resources.ApplyResources(this.cbProf, "cbProf");
            this.cbProf.DataSource = this.profileBindingSource;
            this.cbProf.DisplayMember = "name";
            this.cbProf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.cbProf, resources.GetString("cbProf.Error"));
            this.cbProf.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.cbProf, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbProf.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.cbProf, ((int)(resources.GetObject("cbProf.IconPadding"))));
            this.cbProf.Name = "cbProf";
            this.cbProf.SelectionChangeCommitted += new System.EventHandler(this.cbProf_SelectionChangeCommitted);
            // profileBindingSource
            this.profileBindingSource.AllowNew = false;
            this.profileBindingSource.DataSource = this.profileConsumerBindingSource;
            // groupBox1
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.nameField);
            this.groupBox1.Controls.Add(label2);
            this.groupBox1.Controls.Add(this.eanTextBox);
            this.groupBox1.Controls.Add(eanLabel);
            this.groupBox1.Controls.Add(this.nomPresIdTextBox);
            this.groupBox1.Controls.Add(nomPresIdLabel);
            this.groupBox1.Controls.Add(this.timeStampDateTimePicker);
            this.groupBox1.Controls.Add(timeStampLabel);
            this.errorProvider1.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this.errorProvider1.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // button1
            resources.ApplyResources(this.button1, "button1");
            this.errorProvider1.SetError(this.button1, resources.GetString("button1.Error"));
            this.errorProvider1.SetIconAlignment(this.button1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("button1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.button1, ((int)(resources.GetObject("button1.IconPadding"))));
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // nameField
            resources.ApplyResources(this.nameField, "nameField");
            this.nameField.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "Name", true));
            this.errorProvider1.SetError(this.nameField, resources.GetString("nameField.Error"));
            this.errorProvider1.SetIconAlignment(this.nameField, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameField.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.nameField, ((int)(resources.GetObject("nameField.IconPadding"))));
            this.nameField.Name = "nameField";
            // nomPresIdTextBox
            resources.ApplyResources(this.nomPresIdTextBox, "nomPresIdTextBox");
            this.nomPresIdTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.profileConsumerBindingSource, "Parent.NomPresId", true));
            this.errorProvider1.SetError(this.nomPresIdTextBox, resources.GetString("nomPresIdTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.nomPresIdTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nomPresIdTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.nomPresIdTextBox, ((int)(resources.GetObject("nomPresIdTextBox.IconPadding"))));
            this.nomPresIdTextBox.Name = "nomPresIdTextBox";
            this.nomPresIdTextBox.ReadOnly = true;
            // tabPageResults
            resources.ApplyResources(this.tabPageResults, "tabPageResults");
            this.tabPageResults.Controls.Add(this.label3);
            this.tabPageResults.Controls.Add(this.fieldCalcQ_E);
            this.tabPageResults.Controls.Add(this.calculatedFlowLabel);
            this.tabPageResults.Controls.Add(this.calculatedPressureLabel);
            this.tabPageResults.Controls.Add(this.textBoxCalcQ);
            this.tabPageResults.Controls.Add(this.textBoxCalcP);
            this.tabPageResults.Name = "tabPageResults";
            this.tabPageResults.UseVisualStyleBackColor = true;
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.errorProvider1.SetError(this.label3, resources.GetString("label3.Error"));
            this.errorProvider1.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // fieldCalcQ_E
            resources.ApplyResources(this.fieldCalcQ_E, "fieldCalcQ_E");
            this.errorProvider1.SetError(this.fieldCalcQ_E, resources.GetString("fieldCalcQ_E.Error"));
            this.errorProvider1.SetIconAlignment(this.fieldCalcQ_E, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("fieldCalcQ_E.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.fieldCalcQ_E, ((int)(resources.GetObject("fieldCalcQ_E.IconPadding"))));
            this.fieldCalcQ_E.Name = "fieldCalcQ_E";
            this.fieldCalcQ_E.ReadOnly = true;
            // calculatedFlowLabel
            resources.ApplyResources(this.calculatedFlowLabel, "calculatedFlowLabel");
            this.errorProvider1.SetError(this.calculatedFlowLabel, resources.GetString("calculatedFlowLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.calculatedFlowLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("calculatedFlowLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.calculatedFlowLabel, ((int)(resources.GetObject("calculatedFlowLabel.IconPadding"))));
            this.calculatedFlowLabel.Name = "calculatedFlowLabel";
            // calculatedPressureLabel
            resources.ApplyResources(this.calculatedPressureLabel, "calculatedPressureLabel");
            this.errorProvider1.SetError(this.calculatedPressureLabel, resources.GetString("calculatedPressureLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.calculatedPressureLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("calculatedPressureLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.calculatedPressureLabel, ((int)(resources.GetObject("calculatedPressureLabel.IconPadding"))));
            this.calculatedPressureLabel.Name = "calculatedPressureLabel";
            // textBoxCalcQ
            resources.ApplyResources(this.textBoxCalcQ, "textBoxCalcQ");
            this.errorProvider1.SetError(this.textBoxCalcQ, resources.GetString("textBoxCalcQ.Error"));
            this.errorProvider1.SetIconAlignment(this.textBoxCalcQ, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxCalcQ.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.textBoxCalcQ, ((int)(resources.GetObject("textBoxCalcQ.IconPadding"))));
            this.textBoxCalcQ.Name = "textBoxCalcQ";
            this.textBoxCalcQ.ReadOnly = true;
            // textBoxCalcP
            resources.ApplyResources(this.textBoxCalcP, "textBoxCalcP");
            this.errorProvider1.SetError(this.textBoxCalcP, resources.GetString("textBoxCalcP.Error"));
            this.errorProvider1.SetIconAlignment(this.textBoxCalcP, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxCalcP.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.textBoxCalcP, ((int)(resources.GetObject("textBoxCalcP.IconPadding"))));
            this.textBoxCalcP.Name = "textBoxCalcP";
            this.textBoxCalcP.ReadOnly = true;
            // tabPageCoordinates
            resources.ApplyResources(this.tabPageCoordinates, "tabPageCoordinates");
            this.tabPageCoordinates.Controls.Add(this.yPositionTextBox);
            this.tabPageCoordinates.Controls.Add(xLabel1);
            this.tabPageCoordinates.Controls.Add(yLabel1);
            this.tabPageCoordinates.Controls.Add(this.xPositionTextBox);
            this.tabPageCoordinates.Name = "tabPageCoordinates";
            this.tabPageCoordinates.UseVisualStyleBackColor = true;
            // buttonCancel
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetError(this.buttonCancel, resources.GetString("buttonCancel.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonCancel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonCancel, ((int)(resources.GetObject("buttonCancel.IconPadding"))));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // buttonOk
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.errorProvider1.SetError(this.buttonOk, resources.GetString("buttonOk.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonOk, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonOk.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonOk, ((int)(resources.GetObject("buttonOk.IconPadding"))));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // buttonApply
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.errorProvider1.SetError(this.buttonApply, resources.GetString("buttonApply.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonApply, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonApply.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonApply, ((int)(resources.GetObject("buttonApply.IconPadding"))));
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // errorProvider1
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // SupplierDetail
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = true;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.Name = "SupplierDetail";
            this.Shown += new System.EventHandler(this.SupplierDetail_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingSource)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pProfileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSidx)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageResults.ResumeLayout(false);
            this.tabPageResults.PerformLayout();
            this.tabPageCoordinates.ResumeLayout(false);
            this.tabPageCoordinates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource profileConsumerBindingSource;
        private System.Windows.Forms.TextBox eanTextBox;
        private System.Windows.Forms.TextBox peakConsumptionTextBox;
        private System.Windows.Forms.TextBox pipelineIdTextBox;
        private System.Windows.Forms.TextBox sycTextBox;
        private System.Windows.Forms.DateTimePicker timeStampDateTimePicker;
        private System.Windows.Forms.TextBox xTextBox;
        private System.Windows.Forms.TextBox yTextBox;
        private System.Windows.Forms.TextBox xPositionTextBox;
        private System.Windows.Forms.TextBox yPositionTextBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPageCoordinates;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ComboBox stateComboBox;
        private System.Windows.Forms.TextBox nomPresIdTextBox;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.ComboBox cbProf;
        private System.Windows.Forms.BindingSource profileBindingSource;
        private System.Windows.Forms.TabPage tabPageResults;
        private System.Windows.Forms.Label calculatedFlowLabel;
        private System.Windows.Forms.Label calculatedPressureLabel;
        private System.Windows.Forms.TextBox textBoxCalcQ;
        private System.Windows.Forms.TextBox textBoxCalcP;
        private System.Windows.Forms.Label sycLabel;
        private System.Windows.Forms.ComboBox cdefComboBox;
        private System.Windows.Forms.BindingSource largeCustomerDefinitionsBindingSource;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.NumericUpDown udSidx;
        private System.Windows.Forms.TextBox tbPmax;
        private System.Windows.Forms.ComboBox cbPprof;
        private System.Windows.Forms.BindingSource pProfileBindingSource;
        private System.Windows.Forms.Label lSidx;
        private System.Windows.Forms.Label lPmax;
        private System.Windows.Forms.Label cdefLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox UsePressureProfileField;
        private System.Windows.Forms.TextBox nameField;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label pipelineIdLabel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label peakConsumptionLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox fieldCalcQ_E;
    }
}
