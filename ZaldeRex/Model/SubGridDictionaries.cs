/*
 * Turns the collections of an ISubGrid into dictionaries for direct lookup. Every collection is
 * keyed by its Idx, except profile consumers, which are keyed by their string Code. The
 * dictionaries are built once in the constructor, so items added to the subgrid later are not
 * found. Each getter returns null for a missing key instead of throwing. A duplicate Idx or Code
 * in any collection makes ToDictionary throw ArgumentException, and construction fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex.Model
{
    public class SubGridDictionaries
    {
        #region "Properties"
        public IDictionary<Int32, IMaterialFamily> MaterialFamiliesDict { get; set; }

        public IDictionary<Int32, IMaterialDiameter> MaterialsDict { get; set; }

        public IDictionary<Int32, ISmallCustomerDefinition> SmallCustomerDict { get; set; }

        public IDictionary<Int32, ILargeCustomerDefinition> LargeCustomerDict { get; set; }

        public IDictionary<Int32, IProfile> FlowProfileDict { get; set; }

        public IDictionary<Int32, IProfile> PressureProfileDict { get; set; }

        public IDictionary<Int32, IRegulator> RegulatorDict { get; set; }

        public IDictionary<Int32, IPipeline> PipelineDict { get; set; }

        public IDictionary<Int32, IStation> StationDict { get; set; }

        public IDictionary<Int32, INodeConsumer> NodeConsumerDict { get; set; }

        /// <summary>
        /// This is the only dictionary keyed by string, using the default string comparer, so
        /// lookups are case-sensitive.
        /// </summary>
        public IDictionary<string, IProfileConsumer> ProfileConsumerDict { get; set; }

        public IDictionary<Int32, IValve> ValveDict { get; set; }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Leaves every dictionary null, so each getter throws NullReferenceException until its
        /// property is assigned.
        /// </summary>
        public SubGridDictionaries() { }

        /// <summary>
        /// Reads all twelve collections of the subgrid. If any of them is null, construction
        /// throws.
        /// </summary>
        public SubGridDictionaries(ISubGrid sg)
        {
            MaterialFamiliesDict = sg.Families.ToDictionary(f => f.Idx);
            MaterialsDict = sg.Materials.ToDictionary(f => f.Idx);
            SmallCustomerDict = sg.SmallCustomerDefinitions.ToDictionary(f => f.Idx);
            LargeCustomerDict = sg.LargeCustomerDefinitions.ToDictionary(f => f.Idx);
            FlowProfileDict = sg.FlowProfiles.ToDictionary(f => f.Idx);
            PressureProfileDict = sg.PressureProfiles.ToDictionary(f => f.Idx);
            RegulatorDict = sg.Regulators.ToDictionary(f => f.Idx);
            PipelineDict = sg.Pipelines.ToDictionary(f => f.Idx);
            StationDict = sg.Stations.ToDictionary(f => f.Idx);
            NodeConsumerDict = sg.Consumers.ToDictionary(f => f.Idx);
            // A profile consumer whose Code is null makes ToDictionary throw
            // ArgumentNullException.
            ProfileConsumerDict = sg.ProfileConsumers.ToDictionary(f => f.Code);
            ValveDict = sg.Valves.ToDictionary(f => f.Idx);
        }
        #endregion

        #region "Query Methods"
        /// <summary>
        /// TryGetValue sets r to null when idx is absent, so an unknown index returns null. The
        /// same pattern is used by every getter below.
        /// </summary>
        public IMaterialFamily GetFamily(Int32 idx) {
            MaterialFamiliesDict.TryGetValue(idx, out var r);
            return r;
        }

        public IMaterialDiameter GetMaterial(Int32 idx) {
            MaterialsDict.TryGetValue(idx, out var r);
            return r;
        }

        public ISmallCustomerDefinition GetSmallCustomerDef(Int32 idx)
        {
            SmallCustomerDict.TryGetValue(idx, out var r);
            return r;
        }

        public ILargeCustomerDefinition GetLargeCustomerDef(Int32 idx)
        {
            LargeCustomerDict.TryGetValue(idx, out var r);
            return r;
        }

        public IProfile GetFlowProfileDef(Int32 idx)
        {
            FlowProfileDict.TryGetValue(idx, out var r);
            return r;
        }

        public IProfile GetPressureProfileDef(Int32 idx)
        {
            PressureProfileDict.TryGetValue(idx, out var r);
            return r;
        }

        public IRegulator GetRegulatorDef(Int32 idx)
        {
            RegulatorDict.TryGetValue(idx, out var r);
            return r;
        }

        public IPipeline GetPipeline(Int32 idx)
        {
            PipelineDict.TryGetValue(idx, out var r);
            return r;
        }

        public IStation GetStation(Int32 idx)
        {
            StationDict.TryGetValue(idx, out var r);
            return r;
        }

        public INodeConsumer GetConsumer(Int32 idx)
        {
            NodeConsumerDict.TryGetValue(idx, out var r);
            return r;
        }

        /// <summary>
        /// A null code makes TryGetValue throw ArgumentNullException instead of returning null.
        /// </summary>
        public IProfileConsumer GetProfileConsumer(string code)
        {
            ProfileConsumerDict.TryGetValue(code, out var r);
            return r;
        }

        public IValve GetValve(Int32 idx)
        {
            ValveDict.TryGetValue(idx, out var r);
            return r;
        }

        #endregion
    }
}
