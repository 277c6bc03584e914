namespace DalvaNex
{
    partial class CalculateCapacityForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculateCapacityForm));
            this.gridNameLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.calculationParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.cbUseExternalPressure = new System.Windows.Forms.CheckBox();
            this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.referentieHoogteLabel = new System.Windows.Forms.Label();
            this.referentieHoogteTextBox = new System.Windows.Forms.TextBox();
            this.maxDistanceLabel = new System.Windows.Forms.Label();
            this.profileMaxDistanceTextBox = new System.Windows.Forms.TextBox();
            this.toleranceLabel = new System.Windows.Forms.Label();
            this.toleranceTextBox = new System.Windows.Forms.TextBox();
            this.heightCheckBox = new System.Windows.Forms.CheckBox();
            this.forwardCalculatedUseCheckBox = new System.Windows.Forms.CheckBox();
            this.projectedPipesCheckBox = new System.Windows.Forms.CheckBox();
            this.accuracyTextBox = new System.Windows.Forms.TextBox();
            this.gasTemperatureTextBox = new System.Windows.Forms.TextBox();
            this.outSideTemperatureTextBox = new System.Windows.Forms.TextBox();
            this.netNameComboBox = new System.Windows.Forms.ComboBox();
            this.subGridBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.accuracyLabel = new System.Windows.Forms.Label();
            this.gasTemperatureLabel = new System.Windows.Forms.Label();
            this.outSideTemperatureLabel = new System.Windows.Forms.Label();
            this.AllSubGridsCheckBox = new System.Windows.Forms.CheckBox();
            this.stationOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.limitedCheckBox = new System.Windows.Forms.CheckBox();
            this.regulatorsCheckBox = new System.Windows.Forms.CheckBox();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statuslabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.calculationParametersGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).BeginInit();
            this.stationOptionsGroupBox.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridNameLabel
            // 
            resources.ApplyResources(this.gridNameLabel, "gridNameLabel");
            this.gridNameLabel.Name = "gridNameLabel";
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // calculationParametersGroupBox
            // 
            this.calculationParametersGroupBox.Controls.Add(this.cbUseExternalPressure);
            this.calculationParametersGroupBox.Controls.Add(this.referentieHoogteLabel);
            this.calculationParametersGroupBox.Controls.Add(this.referentieHoogteTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.maxDistanceLabel);
            this.calculationParametersGroupBox.Controls.Add(this.profileMaxDistanceTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.toleranceLabel);
            this.calculationParametersGroupBox.Controls.Add(this.toleranceTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.heightCheckBox);
            this.calculationParametersGroupBox.Controls.Add(this.forwardCalculatedUseCheckBox);
            this.calculationParametersGroupBox.Controls.Add(this.projectedPipesCheckBox);
            this.calculationParametersGroupBox.Controls.Add(this.accuracyTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.gasTemperatureTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.outSideTemperatureTextBox);
            this.calculationParametersGroupBox.Controls.Add(this.gridNameLabel);
            this.calculationParametersGroupBox.Controls.Add(this.netNameComboBox);
            this.calculationParametersGroupBox.Controls.Add(this.accuracyLabel);
            this.calculationParametersGroupBox.Controls.Add(this.gasTemperatureLabel);
            this.calculationParametersGroupBox.Controls.Add(this.outSideTemperatureLabel);
            this.calculationParametersGroupBox.Controls.Add(this.AllSubGridsCheckBox);
            resources.ApplyResources(this.calculationParametersGroupBox, "calculationParametersGroupBox");
            this.calculationParametersGroupBox.Name = "calculationParametersGroupBox";
            this.calculationParametersGroupBox.TabStop = false;
            // 
            // cbUseExternalPressure
            // 
            resources.ApplyResources(this.cbUseExternalPressure, "cbUseExternalPressure");
            this.cbUseExternalPressure.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseExternalPressure", true));
            this.cbUseExternalPressure.Name = "cbUseExternalPressure";
            this.toolTip1.SetToolTip(this.cbUseExternalPressure, resources.GetString("cbUseExternalPressure.ToolTip"));
            this.cbUseExternalPressure.UseVisualStyleBackColor = true;
            // 
            // capacityOptionsBindingSource
            // 
            this.capacityOptionsBindingSource.DataSource = typeof(DalvaNex.CapacityOptions);
            // 
            // referentieHoogteLabel
            // 
            resources.ApplyResources(this.referentieHoogteLabel, "referentieHoogteLabel");
            this.referentieHoogteLabel.Name = "referentieHoogteLabel";
            // 
            // referentieHoogteTextBox
            // 
            resources.ApplyResources(this.referentieHoogteTextBox, "referentieHoogteTextBox");
            this.referentieHoogteTextBox.Name = "referentieHoogteTextBox";
            // 
            // maxDistanceLabel
            // 
            resources.ApplyResources(this.maxDistanceLabel, "maxDistanceLabel");
            this.maxDistanceLabel.Name = "maxDistanceLabel";
            // 
            // profileMaxDistanceTextBox
            // 
            resources.ApplyResources(this.profileMaxDistanceTextBox, "profileMaxDistanceTextBox");
            this.profileMaxDistanceTextBox.Name = "profileMaxDistanceTextBox";
            this.toolTip1.SetToolTip(this.profileMaxDistanceTextBox, resources.GetString("profileMaxDistanceTextBox.ToolTip"));
            // 
            // toleranceLabel
            // 
            resources.ApplyResources(this.toleranceLabel, "toleranceLabel");
            this.toleranceLabel.Name = "toleranceLabel";
            // 
            // toleranceTextBox
            // 
            resources.ApplyResources(this.toleranceTextBox, "toleranceTextBox");
            this.toleranceTextBox.Name = "toleranceTextBox";
            this.toolTip1.SetToolTip(this.toleranceTextBox, resources.GetString("toleranceTextBox.ToolTip"));
            // 
            // heightCheckBox
            // 
            this.heightCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseHeight", true));
            resources.ApplyResources(this.heightCheckBox, "heightCheckBox");
            this.heightCheckBox.Name = "heightCheckBox";
            this.heightCheckBox.UseVisualStyleBackColor = true;
            // 
            // forwardCalculatedUseCheckBox
            // 
            this.forwardCalculatedUseCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseExternalDemand", true));
            resources.ApplyResources(this.forwardCalculatedUseCheckBox, "forwardCalculatedUseCheckBox");
            this.forwardCalculatedUseCheckBox.Name = "forwardCalculatedUseCheckBox";
            this.toolTip1.SetToolTip(this.forwardCalculatedUseCheckBox, resources.GetString("forwardCalculatedUseCheckBox.ToolTip"));
            this.forwardCalculatedUseCheckBox.UseVisualStyleBackColor = true;
            // 
            // projectedPipesCheckBox
            // 
            this.projectedPipesCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseProjected", true));
            resources.ApplyResources(this.projectedPipesCheckBox, "projectedPipesCheckBox");
            this.projectedPipesCheckBox.Name = "projectedPipesCheckBox";
            this.toolTip1.SetToolTip(this.projectedPipesCheckBox, resources.GetString("projectedPipesCheckBox.ToolTip"));
            this.projectedPipesCheckBox.UseVisualStyleBackColor = true;
            // 
            // accuracyTextBox
            // 
            this.accuracyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "Accuracy", true));
            resources.ApplyResources(this.accuracyTextBox, "accuracyTextBox");
            this.accuracyTextBox.Name = "accuracyTextBox";
            this.toolTip1.SetToolTip(this.accuracyTextBox, resources.GetString("accuracyTextBox.ToolTip"));
            // 
            // gasTemperatureTextBox
            // 
            resources.ApplyResources(this.gasTemperatureTextBox, "gasTemperatureTextBox");
            this.gasTemperatureTextBox.Name = "gasTemperatureTextBox";
            // 
            // outSideTemperatureTextBox
            // 
            resources.ApplyResources(this.outSideTemperatureTextBox, "outSideTemperatureTextBox");
            this.outSideTemperatureTextBox.Name = "outSideTemperatureTextBox";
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
            // subGridBindingSource
            // 
            this.subGridBindingSource.DataSource = typeof(DalvaNex.SubGrid);
            this.subGridBindingSource.CurrentChanged += new System.EventHandler(this.subGridBindingSource_CurrentChanged);
            // 
            // accuracyLabel
            // 
            resources.ApplyResources(this.accuracyLabel, "accuracyLabel");
            this.accuracyLabel.Name = "accuracyLabel";
            // 
            // gasTemperatureLabel
            // 
            resources.ApplyResources(this.gasTemperatureLabel, "gasTemperatureLabel");
            this.gasTemperatureLabel.Name = "gasTemperatureLabel";
            // 
            // outSideTemperatureLabel
            // 
            resources.ApplyResources(this.outSideTemperatureLabel, "outSideTemperatureLabel");
            this.outSideTemperatureLabel.Name = "outSideTemperatureLabel";
            // 
            // AllSubGridsCheckBox
            // 
            this.AllSubGridsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseAllSubgrids", true));
            resources.ApplyResources(this.AllSubGridsCheckBox, "AllSubGridsCheckBox");
            this.AllSubGridsCheckBox.Name = "AllSubGridsCheckBox";
            this.AllSubGridsCheckBox.UseVisualStyleBackColor = true;
            this.AllSubGridsCheckBox.CheckedChanged += new System.EventHandler(this.cbAlleDeelnetten_CheckedChanged);
            // 
            // stationOptionsGroupBox
            // 
            this.stationOptionsGroupBox.Controls.Add(this.limitedCheckBox);
            this.stationOptionsGroupBox.Controls.Add(this.regulatorsCheckBox);
            resources.ApplyResources(this.stationOptionsGroupBox, "stationOptionsGroupBox");
            this.stationOptionsGroupBox.Name = "stationOptionsGroupBox";
            this.stationOptionsGroupBox.TabStop = false;
            // 
            // limitedCheckBox
            // 
            this.limitedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseStationLimits", true));
            resources.ApplyResources(this.limitedCheckBox, "limitedCheckBox");
            this.limitedCheckBox.Name = "limitedCheckBox";
            this.toolTip1.SetToolTip(this.limitedCheckBox, resources.GetString("limitedCheckBox.ToolTip"));
            this.limitedCheckBox.UseVisualStyleBackColor = true;
            // 
            // regulatorsCheckBox
            // 
            this.regulatorsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseRegulators", true));
            resources.ApplyResources(this.regulatorsCheckBox, "regulatorsCheckBox");
            this.regulatorsCheckBox.Name = "regulatorsCheckBox";
            this.toolTip1.SetToolTip(this.regulatorsCheckBox, resources.GetString("regulatorsCheckBox.ToolTip"));
            this.regulatorsCheckBox.UseVisualStyleBackColor = true;
            this.regulatorsCheckBox.CheckedChanged += new System.EventHandler(this.regulatorsCheckBox_CheckedChanged);
            // 
            // btnCalculate
            // 
            resources.ApplyResources(this.btnCalculate, "btnCalculate");
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statuslabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            // 
            // statuslabel
            // 
            this.statuslabel.Name = "statuslabel";
            resources.ApplyResources(this.statuslabel, "statuslabel");
            this.statuslabel.Spring = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnCalculate);
            this.panel1.Controls.Add(this.closeButton);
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
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CalculateCapacityForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.stationOptionsGroupBox);
            this.Controls.Add(this.calculationParametersGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalculateCapacityForm";
            this.TopMost = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalculateCapacityForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CalculateCapacityForm_FormClosed);
            this.Load += new System.EventHandler(this.CalculateCapacityForm_Load);
            this.MouseEnter += new System.EventHandler(this.SetFormFocus);
            this.calculationParametersGroupBox.ResumeLayout(false);
            this.calculationParametersGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridBindingSource)).EndInit();
            this.stationOptionsGroupBox.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox calculationParametersGroupBox;
        private System.Windows.Forms.Label accuracyLabel;
        private System.Windows.Forms.Label gasTemperatureLabel;
        private System.Windows.Forms.Label outSideTemperatureLabel;
        private System.Windows.Forms.CheckBox AllSubGridsCheckBox;
        private System.Windows.Forms.GroupBox stationOptionsGroupBox;
        private System.Windows.Forms.ComboBox netNameComboBox;
        private System.Windows.Forms.BindingSource subGridBindingSource;
        private System.Windows.Forms.CheckBox heightCheckBox;
        private System.Windows.Forms.CheckBox projectedPipesCheckBox;
        private System.Windows.Forms.TextBox accuracyTextBox;
        private System.Windows.Forms.TextBox gasTemperatureTextBox;
        private System.Windows.Forms.TextBox outSideTemperatureTextBox;
        private System.Windows.Forms.CheckBox limitedCheckBox;
        private System.Windows.Forms.CheckBox forwardCalculatedUseCheckBox;
        private System.Windows.Forms.Label toleranceLabel;
        private System.Windows.Forms.TextBox toleranceTextBox;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statuslabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.BindingSource capacityOptionsBindingSource;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox profileMaxDistanceTextBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label maxDistanceLabel;
        private System.Windows.Forms.Label gridNameLabel;
        private System.Windows.Forms.CheckBox regulatorsCheckBox;
        private System.Windows.Forms.Label referentieHoogteLabel;
        private System.Windows.Forms.TextBox referentieHoogteTextBox;
        private System.Windows.Forms.CheckBox cbUseExternalPressure;
    }
}
