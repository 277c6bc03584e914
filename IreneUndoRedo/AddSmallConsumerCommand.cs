/*
 * Adds one small consumer to a pipeline's SmallConsumers list as an undoable step, and removes
 * that same instance on Undo. Both directions raise the static SmallConsumerListModified event,
 * then the optional callback, and return the instance.
 */
using ZaldeRex;

namespace IreneUndoRedo
{
    public class AddSmallConsumerCommand : BaseCommand, IUndoRedoCommand
    {
        private readonly ISmallConsumer _instance;
        private readonly IPipeline _pipeline;

        public AddSmallConsumerCommand(ISmallConsumer instance, IPipeline pipeline, Action updateAfterwards = null)
            : base(updateAfterwards)
        {
            _instance = instance;
            _pipeline = pipeline;
        }

        /// <summary>
        /// Static, so one subscription hears every instance of this class; it fires after the list
        /// has changed.
        /// </summary>
        public static event Action SmallConsumerListModified;

        public override object Execute()
        {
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
