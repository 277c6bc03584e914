using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Interaction logic for SDWorkplanUserControl.xaml
/// </summary>
public partial class SDWorkplanUserControl : UserControl
{
    /// <summary>
    /// Side panel view for the workplan; its bindings come from SDWorkplanViewModel.
    /// </summary>
    public SDWorkplanUserControl()
    {
        InitializeComponent();
    }
}
