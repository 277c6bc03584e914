/*
 * Deletes a whole list of visual objects through the service in one call and adds the same list
 * back on Undo. The base callback is always null here, so only the VisualDeleted event signals the
 * deletion, and Undo raises nothing.
 */
using System;
using System.Collections.Generic;
using Dratetor.Services;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class DeleteIIreneObjectsCommand<T> : BaseCommand where T : IIreneObject
    {
        /// <summary>
        /// Being static in a generic class, each T has its own separate event.
        /// </summary>
        public static event Action VisualDeleted;

        protected readonly IIreneService _service;
        protected readonly IList<T> _list;


        public DeleteIIreneObjectsCommand(IList<T> list, IIreneService service) : base(null)
        {
            _service = service;
            _list = list;
        }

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
