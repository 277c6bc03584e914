namespace DalvaNex.GridViewForms {
    using System;
    
    
    public partial class AssetsForm : System.Windows.Forms.Form {
                        
        // <summary>
        //    Required designer variable.
        // </summary>
        private System.ComponentModel.IContainer components;
        
        // <summary>
        //    Required method for Designer support - do not modify
        //    the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssetsForm));
            System.Windows.Forms.Label netNameLabel;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnUniqueId = new System.Windows.Forms.Button();
            this.lblPipeTotals = new System.Windows.Forms.Label();
            this.btnConvertLC = new System.Windows.Forms.Button();
            this.dgvSmallCustomers = new System.Windows.Forms.DataGridView();
            this.smallCustomersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pipelineBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.pipelineBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeletePipeline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocatePipeline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorPipeline = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings1 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedPipelines = new System.Windows.Forms.ToolStripButton();
            this.btnApplyBulkPipeline = new System.Windows.Forms.Button();
            this.pnlPipeline = new System.Windows.Forms.Panel();
            this.chkPipelineYear = new System.Windows.Forms.CheckBox();
            this.chkPipelineState = new System.Windows.Forms.CheckBox();
            this.chkPipelineLength = new System.Windows.Forms.CheckBox();
            this.chkPipelineMaterial = new System.Windows.Forms.CheckBox();
            this.chkPipelineName = new System.Windows.Forms.CheckBox();
            this.btnPipelineMaterial = new System.Windows.Forms.Button();
            this.edtPipelineDiameter = new System.Windows.Forms.TextBox();
            this.edtPipelineMaterial = new System.Windows.Forms.TextBox();
            this.edtPipelineYear = new System.Windows.Forms.TextBox();
            this.cbxPipelineState = new System.Windows.Forms.ComboBox();
            this.edtPipelineLength = new System.Windows.Forms.TextBox();
            this.edtPipelineName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dgvPipelines = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblStationTotals = new System.Windows.Forms.Label();
            this.btnApplyBulkStation = new System.Windows.Forms.Button();
            this.stationBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.stationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteStation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonIncreaseDecimal = new System.Windows.Forms.ToolStripButton();
            this.buttonDecreaseDecimal = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateStation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorStation = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings2 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedStations = new System.Windows.Forms.ToolStripButton();
            this.pnlStation = new System.Windows.Forms.Panel();
            this.chkStationState = new System.Windows.Forms.CheckBox();
            this.edtStationQmax = new System.Windows.Forms.TextBox();
            this.chkStationQmax = new System.Windows.Forms.CheckBox();
            this.edtStationQmin = new System.Windows.Forms.TextBox();
            this.chkStationQmin = new System.Windows.Forms.CheckBox();
            this.edtStationPin = new System.Windows.Forms.TextBox();
            this.chkStationReferenceValve = new System.Windows.Forms.CheckBox();
            this.cbxStationRegulator = new System.Windows.Forms.ComboBox();
            this.regulatorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkStationPin = new System.Windows.Forms.CheckBox();
            this.edtStationReferenceValve = new System.Windows.Forms.TextBox();
            this.chkStationRegulator = new System.Windows.Forms.CheckBox();
            this.cbxStationState = new System.Windows.Forms.ComboBox();
            this.chkStationPout = new System.Windows.Forms.CheckBox();
            this.edtStationPout = new System.Windows.Forms.TextBox();
            this.chkStationName = new System.Windows.Forms.CheckBox();
            this.edtStationName = new System.Windows.Forms.TextBox();
            this.dgvStations = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblValveTotals = new System.Windows.Forms.Label();
            this.btnApplyBulkValve = new System.Windows.Forms.Button();
            this.valveBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.valveBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox3 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteValve = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateValve = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorValve = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings3 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedValves = new System.Windows.Forms.ToolStripButton();
            this.pnlValve = new System.Windows.Forms.Panel();
            this.chkValveState = new System.Windows.Forms.CheckBox();
            this.cbxValveState = new System.Windows.Forms.ComboBox();
            this.chkValveName = new System.Windows.Forms.CheckBox();
            this.edtValveName = new System.Windows.Forms.TextBox();
            this.dgvValves = new System.Windows.Forms.DataGridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.lblConsumerTotals = new System.Windows.Forms.Label();
            this.btnApplyBulkConsumer = new System.Windows.Forms.Button();
            this.nodeConsumerBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.nodeConsumerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton23 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton24 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox4 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton25 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton26 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteConsumer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton28 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton29 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateConsumer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorConsumer = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings4 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedConsumers = new System.Windows.Forms.ToolStripButton();
            this.pnlConsumer = new System.Windows.Forms.Panel();
            this.chkConsumerDefinition = new System.Windows.Forms.CheckBox();
            this.cbxConsumerDefinition = new System.Windows.Forms.ComboBox();
            this.largeCustomerDefinitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkConsumerQ = new System.Windows.Forms.CheckBox();
            this.edtConsumerQ = new System.Windows.Forms.TextBox();
            this.chkConsumerName = new System.Windows.Forms.CheckBox();
            this.edtConsumerName = new System.Windows.Forms.TextBox();
            this.dgvConsumers = new System.Windows.Forms.DataGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.lblProfileConsumerTotals = new System.Windows.Forms.Label();
            this.btnApplyBulkProfileConsumer = new System.Windows.Forms.Button();
            this.profileConsumerBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.profileConsumerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteProfileConsumer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateProfileConsumer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorProfileConsumer = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings5 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedProfileConsumers = new System.Windows.Forms.ToolStripButton();
            this.pnlProfileConsumer = new System.Windows.Forms.Panel();
            this.dtProfielConsumerTimeStamp = new System.Windows.Forms.DateTimePicker();
            this.chkProfileConsumerState = new System.Windows.Forms.CheckBox();
            this.cbxProfileConsumerState = new System.Windows.Forms.ComboBox();
            this.cbxProfileConsumerProfile = new System.Windows.Forms.ComboBox();
            this.profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkProfileConsumerDefinition = new System.Windows.Forms.CheckBox();
            this.edtProfileConsumerSYC = new System.Windows.Forms.TextBox();
            this.chkProfileConsumerPeak = new System.Windows.Forms.CheckBox();
            this.chkProfileConsumerSYC = new System.Windows.Forms.CheckBox();
            this.cbxProfileConsumerDefinition = new System.Windows.Forms.ComboBox();
            this.largeCustDefProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkProfileConsumerTimestamp = new System.Windows.Forms.CheckBox();
            this.edtProfileConsumerPeak = new System.Windows.Forms.TextBox();
            this.chkProfileConsumerProfile = new System.Windows.Forms.CheckBox();
            this.dgvProfileConsumers = new System.Windows.Forms.DataGridView();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.lblHeightTotals = new System.Windows.Forms.Label();
            this.btnApplyBulkHeightNodes = new System.Windows.Forms.Button();
            this.heightNodeBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.heightNodeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton31 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton32 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox5 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton33 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton34 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton36 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton37 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorHeightNodes = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings6 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedHeights = new System.Windows.Forms.ToolStripButton();
            this.pnlHeightNode = new System.Windows.Forms.Panel();
            this.chkHeightNodeAltitude = new System.Windows.Forms.CheckBox();
            this.edtHeightNodeAltitude = new System.Windows.Forms.TextBox();
            this.chkHeightNodeName = new System.Windows.Forms.CheckBox();
            this.edtHeightNodeName = new System.Windows.Forms.TextBox();
            this.dgvHeights = new System.Windows.Forms.DataGridView();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.lblCompressorTotals = new System.Windows.Forms.Label();
            this.uxApplyCompressorBulk = new System.Windows.Forms.Button();
            this.pnlCompressor = new System.Windows.Forms.Panel();
            this.CompressorPressureProfileField = new System.Windows.Forms.ComboBox();
            this.chkCompressorPressureProfile = new System.Windows.Forms.CheckBox();
            this.chkCompressorStatus = new System.Windows.Forms.CheckBox();
            this.CompressorMaxCapacityField = new System.Windows.Forms.TextBox();
            this.chkCompressorMaxCapacity = new System.Windows.Forms.CheckBox();
            this.CompressorMinCapacityField = new System.Windows.Forms.TextBox();
            this.chkCompressorMinCapacity = new System.Windows.Forms.CheckBox();
            this.CompressorInletPressureField = new System.Windows.Forms.TextBox();
            this.chkCompressorInletPressure = new System.Windows.Forms.CheckBox();
            this.CompressorStatusField = new System.Windows.Forms.ComboBox();
            this.chkCompressorOutletPressure = new System.Windows.Forms.CheckBox();
            this.CompressorOutletPressureField = new System.Windows.Forms.TextBox();
            this.chkCompressorName = new System.Windows.Forms.CheckBox();
            this.CompressorNameField = new System.Windows.Forms.TextBox();
            this.dgvCompressors = new System.Windows.Forms.DataGridView();
            this.compressorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.compressorBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox6 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteCompressor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton22 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton27 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateCompressor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorCompressors = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings7 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedCompressors = new System.Windows.Forms.ToolStripButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.lblSupplierTotals = new System.Windows.Forms.Label();
            this.uxApplySupplierBulk = new System.Windows.Forms.Button();
            this.pnlSupplier = new System.Windows.Forms.Panel();
            this.SupplierMaxPressureField = new System.Windows.Forms.TextBox();
            this.SupplierPriorityField = new System.Windows.Forms.TextBox();
            this.SupplierPressureProfileField = new System.Windows.Forms.ComboBox();
            this.chkSupplierPressureProfile = new System.Windows.Forms.CheckBox();
            this.chkSupplierMaxPressure = new System.Windows.Forms.CheckBox();
            this.chkSupplierPriority = new System.Windows.Forms.CheckBox();
            this.SupplierTimestampField = new System.Windows.Forms.DateTimePicker();
            this.chkSupplierConnectionState = new System.Windows.Forms.CheckBox();
            this.SupplierConnectionStateField = new System.Windows.Forms.ComboBox();
            this.SupplierProfileField = new System.Windows.Forms.ComboBox();
            this.chkSupplierConsumerDef = new System.Windows.Forms.CheckBox();
            this.SupplierAnnualSupplyField = new System.Windows.Forms.TextBox();
            this.chkSupplierPeakSupply = new System.Windows.Forms.CheckBox();
            this.chkSupplierAnnualSupply = new System.Windows.Forms.CheckBox();
            this.SupplierConsumerDefinitionField = new System.Windows.Forms.ComboBox();
            this.chkSupplierTimestamp = new System.Windows.Forms.CheckBox();
            this.SupplierPeakSupplyField = new System.Windows.Forms.TextBox();
            this.chkSupplierProfileDef = new System.Windows.Forms.CheckBox();
            this.dgvSuppliers = new System.Windows.Forms.DataGridView();
            this.supplierBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.suppliersBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton30 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox7 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton35 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton38 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteSupplier = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton40 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton41 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocateSupplier = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorSupplier = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkings8 = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedSuppliers = new System.Windows.Forms.ToolStripButton();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgvPostIts = new System.Windows.Forms.DataGridView();
            this.postItsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.uxApplyPostItBulk = new System.Windows.Forms.Button();
            this.pnlPostIt = new System.Windows.Forms.Panel();
            this.fieldPostItTimeStamp = new System.Windows.Forms.DateTimePicker();
            this.fieldPostItShortText = new System.Windows.Forms.TextBox();
            this.chkPostItShortText = new System.Windows.Forms.CheckBox();
            this.chkPostItTimeStamp = new System.Windows.Forms.CheckBox();
            this.postItsBindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton39 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton42 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextBox8 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton43 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton44 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator47 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeletePostIt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator48 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton46 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton47 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator49 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLocatePostIt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator50 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColorPostIts = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveMarkingsPostIts = new System.Windows.Forms.ToolStripButton();
            this.btnSelectMarkedPostIts = new System.Windows.Forms.ToolStripButton();
            this.Municipality = new System.Windows.Forms.Label();
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.epPipeline = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkUsePolyFence = new System.Windows.Forms.CheckBox();
            this.fieldOutside = new System.Windows.Forms.RadioButton();
            this.fieldInside = new System.Windows.Forms.RadioButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            netNameLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSmallCustomers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pipelineBindingNavigator)).BeginInit();
            this.pipelineBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pipelineBindingSource)).BeginInit();
            this.pnlPipeline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPipelines)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stationBindingNavigator)).BeginInit();
            this.stationBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stationBindingSource)).BeginInit();
            this.pnlStation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStations)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valveBindingNavigator)).BeginInit();
            this.valveBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valveBindingSource)).BeginInit();
            this.pnlValve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvValves)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingNavigator)).BeginInit();
            this.nodeConsumerBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingSource)).BeginInit();
            this.pnlConsumer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsumers)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingNavigator)).BeginInit();
            this.profileConsumerBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingSource)).BeginInit();
            this.pnlProfileConsumer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustDefProfileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProfileConsumers)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeBindingNavigator)).BeginInit();
            this.heightNodeBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeBindingSource)).BeginInit();
            this.pnlHeightNode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHeights)).BeginInit();
            this.tabPage7.SuspendLayout();
            this.pnlCompressor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCompressors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorBindingNavigator)).BeginInit();
            this.compressorBindingNavigator.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.pnlSupplier.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSuppliers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersBindingNavigator)).BeginInit();
            this.suppliersBindingNavigator.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPostIts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.postItsBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlPostIt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.postItsBindingNavigator)).BeginInit();
            this.postItsBindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.epPipeline)).BeginInit();
            this.SuspendLayout();
            // 
            // netNameLabel
            // 
            resources.ApplyResources(netNameLabel, "netNameLabel");
            netNameLabel.Name = "netNameLabel";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnUniqueId);
            this.tabPage1.Controls.Add(this.lblPipeTotals);
            this.tabPage1.Controls.Add(this.btnConvertLC);
            this.tabPage1.Controls.Add(this.dgvSmallCustomers);
            this.tabPage1.Controls.Add(this.pipelineBindingNavigator);
            this.tabPage1.Controls.Add(this.btnApplyBulkPipeline);
            this.tabPage1.Controls.Add(this.pnlPipeline);
            this.tabPage1.Controls.Add(this.dgvPipelines);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnUniqueId
            // 
            resources.ApplyResources(this.btnUniqueId, "btnUniqueId");
            this.btnUniqueId.Name = "btnUniqueId";
            this.toolTip1.SetToolTip(this.btnUniqueId, resources.GetString("btnUniqueId.ToolTip"));
            this.btnUniqueId.UseVisualStyleBackColor = true;
            this.btnUniqueId.Click += new System.EventHandler(this.btnUniqueId_Click);
            // 
            // lblPipeTotals
            // 
            resources.ApplyResources(this.lblPipeTotals, "lblPipeTotals");
            this.lblPipeTotals.Name = "lblPipeTotals";
            // 
            // btnConvertLC
            // 
            resources.ApplyResources(this.btnConvertLC, "btnConvertLC");
            this.btnConvertLC.Name = "btnConvertLC";
            this.toolTip1.SetToolTip(this.btnConvertLC, resources.GetString("btnConvertLC.ToolTip"));
            this.btnConvertLC.UseVisualStyleBackColor = true;
            this.btnConvertLC.Click += new System.EventHandler(this.btnConvertLC_Click);
            // 
            // dgvSmallCustomers
            // 
            this.dgvSmallCustomers.AllowUserToAddRows = false;
            this.dgvSmallCustomers.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgvSmallCustomers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgvSmallCustomers, "dgvSmallCustomers");
            this.dgvSmallCustomers.AutoGenerateColumns = false;
            this.dgvSmallCustomers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSmallCustomers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSmallCustomers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSmallCustomers.DataSource = this.smallCustomersBindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSmallCustomers.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSmallCustomers.Name = "dgvSmallCustomers";
            this.dgvSmallCustomers.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSmallCustomers.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvSmallCustomers.RowHeadersVisible = false;
            this.dgvSmallCustomers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSmallCustomers.Tag = "0";
            // 
            // smallCustomersBindingSource
            // 
            this.smallCustomersBindingSource.AllowNew = false;
            this.smallCustomersBindingSource.Sort = "";
            // 
            // pipelineBindingNavigator
            // 
            this.pipelineBindingNavigator.AddNewItem = null;
            this.pipelineBindingNavigator.BindingSource = this.pipelineBindingSource;
            this.pipelineBindingNavigator.CountItem = this.toolStripLabel1;
            this.pipelineBindingNavigator.CountItemFormat = "van {0}";
            this.pipelineBindingNavigator.DeleteItem = null;
            this.pipelineBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.pipelineBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator3,
            this.toolStripTextBox1,
            this.toolStripLabel1,
            this.toolStripSeparator4,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator5,
            this.btnDeletePipeline,
            this.toolStripSeparator6,
            this.toolStripButton6,
            this.toolStripButton7,
            this.toolStripSeparator7,
            this.btnLocatePipeline,
            this.toolStripSeparator27,
            this.btnColorPipeline,
            this.btnRemoveMarkings1,
            this.btnSelectMarkedPipelines});
            resources.ApplyResources(this.pipelineBindingNavigator, "pipelineBindingNavigator");
            this.pipelineBindingNavigator.MoveFirstItem = this.toolStripButton1;
            this.pipelineBindingNavigator.MoveLastItem = this.toolStripButton4;
            this.pipelineBindingNavigator.MoveNextItem = this.toolStripButton3;
            this.pipelineBindingNavigator.MovePreviousItem = this.toolStripButton2;
            this.pipelineBindingNavigator.Name = "pipelineBindingNavigator";
            this.pipelineBindingNavigator.PositionItem = this.toolStripTextBox1;
            // 
            // pipelineBindingSource
            // 
            this.pipelineBindingSource.AllowNew = false;
            this.pipelineBindingSource.Sort = "";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripTextBox1
            // 
            resources.ApplyResources(this.toolStripTextBox1, "toolStripTextBox1");
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // btnDeletePipeline
            // 
            this.btnDeletePipeline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeletePipeline, "btnDeletePipeline");
            this.btnDeletePipeline.Name = "btnDeletePipeline";
            this.btnDeletePipeline.Click += new System.EventHandler(this.btnDeletePipeline_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton6, "toolStripButton6");
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton7, "toolStripButton7");
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // btnLocatePipeline
            // 
            resources.ApplyResources(this.btnLocatePipeline, "btnLocatePipeline");
            this.btnLocatePipeline.Name = "btnLocatePipeline";
            this.btnLocatePipeline.Click += new System.EventHandler(this.btnLocatePipeline_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            resources.ApplyResources(this.toolStripSeparator27, "toolStripSeparator27");
            // 
            // btnColorPipeline
            // 
            this.btnColorPipeline.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorPipeline, "btnColorPipeline");
            this.btnColorPipeline.Name = "btnColorPipeline";
            this.btnColorPipeline.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings1
            // 
            this.btnRemoveMarkings1.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings1, "btnRemoveMarkings1");
            this.btnRemoveMarkings1.Name = "btnRemoveMarkings1";
            this.btnRemoveMarkings1.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedPipelines
            // 
            this.btnSelectMarkedPipelines.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedPipelines, "btnSelectMarkedPipelines");
            this.btnSelectMarkedPipelines.Name = "btnSelectMarkedPipelines";
            this.btnSelectMarkedPipelines.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // btnApplyBulkPipeline
            // 
            resources.ApplyResources(this.btnApplyBulkPipeline, "btnApplyBulkPipeline");
            this.btnApplyBulkPipeline.Name = "btnApplyBulkPipeline";
            this.btnApplyBulkPipeline.UseVisualStyleBackColor = true;
            this.btnApplyBulkPipeline.Click += new System.EventHandler(this.btnApplyBulkPipeline_Click);
            // 
            // pnlPipeline
            // 
            resources.ApplyResources(this.pnlPipeline, "pnlPipeline");
            this.pnlPipeline.Controls.Add(this.chkPipelineYear);
            this.pnlPipeline.Controls.Add(this.chkPipelineState);
            this.pnlPipeline.Controls.Add(this.chkPipelineLength);
            this.pnlPipeline.Controls.Add(this.chkPipelineMaterial);
            this.pnlPipeline.Controls.Add(this.chkPipelineName);
            this.pnlPipeline.Controls.Add(this.btnPipelineMaterial);
            this.pnlPipeline.Controls.Add(this.edtPipelineDiameter);
            this.pnlPipeline.Controls.Add(this.edtPipelineMaterial);
            this.pnlPipeline.Controls.Add(this.edtPipelineYear);
            this.pnlPipeline.Controls.Add(this.cbxPipelineState);
            this.pnlPipeline.Controls.Add(this.edtPipelineLength);
            this.pnlPipeline.Controls.Add(this.edtPipelineName);
            this.pnlPipeline.Controls.Add(this.label3);
            this.pnlPipeline.Name = "pnlPipeline";
            // 
            // chkPipelineYear
            // 
            resources.ApplyResources(this.chkPipelineYear, "chkPipelineYear");
            this.chkPipelineYear.Name = "chkPipelineYear";
            this.chkPipelineYear.Tag = "5";
            this.chkPipelineYear.UseVisualStyleBackColor = true;
            this.chkPipelineYear.CheckedChanged += new System.EventHandler(this.PipelineItems_CheckChanged);
            // 
            // chkPipelineState
            // 
            resources.ApplyResources(this.chkPipelineState, "chkPipelineState");
            this.chkPipelineState.Name = "chkPipelineState";
            this.chkPipelineState.Tag = "4";
            this.chkPipelineState.UseVisualStyleBackColor = true;
            this.chkPipelineState.CheckedChanged += new System.EventHandler(this.PipelineItems_CheckChanged);
            // 
            // chkPipelineLength
            // 
            resources.ApplyResources(this.chkPipelineLength, "chkPipelineLength");
            this.chkPipelineLength.Name = "chkPipelineLength";
            this.chkPipelineLength.Tag = "3";
            this.chkPipelineLength.UseVisualStyleBackColor = true;
            this.chkPipelineLength.CheckedChanged += new System.EventHandler(this.PipelineItems_CheckChanged);
            // 
            // chkPipelineMaterial
            // 
            resources.ApplyResources(this.chkPipelineMaterial, "chkPipelineMaterial");
            this.chkPipelineMaterial.Name = "chkPipelineMaterial";
            this.chkPipelineMaterial.Tag = "2";
            this.chkPipelineMaterial.UseVisualStyleBackColor = true;
            this.chkPipelineMaterial.CheckedChanged += new System.EventHandler(this.chkPipelineMaterial_CheckedChanged);
            // 
            // chkPipelineName
            // 
            resources.ApplyResources(this.chkPipelineName, "chkPipelineName");
            this.chkPipelineName.Name = "chkPipelineName";
            this.chkPipelineName.Tag = "1";
            this.chkPipelineName.UseVisualStyleBackColor = true;
            this.chkPipelineName.CheckedChanged += new System.EventHandler(this.PipelineItems_CheckChanged);
            // 
            // btnPipelineMaterial
            // 
            this.btnPipelineMaterial.CausesValidation = false;
            resources.ApplyResources(this.btnPipelineMaterial, "btnPipelineMaterial");
            this.btnPipelineMaterial.Name = "btnPipelineMaterial";
            this.btnPipelineMaterial.Tag = "2";
            this.btnPipelineMaterial.UseVisualStyleBackColor = true;
            this.btnPipelineMaterial.Click += new System.EventHandler(this.btnPipelineMaterial_Click);
            this.btnPipelineMaterial.Validating += new System.ComponentModel.CancelEventHandler(this.btnPipelineMaterial_Validating);
            this.btnPipelineMaterial.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // edtPipelineDiameter
            // 
            resources.ApplyResources(this.edtPipelineDiameter, "edtPipelineDiameter");
            this.edtPipelineDiameter.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.edtPipelineDiameter.Name = "edtPipelineDiameter";
            // 
            // edtPipelineMaterial
            // 
            resources.ApplyResources(this.edtPipelineMaterial, "edtPipelineMaterial");
            this.edtPipelineMaterial.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.edtPipelineMaterial.Name = "edtPipelineMaterial";
            // 
            // edtPipelineYear
            // 
            this.edtPipelineYear.CausesValidation = false;
            resources.ApplyResources(this.edtPipelineYear, "edtPipelineYear");
            this.edtPipelineYear.Name = "edtPipelineYear";
            this.edtPipelineYear.Tag = "5";
            this.edtPipelineYear.Validating += new System.ComponentModel.CancelEventHandler(this.YearValidating);
            this.edtPipelineYear.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // cbxPipelineState
            // 
            this.cbxPipelineState.CausesValidation = false;
            this.cbxPipelineState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxPipelineState, "cbxPipelineState");
            this.cbxPipelineState.FormattingEnabled = true;
            this.cbxPipelineState.Name = "cbxPipelineState";
            this.cbxPipelineState.Tag = "4";
            this.cbxPipelineState.Validating += new System.ComponentModel.CancelEventHandler(this.RequiredField);
            this.cbxPipelineState.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // edtPipelineLength
            // 
            this.edtPipelineLength.CausesValidation = false;
            resources.ApplyResources(this.edtPipelineLength, "edtPipelineLength");
            this.edtPipelineLength.Name = "edtPipelineLength";
            this.edtPipelineLength.Tag = "3";
            this.edtPipelineLength.Validating += new System.ComponentModel.CancelEventHandler(this.LengthValidating);
            this.edtPipelineLength.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // edtPipelineName
            // 
            this.edtPipelineName.CausesValidation = false;
            resources.ApplyResources(this.edtPipelineName, "edtPipelineName");
            this.edtPipelineName.Name = "edtPipelineName";
            this.edtPipelineName.Tag = "1";
            this.edtPipelineName.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dgvPipelines
            // 
            this.dgvPipelines.AllowUserToAddRows = false;
            this.dgvPipelines.AllowUserToDeleteRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Silver;
            this.dgvPipelines.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dgvPipelines, "dgvPipelines");
            this.dgvPipelines.AutoGenerateColumns = false;
            this.dgvPipelines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPipelines.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPipelines.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvPipelines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPipelines.DataSource = this.pipelineBindingSource;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPipelines.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgvPipelines.Name = "dgvPipelines";
            this.dgvPipelines.ReadOnly = true;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPipelines.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvPipelines.RowHeadersVisible = false;
            this.dgvPipelines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPipelines.Tag = "1";
            this.dgvPipelines.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvPipelines.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvPipelines.SelectionChanged += new System.EventHandler(this.dgvPipelines_SelectionChanged);
            this.dgvPipelines.Click += new System.EventHandler(this.dgvPipelines_Click);
            this.dgvPipelines.DoubleClick += new System.EventHandler(this.dgvPipelines_DoubleClick);
            this.dgvPipelines.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvPipelines_KeyDown);
            this.dgvPipelines.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblStationTotals);
            this.tabPage2.Controls.Add(this.btnApplyBulkStation);
            this.tabPage2.Controls.Add(this.stationBindingNavigator);
            this.tabPage2.Controls.Add(this.pnlStation);
            this.tabPage2.Controls.Add(this.dgvStations);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // lblStationTotals
            // 
            resources.ApplyResources(this.lblStationTotals, "lblStationTotals");
            this.lblStationTotals.Name = "lblStationTotals";
            // 
            // btnApplyBulkStation
            // 
            resources.ApplyResources(this.btnApplyBulkStation, "btnApplyBulkStation");
            this.btnApplyBulkStation.Name = "btnApplyBulkStation";
            this.btnApplyBulkStation.UseVisualStyleBackColor = true;
            this.btnApplyBulkStation.Click += new System.EventHandler(this.btnApplyBulkStation_Click);
            // 
            // stationBindingNavigator
            // 
            this.stationBindingNavigator.AddNewItem = null;
            this.stationBindingNavigator.BindingSource = this.stationBindingSource;
            this.stationBindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.stationBindingNavigator.CountItemFormat = "van {0}";
            this.stationBindingNavigator.DeleteItem = null;
            this.stationBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.stationBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.btnDeleteStation,
            this.toolStripSeparator1,
            this.buttonIncreaseDecimal,
            this.buttonDecreaseDecimal,
            this.toolStripSeparator2,
            this.btnLocateStation,
            this.toolStripSeparator28,
            this.btnColorStation,
            this.btnRemoveMarkings2,
            this.btnSelectMarkedStations});
            resources.ApplyResources(this.stationBindingNavigator, "stationBindingNavigator");
            this.stationBindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.stationBindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.stationBindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.stationBindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.stationBindingNavigator.Name = "stationBindingNavigator";
            this.stationBindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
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
            // btnDeleteStation
            // 
            this.btnDeleteStation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteStation, "btnDeleteStation");
            this.btnDeleteStation.Name = "btnDeleteStation";
            this.btnDeleteStation.Click += new System.EventHandler(this.btnDeleteStation_Click);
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
            this.buttonIncreaseDecimal.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // buttonDecreaseDecimal
            // 
            this.buttonDecreaseDecimal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.buttonDecreaseDecimal, "buttonDecreaseDecimal");
            this.buttonDecreaseDecimal.Name = "buttonDecreaseDecimal";
            this.buttonDecreaseDecimal.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnLocateStation
            // 
            resources.ApplyResources(this.btnLocateStation, "btnLocateStation");
            this.btnLocateStation.Name = "btnLocateStation";
            this.btnLocateStation.Click += new System.EventHandler(this.btnLocateStation_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            resources.ApplyResources(this.toolStripSeparator28, "toolStripSeparator28");
            // 
            // btnColorStation
            // 
            this.btnColorStation.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorStation, "btnColorStation");
            this.btnColorStation.Name = "btnColorStation";
            this.btnColorStation.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings2
            // 
            this.btnRemoveMarkings2.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings2, "btnRemoveMarkings2");
            this.btnRemoveMarkings2.Name = "btnRemoveMarkings2";
            this.btnRemoveMarkings2.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedStations
            // 
            this.btnSelectMarkedStations.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedStations, "btnSelectMarkedStations");
            this.btnSelectMarkedStations.Name = "btnSelectMarkedStations";
            this.btnSelectMarkedStations.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // pnlStation
            // 
            resources.ApplyResources(this.pnlStation, "pnlStation");
            this.pnlStation.Controls.Add(this.chkStationState);
            this.pnlStation.Controls.Add(this.edtStationQmax);
            this.pnlStation.Controls.Add(this.chkStationQmax);
            this.pnlStation.Controls.Add(this.edtStationQmin);
            this.pnlStation.Controls.Add(this.chkStationQmin);
            this.pnlStation.Controls.Add(this.edtStationPin);
            this.pnlStation.Controls.Add(this.chkStationReferenceValve);
            this.pnlStation.Controls.Add(this.cbxStationRegulator);
            this.pnlStation.Controls.Add(this.chkStationPin);
            this.pnlStation.Controls.Add(this.edtStationReferenceValve);
            this.pnlStation.Controls.Add(this.chkStationRegulator);
            this.pnlStation.Controls.Add(this.cbxStationState);
            this.pnlStation.Controls.Add(this.chkStationPout);
            this.pnlStation.Controls.Add(this.edtStationPout);
            this.pnlStation.Controls.Add(this.chkStationName);
            this.pnlStation.Controls.Add(this.edtStationName);
            this.pnlStation.Name = "pnlStation";
            // 
            // chkStationState
            // 
            resources.ApplyResources(this.chkStationState, "chkStationState");
            this.chkStationState.Name = "chkStationState";
            this.chkStationState.Tag = "8";
            this.chkStationState.UseVisualStyleBackColor = true;
            this.chkStationState.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationQmax
            // 
            this.edtStationQmax.CausesValidation = false;
            resources.ApplyResources(this.edtStationQmax, "edtStationQmax");
            this.edtStationQmax.Name = "edtStationQmax";
            this.edtStationQmax.Tag = "7";
            this.edtStationQmax.Validating += new System.ComponentModel.CancelEventHandler(this.edtStationQmax_Validating);
            this.edtStationQmax.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationQmax
            // 
            resources.ApplyResources(this.chkStationQmax, "chkStationQmax");
            this.chkStationQmax.Name = "chkStationQmax";
            this.chkStationQmax.Tag = "7";
            this.chkStationQmax.UseVisualStyleBackColor = true;
            this.chkStationQmax.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationQmin
            // 
            this.edtStationQmin.CausesValidation = false;
            resources.ApplyResources(this.edtStationQmin, "edtStationQmin");
            this.edtStationQmin.Name = "edtStationQmin";
            this.edtStationQmin.Tag = "6";
            this.edtStationQmin.Validating += new System.ComponentModel.CancelEventHandler(this.edtStationQmin_Validating);
            this.edtStationQmin.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationQmin
            // 
            resources.ApplyResources(this.chkStationQmin, "chkStationQmin");
            this.chkStationQmin.Name = "chkStationQmin";
            this.chkStationQmin.Tag = "6";
            this.chkStationQmin.UseVisualStyleBackColor = true;
            this.chkStationQmin.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationPin
            // 
            this.edtStationPin.CausesValidation = false;
            resources.ApplyResources(this.edtStationPin, "edtStationPin");
            this.edtStationPin.Name = "edtStationPin";
            this.edtStationPin.Tag = "4";
            this.edtStationPin.Validating += new System.ComponentModel.CancelEventHandler(this.edtStationPin_Validating);
            this.edtStationPin.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationReferenceValve
            // 
            resources.ApplyResources(this.chkStationReferenceValve, "chkStationReferenceValve");
            this.chkStationReferenceValve.Name = "chkStationReferenceValve";
            this.chkStationReferenceValve.Tag = "5";
            this.chkStationReferenceValve.UseVisualStyleBackColor = true;
            this.chkStationReferenceValve.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // cbxStationRegulator
            // 
            this.cbxStationRegulator.CausesValidation = false;
            this.cbxStationRegulator.DataSource = this.regulatorBindingSource;
            this.cbxStationRegulator.DisplayMember = "name";
            this.cbxStationRegulator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxStationRegulator, "cbxStationRegulator");
            this.cbxStationRegulator.FormattingEnabled = true;
            this.cbxStationRegulator.Name = "cbxStationRegulator";
            this.cbxStationRegulator.Tag = "3";
            this.cbxStationRegulator.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // regulatorBindingSource
            // 
            this.regulatorBindingSource.DataSource = typeof(Regulator);
            // 
            // chkStationPin
            // 
            resources.ApplyResources(this.chkStationPin, "chkStationPin");
            this.chkStationPin.Name = "chkStationPin";
            this.chkStationPin.Tag = "4";
            this.chkStationPin.UseVisualStyleBackColor = true;
            this.chkStationPin.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationReferenceValve
            // 
            this.edtStationReferenceValve.CausesValidation = false;
            resources.ApplyResources(this.edtStationReferenceValve, "edtStationReferenceValve");
            this.edtStationReferenceValve.Name = "edtStationReferenceValve";
            this.edtStationReferenceValve.Tag = "5";
            this.edtStationReferenceValve.Validating += new System.ComponentModel.CancelEventHandler(this.edtStationReferenceValve_Validating);
            this.edtStationReferenceValve.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationRegulator
            // 
            resources.ApplyResources(this.chkStationRegulator, "chkStationRegulator");
            this.chkStationRegulator.Name = "chkStationRegulator";
            this.chkStationRegulator.Tag = "3";
            this.chkStationRegulator.UseVisualStyleBackColor = true;
            this.chkStationRegulator.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // cbxStationState
            // 
            this.cbxStationState.CausesValidation = false;
            this.cbxStationState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxStationState, "cbxStationState");
            this.cbxStationState.FormattingEnabled = true;
            this.cbxStationState.Items.AddRange(new object[] {
            resources.GetString("cbxStationState.Items"),
            resources.GetString("cbxStationState.Items1")});
            this.cbxStationState.Name = "cbxStationState";
            this.cbxStationState.Tag = "8";
            this.cbxStationState.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationPout
            // 
            resources.ApplyResources(this.chkStationPout, "chkStationPout");
            this.chkStationPout.Name = "chkStationPout";
            this.chkStationPout.Tag = "2";
            this.chkStationPout.UseVisualStyleBackColor = true;
            this.chkStationPout.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationPout
            // 
            this.edtStationPout.CausesValidation = false;
            resources.ApplyResources(this.edtStationPout, "edtStationPout");
            this.edtStationPout.Name = "edtStationPout";
            this.edtStationPout.Tag = "2";
            this.edtStationPout.Validating += new System.ComponentModel.CancelEventHandler(this.edtStationPout_Validating);
            this.edtStationPout.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkStationName
            // 
            resources.ApplyResources(this.chkStationName, "chkStationName");
            this.chkStationName.Name = "chkStationName";
            this.chkStationName.Tag = "1";
            this.chkStationName.UseVisualStyleBackColor = true;
            this.chkStationName.CheckedChanged += new System.EventHandler(this.chkStationItem_CheckedChanged);
            // 
            // edtStationName
            // 
            this.edtStationName.CausesValidation = false;
            resources.ApplyResources(this.edtStationName, "edtStationName");
            this.edtStationName.Name = "edtStationName";
            this.edtStationName.Tag = "1";
            this.edtStationName.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // dgvStations
            // 
            this.dgvStations.AllowUserToAddRows = false;
            this.dgvStations.AllowUserToDeleteRows = false;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.Silver;
            this.dgvStations.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.dgvStations, "dgvStations");
            this.dgvStations.AutoGenerateColumns = false;
            this.dgvStations.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvStations.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgvStations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStations.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvStations.DataSource = this.stationBindingSource;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvStations.DefaultCellStyle = dataGridViewCellStyle11;
            this.dgvStations.Name = "dgvStations";
            this.dgvStations.ReadOnly = true;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvStations.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dgvStations.RowHeadersVisible = false;
            this.dgvStations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStations.Tag = "1";
            this.dgvStations.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvStations.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvStations.SelectionChanged += new System.EventHandler(this.dgvStations_SelectionChanged);
            this.dgvStations.Click += new System.EventHandler(this.dgvStations_Click);
            this.dgvStations.DoubleClick += new System.EventHandler(this.dgvStations_DoubleClick);
            this.dgvStations.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvStations_KeyUp);
            this.dgvStations.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblValveTotals);
            this.tabPage3.Controls.Add(this.btnApplyBulkValve);
            this.tabPage3.Controls.Add(this.valveBindingNavigator);
            this.tabPage3.Controls.Add(this.pnlValve);
            this.tabPage3.Controls.Add(this.dgvValves);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // lblValveTotals
            // 
            resources.ApplyResources(this.lblValveTotals, "lblValveTotals");
            this.lblValveTotals.Name = "lblValveTotals";
            // 
            // btnApplyBulkValve
            // 
            resources.ApplyResources(this.btnApplyBulkValve, "btnApplyBulkValve");
            this.btnApplyBulkValve.Name = "btnApplyBulkValve";
            this.btnApplyBulkValve.UseVisualStyleBackColor = true;
            this.btnApplyBulkValve.Click += new System.EventHandler(this.btnApplyBulkValve_Click);
            // 
            // valveBindingNavigator
            // 
            this.valveBindingNavigator.AddNewItem = null;
            this.valveBindingNavigator.BindingSource = this.valveBindingSource;
            this.valveBindingNavigator.CountItem = this.toolStripLabel3;
            this.valveBindingNavigator.CountItemFormat = "van {0}";
            this.valveBindingNavigator.DeleteItem = null;
            this.valveBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.valveBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton17,
            this.toolStripButton18,
            this.toolStripSeparator13,
            this.toolStripTextBox3,
            this.toolStripLabel3,
            this.toolStripSeparator14,
            this.toolStripButton19,
            this.toolStripButton20,
            this.toolStripSeparator15,
            this.btnDeleteValve,
            this.toolStripSeparator16,
            this.btnLocateValve,
            this.toolStripSeparator29,
            this.btnColorValve,
            this.btnRemoveMarkings3,
            this.btnSelectMarkedValves});
            resources.ApplyResources(this.valveBindingNavigator, "valveBindingNavigator");
            this.valveBindingNavigator.MoveFirstItem = this.toolStripButton17;
            this.valveBindingNavigator.MoveLastItem = this.toolStripButton20;
            this.valveBindingNavigator.MoveNextItem = this.toolStripButton19;
            this.valveBindingNavigator.MovePreviousItem = this.toolStripButton18;
            this.valveBindingNavigator.Name = "valveBindingNavigator";
            this.valveBindingNavigator.PositionItem = this.toolStripTextBox3;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            resources.ApplyResources(this.toolStripLabel3, "toolStripLabel3");
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton17, "toolStripButton17");
            this.toolStripButton17.Name = "toolStripButton17";
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton18, "toolStripButton18");
            this.toolStripButton18.Name = "toolStripButton18";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // toolStripTextBox3
            // 
            resources.ApplyResources(this.toolStripTextBox3, "toolStripTextBox3");
            this.toolStripTextBox3.Name = "toolStripTextBox3";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton19, "toolStripButton19");
            this.toolStripButton19.Name = "toolStripButton19";
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton20, "toolStripButton20");
            this.toolStripButton20.Name = "toolStripButton20";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // btnDeleteValve
            // 
            this.btnDeleteValve.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteValve, "btnDeleteValve");
            this.btnDeleteValve.Name = "btnDeleteValve";
            this.btnDeleteValve.Click += new System.EventHandler(this.btnDeleteValve_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // btnLocateValve
            // 
            resources.ApplyResources(this.btnLocateValve, "btnLocateValve");
            this.btnLocateValve.Name = "btnLocateValve";
            this.btnLocateValve.Click += new System.EventHandler(this.btnLocateValve_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            resources.ApplyResources(this.toolStripSeparator29, "toolStripSeparator29");
            // 
            // btnColorValve
            // 
            this.btnColorValve.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorValve, "btnColorValve");
            this.btnColorValve.Name = "btnColorValve";
            this.btnColorValve.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings3
            // 
            this.btnRemoveMarkings3.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings3, "btnRemoveMarkings3");
            this.btnRemoveMarkings3.Name = "btnRemoveMarkings3";
            this.btnRemoveMarkings3.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedValves
            // 
            this.btnSelectMarkedValves.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedValves, "btnSelectMarkedValves");
            this.btnSelectMarkedValves.Name = "btnSelectMarkedValves";
            this.btnSelectMarkedValves.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // pnlValve
            // 
            resources.ApplyResources(this.pnlValve, "pnlValve");
            this.pnlValve.Controls.Add(this.chkValveState);
            this.pnlValve.Controls.Add(this.cbxValveState);
            this.pnlValve.Controls.Add(this.chkValveName);
            this.pnlValve.Controls.Add(this.edtValveName);
            this.pnlValve.Name = "pnlValve";
            // 
            // chkValveState
            // 
            resources.ApplyResources(this.chkValveState, "chkValveState");
            this.chkValveState.Name = "chkValveState";
            this.chkValveState.Tag = "2";
            this.chkValveState.UseVisualStyleBackColor = true;
            this.chkValveState.CheckedChanged += new System.EventHandler(this.chkValveState_CheckedChanged);
            // 
            // cbxValveState
            // 
            this.cbxValveState.CausesValidation = false;
            this.cbxValveState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxValveState, "cbxValveState");
            this.cbxValveState.FormattingEnabled = true;
            this.cbxValveState.Items.AddRange(new object[] {
            resources.GetString("cbxValveState.Items"),
            resources.GetString("cbxValveState.Items1")});
            this.cbxValveState.Name = "cbxValveState";
            this.cbxValveState.Tag = "2";
            this.cbxValveState.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkValveName
            // 
            resources.ApplyResources(this.chkValveName, "chkValveName");
            this.chkValveName.Name = "chkValveName";
            this.chkValveName.Tag = "1";
            this.chkValveName.UseVisualStyleBackColor = true;
            this.chkValveName.CheckedChanged += new System.EventHandler(this.chkValveName_CheckedChanged);
            // 
            // edtValveName
            // 
            this.edtValveName.CausesValidation = false;
            resources.ApplyResources(this.edtValveName, "edtValveName");
            this.edtValveName.Name = "edtValveName";
            this.edtValveName.Tag = "1";
            this.edtValveName.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // dgvValves
            // 
            this.dgvValves.AllowUserToAddRows = false;
            this.dgvValves.AllowUserToDeleteRows = false;
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.Silver;
            this.dgvValves.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.dgvValves, "dgvValves");
            this.dgvValves.AutoGenerateColumns = false;
            this.dgvValves.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvValves.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvValves.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvValves.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvValves.DataSource = this.valveBindingSource;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvValves.DefaultCellStyle = dataGridViewCellStyle19;
            this.dgvValves.Name = "dgvValves";
            this.dgvValves.ReadOnly = true;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvValves.RowHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dgvValves.RowHeadersVisible = false;
            this.dgvValves.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvValves.Tag = "1";
            this.dgvValves.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvValves.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvValves.SelectionChanged += new System.EventHandler(this.dgvValves_SelectionChanged);
            this.dgvValves.Click += new System.EventHandler(this.dgvValves_Click);
            this.dgvValves.DoubleClick += new System.EventHandler(this.dgvValves_DoubleClick);
            this.dgvValves.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.lblConsumerTotals);
            this.tabPage4.Controls.Add(this.btnApplyBulkConsumer);
            this.tabPage4.Controls.Add(this.nodeConsumerBindingNavigator);
            this.tabPage4.Controls.Add(this.pnlConsumer);
            this.tabPage4.Controls.Add(this.dgvConsumers);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // lblConsumerTotals
            // 
            resources.ApplyResources(this.lblConsumerTotals, "lblConsumerTotals");
            this.lblConsumerTotals.Name = "lblConsumerTotals";
            // 
            // btnApplyBulkConsumer
            // 
            resources.ApplyResources(this.btnApplyBulkConsumer, "btnApplyBulkConsumer");
            this.btnApplyBulkConsumer.Name = "btnApplyBulkConsumer";
            this.btnApplyBulkConsumer.UseVisualStyleBackColor = true;
            this.btnApplyBulkConsumer.Click += new System.EventHandler(this.btnApplyBulkConsumer_Click);
            // 
            // nodeConsumerBindingNavigator
            // 
            this.nodeConsumerBindingNavigator.AddNewItem = null;
            this.nodeConsumerBindingNavigator.BindingSource = this.nodeConsumerBindingSource;
            this.nodeConsumerBindingNavigator.CountItem = this.toolStripLabel4;
            this.nodeConsumerBindingNavigator.CountItemFormat = "van {0}";
            this.nodeConsumerBindingNavigator.DeleteItem = null;
            this.nodeConsumerBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.nodeConsumerBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton23,
            this.toolStripButton24,
            this.toolStripSeparator17,
            this.toolStripTextBox4,
            this.toolStripLabel4,
            this.toolStripSeparator18,
            this.toolStripButton25,
            this.toolStripButton26,
            this.toolStripSeparator19,
            this.btnDeleteConsumer,
            this.toolStripSeparator20,
            this.toolStripButton28,
            this.toolStripButton29,
            this.toolStripSeparator21,
            this.btnLocateConsumer,
            this.toolStripSeparator30,
            this.btnColorConsumer,
            this.btnRemoveMarkings4,
            this.btnSelectMarkedConsumers});
            resources.ApplyResources(this.nodeConsumerBindingNavigator, "nodeConsumerBindingNavigator");
            this.nodeConsumerBindingNavigator.MoveFirstItem = this.toolStripButton23;
            this.nodeConsumerBindingNavigator.MoveLastItem = this.toolStripButton26;
            this.nodeConsumerBindingNavigator.MoveNextItem = this.toolStripButton25;
            this.nodeConsumerBindingNavigator.MovePreviousItem = this.toolStripButton24;
            this.nodeConsumerBindingNavigator.Name = "nodeConsumerBindingNavigator";
            this.nodeConsumerBindingNavigator.PositionItem = this.toolStripTextBox4;
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            resources.ApplyResources(this.toolStripLabel4, "toolStripLabel4");
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton23, "toolStripButton23");
            this.toolStripButton23.Name = "toolStripButton23";
            // 
            // toolStripButton24
            // 
            this.toolStripButton24.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton24, "toolStripButton24");
            this.toolStripButton24.Name = "toolStripButton24";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // toolStripTextBox4
            // 
            resources.ApplyResources(this.toolStripTextBox4, "toolStripTextBox4");
            this.toolStripTextBox4.Name = "toolStripTextBox4";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // toolStripButton25
            // 
            this.toolStripButton25.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton25, "toolStripButton25");
            this.toolStripButton25.Name = "toolStripButton25";
            // 
            // toolStripButton26
            // 
            this.toolStripButton26.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton26, "toolStripButton26");
            this.toolStripButton26.Name = "toolStripButton26";
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // btnDeleteConsumer
            // 
            this.btnDeleteConsumer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteConsumer, "btnDeleteConsumer");
            this.btnDeleteConsumer.Name = "btnDeleteConsumer";
            this.btnDeleteConsumer.Click += new System.EventHandler(this.btnDeleteConsumer_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            // 
            // toolStripButton28
            // 
            this.toolStripButton28.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton28, "toolStripButton28");
            this.toolStripButton28.Name = "toolStripButton28";
            this.toolStripButton28.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton29
            // 
            this.toolStripButton29.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton29, "toolStripButton29");
            this.toolStripButton29.Name = "toolStripButton29";
            this.toolStripButton29.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // btnLocateConsumer
            // 
            resources.ApplyResources(this.btnLocateConsumer, "btnLocateConsumer");
            this.btnLocateConsumer.Name = "btnLocateConsumer";
            this.btnLocateConsumer.Click += new System.EventHandler(this.btnLocateConsumer_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            resources.ApplyResources(this.toolStripSeparator30, "toolStripSeparator30");
            // 
            // btnColorConsumer
            // 
            this.btnColorConsumer.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorConsumer, "btnColorConsumer");
            this.btnColorConsumer.Name = "btnColorConsumer";
            this.btnColorConsumer.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings4
            // 
            this.btnRemoveMarkings4.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings4, "btnRemoveMarkings4");
            this.btnRemoveMarkings4.Name = "btnRemoveMarkings4";
            this.btnRemoveMarkings4.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedConsumers
            // 
            this.btnSelectMarkedConsumers.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedConsumers, "btnSelectMarkedConsumers");
            this.btnSelectMarkedConsumers.Name = "btnSelectMarkedConsumers";
            this.btnSelectMarkedConsumers.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // pnlConsumer
            // 
            resources.ApplyResources(this.pnlConsumer, "pnlConsumer");
            this.pnlConsumer.Controls.Add(this.chkConsumerDefinition);
            this.pnlConsumer.Controls.Add(this.cbxConsumerDefinition);
            this.pnlConsumer.Controls.Add(this.chkConsumerQ);
            this.pnlConsumer.Controls.Add(this.edtConsumerQ);
            this.pnlConsumer.Controls.Add(this.chkConsumerName);
            this.pnlConsumer.Controls.Add(this.edtConsumerName);
            this.pnlConsumer.Name = "pnlConsumer";
            // 
            // chkConsumerDefinition
            // 
            resources.ApplyResources(this.chkConsumerDefinition, "chkConsumerDefinition");
            this.chkConsumerDefinition.Name = "chkConsumerDefinition";
            this.chkConsumerDefinition.Tag = "3";
            this.chkConsumerDefinition.UseVisualStyleBackColor = true;
            this.chkConsumerDefinition.CheckedChanged += new System.EventHandler(this.ConsumerItem_CheckedChanged);
            // 
            // cbxConsumerDefinition
            // 
            this.cbxConsumerDefinition.CausesValidation = false;
            this.cbxConsumerDefinition.DataSource = this.largeCustomerDefinitionsBindingSource;
            this.cbxConsumerDefinition.DisplayMember = "name";
            this.cbxConsumerDefinition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxConsumerDefinition, "cbxConsumerDefinition");
            this.cbxConsumerDefinition.FormattingEnabled = true;
            this.cbxConsumerDefinition.Name = "cbxConsumerDefinition";
            this.cbxConsumerDefinition.Tag = "3";
            this.cbxConsumerDefinition.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // largeCustomerDefinitionsBindingSource
            // 
            this.largeCustomerDefinitionsBindingSource.DataSource = typeof(LargeCustomerDefinition);
            // 
            // chkConsumerQ
            // 
            resources.ApplyResources(this.chkConsumerQ, "chkConsumerQ");
            this.chkConsumerQ.Name = "chkConsumerQ";
            this.chkConsumerQ.Tag = "2";
            this.chkConsumerQ.UseVisualStyleBackColor = true;
            this.chkConsumerQ.CheckedChanged += new System.EventHandler(this.ConsumerItem_CheckedChanged);
            // 
            // edtConsumerQ
            // 
            this.edtConsumerQ.CausesValidation = false;
            resources.ApplyResources(this.edtConsumerQ, "edtConsumerQ");
            this.edtConsumerQ.Name = "edtConsumerQ";
            this.edtConsumerQ.Tag = "2";
            this.edtConsumerQ.Validating += new System.ComponentModel.CancelEventHandler(this.edtConsumerQ_Validating);
            this.edtConsumerQ.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkConsumerName
            // 
            resources.ApplyResources(this.chkConsumerName, "chkConsumerName");
            this.chkConsumerName.Name = "chkConsumerName";
            this.chkConsumerName.Tag = "1";
            this.chkConsumerName.UseVisualStyleBackColor = true;
            this.chkConsumerName.CheckedChanged += new System.EventHandler(this.ConsumerItem_CheckedChanged);
            // 
            // edtConsumerName
            // 
            this.edtConsumerName.CausesValidation = false;
            resources.ApplyResources(this.edtConsumerName, "edtConsumerName");
            this.edtConsumerName.Name = "edtConsumerName";
            this.edtConsumerName.Tag = "1";
            this.edtConsumerName.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // dgvConsumers
            // 
            this.dgvConsumers.AllowUserToAddRows = false;
            this.dgvConsumers.AllowUserToDeleteRows = false;
            dataGridViewCellStyle25.BackColor = System.Drawing.Color.Silver;
            this.dgvConsumers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle25;
            resources.ApplyResources(this.dgvConsumers, "dgvConsumers");
            this.dgvConsumers.AutoGenerateColumns = false;
            this.dgvConsumers.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle26.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle26.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsumers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle26;
            this.dgvConsumers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConsumers.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvConsumers.DataSource = this.nodeConsumerBindingSource;
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvConsumers.DefaultCellStyle = dataGridViewCellStyle27;
            this.dgvConsumers.Name = "dgvConsumers";
            this.dgvConsumers.ReadOnly = true;
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle28.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle28.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle28.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle28.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle28.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvConsumers.RowHeadersDefaultCellStyle = dataGridViewCellStyle28;
            this.dgvConsumers.RowHeadersVisible = false;
            this.dgvConsumers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvConsumers.Tag = "1";
            this.dgvConsumers.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvConsumers.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvConsumers.SelectionChanged += new System.EventHandler(this.dgvConsumers_SelectionChanged);
            this.dgvConsumers.Click += new System.EventHandler(this.dgvConsumers_Click);
            this.dgvConsumers.DoubleClick += new System.EventHandler(this.dgvConsumers_DoubleClick);
            this.dgvConsumers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvConsumers_KeyUp);
            this.dgvConsumers.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.lblProfileConsumerTotals);
            this.tabPage5.Controls.Add(this.btnApplyBulkProfileConsumer);
            this.tabPage5.Controls.Add(this.profileConsumerBindingNavigator);
            this.tabPage5.Controls.Add(this.pnlProfileConsumer);
            this.tabPage5.Controls.Add(this.dgvProfileConsumers);
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // lblProfileConsumerTotals
            // 
            resources.ApplyResources(this.lblProfileConsumerTotals, "lblProfileConsumerTotals");
            this.lblProfileConsumerTotals.Name = "lblProfileConsumerTotals";
            // 
            // btnApplyBulkProfileConsumer
            // 
            resources.ApplyResources(this.btnApplyBulkProfileConsumer, "btnApplyBulkProfileConsumer");
            this.btnApplyBulkProfileConsumer.Name = "btnApplyBulkProfileConsumer";
            this.btnApplyBulkProfileConsumer.UseVisualStyleBackColor = true;
            this.btnApplyBulkProfileConsumer.Click += new System.EventHandler(this.btnApplyBulkProfileConsumer_Click);
            // 
            // profileConsumerBindingNavigator
            // 
            this.profileConsumerBindingNavigator.AddNewItem = null;
            this.profileConsumerBindingNavigator.BindingSource = this.profileConsumerBindingSource;
            this.profileConsumerBindingNavigator.CountItem = this.toolStripLabel2;
            this.profileConsumerBindingNavigator.CountItemFormat = "van {0}";
            this.profileConsumerBindingNavigator.DeleteItem = null;
            this.profileConsumerBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.profileConsumerBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton9,
            this.toolStripButton10,
            this.toolStripSeparator8,
            this.toolStripTextBox2,
            this.toolStripLabel2,
            this.toolStripSeparator9,
            this.toolStripButton11,
            this.toolStripButton12,
            this.toolStripSeparator10,
            this.btnDeleteProfileConsumer,
            this.toolStripSeparator11,
            this.toolStripButton14,
            this.toolStripButton15,
            this.toolStripSeparator12,
            this.btnLocateProfileConsumer,
            this.toolStripSeparator31,
            this.btnColorProfileConsumer,
            this.btnRemoveMarkings5,
            this.btnSelectMarkedProfileConsumers});
            resources.ApplyResources(this.profileConsumerBindingNavigator, "profileConsumerBindingNavigator");
            this.profileConsumerBindingNavigator.MoveFirstItem = this.toolStripButton9;
            this.profileConsumerBindingNavigator.MoveLastItem = this.toolStripButton12;
            this.profileConsumerBindingNavigator.MoveNextItem = this.toolStripButton11;
            this.profileConsumerBindingNavigator.MovePreviousItem = this.toolStripButton10;
            this.profileConsumerBindingNavigator.Name = "profileConsumerBindingNavigator";
            this.profileConsumerBindingNavigator.PositionItem = this.toolStripTextBox2;
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton9, "toolStripButton9");
            this.toolStripButton9.Name = "toolStripButton9";
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton10, "toolStripButton10");
            this.toolStripButton10.Name = "toolStripButton10";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripTextBox2
            // 
            resources.ApplyResources(this.toolStripTextBox2, "toolStripTextBox2");
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton11, "toolStripButton11");
            this.toolStripButton11.Name = "toolStripButton11";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton12, "toolStripButton12");
            this.toolStripButton12.Name = "toolStripButton12";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // btnDeleteProfileConsumer
            // 
            this.btnDeleteProfileConsumer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteProfileConsumer, "btnDeleteProfileConsumer");
            this.btnDeleteProfileConsumer.Name = "btnDeleteProfileConsumer";
            this.btnDeleteProfileConsumer.Click += new System.EventHandler(this.btnDeleteProfileConsumer_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton14, "toolStripButton14");
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton15, "toolStripButton15");
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // btnLocateProfileConsumer
            // 
            resources.ApplyResources(this.btnLocateProfileConsumer, "btnLocateProfileConsumer");
            this.btnLocateProfileConsumer.Name = "btnLocateProfileConsumer";
            this.btnLocateProfileConsumer.Click += new System.EventHandler(this.btnLocateProfileConsumer_Click);
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            resources.ApplyResources(this.toolStripSeparator31, "toolStripSeparator31");
            // 
            // btnColorProfileConsumer
            // 
            this.btnColorProfileConsumer.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorProfileConsumer, "btnColorProfileConsumer");
            this.btnColorProfileConsumer.Name = "btnColorProfileConsumer";
            this.btnColorProfileConsumer.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings5
            // 
            this.btnRemoveMarkings5.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings5, "btnRemoveMarkings5");
            this.btnRemoveMarkings5.Name = "btnRemoveMarkings5";
            this.btnRemoveMarkings5.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedProfileConsumers
            // 
            this.btnSelectMarkedProfileConsumers.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedProfileConsumers, "btnSelectMarkedProfileConsumers");
            this.btnSelectMarkedProfileConsumers.Name = "btnSelectMarkedProfileConsumers";
            this.btnSelectMarkedProfileConsumers.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // pnlProfileConsumer
            // 
            resources.ApplyResources(this.pnlProfileConsumer, "pnlProfileConsumer");
            this.pnlProfileConsumer.Controls.Add(this.dtProfielConsumerTimeStamp);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerState);
            this.pnlProfileConsumer.Controls.Add(this.cbxProfileConsumerState);
            this.pnlProfileConsumer.Controls.Add(this.cbxProfileConsumerProfile);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerDefinition);
            this.pnlProfileConsumer.Controls.Add(this.edtProfileConsumerSYC);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerPeak);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerSYC);
            this.pnlProfileConsumer.Controls.Add(this.cbxProfileConsumerDefinition);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerTimestamp);
            this.pnlProfileConsumer.Controls.Add(this.edtProfileConsumerPeak);
            this.pnlProfileConsumer.Controls.Add(this.chkProfileConsumerProfile);
            this.pnlProfileConsumer.Name = "pnlProfileConsumer";
            // 
            // dtProfielConsumerTimeStamp
            // 
            resources.ApplyResources(this.dtProfielConsumerTimeStamp, "dtProfielConsumerTimeStamp");
            this.dtProfielConsumerTimeStamp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtProfielConsumerTimeStamp.Name = "dtProfielConsumerTimeStamp";
            this.dtProfielConsumerTimeStamp.Tag = "2";
            this.dtProfielConsumerTimeStamp.Value = new System.DateTime(2010, 12, 8, 12, 0, 0, 0);
            // 
            // chkProfileConsumerState
            // 
            resources.ApplyResources(this.chkProfileConsumerState, "chkProfileConsumerState");
            this.chkProfileConsumerState.Name = "chkProfileConsumerState";
            this.chkProfileConsumerState.Tag = "6";
            this.chkProfileConsumerState.UseVisualStyleBackColor = true;
            this.chkProfileConsumerState.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // cbxProfileConsumerState
            // 
            this.cbxProfileConsumerState.CausesValidation = false;
            this.cbxProfileConsumerState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxProfileConsumerState, "cbxProfileConsumerState");
            this.cbxProfileConsumerState.FormattingEnabled = true;
            this.cbxProfileConsumerState.Name = "cbxProfileConsumerState";
            this.cbxProfileConsumerState.Tag = "6";
            this.cbxProfileConsumerState.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // cbxProfileConsumerProfile
            // 
            this.cbxProfileConsumerProfile.CausesValidation = false;
            this.cbxProfileConsumerProfile.DataSource = this.profileBindingSource;
            this.cbxProfileConsumerProfile.DisplayMember = "name";
            resources.ApplyResources(this.cbxProfileConsumerProfile, "cbxProfileConsumerProfile");
            this.cbxProfileConsumerProfile.FormattingEnabled = true;
            this.cbxProfileConsumerProfile.Name = "cbxProfileConsumerProfile";
            this.cbxProfileConsumerProfile.Tag = "1";
            this.cbxProfileConsumerProfile.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // profileBindingSource
            // 
            this.profileBindingSource.AllowNew = false;
            this.profileBindingSource.DataSource = typeof(Profile);
            // 
            // chkProfileConsumerDefinition
            // 
            resources.ApplyResources(this.chkProfileConsumerDefinition, "chkProfileConsumerDefinition");
            this.chkProfileConsumerDefinition.Name = "chkProfileConsumerDefinition";
            this.chkProfileConsumerDefinition.Tag = "5";
            this.chkProfileConsumerDefinition.UseVisualStyleBackColor = true;
            this.chkProfileConsumerDefinition.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // edtProfileConsumerSYC
            // 
            this.edtProfileConsumerSYC.CausesValidation = false;
            resources.ApplyResources(this.edtProfileConsumerSYC, "edtProfileConsumerSYC");
            this.edtProfileConsumerSYC.Name = "edtProfileConsumerSYC";
            this.edtProfileConsumerSYC.Tag = "3";
            this.edtProfileConsumerSYC.Validating += new System.ComponentModel.CancelEventHandler(this.edtProfileConsumerSYC_Validating);
            this.edtProfileConsumerSYC.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkProfileConsumerPeak
            // 
            resources.ApplyResources(this.chkProfileConsumerPeak, "chkProfileConsumerPeak");
            this.chkProfileConsumerPeak.Name = "chkProfileConsumerPeak";
            this.chkProfileConsumerPeak.Tag = "4";
            this.chkProfileConsumerPeak.UseVisualStyleBackColor = true;
            this.chkProfileConsumerPeak.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // chkProfileConsumerSYC
            // 
            resources.ApplyResources(this.chkProfileConsumerSYC, "chkProfileConsumerSYC");
            this.chkProfileConsumerSYC.Name = "chkProfileConsumerSYC";
            this.chkProfileConsumerSYC.Tag = "3";
            this.chkProfileConsumerSYC.UseVisualStyleBackColor = true;
            this.chkProfileConsumerSYC.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // cbxProfileConsumerDefinition
            // 
            this.cbxProfileConsumerDefinition.CausesValidation = false;
            this.cbxProfileConsumerDefinition.DataSource = this.largeCustDefProfileBindingSource;
            this.cbxProfileConsumerDefinition.DisplayMember = "name";
            this.cbxProfileConsumerDefinition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxProfileConsumerDefinition, "cbxProfileConsumerDefinition");
            this.cbxProfileConsumerDefinition.FormattingEnabled = true;
            this.cbxProfileConsumerDefinition.Name = "cbxProfileConsumerDefinition";
            this.cbxProfileConsumerDefinition.Tag = "5";
            this.cbxProfileConsumerDefinition.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // largeCustDefProfileBindingSource
            // 
            this.largeCustDefProfileBindingSource.DataSource = typeof(LargeCustomerDefinition);
            // 
            // chkProfileConsumerTimestamp
            // 
            resources.ApplyResources(this.chkProfileConsumerTimestamp, "chkProfileConsumerTimestamp");
            this.chkProfileConsumerTimestamp.Name = "chkProfileConsumerTimestamp";
            this.chkProfileConsumerTimestamp.Tag = "2";
            this.chkProfileConsumerTimestamp.UseVisualStyleBackColor = true;
            this.chkProfileConsumerTimestamp.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // edtProfileConsumerPeak
            // 
            this.edtProfileConsumerPeak.CausesValidation = false;
            resources.ApplyResources(this.edtProfileConsumerPeak, "edtProfileConsumerPeak");
            this.edtProfileConsumerPeak.Name = "edtProfileConsumerPeak";
            this.edtProfileConsumerPeak.Tag = "4";
            this.edtProfileConsumerPeak.Validating += new System.ComponentModel.CancelEventHandler(this.edtProfileConsumerPeak_Validating);
            this.edtProfileConsumerPeak.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkProfileConsumerProfile
            // 
            resources.ApplyResources(this.chkProfileConsumerProfile, "chkProfileConsumerProfile");
            this.chkProfileConsumerProfile.Name = "chkProfileConsumerProfile";
            this.chkProfileConsumerProfile.Tag = "1";
            this.chkProfileConsumerProfile.UseVisualStyleBackColor = true;
            this.chkProfileConsumerProfile.CheckedChanged += new System.EventHandler(this.ProfileConsumerItem_CheckedChanged);
            // 
            // dgvProfileConsumers
            // 
            this.dgvProfileConsumers.AllowUserToAddRows = false;
            this.dgvProfileConsumers.AllowUserToDeleteRows = false;
            dataGridViewCellStyle29.BackColor = System.Drawing.Color.Silver;
            this.dgvProfileConsumers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(this.dgvProfileConsumers, "dgvProfileConsumers");
            this.dgvProfileConsumers.AutoGenerateColumns = false;
            this.dgvProfileConsumers.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle30.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle30.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle30.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle30.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProfileConsumers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle30;
            this.dgvProfileConsumers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProfileConsumers.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvProfileConsumers.DataSource = this.profileConsumerBindingSource;
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle31.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvProfileConsumers.DefaultCellStyle = dataGridViewCellStyle31;
            this.dgvProfileConsumers.Name = "dgvProfileConsumers";
            this.dgvProfileConsumers.ReadOnly = true;
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle32.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle32.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle32.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle32.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle32.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvProfileConsumers.RowHeadersDefaultCellStyle = dataGridViewCellStyle32;
            this.dgvProfileConsumers.RowHeadersVisible = false;
            this.dgvProfileConsumers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvProfileConsumers.Tag = "1";
            this.dgvProfileConsumers.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvProfileConsumers.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvProfileConsumers.SelectionChanged += new System.EventHandler(this.dgvProfileConsumers_SelectionChanged);
            this.dgvProfileConsumers.Click += new System.EventHandler(this.dgvProfileConsumers_Click);
            this.dgvProfileConsumers.DoubleClick += new System.EventHandler(this.dgvProfileConsumers_DoubleClick);
            this.dgvProfileConsumers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvProfileConsumers_KeyUp);
            this.dgvProfileConsumers.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.lblHeightTotals);
            this.tabPage6.Controls.Add(this.btnApplyBulkHeightNodes);
            this.tabPage6.Controls.Add(this.heightNodeBindingNavigator);
            this.tabPage6.Controls.Add(this.pnlHeightNode);
            this.tabPage6.Controls.Add(this.dgvHeights);
            resources.ApplyResources(this.tabPage6, "tabPage6");
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // lblHeightTotals
            // 
            resources.ApplyResources(this.lblHeightTotals, "lblHeightTotals");
            this.lblHeightTotals.Name = "lblHeightTotals";
            // 
            // btnApplyBulkHeightNodes
            // 
            resources.ApplyResources(this.btnApplyBulkHeightNodes, "btnApplyBulkHeightNodes");
            this.btnApplyBulkHeightNodes.Name = "btnApplyBulkHeightNodes";
            this.btnApplyBulkHeightNodes.UseVisualStyleBackColor = true;
            this.btnApplyBulkHeightNodes.Click += new System.EventHandler(this.btnApplyBulkHeightNodes_Click);
            // 
            // heightNodeBindingNavigator
            // 
            this.heightNodeBindingNavigator.AddNewItem = null;
            this.heightNodeBindingNavigator.BindingSource = this.heightNodeBindingSource;
            this.heightNodeBindingNavigator.CountItem = this.toolStripLabel5;
            this.heightNodeBindingNavigator.CountItemFormat = "van {0}";
            this.heightNodeBindingNavigator.DeleteItem = null;
            this.heightNodeBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.heightNodeBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton31,
            this.toolStripButton32,
            this.toolStripSeparator22,
            this.toolStripTextBox5,
            this.toolStripLabel5,
            this.toolStripSeparator23,
            this.toolStripButton33,
            this.toolStripButton34,
            this.toolStripSeparator24,
            this.btnDeleteHeight,
            this.toolStripSeparator25,
            this.toolStripButton36,
            this.toolStripButton37,
            this.toolStripSeparator26,
            this.btnLocateHeight,
            this.toolStripSeparator32,
            this.btnColorHeightNodes,
            this.btnRemoveMarkings6,
            this.btnSelectMarkedHeights});
            resources.ApplyResources(this.heightNodeBindingNavigator, "heightNodeBindingNavigator");
            this.heightNodeBindingNavigator.MoveFirstItem = this.toolStripButton31;
            this.heightNodeBindingNavigator.MoveLastItem = this.toolStripButton34;
            this.heightNodeBindingNavigator.MoveNextItem = this.toolStripButton33;
            this.heightNodeBindingNavigator.MovePreviousItem = this.toolStripButton32;
            this.heightNodeBindingNavigator.Name = "heightNodeBindingNavigator";
            this.heightNodeBindingNavigator.PositionItem = this.toolStripTextBox5;
            // 
            // heightNodeBindingSource
            // 
            this.heightNodeBindingSource.AllowNew = false;
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            resources.ApplyResources(this.toolStripLabel5, "toolStripLabel5");
            // 
            // toolStripButton31
            // 
            this.toolStripButton31.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton31, "toolStripButton31");
            this.toolStripButton31.Name = "toolStripButton31";
            // 
            // toolStripButton32
            // 
            this.toolStripButton32.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton32, "toolStripButton32");
            this.toolStripButton32.Name = "toolStripButton32";
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // toolStripTextBox5
            // 
            resources.ApplyResources(this.toolStripTextBox5, "toolStripTextBox5");
            this.toolStripTextBox5.Name = "toolStripTextBox5";
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
            // 
            // toolStripButton33
            // 
            this.toolStripButton33.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton33, "toolStripButton33");
            this.toolStripButton33.Name = "toolStripButton33";
            // 
            // toolStripButton34
            // 
            this.toolStripButton34.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton34, "toolStripButton34");
            this.toolStripButton34.Name = "toolStripButton34";
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            resources.ApplyResources(this.toolStripSeparator24, "toolStripSeparator24");
            // 
            // btnDeleteHeight
            // 
            this.btnDeleteHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteHeight, "btnDeleteHeight");
            this.btnDeleteHeight.Name = "btnDeleteHeight";
            this.btnDeleteHeight.Click += new System.EventHandler(this.btnDeleteHeight_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            resources.ApplyResources(this.toolStripSeparator25, "toolStripSeparator25");
            // 
            // toolStripButton36
            // 
            this.toolStripButton36.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton36, "toolStripButton36");
            this.toolStripButton36.Name = "toolStripButton36";
            this.toolStripButton36.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton37
            // 
            this.toolStripButton37.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton37, "toolStripButton37");
            this.toolStripButton37.Name = "toolStripButton37";
            this.toolStripButton37.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            resources.ApplyResources(this.toolStripSeparator26, "toolStripSeparator26");
            // 
            // btnLocateHeight
            // 
            resources.ApplyResources(this.btnLocateHeight, "btnLocateHeight");
            this.btnLocateHeight.Name = "btnLocateHeight";
            this.btnLocateHeight.Click += new System.EventHandler(this.btnLocateHeight_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            resources.ApplyResources(this.toolStripSeparator32, "toolStripSeparator32");
            // 
            // btnColorHeightNodes
            // 
            this.btnColorHeightNodes.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorHeightNodes, "btnColorHeightNodes");
            this.btnColorHeightNodes.Name = "btnColorHeightNodes";
            this.btnColorHeightNodes.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings6
            // 
            this.btnRemoveMarkings6.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings6, "btnRemoveMarkings6");
            this.btnRemoveMarkings6.Name = "btnRemoveMarkings6";
            this.btnRemoveMarkings6.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedHeights
            // 
            this.btnSelectMarkedHeights.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedHeights, "btnSelectMarkedHeights");
            this.btnSelectMarkedHeights.Name = "btnSelectMarkedHeights";
            this.btnSelectMarkedHeights.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // pnlHeightNode
            // 
            resources.ApplyResources(this.pnlHeightNode, "pnlHeightNode");
            this.pnlHeightNode.Controls.Add(this.chkHeightNodeAltitude);
            this.pnlHeightNode.Controls.Add(this.edtHeightNodeAltitude);
            this.pnlHeightNode.Controls.Add(this.chkHeightNodeName);
            this.pnlHeightNode.Controls.Add(this.edtHeightNodeName);
            this.pnlHeightNode.Name = "pnlHeightNode";
            // 
            // chkHeightNodeAltitude
            // 
            resources.ApplyResources(this.chkHeightNodeAltitude, "chkHeightNodeAltitude");
            this.chkHeightNodeAltitude.Name = "chkHeightNodeAltitude";
            this.chkHeightNodeAltitude.Tag = "2";
            this.chkHeightNodeAltitude.UseVisualStyleBackColor = true;
            this.chkHeightNodeAltitude.CheckedChanged += new System.EventHandler(this.HeightNodeItem_CheckedChanged);
            // 
            // edtHeightNodeAltitude
            // 
            this.edtHeightNodeAltitude.CausesValidation = false;
            resources.ApplyResources(this.edtHeightNodeAltitude, "edtHeightNodeAltitude");
            this.edtHeightNodeAltitude.Name = "edtHeightNodeAltitude";
            this.edtHeightNodeAltitude.Tag = "2";
            this.edtHeightNodeAltitude.Validating += new System.ComponentModel.CancelEventHandler(this.edtHeightNodeAltitude_Validating);
            this.edtHeightNodeAltitude.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // chkHeightNodeName
            // 
            resources.ApplyResources(this.chkHeightNodeName, "chkHeightNodeName");
            this.chkHeightNodeName.Name = "chkHeightNodeName";
            this.chkHeightNodeName.Tag = "1";
            this.chkHeightNodeName.UseVisualStyleBackColor = true;
            this.chkHeightNodeName.CheckedChanged += new System.EventHandler(this.HeightNodeItem_CheckedChanged);
            // 
            // edtHeightNodeName
            // 
            this.edtHeightNodeName.CausesValidation = false;
            resources.ApplyResources(this.edtHeightNodeName, "edtHeightNodeName");
            this.edtHeightNodeName.Name = "edtHeightNodeName";
            this.edtHeightNodeName.Tag = "1";
            this.edtHeightNodeName.Validated += new System.EventHandler(this.ItemValidated);
            // 
            // dgvHeights
            // 
            this.dgvHeights.AllowUserToAddRows = false;
            this.dgvHeights.AllowUserToDeleteRows = false;
            dataGridViewCellStyle33.BackColor = System.Drawing.Color.Silver;
            this.dgvHeights.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(this.dgvHeights, "dgvHeights");
            this.dgvHeights.AutoGenerateColumns = false;
            this.dgvHeights.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle34.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle34.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle34.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle34.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle34.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvHeights.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle34;
            this.dgvHeights.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHeights.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvHeights.DataSource = this.heightNodeBindingSource;
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle35.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvHeights.DefaultCellStyle = dataGridViewCellStyle35;
            this.dgvHeights.Name = "dgvHeights";
            this.dgvHeights.ReadOnly = true;
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle36.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle36.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle36.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle36.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle36.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvHeights.RowHeadersDefaultCellStyle = dataGridViewCellStyle36;
            this.dgvHeights.RowHeadersVisible = false;
            this.dgvHeights.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvHeights.Tag = "1";
            this.dgvHeights.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvHeights.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvHeights.SelectionChanged += new System.EventHandler(this.dgvHeights_SelectionChanged);
            this.dgvHeights.Click += new System.EventHandler(this.dgvHeights_Click);
            this.dgvHeights.DoubleClick += new System.EventHandler(this.dgvHeights_DoubleClick);
            this.dgvHeights.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvHeights_KeyUp);
            this.dgvHeights.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.lblCompressorTotals);
            this.tabPage7.Controls.Add(this.uxApplyCompressorBulk);
            this.tabPage7.Controls.Add(this.pnlCompressor);
            this.tabPage7.Controls.Add(this.dgvCompressors);
            this.tabPage7.Controls.Add(this.compressorBindingNavigator);
            resources.ApplyResources(this.tabPage7, "tabPage7");
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // lblCompressorTotals
            // 
            resources.ApplyResources(this.lblCompressorTotals, "lblCompressorTotals");
            this.lblCompressorTotals.Name = "lblCompressorTotals";
            // 
            // uxApplyCompressorBulk
            // 
            resources.ApplyResources(this.uxApplyCompressorBulk, "uxApplyCompressorBulk");
            this.uxApplyCompressorBulk.Name = "uxApplyCompressorBulk";
            this.uxApplyCompressorBulk.UseVisualStyleBackColor = true;
            this.uxApplyCompressorBulk.Click += new System.EventHandler(this.uxApplyCompressorBulk_Click);
            // 
            // pnlCompressor
            // 
            resources.ApplyResources(this.pnlCompressor, "pnlCompressor");
            this.pnlCompressor.Controls.Add(this.CompressorPressureProfileField);
            this.pnlCompressor.Controls.Add(this.chkCompressorPressureProfile);
            this.pnlCompressor.Controls.Add(this.chkCompressorStatus);
            this.pnlCompressor.Controls.Add(this.CompressorMaxCapacityField);
            this.pnlCompressor.Controls.Add(this.chkCompressorMaxCapacity);
            this.pnlCompressor.Controls.Add(this.CompressorMinCapacityField);
            this.pnlCompressor.Controls.Add(this.chkCompressorMinCapacity);
            this.pnlCompressor.Controls.Add(this.CompressorInletPressureField);
            this.pnlCompressor.Controls.Add(this.chkCompressorInletPressure);
            this.pnlCompressor.Controls.Add(this.CompressorStatusField);
            this.pnlCompressor.Controls.Add(this.chkCompressorOutletPressure);
            this.pnlCompressor.Controls.Add(this.CompressorOutletPressureField);
            this.pnlCompressor.Controls.Add(this.chkCompressorName);
            this.pnlCompressor.Controls.Add(this.CompressorNameField);
            this.pnlCompressor.Name = "pnlCompressor";
            // 
            // CompressorPressureProfileField
            // 
            this.CompressorPressureProfileField.CausesValidation = false;
            this.CompressorPressureProfileField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CompressorPressureProfileField, "CompressorPressureProfileField");
            this.CompressorPressureProfileField.FormattingEnabled = true;
            this.CompressorPressureProfileField.Items.AddRange(new object[] {
            resources.GetString("CompressorPressureProfileField.Items"),
            resources.GetString("CompressorPressureProfileField.Items1")});
            this.CompressorPressureProfileField.Name = "CompressorPressureProfileField";
            this.CompressorPressureProfileField.Tag = "7";
            // 
            // chkCompressorPressureProfile
            // 
            resources.ApplyResources(this.chkCompressorPressureProfile, "chkCompressorPressureProfile");
            this.chkCompressorPressureProfile.Name = "chkCompressorPressureProfile";
            this.chkCompressorPressureProfile.Tag = "7";
            this.chkCompressorPressureProfile.UseVisualStyleBackColor = true;
            this.chkCompressorPressureProfile.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // chkCompressorStatus
            // 
            resources.ApplyResources(this.chkCompressorStatus, "chkCompressorStatus");
            this.chkCompressorStatus.Name = "chkCompressorStatus";
            this.chkCompressorStatus.Tag = "6";
            this.chkCompressorStatus.UseVisualStyleBackColor = true;
            this.chkCompressorStatus.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorMaxCapacityField
            // 
            this.CompressorMaxCapacityField.CausesValidation = false;
            resources.ApplyResources(this.CompressorMaxCapacityField, "CompressorMaxCapacityField");
            this.CompressorMaxCapacityField.Name = "CompressorMaxCapacityField";
            this.CompressorMaxCapacityField.Tag = "4";
            // 
            // chkCompressorMaxCapacity
            // 
            resources.ApplyResources(this.chkCompressorMaxCapacity, "chkCompressorMaxCapacity");
            this.chkCompressorMaxCapacity.Name = "chkCompressorMaxCapacity";
            this.chkCompressorMaxCapacity.Tag = "4";
            this.chkCompressorMaxCapacity.UseVisualStyleBackColor = true;
            this.chkCompressorMaxCapacity.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorMinCapacityField
            // 
            this.CompressorMinCapacityField.CausesValidation = false;
            resources.ApplyResources(this.CompressorMinCapacityField, "CompressorMinCapacityField");
            this.CompressorMinCapacityField.Name = "CompressorMinCapacityField";
            this.CompressorMinCapacityField.Tag = "5";
            // 
            // chkCompressorMinCapacity
            // 
            resources.ApplyResources(this.chkCompressorMinCapacity, "chkCompressorMinCapacity");
            this.chkCompressorMinCapacity.Name = "chkCompressorMinCapacity";
            this.chkCompressorMinCapacity.Tag = "5";
            this.chkCompressorMinCapacity.UseVisualStyleBackColor = true;
            this.chkCompressorMinCapacity.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorInletPressureField
            // 
            this.CompressorInletPressureField.CausesValidation = false;
            resources.ApplyResources(this.CompressorInletPressureField, "CompressorInletPressureField");
            this.CompressorInletPressureField.Name = "CompressorInletPressureField";
            this.CompressorInletPressureField.Tag = "3";
            // 
            // chkCompressorInletPressure
            // 
            resources.ApplyResources(this.chkCompressorInletPressure, "chkCompressorInletPressure");
            this.chkCompressorInletPressure.Name = "chkCompressorInletPressure";
            this.chkCompressorInletPressure.Tag = "3";
            this.chkCompressorInletPressure.UseVisualStyleBackColor = true;
            this.chkCompressorInletPressure.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorStatusField
            // 
            this.CompressorStatusField.CausesValidation = false;
            this.CompressorStatusField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CompressorStatusField, "CompressorStatusField");
            this.CompressorStatusField.FormattingEnabled = true;
            this.CompressorStatusField.Items.AddRange(new object[] {
            resources.GetString("CompressorStatusField.Items"),
            resources.GetString("CompressorStatusField.Items1")});
            this.CompressorStatusField.Name = "CompressorStatusField";
            this.CompressorStatusField.Tag = "6";
            // 
            // chkCompressorOutletPressure
            // 
            resources.ApplyResources(this.chkCompressorOutletPressure, "chkCompressorOutletPressure");
            this.chkCompressorOutletPressure.Name = "chkCompressorOutletPressure";
            this.chkCompressorOutletPressure.Tag = "2";
            this.chkCompressorOutletPressure.UseVisualStyleBackColor = true;
            this.chkCompressorOutletPressure.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorOutletPressureField
            // 
            this.CompressorOutletPressureField.CausesValidation = false;
            resources.ApplyResources(this.CompressorOutletPressureField, "CompressorOutletPressureField");
            this.CompressorOutletPressureField.Name = "CompressorOutletPressureField";
            this.CompressorOutletPressureField.Tag = "2";
            // 
            // chkCompressorName
            // 
            resources.ApplyResources(this.chkCompressorName, "chkCompressorName");
            this.chkCompressorName.Name = "chkCompressorName";
            this.chkCompressorName.Tag = "1";
            this.chkCompressorName.UseVisualStyleBackColor = true;
            this.chkCompressorName.CheckedChanged += new System.EventHandler(this.CompressorItem_CheckChanged);
            // 
            // CompressorNameField
            // 
            this.CompressorNameField.CausesValidation = false;
            resources.ApplyResources(this.CompressorNameField, "CompressorNameField");
            this.CompressorNameField.Name = "CompressorNameField";
            this.CompressorNameField.Tag = "1";
            // 
            // dgvCompressors
            // 
            this.dgvCompressors.AllowUserToAddRows = false;
            this.dgvCompressors.AllowUserToDeleteRows = false;
            dataGridViewCellStyle37.BackColor = System.Drawing.Color.Silver;
            this.dgvCompressors.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle37;
            resources.ApplyResources(this.dgvCompressors, "dgvCompressors");
            this.dgvCompressors.AutoGenerateColumns = false;
            this.dgvCompressors.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle38.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle38.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle38.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle38.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle38.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCompressors.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle38;
            this.dgvCompressors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCompressors.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvCompressors.DataSource = this.compressorBindingSource;
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle39.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle39.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle39.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle39.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle39.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCompressors.DefaultCellStyle = dataGridViewCellStyle39;
            this.dgvCompressors.Name = "dgvCompressors";
            this.dgvCompressors.ReadOnly = true;
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle40.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle40.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle40.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle40.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle40.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCompressors.RowHeadersDefaultCellStyle = dataGridViewCellStyle40;
            this.dgvCompressors.RowHeadersVisible = false;
            this.dgvCompressors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCompressors.Tag = "1";
            this.dgvCompressors.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvCompressors.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvCompressors.SelectionChanged += new System.EventHandler(this.dgvCompressors_SelectionChanged);
            this.dgvCompressors.Click += new System.EventHandler(this.dgvCompressors_Click);
            this.dgvCompressors.DoubleClick += new System.EventHandler(this.dgvCompressors_DoubleClick);
            this.dgvCompressors.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // compressorBindingNavigator
            // 
            this.compressorBindingNavigator.AddNewItem = null;
            this.compressorBindingNavigator.BindingSource = this.compressorBindingSource;
            this.compressorBindingNavigator.CountItem = this.toolStripLabel6;
            this.compressorBindingNavigator.CountItemFormat = "van {0}";
            this.compressorBindingNavigator.DeleteItem = null;
            this.compressorBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.compressorBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton5,
            this.toolStripButton8,
            this.toolStripSeparator33,
            this.toolStripTextBox6,
            this.toolStripLabel6,
            this.toolStripSeparator34,
            this.toolStripButton13,
            this.toolStripButton16,
            this.toolStripSeparator35,
            this.btnDeleteCompressor,
            this.toolStripSeparator36,
            this.toolStripButton22,
            this.toolStripButton27,
            this.toolStripSeparator37,
            this.btnLocateCompressor,
            this.toolStripSeparator38,
            this.btnColorCompressors,
            this.btnRemoveMarkings7,
            this.btnSelectMarkedCompressors});
            resources.ApplyResources(this.compressorBindingNavigator, "compressorBindingNavigator");
            this.compressorBindingNavigator.MoveFirstItem = this.toolStripButton5;
            this.compressorBindingNavigator.MoveLastItem = this.toolStripButton16;
            this.compressorBindingNavigator.MoveNextItem = this.toolStripButton13;
            this.compressorBindingNavigator.MovePreviousItem = this.toolStripButton8;
            this.compressorBindingNavigator.Name = "compressorBindingNavigator";
            this.compressorBindingNavigator.PositionItem = this.toolStripTextBox6;
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            resources.ApplyResources(this.toolStripLabel6, "toolStripLabel6");
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton5, "toolStripButton5");
            this.toolStripButton5.Name = "toolStripButton5";
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton8, "toolStripButton8");
            this.toolStripButton8.Name = "toolStripButton8";
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            resources.ApplyResources(this.toolStripSeparator33, "toolStripSeparator33");
            // 
            // toolStripTextBox6
            // 
            resources.ApplyResources(this.toolStripTextBox6, "toolStripTextBox6");
            this.toolStripTextBox6.Name = "toolStripTextBox6";
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            resources.ApplyResources(this.toolStripSeparator34, "toolStripSeparator34");
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton13, "toolStripButton13");
            this.toolStripButton13.Name = "toolStripButton13";
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton16, "toolStripButton16");
            this.toolStripButton16.Name = "toolStripButton16";
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            resources.ApplyResources(this.toolStripSeparator35, "toolStripSeparator35");
            // 
            // btnDeleteCompressor
            // 
            this.btnDeleteCompressor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteCompressor, "btnDeleteCompressor");
            this.btnDeleteCompressor.Name = "btnDeleteCompressor";
            this.btnDeleteCompressor.Click += new System.EventHandler(this.btnDeleteCompressor_Click);
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            resources.ApplyResources(this.toolStripSeparator36, "toolStripSeparator36");
            // 
            // toolStripButton22
            // 
            this.toolStripButton22.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton22, "toolStripButton22");
            this.toolStripButton22.Name = "toolStripButton22";
            this.toolStripButton22.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton27
            // 
            this.toolStripButton27.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton27, "toolStripButton27");
            this.toolStripButton27.Name = "toolStripButton27";
            this.toolStripButton27.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            resources.ApplyResources(this.toolStripSeparator37, "toolStripSeparator37");
            // 
            // btnLocateCompressor
            // 
            resources.ApplyResources(this.btnLocateCompressor, "btnLocateCompressor");
            this.btnLocateCompressor.Name = "btnLocateCompressor";
            this.btnLocateCompressor.Click += new System.EventHandler(this.btnLocateCompressor_Click);
            // 
            // toolStripSeparator38
            // 
            this.toolStripSeparator38.Name = "toolStripSeparator38";
            resources.ApplyResources(this.toolStripSeparator38, "toolStripSeparator38");
            // 
            // btnColorCompressors
            // 
            this.btnColorCompressors.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorCompressors, "btnColorCompressors");
            this.btnColorCompressors.Name = "btnColorCompressors";
            this.btnColorCompressors.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings7
            // 
            this.btnRemoveMarkings7.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings7, "btnRemoveMarkings7");
            this.btnRemoveMarkings7.Name = "btnRemoveMarkings7";
            this.btnRemoveMarkings7.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedCompressors
            // 
            this.btnSelectMarkedCompressors.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedCompressors, "btnSelectMarkedCompressors");
            this.btnSelectMarkedCompressors.Name = "btnSelectMarkedCompressors";
            this.btnSelectMarkedCompressors.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.lblSupplierTotals);
            this.tabPage8.Controls.Add(this.uxApplySupplierBulk);
            this.tabPage8.Controls.Add(this.pnlSupplier);
            this.tabPage8.Controls.Add(this.dgvSuppliers);
            this.tabPage8.Controls.Add(this.suppliersBindingNavigator);
            resources.ApplyResources(this.tabPage8, "tabPage8");
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // lblSupplierTotals
            // 
            resources.ApplyResources(this.lblSupplierTotals, "lblSupplierTotals");
            this.lblSupplierTotals.Name = "lblSupplierTotals";
            // 
            // uxApplySupplierBulk
            // 
            resources.ApplyResources(this.uxApplySupplierBulk, "uxApplySupplierBulk");
            this.uxApplySupplierBulk.Name = "uxApplySupplierBulk";
            this.uxApplySupplierBulk.UseVisualStyleBackColor = true;
            this.uxApplySupplierBulk.Click += new System.EventHandler(this.uxApplySupplierBulk_Click);
            // 
            // pnlSupplier
            // 
            resources.ApplyResources(this.pnlSupplier, "pnlSupplier");
            this.pnlSupplier.Controls.Add(this.SupplierMaxPressureField);
            this.pnlSupplier.Controls.Add(this.SupplierPriorityField);
            this.pnlSupplier.Controls.Add(this.SupplierPressureProfileField);
            this.pnlSupplier.Controls.Add(this.chkSupplierPressureProfile);
            this.pnlSupplier.Controls.Add(this.chkSupplierMaxPressure);
            this.pnlSupplier.Controls.Add(this.chkSupplierPriority);
            this.pnlSupplier.Controls.Add(this.SupplierTimestampField);
            this.pnlSupplier.Controls.Add(this.chkSupplierConnectionState);
            this.pnlSupplier.Controls.Add(this.SupplierConnectionStateField);
            this.pnlSupplier.Controls.Add(this.SupplierProfileField);
            this.pnlSupplier.Controls.Add(this.chkSupplierConsumerDef);
            this.pnlSupplier.Controls.Add(this.SupplierAnnualSupplyField);
            this.pnlSupplier.Controls.Add(this.chkSupplierPeakSupply);
            this.pnlSupplier.Controls.Add(this.chkSupplierAnnualSupply);
            this.pnlSupplier.Controls.Add(this.SupplierConsumerDefinitionField);
            this.pnlSupplier.Controls.Add(this.chkSupplierTimestamp);
            this.pnlSupplier.Controls.Add(this.SupplierPeakSupplyField);
            this.pnlSupplier.Controls.Add(this.chkSupplierProfileDef);
            this.pnlSupplier.Name = "pnlSupplier";
            // 
            // SupplierMaxPressureField
            // 
            this.SupplierMaxPressureField.CausesValidation = false;
            resources.ApplyResources(this.SupplierMaxPressureField, "SupplierMaxPressureField");
            this.SupplierMaxPressureField.Name = "SupplierMaxPressureField";
            this.SupplierMaxPressureField.Tag = "8";
            // 
            // SupplierPriorityField
            // 
            this.SupplierPriorityField.CausesValidation = false;
            resources.ApplyResources(this.SupplierPriorityField, "SupplierPriorityField");
            this.SupplierPriorityField.Name = "SupplierPriorityField";
            this.SupplierPriorityField.Tag = "7";
            // 
            // SupplierPressureProfileField
            // 
            this.SupplierPressureProfileField.CausesValidation = false;
            this.SupplierPressureProfileField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SupplierPressureProfileField, "SupplierPressureProfileField");
            this.SupplierPressureProfileField.FormattingEnabled = true;
            this.SupplierPressureProfileField.Name = "SupplierPressureProfileField";
            this.SupplierPressureProfileField.Tag = "9";
            // 
            // chkSupplierPressureProfile
            // 
            resources.ApplyResources(this.chkSupplierPressureProfile, "chkSupplierPressureProfile");
            this.chkSupplierPressureProfile.Name = "chkSupplierPressureProfile";
            this.chkSupplierPressureProfile.Tag = "9";
            this.chkSupplierPressureProfile.UseVisualStyleBackColor = true;
            this.chkSupplierPressureProfile.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // chkSupplierMaxPressure
            // 
            resources.ApplyResources(this.chkSupplierMaxPressure, "chkSupplierMaxPressure");
            this.chkSupplierMaxPressure.Name = "chkSupplierMaxPressure";
            this.chkSupplierMaxPressure.Tag = "8";
            this.chkSupplierMaxPressure.UseVisualStyleBackColor = true;
            this.chkSupplierMaxPressure.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // chkSupplierPriority
            // 
            resources.ApplyResources(this.chkSupplierPriority, "chkSupplierPriority");
            this.chkSupplierPriority.Name = "chkSupplierPriority";
            this.chkSupplierPriority.Tag = "7";
            this.chkSupplierPriority.UseVisualStyleBackColor = true;
            this.chkSupplierPriority.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // SupplierTimestampField
            // 
            resources.ApplyResources(this.SupplierTimestampField, "SupplierTimestampField");
            this.SupplierTimestampField.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SupplierTimestampField.Name = "SupplierTimestampField";
            this.SupplierTimestampField.Tag = "2";
            this.SupplierTimestampField.Value = new System.DateTime(2010, 12, 8, 12, 0, 0, 0);
            // 
            // chkSupplierConnectionState
            // 
            resources.ApplyResources(this.chkSupplierConnectionState, "chkSupplierConnectionState");
            this.chkSupplierConnectionState.Name = "chkSupplierConnectionState";
            this.chkSupplierConnectionState.Tag = "6";
            this.chkSupplierConnectionState.UseVisualStyleBackColor = true;
            this.chkSupplierConnectionState.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // SupplierConnectionStateField
            // 
            this.SupplierConnectionStateField.CausesValidation = false;
            this.SupplierConnectionStateField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SupplierConnectionStateField, "SupplierConnectionStateField");
            this.SupplierConnectionStateField.FormattingEnabled = true;
            this.SupplierConnectionStateField.Name = "SupplierConnectionStateField";
            this.SupplierConnectionStateField.Tag = "6";
            // 
            // SupplierProfileField
            // 
            this.SupplierProfileField.CausesValidation = false;
            this.SupplierProfileField.DataSource = this.profileBindingSource;
            this.SupplierProfileField.DisplayMember = "name";
            resources.ApplyResources(this.SupplierProfileField, "SupplierProfileField");
            this.SupplierProfileField.FormattingEnabled = true;
            this.SupplierProfileField.Name = "SupplierProfileField";
            this.SupplierProfileField.Tag = "1";
            // 
            // chkSupplierConsumerDef
            // 
            resources.ApplyResources(this.chkSupplierConsumerDef, "chkSupplierConsumerDef");
            this.chkSupplierConsumerDef.Name = "chkSupplierConsumerDef";
            this.chkSupplierConsumerDef.Tag = "5";
            this.chkSupplierConsumerDef.UseVisualStyleBackColor = true;
            this.chkSupplierConsumerDef.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // SupplierAnnualSupplyField
            // 
            this.SupplierAnnualSupplyField.CausesValidation = false;
            resources.ApplyResources(this.SupplierAnnualSupplyField, "SupplierAnnualSupplyField");
            this.SupplierAnnualSupplyField.Name = "SupplierAnnualSupplyField";
            this.SupplierAnnualSupplyField.Tag = "3";
            // 
            // chkSupplierPeakSupply
            // 
            resources.ApplyResources(this.chkSupplierPeakSupply, "chkSupplierPeakSupply");
            this.chkSupplierPeakSupply.Name = "chkSupplierPeakSupply";
            this.chkSupplierPeakSupply.Tag = "4";
            this.chkSupplierPeakSupply.UseVisualStyleBackColor = true;
            this.chkSupplierPeakSupply.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // chkSupplierAnnualSupply
            // 
            resources.ApplyResources(this.chkSupplierAnnualSupply, "chkSupplierAnnualSupply");
            this.chkSupplierAnnualSupply.Name = "chkSupplierAnnualSupply";
            this.chkSupplierAnnualSupply.Tag = "3";
            this.chkSupplierAnnualSupply.UseVisualStyleBackColor = true;
            this.chkSupplierAnnualSupply.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // SupplierConsumerDefinitionField
            // 
            this.SupplierConsumerDefinitionField.CausesValidation = false;
            this.SupplierConsumerDefinitionField.DataSource = this.largeCustDefProfileBindingSource;
            this.SupplierConsumerDefinitionField.DisplayMember = "name";
            this.SupplierConsumerDefinitionField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SupplierConsumerDefinitionField, "SupplierConsumerDefinitionField");
            this.SupplierConsumerDefinitionField.FormattingEnabled = true;
            this.SupplierConsumerDefinitionField.Name = "SupplierConsumerDefinitionField";
            this.SupplierConsumerDefinitionField.Tag = "5";
            // 
            // chkSupplierTimestamp
            // 
            resources.ApplyResources(this.chkSupplierTimestamp, "chkSupplierTimestamp");
            this.chkSupplierTimestamp.Name = "chkSupplierTimestamp";
            this.chkSupplierTimestamp.Tag = "2";
            this.chkSupplierTimestamp.UseVisualStyleBackColor = true;
            this.chkSupplierTimestamp.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // SupplierPeakSupplyField
            // 
            this.SupplierPeakSupplyField.CausesValidation = false;
            resources.ApplyResources(this.SupplierPeakSupplyField, "SupplierPeakSupplyField");
            this.SupplierPeakSupplyField.Name = "SupplierPeakSupplyField";
            this.SupplierPeakSupplyField.Tag = "4";
            // 
            // chkSupplierProfileDef
            // 
            resources.ApplyResources(this.chkSupplierProfileDef, "chkSupplierProfileDef");
            this.chkSupplierProfileDef.Name = "chkSupplierProfileDef";
            this.chkSupplierProfileDef.Tag = "1";
            this.chkSupplierProfileDef.UseVisualStyleBackColor = true;
            this.chkSupplierProfileDef.CheckedChanged += new System.EventHandler(this.SupplierItem_CheckedChanged);
            // 
            // dgvSuppliers
            // 
            this.dgvSuppliers.AllowUserToAddRows = false;
            this.dgvSuppliers.AllowUserToDeleteRows = false;
            dataGridViewCellStyle41.BackColor = System.Drawing.Color.Silver;
            this.dgvSuppliers.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle41;
            resources.ApplyResources(this.dgvSuppliers, "dgvSuppliers");
            this.dgvSuppliers.AutoGenerateColumns = false;
            this.dgvSuppliers.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle42.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle42.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle42.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle42.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle42.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSuppliers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle42;
            this.dgvSuppliers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSuppliers.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvSuppliers.DataSource = this.supplierBindingSource;
            dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle44.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle44.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle44.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle44.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle44.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSuppliers.DefaultCellStyle = dataGridViewCellStyle44;
            this.dgvSuppliers.Name = "dgvSuppliers";
            this.dgvSuppliers.ReadOnly = true;
            dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle45.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle45.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle45.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle45.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle45.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSuppliers.RowHeadersDefaultCellStyle = dataGridViewCellStyle45;
            this.dgvSuppliers.RowHeadersVisible = false;
            this.dgvSuppliers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSuppliers.Tag = "1";
            this.dgvSuppliers.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dgvPipelines_CellContextMenuStripNeeded);
            this.dgvSuppliers.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_ColumnHeaderMouseClick);
            this.dgvSuppliers.SelectionChanged += new System.EventHandler(this.dgvSupplier_SelectionChanged);
            this.dgvSuppliers.Click += new System.EventHandler(this.dgvSuppliers_Click);
            this.dgvSuppliers.DoubleClick += new System.EventHandler(this.dgvSupplier_DoubleClick);
            this.dgvSuppliers.MouseEnter += new System.EventHandler(this.DataGridView_MouseEnter);
            // 
            // suppliersBindingNavigator
            // 
            this.suppliersBindingNavigator.AddNewItem = null;
            this.suppliersBindingNavigator.BindingSource = this.supplierBindingSource;
            this.suppliersBindingNavigator.CountItem = this.toolStripLabel7;
            this.suppliersBindingNavigator.CountItemFormat = "van {0}";
            this.suppliersBindingNavigator.DeleteItem = null;
            this.suppliersBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.suppliersBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton21,
            this.toolStripButton30,
            this.toolStripSeparator39,
            this.toolStripTextBox7,
            this.toolStripLabel7,
            this.toolStripSeparator40,
            this.toolStripButton35,
            this.toolStripButton38,
            this.toolStripSeparator41,
            this.btnDeleteSupplier,
            this.toolStripSeparator42,
            this.toolStripButton40,
            this.toolStripButton41,
            this.toolStripSeparator43,
            this.btnLocateSupplier,
            this.toolStripSeparator44,
            this.btnColorSupplier,
            this.btnRemoveMarkings8,
            this.btnSelectMarkedSuppliers});
            resources.ApplyResources(this.suppliersBindingNavigator, "suppliersBindingNavigator");
            this.suppliersBindingNavigator.MoveFirstItem = this.toolStripButton21;
            this.suppliersBindingNavigator.MoveLastItem = this.toolStripButton38;
            this.suppliersBindingNavigator.MoveNextItem = this.toolStripButton35;
            this.suppliersBindingNavigator.MovePreviousItem = this.toolStripButton30;
            this.suppliersBindingNavigator.Name = "suppliersBindingNavigator";
            this.suppliersBindingNavigator.PositionItem = this.toolStripTextBox7;
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.Name = "toolStripLabel7";
            resources.ApplyResources(this.toolStripLabel7, "toolStripLabel7");
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton21, "toolStripButton21");
            this.toolStripButton21.Name = "toolStripButton21";
            // 
            // toolStripButton30
            // 
            this.toolStripButton30.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton30, "toolStripButton30");
            this.toolStripButton30.Name = "toolStripButton30";
            // 
            // toolStripSeparator39
            // 
            this.toolStripSeparator39.Name = "toolStripSeparator39";
            resources.ApplyResources(this.toolStripSeparator39, "toolStripSeparator39");
            // 
            // toolStripTextBox7
            // 
            resources.ApplyResources(this.toolStripTextBox7, "toolStripTextBox7");
            this.toolStripTextBox7.Name = "toolStripTextBox7";
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            resources.ApplyResources(this.toolStripSeparator40, "toolStripSeparator40");
            // 
            // toolStripButton35
            // 
            this.toolStripButton35.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton35, "toolStripButton35");
            this.toolStripButton35.Name = "toolStripButton35";
            // 
            // toolStripButton38
            // 
            this.toolStripButton38.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton38, "toolStripButton38");
            this.toolStripButton38.Name = "toolStripButton38";
            // 
            // toolStripSeparator41
            // 
            this.toolStripSeparator41.Name = "toolStripSeparator41";
            resources.ApplyResources(this.toolStripSeparator41, "toolStripSeparator41");
            // 
            // btnDeleteSupplier
            // 
            this.btnDeleteSupplier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeleteSupplier, "btnDeleteSupplier");
            this.btnDeleteSupplier.Name = "btnDeleteSupplier";
            this.btnDeleteSupplier.Click += new System.EventHandler(this.btnDeleteSupplier_Click);
            // 
            // toolStripSeparator42
            // 
            this.toolStripSeparator42.Name = "toolStripSeparator42";
            resources.ApplyResources(this.toolStripSeparator42, "toolStripSeparator42");
            // 
            // toolStripButton40
            // 
            this.toolStripButton40.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton40, "toolStripButton40");
            this.toolStripButton40.Name = "toolStripButton40";
            this.toolStripButton40.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton41
            // 
            this.toolStripButton41.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton41, "toolStripButton41");
            this.toolStripButton41.Name = "toolStripButton41";
            this.toolStripButton41.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator43
            // 
            this.toolStripSeparator43.Name = "toolStripSeparator43";
            resources.ApplyResources(this.toolStripSeparator43, "toolStripSeparator43");
            // 
            // btnLocateSupplier
            // 
            resources.ApplyResources(this.btnLocateSupplier, "btnLocateSupplier");
            this.btnLocateSupplier.Name = "btnLocateSupplier";
            this.btnLocateSupplier.Click += new System.EventHandler(this.btnLocateSupplier_Click);
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            resources.ApplyResources(this.toolStripSeparator44, "toolStripSeparator44");
            // 
            // btnColorSupplier
            // 
            this.btnColorSupplier.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorSupplier, "btnColorSupplier");
            this.btnColorSupplier.Name = "btnColorSupplier";
            this.btnColorSupplier.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkings8
            // 
            this.btnRemoveMarkings8.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkings8, "btnRemoveMarkings8");
            this.btnRemoveMarkings8.Name = "btnRemoveMarkings8";
            this.btnRemoveMarkings8.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedSuppliers
            // 
            this.btnSelectMarkedSuppliers.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedSuppliers, "btnSelectMarkedSuppliers");
            this.btnSelectMarkedSuppliers.Name = "btnSelectMarkedSuppliers";
            this.btnSelectMarkedSuppliers.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.panel2);
            this.tabPage9.Controls.Add(this.panel1);
            this.tabPage9.Controls.Add(this.postItsBindingNavigator);
            resources.ApplyResources(this.tabPage9, "tabPage9");
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvPostIts);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // dgvPostIts
            // 
            this.dgvPostIts.AllowUserToAddRows = false;
            this.dgvPostIts.AllowUserToDeleteRows = false;
            dataGridViewCellStyle47.BackColor = System.Drawing.Color.Silver;
            this.dgvPostIts.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle47;
            this.dgvPostIts.AutoGenerateColumns = false;
            this.dgvPostIts.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle48.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle48.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle48.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle48.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle48.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle48.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle48.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPostIts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle48;
            this.dgvPostIts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPostIts.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvPostIts.DataSource = this.postItsBindingSource;
            dataGridViewCellStyle49.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle49.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle49.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle49.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle49.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle49.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPostIts.DefaultCellStyle = dataGridViewCellStyle49;
            resources.ApplyResources(this.dgvPostIts, "dgvPostIts");
            this.dgvPostIts.Name = "dgvPostIts";
            this.dgvPostIts.ReadOnly = true;
            dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle50.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle50.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle50.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle50.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle50.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPostIts.RowHeadersDefaultCellStyle = dataGridViewCellStyle50;
            this.dgvPostIts.RowHeadersVisible = false;
            this.dgvPostIts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPostIts.Tag = "1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.uxApplyPostItBulk);
            this.panel1.Controls.Add(this.pnlPostIt);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // uxApplyPostItBulk
            // 
            resources.ApplyResources(this.uxApplyPostItBulk, "uxApplyPostItBulk");
            this.uxApplyPostItBulk.Name = "uxApplyPostItBulk";
            this.uxApplyPostItBulk.UseVisualStyleBackColor = true;
            this.uxApplyPostItBulk.Click += new System.EventHandler(this.uxApplyPostItBulk_Click);
            // 
            // pnlPostIt
            // 
            this.pnlPostIt.Controls.Add(this.fieldPostItTimeStamp);
            this.pnlPostIt.Controls.Add(this.fieldPostItShortText);
            this.pnlPostIt.Controls.Add(this.chkPostItShortText);
            this.pnlPostIt.Controls.Add(this.chkPostItTimeStamp);
            resources.ApplyResources(this.pnlPostIt, "pnlPostIt");
            this.pnlPostIt.Name = "pnlPostIt";
            // 
            // fieldPostItTimeStamp
            // 
            resources.ApplyResources(this.fieldPostItTimeStamp, "fieldPostItTimeStamp");
            this.fieldPostItTimeStamp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.fieldPostItTimeStamp.Name = "fieldPostItTimeStamp";
            this.fieldPostItTimeStamp.Tag = "2";
            this.fieldPostItTimeStamp.Value = new System.DateTime(2018, 7, 5, 0, 0, 0, 0);
            // 
            // fieldPostItShortText
            // 
            this.fieldPostItShortText.CausesValidation = false;
            resources.ApplyResources(this.fieldPostItShortText, "fieldPostItShortText");
            this.fieldPostItShortText.Name = "fieldPostItShortText";
            this.fieldPostItShortText.Tag = "3";
            // 
            // chkPostItShortText
            // 
            resources.ApplyResources(this.chkPostItShortText, "chkPostItShortText");
            this.chkPostItShortText.Name = "chkPostItShortText";
            this.chkPostItShortText.Tag = "3";
            this.chkPostItShortText.UseVisualStyleBackColor = true;
            this.chkPostItShortText.CheckedChanged += new System.EventHandler(this.PostItItem_CheckChanged);
            // 
            // chkPostItTimeStamp
            // 
            resources.ApplyResources(this.chkPostItTimeStamp, "chkPostItTimeStamp");
            this.chkPostItTimeStamp.Name = "chkPostItTimeStamp";
            this.chkPostItTimeStamp.Tag = "2";
            this.chkPostItTimeStamp.UseVisualStyleBackColor = true;
            this.chkPostItTimeStamp.CheckedChanged += new System.EventHandler(this.PostItItem_CheckChanged);
            // 
            // postItsBindingNavigator
            // 
            this.postItsBindingNavigator.AddNewItem = null;
            this.postItsBindingNavigator.BindingSource = this.postItsBindingSource;
            this.postItsBindingNavigator.CountItem = this.toolStripLabel8;
            this.postItsBindingNavigator.CountItemFormat = "van {0}";
            this.postItsBindingNavigator.DeleteItem = null;
            this.postItsBindingNavigator.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.postItsBindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton39,
            this.toolStripButton42,
            this.toolStripSeparator45,
            this.toolStripTextBox8,
            this.toolStripLabel8,
            this.toolStripSeparator46,
            this.toolStripButton43,
            this.toolStripButton44,
            this.toolStripSeparator47,
            this.btnDeletePostIt,
            this.toolStripSeparator48,
            this.toolStripButton46,
            this.toolStripButton47,
            this.toolStripSeparator49,
            this.btnLocatePostIt,
            this.toolStripSeparator50,
            this.btnColorPostIts,
            this.btnRemoveMarkingsPostIts,
            this.btnSelectMarkedPostIts});
            resources.ApplyResources(this.postItsBindingNavigator, "postItsBindingNavigator");
            this.postItsBindingNavigator.MoveFirstItem = this.toolStripButton39;
            this.postItsBindingNavigator.MoveLastItem = this.toolStripButton44;
            this.postItsBindingNavigator.MoveNextItem = this.toolStripButton43;
            this.postItsBindingNavigator.MovePreviousItem = this.toolStripButton42;
            this.postItsBindingNavigator.Name = "postItsBindingNavigator";
            this.postItsBindingNavigator.PositionItem = this.toolStripTextBox8;
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.Name = "toolStripLabel8";
            resources.ApplyResources(this.toolStripLabel8, "toolStripLabel8");
            // 
            // toolStripButton39
            // 
            this.toolStripButton39.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton39, "toolStripButton39");
            this.toolStripButton39.Name = "toolStripButton39";
            // 
            // toolStripButton42
            // 
            this.toolStripButton42.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton42, "toolStripButton42");
            this.toolStripButton42.Name = "toolStripButton42";
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            resources.ApplyResources(this.toolStripSeparator45, "toolStripSeparator45");
            // 
            // toolStripTextBox8
            // 
            resources.ApplyResources(this.toolStripTextBox8, "toolStripTextBox8");
            this.toolStripTextBox8.Name = "toolStripTextBox8";
            // 
            // toolStripSeparator46
            // 
            this.toolStripSeparator46.Name = "toolStripSeparator46";
            resources.ApplyResources(this.toolStripSeparator46, "toolStripSeparator46");
            // 
            // toolStripButton43
            // 
            this.toolStripButton43.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton43, "toolStripButton43");
            this.toolStripButton43.Name = "toolStripButton43";
            // 
            // toolStripButton44
            // 
            this.toolStripButton44.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton44, "toolStripButton44");
            this.toolStripButton44.Name = "toolStripButton44";
            // 
            // toolStripSeparator47
            // 
            this.toolStripSeparator47.Name = "toolStripSeparator47";
            resources.ApplyResources(this.toolStripSeparator47, "toolStripSeparator47");
            // 
            // btnDeletePostIt
            // 
            this.btnDeletePostIt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDeletePostIt, "btnDeletePostIt");
            this.btnDeletePostIt.Name = "btnDeletePostIt";
            this.btnDeletePostIt.Click += new System.EventHandler(this.btnDeletePostIt_Click);
            // 
            // toolStripSeparator48
            // 
            this.toolStripSeparator48.Name = "toolStripSeparator48";
            resources.ApplyResources(this.toolStripSeparator48, "toolStripSeparator48");
            // 
            // toolStripButton46
            // 
            this.toolStripButton46.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton46, "toolStripButton46");
            this.toolStripButton46.Name = "toolStripButton46";
            this.toolStripButton46.Click += new System.EventHandler(this.IncreaseDecimals);
            // 
            // toolStripButton47
            // 
            this.toolStripButton47.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton47, "toolStripButton47");
            this.toolStripButton47.Name = "toolStripButton47";
            this.toolStripButton47.Click += new System.EventHandler(this.DecreaseDecimals);
            // 
            // toolStripSeparator49
            // 
            this.toolStripSeparator49.Name = "toolStripSeparator49";
            resources.ApplyResources(this.toolStripSeparator49, "toolStripSeparator49");
            // 
            // btnLocatePostIt
            // 
            resources.ApplyResources(this.btnLocatePostIt, "btnLocatePostIt");
            this.btnLocatePostIt.Name = "btnLocatePostIt";
            this.btnLocatePostIt.Click += new System.EventHandler(this.btnLocatePostIt_Click);
            // 
            // toolStripSeparator50
            // 
            this.toolStripSeparator50.Name = "toolStripSeparator50";
            resources.ApplyResources(this.toolStripSeparator50, "toolStripSeparator50");
            // 
            // btnColorPostIts
            // 
            this.btnColorPostIts.Image = global::DalvaNex.Properties.Resources.Markings;
            resources.ApplyResources(this.btnColorPostIts, "btnColorPostIts");
            this.btnColorPostIts.Name = "btnColorPostIts";
            this.btnColorPostIts.Click += new System.EventHandler(this.btnColorObjects_Click);
            // 
            // btnRemoveMarkingsPostIts
            // 
            this.btnRemoveMarkingsPostIts.Image = global::DalvaNex.Properties.Resources.RemoveMarkings;
            resources.ApplyResources(this.btnRemoveMarkingsPostIts, "btnRemoveMarkingsPostIts");
            this.btnRemoveMarkingsPostIts.Name = "btnRemoveMarkingsPostIts";
            this.btnRemoveMarkingsPostIts.Click += new System.EventHandler(this.btnRemoveMarkings_Click);
            // 
            // btnSelectMarkedPostIts
            // 
            this.btnSelectMarkedPostIts.Image = global::DalvaNex.Properties.Resources.selecteer_markering2;
            resources.ApplyResources(this.btnSelectMarkedPostIts, "btnSelectMarkedPostIts");
            this.btnSelectMarkedPostIts.Name = "btnSelectMarkedPostIts";
            this.btnSelectMarkedPostIts.Click += new System.EventHandler(this.SelectMarks_Click);
            // 
            // Municipality
            // 
            this.Municipality.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.subGridsBindingSource, "Municipality", true));
            resources.ApplyResources(this.Municipality, "Municipality");
            this.Municipality.Name = "Municipality";
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataSource = typeof(SubGrid);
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
            // epPipeline
            // 
            this.epPipeline.ContainerControl = this;
            // 
            // chkUsePolyFence
            // 
            resources.ApplyResources(this.chkUsePolyFence, "chkUsePolyFence");
            this.chkUsePolyFence.Name = "chkUsePolyFence";
            this.chkUsePolyFence.UseVisualStyleBackColor = true;
            this.chkUsePolyFence.CheckedChanged += new System.EventHandler(this.chkUsePolyFence_CheckedChanged);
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
            this.fieldInside.CheckedChanged += new System.EventHandler(this.fieldInside_CheckedChanged);
            // 
            // AssetsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.fieldOutside);
            this.Controls.Add(this.fieldInside);
            this.Controls.Add(this.chkUsePolyFence);
            this.Controls.Add(this.Municipality);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(netNameLabel);
            this.Controls.Add(this.tabControl1);
            this.KeyPreview = true;
            this.Name = "AssetsForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AssetsForm_FormClosed);
            this.Load += new System.EventHandler(this.AssetsForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AssetsForm_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSmallCustomers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCustomersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pipelineBindingNavigator)).EndInit();
            this.pipelineBindingNavigator.ResumeLayout(false);
            this.pipelineBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pipelineBindingSource)).EndInit();
            this.pnlPipeline.ResumeLayout(false);
            this.pnlPipeline.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPipelines)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stationBindingNavigator)).EndInit();
            this.stationBindingNavigator.ResumeLayout(false);
            this.stationBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stationBindingSource)).EndInit();
            this.pnlStation.ResumeLayout(false);
            this.pnlStation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regulatorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStations)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valveBindingNavigator)).EndInit();
            this.valveBindingNavigator.ResumeLayout(false);
            this.valveBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valveBindingSource)).EndInit();
            this.pnlValve.ResumeLayout(false);
            this.pnlValve.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvValves)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingNavigator)).EndInit();
            this.nodeConsumerBindingNavigator.ResumeLayout(false);
            this.nodeConsumerBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeConsumerBindingSource)).EndInit();
            this.pnlConsumer.ResumeLayout(false);
            this.pnlConsumer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustomerDefinitionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConsumers)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingNavigator)).EndInit();
            this.profileConsumerBindingNavigator.ResumeLayout(false);
            this.profileConsumerBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerBindingSource)).EndInit();
            this.pnlProfileConsumer.ResumeLayout(false);
            this.pnlProfileConsumer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.largeCustDefProfileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProfileConsumers)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeBindingNavigator)).EndInit();
            this.heightNodeBindingNavigator.ResumeLayout(false);
            this.heightNodeBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeBindingSource)).EndInit();
            this.pnlHeightNode.ResumeLayout(false);
            this.pnlHeightNode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHeights)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.pnlCompressor.ResumeLayout(false);
            this.pnlCompressor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCompressors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorBindingNavigator)).EndInit();
            this.compressorBindingNavigator.ResumeLayout(false);
            this.compressorBindingNavigator.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.pnlSupplier.ResumeLayout(false);
            this.pnlSupplier.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSuppliers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supplierBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppliersBindingNavigator)).EndInit();
            this.suppliersBindingNavigator.ResumeLayout(false);
            this.suppliersBindingNavigator.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPostIts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.postItsBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlPostIt.ResumeLayout(false);
            this.pnlPostIt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.postItsBindingNavigator)).EndInit();
            this.postItsBindingNavigator.ResumeLayout(false);
            this.postItsBindingNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.epPipeline)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Control fields created in InitializeComponent; the fields that the other pieces
        // declare themselves are not repeated here.
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnUniqueId;
        private System.Windows.Forms.Label lblPipeTotals;
        private System.Windows.Forms.Button btnConvertLC;
        private System.Windows.Forms.DataGridView dgvSmallCustomers;
        private System.Windows.Forms.BindingSource smallCustomersBindingSource;
        private System.Windows.Forms.BindingNavigator pipelineBindingNavigator;
        private System.Windows.Forms.BindingSource pipelineBindingSource;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnDeletePipeline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnLocatePipeline;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripButton btnColorPipeline;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings1;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedPipelines;
        private System.Windows.Forms.Button btnApplyBulkPipeline;
        private System.Windows.Forms.Panel pnlPipeline;
        private System.Windows.Forms.CheckBox chkPipelineYear;
        private System.Windows.Forms.CheckBox chkPipelineState;
        private System.Windows.Forms.CheckBox chkPipelineLength;
        private System.Windows.Forms.CheckBox chkPipelineMaterial;
        private System.Windows.Forms.CheckBox chkPipelineName;
        private System.Windows.Forms.Button btnPipelineMaterial;
        private System.Windows.Forms.TextBox edtPipelineDiameter;
        private System.Windows.Forms.TextBox edtPipelineMaterial;
        private System.Windows.Forms.TextBox edtPipelineYear;
        private System.Windows.Forms.ComboBox cbxPipelineState;
        private System.Windows.Forms.TextBox edtPipelineLength;
        private System.Windows.Forms.TextBox edtPipelineName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dgvPipelines;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label lblStationTotals;
        private System.Windows.Forms.Button btnApplyBulkStation;
        private System.Windows.Forms.BindingNavigator stationBindingNavigator;
        private System.Windows.Forms.BindingSource stationBindingSource;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripButton btnDeleteStation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton buttonIncreaseDecimal;
        private System.Windows.Forms.ToolStripButton buttonDecreaseDecimal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnLocateStation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator28;
        private System.Windows.Forms.ToolStripButton btnColorStation;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings2;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedStations;
        private System.Windows.Forms.Panel pnlStation;
        private System.Windows.Forms.CheckBox chkStationState;
        private System.Windows.Forms.TextBox edtStationQmax;
        private System.Windows.Forms.CheckBox chkStationQmax;
        private System.Windows.Forms.TextBox edtStationQmin;
        private System.Windows.Forms.CheckBox chkStationQmin;
        private System.Windows.Forms.TextBox edtStationPin;
        private System.Windows.Forms.CheckBox chkStationReferenceValve;
        private System.Windows.Forms.ComboBox cbxStationRegulator;
        private System.Windows.Forms.BindingSource regulatorBindingSource;
        private System.Windows.Forms.CheckBox chkStationPin;
        private System.Windows.Forms.TextBox edtStationReferenceValve;
        private System.Windows.Forms.CheckBox chkStationRegulator;
        private System.Windows.Forms.ComboBox cbxStationState;
        private System.Windows.Forms.CheckBox chkStationPout;
        private System.Windows.Forms.TextBox edtStationPout;
        private System.Windows.Forms.CheckBox chkStationName;
        private System.Windows.Forms.TextBox edtStationName;
        private System.Windows.Forms.DataGridView dgvStations;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblValveTotals;
        private System.Windows.Forms.Button btnApplyBulkValve;
        private System.Windows.Forms.BindingNavigator valveBindingNavigator;
        private System.Windows.Forms.BindingSource valveBindingSource;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton btnDeleteValve;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton btnLocateValve;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator29;
        private System.Windows.Forms.ToolStripButton btnColorValve;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings3;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedValves;
        private System.Windows.Forms.Panel pnlValve;
        private System.Windows.Forms.CheckBox chkValveState;
        private System.Windows.Forms.ComboBox cbxValveState;
        private System.Windows.Forms.CheckBox chkValveName;
        private System.Windows.Forms.TextBox edtValveName;
        private System.Windows.Forms.DataGridView dgvValves;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnApplyBulkConsumer;
        private System.Windows.Forms.BindingNavigator nodeConsumerBindingNavigator;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripButton toolStripButton23;
        private System.Windows.Forms.ToolStripButton toolStripButton24;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripButton toolStripButton25;
        private System.Windows.Forms.ToolStripButton toolStripButton26;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripButton btnDeleteConsumer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripButton toolStripButton28;
        private System.Windows.Forms.ToolStripButton toolStripButton29;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripButton btnLocateConsumer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator30;
        private System.Windows.Forms.ToolStripButton btnColorConsumer;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings4;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedConsumers;
        private System.Windows.Forms.BindingSource largeCustomerDefinitionsBindingSource;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label lblProfileConsumerTotals;
        private System.Windows.Forms.Button btnApplyBulkProfileConsumer;
        private System.Windows.Forms.BindingNavigator profileConsumerBindingNavigator;
        private System.Windows.Forms.BindingSource profileConsumerBindingSource;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnDeleteProfileConsumer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton btnLocateProfileConsumer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator31;
        private System.Windows.Forms.ToolStripButton btnColorProfileConsumer;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings5;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedProfileConsumers;
        private System.Windows.Forms.Panel pnlProfileConsumer;
        private System.Windows.Forms.DateTimePicker dtProfielConsumerTimeStamp;
        private System.Windows.Forms.CheckBox chkProfileConsumerState;
        private System.Windows.Forms.ComboBox cbxProfileConsumerState;
        private System.Windows.Forms.ComboBox cbxProfileConsumerProfile;
        private System.Windows.Forms.BindingSource profileBindingSource;
        private System.Windows.Forms.CheckBox chkProfileConsumerDefinition;
        private System.Windows.Forms.TextBox edtProfileConsumerSYC;
        private System.Windows.Forms.CheckBox chkProfileConsumerPeak;
        private System.Windows.Forms.CheckBox chkProfileConsumerSYC;
        private System.Windows.Forms.ComboBox cbxProfileConsumerDefinition;
        private System.Windows.Forms.BindingSource largeCustDefProfileBindingSource;
        private System.Windows.Forms.CheckBox chkProfileConsumerTimestamp;
        private System.Windows.Forms.TextBox edtProfileConsumerPeak;
        private System.Windows.Forms.CheckBox chkProfileConsumerProfile;
        private System.Windows.Forms.DataGridView dgvProfileConsumers;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Label lblHeightTotals;
        private System.Windows.Forms.Button btnApplyBulkHeightNodes;
        private System.Windows.Forms.BindingNavigator heightNodeBindingNavigator;
        private System.Windows.Forms.BindingSource heightNodeBindingSource;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripButton toolStripButton31;
        private System.Windows.Forms.ToolStripButton toolStripButton32;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripButton toolStripButton33;
        private System.Windows.Forms.ToolStripButton toolStripButton34;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripButton btnDeleteHeight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripButton toolStripButton36;
        private System.Windows.Forms.ToolStripButton toolStripButton37;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripButton btnLocateHeight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator32;
        private System.Windows.Forms.ToolStripButton btnColorHeightNodes;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings6;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedHeights;
        private System.Windows.Forms.Panel pnlHeightNode;
        private System.Windows.Forms.CheckBox chkHeightNodeAltitude;
        private System.Windows.Forms.TextBox edtHeightNodeAltitude;
        private System.Windows.Forms.CheckBox chkHeightNodeName;
        private System.Windows.Forms.TextBox edtHeightNodeName;
        private System.Windows.Forms.DataGridView dgvHeights;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Button uxApplyCompressorBulk;
        private System.Windows.Forms.BindingNavigator compressorBindingNavigator;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator33;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator34;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator35;
        private System.Windows.Forms.ToolStripButton btnDeleteCompressor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator36;
        private System.Windows.Forms.ToolStripButton toolStripButton22;
        private System.Windows.Forms.ToolStripButton toolStripButton27;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator37;
        private System.Windows.Forms.ToolStripButton btnLocateCompressor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator38;
        private System.Windows.Forms.ToolStripButton btnColorCompressors;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings7;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedCompressors;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.Label lblSupplierTotals;
        private System.Windows.Forms.Button uxApplySupplierBulk;
        private System.Windows.Forms.Panel pnlSupplier;
        private System.Windows.Forms.TextBox SupplierMaxPressureField;
        private System.Windows.Forms.TextBox SupplierPriorityField;
        private System.Windows.Forms.ComboBox SupplierPressureProfileField;
        private System.Windows.Forms.CheckBox chkSupplierPressureProfile;
        private System.Windows.Forms.CheckBox chkSupplierMaxPressure;
        private System.Windows.Forms.CheckBox chkSupplierPriority;
        private System.Windows.Forms.DateTimePicker SupplierTimestampField;
        private System.Windows.Forms.CheckBox chkSupplierConnectionState;
        private System.Windows.Forms.ComboBox SupplierConnectionStateField;
        private System.Windows.Forms.ComboBox SupplierProfileField;
        private System.Windows.Forms.CheckBox chkSupplierConsumerDef;
        private System.Windows.Forms.TextBox SupplierAnnualSupplyField;
        private System.Windows.Forms.CheckBox chkSupplierPeakSupply;
        private System.Windows.Forms.CheckBox chkSupplierAnnualSupply;
        private System.Windows.Forms.ComboBox SupplierConsumerDefinitionField;
        private System.Windows.Forms.CheckBox chkSupplierTimestamp;
        private System.Windows.Forms.TextBox SupplierPeakSupplyField;
        private System.Windows.Forms.CheckBox chkSupplierProfileDef;
        private System.Windows.Forms.DataGridView dgvSuppliers;
        private System.Windows.Forms.BindingSource supplierBindingSource;
        private System.Windows.Forms.BindingNavigator suppliersBindingNavigator;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripButton toolStripButton30;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator39;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator40;
        private System.Windows.Forms.ToolStripButton toolStripButton35;
        private System.Windows.Forms.ToolStripButton toolStripButton38;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
        private System.Windows.Forms.ToolStripButton btnDeleteSupplier;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator42;
        private System.Windows.Forms.ToolStripButton toolStripButton40;
        private System.Windows.Forms.ToolStripButton toolStripButton41;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator43;
        private System.Windows.Forms.ToolStripButton btnLocateSupplier;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator44;
        private System.Windows.Forms.ToolStripButton btnColorSupplier;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkings8;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedSuppliers;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dgvPostIts;
        private System.Windows.Forms.BindingSource postItsBindingSource;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button uxApplyPostItBulk;
        private System.Windows.Forms.Panel pnlPostIt;
        private System.Windows.Forms.DateTimePicker fieldPostItTimeStamp;
        private System.Windows.Forms.TextBox fieldPostItShortText;
        private System.Windows.Forms.CheckBox chkPostItShortText;
        private System.Windows.Forms.CheckBox chkPostItTimeStamp;
        private System.Windows.Forms.BindingNavigator postItsBindingNavigator;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private System.Windows.Forms.ToolStripButton toolStripButton39;
        private System.Windows.Forms.ToolStripButton toolStripButton42;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator45;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator46;
        private System.Windows.Forms.ToolStripButton toolStripButton43;
        private System.Windows.Forms.ToolStripButton toolStripButton44;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator47;
        private System.Windows.Forms.ToolStripButton btnDeletePostIt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator48;
        private System.Windows.Forms.ToolStripButton toolStripButton46;
        private System.Windows.Forms.ToolStripButton toolStripButton47;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator49;
        private System.Windows.Forms.ToolStripButton btnLocatePostIt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator50;
        private System.Windows.Forms.ToolStripButton btnColorPostIts;
        private System.Windows.Forms.ToolStripButton btnRemoveMarkingsPostIts;
        private System.Windows.Forms.ToolStripButton btnSelectMarkedPostIts;
        private System.Windows.Forms.Label Municipality;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox chkUsePolyFence;
        private System.Windows.Forms.RadioButton fieldOutside;
        private System.Windows.Forms.RadioButton fieldInside;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolTip toolTip1;

        // Fields of the other pieces.
        private static AssetsForm openForm;
        private System.Collections.Generic.List<SubGrid> _subGrids;
        private SubGrid _subgrid;
        private DgvFilterPopup.DgvFilterManager filterManager1;
        private DgvFilterPopup.DgvFilterManager filterManager2;
        private DgvFilterPopup.DgvFilterManager filterManager3;
        private DgvFilterPopup.DgvFilterManager filterManager4;
        private DgvFilterPopup.DgvFilterManager filterManager5;
        private DgvFilterPopup.DgvFilterManager filterManager6;
        private DgvFilterPopup.DgvFilterManager filterManager7;
        private DgvFilterPopup.DgvFilterManager filterManager8;
        private DgvFilterPopup.DgvFilterManager filterManager9;
        private System.Windows.Forms.Form searchDlg;
        private System.Windows.Forms.DataGridView dgvSearched;
        private System.Collections.Generic.HashSet<int> foundRows;
        private int indexFound;
        private System.Windows.Forms.DataGridViewColumn oldColumn;
        private System.ComponentModel.ListSortDirection direction;
        private int oldPos;
        private MaterialDiameter selectedMaterial;
    }
}
