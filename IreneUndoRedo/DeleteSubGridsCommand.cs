/*
 * Deletes a list of sub-grids through the service in one step and adds them back on Undo. Execute
 * raises the static VisualDeleted event before the callback, while Undo runs only the callback.
 * The list is kept by reference, so later changes to the caller's list change what Undo restores.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo
{
    public class DeleteSubGridsCommand : BaseCommand, IUndoRedoCommand
    {
        protected readonly IIreneService _service;
        protected readonly IList<ISubGrid> _list;

        public DeleteSubGridsCommand(IList<ISubGrid> list, IIreneService service, Action updateAfterwards)
            : base(updateAfterwards)
        {
            _service = service;
            _list = list;
        }

        public static event Action VisualDeleted;

        public override object Execute()
        {
            _service.DeleteSubGrids(_list);
            VisualDeleted?.Invoke();
            UpdateAfterwards?.Invoke();

            return _list;
        }

        public override object Undo()
        {
            _service.AddSubGrids(_list);
            UpdateAfterwards?.Invoke();

            return _list;
        }
    }
}
