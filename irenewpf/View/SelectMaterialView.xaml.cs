/*
 * Dialog-style window for choosing a material, driven solely by the view model passed in.
 */
using System.Windows;
using GalroNo.ViewModel;

namespace irenewpf.View;

/// <summary>
/// Interaktionslogik für SelectMaterialView.xaml
/// </summary>
public partial class SelectMaterialView : Window
{
    public SelectMaterialView(SelectMaterialViewModel viewModel)
    {
        InitializeComponent();

        // Bindings in the XAML without their own source resolve against this view model.
        DataContext = viewModel;
    }
}
