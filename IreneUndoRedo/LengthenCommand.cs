/*
 * Records a pipeline lengthening so it can be undone and redone. The constructor must run before
 * the pipeline changes, to snapshot its coordinates and length; Execute must run after, reading
 * the changed state as the new one and handing the new coordinates to the service's
 * UpdateExtendedPipeline. HasRedo is true, so UndoRedo calls Redo instead of re-running Execute,
 * which would read the wrong state.
 */
using ZaldeRex;
using IreneServices;

namespace IreneUndoRedo
{
    public class LengthenCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly IPipeline _instance;
        private readonly IIreneService _service;
        private readonly IList<GeoPointD> _originalCoordinates;
        private IList<GeoPointD> _newCoordinates;
        private readonly double _originalLength;
        private double _newLength;

        public LengthenCommand(IPipeline instance, IIreneService service, Action updateAfterwards = null)
                        : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;

            _originalCoordinates = _instance.Coordinates.ToList();
            _originalLength = _instance.Length_m;

            HasRedo = true;
        }

        public override object Execute()
        {
            _newCoordinates = _instance.Coordinates.ToList();
            _newLength = _instance.Length_m;

            // The pipeline reaches the service carrying its original coordinates, with the new
            // ones passed alongside.
            _instance.Coordinates = _originalCoordinates.ToList();

            _service.UpdateExtendedPipeline(_instance, _newCoordinates);

            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Undo()
        {
            // Length is set directly because the service call is given only coordinates.
            _instance.Length_m = _originalLength;

            _service.UpdateExtendedPipeline(_instance, _originalCoordinates);

            UpdateAfterwards?.Invoke();

            return _instance;
        }

        public override object Redo()
        {
            _instance.Length_m = _newLength;

            _service.UpdateExtendedPipeline(_instance, _newCoordinates);

            UpdateAfterwards?.Invoke();

            return _instance;
        }
    }
}
