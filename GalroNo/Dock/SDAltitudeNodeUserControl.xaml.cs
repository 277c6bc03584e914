using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a height node; its bindings come from SDAltitudeNodeViewModel.
/// </summary>
public partial class SDAltitudeNodeUserControl : UserControl
{
    public SDAltitudeNodeUserControl()
    {
        InitializeComponent();
    }
}
