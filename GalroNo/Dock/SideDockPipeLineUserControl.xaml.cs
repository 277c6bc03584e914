using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Dock;

/// <summary>
/// Side panel view of a pipeline; its bindings come from SDPipeLineViewModel. The selected small
/// consumers go to the view model through SmallConsumersSelectionChangedCommand.
/// </summary>
public partial class SideDockPipeLineUserControl : UserControl
{
    public static readonly DependencyProperty SmallConsumersSelectionChangedCommandProperty =
        DependencyProperty.Register(nameof(SmallConsumersSelectionChangedCommand), typeof(ICommand), typeof(SideDockPipeLineUserControl), new PropertyMetadata(null));

    public ICommand SmallConsumersSelectionChangedCommand
    {
        get => (ICommand)GetValue(SmallConsumersSelectionChangedCommandProperty);
        set => SetValue(SmallConsumersSelectionChangedCommandProperty, value);
    }

    public SideDockPipeLineUserControl()
    {
        InitializeComponent();
    }

    private void SmallConsumers_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        SmallConsumersSelectionChangedCommand?.Execute(SmallConsumers.SelectedItems);
    }
}
