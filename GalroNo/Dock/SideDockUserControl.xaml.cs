using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// The frame of a side dock: its open/close button and the panel its view model shows.
/// </summary>
public partial class SideDockUserControl : UserControl
{
    public SideDockUserControl(SideDockViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
