/*
 * Moves one object to a new position through the service, keeping the position it had at
 * construction so Undo can move it back; Redo moves it to the stored target again.
 */
using ZaldeRex;
using IreneServices;
using IreneTransformations;

namespace IreneUndoRedo
{
    public class MoveCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly IIreneObject _instance;
        private readonly IIreneService _service;
        private readonly GeoPointD _originalPosition;
        private readonly GeoPointD _newPosition;

        public MoveCommand(IIreneObject instance, IIreneService service, GeoPointD newPosition, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;

            _originalPosition = _instance.Position;

            // A target given in the display coordinate system is converted into the system of the
            // object's current position, while a target already in another system keeps it; e.g. a
            // point picked on screen for an object stored in another system is stored in that
            // object's system.
            var cs = newPosition.CS != Transformations.CSdisplay ? newPosition.CS : _instance?.Position.CS ?? Transformations.CSdisplay;
            _newPosition = newPosition.ToCS(cs);

            HasRedo = true;
        }

        public override object Execute()
        {
            _service.Move(_instance, _newPosition);

            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Undo()
        {
            _service.Move(_instance, _originalPosition);
            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Redo()
        {
            _service.Move(_instance, _newPosition);
            UpdateAfterwards?.Invoke();

            return _instance;
        }
    }
}
