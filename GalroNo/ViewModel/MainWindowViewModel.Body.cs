using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using ZaldeRex;

using LordeRel;

using IreneLicensing;
using IreneServices;
using IreneMVVMExtensions.Commands;

namespace GalroNo.ViewModel;

/// <summary>
/// The state of the main window: the grid and its active sub-grid, the map (IreneVisual), the
/// licence, the fence and the canvas colour. The side docks are in the Docks piece, the themes
/// in the Themes, PipeSettings and StationSettings pieces.
/// </summary>
public partial class MainWindowViewModel
{
    private static IGrid _grid;
    private static IIreneService _ireneService;

    private string _fileName = string.Empty;

    /// <summary>
    /// The product licence. The stand-in refuses everything, so the calculations that check it
    /// stop there and the licensed options stay off.
    /// </summary>
    public static License License { get; } = new License();

    /// <summary>
    /// The map control. The services reach it as their drawing surface.
    /// </summary>
    public static IreneDraw IreneVisual { get; set; }

    /// <summary>
    /// The grid being worked on; setting it puts it on the map, makes its first sub-grid the
    /// active one and gives the side docks a service on it.
    /// </summary>
    public static IGrid Grid
    {
        get => _grid;
        set
        {
            _grid = value;
            if (IreneVisual != null)
            {
                IreneVisual.Grid = value;
            }
            _ireneService = value == null ? null : new IreneService(value, IreneVisual);
            GlobalActiveSubGrid.ActiveSubGrid = value?.SubGrids.FirstOrDefault();
        }
    }

    /// <summary>
    /// Adds, deletes and redraws objects of the grid on the map; null while there is no grid.
    /// </summary>
    public static IIreneService GridService => _ireneService;

    public ISubGrid ActiveSubGrid
    {
        get => GlobalActiveSubGrid.ActiveSubGrid;
        set
        {
            GlobalActiveSubGrid.ActiveSubGrid = value;
            RaisePropertyChanged(nameof(ActiveSubGrid), nameof(HasActiveSubgrid));
        }
    }

    public bool HasActiveSubgrid => ActiveSubGrid != null;

    public string FileName
    {
        get => _fileName;
        set => SetProperty(ref _fileName, value);
    }

    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            if (SetProperty(ref _selectedTabIndex, value))
            {
                Properties.Settings.Default.MV_SelectedTabIndex = value;
                Properties.Settings.Default.Save();
            }
        }
    }

    public static event Action CanvasColorChanged;

    /// <summary>
    /// The background of the map.
    /// </summary>
    public static SolidColorBrush CanvasColor
    {
        get => _canvasColor;
        set
        {
            _canvasColor = value;
            IreneDraw.BackgroundColor = value;
            CanvasColorChanged?.Invoke();
        }
    }

    #region Fence
    public static event Action FenceEnabled;

    public static event Action FenceDisabled;

    /// <summary>
    /// A fence needs at least three points.
    /// </summary>
    public static bool IsFenceEnabled() => IreneVisual?.FenceCoordinates.Count > 2;

    /// <summary>
    /// The map calls this after a fence point was added or the fence removed.
    /// </summary>
    public static void NotifyFenceChanged()
    {
        if (IsFenceEnabled())
        {
            FenceEnabled?.Invoke();
        }
        else
        {
            FenceDisabled?.Invoke();
        }
    }
    #endregion

    #region Themes and legends
    /// <summary>
    /// Redraws the layers of the map, recomputing the theme limits when resetLimits is set.
    /// </summary>
    public static void RefreshThemes(bool resetLimits, bool refreshThemes)
    {
        IreneVisual?.RefreshAllLayers(resetLimits, refreshThemes);
    }

    /// <summary>
    /// Recomputes the limits of the themes from the current results and redraws them.
    /// </summary>
    public static void RefreshThemeLimits() => RefreshThemes(true, true);

    /// <summary>
    /// Puts a legend window at the right edge of the main window; slot 0 is the top place, each
    /// further slot is one legend lower.
    /// </summary>
    private static void SetLegendaLocation(Window legenda, int slot)
    {
        var main = Application.Current?.MainWindow;
        if (main == null) return;

        legenda.WindowStartupLocation = WindowStartupLocation.Manual;
        legenda.Left = main.Left + main.ActualWidth - 250;
        legenda.Top = main.Top + 100 + slot * 300;
    }
    #endregion
}
