namespace DalvaNex.DetailForms
{
    partial class ConsumerDefinitionDetail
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
            System.Windows.Forms.Label nameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsumerDefinitionDetail));
            this.tmaxLabel = new System.Windows.Forms.Label();
            this.tminLabel = new System.Windows.Forms.Label();
            this.largeCustomerDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.sfbaseTextBox = new System.Windows.Forms.TextBox();
            this.sfmaxTextBox = new System.Windows.Forms.TextBox();
            this.tmaxTextBox = new System.Windows.Forms.TextBox();
            this.tminTextBox = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label sfbaseLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label sfmaxLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            nameLabel.AccessibleDescription = null;
            nameLabel.AccessibleName = null;
            resources.ApplyResources(nameLabel, "nameLabel");
            this.errorProvider1.SetError(nameLabel, resources.GetString("nameLabel.Error"));
            nameLabel.Font = null;
            this.errorProvider1.SetIconAlignment(nameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(nameLabel, ((int)(resources.GetObject("nameLabel.IconPadding"))));
            nameLabel.Name = "nameLabel";
            // 
            // sfbaseLabel
            // 
            sfbaseLabel.AccessibleDescription = null;
            sfbaseLabel.AccessibleName = null;
            resources.ApplyResources(sfbaseLabel, "sfbaseLabel");
            this.errorProvider1.SetError(sfbaseLabel, resources.GetString("sfbaseLabel.Error"));
            sfbaseLabel.Font = null;
            this.errorProvider1.SetIconAlignment(sfbaseLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sfbaseLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(sfbaseLabel, ((int)(resources.GetObject("sfbaseLabel.IconPadding"))));
            sfbaseLabel.Name = "sfbaseLabel";
            // 
            // sfmaxLabel
            // 
            sfmaxLabel.AccessibleDescription = null;
            sfmaxLabel.AccessibleName = null;
            resources.ApplyResources(sfmaxLabel, "sfmaxLabel");
            this.errorProvider1.SetError(sfmaxLabel, resources.GetString("sfmaxLabel.Error"));
            sfmaxLabel.Font = null;
            this.errorProvider1.SetIconAlignment(sfmaxLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sfmaxLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(sfmaxLabel, ((int)(resources.GetObject("sfmaxLabel.IconPadding"))));
            sfmaxLabel.Name = "sfmaxLabel";
            // 
            // tmaxLabel
            // 
            this.tmaxLabel.AccessibleDescription = null;
            this.tmaxLabel.AccessibleName = null;
            resources.ApplyResources(this.tmaxLabel, "tmaxLabel");
            this.errorProvider1.SetError(this.tmaxLabel, resources.GetString("tmaxLabel.Error"));
            this.tmaxLabel.Font = null;
            this.errorProvider1.SetIconAlignment(this.tmaxLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tmaxLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tmaxLabel, ((int)(resources.GetObject("tmaxLabel.IconPadding"))));
            this.tmaxLabel.Name = "tmaxLabel";
            // 
            // tminLabel
            // 
            this.tminLabel.AccessibleDescription = null;
            this.tminLabel.AccessibleName = null;
            resources.ApplyResources(this.tminLabel, "tminLabel");
            this.errorProvider1.SetError(this.tminLabel, resources.GetString("tminLabel.Error"));
            this.tminLabel.Font = null;
            this.errorProvider1.SetIconAlignment(this.tminLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tminLabel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tminLabel, ((int)(resources.GetObject("tminLabel.IconPadding"))));
            this.tminLabel.Name = "tminLabel";
            // 
            // largeCustomerDefinitionBindingSource
            // 
            this.largeCustomerDefinitionBindingSource.DataSource = typeof(LargeCustomerDefinition);
            // 
            // nameTextBox
            // 
            this.nameTextBox.AccessibleDescription = null;
            this.nameTextBox.AccessibleName = null;
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.BackgroundImage = null;
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.largeCustomerDefinitionBindingSource, "name", true));
            this.errorProvider1.SetError(this.nameTextBox, resources.GetString("nameTextBox.Error"));
            this.nameTextBox.Font = null;
            this.errorProvider1.SetIconAlignment(this.nameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nameTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.nameTextBox, ((int)(resources.GetObject("nameTextBox.IconPadding"))));
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.RequiredField);
            // 
            // sfbaseTextBox
            // 
            this.sfbaseTextBox.AccessibleDescription = null;
            this.sfbaseTextBox.AccessibleName = null;
            resources.ApplyResources(this.sfbaseTextBox, "sfbaseTextBox");
            this.sfbaseTextBox.BackgroundImage = null;
            this.sfbaseTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.largeCustomerDefinitionBindingSource, "sfbase", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "N2"));
            this.errorProvider1.SetError(this.sfbaseTextBox, resources.GetString("sfbaseTextBox.Error"));
            this.sfbaseTextBox.Font = null;
            this.errorProvider1.SetIconAlignment(this.sfbaseTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sfbaseTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.sfbaseTextBox, ((int)(resources.GetObject("sfbaseTextBox.IconPadding"))));
            this.sfbaseTextBox.Name = "sfbaseTextBox";
            this.sfbaseTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            // 
            // sfmaxTextBox
            // 
            this.sfmaxTextBox.AccessibleDescription = null;
            this.sfmaxTextBox.AccessibleName = null;
            resources.ApplyResources(this.sfmaxTextBox, "sfmaxTextBox");
            this.sfmaxTextBox.BackgroundImage = null;
            this.sfmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.largeCustomerDefinitionBindingSource, "sfmax", true));
            this.errorProvider1.SetError(this.sfmaxTextBox, resources.GetString("sfmaxTextBox.Error"));
            this.sfmaxTextBox.Font = null;
            this.errorProvider1.SetIconAlignment(this.sfmaxTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("sfmaxTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.sfmaxTextBox, ((int)(resources.GetObject("sfmaxTextBox.IconPadding"))));
            this.sfmaxTextBox.Name = "sfmaxTextBox";
            this.sfmaxTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            // 
            // tmaxTextBox
            // 
            this.tmaxTextBox.AccessibleDescription = null;
            this.tmaxTextBox.AccessibleName = null;
            resources.ApplyResources(this.tmaxTextBox, "tmaxTextBox");
            this.tmaxTextBox.BackgroundImage = null;
            this.errorProvider1.SetError(this.tmaxTextBox, resources.GetString("tmaxTextBox.Error"));
            this.tmaxTextBox.Font = null;
            this.errorProvider1.SetIconAlignment(this.tmaxTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tmaxTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tmaxTextBox, ((int)(resources.GetObject("tmaxTextBox.IconPadding"))));
            this.tmaxTextBox.Name = "tmaxTextBox";
            this.tmaxTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            // 
            // tminTextBox
            // 
            this.tminTextBox.AccessibleDescription = null;
            this.tminTextBox.AccessibleName = null;
            resources.ApplyResources(this.tminTextBox, "tminTextBox");
            this.tminTextBox.BackgroundImage = null;
            this.errorProvider1.SetError(this.tminTextBox, resources.GetString("tminTextBox.Error"));
            this.tminTextBox.Font = null;
            this.errorProvider1.SetIconAlignment(this.tminTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tminTextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.tminTextBox, ((int)(resources.GetObject("tminTextBox.IconPadding"))));
            this.tminTextBox.Name = "tminTextBox";
            this.tminTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetError(this.buttonCancel, resources.GetString("buttonCancel.Error"));
            this.buttonCancel.Font = null;
            this.errorProvider1.SetIconAlignment(this.buttonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonCancel.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.buttonCancel, ((int)(resources.GetObject("buttonCancel.IconPadding"))));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.errorProvider1.SetError(this.buttonOk, resources.GetString("buttonOk.Error"));
            this.buttonOk.Font = null;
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
            // ConsumerDefinitionDetail
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(sfbaseLabel);
            this.Controls.Add(this.sfbaseTextBox);
            this.Controls.Add(sfmaxLabel);
            this.Controls.Add(this.sfmaxTextBox);
            this.Controls.Add(this.tmaxLabel);
            this.Controls.Add(this.tmaxTextBox);
            this.Controls.Add(this.tminLabel);
            this.Controls.Add(this.tminTextBox);
            this.Font = null;
            this.Icon = null;
            this.Name = "ConsumerDefinitionDetail";
            this.Validating += new System.ComponentModel.CancelEventHandler(this.IsValid);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConsumerDefinitionDetail_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource largeCustomerDefinitionBindingSource;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox sfbaseTextBox;
        private System.Windows.Forms.TextBox sfmaxTextBox;
        private System.Windows.Forms.TextBox tmaxTextBox;
        private System.Windows.Forms.TextBox tminTextBox;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label tminLabel;
        private System.Windows.Forms.Label tmaxLabel;
    }
}
