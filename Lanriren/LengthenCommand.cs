/*
 * Records a pipeline lengthening so it can be undone and redone through the service's
 * UpdateExtendedPipeline. The constructor snapshots the original coordinates and length, so it has
 * to run before the pipeline is changed; Execute then takes whatever the pipeline holds as the new
 * state, so it has to run after. Undo and Redo each set Length_m and hand the matching coordinate
 * list to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratetor.Services;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class LengthenCommand : BaseCommand
    {
        private readonly IPipeline _instance;
        private readonly IIreneService _service;

        private readonly IList<GeoPointD> _originalCoordinates;
        private IList<GeoPointD> _newCoordinates;

        private readonly double _originalLength;
        private double _newLength;


        public LengthenCommand(IPipeline instance, IIreneService service, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _service = service;
            // ToList makes a separate list, so later changes to the pipeline's list leave this
            // snapshot intact.
            _originalCoordinates = _instance.Coordinates.ToList();
            _originalLength = _instance.Length_m;
            // Redo must not fall back to Execute, which after Undo would read the current
            // coordinates again as the new ones.
            HasRedo = true;
        }

        public override object Execute()
        {
            _newCoordinates = _instance.Coordinates.ToList();
            _newLength = _instance.Length_m;

            // The original points are put back first so the service extends the pipeline starting
            // from its pre-lengthening state; a fresh copy keeps the snapshot list out of the
            // instance.
            _instance.Coordinates = _originalCoordinates.ToList();
            _service.UpdateExtendedPipeline(_instance, _newCoordinates);

            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Undo()
        {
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
