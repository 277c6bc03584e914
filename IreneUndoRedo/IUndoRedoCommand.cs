/*
 * Two-way contract for a reversible action: Execute applies it, Undo reverts it, each returning a
 * result object.
 */
namespace IreneUndoRedo
{
    public interface IUndoRedoCommand
    {
        object Execute();

        object Undo();
    }
}
