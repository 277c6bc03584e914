/*
 * Parses clipboard rows into pipelines attached to the active sub-grid and copies parsed values
 * onto existing pipelines. The constructor hands the pipeline collection and service to the base
 * class and keeps the material and small-consumer-definition lists that parsing looks up.
 * CreateFromClipboardData reads the diameter before building the object, because material
 * selection depends on it. It also converts the length in units, maps the state text through
 * resource strings, and adds one SmallConsumer when the consumer count is positive. Update copies
 * the same fields and replaces the small-consumer list with at most one entry.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using IreneServices;
using GalroNo.Properties;
using PropertyChanged;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnitsConversion;

namespace GalroNo.ViewModel
{
    [AddINotifyPropertyChangedInterface]
    class ConvertPipelineFromClipBoard :
        ConvertFromClipBoardBase<IPipeline>
    {
        /// <summary>
        /// Eight columns are read, at indices 0 to 7.
        /// </summary>
        private const int FIELDCOUNT = 8;
        //fields definition
        private const int PIPELINE_CODE = 0;
        private const int PIPELINE_NAME = 1;
        private const int PIPELINE_MATERIALNAME = 2;
        private const int PIPELINE_DIAMETER = 3;
        private const int PIPELINE_LENGTH = 4;
        private const int PIPELINE_STATE = 5;
        private const int PIPELINE_YEAR = 6;
        private const int PIPELINE_CONSUMERS = 7;

        private const int PIPELINE_CALC_P1 = 8;
        private const int PIPELINE_CALC_P2 = 9;
        private const int PIPELINE_CALC_SPEED = 10;

        private readonly IList<IMaterialDiameter> _materials;
        /// <summary>
        /// Only the first entry is ever used, and First() throws InvalidOperationException if the
        /// list is empty and a row has consumers.
        /// </summary>
        private readonly IList<ISmallCustomerDefinition> _smallConsumerDefinitions;

        public ConvertPipelineFromClipBoard(
            ObservableCollection<IPipeline> pipelines,
            IList<IMaterialDiameter> materials,
            IList<ISmallCustomerDefinition> smallConsumerDefinitions,
            IIreneService ireneService) : base(ireneService, pipelines)
        {
            assetName = "Pipelines";
            fieldCount = FIELDCOUNT;
            _materials = materials;
            _smallConsumerDefinitions = smallConsumerDefinitions;
        }

        protected override IPipeline CreateFromClipboardData(string[] columns)
        {
            // Each new pipeline gets this sub-grid as Parent and takes its Idx from the sub-grid's
            // GetNextPipelineIdx.
            SubGrid subGrid = (SubGrid)GlobalActiveSubGrid.ActiveSubGrid;
            // The diameter is parsed first so that GetMaterial can match by material name together
            // with the diameter in metres.
            double diameter_m = GetValueInUnits(UnitType.Diameter, columns[PIPELINE_DIAMETER], Resources.ERR_IncorrectValueForLength);

            Pipeline item = new()
            {
                Parent = subGrid,
                Code = RemoveQuoteFromField(columns[PIPELINE_CODE]),
                Name = columns[PIPELINE_NAME],
                Material = GetMaterial(_materials, columns[PIPELINE_MATERIALNAME], diameter_m),
                Length_m = GetValueInUnits(UnitType.Length, columns[PIPELINE_LENGTH], Resources.ERR_IncorrectValueForLength),
                State = GetState(columns[PIPELINE_STATE]),

                Year = GetIntValue(columns[PIPELINE_YEAR], Resources.ERR_IncorrectValueForYear),

                Idx = subGrid.GetNextPipelineIdx()
            };

            // A count of zero or less adds nothing. For example, "3" gives one SmallConsumer with
            // Count 3 using the first definition.
            int numberOfSmallConsumers = GetIntValue(columns[PIPELINE_CONSUMERS], Resources.ERR_IncorrectValueForNumberOfConsumers);
            if (numberOfSmallConsumers > 0)
            {
                SmallConsumer sc = new()
                {
                    Count = numberOfSmallConsumers,
                    SmallCustomerDefinition = _smallConsumerDefinitions.First()
                };

                item.SmallConsumers.Add(sc);
            }

            return item;
        }

        /// <summary>
        /// Parent and Idx are not copied, so the original keeps its sub-grid and index.
        /// </summary>
        protected override void Update(IPipeline originalItem, IPipeline newItem)
        {
            // we'll update the ORIGINAL items!
            originalItem.Code = newItem.Code;
            originalItem.Name = newItem.Name;
            originalItem.Material = newItem.Material;
            originalItem.Length_m = newItem.Length_m;
            originalItem.State = newItem.State;
            originalItem.Year = newItem.Year;
            // The list is cleared first and then takes only the first new consumer, so it ends
            // with zero or one entry.
            originalItem.SmallConsumers.Clear();
            if (newItem.SmallConsumers.Count > 0)
            {
                originalItem.SmallConsumers.Add(newItem.SmallConsumers.First());
            }
        }

        /// <summary>
        /// Checks the states in order, using an exact, case-sensitive match against each state's
        /// resource string. Any text that matches none of them, including null, throws
        /// ArgumentException.
        /// </summary>
        static private ePipelineState GetState(string value)
        {
            if (EnumTools.ToResourceString(ePipelineState.CLOSED).Equals(value))
            {
                return ePipelineState.CLOSED;
            }
            if (EnumTools.ToResourceString(ePipelineState.COMPLETE).Equals(value))
            {
                return ePipelineState.COMPLETE;
            }
            if (EnumTools.ToResourceString(ePipelineState.OPENINGSTART).Equals(value))
            {
                return ePipelineState.OPENINGSTART;
            }
            if (EnumTools.ToResourceString(ePipelineState.TERMINATED).Equals(value))
            {
                return ePipelineState.TERMINATED;
            }

            throw new System.ArgumentException(Resources.ERR_IncorrectValueForState);
        }
    }
}
