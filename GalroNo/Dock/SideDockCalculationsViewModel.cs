using System.Windows;
using System.Windows.Input;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Dock;

/// <summary>
/// The calculation side dock: the user picks a calculation and its panel is shown below. The
/// panel works on the grid and service of the SideDockCalculationData it was opened with.
/// </summary>
public class SideDockCalculationsViewModel : ViewModelBase, ISideDockCalculationsViewModelBase
{
    public const string Capacity = "Capacity";
    public const string CML = "CML";

    private readonly SideDockCalculationData _data;
    private FrameworkElement _calculationView;

    public SideDockCalculationsViewModel(SideDockCalculationData data, string dockSide, string selectedCalc)
    {
        _data = data;
        DockSide = dockSide;
        RefreshProperties(selectedCalc);
    }

    public string DockSide { get; }

    /// <summary>
    /// The name of the calculation shown; "Empty" while none is.
    /// </summary>
    public string CurrentCalculationView { get; private set; }

    public FrameworkElement CalculationView
    {
        get => _calculationView;
        private set => SetProperty(ref _calculationView, value);
    }

    public ICommand ShowCapacityCommand => new RelayCommand(() => RefreshProperties(Capacity));

    public ICommand ShowCMLCommand => new RelayCommand(() => RefreshProperties(CML));

    /// <summary>
    /// Shows the named calculation with a fresh panel, after the old one let go of its events.
    /// </summary>
    public void RefreshProperties(string calculation)
    {
        (CalculationView?.DataContext as ISideDockCalculationsViewModelBase)?.CleanUpBeforeDestruction();
        CurrentCalculationView = calculation;
        CalculationView = calculation switch
        {
            Capacity => new SideDockCalculationCapacityUserControl { DataContext = new SideDockCalculationCapacityViewModel(_data.IreneService) },
            CML => new SideDockCalculationCMLUserControl { DataContext = new SideDockCalculationCMLViewModel(_data.IreneService) },
            _ => null,
        };
    }

    public override void CleanUpBeforeDestruction()
    {
        base.CleanUpBeforeDestruction();
        (CalculationView?.DataContext as ISideDockCalculationsViewModelBase)?.CleanUpBeforeDestruction();
    }
}
