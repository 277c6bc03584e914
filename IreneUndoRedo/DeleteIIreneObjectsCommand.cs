/*
 * Deletes a list of objects through the service as one undoable step and adds the same list back
 * on Undo; no callback is passed to the base, so only the event follows a deletion.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo
{
    public class DeleteIIreneObjectsCommand<T> : BaseCommand, IUndoRedoCommand where T : IIreneObject
    {
        protected readonly IIreneService _service;
        protected readonly IList<T> _list;

        public DeleteIIreneObjectsCommand(IList<T> list, IIreneService service) : base(null)
        {
            _service = service;
            _list = list;
        }

        /// <summary>
        /// Static in a generic class, so each closed T has its own event and subscribers to one T
        /// don't hear another.
        /// </summary>
        public static event Action VisualDeleted;

        public override object Execute()
        {
            _service.Delete(_list);

            VisualDeleted?.Invoke();

            return _list;
        }

        public override object Undo()
        {
            _service.Add(_list);

            return _list;
        }
    }
}
