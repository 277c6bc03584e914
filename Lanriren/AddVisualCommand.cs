/*
 * Adds one visual object through the service on Execute and deletes that same object through it on
 * Undo, running UpdateAfterwards after each.
 */
using System;
using ZaldeRex;
using Irene;
using Dratetor.Services;

namespace Lanriren.UndoRedo
{
    public class AddVisualCommand : BaseCommand
    {
        private readonly IIreneObject _instance;
        private readonly IIreneService _service;

        /// <summary>
        /// The callback has no default value, but passing null is tolerated because every call uses
        /// ?.Invoke.
        /// </summary>
        public AddVisualCommand(IIreneObject instance, IIreneService service, Action updateAfterwards) : base(updateAfterwards)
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
