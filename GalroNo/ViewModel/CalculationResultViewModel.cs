using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaldeRex;
using IreneMVVMExtensions.Commands;
using IreneServices;

namespace GalroNo.ViewModel;

/// <summary>
/// The log of a calculation run: its messages in the order they were queued. Showing a message
/// with a position centres the map on it.
/// </summary>
public class CalculationResultViewModel : ViewModelBase
{
    private readonly IIreneService _service;
    private IGridError? _selectedError;

    public CalculationResultViewModel(IIreneService service, IEnumerable<IGridError> errors)
    {
        _service = service;
        Errors = new ObservableCollection<IGridError>(errors);
        ShowErrorCommand = new RelayCommand(ShowError, () => SelectedError != null && !SelectedError.Position.IsInvalid);
        CloseCommand = new RelayCommand(() => CloseAction?.Invoke());
    }

    public ObservableCollection<IGridError> Errors { get; }

    public IGridError? SelectedError
    {
        get => _selectedError;
        set => SetProperty(ref _selectedError, value);
    }

    public ICommand ShowErrorCommand { get; }

    public ICommand CloseCommand { get; }

    /// <summary>
    /// Closes the window that shows this log; set by whoever opens it.
    /// </summary>
    public Action? CloseAction { get; set; }

    private void ShowError() => _service?.CenterAndZoomOnLocation(SelectedError!.Position);
}
