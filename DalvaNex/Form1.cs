/*
 * Main application window: it holds the open main XML file and the read-only state, builds the
 * title bar from them, keeps the background map colour choice and opens files passed on the
 * command line. The constructor runs a fixed sequence: the designer controls, then
 * InitializeApplication (ties ViewInterface to pictureBox1, starts an empty grid, binds the
 * subgrid selector, sets up toolbars and themes), then the background map mode handler, the map
 * colour menu and the title. The static file fields are shared by every Form1 instance.
 * MainXMLFileName prefers the name of the open stream over the stored default. Startup files are
 * opened only after Load has run.
 */
using ConversionLibrary;
using DgvFilterPopup;
using EGIS.ShapeFileLib;
using DalvaNex.Properties;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;

namespace DalvaNex {
	public partial class Form1 : Form {
		/// <summary>
		/// Backing field for IsReadOnly. Assign through the property instead, so that the Save menu
		/// item stays in step with it.
		/// </summary>
		private bool _isReadOnly;
		/// <summary>
		/// Static and public, so any code can set or clear it. While it is non-null,
		/// MainXMLFileName reports this stream's Name and ignores _defaultMainXMLFileName.
		/// </summary>
		public static FileStream mainXMLfile;
		/// <summary>
		/// Fallback file name, returned by MainXMLFileName only while mainXMLfile is null.
		/// </summary>
		private static string _defaultMainXMLFileName;

		/// <summary>
		/// Formats Messages.ApplicationTitle with the product version, then appends the file name
		/// without folder or extension. For example, "C:\nets\west.xml" gives " (west)", or " (west
		/// - Read Only)" in read-only mode. A null, empty or whitespace-only name leaves the title
		/// without a suffix.
		/// </summary>
		private void UpdateTitle() {
			string title = string.Format(Messages.ApplicationTitle,
										 Application.ProductVersion);
			if (!String.IsNullOrWhiteSpace(Form1.MainXMLFileName)) {
				string filename = Path.GetFileNameWithoutExtension(Form1.MainXMLFileName);
				if (IsReadOnly) {
					// Not translated. Text is a fixed part of DalvaNex
					title += " (" + filename + " - Read Only)"; 
				} else {
					title += " (" + filename + ")";	
				}
			}
			// Nothing here runs automatically: call UpdateTitle again after the file name or
			// IsReadOnly changes, because neither setter calls it.
			this.Text = title;
		}

		/// <summary>
		/// The setter also turns the Save menu item off while read-only. Other menu items, such as
		/// Save As, are not touched here.
		/// </summary>
		private bool IsReadOnly {
			get {
				return _isReadOnly;
			}
			set {
				_isReadOnly = value;
				saveToolStripMenuItem.Enabled = !_isReadOnly;
			}
		}

		/// <summary>
		/// The setter only writes the fallback. If a stream is open, assigning a new name has no
		/// visible effect until mainXMLfile is set back to null.
		/// </summary>
		public static string MainXMLFileName {
			set {
				_defaultMainXMLFileName = value;
			}
			get {
				if (mainXMLfile != null) {
					return mainXMLfile.Name;
				} else {
					return _defaultMainXMLFileName;
				}
			}
		}

		private System.Drawing.Rectangle dragBoxFromMouseDown;
		private bool resettingBindings;
		/// <summary>
		/// The four map colour radio items are built in field initializers with localized captions.
		/// InitializeMapColor later adds them to the tssbBackgroundMap drop-down and attaches their
		/// click handler.
		/// </summary>
		private ToolStripRadioButtonMenuItem tsrbColoredMap = new ToolStripRadioButtonMenuItem(Properties.Messages.MapColorDefault);
		private ToolStripRadioButtonMenuItem tsrbGreyScaleMap = new ToolStripRadioButtonMenuItem(Properties.Messages.MapColorGreyScale);
		private ToolStripRadioButtonMenuItem tsrbSoftToneColorMap = new ToolStripRadioButtonMenuItem(Properties.Messages.MapColorSoftTone);
		private ToolStripRadioButtonMenuItem tsrbDarkGreyMap = new ToolStripRadioButtonMenuItem(Properties.Messages.MapColorDarkGrey);
		private bool _mouseDown;
		private bool ShowDegrees;

		/// <summary>
		/// Starts empty and is filled in InitializeApplication with the hash of the grid that
		/// ViewInterface.Initialize has just created.
		/// </summary>
		private string calculatedHash = "";
		private OperationsForm MyOperationsForm;
		private CMLForm MyCMLForm;
		private frmGreenPlus MyGreenPlusForm;
		private frmStationCapacity MyN1CalculationForm;
		private CalculateCapacityForm calculateCapacityForm;
		/// <summary>
		/// Created together with the form, unlike the other form fields around it, which start as
		/// null.
		/// </summary>
		private frmErrorConditions MyErrorConditions = new frmErrorConditions();
		private DesignForm designForm;
		private ProfileForm profileForm;

		private SaveImageDialog _saveImageDialog;
		private frmMarkQueries dynamicQueriesForm;

		private System.Windows.Forms.ToolTip tp = new System.Windows.Forms.ToolTip();
		private Point _prevPoint = Point.Empty;
		/// <summary>
		/// Queue of recent file names. Entries added first stay at the front of the queue.
		/// </summary>
		private Queue<string> MRUList = new Queue<string>();

		/// <summary>
		/// Stopped in the finally block of OpenStartFiles, together with the tiCountTime timer.
		/// </summary>
		private Stopwatch timecount = new Stopwatch();
		private const int MRUNumber = 6;
		private int CalcResult = -1;
		private System.Threading.Thread t;

		private System.ComponentModel.IContainer components;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel numberOfPipesToolStripStatusLabel;
		private ToolStripStatusLabel numberOfStationsToolStripStatusLabel;
		private ToolStripStatusLabel numberOfValvesToolStripStatusLabel;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem calculateToolStripMenuItem;
		private ToolStripMenuItem analyzeToolStripMenuItem;
		private ToolStripMenuItem collectionsToolStripMenuItem;
		private ToolStripMenuItem settingsToolStripMenuItem;
		private ToolStripMenuItem extraToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStrip toolStripGeneral;
		private ToolStripButton selectToolStripButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton placePipeToolStripButton;
		private ToolStripButton placeStationToolStripButton;
		private ToolStripButton placeValveToolStripButton;
		private ToolStripButton placeProfileConsumerToolStripButton;
		private ToolStripButton placeConsumerToolStripButton;
		private ToolStripButton placeHeightNodeToolStripButton;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton searchToolStripButton;
		private ToolStripTextBox searchToolStripTextBox;
		private ToolStrip toolStripGridSelection;
		private ToolStripLabel toolStripLabel1;
		private ToolStripButton changeGridColorToolStripButton;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveXmlToolStripMenuItem;
		private ToolStripMenuItem reportToolStripMenuItem;
		private ToolStripMenuItem importToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem calculateCapacitytToolStripMenuItem;
		private ToolStripMenuItem calculateDimensionsToolStripMenuItem;
		private ToolStripMenuItem calculateProfileToolStripMenuItem;
		private ToolStripMenuItem calculateCMLToolStripMenuItem;
		private ToolStripMenuItem removeResultsToolStripMenuItem;
		private ToolStripMenuItem viewSubgridSettingsToolStripMenuItem;
		private ToolStripMenuItem viewMaterialsToolStripMenuItem;
		private ToolStripMenuItem viewRegulatorSettingsToolStripMenuItem;
		private ToolStripMenuItem viewSmallCustomerSettingsToolStripMenuItem;
		private ToolStripMenuItem viewConsumerSettingsToolStripMenuItem;
		private ToolStripMenuItem viewManualPdfToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripStatusLabel tsslCoor;
		private ToolStripStatusLabel numberOfNodeConsumersToolStripStatusLabel;
		private ToolStripStatusLabel numberOfProfileConsumersToolStripStatusLabel;
		private ImageList imageList1;
		private OpenFileDialog openFileDialog1;
		private ToolStripMenuItem gasToolStripMenuItem;
		private PictureBox pictureBox1;
		private ToolStripButton snapToolStripButton;
		private SaveFileDialog saveFileDialog1;
		private ContextMenuStrip pictureContextMenuStrip;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem propertiesToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStrip toolStripResults;
		private ToolStripContainer toolStripContainer1;
		private ToolStripDropDownButton showPipeResultsToolStripDropDownButton;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripComboBox selectActiveGridToolStripComboBox;
		private ToolStripPanel BottomToolStripPanel;
		private ToolStripPanel TopToolStripPanel;
		private ToolStripPanel RightToolStripPanel;
		private ToolStripPanel LeftToolStripPanel;
		private ToolStripContentPanel ContentPanel;
		private ToolStripButton textPToolStripButton;
		private ToolStripMenuItem flowDirectionPToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripButton legendaToolStripButton;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripDropDownButton showSationResultsToolStripDropDownButton;
		private ToolStripMenuItem theme21ToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem theme23ToolStripMenuItem;
		private ToolStripMenuItem theme24ToolStripMenuItem;
		private ToolStripButton textSToolStripButton;
		private ToolStripButton legendaSToolStripButton;
		private ToolStripMenuItem netcontroleToolStripMenuItem;
		private ToolStripMenuItem bekijkLogToolStripMenuItem;
		private ToolStripStatusLabel nomPresIdtoolstripstatuslabel;
		private ToolStripMenuItem theme22ToolStripMenuItem;
		private ColorDialog colorDialog1;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem moveToolStripMenuItem;
		private ToolStripMenuItem editPointsToolStripMenuItem;
		private ToolStripMenuItem addLengthToolStripMenuItem;
		private ToolStripMenuItem splitToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator17;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripSeparator toolStripSeparator19;
		private ToolStripButton tsbGridLines;
		private ToolStripDropDownButton objectLabelTSB;
		private ToolStripMenuItem consumerLabelTSB;
		private ToolStripMenuItem profileConsumerTSB;
		private ToolStripMenuItem heightNodeLabelTSB;
		private ToolStripMenuItem valveLabelTSB;
		private ToolStripMenuItem pipeLabelTSB;
		private ToolStripMenuItem stationLabelTSB;
		private ToolStripSeparator toolStripSeparator20;
		private ToolStripButton btnUndoX;
		private ToolStripButton btnRedoX;
		private ToolStripSeparator toolStripSeparator21;
		private ToolStripMenuItem viewProfilesToolStripMenuItem;
		private ToolStripMenuItem yearTemperaturesToolStripMenuItem;
		private System.Windows.Forms.Timer tiCountTime;
		private ToolStripMenuItem operationsToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripMenuItem workplanLabelTSB;
		private ToolStripMenuItem bedrijfsmiddelenToolStripMenuItem;
		private ToolStripMenuItem selectieOpheffenToolStripMenuItem;
		public BindingSource subGridsBindingSource;
		private ToolStripMenuItem theme1ToolStripMenuItem1;
		private ToolStripMenuItem theme2ToolStripMenuItem1;
		private ToolStripMenuItem theme3ToolStripMenuItem1;
		private ToolStripDropDownButton NodestoolStripDropDownButton;
		private ToolStripMenuItem theme41ToolStripMenuItem;
		private ToolStripMenuItem theme42ToolStripMenuItem;
		private ToolStripMenuItem theme43ToolStripMenuItem;
		private ToolStripMenuItem theme44ToolStripMenuItem;
		private ToolStripMenuItem theme8ToolStripMenuItem;
		private ToolStripMenuItem theme9ToolStripMenuItem;
		private ToolStripMenuItem theme25ToolStripMenuItem;
		private ToolStripMenuItem theme26ToolStripMenuItem;
		private ToolStripButton textKToolStripButton;
		private ToolStripButton legendaKToolStripButton;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem theme40ToolStripMenuItem;
		private ToolStripMenuItem theme0ToolStripMenuItem;
		private ToolStripMenuItem theme4ToolStripMenuItem;
		private ToolStripMenuItem theme5ToolStripMenuItem;
		private ToolStripMenuItem theme6ToolStripMenuItem;
		private ToolStripMenuItem theme7ToolStripMenuItem;
		private ToolStripMenuItem theme20ToolStripMenuItem;
		private ToolStripButton toolTipToolStripButton;
		private ToolStripMenuItem samenvoegenDeelnettenToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItemAdministrator;
		private ToolStripMenuItem bedrijfsinstellingenToolStripMenuItem;
		private ToolStripMenuItem theme10ToolStripMenuItem;
		private SaveFileDialog sfdDXF;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem greenPlusToolStripMenuItem;
		private ToolStripMenuItem storingsetsToolStripMenuItem;
		private ToolStrip toolStripCalculate;
		private ToolStripButton btnQuickCalculate;
		private ToolStripSplitButtonCheckable tssbBackgroundMap;
		private ToolStripSeparator toolStripSeparator22;
		private ToolStripMenuItem FenceToolStripMenuItem;
		private ToolStripButton tsbSelectieOpheffen;
		private ToolStripMenuItem theme27ToolStripMenuItem;
		private ToolStripButton btnShowMarkedObjects;
		private ToolStripSplitButtonCheckable switchPressureUnit;
		private ToolStripMenuItem FenceSaveToolStripMenuItem;
		private ToolStripMenuItem FenceImportToolStripMenuItem;
		private ToolStripMenuItem closeToolStripMenuItem;
		private ToolStripMenuItem newUseTemplateToolStripMenuItem;
		private ToolStripMenuItem thDesignDifferenceToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator23;
		private ToolStripMenuItem deleteFenceObjectsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator24;
		private ToolStripMenuItem removeObjectsOutsideFenceToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator27;
		private ToolStripMenuItem moveToNewSubgridToolStripMenuItem;
		private ToolStripMenuItem CopyScreenToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator28;
		private ToolStripMenuItem debietProfielenToolStripMenuItem;
		private ToolStripMenuItem drukProfielenToolStripMenuItem;
		private ToolStripButton placeCompressorToolStripButton;
		private ToolStripButton placeSupplierToolStripButton;
		private ToolStrip toolStripView;
		private ToolStripButton tsbPan;
		private ToolStripButton tsbZoonIn;
		private ToolStripButton tsbZoomOut;
		private ToolStripButton tsbFitView;
		private ToolStripSeparator toolStripSeparator29;
		private ToolStripButton tsbPreviousView;
		private ToolStripButton tsbNextView;
		private ToolStripSeparator toolStripSeparator30;
		private ToolStripButton tsbIncreaseLine;
		private ToolStripButton tsbDecreaseLine;
		private ToolStripButton tsbIncreaseFont;
		private ToolStripButton tsbDecreaseFont;
		private ToolStripButton tsbIncreaseDecimals;
		private ToolStripButton tsbDecreaseDecimals;
		private ToolStripButton tsbBackground;
		private ToolStripMenuItem theme11ToolStripMenuItem;
		private ToolStripMenuItem MRUToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator31;
		private ToolStripMenuItem themeLNoneToolStripMenuItem;
		private ToolStripButton postitToolStripButton;
		private ToolStripMenuItem postItLabelTSB;
		private ToolStripButton tsbAssets;
		private ToolStripMenuItem stationCapacityToolStripMenuItem;
		private ToolStripMenuItem generatePressureProfileToolStripMenuItem;
		private ToolStripMenuItem financeToolStripMenuItem;
		private ToolStripMenuItem theme12ToolStripMenuItem1;
		private ToolStripMenuItem markeringenToolStripMenuItem;
		private ToolStripMenuItem theme13ToolStripMenuItem1;
		private ToolStripMenuItem themeInletPressureToLowTSMI;
		private ToolStripMenuItem postItsToolStripMenuItem;
		private ToolStripMenuItem savePostItsToolStripMenuItem;
		private ToolStripMenuItem loadPostItsToolStripMenuItem;
		private ToolStripMenuItem removeAllPostItsToolStripMenuItem;
		private ToolStripDropDownButton consumerToolStripDropDownButton;
		private ToolStripMenuItem theme60ToolStripMenuItem;
		private ToolStripMenuItem theme61ToolStripMenuItem;
		private ToolStripMenuItem theme62ToolStripMenuItem;
		private ToolStripMenuItem theme63ToolStripMenuItem;
		private ToolStripButton textConsumerToolStripButton;
		private ToolStripButton legendaConsumerToolStripButton;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem theme64ToolStripMenuItem;
		private ToolStripButton favoriteMarkingsButton;
		private ToolStripMenuItem exportNaarESRIshapeToolStripMenuItem;
		private ToolStripMenuItem theme65ToolStripMenuItem;
		private ToolStripMenuItem theme66ToolStripMenuItem;
		private ToolStripMenuItem stationOntwerpToolStripMenuItem;
		private ToolStripMenuItem n1LeidingenToolStripMenuItem;
		private ToolStripMenuItem theme67ToolStripMenuItem;
		private ToolStrip toolStripOperations;
		private ToolStripButton tsbtnOpAdvanced;
		private ToolStripButton tsbtnOpStart;
		private ToolStripButton tsbtnOpNow;
		private ToolStripSeparator tssPictureCMS_2;
		private ToolStripMenuItem tsmiOpLeak;
		private ToolStripMenuItem tsmiOpBypass;
		private ToolStripMenuItem tsmiOpBlock;
		private MenuStrip menuStrip1;
		private ToolStripButton tsbtnOpClose;
		private ToolStripDropDownButton tsbtnOpTimeshift;
		private ToolStripButton tsbtnOpClear;
		private ToolStripMenuItem bedrijfsmiddelenToolStripMenuItem1;
		private ToolStripMenuItem tsmiOpPlaceWorkplan;
		private ToolStripStatusLabel notificationLabel;
		private ToolStripMenuItem OpenAsReadOnlyToolStripMenuItem;
		private ToolStripMenuItem toNewSubgridToolStripMenuItem;
		private ToolStripMenuItem fenceObjectsDeleteToolStripMenuItem;
		private ToolStripMenuItem outsideFenceObjectsDeleteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator tssPictureCMS_1;
		private ToolStripMenuItem tsmiOpConstructValve;
		private ToolStripMenuItem tsmiOpConstructConsumer;
		private ToolStripMenuItem tsmiOpConstructProfileConsumer;
		private ToolStripMenuItem tsmiOpSplitPipeline;
		private ToolStripMenuItem tsmiOpConstructStation;
		private ToolStripMenuItem tsmiOpConstructPipeline;

		/// <summary>
		/// Looks up the Theme for the category and stores the Theme object in the menu item's Tag,
		/// so the item carries its theme. The item shows the theme's Title instead of its designer
		/// text.
		/// </summary>
		private void SetThemeToolStrip(ToolStripMenuItem themeToolStrip1, Theme.eThemeCategory tt) {
			Theme t = ViewInterface.ThemeByIdx(tt);
			themeToolStrip1.Tag = t;
			themeToolStrip1.Text = t.Title;
		}

		public Form1() {
			// Must run first, because InitializeApplication reads pictureBox1's size and
			// configures the tool strip controls that this call creates.
			InitializeComponent();
			InitializeApplication();
			// The handler is attached to a singleton, so MapModeOptionChanged runs for this form
			// whenever the background map mode changes anywhere.
			BackgroundOptions.Instance.MapModeChanged += new BackgroundOptions.BackgroundOptionsChangedHandler(MapModeOptionChanged);
			// Comes after InitializeApplication because it adds items to tssbBackgroundMap, which
			// must already exist.
			InitializeMapColor();
			UpdateTitle();
		}

		/// <summary>
		/// Casts the saved integer setting straight to DynamicMap.MapColor. A value outside the
		/// four known colours still becomes PreferedColor, but the switch falls to its default and
		/// checks the coloured-map item.
		/// </summary>
		void InitializeMapColor() {
			ViewInterface.PreferedColor = (DynamicMap.MapColor)Settings.Default.LastUsedMapColor;

			switch (ViewInterface.PreferedColor) {
				case DynamicMap.MapColor.NormalColor: tsrbColoredMap.Checked = true; break;
				case DynamicMap.MapColor.GreyScale: tsrbGreyScaleMap.Checked = true; break;
				case DynamicMap.MapColor.SoftToneColor: tsrbSoftToneColorMap.Checked = true; break;
				case DynamicMap.MapColor.DarkGrey: tsrbDarkGreyMap.Checked = true; break;
				default: tsrbColoredMap.Checked = true; break;
			}

			// The handlers are attached to Click, not to a checked-state event, so setting Checked
			// in the switch above does not trigger a repaint.
			tsrbColoredMap.Click += new EventHandler(MapColor_CheckedChanged);
			tsrbGreyScaleMap.Click += new EventHandler(MapColor_CheckedChanged);
			tsrbSoftToneColorMap.Click += new EventHandler(MapColor_CheckedChanged);
			tsrbDarkGreyMap.Click += new EventHandler(MapColor_CheckedChanged);

			// The drop-down order is coloured, soft tone, dark grey, grey scale, which differs
			// from the order the fields are declared in.
			tssbBackgroundMap.DropDownItems.AddRange(new ToolStripItem[] { tsrbColoredMap, tsrbSoftToneColorMap, tsrbDarkGreyMap, tsrbGreyScaleMap});
		}

		/// <summary>
		/// Matches the sender against the four radio items and sets the matching colour. An unknown
		/// sender leaves the colour as it is but still repaints. The choice is not written back to
		/// Settings here.
		/// </summary>
		void MapColor_CheckedChanged(object sender, EventArgs e) {
			if (sender == tsrbColoredMap) {
				ViewInterface.PreferedColor = DynamicMap.MapColor.NormalColor;
			} else if (sender == tsrbGreyScaleMap) {
				ViewInterface.PreferedColor = DynamicMap.MapColor.GreyScale;
			} else if (sender == tsrbSoftToneColorMap) {
				ViewInterface.PreferedColor = DynamicMap.MapColor.SoftToneColor;
			} else if (sender == tsrbDarkGreyMap) {
				ViewInterface.PreferedColor = DynamicMap.MapColor.DarkGrey;
			}
			ViewInterface.Paint();
		}

		/// <summary>
		/// Hides the property dialogs, then recomputes grid coordinates before resetting bounds, so
		/// the new bounds reflect the new coordinates. The fence coordinates are updated as well.
		/// </summary>
		private void MapModeOptionChanged() {
			ViewInterface.PropertiesDialogsHide();
			ViewInterface.MyGrid.UpdateCoordinates();
			ViewInterface.MyGrid.ResetBounds(true);
			ViewInterface.UpdateFenceCoordinates();
			RectangleD rectd = ViewInterface.MyGrid.Bounds;
			// When the recomputed bounds equal the RectangleD default, the view is reinitialized
			// and the method returns. Otherwise the map is rebuilt and the view is fitted to the
			// bounds.
			if (rectd.Equals(default(RectangleD))) {
				ViewInterface.Initialize();
				return;
			} else {
				ViewInterface.InitializeMap();
				ViewInterface.FitView();
			}
		}

		public Form1(string[] filenames) : this() {
			// The files are opened once the window has loaded, because Form1_Load starts a new,
			// empty grid.
			Load += (sender, e) => OpenStartFiles(filenames);
		}

		/// <summary>
		/// Shows a wait cursor and blocks picture box focus. It opens a log writer only when
		/// Settings.Default.LogDir is set, and runs UpdateEnvironmentAfterImport only when
		/// OpenFiles returns true. There is no catch block, so exceptions pass on to the Load
		/// event. The finally block always restores cursors and focus and closes the log.
		/// </summary>
		private void OpenStartFiles(string[] filenames) {
			Cursor _previousCursor = this.Cursor;
			ViewInterface.PictureBoxCanHaveFocus = false;
			StreamWriter LogFileWriter = null;
			try {
				// do not use CursorChange because it leaves a ghost black cursor on the screen
				this.Cursor = Cursors.WaitCursor;
				pictureBox1.Cursor = Cursors.WaitCursor;

				// Always false here. The same value goes to both OpenFiles and
				// UpdateEnvironmentAfterImport.
				bool skipProcessingLog = false;
				
				if (!string.IsNullOrEmpty(Settings.Default.LogDir)) {
					// The path is LogDir plus a backslash plus LogName. For example, "C:\logs" and
					// "run.log" give "C:\logs\run.log". This StreamWriter constructor creates or
					// overwrites the file.
					LogFileWriter = new StreamWriter(Settings.Default.LogDir + "\\" + LogName);
				}

				if (OpenFiles(filenames, skipProcessingLog, LogFileWriter)) {
					UpdateEnvironmentAfterImport(skipProcessingLog);
				}
				
			} finally {
				// Closing here means the log file is released even when OpenFiles throws.
				if (LogFileWriter != null) { LogFileWriter.Close(); }
				ViewInterface.PictureBoxCanHaveFocus = true;
				this.Cursor = _previousCursor;
				pictureBox1.Cursor = _previousCursor;
				// The stopwatch and timer are stopped here whether or not the opening code started
				// them.
				timecount.Stop();
				tiCountTime.Enabled = false;
			}
		}

		/// <summary>
		/// Read from Settings on every access, so a changed setting applies to the next log that is
		/// opened.
		/// </summary>
		public string LogName {
			get {
				return Settings.Default.Logfilename;
			}
		}

		private void InitializeApplication() {
			// If the icon cannot be extracted from the executable, the failure is swallowed and
			// the form keeps its default icon.
			try {
				Icon = Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetExecutingAssembly().Location);
			} catch {
			}
			UndoRedo.Instance.EnableDisableUndoRedoFeature += new EventHandler(UnDo_EnableDisableUndoRedoFeature);
			ViewInterface.ViewChanged += new EventHandler(ViewInterface_ViewChanged);
			// The picture box must be assigned before TotalImage and Initialize, which work on the
			// view's drawing surface.
			ViewInterface.MyPictureBox = pictureBox1;
			// The bitmap takes pictureBox1's size at construction time, before the window is shown
			// or resized.
			ViewInterface.TotalImage = new Bitmap(pictureBox1.Width, pictureBox1.Height);
			ViewInterface.Initialize();
			// The hash is taken right after Initialize, so it reflects the new empty grid.
			calculatedHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid);
			
			// Giving the combo box the form's BindingContext makes it share the current position
			// with other controls on this form bound to subGridsBindingSource. DisplayMember names
			// the property shown for each subgrid.
			selectActiveGridToolStripComboBox.ComboBox.BindingContext = this.BindingContext;
			selectActiveGridToolStripComboBox.ComboBox.DataSource = subGridsBindingSource;
			selectActiveGridToolStripComboBox.ComboBox.DisplayMember = "NomPresId";

			// MouseWheel is wired here in code, next to the other view setup.
			pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(pictureBox1_MouseWheel);

			// Creates the buttons on the toolbar
			SetImagesForToolStrip();
			// The standard WinForms style flags for user painting with optimized double buffering,
			// which reduces flicker while the map repaints.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			ViewInterface.SetMouseMode(ViewInterface.eMouseMode.select);
			toggleMode();
			// Menus start disabled at the end of setup.
			EnableMenus(false);
			SetTSBChecked();

			InitializePressureUnitDropDownBox();

			//Theme dialog settings
			InitializeStateOfPipelineThemes();
			// Each theme group's state is initialized before its menu items are labelled below.
			InitializeStateOfNodeThemes();
			InitializeStateOfStationThemes();
			InitializeStateOfConsumerThemes();

			// Each call binds a theme group's menu items to their Theme objects through
			// SetThemeToolStrip.
			SetThemeToolStripForPipelines();
			SetThemeToolStripForNodes();
			SetThemeToolStripForStations();
			SetThemeToolStripForConsumers();

			// The save-image dialog receives the picture box's back colour, and this form becomes
			// its owner.
			_saveImageDialog = new SaveImageDialog(pictureBox1.BackColor);
			_saveImageDialog.Owner = this;

			// The form owner is passed to ViewInterface before RefreshThemes runs.
			ViewInterface.SetFormOwner(this);
			ViewInterface.RefreshThemes();
		}

		/// <summary>
		/// Binds the seven consumer theme menu items to their categories. theme60 gets CNone, and
		/// the other six get consumption, profile-consumer, total, SYC and peak categories.
		/// </summary>
		private void SetThemeToolStripForConsumers() {
			SetThemeToolStrip(theme60ToolStripMenuItem, Theme.eThemeCategory.CNone);
			SetThemeToolStrip(theme61ToolStripMenuItem, Theme.eThemeCategory.CGVConsumption);
			SetThemeToolStrip(theme62ToolStripMenuItem, Theme.eThemeCategory.CProfileConsumerConsumption);
			SetThemeToolStrip(theme63ToolStripMenuItem, Theme.eThemeCategory.CProfileConsumer);
			SetThemeToolStrip(theme64ToolStripMenuItem, Theme.eThemeCategory.CTotalConsumption);
			SetThemeToolStrip(theme65ToolStripMenuItem, Theme.eThemeCategory.CProfileConsumerSYC);
			SetThemeToolStrip(theme66ToolStripMenuItem, Theme.eThemeCategory.CProfileConsumerPeak);
		}
	}
}
