/*
 * Code-behind for the valve side-dock user control; its constructor only loads the XAML layout via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GalroNo.Wrapper;

namespace GalroNo.Dock
{
    /// <summary>
    /// Interaktionslogik für SDValveUserControl.xaml
    /// </summary>
    public partial class SideDockValveUserControl : UserControl
    {
        public SideDockValveUserControl()
        {
            InitializeComponent();
        }
    }
}
