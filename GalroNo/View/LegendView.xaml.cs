using System.Windows;
using irenewpf.ViewModel;

namespace GalroNo.View;

/// <summary>
/// The legend of a theme: its colour bands with their limits.
/// </summary>
public partial class LegendView : Window
{
    public LegendView(LegendViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
