namespace DalvaNex.GridViewForms
{
    partial class RegulatorGridView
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label netNameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegulatorGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.regulatorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.regulatorBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonIncreaseDecimal = new System.Windows.Forms.ToolStripButton();
            this.buttonDecreaseDecimal = new System.Windows.Forms.ToolStripButton();
            this.regulatorDataGridView = new System.Windows.Forms.DataGridView();
            this.columnBrandName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnVpAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnKG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNominalCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInletPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnOutletPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            netNameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingNavigator)).BeginInit();
            this.regulatorBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // netNameLabel
            // 
            resources.ApplyResources(netNameLabel, "netNameLabel");
            netNameLabel.Name = "netNameLabel";
            // 
            // regulatorBindingSource
            // 
            this.regulatorBindingSource.DataSource = typeof(Regulator);
            // 
            // regulatorBindingNavigator
            // 
            resources.ApplyResources(this.regulatorBindingNavigator, "regulatorBindingNavigator");
            this.regulatorBindingNavigator.AddNewItem = null;
            this.regulatorBindingNavigator.BindingSource = this.regulatorBindingSource;
            this.regulatorBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.regulatorBindingNavigator.DeleteItem = null;
            this.regulatorBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem,
            this.toolStripSeparator1,
            this.buttonIncreaseDecimal,
            this.buttonDecreaseDecimal});
            this.regulatorBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.regulatorBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.regulatorBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.regulatorBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.regulatorBindingNavigator.Name = "regulatorBindingNavigator";
            this.regulatorBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorCountItem
            // 
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem, "bindingNavigatorMoveFirstItem");
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            resources.ApplyResources(this.bindingNavigatorSeparator, "bindingNavigatorSeparator");
            // 
            // bindingNavigatorPositionItem
            // 
            resources.ApplyResources(this.bindingNavigatorPositionItem, "bindingNavigatorPositionItem");
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            resources.ApplyResources(this.bindingNavigatorSeparator1, "bindingNavigatorSeparator1");
            // 
            // bindingNavigatorMoveNextItem
            // 
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            // 
            // bindingNavigatorMoveLastItem
            // 
            resources.ApplyResources(this.bindingNavigatorMoveLastItem, "bindingNavigatorMoveLastItem");
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            resources.ApplyResources(this.bindingNavigatorSeparator2, "bindingNavigatorSeparator2");
            // 
            // bindingNavigatorAddNewItem
            // 
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.Click += new System.EventHandler(this.bindingNavigatorAddNewItem_Click);
            // 
            // bindingNavigatorDeleteItem
            // 
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.Click += new System.EventHandler(this.bindingNavigatorDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonIncreaseDecimal
            // 
            resources.ApplyResources(this.buttonIncreaseDecimal, "buttonIncreaseDecimal");
            this.buttonIncreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonIncreaseDecimal.Name = "buttonIncreaseDecimal";
            this.buttonIncreaseDecimal.Click += new System.EventHandler(this.buttonIncreaseDecimal_Click);
            // 
            // buttonDecreaseDecimal
            // 
            resources.ApplyResources(this.buttonDecreaseDecimal, "buttonDecreaseDecimal");
            this.buttonDecreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDecreaseDecimal.Name = "buttonDecreaseDecimal";
            this.buttonDecreaseDecimal.Click += new System.EventHandler(this.buttonDecreaseDecimal_Click);
            // 
            // regulatorDataGridView
            // 
            resources.ApplyResources(this.regulatorDataGridView, "regulatorDataGridView");
            this.regulatorDataGridView.AllowUserToAddRows = false;
            this.regulatorDataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.regulatorDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.regulatorDataGridView.AutoGenerateColumns = false;
            this.regulatorDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.regulatorDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnBrandName,
            this.columnAC,
            this.columnVpAC,
            this.columnKG,
            this.columnNominalCapacity,
            this.columnInletPressure,
            this.columnOutletPressure});
            this.regulatorDataGridView.DataSource = this.regulatorBindingSource;
            this.regulatorDataGridView.Name = "regulatorDataGridView";
            this.regulatorDataGridView.ReadOnly = true;
            this.regulatorDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.regulatorDataGridView.DoubleClick += new System.EventHandler(this.regulatorDataGridView_DoubleClick);
            // 
            // columnBrandName
            // 
            this.columnBrandName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnBrandName.DataPropertyName = "name";
            resources.ApplyResources(this.columnBrandName, "columnBrandName");
            this.columnBrandName.Name = "columnBrandName";
            this.columnBrandName.ReadOnly = true;
            // 
            // columnAC
            // 
            this.columnAC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnAC.DataPropertyName = "ACProc";
            resources.ApplyResources(this.columnAC, "columnAC");
            this.columnAC.Name = "columnAC";
            this.columnAC.ReadOnly = true;
            // 
            // columnVpAC
            // 
            this.columnVpAC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnVpAC.DataPropertyName = "VpACProc";
            resources.ApplyResources(this.columnVpAC, "columnVpAC");
            this.columnVpAC.Name = "columnVpAC";
            this.columnVpAC.ReadOnly = true;
            // 
            // columnKG
            // 
            this.columnKG.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnKG.DataPropertyName = "KG";
            resources.ApplyResources(this.columnKG, "columnKG");
            this.columnKG.Name = "columnKG";
            this.columnKG.ReadOnly = true;
            // 
            // columnNominalCapacity
            // 
            this.columnNominalCapacity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnNominalCapacity.DataPropertyName = "nominalCapacity";
            resources.ApplyResources(this.columnNominalCapacity, "columnNominalCapacity");
            this.columnNominalCapacity.Name = "columnNominalCapacity";
            this.columnNominalCapacity.ReadOnly = true;
            // 
            // columnInletPressure
            // 
            this.columnInletPressure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnInletPressure.DataPropertyName = "nominalInletPressure";
            resources.ApplyResources(this.columnInletPressure, "columnInletPressure");
            this.columnInletPressure.Name = "columnInletPressure";
            this.columnInletPressure.ReadOnly = true;
            // 
            // columnOutletPressure
            // 
            this.columnOutletPressure.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnOutletPressure.DataPropertyName = "nominalOutletPressure";
            resources.ApplyResources(this.columnOutletPressure, "columnOutletPressure");
            this.columnOutletPressure.Name = "columnOutletPressure";
            this.columnOutletPressure.ReadOnly = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.regulatorDataGridView);
            this.panel1.Controls.Add(this.regulatorBindingNavigator);
            this.panel1.Name = "panel1";
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DataSource = this.subGridsBindingSource;
            this.comboBox1.DisplayMember = "NomPresId";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataSource = typeof(SubGrid);
            this.subGridsBindingSource.CurrentChanged += new System.EventHandler(this.subGridsBindingSource_CurrentChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridsBindingSource, "Municipality", true));
            this.label1.Name = "label1";
            // 
            // RegulatorGridView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(netNameLabel);
            this.Controls.Add(this.panel1);
            this.Name = "RegulatorGridView";
            this.TopMost = false;
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingNavigator)).EndInit();
            this.regulatorBindingNavigator.ResumeLayout(false);
            this.regulatorBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource regulatorBindingSource;
        private System.Windows.Forms.BindingNavigator regulatorBindingNavigator;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.DataGridView regulatorDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBrandName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAC;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVpAC;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnKG;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNominalCapacity;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInletPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOutletPressure;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonIncreaseDecimal;
        private System.Windows.Forms.ToolStripButton buttonDecreaseDecimal;

    }
}
