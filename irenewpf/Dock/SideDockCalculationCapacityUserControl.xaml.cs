/*
 * Drives the capacity calculation panel. The view model takes the grid from the service, exposes
 * its subgrids and capacity options, and forwards N-1 settings to an N_1Calculation built on the
 * same grid. StartCalculateCommand runs either the N-1 calculation or the plain grid calculation
 * for the active subgrid on a worker task. It streams progress text into ProgressMessage and an
 * optional dialog, collects errors in a shared queue and maps the returned code to a message.
 * IsBusy decides which commands can run, and Calculated refreshes the service's calculation themes
 * after each finished run.
 */
using irenewpf.UserControls;
using Dratetor.Services;
using ZaldeRex;
using TelviLia;
using Lanriren.MVVMExtensions;
using Lanriren.MVVMExtensions.Interface;
using Lanriren.MVVMExtensions.Commands;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using irenewpf.Calculation.N1;
using System.Threading;
using System.Threading.Tasks;
using irenewpf.Properties;
using N_1;
using IreneLicensing;
using LordeRel.Utilities;
using irenewpf.ViewModel;
using irenewpf.View;
using NLog;

namespace irenewpf.Dock;


public partial class SideDockCalculationCapacityUserControl : UserControl
{
	public SideDockCalculationCapacityUserControl()
	{
		InitializeComponent();
	}
}

public class SideDockCalculationCapacityViewModel : ViewModelBase
{
	#region Fields
	private IGrid _grid;
	private readonly IIreneService _service;
	private IList<ISubGrid> _subGrids;
	private ICapacityOptions _capacityOptions;
	private bool _isBusy;
	private bool _showFullProgress;
	/// <summary>
	/// Cleared at the start of each run and filled by the calculation; the log dialog is handed
	/// this same queue.
	/// </summary>
	private readonly ConcurrentQueue<IGridError> errors = new ConcurrentQueue<IGridError>();
	private bool _hasCalculationLog;
	private bool _netVisibility = true;
	/// <summary>
	/// These three flags start from saved settings and are written back when changed, so they keep
	/// their values across sessions.
	/// </summary>
	private bool _parameterVisibility = Settings.Default.SDC_ParameterVisibility;
	private bool _stationOptionsVisibility = Settings.Default.SDC_StationOptionsVisibility;
	private bool _n1OptionsVisibility = Settings.Default.SDC_N1OptionsVisibility;
	private bool _calculationVisibility = true;
	private string _progressMessage;
	private bool? _dialogResult;
	/// <summary>
	/// Set only while a run is active; StartCalculation disposes it and nulls it in finally.
	/// </summary>
	private CancellationTokenSource cancellationTokenSource;
	private N1ResultCalculationWindow _n1CalculationResultWindow;
	private bool _hasProgressMessage;
	private bool _useN1;
	private bool _useN1Fence;
	private static readonly Logger log = LogManager.GetCurrentClassLogger();
	private readonly N_1.N_1Calculation _N_1Calculation;
	private bool _fenceEnabled;
	#endregion Fields

	#region Properties

	public static bool N1License => MainWindowViewModel.License.N1StationCapacity;

	public bool FenceEnabled
	{
		get => _fenceEnabled;
		set => SetProperty(ref _fenceEnabled, value);
	}

	/// <summary>
	/// This and the next two properties pass straight through to the N_1Calculation and raise no
	/// change notification.
	/// </summary>
	public int SimultaneousCalculations
	{
		get => _N_1Calculation.SimultaneousCalculations;
		set => _N_1Calculation.SimultaneousCalculations = value;
	}

	public double MinimumStationCapacity_m3h
	{
		get => _N_1Calculation.MinimumStationCapacity_m3h;
		set => _N_1Calculation.MinimumStationCapacity_m3h = value;
	}

	public double Resolution
	{
		get => _N_1Calculation.Resolution;
		set => _N_1Calculation.Resolution = value;
	}

	public bool UseN1
	{
		get => _useN1;
		// The stored value is true only if requested and licensed; for example, setting true
		// without the N-1 licence stores false.
		set => SetProperty(ref _useN1, value && N1License);
	}

	public bool UseN1Fence
	{
		get => _useN1Fence;
		// The stored value is true only while FenceEnabled is true; setting true with fences
		// disabled stores false.
		set => SetProperty(ref _useN1Fence, value && FenceEnabled);
	}

	public double RelevantPressure_mbar { get; set; } = 1;

	/// <summary>
	/// True once the N-1 calculation holds at least one result.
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
			// Settings are saved only when SetProperty reports a change, so assigning the same
			// value writes nothing.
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

	public bool CanChangeStationLimits { get; } = true;
	private void RestoreResults()
	{
		// With no saved initial results nothing happens; otherwise each subgrid of the grid gets
		// back its own saved entry.
		if (!_N_1Calculation.SavedInitialResults.IsEmpty)
		{
			foreach (var sg in _grid.SubGrids)
			{
				sg.UpdateResults(_N_1Calculation.SavedInitialResults[sg]);
			}
		}
	}

	/// <summary>
	/// With no active subgrid the null-conditional yields null, which is unequal to 0, so this
	/// reports true.
	/// </summary>
	public bool AreRegulatorsDefined => ActiveSubGrid?.Regulators.Count != 0;

	[Obsolete("use only for design mode", true)]
	public SideDockCalculationCapacityViewModel()
	{
		SubGrids = new List<ISubGrid>
		{
			new SubGrid
			{
				NomPresId = "Net100",
				NominalPressure_Pa = 10000,
				Municipality = "Test",
			},
			new SubGrid
			{
				NomPresId = "Net200",
				NominalPressure_Pa = 20000,
				Municipality = "Test",
			}
		};
	}

	private event Action Calculated;

	public SideDockCalculationCapacityViewModel(IIreneService service)
	{
		_service = service;
		Calculated += service.RefreshCalculationThemes;
		// The Grid setter also fills SubGrids and CapacityOptions; it runs before _N_1Calculation
		// is created.
		Grid = _service.Grid;
		_N_1Calculation = new N_1Calculation(_service.Grid);

		// Start and close are enabled only while idle, and stop only while busy.
		StartCalculateCommand = new AsyncCommand(StartCalculation, () => !IsBusy);
		StopCalculateCommand = new RelayCommand(StopCalculating, () => IsBusy);
		CloseCommand = new RelayCommand(CloseWindow, () => !IsBusy);
		ShowN1ResultCommand = new RelayCommand(ShowN1ResultWindow, () => true);
		ShowCalculationLogCommand = new RelayCommand(ShowCalculationLog, () => HasCalculationLog);
		FenceEnabled = MainWindowViewModel.IsFenceEnabled();
		// Static main-window events keep FenceEnabled in step with later fence changes.
		MainWindowViewModel.FenceEnabled += () => FenceEnabled = true;
		MainWindowViewModel.FenceDisabled += () => FenceEnabled = false;
	}

	private void ShowCalculationLog()
	{
		// The dialog is non-modal, owned by the main window, and closes itself through the view
		// model's CloseAction.
		var calcViewModel = new CalculationResultViewModel(_service, errors);
		AsyncUtils.DispatcherIfNecessary(() =>
		{
			var resultDlg = new CalculationResultDialog()
			{
				Owner = Application.Current.MainWindow,
				DataContext = calcViewModel,
			};
			calcViewModel.CloseAction = () => resultDlg.Close();
			resultDlg.Show();
		});
	}

	public ICommand StopCalculateCommand { get; }
	public ICommand CloseCommand { get; }
	public ICommand ShowN1ResultCommand { get; }
	public IAsyncCommand StartCalculateCommand { get; private set; }
	public ICommand ShowCalculationLogCommand { get; }

	public bool? DialogResultValue
	{
		get => _dialogResult;
		set
		{
			// Raises PropertyChanged only when the value actually changes; CloseWindow sets it to
			// false.
			if (_dialogResult != value)
			{
				_dialogResult = value;
				RaisePropertyChanged();
			}
		}
	}

	private void ShowN1ResultWindow()
	{
		// Keeps one result window: a later call just shows the existing one again.
		if (_n1CalculationResultWindow == null)
		{
			// The view model receives the active subgrid and relevant pressure as they are when
			// the window is first created.
			var vm = new N1ResultCalculationViewModel(_service, _N_1Calculation, ActiveSubGrid, RelevantPressure_mbar);
			_n1CalculationResultWindow = new N1ResultCalculationWindow(vm);
			// On close, the field is cleared so the next call builds a fresh window, and the saved
			// initial results are put back into the subgrids before themes are redrawn.
			_n1CalculationResultWindow.Closed += (s, e) =>
				{
					_n1CalculationResultWindow = null;
					RestoreResults();
					_service.RefreshCalculationThemes();
				};
			_n1CalculationResultWindow.Owner = Application.Current.MainWindow;
			_n1CalculationResultWindow.RightMouseButtonUpCommand = vm.MouseRightButtonUpCommand;
		}
		_n1CalculationResultWindow.Show();
	}

	public IGrid Grid
	{
		get => _grid;
		set
		{
			// Only a different grid refreshes SubGrids and CapacityOptions from that grid.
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
	/// Read from a global holder, so every instance sees the same active subgrid.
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
			// Each message is logged at Trace and Info level. HasProgressMessage is false only for
			// the empty string.
			SetProperty(ref _progressMessage, value);
			log.Trace(_progressMessage);
			log.Log(NLog.LogLevel.Info, _progressMessage);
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

	private async Task StartCalculation()
	{
		CloseResultWindowIfExist();
		IsBusy = true;
		HasCalculationLog = false;
		// Stays an empty list unless the fence option is on, fences are enabled and a visual
		// exists.
		IList<GeoPointD> fencePoints = new List<GeoPointD>();
		if (_useN1Fence && FenceEnabled && MainWindowViewModel.IreneVisual != null)
		{
			fencePoints = MainWindowViewModel.IreneVisual.FenceCoordinates;
		}
		cancellationTokenSource = new CancellationTokenSource();
		var token = cancellationTokenSource.Token;
		ProgressDialogViewModel vm = null;
		ProgressDialog dialog = null;
		// Without ShowFullProgress, vm and dialog stay null, which the null-conditional calls
		// below rely on.
		if (ShowFullProgress)
		{
			vm = new ProgressDialogViewModel();
			dialog = new ProgressDialog()
			{
				Owner = Application.Current.MainWindow,
				DataContext = vm,
			};
			vm.CloseAction = () => dialog.Close();
		}
		// Progress<T> created here captures the current synchronization context, so reports from
		// the worker task are posted back to it.
		IProgress<string> progress = new Progress<string>(value =>
		{
			ProgressMessage = value;
			vm?.Progress.Report(value);
		});
		errors.Clear();
		int calcResult = 0;
		try
		{
			dialog?.Show();
			// Both paths run on the thread pool and return an integer code. Only the N-1 path
			// receives the fence points.
			if (UseN1)
			{
				calcResult = await Task.Run(() => _N_1Calculation.CalculateN1(ActiveSubGrid, fencePoints, errors, progress, token)).ConfigureAwait(false);
			}
			else
			{
				calcResult = await Task.Run(() => _grid.Calculate(ActiveSubGrid, errors, progress, token)).ConfigureAwait(false);
			}
			// Success only reports its message; every other known code also shows a warning box.
			// An unknown code, for example 7, is inserted into the generic message's placeholder.
			switch (calcResult)
			{
				case (int)CalculationResult.Error:
					progress.Report(Resources.SDC_CapacityViewModel_02);
					System.Windows.MessageBox.Show(Resources.SDC_CapacityViewModel_02, "", MessageBoxButton.OK, MessageBoxImage.Warning);
					break;
				case (int)CalculationResult.Success:
					progress.Report(Resources.SDC_CapacityViewModel_01);
					break;
				case (int)CalculationResult.TooManyIterations:
					progress.Report(Resources.SDC_CapacityViewModel_TooManyIterations);
					System.Windows.MessageBox.Show(Resources.SDC_CapacityViewModel_TooManyIterations, "", MessageBoxButton.OK, MessageBoxImage.Warning);
					break;
				case (int)CalculationResult.StationsInterpolationFailed:
					progress.Report(Resources.SDC_CapacityViewModel_TooManyIterationsStations);
					System.Windows.MessageBox.Show(Resources.SDC_CapacityViewModel_TooManyIterationsStations, "", MessageBoxButton.OK, MessageBoxImage.Warning);
					break;
				case (int)CalculationResult.DeltaPLoopMissing:
					progress.Report(Resources.SDC_CapacityViewModel_TooManyIterationsPressureloop);
					System.Windows.MessageBox.Show(Resources.SDC_CapacityViewModel_TooManyIterationsPressureloop, "", MessageBoxButton.OK, MessageBoxImage.Warning);
					break;
				default:
					progress.Report(string.Format(Resources.SDC_CapacityViewModel_05, calcResult));
					System.Windows.MessageBox.Show(string.Format(Resources.SDC_CapacityViewModel_05, calcResult), "", MessageBoxButton.OK, MessageBoxImage.Warning);
					break;
			}
			// Themes are refreshed for every completed run, including those returning an error
			// code, but not after cancellation or an exception.
			Calculated?.Invoke();
			progress.Report(Resources.SDC_CapacityViewModel_04);
			// The log is opened, and timestamps and hashes are saved, only when this run queued
			// errors.
			if (!errors.IsEmpty)
			{
				ShowCalculationLog();
				HasCalculationLog = true;
				SaveCalculationHash();
			}
		}
		catch (OperationCanceledException)
		{
			// Cancellation reports its own message, while other exceptions report their text;
			// neither shows a box.
			progress.Report(Resources.SDC_CapacityViewModel_03);
		}
		catch (Exception ee)
		{
			progress.Report(ee.Message);
		}
		finally
		{
			// Runs on every exit, so IsBusy is reset and the token source is released even after
			// failures.
			cancellationTokenSource.Dispose();
			cancellationTokenSource = null;
			IsBusy = false;
			// dialog and vm are created together, so vm is non-null here; the dialog stays open
			// and its close button is enabled.
			if (dialog is not null)
				vm.CloseButtonVisible = true;
		}
	}

	private void SaveCalculationHash()
	{
		// Without UseAllSubgrids only the active subgrid gets a new timestamp and capacity hash;
		// with it, every subgrid of the grid does.
		if (!_grid.CapacityOptions.UseAllSubgrids)
		{
			ActiveSubGrid.Result.TimeStamp = DateTime.Now;
			(ActiveSubGrid as SubGrid).CapacityHash = GridTools.GetHashForSubGrid(_grid, ActiveSubGrid);
		}
		else
		{
			foreach (var sg in _grid.SubGrids)
			{
				sg.Result.TimeStamp = DateTime.Now;
				(sg as SubGrid).CapacityHash = GridTools.GetHashForSubGrid(_grid, sg);
			}
		}
	}

	private void StopCalculating()
	{
		// Has no effect when idle, because the source is null then.
		cancellationTokenSource?.Cancel();
	}


	private void CloseWindow()
	{
		// Signals closing by setting DialogResultValue to false.
		DialogResultValue = false;
	}
	#endregion Methods
}
