/*
 * Minimal contract for a reversible operation: Execute applies it and Undo reverses it.
 */
namespace Lanriren.UndoRedo
{
    public interface IUndoRedoCommand
    {
        object Execute();
        object Undo();
    }
}
