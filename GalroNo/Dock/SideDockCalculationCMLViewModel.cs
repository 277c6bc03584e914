/*
 * Keeps a CML calculation side dock in step with the service grid and with the application-wide
 * active subgrid. Setting Grid starts a cascade: it loads the subgrid list and capacity options,
 * the list selects its first subgrid, and that choice is written to GlobalActiveSubGrid. Changes
 * raised by GlobalActiveSubGrid come back in through an async event handler, so the global holder
 * and this view model share one active subgrid. The five visibility flags are plain bindable
 * toggles that start true and are not saved to settings.
 */
using ZaldeRex;

using GalroNo.Properties;
using GalroNo.View;
using GalroNo.ViewModel;

using IreneMVVMExtensions.Commands;

using IreneServices;

using EllaDex;

using TelviLia;

namespace GalroNo.Dock;
public class SideDockCalculationCMLViewModel : SideDockCalculationsViewModelBase
    {
    private ICapacityOptions _capacityOptions;
    private IGrid _grid;
    private IList<ISubGrid> _subGrids;
    private ISubGrid _activeSubGrid;
    private bool _networkParametersVisibility = true;
    private bool _calculationParameterVisibility = true;
    private bool _stationOptionsVisibility = true;
    private bool _cmlOptionsVisibility = true;
    private bool _performCalculationVisibility = true;

    /// <summary>
    /// only for DesignMode
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public SideDockCalculationCMLViewModel()
        : base()
        {
        // Designer sample data; the Obsolete attribute with error set to true turns any compiled
        // call of this constructor into a build error.
        ActiveSubGrid = new SubGrid() { NomPresId = "Net100", NominalPressure_Pa = 10000, Municipality = "Test" };
        SubGrids =
            [
                new SubGrid() { NomPresId = "Net100", NominalPressure_Pa = 10000, Municipality = "Test" },
                new SubGrid() { NomPresId = "Net200", NominalPressure_Pa = 20000, Municipality = "Test" }
            ];
        }

    public SideDockCalculationCMLViewModel(IIreneService service)
        {
        // The global value is captured before Grid is set, because setting Grid selects the first
        // subgrid and writes it to the global holder. Example: the global holds B and the grid's
        // first subgrid is A; after Grid is set the global holds A, and the next line restores B.
        // If the global was null, the fallback reads A, so A stays active.
        var globalActiveSubGrid = GlobalActiveSubGrid.ActiveSubGrid;
        Grid = service.Grid;
        ActiveSubGrid = globalActiveSubGrid ?? GlobalActiveSubGrid.ActiveSubGrid;
        // Removed again in CleanUpBeforeDestruction, which the finalizer also calls.
        GlobalActiveSubGrid.ActiveSubGridChanged.OnEventAsync += GlobalActiveSubGrid_ActiveSubGridChanged;
        }

    ~SideDockCalculationCMLViewModel()
        {
        CleanUpBeforeDestruction();
        }

    public override void CleanUpBeforeDestruction()
        {
        GlobalActiveSubGrid.ActiveSubGridChanged.OnEventAsync -= GlobalActiveSubGrid_ActiveSubGridChanged;
        }

    public bool NetWorkParametersVisibility
        {
        get => _networkParametersVisibility;
        set => SetProperty(ref _networkParametersVisibility, value);
        }

    public bool CalculationParameterVisibility
        {
        get => _calculationParameterVisibility;
        set => SetProperty(ref _calculationParameterVisibility, value);
        }

    public bool StationOptionsVisibility
        {
        get => _stationOptionsVisibility;
        set => SetProperty(ref _stationOptionsVisibility, value);
        }

    public bool CmlOptionsVisibility
        {
        get => _cmlOptionsVisibility;
        set => SetProperty(ref _cmlOptionsVisibility, value);
        }

    public bool PerformCalculationVisibility
        {
        get => _performCalculationVisibility;
        set => SetProperty(ref _performCalculationVisibility, value);
        }

    public ICapacityOptions CapacityOptions
        {
        get => _capacityOptions;
        private set => SetProperty(ref _capacityOptions, value);
        }

    public IGrid Grid
        {
        get => _grid;
        set
            {
            // Only a changed grid reloads subgrids and options, and that reload goes on to reset
            // ActiveSubGrid.
            if (SetProperty(ref _grid, value))
                {
                SubGrids = Grid.SubGrids;
                CapacityOptions = Grid.CapacityOptions;
                }
            }
        }

    public IList<ISubGrid> SubGrids
        {
        get => _subGrids;
        private set
            {
            if (SetProperty(ref _subGrids, value))
                {
                // An empty subgrid list makes the active subgrid null.
                ActiveSubGrid = SubGrids.FirstOrDefault();
                }
            }
        }

    public ISubGrid ActiveSubGrid
        {
        get => _activeSubGrid;
        set
            {
            // The global holder is written only on a real change, so a global event that hands
            // back the same subgrid stops here instead of echoing back.
            if (SetProperty(ref _activeSubGrid, value))
                {
                GlobalActiveSubGrid.ActiveSubGrid = _activeSubGrid;
                }
            }
        }

    private void SaveCalculationHash()
        {
        // With UseAllSubgrids off, only the active subgrid gets a new CMLHash; otherwise each
        // subgrid of the grid does. The cast needs the concrete SubGrid type.
        if (!Grid.CapacityOptions.UseAllSubgrids)
            {
            ((SubGrid)ActiveSubGrid).CMLHash = GridTools.GetHashForSubGrid(Grid, ActiveSubGrid);
            }
        else
            {
            foreach (var activeSubGrid in Grid.SubGrids)
                {
                ((SubGrid)activeSubGrid).CMLHash = GridTools.GetHashForSubGrid(Grid, activeSubGrid);
                }
            }
        }

    private Task GlobalActiveSubGrid_ActiveSubGridChanged(ISubGrid sg)
        {
        ActiveSubGrid = sg;

        return Task.CompletedTask;
        }
    }
