namespace DalvaNex
{
    using System.Collections.Generic;
    using DalvaNex.IreneObjects;

    /// <summary>
    /// One step of the undo history: Execute does (or redoes) it, UnExecute undoes it.
    /// </summary>
    public interface ICommand
    {
        string Description { get; }
        void Execute();
        void UnExecute();
    }

    /// <summary>
    /// An edit of one object. The undo copy swaps its state with the live object, so undo and
    /// redo are the same swap.
    /// </summary>
    public class ModifyCommand : ICommand
    {
        private readonly IRestore _element;

        public ModifyCommand(IRestore element)
        {
            _element = element;
        }

        public string Description => "Modify " + Label(_element);

        public void Execute() { _element.Restore(); }
        public void UnExecute() { _element.Restore(); }

        internal static string Label(object element)
        {
            IreneObject io = element as IreneObject;
            return io != null ? io.GetType().Name + " " + io.Label : element.ToString();
        }
    }

    /// <summary>
    /// Puts an object into its container or takes it out again: a subgrid into the grid, a
    /// post-it into the grid's notes, anything else into the subgrid it belonged to.
    /// </summary>
    public abstract class ContainerCommand : ICommand
    {
        protected readonly object _element;
        private readonly SubGrid _parent;

        protected ContainerCommand(object element)
        {
            _element = element;
            // The parent is kept now: removing an object may clear its Parent.
            IreneObject io = element as IreneObject;
            if (io != null)
                _parent = io.Parent;
            else if (!(element is SubGrid))
                _parent = element.GetType().GetProperty("Parent")?.GetValue(element) as SubGrid;
        }

        public abstract string Description { get; }
        public abstract void Execute();
        public abstract void UnExecute();

        protected void PutIn()
        {
            if (_element is SubGrid)
                ViewInterface.MyGrid.Add((SubGrid)_element);
            else if (_element is PostIt)
                ViewInterface.MyGrid.PostIts.Add((PostIt)_element);
            else
                _parent?.Add(_element, false);
        }

        protected void TakeOut()
        {
            if (_element is SubGrid)
                ViewInterface.MyGrid.SubGrids.Remove((SubGrid)_element);
            else if (_element is PostIt)
                ViewInterface.MyGrid.PostIts.Remove((PostIt)_element);
            else
                _parent?.Remove(_element, false);
        }
    }

    public class DeleteCommand : ContainerCommand
    {
        public DeleteCommand(object element) : base(element) { }

        public override string Description => "Delete " + ModifyCommand.Label(_element);
        public override void Execute() { TakeOut(); }
        public override void UnExecute() { PutIn(); }
    }

    public class InsertCommand : ContainerCommand
    {
        public InsertCommand(object element) : base(element) { }

        public override string Description => "Insert " + ModifyCommand.Label(_element);
        public override void Execute() { PutIn(); }
        public override void UnExecute() { TakeOut(); }
    }

    /// <summary>
    /// Joins the last steps of the undo history into one: they leave the history and are undone
    /// together, newest first, and redone oldest first.
    /// </summary>
    public abstract class GroupCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        protected GroupCommand(int count)
        {
            for (int i = 0; i < count && UndoRedo.Instance.IsUndoPossible(); i++)
                _commands.Insert(0, UndoRedo.Instance.PopUndo());
        }

        public abstract string Description { get; }

        public void Execute()
        {
            for (int i = 0; i < _commands.Count; i++)
                _commands[i].Execute();
        }

        public void UnExecute()
        {
            for (int i = _commands.Count - 1; i >= 0; i--)
                _commands[i].UnExecute();
        }
    }

    /// <summary>
    /// The deletion of a selection: count delete steps.
    /// </summary>
    public class BulkCommand : GroupCommand
    {
        private readonly int _count;

        public BulkCommand(int count) : base(count)
        {
            _count = count;
        }

        public override string Description => "Delete " + _count + " objects";
    }

    /// <summary>
    /// The split of a pipeline: the moves of its countProfileConsumers profile consumers, the
    /// inserts of the two parts and the delete of the pipeline.
    /// </summary>
    public class SplitPipeCommand : GroupCommand
    {
        private readonly object _pipe;

        public SplitPipeCommand(object pipe, int countProfileConsumers) : base(countProfileConsumers + 3)
        {
            _pipe = pipe;
        }

        public override string Description => "Split " + ModifyCommand.Label(_pipe);
    }
}
