namespace DalvaNex.DetailForms
{
    partial class ProfileDetail
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileDetail));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.profileValuesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dayDefinitionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.hoursBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mySfBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.profileDetailBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.daysBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageByHour = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.rerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tstDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.topDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateUTCDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateLETDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingNavigator1 = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabPageByDays = new System.Windows.Forms.TabPage();
            this.chProfile = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnCalcHours = new System.Windows.Forms.Button();
            this.daysDataGridView = new System.Windows.Forms.DataGridView();
            this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dayDefinitionsDataGridView = new System.Windows.Forms.DataGridView();
            this.idDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageDayDefs = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chHours = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnDecDec = new System.Windows.Forms.ToolStripButton();
            this.btnIncDec = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.hoursDataGridView = new System.Windows.Forms.DataGridView();
            this.hrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hrhDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sfmax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sfbaseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tminAsCelsiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tmaxAsCelsiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.fieldTmax = new System.Windows.Forms.TextBox();
            this.labelTmax = new System.Windows.Forms.Label();
            this.labelTmin = new System.Windows.Forms.Label();
            this.fieldTmin = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.fieldPercentage = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dayDefinitionsDataGridView2 = new System.Windows.Forms.DataGridView();
            this.idDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.profileValuesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySfBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileDetailBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysBindingSource)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageByHour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).BeginInit();
            this.bindingNavigator1.SuspendLayout();
            this.tabPageByDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chProfile)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.daysDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsDataGridView)).BeginInit();
            this.tabPageDayDefs.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chHours)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hoursDataGridView)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsDataGridView2)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // profileValuesBindingSource
            // 
            this.profileValuesBindingSource.DataMember = "profileValues";
            this.profileValuesBindingSource.DataSource = this.profileBindingSource;
            this.profileValuesBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.profileValuesBindingSource_AddingNew);
            // 
            // profileBindingSource
            // 
            this.profileBindingSource.DataSource = typeof(Profile);
            this.profileBindingSource.CurrentChanged += new System.EventHandler(this.profileBindingSource_CurrentChanged);
            // 
            // dayDefinitionsBindingSource
            // 
            this.dayDefinitionsBindingSource.DataMember = "DayDefinitions";
            this.dayDefinitionsBindingSource.DataSource = this.profileBindingSource;
            this.dayDefinitionsBindingSource.CurrentChanged += new System.EventHandler(this.dayDefinitionsBindingSource_CurrentChanged);
            // 
            // hoursBindingSource
            // 
            this.hoursBindingSource.DataMember = "Hours";
            this.hoursBindingSource.DataSource = this.dayDefinitionsBindingSource;
            // 
            // mySfBindingSource
            // 
            this.mySfBindingSource.DataMember = "MySf";
            this.mySfBindingSource.DataSource = this.profileDetailBindingSource;
            // 
            // profileDetailBindingSource
            // 
            this.profileDetailBindingSource.DataSource = typeof(ProfileDetail);
            // 
            // daysBindingSource
            // 
            this.daysBindingSource.DataMember = "Days";
            this.daysBindingSource.DataSource = this.profileBindingSource;
            this.daysBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.daysBindingSource_ListChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageByHour);
            this.tabControl.Controls.Add(this.tabPageByDays);
            this.tabControl.Controls.Add(this.tabPageDayDefs);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageByHour
            // 
            this.tabPageByHour.Controls.Add(this.dataGridView1);
            this.tabPageByHour.Controls.Add(this.bindingNavigator1);
            resources.ApplyResources(this.tabPageByHour, "tabPageByHour");
            this.tabPageByHour.Name = "tabPageByHour";
            this.tabPageByHour.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rerDataGridViewTextBoxColumn,
            this.tstDataGridViewTextBoxColumn,
            this.topDataGridViewTextBoxColumn,
            this.dateUTCDataGridViewTextBoxColumn,
            this.dateLETDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.profileValuesBindingSource;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            // 
            // rerDataGridViewTextBoxColumn
            // 
            this.rerDataGridViewTextBoxColumn.DataPropertyName = "rer";
            resources.ApplyResources(this.rerDataGridViewTextBoxColumn, "rerDataGridViewTextBoxColumn");
            this.rerDataGridViewTextBoxColumn.Name = "rerDataGridViewTextBoxColumn";
            // 
            // tstDataGridViewTextBoxColumn
            // 
            this.tstDataGridViewTextBoxColumn.DataPropertyName = "tst";
            resources.ApplyResources(this.tstDataGridViewTextBoxColumn, "tstDataGridViewTextBoxColumn");
            this.tstDataGridViewTextBoxColumn.Name = "tstDataGridViewTextBoxColumn";
            // 
            // topDataGridViewTextBoxColumn
            // 
            this.topDataGridViewTextBoxColumn.DataPropertyName = "top";
            resources.ApplyResources(this.topDataGridViewTextBoxColumn, "topDataGridViewTextBoxColumn");
            this.topDataGridViewTextBoxColumn.Name = "topDataGridViewTextBoxColumn";
            // 
            // dateUTCDataGridViewTextBoxColumn
            // 
            this.dateUTCDataGridViewTextBoxColumn.DataPropertyName = "dateUTC";
            dataGridViewCellStyle1.Format = "g";
            dataGridViewCellStyle1.NullValue = null;
            this.dateUTCDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dateUTCDataGridViewTextBoxColumn, "dateUTCDataGridViewTextBoxColumn");
            this.dateUTCDataGridViewTextBoxColumn.Name = "dateUTCDataGridViewTextBoxColumn";
            // 
            // dateLETDataGridViewTextBoxColumn
            // 
            this.dateLETDataGridViewTextBoxColumn.DataPropertyName = "dateLET";
            dataGridViewCellStyle2.Format = "g";
            dataGridViewCellStyle2.NullValue = null;
            this.dateLETDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dateLETDataGridViewTextBoxColumn, "dateLETDataGridViewTextBoxColumn");
            this.dateLETDataGridViewTextBoxColumn.Name = "dateLETDataGridViewTextBoxColumn";
            this.dateLETDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // bindingNavigator1
            // 
            this.bindingNavigator1.AddNewItem = this.bindingNavigatorAddNewItem;
            this.bindingNavigator1.BindingSource = this.profileValuesBindingSource;
            this.bindingNavigator1.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator1.DeleteItem = this.bindingNavigatorDeleteItem;
            this.bindingNavigator1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.bindingNavigator1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.bindingNavigatorDeleteItem});
            resources.ApplyResources(this.bindingNavigator1, "bindingNavigator1");
            this.bindingNavigator1.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator1.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator1.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator1.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator1.Name = "bindingNavigator1";
            this.bindingNavigator1.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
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
            // tabPageByDays
            // 
            resources.ApplyResources(this.tabPageByDays, "tabPageByDays");
            this.tabPageByDays.Controls.Add(this.chProfile);
            this.tabPageByDays.Controls.Add(this.panel6);
            this.tabPageByDays.Controls.Add(this.dayDefinitionsDataGridView);
            this.tabPageByDays.Name = "tabPageByDays";
            this.tabPageByDays.UseVisualStyleBackColor = true;
            // 
            // chProfile
            // 
            this.chProfile.BackColor = System.Drawing.Color.Transparent;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            this.chProfile.ChartAreas.Add(chartArea1);
            this.chProfile.DataSource = this.mySfBindingSource;
            resources.ApplyResources(this.chProfile, "chProfile");
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chProfile.Legends.Add(legend1);
            this.chProfile.Name = "chProfile";
            series1.ChartArea = "ChartArea1";
            series1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            series1.Legend = "Legend1";
            series1.Name = "sT";
            series1.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series1.YValueMembers = "Item1";
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series2.Color = System.Drawing.Color.Red;
            series2.Legend = "Legend1";
            series2.Name = "sSf";
            series2.YValueMembers = "Item2";
            this.chProfile.Series.Add(series1);
            this.chProfile.Series.Add(series2);
            this.chProfile.TextAntiAliasingQuality = System.Windows.Forms.DataVisualization.Charting.TextAntiAliasingQuality.SystemDefault;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnCalcHours);
            this.panel6.Controls.Add(this.daysDataGridView);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // btnCalcHours
            // 
            resources.ApplyResources(this.btnCalcHours, "btnCalcHours");
            this.btnCalcHours.Name = "btnCalcHours";
            this.btnCalcHours.UseVisualStyleBackColor = true;
            this.btnCalcHours.Click += new System.EventHandler(this.btnCalcHours_Click);
            // 
            // daysDataGridView
            // 
            this.daysDataGridView.AllowDrop = true;
            this.daysDataGridView.AllowUserToAddRows = false;
            this.daysDataGridView.AutoGenerateColumns = false;
            this.daysDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.daysDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn});
            this.daysDataGridView.DataSource = this.daysBindingSource;
            resources.ApplyResources(this.daysDataGridView, "daysDataGridView");
            this.daysDataGridView.Name = "daysDataGridView";
            this.daysDataGridView.ReadOnly = true;
            this.daysDataGridView.RowHeadersVisible = false;
            this.daysDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.daysDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            this.daysDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.daysDataGridView_DragDrop);
            this.daysDataGridView.DragEnter += new System.Windows.Forms.DragEventHandler(this.daysDataGridView_DragEnter);
            // 
            // idDataGridViewTextBoxColumn
            // 
            this.idDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
            resources.ApplyResources(this.idDataGridViewTextBoxColumn, "idDataGridViewTextBoxColumn");
            this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
            this.idDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dayDefinitionsDataGridView
            // 
            this.dayDefinitionsDataGridView.AllowUserToAddRows = false;
            this.dayDefinitionsDataGridView.AllowUserToDeleteRows = false;
            this.dayDefinitionsDataGridView.AutoGenerateColumns = false;
            this.dayDefinitionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dayDefinitionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn2});
            this.dayDefinitionsDataGridView.DataSource = this.dayDefinitionsBindingSource;
            resources.ApplyResources(this.dayDefinitionsDataGridView, "dayDefinitionsDataGridView");
            this.dayDefinitionsDataGridView.MultiSelect = false;
            this.dayDefinitionsDataGridView.Name = "dayDefinitionsDataGridView";
            this.dayDefinitionsDataGridView.ReadOnly = true;
            this.dayDefinitionsDataGridView.RowHeadersVisible = false;
            this.dayDefinitionsDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dayDefinitionsDataGridView_CellMouseDown);
            this.dayDefinitionsDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // idDataGridViewTextBoxColumn2
            // 
            this.idDataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.idDataGridViewTextBoxColumn2.DataPropertyName = "Id";
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.MistyRose;
            this.idDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.idDataGridViewTextBoxColumn2, "idDataGridViewTextBoxColumn2");
            this.idDataGridViewTextBoxColumn2.Name = "idDataGridViewTextBoxColumn2";
            this.idDataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // tabPageDayDefs
            // 
            resources.ApplyResources(this.tabPageDayDefs, "tabPageDayDefs");
            this.tabPageDayDefs.Controls.Add(this.panel1);
            this.tabPageDayDefs.Controls.Add(this.panel2);
            this.tabPageDayDefs.Controls.Add(this.panel4);
            this.tabPageDayDefs.Name = "tabPageDayDefs";
            this.tabPageDayDefs.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chHours);
            this.panel1.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chHours
            // 
            chartArea2.AxisX.Interval = 3D;
            chartArea2.AxisX.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea2.AxisX.Maximum = 24D;
            chartArea2.AxisX.Minimum = 0D;
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea2.AxisY.Maximum = 1D;
            chartArea2.AxisY.Minimum = 0D;
            chartArea2.AxisY.Title = "Sfmax,Sfmin [-]";
            chartArea2.AxisY2.MajorGrid.Enabled = false;
            chartArea2.AxisY2.Maximum = 30D;
            chartArea2.AxisY2.Minimum = -20D;
            chartArea2.AxisY2.Title = "Tmin,Tmax [oC]";
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "ChartArea1";
            this.chHours.ChartAreas.Add(chartArea2);
            this.chHours.DataSource = this.hoursBindingSource;
            resources.ApplyResources(this.chHours, "chHours");
            legend2.Name = "Legend1";
            this.chHours.Legends.Add(legend2);
            this.chHours.Name = "chHours";
            series3.BorderWidth = 2;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            series3.Legend = "Legend1";
            series3.LegendText = "Sfmax";
            series3.Name = "sSfmax";
            series3.XValueMember = "Hrh";
            series3.YValueMembers = "Sfmax";
            series4.BorderWidth = 2;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            series4.Legend = "Legend1";
            series4.LegendText = "Sfbase";
            series4.Name = "sSfbase";
            series4.XValueMember = "Hrh";
            series4.YValueMembers = "Sfbase";
            this.chHours.Series.Add(series3);
            this.chHours.Series.Add(series4);
            this.chHours.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chHours_MouseDown);
            this.chHours.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chHours_MouseUp);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDecDec,
            this.btnIncDec});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnDecDec
            // 
            this.btnDecDec.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnDecDec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnDecDec, "btnDecDec");
            this.btnDecDec.Name = "btnDecDec";
            this.btnDecDec.Click += new System.EventHandler(this.btnDec_Click);
            // 
            // btnIncDec
            // 
            this.btnIncDec.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnIncDec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btnIncDec, "btnIncDec");
            this.btnIncDec.Name = "btnIncDec";
            this.btnIncDec.Click += new System.EventHandler(this.btnDec_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.hoursDataGridView);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // hoursDataGridView
            // 
            this.hoursDataGridView.AllowUserToAddRows = false;
            this.hoursDataGridView.AllowUserToDeleteRows = false;
            this.hoursDataGridView.AllowUserToResizeRows = false;
            this.hoursDataGridView.AutoGenerateColumns = false;
            this.hoursDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.hoursDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.hrDataGridViewTextBoxColumn,
            this.hrhDataGridViewTextBoxColumn,
            this.sfmax,
            this.sfbaseDataGridViewTextBoxColumn,
            this.tminAsCelsiusDataGridViewTextBoxColumn,
            this.tmaxAsCelsiusDataGridViewTextBoxColumn});
            this.hoursDataGridView.DataSource = this.hoursBindingSource;
            resources.ApplyResources(this.hoursDataGridView, "hoursDataGridView");
            this.hoursDataGridView.Name = "hoursDataGridView";
            this.hoursDataGridView.RowHeadersVisible = false;
            this.hoursDataGridView.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgv_CellParsing);
            this.hoursDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            this.hoursDataGridView.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.hoursDataGridView_RowValidated);
            this.hoursDataGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hoursDataGridView_KeyUp);
            // 
            // hrDataGridViewTextBoxColumn
            // 
            this.hrDataGridViewTextBoxColumn.DataPropertyName = "Hr";
            resources.ApplyResources(this.hrDataGridViewTextBoxColumn, "hrDataGridViewTextBoxColumn");
            this.hrDataGridViewTextBoxColumn.Name = "hrDataGridViewTextBoxColumn";
            this.hrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // hrhDataGridViewTextBoxColumn
            // 
            this.hrhDataGridViewTextBoxColumn.DataPropertyName = "Hrh";
            resources.ApplyResources(this.hrhDataGridViewTextBoxColumn, "hrhDataGridViewTextBoxColumn");
            this.hrhDataGridViewTextBoxColumn.Name = "hrhDataGridViewTextBoxColumn";
            this.hrhDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sfmax
            // 
            this.sfmax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sfmax.DataPropertyName = "Sfmax";
            resources.ApplyResources(this.sfmax, "sfmax");
            this.sfmax.Name = "sfmax";
            // 
            // sfbaseDataGridViewTextBoxColumn
            // 
            this.sfbaseDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.sfbaseDataGridViewTextBoxColumn.DataPropertyName = "Sfbase";
            resources.ApplyResources(this.sfbaseDataGridViewTextBoxColumn, "sfbaseDataGridViewTextBoxColumn");
            this.sfbaseDataGridViewTextBoxColumn.Name = "sfbaseDataGridViewTextBoxColumn";
            // 
            // tminAsCelsiusDataGridViewTextBoxColumn
            // 
            this.tminAsCelsiusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tminAsCelsiusDataGridViewTextBoxColumn.DataPropertyName = "TminAsCelsius";
            resources.ApplyResources(this.tminAsCelsiusDataGridViewTextBoxColumn, "tminAsCelsiusDataGridViewTextBoxColumn");
            this.tminAsCelsiusDataGridViewTextBoxColumn.Name = "tminAsCelsiusDataGridViewTextBoxColumn";
            this.tminAsCelsiusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // tmaxAsCelsiusDataGridViewTextBoxColumn
            // 
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.DataPropertyName = "TmaxAsCelsius";
            resources.ApplyResources(this.tmaxAsCelsiusDataGridViewTextBoxColumn, "tmaxAsCelsiusDataGridViewTextBoxColumn");
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.Name = "tmaxAsCelsiusDataGridViewTextBoxColumn";
            this.tmaxAsCelsiusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button2);
            this.panel3.Controls.Add(this.fieldTmax);
            this.panel3.Controls.Add(this.labelTmax);
            this.panel3.Controls.Add(this.labelTmin);
            this.panel3.Controls.Add(this.fieldTmin);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.checkBox1);
            this.panel3.Controls.Add(this.fieldPercentage);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // fieldTmax
            // 
            resources.ApplyResources(this.fieldTmax, "fieldTmax");
            this.fieldTmax.Name = "fieldTmax";
            this.fieldTmax.Validated += new System.EventHandler(this.fieldTmax_Validated);
            // 
            // labelTmax
            // 
            resources.ApplyResources(this.labelTmax, "labelTmax");
            this.labelTmax.Name = "labelTmax";
            // 
            // labelTmin
            // 
            resources.ApplyResources(this.labelTmin, "labelTmin");
            this.labelTmin.Name = "labelTmin";
            // 
            // fieldTmin
            // 
            resources.ApplyResources(this.fieldTmin, "fieldTmin");
            this.fieldTmin.Name = "fieldTmin";
            this.fieldTmin.Validated += new System.EventHandler(this.fieldTmin_Validated);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // fieldPercentage
            // 
            resources.ApplyResources(this.fieldPercentage, "fieldPercentage");
            this.fieldPercentage.Name = "fieldPercentage";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dayDefinitionsDataGridView2);
            this.panel4.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // dayDefinitionsDataGridView2
            // 
            this.dayDefinitionsDataGridView2.AllowUserToAddRows = false;
            this.dayDefinitionsDataGridView2.AutoGenerateColumns = false;
            this.dayDefinitionsDataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dayDefinitionsDataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn1});
            this.dayDefinitionsDataGridView2.DataSource = this.dayDefinitionsBindingSource;
            resources.ApplyResources(this.dayDefinitionsDataGridView2, "dayDefinitionsDataGridView2");
            this.dayDefinitionsDataGridView2.Name = "dayDefinitionsDataGridView2";
            this.dayDefinitionsDataGridView2.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgv_CellParsing);
            this.dayDefinitionsDataGridView2.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            this.dayDefinitionsDataGridView2.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dayDefinitionsDataGridView2_UserDeletedRow);
            this.dayDefinitionsDataGridView2.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dayDefinitionsDataGridView2_UserDeletingRow);
            // 
            // idDataGridViewTextBoxColumn1
            // 
            this.idDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.idDataGridViewTextBoxColumn1.DataPropertyName = "Id";
            this.idDataGridViewTextBoxColumn1.FillWeight = 60F;
            resources.ApplyResources(this.idDataGridViewTextBoxColumn1, "idDataGridViewTextBoxColumn1");
            this.idDataGridViewTextBoxColumn1.Name = "idDataGridViewTextBoxColumn1";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.button1);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ProfileDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = true;
            this.Controls.Add(this.tabControl);
            this.Name = "ProfileDetail";
            this.Load += new System.EventHandler(this.ProfileDetail_Load);
            this.Shown += new System.EventHandler(this.ProfileDetail_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.profileValuesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mySfBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileDetailBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysBindingSource)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageByHour.ResumeLayout(false);
            this.tabPageByHour.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).EndInit();
            this.bindingNavigator1.ResumeLayout(false);
            this.bindingNavigator1.PerformLayout();
            this.tabPageByDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chProfile)).EndInit();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.daysDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsDataGridView)).EndInit();
            this.tabPageDayDefs.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chHours)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hoursDataGridView)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dayDefinitionsDataGridView2)).EndInit();
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource profileValuesBindingSource;
        private System.Windows.Forms.BindingSource profileBindingSource;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageByHour;
        private System.Windows.Forms.BindingNavigator bindingNavigator1;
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
        private System.Windows.Forms.TabPage tabPageByDays;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.TabPage tabPageDayDefs;
        private System.Windows.Forms.DataGridView daysDataGridView;
        private System.Windows.Forms.BindingSource daysBindingSource;
        private System.Windows.Forms.DataGridView dayDefinitionsDataGridView;
        private System.Windows.Forms.BindingSource dayDefinitionsBindingSource;
        private System.Windows.Forms.BindingSource hoursBindingSource;
        private System.Windows.Forms.DataGridView dayDefinitionsDataGridView2;
        private System.Windows.Forms.Button btnCalcHours;
        private System.Windows.Forms.DataVisualization.Charting.Chart chProfile;
        private System.Windows.Forms.BindingSource mySfBindingSource;
        private System.Windows.Forms.BindingSource profileDetailBindingSource;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chHours;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnDecDec;
        private System.Windows.Forms.ToolStripButton btnIncDec;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView hoursDataGridView;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TextBox fieldPercentage;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelTmin;
        private System.Windows.Forms.Label labelTmax;
        private System.Windows.Forms.TextBox fieldTmin;
        private System.Windows.Forms.TextBox fieldTmax;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rerDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tstDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn topDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateUTCDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateLETDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hrhDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sfmax;
        private System.Windows.Forms.DataGridViewTextBoxColumn sfbaseDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tminAsCelsiusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tmaxAsCelsiusDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn2;
    }
}
