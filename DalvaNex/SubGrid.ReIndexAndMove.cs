/*
 * Manages which network objects belong to a subgrid: adding each kind of object with index
 * assignment and event wiring, removing it again, moving objects to another subgrid, and finding
 * objects by text, by position or by key. A move reuses the same pieces. The private Remove helper
 * detaches the object here. Shared definitions it refers to (material, profiles, regulator,
 * customer definitions) are looked up by name in the destination or copied there, and the
 * destination's Add attaches the object. Changes surface through PipelinesListChanged,
 * SubGridChanged and CalculationPropertyChanged, and the last one also clears
 * ValidCalculationResults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaNex;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    using ExtensionMethods;

    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
    {
        /// <summary>
        /// Renumbers pressure profiles 1, 2, 3 and so on in list order, overwriting any earlier
        /// idx. A list of three gets 1, 2 and 3, and an empty list changes nothing.
        /// </summary>
        private void ReIndex(List<DrukProfile> lst)
        {
            int index = 1;
            foreach (DrukProfile o in lst)
            {
                o.idx = index++;
            }
        }

        /// <summary>
        /// Same numbering as the pressure-profile overload, applied to flow profiles.
        /// </summary>
        private void ReIndex(List<DebietProfile> lst)
        {
            int index = 1;
            foreach (DebietProfile o in lst)
            {
                o.idx = index++;
            }
        }

        /// <summary>
        /// Renumbers pipelines from 1 in enumeration order and rebuilds pipelines_IndexInfo by
        /// inserting each new number. Add(Pipeline) later asks that same store for the index of a
        /// new pipeline.
        /// </summary>
        public void ReIndex(IEnumerable<Pipeline> lst)
        {
            int index = 1;
            // Cleared first so that numbers from before the renumbering do not stay registered
            // next to the new ones.
            pipelines_IndexInfo.Clear();
            foreach (Pipeline o in lst)
            {
                pipelines_IndexInfo.Insert(index);
                o.Idx = index++;
            }
        }

        /// <summary>
        /// Moves each object of the list to destination in list order, then resets this grid's
        /// bounds once at the end. Moving to the same grid returns at once, before anything is
        /// removed or re-added.
        /// </summary>
        public void MoveItems(SubGrid destination, List<IreneObject> list, bool keepStationPressure)
        {
            if (destination == this) return;
            foreach (var o in list)
            {
                Move(destination, o, keepStationPressure);
            }

            // Called once after the loop rather than per item, after every Move has already taken
            // its object out of this grid's lists.
            ResetBounds();
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching Move helper, and objects of any other
        /// type are skipped without error. Each helper removes the object here first and adds it to
        /// destination last.
        /// </summary>
        private void Move(SubGrid destination, IreneObject item, bool keepStationPressure)
        {
            // ignoreCase is fixed to false, so sc is CurrentCulture and definition names must
            // match in case as well. "Steel" does not match "steel", so a copy is added instead of
            // reusing the existing one.
            bool ignoreCase = false;
            StringComparison sc = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;

            if (item is Pipeline)
            {
                MovePipeline(destination, sc, (Pipeline)item);
            }
            else if (item is Valve)
            {
                MoveValve(destination, (Valve)item);
            }
            else if (item is Station)
            {
                MoveStation(destination, keepStationPressure, sc, (Station)item);
            }
            else if (item is Consumer)
            {
                MoveConsumer(destination, sc, (Consumer)item);
            }
            else if (item is ProfileConsumer)
            {
                MoveProfileConsumer(destination, sc, (ProfileConsumer)item);
            }
            else if (item is HeightNode)
            {
                MoveHeightNode(destination, (HeightNode)item);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Height nodes carry no shared definitions, so a move is just remove here and add there.
        /// The destination's Add keeps the node's Idx unless it is 0 or already taken there.
        /// </summary>
        private void MoveHeightNode(SubGrid destination, HeightNode heightNode)
        {
            RemoveHeightNode(heightNode);
            destination.Add(heightNode);
        }

        /// <summary>
        /// Moves a profile consumer and points its flow and pressure profiles at the destination's
        /// profiles of the same name. If the destination has no profile by that name, a new one is
        /// filled by CopyTo from the old one and added, which also re-sorts the destination's list
        /// by name. The source grid keeps its own profile object.
        /// </summary>
        private void MoveProfileConsumer(SubGrid destination, StringComparison sc, ProfileConsumer pc)
        {
            RemoveProfileConsumer(pc);
            // A null profile stays null; only a profile that is set gets resolved in the
            // destination.
            if (pc.Profile != null)
            {
                var profile = destination.DebietProfiles.Find((pre) => { return pre.name.Equals(pc.Profile.name, sc); });
                if (profile == null)
                {
                    profile = new DebietProfile();
                    pc.Profile.CopyTo(profile);
                    destination.Add(profile);
                }

                pc.Profile = profile;
            }

            if (pc.PressureProfile != null)
            {
                // Pressure profiles are matched in DrukProfiles, separately from the flow profiles
                // in DebietProfiles.
                var profile = destination.DrukProfiles.Find((pre) => { return pre.name.Equals(pc.PressureProfile.name, sc); });
                if (profile == null)
                {
                    profile = new DrukProfile();
                    pc.PressureProfile.CopyTo(profile);
                    destination.Add(profile);
                }

                pc.PressureProfile = profile;
            }

            // Added only after both references point into the destination, so it never attaches
            // there while still referring to the source grid's profiles.
            destination.Add(pc);
        }

        /// <summary>
        /// Moves a consumer, matching its large-customer definition by name in destination or
        /// copying it there. A copied definition may get a new id from Add(LargeCustomerDefinition)
        /// if its id is 0 or already used in the destination.
        /// </summary>
        private void MoveConsumer(SubGrid destination, StringComparison sc, Consumer c)
        {
            RemoveConsumer(c);
            if (c.largeCustomerDefinition != null)
            {
                var LCD = destination.largeCustomerDefinitions.Find(lde => { return lde.name.Equals(c.largeCustomerDefinition.name, sc); });
                if (LCD == null)
                {
                    LCD = new LargeCustomerDefinition();
                    c.largeCustomerDefinition.CopyTo(LCD);
                    destination.Add(LCD);
                }

                c.largeCustomerDefinition = LCD;
            }

            destination.Add(c);
        }

        /// <summary>
        /// Moves a station and points its regulator at the destination's regulator of the same
        /// name, copying it in when absent. Add(Regulator) renumbers the copy's idx if it clashes.
        /// </summary>
        private void MoveStation(SubGrid destination, bool keepStationPressure, StringComparison sc, Station s)
        {
            RemoveStation(s);
            if (s.regulator != null)
            {
                var regulator = destination.regulators.Find(rge =>{ return rge.name.Equals(s.regulator.name, sc); });
                if (regulator == null)
                {
                    regulator = new Regulator();
                    s.regulator.CopyTo(regulator);
                    destination.Add(regulator);
                }

                s.regulator = regulator;
            }

            // With keepStationPressure false, the station's pressure is overwritten with the
            // destination's nominal pressure in Pa. With true, the old value travels along
            // unchanged.
            if (!keepStationPressure)
            {
                s.p.Pa = destination.NominalPressure.Pa;
            }

            destination.Add(s);
        }

        /// <summary>
        /// Valves refer to no shared definitions here, so only their list membership changes, plus
        /// their Idx if the destination's Add has to reassign it.
        /// </summary>
        private void MoveValve(SubGrid destination, Valve v)
        {
            RemoveValve(v);
            destination.Add(v);
        }

        /// <summary>
        /// Moves a pipeline together with the shared data it points to. Its material is matched by
        /// name in destination or copied there, and so is the small-customer definition of each
        /// small customer on the pipeline. Removing first frees the pipeline's index in this grid's
        /// pipelines_IndexInfo, and adding last takes an index from the destination's store.
        /// </summary>
        private void MovePipeline(SubGrid destination, StringComparison sc, Pipeline p)
        {
            RemovePipeline(p);
            if (p.material != null)
            {
                var material = destination.materials.Find((mde) => mde.name.Equals(p.material.name, sc));
                if (material == null)
                {
                    material = new MaterialDiameter();
                    p.material.CopyTo(material);
                    destination.Add(material);
                }

                p.material = material;
            }

            // Each small customer is resolved on its own. If two customers share a definition
            // name, the second lookup finds the copy added for the first, so both end up on the
            // same destination definition.
            foreach (SmallCustomer ss in p.consumers)
            {
                var SCD = destination.smallCustomerDefinitions.Find(sde => { return sde.name.Equals(ss.smallCustomerDefinition.name, sc); });
                if (SCD == null)
                {
                    SCD = new SmallCustomerDefinition();
                    ss.smallCustomerDefinition.CopyTo(SCD);
                    destination.Add(SCD);
                }

                ss.smallCustomerDefinition = SCD;
            }

            destination.Add(p);
        }

        /// <summary>
        /// Case-insensitive substring search on Code or Name across stations, valves, height nodes,
        /// consumers, profile consumers and pipelines, in that order. Results are appended to
        /// FoundItems, which keeps its earlier contents. For example, "ab" matches Code "XAB1" and
        /// Name "Grab".
        /// </summary>
        public void SearchContains(string searchstr, ref List<IreneObject> FoundItems)
        {
            // Lowercased once here, so each comparison only has to lowercase the item side.
            searchstr = searchstr.ToLower();
            FoundItems.AddRange(Stations.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));

            FoundItems.AddRange(Valves.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));

            FoundItems.AddRange(HeightNodes.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));

            FoundItems.AddRange(Consumers.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));

            FoundItems.AddRange(ProfileConsumers.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));

            FoundItems.AddRange(Pipelines.FindAll((item) => { return item.Code.ToLower().Contains(searchstr) || item.Name.ToLower().Contains(searchstr); }));
        }

        /// <summary>
        /// Uses the same lists and order as SearchContains, but Code or Name must equal
        /// Identification in full, ignoring case under the invariant culture. "v12" matches "V12"
        /// but not "V123".
        /// </summary>
        public void SearchExact(string Identification, ref List<IreneObject> FoundItems)
        {
            FoundItems.AddRange(Stations.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));
            FoundItems.AddRange(Valves.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));
            FoundItems.AddRange(HeightNodes.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));
            FoundItems.AddRange(Consumers.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));
            FoundItems.AddRange(ProfileConsumers.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));

            FoundItems.AddRange(Pipelines.FindAll((item) => { return item.Code.Equals(Identification, StringComparison.InvariantCultureIgnoreCase) || item.Name.Equals(Identification, StringComparison.InvariantCultureIgnoreCase); }));
        }

        /// <summary>
        /// Appends objects near pt to FoundItems, taking pt as given; the overload below converts
        /// it to the display coordinate system first. Point objects are accepted as their lists'
        /// Search returns them.
        /// </summary>
        public void Search(GeoPointD pt, double Tolerance, ref List<IreneObject> FoundItems)
        {
            FoundItems.AddRange(Stations.Search(pt, Tolerance));

            FoundItems.AddRange(Valves.Search(pt, Tolerance));

            FoundItems.AddRange(HeightNodes.Search(pt, Tolerance));

            FoundItems.AddRange(Consumers.Search(pt, Tolerance));

            FoundItems.AddRange(ProfileConsumers.Search(pt, Tolerance));

            // Pipelines returned by the list search are checked again against the exact distance
            // to the line, and only those within Tolerance, inclusive, are kept.
            List<Pipeline> lip = Pipelines.Search(pt, Tolerance);
            foreach (Pipeline p in lip)
            {
                if (p.DistanceToPoint(pt) <= Tolerance)
                {
                    FoundItems.Add(p);
                }
            }
        }


        /// <summary>
        /// Returns a new list instead of appending, and converts pt to
        /// Conversion.DisplayCoordinateSystem before searching. Otherwise it uses the same per-list
        /// searches and the same pipeline distance filter as the ref overload.
        /// </summary>
        public List<IreneObject> Search(GeoPointD pt, double Tolerance)
        {
            pt = pt.ToCS(Conversion.DisplayCoordinateSystem);
            var FoundItems = new List<IreneObject>();
            FoundItems.AddRange(Stations.Search(pt, Tolerance));

            FoundItems.AddRange(Valves.Search(pt, Tolerance));

            FoundItems.AddRange(HeightNodes.Search(pt, Tolerance));

            FoundItems.AddRange(Consumers.Search(pt, Tolerance));

            FoundItems.AddRange(ProfileConsumers.Search(pt, Tolerance));

            FoundItems.AddRange(Pipelines.Search(pt, Tolerance).Where(x => x.DistanceToPoint(pt) <= Tolerance));

            return FoundItems;
        }

        /// <summary>
        /// Finds the object nearest to pt and returns its snap point: for a pipeline the point
        /// given by DistanceEndNode, for any other object its Position. Whenever false is returned,
        /// snapPt is pt unchanged.
        /// </summary>
        public bool Snap(PointD pt, double Tolerance, out PointD snapPt)
        {
            snapPt = pt;
            List<IreneObject> fi= new List<IreneObject>();
            GeoPointD pos = new GeoPointD(pt, Conversion.DisplayCoordinateSystem);
            Search(pos,Tolerance, ref fi);
            // With no candidates there is nothing to snap to; without this check the loop below
            // would leave mindist at double.MaxValue.
            if (fi.Count() == 0) {
                return false;
            }
            double mindist = double.MaxValue;
            foreach (IreneObject o in fi) {
                double dist;
                GeoPointD spt;
                if (o is Pipeline) {
                    dist = (o as Pipeline).DistanceEndNode(pos,out spt);
                } else {
                    dist = o.DistanceToPoint(pos);
                    spt = o.Position;
                }
                // The strict less-than keeps the first candidate on a tie, so at equal distance a
                // station wins over a valve, following the search order.
                if (dist < mindist) {
                    mindist = dist;
                    snapPt = spt.P;
                }
            }
            // This test is strict even though the search accepts distances equal to Tolerance:
            // with Tolerance 5, a nearest distance of exactly 5 gives false. A pipeline found by
            // its line distance is also rejected here when the distance from DistanceEndNode is
            // not below Tolerance.
            if (mindist >= Tolerance) { 
                snapPt = pt;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Snaps to the nearest station strictly closer than tolMM, scanning every station directly
        /// instead of using the list search. minDist starts at tolMM, so a station at exactly tolMM
        /// is not taken, and on a tie the earlier station in the list is kept.
        /// </summary>
        public bool SnapToStation(PointD pt, double tolMM, out PointD snapPt)
        {
            snapPt = pt;
            bool bSnapped = false;
            double minDist = tolMM;
            GeoPointD pos = new GeoPointD(pt, Conversion.DisplayCoordinateSystem);
            foreach (Station s in Stations) {
                double dist = s.DistanceToPoint(pos);
                if (dist < minDist)
                {
                    minDist = dist;       
                    snapPt = s.Position.P;
                    bSnapped = true;
                }
            }
            return bSnapped;
        }

        /// <summary>
        /// Returns the first pipeline whose n is one less than k.n and that has k as either end
        /// node, or null if none does. For k.n = 4, only pipelines with n = 3 are checked against
        /// knp1 and knp2.
        /// </summary>
        private Pipeline FindPipe(knp k)
        {
            foreach (Pipeline pipe in Pipelines)
            {
                if (pipe.n == k.n - 1)
                {
                    if (pipe.knp1 == k || pipe.knp2 == k)
                    {
                        return pipe;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first large-customer definition whose sfmax/sfbase ratio lies within tolerance
        /// percent of the given ratio, with inclusive bounds. For sfmax 3, sfbase 2 and tolerance
        /// 10, the ratio is 1.5 and the accepted range is 1.35 to 1.65. If 0/0 makes the ratio NaN,
        /// every comparison is false and null is returned.
        /// </summary>
        public LargeCustomerDefinition FindLCDefinition(double sfmax, double sfbase, double tolerance)
        {
            double ratio = sfmax / sfbase;
            double ratiomin =ratio * (1.0 - (0.01 * tolerance));
            double ratiomax =ratio * (1.0 + (0.01 * tolerance));
            return largeCustomerDefinitions.Find((def)=>{double rat=def.sfmax/def.sfbase; return rat>= ratiomin &&  rat<=ratiomax;});
        }

        /// <summary>
        /// Exact, case-sensitive ordinal match on name; returns the first match or null.
        /// </summary>
        public SmallCustomerDefinition FindSCDefinition(string name)
        {
            return smallCustomerDefinitions.Find((def)=>{return def.name.Equals(name);});
        }

        /// <summary>
        /// Looks up a regulator by idx, which Add(Regulator) keeps unique within this grid; returns
        /// null when nothing matches.
        /// </summary>
        public Regulator FindRegulator(int idx)
        {
            return regulators.Find((reg) => { return reg.idx == idx; });
        }

        /// <summary>
        /// Ordinal, case-sensitive match on name; returns the first match or null.
        /// </summary>
        public DebietProfile FindDebietProfile(string profielName)
        {
            return DebietProfiles.Find((p) => { return p.name == profielName; });
        }

        #region Events

        public event System.EventHandler PipelinesListChanged;

        /// <summary>
        /// Raises PipelinesListChanged with the description and the current time, then
        /// SubGridChanged with the same text, so listeners to the general event also see pipeline
        /// list changes.
        /// </summary>
        private void OnPipelinesListChanged(string info)
        {
            OnPipelinesListChanged(new ListEventArgs(){Description = info, Timestamp = DateTime.Now});
            OnSubGridChanged(info);
        }

        protected virtual void OnPipelinesListChanged(ListEventArgs e)
        {
            if (PipelinesListChanged != null)
            {
                PipelinesListChanged(this, e);
            }
        }

        /// <summary>
        /// Any change a pipeline reports after Add is forwarded as a pipeline list change, and
        /// through that as a subgrid change.
        /// </summary>
        private void Pipeline_ObjectChanged(object sender, EventArgs e)
        {
            OnPipelinesListChanged("Pipeline modified");
        }
        
        // calculation
        public event System.ComponentModel.PropertyChangedEventHandler CalculationPropertyChanged;

        /// <summary>
        /// ValidCalculationResults is cleared whether or not any listener is attached, so every
        /// calculation change invalidates the results.
        /// </summary>
        private void OnCalculationPropertyChanged(string info)
        {
            ValidCalculationResults = false;
            if (CalculationPropertyChanged != null)
            {
                CalculationPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Relays an object's calculation change with "Subgrid." in front of the property name, so
        /// "Diameter" becomes "Subgrid.Diameter".
        /// </summary>
        private void SubGridCalculationValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnCalculationPropertyChanged("Subgrid." + e.PropertyName);
        }

        // subgrid
        public event System.ComponentModel.PropertyChangedEventHandler SubGridChanged;
        private void OnSubGridChanged(string info)
        {
            if (SubGridChanged != null)
            {
                SubGridChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Same prefixing as SubGridCalculationValueChanged, relayed on SubGridChanged instead.
        /// </summary>
        private void SubGridIsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnSubGridChanged("Subgrid." + e.PropertyName);
        }

        #endregion

        #region Add

        /// <summary>
        /// Public entry for adding any supported object. When undo is true it first records the
        /// insertion with UndoRedo, then dispatches to the typed Add. Objects of other types are
        /// not added.
        /// </summary>
        public void Add(Object item, bool undo)
        {
            if (undo)
            {
                UndoRedo.Instance.InsertInUndoRedoForInsert(item);
            }

            if (item is Pipeline)
                Add((Pipeline)item);
            else if (item is Valve)
                Add((Valve)item);
            else if (item is Station)
                Add((Station)item);
            else if (item is Consumer)
                Add((Consumer)item);
            else if (item is ProfileConsumer)
                Add((ProfileConsumer)item);
            else if (item is HeightNode)
                Add((HeightNode)item);
            else if (item is MaterialDiameter)
                Add((MaterialDiameter)item);
            else if (item is SmallCustomerDefinition)
                Add((SmallCustomerDefinition)item);
            else if (item is LargeCustomerDefinition)
                Add((LargeCustomerDefinition)item);
            else if (item is Regulator)
                Add((Regulator)item);
            else if (item is DebietProfile)
                Add((DebietProfile)item);
            else if (item is DrukProfile)
                Add((DrukProfile)item);
            else if (item is YearTemperature)
                Add((YearTemperature)item);
        }

        /// <summary>
        /// Attaches a pipeline: marks it valid and no longer new, sets this grid as Parent along
        /// with the grid's theme color, and subscribes both change handlers so later edits reach
        /// this grid's events. Its Idx is replaced by whatever pipelines_IndexInfo.Insert returns
        /// for the requested Idx. Unlike removal, adding raises no CalculationPropertyChanged.
        /// </summary>
        private void Add(Pipeline item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.ThemeColor = color;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;
            item.ObjectChanged += Pipeline_ObjectChanged;
            item.Idx = pipelines_IndexInfo.Insert(item.Idx);
            _pipelines.Add(item);
            Bounds = item.Bounds;
            OnPipelinesListChanged("Pipeline added");
        }

        private void Add(Valve item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;

            // Idx is kept unless it is 0 or already used by another valve; then it becomes one
            // more than the highest valve Idx. With valves at Idx 1, 2 and 5, a new valve with Idx
            // 2 gets 6, and in an empty list it gets 1. Gaps are never reused.
            if (item.Idx == 0 || _valves.Exists((n) => n.Idx == item.Idx))
            {
                if (_valves.Count > 0)
                {
                    item.Idx = _valves.Max((n) => n.Idx) +1;
                }
                else
                {
                    item.Idx = 1;
                }
            }

            _valves.Add(item);
            Bounds = item.Bounds;
            OnSubGridChanged("Valve added");
        }

        private void Add(Station item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;

            // Same Idx rule as for valves, applied within the stations list.
            if ((item.Idx == 0) || _stations.Exists((n) => n.Idx == item.Idx))
            {
                if (_stations.Count > 0)
                {
                    item.Idx = _stations.Max((n) => n.Idx) + 1;
                }
                else
                {
                    item.Idx = 1;
                }
            }

            // The theme color depends on both kind and state. Compressors and other stations each
            // have an open and a closed color in DrawSettings, and any state other than open gets
            // the closed color.
            if (item.IsCompressor())
            {
                item.ThemeColor = (item.State == Station.eStationState.open)
                    ? DrawSettings.Instance.CompressorOpenColor
                    : DrawSettings.Instance.CompressorClosedColor;
            }
            else
            {
                item.ThemeColor = (item.State == Station.eStationState.open)
                    ? DrawSettings.Instance.StationOpenColor
                    : DrawSettings.Instance.StationClosedColor;
            }

            _stations.Add(item);
            Bounds = item.Bounds;
            OnSubGridChanged("Station added");
        }

        private void Add(Consumer item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;

            // Same Idx rule, applied within consumers.
            if ((item.Idx == 0) || _consumers.Exists((n) => n.Idx == item.Idx))
            {
                if (_consumers.Count > 0)
                {
                    item.Idx = _consumers.Max((n) => n.Idx) + 1;
                }
                else
                {
                    item.Idx = 1;
                }
            }

            _consumers.Add(item);
            Bounds = item.Bounds;
            OnSubGridChanged("Consumer added");
        }

        /// <summary>
        /// Profile consumers keep whatever Idx they carry; no uniqueness rule is applied here.
        /// </summary>
        private void Add(ProfileConsumer item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;
            _profileConsumers.Add(item);
            Bounds = item.Bounds;
            OnSubGridChanged("Profileconsumer added");
        }

        private void Add(HeightNode item)
        {
            item.IsValid = true;
            item.IsNew = false;
            item.Parent = this;
            item.CalculationPropertyChanged += SubGridCalculationValueChanged;

            // Same Idx rule, applied within height nodes.
            if ((item.Idx == 0) || _heightNodes.Exists((n) => n.Idx == item.Idx))
            {
                if (_heightNodes.Count > 0)
                {
                    item.Idx = _heightNodes.Max((n) => n.Idx) + 1;
                }
                else
                {
                    item.Idx = 1;
                }
            }

            _heightNodes.Add(item);
            Bounds = item.Bounds;
            OnSubGridChanged("Heightnode added");
        }

        /// <summary>
        /// Materials are appended without any id or name check, so two entries can share a name.
        /// MovePipeline looks the name up before adding a copy.
        /// </summary>
        private void Add(MaterialDiameter item)
        {
            item.Parent = this;
            materials.Add(item);
        }

        private void Add(SmallCustomerDefinition item)
        {
            item.Parent = this;
            // Same rule as the valve Idx, applied to id: an id that is 0 or already used becomes
            // the highest id plus one.
            if ((item.id == 0) || smallCustomerDefinitions.Exists((n) => n.id == item.id))
            {
                if (smallCustomerDefinitions.Count > 0)
                {
                    item.id = smallCustomerDefinitions.Max((n) => n.id) + 1;
                }
                else
                {
                    item.id = 1;
                }

            }
            smallCustomerDefinitions.Add(item);
        }

        private void Add(LargeCustomerDefinition item)
        {
            item.Parent = this;

            // Same id rule, applied within the large-customer definitions.
            if ((item.id == 0) || largeCustomerDefinitions.Exists((n) => n.id == item.id))
            {
                if (largeCustomerDefinitions.Count > 0)
                {
                    item.id = largeCustomerDefinitions.Max((n) => n.id) + 1;
                }
                else
                {
                    item.id = 1;
                }
            }

            largeCustomerDefinitions.Add(item);
        }

        private void Add(Regulator item)
        {
            // Same rule, applied to idx before Parent is set; FindRegulator relies on these idx
            // values.
            if ((item.idx == 0) || _regulators.Exists((n) => n.idx == item.idx))
            {
                if (_regulators.Count > 0)
                {
                    item.idx = _regulators.Max((n) => n.idx) + 1;
                }
                else
                {
                    item.idx = 1;
                }
            }
            item.Parent = this;
            regulators.Add(item);
        }

        /// <summary>
        /// The list is re-sorted by name after each add, so positions may no longer follow the idx
        /// numbers given earlier by ReIndex until it runs again.
        /// </summary>
        private void Add(DebietProfile item)
        {
            item.Parent = this;
            DebietProfiles.Add(item);
            DebietProfiles.Sort(Profile.CompareProfileByName);
        }

        private void Add(DrukProfile item)
        {
            item.Parent = this;
            DrukProfiles.Add(item);
            DrukProfiles.Sort(Profile.CompareProfileByName);
        }

        /// <summary>
        /// Same idx rule, applied to year temperatures.
        /// </summary>
        private void Add(YearTemperature item)
        {
            if ((item.idx == 0) || yearTemperatures.Exists((n) => n.idx == item.idx))
            {
                if (yearTemperatures.Count > 0)
                {
                    item.idx = yearTemperatures.Max((n) => n.idx) + 1;
                }
                else
                {
                    item.idx = 1;
                }

            }
            item.Parent = this;
            yearTemperatures.Add(item);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Public entry for removing any supported object. When undo is true it first records the
        /// deletion with UndoRedo. Objects with dedicated helpers are detached from events and
        /// lists, while definitions, profiles and year temperatures are only taken out of their
        /// lists. Unsupported types throw ArgumentException.
        /// </summary>
        public void Remove(object item, bool undo)
        {
            if (undo)
            {
                UndoRedo.Instance.InsertInUndoRedoForDelete(item);
            }

            if (item is Station stationItem)
                RemoveStation(stationItem);
            else if (item is Valve valveItem)
                RemoveValve(valveItem);
            else if (item is HeightNode heightItem)
                RemoveHeightNode(heightItem);
            else if (item is Consumer cei)
                RemoveConsumer(cei);
            else if (item is ProfileConsumer pci)
                RemoveProfileConsumer(pci);
            else if (item is Pipeline pli)
                RemovePipeline(pli);
            else if (item is MaterialDiameter mai)
                materials.Remove(mai);
            else if (item is SmallCustomerDefinition sdi)
                smallCustomerDefinitions.Remove(sdi);
            else if (item is LargeCustomerDefinition ldi)
                largeCustomerDefinitions.Remove(ldi);
            else if (item is Regulator ri)
                regulators.Remove(ri);
            else if (item is DebietProfile pi)
                DebietProfiles.Remove(pi);
            else if (item is DrukProfile dpi)
                DrukProfiles.Remove(dpi);
            else if (item is YearTemperature dji)
                yearTemperatures.Remove(dji);
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// Unsubscribes first so the pipeline can no longer raise events into this grid. IsValid
        /// and the index in pipelines_IndexInfo change only when the pipeline was actually in the
        /// list, but both change events are raised either way.
        /// </summary>
        private void RemovePipeline(Pipeline pipeLine)
        {
            pipeLine.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            pipeLine.ObjectChanged -= Pipeline_ObjectChanged;
            if (Pipelines.Remove(pipeLine))
            {
                pipeLine.IsValid = false;
                pipelines_IndexInfo.Remove(pipeLine.Idx);
            }
            OnCalculationPropertyChanged("Pipeline removed");
            OnPipelinesListChanged("Pipeline removed");
        }

        private void RemoveProfileConsumer(ProfileConsumer profileConsumer)
        {
            profileConsumer.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            profileConsumer.IsValid = false;
            ProfileConsumers.Remove(profileConsumer);
            
            // A removed profile consumer is also taken out of every error condition's customer and
            // customer MOP lists, so none of them keep referring to it.
            ErrorConditions.ForEach((ecs) =>
            {
                ecs.Customers.Remove(profileConsumer);
                ecs.CustomerMOPs.Remove(profileConsumer);
            });

            OnCalculationPropertyChanged("Profile consumer removed");
            OnSubGridChanged("Profile consumer removed");
        }

        /// <summary>
        /// Unlike the station and profile-consumer helpers, this one leaves the error conditions
        /// untouched.
        /// </summary>
        private void RemoveConsumer(Consumer consumer)
        {
            consumer.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            consumer.IsValid = false;
            Consumers.Remove(consumer);

            OnCalculationPropertyChanged("NodeConsumer removed");
            OnSubGridChanged("Consumer removed");
        }

        private void RemoveHeightNode(HeightNode heightNode)
        {
            heightNode.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            heightNode.IsValid = false;
            HeightNodes.Remove(heightNode);

            OnCalculationPropertyChanged("HeightNode removed");
            OnSubGridChanged("Heightnode removed");
        }

        private void RemoveValve(Valve valve)
        {
            valve.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            valve.IsValid = false;
            Valves.Remove(valve);

            OnCalculationPropertyChanged("Valve removed");
            OnSubGridChanged("Valve removed");
        }

        private void RemoveStation(Station station)
        {
            station.CalculationPropertyChanged -= SubGridCalculationValueChanged;
            station.IsValid = false;
            Stations.Remove(station);

            // Stations are likewise removed from every error condition's station and station MOP
            // lists.
            ErrorConditions.ForEach((ecs) =>
            {
                ecs.Stations.Remove(station);
                ecs.StationMOPs.Remove(station);
            });

            OnCalculationPropertyChanged("Station removed");
            OnSubGridChanged("Station removed");
        }
        #endregion
    }
}
