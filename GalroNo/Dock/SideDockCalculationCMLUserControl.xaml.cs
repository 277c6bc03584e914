/*
 * Code-behind for the CML side-dock view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;
namespace GalroNo.Dock;
public partial class SideDockCalculationCMLUserControl : UserControl
    {
    public SideDockCalculationCMLUserControl()
        {
        InitializeComponent();
        }
    }
