using System;
using System.Windows.Forms;

namespace DalvaNex
{
    partial class ReportForm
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
            System.Windows.Forms.Label nomPresIdLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labelProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fieldOutside = new System.Windows.Forms.RadioButton();
            this.fieldInside = new System.Windows.Forms.RadioButton();
            this.fieldUseFence = new System.Windows.Forms.CheckBox();
            this.checkBoxExportDuplicateMains = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxNetkenmerken = new System.Windows.Forms.CheckBox();
            this.checkBoxRekencondities = new System.Windows.Forms.CheckBox();
            this.checkBoxAlleTabellen = new System.Windows.Forms.CheckBox();
            nomPresIdLabel = new System.Windows.Forms.Label();
            this.nomPresIdComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxHoogtes = new System.Windows.Forms.CheckBox();
            this.checkBoxDefinitieKleinverbruikers = new System.Windows.Forms.CheckBox();
            this.checkBoxMaterialen = new System.Windows.Forms.CheckBox();
            this.checkBoxGrootverbruikers = new System.Windows.Forms.CheckBox();
            this.checkBoxLeidingen = new System.Windows.Forms.CheckBox();
            this.checkBoxStations = new System.Windows.Forms.CheckBox();
            this.checkBoxProfielverbruikers = new System.Windows.Forms.CheckBox();
            this.checkBoxRegelaars = new System.Windows.Forms.CheckBox();
            this.checkBoxDefinitieGrootverbruikers = new System.Windows.Forms.CheckBox();
            this.checkBoxAfsluiters = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataSource = typeof(DalvaNex.SubGrid);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.FileName = "report.xls";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelProgress});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // labelProgress
            // 
            this.labelProgress.Name = "labelProgress";
            resources.ApplyResources(this.labelProgress, "labelProgress");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.fieldOutside);
            this.groupBox1.Controls.Add(this.fieldInside);
            this.groupBox1.Controls.Add(this.fieldUseFence);
            this.groupBox1.Controls.Add(this.checkBoxExportDuplicateMains);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.checkBoxNetkenmerken);
            this.groupBox1.Controls.Add(this.checkBoxRekencondities);
            this.groupBox1.Controls.Add(this.checkBoxAlleTabellen);
            this.groupBox1.Controls.Add(nomPresIdLabel);
            this.groupBox1.Controls.Add(this.nomPresIdComboBox);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // fieldOutside
            // 
            resources.ApplyResources(this.fieldOutside, "fieldOutside");
            this.fieldOutside.Name = "fieldOutside";
            this.fieldOutside.UseVisualStyleBackColor = true;
            // 
            // fieldInside
            // 
            resources.ApplyResources(this.fieldInside, "fieldInside");
            this.fieldInside.Checked = true;
            this.fieldInside.Name = "fieldInside";
            this.fieldInside.TabStop = true;
            this.fieldInside.UseVisualStyleBackColor = true;
            // 
            // fieldUseFence
            // 
            resources.ApplyResources(this.fieldUseFence, "fieldUseFence");
            this.fieldUseFence.Name = "fieldUseFence";
            this.fieldUseFence.UseVisualStyleBackColor = true;
            this.fieldUseFence.CheckedChanged += new System.EventHandler(this.fieldUseFence_CheckedChanged);
            // 
            // checkBoxExportDuplicateMains
            // 
            resources.ApplyResources(this.checkBoxExportDuplicateMains, "checkBoxExportDuplicateMains");
            this.checkBoxExportDuplicateMains.Name = "checkBoxExportDuplicateMains";
            this.checkBoxExportDuplicateMains.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridsBindingSource, "Municipality", true));
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkBoxNetkenmerken
            // 
            resources.ApplyResources(this.checkBoxNetkenmerken, "checkBoxNetkenmerken");
            this.checkBoxNetkenmerken.Name = "checkBoxNetkenmerken";
            this.checkBoxNetkenmerken.UseVisualStyleBackColor = true;
            // 
            // checkBoxRekencondities
            // 
            resources.ApplyResources(this.checkBoxRekencondities, "checkBoxRekencondities");
            this.checkBoxRekencondities.Name = "checkBoxRekencondities";
            this.checkBoxRekencondities.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlleTabellen
            // 
            resources.ApplyResources(this.checkBoxAlleTabellen, "checkBoxAlleTabellen");
            this.checkBoxAlleTabellen.Name = "checkBoxAlleTabellen";
            this.checkBoxAlleTabellen.UseVisualStyleBackColor = true;
            this.checkBoxAlleTabellen.CheckedChanged += new System.EventHandler(this.checkBoxAlleTabellen_CheckedChanged);
            // 
            // nomPresIdLabel
            // 
            resources.ApplyResources(nomPresIdLabel, "nomPresIdLabel");
            nomPresIdLabel.Name = "nomPresIdLabel";
            // 
            // nomPresIdComboBox
            // 
            resources.ApplyResources(this.nomPresIdComboBox, "nomPresIdComboBox");
            this.nomPresIdComboBox.DataSource = this.subGridsBindingSource;
            this.nomPresIdComboBox.DisplayMember = "NomPresId";
            this.nomPresIdComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nomPresIdComboBox.FormattingEnabled = true;
            this.nomPresIdComboBox.Name = "nomPresIdComboBox";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.checkBoxHoogtes);
            this.groupBox2.Controls.Add(this.checkBoxDefinitieKleinverbruikers);
            this.groupBox2.Controls.Add(this.checkBoxMaterialen);
            this.groupBox2.Controls.Add(this.checkBoxGrootverbruikers);
            this.groupBox2.Controls.Add(this.checkBoxLeidingen);
            this.groupBox2.Controls.Add(this.checkBoxStations);
            this.groupBox2.Controls.Add(this.checkBoxProfielverbruikers);
            this.groupBox2.Controls.Add(this.checkBoxRegelaars);
            this.groupBox2.Controls.Add(this.checkBoxDefinitieGrootverbruikers);
            this.groupBox2.Controls.Add(this.checkBoxAfsluiters);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxHoogtes
            // 
            resources.ApplyResources(this.checkBoxHoogtes, "checkBoxHoogtes");
            this.checkBoxHoogtes.Name = "checkBoxHoogtes";
            this.checkBoxHoogtes.UseVisualStyleBackColor = true;
            // 
            // checkBoxDefinitieKleinverbruikers
            // 
            resources.ApplyResources(this.checkBoxDefinitieKleinverbruikers, "checkBoxDefinitieKleinverbruikers");
            this.checkBoxDefinitieKleinverbruikers.Name = "checkBoxDefinitieKleinverbruikers";
            this.checkBoxDefinitieKleinverbruikers.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaterialen
            // 
            resources.ApplyResources(this.checkBoxMaterialen, "checkBoxMaterialen");
            this.checkBoxMaterialen.Name = "checkBoxMaterialen";
            this.checkBoxMaterialen.UseVisualStyleBackColor = true;
            // 
            // checkBoxGrootverbruikers
            // 
            resources.ApplyResources(this.checkBoxGrootverbruikers, "checkBoxGrootverbruikers");
            this.checkBoxGrootverbruikers.Name = "checkBoxGrootverbruikers";
            this.checkBoxGrootverbruikers.UseVisualStyleBackColor = true;
            // 
            // checkBoxLeidingen
            // 
            resources.ApplyResources(this.checkBoxLeidingen, "checkBoxLeidingen");
            this.checkBoxLeidingen.Name = "checkBoxLeidingen";
            this.checkBoxLeidingen.UseVisualStyleBackColor = true;
            // 
            // checkBoxStations
            // 
            resources.ApplyResources(this.checkBoxStations, "checkBoxStations");
            this.checkBoxStations.Name = "checkBoxStations";
            this.checkBoxStations.UseVisualStyleBackColor = true;
            // 
            // checkBoxProfielverbruikers
            // 
            resources.ApplyResources(this.checkBoxProfielverbruikers, "checkBoxProfielverbruikers");
            this.checkBoxProfielverbruikers.Name = "checkBoxProfielverbruikers";
            this.checkBoxProfielverbruikers.UseVisualStyleBackColor = true;
            // 
            // checkBoxRegelaars
            // 
            resources.ApplyResources(this.checkBoxRegelaars, "checkBoxRegelaars");
            this.checkBoxRegelaars.Name = "checkBoxRegelaars";
            this.checkBoxRegelaars.UseVisualStyleBackColor = true;
            // 
            // checkBoxDefinitieGrootverbruikers
            // 
            resources.ApplyResources(this.checkBoxDefinitieGrootverbruikers, "checkBoxDefinitieGrootverbruikers");
            this.checkBoxDefinitieGrootverbruikers.Name = "checkBoxDefinitieGrootverbruikers";
            this.checkBoxDefinitieGrootverbruikers.UseVisualStyleBackColor = true;
            // 
            // checkBoxAfsluiters
            // 
            resources.ApplyResources(this.checkBoxAfsluiters, "checkBoxAfsluiters");
            this.checkBoxAfsluiters.Name = "checkBoxAfsluiters";
            this.checkBoxAfsluiters.UseVisualStyleBackColor = true;
            // 
            // ReportForm
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ReportForm";
            this.TopMost = false;
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel labelProgress;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxNetkenmerken;
        private System.Windows.Forms.CheckBox checkBoxRekencondities;
        private System.Windows.Forms.CheckBox checkBoxAlleTabellen;
        private System.Windows.Forms.ComboBox nomPresIdComboBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxHoogtes;
        private System.Windows.Forms.CheckBox checkBoxDefinitieKleinverbruikers;
        private System.Windows.Forms.CheckBox checkBoxMaterialen;
        private System.Windows.Forms.CheckBox checkBoxGrootverbruikers;
        private System.Windows.Forms.CheckBox checkBoxLeidingen;
        private System.Windows.Forms.CheckBox checkBoxStations;
        private System.Windows.Forms.CheckBox checkBoxProfielverbruikers;
        private System.Windows.Forms.CheckBox checkBoxRegelaars;
        private System.Windows.Forms.CheckBox checkBoxDefinitieGrootverbruikers;
        private System.Windows.Forms.CheckBox checkBoxAfsluiters;
        private System.Windows.Forms.CheckBox checkBoxExportDuplicateMains;
        private System.Windows.Forms.RadioButton fieldOutside;
        private System.Windows.Forms.RadioButton fieldInside;
        private System.Windows.Forms.CheckBox fieldUseFence;
    }
}
