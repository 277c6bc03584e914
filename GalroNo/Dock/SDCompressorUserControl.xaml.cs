using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a compressor; its bindings come from SDCompressorViewModel.
/// </summary>
public partial class SDCompressorUserControl : UserControl
{
    public SDCompressorUserControl()
    {
        InitializeComponent();
    }
}
