/*
 * Code-behind for a profiles list control that turns selection changes into a call to a bindable
 * command. The view model receives the whole current SelectedItems collection rather than the
 * change event. Nothing happens while the command is unset.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Definitions.Profile;

public partial class UCProfiles : UserControl
{
    public UCProfiles()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty ProfilesSelectionChangedCommandProperty =
        DependencyProperty.Register("ProfilesSelectionChangedCommand", typeof(ICommand), typeof(UCProfiles), new PropertyMetadata(null));

    public ICommand ProfilesSelectionChangedCommand
    {
        get => (ICommand)GetValue(ProfilesSelectionChangedCommandProperty);
        set => SetValue(ProfilesSelectionChangedCommandProperty, value);
    }

    private void Profiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // CanExecute is not consulted; the command is executed whenever one is bound.
        if (ProfilesSelectionChangedCommand != null)
            ProfilesSelectionChangedCommand.Execute(Profiles.SelectedItems);
    }
}
