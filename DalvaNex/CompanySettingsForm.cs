using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Globalization;

namespace DalvaNex
{
    /// <summary>
    /// Settings dialog for the company-wide defaults. Each value has a companion "read only" check
    /// box that stores the lock flag of its SettingsItem. Values are read from file when the form
    /// is built and written back only when OK is pressed.
    /// </summary>
    public class CompanySettingsForm : DetailForm
    {
        /// <summary>
        /// Working copies of the symbol colours. The colour dialogs and the preview painting use
        /// these fields. They reach DrawSettings only in UpdateDrawSettings, so Cancel leaves the
        /// stored colours unchanged.
        /// </summary>
        private Color _stationClosedClr;
        private Color _stationOpenClr;
        private Color _compressorClosedClr;
        private Color _compressorOpenClr;
        private Color _valveClosedClr;
        private Color _valveOpenClr;
        private Color _consumerClr;
        private Color _profileConsumerClr;
        private Color _heightNodeClr;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPageDisplay;
        private GroupBox groupBox4;
        private Label label57;
        private NumericUpDown pipeLineSizeUpDown;
        private Label label56;
        private Label label54;
        private Label label52;
        private Label label51;
        private NumericUpDown nodeLineSizeUpDown;
        private NumericUpDown profileConsumerLineSizeUpDown;
        private NumericUpDown valveLineSizeUpDown;
        private NumericUpDown stationLineSizeUpDown;
        private GroupBox groupBox3;
        private Label label60;
        private Label label59;
        private Label label49;
        private Label label48;
        private Label label47;
        private Label label46;
        private NumericUpDown nodeSizeUpDown;
        private Label label42;
        private NumericUpDown InactiveAlphaUpDown;
        private NumericUpDown heightNodeSizeUpDown;
        private NumericUpDown profileConsumerSizeUpDown;
        private NumericUpDown consumerSizeUpDown;
        private NumericUpDown valveSizeUpDown;
        private NumericUpDown fontUpDown;
        private NumericUpDown stationSizeUpDown;
        private PictureBox pictureBox6;
        private PictureBox heightNodeClrPbx;
        private PictureBox profileConsumerClrPbx;
        private PictureBox consumerClrPbx;
        private PictureBox stationClosedClrPbx;
        private PictureBox valveClosedClrPbx;
        private PictureBox valveOpenClrPbx;
        private PictureBox stationOpenClrPbx;
        private PictureBox pbxPipeLine;
        private Label label58;
        private Label label45;
        private Label label43;
        private Label label41;
        private Label label27;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label20;
        private Label label22;
        private Label label21;
        private Button btnBackground;
        private TabPage tabPageLabels;
        private GroupBox groupBox5;
        private CheckBox checkBox5;
        private CheckBox checkBox4;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private CheckBox cbxPipeLabel;
        private TabPage tabPageUnits;
        private NumericUpDown numericUpDownDecimals;
        private Label label39;
        private ComboBox comboBoxTemperature;
        private Label label33;
        private ComboBox comboBoxPressure;
        private Label label34;
        private ComboBox comboBoxFlow;
        private Label label35;
        private ComboBox comboBoxSpeed;
        private Label label36;
        private ComboBox comboBoxDiameters;
        private Label label37;
        private ComboBox comboBoxLength;
        private Label label38;
        private TabPage tabPageFolders;
        private Button btnLicenseFile;
        private Label label1;
        private TextBox txtLicenseFile;
        private Button btnImportDir;
        private Label label40;
        private Button btnMapDir;
        private Button btnLogDir;
        private Label label32;
        private Label label31;
        private Button btnManualDir;
        private Label label30;
        private TextBox edtImportDir;
        private TextBox edtMapDir;
        private TextBox edtLogDir;
        private TextBox edtManualDir;
        private TabPage tabPageCalculation;
        #region Gas
        private TabPage tabPageDefaultGas;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        #endregion
        #region Default Profile
        private TabPage tabPageDefaultProfile;
        private Label label29;
        private Label label28;
        #endregion
        private TabPage tabPageDefaultLanguage;
        private ComboBox comboBoxLanguage;
        private Panel panel1;
        private Button btnOk;
        private Button btnCancel;
        private BindingSource capacityOptionsBindingSource;
        private BindingSource defaultProfileBindingSource;
        private GroupBox groupBox2;
        private CheckBox limitedCheckBox;
        private CheckBox regulatorsCheckBox;
        private GroupBox groupBox1;
        private Label referentieHoogteLabel;
        private Label profileMaxDistanceLabel;
        private TextBox profileMaxDistanceTextBox;
        private TextBox referentieHoogteTextBox;
        private Label toleranceLabel;
        private TextBox toleranceTextBox;
        private CheckBox heightCheckBox;
        private CheckBox doorgevenVerbruikCheckBox;
        private CheckBox projectedCheckBox;
        private TextBox nauwkeurigheidTextBox;
        private TextBox gasTemperatuurTextBox;
        private TextBox temperatuurTextBox;
        private Label nauwkeurigheidLabel;
        private Label gasTemperatuurLabel;
        private Label temperatuurLabel;
        private CheckBox cbAlleDeelnetten;
        private TextBox qbaseTextBox;
        private TextBox qmaxTextBox;
        private TextBox tmaxTextBox;
        private TextBox tminTextBox;
        private TextBox textBox3;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox nameTextBox;
        private TextBox dichtheidTextBox;
        private TextBox kinematischeViscositeitTextBox;
        private CheckBox checkBoxReadOnlyPipeLineSize;
        private CheckBox checkBoxReadOnlyStationClosedColor;
        private CheckBox checkBoxReadOnlyValveClosedColor;
        private CheckBox checkBoxReadOnlyHeightNodeColor;
        private CheckBox checkBoxReadOnlyStationOpenColor;
        private CheckBox checkBoxReadOnlyProfileConsumerColor;
        private CheckBox checkBoxReadOnlyValveOpenColor;
        private CheckBox checkBoxReadOnlyConsumerColor;
        private CheckBox checkBoxReadOnlyNodeLineSize;
        private CheckBox checkBoxReadOnlyProfileConsumerLineSize;
        private CheckBox checkBoxReadOnlyStationLineSize;
        private CheckBox checkBoxReadOnlyValveLineSize;
        private CheckBox checkBoxReadOnlyBackgroundColor;
        private CheckBox checkBoxReadOnlyAlphaPercentage;
        private CheckBox checkBoxReadOnlyNodeSize;
        private CheckBox checkBoxReadOnlyHeightNodeSize;
        private CheckBox checkBoxReadOnlyConsumerSize;
        private CheckBox checkBoxReadOnlyProfileConsumerSize;
        private CheckBox checkBoxReadOnlyValveSize;
        private CheckBox checkBoxReadOnlyStationSize;
        private CheckBox checkBoxReadOnlyFontSize;
        private CheckBox checkBoxReadOnlyHeightNodeID;
        private CheckBox checkBoxReadOnlyProfileConsumerID;
        private CheckBox checkBoxReadOnlyConsumerID;
        private CheckBox checkBoxReadOnlyValveID;
        private CheckBox checkBoxReadOnlyStationID;
        private CheckBox checkBoxReadOnlyPipeID;
        private CheckBox checkBoxReadOnlyLengthUnit;
        private CheckBox checkBoxReadOnlyDiameterUnit;
        private CheckBox checkBoxReadOnlySpeedUnit;
        private CheckBox checkBoxReadOnlyFlowUnit;
        private CheckBox checkBoxReadOnlyPressureUnit;
        private CheckBox checkBoxReadOnlyTemperatureUnit;
        private CheckBox checkBoxReadOnlyDecimals;
        private CheckBox checkBoxReadOnlyManual;
        private CheckBox checkBoxReadOnlyLogDir;
        private CheckBox checkBoxReadOnlyMapDir;
        private CheckBox checkBoxReadOnlyImportDir;
        private CheckBox checkBoxReadOnlyLicense;
        private CheckBox checkBoxReadOnlySfmax;
        private CheckBox checkBoxReadOnlySfbase;
        private CheckBox checkBoxReadOnlyTmin;
        private CheckBox checkBoxReadOnlyTmax;
        private CheckBox checkBoxReadOnlyDefaultGasName;
        private CheckBox checkBoxReadOnlyDefaultGasDensity;
        private CheckBox checkBoxReadOnlyDefaultGasViscosity;
        private CheckBox checkBoxReadOnlyDefaultGasCompressibility;
        private CheckBox checkBoxReadOnlyDefaultGasPCond;
        private CheckBox checkBoxReadOnlyDefaultGasTcond;
        private CheckBox checkBoxReadOnlyLanguage;
        private CheckBox checkBoxReadOnlyCalcRegulators;
        private CheckBox checkBoxReadOnlyCalcStationLimited;
        private CheckBox checkBoxReadOnlyCalcMaxProfileDistance;
        private CheckBox checkBoxReadOnlyCalcReferenceAltitude;
        private CheckBox checkBoxReadOnlyCalcMultipleGrids;
        private CheckBox checkBoxReadOnlyCalcPassOnConsumption;
        private CheckBox checkBoxReadOnlyCalcOutsideTemperature;
        private CheckBox checkBoxReadOnlyCalcGasTemperature;
        private CheckBox checkBoxReadOnlyCalcAccuracy;
        private CheckBox checkBoxReadOnlyCalcUseAltitudes;
        private CheckBox checkBoxReadOnlyCalcUseProjected;
        private CheckBox checkBoxReadOnlyCalcConnectionTolerance;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private CheckBox checkBox7;
        private CheckBox checkBoxReadOnlyWorkplanID;
        private CheckBox checkBoxReadOnlyCompanySettingsDir;
        private Button btnCompanySettingsDir;
        private Label label2;
        private TextBox txtCompanySettingsDir;
        private TabPage tabPageBackground;
        private CheckBox checkBoxReadOnlyMapMode;
        private ComboBox comboBoxMapMode;
        private Label label3;
        private CheckBox checkBoxReadOnlyMapProvider;
        private ComboBox comboBoxMapProvider;
        private Label label5;
        private CheckBox checkBoxReadOnlyDynamicMode;
        private ComboBox comboBoxDynamicMode;
        private Label label4;
        private ComboBox comboBoxMapCS;
        private Label label6;
        private CheckBox readOnlyLocalMapDirCheckBox;
        private Button localMapDirButton;
        private Label label7;
        private TextBox localMapDirField;
        private CheckBox checkBoxReadOnlyCompressorClosedColor;
        private CheckBox checkBoxReadOnlyCompressorOpenColor;
        private PictureBox compressorClosedClrPbx;
        private PictureBox compressorOpenClrPbx;
        private Label label8;
        private BindingSource gasBindingSource;

        /// <summary>
        /// The designer sets a default Value on each NumericUpDown, and the Load methods then
        /// overwrite those values with the ones read from file. A stored value outside a control's
        /// Minimum and Maximum makes setting Value throw, which aborts construction.
        /// </summary>
        public CompanySettingsForm()
        {
            this.InitializeComponent();
            this.MinimumSize = new System.Drawing.Size(856, 496);
            this.Size = new System.Drawing.Size(856, 496);

            // LoadDirectories also fills the language list. LoadBackgroundOptions runs last and
            // may override the map combo boxes according to the licence.
            LoadDirectories();

            LoadDrawSettings();

            LoadIDLabels();

            LoadUnits();

            LoadCapacitySettings();

            LoadDefaultProfile();

            LoadBackgroundOptions();
        }
        #region  Load settings from file
        /// <summary>
        /// Fills the map background combo boxes from BackgroundOptions and enables them by map mode
        /// and licence. The licence check comes after the saved values are selected, so it
        /// overrides them when online maps are not licensed.
        /// </summary>
        private void LoadBackgroundOptions()
        {
            License license = License.Instance;
            BackgroundOptions bo = BackgroundOptions.Instance;
            // In Static mode only the coordinate system can be chosen. In the other modes the
            // dynamic mode and provider can be chosen, and the coordinate system is fixed.
            // comboBoxMapMode_SelectionChangeCommitted applies the same rule when the user changes
            // the mode.
            if (bo.MapMode == DynamicMap.eMapModes.Static)
            {
                comboBoxDynamicMode.Enabled = false;
                comboBoxMapProvider.Enabled = false;
                comboBoxMapCS.Enabled = true;
            }
            else
            {
                comboBoxDynamicMode.Enabled = true;
                comboBoxMapProvider.Enabled = true;
                comboBoxMapCS.Enabled = false;
            }
            // Each combo box is bound to the full enum value list. Its SelectedItem and
            // SelectedValue are therefore the enum values themselves, which
            // UpdateBackgroundOptions casts back.
            comboBoxMapMode.DataSource = Enum.GetValues(typeof(DynamicMap.eMapModes));
			comboBoxMapMode.SelectedItem = bo.MapMode;
            comboBoxDynamicMode.DataSource = Enum.GetValues(typeof(DynamicMap.eDynamicModes));
			comboBoxDynamicMode.SelectedItem = bo.DynamicMode;
            comboBoxMapProvider.DataSource = Enum.GetValues(typeof(DynamicMap.eMapProviders));
			comboBoxMapProvider.SelectedItem = bo.MapProvider;
            comboBoxMapCS.DataSource = Enum.GetValues(typeof(Conversion.eCoordinateSystem));
            comboBoxMapCS.SelectedItem = bo.MapCS;
            
            // Without the online maps licence the user cannot change the mode, dynamic mode or
            // provider, and the form shows the fixed values that UpdateBackgroundOptions will
            // save. The lock boxes for these three are disabled as well.
            if (!license.OnlineMaps)
            {
                comboBoxMapMode.Enabled = false;
                comboBoxDynamicMode.Enabled = false;
                comboBoxMapProvider.Enabled = false;
                comboBoxMapCS.Enabled = true;

                checkBoxReadOnlyMapMode.Enabled = false;
                checkBoxReadOnlyDynamicMode.Enabled = false;
                checkBoxReadOnlyMapProvider.Enabled = false;
                comboBoxDynamicMode.SelectedItem = DynamicMap.eDynamicModes.Offline;
                comboBoxMapProvider.SelectedItem = DynamicMap.eMapProviders.BingMap;
                comboBoxMapMode.SelectedItem = DynamicMap.eMapModes.Static;
            }

            // Lock flags are loaded even when the licence disables them, so a saved lock is kept
            // on save.
            SetCheckBox(checkBoxReadOnlyMapMode, bo.MapModeSetting);
            SetCheckBox(checkBoxReadOnlyDynamicMode, bo.DynamicModeSetting);
            SetCheckBox(checkBoxReadOnlyMapProvider, bo.MapProviderSetting);
        }

        /// <summary>
        /// Reads DrawSettings from file and copies it into the controls. Some sizes are stored in
        /// different units than shown, and UpdateDrawSettings applies the inverse conversion.
        /// </summary>
        private void LoadDrawSettings()
        {
            DrawSettings ds = DrawSettings.Instance;
            ds.ReadFromFile();
            // The background colour is kept in the button's BackColor rather than in a field.
            // OpenColorDialog edits it there, and UpdateDrawSettings reads it back.
            btnBackground.BackColor = ds.BackgroundColor;
            _heightNodeClr = ds.HeightNodeColor;
            _consumerClr = ds.ConsumerColor;
            _profileConsumerClr = ds.ProfileConsumerColor;
            _stationClosedClr = ds.StationClosedColor;
            _stationOpenClr = ds.StationOpenColor;
            _compressorClosedClr = ds.CompressorClosedColor;
            _compressorOpenClr = ds.CompressorOpenColor;
            _valveClosedClr = ds.ValveClosedColor;
            _valveOpenClr = ds.ValveOpenColor;

            // Stored as a fraction and shown as a percentage, e.g. 0.25 is shown as 25.
            InactiveAlphaUpDown.Value = (decimal)(ds.InactiveSubgridAlphaPerc * 100.0f);
            fontUpDown.Value = (decimal)ds.FontSize;
            stationSizeUpDown.Value = (decimal)ds.StationSize;
            // These four sizes are stored in thousandths of the shown value, e.g. a stored 1500 is
            // shown as 1.5. The up-downs allow one decimal, so the value multiplied by 1000 in
            // UpdateDrawSettings is a whole number.
            valveSizeUpDown.Value = (decimal)(ds.ValveSize / 1000.0);
            consumerSizeUpDown.Value = (decimal)(ds.ConsumerSize / 1000.0);
            profileConsumerSizeUpDown.Value = (decimal)(ds.ProfileConsumerSize / 1000.0);
            heightNodeSizeUpDown.Value = (decimal)(ds.HeightNodeSize / 1000.0);
            nodeSizeUpDown.Value = (decimal)(ds.NodeSize);

            pipeLineSizeUpDown.Value = (decimal)(ds.PipeLineSize);
            profileConsumerLineSizeUpDown.Value = (decimal)(ds.ProfileConsumerLineSize);
            stationLineSizeUpDown.Value = (decimal)(ds.StationLineSize);
            valveLineSizeUpDown.Value = (decimal)(ds.ValveLineSize);
            nodeLineSizeUpDown.Value = (decimal)(ds.EndPointLineSize);

            // SetCheckBox copies each item's ReadOnly flag into its lock box. UpdateDrawSettings
            // must pair the same boxes with the same items, or the locks move to other settings.
            SetCheckBox(checkBoxReadOnlyAlphaPercentage, ds.InactiveSubgridAlphaPercSettings);
            SetCheckBox(checkBoxReadOnlyBackgroundColor, ds.BackgroundColorSettings);
            SetCheckBox(checkBoxReadOnlyConsumerColor, ds.ConsumerColorSettings);
            SetCheckBox(checkBoxReadOnlyConsumerSize, ds.ConsumerSizeSettings);
            SetCheckBox(checkBoxReadOnlyFontSize, ds.FontSizeSettings);
            SetCheckBox(checkBoxReadOnlyHeightNodeColor, ds.HeightNodeColorSettings);
            SetCheckBox(checkBoxReadOnlyHeightNodeSize, ds.HeightNodeSizeSettings);
            SetCheckBox(checkBoxReadOnlyNodeLineSize, ds.EndPointLineSizeSettings);
            SetCheckBox(checkBoxReadOnlyNodeSize, ds.NodeSizeSettings);
            SetCheckBox(checkBoxReadOnlyPipeLineSize, ds.PipeLineSizeSettings);
            SetCheckBox(checkBoxReadOnlyProfileConsumerColor, ds.ProfileConsumerColorSettings);
            SetCheckBox(checkBoxReadOnlyProfileConsumerLineSize, ds.ProfileConsumerLineSizeSettings);
            SetCheckBox(checkBoxReadOnlyProfileConsumerSize, ds.ProfileConsumerSizeSettings);
            SetCheckBox(checkBoxReadOnlyStationClosedColor, ds.StationClosedColorSettings);
            SetCheckBox(checkBoxReadOnlyStationLineSize, ds.StationLineSizeSettings);
            SetCheckBox(checkBoxReadOnlyStationOpenColor, ds.StationOpenColorSettings);
            SetCheckBox(checkBoxReadOnlyStationSize, ds.StationSizeSettings);
            SetCheckBox(checkBoxReadOnlyCompressorOpenColor, ds.CompressorOpenColorSettings);
            SetCheckBox(checkBoxReadOnlyCompressorClosedColor, ds.CompressorClosedColorSettings);
            SetCheckBox(checkBoxReadOnlyValveClosedColor, ds.ValveClosedColorSettings);
            SetCheckBox(checkBoxReadOnlyValveLineSize, ds.ValveLineSizeSettings);
            SetCheckBox(checkBoxReadOnlyValveOpenColor, ds.ValveOpenColorSettings);
            SetCheckBox(checkBoxReadOnlyValveSize, ds.ValveSizeSettings);
        }

        /// <summary>
        /// Loads the label visibility flags. checkBox1 to checkBox5 and checkBox7 map to station,
        /// valve, consumer, profile consumer, height node and workplan, in that order.
        /// UpdateIDLabels must use the same mapping.
        /// </summary>
        private void LoadIDLabels()
        {
            IDLabelSettings il = IDLabelSettings.Instance;
            il.ReadFromFile();
            cbxPipeLabel.Checked = il.ShowPipeID;
            checkBox1.Checked = il.ShowStationID;
            checkBox2.Checked = il.ShowValveID;
            checkBox3.Checked = il.ShowConsumerID;
            checkBox4.Checked = il.ShowProfileConsumerID;
            checkBox5.Checked = il.ShowHeightNodeID;
            checkBox7.Checked = il.ShowWorkplanLabel;

            SetCheckBox(checkBoxReadOnlyConsumerID, il.ShowConsumerIDSettings);
            SetCheckBox(checkBoxReadOnlyHeightNodeID, il.ShowHeightNodeIDSettings);
            SetCheckBox(checkBoxReadOnlyPipeID, il.ShowPipeIDSettings);
            SetCheckBox(checkBoxReadOnlyProfileConsumerID, il.ShowProfileConsumerIDSettings);
            SetCheckBox(checkBoxReadOnlyStationID, il.ShowStationIDSettings);
            SetCheckBox(checkBoxReadOnlyValveID, il.ShowValveIDSettings);
            SetCheckBox(checkBoxReadOnlyWorkplanID, il.ShowWorkplanLabelSettings);

            // The workplan label option and its lock are only shown with the Ops module. The
            // hidden values are still loaded and saved unchanged.
            bool opsModule = License.Instance.OpsModule;
            checkBox7.Visible = opsModule;
            checkBoxReadOnlyWorkplanID.Visible = opsModule;
        }

        /// <summary>
        /// Fills the unit combo boxes from the enum values and selects the stored units. Length and
        /// diameter share the same enum but are stored separately.
        /// </summary>
        private void LoadUnits()
        {
            ViewOptions vo = ViewOptions.Instance;
            vo.ReadFromFile();

            comboBoxLength.DataSource = Enum.GetValues(typeof(Length.eLengthUnit));
            comboBoxLength.SelectedItem = vo.LengthUnits;
            comboBoxDiameters.DataSource = Enum.GetValues(typeof(Length.eLengthUnit));
            comboBoxDiameters.SelectedItem = vo.DiameterUnits;
            comboBoxSpeed.DataSource = Enum.GetValues(typeof(Velocity.eVelocityUnit));
            comboBoxSpeed.SelectedItem = vo.SpeedUnits;
            comboBoxFlow.DataSource = Enum.GetValues(typeof(Flow.eFlowUnit));
            comboBoxFlow.SelectedItem = vo.FlowUnits;
            comboBoxPressure.DataSource = Enum.GetValues(typeof(Pressure.ePressureUnit));
            comboBoxPressure.SelectedItem = vo.PressureUnits;
            comboBoxTemperature.DataSource = Enum.GetValues(typeof(Temperature.eTemperatureUnit));
            comboBoxTemperature.SelectedItem = vo.TemperatureUnits;
            // The decimals up-down has a maximum of 15 and the designer default minimum of 0. A
            // stored value outside that range makes this assignment throw.
            numericUpDownDecimals.Value = vo.Decimals;

            SetCheckBox(checkBoxReadOnlyLengthUnit, vo.LengthUnitsSettings);
            SetCheckBox(checkBoxReadOnlyDiameterUnit, vo.DiameterUnitsSettings);
            SetCheckBox(checkBoxReadOnlySpeedUnit, vo.SpeedUnitsSettings);
            SetCheckBox(checkBoxReadOnlyFlowUnit, vo.FlowUnitsSettings);
            SetCheckBox(checkBoxReadOnlyPressureUnit, vo.PressureUnitsSettings);
            SetCheckBox(checkBoxReadOnlyTemperatureUnit, vo.TemperatureUnitsSettings);
            SetCheckBox(checkBoxReadOnlyDecimals, vo.DecimalSettings);
        }

        /// <summary>
        /// Reads the folder settings. The text boxes are read-only, so paths change only through
        /// the browse buttons.
        /// </summary>
        private void LoadDirectories()
        {
            Directories dir = Directories.Instance;
            dir.ReadFromFile();
            edtManualDir.Text = dir.Manual;
            edtImportDir.Text = dir.ImportDir;
            edtLogDir.Text = dir.LogDir;
            edtMapDir.Text = dir.MapDir;
            localMapDirField.Text = dir.LocalMapDir;
            txtLicenseFile.Text = dir.LicenseFile;
            txtCompanySettingsDir.Text = dir.CompanySettingsDir;

            SetCheckBox(checkBoxReadOnlyManual, dir.ManualSettings);
            SetCheckBox(checkBoxReadOnlyImportDir, dir.ImportDirSettings);
            SetCheckBox(checkBoxReadOnlyLogDir, dir.LogDirSettings);
            SetCheckBox(checkBoxReadOnlyMapDir, dir.MapDirSettings);
            SetCheckBox(readOnlyLocalMapDirCheckBox, dir.LocalMapDirSettings);
            SetCheckBox(checkBoxReadOnlyLicense, dir.LicenseFileSettings);
            SetCheckBox(checkBoxReadOnlyCompanySettingsDir, dir.CompanySettings);
            
            // The language lives in Directories, so it is loaded here after the file has been
            // read.
            LoadLanguage();
        }

        /// <summary>
        /// The calculation options object becomes the binding source's data source. From then on
        /// the bound controls edit that object directly, and UpdateCapacitySettings reads the same
        /// instance back.
        /// </summary>
        private void LoadCapacitySettings()
        {
            CapacityOptions opt = CapacityOptions.DefaultCapacityOptions();
            this.capacityOptionsBindingSource.DataSource = opt;

            SetCheckBox(checkBoxReadOnlyCalcAccuracy, opt.AccuracySettings);
            SetCheckBox(checkBoxReadOnlyCalcConnectionTolerance, opt.ConnectionToleranceSettings);
            SetCheckBox(checkBoxReadOnlyCalcGasTemperature, opt.GasTemperatureSettings);
            SetCheckBox(checkBoxReadOnlyCalcMaxProfileDistance, opt.MaxProfileDistanceSettings);
            SetCheckBox(checkBoxReadOnlyCalcMultipleGrids, opt.MultipleGridsSettings);
            SetCheckBox(checkBoxReadOnlyCalcOutsideTemperature, opt.OutsideTemperatureSettings);
            SetCheckBox(checkBoxReadOnlyCalcPassOnConsumption, opt.PassOnConsumptionSettings);
            SetCheckBox(checkBoxReadOnlyCalcReferenceAltitude, opt.ReferenceAltitudeSettings);
            SetCheckBox(checkBoxReadOnlyCalcRegulators, opt.UseRegulatorsSettings);
            SetCheckBox(checkBoxReadOnlyCalcStationLimited, opt.UseStationLimitedSettings);
            SetCheckBox(checkBoxReadOnlyCalcUseAltitudes, opt.UseAltitudesSettings);
            SetCheckBox(checkBoxReadOnlyCalcUseProjected, opt.UseProjectedSettings);

            // The default gas tab edits the gas of the options file, its values and lock flags,
            // so SaveAll writes them with the options.
            var gas = opt.DefaultGas;
            gasBindingSource.DataSource = gas;
            SetCheckBox(checkBoxReadOnlyDefaultGasCompressibility, gas.CompressibilitySettings);
            SetCheckBox(checkBoxReadOnlyDefaultGasName, gas.NameSettings);
            SetCheckBox(checkBoxReadOnlyDefaultGasDensity, gas.DensitySettings);
            SetCheckBox(checkBoxReadOnlyDefaultGasPCond, gas.PressureReferenceSettings);
            SetCheckBox(checkBoxReadOnlyDefaultGasTcond, gas.TemperatureReferenceSettings);
            SetCheckBox(checkBoxReadOnlyDefaultGasViscosity, gas.ViscositySettings);
        }

        /// <summary>
        /// Same pattern as the calculation options: the bound text boxes edit the default profile
        /// object in place, and SaveAll writes that instance.
        /// </summary>
        private void LoadDefaultProfile()
        {
            LargeCustomerDefinition lcd = LargeCustomerDefinition.LCdefProfileConsumer();
            this.defaultProfileBindingSource.DataSource = lcd;
            SetCheckBox(checkBoxReadOnlySfmax, lcd.SfMaxSettingsItem);
            SetCheckBox(checkBoxReadOnlySfbase, lcd.SfBaseSettingsItem);
            SetCheckBox(checkBoxReadOnlyTmin, lcd.TMinSettingsItem);
            SetCheckBox(checkBoxReadOnlyTmax, lcd.TMaxSettingsItem);
        }

        private void LoadLanguage()
        {
            var languages = FillLanguages();
            SetLanguage(languages);
        }

        /// <summary>
        /// Builds the language list: Dutch first, then one culture for each folder under the
        /// program directory that holds a satellite resource DLL. The folder name is used as the
        /// culture name.
        /// </summary>
        private static List<CultureInfo> FillLanguages()
        {
            List<CultureInfo> langugages = new List<CultureInfo>();
            langugages.Add(new CultureInfo("nl"));
            // Any exception, from the file scan or from a folder name that is not a culture, ends
            // the scan. The cultures added so far are kept, and Dutch is always present.
            try
            {
                //add other language DLLs
                string directory = Path.GetDirectoryName(Application.ExecutablePath);
                string[] languageDLLs = Directory.GetFiles(directory, "DalvaNex.resources.dll", SearchOption.AllDirectories);

                foreach (var dirFile in languageDLLs)
                {
                    langugages.Add(new CultureInfo(new FileInfo(dirFile).Directory.Name));
                }
            }
            catch
            { }
            // Duplicates are removed, e.g. a "nl" resource folder next to the built-in Dutch
            // entry. The result is a list because the combo box needs a bindable data source.
            return new HashSet<CultureInfo>(langugages).ToList();
        }
        /// <summary>
        /// The list is bound with culture Name as the value, so the stored language string must
        /// match a Name exactly. For a name not in the list, the selection does not match the
        /// stored value.
        /// </summary>
        private void SetLanguage(List<CultureInfo> languages)
        {
            Directories dir = Directories.Instance;
            comboBoxLanguage.DataSource = languages;
            comboBoxLanguage.DisplayMember = "NativeName";
            comboBoxLanguage.ValueMember = "Name";
            comboBoxLanguage.SelectedValue = dir.Language;
            SetCheckBox(checkBoxReadOnlyLanguage, dir.LanguageSettings);
        }
        #endregion

        #region Update settings
        /// <summary>
        /// Copies the map options back. Without the online maps licence the fixed offline values
        /// are written whatever the combo boxes show. The coordinate system is always taken from
        /// the form.
        /// </summary>
        private void UpdateBackgroundOptions()
        {
            License license = License.Instance;
            BackgroundOptions bo = BackgroundOptions.Instance;
            if (!license.OnlineMaps)
            {
                bo.DynamicMode = DynamicMap.eDynamicModes.Offline;
                bo.MapProvider = DynamicMap.eMapProviders.BingMap;
                bo.MapMode = DynamicMap.eMapModes.Static;
            }
            else
            {
                bo.MapMode = (DynamicMap.eMapModes)comboBoxMapMode.SelectedValue;
                bo.DynamicMode = (DynamicMap.eDynamicModes)comboBoxDynamicMode.SelectedValue;
                bo.MapProvider = (DynamicMap.eMapProviders)comboBoxMapProvider.SelectedValue;
            }
            bo.MapCS = (Conversion.eCoordinateSystem)comboBoxMapCS.SelectedValue;

            // GetCheckBox is the inverse of SetCheckBox. It writes each lock box back to its
            // item's ReadOnly flag.
            GetCheckBox(checkBoxReadOnlyMapMode, bo.MapModeSetting);
            GetCheckBox(checkBoxReadOnlyDynamicMode, bo.DynamicModeSetting);
            GetCheckBox(checkBoxReadOnlyMapProvider, bo.MapProviderSetting);
        }

        /// <summary>
        /// Writes the form values into the DrawSettings singleton without saving. SaveAll does the
        /// file write.
        /// </summary>
        private void UpdateDrawSettings()
        {
            DrawSettings ds = DrawSettings.Instance;

            ds.BackgroundColor = btnBackground.BackColor;
            ds.HeightNodeColor = _heightNodeClr;
            ds.ConsumerColor = _consumerClr;
            ds.ProfileConsumerColor = _profileConsumerClr;
            ds.StationClosedColor = _stationClosedClr;
            ds.StationOpenColor = _stationOpenClr;
            ds.CompressorClosedColor = _compressorClosedClr;
            ds.CompressorOpenColor = _compressorOpenClr;
            ds.ValveClosedColor = _valveClosedClr;
            ds.ValveOpenColor = _valveOpenClr;
            // Percentage back to a fraction, e.g. 25 becomes 0.25.
            ds.InactiveSubgridAlphaPerc = (float)(InactiveAlphaUpDown.Value / 100);
            
            ds.FontSize = (float)fontUpDown.Value;
            ds.StationSize = (int)stationSizeUpDown.Value;
            // Shown value back to thousandths, e.g. 1.5 becomes 1500.
            ds.ValveSize = (int)(valveSizeUpDown.Value * 1000);
            ds.ConsumerSize = (int)(consumerSizeUpDown.Value * 1000);
            ds.ProfileConsumerSize = (int)(profileConsumerSizeUpDown.Value * 1000);
            ds.HeightNodeSize = (int)(heightNodeSizeUpDown.Value * 1000);
            ds.NodeSize = (int)nodeSizeUpDown.Value;

            ds.ProfileConsumerLineSize = (float)(profileConsumerLineSizeUpDown.Value);
            ds.StationLineSize = (float)(stationLineSizeUpDown.Value);
            ds.ValveLineSize = (float)(valveLineSizeUpDown.Value);
            ds.EndPointLineSize = (float)(nodeLineSizeUpDown.Value);
            ds.PipeLineSize = (float)pipeLineSizeUpDown.Value;

            GetCheckBox(checkBoxReadOnlyAlphaPercentage, ds.InactiveSubgridAlphaPercSettings);
            GetCheckBox(checkBoxReadOnlyBackgroundColor, ds.BackgroundColorSettings);
            GetCheckBox(checkBoxReadOnlyConsumerColor, ds.ConsumerColorSettings);
            GetCheckBox(checkBoxReadOnlyConsumerSize, ds.ConsumerSizeSettings);
            GetCheckBox(checkBoxReadOnlyFontSize, ds.FontSizeSettings);
            GetCheckBox(checkBoxReadOnlyHeightNodeColor, ds.HeightNodeColorSettings);
            GetCheckBox(checkBoxReadOnlyHeightNodeSize, ds.HeightNodeSizeSettings);
            GetCheckBox(checkBoxReadOnlyNodeLineSize, ds.EndPointLineSizeSettings);
            GetCheckBox(checkBoxReadOnlyNodeSize, ds.NodeSizeSettings);
            GetCheckBox(checkBoxReadOnlyPipeLineSize, ds.PipeLineSizeSettings);
            GetCheckBox(checkBoxReadOnlyProfileConsumerColor, ds.ProfileConsumerColorSettings);
            GetCheckBox(checkBoxReadOnlyProfileConsumerLineSize, ds.ProfileConsumerLineSizeSettings);
            GetCheckBox(checkBoxReadOnlyProfileConsumerSize, ds.ProfileConsumerSizeSettings);
            GetCheckBox(checkBoxReadOnlyStationClosedColor, ds.StationClosedColorSettings);
            GetCheckBox(checkBoxReadOnlyStationLineSize, ds.StationLineSizeSettings);
            GetCheckBox(checkBoxReadOnlyStationOpenColor, ds.StationOpenColorSettings);
            GetCheckBox(checkBoxReadOnlyStationSize, ds.StationSizeSettings);
            GetCheckBox(checkBoxReadOnlyCompressorOpenColor, ds.CompressorOpenColorSettings);
            GetCheckBox(checkBoxReadOnlyCompressorClosedColor, ds.CompressorClosedColorSettings);
            GetCheckBox(checkBoxReadOnlyValveClosedColor, ds.ValveClosedColorSettings);
            GetCheckBox(checkBoxReadOnlyValveLineSize, ds.ValveLineSizeSettings);
            GetCheckBox(checkBoxReadOnlyValveOpenColor, ds.ValveOpenColorSettings);
            GetCheckBox(checkBoxReadOnlyValveSize, ds.ValveSizeSettings);
        }

        /// <summary>
        /// Copies the folder paths into Directories. The company settings folder is also stored in
        /// the application's user settings, so it is known before any settings file is read.
        /// </summary>
        private void UpdateDirectories()
        {
            Directories dir = Directories.Instance;
            dir.CompanySettingsDir = txtCompanySettingsDir.Text;
            Properties.Settings.Default.CompanySettings = dir.CompanySettingsDir;
            dir.Manual = edtManualDir.Text;
            dir.ImportDir = edtImportDir.Text;
            dir.LogDir = edtLogDir.Text;
            dir.MapDir = edtMapDir.Text;
            dir.LocalMapDir = localMapDirField.Text;
            dir.LicenseFile = txtLicenseFile.Text;

            GetCheckBox(checkBoxReadOnlyManual, dir.ManualSettings);
            GetCheckBox(checkBoxReadOnlyImportDir, dir.ImportDirSettings);
            GetCheckBox(checkBoxReadOnlyLogDir, dir.LogDirSettings);
            GetCheckBox(checkBoxReadOnlyMapDir, dir.MapDirSettings);
            GetCheckBox(readOnlyLocalMapDirCheckBox, dir.LocalMapDirSettings);
            GetCheckBox(checkBoxReadOnlyLicense, dir.LicenseFileSettings);
            GetCheckBox(checkBoxReadOnlyCompanySettingsDir, dir.CompanySettings);
        }

        private void UpdateIDLabels()
        {
            var il = IDLabelSettings.Instance;
            il.ShowPipeID = cbxPipeLabel.Checked;
            il.ShowStationID = checkBox1.Checked;
            il.ShowValveID = checkBox2.Checked;
            il.ShowConsumerID = checkBox3.Checked;
            il.ShowProfileConsumerID = checkBox4.Checked;
            il.ShowHeightNodeID = checkBox5.Checked;
            il.ShowWorkplanLabel = checkBox7.Checked;

            GetCheckBox(checkBoxReadOnlyConsumerID, il.ShowConsumerIDSettings);
            GetCheckBox(checkBoxReadOnlyHeightNodeID, il.ShowHeightNodeIDSettings);
            GetCheckBox(checkBoxReadOnlyPipeID, il.ShowPipeIDSettings);
            GetCheckBox(checkBoxReadOnlyProfileConsumerID, il.ShowProfileConsumerIDSettings);
            GetCheckBox(checkBoxReadOnlyStationID, il.ShowStationIDSettings);
            GetCheckBox(checkBoxReadOnlyValveID, il.ShowValveIDSettings);
            GetCheckBox(checkBoxReadOnlyWorkplanID, il.ShowWorkplanLabelSettings);
        }

        private void UpdateUnits()
        {
            ViewOptions vo = ViewOptions.Instance;
            vo.LengthUnits = (Length.eLengthUnit)comboBoxLength.SelectedValue;
            vo.DiameterUnits = (Length.eLengthUnit)comboBoxDiameters.SelectedValue;
            vo.SpeedUnits = (Velocity.eVelocityUnit)comboBoxSpeed.SelectedValue;
            vo.FlowUnits = (Flow.eFlowUnit)comboBoxFlow.SelectedValue;
            vo.PressureUnits = (Pressure.ePressureUnit)comboBoxPressure.SelectedValue;
            vo.TemperatureUnits = (Temperature.eTemperatureUnit)comboBoxTemperature.SelectedValue;
            vo.Decimals = (int)numericUpDownDecimals.Value;

            GetCheckBox(checkBoxReadOnlyLengthUnit, vo.LengthUnitsSettings);
            GetCheckBox(checkBoxReadOnlyDiameterUnit, vo.DiameterUnitsSettings);
            GetCheckBox(checkBoxReadOnlySpeedUnit, vo.SpeedUnitsSettings);
            GetCheckBox(checkBoxReadOnlyFlowUnit, vo.FlowUnitsSettings);
            GetCheckBox(checkBoxReadOnlyPressureUnit, vo.PressureUnitsSettings);
            GetCheckBox(checkBoxReadOnlyTemperatureUnit, vo.TemperatureUnitsSettings);
            GetCheckBox(checkBoxReadOnlyDecimals, vo.DecimalSettings);
        }

        /// <summary>
        /// The option values themselves are already in the bound object through data binding. Only
        /// the lock flags need copying here.
        /// </summary>
        private void UpdateCapacitySettings()
        {
            CapacityOptions opt = (CapacityOptions)this.capacityOptionsBindingSource.DataSource;
            
            GetCheckBox(checkBoxReadOnlyCalcAccuracy, opt.AccuracySettings);
            GetCheckBox(checkBoxReadOnlyCalcConnectionTolerance, opt.ConnectionToleranceSettings);
            GetCheckBox(checkBoxReadOnlyCalcGasTemperature, opt.GasTemperatureSettings);
            GetCheckBox(checkBoxReadOnlyCalcMaxProfileDistance, opt.MaxProfileDistanceSettings);
            GetCheckBox(checkBoxReadOnlyCalcMultipleGrids, opt.MultipleGridsSettings);
            GetCheckBox(checkBoxReadOnlyCalcOutsideTemperature, opt.OutsideTemperatureSettings);
            GetCheckBox(checkBoxReadOnlyCalcPassOnConsumption, opt.PassOnConsumptionSettings);
            GetCheckBox(checkBoxReadOnlyCalcReferenceAltitude, opt.ReferenceAltitudeSettings);
            GetCheckBox(checkBoxReadOnlyCalcRegulators, opt.UseRegulatorsSettings);
            GetCheckBox(checkBoxReadOnlyCalcStationLimited, opt.UseStationLimitedSettings);
            GetCheckBox(checkBoxReadOnlyCalcUseAltitudes, opt.UseAltitudesSettings);
            GetCheckBox(checkBoxReadOnlyCalcUseProjected, opt.UseProjectedSettings);

            var gas = opt.DefaultGas;
            GetCheckBox(checkBoxReadOnlyDefaultGasCompressibility, gas.CompressibilitySettings);
            GetCheckBox(checkBoxReadOnlyDefaultGasName, gas.NameSettings);
            GetCheckBox(checkBoxReadOnlyDefaultGasDensity, gas.DensitySettings);
            GetCheckBox(checkBoxReadOnlyDefaultGasPCond, gas.PressureReferenceSettings);
            GetCheckBox(checkBoxReadOnlyDefaultGasTcond, gas.TemperatureReferenceSettings);
            GetCheckBox(checkBoxReadOnlyDefaultGasViscosity, gas.ViscositySettings);
        }

        private void UpdateDefaultProfile()
        {
            LargeCustomerDefinition lcd = (LargeCustomerDefinition)this.defaultProfileBindingSource.DataSource;
            GetCheckBox(checkBoxReadOnlySfmax, lcd.SfMaxSettingsItem);
            GetCheckBox(checkBoxReadOnlySfbase, lcd.SfBaseSettingsItem);
            GetCheckBox(checkBoxReadOnlyTmin, lcd.TMinSettingsItem);
            GetCheckBox(checkBoxReadOnlyTmax, lcd.TMaxSettingsItem);
        }

        private void UpdateLanguage()
        {
            Directories dir = Directories.Instance;
            // A language that is not in the list (no satellite assembly) leaves nothing selected;
            // it is kept then, as an empty one stops the next start.
            dir.Language = (string)comboBoxLanguage.SelectedValue ?? dir.Language;
            GetCheckBox(checkBoxReadOnlyLanguage, dir.LanguageSettings);
        }
        #endregion

        /// <summary>
        /// Moves every tab's values into the settings objects. This must run before SaveAll, which
        /// writes the objects as they stand.
        /// </summary>
        private void UpdateAll()
        {
            UpdateDirectories();
            UpdateDrawSettings();
            UpdateIDLabels();
            UpdateUnits();
            UpdateCapacitySettings();
            UpdateDefaultProfile();
            UpdateLanguage();
            UpdateBackgroundOptions();
        }
        /// <summary>
        /// Writes each settings object to its own file. The bound options and profile are saved
        /// from the binding source instances because they are not singletons here.
        /// </summary>
        private void SaveAll()
        {
            //Directories
            Directories.Instance.SaveToFile();
            DrawSettings.Instance.SaveToFile();
            ViewOptions.Instance.SaveToFile();
            IDLabelSettings.Instance.SaveToFile();

            CapacityOptions opt = (CapacityOptions)this.capacityOptionsBindingSource.DataSource;
            opt.SaveToFile();

            LargeCustomerDefinition lcd = (LargeCustomerDefinition)this.defaultProfileBindingSource.DataSource;
            lcd.SaveToFile();
            BackgroundOptions.Instance.SaveToFile();
        }

        /// <summary>
        /// Paints the symbol preview chosen by the picture box Tag. It uses the working colours and
        /// the current line-width up-downs, so previews follow unsaved edits.
        /// </summary>
        private void PaintIreneObject(object sender, PaintEventArgs e)
        {
            PictureBox pbx = (PictureBox)sender;
            Rectangle box = pbx.ClientRectangle;

            // Shrinks the box by 5 pixels on each side so the wide outline is not clipped at the
            // edges.
            box.Inflate(-5, -5);
            // The corner order top-left, bottom-right, top-right, bottom-left draws two crossing
            // triangles rather than a square. It is the valve shape.
            Point[] rect = new Point[4];
            rect[0] = box.Location;
            rect[1] = new Point(box.X + box.Width, box.Y + box.Height);
            rect[2] = new Point(box.X + box.Width, box.Y);
            rect[3] = new Point(box.X, box.Y + box.Height);
            PointF[] triangle = new PointF[3];
            triangle[0] = new PointF(box.X, box.Y + box.Height);
            triangle[1] = new PointF(box.X + box.Width, box.Y + box.Height);
            triangle[2] = new PointF(box.X + 0.5f * box.Width, box.Y);
            // A five-point outline with a peaked top and a flat bottom, used for consumers.
            Point[] steepletarget = new Point[5];
            steepletarget[0] = new Point(box.X, box.Y + (int)(0.5 * box.Height));
            steepletarget[1] = new Point(box.X + (int)(0.5 * box.Width), box.Y);
            steepletarget[2] = new Point(box.X + box.Width, box.Y + (int)(0.5 * box.Height));
            steepletarget[3] = new Point(box.X + box.Width, box.Y + box.Height);
            steepletarget[4] = new Point(box.X, box.Y + box.Height);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            string TargetKind = (string)pbx.Tag;
            // Placeholders only. Every case replaces both before they are disposed.
            Pen p = Pens.AliceBlue;
            Brush b = Brushes.AliceBlue;

            // The preview uses the stored background colour, not the one being edited on the
            // button.
            g.Clear(DrawSettings.Instance.BackgroundColor);

            switch (TargetKind)
            {
                case "stationopen":
                    // The preview pen is twice the set line width so the width differences show at
                    // this size.
                    p = new Pen(_stationOpenClr, (float)(2 * stationLineSizeUpDown.Value));
                    g.DrawRectangle(p, box);
                    b = new SolidBrush(p.Color);
                    break;
                case "stationclosed":
                    p = new Pen(_stationClosedClr, (float)(2 * stationLineSizeUpDown.Value));
                    g.DrawRectangle(p, box);
                    b = new SolidBrush(p.Color);
                    break;
                case "compressoropen":
                    p = new Pen(_compressorOpenClr, (float)(2 * stationLineSizeUpDown.Value));
                    g.DrawRectangle(p, box);
                    b = new SolidBrush(p.Color);
                    break;
                case "compressorclosed":
                    p = new Pen(_compressorClosedClr, (float)(2 * stationLineSizeUpDown.Value));
                    g.DrawRectangle(p, box);
                    b = new SolidBrush(p.Color);
                    break;
                case "valveopen":
                    p = new Pen(_valveOpenClr, (float)(2 * valveLineSizeUpDown.Value));
                    g.DrawPolygon(p, rect);
                    b = new SolidBrush(p.Color);
                    break;
                case "valveclosed":
                    p = new Pen(_valveClosedClr, (float)(2 * valveLineSizeUpDown.Value));
                    g.DrawPolygon(p, rect);
                    b = new SolidBrush(p.Color);
                    g.FillPolygon(b, rect);
                    break;
                case "consumer":
                    // The consumer outline width comes from DrawSettings because this form has no
                    // up-down for it.
                    p = new Pen(_consumerClr, (float)(2 * DrawSettings.Instance.ConsumerLineSize));
                    g.DrawPolygon(p, steepletarget);
                    b = new SolidBrush(p.Color);
                    g.FillPolygon(b, steepletarget);
                    break;
                case "profileconsumer":
                    p = new Pen(_profileConsumerClr, (float)(2 * profileConsumerLineSizeUpDown.Value));
                    g.DrawPolygon(p, steepletarget);
                    b = new SolidBrush(p.Color);
                    break;
                case "heightnode":
                    p = new Pen(_heightNodeClr, (float)(2 * DrawSettings.Instance.HeightNodeLineSize));
                    g.DrawPolygon(p, triangle);
                    b = new SolidBrush(p.Color);
                    g.FillPolygon(b, triangle);
                    break;
                // Nodes are drawn in the active subgrid's colour when there is one, otherwise in
                // black.
                case "node":
                    p = new Pen(System.Drawing.Color.Black, (float)(2 * nodeLineSizeUpDown.Value));
                    if (ViewInterface.ActiveSubgrid != null)
                    {
                        p.Color = ViewInterface.ActiveSubgrid.color;
                    }
                    g.DrawEllipse(p, box);
                    b = new SolidBrush(p.Color);
                    break;
                default:
                    p = new Pen(System.Drawing.Color.Black);
                    b = new SolidBrush(p.Color);
                    break;
            }
            // Each case created its own pen and brush, so both are disposed here.
            p.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Opens a colour dialog for the symbol named by the sender's Tag. The Tag strings must
        /// match those in PaintIreneObject. The background colour is edited on the button itself.
        /// </summary>
        private void OpenColorDialog(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            string TargetKind = (string)c.Tag;
            switch (TargetKind)
            {
                case "stationopen":
                    MyColorDialog(ref _stationOpenClr);
                    break;
                case "stationclosed":
                    MyColorDialog(ref _stationClosedClr);
                    break;
                case "compressoropen":
                    MyColorDialog(ref _compressorOpenClr);
                    break;
                case "compressorclosed":
                    MyColorDialog(ref _compressorClosedClr);
                    break;
                case "valveopen":
                    MyColorDialog(ref _valveOpenClr);
                    break;
                case "valveclosed":
                    MyColorDialog(ref _valveClosedClr);
                    break;
                case "consumer":
                    MyColorDialog(ref _consumerClr);
                    break;
                case "profileconsumer":
                    MyColorDialog(ref _profileConsumerClr);
                    break;
                case "heightnode":
                    MyColorDialog(ref _heightNodeClr);
                    break;
                case "background":
                    Color clr = c.BackColor;
                    MyColorDialog(ref clr);
                    c.BackColor = clr;
                    break;
            }
        }
        /// <summary>
        /// Updates the colour only when the dialog is confirmed. Refresh repaints the previews so
        /// they show the new colour at once.
        /// </summary>
        private void MyColorDialog(ref Color color)
        {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = color;
            colorDialog.FullOpen = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                color = colorDialog.Color;
                Refresh();
            }

        }

        /// <summary>
        /// Draws a horizontal line across the preview at the current pipe width, in the active
        /// subgrid's colour when there is one.
        /// </summary>
        private void PaintPipeLine(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(DrawSettings.Instance.BackgroundColor);
            Pen p = new Pen(System.Drawing.Color.Black, (float)pipeLineSizeUpDown.Value);
            if (ViewInterface.ActiveSubgrid != null)
            {
                p.Color = ViewInterface.ActiveSubgrid.color;
            }
            g.DrawLine(p, new Point(0, pbxPipeLine.Height / 2), new Point(pbxPipeLine.Width, pbxPipeLine.Height / 2));
            p.Dispose();
        }

        private void SetCheckBox(CheckBox cb, SettingsItem item)
        {
            cb.Checked = item.ReadOnly;
        }

        private void GetCheckBox(CheckBox cb, SettingsItem item)
        {
            item.ReadOnly = cb.Checked;
        }

        /// <summary>
        /// Presets the dialog from the current path. An empty or malformed path throws in the Path
        /// calls, and those errors are ignored so the dialog still opens with its previous
        /// settings.
        /// </summary>
        private void btnManualDir_Click(object sender, EventArgs e)
        {
            try
            {
                openFileDialog1.FileName = Path.GetFileName(edtManualDir.Text);
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(edtManualDir.Text);
            }
            catch (ArgumentException)
            { }
            catch (PathTooLongException)
            { }
            catch (NotSupportedException)
            { }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                edtManualDir.Text = openFileDialog1.FileName;
            }
        }

        private void btnLogDir_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = edtLogDir.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                edtLogDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void btnImportDir_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = edtImportDir.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                edtImportDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// The map directory is only re-read when the user picked a different folder. This change
        /// applies to the map straight away, before OK.
        /// </summary>
        private void btnMapDir_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = edtMapDir.Text;
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK && !edtMapDir.Text.Equals(folderBrowserDialog1.SelectedPath))
            {
                edtMapDir.Text = folderBrowserDialog1.SelectedPath;
                ViewInterface.Map.ReadDirectory(edtMapDir.Text);
            }
        }

        private void localMapDirButton_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = localMapDirField.Text;
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK && !localMapDirField.Text.Equals(folderBrowserDialog1.SelectedPath))
            {
                localMapDirField.Text = folderBrowserDialog1.SelectedPath;
                ViewInterface.Map.ReadDirectory(localMapDirField.Text);
            }
        }

        private void btnCompanySettingsDir_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = txtCompanySettingsDir.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtCompanySettingsDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Starts from the stored licence path, not the text box, so a file picked earlier in the
        /// session does not become the starting point.
        /// </summary>
        private void btnLicenseFile_Click(object sender, EventArgs e)
        {
            Directories dir = Directories.Instance;
            try
            {
                openFileDialog1.FileName = Path.GetFileName(dir.LicenseFile);
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(dir.LicenseFile);
            }
            catch (ArgumentException)
            { }
            catch (PathTooLongException)
            { }
            catch (NotSupportedException)
            { }
            // The message is shown only when the chosen file differs from the stored one. The new
            // path is saved only on OK.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && !dir.LicenseFile.Equals(openFileDialog1.FileName))
            {
                txtLicenseFile.Text = openFileDialog1.FileName;
                MessageBox.Show(Properties.Messages.OptionsForm3);
            }
        }

        /// <summary>
        /// btnOk has DialogResult.OK, so the form closes after this handler. Settings are applied
        /// and saved before the map views are synced and repainted.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            UpdateAll();
            SaveAll();
            ViewInterface.SyncThemes();
            ViewInterface.UpdateActiveThemes();
            ViewInterface.Paint();
        }

        /// <summary>
        /// Applies the map mode rule on user changes. Any mode other than Static forces the
        /// coordinate system to EPSG3857 and locks the choice.
        /// </summary>
        private void comboBoxMapMode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((DynamicMap.eMapModes)comboBoxMapMode.SelectedItem == DynamicMap.eMapModes.Static)
            {
                comboBoxDynamicMode.Enabled = false;
                comboBoxMapProvider.Enabled = false;
                comboBoxMapCS.Enabled = true;
            }
            else
            {
                comboBoxDynamicMode.Enabled = true;
                comboBoxMapProvider.Enabled = true;
                comboBoxMapCS.SelectedItem = Conversion.eCoordinateSystem.EPSG3857;
                comboBoxMapCS.Enabled = false;
            }
        }
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.Windows.Forms.Label dichtheidLabel;
            System.Windows.Forms.Label dynamicViscosityLabel;
            System.Windows.Forms.Label qbaseLabel;
            System.Windows.Forms.Label qmaxLabel;
            System.Windows.Forms.Label tmaxLabel;
            System.Windows.Forms.Label tminLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanySettingsForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageDisplay = new System.Windows.Forms.TabPage();
            this.checkBoxReadOnlyCompressorClosedColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCompressorOpenColor = new System.Windows.Forms.CheckBox();
            this.compressorClosedClrPbx = new System.Windows.Forms.PictureBox();
            this.compressorOpenClrPbx = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxReadOnlyBackgroundColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyStationClosedColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyValveClosedColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyHeightNodeColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyStationOpenColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyProfileConsumerColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyValveOpenColor = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyConsumerColor = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxReadOnlyNodeLineSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyProfileConsumerLineSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyStationLineSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyValveLineSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyPipeLineSize = new System.Windows.Forms.CheckBox();
            this.label57 = new System.Windows.Forms.Label();
            this.pipeLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label56 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.nodeLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.profileConsumerLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.valveLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.stationLineSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxReadOnlyAlphaPercentage = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyNodeSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyHeightNodeSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyConsumerSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyProfileConsumerSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyValveSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyStationSize = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyFontSize = new System.Windows.Forms.CheckBox();
            this.label60 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.nodeSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label42 = new System.Windows.Forms.Label();
            this.InactiveAlphaUpDown = new System.Windows.Forms.NumericUpDown();
            this.heightNodeSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.profileConsumerSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.consumerSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.valveSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.fontUpDown = new System.Windows.Forms.NumericUpDown();
            this.stationSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label45 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.heightNodeClrPbx = new System.Windows.Forms.PictureBox();
            this.profileConsumerClrPbx = new System.Windows.Forms.PictureBox();
            this.consumerClrPbx = new System.Windows.Forms.PictureBox();
            this.stationClosedClrPbx = new System.Windows.Forms.PictureBox();
            this.valveClosedClrPbx = new System.Windows.Forms.PictureBox();
            this.valveOpenClrPbx = new System.Windows.Forms.PictureBox();
            this.stationOpenClrPbx = new System.Windows.Forms.PictureBox();
            this.pbxPipeLine = new System.Windows.Forms.PictureBox();
            this.label58 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.btnBackground = new System.Windows.Forms.Button();
            this.tabPageLabels = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyWorkplanID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyHeightNodeID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyProfileConsumerID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyConsumerID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyValveID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyStationID = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyPipeID = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.cbxPipeLabel = new System.Windows.Forms.CheckBox();
            this.tabPageUnits = new System.Windows.Forms.TabPage();
            this.checkBoxReadOnlyLengthUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDiameterUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlySpeedUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyFlowUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyPressureUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyTemperatureUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDecimals = new System.Windows.Forms.CheckBox();
            this.numericUpDownDecimals = new System.Windows.Forms.NumericUpDown();
            this.label39 = new System.Windows.Forms.Label();
            this.comboBoxTemperature = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.comboBoxPressure = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.comboBoxFlow = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.comboBoxSpeed = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.comboBoxDiameters = new System.Windows.Forms.ComboBox();
            this.label37 = new System.Windows.Forms.Label();
            this.comboBoxLength = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.tabPageFolders = new System.Windows.Forms.TabPage();
            this.readOnlyLocalMapDirCheckBox = new System.Windows.Forms.CheckBox();
            this.localMapDirButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.localMapDirField = new System.Windows.Forms.TextBox();
            this.checkBoxReadOnlyCompanySettingsDir = new System.Windows.Forms.CheckBox();
            this.btnCompanySettingsDir = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCompanySettingsDir = new System.Windows.Forms.TextBox();
            this.checkBoxReadOnlyManual = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyLogDir = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyMapDir = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyImportDir = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyLicense = new System.Windows.Forms.CheckBox();
            this.btnLicenseFile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLicenseFile = new System.Windows.Forms.TextBox();
            this.btnImportDir = new System.Windows.Forms.Button();
            this.label40 = new System.Windows.Forms.Label();
            this.btnMapDir = new System.Windows.Forms.Button();
            this.btnLogDir = new System.Windows.Forms.Button();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.btnManualDir = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.edtImportDir = new System.Windows.Forms.TextBox();
            this.edtMapDir = new System.Windows.Forms.TextBox();
            this.edtLogDir = new System.Windows.Forms.TextBox();
            this.edtManualDir = new System.Windows.Forms.TextBox();
            this.tabPageDefaultGas = new System.Windows.Forms.TabPage();
            this.checkBoxReadOnlyDefaultGasName = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDefaultGasDensity = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDefaultGasViscosity = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDefaultGasCompressibility = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDefaultGasPCond = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyDefaultGasTcond = new System.Windows.Forms.CheckBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.gasBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.dichtheidTextBox = new System.Windows.Forms.TextBox();
            this.kinematischeViscositeitTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPageDefaultProfile = new System.Windows.Forms.TabPage();
            this.checkBoxReadOnlySfmax = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlySfbase = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyTmin = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyTmax = new System.Windows.Forms.CheckBox();
            this.qbaseTextBox = new System.Windows.Forms.TextBox();
            this.defaultProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.qmaxTextBox = new System.Windows.Forms.TextBox();
            this.tmaxTextBox = new System.Windows.Forms.TextBox();
            this.tminTextBox = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.tabPageDefaultLanguage = new System.Windows.Forms.TabPage();
            this.checkBoxReadOnlyLanguage = new System.Windows.Forms.CheckBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.tabPageCalculation = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxReadOnlyCalcRegulators = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcStationLimited = new System.Windows.Forms.CheckBox();
            this.limitedCheckBox = new System.Windows.Forms.CheckBox();
            this.capacityOptionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.regulatorsCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxReadOnlyCalcMaxProfileDistance = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcReferenceAltitude = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcMultipleGrids = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcPassOnConsumption = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcOutsideTemperature = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcGasTemperature = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcAccuracy = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcUseAltitudes = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcUseProjected = new System.Windows.Forms.CheckBox();
            this.checkBoxReadOnlyCalcConnectionTolerance = new System.Windows.Forms.CheckBox();
            this.referentieHoogteLabel = new System.Windows.Forms.Label();
            this.profileMaxDistanceLabel = new System.Windows.Forms.Label();
            this.profileMaxDistanceTextBox = new System.Windows.Forms.TextBox();
            this.referentieHoogteTextBox = new System.Windows.Forms.TextBox();
            this.toleranceLabel = new System.Windows.Forms.Label();
            this.toleranceTextBox = new System.Windows.Forms.TextBox();
            this.heightCheckBox = new System.Windows.Forms.CheckBox();
            this.doorgevenVerbruikCheckBox = new System.Windows.Forms.CheckBox();
            this.projectedCheckBox = new System.Windows.Forms.CheckBox();
            this.nauwkeurigheidTextBox = new System.Windows.Forms.TextBox();
            this.gasTemperatuurTextBox = new System.Windows.Forms.TextBox();
            this.temperatuurTextBox = new System.Windows.Forms.TextBox();
            this.nauwkeurigheidLabel = new System.Windows.Forms.Label();
            this.gasTemperatuurLabel = new System.Windows.Forms.Label();
            this.temperatuurLabel = new System.Windows.Forms.Label();
            this.cbAlleDeelnetten = new System.Windows.Forms.CheckBox();
            this.tabPageBackground = new System.Windows.Forms.TabPage();
            this.comboBoxMapCS = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxReadOnlyMapProvider = new System.Windows.Forms.CheckBox();
            this.comboBoxMapProvider = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxReadOnlyDynamicMode = new System.Windows.Forms.CheckBox();
            this.comboBoxDynamicMode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxReadOnlyMapMode = new System.Windows.Forms.CheckBox();
            this.comboBoxMapMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            nameLabel = new System.Windows.Forms.Label();
            dichtheidLabel = new System.Windows.Forms.Label();
            dynamicViscosityLabel = new System.Windows.Forms.Label();
            qbaseLabel = new System.Windows.Forms.Label();
            qmaxLabel = new System.Windows.Forms.Label();
            tmaxLabel = new System.Windows.Forms.Label();
            tminLabel = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compressorClosedClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorOpenClrPbx)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pipeLineSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeLineSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerLineSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveLineSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationLineSizeUpDown)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InactiveAlphaUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consumerSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consumerClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationClosedClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveClosedClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveOpenClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationOpenClrPbx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPipeLine)).BeginInit();
            this.tabPageLabels.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).BeginInit();
            this.tabPageFolders.SuspendLayout();
            this.tabPageDefaultGas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).BeginInit();
            this.tabPageDefaultProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultProfileBindingSource)).BeginInit();
            this.tabPageDefaultLanguage.SuspendLayout();
            this.tabPageCalculation.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabPageBackground.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // dichtheidLabel
            // 
            resources.ApplyResources(dichtheidLabel, "dichtheidLabel");
            dichtheidLabel.Name = "dichtheidLabel";
            // 
            // dynamicViscosityLabel
            // 
            resources.ApplyResources(dynamicViscosityLabel, "dynamicViscosityLabel");
            dynamicViscosityLabel.Name = "dynamicViscosityLabel";
            // 
            // qbaseLabel
            // 
            resources.ApplyResources(qbaseLabel, "qbaseLabel");
            qbaseLabel.Name = "qbaseLabel";
            // 
            // qmaxLabel
            // 
            resources.ApplyResources(qmaxLabel, "qmaxLabel");
            qmaxLabel.Name = "qmaxLabel";
            // 
            // tmaxLabel
            // 
            resources.ApplyResources(tmaxLabel, "tmaxLabel");
            tmaxLabel.Name = "tmaxLabel";
            // 
            // tminLabel
            // 
            resources.ApplyResources(tminLabel, "tminLabel");
            tminLabel.Name = "tminLabel";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageDisplay);
            this.tabControl1.Controls.Add(this.tabPageLabels);
            this.tabControl1.Controls.Add(this.tabPageUnits);
            this.tabControl1.Controls.Add(this.tabPageFolders);
            this.tabControl1.Controls.Add(this.tabPageDefaultGas);
            this.tabControl1.Controls.Add(this.tabPageDefaultProfile);
            this.tabControl1.Controls.Add(this.tabPageDefaultLanguage);
            this.tabControl1.Controls.Add(this.tabPageCalculation);
            this.tabControl1.Controls.Add(this.tabPageBackground);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyCompressorClosedColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyCompressorOpenColor);
            this.tabPageDisplay.Controls.Add(this.compressorClosedClrPbx);
            this.tabPageDisplay.Controls.Add(this.compressorOpenClrPbx);
            this.tabPageDisplay.Controls.Add(this.label8);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyBackgroundColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyStationClosedColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyValveClosedColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyHeightNodeColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyStationOpenColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyProfileConsumerColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyValveOpenColor);
            this.tabPageDisplay.Controls.Add(this.checkBoxReadOnlyConsumerColor);
            this.tabPageDisplay.Controls.Add(this.groupBox4);
            this.tabPageDisplay.Controls.Add(this.groupBox3);
            this.tabPageDisplay.Controls.Add(this.pictureBox6);
            this.tabPageDisplay.Controls.Add(this.heightNodeClrPbx);
            this.tabPageDisplay.Controls.Add(this.profileConsumerClrPbx);
            this.tabPageDisplay.Controls.Add(this.consumerClrPbx);
            this.tabPageDisplay.Controls.Add(this.stationClosedClrPbx);
            this.tabPageDisplay.Controls.Add(this.valveClosedClrPbx);
            this.tabPageDisplay.Controls.Add(this.valveOpenClrPbx);
            this.tabPageDisplay.Controls.Add(this.stationOpenClrPbx);
            this.tabPageDisplay.Controls.Add(this.pbxPipeLine);
            this.tabPageDisplay.Controls.Add(this.label58);
            this.tabPageDisplay.Controls.Add(this.label43);
            this.tabPageDisplay.Controls.Add(this.label41);
            this.tabPageDisplay.Controls.Add(this.label27);
            this.tabPageDisplay.Controls.Add(this.label25);
            this.tabPageDisplay.Controls.Add(this.label24);
            this.tabPageDisplay.Controls.Add(this.label23);
            this.tabPageDisplay.Controls.Add(this.label20);
            this.tabPageDisplay.Controls.Add(this.label22);
            this.tabPageDisplay.Controls.Add(this.label21);
            this.tabPageDisplay.Controls.Add(this.btnBackground);
            resources.ApplyResources(this.tabPageDisplay, "tabPageDisplay");
            this.tabPageDisplay.Name = "tabPageDisplay";
            this.tabPageDisplay.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCompressorClosedColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCompressorClosedColor, "checkBoxReadOnlyCompressorClosedColor");
            this.checkBoxReadOnlyCompressorClosedColor.Name = "checkBoxReadOnlyCompressorClosedColor";
            this.checkBoxReadOnlyCompressorClosedColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCompressorOpenColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCompressorOpenColor, "checkBoxReadOnlyCompressorOpenColor");
            this.checkBoxReadOnlyCompressorOpenColor.Name = "checkBoxReadOnlyCompressorOpenColor";
            this.checkBoxReadOnlyCompressorOpenColor.UseVisualStyleBackColor = true;
            // 
            // compressorClosedClrPbx
            // 
            resources.ApplyResources(this.compressorClosedClrPbx, "compressorClosedClrPbx");
            this.compressorClosedClrPbx.Name = "compressorClosedClrPbx";
            this.compressorClosedClrPbx.TabStop = false;
            this.compressorClosedClrPbx.Tag = "compressorclosed";
            this.compressorClosedClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.compressorClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // compressorOpenClrPbx
            // 
            resources.ApplyResources(this.compressorOpenClrPbx, "compressorOpenClrPbx");
            this.compressorOpenClrPbx.Name = "compressorOpenClrPbx";
            this.compressorOpenClrPbx.TabStop = false;
            this.compressorOpenClrPbx.Tag = "compressoropen";
            this.compressorOpenClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.compressorOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // checkBoxReadOnlyBackgroundColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyBackgroundColor, "checkBoxReadOnlyBackgroundColor");
            this.checkBoxReadOnlyBackgroundColor.Name = "checkBoxReadOnlyBackgroundColor";
            this.checkBoxReadOnlyBackgroundColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyStationClosedColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyStationClosedColor, "checkBoxReadOnlyStationClosedColor");
            this.checkBoxReadOnlyStationClosedColor.Name = "checkBoxReadOnlyStationClosedColor";
            this.checkBoxReadOnlyStationClosedColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyValveClosedColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyValveClosedColor, "checkBoxReadOnlyValveClosedColor");
            this.checkBoxReadOnlyValveClosedColor.Name = "checkBoxReadOnlyValveClosedColor";
            this.checkBoxReadOnlyValveClosedColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyHeightNodeColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyHeightNodeColor, "checkBoxReadOnlyHeightNodeColor");
            this.checkBoxReadOnlyHeightNodeColor.Name = "checkBoxReadOnlyHeightNodeColor";
            this.checkBoxReadOnlyHeightNodeColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyStationOpenColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyStationOpenColor, "checkBoxReadOnlyStationOpenColor");
            this.checkBoxReadOnlyStationOpenColor.Name = "checkBoxReadOnlyStationOpenColor";
            this.checkBoxReadOnlyStationOpenColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyProfileConsumerColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyProfileConsumerColor, "checkBoxReadOnlyProfileConsumerColor");
            this.checkBoxReadOnlyProfileConsumerColor.Name = "checkBoxReadOnlyProfileConsumerColor";
            this.checkBoxReadOnlyProfileConsumerColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyValveOpenColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyValveOpenColor, "checkBoxReadOnlyValveOpenColor");
            this.checkBoxReadOnlyValveOpenColor.Name = "checkBoxReadOnlyValveOpenColor";
            this.checkBoxReadOnlyValveOpenColor.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyConsumerColor
            // 
            resources.ApplyResources(this.checkBoxReadOnlyConsumerColor, "checkBoxReadOnlyConsumerColor");
            this.checkBoxReadOnlyConsumerColor.Name = "checkBoxReadOnlyConsumerColor";
            this.checkBoxReadOnlyConsumerColor.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxReadOnlyNodeLineSize);
            this.groupBox4.Controls.Add(this.checkBoxReadOnlyProfileConsumerLineSize);
            this.groupBox4.Controls.Add(this.checkBoxReadOnlyStationLineSize);
            this.groupBox4.Controls.Add(this.checkBoxReadOnlyValveLineSize);
            this.groupBox4.Controls.Add(this.checkBoxReadOnlyPipeLineSize);
            this.groupBox4.Controls.Add(this.label57);
            this.groupBox4.Controls.Add(this.pipeLineSizeUpDown);
            this.groupBox4.Controls.Add(this.label56);
            this.groupBox4.Controls.Add(this.label54);
            this.groupBox4.Controls.Add(this.label52);
            this.groupBox4.Controls.Add(this.label51);
            this.groupBox4.Controls.Add(this.nodeLineSizeUpDown);
            this.groupBox4.Controls.Add(this.profileConsumerLineSizeUpDown);
            this.groupBox4.Controls.Add(this.valveLineSizeUpDown);
            this.groupBox4.Controls.Add(this.stationLineSizeUpDown);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // checkBoxReadOnlyNodeLineSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyNodeLineSize, "checkBoxReadOnlyNodeLineSize");
            this.checkBoxReadOnlyNodeLineSize.Name = "checkBoxReadOnlyNodeLineSize";
            this.checkBoxReadOnlyNodeLineSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyProfileConsumerLineSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyProfileConsumerLineSize, "checkBoxReadOnlyProfileConsumerLineSize");
            this.checkBoxReadOnlyProfileConsumerLineSize.Name = "checkBoxReadOnlyProfileConsumerLineSize";
            this.checkBoxReadOnlyProfileConsumerLineSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyStationLineSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyStationLineSize, "checkBoxReadOnlyStationLineSize");
            this.checkBoxReadOnlyStationLineSize.Name = "checkBoxReadOnlyStationLineSize";
            this.checkBoxReadOnlyStationLineSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyValveLineSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyValveLineSize, "checkBoxReadOnlyValveLineSize");
            this.checkBoxReadOnlyValveLineSize.Name = "checkBoxReadOnlyValveLineSize";
            this.checkBoxReadOnlyValveLineSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyPipeLineSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyPipeLineSize, "checkBoxReadOnlyPipeLineSize");
            this.checkBoxReadOnlyPipeLineSize.Name = "checkBoxReadOnlyPipeLineSize";
            this.checkBoxReadOnlyPipeLineSize.UseVisualStyleBackColor = true;
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // 
            // pipeLineSizeUpDown
            // 
            this.pipeLineSizeUpDown.DecimalPlaces = 1;
            this.pipeLineSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.pipeLineSizeUpDown, "pipeLineSizeUpDown");
            this.pipeLineSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.pipeLineSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.pipeLineSizeUpDown.Name = "pipeLineSizeUpDown";
            this.pipeLineSizeUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // nodeLineSizeUpDown
            // 
            this.nodeLineSizeUpDown.DecimalPlaces = 1;
            this.nodeLineSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.nodeLineSizeUpDown, "nodeLineSizeUpDown");
            this.nodeLineSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nodeLineSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nodeLineSizeUpDown.Name = "nodeLineSizeUpDown";
            this.nodeLineSizeUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // profileConsumerLineSizeUpDown
            // 
            this.profileConsumerLineSizeUpDown.DecimalPlaces = 1;
            this.profileConsumerLineSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.profileConsumerLineSizeUpDown, "profileConsumerLineSizeUpDown");
            this.profileConsumerLineSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.profileConsumerLineSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.profileConsumerLineSizeUpDown.Name = "profileConsumerLineSizeUpDown";
            this.profileConsumerLineSizeUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // valveLineSizeUpDown
            // 
            this.valveLineSizeUpDown.DecimalPlaces = 1;
            this.valveLineSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.valveLineSizeUpDown, "valveLineSizeUpDown");
            this.valveLineSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.valveLineSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.valveLineSizeUpDown.Name = "valveLineSizeUpDown";
            this.valveLineSizeUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // stationLineSizeUpDown
            // 
            this.stationLineSizeUpDown.DecimalPlaces = 1;
            this.stationLineSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.stationLineSizeUpDown, "stationLineSizeUpDown");
            this.stationLineSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.stationLineSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stationLineSizeUpDown.Name = "stationLineSizeUpDown";
            this.stationLineSizeUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyAlphaPercentage);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyNodeSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyHeightNodeSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyConsumerSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyProfileConsumerSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyValveSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyStationSize);
            this.groupBox3.Controls.Add(this.checkBoxReadOnlyFontSize);
            this.groupBox3.Controls.Add(this.label60);
            this.groupBox3.Controls.Add(this.label59);
            this.groupBox3.Controls.Add(this.label49);
            this.groupBox3.Controls.Add(this.label48);
            this.groupBox3.Controls.Add(this.label47);
            this.groupBox3.Controls.Add(this.label46);
            this.groupBox3.Controls.Add(this.nodeSizeUpDown);
            this.groupBox3.Controls.Add(this.label42);
            this.groupBox3.Controls.Add(this.InactiveAlphaUpDown);
            this.groupBox3.Controls.Add(this.heightNodeSizeUpDown);
            this.groupBox3.Controls.Add(this.profileConsumerSizeUpDown);
            this.groupBox3.Controls.Add(this.consumerSizeUpDown);
            this.groupBox3.Controls.Add(this.valveSizeUpDown);
            this.groupBox3.Controls.Add(this.fontUpDown);
            this.groupBox3.Controls.Add(this.stationSizeUpDown);
            this.groupBox3.Controls.Add(this.label45);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // checkBoxReadOnlyAlphaPercentage
            // 
            resources.ApplyResources(this.checkBoxReadOnlyAlphaPercentage, "checkBoxReadOnlyAlphaPercentage");
            this.checkBoxReadOnlyAlphaPercentage.Name = "checkBoxReadOnlyAlphaPercentage";
            this.checkBoxReadOnlyAlphaPercentage.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyNodeSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyNodeSize, "checkBoxReadOnlyNodeSize");
            this.checkBoxReadOnlyNodeSize.Name = "checkBoxReadOnlyNodeSize";
            this.checkBoxReadOnlyNodeSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyHeightNodeSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyHeightNodeSize, "checkBoxReadOnlyHeightNodeSize");
            this.checkBoxReadOnlyHeightNodeSize.Name = "checkBoxReadOnlyHeightNodeSize";
            this.checkBoxReadOnlyHeightNodeSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyConsumerSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyConsumerSize, "checkBoxReadOnlyConsumerSize");
            this.checkBoxReadOnlyConsumerSize.Name = "checkBoxReadOnlyConsumerSize";
            this.checkBoxReadOnlyConsumerSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyProfileConsumerSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyProfileConsumerSize, "checkBoxReadOnlyProfileConsumerSize");
            this.checkBoxReadOnlyProfileConsumerSize.Name = "checkBoxReadOnlyProfileConsumerSize";
            this.checkBoxReadOnlyProfileConsumerSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyValveSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyValveSize, "checkBoxReadOnlyValveSize");
            this.checkBoxReadOnlyValveSize.Name = "checkBoxReadOnlyValveSize";
            this.checkBoxReadOnlyValveSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyStationSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyStationSize, "checkBoxReadOnlyStationSize");
            this.checkBoxReadOnlyStationSize.Name = "checkBoxReadOnlyStationSize";
            this.checkBoxReadOnlyStationSize.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyFontSize
            // 
            resources.ApplyResources(this.checkBoxReadOnlyFontSize, "checkBoxReadOnlyFontSize");
            this.checkBoxReadOnlyFontSize.Name = "checkBoxReadOnlyFontSize";
            this.checkBoxReadOnlyFontSize.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.Name = "label60";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.Name = "label49";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // nodeSizeUpDown
            // 
            resources.ApplyResources(this.nodeSizeUpDown, "nodeSizeUpDown");
            this.nodeSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nodeSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nodeSizeUpDown.Name = "nodeSizeUpDown";
            this.nodeSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // InactiveAlphaUpDown
            // 
            this.InactiveAlphaUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.InactiveAlphaUpDown, "InactiveAlphaUpDown");
            this.InactiveAlphaUpDown.Name = "InactiveAlphaUpDown";
            // 
            // heightNodeSizeUpDown
            // 
            this.heightNodeSizeUpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.heightNodeSizeUpDown, "heightNodeSizeUpDown");
            this.heightNodeSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.heightNodeSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.heightNodeSizeUpDown.Name = "heightNodeSizeUpDown";
            this.heightNodeSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // profileConsumerSizeUpDown
            // 
            this.profileConsumerSizeUpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.profileConsumerSizeUpDown, "profileConsumerSizeUpDown");
            this.profileConsumerSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.profileConsumerSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.profileConsumerSizeUpDown.Name = "profileConsumerSizeUpDown";
            this.profileConsumerSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // consumerSizeUpDown
            // 
            this.consumerSizeUpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.consumerSizeUpDown, "consumerSizeUpDown");
            this.consumerSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.consumerSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.consumerSizeUpDown.Name = "consumerSizeUpDown";
            this.consumerSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // valveSizeUpDown
            // 
            this.valveSizeUpDown.DecimalPlaces = 1;
            resources.ApplyResources(this.valveSizeUpDown, "valveSizeUpDown");
            this.valveSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.valveSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.valveSizeUpDown.Name = "valveSizeUpDown";
            this.valveSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // fontUpDown
            // 
            this.fontUpDown.DecimalPlaces = 1;
            this.fontUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.fontUpDown, "fontUpDown");
            this.fontUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.fontUpDown.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.fontUpDown.Name = "fontUpDown";
            this.fontUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // stationSizeUpDown
            // 
            resources.ApplyResources(this.stationSizeUpDown, "stationSizeUpDown");
            this.stationSizeUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.stationSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stationSizeUpDown.Name = "stationSizeUpDown";
            this.stationSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // pictureBox6
            // 
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Tag = "node";
            this.pictureBox6.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // heightNodeClrPbx
            // 
            resources.ApplyResources(this.heightNodeClrPbx, "heightNodeClrPbx");
            this.heightNodeClrPbx.Name = "heightNodeClrPbx";
            this.heightNodeClrPbx.TabStop = false;
            this.heightNodeClrPbx.Tag = "heightnode";
            this.heightNodeClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.heightNodeClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // profileConsumerClrPbx
            // 
            resources.ApplyResources(this.profileConsumerClrPbx, "profileConsumerClrPbx");
            this.profileConsumerClrPbx.Name = "profileConsumerClrPbx";
            this.profileConsumerClrPbx.TabStop = false;
            this.profileConsumerClrPbx.Tag = "profileconsumer";
            this.profileConsumerClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.profileConsumerClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // consumerClrPbx
            // 
            resources.ApplyResources(this.consumerClrPbx, "consumerClrPbx");
            this.consumerClrPbx.Name = "consumerClrPbx";
            this.consumerClrPbx.TabStop = false;
            this.consumerClrPbx.Tag = "consumer";
            this.consumerClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.consumerClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // stationClosedClrPbx
            // 
            resources.ApplyResources(this.stationClosedClrPbx, "stationClosedClrPbx");
            this.stationClosedClrPbx.Name = "stationClosedClrPbx";
            this.stationClosedClrPbx.TabStop = false;
            this.stationClosedClrPbx.Tag = "stationclosed";
            this.stationClosedClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.stationClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // valveClosedClrPbx
            // 
            resources.ApplyResources(this.valveClosedClrPbx, "valveClosedClrPbx");
            this.valveClosedClrPbx.Name = "valveClosedClrPbx";
            this.valveClosedClrPbx.TabStop = false;
            this.valveClosedClrPbx.Tag = "valveclosed";
            this.valveClosedClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.valveClosedClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // valveOpenClrPbx
            // 
            resources.ApplyResources(this.valveOpenClrPbx, "valveOpenClrPbx");
            this.valveOpenClrPbx.Name = "valveOpenClrPbx";
            this.valveOpenClrPbx.TabStop = false;
            this.valveOpenClrPbx.Tag = "valveopen";
            this.valveOpenClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.valveOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // stationOpenClrPbx
            // 
            resources.ApplyResources(this.stationOpenClrPbx, "stationOpenClrPbx");
            this.stationOpenClrPbx.Name = "stationOpenClrPbx";
            this.stationOpenClrPbx.TabStop = false;
            this.stationOpenClrPbx.Tag = "stationopen";
            this.stationOpenClrPbx.Click += new System.EventHandler(this.OpenColorDialog);
            this.stationOpenClrPbx.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintIreneObject);
            // 
            // pbxPipeLine
            // 
            resources.ApplyResources(this.pbxPipeLine, "pbxPipeLine");
            this.pbxPipeLine.Name = "pbxPipeLine";
            this.pbxPipeLine.TabStop = false;
            this.pbxPipeLine.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPipeLine);
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // btnBackground
            // 
            resources.ApplyResources(this.btnBackground, "btnBackground");
            this.btnBackground.Name = "btnBackground";
            this.btnBackground.Tag = "background";
            this.btnBackground.UseVisualStyleBackColor = false;
            this.btnBackground.Click += new System.EventHandler(this.OpenColorDialog);
            // 
            // tabPageLabels
            // 
            this.tabPageLabels.Controls.Add(this.groupBox5);
            resources.ApplyResources(this.tabPageLabels, "tabPageLabels");
            this.tabPageLabels.Name = "tabPageLabels";
            this.tabPageLabels.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBox7);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyWorkplanID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyHeightNodeID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyProfileConsumerID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyConsumerID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyValveID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyStationID);
            this.groupBox5.Controls.Add(this.checkBoxReadOnlyPipeID);
            this.groupBox5.Controls.Add(this.checkBox5);
            this.groupBox5.Controls.Add(this.checkBox4);
            this.groupBox5.Controls.Add(this.checkBox3);
            this.groupBox5.Controls.Add(this.checkBox2);
            this.groupBox5.Controls.Add(this.checkBox1);
            this.groupBox5.Controls.Add(this.cbxPipeLabel);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // checkBox7
            // 
            resources.ApplyResources(this.checkBox7, "checkBox7");
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyWorkplanID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyWorkplanID, "checkBoxReadOnlyWorkplanID");
            this.checkBoxReadOnlyWorkplanID.Name = "checkBoxReadOnlyWorkplanID";
            this.checkBoxReadOnlyWorkplanID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyHeightNodeID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyHeightNodeID, "checkBoxReadOnlyHeightNodeID");
            this.checkBoxReadOnlyHeightNodeID.Name = "checkBoxReadOnlyHeightNodeID";
            this.checkBoxReadOnlyHeightNodeID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyProfileConsumerID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyProfileConsumerID, "checkBoxReadOnlyProfileConsumerID");
            this.checkBoxReadOnlyProfileConsumerID.Name = "checkBoxReadOnlyProfileConsumerID";
            this.checkBoxReadOnlyProfileConsumerID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyConsumerID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyConsumerID, "checkBoxReadOnlyConsumerID");
            this.checkBoxReadOnlyConsumerID.Name = "checkBoxReadOnlyConsumerID";
            this.checkBoxReadOnlyConsumerID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyValveID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyValveID, "checkBoxReadOnlyValveID");
            this.checkBoxReadOnlyValveID.Name = "checkBoxReadOnlyValveID";
            this.checkBoxReadOnlyValveID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyStationID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyStationID, "checkBoxReadOnlyStationID");
            this.checkBoxReadOnlyStationID.Name = "checkBoxReadOnlyStationID";
            this.checkBoxReadOnlyStationID.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyPipeID
            // 
            resources.ApplyResources(this.checkBoxReadOnlyPipeID, "checkBoxReadOnlyPipeID");
            this.checkBoxReadOnlyPipeID.Name = "checkBoxReadOnlyPipeID";
            this.checkBoxReadOnlyPipeID.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // cbxPipeLabel
            // 
            resources.ApplyResources(this.cbxPipeLabel, "cbxPipeLabel");
            this.cbxPipeLabel.Name = "cbxPipeLabel";
            this.cbxPipeLabel.UseVisualStyleBackColor = true;
            // 
            // tabPageUnits
            // 
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyLengthUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyDiameterUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlySpeedUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyFlowUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyPressureUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyTemperatureUnit);
            this.tabPageUnits.Controls.Add(this.checkBoxReadOnlyDecimals);
            this.tabPageUnits.Controls.Add(this.numericUpDownDecimals);
            this.tabPageUnits.Controls.Add(this.label39);
            this.tabPageUnits.Controls.Add(this.comboBoxTemperature);
            this.tabPageUnits.Controls.Add(this.label33);
            this.tabPageUnits.Controls.Add(this.comboBoxPressure);
            this.tabPageUnits.Controls.Add(this.label34);
            this.tabPageUnits.Controls.Add(this.comboBoxFlow);
            this.tabPageUnits.Controls.Add(this.label35);
            this.tabPageUnits.Controls.Add(this.comboBoxSpeed);
            this.tabPageUnits.Controls.Add(this.label36);
            this.tabPageUnits.Controls.Add(this.comboBoxDiameters);
            this.tabPageUnits.Controls.Add(this.label37);
            this.tabPageUnits.Controls.Add(this.comboBoxLength);
            this.tabPageUnits.Controls.Add(this.label38);
            resources.ApplyResources(this.tabPageUnits, "tabPageUnits");
            this.tabPageUnits.Name = "tabPageUnits";
            this.tabPageUnits.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyLengthUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlyLengthUnit, "checkBoxReadOnlyLengthUnit");
            this.checkBoxReadOnlyLengthUnit.Name = "checkBoxReadOnlyLengthUnit";
            this.checkBoxReadOnlyLengthUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDiameterUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDiameterUnit, "checkBoxReadOnlyDiameterUnit");
            this.checkBoxReadOnlyDiameterUnit.Name = "checkBoxReadOnlyDiameterUnit";
            this.checkBoxReadOnlyDiameterUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlySpeedUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlySpeedUnit, "checkBoxReadOnlySpeedUnit");
            this.checkBoxReadOnlySpeedUnit.Name = "checkBoxReadOnlySpeedUnit";
            this.checkBoxReadOnlySpeedUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyFlowUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlyFlowUnit, "checkBoxReadOnlyFlowUnit");
            this.checkBoxReadOnlyFlowUnit.Name = "checkBoxReadOnlyFlowUnit";
            this.checkBoxReadOnlyFlowUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyPressureUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlyPressureUnit, "checkBoxReadOnlyPressureUnit");
            this.checkBoxReadOnlyPressureUnit.Name = "checkBoxReadOnlyPressureUnit";
            this.checkBoxReadOnlyPressureUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyTemperatureUnit
            // 
            resources.ApplyResources(this.checkBoxReadOnlyTemperatureUnit, "checkBoxReadOnlyTemperatureUnit");
            this.checkBoxReadOnlyTemperatureUnit.Name = "checkBoxReadOnlyTemperatureUnit";
            this.checkBoxReadOnlyTemperatureUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDecimals
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDecimals, "checkBoxReadOnlyDecimals");
            this.checkBoxReadOnlyDecimals.Name = "checkBoxReadOnlyDecimals";
            this.checkBoxReadOnlyDecimals.UseVisualStyleBackColor = true;
            // 
            // numericUpDownDecimals
            // 
            resources.ApplyResources(this.numericUpDownDecimals, "numericUpDownDecimals");
            this.numericUpDownDecimals.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownDecimals.Name = "numericUpDownDecimals";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // comboBoxTemperature
            // 
            this.comboBoxTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemperature.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTemperature, "comboBoxTemperature");
            this.comboBoxTemperature.Name = "comboBoxTemperature";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // comboBoxPressure
            // 
            this.comboBoxPressure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPressure.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPressure, "comboBoxPressure");
            this.comboBoxPressure.Name = "comboBoxPressure";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // comboBoxFlow
            // 
            this.comboBoxFlow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFlow.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFlow, "comboBoxFlow");
            this.comboBoxFlow.Name = "comboBoxFlow";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // comboBoxSpeed
            // 
            this.comboBoxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeed.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSpeed, "comboBoxSpeed");
            this.comboBoxSpeed.Name = "comboBoxSpeed";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // comboBoxDiameters
            // 
            this.comboBoxDiameters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDiameters.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDiameters, "comboBoxDiameters");
            this.comboBoxDiameters.Name = "comboBoxDiameters";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // comboBoxLength
            // 
            this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLength.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLength, "comboBoxLength");
            this.comboBoxLength.Name = "comboBoxLength";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // tabPageFolders
            // 
            this.tabPageFolders.Controls.Add(this.readOnlyLocalMapDirCheckBox);
            this.tabPageFolders.Controls.Add(this.localMapDirButton);
            this.tabPageFolders.Controls.Add(this.label7);
            this.tabPageFolders.Controls.Add(this.localMapDirField);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyCompanySettingsDir);
            this.tabPageFolders.Controls.Add(this.btnCompanySettingsDir);
            this.tabPageFolders.Controls.Add(this.label2);
            this.tabPageFolders.Controls.Add(this.txtCompanySettingsDir);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyManual);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyLogDir);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyMapDir);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyImportDir);
            this.tabPageFolders.Controls.Add(this.checkBoxReadOnlyLicense);
            this.tabPageFolders.Controls.Add(this.btnLicenseFile);
            this.tabPageFolders.Controls.Add(this.label1);
            this.tabPageFolders.Controls.Add(this.txtLicenseFile);
            this.tabPageFolders.Controls.Add(this.btnImportDir);
            this.tabPageFolders.Controls.Add(this.label40);
            this.tabPageFolders.Controls.Add(this.btnMapDir);
            this.tabPageFolders.Controls.Add(this.btnLogDir);
            this.tabPageFolders.Controls.Add(this.label32);
            this.tabPageFolders.Controls.Add(this.label31);
            this.tabPageFolders.Controls.Add(this.btnManualDir);
            this.tabPageFolders.Controls.Add(this.label30);
            this.tabPageFolders.Controls.Add(this.edtImportDir);
            this.tabPageFolders.Controls.Add(this.edtMapDir);
            this.tabPageFolders.Controls.Add(this.edtLogDir);
            this.tabPageFolders.Controls.Add(this.edtManualDir);
            resources.ApplyResources(this.tabPageFolders, "tabPageFolders");
            this.tabPageFolders.Name = "tabPageFolders";
            this.tabPageFolders.UseVisualStyleBackColor = true;
            // 
            // readOnlyLocalMapDirCheckBox
            // 
            resources.ApplyResources(this.readOnlyLocalMapDirCheckBox, "readOnlyLocalMapDirCheckBox");
            this.readOnlyLocalMapDirCheckBox.Name = "readOnlyLocalMapDirCheckBox";
            this.readOnlyLocalMapDirCheckBox.UseVisualStyleBackColor = true;
            // 
            // localMapDirButton
            // 
            resources.ApplyResources(this.localMapDirButton, "localMapDirButton");
            this.localMapDirButton.Name = "localMapDirButton";
            this.localMapDirButton.UseVisualStyleBackColor = true;
            this.localMapDirButton.Click += new System.EventHandler(this.localMapDirButton_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // localMapDirField
            // 
            resources.ApplyResources(this.localMapDirField, "localMapDirField");
            this.localMapDirField.Name = "localMapDirField";
            this.localMapDirField.ReadOnly = true;
            // 
            // checkBoxReadOnlyCompanySettingsDir
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCompanySettingsDir, "checkBoxReadOnlyCompanySettingsDir");
            this.checkBoxReadOnlyCompanySettingsDir.Name = "checkBoxReadOnlyCompanySettingsDir";
            this.checkBoxReadOnlyCompanySettingsDir.UseVisualStyleBackColor = true;
            // 
            // btnCompanySettingsDir
            // 
            resources.ApplyResources(this.btnCompanySettingsDir, "btnCompanySettingsDir");
            this.btnCompanySettingsDir.Name = "btnCompanySettingsDir";
            this.btnCompanySettingsDir.UseVisualStyleBackColor = true;
            this.btnCompanySettingsDir.Click += new System.EventHandler(this.btnCompanySettingsDir_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtCompanySettingsDir
            // 
            resources.ApplyResources(this.txtCompanySettingsDir, "txtCompanySettingsDir");
            this.txtCompanySettingsDir.Name = "txtCompanySettingsDir";
            this.txtCompanySettingsDir.ReadOnly = true;
            // 
            // checkBoxReadOnlyManual
            // 
            resources.ApplyResources(this.checkBoxReadOnlyManual, "checkBoxReadOnlyManual");
            this.checkBoxReadOnlyManual.Name = "checkBoxReadOnlyManual";
            this.checkBoxReadOnlyManual.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyLogDir
            // 
            resources.ApplyResources(this.checkBoxReadOnlyLogDir, "checkBoxReadOnlyLogDir");
            this.checkBoxReadOnlyLogDir.Name = "checkBoxReadOnlyLogDir";
            this.checkBoxReadOnlyLogDir.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyMapDir
            // 
            resources.ApplyResources(this.checkBoxReadOnlyMapDir, "checkBoxReadOnlyMapDir");
            this.checkBoxReadOnlyMapDir.Name = "checkBoxReadOnlyMapDir";
            this.checkBoxReadOnlyMapDir.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyImportDir
            // 
            resources.ApplyResources(this.checkBoxReadOnlyImportDir, "checkBoxReadOnlyImportDir");
            this.checkBoxReadOnlyImportDir.Name = "checkBoxReadOnlyImportDir";
            this.checkBoxReadOnlyImportDir.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyLicense
            // 
            resources.ApplyResources(this.checkBoxReadOnlyLicense, "checkBoxReadOnlyLicense");
            this.checkBoxReadOnlyLicense.Name = "checkBoxReadOnlyLicense";
            this.checkBoxReadOnlyLicense.UseVisualStyleBackColor = true;
            // 
            // btnLicenseFile
            // 
            resources.ApplyResources(this.btnLicenseFile, "btnLicenseFile");
            this.btnLicenseFile.Name = "btnLicenseFile";
            this.btnLicenseFile.UseVisualStyleBackColor = true;
            this.btnLicenseFile.Click += new System.EventHandler(this.btnLicenseFile_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtLicenseFile
            // 
            resources.ApplyResources(this.txtLicenseFile, "txtLicenseFile");
            this.txtLicenseFile.Name = "txtLicenseFile";
            this.txtLicenseFile.ReadOnly = true;
            // 
            // btnImportDir
            // 
            resources.ApplyResources(this.btnImportDir, "btnImportDir");
            this.btnImportDir.Name = "btnImportDir";
            this.btnImportDir.UseVisualStyleBackColor = true;
            this.btnImportDir.Click += new System.EventHandler(this.btnImportDir_Click);
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // btnMapDir
            // 
            resources.ApplyResources(this.btnMapDir, "btnMapDir");
            this.btnMapDir.Name = "btnMapDir";
            this.btnMapDir.UseVisualStyleBackColor = true;
            this.btnMapDir.Click += new System.EventHandler(this.btnMapDir_Click);
            // 
            // btnLogDir
            // 
            resources.ApplyResources(this.btnLogDir, "btnLogDir");
            this.btnLogDir.Name = "btnLogDir";
            this.btnLogDir.UseVisualStyleBackColor = true;
            this.btnLogDir.Click += new System.EventHandler(this.btnLogDir_Click);
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // btnManualDir
            // 
            resources.ApplyResources(this.btnManualDir, "btnManualDir");
            this.btnManualDir.Name = "btnManualDir";
            this.btnManualDir.UseVisualStyleBackColor = true;
            this.btnManualDir.Click += new System.EventHandler(this.btnManualDir_Click);
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // edtImportDir
            // 
            resources.ApplyResources(this.edtImportDir, "edtImportDir");
            this.edtImportDir.Name = "edtImportDir";
            this.edtImportDir.ReadOnly = true;
            // 
            // edtMapDir
            // 
            resources.ApplyResources(this.edtMapDir, "edtMapDir");
            this.edtMapDir.Name = "edtMapDir";
            this.edtMapDir.ReadOnly = true;
            // 
            // edtLogDir
            // 
            resources.ApplyResources(this.edtLogDir, "edtLogDir");
            this.edtLogDir.Name = "edtLogDir";
            this.edtLogDir.ReadOnly = true;
            // 
            // edtManualDir
            // 
            resources.ApplyResources(this.edtManualDir, "edtManualDir");
            this.edtManualDir.Name = "edtManualDir";
            this.edtManualDir.ReadOnly = true;
            // 
            // tabPageDefaultGas
            // 
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasName);
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasDensity);
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasViscosity);
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasCompressibility);
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasPCond);
            this.tabPageDefaultGas.Controls.Add(this.checkBoxReadOnlyDefaultGasTcond);
            this.tabPageDefaultGas.Controls.Add(this.textBox3);
            this.tabPageDefaultGas.Controls.Add(this.textBox4);
            this.tabPageDefaultGas.Controls.Add(this.textBox5);
            this.tabPageDefaultGas.Controls.Add(this.nameTextBox);
            this.tabPageDefaultGas.Controls.Add(this.dichtheidTextBox);
            this.tabPageDefaultGas.Controls.Add(this.kinematischeViscositeitTextBox);
            this.tabPageDefaultGas.Controls.Add(this.label11);
            this.tabPageDefaultGas.Controls.Add(this.label12);
            this.tabPageDefaultGas.Controls.Add(this.label13);
            this.tabPageDefaultGas.Controls.Add(this.label14);
            this.tabPageDefaultGas.Controls.Add(this.label15);
            this.tabPageDefaultGas.Controls.Add(this.label16);
            this.tabPageDefaultGas.Controls.Add(this.label17);
            this.tabPageDefaultGas.Controls.Add(this.label18);
            this.tabPageDefaultGas.Controls.Add(nameLabel);
            this.tabPageDefaultGas.Controls.Add(dichtheidLabel);
            this.tabPageDefaultGas.Controls.Add(dynamicViscosityLabel);
            resources.ApplyResources(this.tabPageDefaultGas, "tabPageDefaultGas");
            this.tabPageDefaultGas.Name = "tabPageDefaultGas";
            this.tabPageDefaultGas.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasName
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasName, "checkBoxReadOnlyDefaultGasName");
            this.checkBoxReadOnlyDefaultGasName.Name = "checkBoxReadOnlyDefaultGasName";
            this.checkBoxReadOnlyDefaultGasName.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasDensity
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasDensity, "checkBoxReadOnlyDefaultGasDensity");
            this.checkBoxReadOnlyDefaultGasDensity.Name = "checkBoxReadOnlyDefaultGasDensity";
            this.checkBoxReadOnlyDefaultGasDensity.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasViscosity
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasViscosity, "checkBoxReadOnlyDefaultGasViscosity");
            this.checkBoxReadOnlyDefaultGasViscosity.Name = "checkBoxReadOnlyDefaultGasViscosity";
            this.checkBoxReadOnlyDefaultGasViscosity.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasCompressibility
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasCompressibility, "checkBoxReadOnlyDefaultGasCompressibility");
            this.checkBoxReadOnlyDefaultGasCompressibility.Name = "checkBoxReadOnlyDefaultGasCompressibility";
            this.checkBoxReadOnlyDefaultGasCompressibility.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasPCond
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasPCond, "checkBoxReadOnlyDefaultGasPCond");
            this.checkBoxReadOnlyDefaultGasPCond.Name = "checkBoxReadOnlyDefaultGasPCond";
            this.checkBoxReadOnlyDefaultGasPCond.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyDefaultGasTcond
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDefaultGasTcond, "checkBoxReadOnlyDefaultGasTcond");
            this.checkBoxReadOnlyDefaultGasTcond.Name = "checkBoxReadOnlyDefaultGasTcond";
            this.checkBoxReadOnlyDefaultGasTcond.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            this.textBox3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "TRef.Kelvin", true));
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            // 
            // gasBindingSource
            // 
            this.gasBindingSource.DataSource = typeof(DalvaNex.Gas);
            // 
            // textBox4
            // 
            this.textBox4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "PRef.bara", true));
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            // 
            // textBox5
            // 
            this.textBox5.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "compressibility", true));
            resources.ApplyResources(this.textBox5, "textBox5");
            this.textBox5.Name = "textBox5";
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "Name", true));
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // dichtheidTextBox
            // 
            this.dichtheidTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "DichtheidNormaalCondities", true));
            resources.ApplyResources(this.dichtheidTextBox, "dichtheidTextBox");
            this.dichtheidTextBox.Name = "dichtheidTextBox";
            // 
            // kinematischeViscositeitTextBox
            // 
            this.kinematischeViscositeitTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.gasBindingSource, "DynamischeViscositeit", true));
            resources.ApplyResources(this.kinematischeViscositeitTextBox, "kinematischeViscositeitTextBox");
            this.kinematischeViscositeitTextBox.Name = "kinematischeViscositeitTextBox";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // tabPageDefaultProfile
            // 
            this.tabPageDefaultProfile.Controls.Add(this.checkBoxReadOnlySfmax);
            this.tabPageDefaultProfile.Controls.Add(this.checkBoxReadOnlySfbase);
            this.tabPageDefaultProfile.Controls.Add(this.checkBoxReadOnlyTmin);
            this.tabPageDefaultProfile.Controls.Add(this.checkBoxReadOnlyTmax);
            this.tabPageDefaultProfile.Controls.Add(this.qbaseTextBox);
            this.tabPageDefaultProfile.Controls.Add(this.qmaxTextBox);
            this.tabPageDefaultProfile.Controls.Add(this.tmaxTextBox);
            this.tabPageDefaultProfile.Controls.Add(this.tminTextBox);
            this.tabPageDefaultProfile.Controls.Add(this.label29);
            this.tabPageDefaultProfile.Controls.Add(this.label28);
            this.tabPageDefaultProfile.Controls.Add(qbaseLabel);
            this.tabPageDefaultProfile.Controls.Add(qmaxLabel);
            this.tabPageDefaultProfile.Controls.Add(tmaxLabel);
            this.tabPageDefaultProfile.Controls.Add(tminLabel);
            resources.ApplyResources(this.tabPageDefaultProfile, "tabPageDefaultProfile");
            this.tabPageDefaultProfile.Name = "tabPageDefaultProfile";
            this.tabPageDefaultProfile.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlySfmax
            // 
            resources.ApplyResources(this.checkBoxReadOnlySfmax, "checkBoxReadOnlySfmax");
            this.checkBoxReadOnlySfmax.Name = "checkBoxReadOnlySfmax";
            this.checkBoxReadOnlySfmax.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlySfbase
            // 
            resources.ApplyResources(this.checkBoxReadOnlySfbase, "checkBoxReadOnlySfbase");
            this.checkBoxReadOnlySfbase.Name = "checkBoxReadOnlySfbase";
            this.checkBoxReadOnlySfbase.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyTmin
            // 
            resources.ApplyResources(this.checkBoxReadOnlyTmin, "checkBoxReadOnlyTmin");
            this.checkBoxReadOnlyTmin.Name = "checkBoxReadOnlyTmin";
            this.checkBoxReadOnlyTmin.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyTmax
            // 
            resources.ApplyResources(this.checkBoxReadOnlyTmax, "checkBoxReadOnlyTmax");
            this.checkBoxReadOnlyTmax.Name = "checkBoxReadOnlyTmax";
            this.checkBoxReadOnlyTmax.UseVisualStyleBackColor = true;
            // 
            // qbaseTextBox
            // 
            this.qbaseTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "sfbase", true));
            resources.ApplyResources(this.qbaseTextBox, "qbaseTextBox");
            this.qbaseTextBox.Name = "qbaseTextBox";
            // 
            // defaultProfileBindingSource
            // 
            this.defaultProfileBindingSource.DataSource = typeof(DalvaNex.LargeCustomerDefinition);
            // 
            // qmaxTextBox
            // 
            this.qmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "sfmax", true));
            resources.ApplyResources(this.qmaxTextBox, "qmaxTextBox");
            this.qmaxTextBox.Name = "qmaxTextBox";
            // 
            // tmaxTextBox
            // 
            this.tmaxTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "tmax.Celsius", true));
            resources.ApplyResources(this.tmaxTextBox, "tmaxTextBox");
            this.tmaxTextBox.Name = "tmaxTextBox";
            // 
            // tminTextBox
            // 
            this.tminTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.defaultProfileBindingSource, "tmin.Celsius", true));
            resources.ApplyResources(this.tminTextBox, "tminTextBox");
            this.tminTextBox.Name = "tminTextBox";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // tabPageDefaultLanguage
            // 
            this.tabPageDefaultLanguage.Controls.Add(this.checkBoxReadOnlyLanguage);
            this.tabPageDefaultLanguage.Controls.Add(this.comboBoxLanguage);
            resources.ApplyResources(this.tabPageDefaultLanguage, "tabPageDefaultLanguage");
            this.tabPageDefaultLanguage.Name = "tabPageDefaultLanguage";
            this.tabPageDefaultLanguage.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyLanguage
            // 
            resources.ApplyResources(this.checkBoxReadOnlyLanguage, "checkBoxReadOnlyLanguage");
            this.checkBoxReadOnlyLanguage.Name = "checkBoxReadOnlyLanguage";
            this.checkBoxReadOnlyLanguage.UseVisualStyleBackColor = true;
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            // 
            // tabPageCalculation
            // 
            this.tabPageCalculation.Controls.Add(this.groupBox2);
            this.tabPageCalculation.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageCalculation, "tabPageCalculation");
            this.tabPageCalculation.Name = "tabPageCalculation";
            this.tabPageCalculation.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxReadOnlyCalcRegulators);
            this.groupBox2.Controls.Add(this.checkBoxReadOnlyCalcStationLimited);
            this.groupBox2.Controls.Add(this.limitedCheckBox);
            this.groupBox2.Controls.Add(this.regulatorsCheckBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxReadOnlyCalcRegulators
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcRegulators, "checkBoxReadOnlyCalcRegulators");
            this.checkBoxReadOnlyCalcRegulators.Name = "checkBoxReadOnlyCalcRegulators";
            this.checkBoxReadOnlyCalcRegulators.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcStationLimited
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcStationLimited, "checkBoxReadOnlyCalcStationLimited");
            this.checkBoxReadOnlyCalcStationLimited.Name = "checkBoxReadOnlyCalcStationLimited";
            this.checkBoxReadOnlyCalcStationLimited.UseVisualStyleBackColor = true;
            // 
            // limitedCheckBox
            // 
            this.limitedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseStationLimits", true));
            resources.ApplyResources(this.limitedCheckBox, "limitedCheckBox");
            this.limitedCheckBox.Name = "limitedCheckBox";
            this.limitedCheckBox.UseVisualStyleBackColor = true;
            // 
            // capacityOptionsBindingSource
            // 
            this.capacityOptionsBindingSource.DataSource = typeof(DalvaNex.CapacityOptions);
            // 
            // regulatorsCheckBox
            // 
            this.regulatorsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseRegulators", true));
            resources.ApplyResources(this.regulatorsCheckBox, "regulatorsCheckBox");
            this.regulatorsCheckBox.Name = "regulatorsCheckBox";
            this.regulatorsCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcMaxProfileDistance);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcReferenceAltitude);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcMultipleGrids);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcPassOnConsumption);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcOutsideTemperature);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcGasTemperature);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcAccuracy);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcUseAltitudes);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcUseProjected);
            this.groupBox1.Controls.Add(this.checkBoxReadOnlyCalcConnectionTolerance);
            this.groupBox1.Controls.Add(this.referentieHoogteLabel);
            this.groupBox1.Controls.Add(this.profileMaxDistanceLabel);
            this.groupBox1.Controls.Add(this.profileMaxDistanceTextBox);
            this.groupBox1.Controls.Add(this.referentieHoogteTextBox);
            this.groupBox1.Controls.Add(this.toleranceLabel);
            this.groupBox1.Controls.Add(this.toleranceTextBox);
            this.groupBox1.Controls.Add(this.heightCheckBox);
            this.groupBox1.Controls.Add(this.doorgevenVerbruikCheckBox);
            this.groupBox1.Controls.Add(this.projectedCheckBox);
            this.groupBox1.Controls.Add(this.nauwkeurigheidTextBox);
            this.groupBox1.Controls.Add(this.gasTemperatuurTextBox);
            this.groupBox1.Controls.Add(this.temperatuurTextBox);
            this.groupBox1.Controls.Add(this.nauwkeurigheidLabel);
            this.groupBox1.Controls.Add(this.gasTemperatuurLabel);
            this.groupBox1.Controls.Add(this.temperatuurLabel);
            this.groupBox1.Controls.Add(this.cbAlleDeelnetten);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxReadOnlyCalcMaxProfileDistance
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcMaxProfileDistance, "checkBoxReadOnlyCalcMaxProfileDistance");
            this.checkBoxReadOnlyCalcMaxProfileDistance.Name = "checkBoxReadOnlyCalcMaxProfileDistance";
            this.checkBoxReadOnlyCalcMaxProfileDistance.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcReferenceAltitude
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcReferenceAltitude, "checkBoxReadOnlyCalcReferenceAltitude");
            this.checkBoxReadOnlyCalcReferenceAltitude.Name = "checkBoxReadOnlyCalcReferenceAltitude";
            this.checkBoxReadOnlyCalcReferenceAltitude.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcMultipleGrids
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcMultipleGrids, "checkBoxReadOnlyCalcMultipleGrids");
            this.checkBoxReadOnlyCalcMultipleGrids.Name = "checkBoxReadOnlyCalcMultipleGrids";
            this.checkBoxReadOnlyCalcMultipleGrids.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcPassOnConsumption
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcPassOnConsumption, "checkBoxReadOnlyCalcPassOnConsumption");
            this.checkBoxReadOnlyCalcPassOnConsumption.Name = "checkBoxReadOnlyCalcPassOnConsumption";
            this.checkBoxReadOnlyCalcPassOnConsumption.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcOutsideTemperature
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcOutsideTemperature, "checkBoxReadOnlyCalcOutsideTemperature");
            this.checkBoxReadOnlyCalcOutsideTemperature.Name = "checkBoxReadOnlyCalcOutsideTemperature";
            this.checkBoxReadOnlyCalcOutsideTemperature.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcGasTemperature
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcGasTemperature, "checkBoxReadOnlyCalcGasTemperature");
            this.checkBoxReadOnlyCalcGasTemperature.Name = "checkBoxReadOnlyCalcGasTemperature";
            this.checkBoxReadOnlyCalcGasTemperature.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcAccuracy
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcAccuracy, "checkBoxReadOnlyCalcAccuracy");
            this.checkBoxReadOnlyCalcAccuracy.Name = "checkBoxReadOnlyCalcAccuracy";
            this.checkBoxReadOnlyCalcAccuracy.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcUseAltitudes
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcUseAltitudes, "checkBoxReadOnlyCalcUseAltitudes");
            this.checkBoxReadOnlyCalcUseAltitudes.Name = "checkBoxReadOnlyCalcUseAltitudes";
            this.checkBoxReadOnlyCalcUseAltitudes.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcUseProjected
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcUseProjected, "checkBoxReadOnlyCalcUseProjected");
            this.checkBoxReadOnlyCalcUseProjected.Name = "checkBoxReadOnlyCalcUseProjected";
            this.checkBoxReadOnlyCalcUseProjected.UseVisualStyleBackColor = true;
            // 
            // checkBoxReadOnlyCalcConnectionTolerance
            // 
            resources.ApplyResources(this.checkBoxReadOnlyCalcConnectionTolerance, "checkBoxReadOnlyCalcConnectionTolerance");
            this.checkBoxReadOnlyCalcConnectionTolerance.Name = "checkBoxReadOnlyCalcConnectionTolerance";
            this.checkBoxReadOnlyCalcConnectionTolerance.UseVisualStyleBackColor = true;
            // 
            // referentieHoogteLabel
            // 
            resources.ApplyResources(this.referentieHoogteLabel, "referentieHoogteLabel");
            this.referentieHoogteLabel.Name = "referentieHoogteLabel";
            // 
            // profileMaxDistanceLabel
            // 
            resources.ApplyResources(this.profileMaxDistanceLabel, "profileMaxDistanceLabel");
            this.profileMaxDistanceLabel.Name = "profileMaxDistanceLabel";
            // 
            // profileMaxDistanceTextBox
            // 
            this.profileMaxDistanceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "ProfileTolerance.m", true));
            resources.ApplyResources(this.profileMaxDistanceTextBox, "profileMaxDistanceTextBox");
            this.profileMaxDistanceTextBox.Name = "profileMaxDistanceTextBox";
            // 
            // referentieHoogteTextBox
            // 
            this.referentieHoogteTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "RefHeight.m", true));
            resources.ApplyResources(this.referentieHoogteTextBox, "referentieHoogteTextBox");
            this.referentieHoogteTextBox.Name = "referentieHoogteTextBox";
            // 
            // toleranceLabel
            // 
            resources.ApplyResources(this.toleranceLabel, "toleranceLabel");
            this.toleranceLabel.Name = "toleranceLabel";
            // 
            // toleranceTextBox
            // 
            this.toleranceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "ConnectivityTolerance.m", true));
            resources.ApplyResources(this.toleranceTextBox, "toleranceTextBox");
            this.toleranceTextBox.Name = "toleranceTextBox";
            // 
            // heightCheckBox
            // 
            this.heightCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseHeight", true));
            resources.ApplyResources(this.heightCheckBox, "heightCheckBox");
            this.heightCheckBox.Name = "heightCheckBox";
            this.heightCheckBox.UseVisualStyleBackColor = true;
            // 
            // doorgevenVerbruikCheckBox
            // 
            this.doorgevenVerbruikCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseExternalDemand", true));
            resources.ApplyResources(this.doorgevenVerbruikCheckBox, "doorgevenVerbruikCheckBox");
            this.doorgevenVerbruikCheckBox.Name = "doorgevenVerbruikCheckBox";
            this.doorgevenVerbruikCheckBox.UseVisualStyleBackColor = true;
            // 
            // projectedCheckBox
            // 
            this.projectedCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseProjected", true));
            resources.ApplyResources(this.projectedCheckBox, "projectedCheckBox");
            this.projectedCheckBox.Name = "projectedCheckBox";
            this.projectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // nauwkeurigheidTextBox
            // 
            this.nauwkeurigheidTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "Accuracy", true));
            resources.ApplyResources(this.nauwkeurigheidTextBox, "nauwkeurigheidTextBox");
            this.nauwkeurigheidTextBox.Name = "nauwkeurigheidTextBox";
            // 
            // gasTemperatuurTextBox
            // 
            this.gasTemperatuurTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "GasTemperature.Celsius", true));
            resources.ApplyResources(this.gasTemperatuurTextBox, "gasTemperatuurTextBox");
            this.gasTemperatuurTextBox.Name = "gasTemperatuurTextBox";
            // 
            // temperatuurTextBox
            // 
            this.temperatuurTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.capacityOptionsBindingSource, "DayTemperature.Celsius", true));
            resources.ApplyResources(this.temperatuurTextBox, "temperatuurTextBox");
            this.temperatuurTextBox.Name = "temperatuurTextBox";
            // 
            // nauwkeurigheidLabel
            // 
            resources.ApplyResources(this.nauwkeurigheidLabel, "nauwkeurigheidLabel");
            this.nauwkeurigheidLabel.Name = "nauwkeurigheidLabel";
            // 
            // gasTemperatuurLabel
            // 
            resources.ApplyResources(this.gasTemperatuurLabel, "gasTemperatuurLabel");
            this.gasTemperatuurLabel.Name = "gasTemperatuurLabel";
            // 
            // temperatuurLabel
            // 
            resources.ApplyResources(this.temperatuurLabel, "temperatuurLabel");
            this.temperatuurLabel.Name = "temperatuurLabel";
            // 
            // cbAlleDeelnetten
            // 
            this.cbAlleDeelnetten.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.capacityOptionsBindingSource, "UseAllSubgrids", true));
            resources.ApplyResources(this.cbAlleDeelnetten, "cbAlleDeelnetten");
            this.cbAlleDeelnetten.Name = "cbAlleDeelnetten";
            this.cbAlleDeelnetten.UseVisualStyleBackColor = true;
            // 
            // tabPageBackground
            // 
            this.tabPageBackground.Controls.Add(this.comboBoxMapCS);
            this.tabPageBackground.Controls.Add(this.label6);
            this.tabPageBackground.Controls.Add(this.checkBoxReadOnlyMapProvider);
            this.tabPageBackground.Controls.Add(this.comboBoxMapProvider);
            this.tabPageBackground.Controls.Add(this.label5);
            this.tabPageBackground.Controls.Add(this.checkBoxReadOnlyDynamicMode);
            this.tabPageBackground.Controls.Add(this.comboBoxDynamicMode);
            this.tabPageBackground.Controls.Add(this.label4);
            this.tabPageBackground.Controls.Add(this.checkBoxReadOnlyMapMode);
            this.tabPageBackground.Controls.Add(this.comboBoxMapMode);
            this.tabPageBackground.Controls.Add(this.label3);
            resources.ApplyResources(this.tabPageBackground, "tabPageBackground");
            this.tabPageBackground.Name = "tabPageBackground";
            this.tabPageBackground.UseVisualStyleBackColor = true;
            // 
            // comboBoxMapCS
            // 
            this.comboBoxMapCS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMapCS.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMapCS, "comboBoxMapCS");
            this.comboBoxMapCS.Name = "comboBoxMapCS";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // checkBoxReadOnlyMapProvider
            // 
            resources.ApplyResources(this.checkBoxReadOnlyMapProvider, "checkBoxReadOnlyMapProvider");
            this.checkBoxReadOnlyMapProvider.Name = "checkBoxReadOnlyMapProvider";
            this.checkBoxReadOnlyMapProvider.UseVisualStyleBackColor = true;
            // 
            // comboBoxMapProvider
            // 
            this.comboBoxMapProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMapProvider.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMapProvider, "comboBoxMapProvider");
            this.comboBoxMapProvider.Name = "comboBoxMapProvider";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // checkBoxReadOnlyDynamicMode
            // 
            resources.ApplyResources(this.checkBoxReadOnlyDynamicMode, "checkBoxReadOnlyDynamicMode");
            this.checkBoxReadOnlyDynamicMode.Name = "checkBoxReadOnlyDynamicMode";
            this.checkBoxReadOnlyDynamicMode.UseVisualStyleBackColor = true;
            // 
            // comboBoxDynamicMode
            // 
            this.comboBoxDynamicMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDynamicMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDynamicMode, "comboBoxDynamicMode");
            this.comboBoxDynamicMode.Name = "comboBoxDynamicMode";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // checkBoxReadOnlyMapMode
            // 
            resources.ApplyResources(this.checkBoxReadOnlyMapMode, "checkBoxReadOnlyMapMode");
            this.checkBoxReadOnlyMapMode.Name = "checkBoxReadOnlyMapMode";
            this.checkBoxReadOnlyMapMode.UseVisualStyleBackColor = true;
            // 
            // comboBoxMapMode
            // 
            this.comboBoxMapMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMapMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMapMode, "comboBoxMapMode");
            this.comboBoxMapMode.Name = "comboBoxMapMode";
            this.comboBoxMapMode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMapMode_SelectionChangeCommitted);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CompanySettingsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "CompanySettingsForm";
            this.tabControl1.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.tabPageDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compressorClosedClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compressorOpenClrPbx)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pipeLineSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeLineSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerLineSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveLineSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationLineSizeUpDown)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodeSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InactiveAlphaUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consumerSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightNodeClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileConsumerClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consumerClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationClosedClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveClosedClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valveOpenClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationOpenClrPbx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPipeLine)).EndInit();
            this.tabPageLabels.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPageUnits.ResumeLayout(false);
            this.tabPageUnits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).EndInit();
            this.tabPageFolders.ResumeLayout(false);
            this.tabPageFolders.PerformLayout();
            this.tabPageDefaultGas.ResumeLayout(false);
            this.tabPageDefaultGas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gasBindingSource)).EndInit();
            this.tabPageDefaultProfile.ResumeLayout(false);
            this.tabPageDefaultProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultProfileBindingSource)).EndInit();
            this.tabPageDefaultLanguage.ResumeLayout(false);
            this.tabPageDefaultLanguage.PerformLayout();
            this.tabPageCalculation.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.capacityOptionsBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageBackground.ResumeLayout(false);
            this.tabPageBackground.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
