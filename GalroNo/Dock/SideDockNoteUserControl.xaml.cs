using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a note; its bindings come from SDNoteViewModel.
/// </summary>
public partial class SideDockNoteUserControl : UserControl
{
    public SideDockNoteUserControl()
    {
        InitializeComponent();
    }
}
