using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a node consumer; its bindings come from SDNodeConsumerViewModel.
/// </summary>
public partial class SideDockConsumerDetailUserControl : UserControl
{
    public SideDockConsumerDetailUserControl()
    {
        InitializeComponent();
    }
}
