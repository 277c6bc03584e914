 namespace DalvaNex.DetailForms
 {
     partial class RegulatorDetail
     {
         /// <summary>
         /// Vereiste designervariabele.
         /// </summary>
         private System.ComponentModel.IContainer components = null;

         /// <summary>
         /// Alle gebruikte resources opschonen.
         /// </summary>
         /// <param name="disposing">True als beheerde resources moeten worden verwijderd; anders false.</param>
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
         /// Vereiste methode voor Designer-ondersteuning. 
         /// De inhoud van deze methode met de code-editor niet wijzigen.
         /// </summary>
         private void InitializeComponent()
         {
             this.components = new System.ComponentModel.Container();
             System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegulatorDetail));
             System.Windows.Forms.Label nameLabel;
             this.regulatorClassLabel = new System.Windows.Forms.Label();
             this.kgValueLabel = new System.Windows.Forms.Label();
             this.nominalCapacityLabel = new System.Windows.Forms.Label();
             this.nominalInletPressureLabel = new System.Windows.Forms.Label();
             this.nominalOutletPressureLabel = new System.Windows.Forms.Label();
             this.nominalValvePositionLabel = new System.Windows.Forms.Label();
             this.regulatorBindingSource = new System.Windows.Forms.BindingSource(this.components);
             this.KGTextBox = new System.Windows.Forms.TextBox();
             this.nameTextBox = new System.Windows.Forms.TextBox();
             this.nominalCapacityTextBox = new System.Windows.Forms.TextBox();
             this.nominalInletPressureTextBox = new System.Windows.Forms.TextBox();
             this.nominalOutletPressureTextBox = new System.Windows.Forms.TextBox();
             this.nominalValvePositionTextBox = new System.Windows.Forms.TextBox();
             this.regulatorClassTextBox = new System.Windows.Forms.TextBox();
             this.buttonCancel = new System.Windows.Forms.Button();
             this.buttonOk = new System.Windows.Forms.Button();
             this.dgvVpQr = new System.Windows.Forms.DataGridView();
             this.colVp = new System.Windows.Forms.DataGridViewTextBoxColumn();
             this.colQr = new System.Windows.Forms.DataGridViewTextBoxColumn();
             this.panel1 = new System.Windows.Forms.Panel();
             this.rbKG = new System.Windows.Forms.RadioButton();
             this.rbKGdef = new System.Windows.Forms.RadioButton();
             nameLabel = new System.Windows.Forms.Label();
             ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.dgvVpQr)).BeginInit();
             this.panel1.SuspendLayout();
             this.SuspendLayout();
             // 
             // nameLabel
             // 
             resources.ApplyResources(nameLabel, "nameLabel");
             nameLabel.Name = "nameLabel";
             // 
             // regulatorClassLabel
             // 
             resources.ApplyResources(this.regulatorClassLabel, "regulatorClassLabel");
             this.regulatorClassLabel.Name = "regulatorClassLabel";
             // 
             // kgValueLabel
             // 
             resources.ApplyResources(this.kgValueLabel, "kgValueLabel");
             this.kgValueLabel.Name = "kgValueLabel";
             // 
             // nominalCapacityLabel
             // 
             resources.ApplyResources(this.nominalCapacityLabel, "nominalCapacityLabel");
             this.nominalCapacityLabel.Name = "nominalCapacityLabel";
             // 
             // nominalInletPressureLabel
             // 
             resources.ApplyResources(this.nominalInletPressureLabel, "nominalInletPressureLabel");
             this.nominalInletPressureLabel.Name = "nominalInletPressureLabel";
             // 
             // nominalOutletPressureLabel
             // 
             resources.ApplyResources(this.nominalOutletPressureLabel, "nominalOutletPressureLabel");
             this.nominalOutletPressureLabel.Name = "nominalOutletPressureLabel";
             // 
             // nominalValvePositionLabel
             // 
             resources.ApplyResources(this.nominalValvePositionLabel, "nominalValvePositionLabel");
             this.nominalValvePositionLabel.Name = "nominalValvePositionLabel";
             // 
             // regulatorBindingSource
             // 
             this.regulatorBindingSource.DataSource = typeof(DalvaNex.Regulator);
             // 
             // KGTextBox
             // 
             resources.ApplyResources(this.KGTextBox, "KGTextBox");
             this.KGTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.regulatorBindingSource, "KG", true));
             this.KGTextBox.Name = "KGTextBox";
             // 
             // nameTextBox
             // 
             resources.ApplyResources(this.nameTextBox, "nameTextBox");
             this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.regulatorBindingSource, "name", true));
             this.nameTextBox.Name = "nameTextBox";
             // 
             // nominalCapacityTextBox
             // 
             resources.ApplyResources(this.nominalCapacityTextBox, "nominalCapacityTextBox");
             this.nominalCapacityTextBox.Name = "nominalCapacityTextBox";
             // 
             // nominalInletPressureTextBox
             // 
             resources.ApplyResources(this.nominalInletPressureTextBox, "nominalInletPressureTextBox");
             this.nominalInletPressureTextBox.Name = "nominalInletPressureTextBox";
             // 
             // nominalOutletPressureTextBox
             // 
             resources.ApplyResources(this.nominalOutletPressureTextBox, "nominalOutletPressureTextBox");
             this.nominalOutletPressureTextBox.Name = "nominalOutletPressureTextBox";
             // 
             // nominalValvePositionTextBox
             // 
             resources.ApplyResources(this.nominalValvePositionTextBox, "nominalValvePositionTextBox");
             this.nominalValvePositionTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.regulatorBindingSource, "VpACProc", true));
             this.nominalValvePositionTextBox.Name = "nominalValvePositionTextBox";
             // 
             // regulatorClassTextBox
             // 
             resources.ApplyResources(this.regulatorClassTextBox, "regulatorClassTextBox");
             this.regulatorClassTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.regulatorBindingSource, "ACProc", true));
             this.regulatorClassTextBox.Name = "regulatorClassTextBox";
             // 
             // buttonCancel
             // 
             resources.ApplyResources(this.buttonCancel, "buttonCancel");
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
             // 
             // dgvVpQr
             // 
             resources.ApplyResources(this.dgvVpQr, "dgvVpQr");
             this.dgvVpQr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
             this.dgvVpQr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
             this.colVp,
             this.colQr});
             this.dgvVpQr.Name = "dgvVpQr";
             // 
             // colVp
             // 
             this.colVp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
             resources.ApplyResources(this.colVp, "colVp");
             this.colVp.Name = "colVp";
             // 
             // colQr
             // 
             this.colQr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
             resources.ApplyResources(this.colQr, "colQr");
             this.colQr.Name = "colQr";
             // 
             // panel1
             // 
             resources.ApplyResources(this.panel1, "panel1");
             this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
             this.panel1.Controls.Add(this.nominalCapacityLabel);
             this.panel1.Controls.Add(this.nominalOutletPressureTextBox);
             this.panel1.Controls.Add(this.nominalOutletPressureLabel);
             this.panel1.Controls.Add(this.nominalInletPressureTextBox);
             this.panel1.Controls.Add(this.nominalInletPressureLabel);
             this.panel1.Controls.Add(this.nominalCapacityTextBox);
             this.panel1.Name = "panel1";
             // 
             // rbKG
             // 
             resources.ApplyResources(this.rbKG, "rbKG");
             this.rbKG.Checked = true;
             this.rbKG.Name = "rbKG";
             this.rbKG.TabStop = true;
             this.rbKG.UseVisualStyleBackColor = true;
             this.rbKG.CheckedChanged += new System.EventHandler(this.rbKG_CheckedChanged);
             // 
             // rbKGdef
             // 
             resources.ApplyResources(this.rbKGdef, "rbKGdef");
             this.rbKGdef.Name = "rbKGdef";
             this.rbKGdef.UseVisualStyleBackColor = true;
             this.rbKGdef.CheckedChanged += new System.EventHandler(this.rbKGdef_CheckedChanged);
             // 
             // RegulatorDetail
             // 
             this.AcceptButton = this.buttonOk;
             resources.ApplyResources(this, "$this");
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.CancelButton = this.buttonCancel;
             this.Controls.Add(this.rbKGdef);
             this.Controls.Add(this.rbKG);
             this.Controls.Add(this.panel1);
             this.Controls.Add(this.dgvVpQr);
             this.Controls.Add(this.buttonCancel);
             this.Controls.Add(this.buttonOk);
             this.Controls.Add(this.kgValueLabel);
             this.Controls.Add(this.KGTextBox);
             this.Controls.Add(nameLabel);
             this.Controls.Add(this.nameTextBox);
             this.Controls.Add(this.nominalValvePositionLabel);
             this.Controls.Add(this.nominalValvePositionTextBox);
             this.Controls.Add(this.regulatorClassLabel);
             this.Controls.Add(this.regulatorClassTextBox);
             this.Name = "RegulatorDetail";
             this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegulatorDetail_FormClosing);
             ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.dgvVpQr)).EndInit();
             this.panel1.ResumeLayout(false);
             this.panel1.PerformLayout();
             this.ResumeLayout(false);
             this.PerformLayout();

         }

         #endregion

         private System.Windows.Forms.BindingSource regulatorBindingSource;
         private System.Windows.Forms.TextBox KGTextBox;
         private System.Windows.Forms.TextBox nameTextBox;
         private System.Windows.Forms.TextBox nominalCapacityTextBox;
         private System.Windows.Forms.TextBox nominalInletPressureTextBox;
         private System.Windows.Forms.TextBox nominalOutletPressureTextBox;
         private System.Windows.Forms.TextBox nominalValvePositionTextBox;
         private System.Windows.Forms.TextBox regulatorClassTextBox;
         private System.Windows.Forms.Button buttonCancel;
         private System.Windows.Forms.Button buttonOk;
         private System.Windows.Forms.Label kgValueLabel;
         private System.Windows.Forms.Label nominalCapacityLabel;
         private System.Windows.Forms.Label nominalInletPressureLabel;
         private System.Windows.Forms.Label nominalOutletPressureLabel;
         private System.Windows.Forms.Label nominalValvePositionLabel;
         private System.Windows.Forms.DataGridView dgvVpQr;
         private System.Windows.Forms.DataGridViewTextBoxColumn colVp;
         private System.Windows.Forms.DataGridViewTextBoxColumn colQr;
         private System.Windows.Forms.Panel panel1;
         private System.Windows.Forms.RadioButton rbKG;
         private System.Windows.Forms.RadioButton rbKGdef;
         private System.Windows.Forms.Label regulatorClassLabel;
     }
 }
