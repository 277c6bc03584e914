/*
 * Groups a number of entries of another UndoRedo history into one step: Execute redoes that many
 * entries and Undo undoes that many, then the callback runs; the result is whatever the last
 * replayed entry returned.
 */
namespace IreneUndoRedo
{
    public class BulkCommand : BaseCommand
    {
        private readonly UndoRedo _undoRedo;
        private readonly int _count;

        public bool UpdateSideDock = false;

        public BulkCommand(UndoRedo undoRedo, int count, Action updateAfterwards)
            : base(updateAfterwards)
        {
            _undoRedo = undoRedo;
            _count = count;
        }

        public override object Execute()
        {
            var result = _undoRedo.Redo(_count);

            UpdateAfterwards?.Invoke();

            return result;
        }

        public override object Undo()
        {
            var result = _undoRedo.Undo(_count);

            UpdateAfterwards?.Invoke();

            return result;
        }
    }
}
