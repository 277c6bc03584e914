using ZaldeRex.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ZaldeRex
{
    /// <summary>
    /// Point index of the network nodes of one sub-grid, in one coordinate system. Points added
    /// within Tolerance (in mm) of an existing node are joined into that node.
    /// </summary>
    public class QuadTree : ICollection<knp>
    {
        List<QuadTreeNode> quadNodes = new List<QuadTreeNode>();
        List<knp> _nodes = new List<knp>();
        double _tolerance;
        readonly double min1, max1;

        public QuadTree(eCoordinateSystem cs, ISubGrid parent)
        {
            CS = cs;
            Parent = parent;
            // Quadrant limits wide enough for every coordinate of the system.
            if (cs == eCoordinateSystem.WGS84) { min1 = -200; max1 = 200; }
            else { min1 = -2e+07; max1 = 2e+07; }
        }

        public eCoordinateSystem CS { get; }

        public ISubGrid Parent { get; private set; }

        /// <summary>
        /// Join distance in mm. Setting it empties the tree, so set it before adding nodes.
        /// </summary>
        public double Tolerance
        {
            get => _tolerance;
            set { _tolerance = value; Clear(); }
        }

        #region ICollection
        public bool IsReadOnly => false;

        /// <summary>
        /// Only appends to the node list; the node is not put in the spatial tree, so Find never
        /// returns it.
        /// </summary>
        public void Add(knp n) => _nodes.Add(n);

        /// <summary>
        /// A node removed from the list is also left out of the spatial tree's searches.
        /// </summary>
        public bool Remove(knp n)
        {
            if (!_nodes.Remove(n)) return false;
            QuadTreeNode q = quadNodes.Find(x => x.n == n && !x.removed);
            if (q != null && !_nodes.Contains(n)) q.removed = true;
            return true;
        }

        public void CopyTo(knp[] nn, int i) => _nodes.CopyTo(nn, i);

        public bool Contains(knp n) => _nodes.Contains(n);

        public int Count => _nodes.Count;

        public void Clear()
        {
            quadNodes.Clear();
            _nodes.Clear();
        }

        public IEnumerator<knp> GetEnumerator() => _nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        #endregion

        /// <summary>
        /// Returns the node within tolerance of p, or a new node at p when there is none.
        /// </summary>
        public knp Add(GeoPointD p)
        {
            p = p.ToCS(CS);
            return Find(p) ?? Insert(p);
        }

        public knp AddFromPipe(GeoPointD p) { var node = Add(p); node.np++; return node; }

        public knp AddFromStation(GeoPointD p) { var node = Add(p); node.ns++; return node; }

        public knp AddFromValve(GeoPointD p) { var node = Add(p); node.nv++; return node; }

        public knp AddFromNodeConsumer(GeoPointD p) { var node = Add(p); node.nc++; return node; }

        /// <summary>
        /// A new node with the place and height of the given one, in the node list only (not in the
        /// spatial tree).
        /// </summary>
        public knp AddCopy(knp node)
        {
            var n1 = new knp(Parent) { pt = node.pt, Height_m = node.Height_m };
            _nodes.Add(n1);
            return n1;
        }

        /// <summary>
        /// Descends from the root, X first and then Y, to an empty child slot; the tree is never
        /// rebalanced.
        /// </summary>
        knp Insert(GeoPointD p)
        {
            var node = new knp(Parent) { pt = p };
            _nodes.Add(node);
            quadNodes.Add(new QuadTreeNode(node));
            int newIdx = quadNodes.Count - 1;
            if (newIdx == 0)
                return node;

            int i = 0;
            while (true)
            {
                QuadTreeNode q = quadNodes[i];
                GeoPointD rp = q.n.pt;
                bool low_x = p.X < rp.X, low_y = p.Y < rp.Y;
                int next = low_x ? (low_y ? q.n00 : q.n10) : (low_y ? q.n01 : q.n11);
                if (next < 0)
                {
                    if (low_x) { if (low_y) q.n00 = newIdx; else q.n10 = newIdx; }
                    else { if (low_y) q.n01 = newIdx; else q.n11 = newIdx; }
                    return node;
                }
                i = next;
            }
        }

        #region find
        /// <summary>
        /// The first node found within tolerance of p (not necessarily the nearest), or null.
        /// </summary>
        public knp Find(GeoPointD p)
        {
            if (quadNodes.Count == 0) return null;
            int i = Query(0, ToleranceBox(p));
            return i < 0 ? null : quadNodes[i].n;
        }

        /// <summary>
        /// With second set, only nodes marked second are found, by a scan of the node list.
        /// </summary>
        public knp Find(GeoPointD p, bool second)
        {
            if (!second) return Find(p);
            Rect r = ToleranceBox(p);
            return _nodes.Find(n => n.second && r.Contains(n.pt.Point));
        }

        public List<knp> FindAll(GeoRectangleD bounds)
        {
            var found = new List<knp>();
            bounds = bounds.ToCS(CS);
            if (quadNodes.Count != 0 && !bounds.IsEmpty)
                FindAll(found, 0, new Rect(bounds.X, bounds.Y, bounds.W, bounds.H));
            return found;
        }

        public IList<knp> FindAll(IList<GeoPointD> poly) => quadNodes.Where(q => !q.removed).Select(q => q.n).Where(n => GeoUtils.InPoly(n.pt, poly)).ToList();

        Rect ToleranceBox(GeoPointD p)
        {
            GeoRectangleD box = Conversion.BoundingBox(p.ToCS(CS), _tolerance);
            return new Rect(box.X, box.Y, box.W, box.H);
        }

        /// <summary>
        /// Children are searched in the order n00, n01, n10, n11, each with r clipped to its quadrant;
        /// the first match wins.
        /// </summary>
        int Query(int i, Rect r)
        {
            QuadTreeNode q = quadNodes[i];
            Point rp = q.n.pt.Point;
            if (r.Contains(rp) && !q.removed)
                return i;
            foreach (var (child, quadrant) in Children(q, rp))
            {
                if (child < 0 || !r.IntersectsWith(quadrant)) continue;
                int te = Query(child, Rect.Intersect(r, quadrant));
                if (te >= 0) return te;
            }
            return -1;
        }

        void FindAll(List<knp> found, int i, Rect r)
        {
            QuadTreeNode q = quadNodes[i];
            Point rp = q.n.pt.Point;
            if (r.Contains(rp) && !q.removed)
                found.Add(q.n);
            foreach (var (child, quadrant) in Children(q, rp))
            {
                if (child >= 0 && r.IntersectsWith(quadrant))
                    FindAll(found, child, Rect.Intersect(r, quadrant));
            }
        }

        IEnumerable<(int, Rect)> Children(QuadTreeNode q, Point rp)
        {
            yield return (q.n00, new Rect(new Point(min1, min1), rp));
            yield return (q.n01, new Rect(new Point(rp.X, min1), new Point(max1, rp.Y)));
            yield return (q.n10, new Rect(new Point(min1, rp.Y), new Point(rp.X, max1)));
            yield return (q.n11, new Rect(rp, new Point(max1, max1)));
        }
        #endregion

        /// <summary>
        /// A copy of the tree for a cloned sub-grid: same nodes and structure, each node with its
        /// values and with its pipelines, profile consumers and station taken from the clone by
        /// Idx (by Code for profile consumers). Buffers are not carried over.
        /// </summary>
        public QuadTree DeepClone(ISubGrid parentForClone, SubGridDictionaries dict)
        {
            var clone = (QuadTree)MemberwiseClone();
            clone.Parent = parentForClone;
            clone._nodes = new List<knp>(_nodes.Count);
            var map = new Dictionary<knp, knp>(_nodes.Count);
            foreach (var n in _nodes)
            {
                var c = new knp(parentForClone);
                n.CopyValues(c);
                c.lp = n.lp.Select(p => dict.GetPipeline(p.Idx)).Where(p => p != null).ToList();
                c.lc = n.lc.Select(p => dict.GetProfileConsumer(p.Code)).Where(p => p != null).ToList();
                c.station = n.station == null ? null : dict.GetStation(n.station.Idx);
                c.lu = n.lu == null ? null : dict.GetPipeline(n.lu.Idx);
                map[n] = c;
                clone._nodes.Add(c);
            }
            clone.quadNodes = quadNodes.Select(q => new QuadTreeNode(q.removed ? q.n : map[q.n]) { n00 = q.n00, n01 = q.n01, n10 = q.n10, n11 = q.n11, removed = q.removed }).ToList();
            return clone;
        }
    }
}
