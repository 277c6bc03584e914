/*
 * Adds one object through the service as an undoable step and deletes it again on Undo, each
 * direction then running the optional callback and returning the object; with HasRedo left false,
 * UndoRedo repeats Execute to redo.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo
{
    public class AddVisualCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly IIreneObject _instance;
        private readonly IIreneService _service;

        public AddVisualCommand(IIreneObject instance, IIreneService service, Action updateAfterwards)
                        : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;
        }

        public override object Execute()
        {
            _service.Add(_instance);
            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Undo()
        {
            _service.Delete(_instance);
            UpdateAfterwards?.Invoke();

            return _instance;
        }
    }
}
