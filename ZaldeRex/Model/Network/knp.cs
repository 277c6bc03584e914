using System.Collections.Generic;

namespace ZaldeRex
{
    /// <summary>
    /// A node of the calculation network: the point where pipe ends, stations, valves and consumers
    /// meet. The counters say how many of each kind were joined here; the other fields are filled
    /// and read by the calculations.
    /// </summary>
    public class knp
    {
        public ISubGrid Parent;

        public GeoPointD pt;

        /// <summary>
        /// Connected pipelines and profile consumers.
        /// </summary>
        public List<IPipeline> lp = new List<IPipeline>();
        public List<IProfileConsumer> lc = new List<IProfileConsumer>();

        /// <summary>
        /// Number of pipe ends, stations, valves and node consumers joined in this node.
        /// </summary>
        public int np, ns, nv, nc;

        /// <summary>
        /// Solver index, given when a calculation numbers the nodes.
        /// </summary>
        public int n;
        public int tmpIdx;

        /// <summary>
        /// Set for the second node of a pair at one place, such as a station inlet.
        /// </summary>
        public bool second;

        public double P_Pa;
        public double Qtot_m3h;
        public double Height_m;

        /// <summary>
        /// The gas buffer (Green+) this node belongs to, or null.
        /// </summary>
        public double[] buffer;

        public IStation station;

        /// <summary>
        /// Steepest inflow pipe, its pressure loss per metre and the diameter factor of the design
        /// calculation.
        /// </summary>
        public IPipeline lu;
        public double pu;
        public double zu;

        public knp(ISubGrid parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Copies the values of this node into another; the references to objects of the network
        /// (pipelines, consumers, station, buffer) stay as they are in the target.
        /// </summary>
        public void CopyValues(knp target)
        {
            target.pt = pt;
            target.np = np;
            target.ns = ns;
            target.nv = nv;
            target.nc = nc;
            target.n = n;
            target.tmpIdx = tmpIdx;
            target.second = second;
            target.P_Pa = P_Pa;
            target.Qtot_m3h = Qtot_m3h;
            target.Height_m = Height_m;
            target.pu = pu;
            target.zu = zu;
        }

        public override string ToString() => $"{pt} P={P_Pa:F0} Pa";
    }
}
