using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a station; its bindings come from SDStationViewModel.
/// </summary>
public partial class SDStationUserControl : UserControl
{
    public SDStationUserControl()
    {
        InitializeComponent();
    }
}
