/*
 * Adds a list of sub-grids through AddSubGrids and removes them with DeleteSubGrids on Undo.
 * Execute raises this class's static VisualDeleted event before the callback, while Undo runs only
 * the callback. The list is held by reference, not copied.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo.UndoRedoCommands
{
    public class AddSubGridsCommand : BaseCommand, IUndoRedoCommand
    {
        protected readonly IIreneService _service;
        protected readonly IList<ISubGrid> _list;

        public AddSubGridsCommand(IList<ISubGrid> list, IIreneService service, Action updateAfterwards)
                        : base(updateAfterwards)
        {
            _service = service;
            _list = list;
        }

        public static event Action VisualDeleted;

        public override object Execute()
        {
            _service.AddSubGrids(_list);

            VisualDeleted?.Invoke();
            UpdateAfterwards?.Invoke();

            return _list;
        }

        public override object Undo()
        {
            _service.DeleteSubGrids(_list);

            UpdateAfterwards?.Invoke();

            return _list;
        }
    }
}
