using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Lanriren.UndoRedo
{
    /// <summary>
    /// The UndoRedo implementation is based entirely on the Command Pattern.
    /// (https://en.wikipedia.org/wiki/Command_pattern).
    /// Each command has an Execute and Undo method. Each command has to know itself how to undo.
    /// The undo and redo are called in the corresponding methods of UndoRedo objects.
    /// Each command has an additional method called Redo, which has a default implementation calling
    /// the Execute method. If a command perform other actions than Execute to Redo, the Redo method
    /// should be overridden.
    /// </summary>
    public class UndoRedo
    {
        /// <summary>
        /// Top is the most recent command; every entry has already been executed.
        /// </summary>
        private readonly Stack<BaseCommand> _undoStack = new Stack<BaseCommand>();
        /// <summary>
        /// Filled only by Undo and emptied by any new Execute, so a redo always follows on the
        /// current state.
        /// </summary>
        private readonly Stack<BaseCommand> _redoStack = new Stack<BaseCommand>();

        public UndoRedo()
        {
            // Adds Ctrl+Shift+Z as a second redo gesture; the gesture list is static, so each new
            // instance adds another entry.
            ApplicationCommands.Redo.InputGestures.Add(new KeyGesture(Key.Z, ModifierKeys.Control | ModifierKeys.Shift));
        }

        /// <summary>
        /// Puts this command on the undo stack and clears the redo stack. The execute
        /// method of the passed command is called.
        /// </summary>
        /// <param name="cmd"></param>
        public void Execute(BaseCommand cmd)
        {
            // A new edit makes the undone branch unreachable, so the redo history is dropped
            // first.
            _redoStack.Clear();
            // Pushed before running, so a command that itself calls back into this history sees
            // itself on top.
            _undoStack.Push(cmd);
            cmd.Execute();
        }

        public BaseCommand PeekUndo()
        {
            // Throws InvalidOperationException on an empty stack; check CanUndo first.
            return _undoStack.Peek();
        }

        public BaseCommand PeekRedo()
        {
            // Throws InvalidOperationException on an empty stack; check CanRedo first.
            return _redoStack.Peek();
        }

        /// <summary>
        /// Calls the undo method of the last command on the undo stack.
        /// If there is no further command on stack, the method just returns.
        /// The undone command is put on the redo stack.
        /// The return value of the undone command is returned.
        /// </summary>
        public object Undo()
        {
            if (!CanUndo)
            {
                return null;
            }
            var cmd = _undoStack.Pop();
            var res = cmd.Undo();

            _redoStack.Push(cmd);

            return res;
        }

        /// <summary>
        /// Undoes up to levels commands and returns the result of the last one; zero or negative
        /// levels returns null.
        /// </summary>
        public object Undo(int levels)
        {
            object lastUndoResult = null;
            // Capped at the stack size, so Undo(5) with 2 commands runs only 2 undos.
            int counter = Math.Min(levels, _undoStack.Count);
            while (counter > 0)
            {
                lastUndoResult = Undo();
                counter--;
            }

            return lastUndoResult;
        }


        /// <summary>
        /// Calls the execute method of the last command on the redo stack.
        /// If there is no further command on stack, the method just returns.
        /// The redone command is put on the undo stack.
        /// The return value of the redone command, is returned.
        /// </summary>
        public object Redo()
        {
            if (!CanRedo)
            {
                return null;
            }

            object res;
            var cmd = _redoStack.Pop();
            // Commands without their own Redo are replayed by running Execute again.
            if (cmd.HasRedo)
            {
                res = cmd.Redo();
            }
            else
            {
                res = cmd.Execute();
            }

            _undoStack.Push(cmd);

            return res;
        }

        /// <summary>
        /// Redoes the given number of actions. If there are less actions on the redo queue,
        /// redo is called as often as possible.
        /// </summary>
        /// <param name="levels"></param>
        /// <returns></returns>
        public object Redo(int levels)
        {
            object lastRedoResult = null;
            // Not capped like Undo(int); extra rounds hit the CanRedo guard and return null, which
            // becomes the result.
            while (levels > 0)
            {
                lastRedoResult = Redo();
                levels--;
            }

            return lastRedoResult;
        }

        /// <summary>
        /// Returns true, if there is at least one command on the undo stack.
        /// </summary>
        /// <returns></returns>
        public bool CanUndo => _undoStack.Count > 0;

        /// <summary>
        /// Return true, if there is at least one command on the redo stack.
        /// </summary>
        /// <returns></returns>
        public bool CanRedo => _redoStack.Count > 0;

        public void Reset()
        {
            _redoStack.Clear();
            _undoStack.Clear();
        }
    }
}
