/*
 * Backs the pipeline side panel: it wraps each small consumer of the pipeline for editing, keeps
 * the sub-grid's materials and small customer definitions, and picks out the pipeline's own CML
 * result. OK commits every small consumer wrapper before the base OK handling.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZaldeRex;
using IMainResult = ZaldeRex.CML.IMainResult;
using GalroNo.Command;
using GalroNo.ViewModel;
using GalroNo.Wrapper;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel view of a pipeline: its small consumer groups, the materials and customer
    /// definitions of its sub-grid and its CML results.
    /// </summary>
    public class SDPipeLineViewModel : SideDockPropertiesViewModelBase<IPipeline>
    {
        private IEnumerable<SmallConsumerWrapper> _selectedSmallConsumers = [];

        public SDPipeLineViewModel(IPipeline pipeline, IList<IMaterialDiameter> materials, IList<ISmallCustomerDefinition> smallCustomerDefinitions,
            IList<IMainResult> cmlResults, IIreneService service, UndoRedo undoRedo) : base(service, pipeline)
        {
            Pipeline = pipeline;
            // A null list from the caller becomes an empty one.
            Materials = materials ?? [];
            SmallCustomerDefinitions = smallCustomerDefinitions ?? [];
            // The CML result is the first whose Idx is this pipeline; it stays null when
            // cmlResults is null or no result matches.
            CMLResult = cmlResults?.FirstOrDefault(r => r.Idx == pipeline);
            // Each small consumer gets its own wrapper, all sharing the undo/redo stack.
            SmallConsumers = new ObservableCollection<SmallConsumerWrapper>(
                pipeline.SmallConsumers.Select(sc => new SmallConsumerWrapper(sc, undoRedo)));
        }

        public IPipeline Pipeline { get; }

        public IList<IMaterialDiameter> Materials { get; }

        public IList<ISmallCustomerDefinition> SmallCustomerDefinitions { get; }

        public IMainResult CMLResult { get; }

        public ObservableCollection<SmallConsumerWrapper> SmallConsumers { get; }

        public IEnumerable<SmallConsumerWrapper> SelectedSmallConsumers
        {
            get => _selectedSmallConsumers;
            set => SetProperty(ref _selectedSmallConsumers, value);
        }

        /// <summary>
        /// A new command bound to this view model is made on every read of the property.
        /// </summary>
        public ICommand SelectedSmallConsumersChangedCommand => new SelectedSmallConsumersChangedCommand(this);

        /// <summary>
        /// Commits the small consumer wrappers one by one; the pipeline itself is not touched here.
        /// </summary>
        public override void AcceptChanges()
        {
            foreach (var smallConsumer in SmallConsumers)
            {
                smallConsumer.AcceptChanges();
            }
        }

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }
    }
}
