namespace DalvaNex
{
    partial class frmFinance 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tcFinance;
        private System.Windows.Forms.TabPage tpCosts;
        private System.Windows.Forms.CheckedListBox clbSubGrids;
        private System.Windows.Forms.TabPage tpPricesP;
        private System.Windows.Forms.TabPage tpPricesJ;
        private System.Windows.Forms.DataGridView dgvMatDiamFin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbTopological;
        private System.Windows.Forms.RadioButton rbAngles;
        private System.Windows.Forms.Button btnAllSubgrids;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Button btnInitialize;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.BindingSource matDiamFinsBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.BindingSource financeBindingSource;
        private System.Windows.Forms.DataGridView dgvJoints;
        private System.Windows.Forms.BindingSource jointsBindingSource;
        private System.Windows.Forms.DataGridView dgvTrenches;
        private System.Windows.Forms.BindingSource trenchesBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFinance));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tcFinance = new System.Windows.Forms.TabControl();
            this.tpCosts = new System.Windows.Forms.TabPage();
            this.dgvJoints = new System.Windows.Forms.DataGridView();
            this.isAvailableDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Sg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.md1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.md2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jtDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.N = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jointsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.financeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvMatDiamFin = new System.Windows.Forms.DataGridView();
            this.sgDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Cs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.matDiamFinsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clbSubGrids = new System.Windows.Forms.CheckedListBox();
            this.dgvTrenches = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trenchesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.rbInDesign = new System.Windows.Forms.RadioButton();
            this.rbAllPipes = new System.Windows.Forms.RadioButton();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnInitialize = new System.Windows.Forms.Button();
            this.rbTopological = new System.Windows.Forms.RadioButton();
            this.rbAngles = new System.Windows.Forms.RadioButton();
            this.btnAllSubgrids = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.tpPricesP = new System.Windows.Forms.TabPage();
            this.dgvMatDiamFinP = new System.Windows.Forms.DataGridView();
            this.sgDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mdDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lpDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pmDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.trenchesBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tpPricesJ = new System.Windows.Forms.TabPage();
            this.btnDeselectT = new System.Windows.Forms.Button();
            this.btnDeselectP = new System.Windows.Forms.Button();
            this.btnDeselectE = new System.Windows.Forms.Button();
            this.dgvJointsP = new System.Windows.Forms.DataGridView();
            this.isAvailableDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.sgDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.md1DataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.md2DataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jtDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pmDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pcDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpPricesT = new System.Windows.Forms.TabPage();
            this.dgvTrenchesP = new System.Windows.Forms.DataGridView();
            this.idDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpNodeDesign = new System.Windows.Forms.TabPage();
            this.dgvUnresolved = new System.Windows.Forms.DataGridView();
            this.capacityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.countDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unresolvedMDsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvAvailable = new System.Windows.Forms.DataGridView();
            this.capacityDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.countDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.availableMDsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnFindSolution = new System.Windows.Forms.Button();
            this.rtbNodeDesign = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMD0 = new System.Windows.Forms.ComboBox();
            this.cbMD1 = new System.Windows.Forms.ComboBox();
            this.cbMD2 = new System.Windows.Forms.ComboBox();
            this.cbMD3 = new System.Windows.Forms.ComboBox();
            this.pbNodeDesign = new System.Windows.Forms.PictureBox();
            this.nudNpipes = new System.Windows.Forms.NumericUpDown();
            this.cbSubGrid = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslComplete = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslFinance = new System.Windows.Forms.ToolStripStatusLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.cbMD4 = new System.Windows.Forms.ComboBox();
            this.tcFinance.SuspendLayout();
            this.tpCosts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jointsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.financeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMatDiamFin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matDiamFinsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrenches)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trenchesBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpPricesP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMatDiamFinP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trenchesBindingSource1)).BeginInit();
            this.tpPricesJ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvJointsP)).BeginInit();
            this.tpPricesT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrenchesP)).BeginInit();
            this.tpNodeDesign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnresolved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unresolvedMDsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableMDsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNodeDesign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNpipes)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcFinance
            // 
            this.tcFinance.Controls.Add(this.tpCosts);
            this.tcFinance.Controls.Add(this.tpPricesP);
            this.tcFinance.Controls.Add(this.tpPricesJ);
            this.tcFinance.Controls.Add(this.tpPricesT);
            this.tcFinance.Controls.Add(this.tpNodeDesign);
            resources.ApplyResources(this.tcFinance, "tcFinance");
            this.tcFinance.Name = "tcFinance";
            this.tcFinance.SelectedIndex = 0;
            this.tcFinance.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcFinance_Selected);
            // 
            // tpCosts
            // 
            this.tpCosts.Controls.Add(this.dgvJoints);
            this.tpCosts.Controls.Add(this.dgvMatDiamFin);
            this.tpCosts.Controls.Add(this.clbSubGrids);
            this.tpCosts.Controls.Add(this.dgvTrenches);
            this.tpCosts.Controls.Add(this.panel1);
            resources.ApplyResources(this.tpCosts, "tpCosts");
            this.tpCosts.Name = "tpCosts";
            this.tpCosts.UseVisualStyleBackColor = true;
            // 
            // dgvJoints
            // 
            this.dgvJoints.AllowUserToAddRows = false;
            this.dgvJoints.AllowUserToDeleteRows = false;
            this.dgvJoints.AutoGenerateColumns = false;
            this.dgvJoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvJoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isAvailableDataGridViewCheckBoxColumn,
            this.Sg,
            this.md1DataGridViewTextBoxColumn,
            this.md2DataGridViewTextBoxColumn,
            this.jtDataGridViewTextBoxColumn,
            this.N,
            this.csDataGridViewTextBoxColumn});
            this.dgvJoints.DataSource = this.jointsBindingSource;
            resources.ApplyResources(this.dgvJoints, "dgvJoints");
            this.dgvJoints.Name = "dgvJoints";
            this.dgvJoints.ReadOnly = true;
            this.dgvJoints.RowHeadersVisible = false;
            // 
            // isAvailableDataGridViewCheckBoxColumn
            // 
            this.isAvailableDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.isAvailableDataGridViewCheckBoxColumn.DataPropertyName = "IsAvailable";
            this.isAvailableDataGridViewCheckBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.isAvailableDataGridViewCheckBoxColumn, "isAvailableDataGridViewCheckBoxColumn");
            this.isAvailableDataGridViewCheckBoxColumn.Name = "isAvailableDataGridViewCheckBoxColumn";
            this.isAvailableDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // Sg
            // 
            this.Sg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Sg.DataPropertyName = "Sg";
            resources.ApplyResources(this.Sg, "Sg");
            this.Sg.Name = "Sg";
            this.Sg.ReadOnly = true;
            // 
            // md1DataGridViewTextBoxColumn
            // 
            this.md1DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.md1DataGridViewTextBoxColumn.DataPropertyName = "Md1";
            resources.ApplyResources(this.md1DataGridViewTextBoxColumn, "md1DataGridViewTextBoxColumn");
            this.md1DataGridViewTextBoxColumn.Name = "md1DataGridViewTextBoxColumn";
            this.md1DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // md2DataGridViewTextBoxColumn
            // 
            this.md2DataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.md2DataGridViewTextBoxColumn.DataPropertyName = "Md2";
            resources.ApplyResources(this.md2DataGridViewTextBoxColumn, "md2DataGridViewTextBoxColumn");
            this.md2DataGridViewTextBoxColumn.Name = "md2DataGridViewTextBoxColumn";
            this.md2DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // jtDataGridViewTextBoxColumn
            // 
            this.jtDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.jtDataGridViewTextBoxColumn.DataPropertyName = "Jt";
            resources.ApplyResources(this.jtDataGridViewTextBoxColumn, "jtDataGridViewTextBoxColumn");
            this.jtDataGridViewTextBoxColumn.Name = "jtDataGridViewTextBoxColumn";
            this.jtDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // N
            // 
            this.N.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.N.DataPropertyName = "N";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.N.DefaultCellStyle = dataGridViewCellStyle4;
            this.N.FillWeight = 50F;
            resources.ApplyResources(this.N, "N");
            this.N.Name = "N";
            this.N.ReadOnly = true;
            // 
            // csDataGridViewTextBoxColumn
            // 
            this.csDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.csDataGridViewTextBoxColumn.DataPropertyName = "Cs";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            this.csDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.csDataGridViewTextBoxColumn, "csDataGridViewTextBoxColumn");
            this.csDataGridViewTextBoxColumn.Name = "csDataGridViewTextBoxColumn";
            this.csDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // jointsBindingSource
            // 
            this.jointsBindingSource.DataMember = "Joints";
            this.jointsBindingSource.DataSource = this.financeBindingSource;
            // 
            // financeBindingSource
            // 
            this.financeBindingSource.DataSource = typeof(DalvaNex.Finance);
            // 
            // dgvMatDiamFin
            // 
            this.dgvMatDiamFin.AllowUserToAddRows = false;
            this.dgvMatDiamFin.AllowUserToDeleteRows = false;
            this.dgvMatDiamFin.AutoGenerateColumns = false;
            this.dgvMatDiamFin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMatDiamFin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sgDataGridViewTextBoxColumn,
            this.mdDataGridViewTextBoxColumn,
            this.lDataGridViewTextBoxColumn,
            this.Cs});
            this.dgvMatDiamFin.DataSource = this.matDiamFinsBindingSource;
            resources.ApplyResources(this.dgvMatDiamFin, "dgvMatDiamFin");
            this.dgvMatDiamFin.Name = "dgvMatDiamFin";
            this.dgvMatDiamFin.ReadOnly = true;
            this.dgvMatDiamFin.RowHeadersVisible = false;
            // 
            // sgDataGridViewTextBoxColumn
            // 
            this.sgDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sgDataGridViewTextBoxColumn.DataPropertyName = "Sg";
            resources.ApplyResources(this.sgDataGridViewTextBoxColumn, "sgDataGridViewTextBoxColumn");
            this.sgDataGridViewTextBoxColumn.Name = "sgDataGridViewTextBoxColumn";
            this.sgDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // mdDataGridViewTextBoxColumn
            // 
            this.mdDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mdDataGridViewTextBoxColumn.DataPropertyName = "Md";
            resources.ApplyResources(this.mdDataGridViewTextBoxColumn, "mdDataGridViewTextBoxColumn");
            this.mdDataGridViewTextBoxColumn.Name = "mdDataGridViewTextBoxColumn";
            this.mdDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // lDataGridViewTextBoxColumn
            // 
            this.lDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.lDataGridViewTextBoxColumn.DataPropertyName = "L";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N0";
            dataGridViewCellStyle8.NullValue = null;
            this.lDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.lDataGridViewTextBoxColumn.FillWeight = 70F;
            resources.ApplyResources(this.lDataGridViewTextBoxColumn, "lDataGridViewTextBoxColumn");
            this.lDataGridViewTextBoxColumn.Name = "lDataGridViewTextBoxColumn";
            this.lDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Cs
            // 
            this.Cs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Cs.DataPropertyName = "Cs";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = null;
            this.Cs.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.Cs, "Cs");
            this.Cs.Name = "Cs";
            this.Cs.ReadOnly = true;
            // 
            // matDiamFinsBindingSource
            // 
            this.matDiamFinsBindingSource.DataMember = "MatDiamFins";
            this.matDiamFinsBindingSource.DataSource = this.financeBindingSource;
            // 
            // clbSubGrids
            // 
            resources.ApplyResources(this.clbSubGrids, "clbSubGrids");
            this.clbSubGrids.FormattingEnabled = true;
            this.clbSubGrids.Name = "clbSubGrids";
            this.clbSubGrids.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSubGrids_ItemCheck);
            // 
            // dgvTrenches
            // 
            this.dgvTrenches.AllowUserToAddRows = false;
            this.dgvTrenches.AllowUserToDeleteRows = false;
            this.dgvTrenches.AutoGenerateColumns = false;
            this.dgvTrenches.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrenches.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.lDataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn4});
            this.dgvTrenches.DataSource = this.trenchesBindingSource;
            resources.ApplyResources(this.dgvTrenches, "dgvTrenches");
            this.dgvTrenches.Name = "dgvTrenches";
            this.dgvTrenches.ReadOnly = true;
            this.dgvTrenches.RowHeadersVisible = false;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.DataPropertyName = "Id";
            this.Column1.FillWeight = 150F;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // lDataGridViewTextBoxColumn1
            // 
            this.lDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.lDataGridViewTextBoxColumn1.DataPropertyName = "L";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N0";
            dataGridViewCellStyle9.NullValue = null;
            this.lDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle9;
            this.lDataGridViewTextBoxColumn1.FillWeight = 70F;
            resources.ApplyResources(this.lDataGridViewTextBoxColumn1, "lDataGridViewTextBoxColumn1");
            this.lDataGridViewTextBoxColumn1.Name = "lDataGridViewTextBoxColumn1";
            this.lDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Cs";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "N0";
            dataGridViewCellStyle10.NullValue = null;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // trenchesBindingSource
            // 
            this.trenchesBindingSource.DataMember = "Trenches";
            this.trenchesBindingSource.DataSource = this.financeBindingSource;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Controls.Add(this.btnFilter);
            this.panel1.Controls.Add(this.btnGenerate);
            this.panel1.Controls.Add(this.btnInitialize);
            this.panel1.Controls.Add(this.rbTopological);
            this.panel1.Controls.Add(this.rbAngles);
            this.panel1.Controls.Add(this.btnAllSubgrids);
            this.panel1.Controls.Add(this.btnUpdate);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.toolTip1.SetToolTip(this.btnExport, resources.GetString("btnExport.ToolTip"));
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.rbInDesign);
            this.groupBox1.Controls.Add(this.rbAllPipes);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // rbInDesign
            // 
            resources.ApplyResources(this.rbInDesign, "rbInDesign");
            this.rbInDesign.Name = "rbInDesign";
            this.rbInDesign.UseVisualStyleBackColor = true;
            // 
            // rbAllPipes
            // 
            resources.ApplyResources(this.rbAllPipes, "rbAllPipes");
            this.rbAllPipes.Checked = true;
            this.rbAllPipes.Name = "rbAllPipes";
            this.rbAllPipes.TabStop = true;
            this.rbAllPipes.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.toolTip1.SetToolTip(this.btnImport, resources.GetString("btnImport.ToolTip"));
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnFilter
            // 
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.toolTip1.SetToolTip(this.btnFilter, resources.GetString("btnFilter.ToolTip"));
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnGenerate
            // 
            resources.ApplyResources(this.btnGenerate, "btnGenerate");
            this.btnGenerate.Name = "btnGenerate";
            this.toolTip1.SetToolTip(this.btnGenerate, resources.GetString("btnGenerate.ToolTip"));
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btnInitialize
            // 
            resources.ApplyResources(this.btnInitialize, "btnInitialize");
            this.btnInitialize.Name = "btnInitialize";
            this.toolTip1.SetToolTip(this.btnInitialize, resources.GetString("btnInitialize.ToolTip"));
            this.btnInitialize.UseVisualStyleBackColor = true;
            this.btnInitialize.Click += new System.EventHandler(this.btnInitialize_Click);
            // 
            // rbTopological
            // 
            resources.ApplyResources(this.rbTopological, "rbTopological");
            this.rbTopological.Checked = true;
            this.rbTopological.Name = "rbTopological";
            this.rbTopological.TabStop = true;
            this.rbTopological.UseVisualStyleBackColor = true;
            this.rbTopological.CheckedChanged += new System.EventHandler(this.NotCalculated);
            // 
            // rbAngles
            // 
            resources.ApplyResources(this.rbAngles, "rbAngles");
            this.rbAngles.Name = "rbAngles";
            this.rbAngles.UseVisualStyleBackColor = true;
            this.rbAngles.CheckedChanged += new System.EventHandler(this.NotCalculated);
            // 
            // btnAllSubgrids
            // 
            resources.ApplyResources(this.btnAllSubgrids, "btnAllSubgrids");
            this.btnAllSubgrids.Name = "btnAllSubgrids";
            this.toolTip1.SetToolTip(this.btnAllSubgrids, resources.GetString("btnAllSubgrids.ToolTip"));
            this.btnAllSubgrids.UseVisualStyleBackColor = true;
            this.btnAllSubgrids.Click += new System.EventHandler(this.btnAllSubgrids_Click);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.toolTip1.SetToolTip(this.btnUpdate, resources.GetString("btnUpdate.ToolTip"));
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // tpPricesP
            // 
            this.tpPricesP.Controls.Add(this.dgvMatDiamFinP);
            resources.ApplyResources(this.tpPricesP, "tpPricesP");
            this.tpPricesP.Name = "tpPricesP";
            this.tpPricesP.UseVisualStyleBackColor = true;
            // 
            // dgvMatDiamFinP
            // 
            this.dgvMatDiamFinP.AutoGenerateColumns = false;
            this.dgvMatDiamFinP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMatDiamFinP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sgDataGridViewTextBoxColumn1,
            this.mdDataGridViewTextBoxColumn1,
            this.lpDataGridViewTextBoxColumn,
            this.pmDataGridViewTextBoxColumn,
            this.phDataGridViewTextBoxColumn,
            this.trDataGridViewTextBoxColumn});
            this.dgvMatDiamFinP.DataSource = this.matDiamFinsBindingSource;
            resources.ApplyResources(this.dgvMatDiamFinP, "dgvMatDiamFinP");
            this.dgvMatDiamFinP.Name = "dgvMatDiamFinP";
            // 
            // sgDataGridViewTextBoxColumn1
            // 
            this.sgDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sgDataGridViewTextBoxColumn1.DataPropertyName = "Sg";
            resources.ApplyResources(this.sgDataGridViewTextBoxColumn1, "sgDataGridViewTextBoxColumn1");
            this.sgDataGridViewTextBoxColumn1.Name = "sgDataGridViewTextBoxColumn1";
            this.sgDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // mdDataGridViewTextBoxColumn1
            // 
            this.mdDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mdDataGridViewTextBoxColumn1.DataPropertyName = "Md";
            resources.ApplyResources(this.mdDataGridViewTextBoxColumn1, "mdDataGridViewTextBoxColumn1");
            this.mdDataGridViewTextBoxColumn1.Name = "mdDataGridViewTextBoxColumn1";
            this.mdDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // lpDataGridViewTextBoxColumn
            // 
            this.lpDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.lpDataGridViewTextBoxColumn.DataPropertyName = "Lp";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lpDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.lpDataGridViewTextBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.lpDataGridViewTextBoxColumn, "lpDataGridViewTextBoxColumn");
            this.lpDataGridViewTextBoxColumn.Name = "lpDataGridViewTextBoxColumn";
            // 
            // pmDataGridViewTextBoxColumn
            // 
            this.pmDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.pmDataGridViewTextBoxColumn.DataPropertyName = "Pm";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pmDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.pmDataGridViewTextBoxColumn, "pmDataGridViewTextBoxColumn");
            this.pmDataGridViewTextBoxColumn.Name = "pmDataGridViewTextBoxColumn";
            // 
            // phDataGridViewTextBoxColumn
            // 
            this.phDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.phDataGridViewTextBoxColumn.DataPropertyName = "Ph";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.phDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.phDataGridViewTextBoxColumn, "phDataGridViewTextBoxColumn");
            this.phDataGridViewTextBoxColumn.Name = "phDataGridViewTextBoxColumn";
            // 
            // trDataGridViewTextBoxColumn
            // 
            this.trDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.trDataGridViewTextBoxColumn.DataPropertyName = "Tr";
            this.trDataGridViewTextBoxColumn.DataSource = this.trenchesBindingSource1;
            this.trDataGridViewTextBoxColumn.DisplayMember = "Id";
            this.trDataGridViewTextBoxColumn.FillWeight = 150F;
            resources.ApplyResources(this.trDataGridViewTextBoxColumn, "trDataGridViewTextBoxColumn");
            this.trDataGridViewTextBoxColumn.Name = "trDataGridViewTextBoxColumn";
            this.trDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.trDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.trDataGridViewTextBoxColumn.ValueMember = "This";
            // 
            // trenchesBindingSource1
            // 
            this.trenchesBindingSource1.DataMember = "Trenches";
            this.trenchesBindingSource1.DataSource = this.financeBindingSource;
            // 
            // tpPricesJ
            // 
            this.tpPricesJ.Controls.Add(this.btnDeselectT);
            this.tpPricesJ.Controls.Add(this.btnDeselectP);
            this.tpPricesJ.Controls.Add(this.btnDeselectE);
            this.tpPricesJ.Controls.Add(this.dgvJointsP);
            resources.ApplyResources(this.tpPricesJ, "tpPricesJ");
            this.tpPricesJ.Name = "tpPricesJ";
            this.tpPricesJ.UseVisualStyleBackColor = true;
            // 
            // btnDeselectT
            // 
            resources.ApplyResources(this.btnDeselectT, "btnDeselectT");
            this.btnDeselectT.Name = "btnDeselectT";
            this.toolTip1.SetToolTip(this.btnDeselectT, resources.GetString("btnDeselectT.ToolTip"));
            this.btnDeselectT.UseVisualStyleBackColor = true;
            this.btnDeselectT.Click += new System.EventHandler(this.btnDeselect);
            // 
            // btnDeselectP
            // 
            resources.ApplyResources(this.btnDeselectP, "btnDeselectP");
            this.btnDeselectP.Name = "btnDeselectP";
            this.toolTip1.SetToolTip(this.btnDeselectP, resources.GetString("btnDeselectP.ToolTip"));
            this.btnDeselectP.UseVisualStyleBackColor = true;
            this.btnDeselectP.Click += new System.EventHandler(this.btnDeselect);
            // 
            // btnDeselectE
            // 
            resources.ApplyResources(this.btnDeselectE, "btnDeselectE");
            this.btnDeselectE.Name = "btnDeselectE";
            this.toolTip1.SetToolTip(this.btnDeselectE, resources.GetString("btnDeselectE.ToolTip"));
            this.btnDeselectE.UseVisualStyleBackColor = true;
            this.btnDeselectE.Click += new System.EventHandler(this.btnDeselect);
            // 
            // dgvJointsP
            // 
            this.dgvJointsP.AutoGenerateColumns = false;
            this.dgvJointsP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvJointsP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isAvailableDataGridViewCheckBoxColumn1,
            this.sgDataGridViewTextBoxColumn2,
            this.md1DataGridViewTextBoxColumn1,
            this.md2DataGridViewTextBoxColumn1,
            this.jtDataGridViewTextBoxColumn1,
            this.pmDataGridViewTextBoxColumn1,
            this.pcDataGridViewTextBoxColumn});
            this.dgvJointsP.DataSource = this.jointsBindingSource;
            resources.ApplyResources(this.dgvJointsP, "dgvJointsP");
            this.dgvJointsP.Name = "dgvJointsP";
            // 
            // isAvailableDataGridViewCheckBoxColumn1
            // 
            this.isAvailableDataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.isAvailableDataGridViewCheckBoxColumn1.DataPropertyName = "IsAvailable";
            this.isAvailableDataGridViewCheckBoxColumn1.FillWeight = 50F;
            resources.ApplyResources(this.isAvailableDataGridViewCheckBoxColumn1, "isAvailableDataGridViewCheckBoxColumn1");
            this.isAvailableDataGridViewCheckBoxColumn1.Name = "isAvailableDataGridViewCheckBoxColumn1";
            // 
            // sgDataGridViewTextBoxColumn2
            // 
            this.sgDataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sgDataGridViewTextBoxColumn2.DataPropertyName = "Sg";
            resources.ApplyResources(this.sgDataGridViewTextBoxColumn2, "sgDataGridViewTextBoxColumn2");
            this.sgDataGridViewTextBoxColumn2.Name = "sgDataGridViewTextBoxColumn2";
            this.sgDataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // md1DataGridViewTextBoxColumn1
            // 
            this.md1DataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.md1DataGridViewTextBoxColumn1.DataPropertyName = "Md1";
            resources.ApplyResources(this.md1DataGridViewTextBoxColumn1, "md1DataGridViewTextBoxColumn1");
            this.md1DataGridViewTextBoxColumn1.Name = "md1DataGridViewTextBoxColumn1";
            this.md1DataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // md2DataGridViewTextBoxColumn1
            // 
            this.md2DataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.md2DataGridViewTextBoxColumn1.DataPropertyName = "Md2";
            resources.ApplyResources(this.md2DataGridViewTextBoxColumn1, "md2DataGridViewTextBoxColumn1");
            this.md2DataGridViewTextBoxColumn1.Name = "md2DataGridViewTextBoxColumn1";
            this.md2DataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // jtDataGridViewTextBoxColumn1
            // 
            this.jtDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.jtDataGridViewTextBoxColumn1.DataPropertyName = "Jt";
            resources.ApplyResources(this.jtDataGridViewTextBoxColumn1, "jtDataGridViewTextBoxColumn1");
            this.jtDataGridViewTextBoxColumn1.Name = "jtDataGridViewTextBoxColumn1";
            this.jtDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // pmDataGridViewTextBoxColumn1
            // 
            this.pmDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.pmDataGridViewTextBoxColumn1.DataPropertyName = "Pm";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pmDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.pmDataGridViewTextBoxColumn1, "pmDataGridViewTextBoxColumn1");
            this.pmDataGridViewTextBoxColumn1.Name = "pmDataGridViewTextBoxColumn1";
            // 
            // pcDataGridViewTextBoxColumn
            // 
            this.pcDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.pcDataGridViewTextBoxColumn.DataPropertyName = "Pc";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pcDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.pcDataGridViewTextBoxColumn, "pcDataGridViewTextBoxColumn");
            this.pcDataGridViewTextBoxColumn.Name = "pcDataGridViewTextBoxColumn";
            // 
            // tpPricesT
            // 
            this.tpPricesT.Controls.Add(this.dgvTrenchesP);
            resources.ApplyResources(this.tpPricesT, "tpPricesT");
            this.tpPricesT.Name = "tpPricesT";
            this.tpPricesT.UseVisualStyleBackColor = true;
            // 
            // dgvTrenchesP
            // 
            this.dgvTrenchesP.AutoGenerateColumns = false;
            this.dgvTrenchesP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrenchesP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn3,
            this.pDataGridViewTextBoxColumn});
            this.dgvTrenchesP.DataSource = this.trenchesBindingSource;
            resources.ApplyResources(this.dgvTrenchesP, "dgvTrenchesP");
            this.dgvTrenchesP.Name = "dgvTrenchesP";
            // 
            // idDataGridViewTextBoxColumn3
            // 
            this.idDataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.idDataGridViewTextBoxColumn3.DataPropertyName = "Id";
            resources.ApplyResources(this.idDataGridViewTextBoxColumn3, "idDataGridViewTextBoxColumn3");
            this.idDataGridViewTextBoxColumn3.Name = "idDataGridViewTextBoxColumn3";
            // 
            // pDataGridViewTextBoxColumn
            // 
            this.pDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.pDataGridViewTextBoxColumn.DataPropertyName = "P";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.pDataGridViewTextBoxColumn, "pDataGridViewTextBoxColumn");
            this.pDataGridViewTextBoxColumn.Name = "pDataGridViewTextBoxColumn";
            // 
            // tpNodeDesign
            // 
            this.tpNodeDesign.Controls.Add(this.cbMD4);
            this.tpNodeDesign.Controls.Add(this.dgvUnresolved);
            this.tpNodeDesign.Controls.Add(this.dgvAvailable);
            this.tpNodeDesign.Controls.Add(this.btnFindSolution);
            this.tpNodeDesign.Controls.Add(this.rtbNodeDesign);
            this.tpNodeDesign.Controls.Add(this.label2);
            this.tpNodeDesign.Controls.Add(this.label1);
            this.tpNodeDesign.Controls.Add(this.cbMD0);
            this.tpNodeDesign.Controls.Add(this.cbMD1);
            this.tpNodeDesign.Controls.Add(this.cbMD2);
            this.tpNodeDesign.Controls.Add(this.cbMD3);
            this.tpNodeDesign.Controls.Add(this.pbNodeDesign);
            this.tpNodeDesign.Controls.Add(this.nudNpipes);
            this.tpNodeDesign.Controls.Add(this.cbSubGrid);
            resources.ApplyResources(this.tpNodeDesign, "tpNodeDesign");
            this.tpNodeDesign.Name = "tpNodeDesign";
            this.tpNodeDesign.UseVisualStyleBackColor = true;
            this.tpNodeDesign.Resize += new System.EventHandler(this.tpNodeDesign_Resize);
            // 
            // dgvUnresolved
            // 
            this.dgvUnresolved.AllowUserToAddRows = false;
            this.dgvUnresolved.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvUnresolved, "dgvUnresolved");
            this.dgvUnresolved.AutoGenerateColumns = false;
            this.dgvUnresolved.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUnresolved.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.capacityDataGridViewTextBoxColumn,
            this.countDataGridViewTextBoxColumn});
            this.dgvUnresolved.DataSource = this.unresolvedMDsBindingSource;
            this.dgvUnresolved.Name = "dgvUnresolved";
            this.dgvUnresolved.ReadOnly = true;
            this.dgvUnresolved.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAvailable_CellFormatting);
            this.dgvUnresolved.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAvailable_CellMouseClick);
            // 
            // capacityDataGridViewTextBoxColumn
            // 
            this.capacityDataGridViewTextBoxColumn.DataPropertyName = "Capacity";
            resources.ApplyResources(this.capacityDataGridViewTextBoxColumn, "capacityDataGridViewTextBoxColumn");
            this.capacityDataGridViewTextBoxColumn.Name = "capacityDataGridViewTextBoxColumn";
            this.capacityDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // countDataGridViewTextBoxColumn
            // 
            this.countDataGridViewTextBoxColumn.DataPropertyName = "Count";
            resources.ApplyResources(this.countDataGridViewTextBoxColumn, "countDataGridViewTextBoxColumn");
            this.countDataGridViewTextBoxColumn.Name = "countDataGridViewTextBoxColumn";
            this.countDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // unresolvedMDsBindingSource
            // 
            this.unresolvedMDsBindingSource.DataMember = "UnresolvedMDs";
            this.unresolvedMDsBindingSource.DataSource = this.financeBindingSource;
            // 
            // dgvAvailable
            // 
            this.dgvAvailable.AllowUserToAddRows = false;
            this.dgvAvailable.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dgvAvailable, "dgvAvailable");
            this.dgvAvailable.AutoGenerateColumns = false;
            this.dgvAvailable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAvailable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.capacityDataGridViewTextBoxColumn1,
            this.countDataGridViewTextBoxColumn1});
            this.dgvAvailable.DataSource = this.availableMDsBindingSource;
            this.dgvAvailable.Name = "dgvAvailable";
            this.dgvAvailable.ReadOnly = true;
            this.dgvAvailable.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAvailable_CellFormatting);
            this.dgvAvailable.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAvailable_CellMouseClick);
            // 
            // capacityDataGridViewTextBoxColumn1
            // 
            this.capacityDataGridViewTextBoxColumn1.DataPropertyName = "Capacity";
            resources.ApplyResources(this.capacityDataGridViewTextBoxColumn1, "capacityDataGridViewTextBoxColumn1");
            this.capacityDataGridViewTextBoxColumn1.Name = "capacityDataGridViewTextBoxColumn1";
            this.capacityDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // countDataGridViewTextBoxColumn1
            // 
            this.countDataGridViewTextBoxColumn1.DataPropertyName = "Count";
            resources.ApplyResources(this.countDataGridViewTextBoxColumn1, "countDataGridViewTextBoxColumn1");
            this.countDataGridViewTextBoxColumn1.Name = "countDataGridViewTextBoxColumn1";
            this.countDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // availableMDsBindingSource
            // 
            this.availableMDsBindingSource.DataMember = "AvailableMDs";
            this.availableMDsBindingSource.DataSource = this.financeBindingSource;
            // 
            // btnFindSolution
            // 
            resources.ApplyResources(this.btnFindSolution, "btnFindSolution");
            this.btnFindSolution.Name = "btnFindSolution";
            this.btnFindSolution.UseVisualStyleBackColor = true;
            this.btnFindSolution.Click += new System.EventHandler(this.btnFindSolution_Click);
            // 
            // rtbNodeDesign
            // 
            resources.ApplyResources(this.rtbNodeDesign, "rtbNodeDesign");
            this.rtbNodeDesign.Name = "rtbNodeDesign";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbMD0
            // 
            this.cbMD0.DataSource = this.matDiamFinsBindingSource;
            this.cbMD0.DisplayMember = "Md";
            this.cbMD0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMD0.FormattingEnabled = true;
            resources.ApplyResources(this.cbMD0, "cbMD0");
            this.cbMD0.Name = "cbMD0";
            this.cbMD0.ValueMember = "Md";
            this.cbMD0.SelectedIndexChanged += new System.EventHandler(this.cbMD_SelectedIndexChanged);
            // 
            // cbMD1
            // 
            this.cbMD1.DataSource = this.matDiamFinsBindingSource;
            this.cbMD1.DisplayMember = "Md";
            this.cbMD1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMD1.FormattingEnabled = true;
            resources.ApplyResources(this.cbMD1, "cbMD1");
            this.cbMD1.Name = "cbMD1";
            this.cbMD1.ValueMember = "Md";
            this.cbMD1.SelectedIndexChanged += new System.EventHandler(this.cbMD_SelectedIndexChanged);
            // 
            // cbMD2
            // 
            this.cbMD2.DataSource = this.matDiamFinsBindingSource;
            this.cbMD2.DisplayMember = "Md";
            this.cbMD2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMD2.FormattingEnabled = true;
            resources.ApplyResources(this.cbMD2, "cbMD2");
            this.cbMD2.Name = "cbMD2";
            this.cbMD2.ValueMember = "Md";
            this.cbMD2.SelectedIndexChanged += new System.EventHandler(this.cbMD_SelectedIndexChanged);
            // 
            // cbMD3
            // 
            this.cbMD3.DataSource = this.matDiamFinsBindingSource;
            this.cbMD3.DisplayMember = "Md";
            this.cbMD3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMD3.FormattingEnabled = true;
            resources.ApplyResources(this.cbMD3, "cbMD3");
            this.cbMD3.Name = "cbMD3";
            this.cbMD3.ValueMember = "Md";
            this.cbMD3.SelectedIndexChanged += new System.EventHandler(this.cbMD_SelectedIndexChanged);
            // 
            // pbNodeDesign
            // 
            resources.ApplyResources(this.pbNodeDesign, "pbNodeDesign");
            this.pbNodeDesign.BackColor = System.Drawing.Color.LavenderBlush;
            this.pbNodeDesign.Name = "pbNodeDesign";
            this.pbNodeDesign.TabStop = false;
            this.pbNodeDesign.Paint += new System.Windows.Forms.PaintEventHandler(this.pbNodeDesign_Paint);
            // 
            // nudNpipes
            // 
            resources.ApplyResources(this.nudNpipes, "nudNpipes");
            this.nudNpipes.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudNpipes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNpipes.Name = "nudNpipes";
            this.nudNpipes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNpipes.ValueChanged += new System.EventHandler(this.nudNpipes_ValueChanged);
            // 
            // cbSubGrid
            // 
            this.cbSubGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubGrid.FormattingEnabled = true;
            resources.ApplyResources(this.cbSubGrid, "cbSubGrid");
            this.cbSubGrid.Name = "cbSubGrid";
            this.cbSubGrid.SelectionChangeCommitted += new System.EventHandler(this.cbSubGrid_SelectionChangeCommitted);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslComplete,
            this.tsslFinance});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsslComplete
            // 
            resources.ApplyResources(this.tsslComplete, "tsslComplete");
            this.tsslComplete.Name = "tsslComplete";
            // 
            // tsslFinance
            // 
            this.tsslFinance.Name = "tsslFinance";
            resources.ApplyResources(this.tsslFinance, "tsslFinance");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Sg";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Md";
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Sg";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // cbMD4
            // 
            this.cbMD4.DataSource = this.matDiamFinsBindingSource;
            this.cbMD4.DisplayMember = "Md";
            this.cbMD4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMD4.FormattingEnabled = true;
            resources.ApplyResources(this.cbMD4, "cbMD4");
            this.cbMD4.Name = "cbMD4";
            this.cbMD4.ValueMember = "Md";
            this.cbMD4.SelectedIndexChanged += new System.EventHandler(this.cbMD_SelectedIndexChanged);
            // 
            // frmFinance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcFinance);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmFinance";
            this.Load += new System.EventHandler(this.frmFinance_Load);
            this.tcFinance.ResumeLayout(false);
            this.tpCosts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jointsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.financeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMatDiamFin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matDiamFinsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrenches)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trenchesBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpPricesP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMatDiamFinP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trenchesBindingSource1)).EndInit();
            this.tpPricesJ.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvJointsP)).EndInit();
            this.tpPricesT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrenchesP)).EndInit();
            this.tpNodeDesign.ResumeLayout(false);
            this.tpNodeDesign.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnresolved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unresolvedMDsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableMDsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNodeDesign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNpipes)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.ToolStripStatusLabel tsslComplete;
        private System.Windows.Forms.ToolStripStatusLabel tsslFinance;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn pDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource trenchesBindingSource1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isAvailableDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sg;
        private System.Windows.Forms.DataGridViewTextBoxColumn md1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn md2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn jtDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn N;
        private System.Windows.Forms.DataGridViewTextBoxColumn csDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isAvailableDataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn sgDataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn md1DataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn md2DataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn jtDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pmDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn pcDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton rbInDesign;
        private System.Windows.Forms.RadioButton rbAllPipes;
        private System.Windows.Forms.TabPage tpNodeDesign;
        private System.Windows.Forms.RichTextBox rtbNodeDesign;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbMD0;
        private System.Windows.Forms.ComboBox cbMD1;
        private System.Windows.Forms.ComboBox cbMD2;
        private System.Windows.Forms.ComboBox cbMD3;
        private System.Windows.Forms.PictureBox pbNodeDesign;
        private System.Windows.Forms.NumericUpDown nudNpipes;
        private System.Windows.Forms.ComboBox cbSubGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn sgDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn mdDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn lpDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pmDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn phDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn trDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button btnFindSolution;
        private System.Windows.Forms.DataGridViewTextBoxColumn sgDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Cs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn lDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.TabPage tpPricesT;
        private System.Windows.Forms.DataGridView dgvTrenchesP;
        private System.Windows.Forms.DataGridView dgvAvailable;
        private System.Windows.Forms.BindingSource availableMDsBindingSource;
        private System.Windows.Forms.DataGridView dgvUnresolved;
        private System.Windows.Forms.BindingSource unresolvedMDsBindingSource;
        private System.Windows.Forms.Button btnDeselectT;
        private System.Windows.Forms.Button btnDeselectP;
        private System.Windows.Forms.Button btnDeselectE;
        private System.Windows.Forms.DataGridView dgvJointsP;
        private System.Windows.Forms.DataGridView dgvMatDiamFinP;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.DataGridViewTextBoxColumn capacityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn countDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn capacityDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn countDataGridViewTextBoxColumn1;
        private System.Windows.Forms.ComboBox cbMD4;
        #endregion

    }
}
