/*
 * Describes a profiles view model: commands for adding, deleting, double clicks and selection
 * changes, the profile collection with single and multiple selection, and subgrids with one
 * selectable.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaldeRex;

namespace GalroNo.ViewModel;

public interface IProfilesVM
{
    ICommand AddCommand { get; }

    ICommand DeleteCommand { get; }

    ICommand DoubleClickCommand { get; }

    ObservableCollection<IProfile> Profiles { get; }

    IProfile SelectedProfile { get; set; }

    ICommand SelectedProfileItemsChangedCommand { get; }

    IEnumerable<IProfile> SelectedProfiles { get; set; }

    ISubGrid SelectedSubGrid { get; set; }

    IList<ISubGrid> SubGrids { get; }
}
