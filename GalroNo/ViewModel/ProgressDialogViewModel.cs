using System.Collections.ObjectModel;
using System.Windows.Input;
using IreneMVVMExtensions.Commands;

namespace GalroNo.ViewModel;

/// <summary>
/// The messages of a running calculation, one line each; the close button shows when the run is
/// over.
/// </summary>
public class ProgressDialogViewModel : ViewModelBase
{
    private bool _closeButtonVisible;

    public ProgressDialogViewModel()
    {
        // Created on the UI thread, so the reports land there whatever thread sends them.
        Progress = new Progress<string>(message => Messages.Add(message));
        CloseCommand = new RelayCommand(() => CloseAction?.Invoke(), () => CloseButtonVisible);
    }

    public ObservableCollection<string> Messages { get; } = new();

    public IProgress<string> Progress { get; }

    public bool CloseButtonVisible
    {
        get => _closeButtonVisible;
        set => SetProperty(ref _closeButtonVisible, value);
    }

    public ICommand CloseCommand { get; }

    /// <summary>
    /// Closes the window that shows this view model; set by whoever opens it.
    /// </summary>
    public Action? CloseAction { get; set; }
}
