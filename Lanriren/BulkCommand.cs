/*
 * Treats a block of steps on an UndoRedo history as one command: Execute redoes _count commands,
 * Undo undoes _count, and UpdateAfterwards then runs.
 */
using System;

namespace Lanriren.UndoRedo
{
    public class BulkCommand : BaseCommand
    {
        private readonly UndoRedo _undoRedo;
        private readonly int _count;
        
        public bool UpdateSideDock;

        public BulkCommand(UndoRedo undoRedo, int count, Action updateAfterwards) : base(updateAfterwards)
        {
            _undoRedo = undoRedo;
            _count = count;
        }


        public override object Execute()
        {
            // With _count 3 but two redoable steps, the third Redo call returns null, so res is
            // null.
            var res = _undoRedo.Redo(_count);
            UpdateAfterwards?.Invoke();
            return res;
        }

        public override object Undo()
        {
            var res = _undoRedo.Undo(_count);
            UpdateAfterwards?.Invoke();
            return res;
        }
    }
}
