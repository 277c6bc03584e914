using System.Windows;

namespace GalroNo.View;

/// <summary>
/// Shows the log of a calculation run; its view model is CalculationResultViewModel.
/// </summary>
public partial class CalculationResultDialog : Window
{
    public CalculationResultDialog()
    {
        InitializeComponent();
    }
}
