/*
 * Shows sub-grids in a read-only, data-bound DataGridView, with a navigator toolbar for paging,
 * adding and deleting entries and for changing the number of displayed decimals. The subGrids
 * setter binds the list and selects the parent's active sub-grid. The edit handlers change that
 * list or the shared grid from ViewInterface.MyGrid, then call ResetBindings so the rows are
 * re-read. Sorting reorders the bound list in place, and its direction is kept in two fields
 * between header clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaNex.DetailForms;

namespace DalvaNex.GridViewForms
{
    public class SubGridGridView : SubForm
    {
        /// <summary>
        /// Both pressure columns share one cell style. Its format and the unit text in the headers
        /// come from ViewOptions.PressureUnits at the moment of the call. Only the constructor
        /// calls this, so an open form keeps the units it was built with.
        /// </summary>
        private void SetDisplayStyles()
        {
            ViewOptions viewOptions = ViewOptions.Instance;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Format = Pressure.Format(viewOptions.PressureUnits);
            NominalPressure.DefaultCellStyle = cellStyle;
            minimalPressure.DefaultCellStyle = cellStyle;
            NominalPressure.HeaderText = 
                String.Format(Properties.Messages.SubGridGridView1, 
                Pressure.UnitString(viewOptions.PressureUnits));
            minimalPressure.HeaderText =
                String.Format(Properties.Messages.SubGridGridView2,
                Pressure.UnitString(viewOptions.PressureUnits));
        }

        /// <summary>
        /// Starts as SortOrder.None, the enum's default, so the first header click sorts ascending.
        /// </summary>
        private SortOrder sortorder;

        /// <summary>
        /// -1 means no column has been sorted yet; no real column index matches it.
        /// </summary>
        private int sortedcolumnidx = -1;
        public SubGridGridView()
        {
            // Must run before SetDisplayStyles, which writes into the columns created here.
            InitializeComponent();
            SetDisplayStyles();
        }

        private List<SubGrid> _subGrids;
        /// <summary>
        /// Write-only. It selects the entry equal to ActiveSubGrid of the first element's Parent,
        /// so all entries are expected to share that parent. An empty list skips the lookup,
        /// because it has no first element to read.
        /// </summary>
        public List<SubGrid> subGrids
        {
            set
            {
                this._subGrids = value;
                subGridsBindingSource.DataSource = this._subGrids;
                if (this._subGrids.Count > 0)
                {
                    subGridsBindingSource.Position = this._subGrids.IndexOf(this._subGrids[0].Parent.ActiveSubGrid);
                }
            }
        }

        private void subGridsDataGridView_DoubleClick(object sender, EventArgs e)
        {
            // With no current row there is nothing to edit, so the dialog is not opened.
            if (subGridsBindingSource.Current == null)
            {
                return;
            }
            var grid = ViewInterface.MyGrid;
            using (SubGridDetail subgridDetail = new SubGridDetail(grid.Gases, grid.SubGrids)
            {
                Owner = this,
                SubGridItem = (SubGrid)subGridsBindingSource.Current

            })
            {
                // The dialog edits the bound item directly, and the grid is refreshed only when
                // the user confirms with OK.
                if (subgridDetail.ShowDialog() == DialogResult.OK)
                {
                    // Refresh bindings
                    subGridsBindingSource.ResetBindings(false);
                }
            }
        }

        private void buttonDecreaseDecimal_Click(object sender, EventArgs e)
        {
            ViewOptions viewOptions = ViewOptions.Instance;
            // Decimals is a shared setting, and this handler does not check its range.
            // ResetBindings makes the grid re-read its values so the new precision shows.
            --viewOptions.Decimals;
            subGridsBindingSource.ResetBindings(false);
        }

        private void buttonIncreaseDecimal_Click(object sender, EventArgs e)
        {
            ViewOptions viewOptions = ViewOptions.Instance;
            ++viewOptions.Decimals;
            subGridsBindingSource.ResetBindings(false);
        }
        /// <summary>
        /// The default gas is added to grid.Gases before the dialog opens, and the object returned
        /// by Add is the one assigned. The gas therefore stays in the collection whether the dialog
        /// ends with OK or not.
        /// </summary>
        private void bindingNavigatorAddNewItem_Click(Object sender, EventArgs e)
        {
            var newItem = new SubGrid();
            var grid = ViewInterface.MyGrid;
            var defaultGas = Gas.FromDefaultGas();
            defaultGas = grid.Gases.Add(defaultGas);
            newItem.selectedGas = defaultGas;
            using (SubGridDetail subgridDetail = new SubGridDetail(grid.Gases, grid.SubGrids)
            {
                Owner = this,
                SubGridItem = newItem
            })
            {
                if (subgridDetail.ShowDialog() == DialogResult.OK)
                {
                    // The new item goes into the grid model, not into the binding source.
                    // ResetBindings then re-reads the bound list.
                    ViewInterface.MyGrid.Add(newItem);
                    subGridsBindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Each selected row first records an undo entry for its item, then removes the item from
        /// the binding source and its list, then resets the grid bounds. The finally block restores
        /// the cursor even if a step throws.
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                foreach (DataGridViewRow row in subGridsDataGridView.SelectedRows)
                {
                    SubGrid selectedSubGrid = (SubGrid)row.DataBoundItem;
                    UndoRedo.Instance.InsertInUndoRedoForDelete(selectedSubGrid);
                    subGridsBindingSource.Remove(selectedSubGrid);
                    ViewInterface.MyGrid.ResetBounds();
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void subGridsDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn colname = this.subGridsDataGridView.Columns[e.ColumnIndex];
            // Clicking the same column while it is ascending switches it to descending. Any other
            // click sorts ascending. For example, Municipality, Municipality, Municipality gives
            // ascending, descending, ascending, and then a click on gasName gives ascending again.
            if (e.ColumnIndex == sortedcolumnidx && this.sortorder == SortOrder.Ascending)
            {
                this.sortorder = SortOrder.Descending;
            }
            else
            {
                this.sortorder = SortOrder.Ascending;
            }
            sortedcolumnidx = e.ColumnIndex;

            // Matches on the lower-cased DataPropertyName. The IsVisible column has no case here,
            // so clicking it changes the sort state and refreshes the grid but leaves the order as
            // it was.
            switch (colname.DataPropertyName.ToLower())
            {
                case "municipality":
                    // Multiplying the comparison by 1 or -1 reverses the order for descending
                    // without needing a second comparer.
                    this._subGrids.Sort((s1, s2) => (this.sortorder == SortOrder.Ascending ? 1 : -1) * s1.Municipality.CompareTo(s2.Municipality));
                    break;
                case "nompresid":
                    this._subGrids.Sort((s1, s2) => (this.sortorder == SortOrder.Ascending ? 1 : -1) * s1.NomPresId.CompareTo(s2.NomPresId));
                    break;
                case "nominalpressure":
                    this._subGrids.Sort((s1, s2) => (this.sortorder == SortOrder.Ascending ? 1 : -1) * s1.NominalPressure.CompareTo(s2.NominalPressure));
                    break;
                case "minimalpressure":
                    this._subGrids.Sort((s1, s2) => (this.sortorder == SortOrder.Ascending ? 1 : -1) * s1.minimalPressure.CompareTo(s2.minimalPressure));
                    break;
                case "gasname":
                    this._subGrids.Sort((s1, s2) => (this.sortorder == SortOrder.Ascending ? 1 : -1) * s1.gasName.CompareTo(s2.gasName));
                    break;
            }

            // The list was sorted in place, so the grid must re-read it to show the new order.
            subGridsBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding source and navigator, which were created with it as
            // their container.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region CODE GENERATED BY THE FORM DESIGNER

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubGridGridView));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.subGridsBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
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
            this.subGridsDataGridView = new System.Windows.Forms.DataGridView();
            this.IsVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Municipality = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomPresId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NominalPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minimalPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gasName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingNavigator)).BeginInit();
            this.subGridsBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // subGridsBindingNavigator
            // 
            this.subGridsBindingNavigator.AddNewItem = null;
            this.subGridsBindingNavigator.BindingSource = this.subGridsBindingSource;
            this.subGridsBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.subGridsBindingNavigator.DeleteItem = null;
            this.subGridsBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.subGridsBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            resources.ApplyResources(this.subGridsBindingNavigator, "subGridsBindingNavigator");
            this.subGridsBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.subGridsBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.subGridsBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.subGridsBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.subGridsBindingNavigator.Name = "subGridsBindingNavigator";
            this.subGridsBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataSource = typeof(DalvaNex.SubGrid);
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
            // subGridsDataGridView
            // 
            this.subGridsDataGridView.AllowUserToAddRows = false;
            this.subGridsDataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.subGridsDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.subGridsDataGridView, "subGridsDataGridView");
            this.subGridsDataGridView.AutoGenerateColumns = false;
            this.subGridsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.subGridsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.subGridsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IsVisible,
            this.Municipality,
            this.NomPresId,
            this.NominalPressure,
            this.minimalPressure,
            this.gasName});
            this.subGridsDataGridView.DataSource = this.subGridsBindingSource;
            this.subGridsDataGridView.Name = "subGridsDataGridView";
            this.subGridsDataGridView.ReadOnly = true;
            this.subGridsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.subGridsDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.subGridsDataGridView_ColumnHeaderMouseClick);
            this.subGridsDataGridView.DoubleClick += new System.EventHandler(this.subGridsDataGridView_DoubleClick);
            // 
            // IsVisible
            // 
            this.IsVisible.DataPropertyName = "IsVisible";
            resources.ApplyResources(this.IsVisible, "IsVisible");
            this.IsVisible.Name = "IsVisible";
            this.IsVisible.ReadOnly = true;
            // 
            // Municipality
            // 
            this.Municipality.DataPropertyName = "Municipality";
            resources.ApplyResources(this.Municipality, "Municipality");
            this.Municipality.Name = "Municipality";
            this.Municipality.ReadOnly = true;
            // 
            // NomPresId
            // 
            this.NomPresId.DataPropertyName = "NomPresId";
            resources.ApplyResources(this.NomPresId, "NomPresId");
            this.NomPresId.Name = "NomPresId";
            this.NomPresId.ReadOnly = true;
            // 
            // NominalPressure
            // 
            this.NominalPressure.DataPropertyName = "NominalPressure";
            resources.ApplyResources(this.NominalPressure, "NominalPressure");
            this.NominalPressure.Name = "NominalPressure";
            this.NominalPressure.ReadOnly = true;
            // 
            // minimalPressure
            // 
            this.minimalPressure.DataPropertyName = "minimalPressure";
            resources.ApplyResources(this.minimalPressure, "minimalPressure");
            this.minimalPressure.Name = "minimalPressure";
            this.minimalPressure.ReadOnly = true;
            // 
            // gasName
            // 
            this.gasName.DataPropertyName = "gasName";
            resources.ApplyResources(this.gasName, "gasName");
            this.gasName.Name = "gasName";
            this.gasName.ReadOnly = true;
            // 
            // SubGridGridView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.subGridsDataGridView);
            this.Controls.Add(this.subGridsBindingNavigator);
            this.Name = "SubGridGridView";
            this.TopMost = false;
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingNavigator)).EndInit();
            this.subGridsBindingNavigator.ResumeLayout(false);
            this.subGridsBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.BindingNavigator subGridsBindingNavigator;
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
        private System.Windows.Forms.DataGridView subGridsDataGridView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonIncreaseDecimal;
        private System.Windows.Forms.ToolStripButton buttonDecreaseDecimal;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsVisible;
        private System.Windows.Forms.DataGridViewTextBoxColumn Municipality;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomPresId;
        private System.Windows.Forms.DataGridViewTextBoxColumn NominalPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn minimalPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn gasName;

    }
}
