/*
 * Keeps one application-wide history of edit commands so that edits can be undone and redone. The
 * recording methods wrap an edit in a command, push it onto the undo stack and empty the redo
 * stack. Undo pops commands, calls UnExecute and moves them to the redo stack, while Redo does the
 * reverse with Execute. After either, the grid bounds are reset and the view is refreshed once.
 * Every change to the stacks except PopUndo raises EnableDisableUndoRedoFeature, so listeners can
 * update their controls.
 */
namespace DalvaNex
{
    using System;
    using System.Collections.Generic;

    public class UndoRedo
    {
        /// <summary>
        /// Built once when the type initializes; the private constructor makes this the only
        /// instance, reached through Instance.
        /// </summary>
        private static readonly UndoRedo _instance = new UndoRedo();

        /// <summary>
        /// The newest recorded step is on top; Undo pops from here and Redo pushes back here.
        /// </summary>
        private System.Collections.Generic.Stack<ICommand> _undoStack = new Stack<ICommand>();
        /// <summary>
        /// Holds the undone steps, with the most recently undone on top; recording any new step
        /// empties it.
        /// </summary>
        private System.Collections.Generic.Stack<ICommand> _redoStack = new Stack<ICommand>();

        public List<string> UndoDescriptions()
        {
            // Stack enumeration runs from top to bottom, so index 0 is the step Undo would reverse
            // next.
            var result = new List<string>(this._undoStack.Count);
            foreach (var i in this._undoStack)
                result.Add(i.Description);
            return result;
        }

        public List<string> RedoDescriptions()
        {
            // Index 0 is the step Redo would reapply next.
            var result = new List<string>(this._redoStack.Count);
            foreach (var i in this._redoStack)
                result.Add(i.Description);
            return result;
        }

        public event EventHandler EnableDisableUndoRedoFeature;

        public void Undo(int levels)
        {
            // The loop runs levels times but does nothing once the stack is empty; with 2 recorded
            // steps, levels 5 undoes 2. Zero or negative levels undo nothing, yet the view is
            // still refreshed and the event is still raised.
            for (int i = 1; i <= levels; i++)
            {
                if (this._undoStack.Count != 0)
                {
                    var restore = this._undoStack.Pop();
                    restore.UnExecute();
                    this._redoStack.Push(restore);
                }
            }

            // This runs after the whole loop, so the view is redrawn once for all reversed steps
            // rather than once per step.
            ViewInterface.MyGrid.ResetBounds();
            ViewInterface.RefreshViewinterface(true);

            if (this.EnableDisableUndoRedoFeature != null)
            {
                // Sender and arguments are always null, so handlers should call IsUndoPossible and
                // IsRedoPossible to get the new state.
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        public void Redo(int levels)
        {
            for (int i = 1; i <= levels; i++)
            {
                // This uses the same limit as Undo: requests beyond the redo history are skipped.
                if (this._redoStack.Count != 0)
                {
                    var restore = this._redoStack.Pop();
                    restore.Execute();
                    this._undoStack.Push(restore);
                }
            }

            ViewInterface.MyGrid.ResetBounds();
            ViewInterface.RefreshViewinterface(true);

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        private UndoRedo()
        {
        }

        public static UndoRedo Instance
        {
            get
            {
                return _instance;
            }
        }

        public void InsertInUndoRedoForModify(IRestore element)
        {
            // Get the COMMAND
            ICommand command = new ModifyCommand(element);
            this._undoStack.Push(command);
            // A new step starts a new line of history, so the steps undone earlier can no longer
            // be redone.
            this._redoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        public void InsertInUndoRedoForDelete(object element)
        {
            ICommand command = new DeleteCommand(element);
            this._undoStack.Push(command);
            this._redoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        public void InsertInUndoRedoForInsert(object element)
        {
            ICommand command = new InsertCommand(element);
            this._undoStack.Push(command);
            this._redoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        public void InsertInUndoRedoForSplitPipe(object element, int countProfileConsumers)
        {
            ICommand command = new SplitPipeCommand(element, countProfileConsumers);
            this._undoStack.Push(command);
            this._redoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        public void InsertInUndoRedoForBulk(int count)
        {
            ICommand command = new BulkCommand(count);
            this._undoStack.Push(command);
            this._redoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }

        /// <summary>
        /// Takes the newest step off the undo history, for a command that joins steps.
        /// </summary>
        internal ICommand PopUndo()
        {
            // Stack.Pop throws InvalidOperationException on an empty stack, so callers must check
            // IsUndoPossible first. Unlike the other mutators, this leaves the redo stack alone
            // and raises no event.
            return this._undoStack.Pop();
        }

        public bool IsUndoPossible()
        {
            return this._undoStack.Count != 0;
        }

        public bool IsRedoPossible()
        {
            return this._redoStack.Count != 0;
        }

        public void Clear()
        {
            // Both histories are emptied before the event, so listeners see nothing left to undo
            // or redo.
            this._redoStack.Clear();
            this._undoStack.Clear();

            if (this.EnableDisableUndoRedoFeature != null)
            {
                this.EnableDisableUndoRedoFeature(null, null);
            }
        }
    }
}
