/*
 * Options dialog that loads the program's settings singletons and the grid's calculation options
 * into its controls, lets the user edit them, and writes them back on OK or Apply. The constructor
 * copies the grid's capacity options and default profile definition into private working copies
 * bound to the calculation, gas and profile tabs. It then fills the other tabs from DrawSettings,
 * Directories, ViewOptions, IDLabelSettings, BackgroundOptions, the license and the application
 * settings, disabling every control whose settings item is read-only. Picked symbol colors wait in
 * fields, and the preview boxes repaint from them and from the line-size spinners. OK and Apply
 * run UpdateAll, SwitchLanguage and Save in that order, refresh the map, and restart the
 * application when the language changed; Cancel has no handler, so nothing reaches the singletons
 * or the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExtensionMethods;
using Microsoft.Win32;

namespace DalvaNex
{
  public partial class OptionsForm : DetailForm
  {

    #region private memberdata
    /// <summary>
    /// Shared unit and decimal settings; SetUnits and SetDatabindingUnits read it and UpdateUnits
    /// writes it, so the same instance is later persisted by ViewOptions.Instance.Save.
    /// </summary>
    private ViewOptions opt = ViewOptions.Instance;

    /// <summary>
    /// Pending symbol colors, loaded by SetColors, changed by the picture-box click handlers
    /// through MyColorDialog and copied back only in UpdateColors; ClrPbx_Paint draws from these,
    /// not from DrawSettings.
    /// </summary>
    private Color _stationClosedClr, _stationOpenClr, _compressorOpenClr, _compressorClosedClr, _valveClosedClr, _valveOpenClr, _consumerClr, _profileConsumerClr, _heightNodeClr;

    /// <summary>
    /// Working copy of the grid's capacity options; controls edit this object through
    /// capacityOptionsBindingSource, and Save copies it back into the grid.
    /// </summary>
    private CapacityOptions _capacityOptions = CapacityOptions.DefaultCapacityOptions();
    /// <summary>
    /// Working copy of the grid's default profile consumer definition, bound to the profile tab and
    /// copied back into the grid in Save.
    /// </summary>
    private LargeCustomerDefinition _lcdefProfileConsumer = LargeCustomerDefinition.LCdefProfileConsumer();

    /// <summary>
    /// Culture name chosen in the language combo; starts as the stored language, so SwitchLanguage
    /// finds no change unless the user commits another entry.
    /// </summary>
    private string _selectedLanguage;

    /// <summary>
    /// Grid whose CapacityOptions and LCdefProfileConsumer are read at construction and overwritten
    /// in Save.
    /// </summary>
    private Grid grid;

    #endregion

    #region Constructor and private methods

    /// <summary>
    /// Each Set step loads one group of settings into controls. Only the capacity step must come
    /// before the gas step, because the gas object is taken from the capacity working copy.
    /// </summary>
    public OptionsForm(Grid grid)
    {
      // Must run first: every step below uses controls and binding sources created here.
      InitializeComponent();
      this.grid = grid;
      this.field_UseEnergy.Checked = Properties.Settings.Default.UseEnergy;
      
      SetCapacityOptions();

      SetDefaultGas();

      SetDefaultProfileSpecifications();

      List<CultureInfo> availableLanguages = FillLanguages();
      SetLanguage(availableLanguages);

      // Runs after SetCapacityOptions so the license check here decides the final enabled state of
      // the regulators box.
      SetRegulatorCheckBox(_capacityOptions.UseRegulatorsSettings.ReadOnly);

      SetColors();

      SetSizeValues();

      SetDirectories();

      SetIDLabels();

      // Repaints the pipe preview now that SetSizeValues has loaded the stored pipe line width.
      pbxPipeLine.Invalidate();

      SetUnits();

      // Replaces the designer's fixed-unit bindings with bindings in the user's chosen temperature
      // and length units.
      SetDatabindingUnits();

      SetTooltips();

      SetBackgroundOptions();

      fieldOpenWeatherAPIKey.Text = Properties.Settings.Default.OpenWeatherAPIKey;
      fieldGoogleAPIKey.Text = Properties.Settings.Default.GoogleAPIKey;
      
    }

    /// <summary>
    /// Copies instead of binding the grid's object directly, so edits stay in _capacityOptions
    /// until Save and vanish when the dialog is cancelled.
    /// </summary>
    private void SetCapacityOptions()
    {
      grid.CapacityOptions.CopyTo(_capacityOptions);
      capacityOptionsBindingSource.DataSource = _capacityOptions;
      // Each settings object carries a per-option item; a read-only item disables the matching
      // control.
      EnableControl(cbAlleDeelnetten, _capacityOptions.MultipleGridsSettings);
      EnableControl(doorgevenVerbruikCheckBox, _capacityOptions.PassOnConsumptionSettings);
      EnableControl(temperatuurTextBox, _capacityOptions.OutsideTemperatureSettings);
      EnableControl(gasTemperatuurTextBox, _capacityOptions.GasTemperatureSettings);
      EnableControl(nauwkeurigheidTextBox, _capacityOptions.AccuracySettings);
      EnableControl(toleranceTextBox, _capacityOptions.ConnectionToleranceSettings);
      EnableControl(projectedCheckBox, _capacityOptions.UseProjectedSettings);
      EnableControl(heightCheckBox, _capacityOptions.UseAltitudesSettings);
      EnableControl(referentieHoogteTextBox, _capacityOptions.ReferenceAltitudeSettings);
      EnableControl(profileMaxDistanceTextBox, _capacityOptions.MaxProfileDistanceSettings);
      EnableControl(limitedCheckBox, _capacityOptions.UseStationLimitedSettings);
      EnableControl(regulatorsCheckBox, _capacityOptions.UseRegulatorsSettings);

    }

    /// <summary>
    /// The gas object is the working copy's own DefaultGas, so edits through gasBindingSource land
    /// in _capacityOptions and travel back to the grid with it in Save.
    /// </summary>
    private void SetDefaultGas()
    {
      Gas gas = _capacityOptions.DefaultGas;
      gasBindingSource.DataSource = gas;
      EnableControl(nameTextBox, gas.NameSettings);
      EnableControl(textBox5, gas.CompressibilitySettings);
      EnableControl(dichtheidTextBox, gas.DensitySettings);
      EnableControl(textBox4, gas.PressureReferenceSettings);
      EnableControl(textBox3, gas.TemperatureReferenceSettings);
      EnableControl(kinematischeViscositeitTextBox, gas.ViscositySettings);
    }

    /// <summary>
    /// Shows each path field's full text as its tooltip; edt_TextChanged calls this again whenever
    /// one of the path boxes changes.
    /// </summary>
    private void SetTooltips()
    {
      toolTip.SetToolTip(edtManualDir, edtManualDir.Text);
      toolTip.SetToolTip(edtLogDir, edtLogDir.Text);
      toolTip.SetToolTip(edtImportDir, edtImportDir.Text);
      toolTip.SetToolTip(edtMapDir, edtMapDir.Text);
      toolTip.SetToolTip(edtLicenseFile, edtLicenseFile.Text);
      toolTip.SetToolTip(edtCompanySettingsDir, edtCompanySettingsDir.Text);
      toolTip.SetToolTip(localMapDirField, localMapDirField.Text);
    }

    /// <summary>
    /// Same copy-then-bind scheme as SetCapacityOptions, for the default profile consumer
    /// definition.
    /// </summary>
    private void SetDefaultProfileSpecifications()
    {
      grid.LCdefProfileConsumer.CopyTo(_lcdefProfileConsumer);
      defaultProfileBindingSource.DataSource = _lcdefProfileConsumer;
      EnableControl(qmaxTextBox, _lcdefProfileConsumer.SfMaxSettingsItem);
      EnableControl(qbaseTextBox, _lcdefProfileConsumer.SfBaseSettingsItem);
      EnableControl(tminTextBox, _lcdefProfileConsumer.TMinSettingsItem);
      EnableControl(tmaxTextBox, _lcdefProfileConsumer.TMaxSettingsItem);
    }

    /// <summary>
    /// A demo license disables and clears the regulators box whatever the settings say; otherwise
    /// the box is enabled unless the settings item is read-only.
    /// </summary>
    private void SetRegulatorCheckBox(bool readOnly)
    {
      if (License.Instance.IsDemo)
      {
        regulatorsCheckBox.Enabled = false;
        regulatorsCheckBox.Checked = false;
        return;
      }
      regulatorsCheckBox.Enabled = !readOnly;
    }

    /// <summary>
    /// Dutch is always offered; every other language comes from a satellite assembly named
    /// DalvaNex.resources.dll in any subfolder of the executable's folder, with that subfolder's
    /// name taken as the culture name.
    /// </summary>
    private static List<CultureInfo> FillLanguages()
    {
      List<CultureInfo> availableLanguages = new List<CultureInfo>();
      availableLanguages.Add(new CultureInfo("nl"));
      try
      {
        string fullPath = Path.GetDirectoryName(Application.ExecutablePath);
        string[] dlls = Directory.GetFiles(fullPath, "DalvaNex.resources.dll", SearchOption.AllDirectories);
        foreach (string path in dlls)
        {
          // A folder name that is not a valid culture throws here, which the empty catch swallows;
          // languages added before the failure stay in the list.
          availableLanguages.Add(new CultureInfo(new FileInfo(path).Directory.Name));
        }
      }
      catch { }

      // The set removes duplicates, such as an "nl" resource folder next to the built-in Dutch
      // entry, since equal CultureInfo objects compare equal.
      return new HashSet<CultureInfo>(availableLanguages).ToList();

    }

    /// <summary>
    /// The combo shows each culture's native name and uses its Name, such as "nl", as value, so
    /// SelectedValue can be set from and compared with the stored language code.
    /// </summary>
    private void SetLanguage(List<CultureInfo> languages)
    {
      Directories dirs = Directories.Instance;

      comboBox1.DataSource = languages;
      comboBox1.DisplayMember = "NativeName";
      comboBox1.ValueMember = "Name";
      comboBox1.SelectedValue = dirs.Language;
      _selectedLanguage = dirs.Language;
      EnableControl(comboBox1, dirs.LanguageSettings);
    }

    /// <summary>
    /// The background color is kept in the button's BackColor, read back by UpdateColors; all other
    /// colors go to the pending fields.
    /// </summary>
    private void SetColors()
    {
      DrawSettings draws = DrawSettings.Instance;

      btnBackground.BackColor = draws.BackgroundColor;

      _heightNodeClr = draws.HeightNodeColor;
      _consumerClr = draws.ConsumerColor;
      _profileConsumerClr = draws.ProfileConsumerColor;
      _stationClosedClr = draws.StationClosedColor;
      _stationOpenClr = draws.StationOpenColor;
      _compressorOpenClr = draws.CompressorOpenColor;
      _compressorClosedClr = draws.CompressorClosedColor;
      _valveClosedClr = draws.ValveClosedColor;
      _valveOpenClr = draws.ValveOpenColor;

      // DrawSettings stores a fraction and the spinner shows a percentage: 0.35 becomes 35, which
      // the spinner steps by 5.
      this.InactiveAlphaUpDown.Value = (decimal)(draws.InactiveSubgridAlphaPerc * 100);

      EnableControl(btnBackground, draws.BackgroundColorSettings);
      EnableControl(consumerClrPbx, draws.ConsumerColorSettings);
      EnableControl(heightNodeClrPbx, draws.HeightNodeColorSettings);
      EnableControl(profileConsumerClrPbx, draws.ProfileConsumerColorSettings);
      EnableControl(stationClosedClrPbx, draws.StationClosedColorSettings);
      EnableControl(stationOpenClrPbx, draws.StationOpenColorSettings);
      EnableControl(compressorClosedClrPbx, draws.CompressorClosedColorSettings);
      EnableControl(compressorOpenClrPbx, draws.CompressorOpenColorSettings);
      EnableControl(valveClosedClrPbx, draws.ValveClosedColorSettings);
      EnableControl(valveOpenClrPbx, draws.ValveOpenColorSettings);

      EnableControl(this.InactiveAlphaUpDown, draws.InactiveSubgridAlphaPercSettings);

    }

    

    /// <summary>
    /// Writes the pending colors and the background button color into DrawSettings; nothing is
    /// persisted until Save.
    /// </summary>
    private void UpdateColors()
    {
      DrawSettings draws = DrawSettings.Instance;

      draws.BackgroundColor = btnBackground.BackColor;

      draws.HeightNodeColor = _heightNodeClr;
      draws.ConsumerColor = _consumerClr;
      draws.ProfileConsumerColor = _profileConsumerClr;
      draws.StationClosedColor = _stationClosedClr;
      draws.StationOpenColor = _stationOpenClr;
      draws.CompressorClosedColor = _compressorClosedClr;
      draws.CompressorOpenColor = _compressorOpenClr;
      draws.ValveClosedColor = _valveClosedClr;
      draws.ValveOpenColor = _valveOpenClr;

      // Inverse of SetColors: a spinner value of 35 is stored as 0.35.
      draws.InactiveSubgridAlphaPerc = (float)(this.InactiveAlphaUpDown.Value /100);
    }

    /// <summary>
    /// Setting a NumericUpDown Value outside its Minimum..Maximum throws
    /// ArgumentOutOfRangeException, so stored sizes must fit the designer ranges, such as 1 to 500
    /// for station and node sizes, 0.5 to 500 for the scaled sizes, 4 to 50 for the font and 0.5 to
    /// 50 for line widths.
    /// </summary>
    private void SetSizeValues()
    {
      DrawSettings draws = DrawSettings.Instance;

      this.fontUpDown.Value = (decimal)draws.FontSize;
      this.stationSizeUpDown.Value = draws.StationSize;
      // Valve, consumer, profile consumer and height node sizes are stored as integers in
      // thousandths and shown with one decimal: a stored 2500 displays as 2.5.
      this.valveSizeUpDown.Value = (decimal)draws.ValveSize / 1000;
      this.consumerSizeUpDown.Value = (decimal)draws.ConsumerSize / 1000;
      this.profileConsumerSizeUpDown.Value = (decimal)draws.ProfileConsumerSize / 1000;
      this.heightNodeSizeUpDown.Value = (decimal)draws.HeightNodeSize / 1000;
      this.nodeSizeUpDown.Value = draws.NodeSize;

      this.pipeLineSizeUpDown.Value = (decimal)draws.PipeLineSize;
      this.profileConsumerLineSizeUpDown.Value = (decimal)draws.ProfileConsumerLineSize;
      this.stationLineSizeUpDown.Value = (decimal)draws.StationLineSize;
      this.valveLineSizeUpDown.Value = (decimal)draws.ValveLineSize;
      this.nodeLineSizeUpDown.Value = (decimal)draws.EndPointLineSize;

      EnableControl(fontUpDown, draws.FontSizeSettings);
      EnableControl(stationSizeUpDown, draws.StationSizeSettings);
      EnableControl(valveSizeUpDown, draws.ValveSizeSettings);
      EnableControl(consumerSizeUpDown, draws.ConsumerSizeSettings);
      EnableControl(profileConsumerSizeUpDown, draws.ProfileConsumerSizeSettings);
      EnableControl(heightNodeSizeUpDown, draws.HeightNodeSizeSettings);
      EnableControl(nodeSizeUpDown, draws.NodeSizeSettings);

      EnableControl(pipeLineSizeUpDown, draws.PipeLineSizeSettings);
      EnableControl(profileConsumerLineSizeUpDown, draws.ProfileConsumerLineSizeSettings);
      EnableControl(stationLineSizeUpDown, draws.StationLineSizeSettings);
      EnableControl(valveLineSizeUpDown, draws.ValveLineSizeSettings);
      EnableControl(nodeLineSizeUpDown, draws.EndPointLineSizeSettings);
    }

    /// <summary>
    /// The single place where read-only settings turn into disabled controls; it only ever sets
    /// Enabled, so a later direct assignment overrides it.
    /// </summary>
    private void EnableControl(Control control, SettingsItem settingsItem)
    {
      control.Enabled = !settingsItem.ReadOnly;
    }

    /// <summary>
    /// Mirror of SetSizeValues: a spinner showing 2.5 stores 2500, and the int cast drops any
    /// fraction below one thousandth.
    /// </summary>
    private void UpdateSizeValues()
    {
      DrawSettings draws = DrawSettings.Instance;

      draws.FontSize = (float)this.fontUpDown.Value;
      draws.StationSize = (int)this.stationSizeUpDown.Value;
      draws.ValveSize = (int)(this.valveSizeUpDown.Value * 1000);
      draws.ConsumerSize = (int)(this.consumerSizeUpDown.Value * 1000);
      draws.ProfileConsumerSize = (int)(this.profileConsumerSizeUpDown.Value * 1000);
      draws.HeightNodeSize = (int)(this.heightNodeSizeUpDown.Value * 1000);
      draws.NodeSize = (int)this.nodeSizeUpDown.Value;

      draws.ProfileConsumerLineSize = (float)this.profileConsumerLineSizeUpDown.Value;
      draws.StationLineSize = (float)this.stationLineSizeUpDown.Value;
      draws.ValveLineSize = (float)this.valveLineSizeUpDown.Value;
      draws.EndPointLineSize = (float)this.nodeLineSizeUpDown.Value;
      draws.PipeLineSize = (float)this.pipeLineSizeUpDown.Value;
    }

    /// <summary>
    /// The path text boxes are read-only, so only the browse buttons change them; read-only
    /// settings disable those buttons rather than the text boxes.
    /// </summary>
    private void SetDirectories()
    {
      Directories dirs = Directories.Instance;

      edtManualDir.Text = dirs.Manual;
      edtImportDir.Text = dirs.ImportDir;
      edtLogDir.Text = dirs.LogDir;
      edtMapDir.Text = dirs.MapDir;
      localMapDirField.Text = dirs.LocalMapDir;
      edtLicenseFile.Text = dirs.LicenseFile;
      edtCompanySettingsDir.Text = dirs.CompanySettingsDir;

      EnableControl(btnManualDir, dirs.ManualSettings);
      EnableControl(btnImportDir, dirs.ImportDirSettings);
      EnableControl(btnLogDir, dirs.LogDirSettings);
      EnableControl(btnMapDir, dirs.MapDirSettings);
      EnableControl(localMapDirButton, dirs.LocalMapDirSettings);
      EnableControl(btnLicenseFile, dirs.LicenseFileSettings);
      EnableControl(btnCompanySettingsDir, dirs.CompanySettings);
    }

    /// <summary>
    /// Copies the path text boxes back into Directories in memory; Save persists them.
    /// </summary>
    private void UpdateDirectories()
    {
      Directories dirs = Directories.Instance;

      dirs.CompanySettingsDir = edtCompanySettingsDir.Text;
      dirs.Manual = edtManualDir.Text;
      dirs.ImportDir = edtImportDir.Text;
      dirs.LogDir = edtLogDir.Text;
      dirs.LicenseFile = edtLicenseFile.Text;
      dirs.MapDir = edtMapDir.Text;
      dirs.LocalMapDir = localMapDirField.Text;
    }

    /// <summary>
    /// Loads the ID-label check boxes, which map in order to pipe, station, valve, consumer,
    /// profile consumer and height node IDs, plus the post-it label box.
    /// </summary>
    private void SetIDLabels()
    {
      IDLabelSettings idLabelSettings = IDLabelSettings.Instance;

      cbxPipeLabel.Checked = idLabelSettings.ShowPipeID;
      checkBox1.Checked = idLabelSettings.ShowStationID;
      checkBox2.Checked = idLabelSettings.ShowValveID;
      checkBox3.Checked = idLabelSettings.ShowConsumerID;
      checkBox4.Checked = idLabelSettings.ShowProfileConsumerID;
      checkBox5.Checked = idLabelSettings.ShowHeightNodeID;
      this.fieldShowPostIts.Checked = idLabelSettings.ShowPostItLabel;

      EnableControl(this.fieldShowPostIts, idLabelSettings.ShowPostItLabelSettings);
      EnableControl(cbxPipeLabel, idLabelSettings.ShowPipeIDSettings);
      EnableControl(checkBox1, idLabelSettings.ShowStationIDSettings);
      EnableControl(checkBox2, idLabelSettings.ShowValveIDSettings);
      EnableControl(checkBox3, idLabelSettings.ShowConsumerIDSettings);
      EnableControl(checkBox4, idLabelSettings.ShowProfileConsumerIDSettings);
      EnableControl(checkBox5, idLabelSettings.ShowHeightNodeIDSettings);

      // Without the ops module the workplan box is hidden and unchecked, so UpdateIDLabels writes
      // false for the workplan label.
      if (License.Instance.OpsModule)
      {
        this.fieldShowWorkplan.Visible = true;
        this.fieldShowWorkplan.Checked = idLabelSettings.ShowWorkplanLabel;
        EnableControl(this.fieldShowWorkplan, idLabelSettings.ShowWorkplanLabelSettings);
      }
      else
      {
        this.fieldShowWorkplan.Visible = false;
        this.fieldShowWorkplan.Checked = false;
      }

    }

    private void UpdateIDLabels()
    {
      IDLabelSettings idLabelSettings = IDLabelSettings.Instance;

      idLabelSettings.ShowPipeID = cbxPipeLabel.Checked = cbxPipeLabel.Checked;
      idLabelSettings.ShowStationID = checkBox1.Checked;
      idLabelSettings.ShowValveID = checkBox2.Checked;
      idLabelSettings.ShowConsumerID = checkBox3.Checked;
      idLabelSettings.ShowProfileConsumerID = checkBox4.Checked;
      idLabelSettings.ShowHeightNodeID = checkBox5.Checked;

      idLabelSettings.ShowWorkplanLabel = this.fieldShowWorkplan.Checked;
      idLabelSettings.ShowPostItLabel = this.fieldShowPostIts.Checked;

    }

    private void SetUnits()
    {
      // The combos are bound to enum value arrays without a ValueMember, so SelectedValue is the
      // enum value itself and UpdateUnits can cast it back directly.
      comboBoxLength.DataSource = Enum.GetValues(typeof(Length.eLengthUnit));
      comboBoxLength.SelectedItem = opt.LengthUnits;
      comboBoxDiameters.DataSource = Enum.GetValues(typeof(Length.eLengthUnit));
      comboBoxDiameters.SelectedItem = opt.DiameterUnits;
      comboBoxSpeed.DataSource = Enum.GetValues(typeof(Velocity.eVelocityUnit));
      comboBoxSpeed.SelectedItem = opt.SpeedUnits;
      comboBoxFlow.DataSource = Enum.GetValues(typeof(Flow.eFlowUnit));
      comboBoxFlow.SelectedItem = opt.FlowUnits;
      comboBoxPressure.DataSource = Enum.GetValues(typeof(Pressure.ePressureUnit));
      comboBoxPressure.SelectedItem = opt.PressureUnits;
      comboBoxTemperature.DataSource = Enum.GetValues(typeof(Temperature.eTemperatureUnit));
      comboBoxTemperature.SelectedItem = opt.TemperatureUnits;
      // The decimals spinner accepts 0 to 15.
      numericUpDownDecimals.Value = opt.Decimals;

      EnableControl(comboBoxLength, opt.LengthUnitsSettings);
      EnableControl(comboBoxDiameters, opt.DiameterUnitsSettings);
      EnableControl(comboBoxSpeed, opt.SpeedUnitsSettings);
      EnableControl(comboBoxFlow, opt.FlowUnitsSettings);
      EnableControl(comboBoxPressure, opt.PressureUnitsSettings);
      EnableControl(comboBoxTemperature, opt.TemperatureUnitsSettings);
      EnableControl(numericUpDownDecimals, opt.DecimalSettings);
    }

    private void UpdateUnits()
    {
      opt.LengthUnits = (Length.eLengthUnit)comboBoxLength.SelectedValue;
      opt.DiameterUnits = (Length.eLengthUnit)comboBoxDiameters.SelectedValue;
      opt.SpeedUnits = (Velocity.eVelocityUnit)comboBoxSpeed.SelectedValue;
      opt.FlowUnits = (Flow.eFlowUnit)comboBoxFlow.SelectedValue;
      opt.PressureUnits = (Pressure.ePressureUnit)comboBoxPressure.SelectedValue;
      opt.TemperatureUnits = (Temperature.eTemperatureUnit)comboBoxTemperature.SelectedValue;
      opt.Decimals = (int)numericUpDownDecimals.Value;
    }

    /// <summary>
    /// Without the online-maps license the mode, dynamic-mode and provider combos are forced to
    /// Static, Offline and BingMap and locked; only the coordinate system stays selectable.
    /// </summary>
    private void SetBackgroundOptions()
    {
      License license = License.Instance;
      BackgroundOptions bopt = BackgroundOptions.Instance;

      var mapModesArray = Enum.GetValues(typeof(DynamicMap.eMapModes));
      comboBoxMapMode.DataSource = mapModesArray;
      comboBoxMapMode.SelectedItem = bopt.MapMode;

      comboBoxDynamicMode.DataSource = Enum.GetValues(typeof(DynamicMap.eDynamicModes));
      comboBoxDynamicMode.SelectedItem = bopt.DynamicMode;

      comboBoxMapProvider.DataSource = Enum.GetValues(typeof(DynamicMap.eMapProviders));
      comboBoxMapProvider.SelectedItem = bopt.MapProvider;

      comboBoxMapCS.DataSource = Enum.GetValues(typeof(Conversion.eCoordinateSystem));
      comboBoxMapCS.SelectedItem = bopt.MapCS;
      if (!license.OnlineMaps)
      {
        comboBoxMapMode.Enabled = false;
        comboBoxDynamicMode.Enabled = false;
        comboBoxMapProvider.Enabled = false;

        comboBoxMapCS.Enabled = true;
        EnableControl(comboBoxMapCS, bopt.MapModeSetting);

        comboBoxDynamicMode.SelectedItem = DynamicMap.eDynamicModes.Offline;
        comboBoxMapProvider.SelectedItem = DynamicMap.eMapProviders.BingMap;
        comboBoxMapMode.SelectedItem = DynamicMap.eMapModes.Static;
      }
      else
      {
        // Static maps use the coordinate system combo; dynamic maps use dynamic mode and provider
        // instead, so the combos not in use are disabled.
        if (bopt.MapMode == DynamicMap.eMapModes.Static)
        {
          comboBoxDynamicMode.Enabled = false;
          comboBoxMapProvider.Enabled = false;

          comboBoxMapCS.Enabled = true;
          EnableControl(comboBoxMapCS, bopt.MapModeSetting);
        }
        else
        {
          comboBoxDynamicMode.Enabled = true;
          comboBoxMapProvider.Enabled = true;

          comboBoxMapCS.Enabled = false;

          EnableControl(comboBoxDynamicMode, bopt.DynamicModeSetting);
          EnableControl(comboBoxMapProvider, bopt.MapProviderSetting);
        }

        EnableControl(comboBoxMapMode, bopt.MapModeSetting);

      }
    }

    /// <summary>
    /// Writes the map choices back; without the online-maps license the same fixed values
    /// SetBackgroundOptions showed are written, whatever the combos hold.
    /// </summary>
    private void UpdateBackgroundOptions()
    {
      License license = License.Instance;
      BackgroundOptions bopt = BackgroundOptions.Instance;

      if (!license.OnlineMaps)
      {
        bopt.DynamicMode = DynamicMap.eDynamicModes.Offline;
        bopt.MapProvider = DynamicMap.eMapProviders.BingMap;
        bopt.MapMode = DynamicMap.eMapModes.Static;
      }
      else
      {
        bopt.DynamicMode = (DynamicMap.eDynamicModes)comboBoxDynamicMode.SelectedValue;
        bopt.MapProvider = (DynamicMap.eMapProviders)comboBoxMapProvider.SelectedValue;
        bopt.MapMode = (DynamicMap.eMapModes)comboBoxMapMode.SelectedValue;
      }

      // The coordinate system is taken from its combo in every case, including the forced EPSG3857
      // set for dynamic modes.
      bopt.MapCS = (Conversion.eCoordinateSystem)comboBoxMapCS.SelectedValue;


    }

    #endregion

    #region Events

    #region Colors and linesdata
    /// <summary>
    /// Used by the background button: the current color seeds the dialog and is replaced only when
    /// the user confirms.
    /// </summary>
    private void colorbutton_Click(object sender, EventArgs e)
    {
      colorDialog1.Color = ((Button)sender).BackColor;
      if (colorDialog1.ShowDialog() == DialogResult.OK)
        ((Button)sender).BackColor = colorDialog1.Color;
    }

    private void OpenColorDialog(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Shared by all line-width spinners; repainting the whole form lets every preview redraw with
    /// the new pen widths right away.
    /// </summary>
    private void LineSizeUpDown_ValueChanged(object sender, EventArgs e)
    {
      this.Refresh();
    }


    private void stationOpenClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _stationOpenClr);
    }

    private void stationClosedClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _stationClosedClr);
    }

    private void compressorOpenClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _compressorOpenClr);
    }

    private void compressorClosedClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _compressorClosedClr);
    }

    private void valveOpenClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _valveOpenClr);
    }

    private void valveClosedClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _valveClosedClr);
    }

    private void consumerClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _consumerClr);
    }

    private void profileConsumerClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _profileConsumerClr);
    }

    private void heightNodeClrPbx_Click(object sender, EventArgs e)
    {
      MyColorDialog(ref _heightNodeClr);
    }

    /// <summary>
    /// Takes the pending color field by reference so one method serves every symbol; Cancel leaves
    /// the field as it was, and the repaint shows the current choice in the previews.
    /// </summary>
    private void MyColorDialog(ref Color color)
    {
      colorDialog1.Color = color;
      colorDialog1.FullOpen = true;
      if (colorDialog1.ShowDialog() == DialogResult.OK) color = colorDialog1.Color;
      this.Refresh();
    }

    private void PaintIreneObject(object sender, PaintEventArgs e)
    {
    }

    private void PaintPipeLine(object sender, PaintEventArgs e)
    {
    }

    /// <summary>
    /// Draws a horizontal pipe across the middle of the box, as wide as the pipe spinner, in the
    /// active subgrid's color or black when there is none.
    /// </summary>
    private void pbxPipeLine_Paint(object sender, PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      // Clears with the stored background color, so a newly picked background shows here only
      // after Apply writes it to DrawSettings.
      g.Clear(DrawSettings.Instance.BackgroundColor);
      Pen pen = new Pen(Color.Black, (float)pipeLineSizeUpDown.Value);
      if (ViewInterface.ActiveSubgrid != null)
        pen.Color = ViewInterface.ActiveSubgrid.color;
      g.DrawLine(pen, new Point(0, pbxPipeLine.Height / 2), new Point(pbxPipeLine.Width, pbxPipeLine.Height / 2));
      pen.Dispose();
    }

    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.Refresh();
    }


    /// <summary>
    /// Shared Paint handler for the symbol previews; it picks the shape from the Tag string each
    /// picture box gets in the designer, inside the client area inset by 5 pixels on every side.
    /// </summary>
    private void ClrPbx_Paint(object sender, PaintEventArgs e)
    {
      PictureBox pb = sender as PictureBox;
      Rectangle rec = pb.ClientRectangle;
      rec.Inflate(-5, -5);

      // Corners in the order top-left, bottom-right, top-right, bottom-left, so the polygon
      // crosses itself and draws the valve's two triangles meeting in the center.
      Point[] verticePoints = new Point[]
      {
        rec.Location,
        new Point(rec.X + rec.Width, rec.Y + rec.Height),
        new Point(rec.X + rec.Width, rec.Y),
        new Point(rec.X, rec.Y + rec.Height)
      };

      // Upward-pointing triangle for height nodes: both bottom corners and the middle of the top
      // edge.
      PointF[] verticePointsHeightNode = new PointF[]
      {
        new PointF(rec.X, rec.Y + rec.Height),
        new PointF(rec.X + rec.Width, rec.Y + rec.Height),
        new PointF(rec.X + 0.5f * rec.Width, rec.Y),
      };

      // Five-point house shape for consumers: a roof peak on the top middle over a box spanning
      // the lower half.
      Point[] consumerPoints = new Point[]
      {
        new Point(rec.X, (int)(rec.Y + 0.5 * rec.Height)),  //links
        new Point((int)(rec.X + 0.5 * rec.Width), rec.Y),  //midden boven
        new Point(rec.X + rec.Width, (int)(rec.Y + 0.5 * rec.Height)),  //rechts
        new Point(rec.X + rec.Width, rec.Y + rec.Height),  //rechts onder
        new Point(rec.X, rec.Y + rec.Height),  //links onder
      };


      Graphics g = e.Graphics;
      g.SmoothingMode = SmoothingMode.AntiAlias;
      String tag = (String)pb.Tag;

      // Placeholder only; every case assigns its own new pen and brush, which the Dispose calls at
      // the end release.
      Pen pen = Pens.AliceBlue;
      Brush brush = Brushes.AliceBlue;

      g.Clear(DrawSettings.Instance.BackgroundColor);

      switch (tag)
      {
        case "stationopen":
          {
            // Pen widths are twice the spinner value, so a station line size of 1.5 draws a
            // 3-pixel outline.
            pen = new Pen(_stationOpenClr, (float)(2 * stationLineSizeUpDown.Value));
            g.DrawRectangle(pen, rec);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "stationclosed":
          {
            pen = new Pen(_stationClosedClr, (float)(2 * stationLineSizeUpDown.Value));
            g.DrawRectangle(pen, rec);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "compressoropen":
          {
            pen = new Pen(_compressorOpenClr, (float)(2 * stationLineSizeUpDown.Value));
            g.DrawRectangle(pen, rec);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "compressorclosed":
          {
            pen = new Pen(_compressorClosedClr, (float)(2 * stationLineSizeUpDown.Value));
            g.DrawRectangle(pen, rec);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "valveopen":
          {
            pen = new Pen(_valveOpenClr, (float)(2 * valveLineSizeUpDown.Value));
            g.DrawPolygon(pen, verticePoints);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "valveclosed":
          {
            pen = new Pen(_valveClosedClr, (float)(2 * valveLineSizeUpDown.Value));
            // Closed valves are filled and open valves only outlined; the same outline-versus-fill
            // difference separates consumers from profile consumers.
            g.DrawPolygon(pen, verticePoints);
            brush = new SolidBrush(pen.Color);
            g.FillPolygon(brush, verticePoints);
            break;
          }
        case "consumer":
          {
            // Consumers and height nodes have no line-width spinner, so their width comes from the
            // stored DrawSettings value.
            pen = new Pen(_consumerClr, (2 * DrawSettings.Instance.ConsumerLineSize));
            g.DrawPolygon(pen, consumerPoints);
            brush = new SolidBrush(pen.Color);
            g.FillPolygon(brush, consumerPoints);
            break;
          }
        case "profileconsumer":
          {
            pen = new Pen(_profileConsumerClr, (float)(2 * profileConsumerLineSizeUpDown.Value));
            g.DrawPolygon(pen, consumerPoints);
            brush = new SolidBrush(pen.Color);
            break;
          }
        case "heightnode":
          {
            pen = new Pen(_heightNodeClr, (2 * DrawSettings.Instance.HeightNodeLineSize));
            g.DrawPolygon(pen, verticePointsHeightNode);
            brush = new SolidBrush(pen.Color);
            g.FillPolygon(brush, verticePointsHeightNode);
            break;
          }
        case "node":
          {

            // The node preview follows the active subgrid's color like the pipe preview and is
            // never filled.
            pen = new System.Drawing.Pen(Color.Black, (float)(2 * nodeLineSizeUpDown.Value));
            if (ViewInterface.ActiveSubgrid != null)
              pen.Color = ViewInterface.ActiveSubgrid.color;
            g.DrawEllipse(pen, rec);
            brush = new SolidBrush(pen.Color);

            break;
          }
        default:
          {
            pen = new Pen(Color.Black);
            brush = new SolidBrush(pen.Color);
            break;
          }
      }

      pen.Dispose();
      brush.Dispose();
    }

    #endregion

    #region database stuf

    /// <summary>
    /// Only when the code differs from the stored language and the user confirms with OK does this
    /// change Directories.Language and return true, which makes the caller restart the application.
    /// </summary>
    private bool SwitchLanguage(string language_code)
    {
      Directories dirs = Directories.Instance;

      if (!dirs.Language.Equals(language_code) && (MessageBox.Show(DalvaNex.Properties.Messages.OptionsForm1, DalvaNex.Properties.Messages.OptionsForm2, MessageBoxButtons.OKCancel) == DialogResult.OK))
      {

        // Rewrites the manual path's language suffix: switching from "nl" to "en" turns a manual
        // ending in "- nl.pdf" into one ending in "- en.pdf"; other manual paths stay as they are.
        string sourceFileLanguage = String.Format("- {0}.pdf", dirs.Language.ToLower());
        string sourceFilePath = String.Format("- {0}.pdf", language_code.ToLower());

        if (dirs.Manual.ToLower().EndsWith(sourceFileLanguage))
        {
          string newPath = (dirs.Manual).Replace(sourceFileLanguage, sourceFilePath);
          dirs.Manual = newPath;
        }

        dirs.Language = language_code;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Copies every tab's controls into the settings objects in memory; the caller persists them
    /// through Save afterwards.
    /// </summary>
    private void UpdateAll()
    {
      //Gas settings:
      Gas gas = (Gas)gasBindingSource.DataSource;
      // The bound gas object is copied into the program-wide default gas.
      Gas.CopyToDefaultGas(gas);
      
      //use energy calculation
      Properties.Settings.Default.UseEnergy = this.field_UseEnergy.Checked;
      
      // Runs before SwitchLanguage in both OK and Apply, so the manual path rewritten there is not
      // overwritten by the text box value.
      UpdateDirectories();

      UpdateUnits();

      UpdateSizeValues();

      UpdateColors();

      UpdateIDLabels();

      UpdateBackgroundOptions();
      
      Properties.Settings.Default.OpenWeatherAPIKey = this.fieldOpenWeatherAPIKey.Text;
      Properties.Settings.Default.GoogleAPIKey = this.fieldGoogleAPIKey.Text;
    }

    /// <summary>
    /// Builds property paths from the unit enum's name, such as "DayTemperature.Celsius", so each
    /// enum member name must match a property on the temperature and length types.
    /// </summary>
    private void SetDatabindingUnits()
    {
      // Clears first because Apply calls this again; adding a second binding for the same Text
      // property would throw.
      temperatuurTextBox.DataBindings.Clear();
      gasTemperatuurTextBox.DataBindings.Clear();
      toleranceTextBox.DataBindings.Clear();
      profileMaxDistanceTextBox.DataBindings.Clear();
      referentieHoogteTextBox.DataBindings.Clear();

      string temperatureUnitDescriptor = "DayTemperature." + opt.TemperatureUnits.ToString();

      // Values show with two decimals, and OnPropertyChanged pushes every edit into the working
      // copy at once instead of on leaving the box.
      temperatuurTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, temperatureUnitDescriptor, true,
         DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
      temperatuurLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm10, Temperature.UnitString(opt.TemperatureUnits));

      temperatureUnitDescriptor = "GasTemperature." + opt.TemperatureUnits.ToString();

      gasTemperatuurTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, temperatureUnitDescriptor, true,
     DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
      gasTemperatuurLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm11, Temperature.UnitString(opt.TemperatureUnits));

      //textbox nauwkeurigheid met % teken
      nauwkeurigheidLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm12, "%");

      string lengthUnitNrm = "ConnectivityTolerance." + opt.LengthUnits.ToString();
      toleranceTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, lengthUnitNrm, true,
       DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
      toleranceLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm13, Length.UnitString(opt.LengthUnits));

      lengthUnitNrm = "ProfileTolerance." + opt.LengthUnits.ToString();
      profileMaxDistanceTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, lengthUnitNrm, true,
    DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
      profileMaxDistanceLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm17, Length.UnitString(opt.LengthUnits));

      lengthUnitNrm = "RefHeight." + opt.LengthUnits.ToString();
      referentieHoogteTextBox.DataBindings.Add(new Binding("Text", capacityOptionsBindingSource, lengthUnitNrm, true,
       DataSourceUpdateMode.OnPropertyChanged, null, "F2"));
      referentieHoogteLabel.Text = string.Format(DalvaNex.Properties.Messages.CalculateCapacityForm26, Length.UnitString(opt.LengthUnits));
      this.EnableFormatting();
    }

    #region Language settings
    private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // Only records the choice; the switch, confirmation and restart wait for OK or Apply.
      _selectedLanguage = (String)((ComboBox)sender).SelectedValue;
    }
    #endregion

    #region Folder settings

    /// <summary>
    /// The current path seeds the folder dialog; a confirmed choice updates the text box, whose
    /// TextChanged handler refreshes the tooltips.
    /// </summary>
    private void btnLogDir_Click(object sender, EventArgs e)
    {
      folderBrowserDialog1.SelectedPath = edtLogDir.Text;
      if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
        edtLogDir.Text = folderBrowserDialog1.SelectedPath;
    }

    private void btnImportDir_Click(object sender, EventArgs e)
    {
      folderBrowserDialog1.SelectedPath = edtImportDir.Text;
      if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
        edtImportDir.Text = folderBrowserDialog1.SelectedPath;
    }
    /// <summary>
    /// Assigns the text only when the chosen folder differs, so an unchanged choice fires no
    /// TextChanged.
    /// </summary>
    private void btnMapDir_Click(object sender, EventArgs e)
    {
      folderBrowserDialog1.SelectedPath = edtMapDir.Text;
      DialogResult dr = folderBrowserDialog1.ShowDialog();
      if (dr == DialogResult.OK && !edtMapDir.Text.Equals(folderBrowserDialog1.SelectedPath))
      {
        edtMapDir.Text = folderBrowserDialog1.SelectedPath;
      }
    }

    private void localMapsDirButton_Click(object sender, EventArgs e)
    {
      folderBrowserDialog1.SelectedPath = localMapDirField.Text;
      DialogResult dr = folderBrowserDialog1.ShowDialog();
      if (dr == DialogResult.OK && !localMapDirField.Text.Equals(folderBrowserDialog1.SelectedPath))
      {
        localMapDirField.Text = folderBrowserDialog1.SelectedPath;
      }
    }
    private void btnCompanySettingsDir_Click(object sender, EventArgs e)
    {
      folderBrowserDialog1.SelectedPath = edtCompanySettingsDir.Text;

      DialogResult dr = folderBrowserDialog1.ShowDialog();

      if (dr == DialogResult.OK && !edtCompanySettingsDir.Text.Equals(folderBrowserDialog1.SelectedPath))
      {
        edtCompanySettingsDir.Text = folderBrowserDialog1.SelectedPath;
      }
    }

    /// <summary>
    /// Splitting an unusable stored path throws; the empty catches let the dialog open with its
    /// defaults instead.
    /// </summary>
    private void btnManualDir_Click(object sender, EventArgs e)
    {
      try
      {
        openFileDialog1.FileName = Path.GetFileName(edtManualDir.Text);
        openFileDialog1.InitialDirectory = Path.GetDirectoryName(edtManualDir.Text);
      }
      catch (ArgumentException) { }
      catch (PathTooLongException) { }
      catch (NotSupportedException) { }
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
        edtManualDir.Text = openFileDialog1.FileName;
    }

    /// <summary>
    /// The dialog is seeded and compared against the stored license file, not the text box, so only
    /// a choice differing from the saved path updates the box and shows the message.
    /// </summary>
    private void btnLicenseFile_Click(object sender, EventArgs e)
    {
      Directories dirs = Directories.Instance;

      try
      {
        openFileDialog1.FileName = Path.GetFileName(dirs.LicenseFile);
        openFileDialog1.InitialDirectory = Path.GetDirectoryName(dirs.LicenseFile);
      }
      catch (ArgumentException) { }
      catch (PathTooLongException) { }
      catch (NotSupportedException) { }
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        if (!dirs.LicenseFile.Equals(openFileDialog1.FileName))
        {
          edtLicenseFile.Text = openFileDialog1.FileName;
          MessageBox.Show(DalvaNex.Properties.Messages.OptionsForm3);
        }
      }
    }

    #endregion Folder settings

    /// <summary>
    /// The button's DialogResult is OK, so the dialog closes after this handler returns; the
    /// restart happens only after everything is saved.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      UpdateAll();

      bool restart = SwitchLanguage(_selectedLanguage);

      Save();
      ViewInterface.InitializeMap();
      ViewInterface.RefreshThemes();

      if (restart)
      {
        Application.Restart();
      }
    }

    /// <summary>
    /// Same sequence as OK but the dialog stays open; rebinding picks up newly chosen units and the
    /// refresh redraws the previews.
    /// </summary>
    private void btnApply_Click(object sender, EventArgs e)
    {
      UpdateAll();

      bool restart = SwitchLanguage(_selectedLanguage);

      Save();
      ViewInterface.InitializeMap();
      ViewInterface.RefreshThemes();
      SetDatabindingUnits();
      this.Refresh();

      if (restart)
      {
        Application.Restart();
      }
    }

    /// <summary>
    /// Persists every settings singleton and the application settings, then copies the working
    /// copies back into the grid, replacing its capacity options and default profile definition.
    /// </summary>
    private void Save()
    {
      Directories.Instance.Save();
      DrawSettings.Instance.Save();
      ViewOptions.Instance.Save();
      BackgroundOptions.Instance.Save();
      IDLabelSettings.Instance.Save();
      Properties.Settings.Default.Save();

      _capacityOptions.CopyTo(grid.CapacityOptions);
      _lcdefProfileConsumer.CopyTo(grid.LCdefProfileConsumer);
    }


    /// <summary>
    /// Shared TextChanged handler of the path boxes that have one; it rewrites all tooltips so each
    /// shows its full path.
    /// </summary>
    private void edt_TextChanged(object sender, EventArgs e)
    {
      SetTooltips();
    }

    #endregion


    /// <summary>
    /// Builds the map index for the stored local map folder; the value in the local map text box is
    /// used only after it has been saved.
    /// </summary>
    private void UpdateWorldlIndexFile(object sender, EventArgs e)
    {

      if (!Directory.Exists(Directories.Instance.LocalMapDir))
      {
        MessageBox.Show("Map Index File bestaat niet.");
      }
      ViewInterface.Map.CreateIndexFile(Directories.Instance.LocalMapDir);


    }

    /// <summary>
    /// Dynamic modes lock the coordinate system to EPSG3857, the web-map projection, while Static
    /// frees it and disables the dynamic-mode and provider combos.
    /// </summary>
    private void comboBoxMapMode_SelectionChangeCommitted(object sender, EventArgs e)
    {
      BackgroundOptions bopt = BackgroundOptions.Instance;

      if ((DynamicMap.eMapModes)comboBoxMapMode.SelectedItem == DynamicMap.eMapModes.Static)
      {
        comboBoxDynamicMode.Enabled = false;
        comboBoxMapProvider.Enabled = false;
        comboBoxMapCS.Enabled = true;
        EnableControl(comboBoxMapCS, bopt.MapModeSetting);
      }
      else
      {
        comboBoxDynamicMode.Enabled = true;
        comboBoxMapProvider.Enabled = true;
        comboBoxMapCS.SelectedItem = Conversion.eCoordinateSystem.EPSG3857;
        comboBoxMapCS.Enabled = false;

        EnableControl(comboBoxDynamicMode, bopt.DynamicModeSetting);
        EnableControl(comboBoxMapProvider, bopt.MapProviderSetting);
      }

    }

    #endregion


  }
}
