using System.Windows.Input;

using ZaldeRex;

using GalroNo.Dock;

using IreneMVVMExtensions.Commands;

namespace GalroNo.ViewModel;

/// <summary>
/// The two side docks of the main window: the properties of the object selected on the map on
/// the left, the calculations on the right.
/// </summary>
public partial class MainWindowViewModel
{
    private IIreneObject _selectedIreneVisual;

    public MainWindowViewModel()
    {
        SideDockLeft = new SideDock("Properties", DockSide.Left, UndoRedo, GridService);
        SideDockRight = new SideDock("Calculations", DockSide.Right, UndoRedo, GridService);
        InitializeThemes();
    }

    /// <summary>
    /// Fills the theme lists; the pieces that hold the themes implement it.
    /// </summary>
    partial void InitializeThemes();

    /// <summary>
    /// The object selected on the map; the properties dock shows it, on the service of the
    /// current grid (the docks are made before there is one).
    /// </summary>
    public IIreneObject SelectedIreneVisual
    {
        get => _selectedIreneVisual;
        set
        {
            if (SetProperty(ref _selectedIreneVisual, value))
            {
                SideDockLeft.SetIreneService(GridService);
                SideDockLeft.SetDockView(value == null ? new Prop0Data() : value);
            }
        }
    }

    public SideDock SideDockLeft { get; }

    public SideDock SideDockRight { get; }

    /// <summary>
    /// Opens the calculation dock on the current grid.
    /// </summary>
    public ICommand ShowCalculationsCommand => new RelayCommand(ShowCalculations, () => Grid != null);

    private void ShowCalculations()
    {
        SideDockRight.SetIreneService(GridService);
        SideDockRight.SetDockView(new SideDockCalculationData(Grid, IreneVisual, FileName, GridService));
    }
}
