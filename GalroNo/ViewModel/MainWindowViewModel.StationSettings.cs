/*
 * Drives the station colouring theme: it exposes one command per theme, a grouped list of themes
 * for the UI, and the settings for station labels and scaling. FillStationThemes builds the list
 * from a fixed table, picks the saved or first theme, and listens for selection changes. Picking
 * an item sets ActiveThemeStation, which runs that item's command and stores its name in the user
 * settings. The command builds a theme object and assigns it to ActiveSTheme, which passes it to
 * IreneVisual and refreshes the drawing and any open station legend.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

using ZaldeRex;

using LordeRel;
using LordeRel.Themes;

using GalroNo.Services;
using GalroNo.Utilities;

using IreneMVVMExtensions.Commands;

using irenewpf.ViewModel;

namespace GalroNo.ViewModel;
public partial class MainWindowViewModel
{
    /// <summary>
    /// Each getter returns a new RelayCommand on every read. The command can run only while
    /// IreneVisual exists.
    /// </summary>
    public ICommand ShowStationNoneThemeCommand
    {
        get { return new RelayCommand(ShowStationNoneTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationFlowThemeCommand
    {
        get { return new RelayCommand(ShowStationFlowTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationEnergyThemeCommand
    {
        get { return new RelayCommand(ShowStationEnergyTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationOutletPressureThemeCommand
    {
        get { return new RelayCommand(ShowStationOutletPressureTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationInletPressureThemeCommand
    {
        get { return new RelayCommand(ShowStationInletPressureTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationInletPressureToLowThemeCommand
    {
        get { return new RelayCommand(ShowStationInletPressureToLowTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationLimitedStateThemeCommand
    {
        get { return new RelayCommand(ShowStationLimitedStateTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationCapacityThemeCommand
    {
        get { return new RelayCommand(ShowStationCapacityTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationStateThemeCommand
    {
        get { return new RelayCommand(ShowStationStateTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationSupplyThemeCommand
    {
        get { return new RelayCommand(ShowStationSupplyTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationCMLThemeCommand
    {
        get { return new RelayCommand(ShowStationCMLTheme, () => IreneVisual != null); }
    }
    public ICommand ShowStationMLThemeCommand
    {
        get { return new RelayCommand(ShowStationMLTheme, () => IreneVisual != null); }
    }


    /// <summary>
    /// These three commands also need an active station theme, so they stay disabled until a theme
    /// has been applied.
    /// </summary>
    public ICommand ToggleStationThemeTextCommand
    {
        get { return new RelayCommand(ToggleStationThemeText, () => IreneVisual?.ActiveStationTheme != null); }
    }
    public ICommand ToggleStationScalingCommand
    {
        get { return new RelayCommand(ToggleStationScaling, () => IreneVisual?.ActiveStationTheme != null); }
    }
    public ICommand ShowStationLegendWindowCommand
    {
        get { return new RelayCommand(ShowStationLegendWindow, () => IreneVisual?.ActiveStationTheme != null); }
    }
    public bool IsStationTextEnabled
    {
        get
        {
            return _enableStationText;
        }
        set
        {
            // The value is written to the user settings and saved only when SetProperty reports a
            // real change. Setting this property does not redraw; ToggleStationThemeTextCommand
            // applies it to IreneVisual.
            if (SetProperty(ref _enableStationText, value))
            {
                Properties.Settings.Default.MV_StationTextEnabled = _enableStationText;
                Properties.Settings.Default.Save();
            }
        }
    }
    public bool IsStationScalingEnabled
    {
        get
        {
            return _enableStationScaling;
        }
        set
        {
            // The value is saved only when it changes. ToggleStationScalingCommand applies it to
            // the drawing.
            if (SetProperty(ref _enableStationScaling, value))
            {
                Properties.Settings.Default.MV_StationScalingEnabled = _enableStationScaling;
                Properties.Settings.Default.Save();
            }
        }
    }

    /// <summary>
    /// This is the view over the list built by FillStationThemes. It stays null until that method
    /// runs.
    /// </summary>
    public ICollectionView StationThemes { get; private set; } 
    
    public ThemeItem ActiveThemeStation
    {
        get { return _activeThemeStation; }
        set
        {
            // The value must not be null: after a change, the setter runs its command, which
            // applies the theme, and saves its display name under TH_Stations.
            if (SetProperty(ref _activeThemeStation, value))
            {
                _activeThemeStation.Command.Execute(null);

                Properties.Settings.Default.TH_Stations = _activeThemeStation.Name;
                Properties.Settings.Default.Save();
            }
        }
    }

    /// <summary>
    /// Actief station thema van IreneFlow
    /// </summary>
    public Theme ActiveSTheme
    {
        // The value is read through from IreneVisual and is null while no visual is loaded.
        get => IreneVisual?.ActiveStationTheme;
        set
        {
            if (IreneVisual != null)
            {
                // The refresh and legend update run only when a theme was already active. The
                // first theme assigned is stored without a redraw. If IreneVisual is null, the
                // value is dropped.
                var refreshStation = IreneVisual.ActiveStationTheme != null;
                IreneVisual.ActiveStationTheme = value;
                if (refreshStation)
                {
                    IreneVisual.RefreshStationTheme(forceRefresh: true);
                    UpdateStationLegend();
                }
            }
        }
    }

    private void FillStationThemes()
    {
        // Each row holds a resource key for the display name, a resource key for the group, the
        // command that applies the theme, and an enabled flag. The Where step drops the two rows
        // marked false, so the view holds nine items. The Select step turns both keys into text
        // through the resource manager.
        var themeItems = new (string Name, string Group, ICommand Command, bool IsEnabled)[]
        {
            ("VM_MWThemeStation", "VM_MWThemeGroup01", ShowStationNoneThemeCommand, true),
            ("VM_MWThemeStationCapacity", "VM_MWThemeGroup01", ShowStationCapacityThemeCommand, true),
            ("VM_MWThemeStationState", "VM_MWThemeGroup01", ShowStationStateThemeCommand, true),
            ("VM_MWThemeStationFlow", "VM_MWThemeGroup02", ShowStationFlowThemeCommand, true),
            ("VM_MWThemeStationEnergy", "VM_MWThemeGroup02", ShowStationEnergyThemeCommand, true),
            ("VM_MWThemeStationLimiting", "VM_MWThemeGroup02", ShowStationLimitedStateThemeCommand, true),
            ("VM_MWThemeStationUpstreamPressure", "VM_MWThemeGroup02", ShowStationInletPressureThemeCommand, true),
            ("VM_MWThemeStationLowUpstreamPressure", "VM_MWThemeGroup02", ShowStationInletPressureToLowThemeCommand, true),
            ("VM_MWThemeStationDownstreamPressure", "VM_MWThemeGroup02", ShowStationOutletPressureThemeCommand, true),
            ("VM_MWThemeStationCML", "VM_MWThemeGroup04", ShowStationCMLThemeCommand, false),
            ("VM_MWThemeStationML", "VM_MWThemeGroup04", ShowStationMLThemeCommand, false)
        }
        .Where(data => data.IsEnabled)
        .Select(data => new ThemeItem() { Name = Properties.Resources.ResourceManager.GetString(data.Name), Group = Properties.Resources.ResourceManager.GetString(data.Group), Command = data.Command, IsEnabled = data.IsEnabled })
        .ToList();

        var cvs = new CollectionViewSource()
        {
            Source = themeItems
        };
        // The view over the item list is exposed so the UI can group, select and move through the
        // themes.
        StationThemes = cvs.View;
        // The saved theme name is matched against the localized display names. If nothing matches,
        // the first enabled item is used, which is the first item because disabled rows were
        // already removed. The backing field is set directly so that startup neither runs the
        // theme command nor writes the setting again.
        this._activeThemeStation = themeItems.FirstOrDefault(th => th.Name.Equals(Properties.Settings.Default.TH_Stations)) ?? themeItems.FirstOrDefault(th => th.IsEnabled);
        // The current item is moved before CurrentChanged is subscribed, so this first move does
        // not reach the ActiveThemeStation setter.
        StationThemes.MoveCurrentTo(this._activeThemeStation);

        StationThemes.CurrentChanged += StationThemes_CurrentChanged;
    }

    private void StationThemes_CurrentChanged(object sender, EventArgs e)
    {
        // A selection change in the view is routed through the property setter, which applies and
        // saves the theme.
        ActiveThemeStation = (ThemeItem)StationThemes.CurrentItem;
    }

    private void ToggleStationThemeText()
    {
        // The flag is copied before the refresh because RefreshStationThemeText reads it from
        // IreneVisual.
        IreneVisual.ShowStationThemeText = IsStationTextEnabled;
        IreneVisual.RefreshStationThemeText();
    }
    private void ToggleStationScaling()
    {
        // The redraw runs only when the visual's scaling flag differs from the view-model flag.
        if (IreneVisual.ShowStationScaling != IsStationScalingEnabled)
        {
            IreneVisual.ShowStationScaling = IsStationScalingEnabled;
            IreneVisual.RefreshStationTheme(false);
        }
    }
    private void ShowStationNoneTheme()
    {
        ActiveSTheme = new StationNoneTheme(ActiveSubGrid);
    }
    private void ShowStationCapacityTheme()
    {
        ActiveSTheme = new StationCapacityTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowStationFlowTheme()
    {
        ActiveSTheme = new StationFlowTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowStationEnergyTheme()
    {
        ActiveSTheme = new StationEnergyTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowStationOutletPressureTheme()
    {
        ActiveSTheme = new StationDownStreamPressureTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowStationInletPressureTheme()
    {
        ActiveSTheme = new StationUpstreamPressureTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }
    private void ShowStationInletPressureToLowTheme()
    {
        ActiveSTheme = new StationLowUpstreamPressureTheme(ActiveSubGrid);
    }

    private void ShowStationSupplyTheme()
    {
        ActiveSTheme = new PipelineSupplyTheme(ActiveSubGrid, IreneDraw.NumberOfThemeColors);
    }

    private void ShowStationLimitedStateTheme()
    {
        // Unlike most station themes, this one and StationStateTheme are applied only when a
        // subgrid is active. Otherwise the call leaves the current theme in place.
        if (HasActiveSubgrid)
        {
            ActiveSTheme = new StationLimitedTheme(ActiveSubGrid);
        }
    }
    private void ShowStationStateTheme()
    {
        if (HasActiveSubgrid)
        {
            ActiveSTheme = new StationStateTheme(ActiveSubGrid);
        }
    }
    private void ShowStationCMLTheme()
    {
        throw new NotImplementedException(Properties.Resources.ERR_NotImplemented);
    }
    private void ShowStationMLTheme()
    {
        throw new NotImplementedException(Properties.Resources.ERR_NotImplemented);
    }

    private void ShowStationLegendWindow()
    {
        // Opens the station legend when none is shown, and closes it otherwise. The Closed handler
        // clears the field so the next call opens a new window.
        if (_stationLegenda == null)
        {
            _stationLegendViewModel = new LegendViewModel(ActiveSTheme, Properties.Resources.L_Station);

            _stationLegenda = new GalroNo.View.LegendView(_stationLegendViewModel)
            {
                Owner = Application.Current.MainWindow
            };
            _stationLegenda.Closed += (a, b) => _stationLegenda = null;
            // Slot 1 is used for the station legend, next to the pipeline legend in slot 0.
            SetLegendaLocation(_stationLegenda, 1);

            _stationLegenda.Show();
        }
        else
        {
            _stationLegenda.Close();
        }
    }

    private void UpdateStationLegend()
    {
        // The update does nothing when no station legend is open. Otherwise a new LegendViewModel
        // for the current ActiveSTheme replaces the window's DataContext on the window's thread.
        if (_stationLegenda == null) return;

        EllaDex.AsyncUtils.DispatcherIfNecessaryFast(() =>
        {
            _stationLegenda.DataContext = new LegendViewModel(ActiveSTheme, Properties.Resources.L_Station);
        });
    }
}
