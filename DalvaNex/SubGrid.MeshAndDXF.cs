/*
 * Computes two per-pipeline theme values on the solved network and writes the grid's objects to a
 * DXF stream. ThemeDelayTime spreads accumulated travel time outward from the feeding nodes along
 * the flow. ThemeFeed walks the nodes in flow order and gives each pipeline the share of its flow
 * that comes from one chosen object. Both theme methods store their result in
 * Pipeline.ThemeObject, and both first build nodes and demand when the quad tree is empty.
 * ExportToDXF picks the objects that fall in a rectangle, converts their coordinates to the target
 * system and emits entities through static helpers that share one running entity handle.
 */
using static DalvaNex.GreenPlus;
using ExtensionMethods;
using DalvaNex.GeoObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
    {
        //========================================================================================================================================================
        //data

        public Materials materials { get; set; } = new Materials();
        private List<object[]> _stationQmaxn1 = new List<object[]>();
        private List<SmallCustomerDefinition> _smallCustomerDefinitions = new List<SmallCustomerDefinition>();
        private List<LargeCustomerDefinition> _largeCustomerDefinitions = new List<LargeCustomerDefinition>();
        private List<Regulator> _regulators = new List<Regulator>();
        private List<DebietProfile> _debietProfiles = new List<DebietProfile>();
        private List<DrukProfile> _drukProfiles = new List<DrukProfile>();
        private List<YearTemperature> _yearTemperatures = new List<YearTemperature>();
        private Pressure _nominalPressure = new Pressure();
        private Pressure _minimalPressure = new Pressure();
        private List<Pipeline> _pipelines = new List<Pipeline>();
        private List<Valve> _valves = new List<Valve>();
        private List<Station> _stations = new List<Station>();
        private List<Consumer> _consumers = new List<Consumer>();
        private List<ProfileConsumer> _profileConsumers = new List<ProfileConsumer>();
        private List<HeightNode> _heightNodes = new List<HeightNode>();
        private List<GreenPlus.ErrorCondition> _errorConditions = new List<GreenPlus.ErrorCondition>();
        private Color _color = Color.Olive;

        /// <summary>
        /// Climate data for this grid, taken as a Clone of the CML climate definition; the property
        /// has no setter, so the instance itself is never replaced.
        /// </summary>
        public CML.ClimateDataType Climate { get; } = CML.Climate_DeBilt.Clone();
        private Pressure _CMLpmin = new Pressure();
        private Pressure _CMLpminmin = new Pressure();
        private double _CMLfmin = 0.4;

        private List<Pipe> Pipes = new List<Pipe>();
        private List<Node> Nodes = new List<Node>();

        public int Idx = -1;

        /// <summary>
        /// Spatial index of the network nodes (knp); the theme methods enumerate it and rebuild
        /// nodes and demand when it is null or empty.
        /// </summary>
        public QuadTree qt = new QuadTree();


        bool _isVisible = true;

        private IndexInfo pipelines_IndexInfo = new IndexInfo();

        public List<CapacityResult> N1Result = new List<CapacityResult>();
        private Pressure _maxPressurelossPressureLimit = new Pressure();
        private Length _maxPressurelossLengthLimit = new Length();
        private Pressure _minPressurelossPressureLimit = new Pressure();
        private Length _minPressurelossLengthLimit = new Length();

        public readonly List<double[]> Buffers = new List<double[]>();

        //========================================================================================================================================================
        //design stations
        public static List<StationDesignResult> StationDesignResults = new List<StationDesignResult>();
        /// <summary>
        /// Static, so the stack and the design lists below are shared by every SubGrid instance,
        /// not kept per grid.
        /// </summary>
        private static Stack<Tuple<Station, Station.eStationState>> CleanupStack = new Stack<Tuple<Station, Station.eStationState>>();
        /// <summary>
        /// Selectable station design types, listed in order of rising MaxCapa and Price; the first
        /// entry has zero capacity and zero price.
        /// </summary>
        public static List<StationDesignType> StationDesignTypes = new List<StationDesignType>()
        {
            new StationDesignType() { Available = true, Id = "Null",  MaxCapa =   0, Price =     0},
            new StationDesignType() { Available = true, Id = "Small", MaxCapa = 500, Price = 10000},
            new StationDesignType() { Available = true, Id = "Medium", MaxCapa = 2000, Price = 25000},
            new StationDesignType() { Available = true, Id = "Large", MaxCapa = 5000, Price = 40000}
        };


        #region nested Types

        private class Node
        {
            public List<Pipe> PipesA = new List<Pipe>(3);

            public List<Pipe> PipesB = new List<Pipe>(3);

            public double q;

            public double p;

            public bool IsPressureNode;

            public int r;

            public Pipe pr;

            public double dq;

            public int idx;
        }

        private class Pipe
        {
            public double l;

            public double d;

            public double h;

            public Node nA;

            public Node nB;

            public double q;

            public double w;

            public bool intree;
        }

        private partial class Mesh
        {
            public double pp;
            public Station stA, stB;
            public Node nA, nB;

            private double _qcor;

            public double perr
            {
                get { return _perr; }
                private set { _perr = value; }
            }
        }

        #endregion

        /// <summary>
        /// Static station design settings, shared by all grids.
        /// </summary>
        public static double StationDesignTdesign = -12;
        public static double StationDesignTnminone = 0;
        public static double StationDesignQnminone = 500;
        public static string StationDesignStatus = "No design.";

        //========================================================================================================================================================
        //theme
        public void ThemeDelayTime(Theme th)
        {
            TimeSpan b;
            TimeSpan c, cc;
            // Open nodes with their best known travel time so far. The list is sorted by node
            // through knpComp, not by time, so the minimum time is found with a scan.
            SortedList<knp, TimeSpan> Acts = new SortedList<knp, TimeSpan>(new knpComp());
            // Without nodes in the quad tree there is nothing to walk, so nodes are built from the
            // pipelines and demand is set at the configured day temperature first.
            if (qt == null || qt.Count == 0 )
            {
                NodesFromPipelines(Parent.CapacityOptions);
                SetDemand(null, DateTime.MinValue, Parent.CapacityOptions.DayTemperature, Parent.CapacityOptions);
            }

            // Gives every node a non-negative n; later a node is marked settled by setting n to
            // -1, and only nodes with n >= 0 are queued again.
            int j = 0;
            foreach (knp k in qt)
            {
                k.n = j++;
            }
            // The sweep starts at time zero from every node that puts gas into the grid: stations
            // with positive calculated capacity, and consumers or profile consumers with negative
            // calculated flow. TryGetValue stops a node from being added twice.
            foreach (Station s in Stations)
            {
                if (s.calculatedCapacity.m3h > 0 && !Acts.TryGetValue(s.node, out c))
                {
                    Acts.Add(s.node, TimeSpan.Zero);
                }
            }
            foreach (Consumer cc1 in Consumers)
            {
                if (cc1.Qcalc.m3h < 0 && !Acts.TryGetValue(cc1.node, out cc))
                {
                    Acts.Add(cc1.node, TimeSpan.Zero);
                }
            }
            foreach (ProfileConsumer cp in ProfileConsumers)
            {
                if (cp.Qcalc.m3h < 0 && !Acts.TryGetValue(cp.Node, out cc))
                {
                    Acts.Add(cp.Node, TimeSpan.Zero);
                }
            }
            
            // TimeSpan.Zero means "not yet timed". Pipelines that the sweep never reaches keep
            // this value.
            foreach (Pipeline p in Pipelines)
            {
                p.ThemeObject = TimeSpan.Zero;
            }
            j = 0;
            // Dijkstra-style loop: take the open node with the smallest time, settle it, then push
            // times across the pipelines that carry flow away from it.
            while (Acts.Count > 0)
            {
                // Linear search for the smallest time and the first entry that holds it, so each
                // pop costs time in proportion to the number of open nodes.
                c = Acts.Values.Min();
                KeyValuePair<knp, TimeSpan> u = Acts.First(kv => kv.Value == c);
                Acts.Remove(u.Key);
                u.Key.n = -1;
                j++;

                foreach (Pipeline p in u.Key.lp)
                {
                    // A pipeline keeps the first time it gets, which comes from the earliest
                    // settled upstream node.
                    if ((TimeSpan)p.ThemeObject != TimeSpan.Zero)
                        continue;
                    // Near-zero speed would make length/speed huge or infinite, so it is capped at
                    // one day. The sign picks the direction, and an exact zero speed counts as
                    // negative, giving minus one day.
                    if (Math.Abs(p.speed.ms) < 0.0000000001)
                    {
                        b = (p.speed.ms > 0) ? TimeSpan.FromDays(1) : TimeSpan.FromDays(-1);
                    }
                    else
                    {
                        // Signed travel time through the pipe. For example, 300 m at 2 m/s gives
                        // 150 s, and 300 m at -2 m/s gives -150 s.
                        b = TimeSpan.FromSeconds(p.length.m / p.speed.ms);
                    }
                    // Positive speed carries gas from knp2 to knp1, so when the settled node is
                    // knp2 the pipe gets the node's time plus b, and knp1 becomes a candidate at
                    // that time.
                    if (p.knp2 == u.Key && b > TimeSpan.Zero)
                    {
                        cc = u.Value + b;
                        p.ThemeObject = cc;
                        if (p.knp1.n >= 0)
                        {
                            if (Acts.TryGetValue(p.knp1, out c))
                            {
                                // A shorter time replaces the queued one. Remove and Add are used
                                // because the list is keyed by node, not by time.
                                if (c > cc)
                                {
                                    Acts.Remove(p.knp1);
                                    Acts.Add(p.knp1, cc);
                                }
                            }
                            else
                            {
                                Acts.Add(p.knp1, cc);
                            }
                        }
                    }
                    // Negative speed carries gas from knp1 to knp2. Subtracting the negative b
                    // adds its size, so the time still grows downstream.
                    if (p.knp1 == u.Key && b < TimeSpan.Zero)
                    {
                        cc = u.Value - b;
                        p.ThemeObject = cc;
                        if (p.knp2.n >= 0)
                        {
                            if (Acts.TryGetValue(p.knp2, out c))
                            {
                                if (c > cc)
                                {
                                    Acts.Remove(p.knp2);
                                    Acts.Add(p.knp2, cc);
                                }
                            }
                            else
                            {
                                Acts.Add(p.knp2, cc);
                            }
                        }
                    }
                }
            }
        }
        
        public void ThemeFeed(Theme th, IreneObject iio)
        {
            List<knp> WorkList;
            knp SoBNode;
            double SoBQact;
            List<ProfileConsumer> ConsProfList;

            // With no object chosen, every pipeline gets share 0 and no walk is done.
            if (iio == null)
            {
                foreach (Pipeline pl in Pipelines)
                {
                    pl.ThemeObject = 0d;
                }
                return;
            }
            if (qt == null || qt.Count == 0)
            {
                NodesFromPipelines(Parent.CapacityOptions);
                SetDemand(null, DateTime.MinValue, Parent.CapacityOptions.DayTemperature, Parent.CapacityOptions);
            }

            WorkList = new List<knp>();
            SoBNode = null;
            SoBQact = 0;

            // Null marks a pipeline whose share is not known yet. The walk below only handles a
            // node once all its inflowing pipelines are non-null.
            foreach (Pipeline p in Pipelines)
            {
                p.ThemeObject = null;
            }
            // ns counts the stations attached to each node, so the later station loop only runs
            // for nodes that have one.
            foreach (knp l in qt)
            {
                l.ns = 0;
            }
            foreach (Station s in Stations)
            {
                if (s.node != null)
                {
                    s.node.ns++;
                }
            }


            // A chosen pipeline starts with share 1 and, through the check at the assignment
            // below, keeps 1 when the walk reaches it.
            if (iio is Pipeline)
            {
                Pipeline pl = (Pipeline)iio;
                if (Pipelines.Contains(pl))
                {
                    pl.ThemeObject = 1d;
                }
            }
            // A consumer or profile consumer only acts as a source when its calculated flow is
            // negative, that is when it feeds. SoBQact then holds the fed amount as a positive
            // number.
            if (iio is Consumer)
            {
                Consumer pl = (Consumer)iio;
                if (Consumers.Contains(pl) && pl.node != null && pl.Qcalc.m3h < 0)
                {
                    SoBNode = pl.node;
                    SoBQact = -pl.Qcalc.m3h;
                }
                 
            }
            if (iio is ProfileConsumer)
            {
                ProfileConsumer pl = (ProfileConsumer)iio;
                if (ProfileConsumers.Contains(pl) && pl.Node != null && pl.Qcalc.m3h < 0)
                {
                    SoBNode = pl.Node;
                    SoBQact = -pl.Qcalc.m3h;
                }

            }
            // A station acts as the chosen source at its node only while it is limited at its
            // maximum or minimum; otherwise it is handled in the station loop below.
            if (iio is Station)
            {
                if (((Station)iio).Limited == Station.eStationLimited.limitedMax || ((Station)iio).Limited == Station.eStationLimited.limitedMin)
                {
                    Station pl = (Station)iio;
                    SoBNode = pl.node;
                    SoBQact = pl.calculatedCapacity.m3h;
                }
                
            }
            if (iio is Station)
            {
                if (((Station)iio).Limited == Station.eStationLimited.limitedMax || ((Station)iio).Limited == Station.eStationLimited.limitedMin)
                {
                    Station pl = (Station)iio;
                    SoBNode = pl.node;
                    SoBQact = pl.calculatedCapacity.m3h;
                }

            }
            if (iio is Station)
            {
                Station pl = (Station)iio;
                if (pl.node != null)
                {
                    if (pl.Limited == Station.eStationLimited.limitedMax || pl.Limited == Station.eStationLimited.limitedMin)
                    {
                        SoBNode = pl.node;
                        SoBQact = pl.calculatedCapacity.m3h;
                    }
                }
            }

            // Profile consumers held at maximum pressure; when they feed, their supply is added at
            // their node below.
            ConsProfList = ProfileConsumers.Where(pc => pc.cState == GreenPlus.eState.limitedMaxPressure).ToList();

            // Start nodes are those where every attached pipeline flows away from the node or
            // carries zero flow, so no share has to arrive from upstream first. In the shown code,
            // positive flow runs from knp2 to knp1.
            foreach (knp l in qt)
            {
                if (l.lp.All(pp => (pp.knp1 == l && pp.flow.m3h <= 0) || (pp.knp2 == l && pp.flow.m3h >= 0)))
                {
                    WorkList.Add(l);
                }
            }

            while (WorkList.Count > 0)
            {
                // Picks the most recently added node whose inflowing pipelines all have a share
                // already, so mixing never uses an unknown value. The check also makes sure the
                // double cast further down always finds a value.
                knp l = WorkList.FindLast(kk => kk.lp.All(pp => (pp.knp1 == kk && pp.flow.m3h <= 0) || pp.ThemeObject != null || (pp.knp2 == kk && pp.flow.m3h >= 0)));
                if (l == null)
                {
                    // No node is ready when the remaining nodes wait on each other, for example
                    // around a loop of circulating flow. Pipelines left null get 0 at the end.
                    break;
                }
                WorkList.Remove(l);
                double sumup = 0;
                double sum = 0;
                // Mixes the inflow: sum is the total inflow and sumup is the inflow weighted by
                // share. Self-loops with equal end nodes are skipped.
                foreach (Pipeline pp in l.lp)
                {
                    if (pp.knp1 != pp.knp2)
                    {
                        if (pp.knp1 == l && pp.flow.m3h > 0 || pp.knp2 == l && pp.flow.m3h < 0)
                        {
                            sum += pp.flowAbs.m3h;
                            sumup += pp.flowAbs.m3h * (double)pp.ThemeObject;
                        }
                    }
                }
                // Stations at the node add their supply to the total. Only the chosen station also
                // counts as part of the share, so supply from other stations dilutes it.
                if (l.ns > 0)
                {
                    foreach (Station s in Stations)
                    {
                        if (s.node == l && s.calculatedCapacity.m3h > 0)
                        {
                            sum += s.calculatedCapacity.m3h;
                            if (s == iio) { sumup += s.calculatedCapacity.m3h; }
                        }
                    }
                }
                // A feeding profile consumer at maximum pressure adds supply to the total, and it
                // adds to the share only if it is the chosen object.
                if (l != SoBNode && ConsProfList.Count > 0)
                {
                    ProfileConsumer s = ConsProfList.Find(pc => pc.Node == l);
                    if (s != null && s.Qcalc.m3h < 0)
                    {
                        sum += -s.Qcalc.m3h;
                        if (s == iio) { sumup += -s.Qcalc.m3h; }
                    }
                }
                // At the chosen source node, 2*SoBQact minus the node's total consumption is added
                // to both sums when it is positive. For example, SoBQact 100 and consumption 20
                // add 180 to each.
                if (l == SoBNode && 2 * SoBQact - l.TotaalVerbruik.m3h > 0)
                {
                    sum += 2 * SoBQact - l.TotaalVerbruik.m3h;
                    sumup += 2 * SoBQact - l.TotaalVerbruik.m3h;
                }
                else if (l.TotaalVerbruik.m3h < 0)
                {
                    // At other nodes, a negative total consumption means net supply. It is added
                    // to the total only, which lowers the share.
                    sum -= l.TotaalVerbruik.m3h;
                }
                // The node's share is the weighted inflow over the total. For example, inflows of
                // 30 m3/h with share 1 and 70 m3/h with share 0 give 30/100 = 0.3 to every
                // outflowing pipeline.
                if (sum != 0)
                {
                    sumup /= sum;
                    foreach (Pipeline pp in l.lp)
                    {
                        if (pp.knp1 != pp.knp2)
                        {
                            // Each outflowing pipeline takes the node's share (1 if it is the
                            // chosen pipeline), and its downstream node is queued once. Zero-flow
                            // pipelines take the share but queue nothing.
                            if (pp.knp1 == l && pp.flow.m3h < 0)
                            {
                                pp.ThemeObject = pp == iio ? 1.0d : sumup;
                                if (!WorkList.Contains(pp.knp2))
                                {
                                    WorkList.Add(pp.knp2);
                                }
                            }
                            else if (pp.knp2 == l && pp.flow.m3h > 0)
                            {
                                pp.ThemeObject = pp == iio ? 1.0d : sumup;
                                if (!WorkList.Contains(pp.knp1))
                                {
                                    WorkList.Add(pp.knp1);
                                }
                            }
                            else if (pp.flow.m3h == 0)
                            {
                                pp.ThemeObject = sumup;
                            }
                        }
                    }
                }
            }
            // Pipelines never reached, because they were cut off or held back by the loop break,
            // report share 0.
            foreach (Pipeline l in Pipelines)
            {
                if (l.ThemeObject == null)
                {
                    l.ThemeObject = 0d;
                }
            }
        }

        //========================================================================================================================================================
        //misc

        #region ExportToDXF

        private static void TextToDXF(StreamWriter sw, string LAYER, string txt, double tz, PointD p, ref int handle)
        {
            // Short form: rotation 0 and top-left justification.
            TextToDXF(sw, LAYER, txt, tz, p, 0, ContentAlignment.TopLeft, ref handle); 
        }

        private static void TextToDXF(StreamWriter sw, string LAYER, string txt, double tz, PointD p, ContentAlignment ca, ref int handle)
        {
            TextToDXF(sw, LAYER, txt, tz, p, 0, ca, ref handle);
        }

        /// <summary>
        /// Writes one DXF TEXT entity: group 0 is the entity type, 5 is the hex handle, which is
        /// then incremented, and LAYER already holds group code 8 together with the layer name.
        /// </summary>
        private static void TextToDXF(StreamWriter sw, string LAYER, string txt, double tz, PointD p, double angle, ContentAlignment ca, ref int handle)
        {
            sw.WriteLine("  0\r\nTEXT");
            sw.WriteLine("  5\r\n{0:X}", handle++);
            sw.WriteLine("100\r\nAcDbEntity");
            sw.WriteLine(LAYER);

            sw.WriteLine("100\r\nAcDbText");
            // Rotation is given in radians and written in degrees. Angles beyond ±90° are turned
            // by 180° so the text does not read upside down; for example, 135° becomes 315°.
            double anglex = angle * 180 / Math.PI;
            if (anglex > 90 || anglex < -90) anglex += 180;
            // Maps the alignment to DXF justification: group 72 is horizontal (0 left, 1 center, 2
            // right) and group 73 is vertical (1 bottom, 2 middle, 3 top). The starting values
            // only stay for values outside the nine named alignments.
            int i = 1; int j = 3;
            switch (ca)
            {
                case ContentAlignment.TopLeft: i = 0; j = 3; break;
                case ContentAlignment.TopCenter: i = 1; j = 3; break;
                case ContentAlignment.TopRight: i = 2; j = 3; break;
                case ContentAlignment.MiddleLeft: i = 0; j = 2; break;
                case ContentAlignment.MiddleCenter: i = 1; j = 2; break;
                case ContentAlignment.MiddleRight: i = 2; j = 2; break;
                case ContentAlignment.BottomLeft: i = 0; j = 1; break;
                case ContentAlignment.BottomCenter: i = 1; j = 1; break;
                case ContentAlignment.BottomRight: i = 2; j = 1; break;
            }
            // Insertion point (10/20), truncated to whole units. The same point is also written as
            // the alignment point (11/21), which DXF uses when the text is not left/baseline
            // justified.
            sw.WriteLine(" 10\r\n{0}\r\n 20\r\n{1}", (int)p.X, (int)p.Y);
            sw.WriteLine(" 50\r\n{0}\r\n 40\r\n{1}", anglex, tz);
            sw.WriteLine(" 11\r\n{0}\r\n 21\r\n{1}", (int)p.X, (int)p.Y);
            sw.WriteLine(" 72\r\n{0}", i);
            sw.WriteLine("  1\r\n{0}", txt);
            sw.WriteLine("100\r\nAcDbText"); 
            sw.WriteLine(" 73\r\n{0}", j);
        }

        private static void LinesToDXF(StreamWriter sw, string LAYER, PointD[] Points, System.Drawing.Color c, bool closed, ref int handle)
        {
            // Writes one LWPOLYLINE entity with a new handle, on the given layer, with a
            // continuous linetype.
            sw.WriteLine("  0\r\nLWPOLYLINE");
            sw.WriteLine("  5\r\n{0:X}", handle++);
            sw.WriteLine("100\r\nAcDbEntity");
            sw.WriteLine(LAYER);
            sw.WriteLine("  6\r\nContinuous");
            // Group 420 is a true colour, so the alpha byte is masked off to leave 24-bit RGB.
            sw.WriteLine("420\r\n{0}", (c.ToArgb() & 0x00FFFFFF));
            sw.WriteLine("100\r\nAcDbPolyline");
            sw.WriteLine(" 90\r\n{0}", Points.Length);
            // Flag 1 closes the polyline. 128 is the linetype-generation flag that open polylines
            // get instead.
            sw.WriteLine(" 70\r\n{0}", (closed ? 1 : 128));
            // Constant width 0, followed by the vertex count (90) and one 10/20 pair per point.
            sw.WriteLine(" 43\r\n0.0");
            foreach (PointD p in Points)
            {
                sw.WriteLine(" 10\r\n{0}\r\n 20\r\n{1}", p.X, p.Y);
            }

        }

        private static void StationToDXF(StreamWriter sw, string LAYER, double sz, PointD sp, System.Drawing.Color sc, ref int handle)
        {
            // A negative size means stations are not drawn; nothing is written and the handle is
            // not used.
            if (sz < 0)
            {
                return;
            }
            // An axis-aligned square around the station with its half side truncated to an
            // integer; for example, sz 2.7 gives corners at ±2 from the position.
            PointD[] stationShape = new PointD[]
            {
                        new PointD(-(int)sz, -(int)sz) + (SizeD)sp,
                        new PointD(+(int)sz, -(int)sz) + (SizeD)sp,
                        new PointD(+(int)sz, +(int)sz) + (SizeD)sp,
                        new PointD(-(int)sz, +(int)sz) + (SizeD)sp
            };
            LinesToDXF(sw, LAYER, stationShape, sc, true, ref handle);
        }

        private static void ValveToDXF(StreamWriter sw, string LAYER, double vz, PointD vp, System.Drawing.Color vc, float vr, ref int handle)
        {
            if (vz < 0)
            {
                return;
            }
            // Four corners joined in this order make two crossing diagonals joined by two vertical
            // sides, a bow-tie. It is rotated by the valve angle first and then moved to the valve
            // position.
            PointD[] valveShape = new PointD[]
            {
                        new PointD(-vz, -vz),
                        new PointD(+vz, +vz),
                        new PointD(+vz, -vz),
                        new PointD(-vz, +vz)
            };

            ViewInterface.Rotate(valveShape, vr);
            PointD[] valvePoints = ViewInterface.Scale(valveShape, 1, 1);
            ViewInterface.Translate(valvePoints, (SizeD)vp);
            LinesToDXF(sw, LAYER, valvePoints, vc, true, ref handle);
        }

        private static void ConsumerToDXF(StreamWriter sw, string LAYER, double cz, PointD cp, System.Drawing.Color cc, ref int handle)
        {
            if (cz < 0)
            {
                return;
            }
            // A closed five-point outline: a peak at +cz above the position, sides at its height,
            // and a base at -cz. The offsets are truncated to integers before the shape is moved
            // to the position.
            PointD[] consumerShape = new PointD[]
            {
                        new PointD(-(int)cz, 0),
                        new PointD(0, +(int)cz),
                        new PointD(+(int)cz, 0),
                        new PointD(+(int)cz, -(int)cz),
                        new PointD(-(int)cz, -(int)cz)
            };
            ViewInterface.Translate(consumerShape, (SizeD)cp);
            LinesToDXF(sw, LAYER, consumerShape, cc, true, ref handle);
        }

        private static void ProfileConsumerToDXF(StreamWriter sw, string LAYER, double cz, PointD cp, PointD cpc, System.Drawing.Color cc, ref int handle)
        {
            ConsumerToDXF(sw, LAYER, cz, cp, cc, ref handle);
            // When the connection point is valid, an open line also joins the consumer to its
            // connection point.
            if (cpc == PointD.Invalid)
                return;
            LinesToDXF(sw, LAYER, new PointD[] { cp, cpc }, cc, false, ref handle);
        }

        public void ExportToDXF(StreamWriter sw, RectangleD r, double tz, double sz, double vz, double cz, ref int handle, Conversion.eCoordinateSystem cs)
        {
            // LAYER carries DXF group code 8 ahead of the name. The name is the municipality, or
            // "0" when none is set, and the suffixes _L, _TL, _S, _V, _C and _P split the object
            // kinds into sub-layers.
            string LAYER = "8\r\n";
            // Converts points from the display coordinate system to the requested one. Every point
            // written below goes through it, while the rectangle filters work on display
            // coordinates.
            Conversion.ConversionDelegate c2n = Conversion.GetConversionDelegate(Conversion.DisplayCoordinateSystem, cs);

            DrawSettings s = DrawSettings.Instance;
            if (string.IsNullOrEmpty(Municipality))
            {
                LAYER += "0";
            }
            else
            {
                LAYER += Municipality;
            }

            // Graphics and font are only used to measure label widths, so a label is left out when
            // it would not fit along its pipeline.
            Graphics g2 = Graphics.FromImage(ViewInterface.TotalImage);
            Font font = new Font(SystemFonts.DefaultFont.FontFamily, s.FontSize);
            // lt selects two-end result labels (pressure or travel-time theme); isP selects
            // per-segment colouring by pressure.
            bool lt = ViewInterface.ActivePipeTheme().ThemeCategory == Theme.eThemeCategory.LPressure || ViewInterface.ActivePipeTheme().ThemeCategory == Theme.eThemeCategory.LLooptijd;
            bool isP = ViewInterface.ActivePipeTheme().ThemeCategory == Theme.eThemeCategory.LPressure;

            // Only pipelines whose bounds meet the export rectangle are written, and each one is
            // written whole even if it sticks out.
            foreach (Pipeline p in Pipelines.Where(pp => r.IntersectsWith(pp.Bounds)))
            {
                if (isP)
                {
                    // A start pressure at or below -1e9 is taken as "no result", so the pipeline
                    // is drawn in its parent's colour.
                    if (p.remainingPressure1.Pa <= -1e9)
                    {
                        LinesToDXF(sw, LAYER + "_L", p.Coordinates.Select(v => c2n(v.P)).ToArray(), p.Parent.color, false, ref handle);

                    }
                    else
                    {
                        Theme t = ViewInterface.ThemeByIdx(Theme.eThemeCategory.LPressure);
                        // The theme gives a list of colours between the end pressures, read in the
                        // theme's unit. The line is cut into as many segments as there are
                        // colours, and each segment is written as its own polyline.
                        List<Color> colors = t.GetColors(p.remainingPressure1.GetValueInUnit((Pressure.ePressureUnit)t.Unit), p.remainingPressure2.GetValueInUnit((Pressure.ePressureUnit)t.Unit));

                        List<PointD[]> coords = p.LineSegments(colors.Count);

                        int i = 0;
                        foreach (Color c in colors)
                        {
                            LinesToDXF(sw, LAYER + "_L", coords[i++].Select(q => c2n(q)).ToArray(), c, false, ref handle);
                        }
                    }
                }
                else
                {
                    LinesToDXF(sw, LAYER + "_L", p.Coordinates.Select(v => c2n(v.P)).ToArray(), p.ThemeColor, false, ref handle);
                }
                if (DalvaNex.Properties.Settings.Default.ShowPipeLabel)
                {
                    // The code label is only written when its measured width, converted to world
                    // units, is shorter than the pipeline length in mm. It is centred and turned
                    // along the line.
                    if (g2.MeasureString(p.Code, font).ToWorld().Width < p.length.mm)
                    {
                        TextToDXF(sw, LAYER + "_TL", p.Code, tz, c2n(p.Centre), p.CentreDirection, ContentAlignment.TopCenter, ref handle);
                    }
                }
                if (ViewInterface.ShowPipeResultsText)
                {
                    if (lt)
                    {
                        string tx = p.ThemeString1;
                        // End labels are only written when the text is at most 30% of the pipeline
                        // length; for example, a 10 m pipeline allows 3000 mm of text.
                        if (!(g2.MeasureString(tx, font).ToWorld().Width > 0.3f * p.length.mm))
                        {
                            double ang = 0;
                            PointD pp = c2n(p.FirstNode(ref ang));
                            // The direction decides the justification and on which side the two
                            // spaces of padding go, so the text starts just off the end node and
                            // runs along the pipe.
                            if (Math.Abs(ang) < Math.PI / 2)
                            {
                                TextToDXF(sw, LAYER + "_TL", "  " + tx, tz, pp, ang, ContentAlignment.BottomLeft, ref handle);
                            }
                            else
                            {
                                TextToDXF(sw, LAYER, tx + "  ", tz, pp, ang, ContentAlignment.BottomRight, ref handle);
                            }

                            tx = p.ThemeString2;
                            pp = c2n(p.LastNode(ref ang));
                            if (Math.Abs(ang) < Math.PI / 2)
                            {
                                TextToDXF(sw, LAYER, tx + "  ", tz, pp, ang, ContentAlignment.BottomRight, ref handle);
                            }
                            else
                            {
                                TextToDXF(sw, LAYER, "  " + tx, tz, pp, ang, ContentAlignment.BottomLeft, ref handle);
                            }
                        }
                    }
                    else
                    {
                        string tx = p.ThemeString;
                        if (!(g2.MeasureString(tx, font).ToWorld().Width > p.length.mm))
                        {
                            TextToDXF(sw, LAYER, tx, tz, c2n(p.Centre), p.CentreDirection, ContentAlignment.BottomCenter, ref handle);
                        }
                    }
                }
            }
            // Point objects are filtered by the export rectangle and converted to the target
            // coordinate system, as the pipelines above are.
            foreach (Station ss in Stations.Where(ss => r.Contains(ss.Position.P)))
            {
                StationToDXF(sw, LAYER + "_S", sz, c2n(ss.Position.P), ss.ThemeColor, ref handle);
                if (DalvaNex.Properties.Settings.Default.ShowStationLabel)
                {
                    TextToDXF(sw, LAYER, ss.Code, tz, c2n(ss.Position.P), ref handle);
                }
                if (ViewInterface.ShowStationResultsText)
                {
                    TextToDXF(sw, LAYER, ss.ThemeString, tz, c2n(ss.Position.P), ContentAlignment.BottomLeft, ref handle);
                }
            }
            // Valves are coloured by state, closed or open, and turned by their rotation angle.
            foreach (Valve vv in Valves.Where(vv => r.Contains(vv.Position.P)))
            {
                ValveToDXF(sw, LAYER + "_V", vz, c2n(vv.Position.P), vv.state == Valve.eState.Closed ? s.ValveClosedColor : s.ValveOpenColor, vv.RotationAngle, ref handle);
                if (DalvaNex.Properties.Settings.Default.ShowValveLabel)
                {
                    TextToDXF(sw, LAYER, vv.Code, tz, c2n(vv.Position.P), ref handle);
                }
            }
            // A consumer with negative flow, one that feeds, gets the negative consumer colour.
            foreach (Consumer cc in Consumers.Where(cc => r.Contains(cc.Position.P)))
            {
                ConsumerToDXF(sw, LAYER + "_C", cz, c2n(cc.Position.P), cc.q.m3h < 0 ? s.NegConsumerColor : s.ConsumerColor, ref handle);
                if (DalvaNex.Properties.Settings.Default.ShowConsumerLabel)
                {
                    TextToDXF(sw, LAYER, cc.Code, tz, c2n(cc.Position.P), ContentAlignment.BottomLeft, ref handle);
                }
            }
            // A profile consumer gets the negative colour when either its peak consumption or its
            // syc value is negative. The line to its connection point is drawn with it.
            foreach (ProfileConsumer cc in ProfileConsumers.Where(cc => r.Contains(cc.Position.P)))
            {
                ProfileConsumerToDXF(sw, LAYER + "_P", cz, c2n(cc.Position.P), c2n(cc.Connection.P),
                     cc.PeakConsumption.m3h < 0 || cc.syc.m3h < 0 ? s.NegProfileConsumerColor : s.ProfileConsumerColor, ref handle);
                if (DalvaNex.Properties.Settings.Default.ShowProfileConsumerLabel)
                {
                    TextToDXF(sw, LAYER, cc.Code, tz, c2n(cc.Position.P), ContentAlignment.BottomLeft, ref handle);
                }
            }
        }

        #endregion

        #region new approach

        private static int IterInnerMax = 5000;

        #endregion
    }
}
