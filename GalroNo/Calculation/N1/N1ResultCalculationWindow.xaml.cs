using System.Windows;
using System.Windows.Input;

namespace GalroNo.Calculation.N1;

/// <summary>
/// Lists the results of a station-outage run; a right click runs RightMouseButtonUpCommand.
/// </summary>
public partial class N1ResultCalculationWindow : Window
{
    public N1ResultCalculationWindow(N1ResultCalculationViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

    public ICommand RightMouseButtonUpCommand { get; set; }

    private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (RightMouseButtonUpCommand?.CanExecute(null) == true)
        {
            RightMouseButtonUpCommand.Execute(null);
        }
    }
}
