/*
 * Computes steady gas flows and pressures in a pipe network and sizes stations against it. SolveHC
 * copies the domain nodes and pipelines into a compact Node/Pipe skeleton that works on scaled
 * squared pressures. It builds a spanning forest rooted at fixed-pressure nodes and turns every
 * pipe left outside the forest into a loop or a path between two fixed-pressure nodes. It then
 * corrects loop flows until the largest loop error is small enough, and writes pressures, flows
 * and capacities back. The station design routines shrink station types one at a time, keep a
 * change only when CalcCheck still succeeds, and restore station limits and states at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex {
    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid> {
        #region Class Items
        public string DesignInfo;

        /// <summary>
        /// Height scales for air and gas, set in FillSkeleton only when heights are used and read
        /// again in ExtractCalculatedValuesPipelines, so extraction must follow the fill of the
        /// same solve.
        /// </summary>
        private double hc_gas = 0, hc_air = 0;
        /// <summary>
        /// Volatile, so a value written by another thread is seen by readers without locking.
        /// </summary>
        private volatile bool _stopDimensioning;
        private List<Pipeline> _designPipelines;

        private Grid _parent;
        private RectangleD _bounds;
        private string _municipality;
        private string _nomPresId;
        private Gas _selectedGas;
        private string _info;
        private DateTime _timeStamp;
        private bool _calculationResults;
        private bool _validCalculationResults;

        private const int iterMax = 2000;
        private const int itertotaalMax = 10000;
        private const int iterbegrensMax = 10;
        private int itertotal;
        private int iterlimit;

        public ProfileResults profileResults;
        public CML.Results cmlResults;
        public GreenPlus.Results greenPlusResults;
        private SubGrid _referenceCurrent;
        private CapacityResult _savedResults;

        /// <summary>
        /// Runs one solve: fill skeleton, build forest and meshes, balance tree flows, iterate mesh
        /// corrections, then extract results. The iterMax parameter, not the class constant of the
        /// same name, bounds the loop. unconnected reports whether some non-pressure node has no
        /// tree path to a pressure node.
        /// </summary>
        int SolveHC(int iterMax, DateTime dt, Temperature Ta, CapacityOptions capaOptions, out bool unconnected) {
            FillSkeleton(Ta, capaOptions);
            unconnected = CreateTree();
            List<Mesh> Meshes = CreateMeshes(this, capaOptions);
            InitialGuess(false);

            // Accuracy is a percentage of the squared pressure range, brought to the same 1e-10
            // scale as node pressures; Accuracy 0.1 stops once every mesh error is below 0.001 of
            // that range.
            double accuracy = capaOptions.Accuracy / 100 * (NominalPressure.Pa2 - minimalPressure.Pa2) * 1e-10;
            
            double maxWeightedFlowError = double.MaxValue;
            
            int iter = 0;
            // With no meshes the network is a pure forest, already solved by InitialGuess, so the
            // loop is skipped and 0 is returned.
            if (Meshes.Count != 0)
            while (++iter < iterMax && maxWeightedFlowError > accuracy ) {
                // Once, at iteration 75, the forest is rebuilt using the current flows as weights,
                // and the meshes are rebuilt with it.
                if (iter == 75) {
                    CreateTree();

                    Meshes = CreateMeshes(this, capaOptions);
                }
                // Resistances depend on flow through the Reynolds number, so they are refreshed
                // before each round of corrections.
                foreach (Pipe p in Pipes)
                    p.w = W(p, p.q);
                if (capaOptions.UseRegulators) {
                    foreach (Mesh m in Meshes) {
                        m.pp = m.CalcPP(dt, Ta, capaOptions, m.pp);
                    }
                }
                // Meshes are corrected one after another, so a later mesh already sees flows
                // changed by earlier ones in the same round.
                foreach (Mesh m in Meshes)
                    m.CorrQ(m.Qcorr());
                double pch = Meshes.Max((m) => Math.Abs(m.perr));   
                maxWeightedFlowError = pch;
                // Reverses the accuracy scaling, so the progress message shows the error as a
                // percentage of the squared pressure range.
                pch *= 100 / (NominalPressure.Pa2 - minimalPressure.Pa2) * 1e10;
                Parent.CalcInfo = string.Format(Properties.Messages.SubGrid11, iter, pch);
            }
            

            CalculateNodePressures();
            // A pressure node's q becomes inflow minus outflow, so a supplying node ends with a
            // negative value, matching the sign of consumption used elsewhere.
            foreach (Node n in Nodes)
                if (n.IsPressureNode)
                    n.q = n.PipesB.Sum((p) => p.q) - n.PipesA.Sum((p) => p.q);

            ExtractSkeleton(capaOptions);
            return iter;
        }
        /// <summary>
        /// Turns a gauge pressure at height h into a height-corrected absolute pressure, squared
        /// and scaled by 1e-10. The corrections use dh relative to RefHeight divided by the air and
        /// gas height scales.
        /// </summary>
        double Pcorr2(Pressure p, Length h, double hc_gas, double hc_air, CapacityOptions capaOptions) {
            double p_Pa = p.Pa;
            double dh = h.m - capaOptions.RefHeight.m;
            p_Pa = Pressure.atm * (((p_Pa / Pressure.atm + 1 - dh / hc_air) / (1 - dh / hc_gas) - 1));
            return Math.Pow(p_Pa + Pressure.atm, 2) * 1e-10;
        }

        // inverse of above
        double Ploc(double Pcorr2, Length h, double hc_gas, double hc_air, CapacityOptions capaOptions) {
            // Undoes Pcorr2 step by step: square root and subtract atm, multiply by (1 -
            // dh/hc_gas), then add back dh/hc_air, giving gauge pressure in Pa.
            double Psq = Math.Sqrt(Pcorr2 * 1e10) - Pressure.atm;
            double dh = h.m - capaOptions.RefHeight.m;
            Psq = Pressure.atm * ((Psq / Pressure.atm + 1) * (1 - dh / hc_gas) - 1 + dh / hc_air);
            return Psq;
        }

        /// <summary>
        /// Rebuilds Nodes and Pipes from qt and Pipelines. A node is a fixed-pressure node when at
        /// least one open station, or a supplying profile consumer limited at maximum pressure,
        /// sits on it. ns counts those sources so extraction can share the flow among them.
        /// </summary>
        void FillSkeleton(Temperature Ta, CapacityOptions capaOptions) {
            // reset pressurenodes
            foreach (knp k in qt)
                k.ns = 0;
            // make new pressure nodes && check
            foreach (Station s in Stations)
                if (s.Limited == Station.eStationLimited.open && s.node != null)
                    s.node.ns++;
            
            // Only suppliers in limitedMaxPressure state that are not marked notSupplying, and
            // that have a node, hold the pressure of their node.
            IEnumerable<ProfileConsumer> gpnodes = ProfileConsumers.Where(s => s.IsSupplier() && s.cState == GreenPlus.eState.limitedMaxPressure && s.iState != GreenPlus.eState.notSupplying && s.Node != null);
            foreach (ProfileConsumer s in gpnodes)
                s.Node.ns++;
            Nodes.Clear();
            Nodes.Capacity = qt.Count;
            Pipes.Clear();
            Pipes.Capacity = Pipelines.Count;
            int n = 0;
            
            if (capaOptions.UseHeight) {
                // Height scales are computed from temperature divided by density and 9.81, air
                // from ambient Ta and gas from the gas temperature option.
                hc_air = 370.950027457441 * Ta.Kelvin / Gas.sm_air / 9.81;
                hc_gas = 370.950027457441 * capaOptions.GasTemperature.Kelvin / selectedGas.DichtheidNormaalCondities / 9.81;
                foreach (knp k in qt) {
                    // k.n records each node's position in Nodes, so the pipe loop below can index
                    // Nodes before BuildPipeLists removes any isolated node.
                    k.n = n++;
                    Nodes.Add(new Node() { idx = k.n, IsPressureNode = k.ns > 0, q = k.TotaalVerbruik.m3h, p = Pcorr2(k.Restdruk, k.Hoogte, hc_gas, hc_air, capaOptions) });
                }
            }
            else {
                foreach (knp k in qt) {
                    k.n = n++;
                    Nodes.Add(new Node() { idx = k.n, IsPressureNode = k.ns > 0, q = k.TotaalVerbruik.m3h, p = k.Restdruk.Pa2 * 1e-10 });
                }
            }                
            // This filter must stay identical to the one in ExtractCalculatedValuesPipelines,
            // which maps results back to Pipelines by position in Pipes.
            foreach (Pipeline p in Pipelines.Where(p => p.knp1 != null && p.knp2 != null && p.diameter.m > 0)) {
                // Pipe flow is stored with the opposite sign to Pipeline.flow; extraction negates
                // it back.
                Pipes.Add(new Pipe() { l = p.length.m, d = p.material.diameter.m, h = p.material.roughness.m, nA = Nodes[p.knp1.n], nB = Nodes[p.knp2.n], q = -p.flow.m3h });
            }
            BuildPipeLists();
        }

        /// <summary>
        /// PipesA holds the pipes that start at a node (nA) and PipesB those that end there (nB).
        /// Nodes with no pipe are dropped, so list positions no longer match idx, while pipes keep
        /// their node references.
        /// </summary>
        void BuildPipeLists() {
            foreach (Node n in Nodes) {
                n.PipesA.Clear();
                n.PipesB.Clear();
            }
            foreach (Pipe p in Pipes) {
                p.nA.PipesA.Add(p);
                p.nB.PipesB.Add(p);
            }
            Nodes.RemoveAll((n) => n.PipesA.Count + n.PipesB.Count == 0);
        }

        void ExtractSkeleton(CapacityOptions capaOptions) {
            // -1e9 marks every pressure as not computed; only nodes reached from a pressure node
            // are overwritten below.
            foreach (knp k in qt)
                k.Restdruk.Pa = -1e9;
            ExtractCalculatedValuesPipelines(capaOptions);
            ExtractCalculatedValuesStations(capaOptions);
            ExtractCalculatedValuesProfileConsumers();
        }

        private void ExtractCalculatedValuesPipelines(CapacityOptions capaOptions) {
            int p = 0;
            foreach (Pipeline g in Pipelines.Where(p0 => p0.knp1 != null && p0.knp2 != null && p0.diameter.m > 0)) {
                Pipe pipe = Pipes[p++];
                // r is -1 for nodes left outside every pressure-rooted tree, so their pressures
                // and flows keep the marker or earlier values.
                if (pipe.nA.r >= 0) {
                    if (capaOptions.UseHeight)
                        g.knp1.Restdruk.Pa = Ploc(pipe.nA.p, g.knp1.Hoogte, hc_gas, hc_air, capaOptions);
                    else
                        g.knp1.Restdruk.Pa2 = pipe.nA.p * 1e10;
                    if (capaOptions.UseHeight)
                        g.knp2.Restdruk.Pa = Ploc(pipe.nB.p, g.knp2.Hoogte, hc_gas, hc_air, capaOptions);
                    else
                        g.knp2.Restdruk.Pa2 = pipe.nB.p*1e10;
                    g.flow.m3h = -pipe.q;
                }
                // dp2 is taken for every pipeline, including those whose end pressures were not
                // overwritten above.
                g.dp2 = g.knp2.Restdruk.Pa2 - g.knp1.Restdruk.Pa2;
            }
        }

        private void ExtractCalculatedValuesStations(CapacityOptions capaOptions) {
            foreach (Station s in Stations) {
                switch (s.Limited) {
                    case Station.eStationLimited.open:
                        if (s.node != null) {
                            // Net outflow over the node's pipelines (sign -1 when the pipeline
                            // starts at the node), plus consumption there, is split equally among
                            // the ns sources on the node. Example: 30 m3/h out, 10 consumed, two
                            // sources gives 20 each.
                            s.calculatedCapacity.m3h = s.node.lp.Sum((p) => p.flow.m3h * (p.knp1 == s.node ? -1 : 1));
                            s.calculatedCapacity.m3h += s.node.TotaalVerbruik.m3h;
                            s.calculatedCapacity.m3h /= s.node.ns;
                        }
                        break;
                    case Station.eStationLimited.limitedMax:
                        // Limited stations report their limit instead of a solved flow; the
                        // external-pressure option picks calculatedQmax over qmax.
                        s.calculatedCapacity.m3h = (capaOptions.UseExternalPressure ? s.calculatedQmax : s.qmax).m3h;
                        break;
                    case Station.eStationLimited.limitedMin:
                        s.calculatedCapacity.m3h = s.qmin.m3h;
                        break;
                }
            }
        }

        private void ExtractCalculatedValuesProfileConsumers() {
            foreach (ProfileConsumer pc in ProfileConsumers) {
                if (pc.cState == GreenPlus.eState.limitedMaxPressure && pc.Connected) {
                    // Opposite sign to stations: net inflow minus local consumption, shared among
                    // the ns sources on the node.
                    pc.Qcalc.m3h = pc.Node.lp.Sum((p) => p.flow.m3h * (p.knp1 == pc.Node ? 1 : -1));
                    pc.Qcalc.m3h -= pc.Node.TotaalVerbruik.m3h;
                    pc.Qcalc.m3h /= pc.Node.ns;
                }
                if (pc.cState == GreenPlus.eState.notSupplying)
                    pc.Qcalc.m3h = 0;
            }
        }

        /// <summary>
        /// Returns the pipe coefficient w so that the scaled squared pressure drop from nA to nB
        /// equals w·|q|·q, with q in m3/h.
        /// </summary>
        double W(Pipe p, double q) {
            // q is reused as a Reynolds number: flow in m3/s over the pipe cross-section times
            // density over viscosity, never below 100.
            q = Math.Max(Math.Abs(q)/3600 * 4 / Math.PI / p.d * selectedGas.DichtheidNormaalCondities / selectedGas.DynamischeViscositeit, 100);
            // An explicit first estimate of the friction factor, refined by one fixed-point step
            // of the Colebrook-White equation on the next line.
            double f = Math.Pow(-0.8685 * Math.Log((1.964 * Math.Log(q) - 3.8215) / q + p.h /3.71/p.d),-2);
            f = Math.Pow(-2 * Math.Log10(2.51 / q / Math.Sqrt(f) + p.h /3.71/p.d),-2);
            // Proportional to f·L/d^5 times normal density, compressibility and the
            // absolute-to-273.15 temperature ratio; the last line converts flow units from per
            // hour to per second and applies the 1e-10 pressure scaling.
            double w = Math.Pow(4 / Math.PI, 2) * selectedGas.DichtheidNormaalCondities * Pressure.atm * (Parent.CapacityOptions.GasTemperature.Celsius / 273.15 + 1) * f * selectedGas.compressibility * p.l / Math.Pow(p.d, 5);
            return w * 1e-10 / 3600 / 3600;
        }
        void InitialGuess(bool NewTree) {
            if (NewTree)
                CreateTree();
            // Balances tree flows before pressures are derived, so every node in a pressure-rooted
            // tree meets its consumption.
            AdjustQ();
            CalculateNodePressures();
        }
        void AdjustQ() {
            // dq is each node's shortfall: consumption plus outflow minus inflow with current
            // flows.
            foreach (Node n in Nodes)
                n.dq = n.q + n.PipesA.Sum((p) => p.q) - n.PipesB.Sum((p) => p.q);

            // Starting at each pressure root, SumDq adds child shortfalls so each node's dq covers
            // its whole subtree.
            foreach (Node n in Nodes)
                if (n.IsPressureNode)
                    SumDq(n);

            // Only the parent pipe of each node is corrected by that subtree shortfall, moving it
            // along pipe direction: subtract when the child is nA, add when it is nB. Pipes
            // outside the forest keep their flow.
            foreach (Pipe p in Pipes) {
                if (p.nA.pr == p)
                    p.q -= p.nA.dq;
                if (p.nB.pr == p)
                    p.q += p.nB.dq;
            }
        }
        void CalculateNodePressures() {
            // dq first holds the flow from the parent into each node; SumP reads it as a flow
            // before overwriting it with the node's pressure.
            foreach (Node n in Nodes)
                if (!n.IsPressureNode && n.pr != null)
                    n.dq = n.pr.nB == n ? n.pr.q : -n.pr.q;
            foreach (Node n in Nodes)
                if (n.IsPressureNode) {
                    n.dq = n.p;
                    SumP(n);
                }
            // Nodes not reached from any pressure node (r = -1) keep their previous pressure.
            foreach (Node n in Nodes)
                if (n.r >= 0)
                    n.p = n.dq;
        }
        /// <summary>
        /// Recursive walk down one tree; children are tree neighbours with a higher depth r than
        /// the current node.
        /// </summary>
        void SumDq(Node n) {
            foreach (Pipe p in n.PipesA.Where((pc) => pc.intree && pc.nB.r > n.r)) {
                SumDq(p.nB);
                n.dq += p.nB.dq;
            }
            foreach (Pipe p in n.PipesB.Where((pc) => pc.intree && pc.nA.r > n.r)) {
                SumDq(p.nA);
                n.dq += p.nA.dq;
            }
            
        }
        void SumP(Node n) {
            foreach (Pipe p in n.PipesA.Where((pc) => pc.intree && pc.nB.r > n.r)) {
                // Child pressure equals parent pressure minus w·|q|·q, where q is the flow held in
                // the child's dq before it is replaced.
                p.nB.dq = n.dq - W(p, p.nB.dq) * Math.Abs(p.nB.dq) * p.nB.dq;
                SumP(p.nB);
            }
            foreach (Pipe p in n.PipesB.Where((pc) => pc.intree && pc.nA.r > n.r)) {
                p.nA.dq = n.dq - W(p, p.nA.dq) * Math.Abs(p.nA.dq) * p.nA.dq;
                SumP(p.nA);
            }
        }
        /// <summary>
        /// Gives label r to every node joined to n by tree pipes; the inequality check stops the
        /// walk from revisiting labelled nodes.
        /// </summary>
        void Renumber(Node n, int r) {
            n.r = r;
            foreach (Pipe p in n.PipesA)
                if (p.intree && p.nB.r != r)
                    Renumber(p.nB, r);
            foreach (Pipe p in n.PipesB)
                if (p.intree && p.nA.r != r)
                    Renumber(p.nA, r);
        }
        /// <summary>
        /// Sets r to depth from the root and pr to the pipe leading to the parent, skipping the
        /// parent pipe so the walk only goes downward.
        /// </summary>
        void RenumberInc(Node n, int r) {
            n.r = r;
            r++;
            foreach (Pipe p in n.PipesA)
                if (p.intree && p != n.pr) {
                    p.nB.pr = p;
                    RenumberInc(p.nB, r);
                }
            foreach (Pipe p in n.PipesB)
                if (p.intree && p != n.pr) {
                    p.nA.pr = p;
                    RenumberInc(p.nA, r);
                }
        }
        /// <summary>
        /// Builds a spanning forest Kruskal-style over pipes sorted by weight. All pressure nodes
        /// share label 0, so no tree pipe ever joins two pressure-rooted parts and each tree holds
        /// at most one pressure node. Returns true when some non-pressure node has no path to a
        /// pressure node.
        /// </summary>
        bool CreateTree() {
            List<Pipe> sp = new List<Pipe>(Pipes);
            // if first iteration then 
            if (Pipes.All((p) => p.q == 0))
                foreach (Pipe p in Pipes)
                    p.w = W(p, p.d * p.d * 3600);
            else
                foreach (Pipe p in Pipes)
                    p.w = W(p, p.q);

            // Before any flow exists, each pipe is weighed at a flow of d²·3600 m3/h (36 m3/h for
            // d = 0.1 m); afterwards by w·|q|, so the cheapest pipes enter the tree first.
            if (Pipes.All((p) => p.q == 0))
                sp.Sort((p1, p2) => p1.w.CompareTo(p2.w));
            else
                sp.Sort((p1, p2) => (p1.w * Math.Abs(p1.q)).CompareTo(p2.w * Math.Abs(p2.q)));

            int nrcount = 1;
            foreach (Node n in Nodes)
                n.r = n.IsPressureNode ? 0 : nrcount++;
            foreach (Pipe p in Pipes)
                p.intree = false;
            // construct tree
            foreach (Pipe p in sp)
                if (p.nA.r != p.nB.r) {
                    // Merges the two parts under the smaller label, which keeps label 0 for any
                    // part that holds a pressure node.
                    p.intree = true;
                    if (p.nA.r < p.nB.r)
                        Renumber(p.nB, p.nA.r);
                    else
                        Renumber(p.nA, p.nB.r);
                }
            // Labels are cleared before depth numbering, so nodes outside every pressure-rooted
            // tree end with r = -1 and no parent.
            foreach (Node n in Nodes) {
                n.r = -1;
                n.pr = null;
            }
            foreach (Node n in Nodes)
                if (n.IsPressureNode)
                    RenumberInc(n, 0);
            return Nodes.Any((n) => !n.IsPressureNode && n.pr == null);
        }
        /// <summary>
        /// Each pipe outside the forest whose nA is connected starts one mesh. Both ends walk
        /// toward their roots, always stepping from the deeper end. PipesAB collects the pipes run
        /// along their own direction around the loop, PipesBA those run against it.
        /// </summary>
        List<Mesh> CreateMeshes(SubGrid sg, CapacityOptions capaOptions) {
            List<Mesh> Meshes = new List<Mesh>(Pipes.Count((pc) => !pc.intree));
            foreach (Pipe p in Pipes) {
                if (p.intree)
                    continue;
                if (p.nA.IsPressureNode || p.nA.pr != null) { 
                    Mesh m = new Mesh();
                    m.PipesAB.Add(p);
                    Node iDxLeft = p.nA, iDxRight = p.nB;
                    // The walk stops where the two sides meet, giving a closed loop, or when both
                    // reach pressure nodes, giving a path between two fixed pressures.
                    while (iDxLeft != iDxRight && !(iDxLeft.IsPressureNode && iDxRight.IsPressureNode)) {
                        if (iDxLeft != null && (iDxRight == null || iDxRight.r < iDxLeft.r)) {
                            Pipe pr = iDxLeft.pr;
                            if (pr.nB == iDxLeft) {
                                m.PipesAB.Add(pr);
                                iDxLeft = pr.nA;
                            }
                            else {
                                m.PipesBA.Add(pr);
                                iDxLeft = pr.nB;
                            }
                        }
                        else {
                            Pipe pr = iDxRight.pr;
                            if (pr.nA == iDxRight) {
                                m.PipesAB.Add(pr);
                                iDxRight = pr.nB;
                            }
                            else {
                                m.PipesBA.Add(pr);
                                iDxRight = pr.nA;
                            }
                        }
                    }
                    // pp is the fixed pressure difference that the mesh must carry; for a closed
                    // loop both ends are the same node, so it is zero.
                    m.pp = iDxLeft.p - iDxRight.p;
                    if (capaOptions.UseRegulators && iDxLeft.IsPressureNode && iDxRight.IsPressureNode)
                        m.FillStationData(sg, iDxLeft, iDxRight);
                    Meshes.Add(m);
                }
            }
            return Meshes;
        }

        #endregion
        #region Station Design
        /// <summary>
        /// Pops saved (station, state) pairs last-in-first-out, so when a station was pushed more
        /// than once its earliest saved state is the one left.
        /// </summary>
        static void StationDesignCleanup(){
            while (CleanupStack.Count > 0) {
                Tuple<Station, Station.eStationState> t = CleanupStack.Pop();
                t.Item1.State = t.Item2;
            }
        }

        /// <summary>
        /// True when every pipeline is out of service, is a projected pipeline while projected
        /// pipelines are excluded, or has a pressure other than -1e9 at both ends.
        /// </summary>
        bool ValidPressure() {
            return Pipelines.All(p => (p.state == Pipeline.eState.OutOfService) || (!_parent.CapacityOptions.UseProjected && p.state == Pipeline.eState.Projected) || (p.remainingPressure1.Pa != -1e9 && (p.remainingPressure2.Pa != -1e9)));
        }

        /// <summary>
        /// Lowest end pressure among active pipelines and the point where it occurs. An end at -1e9
        /// sets the result to -Pressure.atm at that end. With no active pipeline it returns
        /// double.MaxValue and PointD.Invalid.
        /// </summary>
        Pressure LowestPressure(out PointD loc) {
            double minPa = Double.MaxValue;
            loc = PointD.Invalid;
            foreach (Pipeline p in Pipelines)
                if (p.state != Pipeline.eState.OutOfService && (_parent.CapacityOptions.UseProjected || p.state != Pipeline.eState.Projected)) {
                    if (p.remainingPressure1.Pa == -1e9) {
                        minPa = -Pressure.atm;
                        loc = p.knp1.pt;
                    }
                    else if (p.remainingPressure2.Pa == -1e9) {
                        minPa = -Pressure.atm;
                        loc = p.knp2.pt;
                    }
                    else {
                        if (p.remainingPressure1.Pa < minPa) {
                            minPa = p.remainingPressure1.Pa;
                            loc = p.knp1.pt;
                        }
                        if (p.remainingPressure2.Pa < minPa) {
                            minPa = p.remainingPressure2.Pa;
                            loc = p.knp2.pt;
                        }
                    }
                }
            return new Pressure() { Pa = minPa };
        }
        /// <summary>
        /// Takes one object so it can be passed where only a single argument is allowed; the array
        /// must hold the eight arguments in the overload's order.
        /// </summary>
        public static void StationDesign(object o) {
            object[] oarr = o as object[];
            StationDesign((Grid)oarr[0], (SubGrid)oarr[1], (List<StationDesignData>)oarr[2], (List<StationDesignType>)oarr[3], (Temperature)oarr[4], (Temperature)oarr[5], (Flow)oarr[6], (bool)oarr[7]);
        }
        public static void StationDesign(Grid g, SubGrid sg, List<StationDesignData> lsdd, List<StationDesignType> lsdt, Temperature Tdesign, Temperature Tnminone, Flow Qnminone, bool onprice) {
            CleanupStack.Clear();
            StationDesignResults.Clear();
            StationDesignStatus = "Calculation started.";

            PointD loc;
            foreach (StationDesignData sdd in lsdd) {
                // Original limits are saved so they can be written back on every exit path.
                sdd.oldqmax = sdd.St.qmax.m3h;
                sdd.oldqmin = sdd.St.qmin.m3h;
            }
            loc = PointD.Invalid;
            // Types sorted by ascending MaxCapa; every station starts with the largest, and a
            // failing first check means no type set can work.
            lsdt = lsdt.OrderBy(sdt => sdt.MaxCapa).ToList();
            foreach (StationDesignData sdd in lsdd) sdd.Sdt = lsdt.Last();
            if (!CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out loc)) {
                StationDesignStatus = "No solution.";
                foreach (StationDesignData sdd in lsdd) {
                    sdd.St.qmax.m3h = sdd.oldqmax;
                    sdd.St.qmin.m3h = sdd.oldqmin;
                }
                StationDesignCleanup();
                return;
            }
            StationDesignResults.Clear();
            foreach (StationDesignData sdd in lsdd.Where(sdd => sdd.InDesign)) {
                StationDesignType prevType = sdd.Sdt;
                // Steps each designed station down while the smaller type still covers
                // CalcCapacity. Types 100, 200, 400 with CalcCapacity 150: 400 to 200, then 100 is
                // too small, so 200 stays.
                while (prevType != lsdt.First()) {
                    prevType = lsdt[lsdt.IndexOf(prevType) - 1];
                    if (prevType.MaxCapa < sdd.CalcCapacity) break;
                    sdd.Sdt = prevType;
                }
            }
            // Stations with the most spare capacity are tried first.
            lsdd = lsdd.OrderByDescending(s => s.Sdt.MaxCapa - s.CalcCapacity).ToList();
            int iDx = 0;
            int iter = 0;
            while (iter < 1000) {
                iter++;
                while (iDx < lsdd.Count && (!lsdd[iDx].InDesign || lsdd[iDx].Sdt.MaxCapa == lsdt.First().MaxCapa)) iDx++;
                // When every designed station is at the smallest capacity, no reduction is left to
                // try.
                if (iDx == lsdd.Count) break;
                lsdd[iDx].Sdt = lsdt[lsdt.IndexOf(lsdd[iDx].Sdt) - 1];
                bool lowered = CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out loc);
                // On success capacities are refreshed, the list is re-sorted and scanning restarts
                // from the top; on failure the type is restored and the next station is tried.
                if (lowered) {
                    StationDesignStatus = String.Format("Iter {0}: Station {1} decreased to {2}.", iter, lsdd[iDx].St.Code, lsdd[iDx].Sdt.Id);
                    iDx = 0;
                    foreach (StationDesignData sdd in lsdd)
                        sdd.CalcCapacity = sdd.St.calculatedCapacity.m3h;
                    lsdd = lsdd.OrderByDescending(s => s.Sdt.MaxCapa - s.CalcCapacity).ToList();
                }
                else {
                    lsdd[iDx].Sdt = lsdt[lsdt.IndexOf(lsdd[iDx].Sdt) + 1];
                    iDx++;
                }
            }
			StationDesignStatus = "Calculating end result.";
			// A last check with the chosen types leaves the grid results matching the final
			// design.
			CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out loc);
            foreach (StationDesignData sdd in lsdd) {
                sdd.St.qmax.m3h = sdd.oldqmax;
                sdd.St.qmin.m3h = sdd.oldqmin;
            }
            StationDesignStatus = String.Format("Design done in {0} iterations", iter);
            StationDesignCleanup();
        }

        /// <summary>
        /// Same single-object unpacking as StationDesign, in the same argument order.
        /// </summary>
        public static void StationDesign2(object o) {
            object[] oarr = o as object[];
            StationDesign2((Grid)oarr[0], (SubGrid)oarr[1], (List<StationDesignData>)oarr[2], (List<StationDesignType>)oarr[3], (Temperature)oarr[4], (Temperature)oarr[5], (Flow)oarr[6], (bool)oarr[7]);
        }

        #endregion Station Design
    }
}
