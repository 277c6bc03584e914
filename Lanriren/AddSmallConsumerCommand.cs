/*
 * Adds one small consumer to a pipeline's SmallConsumers collection on Execute and removes it on
 * Undo, raising the static SmallConsumerListModified event and then the optional UpdateAfterwards
 * callback after each change.
 */
using System;
using ZaldeRex;

namespace Lanriren.UndoRedo
{
    public class AddSmallConsumerCommand : BaseCommand
    {
        public static event Action SmallConsumerListModified;

        private readonly ISmallConsumer _instance;
        private readonly IPipeline _pipeline;

        public AddSmallConsumerCommand(ISmallConsumer instance, IPipeline pipeline, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _pipeline = pipeline;
        }

        public override object Execute()
        {
            // HasRedo stays false, so UndoRedo repeats Execute on redo and the same instance is
            // added again.
            _pipeline.SmallConsumers.Add(_instance);

            SmallConsumerListModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }

        public override object Undo()
        {
            _pipeline.SmallConsumers.Remove(_instance);

            SmallConsumerListModified?.Invoke();
            UpdateAfterwards?.Invoke();
            return _instance;
        }
    }
}
