/*
 * Shared base for commands: holds the callback run after a change and the HasRedo flag that
 * UndoRedo checks to pick Redo over a second Execute.
 */
namespace IreneUndoRedo
{
    public abstract class BaseCommand : IUndoRedoCommand
    {
        public Action UpdateAfterwards;
        public abstract object Execute();
        public abstract object Undo();

        public bool HasRedo { get; protected set; }

        /// <summary>
        /// Default for commands whose HasRedo is false; UndoRedo does not call it for them.
        /// </summary>
        public virtual object Redo()
        {
            return null;
        }

        public BaseCommand(Action updateAfterwards)
        {
            UpdateAfterwards = updateAfterwards;
        }
    }
}
