using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalvaNex
{
    public class PickList : DetailForm
    {
        public List<IreneObject> IreneObjects {
            set {
                ireneObjectBindingSource.DataSource = value;
            }
        }

        public IreneObject SelectedIreneObject {
            get {
                return ireneObjectBindingSource.Current as IreneObject;
            }
        }

        public PickList()
        {
            InitializeComponent();
        }


        private void frmPickList_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.WindowsShutDown) return;
            if (e.Cancel || Modal) return;
            Hide();
            e.Cancel = true;
        }

        private void frmPickList_Activated(object sender, EventArgs e)
        {
            if (ViewInterface.CurrentSelectedItem < ireneObjectBindingSource.Count)
                ireneObjectBindingSource.Position = ViewInterface.CurrentSelectedItem;
            else
                ireneObjectBindingSource.Position = 0;
        }

        private void dgvIreneObjects_SelectionChanged(object sender, EventArgs e)
        {
            if (!dgvIreneObjects.Focused) return;
            ViewInterface.CurrentSelectedItem = ViewInterface.SelectedItems.IndexOf(SelectedIreneObject);
            ViewInterface.SelectionProperties(true);
            ViewInterface.PaintSelectionsAndMarkings();
            Activate();
        }

        #region Windows-Editor-generierter Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PickList));
            this.dgvIreneObjects = new System.Windows.Forms.DataGridView();
            this.catIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ireneObjectBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIreneObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ireneObjectBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvIreneObjects
            // 
            this.dgvIreneObjects.AllowUserToAddRows = false;
            this.dgvIreneObjects.AllowUserToDeleteRows = false;
            this.dgvIreneObjects.AutoGenerateColumns = false;
            this.dgvIreneObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIreneObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.catIdDataGridViewTextBoxColumn,
            this.Column1,
            this.ParentName});
            this.dgvIreneObjects.DataSource = this.ireneObjectBindingSource;
            resources.ApplyResources(this.dgvIreneObjects, "dgvIreneObjects");
            this.dgvIreneObjects.MultiSelect = false;
            this.dgvIreneObjects.Name = "dgvIreneObjects";
            this.dgvIreneObjects.ReadOnly = true;
            this.dgvIreneObjects.RowHeadersVisible = false;
            this.dgvIreneObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvIreneObjects.SelectionChanged += new System.EventHandler(this.dgvIreneObjects_SelectionChanged);
            // 
            // catIdDataGridViewTextBoxColumn
            // 
            this.catIdDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.catIdDataGridViewTextBoxColumn.DataPropertyName = "Icon";
            this.catIdDataGridViewTextBoxColumn.FillWeight = 31.68281F;
            resources.ApplyResources(this.catIdDataGridViewTextBoxColumn, "catIdDataGridViewTextBoxColumn");
            this.catIdDataGridViewTextBoxColumn.Name = "catIdDataGridViewTextBoxColumn";
            this.catIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.catIdDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.catIdDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "Name";
            this.Column1.FillWeight = 98.79904F;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // ParentName
            // 
            this.ParentName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ParentName.DataPropertyName = "ParentName";
            this.ParentName.FillWeight = 77.56855F;
            resources.ApplyResources(this.ParentName, "ParentName");
            this.ParentName.Name = "ParentName";
            this.ParentName.ReadOnly = true;
            // 
            // ireneObjectBindingSource
            // 
            this.ireneObjectBindingSource.DataSource = typeof(DalvaNex.IreneObject);
            // 
            // PickList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = true;
            this.Controls.Add(this.dgvIreneObjects);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PickList";
            this.Activated += new System.EventHandler(this.frmPickList_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPickList_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIreneObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ireneObjectBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DataGridView dgvIreneObjects;
        private BindingSource ireneObjectBindingSource;
        private DataGridViewImageColumn catIdDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn ParentName;
    }
}
