/*
 * Removes one small consumer from a pipeline's SmallConsumers list as an undoable step and adds
 * the instance back on Undo; both directions raise the static SmallConsumerListModified event,
 * then the optional callback.
 */
using ZaldeRex;

namespace IreneUndoRedo
{
    public class DeleteSmallConsumerCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly ISmallConsumer _instance;
        private readonly IPipeline _pipeline;

        public DeleteSmallConsumerCommand(ISmallConsumer instance, IPipeline pipeline, Action updateAfterwards = null) : base(updateAfterwards)
        {
            _instance = instance;
            _pipeline = pipeline;
        }

        /// <summary>
        /// Distinct from the event of the same name on AddSmallConsumerCommand, so a listener to
        /// both adds and deletes must subscribe to each.
        /// </summary>
        public static event Action SmallConsumerListModified;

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
