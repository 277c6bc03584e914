using System.ComponentModel;
using System.Windows;
using GalroNo.ViewModel;

namespace irenewpf.View;

/// <summary>
/// Asks whether the stations moved out of a fence into a new sub-grid keep their pressure; the
/// window closes with the dialog result its view model sets.
/// </summary>
public partial class MoveToNewSubGridView : Window
{
    public MoveToNewSubGridView()
    {
        InitializeComponent();
        ViewModel = new MoveToNewSubGridViewModel();
        ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        DataContext = ViewModel;
    }

    public MoveToNewSubGridViewModel ViewModel { get; }

    private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(MoveToNewSubGridViewModel.DialogResultValue))
        {
            DialogResult = ViewModel.DialogResultValue;
        }
    }
}
