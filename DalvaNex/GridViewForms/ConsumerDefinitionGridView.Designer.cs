namespace DalvaNex.GridViewForms
{
    partial class ConsumerDefinitionGridView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource largeCustomerDefinitionBindingSource;
        private System.Windows.Forms.BindingNavigator largeCustomerDefinitionBindingNavigator;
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
        private System.Windows.Forms.DataGridView largeCustomerDefinitionDataGridView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.Label label1;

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
            System.Windows.Forms.Label netNameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsumerDefinitionGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.largeCustomerDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.largeCustomerDefinitionBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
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
            this.largeCustomerDefinitionDataGridView = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSfmax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSfbase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTmin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTmax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            netNameLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingNavigator)).BeginInit();
            this.largeCustomerDefinitionBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // largeCustomerDefinitionBindingSource
            // 
            this.largeCustomerDefinitionBindingSource.DataSource = typeof(DalvaNex.LargeCustomerDefinition);
            // 
            // largeCustomerDefinitionBindingNavigator
            // 
            this.largeCustomerDefinitionBindingNavigator.AddNewItem = null;
            this.largeCustomerDefinitionBindingNavigator.BindingSource = this.largeCustomerDefinitionBindingSource;
            this.largeCustomerDefinitionBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.largeCustomerDefinitionBindingNavigator.DeleteItem = null;
            this.largeCustomerDefinitionBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.largeCustomerDefinitionBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.largeCustomerDefinitionBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.largeCustomerDefinitionBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.largeCustomerDefinitionBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.largeCustomerDefinitionBindingNavigator.Name = "largeCustomerDefinitionBindingNavigator";
            this.largeCustomerDefinitionBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            resources.ApplyResources(this.largeCustomerDefinitionBindingNavigator, "largeCustomerDefinitionBindingNavigator");
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem, "bindingNavigatorMoveFirstItem");
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            resources.ApplyResources(this.bindingNavigatorSeparator, "bindingNavigatorSeparator");
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            resources.ApplyResources(this.bindingNavigatorPositionItem, "bindingNavigatorPositionItem");
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            resources.ApplyResources(this.bindingNavigatorSeparator1, "bindingNavigatorSeparator1");
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            resources.ApplyResources(this.bindingNavigatorMoveLastItem, "bindingNavigatorMoveLastItem");
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            resources.ApplyResources(this.bindingNavigatorSeparator2, "bindingNavigatorSeparator2");
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.Click += new System.EventHandler(this.bindingNavigatorAddNewItem_Click);
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
            this.bindingNavigatorDeleteItem.Click += new System.EventHandler(this.bindingNavigatorDeleteItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // buttonIncreaseDecimal
            // 
            this.buttonIncreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonIncreaseDecimal.Name = "buttonIncreaseDecimal";
            resources.ApplyResources(this.buttonIncreaseDecimal, "buttonIncreaseDecimal");
            this.buttonIncreaseDecimal.Click += new System.EventHandler(this.buttonIncreaseDecimal_Click);
            // 
            // buttonDecreaseDecimal
            // 
            this.buttonDecreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonDecreaseDecimal.Name = "buttonDecreaseDecimal";
            resources.ApplyResources(this.buttonDecreaseDecimal, "buttonDecreaseDecimal");
            this.buttonDecreaseDecimal.Click += new System.EventHandler(this.buttonDecreaseDecimal_Click);
            // 
            // largeCustomerDefinitionDataGridView
            // 
            this.largeCustomerDefinitionDataGridView.AllowUserToAddRows = false;
            this.largeCustomerDefinitionDataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.largeCustomerDefinitionDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.largeCustomerDefinitionDataGridView.AutoGenerateColumns = false;
            this.largeCustomerDefinitionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.largeCustomerDefinitionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnSfmax,
            this.ColumnSfbase,
            this.ColumnTmin,
            this.ColumnTmax});
            this.largeCustomerDefinitionDataGridView.DataSource = this.largeCustomerDefinitionBindingSource;
            resources.ApplyResources(this.largeCustomerDefinitionDataGridView, "largeCustomerDefinitionDataGridView");
            this.largeCustomerDefinitionDataGridView.Name = "largeCustomerDefinitionDataGridView";
            this.largeCustomerDefinitionDataGridView.ReadOnly = true;
            this.largeCustomerDefinitionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.largeCustomerDefinitionDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.largeCustomerDefinitionDataGridView_ColumnHeaderMouseClick);
            this.largeCustomerDefinitionDataGridView.DoubleClick += new System.EventHandler(this.largeCustomerDefinitionDataGridView_DoubleClick);
            // 
            // ColumnName
            // 
            this.ColumnName.DataPropertyName = "name";
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnSfmax
            // 
            this.ColumnSfmax.DataPropertyName = "sfmax";
            resources.ApplyResources(this.ColumnSfmax, "ColumnSfmax");
            this.ColumnSfmax.Name = "ColumnSfmax";
            this.ColumnSfmax.ReadOnly = true;
            // 
            // ColumnSfbase
            // 
            this.ColumnSfbase.DataPropertyName = "sfbase";
            resources.ApplyResources(this.ColumnSfbase, "ColumnSfbase");
            this.ColumnSfbase.Name = "ColumnSfbase";
            this.ColumnSfbase.ReadOnly = true;
            // 
            // ColumnTmin
            // 
            this.ColumnTmin.DataPropertyName = "tmin";
            resources.ApplyResources(this.ColumnTmin, "ColumnTmin");
            this.ColumnTmin.Name = "ColumnTmin";
            this.ColumnTmin.ReadOnly = true;
            // 
            // ColumnTmax
            // 
            this.ColumnTmax.DataPropertyName = "tmax";
            resources.ApplyResources(this.ColumnTmax, "ColumnTmax");
            this.ColumnTmax.Name = "ColumnTmax";
            this.ColumnTmax.ReadOnly = true;
            // 
            // netNameLabel
            // 
            resources.ApplyResources(netNameLabel, "netNameLabel");
            netNameLabel.Name = "netNameLabel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.largeCustomerDefinitionDataGridView);
            this.panel1.Controls.Add(this.largeCustomerDefinitionBindingNavigator);
            this.panel1.Name = "panel1";
            // 
            // comboBox1
            // 
            this.comboBox1.DataSource = this.subGridsBindingSource;
            this.comboBox1.DisplayMember = "NomPresId";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataSource = typeof(DalvaNex.SubGrid);
            this.subGridsBindingSource.CurrentChanged += new System.EventHandler(this.subGridsBindingSource_CurrentChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridsBindingSource, "Municipality", true));
            this.label1.Name = "label1";
            // 
            // ConsumerDefinitionGridView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(netNameLabel);
            this.Controls.Add(this.panel1);
            this.Name = "ConsumerDefinitionGridView";
            this.TopMost = false;
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionBindingNavigator)).EndInit();
            this.largeCustomerDefinitionBindingNavigator.ResumeLayout(false);
            this.largeCustomerDefinitionBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
                
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonIncreaseDecimal;
        private System.Windows.Forms.ToolStripButton buttonDecreaseDecimal;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSfmax;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSfbase;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTmin;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTmax;
    }
}
