/*
 * Runs a capacity calculation from a side dock: it gathers options, runs either the N-1
 * calculation or the TelviLia calculation on a worker task, and turns the integer result into
 * progress messages, log entries and warning boxes. One ConcurrentQueue of grid errors is shared
 * by the run, the calculation routines and the log dialog, and it is emptied at the start of each
 * run. IsBusy gates the start, stop and close commands, and a CancellationTokenSource created for
 * each run lets StopCalculating cancel it. Three panel flags are saved to user settings, and the
 * N-1 result window is kept as a single instance that restores saved results when it closes.
 */
using ZaldeRex;
using GalroNo.Calculation.N1;
using GalroNo.Properties;
using GalroNo.View;
using GalroNo.ViewModel;

using IreneMVVMExtensions.Commands;
using IreneMVVMExtensions.Interface;

using IreneServices;

using EllaDex;

using TelviLia;

using Serilog;

using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Input;


namespace GalroNo.Dock;
public class SideDockCalculationCapacityViewModel : SideDockCalculationsViewModelBase
    {
    /// <summary>
    /// Filled by StartCalculation and by the calculation routines running on a worker task, and
    /// read by the log dialog's view model.
    /// </summary>
    private readonly ConcurrentQueue<IGridError> errors = [];
    private IGrid _grid;
    private IIreneService _service;
    private IList<ISubGrid> _subGrids;
    private ICapacityOptions _capacityOptions;
    private bool _isBusy;
    private bool _fenceEnabled;
    private bool _showFullProgress;
    private bool _netVisibility = true;
    /// <summary>
    /// These three panel flags start from user settings, and their setters write them back.
    /// </summary>
    private bool _parameterVisibility = Properties.Settings.Default.SDC_ParameterVisibility;
    private bool _stationOptionsVisibility = Properties.Settings.Default.SDC_StationOptionsVisibility;
    private bool _n1OptionsVisibility = Properties.Settings.Default.SDC_N1OptionsVisibility;
    private bool _calculationVisibility = true;
    private bool _hasCalculationLog;
    private string _progressMessage;
    /// <summary>
    /// Exists only while a run is in progress and is null otherwise.
    /// </summary>
    private CancellationTokenSource cancellationTokenSource;
    /// <summary>
    /// Holds the open N-1 result window, or null; the window's Closed handler resets it.
    /// </summary>
    private N1ResultCalculationWindow _n1CalculationResultWindow;
    private bool _hasProgressMessage;
    private bool _useN1;
    private bool _useN1Fence;
    /// <summary>
    /// Built once from the service grid; holds the N-1 settings, results and saved initial results
    /// that this view model and the N-1 result window both use.
    /// </summary>
    private readonly N_1.N_1Calculation _N_1Calculation;
    /// <summary>
    /// Drukniveau voor de nominale capaciteit
    /// </summary>
    public double RelevantPressure_Pa { get; set; } = 100;
    /// <summary>
    /// only for DesignMode
    /// </summary>
    [Obsolete("use only for design mode", true)]
    public SideDockCalculationCapacityViewModel()
        : base() => SubGrids = [new SubGrid() { NomPresId = "Net100", NominalPressure_Pa = 10000, Municipality = "Test" }
, new SubGrid() { NomPresId = "Net200", NominalPressure_Pa = 20000, Municipality = "Test" }];

    public SideDockCalculationCapacityViewModel(IIreneService service)
      : base()
        {
        _service = service;
        // RefreshCalculationThemes runs after each run that reaches the result mapping;
        // CleanUpBeforeDestruction unsubscribes it.
        Calculated += _service.RefreshCalculationThemes;
        Grid = _service.Grid;

        // Uses the service grid as it is at construction; a later Grid assignment does not rebuild
        // this object.
        _N_1Calculation = new N_1.N_1Calculation(_service.Grid);

        // Start and close are enabled only while idle and stop only while busy; the log command
        // needs HasCalculationLog.
        StartCalculateCommand = new AsyncCommand(StartCalculation, () => !IsBusy);
        StopCalculateCommand = new RelayCommand(StopCalculating, () => IsBusy);
        CloseCommand = new RelayCommand(CloseWindow, () => !IsBusy);
        ShowN1ResultCommand = new RelayCommand(ShowN1ResultWindow, () => true);
        ShowCalculationLogCommand = new RelayCommand(ShowCalculationLog, () => HasCalculationLog);

        // The fence state is read once here and then kept current by the static fence events.
        FenceEnabled = MainWindowViewModel.IsFenceEnabled();
        MainWindowViewModel.FenceEnabled += OnFenceEnabled;
        MainWindowViewModel.FenceDisabled += OnFenceDisabled;
        }

    /// <summary>
    /// This setting and the next two pass straight through to the N-1 calculation object with no
    /// local copy, and their setters raise no change notification.
    /// </summary>
    public int SimultaneousCalculations
        {
        get => _N_1Calculation.SimultaneousCalculations;
        set
            {
            _N_1Calculation.SimultaneousCalculations = value;
            }
        }

    public double MinimumStationCapacity_m3h
        {
        get => _N_1Calculation.MinimumStationCapacity_m3h;
        set
            {
            _N_1Calculation.MinimumStationCapacity_m3h = value;
            }
        }

    public double Resolution
        {
        get => _N_1Calculation.Resolution;
        set
            {
            _N_1Calculation.Resolution = value;
            }
        }

    ~SideDockCalculationCapacityViewModel()
        {
        CleanUpBeforeDestruction();
        }

    /// <summary>
    /// Undoes the three event subscriptions made in the constructor.
    /// </summary>
    public override void CleanUpBeforeDestruction()
        {
        Calculated -= _service.RefreshCalculationThemes;
        MainWindowViewModel.FenceEnabled -= OnFenceEnabled;
        MainWindowViewModel.FenceDisabled -= OnFenceDisabled;
        }

    public bool FenceEnabled
        {
        get => _fenceEnabled;
        set => SetProperty(ref _fenceEnabled, value);
        }

    private void OnFenceEnabled() => FenceEnabled = true;

    private void OnFenceDisabled() => FenceEnabled = false;

    /// <summary>
    /// The log dialog's view model gets this same errors queue; each call builds a new dialog and
    /// shows it modelessly, so several log windows can be open at once.
    /// </summary>
    private void ShowCalculationLog()
        {
        var calcViewModel = new CalculationResultViewModel(_service, errors);

        AsyncUtils.DispatcherIfNecessary(() =>
        {
        CalculationResultDialog resultDlg = new()
            {
            Owner = Application.Current.MainWindow,
            DataContext = calcViewModel,
            };
        // Lets the view model close its own dialog.
        calcViewModel.CloseAction = resultDlg.Close;
        resultDlg.Show();
        });
        }

    private void ShowN1ResultWindow()
        {
        // Only one N-1 result window exists at a time; later calls show the existing window again.
        if (_n1CalculationResultWindow == null)
            {
            var n1CalcViewModel = new N1ResultCalculationViewModel(_service, _N_1Calculation, ActiveSubGrid, RelevantPressure_Pa);

            _n1CalculationResultWindow = new N1ResultCalculationWindow(n1CalcViewModel);
            // On close the field is cleared so the next call builds a fresh window, the saved
            // initial results go back to the subgrids, and the calculation themes are refreshed.
            _n1CalculationResultWindow.Closed += (s, e) =>
            {
            _n1CalculationResultWindow = null;
            RestoreResults();
            _service.RefreshCalculationThemes();
            };
            _n1CalculationResultWindow.Owner = Application.Current.MainWindow;
            _n1CalculationResultWindow.RightMouseButtonUpCommand = n1CalcViewModel.MouseRightButtonUpCommand;
            }
        _n1CalculationResultWindow.Show();
        }

    public IGrid Grid
        {
        get => _grid;
        set
            {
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
        private set => SetProperty(ref _subGrids, value);
        }

    /// <summary>
    /// Read from the global holder on each access and not stored here.
    /// </summary>
    public static ISubGrid ActiveSubGrid => GlobalActiveSubGrid.ActiveSubGrid;

    public ICapacityOptions CapacityOptions
        {
        get => _capacityOptions;
        private set => SetProperty(ref _capacityOptions, value);
        }

    public bool IsBusy
        {
        get => _isBusy;
        private set => SetProperty(ref _isBusy, value);
        }

    public string ProgressMessage
        {
        get => _progressMessage;
        private set
            {
            SetProperty(ref _progressMessage, value);
            Log.Information(_progressMessage);
            // Each message is also written to the Serilog log; only the empty string makes
            // HasProgressMessage false.
            HasProgressMessage = _progressMessage != "";
            }
        }

    public bool HasProgressMessage
        {
        get => _hasProgressMessage;
        set => SetProperty(ref _hasProgressMessage, value);
        }

    public bool ShowFullProgress
        {
        get => _showFullProgress;
        set => SetProperty(ref _showFullProgress, value);
        }

    public bool UseN1
        {
        get => _useN1;
        // Stays false without the N-1 license: setting true while N1License is false stores false.
        set => SetProperty(ref _useN1, value && N1License);
        }

    public bool UseN1Fence
        {
        get => _useN1Fence;
        // Likewise stores true only if the fence is enabled at the moment of setting.
        set => SetProperty(ref _useN1Fence, value && FenceEnabled);
        }

    public static bool N1License => MainWindowViewModel.License.N1StationCapacity;

    /// <summary>
    /// Computed on each read from the N-1 result collection.
    /// </summary>
    public bool HasN1Results => _N_1Calculation.Results.Count > 0;

    public bool HasCalculationLog
        {
        get => _hasCalculationLog;
        set => SetProperty(ref _hasCalculationLog, value);
        }

    public bool NetVisibility
        {
        get => _netVisibility;
        set => SetProperty(ref _netVisibility, value);
        }

    public bool ShowCapacityParameters
        {
        get => _parameterVisibility;
        set
            {
            // Settings are saved only when SetProperty reports a change.
            if (SetProperty(ref _parameterVisibility, value))
                {
                Settings.Default.SDC_ParameterVisibility = _parameterVisibility;
                Settings.Default.Save();
                }
            }
        }

    public bool StationOptionsVisibility
        {
        get => _stationOptionsVisibility;
        set
            {
            if (SetProperty(ref _stationOptionsVisibility, value))
                {
                Settings.Default.SDC_StationOptionsVisibility = _stationOptionsVisibility;
                Settings.Default.Save();
                }
            }
        }

    public bool N1OptionsVisibility
        {
        get => _n1OptionsVisibility;
        set
            {
            if (SetProperty(ref _n1OptionsVisibility, value))
                {
                Settings.Default.SDC_N1OptionsVisibility = _n1OptionsVisibility;
                Settings.Default.Save();
                }
            }
        }

    public bool CalculationVisibility
        {
        get => _calculationVisibility;
        set => SetProperty(ref _calculationVisibility, value);
        }

    /// <summary>
    /// Private, so only the service refresh subscribed in the constructor listens.
    /// </summary>
    private event Action Calculated;

    public ICommand StopCalculateCommand { get; }

    public ICommand CloseCommand { get; }

    public ICommand ShowN1ResultCommand { get; }

    public IAsyncCommand StartCalculateCommand { get; private set; }

    public ICommand ShowCalculationLogCommand { get; }

    private async Task StartCalculation()
        {
        ViewModelBase.CloseResultWindowIfExist();
        // Disables the start and close commands for the run; the finally block clears it whatever
        // the outcome.
        IsBusy = true;
        HasCalculationLog = false;

        // Fence points are used only when fence use was chosen, the fence is still enabled and a
        // drawing surface exists; otherwise the calculation gets an empty list.
        IList<GeoPointD> fencePoints = [];
        if (_useN1Fence && FenceEnabled)
            {
            if (MainWindowViewModel.IreneVisual != null)
                {
                fencePoints = MainWindowViewModel.IreneVisual.FenceCoordinates;
                }
            }

        // A new source for each run; StopCalculating cancels it, and finally disposes and clears
        // it.
        cancellationTokenSource = new CancellationTokenSource();
        var token = cancellationTokenSource.Token;

        ProgressDialogViewModel? vm = null;
        ProgressDialog? dialog = null;

        // The optional progress dialog repeats every progress message.
        if (ShowFullProgress)
            {
            vm = new ProgressDialogViewModel();
            dialog = new ProgressDialog
                {
                Owner = Application.Current.MainWindow,
                DataContext = vm,
                };
            vm.CloseAction = () => dialog.Close();
            }

        // Progress<T> runs this callback through the synchronization context that is current when
        // it is created, so reports from the worker task update ProgressMessage there.
        IProgress<string> progress = new Progress<string>(value =>
        {
        ProgressMessage = value;
        vm?.Progress.Report(value);
        });

        // Empties the shared queue so the log shows only this run.
        while (errors.TryDequeue(out _)) { }

        string msg = string.Format(Resources.SDC_LogCalculationStarted, DateTime.Now.ToString("hh:mm:ss"));
        progress?.Report(msg);
        errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));

        int result = 0;

        try
            {
            dialog?.Show();

            // Only the N-1 path receives the fence points; both paths take the same four iteration
            // limits from settings. ConfigureAwait(false) lets the code after the await go on
            // running on a pool thread.
            if (UseN1)
                {
                result = await Task.Run(() => _N_1Calculation.CalculateN1(
                        ActiveSubGrid,
                        fencePoints,
                        errors,
                        progress,
                        token,
                        Settings.Default.CaclIterTotalMax,
                        Settings.Default.CalcIterInnerMax,
                        Settings.Default.CalcIterStationStateMax,
                        Settings.Default.CalcIterMaxPressureLoops)).ConfigureAwait(false);
                }
            else
                {
                result = await Task.Run(() => TelviLia.TelviLia.Calculate(
                        Grid,
                        ActiveSubGrid,
                        errors,
                        progress,
                        token,
                        Settings.Default.CaclIterTotalMax,
                        Settings.Default.CalcIterInnerMax,
                        Settings.Default.CalcIterStationStateMax,
                        Settings.Default.CalcIterMaxPressureLoops)).ConfigureAwait(false);
                }

            // Maps the return code: 0 gives only an info message, while -1, 1, 3, 8 and any other
            // value also show a warning box with their own text, and the default case puts the
            // code itself into the message.
            switch (result)
                {
                case -1:
                    msg = Resources.SDC_CapacityViewModel_02;
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    AsyncUtils.DispatcherIfNecessaryFast(() =>
                    {
                    MessageBox.Show(Application.Current.MainWindow, Resources.SDC_CapacityViewModel_02, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    });
                    break;

                case 0:
                    msg = Resources.SDC_CapacityViewModel_01;
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    break;

                case 1:
                    msg = Resources.SDC_CapacityViewModel_TooManyIterations;
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    AsyncUtils.DispatcherIfNecessaryFast(() =>
                    {
                        MessageBox.Show(Application.Current.MainWindow, msg, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    });
                    break;

                case 3:
                    msg = Resources.SDC_CapacityViewModel_TooManyIterationsStations;
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    AsyncUtils.DispatcherIfNecessaryFast(() =>
                    {
                    MessageBox.Show(Application.Current.MainWindow, msg, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    });
                    break;

                case 8:
                    msg = Resources.SDC_CapacityViewModel_TooManyIterationsPressureloop;
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    AsyncUtils.DispatcherIfNecessaryFast(() =>
                    {
                    MessageBox.Show(Application.Current.MainWindow, msg, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    });

                    break;

                default:
                    msg = string.Format(Resources.SDC_CapacityViewModel_05, result);
                    progress.Report(msg);
                    errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
                    AsyncUtils.DispatcherIfNecessaryFast(() =>
                    {
                    MessageBox.Show(Application.Current.MainWindow, msg, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    });
                    break;
                }

            // Raised for every return code, but not when the run throws or is cancelled.
            Calculated?.Invoke();

            msg = string.Format(Resources.SDC_CapacityViewModel_04, DateTime.Now.ToString("hh:mm:ss"));
            progress?.Report(msg);
            errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));

            // The queue holds at least the start and finish messages at this point, so each run
            // that gets this far opens the log, sets HasCalculationLog and saves the hashes.
            if (!errors.IsEmpty)
                {
                ShowCalculationLog();
                HasCalculationLog = true;

                SaveCalculationHash();

                }
            }
        catch (OperationCanceledException)
            {
            // On cancellation the message is logged as info, Calculated is not raised, the log is
            // not opened and HasCalculationLog stays false.
            msg = Resources.SDC_CapacityViewModel_03;
            progress.Report(msg);
            errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, msg));
            }
        catch (Exception ex)
            {
            // Any other exception is reported only by its message, at INFO level.
            progress.Report(ex.Message);
            errors.Enqueue(new GridError(GridErrorLevel.INFO, GeoPointD.Invalid, ex.Message));
            }
        finally
            {
            // Disposing and clearing the source makes StopCalculating do nothing until the next
            // run.
            cancellationTokenSource.Dispose();
            cancellationTokenSource = null;

            IsBusy = false;

            if (vm is not null)
                {
                // Lets the user close the progress dialog once the run has ended.
                vm.CloseButtonVisible = true;
                }

            //dialog is not closed automatically, let it be closed by the user.
            }
        }

    private void SaveCalculationHash()
        {
        // With UseAllSubgrids off, only the active subgrid gets a timestamp and a CapacityHash;
        // otherwise each subgrid of the grid does. The casts need the concrete SubGrid type.
        if (!Grid.CapacityOptions.UseAllSubgrids)
            {
            ActiveSubGrid.Result.TimeStamp = DateTime.Now;
            ((SubGrid)ActiveSubGrid).CapacityHash = GridTools.GetHashForSubGrid(Grid, ActiveSubGrid);
            }
        else
            {
            foreach (var activeSubGrid in Grid.SubGrids)
                {
                activeSubGrid.Result.TimeStamp = DateTime.Now;
                ((SubGrid)activeSubGrid).CapacityHash = GridTools.GetHashForSubGrid(Grid, activeSubGrid);
                }
            }
        }

    private void StopCalculating()
        {
        // The null-conditional call does nothing when no run is active.
        cancellationTokenSource?.Cancel();
        }

    private void CloseWindow()
        {
        DialogResultValue = false;
        }

    private void RestoreResults()
        {
        // Runs only if initial results were saved, then hands each subgrid of the grid its saved
        // entry back.
        if (!_N_1Calculation.SavedInitialResults.IsEmpty)
            {

            foreach (var subgrid in _grid.SubGrids)
                {
                subgrid.UpdateResults(_N_1Calculation.SavedInitialResults[subgrid]);
                }
            }
        }

    /// <summary>
    /// False when there is no active subgrid or when it has no regulators.
    /// </summary>
    public static bool AreRegulatorsDefined => (ActiveSubGrid?.Regulators.Count ?? 0) != 0;
    }
