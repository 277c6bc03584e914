using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a profile consumer; its bindings come from SDProfileConsumerViewModel.
/// </summary>
public partial class SideDockProfileConsumerUserControl : UserControl
{
    public SideDockProfileConsumerUserControl()
    {
        InitializeComponent();
    }
}
