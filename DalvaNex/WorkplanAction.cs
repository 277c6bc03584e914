/*
 * Models one scheduled step of a workplan: a kind code in Ad, a payload in ActionData whose
 * expected type depends on that kind, a position in AssetCoordinate and a time offset from the
 * owning plan's start. Validation checks whether an asset or a payload fits the kind, and
 * classification sorts actions into removals, modifications and builds. ActionDataString and
 * MyAssetIcon turn the kind and payload into display text and an icon. GetAsset searches near the
 * coordinate and either returns the nearest existing object of the right type or builds a new one
 * from the payload. The nested payload classes are filled from comma-separated text by TryParse
 * and written back by ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;

namespace DalvaNex {
    public class WorkplanAction {
        /// <summary>
        /// Members are numbered from None = 0 upward in this order, so inserting one in the middle
        /// shifts the numeric value of every later member. None is also what Ad holds on a newly
        /// constructed action, because the constructor does not set it.
        /// </summary>
        public enum eActionDescriptor {
            None,
            StationState,
            StationPressure,
            StationCapacity,
            ValveState,
            MainState,
            ConsumerState,
            ConsumerDemand,
            ProfileConsumerState,
            ProfileConsumerDemand,
            GasbagBuild,
            BypassState,
            BypassBuild,
            LeakBuild,
            EndWorkplan,
            SplitPipeline,
            ConstructStation,
            ConstructValve,
            ConstructConsumer,
            ConstructProfileConsumer,
            ConstructPipeline
        }

        /// <summary>
        /// Parent is fixed here and has only a private setter. Ad starts as None and ScheduledAt as
        /// zero, so a new action's ActionDate equals the plan's StartDate until it is changed.
        /// </summary>
        public WorkplanAction (Workplan wp, GeoPointD p)
        {
            Parent = wp;
            AssetCoordinate = p;
        }

        public Workplan Parent { get; private set; }
        public GeoPointD AssetCoordinate { get; set; }
        /// <summary>
        /// Not assigned anywhere in this class; GetAsset returns the object it finds or builds but
        /// does not store it here.
        /// </summary>
        public IreneObject Asset { get; set; }
        /// <summary>
        /// Stored as an offset from Parent.StartDate rather than as an absolute time, so moving the
        /// plan's start moves every action with it.
        /// </summary>
        public TimeSpan ScheduledAt { get; set; }

        /// <summary>
        /// Derived from the plan start and the offset: a start at 08:00 with ScheduledAt of 2h30
        /// gives 10:30 the same day. Without a Parent the result is DateTime.MaxValue, so such an
        /// action sorts after all scheduled ones.
        /// </summary>
        public DateTime ActionDate {
            get {
                if(Parent == null)
                    return DateTime.MaxValue;
                return Parent.StartDate + ScheduledAt;
            }
            // Without a Parent the assigned value is dropped and ScheduledAt keeps its old value.
            // A time before the plan start gives a negative offset.
            set {
                if(Parent != null)
                    ScheduledAt = value - Parent.StartDate;
            }
        }

        public bool Persistent { get; set; }
        public eActionDescriptor Ad { get; set; }
        public Object ActionData { get; set; } // can contain additional data, which depends on the Ad value


        /// <summary>
        /// Each case casts ActionData to the type IsMatchingActionData accepts for that kind. A
        /// mismatched boxed value throws InvalidCastException, and null cast to a value type throws
        /// NullReferenceException. None and EndWorkplan give an empty string.
        /// </summary>
        public string ActionDataString {
            get {
                // The view options supply the pressure and flow units used by the station and
                // ConsumerDemand cases.
                ViewOptions vo = ViewOptions.Instance;

                switch(Ad) {
                    case eActionDescriptor.StationState:            return Station.StateString((Station.eStationState)ActionData);
                    case eActionDescriptor.StationPressure:         return ((Pressure)ActionData).ToString(Pressure.Format(vo.PressureUnits));
                    case eActionDescriptor.StationCapacity:         return ((Flow)ActionData).ToString(Flow.Format(vo.FlowUnits));
                    case eActionDescriptor.MainState:               return Pipeline.StateString((Pipeline.eState)ActionData);
                    case eActionDescriptor.ValveState:              return Valve.StateString((Valve.eState)ActionData);
                    case eActionDescriptor.ConsumerState:           return ((bool)ActionData == true ? Properties.Messages.OperationsForm6 : Properties.Messages.OperationsForm7);
                    case eActionDescriptor.ConsumerDemand:          return ((Flow)ActionData).ToString(Flow.Format(vo.FlowUnits));
                    case eActionDescriptor.ProfileConsumerState:    return ((bool)ActionData == true ? Properties.Messages.OperationsForm6 : Properties.Messages.OperationsForm7);
                    case eActionDescriptor.ProfileConsumerDemand:   return ((Flow)ActionData).ToString();
                    case eActionDescriptor.GasbagBuild:             return ((bool)ActionData == true ? Properties.Messages.OperationsForm10 : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.BypassState:             return ((bool)ActionData == true ? Properties.Messages.OperationsForm12 : Properties.Messages.OperationsForm13);
                    // For the build and construct kinds a null payload means removal (see
                    // IsRemoval) and is shown with the same negative text as a false GasbagBuild
                    // or SplitPipeline.
                    case eActionDescriptor.BypassBuild:             return (ActionData != null) ? (ActionData as BypassBuildData).ToString() : Properties.Messages.OperationsForm11;
                    case eActionDescriptor.LeakBuild:               return ((double)ActionData).ToString();
                    // Unlike GasbagBuild, this case checks for null before unboxing, so a null
                    // payload shows the negative text instead of throwing.
                    case eActionDescriptor.SplitPipeline:           return ((ActionData != null && (bool)ActionData == true) ? Properties.Messages.OperationsForm10 : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.ConstructStation:        return ((ActionData != null) ? (ActionData as ConstructStationData).ToString() : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.ConstructValve:          return ((ActionData != null) ? (ActionData as ConstructValveData).ToString() : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.ConstructConsumer:       return ((ActionData != null) ? (ActionData as ConstructConsumerData).ToString() : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.ConstructProfileConsumer:        return ((ActionData != null) ? (ActionData as ConstructProfileConsumerData).ToString() : Properties.Messages.OperationsForm11);
                    case eActionDescriptor.ConstructPipeline:       return ((ActionData != null) ? (ActionData as ConstructPipelineData).ToString() : Properties.Messages.OperationsForm11);
                    default:   break;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The groups of kinds match those in IsMatchingAsset, so an action's icon agrees with the
        /// asset type it accepts. None and EndWorkplan fall through to the generic icon at the end.
        /// </summary>
        public System.Drawing.Bitmap MyAssetIcon {
            get {
                switch(Ad) {
                    case eActionDescriptor.BypassState:
                    case eActionDescriptor.BypassBuild: return Properties.Resources.OpBypass;
                    case eActionDescriptor.ConsumerState:
                    case eActionDescriptor.ConsumerDemand:
                    case eActionDescriptor.ConstructConsumer: return Properties.Resources.Consumer;
                    case eActionDescriptor.GasbagBuild: return Properties.Resources.OpGasbag;
                    case eActionDescriptor.LeakBuild: return Properties.Resources.OpLeak;
                    case eActionDescriptor.MainState:
                    case eActionDescriptor.ConstructPipeline: return Properties.Resources.OpPipeline;
                    case eActionDescriptor.ProfileConsumerState:
                    case eActionDescriptor.ProfileConsumerDemand:
                    case eActionDescriptor.ConstructProfileConsumer: return Properties.Resources.OpProfileConsumer;
                    case eActionDescriptor.StationState:
                    case eActionDescriptor.StationPressure:
                    case eActionDescriptor.StationCapacity:
                    case eActionDescriptor.ConstructStation: return Properties.Resources.OpStation;
                    case eActionDescriptor.ValveState: 
                    case eActionDescriptor.ConstructValve: return Properties.Resources.OpValve;
                    case eActionDescriptor.SplitPipeline: return Properties.Resources.OpPipesplit;
                    default: break;
                }
                return Properties.Resources.Nieuw;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares Parent, Asset and any
        /// reference-type payload with the original, so a BypassBuildData whose NodeB is rewritten
        /// by GetAsset changes for both.
        /// </summary>
        public WorkplanAction Clone()
        {
            return (WorkplanAction)MemberwiseClone();
        }

        /// <summary>
        /// A null object never matches. None and EndWorkplan accept any non-null object. A
        /// construct kind accepts an existing object of the type it would create.
        /// </summary>
        internal bool IsMatchingAsset(IreneObject io)
        {
            if(io == null)
                return false;
            switch(Ad) {
                case eActionDescriptor.BypassState:
                case eActionDescriptor.BypassBuild:                 return io is Bypass;
                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ConsumerDemand:
                case eActionDescriptor.ConstructConsumer:           return io is Consumer;
                case eActionDescriptor.GasbagBuild:                 return io is Gasbag;
                case eActionDescriptor.LeakBuild:                   return io is Leak;
                case eActionDescriptor.MainState:
                case eActionDescriptor.ConstructPipeline:           return io is Pipeline;
                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ProfileConsumerDemand:
                case eActionDescriptor.ConstructProfileConsumer:    return io is ProfileConsumer;
                case eActionDescriptor.StationState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationCapacity:
                case eActionDescriptor.ConstructStation:            return io is Station;
                case eActionDescriptor.ValveState:
                case eActionDescriptor.ConstructValve:              return io is Valve;
                case eActionDescriptor.SplitPipeline:               return io is Pipesplit;
                default: break;
            }
            return true;
        }

        /// <summary>
        /// Build and construct kinds accept null because a null payload marks removal. The `is`
        /// tests for the state kinds and LeakBuild require the exact boxed type and reject null, so
        /// a boxed int 5 fails LeakBuild while 5.0 passes. GasbagBuild, EndWorkplan and None are
        /// not listed, so they accept any value.
        /// </summary>
        internal bool IsMatchingActionData(object o)
        {
            switch(Ad) {
                case eActionDescriptor.BypassBuild:         return o == null || o is BypassBuildData; 
                case eActionDescriptor.ConstructStation:    return o == null || o is ConstructStationData;
                case eActionDescriptor.ConstructValve:      return o == null || o is ConstructValveData;
                case eActionDescriptor.ConstructConsumer:   return o == null || o is ConstructConsumerData;
                case eActionDescriptor.ConstructProfileConsumer:    return o == null || o is ConstructProfileConsumerData;
                case eActionDescriptor.ConstructPipeline:   return o == null || o is ConstructPipelineData;
                case eActionDescriptor.SplitPipeline:       return o is bool;
                case eActionDescriptor.ValveState:          return o is Valve.eState;
                case eActionDescriptor.BypassState:
                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ProfileConsumerState:        return o is bool;
                case eActionDescriptor.LeakBuild:           return o is double;
                case eActionDescriptor.MainState:           return o is Pipeline.eState;
                case eActionDescriptor.StationCapacity:
                case eActionDescriptor.ConsumerDemand:
                case eActionDescriptor.ProfileConsumerDemand:       return ((o != null) && (o is Flow));
                case eActionDescriptor.StationPressure:             return ((o != null) && (o is Pressure));
                case eActionDescriptor.StationState:                return o is Station.eStationState;
                default: break;
            }
            return true;
        }

        /// <summary>
        /// For the kinds listed here the result depends on the payload, and IsBuild returns the
        /// opposite for a payload of the expected type. For example, LeakBuild with 0.0 or -1.5 is
        /// a removal, and with 0.5 it is a build.
        /// </summary>
        internal bool IsRemoval()
        {
            switch(Ad) {
                case eActionDescriptor.BypassBuild:
                case eActionDescriptor.ConstructStation:
                case eActionDescriptor.ConstructValve:
                case eActionDescriptor.ConstructConsumer:
                case eActionDescriptor.ConstructProfileConsumer:
                case eActionDescriptor.ConstructPipeline:       return ActionData == null;

                case eActionDescriptor.SplitPipeline:           return (ActionData == null || (bool)ActionData == false);

                case eActionDescriptor.LeakBuild:               return (ActionData == null || (double)ActionData <= 0.0);

                default:                                        break;
            }
            return false;
        }

        /// <summary>
        /// Decided by Ad alone; the payload is never read. GasbagBuild is counted by none of
        /// IsRemoval, IsModification or IsBuild, and neither are None, EndWorkplan or SplitPipeline
        /// here.
        /// </summary>
        internal bool IsModification()
        {
            switch(Ad) {
                case eActionDescriptor.ProfileConsumerDemand:
                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ConsumerDemand:
                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.MainState:
                case eActionDescriptor.ValveState:
                case eActionDescriptor.BypassState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationState:
                case eActionDescriptor.StationCapacity:         return true;

                default:                                        break;
            }
            return false;
        }

        /// <summary>
        /// Together with IsRemoval this splits each payload-bearing build kind in two.
        /// SplitPipeline builds only on a boxed true, and LeakBuild only on a positive amount.
        /// </summary>
        internal bool IsBuild()
        {
            switch(Ad) {
                case eActionDescriptor.BypassBuild:
                case eActionDescriptor.ConstructStation:
                case eActionDescriptor.ConstructValve:
                case eActionDescriptor.ConstructConsumer:
                case eActionDescriptor.ConstructProfileConsumer:
                case eActionDescriptor.ConstructPipeline:       return ActionData != null; 

                case eActionDescriptor.SplitPipeline:           return (ActionData != null && (bool)ActionData == true);

                case eActionDescriptor.LeakBuild:               return (ActionData != null && (double)ActionData > 0.0);

                default:                                        break;
            }
            return false;
        }

        /// <summary>
        /// Returns the first object in enumeration order whose type suits Ad, not the nearest one.
        /// For None or EndWorkplan this is the first non-null element. A null sequence makes
        /// FirstOrDefault throw ArgumentNullException.
        /// </summary>
        public IreneObject LocateAsset(IEnumerable<IreneObject> iol)
        {
            return iol.FirstOrDefault(o => IsMatchingAsset(o));
        }

        /// <summary>
        /// Requires a non-null Parent, because Parent.Parent is read before any case is chosen.
        /// Existing-asset kinds return the nearest candidate of the right type, or null if there is
        /// none. Build kinds create a new, unregistered object from the payload and may move
        /// AssetCoordinate onto the nearest pipeline.
        /// </summary>
        public IreneObject GetAsset()
        {
            if(AssetCoordinate.IsInvalid)
                return null;
            // The search works on display-system coordinates, so the stored coordinate is
            // converted first. The stored value itself keeps its own coordinate system.
            GeoPointD ap = AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
            // Searches within 1000.0 of the point, through the plan's grid when the plan has no
            // parent and through the parent otherwise. This search runs before the switch, even
            // for EndWorkplan.
            List<IreneObject> items = Parent.Parent == null ?  Parent.MyGrid.SearchItem(ap, 1000.0) : Parent.Parent.Search(ap, 1000.0);
            switch(Ad) {
                case eActionDescriptor.EndWorkplan:
                    return null;

                case eActionDescriptor.BypassState:            
                    // Candidates are filtered by type and ordered by distance to the converted
                    // point. When none are of the right type, FirstOrDefault yields null.
                    return items.Where(x => (x is Bypass)).OrderBy(x => (x as Bypass).DistanceToPoint(ap)).FirstOrDefault() as Bypass;

                case eActionDescriptor.ConsumerState:
                case eActionDescriptor.ConsumerDemand:          
                    return items.Where(x => x is Consumer).OrderBy(x => x.DistanceToPoint(ap)).FirstOrDefault() as Consumer;

                case eActionDescriptor.MainState:
                    return items.Where(x=>x is Pipeline).OrderBy(x=>(x as Pipeline).DistanceToPoint(ap)).FirstOrDefault() as Pipeline;

                case eActionDescriptor.ProfileConsumerState:
                case eActionDescriptor.ProfileConsumerDemand:
                    return items.Where(x => x is ProfileConsumer).OrderBy(x => x.DistanceToPoint(ap)).FirstOrDefault() as ProfileConsumer;

                case eActionDescriptor.StationState:
                case eActionDescriptor.StationPressure:
                case eActionDescriptor.StationCapacity:
                    return items.Where(x => x is Station).OrderBy(x=>x.DistanceToPoint(ap)).FirstOrDefault() as Station;
                   
                case eActionDescriptor.ValveState:
                    return items.Where(x => x is Valve).OrderBy(x=>x.DistanceToPoint(ap)).FirstOrDefault() as Valve;

                case eActionDescriptor.SplitPipeline:
                    {
                        // A missing or false payload means no split, matching IsRemoval, so no
                        // asset is produced.
                        if(ActionData == null || (bool)ActionData == false)
                            return null;
                        Pipeline spl = items.Where(x=>x is Pipeline).OrderBy(x=>(x as Pipeline).DistanceToPoint(ap)).FirstOrDefault() as Pipeline;
                        if(spl != null) {
                            double t;
                            // Snaps the stored position onto the nearest pipeline and converts it
                            // back into the coordinate system it had. This permanently rewrites
                            // AssetCoordinate, so later calls start from the snapped point.
                            GeoPointD p = spl.NearestPoint(AssetCoordinate, out t);
                            AssetCoordinate = p.ToCS(AssetCoordinate.CS);
                        }
                        // When no pipeline lies within range, the unsnapped coordinate is used and
                        // the split gets a null Parent.
                        return new Pipesplit { OriginalPosition = AssetCoordinate, Parent = spl?.Parent };
                    }

                case eActionDescriptor.GasbagBuild:
                    {
                        if(ActionData == null || (bool)ActionData == false)
                            return null;
                        Pipeline spl = items.Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(ap)).FirstOrDefault() as Pipeline;
                        if(spl != null) {
                            double t;
                            GeoPointD p = spl.NearestPoint(AssetCoordinate, out t);
                            AssetCoordinate = p.ToCS(AssetCoordinate.CS);
                        }                        return new Gasbag { OriginalPosition = AssetCoordinate, Parent = spl == null ? Parent.Parent : spl.Parent };
                    }

                case eActionDescriptor.LeakBuild:
                    {
                        // A null payload or exactly 0.0 gives no asset. Every other value,
                        // negative ones included, goes on to build a Leak.
                        if(ActionData == null || (double)ActionData == 0.0)
                            return null;
                        Pipeline spl = items.Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(ap)).FirstOrDefault() as Pipeline;
                        if(spl != null) {
                            double t;
                            GeoPointD p = spl.NearestPoint(AssetCoordinate, out t);
                            AssetCoordinate = p.ToCS(AssetCoordinate.CS);
                        }
                        return new Leak { OriginalPosition = AssetCoordinate, Parent = spl == null ? Parent.Parent : spl.Parent };
                    }
                case eActionDescriptor.BypassBuild:
                    {
                        if(ActionData == null)
                            return null;
                        // The bypass has two ends: end A at AssetCoordinate and end B at the
                        // payload's NodeB.
                        BypassBuildData bbd = ActionData as BypassBuildData;
                        Pipeline spl = items.Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(ap)).FirstOrDefault() as Pipeline;
                        // End B is always searched in Parent.MyGrid with NodeB exactly as stored,
                        // whatever the plan's parent is.
                        Pipeline spl2 = Parent.MyGrid.SearchItem(bbd.NodeB, 1000.0).Where(x => x is Pipeline).OrderBy(x => (x as Pipeline).DistanceToPoint(bbd.NodeB)).FirstOrDefault() as Pipeline;
                        // If both ends lie on pipelines with different parents, no bypass is
                        // built, so a bypass never connects two different parents.
                        if(spl != null && spl2 != null && spl.Parent != spl2.Parent)
                            return null;
                        double t;
                        if(spl != null) {
                            GeoPointD p = spl.NearestPoint(AssetCoordinate, out t);
                            AssetCoordinate = p.ToCS(AssetCoordinate.CS);
                        }
                        if(spl2 != null) {
                            GeoPointD p = spl2.NearestPoint(bbd.NodeB, out t);
                            // The snapped end B is written back into the shared payload, converted
                            // into AssetCoordinate's coordinate system.
                            bbd.NodeB = p.ToCS(AssetCoordinate.CS);
                        }
                        // L is cloned so the new bypass does not share its Length object with the
                        // payload. MatDiam is assigned, not copied.
                        return new Bypass { OriginalPosition = AssetCoordinate, Parent = spl?.Parent, pB = bbd.NodeB, L = bbd.L.Clone(), MatDiam = bbd.MatDiam };                        
                    }

                case eActionDescriptor.ConstructStation:
                    {
                        ConstructStationData csdata = ActionData as ConstructStationData;
                        if(csdata == null)
                            return null;
                        // Construct kinds need the plan's parent to own the new object, so they
                        // give null for a plan without one.
                        if(Parent.Parent == null)
                            return null;
                        // Placed at the display-system point ap, not at a snapped coordinate. The
                        // nested initializers write the payload's pressure and capacity into the
                        // station's own p and qmax objects rather than replacing them.
                        return new Station { OriginalPosition = ap, Parent = Parent.Parent, Name = csdata.Id, p = { Pa = csdata.P.Pa }, qmax = { m3h = csdata.Q.m3h } };
                    }

                case eActionDescriptor.ConstructValve:
                    {
                        ConstructValveData cvdata = ActionData as ConstructValveData;
                        if(cvdata == null)
                            return null;
                        if(Parent.Parent == null)
                            return null;
                        // A newly constructed valve always starts closed, whatever the payload
                        // holds.
                        return new Valve { OriginalPosition = ap, Parent = Parent.Parent, Name = cvdata.Id, state = Valve.eState.Closed };
                    }
                case eActionDescriptor.ConstructConsumer:
                    {
                        ConstructConsumerData cpdata = ActionData as ConstructConsumerData;
                        if(cpdata == null)
                            return null;
                        if(Parent.Parent == null)
                            return null;
                        // Only the payload's Id is carried over to the new consumer.
                        return new Consumer { OriginalPosition = ap, Parent = Parent.Parent, Name = cpdata.Id };
                    }

                case eActionDescriptor.ConstructProfileConsumer:
                    {
                        ConstructProfileConsumerData cpdata = ActionData as ConstructProfileConsumerData;
                        if(cpdata == null)
                            return null;
                        if(Parent.Parent == null)
                            return null;
                        // As with plain consumers, only the Id reaches the new object.
                        return new ProfileConsumer { OriginalPosition = ap, Parent = Parent.Parent, Name = cpdata.Id };
                    }

                case eActionDescriptor.ConstructPipeline:
                    {
                        ConstructPipelineData cpdata = ActionData as ConstructPipelineData;
                        if(Parent.Parent == null)
                            return null;
                        if(cpdata == null)
                            return null;
                        // Length comes from the payload, not from the coordinates, so it can
                        // differ from the drawn trajectory.
                        Pipeline p = new Pipeline { OriginalPosition = ap, Parent = Parent.Parent, Name = cpdata.Id, material = cpdata.MatDiam };
                        p.length.m = cpdata.L.m;
                        // Both lists are cleared first so nothing the Pipeline constructor may
                        // have put in them stays. The geometry then starts at the action's own
                        // coordinate, followed by the payload's trajectory points.
                        p.Coordinates.Clear();
                        p.Coordinates.Add(AssetCoordinate);
                        p.Coordinates.AddRange(cpdata.Trajectory);
                        p.consumers.Clear();
                        // Each payload tuple becomes one small-customer entry: Item1 is the
                        // definition and Item2 the count.
                        p.consumers.AddRange(cpdata.Consumers.Select(x=>new SmallCustomer { smallCustomerDefinition=x.Item1, count=x.Item2}).ToList());
                        return p;
                    }

                default:
                    break;
            }
            // Reached for None and for any kind not listed in the switch.
            return null;
        }

        #region action data

        /// <summary>
        /// Payload of BypassBuild. NodeB starts invalid and TryParse never sets it; GetAsset later
        /// overwrites it with the snapped end B.
        /// </summary>
        internal class BypassBuildData
        {
            public MaterialDiameter MatDiam;
            public Length L;
            public GeoPointD NodeB = GeoPointD.Invalid;

            public bool TryParse(string s, SubGrid sg)
            { // format: 'MatDiam,L(x, y)'
                // Splitting also on parentheses cuts off the coordinate part that ToString writes.
                // For example, "M1, 12.5 (1000, 2000)" yields "M1", " 12.5 ", "1000" and " 2000",
                // and only the first two are read.
                string[] ss = s.Split(new char[] { ',', '(', ')'}, StringSplitOptions.RemoveEmptyEntries);
                if(ss.Length < 1 || sg == null)
                    return false;
                if(string.IsNullOrWhiteSpace(ss[0]))
                    return false;
                string sMatDiam = ss[0].Trim();
                // An unknown material name falls back to the subgrid's first material, so MatDiam
                // is left null only if the subgrid has no materials.
                MatDiam = sg.materials.Find(md => md.name == sMatDiam);
                if(MatDiam == null)
                    MatDiam = sg.materials.FirstOrDefault();
                // Without a length the existing one is kept; with none to keep, the parse fails.
                if(ss.Length < 2)
                    return L != null;
                double l;
                // Parsing uses the current culture. Leading spaces such as the one ToString writes
                // before the length are allowed.
                if(!double.TryParse(ss[1], out l))
                    return false;
                L = new Length { m = l };
                return true;
            }

            /// <summary>
            /// With MatDiam "M1", L = 12.5 and an invalid NodeB, this gives "M1, 12.5".
            /// </summary>
            public override string ToString()
            {
                return MatDiam.name + ","
                        + (L == null ? string.Empty : L.m.ToString(" 0.0"))
                        + (NodeB.IsInvalid ? string.Empty : " " + NodeB.ToString("N0"));
            }
        }

        /// <summary>
        /// Payload of ConstructStation. Pressure is held in Pa and capacity in m3h.
        /// </summary>
        internal class ConstructStationData
        {
            internal string Id;
            internal Pressure P;
            internal Flow Q;

            public bool TryParse(string s, SubGrid sg)
            { // format: 'ID,P,Q'
                // Empty entries are dropped, so "S1,,5" has only two fields and fails the count
                // check.
                string[] ss = s.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
                if(ss.Length != 3)
                    return false;
                // A blank Id keeps whatever Id the object already had.
                if(!string.IsNullOrWhiteSpace(ss[0]))
                    Id = ss[0];
                double p;
                // A number that cannot be read makes the parse fail.
                // GetAsset reads csdata.P.Pa and csdata.Q.m3h without a null check.
                if(!double.TryParse(ss[1], out p))
                    return false;
                P = new Pressure { Pa = p };
                double q;
                if(!double.TryParse(ss[2], out q))
                    return false;
                Q = new Flow { m3h = q };
                return true;
            }

            /// <summary>
            /// Id "S1", 300000 Pa and 5 m3h give "S1, 300000, 5.0", which TryParse reads back into
            /// the same values.
            /// </summary>
            public override string ToString()
            {
                return Id + ","
                        + (P == null ? string.Empty : P.Pa.ToString(" 0")) + ","
                        + (Q == null ? string.Empty : Q.m3h.ToString(" 0.0"));
            }
        }

        /// <summary>
        /// Payload of ConstructValve; only a name is kept.
        /// </summary>
        internal class ConstructValveData
        {
            internal string Id;

            internal bool TryParse(string s, SubGrid sg)
            { // format: 'ID'
                // The whole string is taken as the Id, commas included, and the call always
                // succeeds.
                Id = s;
                return true;
            }

            public override string ToString()
            {
                return Id;
            }
        }

        /// <summary>
        /// Payload of ConstructConsumer. Its definition and flow are parsed and displayed, but
        /// GetAsset passes only Id on to the new consumer.
        /// </summary>
        internal class ConstructConsumerData
        {
            internal string Id;
            internal LargeCustomerDefinition LCdef;
            internal Flow Q;

            internal bool TryParse(string s, SubGrid sg)
            { // format: 'ID,LargeCustomerDef,Q'
                string[] ss = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if(sg == null || ss.Length != 3)
                    return false;
                if(!string.IsNullOrWhiteSpace(ss[0]))
                    Id = ss[0];
                // The definition is looked up by exact name, and the parse still succeeds when no
                // definition matches.
                LCdef = sg.largeCustomerDefinitions.Find(x => x.name == ss[1]);
                double q;
                // A flow that cannot be read leaves Q unchanged, null on a new object, and the
                // parse still returns true.
                if(double.TryParse(ss[2], out q))
                    Q = new Flow { m3h = q };
                return true;
            }

            public override string ToString()
            {
                return Id + ","
                        + (LCdef == null ? string.Empty : LCdef.name) + ","
                        + (Q == null ? string.Empty : Q.m3h.ToString(" 0.0"));
            }
        }

        /// <summary>
        /// Payload of ConstructProfileConsumer. Peak is a flow in m3h, while SYC is an amount per
        /// year in m3y.
        /// </summary>
        internal class ConstructProfileConsumerData
        {
            internal string Id;
            internal LargeCustomerDefinition LCdef;
            internal DebietProfile PCdef;
            internal Flow Peak;
            internal Flow SYC;

            internal bool TryParse(string s, SubGrid sg)
            { // format: 'ID,LargeCustomerDef,PCdef,Peak,SYC'
                string[] ss = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if(sg == null || ss.Length != 5)
                    return false;
                if(!string.IsNullOrWhiteSpace(ss[0]))
                    Id = ss[0];
                // Both lookups use exact names; an unmatched name does not make the parse fail.
                LCdef = sg.largeCustomerDefinitions.Find(x => x.name == ss[1]);
                PCdef = sg.DebietProfiles.Find(x => x.name == ss[2]);
                double q;
                // Like the definitions, unreadable numbers leave the field unchanged and do not
                // fail the parse.
                if(double.TryParse(ss[3], out q))
                    Peak = new Flow { m3h = q };
                double s2;
                if(double.TryParse(ss[4], out s2))
                    SYC = new Flow { m3y = s2 };
                return true;
            }

            public override string ToString()
            {
                return Id + ","
                        + (LCdef == null ? string.Empty : LCdef.name) + ","
                        + (PCdef == null ? string.Empty : PCdef.name) + ","
                        + (Peak == null ? string.Empty : Peak.m3h.ToString(" 0.0")) + ","
                        + (SYC == null ? string.Empty : SYC.m3y.ToString(" 0.0"));
            }
        }

        /// <summary>
        /// Payload of ConstructPipeline. TryParse fills only Id, MatDiam and L. Trajectory and
        /// Consumers, which GetAsset copies into the new pipeline, must be set separately.
        /// </summary>
        internal class ConstructPipelineData
        {
            internal string Id;
            internal MaterialDiameter MatDiam;
            internal Length L;
            internal List<GeoPointD> Trajectory;
            internal List<Tuple<SmallCustomerDefinition, double>> Consumers;
            
            internal bool TryParse(string s, SubGrid sg)
            { // format: 'ID,MatDiam,L'
                string[] ss = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if(sg == null || ss.Length != 3)
                    return false;
                if(!string.IsNullOrWhiteSpace(ss[0]))
                    Id = ss[0];
                // Unlike BypassBuildData, there is no fallback to the first material when the name
                // is unknown.
                MatDiam = sg.materials.Find(x => x.name == ss[1]);
                double l;
                // Only an unreadable length fails the parse.
                if(!double.TryParse(ss[2], out l))
                    return false;
                L = new Length { m = l };
                return true;
            }

            /// <summary>
            /// Writes the three parsed fields only; Trajectory and Consumers are not written out.
            /// </summary>
            public override string ToString()
            {
                return Id + ","
                        + (MatDiam == null ? string.Empty : MatDiam.name) + ","
                        + (L == null ? string.Empty : L.m.ToString(" 0.0"));
            }
        }
        #endregion
    }
}
