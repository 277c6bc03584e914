using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;
using IreneServices;
using TelviLia;

namespace GalroNo.Calculation.N1;

/// <summary>
/// The results of a station-outage (N-1) run: the first is the calculation with every station in
/// service, each further one the calculation with one group of stations out. Selecting a result
/// puts it on the sub-grid and redraws the calculation themes; a right click highlights the
/// stations that are out in it.
/// </summary>
public class N1ResultCalculationViewModel : ViewModelBase
{
    private readonly IIreneService _service;
    private readonly N_1.N_1Calculation _calculation;
    private readonly ISubGrid _subGrid;
    private ISubGridResult? _selectedResult;

    public N1ResultCalculationViewModel(IIreneService service, N_1.N_1Calculation calculation, ISubGrid subGrid, double relevantPressure_Pa)
    {
        _service = service;
        _calculation = calculation;
        _subGrid = subGrid;
        RelevantPressure_Pa = relevantPressure_Pa;
        MouseRightButtonUpCommand = new RelayCommand(HighlightOutage, () => SelectedResult != null);
    }

    public ObservableCollection<ISubGridResult> Results => _calculation.Results;

    /// <summary>
    /// The pressure at which the capacity of the results is judged.
    /// </summary>
    public double RelevantPressure_Pa { get; }

    public ISubGridResult? SelectedResult
    {
        get => _selectedResult;
        set
        {
            if (SetProperty(ref _selectedResult, value) && value != null && _subGrid != null)
            {
                _subGrid.UpdateResults(value);
                _service?.RefreshCalculationThemes();
            }
        }
    }

    public ICommand MouseRightButtonUpCommand { get; }

    /// <summary>
    /// The stations of the outage group of the selected result (result n is group n - 1).
    /// </summary>
    public IList<IStation> OutagedStations
    {
        get
        {
            int group = SelectedResult == null ? -1 : Results.IndexOf(SelectedResult) - 1;
            return _calculation.StatGroups.Where(g => g.Value == group).Select(g => g.Key).ToList();
        }
    }

    private void HighlightOutage()
    {
        foreach (var station in OutagedStations)
        {
            _service?.HiLiteObject(station);
        }
    }
}
