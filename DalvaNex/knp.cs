using System.Collections.Generic;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    /// <summary>
    /// A network node (knooppunt): the point where pipelines, stations, valves and consumers meet.
    /// The counters tell how many of each are attached; the solver fills n, Restdruk and
    /// TotaalVerbruik.
    /// </summary>
    public class knp
    {
        /// <summary>
        /// Index of the node in the solver, given when a calculation numbers the nodes; -1 marks
        /// a node left out.
        /// </summary>
        public int n;

        /// <summary>
        /// Number of pipeline ends, stations, valves and node consumers at this node.
        /// </summary>
        public int np, ns, nv, nc;

        public PointD pt;

        /// <summary>
        /// The node's position in the display coordinate system.
        /// </summary>
        public GeoPointD gp => new GeoPointD(pt, Conversion.DisplayCoordinateSystem);

        public List<Pipeline> lp = new List<Pipeline>();
        public List<ProfileConsumer> lc = new List<ProfileConsumer>();

        /// <summary>
        /// The pipeline feeding this node (upstream), used when dimensioning.
        /// </summary>
        public Pipeline lu;

        public Station station;

        public Length Hoogte = new Length();
        public Pressure Restdruk = new Pressure();
        public Flow TotaalVerbruik = new Flow();

        /// <summary>
        /// Scratch values of the calculations: the buffer a node belongs to, the supplied fraction
        /// (f, CML), the largest pressure loss per length upstream (pu) and the largest diameter
        /// factor downstream (zu, dimensioning).
        /// </summary>
        public double[] buffer;
        public double f;
        public double pu;
        public double zu;

        /// <summary>
        /// True for the second node found at the same place (the far side of a valve or station).
        /// </summary>
        public bool second;
    }
}
