/*
 * Deletes one object through the service and re-adds the same instance on Undo. Execute raises the
 * static VisualDeleted event, then the callback; Undo runs only the callback. HasRedo stays false,
 * so a redo repeats Execute and the event fires again.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo
{
    public class DeleteVisualCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly IIreneObject _instance;
        private readonly IIreneService _service;

        public DeleteVisualCommand(IIreneObject instance, IIreneService service, Action updateAfterwards)
                        : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;
        }

        public static event Action VisualDeleted;

        public override object Execute()
        {
            _service.Delete(_instance);
            VisualDeleted?.Invoke();
            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Undo()
        {
            _service.Add(_instance);
            UpdateAfterwards?.Invoke();

            return _instance;
        }
    }
}
