/*
 * Code-behind for a WPF window that only loads its XAML-defined layout.
 */
using System.Windows;
namespace GalroNo.Definitions.IreneGreen.TemperatureChance;

public partial class HourTemperatureChanceDetailWindow : Window
{
    public HourTemperatureChanceDetailWindow()
    {
        InitializeComponent();
    }
}
