namespace DalvaNex.DetailForms {
    partial class ConsumerDetail {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsumerDetail));
            System.Windows.Forms.Label nameLabel1;
            System.Windows.Forms.Label xLabel;
            System.Windows.Forms.Label yLabel;
            this.qLabel = new System.Windows.Forms.Label();
            this.nodeConsumerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.field_Name = new System.Windows.Forms.TextBox();
            this.field_q = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.field_Code = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label1;
            this.nomPresIdTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label nomPresIdLabel;
            this.nameComboBox1 = new System.Windows.Forms.ComboBox();
            this.largeCustomerDefinitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.field_CalcQ_E = new System.Windows.Forms.TextBox();
            this.qCalculatedLabel = new System.Windows.Forms.Label();
            this.pCalculatedLabel = new System.Windows.Forms.Label();
            this.field_CalcQ = new System.Windows.Forms.TextBox();
            this.field_CalcP = new System.Windows.Forms.TextBox();
            this.tabPageCoordinates = new System.Windows.Forms.TabPage();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.buttonApply = new System.Windows.Forms.Button();
            nameLabel = new System.Windows.Forms.Label();
            nameLabel1 = new System.Windows.Forms.Label();
            xLabel = new System.Windows.Forms.Label();
            yLabel = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            nomPresIdLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingSource)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPageCoordinates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            this.errorProvider1.SetError(nameLabel, resources.GetString("nameLabel.Error"));
            this.errorProvider1.SetIconAlignment(nameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(nameLabel, ((int)(resources.GetObject("nameLabel.IconPadding"))));
            nameLabel.Name = "nameLabel";
            // 
            // nameLabel1
            // 
            resources.ApplyResources(nameLabel1, "nameLabel1");
            this.errorProvider1.SetError(nameLabel1, resources.GetString("nameLabel1.Error"));
            this.errorProvider1.SetIconAlignment(nameLabel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameLabel1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(nameLabel1, ((int)(resources.GetObject("nameLabel1.IconPadding"))));
            nameLabel1.Name = "nameLabel1";
            // 
            // xLabel
            // 
            resources.ApplyResources(xLabel, "xLabel");
            this.errorProvider1.SetError(xLabel, resources.GetString("xLabel.Error"));
            this.errorProvider1.SetIconAlignment(xLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(xLabel, ((int)(resources.GetObject("xLabel.IconPadding"))));
            xLabel.Name = "xLabel";
            // 
            // yLabel
            // 
            resources.ApplyResources(yLabel, "yLabel");
            this.errorProvider1.SetError(yLabel, resources.GetString("yLabel.Error"));
            this.errorProvider1.SetIconAlignment(yLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(yLabel, ((int)(resources.GetObject("yLabel.IconPadding"))));
            yLabel.Name = "yLabel";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            this.errorProvider1.SetError(label1, resources.GetString("label1.Error"));
            this.errorProvider1.SetIconAlignment(label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(label1, ((int)(resources.GetObject("label1.IconPadding"))));
            label1.Name = "label1";
            // 
            // nomPresIdLabel
            // 
            resources.ApplyResources(nomPresIdLabel, "nomPresIdLabel");
            this.errorProvider1.SetError(nomPresIdLabel, resources.GetString("nomPresIdLabel.Error"));
            this.errorProvider1.SetIconAlignment(nomPresIdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nomPresIdLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(nomPresIdLabel, ((int)(resources.GetObject("nomPresIdLabel.IconPadding"))));
            nomPresIdLabel.Name = "nomPresIdLabel";
            // 
            // qLabel
            // 
            resources.ApplyResources(this.qLabel, "qLabel");
            this.errorProvider1.SetError(this.qLabel, resources.GetString("qLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.qLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("qLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.qLabel, ((int)(resources.GetObject("qLabel.IconPadding"))));
            this.qLabel.Name = "qLabel";
            // 
            // nodeConsumerBindingSource
            // 
            this.nodeConsumerBindingSource.DataSource = typeof(DalvaNex.Consumer);
            // 
            // field_Name
            // 
            resources.ApplyResources(this.field_Name, "field_Name");
            this.field_Name.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.nodeConsumerBindingSource, "name", true));
            this.errorProvider1.SetError(this.field_Name, resources.GetString("field_Name.Error"));
            this.errorProvider1.SetIconAlignment(this.field_Name, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_Name.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_Name, ((int)(resources.GetObject("field_Name.IconPadding"))));
            this.field_Name.Name = "field_Name";
            // 
            // field_q
            // 
            resources.ApplyResources(this.field_q, "field_q");
            this.errorProvider1.SetError(this.field_q, resources.GetString("field_q.Error"));
            this.errorProvider1.SetIconAlignment(this.field_q, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_q.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_q, ((int)(resources.GetObject("field_q.IconPadding"))));
            this.field_q.Name = "field_q";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPageCoordinates);
            this.errorProvider1.SetError(this.tabControl1, resources.GetString("tabControl1.Error"));
            this.errorProvider1.SetIconAlignment(this.tabControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControl1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tabControl1, ((int)(resources.GetObject("tabControl1.IconPadding"))));
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(label1);
            this.tabPage1.Controls.Add(this.field_Code);
            this.tabPage1.Controls.Add(nomPresIdLabel);
            this.tabPage1.Controls.Add(this.nomPresIdTextBox);
            this.tabPage1.Controls.Add(nameLabel1);
            this.tabPage1.Controls.Add(this.nameComboBox1);
            this.tabPage1.Controls.Add(this.field_q);
            this.tabPage1.Controls.Add(this.qLabel);
            this.tabPage1.Controls.Add(nameLabel);
            this.tabPage1.Controls.Add(this.field_Name);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // field_Code
            // 
            resources.ApplyResources(this.field_Code, "field_Code");
            this.field_Code.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.nodeConsumerBindingSource, "Code", true));
            this.errorProvider1.SetError(this.field_Code, resources.GetString("field_Code.Error"));
            this.errorProvider1.SetIconAlignment(this.field_Code, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_Code.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_Code, ((int)(resources.GetObject("field_Code.IconPadding"))));
            this.field_Code.Name = "field_Code";
            // 
            // nomPresIdTextBox
            // 
            resources.ApplyResources(this.nomPresIdTextBox, "nomPresIdTextBox");
            this.nomPresIdTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.nodeConsumerBindingSource, "Parent.NomPresId", true));
            this.errorProvider1.SetError(this.nomPresIdTextBox, resources.GetString("nomPresIdTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.nomPresIdTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nomPresIdTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.nomPresIdTextBox, ((int)(resources.GetObject("nomPresIdTextBox.IconPadding"))));
            this.nomPresIdTextBox.Name = "nomPresIdTextBox";
            this.nomPresIdTextBox.ReadOnly = true;
            // 
            // nameComboBox1
            // 
            resources.ApplyResources(this.nameComboBox1, "nameComboBox1");
            this.nameComboBox1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.nodeConsumerBindingSource, "largeCustomerDefinition", true));
            this.nameComboBox1.DataSource = this.largeCustomerDefinitionsBindingSource;
            this.nameComboBox1.DisplayMember = "name";
            this.nameComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorProvider1.SetError(this.nameComboBox1, resources.GetString("nameComboBox1.Error"));
            this.nameComboBox1.FormattingEnabled = true;
            this.errorProvider1.SetIconAlignment(this.nameComboBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameComboBox1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.nameComboBox1, ((int)(resources.GetObject("nameComboBox1.IconPadding"))));
            this.nameComboBox1.Name = "nameComboBox1";
            this.nameComboBox1.SelectionChangeCommitted += new System.EventHandler(this.nameComboBox1_SelectionChangeCommitted);
            this.nameComboBox1.Validating += new System.ComponentModel.CancelEventHandler(this.RequiredField);
            // 
            // largeCustomerDefinitionsBindingSource
            // 
            this.largeCustomerDefinitionsBindingSource.DataSource = typeof(DalvaNex.LargeCustomerDefinition);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.field_CalcQ_E);
            this.tabPage2.Controls.Add(this.qCalculatedLabel);
            this.tabPage2.Controls.Add(this.pCalculatedLabel);
            this.tabPage2.Controls.Add(this.field_CalcQ);
            this.tabPage2.Controls.Add(this.field_CalcP);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errorProvider1.SetError(this.label2, resources.GetString("label2.Error"));
            this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // field_CalcQ_E
            // 
            resources.ApplyResources(this.field_CalcQ_E, "field_CalcQ_E");
            this.errorProvider1.SetError(this.field_CalcQ_E, resources.GetString("field_CalcQ_E.Error"));
            this.errorProvider1.SetIconAlignment(this.field_CalcQ_E, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_CalcQ_E.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_CalcQ_E, ((int)(resources.GetObject("field_CalcQ_E.IconPadding"))));
            this.field_CalcQ_E.Name = "field_CalcQ_E";
            this.field_CalcQ_E.ReadOnly = true;
            // 
            // qCalculatedLabel
            // 
            resources.ApplyResources(this.qCalculatedLabel, "qCalculatedLabel");
            this.errorProvider1.SetError(this.qCalculatedLabel, resources.GetString("qCalculatedLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.qCalculatedLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("qCalculatedLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.qCalculatedLabel, ((int)(resources.GetObject("qCalculatedLabel.IconPadding"))));
            this.qCalculatedLabel.Name = "qCalculatedLabel";
            // 
            // pCalculatedLabel
            // 
            resources.ApplyResources(this.pCalculatedLabel, "pCalculatedLabel");
            this.errorProvider1.SetError(this.pCalculatedLabel, resources.GetString("pCalculatedLabel.Error"));
            this.errorProvider1.SetIconAlignment(this.pCalculatedLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pCalculatedLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.pCalculatedLabel, ((int)(resources.GetObject("pCalculatedLabel.IconPadding"))));
            this.pCalculatedLabel.Name = "pCalculatedLabel";
            // 
            // field_CalcQ
            // 
            resources.ApplyResources(this.field_CalcQ, "field_CalcQ");
            this.errorProvider1.SetError(this.field_CalcQ, resources.GetString("field_CalcQ.Error"));
            this.errorProvider1.SetIconAlignment(this.field_CalcQ, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_CalcQ.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_CalcQ, ((int)(resources.GetObject("field_CalcQ.IconPadding"))));
            this.field_CalcQ.Name = "field_CalcQ";
            this.field_CalcQ.ReadOnly = true;
            // 
            // field_CalcP
            // 
            resources.ApplyResources(this.field_CalcP, "field_CalcP");
            this.errorProvider1.SetError(this.field_CalcP, resources.GetString("field_CalcP.Error"));
            this.errorProvider1.SetIconAlignment(this.field_CalcP, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("field_CalcP.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.field_CalcP, ((int)(resources.GetObject("field_CalcP.IconPadding"))));
            this.field_CalcP.Name = "field_CalcP";
            this.field_CalcP.ReadOnly = true;
            // 
            // tabPageCoordinates
            // 
            resources.ApplyResources(this.tabPageCoordinates, "tabPageCoordinates");
            this.tabPageCoordinates.Controls.Add(yLabel);
            this.tabPageCoordinates.Controls.Add(this.yTextBox);
            this.tabPageCoordinates.Controls.Add(xLabel);
            this.tabPageCoordinates.Controls.Add(this.xTextBox);
            this.tabPageCoordinates.Name = "tabPageCoordinates";
            this.tabPageCoordinates.UseVisualStyleBackColor = true;
            // 
            // yTextBox
            // 
            resources.ApplyResources(this.yTextBox, "yTextBox");
            this.yTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.nodeConsumerBindingSource, "Y", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
            this.errorProvider1.SetError(this.yTextBox, resources.GetString("yTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.yTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("yTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.yTextBox, ((int)(resources.GetObject("yTextBox.IconPadding"))));
            this.yTextBox.Name = "yTextBox";
            this.yTextBox.ReadOnly = true;
            // 
            // xTextBox
            // 
            resources.ApplyResources(this.xTextBox, "xTextBox");
            this.xTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.nodeConsumerBindingSource, "X", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "#,0.000"));
            this.errorProvider1.SetError(this.xTextBox, resources.GetString("xTextBox.Error"));
            this.errorProvider1.SetIconAlignment(this.xTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("xTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.xTextBox, ((int)(resources.GetObject("xTextBox.IconPadding"))));
            this.xTextBox.Name = "xTextBox";
            this.xTextBox.ReadOnly = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetError(this.buttonCancel, resources.GetString("buttonCancel.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonCancel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonCancel, ((int)(resources.GetObject("buttonCancel.IconPadding"))));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.errorProvider1.SetError(this.buttonOk, resources.GetString("buttonOk.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonOk, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonOk.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonOk, ((int)(resources.GetObject("buttonOk.IconPadding"))));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.errorProvider1.SetError(this.buttonApply, resources.GetString("buttonApply.Error"));
            this.errorProvider1.SetIconAlignment(this.buttonApply, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonApply.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonApply, ((int)(resources.GetObject("buttonApply.IconPadding"))));
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // ConsumerDetail
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = true;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.Name = "ConsumerDetail";
            this.Shown += new System.EventHandler(this.ConsumerDetail_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingSource)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPageCoordinates.ResumeLayout(false);
            this.tabPageCoordinates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.BindingSource nodeConsumerBindingSource;
        private System.Windows.Forms.TextBox field_Name;
        private System.Windows.Forms.TextBox field_q;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPageCoordinates;
        private System.Windows.Forms.TextBox yTextBox;
        private System.Windows.Forms.TextBox xTextBox;
        private System.Windows.Forms.BindingSource largeCustomerDefinitionsBindingSource;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TextBox nomPresIdTextBox;
        private System.Windows.Forms.Label qLabel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label qCalculatedLabel;
        private System.Windows.Forms.Label pCalculatedLabel;
        private System.Windows.Forms.TextBox field_CalcQ;
        private System.Windows.Forms.TextBox field_CalcP;
        private System.Windows.Forms.ComboBox nameComboBox1;
        private System.Windows.Forms.TextBox field_Code;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox field_CalcQ_E;
    }
}
