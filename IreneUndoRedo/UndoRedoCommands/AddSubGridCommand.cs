/*
 * Adds one sub-grid through the service's general Add and removes it with Delete on Undo, each
 * followed by the callback; HasRedo stays false, so a redo runs Execute again.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo.UndoRedoCommands
{
    public class AddSubGridCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly ISubGrid _instance;
        private readonly IIreneService _service;

        public AddSubGridCommand(ISubGrid instance, IIreneService service, Action updateAfterwards) : base(updateAfterwards)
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
