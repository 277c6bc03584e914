using ConversionLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Design;
using DalvaNex.Properties;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Xml.Serialization;
using System.Collections;


namespace DalvaNex
{
    // Represents a subnetwork of the infrastructure network
    public partial class SubGrid : ICalculationPropertyChanged, IRestore,
                           IUndoClone<SubGrid>
    {
        #region Fields
        public Flow minStationFlow
        {
            get
            {
                // Station capacity is taken as it is. Consumers with negative q and suppliers are
                // turned positive so they compare as supply. When there are no such consumers,
                // DefaultIfEmpty gives 0, so the minimum is never above 0. For example, a station
                // at 120 with no suppliers gives min(120, 0, 0) = 0.
                double MinStationCapacity = Stations.Min(station => station.calculatedCapacity).m3h;
                IEnumerable<double> MinConsumerFlows = Consumers.Where(x => x.q.m3h < 0).Select(x => x.q.m3h * -1);
                double MinConsumerFlow = MinConsumerFlows.DefaultIfEmpty().Min();
                IEnumerable<double> MinProfileConsumerFlows = ProfileConsumers.Where(x => x.IsSupplier()).Select(x => x.Qcalc.m3h * -1);
                double MinProfileConsumer = MinProfileConsumerFlows.DefaultIfEmpty().Min();
                double MinTotalFlow = Math.Min(MinStationCapacity, Math.Min(MinConsumerFlow, MinProfileConsumer));
                return new Flow() { m3h = MinTotalFlow };
            }
        }

        public Pressure MaxStationPressureLimit { get; set; }

        public Pressure maxStationPressure
        {
            get
            {
                // Like the other station pressure extremes, this throws when there are no
                // stations.
                return Stations.Max(station => station.Pcalc);
            }
        }

        public Pressure MinStationPressureLimit { get; set; }

        public Pressure minStationPressure
        {
            get
            {
                return Stations.Min(station => station.Pcalc);
            }
        }

        public Pressure MaxStationInletPressureLimit { get; set; }

        public Pressure maxStationInletPressure
        {
            get
            {
                return Stations.Max(station => station.calculatedPin);
            }
        }

        public Pressure MinStationInletPressureLimit { get; set; }

        public Pressure minStationInletPressure
        {
            get
            {
                return Stations.Min(station => station.calculatedPin);
            }
        }

        public int TotalConsumers
        {
            get
            {
                return Consumers.Count() + ProfileConsumers.Count();
            }
        }

        public Flow MinTotalFlow
        {
            get
            {
                double minConsumerFlow = this.MinConsumerFlow.m3h;
                double minProfileConsumerFlow = this.MinProfileConsumerFlow.m3h;
                return new Flow() { m3h = Math.Min(minConsumerFlow, minProfileConsumerFlow) };
            }
        }

        public Flow MaxTotalFlow
        {
            get
            {
                double maxConsumerFlow = this.MaxConsumerFlow.m3h;
                double maxProfileConsumerFlow = this.MaxProfileConsumerFlow.m3h;
                return new Flow() { m3h = Math.Max(maxConsumerFlow, maxProfileConsumerFlow) };
            }
        }

        public Flow MinConsumerFlow
        {
            get
            {
                // Empty sets give the opposite extreme (MaxValue for Min, MinValue for Max), so
                // Math.Min and Math.Max in MinTotalFlow and MaxTotalFlow pick the other set. If
                // both sets are empty, the sentinel itself is returned.
                if (Consumers.Count > 0)
                    return Consumers.Min(consumer => consumer.Qcalc);
                return new Flow() { m3h = double.MaxValue };
            }
        }

        public Flow MaxConsumerFlow
        {
            get
            {
                if (Consumers.Count > 0)
                    return Consumers.Max(consumer => consumer.Qcalc);
                return new Flow() { m3h = double.MinValue };
            }
        }

        public Flow MinProfileConsumerFlow
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Min(consumer => consumer.Qcalc);
                return new Flow() { m3h = double.MaxValue };
            }
        }

        public Flow MaxProfileConsumerFlow
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Max(consumer => consumer.Qcalc);
                return new Flow() { m3h = double.MinValue };
            }
        }

        public Flow MinProfileConsumerSYC
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Min(pc => pc.syc);
                return new Flow() { m3h = double.MaxValue };
            }
        }

        public Flow MaxProfileConsumerSYC
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Max(pc => pc.syc);
                return new Flow() { m3h = double.MinValue };
            }
        }

        public Flow MinProfileConsumerPeak
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Min(pc => pc.PeakConsumption);
                return new Flow() { m3h = double.MaxValue };
            }
        }

        public Flow MaxProfileConsumerPeak
        {
            get
            {
                if (ProfileConsumers.Count > 0)
                    return ProfileConsumers.Max(pc => pc.PeakConsumption);
                return new Flow() { m3h = double.MinValue };
            }
        }
        #endregion


#region Methods
        /// <summary>
        /// Reset the bounding box of a gridobject.
        /// </summary>
        internal void ResetBounds() { ResetBounds(false); }

        internal void ResetBounds(bool ResetItemBounds)
        {
            // Bounds must be emptied before the loops below. Otherwise the old extent survives and
            // the box can only grow, never shrink after items are moved or removed.
            _bounds = RectangleD.Empty; // forces a recalculation

            if (ResetItemBounds)
            {
                Pipelines.ForEach(itm => itm.CalculateBoundingBox());
            }
            // Each assignment to Bounds grows the box rather than replacing it. Bounds was emptied
            // first, so the result covers every item of every collection listed here.
            Pipelines.ForEach(itm => Bounds = itm.Bounds);
            Stations.ForEach(itm => Bounds = itm.Bounds);
            Valves.ForEach(itm => Bounds = itm.Bounds);
            Consumers.ForEach(itm => Bounds = itm.Bounds);
            ProfileConsumers.ForEach(itm => Bounds = itm.Bounds);
            HeightNodes.ForEach(itm => Bounds = itm.Bounds);

            // A change in this subgrid's extent also changes the parent's extent, so the reset is
            // passed upward.
            if (Parent != null)
                Parent.ResetBounds();
        } 

        public SubGrid Clone()
        {
            // MemberwiseClone shares the collections (pipelines, stations and so on) with the
            // source. Only the two pressure objects are given separate instances.
            SubGrid newSubGrid = (SubGrid)this.MemberwiseClone();

            // now copy the Type's
            newSubGrid._nominalPressure = _nominalPressure.Clone();
            newSubGrid._minimalPressure = _minimalPressure.Clone();

            return newSubGrid;
        }

        public SubGrid UndoClone()
        {
            SubGrid newSubGrid = (SubGrid)this.MemberwiseClone();

            // now copy the Type's
            newSubGrid._nominalPressure = _nominalPressure.Clone();
            newSubGrid._minimalPressure = _minimalPressure.Clone();

            // An undo copy always points at the live subgrid. Copying from a copy passes on the
            // same target instead of making a chain of copies.
            if (_referenceCurrent != null)
            {
                newSubGrid._referenceCurrent = _referenceCurrent;
            }
            else
            {
                newSubGrid._referenceCurrent = this;
            }

            return newSubGrid;
        }

        public void Restore()
        {
            if (_referenceCurrent == null)
            {
                return;
            }
            SubGrid refCurrent = _referenceCurrent;
            // Restore swaps state with the live object that this undo copy refers to. After the
            // swap, this copy holds what was current, so a second Restore goes back the other way.
            SwapCopy(refCurrent, this);
        }

        /// <summary>
        /// value1 is cloned first, because value2 is copied into value1 next and that would
        /// overwrite value1's state before it could be copied into value2.
        /// </summary>
        private static void SwapCopy(SubGrid value1, SubGrid value2)
        {
            SubGrid tmpValue = value1.Clone();

            value2.CopyForUndoRedo(value1);

            tmpValue.CopyForUndoRedo(value2);
        }

        private void CopyForUndoRedo(SubGrid destination)
        {
            destination._color = _color;
            destination._municipality = _municipality;
            destination._nomPresId = _nomPresId;

            // The pressures are copied into the destination's existing objects rather than by
            // reference. Clone gives each copy its own pressure instances, so undo and redo never
            // share them.
            _nominalPressure.CopyTo(destination._nominalPressure);
            _minimalPressure.CopyTo(destination._minimalPressure);

            destination._bounds = _bounds;
            destination._selectedGas = _selectedGas;
        }
        #endregion

        public bool HasProfiles()
        {
            return DebietProfiles.Count > 0;
        }

        public override string ToString()
        {
            return NomPresId;
        }

        public void InitializeCalculatedPin()
        {
            // 3.1 The upstream pressure set to a station == its inlet pressure (set in 1.15.6, when initializing the pressure chain) can be changed when
            // during the capacity calculation. However when the same capacity calculation is performed again or a next capacity calculation is started, the
            // upstream pressure should start at the same value as before. The calculated pin of the station may not be the start value, because it can be
            // equal to the stations inlet pressure set by the user, that is also restored at the beginning of the calculation.
            foreach (Station s in Stations)
            {
                // explicitly copy all pressures from the user set start inlet pressure
                s.calculatedPin.Pa = s.pin.Pa;
            }
        }

        #region EAN code (aansluit-ID generator)
        /// <summary>
        /// Orders codes by their leading integer first and then by the rest of the text, so "10"
        /// sorts after "9". A code with no leading digits counts as 0. decimal.TryParse fails on
        /// digit runs beyond its range, so those also count as 0.
        /// </summary>
        private class SemiNumericComparer : IComparer<string>
        {
            public int Compare(string s1, string s2)
            {
                // First, compare the integer part of the strings as numbers
                decimal a = 0, an = 0, b = 0, bn = 0;
                Regex regex = new Regex(@"^\d+");
                Match ma = regex.Match(s1);
                Match mb = regex.Match(s2);
                if (decimal.TryParse(ma.Value, out an)) a = an;
                if (decimal.TryParse(mb.Value, out bn)) b = bn;
                int compare = a.CompareTo(b);

                // If they have the same number, base the comparison on the rest of the string
                if (compare == 0)
                    compare = s1.Substring(ma.Length).CompareTo(s2.Substring(mb.Length));
                return compare;
            }
        }

        /// <summary>
        /// Generate een unieke EAN-code voor aansluit-id
        /// </summary>
        public string GenerateEAN(IEnumerable<ProfileConsumer> list)
        {
            if (list.Count() > 0)
            {
                // The last code in semi-numeric order is taken as the highest. The next code is
                // that value plus one, for example "41" gives "42". If the highest code is empty
                // or not numeric, the method falls back to "1", which may already be in use.
                string EAN = list.OrderBy(x => x.Code, new SemiNumericComparer()).Last().Code;
                decimal val;
                if (!String.IsNullOrWhiteSpace(EAN) && Decimal.TryParse(EAN, out val))
                    return (++val).ToString();
            }
            return "1";
        }

        /// <summary>
        /// Controleer of een eannummer al bestaat
        /// </summary>
        /// <param name="profileConsumers"></param>
        /// <param name="ean"></param>
        /// <param name="profileConsumer"></param>
        public static bool EANExists(IEnumerable<ProfileConsumer> profileConsumers, string ean, ProfileConsumer profileConsumer = null)
        {
            // When profileConsumer is given, it is excluded so that an edited consumer does not
            // clash with its own code.
            if (profileConsumer == null)
                return profileConsumers.Any(q => q.Code == ean);
            return profileConsumers.Any(q => q.Code == ean && q != profileConsumer);
        }
        #endregion

        #region calculate capacity
        private int InitializeQuadtree(CapacityOptions capaOptions)
        {
            // add pipelines to Quad-tree
            NodesFromPipelines(capaOptions);

            // Quadtree used in capacity calculator
            if (qt.Count() == 0)
                return 0;

            Parent.CalcInfo = DalvaNex.Properties.Messages.SubGrid04;

            if (capaOptions.UseHeight)
                FillNodeAltitude(capaOptions);

            NodesFromValves();

            return qt.Count();
        }
        #endregion

        #region nodes

        public void NodesFromPipelines(CapacityOptions capaOptions)
        {
            qt.Tolerance = capaOptions.ConnectivityTolerance.mm;

            // first all line nodes, and bottom && top nodes
            foreach (Pipeline l in Pipelines)
            {
                if (l.state == Pipeline.eState.OutOfService || l.state == Pipeline.eState.Design)
                    continue; // skip state "Outofservice" en "Design" pipeline
                if (l.state == Pipeline.eState.Projected && !capaOptions.UseProjected)
                    continue; // skip state "Projected" pipeline if "UseProjected" is inactive

                Pressure pr1;
                // Nodes are rebuilt whenever this runs. The rest pressure of the old node is
                // carried over to the node the quadtree returns for the same point.
                if (l.knp1 != null) // store restdruk when the nodes are added several times to the Quadtree
                    pr1 = l.knp1.Restdruk;
                else
                    pr1 = new Pressure();
                l.knp1 = qt.Add(l.Coordinates.First().P);
                l.knp1.Restdruk.Pa = pr1.Pa;

                Pressure pr2;
                if (l.knp2 != null)   // store restdruk when multiple additions
                    pr2 = l.knp2.Restdruk;
                else
                    pr2 = new Pressure();
                l.knp2 = qt.Add(l.Coordinates.Last().P);
                l.knp2.Restdruk.Pa = pr2.Pa;

            }

            // the line nodes are now complete, as is the QT with top/bottom nodes
            foreach (Pipeline l in Pipelines)
            {
                // Pipes that were skipped above keep knp1 and knp2 null (ClearResults sets them),
                // so they never join the graph.
                if (l.knp1 != null && l.knp2 != null)
                {
                    l.knp1.lp.Add(l); // Add pipes to node
                    l.knp2.lp.Add(l);
                    l.knp1.np++;          // update number of pipes on node
                    l.knp2.np++;
                }
            }

            // find and set the nodes for the stations
            foreach (Station s in Stations)
            {
                s.node = qt.Find(s.Position.P);
            }
        }

        public void NodesFromValves()
        {
            // cutting of all pipelines to closed valves if a valve is closed
            foreach (Valve v in Valves)
            {
                if (v.state == Valve.eState.Closed)
                {
                    knp node = qt.Find(v.Position.P);
                    if (node != null)
                    {
                        // duplicate node
                        List<Pipeline> pp = Pipelines.FindAll(pl => ((pl.knp1 != null) && (pl.knp2 != null) && ((pl.knp1 == node) || (pl.knp2 == node))));

                        // At a closed valve, the shortest pipe on the node is moved to a copy of
                        // that node. This breaks the connection through the valve. With one pipe
                        // or fewer there is nothing to cut. If two pipes share the minimum length,
                        // Find takes the first one.
                        if (pp.Count() > 1)
                        {
                            double minl = pp.Min(q => q.length.m);
                            Pipeline p = pp.Find(q => q.length.m == minl);
                            node.lp.Remove(p);

                            if (p.knp1 == node)
                            {
                                p.knp1 = qt.AddCopy(node);
                                p.knp1.second = true;   // for the proposes of expansion planning
                                p.knp1.lp.Add(p);
                            }
                            else
                            {
                                p.knp2 = qt.AddCopy(node);
                                p.knp2.second = true;   // for the proposes of expansion planning
                                p.knp2.lp.Add(p);
                            }
                        }
                    }
                }
            }

            // finished with valves, cutting of all pipelines to gasbags
            foreach (Gasbag g in Parent.Gasbags)
            {
                knp node = qt.Find(g.Position.P);
                // A gasbag splits only a node that carries exactly two pipes, giving the shorter
                // one its own copy.
                if (node != null && node.lp.Count == 2)
                {
                    // duplicate node
                    double minl = node.lp.Min(q => q.length.m);
                    Pipeline p = node.lp.Find(q => q.length.m == minl);
                    node.lp.Remove(p);
                    if (p.knp1 == node)
                     {
                        p.knp1 = qt.AddCopy(node);
                        p.knp1.second = true;  // for the proposes of expansion planning
                        p.knp1.lp.Add(p);
                     }
                    else
                     {
                        p.knp2 = qt.AddCopy(node);
                        p.knp2.second = true;   // for the proposes of expansion planning
                        p.knp2.lp.Add(p);
                     }
                }
            }
        }

        public void FillNodeAltitude(CapacityOptions capaOptions)
        {
            foreach (HeightNode h in HeightNodes)
            {
                knp n = qt.Find(h.Position.P);
                if (n != null)
                {
                    n.Hoogte.m = h.height.m;
                }
            }
        }

        #endregion

        private void ClearResults()
        {
            // first set all variables in the pipelines to 0
            foreach (Pipeline l in Pipelines)
            {
                l.knp1 = null;
                l.knp2 = null;
                l.flow.m3h = 0;
            }

            // station flows are in fact calculated capacity
            foreach (Station s in Stations)
            {
                s.node = null;
                s.calculatedCapacity.m3h = 0;
            }

            foreach (Consumer c in Consumers)
            {
                c.node = null;
            }

            foreach (ProfileConsumer pc in ProfileConsumers)
            {
                pc.Node = null;
            }
            if (qt != null)
                qt.Clear();
        }

        public void AddExternalDemand(List<Station> Sinks)
        {
            if (Sinks == null)
                return;

            foreach (Station s in Sinks)
            {
                knp knp = qt.Find(s.Position.P);

                // External sinks only count when their parent network has a lower nominal pressure
                // than this subgrid. A node with n == -1 is excluded.
                if (knp != null && knp.n != -1 && !(s.Parent.NominalPressure.Pa >= this.NominalPressure.Pa))
                    // fix 1.7.28.5 do not use production stations at the same level of ProductionSubRegion or higher                    
                    knp.TotaalVerbruik.m3h += s.calculatedCapacity.m3h;
            }
        }

        public void AddConsumers(Temperature t)
        {
            // add demand of buildings
            foreach (Consumer b in Consumers)
            {
                knp knp = qt.Find(b.Position.P);
                // Consumers that match no usable node get zero flow and no node, so they add no
                // demand.
                if (knp != null && knp.n != -1)
                {
                    // b.knp will be overwritten if more grids are loaded
                    b.node = knp;
                    b.Qcalc.m3h = b.Qt(t).m3h;
                    knp.TotaalVerbruik.m3h += b.Qcalc.m3h;
                }
                else
                {
                    b.Qcalc.m3h = 0;
                    b.node = null;
                }
            }
        }

        public void AddLineConsumers(Temperature t, bool useProjected)
        {
            foreach (Pipeline l in Pipelines)
            {
                if (l.state == Pipeline.eState.OutOfService || l.state == Pipeline.eState.Design)
                    continue; // skip state "Outofservice" en "Design" pipeline
                if (l.state == Pipeline.eState.Projected && !useProjected)
                    continue;
                // lijnconsumptie
                Flow q = 0.5 * l.SCConsumption(t); // this is an exceptional consumer - it spans two nodes!
                // This relies on knp1 and knp2 having been set by NodesFromPipelines under the
                // same state filter. Otherwise it dereferences null.
                l.knp1.TotaalVerbruik.m3h += q.m3h;
                l.knp2.TotaalVerbruik.m3h += q.m3h;
            }
        }

        public void AddProfileConsumers(Temperature t, DateTime dt, CapacityOptions capaOptions)
        {
            if (ProfileConsumers.Count == 0)
                return;

            SizeD tolerance;
            GeoPointD ConsumerPos2Pipe, otherEnd;

            // this is a global calculation, so clear the state first
            foreach (knp k in qt)
                k.lc.Clear();

            // first add all consumers that should be connected using the "automatically" approach.
            foreach (ProfileConsumer c in ProfileConsumers.Where(ppc => ppc.state == ProfileConsumer.eConnectionState.Automatic))
            {
                // Automatic consumers are put in the quadtree so that FindAll can search for them
                // per pipe. Their connection is reset and then found again.
                knp k = qt.Add(c.Position.P);
                k.lc.Add(c);
                c.Node = null;
                c.Qcalc.m3h = 0;
                c.Autoconnected = false;
                c.Connection = GeoPointD.Invalid;
            }

            tolerance = Conversion.ToleranceSize(new GeoPointD(_bounds.Centre, Conversion.DisplayCoordinateSystem), capaOptions.ProfileTolerance.mm);

            // for each pipeline find the consumers that are contained within the bounding box of the pipe
            foreach (Pipeline l in Pipelines)
            {
                // Design pipes are skipped here, as in NodesFromPipelines, because their knp1 and
                // knp2 are null.
                if (l.state == Pipeline.eState.OutOfService || l.state == Pipeline.eState.Design)
                    continue; // skip state "Outofservice" en "Design" pipeline		
                if (!capaOptions.UseProjected && l.state == Pipeline.eState.Projected)
                    continue;

                foreach (knp k in qt.FindAll(RectangleD.Inflate(l.Bounds, tolerance)).Where(k => k.lc.Count > 0))
                {
                    foreach (ProfileConsumer c in k.lc)
                    {
                        l.ClosestNode(c.Position, out ConsumerPos2Pipe, out otherEnd);
                        double Distance = c.Position.Distance(ConsumerPos2Pipe);
                        if (Distance > capaOptions.ProfileTolerance.mm)
                            continue; // consumer position is (farther away from) outside the tolerance.

                        // Check if the consumer is already connected and via a pipeline with a smaller tolerance than this pipeline
                        if (c.Connected)
                            if (!(c.Position.Distance(ConsumerPos2Pipe) < c.Position.Distance(c.Connection)))
                                continue;

                        // save position of connection
                        c.Connection = ConsumerPos2Pipe;

                        // The end node nearer to otherEnd becomes the consumer's node.
                        if (l.knp1.pt.Distance(otherEnd.P) < l.knp2.pt.Distance(otherEnd.P))
                            // save nearest node
                            c.Node = l.knp1;
                        else
                            c.Node = l.knp2;

                        c.Autoconnected = true;
                    }
                }
            }

            Dictionary<string, Pipeline> pipelines = DictionaryOfPipelines();

            // the profileconsumers that should connect to a pipeline by pipeline ID are taken care off
            foreach (ProfileConsumer ppc in ProfileConsumers.Where(ppc => ppc.state == ProfileConsumer.eConnectionState.ByPipeline))
            {
                ppc.Connect(capaOptions, pipelines);
                ppc.Qcalc.m3h = 0;
            }

            // finally calculate the demand for all connected profile consumers whether the connections are done automaticall or not
            foreach (ProfileConsumer ppc in ProfileConsumers.Where(ppc => ppc.Connected == true))
            {
                // DateTime.MinValue means no date was chosen. Demand then uses the standard
                // consumption at temperature t instead of the profile for a date.
                if (dt == DateTime.MinValue)
                {
                    // calculate consumption standard (SC) at temperature t
                    Flow Q = ppc.CapaVerbruik();
                    ppc.Qcalc = ppc.Cdef.Qt(Q, t);
                }
                else if (ppc.iState == GreenPlus.eState.supplying) 
                    ppc.Qcalc = ppc.Consumption(dt, t);  // use the chosen date and time
                else
                    ppc.Qcalc = new Flow();  // skip it flow zero  
                ppc.Node.TotaalVerbruik.m3h += ppc.Qcalc.m3h;

            }
        }

        private Dictionary<string, Pipeline> DictionaryOfPipelines()
        {
            Parent.CalcInfo = DalvaNex.Properties.Messages.SubGrid36;
            Dictionary<string, Pipeline> pipelines = new Dictionary<string, Pipeline>(Pipelines.Count);
            // Duplicate pipe codes do not throw. The later pipe replaces the earlier one.
            Pipelines.ForEach(p => pipelines[p.Code] = p);
            Parent.CalcInfo = DalvaNex.Properties.Messages.SubGrid37;
            return pipelines;
        }

        public void SetDemand(List<Station> Sinks, DateTime dt, Temperature t, CapacityOptions capaOptions)
        {
            // All node demand is set to zero first, because every Add* step below adds to
            // TotaalVerbruik rather than setting it.
            foreach (knp n in qt)
                n.TotaalVerbruik.m3h = 0; // reset the demand for all nodes

            if (capaOptions.UseExternalDemand)            
                AddExternalDemand(Sinks);            

            if (capaOptions.UseExternalPressure) // when external supply or demand is available
            {
                foreach (Station s in Stations)
                {
                    if (s.node == null)
                        continue;
                    if (s.Limited == Station.eStationLimited.limitedMax)
                        s.node.TotaalVerbruik.m3h -=   s.calculatedQmax.m3h;
                    if (s.Limited == Station.eStationLimited.limitedMin)
                        s.node.TotaalVerbruik.m3h -=   s.qmin.m3h;
                }  
            }

            // add load of  buildings and external demands
            AddConsumers(t);

            // add line consumers T2
            AddLineConsumers(t, capaOptions.UseProjected); // lijnconsumptie = line consumption

            // add profileload of  buildings and external demands  T3
            AddProfileConsumers(t, dt, capaOptions);
        }
        #region Stations


        private void InitializeStations()
        {

            foreach (Station s in Stations)
            {
                if (s.node != null)
                {
                    s.node.station = s;
                    // The station sets the rest pressure of its node, overwriting the value kept
                    // in NodesFromPipelines.
                    s.node.Restdruk.Pa = s.p.Pa;
                }


                // The dangling else belongs to the inner if. Limited is only changed when external
                // pressure is off.
                if (Parent.CapacityOptions.UseExternalPressure == false)
                    if (s.State == Station.eStationState.closed || s.iState == GreenPlus.eState.notSupplying)
                        s.Limited = Station.eStationLimited.closed;
                    else
                        s.Limited = Station.eStationLimited.open;
            }
        }

        #endregion
    }
}
