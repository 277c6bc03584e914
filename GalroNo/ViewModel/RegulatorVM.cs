using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// One regulator with its table of valve positions and flows. The grid's selection reaches
/// SelectedValvePositions through SelectedValvePositionsChangedCommand.
/// </summary>
public class RegulatorVM : ViewModelBase
{
    private IEnumerable<double[]> _selectedValvePositions = [];

    public RegulatorVM(IRegulator regulator)
    {
        Regulator = regulator;
    }

    public IRegulator Regulator { get; }

    public IList<double[]> ValvePositions => Regulator.ValvePositionFlowTable;

    public IEnumerable<double[]> SelectedValvePositions
    {
        get => _selectedValvePositions;
        set => SetProperty(ref _selectedValvePositions, value);
    }

    public ICommand SelectionChangedCommand => new SelectedValvePositionsChangedCommand(this);
}
