using ZaldeRex;
using IreneUndoRedo;

namespace GalroNo.ViewModel;

/// <summary>
/// A sub-grid shown in the sub-grid detail window, with the gases of the grid to choose its gas
/// from.
/// </summary>
public class SubGridVM : ViewModelBase
{
    public SubGridVM(ISubGrid subGrid, IList<IGas> gases, UndoRedo undoRedo)
    {
        SubGrid = subGrid;
        Gases = gases;
        UndoRedo = undoRedo;
    }

    public ISubGrid SubGrid { get; }

    public IList<IGas> Gases { get; }

    public UndoRedo UndoRedo { get; }
}
