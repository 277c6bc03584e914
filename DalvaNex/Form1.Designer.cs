namespace DalvaNex
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// <remarks>
        /// Texts are set here in English and are not taken from a resource file. The fields are
        /// declared in Form1.cs.
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.numberOfPipesToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.numberOfStationsToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.numberOfValvesToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analyzeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripGeneral = new System.Windows.Forms.ToolStrip();
            this.selectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.placePipeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeStationToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeValveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeProfileConsumerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeConsumerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeHeightNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.searchToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripGridSelection = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.changeGridColorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateCapacitytToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateDimensionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculateCMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSubgridSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMaterialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewRegulatorSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSmallCustomerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewConsumerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewManualPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsslCoor = new System.Windows.Forms.ToolStripStatusLabel();
            this.numberOfNodeConsumersToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.numberOfProfileConsumersToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.gasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.snapToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pictureContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripResults = new System.Windows.Forms.ToolStrip();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.showPipeResultsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.selectActiveGridToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.textPToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.flowDirectionPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.legendaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.showSationResultsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.theme21ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.theme23ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme24ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textSToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.legendaSToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.netcontroleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bekijkLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nomPresIdtoolstripstatuslabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.theme22ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.moveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGridLines = new System.Windows.Forms.ToolStripButton();
            this.objectLabelTSB = new System.Windows.Forms.ToolStripDropDownButton();
            this.consumerLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.profileConsumerTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.heightNodeLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.valveLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.pipeLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.stationLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUndoX = new System.Windows.Forms.ToolStripButton();
            this.btnRedoX = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.viewProfilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yearTemperaturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tiCountTime = new System.Windows.Forms.Timer(this.components);
            this.operationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.workplanLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.bedrijfsmiddelenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectieOpheffenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.theme1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.theme2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.theme3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.NodestoolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.theme41ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme42ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme43ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme44ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme9ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme25ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme26ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textKToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.legendaKToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.theme40ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme20ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.samenvoegenDeelnettenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAdministrator = new System.Windows.Forms.ToolStripMenuItem();
            this.bedrijfsinstellingenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sfdDXF = new System.Windows.Forms.SaveFileDialog();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.greenPlusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storingsetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCalculate = new System.Windows.Forms.ToolStrip();
            this.btnQuickCalculate = new System.Windows.Forms.ToolStripButton();
            this.tssbBackgroundMap = new DalvaNex.ToolStripSplitButtonCheckable();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.FenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSelectieOpheffen = new System.Windows.Forms.ToolStripButton();
            this.theme27ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnShowMarkedObjects = new System.Windows.Forms.ToolStripButton();
            this.switchPressureUnit = new DalvaNex.ToolStripSplitButtonCheckable();
            this.FenceSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FenceImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newUseTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thDesignDifferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteFenceObjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.removeObjectsOutsideFenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.moveToNewSubgridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.debietProfielenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drukProfielenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.placeCompressorToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.placeSupplierToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripView = new System.Windows.Forms.ToolStrip();
            this.tsbPan = new System.Windows.Forms.ToolStripButton();
            this.tsbZoonIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbFitView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPreviousView = new System.Windows.Forms.ToolStripButton();
            this.tsbNextView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbIncreaseLine = new System.Windows.Forms.ToolStripButton();
            this.tsbDecreaseLine = new System.Windows.Forms.ToolStripButton();
            this.tsbIncreaseFont = new System.Windows.Forms.ToolStripButton();
            this.tsbDecreaseFont = new System.Windows.Forms.ToolStripButton();
            this.tsbIncreaseDecimals = new System.Windows.Forms.ToolStripButton();
            this.tsbDecreaseDecimals = new System.Windows.Forms.ToolStripButton();
            this.tsbBackground = new System.Windows.Forms.ToolStripButton();
            this.theme11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MRUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.themeLNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.postitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.postItLabelTSB = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbAssets = new System.Windows.Forms.ToolStripButton();
            this.stationCapacityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generatePressureProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.financeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme12ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.markeringenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme13ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.themeInletPressureToLowTSMI = new System.Windows.Forms.ToolStripMenuItem();
            this.postItsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savePostItsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadPostItsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllPostItsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.consumerToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.theme60ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme61ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme62ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme63ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textConsumerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.legendaConsumerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.theme64ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.favoriteMarkingsButton = new System.Windows.Forms.ToolStripButton();
            this.exportNaarESRIshapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme65ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme66ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stationOntwerpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.n1LeidingenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.theme67ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripOperations = new System.Windows.Forms.ToolStrip();
            this.tsbtnOpAdvanced = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpStart = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpNow = new System.Windows.Forms.ToolStripButton();
            this.tssPictureCMS_2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiOpLeak = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpBypass = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpBlock = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsbtnOpClose = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpTimeshift = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbtnOpClear = new System.Windows.Forms.ToolStripButton();
            this.bedrijfsmiddelenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpPlaceWorkplan = new System.Windows.Forms.ToolStripMenuItem();
            this.notificationLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.OpenAsReadOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toNewSubgridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fenceObjectsDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outsideFenceObjectsDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tssPictureCMS_1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiOpConstructValve = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpConstructConsumer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpConstructProfileConsumer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpSplitPipeline = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpConstructStation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpConstructPipeline = new System.Windows.Forms.ToolStripMenuItem();
            this.TopToolStripPanel = this.toolStripContainer1.TopToolStripPanel;
            this.BottomToolStripPanel = this.toolStripContainer1.BottomToolStripPanel;
            this.LeftToolStripPanel = this.toolStripContainer1.LeftToolStripPanel;
            this.RightToolStripPanel = this.toolStripContainer1.RightToolStripPanel;
            this.ContentPanel = this.toolStripContainer1.ContentPanel;
            this.menuStrip1.SuspendLayout();
            this.pictureContextMenuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStripGeneral.SuspendLayout();
            this.toolStripView.SuspendLayout();
            this.toolStripGridSelection.SuspendLayout();
            this.toolStripCalculate.SuspendLayout();
            this.toolStripResults.SuspendLayout();
            this.toolStripOperations.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            this.SuspendLayout();
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            this.calculateToolStripMenuItem.Name = "calculateToolStripMenuItem";
            this.calculateToolStripMenuItem.Text = "&Calculate";
            this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
            this.analyzeToolStripMenuItem.Text = "&Analyze";
            this.collectionsToolStripMenuItem.Name = "collectionsToolStripMenuItem";
            this.collectionsToolStripMenuItem.Text = "C&ollections";
            this.extraToolStripMenuItem.Name = "extraToolStripMenuItem";
            this.extraToolStripMenuItem.Text = "&Extra";
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            this.newUseTemplateToolStripMenuItem.Name = "newUseTemplateToolStripMenuItem";
            this.newUseTemplateToolStripMenuItem.Text = "New from &template...";
            this.newUseTemplateToolStripMenuItem.Click += new System.EventHandler(this.newUseTemplateToolStripMenuItem_Click);
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Text = "&Open...";
            this.importToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+O";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            this.OpenAsReadOnlyToolStripMenuItem.Name = "OpenAsReadOnlyToolStripMenuItem";
            this.OpenAsReadOnlyToolStripMenuItem.Text = "Open &read-only...";
            this.OpenAsReadOnlyToolStripMenuItem.Click += new System.EventHandler(this.OpenAsReadOnlyToolStripMenuItem_Click);
            this.MRUToolStripMenuItem.Name = "MRUToolStripMenuItem";
            this.MRUToolStripMenuItem.Text = "Recent &files";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveXmlToolStripMenuItem_Click);
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &as...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            this.postItsToolStripMenuItem.Name = "postItsToolStripMenuItem";
            this.postItsToolStripMenuItem.Text = "&Post-its";
            this.FenceToolStripMenuItem.Name = "FenceToolStripMenuItem";
            this.FenceToolStripMenuItem.Text = "&Fence";
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.exportNaarESRIshapeToolStripMenuItem.Name = "exportNaarESRIshapeToolStripMenuItem";
            this.exportNaarESRIshapeToolStripMenuItem.Text = "Export to ESRI &shape...";
            this.exportNaarESRIshapeToolStripMenuItem.Click += new System.EventHandler(this.ExportNaarESRIshapeToolStripMenuItem_Click);
            this.CopyScreenToolStripMenuItem.Name = "CopyScreenToolStripMenuItem";
            this.CopyScreenToolStripMenuItem.Text = "Cop&y screen";
            this.CopyScreenToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.CopyScreenToolStripMenuItem.Click += new System.EventHandler(this.CopyScreenToolStripMenuItem_Click);
            this.reportToolStripMenuItem.Name = "reportToolStripMenuItem";
            this.reportToolStripMenuItem.Text = "&Report...";
            this.reportToolStripMenuItem.Click += new System.EventHandler(this.reportToolStripMenuItem_Click);
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.savePostItsToolStripMenuItem.Name = "savePostItsToolStripMenuItem";
            this.savePostItsToolStripMenuItem.Text = "&Save post-its...";
            this.savePostItsToolStripMenuItem.Click += new System.EventHandler(this.savePostItToolStripMenuItem_Click);
            this.loadPostItsToolStripMenuItem.Name = "loadPostItsToolStripMenuItem";
            this.loadPostItsToolStripMenuItem.Text = "&Load post-its...";
            this.loadPostItsToolStripMenuItem.Click += new System.EventHandler(this.importPostItsToolStripMenuItem_Click);
            this.removeAllPostItsToolStripMenuItem.Name = "removeAllPostItsToolStripMenuItem";
            this.removeAllPostItsToolStripMenuItem.Text = "&Remove all post-its";
            this.removeAllPostItsToolStripMenuItem.Click += new System.EventHandler(this.removeAllPostItsToolStripMenuItem_Click);
            this.FenceSaveToolStripMenuItem.Name = "FenceSaveToolStripMenuItem";
            this.FenceSaveToolStripMenuItem.Text = "&Save fence...";
            this.FenceSaveToolStripMenuItem.Click += new System.EventHandler(this.FenceSaveToolStripMenuItem_Click);
            this.FenceImportToolStripMenuItem.Name = "FenceImportToolStripMenuItem";
            this.FenceImportToolStripMenuItem.Text = "&Load fence...";
            this.FenceImportToolStripMenuItem.Click += new System.EventHandler(this.FenceImportToolStripMenuItem_Click);
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.selectieOpheffenToolStripMenuItem.Name = "selectieOpheffenToolStripMenuItem";
            this.selectieOpheffenToolStripMenuItem.Text = "Fence &active";
            this.selectieOpheffenToolStripMenuItem.Click += new System.EventHandler(this.selectieOpheffenToolStripMenuItem_Click);
            this.deleteFenceObjectsToolStripMenuItem.Name = "deleteFenceObjectsToolStripMenuItem";
            this.deleteFenceObjectsToolStripMenuItem.Text = "&Delete objects inside fence";
            this.deleteFenceObjectsToolStripMenuItem.Click += new System.EventHandler(this.deleteFenceObjectsToolStripMenuItem_Click);
            this.removeObjectsOutsideFenceToolStripMenuItem.Name = "removeObjectsOutsideFenceToolStripMenuItem";
            this.removeObjectsOutsideFenceToolStripMenuItem.Text = "Delete objects &outside fence";
            this.removeObjectsOutsideFenceToolStripMenuItem.Click += new System.EventHandler(this.removeObjectsOutsideFenceToolStripMenuItem_Click);
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.moveToNewSubgridToolStripMenuItem.Name = "moveToNewSubgridToolStripMenuItem";
            this.moveToNewSubgridToolStripMenuItem.Text = "&Move to new subgrid...";
            this.moveToNewSubgridToolStripMenuItem.Click += new System.EventHandler(this.toNewSubgridToolStripMenuItem_Click);
            this.calculateCapacitytToolStripMenuItem.Name = "calculateCapacitytToolStripMenuItem";
            this.calculateCapacitytToolStripMenuItem.Text = "&Capacity...";
            this.calculateCapacitytToolStripMenuItem.Tag = "1";
            this.calculateCapacitytToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.calculateDimensionsToolStripMenuItem.Name = "calculateDimensionsToolStripMenuItem";
            this.calculateDimensionsToolStripMenuItem.Text = "&Design...";
            this.calculateDimensionsToolStripMenuItem.Tag = "2";
            this.calculateDimensionsToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.calculateProfileToolStripMenuItem.Name = "calculateProfileToolStripMenuItem";
            this.calculateProfileToolStripMenuItem.Text = "&Profile...";
            this.calculateProfileToolStripMenuItem.Tag = "3";
            this.calculateProfileToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.calculateCMLToolStripMenuItem.Name = "calculateCMLToolStripMenuItem";
            this.calculateCMLToolStripMenuItem.Text = "C&ML...";
            this.calculateCMLToolStripMenuItem.Tag = "4";
            this.calculateCMLToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.operationsToolStripMenuItem.Name = "operationsToolStripMenuItem";
            this.operationsToolStripMenuItem.Text = "&Operations...";
            this.operationsToolStripMenuItem.Tag = "5";
            this.operationsToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.greenPlusToolStripMenuItem.Name = "greenPlusToolStripMenuItem";
            this.greenPlusToolStripMenuItem.Text = "&GreenPlus...";
            this.greenPlusToolStripMenuItem.Tag = "6";
            this.greenPlusToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.stationCapacityToolStripMenuItem.Name = "stationCapacityToolStripMenuItem";
            this.stationCapacityToolStripMenuItem.Text = "&Station capacity (N-1)...";
            this.stationCapacityToolStripMenuItem.Tag = "7";
            this.stationCapacityToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.n1LeidingenToolStripMenuItem.Name = "n1LeidingenToolStripMenuItem";
            this.n1LeidingenToolStripMenuItem.Text = "P&ipe capacity (N-1)...";
            this.n1LeidingenToolStripMenuItem.Tag = "8";
            this.n1LeidingenToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.stationOntwerpToolStripMenuItem.Name = "stationOntwerpToolStripMenuItem";
            this.stationOntwerpToolStripMenuItem.Text = "S&tations design...";
            this.stationOntwerpToolStripMenuItem.Tag = "9";
            this.stationOntwerpToolStripMenuItem.Click += new System.EventHandler(this.calculateToolStripMenuItem_Click);
            this.financeToolStripMenuItem.Name = "financeToolStripMenuItem";
            this.financeToolStripMenuItem.Text = "&Finance...";
            this.financeToolStripMenuItem.Click += new System.EventHandler(this.financeToolStripMenuItem_Click);
            this.generatePressureProfileToolStripMenuItem.Name = "generatePressureProfileToolStripMenuItem";
            this.generatePressureProfileToolStripMenuItem.Text = "Generate pressure p&rofile...";
            this.generatePressureProfileToolStripMenuItem.Click += new System.EventHandler(this.generatePressureProfileToolStripMenuItem_Click);
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.removeResultsToolStripMenuItem.Name = "removeResultsToolStripMenuItem";
            this.removeResultsToolStripMenuItem.Text = "R&emove results";
            this.removeResultsToolStripMenuItem.Click += new System.EventHandler(this.removeResultsToolStripMenuItem_Click);
            this.netcontroleToolStripMenuItem.Name = "netcontroleToolStripMenuItem";
            this.netcontroleToolStripMenuItem.Text = "&Grid check...";
            this.netcontroleToolStripMenuItem.Click += new System.EventHandler(this.plusToolStripMenuItem_Click);
            this.storingsetsToolStripMenuItem.Name = "storingsetsToolStripMenuItem";
            this.storingsetsToolStripMenuItem.Text = "&Failure sets...";
            this.storingsetsToolStripMenuItem.Click += new System.EventHandler(this.storingsetsToolStripMenuItem_Click);
            this.markeringenToolStripMenuItem.Name = "markeringenToolStripMenuItem";
            this.markeringenToolStripMenuItem.Text = "&Markings...";
            this.markeringenToolStripMenuItem.Click += new System.EventHandler(this.markeringenToolStripMenuItem_Click);
            this.viewSubgridSettingsToolStripMenuItem.Name = "viewSubgridSettingsToolStripMenuItem";
            this.viewSubgridSettingsToolStripMenuItem.Text = "&Subgrids...";
            this.viewSubgridSettingsToolStripMenuItem.Click += new System.EventHandler(this.viewSubgridSettingsToolStripMenuItem_Click);
            this.viewMaterialsToolStripMenuItem.Name = "viewMaterialsToolStripMenuItem";
            this.viewMaterialsToolStripMenuItem.Text = "&Materials...";
            this.viewMaterialsToolStripMenuItem.Click += new System.EventHandler(this.viewMaterialsToolStripMenuItem_Click);
            this.viewRegulatorSettingsToolStripMenuItem.Name = "viewRegulatorSettingsToolStripMenuItem";
            this.viewRegulatorSettingsToolStripMenuItem.Text = "&Regulators...";
            this.viewRegulatorSettingsToolStripMenuItem.Click += new System.EventHandler(this.viewRegulatorSettingsToolStripMenuItem_Click);
            this.viewSmallCustomerSettingsToolStripMenuItem.Name = "viewSmallCustomerSettingsToolStripMenuItem";
            this.viewSmallCustomerSettingsToolStripMenuItem.Text = "S&mall customers...";
            this.viewSmallCustomerSettingsToolStripMenuItem.Click += new System.EventHandler(this.viewSmallCustomerSettingsToolStripMenuItem_Click);
            this.viewConsumerSettingsToolStripMenuItem.Name = "viewConsumerSettingsToolStripMenuItem";
            this.viewConsumerSettingsToolStripMenuItem.Text = "&Consumers...";
            this.viewConsumerSettingsToolStripMenuItem.Click += new System.EventHandler(this.viewConsumerSettingsToolStripMenuItem_Click);
            this.gasToolStripMenuItem.Name = "gasToolStripMenuItem";
            this.gasToolStripMenuItem.Text = "&Gases...";
            this.gasToolStripMenuItem.Click += new System.EventHandler(this.gasToolStripMenuItem_Click);
            this.viewProfilesToolStripMenuItem.Name = "viewProfilesToolStripMenuItem";
            this.viewProfilesToolStripMenuItem.Text = "&Profiles";
            this.yearTemperaturesToolStripMenuItem.Name = "yearTemperaturesToolStripMenuItem";
            this.yearTemperaturesToolStripMenuItem.Text = "&Year temperatures...";
            this.yearTemperaturesToolStripMenuItem.Click += new System.EventHandler(this.yearTemperaturesToolStripMenuItem_Click);
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.bedrijfsmiddelenToolStripMenuItem.Name = "bedrijfsmiddelenToolStripMenuItem";
            this.bedrijfsmiddelenToolStripMenuItem.Text = "&Assets...";
            this.bedrijfsmiddelenToolStripMenuItem.Click += new System.EventHandler(this.bedrijfsmiddelenToolStripMenuItem_Click);
            this.debietProfielenToolStripMenuItem.Name = "debietProfielenToolStripMenuItem";
            this.debietProfielenToolStripMenuItem.Text = "&Flow profiles...";
            this.debietProfielenToolStripMenuItem.Click += new System.EventHandler(this.profielenToolStripMenuItem_Click);
            this.drukProfielenToolStripMenuItem.Name = "drukProfielenToolStripMenuItem";
            this.drukProfielenToolStripMenuItem.Text = "&Pressure profiles...";
            this.drukProfielenToolStripMenuItem.Click += new System.EventHandler(this.drukProfielenToolStripMenuItem_Click);
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "&Options...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            this.bedrijfsinstellingenToolStripMenuItem.Name = "bedrijfsinstellingenToolStripMenuItem";
            this.bedrijfsinstellingenToolStripMenuItem.Text = "&Company settings...";
            this.bedrijfsinstellingenToolStripMenuItem.Click += new System.EventHandler(this.bedrijfsinstellingenToolStripMenuItem_Click);
            this.toolStripMenuItemAdministrator.Name = "toolStripMenuItemAdministrator";
            this.toolStripMenuItemAdministrator.Text = "&Administrator";
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.samenvoegenDeelnettenToolStripMenuItem.Name = "samenvoegenDeelnettenToolStripMenuItem";
            this.samenvoegenDeelnettenToolStripMenuItem.Text = "&Join subgrids...";
            this.samenvoegenDeelnettenToolStripMenuItem.Click += new System.EventHandler(this.samenvoegenDeelnettenToolStripMenuItem_Click);
            this.viewManualPdfToolStripMenuItem.Name = "viewManualPdfToolStripMenuItem";
            this.viewManualPdfToolStripMenuItem.Text = "&Manual";
            this.viewManualPdfToolStripMenuItem.Click += new System.EventHandler(this.viewManualPdfToolStripMenuItem_Click);
            this.bekijkLogToolStripMenuItem.Name = "bekijkLogToolStripMenuItem";
            this.bekijkLogToolStripMenuItem.Text = "View &log file";
            this.bekijkLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogFileToolStripMenuItem_Click);
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Text = "&Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            this.moveToolStripMenuItem.Name = "moveToolStripMenuItem";
            this.moveToolStripMenuItem.Text = "&Move";
            this.moveToolStripMenuItem.Click += new System.EventHandler(this.moveToolStripMenuItem_Click);
            this.editPointsToolStripMenuItem.Name = "editPointsToolStripMenuItem";
            this.editPointsToolStripMenuItem.Text = "&Edit points";
            this.editPointsToolStripMenuItem.Click += new System.EventHandler(this.editPointsToolStripMenuItem_Click);
            this.addLengthToolStripMenuItem.Name = "addLengthToolStripMenuItem";
            this.addLengthToolStripMenuItem.Text = "&Add length";
            this.addLengthToolStripMenuItem.Click += new System.EventHandler(this.addLengthToolStripMenuItem_Click);
            this.splitToolStripMenuItem.Name = "splitToolStripMenuItem";
            this.splitToolStripMenuItem.Text = "&Split";
            this.splitToolStripMenuItem.Click += new System.EventHandler(this.splitToolStripMenuItem_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.tsmiOpLeak.Name = "tsmiOpLeak";
            this.tsmiOpLeak.Text = "Leak";
            this.tsmiOpLeak.Image = Properties.Resources.OpLeak;
            this.tsmiOpLeak.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpBypass.Name = "tsmiOpBypass";
            this.tsmiOpBypass.Text = "Bypass";
            this.tsmiOpBypass.Image = Properties.Resources.OpBypass;
            this.tsmiOpBypass.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpBlock.Name = "tsmiOpBlock";
            this.tsmiOpBlock.Text = "Block";
            this.tsmiOpBlock.Image = Properties.Resources.OpGasbag;
            this.tsmiOpBlock.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpSplitPipeline.Name = "tsmiOpSplitPipeline";
            this.tsmiOpSplitPipeline.Text = "Split pipeline";
            this.tsmiOpSplitPipeline.Image = Properties.Resources.OpPipesplit;
            this.tsmiOpSplitPipeline.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tssPictureCMS_1.Name = "tssPictureCMS_1";
            this.bedrijfsmiddelenToolStripMenuItem1.Name = "bedrijfsmiddelenToolStripMenuItem1";
            this.bedrijfsmiddelenToolStripMenuItem1.Text = "Assets...";
            this.bedrijfsmiddelenToolStripMenuItem1.Click += new System.EventHandler(this.bedrijfsmiddelenToolStripMenuItem_Click);
            this.tsmiOpPlaceWorkplan.Name = "tsmiOpPlaceWorkplan";
            this.tsmiOpPlaceWorkplan.Text = "Place workplan";
            this.tsmiOpPlaceWorkplan.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.fenceObjectsDeleteToolStripMenuItem.Name = "fenceObjectsDeleteToolStripMenuItem";
            this.fenceObjectsDeleteToolStripMenuItem.Text = "Delete objects inside fence";
            this.fenceObjectsDeleteToolStripMenuItem.Click += new System.EventHandler(this.deleteFenceObjectsToolStripMenuItem_Click);
            this.outsideFenceObjectsDeleteToolStripMenuItem.Name = "outsideFenceObjectsDeleteToolStripMenuItem";
            this.outsideFenceObjectsDeleteToolStripMenuItem.Text = "Delete objects outside fence";
            this.outsideFenceObjectsDeleteToolStripMenuItem.Click += new System.EventHandler(this.removeObjectsOutsideFenceToolStripMenuItem_Click);
            this.toNewSubgridToolStripMenuItem.Name = "toNewSubgridToolStripMenuItem";
            this.toNewSubgridToolStripMenuItem.Text = "Move to new subgrid...";
            this.toNewSubgridToolStripMenuItem.Click += new System.EventHandler(this.toNewSubgridToolStripMenuItem_Click);
            this.tssPictureCMS_2.Name = "tssPictureCMS_2";
            this.tsmiOpConstructPipeline.Name = "tsmiOpConstructPipeline";
            this.tsmiOpConstructPipeline.Text = "Construct pipeline";
            this.tsmiOpConstructPipeline.Image = Properties.Resources.OpPipeline;
            this.tsmiOpConstructPipeline.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpConstructStation.Name = "tsmiOpConstructStation";
            this.tsmiOpConstructStation.Text = "Construct station";
            this.tsmiOpConstructStation.Image = Properties.Resources.OpStation;
            this.tsmiOpConstructStation.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpConstructValve.Name = "tsmiOpConstructValve";
            this.tsmiOpConstructValve.Text = "Construct valve";
            this.tsmiOpConstructValve.Image = Properties.Resources.OpValve;
            this.tsmiOpConstructValve.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpConstructConsumer.Name = "tsmiOpConstructConsumer";
            this.tsmiOpConstructConsumer.Text = "Construct consumer";
            this.tsmiOpConstructConsumer.Image = Properties.Resources.OpConsumer;
            this.tsmiOpConstructConsumer.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.tsmiOpConstructProfileConsumer.Name = "tsmiOpConstructProfileConsumer";
            this.tsmiOpConstructProfileConsumer.Text = "Construct profile consumer";
            this.tsmiOpConstructProfileConsumer.Image = Properties.Resources.OpProfileConsumer;
            this.tsmiOpConstructProfileConsumer.Click += new System.EventHandler(this.tsmiOperations_Click);
            this.numberOfPipesToolStripStatusLabel.Name = "numberOfPipesToolStripStatusLabel";
            this.numberOfPipesToolStripStatusLabel.Text = "Pipelines: 0";
            this.numberOfStationsToolStripStatusLabel.Name = "numberOfStationsToolStripStatusLabel";
            this.numberOfStationsToolStripStatusLabel.Text = "Stations: 0";
            this.numberOfValvesToolStripStatusLabel.Name = "numberOfValvesToolStripStatusLabel";
            this.numberOfValvesToolStripStatusLabel.Text = "Valves: 0";
            this.numberOfNodeConsumersToolStripStatusLabel.Name = "numberOfNodeConsumersToolStripStatusLabel";
            this.numberOfNodeConsumersToolStripStatusLabel.Text = "Consumers: 0";
            this.numberOfProfileConsumersToolStripStatusLabel.Name = "numberOfProfileConsumersToolStripStatusLabel";
            this.numberOfProfileConsumersToolStripStatusLabel.Text = "Profile consumers: 0";
            this.nomPresIdtoolstripstatuslabel.Name = "nomPresIdtoolstripstatuslabel";
            this.nomPresIdtoolstripstatuslabel.Text = "";
            this.nomPresIdtoolstripstatuslabel.Click += new System.EventHandler(this.nomPresIdtoolstripstatuslabel_Click);
            this.notificationLabel.Name = "notificationLabel";
            this.notificationLabel.Text = "";
            this.notificationLabel.Click += new System.EventHandler(this.notificationLabel_Click);
            this.tsslCoor.Name = "tsslCoor";
            this.tsslCoor.Text = "";
            this.tsslCoor.Spring = true;
            this.tsslCoor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.selectToolStripButton.Name = "selectToolStripButton";
            this.selectToolStripButton.Text = "Select";
            this.selectToolStripButton.Click += new System.EventHandler(this.selectToolStripButton_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.placePipeToolStripButton.Name = "placePipeToolStripButton";
            this.placePipeToolStripButton.Text = "Pipeline";
            this.placePipeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placePipeToolStripButton.ToolTipText = "Pipeline";
            this.placePipeToolStripButton.Tag = "pipe";
            this.placePipeToolStripButton.Click += new System.EventHandler(this.placePipeToolStripButton_Click);
            this.placeStationToolStripButton.Name = "placeStationToolStripButton";
            this.placeStationToolStripButton.Text = "Station";
            this.placeStationToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeStationToolStripButton.ToolTipText = "Station";
            this.placeStationToolStripButton.Tag = "station";
            this.placeStationToolStripButton.Click += new System.EventHandler(this.placeStationToolStripButton_Click);
            this.placeCompressorToolStripButton.Name = "placeCompressorToolStripButton";
            this.placeCompressorToolStripButton.Text = "Compressor";
            this.placeCompressorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeCompressorToolStripButton.ToolTipText = "Compressor";
            this.placeCompressorToolStripButton.Tag = "compressor";
            this.placeCompressorToolStripButton.Click += new System.EventHandler(this.placeCompressorToolStripButton_Click);
            this.placeValveToolStripButton.Name = "placeValveToolStripButton";
            this.placeValveToolStripButton.Text = "Valve";
            this.placeValveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeValveToolStripButton.ToolTipText = "Valve";
            this.placeValveToolStripButton.Tag = "valve";
            this.placeValveToolStripButton.Click += new System.EventHandler(this.placeValveToolStripButton_Click);
            this.placeConsumerToolStripButton.Name = "placeConsumerToolStripButton";
            this.placeConsumerToolStripButton.Text = "Consumer";
            this.placeConsumerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeConsumerToolStripButton.ToolTipText = "Consumer";
            this.placeConsumerToolStripButton.Tag = "consumer";
            this.placeConsumerToolStripButton.Click += new System.EventHandler(this.placeNodeConsumerToolStripButton_Click);
            this.placeProfileConsumerToolStripButton.Name = "placeProfileConsumerToolStripButton";
            this.placeProfileConsumerToolStripButton.Text = "Profile consumer";
            this.placeProfileConsumerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeProfileConsumerToolStripButton.ToolTipText = "Profile consumer";
            this.placeProfileConsumerToolStripButton.Tag = "profileconsumer";
            this.placeProfileConsumerToolStripButton.Click += new System.EventHandler(this.placeProfileConsumerToolStripButton_Click);
            this.placeSupplierToolStripButton.Name = "placeSupplierToolStripButton";
            this.placeSupplierToolStripButton.Text = "Supplier";
            this.placeSupplierToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeSupplierToolStripButton.ToolTipText = "Supplier";
            this.placeSupplierToolStripButton.Tag = "supplier";
            this.placeSupplierToolStripButton.Click += new System.EventHandler(this.placeSupplierToolStripButton_Click);
            this.placeHeightNodeToolStripButton.Name = "placeHeightNodeToolStripButton";
            this.placeHeightNodeToolStripButton.Text = "Height node";
            this.placeHeightNodeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.placeHeightNodeToolStripButton.ToolTipText = "Height node";
            this.placeHeightNodeToolStripButton.Tag = "heightnode";
            this.placeHeightNodeToolStripButton.Click += new System.EventHandler(this.placeHeightToolStripButton_Click);
            this.postitToolStripButton.Name = "postitToolStripButton";
            this.postitToolStripButton.Text = "Post-it";
            this.postitToolStripButton.Image = Properties.Resources.postit_marker;
            this.postitToolStripButton.Click += new System.EventHandler(this.placePostIt);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.snapToolStripButton.Name = "snapToolStripButton";
            this.snapToolStripButton.Text = "Snap";
            this.snapToolStripButton.CheckOnClick = true;
            this.snapToolStripButton.Image = Properties.Resources.snapto;
            this.snapToolStripButton.Click += new System.EventHandler(this.snapToolStripButton_Click);
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.btnUndoX.Name = "btnUndoX";
            this.btnUndoX.Text = "Undo";
            this.btnUndoX.Enabled = false;
            this.btnUndoX.Image = Properties.Resources.resultset_previous;
            this.btnUndoX.Click += new System.EventHandler(this.undo_Click);
            this.btnRedoX.Name = "btnRedoX";
            this.btnRedoX.Text = "Redo";
            this.btnRedoX.Enabled = false;
            this.btnRedoX.Image = Properties.Resources.resultset_next;
            this.btnRedoX.Click += new System.EventHandler(this.redo_Click);
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.searchToolStripTextBox.Name = "searchToolStripTextBox";
            this.searchToolStripTextBox.Text = "Search";
            this.searchToolStripButton.Name = "searchToolStripButton";
            this.searchToolStripButton.Text = "Search";
            this.searchToolStripButton.Click += new System.EventHandler(this.searchToolStripButton_Click);
            this.tsbPan.Name = "tsbPan";
            this.tsbPan.Text = "Pan";
            this.tsbPan.Image = Properties.Resources.Hand;
            this.tsbPan.Click += new System.EventHandler(this.panDrawingToolStripButton_Click);
            this.tsbZoonIn.Name = "tsbZoonIn";
            this.tsbZoonIn.Text = "Zoom in";
            this.tsbZoonIn.Image = Properties.Resources.magnifier_zoom_in;
            this.tsbZoonIn.Click += new System.EventHandler(this.zoomInToolStripButton_Click);
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Text = "Zoom out";
            this.tsbZoomOut.Image = Properties.Resources.magifier_zoom_out;
            this.tsbZoomOut.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);
            this.tsbFitView.Name = "tsbFitView";
            this.tsbFitView.Text = "Fit view";
            this.tsbFitView.Image = Properties.Resources.FitView;
            this.tsbFitView.Click += new System.EventHandler(this.fitViewToolStripButton_Click);
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.tsbPreviousView.Name = "tsbPreviousView";
            this.tsbPreviousView.Text = "Back";
            this.tsbPreviousView.Image = Properties.Resources.resultset_previous;
            this.tsbPreviousView.Click += new System.EventHandler(this.previousViewToolStripButton_Click);
            this.tsbNextView.Name = "tsbNextView";
            this.tsbNextView.Text = "Forward";
            this.tsbNextView.Image = Properties.Resources.resultset_next;
            this.tsbNextView.Click += new System.EventHandler(this.NextViewToolStripButton_Click);
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.tsbIncreaseLine.Name = "tsbIncreaseLine";
            this.tsbIncreaseLine.Text = "Line+";
            this.tsbIncreaseLine.Image = Properties.Resources.LineIncrease;
            this.tsbIncreaseLine.Click += new System.EventHandler(this.increaseLineWidthToolStripButton_Click);
            this.tsbDecreaseLine.Name = "tsbDecreaseLine";
            this.tsbDecreaseLine.Text = "Line-";
            this.tsbDecreaseLine.Image = Properties.Resources.LineDecrease;
            this.tsbDecreaseLine.Click += new System.EventHandler(this.decreaseLineWidhtToolStripButton_Click);
            this.tsbIncreaseFont.Name = "tsbIncreaseFont";
            this.tsbIncreaseFont.Text = "Font+";
            this.tsbIncreaseFont.Image = Properties.Resources.font_big;
            this.tsbIncreaseFont.Click += new System.EventHandler(this.increaseFontSizeToolStripButton_Click);
            this.tsbDecreaseFont.Name = "tsbDecreaseFont";
            this.tsbDecreaseFont.Text = "Font-";
            this.tsbDecreaseFont.Image = Properties.Resources.font_sml;
            this.tsbDecreaseFont.Click += new System.EventHandler(this.decreaseFontSizeToolStripButton_Click);
            this.tsbIncreaseDecimals.Name = "tsbIncreaseDecimals";
            this.tsbIncreaseDecimals.Text = "Dec+";
            this.tsbIncreaseDecimals.Image = Properties.Resources.IncreaseDecimal;
            this.tsbIncreaseDecimals.Click += new System.EventHandler(this.increaseDecimalPrecisionToolStripButton_Click);
            this.tsbDecreaseDecimals.Name = "tsbDecreaseDecimals";
            this.tsbDecreaseDecimals.Text = "Dec-";
            this.tsbDecreaseDecimals.Image = Properties.Resources.DecreaseDecimal;
            this.tsbDecreaseDecimals.Click += new System.EventHandler(this.decreaseDecimalPrecisionToolStripButton_Click);
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.tsbBackground.Name = "tsbBackground";
            this.tsbBackground.Text = "Colour";
            this.tsbBackground.Image = Properties.Resources.Bucket;
            this.tsbBackground.Click += new System.EventHandler(this.setBackgroundColorToolStripButton_Click);
            this.tssbBackgroundMap.Name = "tssbBackgroundMap";
            this.tssbBackgroundMap.Text = "Map";
            this.tssbBackgroundMap.Image = Properties.Resources.map;
            this.tssbBackgroundMap.ButtonClick += new System.EventHandler(this.tssbBackgroundMap_ButtonClick);
            this.tsbGridLines.Name = "tsbGridLines";
            this.tsbGridLines.Text = "Grid lines";
            this.tsbGridLines.CheckOnClick = true;
            this.tsbGridLines.Image = Properties.Resources.grid;
            this.tsbGridLines.Click += new System.EventHandler(this.tsbScale_Click);
            this.toolTipToolStripButton.Name = "toolTipToolStripButton";
            this.toolTipToolStripButton.Text = "Tooltips";
            this.toolTipToolStripButton.CheckOnClick = true;
            this.toolTipToolStripButton.Image = Properties.Resources.Information.ToBitmap();
            this.toolTipToolStripButton.Click += new System.EventHandler(this.toolTipToolStripButton_Click);
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.tsbAssets.Name = "tsbAssets";
            this.tsbAssets.Text = "Assets";
            this.tsbAssets.Image = Properties.Resources.table_multiple_icon;
            this.tsbAssets.Click += new System.EventHandler(this.bedrijfsmiddelenToolStripMenuItem_Click);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Subgrid:";
            this.selectActiveGridToolStripComboBox.Name = "selectActiveGridToolStripComboBox";
            this.changeGridColorToolStripButton.Name = "changeGridColorToolStripButton";
            this.changeGridColorToolStripButton.Text = "Colour";
            this.changeGridColorToolStripButton.Image = Properties.Resources.color_wheel;
            this.changeGridColorToolStripButton.Click += new System.EventHandler(this.changeGridColorToolStripButton_Click);
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.tsbSelectieOpheffen.Name = "tsbSelectieOpheffen";
            this.tsbSelectieOpheffen.Text = "Fence";
            this.tsbSelectieOpheffen.Image = Properties.Resources.Unselect;
            this.tsbSelectieOpheffen.Click += new System.EventHandler(this.selectieOpheffenToolStripMenuItem_Click);
            this.btnShowMarkedObjects.Name = "btnShowMarkedObjects";
            this.btnShowMarkedObjects.Text = "Markings";
            this.btnShowMarkedObjects.CheckOnClick = true;
            this.btnShowMarkedObjects.Image = Properties.Resources.Markings;
            this.btnShowMarkedObjects.Click += new System.EventHandler(this.btnShowMarkedObjects_Click);
            this.favoriteMarkingsButton.Name = "favoriteMarkingsButton";
            this.favoriteMarkingsButton.Text = "Favourites";
            this.favoriteMarkingsButton.Image = Properties.Resources.MarkingsFavorite;
            this.favoriteMarkingsButton.Click += new System.EventHandler(this.favoriteMarkingsButton_Click);
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.objectLabelTSB.Name = "objectLabelTSB";
            this.objectLabelTSB.Text = "Labels";
            this.objectLabelTSB.Image = Properties.Resources.font;
            this.pipeLabelTSB.Name = "pipeLabelTSB";
            this.pipeLabelTSB.Text = "Pipelines";
            this.pipeLabelTSB.CheckOnClick = true;
            this.pipeLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.stationLabelTSB.Name = "stationLabelTSB";
            this.stationLabelTSB.Text = "Stations";
            this.stationLabelTSB.CheckOnClick = true;
            this.stationLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.valveLabelTSB.Name = "valveLabelTSB";
            this.valveLabelTSB.Text = "Valves";
            this.valveLabelTSB.CheckOnClick = true;
            this.valveLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.consumerLabelTSB.Name = "consumerLabelTSB";
            this.consumerLabelTSB.Text = "Consumers";
            this.consumerLabelTSB.CheckOnClick = true;
            this.consumerLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.profileConsumerTSB.Name = "profileConsumerTSB";
            this.profileConsumerTSB.Text = "Profile consumers";
            this.profileConsumerTSB.CheckOnClick = true;
            this.profileConsumerTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.heightNodeLabelTSB.Name = "heightNodeLabelTSB";
            this.heightNodeLabelTSB.Text = "Height nodes";
            this.heightNodeLabelTSB.CheckOnClick = true;
            this.heightNodeLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.workplanLabelTSB.Name = "workplanLabelTSB";
            this.workplanLabelTSB.Text = "Workplans";
            this.workplanLabelTSB.CheckOnClick = true;
            this.workplanLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.postItLabelTSB.Name = "postItLabelTSB";
            this.postItLabelTSB.Text = "Post-its";
            this.postItLabelTSB.CheckOnClick = true;
            this.postItLabelTSB.Click += new System.EventHandler(this.LabelTSB_Click);
            this.btnQuickCalculate.Name = "btnQuickCalculate";
            this.btnQuickCalculate.Text = "Quick calculation";
            this.btnQuickCalculate.Image = Properties.Resources.Run;
            this.btnQuickCalculate.Click += new System.EventHandler(this.btnQuickCalculate_Click);
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.switchPressureUnit.Name = "switchPressureUnit";
            this.switchPressureUnit.Text = "bar";
            this.switchPressureUnit.ButtonClick += new System.EventHandler(this.switchPressureUnit_ButtonClick);
            this.showPipeResultsToolStripDropDownButton.Name = "showPipeResultsToolStripDropDownButton";
            this.showPipeResultsToolStripDropDownButton.Text = "Pipelines";
            this.showPipeResultsToolStripDropDownButton.Image = Properties.Resources.Pipe;
            this.textPToolStripButton.Name = "textPToolStripButton";
            this.textPToolStripButton.Text = "Text";
            this.textPToolStripButton.CheckOnClick = true;
            this.textPToolStripButton.Image = Properties.Resources.font_sml;
            this.textPToolStripButton.Click += new System.EventHandler(this.pipeResultTexttoolStripButton_Click);
            this.legendaToolStripButton.Name = "legendaToolStripButton";
            this.legendaToolStripButton.Text = "Legend";
            this.legendaToolStripButton.CheckOnClick = true;
            this.legendaToolStripButton.Image = Properties.Resources.legenda;
            this.legendaToolStripButton.Click += new System.EventHandler(this.legendaToolStripButton_Click);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.showSationResultsToolStripDropDownButton.Name = "showSationResultsToolStripDropDownButton";
            this.showSationResultsToolStripDropDownButton.Text = "Stations";
            this.showSationResultsToolStripDropDownButton.Image = Properties.Resources.Station;
            this.textSToolStripButton.Name = "textSToolStripButton";
            this.textSToolStripButton.Text = "Text";
            this.textSToolStripButton.CheckOnClick = true;
            this.textSToolStripButton.Image = Properties.Resources.font_sml;
            this.textSToolStripButton.Click += new System.EventHandler(this.textSToolStripButton_Click);
            this.legendaSToolStripButton.Name = "legendaSToolStripButton";
            this.legendaSToolStripButton.Text = "Legend";
            this.legendaSToolStripButton.CheckOnClick = true;
            this.legendaSToolStripButton.Image = Properties.Resources.legenda;
            this.legendaSToolStripButton.Click += new System.EventHandler(this.legendaSToolStripButton_Click);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.NodestoolStripDropDownButton.Name = "NodestoolStripDropDownButton";
            this.NodestoolStripDropDownButton.Text = "Nodes";
            this.NodestoolStripDropDownButton.Image = Properties.Resources.Endpoint;
            this.textKToolStripButton.Name = "textKToolStripButton";
            this.textKToolStripButton.Text = "Text";
            this.textKToolStripButton.CheckOnClick = true;
            this.textKToolStripButton.Image = Properties.Resources.font_sml;
            this.textKToolStripButton.Click += new System.EventHandler(this.textKToolStripButton_Click);
            this.legendaKToolStripButton.Name = "legendaKToolStripButton";
            this.legendaKToolStripButton.Text = "Legend";
            this.legendaKToolStripButton.CheckOnClick = true;
            this.legendaKToolStripButton.Image = Properties.Resources.legenda;
            this.legendaKToolStripButton.Click += new System.EventHandler(this.legendaKToolStripButton_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.consumerToolStripDropDownButton.Name = "consumerToolStripDropDownButton";
            this.consumerToolStripDropDownButton.Text = "Consumers";
            this.consumerToolStripDropDownButton.Image = Properties.Resources.Consumer;
            this.textConsumerToolStripButton.Name = "textConsumerToolStripButton";
            this.textConsumerToolStripButton.Text = "Text";
            this.textConsumerToolStripButton.CheckOnClick = true;
            this.textConsumerToolStripButton.Image = Properties.Resources.font_sml;
            this.textConsumerToolStripButton.Click += new System.EventHandler(this.textConsumerToolStripButton_Click);
            this.legendaConsumerToolStripButton.Name = "legendaConsumerToolStripButton";
            this.legendaConsumerToolStripButton.Text = "Legend";
            this.legendaConsumerToolStripButton.CheckOnClick = true;
            this.legendaConsumerToolStripButton.Image = Properties.Resources.legenda;
            this.legendaConsumerToolStripButton.Click += new System.EventHandler(this.legendaConsumerToolStripButton_Click);
            this.themeLNoneToolStripMenuItem.Name = "themeLNoneToolStripMenuItem";
            this.themeLNoneToolStripMenuItem.CheckOnClick = true;
            this.themeLNoneToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.themeLNoneToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme0ToolStripMenuItem.Name = "theme0ToolStripMenuItem";
            this.theme0ToolStripMenuItem.CheckOnClick = true;
            this.theme0ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme0ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme11ToolStripMenuItem.Name = "theme11ToolStripMenuItem";
            this.theme11ToolStripMenuItem.CheckOnClick = true;
            this.theme11ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme11ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme1ToolStripMenuItem1.Name = "theme1ToolStripMenuItem1";
            this.theme1ToolStripMenuItem1.CheckOnClick = true;
            this.theme1ToolStripMenuItem1.Click += new System.EventHandler(this.theme_Click);
            this.theme1ToolStripMenuItem1.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme12ToolStripMenuItem1.Name = "theme12ToolStripMenuItem1";
            this.theme12ToolStripMenuItem1.CheckOnClick = true;
            this.theme12ToolStripMenuItem1.Click += new System.EventHandler(this.theme_Click);
            this.theme12ToolStripMenuItem1.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme2ToolStripMenuItem1.Name = "theme2ToolStripMenuItem1";
            this.theme2ToolStripMenuItem1.CheckOnClick = true;
            this.theme2ToolStripMenuItem1.Click += new System.EventHandler(this.theme_Click);
            this.theme2ToolStripMenuItem1.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme3ToolStripMenuItem1.Name = "theme3ToolStripMenuItem1";
            this.theme3ToolStripMenuItem1.CheckOnClick = true;
            this.theme3ToolStripMenuItem1.Click += new System.EventHandler(this.theme_Click);
            this.theme3ToolStripMenuItem1.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme4ToolStripMenuItem.Name = "theme4ToolStripMenuItem";
            this.theme4ToolStripMenuItem.CheckOnClick = true;
            this.theme4ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme4ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme5ToolStripMenuItem.Name = "theme5ToolStripMenuItem";
            this.theme5ToolStripMenuItem.CheckOnClick = true;
            this.theme5ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme5ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme6ToolStripMenuItem.Name = "theme6ToolStripMenuItem";
            this.theme6ToolStripMenuItem.CheckOnClick = true;
            this.theme6ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme6ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme13ToolStripMenuItem1.Name = "theme13ToolStripMenuItem1";
            this.theme13ToolStripMenuItem1.CheckOnClick = true;
            this.theme13ToolStripMenuItem1.Click += new System.EventHandler(this.theme_Click);
            this.theme13ToolStripMenuItem1.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme7ToolStripMenuItem.Name = "theme7ToolStripMenuItem";
            this.theme7ToolStripMenuItem.CheckOnClick = true;
            this.theme7ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme7ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme8ToolStripMenuItem.Name = "theme8ToolStripMenuItem";
            this.theme8ToolStripMenuItem.CheckOnClick = true;
            this.theme8ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme8ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme9ToolStripMenuItem.Name = "theme9ToolStripMenuItem";
            this.theme9ToolStripMenuItem.CheckOnClick = true;
            this.theme9ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme9ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme10ToolStripMenuItem.Name = "theme10ToolStripMenuItem";
            this.theme10ToolStripMenuItem.CheckOnClick = true;
            this.theme10ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme10ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.thDesignDifferenceToolStripMenuItem.Name = "thDesignDifferenceToolStripMenuItem";
            this.thDesignDifferenceToolStripMenuItem.CheckOnClick = true;
            this.thDesignDifferenceToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.thDesignDifferenceToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.flowDirectionPToolStripMenuItem.Name = "flowDirectionPToolStripMenuItem";
            this.flowDirectionPToolStripMenuItem.Text = "Flow direction";
            this.flowDirectionPToolStripMenuItem.CheckOnClick = true;
            this.flowDirectionPToolStripMenuItem.Click += new System.EventHandler(this.flowDirectionToolStripMenuItem_Click);
            this.theme20ToolStripMenuItem.Name = "theme20ToolStripMenuItem";
            this.theme20ToolStripMenuItem.CheckOnClick = true;
            this.theme20ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme20ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme21ToolStripMenuItem.Name = "theme21ToolStripMenuItem";
            this.theme21ToolStripMenuItem.CheckOnClick = true;
            this.theme21ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme21ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme22ToolStripMenuItem.Name = "theme22ToolStripMenuItem";
            this.theme22ToolStripMenuItem.CheckOnClick = true;
            this.theme22ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme22ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme23ToolStripMenuItem.Name = "theme23ToolStripMenuItem";
            this.theme23ToolStripMenuItem.CheckOnClick = true;
            this.theme23ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme23ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme24ToolStripMenuItem.Name = "theme24ToolStripMenuItem";
            this.theme24ToolStripMenuItem.CheckOnClick = true;
            this.theme24ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme24ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme25ToolStripMenuItem.Name = "theme25ToolStripMenuItem";
            this.theme25ToolStripMenuItem.CheckOnClick = true;
            this.theme25ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme25ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme26ToolStripMenuItem.Name = "theme26ToolStripMenuItem";
            this.theme26ToolStripMenuItem.CheckOnClick = true;
            this.theme26ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme26ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme27ToolStripMenuItem.Name = "theme27ToolStripMenuItem";
            this.theme27ToolStripMenuItem.CheckOnClick = true;
            this.theme27ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme27ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.themeInletPressureToLowTSMI.Name = "themeInletPressureToLowTSMI";
            this.themeInletPressureToLowTSMI.CheckOnClick = true;
            this.themeInletPressureToLowTSMI.Click += new System.EventHandler(this.theme_Click);
            this.themeInletPressureToLowTSMI.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme40ToolStripMenuItem.Name = "theme40ToolStripMenuItem";
            this.theme40ToolStripMenuItem.CheckOnClick = true;
            this.theme40ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme40ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme41ToolStripMenuItem.Name = "theme41ToolStripMenuItem";
            this.theme41ToolStripMenuItem.CheckOnClick = true;
            this.theme41ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme41ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme42ToolStripMenuItem.Name = "theme42ToolStripMenuItem";
            this.theme42ToolStripMenuItem.CheckOnClick = true;
            this.theme42ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme42ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme43ToolStripMenuItem.Name = "theme43ToolStripMenuItem";
            this.theme43ToolStripMenuItem.CheckOnClick = true;
            this.theme43ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme43ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme44ToolStripMenuItem.Name = "theme44ToolStripMenuItem";
            this.theme44ToolStripMenuItem.CheckOnClick = true;
            this.theme44ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme44ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme67ToolStripMenuItem.Name = "theme67ToolStripMenuItem";
            this.theme67ToolStripMenuItem.CheckOnClick = true;
            this.theme67ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme67ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.theme60ToolStripMenuItem.Name = "theme60ToolStripMenuItem";
            this.theme60ToolStripMenuItem.CheckOnClick = true;
            this.theme60ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme60ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme61ToolStripMenuItem.Name = "theme61ToolStripMenuItem";
            this.theme61ToolStripMenuItem.CheckOnClick = true;
            this.theme61ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme61ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme62ToolStripMenuItem.Name = "theme62ToolStripMenuItem";
            this.theme62ToolStripMenuItem.CheckOnClick = true;
            this.theme62ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme62ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme63ToolStripMenuItem.Name = "theme63ToolStripMenuItem";
            this.theme63ToolStripMenuItem.CheckOnClick = true;
            this.theme63ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme63ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme64ToolStripMenuItem.Name = "theme64ToolStripMenuItem";
            this.theme64ToolStripMenuItem.CheckOnClick = true;
            this.theme64ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme64ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme65ToolStripMenuItem.Name = "theme65ToolStripMenuItem";
            this.theme65ToolStripMenuItem.CheckOnClick = true;
            this.theme65ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme65ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.theme66ToolStripMenuItem.Name = "theme66ToolStripMenuItem";
            this.theme66ToolStripMenuItem.CheckOnClick = true;
            this.theme66ToolStripMenuItem.Click += new System.EventHandler(this.theme_Click);
            this.theme66ToolStripMenuItem.CheckedChanged += new System.EventHandler(this.toolstripmenuitem_CheckedChanged);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.tsbtnOpAdvanced.Name = "tsbtnOpAdvanced";
            this.tsbtnOpAdvanced.Text = "Operations";
            this.tsbtnOpAdvanced.Click += new System.EventHandler(this.tsbtnOpAdvanced_Click);
            this.tsbtnOpStart.Name = "tsbtnOpStart";
            this.tsbtnOpStart.Text = "Repeat";
            this.tsbtnOpStart.Image = Properties.Resources.Run;
            this.tsbtnOpStart.Click += new System.EventHandler(this.tsbtnOpStart_Click);
            this.tsbtnOpTimeshift.Name = "tsbtnOpTimeshift";
            this.tsbtnOpTimeshift.Text = "0:00";
            this.tsbtnOpNow.Name = "tsbtnOpNow";
            this.tsbtnOpNow.Text = "Calculate";
            this.tsbtnOpNow.Click += new System.EventHandler(this.tsbtnOpNow_Click);
            this.tsbtnOpClear.Name = "tsbtnOpClear";
            this.tsbtnOpClear.Text = "Clear";
            this.tsbtnOpClear.Image = Properties.Resources.x.ToBitmap();
            this.tsbtnOpClear.Click += new System.EventHandler(this.tsbtnOpClear_Click);
            this.tsbtnOpClose.Name = "tsbtnOpClose";
            this.tsbtnOpClose.Text = "Close";
            this.tsbtnOpClose.Image = Properties.Resources.Stop;
            this.tsbtnOpClose.Click += new System.EventHandler(this.tsbtnOpClose_Click);
            //
            // menuStrip1 items
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.calculateToolStripMenuItem,
                this.analyzeToolStripMenuItem,
                this.collectionsToolStripMenuItem,
                this.extraToolStripMenuItem,
                this.helpToolStripMenuItem});
            //
            // fileToolStripMenuItem items
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newToolStripMenuItem,
                this.newUseTemplateToolStripMenuItem,
                this.importToolStripMenuItem,
                this.OpenAsReadOnlyToolStripMenuItem,
                this.MRUToolStripMenuItem,
                this.toolStripSeparator1,
                this.closeToolStripMenuItem,
                this.toolStripSeparator12,
                this.saveToolStripMenuItem,
                this.saveAsToolStripMenuItem,
                this.postItsToolStripMenuItem,
                this.FenceToolStripMenuItem,
                this.toolStripSeparator13,
                this.exportNaarESRIshapeToolStripMenuItem,
                this.CopyScreenToolStripMenuItem,
                this.reportToolStripMenuItem,
                this.toolStripSeparator14,
                this.exitToolStripMenuItem});
            //
            // postItsToolStripMenuItem items
            //
            this.postItsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.savePostItsToolStripMenuItem,
                this.loadPostItsToolStripMenuItem,
                this.removeAllPostItsToolStripMenuItem});
            //
            // FenceToolStripMenuItem items
            //
            this.FenceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.FenceSaveToolStripMenuItem,
                this.FenceImportToolStripMenuItem,
                this.toolStripSeparator23,
                this.selectieOpheffenToolStripMenuItem,
                this.deleteFenceObjectsToolStripMenuItem,
                this.removeObjectsOutsideFenceToolStripMenuItem,
                this.toolStripSeparator24,
                this.moveToNewSubgridToolStripMenuItem});
            //
            // calculateToolStripMenuItem items
            //
            this.calculateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.calculateCapacitytToolStripMenuItem,
                this.calculateDimensionsToolStripMenuItem,
                this.calculateProfileToolStripMenuItem,
                this.calculateCMLToolStripMenuItem,
                this.operationsToolStripMenuItem,
                this.greenPlusToolStripMenuItem,
                this.stationCapacityToolStripMenuItem,
                this.n1LeidingenToolStripMenuItem,
                this.stationOntwerpToolStripMenuItem,
                this.financeToolStripMenuItem,
                this.generatePressureProfileToolStripMenuItem,
                this.toolStripSeparator15,
                this.removeResultsToolStripMenuItem});
            //
            // analyzeToolStripMenuItem items
            //
            this.analyzeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.netcontroleToolStripMenuItem,
                this.storingsetsToolStripMenuItem,
                this.markeringenToolStripMenuItem});
            //
            // collectionsToolStripMenuItem items
            //
            this.collectionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.viewSubgridSettingsToolStripMenuItem,
                this.viewMaterialsToolStripMenuItem,
                this.viewRegulatorSettingsToolStripMenuItem,
                this.viewSmallCustomerSettingsToolStripMenuItem,
                this.viewConsumerSettingsToolStripMenuItem,
                this.gasToolStripMenuItem,
                this.viewProfilesToolStripMenuItem,
                this.yearTemperaturesToolStripMenuItem,
                this.toolStripSeparator16,
                this.bedrijfsmiddelenToolStripMenuItem});
            //
            // viewProfilesToolStripMenuItem items
            //
            this.viewProfilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.debietProfielenToolStripMenuItem,
                this.drukProfielenToolStripMenuItem});
            //
            // extraToolStripMenuItem items
            //
            this.extraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.settingsToolStripMenuItem,
                this.bedrijfsinstellingenToolStripMenuItem,
                this.toolStripMenuItemAdministrator,
                this.toolStripSeparator28,
                this.samenvoegenDeelnettenToolStripMenuItem});
            //
            // helpToolStripMenuItem items
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.viewManualPdfToolStripMenuItem,
                this.bekijkLogToolStripMenuItem,
                this.toolStripSeparator17,
                this.aboutToolStripMenuItem});
            //
            // pictureContextMenuStrip items
            //
            this.pictureContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.propertiesToolStripMenuItem,
                this.deleteToolStripMenuItem,
                this.moveToolStripMenuItem,
                this.editPointsToolStripMenuItem,
                this.addLengthToolStripMenuItem,
                this.splitToolStripMenuItem,
                this.toolStripSeparator7,
                this.tsmiOpLeak,
                this.tsmiOpBypass,
                this.tsmiOpBlock,
                this.tsmiOpSplitPipeline,
                this.tssPictureCMS_1,
                this.bedrijfsmiddelenToolStripMenuItem1,
                this.tsmiOpPlaceWorkplan,
                this.fenceObjectsDeleteToolStripMenuItem,
                this.outsideFenceObjectsDeleteToolStripMenuItem,
                this.toNewSubgridToolStripMenuItem,
                this.tssPictureCMS_2,
                this.tsmiOpConstructPipeline,
                this.tsmiOpConstructStation,
                this.tsmiOpConstructValve,
                this.tsmiOpConstructConsumer,
                this.tsmiOpConstructProfileConsumer});
            //
            // statusStrip1 items
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.numberOfPipesToolStripStatusLabel,
                this.numberOfStationsToolStripStatusLabel,
                this.numberOfValvesToolStripStatusLabel,
                this.numberOfNodeConsumersToolStripStatusLabel,
                this.numberOfProfileConsumersToolStripStatusLabel,
                this.nomPresIdtoolstripstatuslabel,
                this.notificationLabel,
                this.tsslCoor});
            //
            // toolStripGeneral items
            //
            this.toolStripGeneral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.selectToolStripButton,
                this.toolStripSeparator2,
                this.placePipeToolStripButton,
                this.placeStationToolStripButton,
                this.placeCompressorToolStripButton,
                this.placeValveToolStripButton,
                this.placeConsumerToolStripButton,
                this.placeProfileConsumerToolStripButton,
                this.placeSupplierToolStripButton,
                this.placeHeightNodeToolStripButton,
                this.postitToolStripButton,
                this.toolStripSeparator5,
                this.snapToolStripButton,
                this.toolStripSeparator19,
                this.btnUndoX,
                this.btnRedoX,
                this.toolStripSeparator20,
                this.searchToolStripTextBox,
                this.searchToolStripButton});
            //
            // toolStripView items
            //
            this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbPan,
                this.tsbZoonIn,
                this.tsbZoomOut,
                this.tsbFitView,
                this.toolStripSeparator29,
                this.tsbPreviousView,
                this.tsbNextView,
                this.toolStripSeparator30,
                this.tsbIncreaseLine,
                this.tsbDecreaseLine,
                this.tsbIncreaseFont,
                this.tsbDecreaseFont,
                this.tsbIncreaseDecimals,
                this.tsbDecreaseDecimals,
                this.toolStripSeparator31,
                this.tsbBackground,
                this.tssbBackgroundMap,
                this.tsbGridLines,
                this.toolTipToolStripButton,
                this.toolStripSeparator21,
                this.tsbAssets});
            //
            // toolStripGridSelection items
            //
            this.toolStripGridSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripLabel1,
                this.selectActiveGridToolStripComboBox,
                this.changeGridColorToolStripButton,
                this.toolStripSeparator18,
                this.tsbSelectieOpheffen,
                this.btnShowMarkedObjects,
                this.favoriteMarkingsButton,
                this.toolStripSeparator22,
                this.objectLabelTSB});
            //
            // objectLabelTSB items
            //
            this.objectLabelTSB.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.pipeLabelTSB,
                this.stationLabelTSB,
                this.valveLabelTSB,
                this.consumerLabelTSB,
                this.profileConsumerTSB,
                this.heightNodeLabelTSB,
                this.workplanLabelTSB,
                this.postItLabelTSB});
            //
            // toolStripCalculate items
            //
            this.toolStripCalculate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.btnQuickCalculate,
                this.toolStripSeparator27,
                this.switchPressureUnit});
            //
            // toolStripResults items
            //
            this.toolStripResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.showPipeResultsToolStripDropDownButton,
                this.textPToolStripButton,
                this.legendaToolStripButton,
                this.toolStripSeparator8,
                this.showSationResultsToolStripDropDownButton,
                this.textSToolStripButton,
                this.legendaSToolStripButton,
                this.toolStripSeparator10,
                this.NodestoolStripDropDownButton,
                this.textKToolStripButton,
                this.legendaKToolStripButton,
                this.toolStripSeparator6,
                this.consumerToolStripDropDownButton,
                this.textConsumerToolStripButton,
                this.legendaConsumerToolStripButton});
            //
            // showPipeResultsToolStripDropDownButton items
            //
            this.showPipeResultsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.themeLNoneToolStripMenuItem,
                this.theme0ToolStripMenuItem,
                this.theme11ToolStripMenuItem,
                this.theme1ToolStripMenuItem1,
                this.theme12ToolStripMenuItem1,
                this.theme2ToolStripMenuItem1,
                this.theme3ToolStripMenuItem1,
                this.theme4ToolStripMenuItem,
                this.theme5ToolStripMenuItem,
                this.theme6ToolStripMenuItem,
                this.theme13ToolStripMenuItem1,
                this.theme7ToolStripMenuItem,
                this.theme8ToolStripMenuItem,
                this.theme9ToolStripMenuItem,
                this.theme10ToolStripMenuItem,
                this.thDesignDifferenceToolStripMenuItem,
                this.toolStripSeparator9,
                this.flowDirectionPToolStripMenuItem});
            //
            // showSationResultsToolStripDropDownButton items
            //
            this.showSationResultsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.theme20ToolStripMenuItem,
                this.theme21ToolStripMenuItem,
                this.theme22ToolStripMenuItem,
                this.theme23ToolStripMenuItem,
                this.theme24ToolStripMenuItem,
                this.theme25ToolStripMenuItem,
                this.theme26ToolStripMenuItem,
                this.theme27ToolStripMenuItem,
                this.themeInletPressureToLowTSMI});
            //
            // NodestoolStripDropDownButton items
            //
            this.NodestoolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.theme40ToolStripMenuItem,
                this.theme41ToolStripMenuItem,
                this.theme42ToolStripMenuItem,
                this.theme43ToolStripMenuItem,
                this.theme44ToolStripMenuItem,
                this.theme67ToolStripMenuItem,
                this.toolStripSeparator11});
            //
            // consumerToolStripDropDownButton items
            //
            this.consumerToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.theme60ToolStripMenuItem,
                this.theme61ToolStripMenuItem,
                this.theme62ToolStripMenuItem,
                this.theme63ToolStripMenuItem,
                this.theme64ToolStripMenuItem,
                this.theme65ToolStripMenuItem,
                this.theme66ToolStripMenuItem,
                this.toolStripMenuItem1});
            //
            // toolStripOperations items
            //
            this.toolStripOperations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tsbtnOpAdvanced,
                this.tsbtnOpStart,
                this.tsbtnOpTimeshift,
                this.tsbtnOpNow,
                this.tsbtnOpClear,
                this.tsbtnOpClose});
            //
            // imageList1: the images of toolStripGeneral by index (SetImagesForToolStrip)
            //
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.AddRange(new System.Drawing.Image[] {
                Properties.Resources.Valve, Properties.Resources.Consumer, Properties.Resources.arrow_up,
                Properties.Resources.Endpoint, Properties.Resources.Altitude, Properties.Resources.Hand,
                Properties.Resources.crosshair, Properties.Resources.magnifier_zoom_in, Properties.Resources.magifier_zoom_out,
                Properties.Resources.Pipe, Properties.Resources.FitView, Properties.Resources.save,
                Properties.Resources.Nieuw, Properties.Resources.Profileconsumer, Properties.Resources.Station,
                Properties.Resources.snapto, Properties.Resources.grid, Properties.Resources.legenda,
                Properties.Resources.map, Properties.Resources.Markings, Properties.Resources.postit_marker,
                Properties.Resources._1265296333_14_select, Properties.Resources.Run, Properties.Resources.Stop,
                Properties.Resources.Bucket, Properties.Resources.color_wheel, Properties.Resources.font,
                Properties.Resources.grid1, Properties.Resources.rainbow, Properties.Resources.Unselect,
                Properties.Resources.selecteer_markering2, Properties.Resources.binoc});
            //
            // subGridsBindingSource
            //
            this.subGridsBindingSource.CurrentChanged += new System.EventHandler(this.subGridsBindingSource_CurrentChanged);
            //
            // tiCountTime
            //
            this.tiCountTime.Interval = 1000;
            this.tiCountTime.Tick += new System.EventHandler(this.tiCountTime_Tick);
            //
            // openFileDialog1, saveFileDialog1, sfdDXF, colorDialog1
            //
            this.openFileDialog1.Multiselect = true;
            this.saveFileDialog1.AddExtension = true;
            this.sfdDXF.DefaultExt = "dxf";
            this.sfdDXF.Filter = "DXF (*.dxf)|*.dxf";
            this.colorDialog1.FullOpen = true;
            //
            // tool strip items set up in code or by event
            //
            this.searchToolStripTextBox.Size = new System.Drawing.Size(150, 25);
            this.searchToolStripTextBox.ToolTipText = "Id, coordinate (x,y) or address";
            this.searchToolStripTextBox.Click += new System.EventHandler(this.searchToolStripTextBox_Click);
            this.searchToolStripTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchToolStripTextBox_KeyUp);
            this.selectActiveGridToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectActiveGridToolStripComboBox.Size = new System.Drawing.Size(160, 25);
            this.showPipeResultsToolStripDropDownButton.DropDownOpening += new System.EventHandler(this.showPipeResultsToolStripDropDownButton_DropDownOpening);
            this.tsbtnOpTimeshift.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsbtnOpTimeshift_DropDownItemClicked);
            this.nomPresIdtoolstripstatuslabel.AutoSize = true;
            this.notificationLabel.ForeColor = System.Drawing.Color.DarkRed;
            //
            // menuStrip1
            //
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 0;
            //
            // pictureContextMenuStrip
            //
            this.pictureContextMenuStrip.Size = new System.Drawing.Size(230, 400);
            this.pictureContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.pictureContextMenuStrip_Opening);
            //
            // statusStrip1
            //
            this.statusStrip1.Location = new System.Drawing.Point(0, 739);
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            //
            // the six tool strips, laid out in toolStripContainer1's top panel; their places are
            // stored in the settings when the form closes (SaveToolStripLocations)
            //
            this.toolStripGeneral.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripGeneral.ImageList = this.imageList1;
            this.toolStripGeneral.Location = new System.Drawing.Point(3, 0);
            this.toolStripGeneral.TabIndex = 0;
            this.toolStripOperations.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripOperations.Location = new System.Drawing.Point(710, 0);
            this.toolStripOperations.TabIndex = 1;
            this.toolStripOperations.Visible = false;
            this.toolStripView.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripView.Location = new System.Drawing.Point(3, 25);
            this.toolStripView.Stretch = true;
            this.toolStripView.TabIndex = 2;
            this.toolStripGridSelection.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripGridSelection.Location = new System.Drawing.Point(3, 50);
            this.toolStripGridSelection.TabIndex = 3;
            this.toolStripCalculate.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripCalculate.Location = new System.Drawing.Point(692, 50);
            this.toolStripCalculate.TabIndex = 4;
            this.toolStripResults.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripResults.Location = new System.Drawing.Point(3, 75);
            this.toolStripResults.Stretch = true;
            this.toolStripResults.TabIndex = 5;
            //
            // pictureBox1
            //
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1184, 615);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.ClientSizeChanged += new System.EventHandler(this.pictureBox1_ClientSizeChanged);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            this.pictureBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pbxKeyUp);
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pictureBox1_PreviewKeyDown);
            //
            // toolStripContainer1
            //
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pictureBox1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1184, 615);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1184, 715);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripGeneral);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripOperations);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripView);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripGridSelection);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripCalculate);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripResults);
            //
            // Form1
            //
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 761);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalvaNex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Form1_DragOver);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pictureContextMenuStrip.ResumeLayout(false);
            this.pictureContextMenuStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripGeneral.ResumeLayout(false);
            this.toolStripGeneral.PerformLayout();
            this.toolStripView.ResumeLayout(false);
            this.toolStripView.PerformLayout();
            this.toolStripGridSelection.ResumeLayout(false);
            this.toolStripGridSelection.PerformLayout();
            this.toolStripCalculate.ResumeLayout(false);
            this.toolStripCalculate.PerformLayout();
            this.toolStripResults.ResumeLayout(false);
            this.toolStripResults.PerformLayout();
            this.toolStripOperations.ResumeLayout(false);
            this.toolStripOperations.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
