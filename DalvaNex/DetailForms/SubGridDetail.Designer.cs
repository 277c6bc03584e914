namespace DalvaNex.DetailForms
{
    partial class SubGridDetail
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

        private void ApplyErrorLayout(System.ComponentModel.ComponentResourceManager resources, System.Windows.Forms.Control control, string name)
        {
            // A tab page takes no error icon: Mono hangs the icon on the page's TabControl, which
            // refuses it.
            if (control is System.Windows.Forms.TabPage) return;
            this.errorProvider1.SetError(control, resources.GetString(name + ".Error"));
            this.errorProvider1.SetIconAlignment(control, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject(name + ".IconAlignment"))));
            this.errorProvider1.SetIconPadding(control, ((int)(resources.GetObject(name + ".IconPadding"))));
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubGridDetail));
            this.celsiusLabel3 = new System.Windows.Forms.Label();
            this.celsiusLabel2 = new System.Windows.Forms.Label();
            this.celsiusLabel1 = new System.Windows.Forms.Label();
            this.celsiusLabel = new System.Windows.Forms.Label();
            this.minimalPressureLabel = new System.Windows.Forms.Label();
            this.nominalPressureLabel = new System.Windows.Forms.Label();
            this.subGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.netNameTextBox = new System.Windows.Forms.TextBox();
            this.nominalPressureTextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.hPaTextBox = new System.Windows.Forms.TextBox();
            this.gasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameComboBox = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblGasChanged = new System.Windows.Forms.Label();
            this.fldGasApplyToAll = new System.Windows.Forms.CheckBox();
            this.visibleField = new System.Windows.Forms.CheckBox();
            this.infoTextBox = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpData = new System.Windows.Forms.TabPage();
            this.tpComments = new System.Windows.Forms.TabPage();
            this.tpCML = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tpCMLData = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.edtPminmin = new System.Windows.Forms.TextBox();
            this.edtFmin = new System.Windows.Forms.TextBox();
            this.edtPmin = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tpCMLClimate = new System.Windows.Forms.TabPage();
            this.edtTdig = new System.Windows.Forms.TextBox();
            this.edtDrms = new System.Windows.Forms.TextBox();
            this.edtDamp = new System.Windows.Forms.TextBox();
            this.edtTrms = new System.Windows.Forms.TextBox();
            this.edtTavg = new System.Windows.Forms.TextBox();
            this.edtTamp = new System.Windows.Forms.TextBox();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.tpCMLResults = new System.Windows.Forms.TabPage();
            this.edtCMLtot = new System.Windows.Forms.TextBox();
            this.resultsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.edtCMLmains = new System.Windows.Forms.TextBox();
            this.edtCMLstations = new System.Windows.Forms.TextBox();
            this.edtCMLclimate = new System.Windows.Forms.TextBox();
            nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label netNameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label gasLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label drmsLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label dampLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label idLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpData.SuspendLayout();
            this.tpComments.SuspendLayout();
            this.tpCML.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tpCMLData.SuspendLayout();
            this.tpCMLClimate.SuspendLayout();
            this.tpCMLResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            ApplyErrorLayout(resources, nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // netNameLabel
            // 
            resources.ApplyResources(netNameLabel, "netNameLabel");
            ApplyErrorLayout(resources, netNameLabel, "netNameLabel");
            netNameLabel.Name = "netNameLabel";
            // 
            // gasLabel
            // 
            resources.ApplyResources(gasLabel, "gasLabel");
            ApplyErrorLayout(resources, gasLabel, "gasLabel");
            gasLabel.Name = "gasLabel";
            // 
            // drmsLabel
            // 
            resources.ApplyResources(drmsLabel, "drmsLabel");
            ApplyErrorLayout(resources, drmsLabel, "drmsLabel");
            drmsLabel.Name = "drmsLabel";
            // 
            // dampLabel
            // 
            resources.ApplyResources(dampLabel, "dampLabel");
            ApplyErrorLayout(resources, dampLabel, "dampLabel");
            dampLabel.Name = "dampLabel";
            // 
            // idLabel
            // 
            resources.ApplyResources(idLabel, "idLabel");
            ApplyErrorLayout(resources, idLabel, "idLabel");
            idLabel.Name = "idLabel";
            // 
            // celsiusLabel3
            // 
            resources.ApplyResources(this.celsiusLabel3, "celsiusLabel3");
            ApplyErrorLayout(resources, this.celsiusLabel3, "celsiusLabel3");
            this.celsiusLabel3.Name = "celsiusLabel3";
            // 
            // celsiusLabel2
            // 
            resources.ApplyResources(this.celsiusLabel2, "celsiusLabel2");
            ApplyErrorLayout(resources, this.celsiusLabel2, "celsiusLabel2");
            this.celsiusLabel2.Name = "celsiusLabel2";
            // 
            // celsiusLabel1
            // 
            resources.ApplyResources(this.celsiusLabel1, "celsiusLabel1");
            ApplyErrorLayout(resources, this.celsiusLabel1, "celsiusLabel1");
            this.celsiusLabel1.Name = "celsiusLabel1";
            // 
            // celsiusLabel
            // 
            resources.ApplyResources(this.celsiusLabel, "celsiusLabel");
            ApplyErrorLayout(resources, this.celsiusLabel, "celsiusLabel");
            this.celsiusLabel.Name = "celsiusLabel";
            // 
            // minimalPressureLabel
            // 
            resources.ApplyResources(this.minimalPressureLabel, "minimalPressureLabel");
            ApplyErrorLayout(resources, this.minimalPressureLabel, "minimalPressureLabel");
            this.minimalPressureLabel.Name = "minimalPressureLabel";
            // 
            // nominalPressureLabel
            // 
            resources.ApplyResources(this.nominalPressureLabel, "nominalPressureLabel");
            ApplyErrorLayout(resources, this.nominalPressureLabel, "nominalPressureLabel");
            this.nominalPressureLabel.Name = "nominalPressureLabel";
            // 
            // subGridBindingSource
            // 
            this.subGridBindingSource.DataSource = typeof(SubGrid);
            // 
            // nameTextBox
            // 
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Municipality", true));
            ApplyErrorLayout(resources, this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // netNameTextBox
            // 
            resources.ApplyResources(this.netNameTextBox, "netNameTextBox");
            this.netNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "NomPresId", true));
            ApplyErrorLayout(resources, this.netNameTextBox, "netNameTextBox");
            this.netNameTextBox.Name = "netNameTextBox";
            this.netNameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.RequiredField);
            // 
            // nominalPressureTextBox
            // 
            resources.ApplyResources(this.nominalPressureTextBox, "nominalPressureTextBox");
            ApplyErrorLayout(resources, this.nominalPressureTextBox, "nominalPressureTextBox");
            this.nominalPressureTextBox.Name = "nominalPressureTextBox";
            this.nominalPressureTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nominalPressureTextBox_Validating);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            ApplyErrorLayout(resources, this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            ApplyErrorLayout(resources, this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // hPaTextBox
            // 
            resources.ApplyResources(this.hPaTextBox, "hPaTextBox");
            ApplyErrorLayout(resources, this.hPaTextBox, "hPaTextBox");
            this.hPaTextBox.Name = "hPaTextBox";
            this.hPaTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.hPaTextBox_Validating);
            // 
            // gasBindingSource
            // 
            this.gasBindingSource.DataSource = typeof(Gas);
            this.gasBindingSource.CurrentChanged += new System.EventHandler(this.gasBindingSource_CurrentChanged);
            // 
            // nameComboBox
            // 
            resources.ApplyResources(this.nameComboBox, "nameComboBox");
            this.nameComboBox.DataSource = this.gasBindingSource;
            this.nameComboBox.DisplayMember = "Name";
            this.nameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nameComboBox.FormattingEnabled = true;
            ApplyErrorLayout(resources, this.nameComboBox, "nameComboBox");
            this.nameComboBox.Name = "nameComboBox";
            this.nameComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.RequiredField);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ApplyErrorLayout(resources, this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            ApplyErrorLayout(resources, this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.lblGasChanged);
            this.panel1.Controls.Add(this.fldGasApplyToAll);
            this.panel1.Controls.Add(this.visibleField);
            this.panel1.Controls.Add(this.nominalPressureTextBox);
            this.panel1.Controls.Add(gasLabel);
            this.panel1.Controls.Add(this.nominalPressureLabel);
            this.panel1.Controls.Add(this.nameComboBox);
            this.panel1.Controls.Add(this.netNameTextBox);
            this.panel1.Controls.Add(this.hPaTextBox);
            this.panel1.Controls.Add(netNameLabel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.nameTextBox);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(nameLabel);
            this.panel1.Controls.Add(this.minimalPressureLabel);
            ApplyErrorLayout(resources, this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblGasChanged
            // 
            resources.ApplyResources(this.lblGasChanged, "lblGasChanged");
            this.lblGasChanged.BackColor = System.Drawing.Color.LightCyan;
            ApplyErrorLayout(resources, this.lblGasChanged, "lblGasChanged");
            this.lblGasChanged.Name = "lblGasChanged";
            // 
            // fldGasApplyToAll
            // 
            resources.ApplyResources(this.fldGasApplyToAll, "fldGasApplyToAll");
            ApplyErrorLayout(resources, this.fldGasApplyToAll, "fldGasApplyToAll");
            this.fldGasApplyToAll.Name = "fldGasApplyToAll";
            this.fldGasApplyToAll.UseVisualStyleBackColor = true;
            this.fldGasApplyToAll.CheckedChanged += new System.EventHandler(this.fldGasApplyToAll_CheckedChanged);
            // 
            // visibleField
            // 
            resources.ApplyResources(this.visibleField, "visibleField");
            ApplyErrorLayout(resources, this.visibleField, "visibleField");
            this.visibleField.Name = "visibleField";
            this.visibleField.UseVisualStyleBackColor = true;
            // 
            // infoTextBox
            // 
            resources.ApplyResources(this.infoTextBox, "infoTextBox");
            this.infoTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Info", true));
            ApplyErrorLayout(resources, this.infoTextBox, "infoTextBox");
            this.infoTextBox.Name = "infoTextBox";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tpData);
            this.tabControl1.Controls.Add(this.tpComments);
            this.tabControl1.Controls.Add(this.tpCML);
            ApplyErrorLayout(resources, this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tpData
            // 
            resources.ApplyResources(this.tpData, "tpData");
            this.tpData.Controls.Add(this.panel1);
            ApplyErrorLayout(resources, this.tpData, "tpData");
            this.tpData.Name = "tpData";
            this.tpData.UseVisualStyleBackColor = true;
            // 
            // tpComments
            // 
            resources.ApplyResources(this.tpComments, "tpComments");
            this.tpComments.Controls.Add(this.infoTextBox);
            ApplyErrorLayout(resources, this.tpComments, "tpComments");
            this.tpComments.Name = "tpComments";
            this.tpComments.UseVisualStyleBackColor = true;
            // 
            // tpCML
            // 
            resources.ApplyResources(this.tpCML, "tpCML");
            this.tpCML.BackColor = System.Drawing.SystemColors.Control;
            this.tpCML.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tpCML.Controls.Add(this.tabControl2);
            ApplyErrorLayout(resources, this.tpCML, "tpCML");
            this.tpCML.Name = "tpCML";
            // 
            // tabControl2
            // 
            resources.ApplyResources(this.tabControl2, "tabControl2");
            this.tabControl2.Controls.Add(this.tpCMLData);
            this.tabControl2.Controls.Add(this.tpCMLClimate);
            this.tabControl2.Controls.Add(this.tpCMLResults);
            ApplyErrorLayout(resources, this.tabControl2, "tabControl2");
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            // 
            // tpCMLData
            // 
            resources.ApplyResources(this.tpCMLData, "tpCMLData");
            this.tpCMLData.Controls.Add(this.label5);
            this.tpCMLData.Controls.Add(this.label4);
            this.tpCMLData.Controls.Add(this.edtPminmin);
            this.tpCMLData.Controls.Add(this.edtFmin);
            this.tpCMLData.Controls.Add(this.edtPmin);
            this.tpCMLData.Controls.Add(this.label3);
            ApplyErrorLayout(resources, this.tpCMLData, "tpCMLData");
            this.tpCMLData.Name = "tpCMLData";
            this.tpCMLData.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            ApplyErrorLayout(resources, this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            ApplyErrorLayout(resources, this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // edtPminmin
            // 
            resources.ApplyResources(this.edtPminmin, "edtPminmin");
            this.edtPminmin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "CMLpminmin.Pa", true));
            ApplyErrorLayout(resources, this.edtPminmin, "edtPminmin");
            this.edtPminmin.Name = "edtPminmin";
            // 
            // edtFmin
            // 
            resources.ApplyResources(this.edtFmin, "edtFmin");
            this.edtFmin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "CMLfmin", true));
            ApplyErrorLayout(resources, this.edtFmin, "edtFmin");
            this.edtFmin.Name = "edtFmin";
            // 
            // edtPmin
            // 
            resources.ApplyResources(this.edtPmin, "edtPmin");
            this.edtPmin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "CMLpmin.Pa", true));
            ApplyErrorLayout(resources, this.edtPmin, "edtPmin");
            this.edtPmin.Name = "edtPmin";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            ApplyErrorLayout(resources, this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tpCMLClimate
            // 
            resources.ApplyResources(this.tpCMLClimate, "tpCMLClimate");
            this.tpCMLClimate.Controls.Add(this.celsiusLabel3);
            this.tpCMLClimate.Controls.Add(this.edtTdig);
            this.tpCMLClimate.Controls.Add(drmsLabel);
            this.tpCMLClimate.Controls.Add(this.edtDrms);
            this.tpCMLClimate.Controls.Add(dampLabel);
            this.tpCMLClimate.Controls.Add(this.edtDamp);
            this.tpCMLClimate.Controls.Add(this.celsiusLabel2);
            this.tpCMLClimate.Controls.Add(this.edtTrms);
            this.tpCMLClimate.Controls.Add(this.celsiusLabel1);
            this.tpCMLClimate.Controls.Add(this.edtTavg);
            this.tpCMLClimate.Controls.Add(this.celsiusLabel);
            this.tpCMLClimate.Controls.Add(this.edtTamp);
            this.tpCMLClimate.Controls.Add(idLabel);
            this.tpCMLClimate.Controls.Add(this.idTextBox);
            ApplyErrorLayout(resources, this.tpCMLClimate, "tpCMLClimate");
            this.tpCMLClimate.Name = "tpCMLClimate";
            this.tpCMLClimate.UseVisualStyleBackColor = true;
            // 
            // edtTdig
            // 
            resources.ApplyResources(this.edtTdig, "edtTdig");
            this.edtTdig.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Tdig.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            ApplyErrorLayout(resources, this.edtTdig, "edtTdig");
            this.edtTdig.Name = "edtTdig";
            // 
            // edtDrms
            // 
            resources.ApplyResources(this.edtDrms, "edtDrms");
            this.edtDrms.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Drms", true));
            ApplyErrorLayout(resources, this.edtDrms, "edtDrms");
            this.edtDrms.Name = "edtDrms";
            // 
            // edtDamp
            // 
            resources.ApplyResources(this.edtDamp, "edtDamp");
            this.edtDamp.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Damp", true));
            ApplyErrorLayout(resources, this.edtDamp, "edtDamp");
            this.edtDamp.Name = "edtDamp";
            // 
            // edtTrms
            // 
            resources.ApplyResources(this.edtTrms, "edtTrms");
            this.edtTrms.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Trms.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            ApplyErrorLayout(resources, this.edtTrms, "edtTrms");
            this.edtTrms.Name = "edtTrms";
            // 
            // edtTavg
            // 
            resources.ApplyResources(this.edtTavg, "edtTavg");
            this.edtTavg.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Tavg.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            ApplyErrorLayout(resources, this.edtTavg, "edtTavg");
            this.edtTavg.Name = "edtTavg";
            // 
            // edtTamp
            // 
            resources.ApplyResources(this.edtTamp, "edtTamp");
            this.edtTamp.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Tamp.Celsius", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N1"));
            ApplyErrorLayout(resources, this.edtTamp, "edtTamp");
            this.edtTamp.Name = "edtTamp";
            // 
            // idTextBox
            // 
            resources.ApplyResources(this.idTextBox, "idTextBox");
            this.idTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridBindingSource, "Climate.Id", true));
            ApplyErrorLayout(resources, this.idTextBox, "idTextBox");
            this.idTextBox.Name = "idTextBox";
            // 
            // tpCMLResults
            // 
            resources.ApplyResources(this.tpCMLResults, "tpCMLResults");
            this.tpCMLResults.Controls.Add(this.edtCMLtot);
            this.tpCMLResults.Controls.Add(this.label8);
            this.tpCMLResults.Controls.Add(this.label2);
            this.tpCMLResults.Controls.Add(this.label6);
            this.tpCMLResults.Controls.Add(this.label7);
            this.tpCMLResults.Controls.Add(this.edtCMLmains);
            this.tpCMLResults.Controls.Add(this.edtCMLstations);
            this.tpCMLResults.Controls.Add(this.edtCMLclimate);
            ApplyErrorLayout(resources, this.tpCMLResults, "tpCMLResults");
            this.tpCMLResults.Name = "tpCMLResults";
            this.tpCMLResults.UseVisualStyleBackColor = true;
            // 
            // edtCMLtot
            // 
            resources.ApplyResources(this.edtCMLtot, "edtCMLtot");
            this.edtCMLtot.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resultsBindingSource, "TotalCML", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            ApplyErrorLayout(resources, this.edtCMLtot, "edtCMLtot");
            this.edtCMLtot.Name = "edtCMLtot";
            this.edtCMLtot.ReadOnly = true;
            // 
            // resultsBindingSource
            // 
            this.resultsBindingSource.DataSource = typeof(CML.Results);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            ApplyErrorLayout(resources, this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            ApplyErrorLayout(resources, this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            ApplyErrorLayout(resources, this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            ApplyErrorLayout(resources, this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // edtCMLmains
            // 
            resources.ApplyResources(this.edtCMLmains, "edtCMLmains");
            this.edtCMLmains.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resultsBindingSource, "TotalCMLm", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            ApplyErrorLayout(resources, this.edtCMLmains, "edtCMLmains");
            this.edtCMLmains.Name = "edtCMLmains";
            this.edtCMLmains.ReadOnly = true;
            // 
            // edtCMLstations
            // 
            resources.ApplyResources(this.edtCMLstations, "edtCMLstations");
            this.edtCMLstations.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resultsBindingSource, "TotalCMLs", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            ApplyErrorLayout(resources, this.edtCMLstations, "edtCMLstations");
            this.edtCMLstations.Name = "edtCMLstations";
            this.edtCMLstations.ReadOnly = true;
            // 
            // edtCMLclimate
            // 
            resources.ApplyResources(this.edtCMLclimate, "edtCMLclimate");
            this.edtCMLclimate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resultsBindingSource, "TotalCMLc", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            ApplyErrorLayout(resources, this.edtCMLclimate, "edtCMLclimate");
            this.edtCMLclimate.Name = "edtCMLclimate";
            this.edtCMLclimate.ReadOnly = true;
            // 
            // SubGridDetail
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "SubGridDetail";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubGridDetail_FormClosing);
            this.Load += new System.EventHandler(this.SubGridDetail_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.IsValid);
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpData.ResumeLayout(false);
            this.tpComments.ResumeLayout(false);
            this.tpComments.PerformLayout();
            this.tpCML.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.tpCMLData.ResumeLayout(false);
            this.tpCMLData.PerformLayout();
            this.tpCMLClimate.ResumeLayout(false);
            this.tpCMLClimate.PerformLayout();
            this.tpCMLResults.ResumeLayout(false);
            this.tpCMLResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.BindingSource subGridBindingSource;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox netNameTextBox;
        private System.Windows.Forms.TextBox nominalPressureTextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox hPaTextBox;
        private System.Windows.Forms.BindingSource gasBindingSource;
        private System.Windows.Forms.ComboBox nameComboBox;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label minimalPressureLabel;
        private System.Windows.Forms.Label nominalPressureLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox infoTextBox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpComments;
        private System.Windows.Forms.TabPage tpCML;
        private System.Windows.Forms.TabPage tpData;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tpCMLResults;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox edtCMLmains;
        private System.Windows.Forms.TextBox edtCMLstations;
        private System.Windows.Forms.TextBox edtCMLclimate;
        private System.Windows.Forms.TabPage tpCMLData;
        private System.Windows.Forms.TabPage tpCMLClimate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox edtPminmin;
        private System.Windows.Forms.TextBox edtFmin;
        private System.Windows.Forms.TextBox edtPmin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox edtTdig;
        private System.Windows.Forms.TextBox edtDrms;
        private System.Windows.Forms.TextBox edtDamp;
        private System.Windows.Forms.TextBox edtTrms;
        private System.Windows.Forms.TextBox edtTavg;
        private System.Windows.Forms.TextBox edtTamp;
        private System.Windows.Forms.TextBox idTextBox;
        private System.Windows.Forms.TextBox edtCMLtot;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label celsiusLabel3;
        private System.Windows.Forms.Label celsiusLabel2;
        private System.Windows.Forms.Label celsiusLabel1;
        private System.Windows.Forms.Label celsiusLabel;
        private System.Windows.Forms.BindingSource resultsBindingSource;
        private System.Windows.Forms.CheckBox visibleField;
        private System.Windows.Forms.CheckBox fldGasApplyToAll;
        private System.Windows.Forms.Label lblGasChanged;
    }
}
