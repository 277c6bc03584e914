/*
 * Keeps two stacks of commands: running a command pushes it on the undo stack and clears the redo
 * stack, undo moves the top command to the redo stack, and redo moves it back. Redo calls the
 * command's own Redo when HasRedo is set and otherwise runs Execute again.
 */
using System.Windows.Input;

namespace IreneUndoRedo
{
    public class UndoRedo
    {
        private readonly Stack<BaseCommand> _undoStack = new Stack<BaseCommand>();
        private readonly Stack<BaseCommand> _redoStack = new Stack<BaseCommand>();

        public UndoRedo()
        {
            // Adds Ctrl+Shift+Z to the shared WPF Redo command; that gesture collection is static,
            // so every new instance adds another copy.
            ApplicationCommands.Redo.InputGestures.Add(
                new KeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift));
        }

        public void Execute(BaseCommand cmd)
        {
            // A new action discards the redo history, since those entries were recorded against
            // the state being replaced.
            _redoStack.Clear();
            _undoStack.Push(cmd);
            cmd.Execute();
        }

        /// <summary>
        /// Stack.Peek throws InvalidOperationException on an empty stack, so check CanUndo or
        /// CanRedo first.
        /// </summary>
        public BaseCommand PeekUndo() => _undoStack.Peek();

        public BaseCommand PeekRedo() => _redoStack.Peek();

        public object Undo()
        {
            if (!CanUndo)
            {
                return null;
            }

            var cmd = _undoStack.Pop();

            var result = cmd.Undo();

            _redoStack.Push(cmd);

            return result;
        }

        public object Undo(int levels)
        {
            object result = null;

            // Clamped to the stack size: 5 levels with 3 entries undoes 3 and returns the last
            // result; zero or negative levels return null.
            for (var i = Math.Min(levels, _undoStack.Count); i > 0; i--)
            {
                result = Undo();
            }

            return result;
        }

        public object Redo()
        {
            if (!CanRedo)
            {
                return null;
            }

            object result;

            var cmd = _redoStack.Pop();

            if (cmd.HasRedo)
            {
                result = cmd.Redo();
            }
            else
            {
                result = cmd.Execute();
            }

            _undoStack.Push(cmd);

            return result;
        }

        public object Redo(int levels)
        {
            object result = null;

            for (var i = levels; i > 0; i--)
            {
                result = Redo();
            }

            return result;
        }

        public bool CanUndo => _undoStack.Count > 0;

        public bool CanRedo => _redoStack.Count > 0;

        public void Reset()
        {
            _redoStack.Clear();
            _undoStack.Clear();
        }
    }
}
