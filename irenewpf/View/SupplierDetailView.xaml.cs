/*
 * Window that shows a caller-supplied supplier view model entirely through XAML bindings.
 */
using GalroNo.Dock;
using System.Windows;

namespace irenewpf.View;

/// <summary>
/// Interaktionslogik für SupplierDetailView.xaml
/// </summary>
public partial class SupplierDetailView : Window
{
    public SupplierDetailView(SDSupplierViewModel viewModel)
    {
        InitializeComponent();

        // Bindings in the XAML without their own source resolve against this view model.
        DataContext = viewModel;
    }
}
