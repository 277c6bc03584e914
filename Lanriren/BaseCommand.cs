/*
 * Abstract base for the undoable commands, holding a shared after-change callback and the HasRedo
 * flag UndoRedo reads to choose between Redo and repeating Execute.
 */
using System;

namespace Lanriren.UndoRedo
{
    public abstract class BaseCommand : IUndoRedoCommand
    {
        public Action UpdateAfterwards;
        public abstract object Execute();
        public abstract object Undo();
        public bool HasRedo { get; protected set; }
        public virtual object Redo()
        {
            // UndoRedo calls Redo only when HasRedo is true.
            return null;
        }

        public BaseCommand(Action updateAfterwards)
        {
            UpdateAfterwards = updateAfterwards;
        }
    }
}
