using System.Windows.Controls;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a supplier; its bindings come from SDSupplierViewModel.
/// </summary>
public partial class SDSupplierUserControl : UserControl
{
    public SDSupplierUserControl()
    {
        InitializeComponent();
    }
}
