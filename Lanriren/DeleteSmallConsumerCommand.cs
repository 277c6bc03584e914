/*
 * Removes one small consumer from a pipeline's SmallConsumers on Execute and adds it back on Undo,
 * raising SmallConsumerListModified and then UpdateAfterwards after each change.
 */
using System;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class DeleteSmallConsumerCommand : BaseCommand
    {
        /// <summary>
        /// This event is separate from AddSmallConsumerCommand's event of the same name, so a
        /// listener for both kinds of change subscribes to each.
        /// </summary>
        public static event Action SmallConsumerListModified;

        private readonly ISmallConsumer _instance;
        private readonly IPipeline _pipeline;

        public DeleteSmallConsumerCommand(ISmallConsumer instance, IPipeline pipeline, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _pipeline = pipeline;
        }

        public override object Execute()
        {
            _pipeline.SmallConsumers.Remove(_instance);

            SmallConsumerListModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Undo()
        {
            _pipeline.SmallConsumers.Add(_instance);

            SmallConsumerListModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }
    }
}
