using System.Windows;
using System.Windows.Controls;
using GalroNo.ViewModel;

namespace GalroNo.View.Detail;

/// <summary>
/// The hourly temperatures of one year; the selected rows go to the view model.
/// </summary>
public partial class AnnualTemperatureDetailWindow : Window
{
    public AnnualTemperatureDetailWindow(AnnualTemperatureVM viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    private void Temperatures_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        ((AnnualTemperatureVM)DataContext).SelectionChangedCommand.Execute(Temperatures.SelectedItems);
    }
}
