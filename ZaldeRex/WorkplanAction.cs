using ZaldeRex.Model;
using System;

using ZaldeRex.Enums;
using System.Runtime.InteropServices;
using Serilog;
using ZaldeRex.Helper;
using ZaldeRex.Operations;

namespace ZaldeRex
{
    /// <summary>Represents a change to the gas grid operations during a <see cref="Workplan"/></summary>
    /// <remarks>WorkplanAction represents a discrete change to the gas grid during the execution of a Workplan.</remarks>
    public class WorkplanAction : NotifyPropertyChanges, IWorkplanAction
    {
        #region Nested types

        /// <summary>Holds the data used to construct a new <see cref="Bypass"/></summary>
        public class BypassBuildData
        {
            /// <summary> The <see cref="IMaterialDiameter"/> used for the new <see cref="Bypass"/> </summary>
            public IMaterialDiameter MatDiam;

            /// <summary> The Length [m] of the new <see cref="Bypass"/> </summary>
            public double L_m;

            /// <summary>
            /// Starts as GeoPointD.Invalid rather than the type's default value. DeepClone carries
            /// it over through MemberwiseClone.
            /// </summary>
            public GeoPointD NodeB = GeoPointD.Invalid;

            /// <summary>
            /// MemberwiseClone copies L_m and NodeB. MatDiam is then replaced by a copy tied to
            /// cloneFamilies, so the source and the clone never share a material diameter. MatDiam
            /// must be a non-null MaterialDiameter, or the cast or the call throws.
            /// </summary>
            internal BypassBuildData DeepClone(System.Collections.Generic.IDictionary<int, IMaterialFamily> cloneFamilies)
            {
                BypassBuildData bypassBuildDataClone = (BypassBuildData)this.MemberwiseClone();
                this.DeepCloneMaterialDiameter(cloneFamilies, bypassBuildDataClone);
                return bypassBuildDataClone;
            }

            private void DeepCloneMaterialDiameter(System.Collections.Generic.IDictionary<int, IMaterialFamily> cloneFamilies, BypassBuildData bypassBuildData)
            {
                bypassBuildData.MatDiam = ((MaterialDiameter)MatDiam).DeepClone(cloneFamilies);
            }
        }

        /// <summary>Holds the data used to construct a new <see cref="Station"/></summary>
        public class ConstructStationData()
        {
            /// <summary>The ID of the new <see cref="Station"/></summary>
            public string Id;

            /// <summary>The new <see cref="Station"/>&apos;s inlet pressure [Pa]</summary>
            public double P_Pa;

            /// <summary>The new <see cref="Station"/>&apos;s capacity [m³/h]</summary>
            public double Q_m3h;

            /// <summary>
            /// The type holds only string and double fields, so a memberwise copy is enough:
            /// strings are immutable and doubles are copied by value.
            /// </summary>
            internal ConstructStationData DeepClone()
            {
                return (ConstructStationData)this.MemberwiseClone();
            }
        }

        /// <summary>Holds the data used to construct a new <see cref="Valve"/></summary>
        public class ConstructValveData()
        {
            /// <summary>The ID of the new <see cref="Valve"/></summary>
            public string Id;

            /// <summary>
            /// The only field is an immutable string, so a memberwise copy is a full copy.
            /// </summary>
            internal ConstructValveData DeepClone()
            {
                return (ConstructValveData)this.MemberwiseClone();
            }
        }

        /// <summary>Holds the data used to construct a new <see cref="Consumer"/></summary>
        public class ConstructConsumerData
        {
            /// <summary>The ID of the new <see cref="Consumer"/></summary>
            public string Id;

            /// <summary>The <see cref="ILargeCustomerDefinition"/> used for the new <see cref="Consumer"/></summary>
            /// <remarks>ToggleConsumerData is also used. In that instance it would hold custDef until merge is done.</remarks>
            public ILargeCustomerDefinition LCdef;

            /// <summary>The flow [m³/h] required by the new <see cref="Consumer"/></summary>
            public double Q_m3h;

            /// <summary>
            /// Id and Q_m3h come from MemberwiseClone. LCdef must be a non-null
            /// LargeCustomerDefinition, and its copy is tied to parent, the subgrid of the cloned
            /// workplan.
            /// </summary>
            internal ConstructConsumerData DeepClone(ISubGrid parent)
            {
                var constructConsumerDataClone = (ConstructConsumerData)this.MemberwiseClone();
                this.CopyLargeCustomerDefinition(parent, constructConsumerDataClone);
                return constructConsumerDataClone;
            }

            private void CopyLargeCustomerDefinition(ISubGrid parent, ConstructConsumerData constructConsumerData)
            {
                constructConsumerData.LCdef = ((LargeCustomerDefinition)LCdef).DeepClone(parent);
            }
        }

        /// <summary>Holds the data used to construct a new <see cref="ProfileConsumer"/></summary>
        public class ConstructProfileConsumerData
        {
            /// <summary>The ID of the new <see cref="ProfileConsumer"/></summary>
            public string Id;

            /// <summary>The <see cref="ILargeCustomerDefinition"/> used for the new <see cref="ProfileConsumer"/></summary>
            /// <remarks>ToggleProfileConsumerData is also used. In that instance it would hold custDef until merge is done.</remarks>
            public ILargeCustomerDefinition LCdef;
            
            /// <summary>The <see cref="IProfile"/> used for the new <see cref="ProfileConsumer"/></summary>
            public IProfile PCdef;

            /// <summary>Peak flow [m³/h] according to the new <see cref="ProfileConsumer"/></summary>
            public double Peak_m3h;

            /// <summary>The SYC [m³/y] for the new <see cref="ProfileConsumer"/></summary>
            public double SYC_m3y;

            /// <summary>
            /// LCdef and PCdef are both replaced with copies tied to parent. Each must be non-null
            /// and of the concrete class, or the cast or the call throws.
            /// </summary>
            internal ConstructProfileConsumerData DeepClone(ISubGrid parent)
            {
                var constructProfileConsumerDataClone = (ConstructProfileConsumerData)this.MemberwiseClone();
                this.CopyLargeCustomerDefinition(parent, constructProfileConsumerDataClone);
                this.CopyProfile(parent, constructProfileConsumerDataClone);
                return constructProfileConsumerDataClone;
            }

            private void CopyLargeCustomerDefinition(ISubGrid parent, ConstructProfileConsumerData constructProfileConsumerDataClone)
            {
                constructProfileConsumerDataClone.LCdef = ((LargeCustomerDefinition)LCdef).DeepClone(parent);
            }

            private void CopyProfile(ISubGrid parent, ConstructProfileConsumerData constructProfileConsumerDataClone)
            {
                constructProfileConsumerDataClone.PCdef = ((Profile)PCdef).DeepClone(parent);
            }
        }

        /// <summary>Holds the data used to construct a new <see cref="Pipeline"/></summary>
        public class ConstructPipelineData
        {
            /// <summary>The ID of the new <see cref="Pipeline"/></summary>
            public string Id;

            /// <summary>The <see cref="IMaterialDiameter"/> used for the new <see cref="Pipeline"/></summary>
            public IMaterialDiameter MatDiam;
            
            /// <summary>The Length [m] of the new <see cref="Pipeline"/></summary>
            public double L_m;

            /// <summary>The trajectory [lon/lat] of the new <see cref="Pipeline"/></summary>
            public System.Collections.Generic.List<GeoPointD> Trajectory;

            /// <summary>The <see cref="ISmallCustomerDefinition"/>s and accompanying Q_m3h for the <see cref="Pipeline"/></summary>
            public System.Collections.Generic.List<Tuple<ISmallCustomerDefinition, double>> Consumers;

            /// <summary>
            /// Every reference member is rebuilt, so edits to the clone's lists leave the source
            /// untouched. MatDiam, Trajectory and Consumers must all be non-null.
            /// </summary>
            internal ConstructPipelineData DeepClone(ISubGrid parent, System.Collections.Generic.IDictionary<int, IMaterialFamily> famDict)
            {
                var constructPipelineDataClone = (ConstructPipelineData)this.MemberwiseClone();
                this.DeepCloneMaterialDiameter(parent, constructPipelineDataClone, famDict);
                this.DeepCloneTrajectory(constructPipelineDataClone);
                this.DeepCloneConsumers(parent, constructPipelineDataClone);
                return constructPipelineDataClone;
            }

            private void DeepCloneMaterialDiameter(ISubGrid parent, ConstructPipelineData constructPipelineDataClone, System.Collections.Generic.IDictionary<int, IMaterialFamily> famDict)
            {
                constructPipelineDataClone.MatDiam = ((MaterialDiameter)MatDiam).DeepClone(famDict);
            }

            private void DeepCloneTrajectory(ConstructPipelineData constructPipelineDataClone)
            {
                // Capacity is preset to the source count so AddRange does not regrow the list. An
                // empty trajectory gives an empty list.
                constructPipelineDataClone.Trajectory = new System.Collections.Generic.List<GeoPointD>(Trajectory.Count);
                constructPipelineDataClone.Trajectory.AddRange(Trajectory);
            }

            private void DeepCloneConsumers(ISubGrid parent, ConstructPipelineData constructPipelineDataClone)
            {
                constructPipelineDataClone.Consumers = new System.Collections.Generic.List<Tuple<ISmallCustomerDefinition, double>>(Consumers.Count);
                foreach (var q in Consumers)
                {
                    // Tuples are immutable, so a new one pairs the cloned definition with the
                    // unchanged flow. For example, (def, 12.5) becomes (clone of def, 12.5).
                    constructPipelineDataClone.Consumers.Add(new Tuple<ISmallCustomerDefinition, double>(((SmallCustomerDefinition)q.Item1).DeepClone(parent), q.Item2));
                }
            }
        }
        #endregion

        #region Properties /////////////////////////////////////////////////////////////////
        private IWorkplan _parent;

        private GeoPointD _position;

        private TimeSpan _scheduledAt;

        private bool _persistent;

        private eActionDescriptor _ad;

        private object _actionData;
        private IIreneObject _asset;
        private string _assetId;

        /// <summary>The <see cref="Workplan"/> owning this <see cref="WorkplanAction"/></summary>
        public IWorkplan Parent { get => _parent; set => SetProperty(ref _parent, value); }

        /// <summary>Returns the location [lon/lan] where the change to the Gas Grid, represented by this <see cref="WorkplanAction"/>, took place</summary>
        public GeoPointD Position { get => _position; set => SetProperty(ref _position, value); }

        /// <summary>The time [h] since the beginning of the <see cref="Workplan"/> that this action takes place at</summary>
        public TimeSpan ScheduledAt { get => _scheduledAt; set => SetProperty(ref _scheduledAt, value); }
        
        /// <summary>Returns the <see cref="DateTime"/> at which this change to the Gas Grid took place</summary>
        public DateTime ActionDate { get => this.Parent.StartDate + this.ScheduledAt; }

        /// <summary>Returns True if, once executed, this <see cref="WorkplanAction"/> will be kept as a permanent part of the Irene layout</summary>
        /// <remarks>False: this <see cref="WorkplanAction"/> will be discarded as part of the Irene layout the next time the Parent workplan is loaded.</remarks>
        public bool Persistent { get => _persistent; set => SetProperty(ref _persistent, value); }

        /// <summary>Represents the type of action taken.</summary>
        public eActionDescriptor Ad { get => _ad; set => SetProperty(ref _ad, value); }

        /// <summary>Contains further operation descriptors associated with this <see cref="WorkplanAction"/></summary>
        public object ActionData { get => _actionData; set => SetProperty(ref _actionData, value); }

        /// <summary>The <see cref="IIreneObject"/> this WorkplanAction is for</summary>
        /// <remarks>If building, the constructed object is obtained from the Parent Workplan</remarks>
        public IIreneObject Asset { get => _asset; set => SetProperty(ref _asset, value); }

        /// <summary>The Id of the <see cref="IIreneObject"/> this WorkplanAction is for</summary>
        public string AssetId { get => _assetId; set => SetProperty(ref _assetId, value); }

        #endregion

        #region Construction ///////////////////////////////////////////////////////////////
        /// <summary>Makes an explicit <see cref="WorkplanAction"/> instance for the given Workplan at a location</summary>
        /// <param name="wp">The <see cref="Workplan"/> this action belongs to</param>
        /// <param name="p">The location of the action on the Gas Grid</param>
        public WorkplanAction(IWorkplan wp, GeoPointD p)
        {
            // Both values go through the properties, so SetProperty runs for each. Ad, ActionData,
            // Asset and AssetId stay unset until assigned.
            this.Parent = wp;
            this.Position = p;
        }

        #endregion

        #region Methods //////////////////////////////////////////////////////////////////

        /// <summary>
        /// MemberwiseClone copies Position, ScheduledAt, Persistent, Ad and AssetId. Parent, data
        /// and asset are then replaced on the copy.
        /// </summary>
        internal IWorkplanAction DeepClone(IWorkplan parentForClone, SubGridDictionaries subGridCloneDictionaries)
        {
            WorkplanAction workplanActionClone = (WorkplanAction)this.MemberwiseClone();
            // The backing fields are written directly, so SetProperty does not run on the clone.
            workplanActionClone._parent = parentForClone;
            // Data and asset are bound to parentForClone.Parent, the subgrid of the new workplan,
            // not to the source's subgrid.
            workplanActionClone._actionData = this.DeepCloneActionData(parentForClone.Parent, subGridCloneDictionaries);
            workplanActionClone._asset = this.DeepCloneAsset(parentForClone.Parent, subGridCloneDictionaries);
            return workplanActionClone;
        }

        private object DeepCloneActionData(ISubGrid newParent, SubGridDictionaries subGridCloneDictionaries)
        {
            switch (this.Ad)
            {
                // For these descriptors IsMatchingActionData expects a bool, double or enum
                // payload, or anything for GasbagBuild. The same reference is handed to the clone,
                // and boxed values cannot be changed in place.
                case eActionDescriptor.StationState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationCapacity:
                case eActionDescriptor.ValveState:
                case eActionDescriptor.MainState:
                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ConsumerDemand:
                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ProfileConsumerDemand:
                case eActionDescriptor.GasbagBuild:
                case eActionDescriptor.BypassState:
                    return this.ActionData;
                case eActionDescriptor.BypassBuild:
                    // A null payload (a removal) and a payload of the wrong type both come out as
                    // null, so a cloned removal stays a removal.
                    BypassBuildData bypassBuild = this.ActionData as BypassBuildData;
                    if (bypassBuild != null)
                    {
                        return bypassBuild.DeepClone(subGridCloneDictionaries.MaterialFamiliesDict);
                    }

                    return null;
                case eActionDescriptor.LeakBuild:
                case eActionDescriptor.SplitPipeline:
                    return this.ActionData;
                case eActionDescriptor.ConstructStation:
                    ConstructStationData constructStation = this.ActionData as ConstructStationData;
                    if (constructStation != null)
                    {
                        return constructStation.DeepClone();
                    }

                    return null;
                case eActionDescriptor.ConstructValve:
                    ConstructValveData constructValve = this.ActionData as ConstructValveData;
                    if (constructValve != null)
                    {
                        return constructValve.DeepClone();
                    }

                    return null;
                case eActionDescriptor.ConstructConsumer:
                    ConstructConsumerData constructConsumer = this.ActionData as ConstructConsumerData;
                    if (constructConsumer != null)
                    {
                        return constructConsumer.DeepClone(newParent);
                    }

                    return null;
                case eActionDescriptor.ConstructProfileConsumer:
                    ConstructProfileConsumerData constructProfileConsumer = this.ActionData as ConstructProfileConsumerData;
                    if (constructProfileConsumer != null)
                    {
                        return constructProfileConsumer.DeepClone(newParent);
                    }

                    return null;
                case eActionDescriptor.ConstructPipeline:
                    ConstructPipelineData constructPipeline = this.ActionData as ConstructPipelineData;
                    if (constructPipeline != null)
                    {
                        return constructPipeline.DeepClone(newParent, subGridCloneDictionaries.MaterialFamiliesDict);
                    }

                    return null;

                // None and any unlisted descriptor leave the clone without action data.
                case eActionDescriptor.None:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Build actions own an asset that is not yet in the grid, so that asset is deep-cloned.
        /// State and demand actions point at an existing grid object, so the clone made for the new
        /// grid is fetched from subGridCloneDictionaries by Idx, or by Code for profile consumers.
        /// Those grid clones are expected to be in the dictionaries before the actions are cloned.
        /// </summary>
        private IIreneObject DeepCloneAsset(ISubGrid parentForClone, SubGridDictionaries subGridCloneDictionaries)
        {
            // A null asset gives a null asset in the clone, whatever the descriptor.
            if (this.Asset == null)
            {
                return null;
            }
            IIreneObject result;
            // Each case casts to a concrete class. An asset that only implements INodeConsumer,
            // IPipeline, IStation or IValve passes IsMatchingAsset but throws InvalidCastException
            // here.
            switch (this.Ad)
            {
                case eActionDescriptor.BypassState:
                case eActionDescriptor.BypassBuild:
                    result = ((Bypass)this.Asset).DeepClone(parentForClone, subGridCloneDictionaries);
                    break;
                case eActionDescriptor.ConstructConsumer:
                    result = ((Consumer)this.Asset).DeepCloneWithoutResults(subGridCloneDictionaries);
                    break;
                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ConsumerDemand:
                    result = subGridCloneDictionaries.GetConsumer(((Consumer)this.Asset).Idx);
                    break;
                case eActionDescriptor.GasbagBuild:
                    result = ((Gasbag)this.Asset).DeepClone(parentForClone, subGridCloneDictionaries);
                    break;
                case eActionDescriptor.LeakBuild:
                    result = ((Leak)this.Asset).DeepClone(parentForClone, subGridCloneDictionaries);
                    break;
                case eActionDescriptor.ConstructPipeline:
                    result = ((Pipeline)this.Asset).DeepCloneWithoutResult(subGridCloneDictionaries);
                    break;
                case eActionDescriptor.MainState:
                    result = subGridCloneDictionaries.GetPipeline(((Pipeline)this.Asset).Idx);
                    break;
                case eActionDescriptor.ConstructProfileConsumer:
                    result = ((ProfileConsumer)this.Asset).DeepCloneWithoutResults(subGridCloneDictionaries);
                    break;
                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ProfileConsumerDemand:
                    result = subGridCloneDictionaries.GetProfileConsumer(((ProfileConsumer)this.Asset).Code);
                    break;
                case eActionDescriptor.ConstructStation:
                    result = ((Station)this.Asset).DeepCloneWithoutResults(parentForClone, subGridCloneDictionaries);
                    break;
                case eActionDescriptor.StationState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationCapacity:
                    result = subGridCloneDictionaries.GetStation(((Station)this.Asset).Idx);
                    break;
                case eActionDescriptor.ConstructValve:
                    result = ((Valve)this.Asset).DeepClone(parentForClone);
                    break;
                case eActionDescriptor.ValveState:
                    result = subGridCloneDictionaries.GetValve(((Valve)this.Asset).Idx);
                    break;
                case eActionDescriptor.SplitPipeline:
                    result = ((Pipesplit)this.Asset).DeepClone(parentForClone, subGridCloneDictionaries);
                    break;
                // None and any unlisted descriptor leave the clone without an asset.
                default:
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>Is this <see cref="IIreneObject"/> consistent with the type of asset expected by this <see cref="WorkplanAction"/>?</summary>
        public bool IsMatchingAsset(IIreneObject io)
        {
            // Starts true, so any descriptor missing from the switch accepts every non-null
            // object.
            var res = true;
            // Null fails for every descriptor, None included.
            if (io == null)           // Nonsense
            {
                return false;
            }

            switch (Ad)              // Exhaustive list
            {
                case eActionDescriptor.BypassState:
                case eActionDescriptor.BypassBuild: res = io is Bypass; break;

                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ConsumerDemand:
                case eActionDescriptor.ConstructConsumer: res = io is INodeConsumer; break;

                case eActionDescriptor.GasbagBuild: res = io is Gasbag; break;

                case eActionDescriptor.LeakBuild: res = io is Leak; break;

                case eActionDescriptor.MainState:
                case eActionDescriptor.ConstructPipeline: res = io is IPipeline; break; // don't use split

                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ProfileConsumerDemand:
                case eActionDescriptor.ConstructProfileConsumer: res = io is ProfileConsumer; break;

                case eActionDescriptor.StationState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationCapacity:
                case eActionDescriptor.ConstructStation: res = io is IStation; break;

                case eActionDescriptor.ValveState:
                case eActionDescriptor.ConstructValve: res = io is IValve; break;

                case eActionDescriptor.SplitPipeline: res = io is Pipesplit; break;

                // None accepts any non-null object.
                case eActionDescriptor.None: res = true; break;
                default: break;
            }
            return res;
        }

        /// <summary>Is the <see cref="ActionData"/> consistent with the type of action expected by this <see cref="WorkplanAction"/>?</summary>
        public bool IsMatchingActionData(object o)
        {
            var expected = false;
            switch (Ad) // Exhaustive list
            {
                // Null passes for the construct descriptors because a null payload marks a removal
                // (see IsRemoval).
                case eActionDescriptor.BypassBuild: expected = o == null || o is BypassBuildData; break;
                case eActionDescriptor.ConstructStation: expected = o == null || o is ConstructStationData; break;
                case eActionDescriptor.ConstructValve: expected = o == null || o is ConstructValveData; break;
                case eActionDescriptor.ConstructConsumer: expected = o == null || o is ConstructConsumerData; break;
                case eActionDescriptor.ConstructProfileConsumer: expected = o == null || o is ConstructProfileConsumerData; break;
                case eActionDescriptor.ConstructPipeline: expected = o == null || o is ConstructPipelineData; break;
                // Scalar payloads must be non-null and of the exact boxed type. A boxed int 5
                // fails for StationPressure, which needs a double.
                case eActionDescriptor.SplitPipeline: expected = o is bool; break;
                case eActionDescriptor.BypassState: expected = o is bool; break;
                case eActionDescriptor.ValveState: expected = o is bool; break;
                case eActionDescriptor.ConsumerState: expected = o is bool; break;
                case eActionDescriptor.ProfileConsumerState: expected = o is bool; break;
                case eActionDescriptor.LeakBuild: expected = o is double; break;
                case eActionDescriptor.MainState: expected = o is ePipelineState; break;
                case eActionDescriptor.StationCapacity: expected = o is double; break;
                case eActionDescriptor.ConsumerDemand: expected = o is double; break;
                case eActionDescriptor.ProfileConsumerDemand: expected = o is double; break;
                case eActionDescriptor.StationPressure: expected = o is double; break;
                case eActionDescriptor.StationState: expected = o is eStationState; break;
                // None, GasbagBuild and any unlisted descriptor accept anything, null included.
                default: expected = true; break;
            }
            return expected;

        }

        /// <summary>returns true if <see cref="ActionData"/> null or <see cref="bool"/> depending on the type of action performed.</summary>
        public bool IsRemoval()
        {
            // For the six construct descriptors a null payload means removal and any other payload
            // means build. For LeakBuild, 0.0 or -2.5 is a removal and 0.25 is a build.
            switch (Ad)
            {
                case eActionDescriptor.BypassBuild:
                case eActionDescriptor.ConstructStation:
                case eActionDescriptor.ConstructValve:
                case eActionDescriptor.ConstructConsumer:
                case eActionDescriptor.ConstructProfileConsumer:
                case eActionDescriptor.ConstructPipeline: return ActionData == null;
                case eActionDescriptor.SplitPipeline: return ActionData == null || (!(bool)ActionData);
                // Unboxing needs the exact type, so a payload of another type, such as a boxed int
                // for LeakBuild, throws InvalidCastException.
                case eActionDescriptor.LeakBuild: return ActionData == null || (double)ActionData <= 0;
                // Every other descriptor is neither a removal nor a build.
                default: return false;
            }
        }

        /// <summary>Tests if this actions corresponds to modification of one of the objects on the Gas Grid, eg, changing the state of a consumer.</summary>
        public bool IsModification()
        {
            // These descriptors never overlap those that IsBuild and IsRemoval handle, so
            // GasbagBuild counts as a modification despite its name. None belongs to no group.
            return Ad switch
            {
                eActionDescriptor.StationState or eActionDescriptor.StationPressure or eActionDescriptor.StationCapacity
                    or eActionDescriptor.ValveState
                    or eActionDescriptor.MainState
                    or eActionDescriptor.ConsumerState or eActionDescriptor.ConsumerDemand or eActionDescriptor.ProfileConsumerState or eActionDescriptor.ProfileConsumerDemand
                    or eActionDescriptor.GasbagBuild
                    or eActionDescriptor.BypassState => true,
                _ => false
            };
        }

        /// <summary>Tests if this action correspond to building an object on the Gas Grid, eg, adding a new consumer.</summary>
        public bool IsBuild()
        {
            // For these eight descriptors IsBuild is the exact complement of IsRemoval. For every
            // other descriptor both return false.
            switch (Ad)
            {
                case eActionDescriptor.BypassBuild:
                case eActionDescriptor.ConstructStation:
                case eActionDescriptor.ConstructValve:
                case eActionDescriptor.ConstructConsumer:
                case eActionDescriptor.ConstructProfileConsumer:
                case eActionDescriptor.ConstructPipeline: return ActionData != null;
                case eActionDescriptor.SplitPipeline: return ActionData != null && (bool)ActionData;
                case eActionDescriptor.LeakBuild: return ActionData != null && (double)ActionData > 0;
                default: return false;
            }
        }
        #endregion
    }
}
