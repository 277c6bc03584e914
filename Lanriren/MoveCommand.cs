/*
 * Moves one visual object through the service to a given position and back. The constructor
 * records the object's current position as the original, so the command is created before the
 * object is moved; if it stands at A and the new position is B, Execute and Redo move it to B and
 * Undo moves it to A. UpdateAfterwards runs after each move.
 */
using System;
using Dratetor.Services;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class MoveCommand : BaseCommand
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
            _newPosition = newPosition;
            // Redo does the same as Execute here, so either choice in UndoRedo gives the same
            // result.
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
