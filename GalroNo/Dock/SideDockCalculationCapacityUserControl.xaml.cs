/*
 * Code-behind for the calculation capacity user control; its constructor only loads the
 * XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GalroNo.Wrapper;

namespace GalroNo.Dock
{
    /// <summary>
    /// Interaktionslogik für SideDockCalculationCapacityUserControl.xaml
    /// </summary>
    public partial class SideDockCalculationCapacityUserControl : UserControl
    {
        public SideDockCalculationCapacityUserControl()
        {
            InitializeComponent();
        }
    }
}
