/*
 * Contract for a profile view model: an observable Profiles collection with single and multiple
 * selection, a list of sub-grids with one selected, and commands for adding, deleting,
 * double-click and selection changes.
 */
using ZaldeRex;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace irenewpf.ViewModel
{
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
}
