namespace DalvaNex.GridViewForms
{
    partial class SmallCustomerDefinitionGridView
    {
        /// <summary>
        /// Variabele die is vereist voor het beheer van onderdelen.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource smallCustomerDefinitionBindingSource;
        private System.Windows.Forms.BindingNavigator smallCustomerDefinitionBindingNavigator;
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
        private System.Windows.Forms.DataGridView smallCustomerDefinitionDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnQmax;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnQbase;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnQmax_E;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnQbase_E;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTmin;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTmax;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonIncreaseDecimal;
        private System.Windows.Forms.ToolStripButton buttonDecreaseDecimal;
    
        /// <summary>
        /// Gebruikte resources opschonen.
        /// </summary>
        /// <param name="disposing">True als beheerde resources verwijderd moeten worden; anders false.</param>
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
        /// Vereiste methode voor ontwerpondersteuning.
        /// De inhoud van deze methode mag niet gewijzigd worden met de code-editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmallCustomerDefinitionGridView));
            System.Windows.Forms.Label LabelProductionLoc;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.smallCustomerDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.smallCustomerDefinitionBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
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
            this.smallCustomerDefinitionDataGridView = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnQmax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnQbase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnQmax_E = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnQbase_E = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTmin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTmax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            LabelProductionLoc = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingNavigator)).BeginInit();
            this.smallCustomerDefinitionBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelProductionLoc
            // 
            resources.ApplyResources(LabelProductionLoc, "netNameLabel");
            LabelProductionLoc.Name = "netNameLabel";
            // 
            // smallCustomerDefinitionBindingSource
            // 
            this.smallCustomerDefinitionBindingSource.DataSource = typeof(DalvaNex.SmallCustomerDefinition);
            // 
            // smallCustomerDefinitionBindingNavigator
            // 
            this.smallCustomerDefinitionBindingNavigator.AddNewItem = null;
            this.smallCustomerDefinitionBindingNavigator.BindingSource = this.smallCustomerDefinitionBindingSource;
            this.smallCustomerDefinitionBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.smallCustomerDefinitionBindingNavigator.DeleteItem = null;
            this.smallCustomerDefinitionBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            resources.ApplyResources(this.smallCustomerDefinitionBindingNavigator, "smallCustomerDefinitionBindingNavigator");
            this.smallCustomerDefinitionBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.smallCustomerDefinitionBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.smallCustomerDefinitionBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.smallCustomerDefinitionBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.smallCustomerDefinitionBindingNavigator.Name = "smallCustomerDefinitionBindingNavigator";
            this.smallCustomerDefinitionBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem, "bindingNavigatorMoveFirstItem");
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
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
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveLastItem, "bindingNavigatorMoveLastItem");
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            resources.ApplyResources(this.bindingNavigatorSeparator2, "bindingNavigatorSeparator2");
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.Click += new System.EventHandler(this.bindingNavigatorAddNewItem_Click);
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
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
            this.buttonIncreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonIncreaseDecimal, "buttonIncreaseDecimal");
            this.buttonIncreaseDecimal.Name = "buttonIncreaseDecimal";
            this.buttonIncreaseDecimal.Click += new System.EventHandler(this.buttonIncreaseDecimal_Click);
            // 
            // buttonDecreaseDecimal
            // 
            this.buttonDecreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonDecreaseDecimal, "buttonDecreaseDecimal");
            this.buttonDecreaseDecimal.Name = "buttonDecreaseDecimal";
            this.buttonDecreaseDecimal.Click += new System.EventHandler(this.buttonDecreaseDecimal_Click);
            // 
            // smallCustomerDefinitionDataGridView
            // 
            this.smallCustomerDefinitionDataGridView.AllowUserToAddRows = false;
            this.smallCustomerDefinitionDataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.smallCustomerDefinitionDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.smallCustomerDefinitionDataGridView.AutoGenerateColumns = false;
            this.smallCustomerDefinitionDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.smallCustomerDefinitionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnQmax,
            this.columnQbase,
            this.columnQmax_E,
            this.columnQbase_E,
            this.columnTmin,
            this.columnTmax});
            this.smallCustomerDefinitionDataGridView.DataSource = this.smallCustomerDefinitionBindingSource;
            resources.ApplyResources(this.smallCustomerDefinitionDataGridView, "smallCustomerDefinitionDataGridView");
            this.smallCustomerDefinitionDataGridView.Name = "smallCustomerDefinitionDataGridView";
            this.smallCustomerDefinitionDataGridView.ReadOnly = true;
            this.smallCustomerDefinitionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.smallCustomerDefinitionDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.smallCustomerDefinitionDataGridView_ColumnHeaderMouseClick);
            this.smallCustomerDefinitionDataGridView.DoubleClick += new System.EventHandler(this.smallCustomerDefinitionDataGridView_DoubleClick);
            // 
            // columnName
            // 
            this.columnName.DataPropertyName = "name";
            resources.ApplyResources(this.columnName, "columnName");
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            // 
            // columnQmax
            // 
            this.columnQmax.DataPropertyName = "qmax";
            resources.ApplyResources(this.columnQmax, "columnQmax");
            this.columnQmax.Name = "columnQmax";
            this.columnQmax.ReadOnly = true;
            // 
            // columnQbase
            // 
            this.columnQbase.DataPropertyName = "qbase";
            resources.ApplyResources(this.columnQbase, "columnQbase");
            this.columnQbase.Name = "columnQbase";
            this.columnQbase.ReadOnly = true;
            // 
            // columnQmax_E
            // 
            this.columnQmax_E.DataPropertyName = "Qmax_E";
            resources.ApplyResources(this.columnQmax_E, "columnQmax_E");
            this.columnQmax_E.Name = "columnQmax_E";
            this.columnQmax_E.ReadOnly = true;
            // 
            // columnQbase_E
            // 
            this.columnQbase_E.DataPropertyName = "Qbase_E";
            resources.ApplyResources(this.columnQbase_E, "columnQbase_E");
            this.columnQbase_E.Name = "columnQbase_E";
            this.columnQbase_E.ReadOnly = true;
            // 
            // columnTmin
            // 
            this.columnTmin.DataPropertyName = "tmin";
            resources.ApplyResources(this.columnTmin, "columnTmin");
            this.columnTmin.Name = "columnTmin";
            this.columnTmin.ReadOnly = true;
            // 
            // columnTmax
            // 
            this.columnTmax.DataPropertyName = "tmax";
            resources.ApplyResources(this.columnTmax, "columnTmax");
            this.columnTmax.Name = "columnTmax";
            this.columnTmax.ReadOnly = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.smallCustomerDefinitionDataGridView);
            this.panel1.Controls.Add(this.smallCustomerDefinitionBindingNavigator);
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
            // SmallCustomerDefinitionGridView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(LabelProductionLoc);
            this.Controls.Add(this.panel1);
            this.Name = "SmallCustomerDefinitionGridView";
            this.TopMost = false;
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionBindingNavigator)).EndInit();
            this.smallCustomerDefinitionBindingNavigator.ResumeLayout(false);
            this.smallCustomerDefinitionBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomerDefinitionDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
