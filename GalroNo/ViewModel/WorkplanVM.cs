/*
 * Holds the actions of one workplan for a grid view, each wrapped with the shared undo/redo stack,
 * and keeps the rows the user selected.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaldeRex.Operations;
using GalroNo.Command;
using GalroNo.Wrapper;
using IreneUndoRedo;

namespace GalroNo.ViewModel;

/// <summary>
/// The actions of one workplan, each in an undoable wrapper. The grid's selection reaches
/// SelectedDefinitions through SelectedWorkplanActionItemsChangedCommand.
/// </summary>
public class WorkplanVM : ViewModelBase
{
    private IEnumerable<IWorkplanActionWrapper> _selected = [];

    public WorkplanVM(IWorkplan workplan, UndoRedo undoRedo)
    {
        Workplan = workplan;
        // The wrappers are built once, from the actions present at construction. Actions added to
        // the workplan later do not appear here.
        Actions = new ObservableCollection<IWorkplanActionWrapper>(workplan.Actions.Select(a => new IWorkplanActionWrapper(a, undoRedo)));
    }

    public IWorkplan Workplan { get; }

    public ObservableCollection<IWorkplanActionWrapper> Actions { get; }

    public IEnumerable<IWorkplanActionWrapper> SelectedDefinitions
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    /// <summary>
    /// A new command is built on each read.
    /// </summary>
    public ICommand SelectionChangedCommand => new SelectedWorkplanActionItemsChangedCommand(this);
}
