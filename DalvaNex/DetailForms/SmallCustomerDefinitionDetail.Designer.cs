 namespace DalvaNex.DetailForms
 {
     partial class SmallCustomerDefinitionDetail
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
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmallCustomerDefinitionDetail));
             System.Windows.Forms.Label nameLabel;
             this.qbaseLabel = new System.Windows.Forms.Label();
             this.qmaxLabel = new System.Windows.Forms.Label();
             this.tmaxLabel = new System.Windows.Forms.Label();
             this.tminLabel = new System.Windows.Forms.Label();
             this.smallCustomerDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
             this.nameTextBox = new System.Windows.Forms.TextBox();
             this.qbaseTextBox = new System.Windows.Forms.TextBox();
             this.qmaxTextBox = new System.Windows.Forms.TextBox();
             this.tmaxTextBox = new System.Windows.Forms.TextBox();
             this.tminTextBox = new System.Windows.Forms.TextBox();
             this.buttonCancel = new System.Windows.Forms.Button();
             this.buttonOk = new System.Windows.Forms.Button();
             nameLabel = new System.Windows.Forms.Label();
             ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingSource)).BeginInit();
             this.SuspendLayout();
             // 
             // nameLabel
             // 
             resources.ApplyResources(nameLabel, "nameLabel");
             nameLabel.Name = "nameLabel";
             // 
             // qbaseLabel
             // 
             resources.ApplyResources(this.qbaseLabel, "qbaseLabel");
             this.qbaseLabel.Name = "qbaseLabel";
             // 
             // qmaxLabel
             // 
             resources.ApplyResources(this.qmaxLabel, "qmaxLabel");
             this.qmaxLabel.Name = "qmaxLabel";
             // 
             // tmaxLabel
             // 
             resources.ApplyResources(this.tmaxLabel, "tmaxLabel");
             this.tmaxLabel.Name = "tmaxLabel";
             // 
             // tminLabel
             // 
             resources.ApplyResources(this.tminLabel, "tminLabel");
             this.tminLabel.Name = "tminLabel";
             // 
             // smallCustomerDefinitionBindingSource
             // 
             this.smallCustomerDefinitionBindingSource.DataSource = typeof(DalvaNex.SmallCustomerDefinition);
             // 
             // nameTextBox
             // 
             resources.ApplyResources(this.nameTextBox, "nameTextBox");
             this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.smallCustomerDefinitionBindingSource, "name", true));
             this.nameTextBox.Name = "nameTextBox";
             // 
             // qbaseTextBox
             // 
             resources.ApplyResources(this.qbaseTextBox, "qbaseTextBox");
             this.qbaseTextBox.Name = "qbaseTextBox";
             // 
             // qmaxTextBox
             // 
             resources.ApplyResources(this.qmaxTextBox, "qmaxTextBox");
             this.qmaxTextBox.Name = "qmaxTextBox";
             // 
             // tmaxTextBox
             // 
             resources.ApplyResources(this.tmaxTextBox, "tmaxTextBox");
             this.tmaxTextBox.Name = "tmaxTextBox";
             // 
             // tminTextBox
             // 
             resources.ApplyResources(this.tminTextBox, "tminTextBox");
             this.tminTextBox.Name = "tminTextBox";
             // 
             // buttonCancel
             // 
             resources.ApplyResources(this.buttonCancel, "buttonCancel");
             this.buttonCancel.CausesValidation = false;
             this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
             this.buttonCancel.Name = "buttonCancel";
             this.buttonCancel.UseVisualStyleBackColor = true;
             // 
             // buttonOk
             // 
             resources.ApplyResources(this.buttonOk, "buttonOk");
             this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
             this.buttonOk.Name = "buttonOk";
             this.buttonOk.UseVisualStyleBackColor = true;
             this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
             // 
             // SmallCustomerDefinitionDetail
             // 
             this.AcceptButton = this.buttonOk;
             resources.ApplyResources(this, "$this");
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
             this.CancelButton = this.buttonCancel;
             this.Controls.Add(this.buttonCancel);
             this.Controls.Add(this.buttonOk);
             this.Controls.Add(nameLabel);
             this.Controls.Add(this.nameTextBox);
             this.Controls.Add(this.qbaseLabel);
             this.Controls.Add(this.qbaseTextBox);
             this.Controls.Add(this.qmaxLabel);
             this.Controls.Add(this.qmaxTextBox);
             this.Controls.Add(this.tmaxLabel);
             this.Controls.Add(this.tmaxTextBox);
             this.Controls.Add(this.tminLabel);
             this.Controls.Add(this.tminTextBox);
             this.Name = "SmallCustomerDefinitionDetail";
             ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingSource)).EndInit();
             this.ResumeLayout(false);
             this.PerformLayout();

         }

         #endregion
         private System.Windows.Forms.BindingSource smallCustomerDefinitionBindingSource;
         private System.Windows.Forms.TextBox nameTextBox;
         private System.Windows.Forms.TextBox qbaseTextBox;
         private System.Windows.Forms.TextBox qmaxTextBox;
         private System.Windows.Forms.TextBox tmaxTextBox;
         private System.Windows.Forms.TextBox tminTextBox;
         private System.Windows.Forms.Button buttonCancel;
         private System.Windows.Forms.Button buttonOk;
         private System.Windows.Forms.Label qbaseLabel;
         private System.Windows.Forms.Label qmaxLabel;
         private System.Windows.Forms.Label tmaxLabel;
         private System.Windows.Forms.Label tminLabel;
     }
 }
