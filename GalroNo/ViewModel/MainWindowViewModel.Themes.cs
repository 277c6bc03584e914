/*
 * Lets the main window pick the pipeline theme the map draws and keeps the pipeline text and
 * scaling switches across sessions. Every theme command and the ActivePTheme setter work through
 * the static map control IreneVisual, so they do nothing or stay disabled until that control
 * exists. The construction hook InitializeThemes fills the station theme lists. The legend fields
 * are shared with the pieces that open and update the legends.
 */
using System.Windows.Input;

using LordeRel.Themes;

using GalroNo.Utilities;
using GalroNo.View;

using IreneMVVMExtensions.Commands;

using irenewpf.ViewModel;

namespace GalroNo.ViewModel;

/// <summary>
/// The pipeline theme that the map shows, its commands and switches, and the state of the theme
/// lists and legends; the station themes are in the StationSettings piece.
/// </summary>
public partial class MainWindowViewModel
{
    private LegendView _pipeLegenda;
    private LegendView _stationLegenda;
    private LegendViewModel _pipelineLegendViewModel;
    private LegendViewModel _stationLegendViewModel;
    /// <summary>
    /// These switches start from the saved settings when the view model is built. Their setters
    /// write changes back.
    /// </summary>
    private bool _enableStationText = Properties.Settings.Default.MV_StationTextEnabled;
    private bool _enableStationScaling = Properties.Settings.Default.MV_StationScalingEnabled;
    private ThemeItem _activeThemeStation;
    private bool _enablePipelineText = Properties.Settings.Default.MV_PipelineTextEnabled;
    private bool _enablePipelineScaling = Properties.Settings.Default.MV_PipelineScalingEnabled;

    /// <summary>
    /// Implements the partial hook that the constructor in the Docks piece calls after both side
    /// docks exist.
    /// </summary>
    partial void InitializeThemes()
    {
        FillStationThemes();
    }

    /// <summary>
    /// The pipeline theme on the map. Setting one redraws the pipelines and the open legend.
    /// </summary>
    public Theme ActivePTheme
    {
        // Null while no map control is set.
        get => IreneVisual?.ActivePipelineTheme;
        set
        {
            // Without a map control the setter does nothing and raises no change notification.
            // With one, the theme is stored on the map and the pipelines are redrawn before the
            // legend is updated, so the legend reflects the new theme.
            if (IreneVisual != null)
            {
                IreneVisual.ActivePipelineTheme = value;
                IreneVisual.RefreshPipelineTheme();
                UpdatePipelineLegend();
                RaisePropertyChanged();
            }
        }
    }

    public bool IsPipelineTextEnabled
    {
        get => _enablePipelineText;
        set
        {
            // Settings are written and saved only when SetProperty reports a change. Setting the
            // same value again does not touch the settings file.
            if (SetProperty(ref _enablePipelineText, value))
            {
                Properties.Settings.Default.MV_PipelineTextEnabled = _enablePipelineText;
                Properties.Settings.Default.Save();
            }
        }
    }

    public bool IsPipelineScalingEnabled
    {
        get => _enablePipelineScaling;
        set
        {
            if (SetProperty(ref _enablePipelineScaling, value))
            {
                Properties.Settings.Default.MV_PipelineScalingEnabled = _enablePipelineScaling;
                Properties.Settings.Default.Save();
            }
        }
    }

    /// <summary>
    /// Each read builds a new command. These commands can run only once the map control exists.
    /// </summary>
    public ICommand ShowPipelineEnergyThemeCommand => new RelayCommand(ShowPipelineEnergyTheme, () => IreneVisual != null);
    public ICommand ShowPipelineFlowSpeedThemeCommand => new RelayCommand(ShowPipelineFlowSpeedTheme, () => IreneVisual != null);
    public ICommand ShowPipelineLooptijdThemeCommand => new RelayCommand(ShowPipelineLooptijdTheme, () => IreneVisual != null);
    /// <summary>
    /// This theme also needs an object selected on the map. It runs as an async command.
    /// </summary>
    public ICommand ShowPipelineVoedingThemeCommand => new AsyncCommand(ShowPipelineVoedingTheme, () => IreneVisual != null && SelectedIreneVisual != null);
    public ICommand ShowPipelineDesignDifferenceThemeCommand => new RelayCommand(ShowPipelineDesignDifferenceTheme, () => IreneVisual != null);
    public ICommand ShowPipelineCMLThemeCommand => new RelayCommand(ShowPipelineCMLTheme, () => IreneVisual != null);
    public ICommand ShowPipelineMLThemeCommand => new RelayCommand(ShowPipelineMLTheme, () => IreneVisual != null);
    public ICommand ShowPipelineParticleTrackingThemeCommand => new RelayCommand(ShowPipelineParticleTrackingTheme, () => IreneVisual != null);
    /// <summary>
    /// Toggling text or scaling and opening the legend need a pipeline theme active on the map.
    /// </summary>
    public ICommand TogglePipelineThemeTextCommand => new RelayCommand(TogglePipelineThemeText, () => IreneVisual?.ActivePipelineTheme != null);
    public ICommand TogglePipelineScalingCommand => new RelayCommand(TogglePipelineScaling, () => IreneVisual?.ActivePipelineTheme != null);
    public ICommand ShowPipelineLegendWindowCommand => new RelayCommand(ShowPipelineLegendWindow, () => IreneVisual?.ActivePipelineTheme != null);
}
