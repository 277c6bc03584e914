/*
 * Deletes one visual object through the service on Execute, raises the static VisualDeleted event,
 * and adds the object back on Undo; UpdateAfterwards runs after both.
 */
using System;
using Dratetor.Services;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class DeleteVisualCommand : BaseCommand
    {
        public static event Action VisualDeleted;

        private readonly IIreneObject _instance;
        private readonly IIreneService _service;

        public DeleteVisualCommand(IIreneObject instance, IIreneService service, Action updateAfterwards) : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;
        }

        public override object Execute()
        {
            _service.Delete(_instance);

            VisualDeleted?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Undo()
        {
            // Undo raises no event, so VisualDeleted listeners are not told when the object
            // returns.
            _service.Add(_instance);
            UpdateAfterwards?.Invoke();
            return _instance;
        }
    }
}
