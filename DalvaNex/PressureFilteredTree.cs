/*
 * Indexes network node points in a point quadtree, so that a new point close to an existing node
 * reuses that node and points can be found by box or polygon. _nodes holds every node and backs
 * the ICollection members. Only points that go through Insert also get an entry in quadNodes, and
 * each entry's children are indices into that same list, with index 0 as the root. Lookups walk
 * from the root and skip entries flagged as removed. Clear, which the Tolerance setter also runs,
 * empties both lists and resets the static search bounds.
 */
using System;
using System.Collections.Generic;

namespace DalvaNex {
    
    public class QuadTree : ICollection<knp>
    {
        /// <summary>
        /// Entries are only ever appended; a removal just sets an entry's removed flag, so the
        /// child indices stored in other entries stay valid.
        /// </summary>
        List<QuadTreeNode> quadNodes = new List<QuadTreeNode>();
        List<knp> _nodes = new List<knp>();

        double _tolerance;
        /// <summary>
        /// These are the outer limits of the quadrant rectangles built in Query and FindAll. They
        /// are static, so all instances share them, and they hold ±2e+07 until Clear first runs.
        /// </summary>
        static double min1 = -2e+07, max1 = 2e+07;

        #region public properties and methods
        public bool IsReadOnly { get { return false; } }

        public void Add(knp n) { _nodes.Add(n); }
        
        public bool Remove(knp n)
        {
            // Only one occurrence is removed from _nodes. The tree entry is flagged only when no
            // other occurrence is left, so a node added twice can still be found.
            if (!_nodes.Remove(n)) return false;
            QuadTreeNode q = quadNodes.Find(x => x.n == n && !x.removed);
            if (q != null && !_nodes.Contains(n)) q.removed = true;
            return true;
        }
        
        public void CopyTo(knp[] nn, int i) { _nodes.CopyTo(nn, i); }
        
        public bool Contains(knp n) { return _nodes.Contains(n); }


        public IEnumerator<knp> GetEnumerator()
        {
            foreach (knp node in _nodes)
                yield return node;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count { get { return _nodes.Count; } }
        
        public void Clear()
        {
            // Bounds are taken from the display coordinate system at the time of the call, so a
            // Clear on any instance changes them for all instances.
            if (Conversion.DisplayCoordinateSystem == Conversion.eCoordinateSystem.WGS84)
            {
                min1 = -200; max1 = 200;
            }
            else
            {
                min1 = -2e+07; max1 = 2e+07;
            }
            quadNodes.Clear(); _nodes.Clear(); 
        }
        
        public double Tolerance 
        {
            get { return _tolerance; }
            // Changing the tolerance throws away every node, so set it before adding points.
            set { _tolerance = value; Clear(); }
        }
        #endregion

        /// <summary>
        /// Appends a node without looking for a nearby one; Add(PointD) calls it only after Find
        /// returned null. The descent compares the point with each visited entry: below-left goes
        /// to n00, below-right to n01, upper-left to n10 and upper-right to n11, and an equal
        /// coordinate counts as right or upper. For example, with the root at (10,10), the point
        /// (5,20) goes to n10 and (10,3) goes to n01.
        /// </summary>
        knp Insert(PointD p)
        {
            knp node = new knp { pt = p };
            _nodes.Add(node);
            int p0, p1 = _nodes.Count - 1;
            if (quadNodes.Count == 0)
                quadNodes.Add(new QuadTreeNode(node));
            else
            {
                PointD rp;
                int pLast;
                p0 = 0;
                QuadTreeNode qnp;
                do
                {
                    // pLast keeps the last existing entry so the new one can be linked under it
                    // once a -1 child ends the walk; rp still holds that entry's point for the
                    // second comparison.
                    pLast = p0;
                    qnp = quadNodes[pLast];
                    knp rn = qnp.n;
                    rp = rn.pt;
                    if (p.X < rp.X)
                    {
                        if (p.Y < rp.Y)
                            p0 = qnp.n00;
                        else
                            p0 = qnp.n10;
                    }
                    else
                    {
                        if (p.Y < rp.Y)
                            p0 = qnp.n01;
                        else
                            p0 = qnp.n11;
                    }
                }
                while (p0 >= 0);
                quadNodes.Add(new QuadTreeNode(node)) ;
                qnp = quadNodes[pLast];
                if (p.X < rp.X)
                {
                    if (p.Y < rp.Y)
                        qnp.n00 = quadNodes.Count - 1;
                    else
                        qnp.n10 = quadNodes.Count - 1;
                }
                else
                {
                    if (p.Y < rp.Y)
                        qnp.n01 = quadNodes.Count - 1;
                    else
                        qnp.n11 = quadNodes.Count - 1;
                }
            }
            return node;
        }

        /// <summary>
        /// Copies only the point and Hoogte.m and adds the copy to _nodes alone. Because it gets no
        /// tree entry, Find(PointD) and both FindAll overloads never return it.
        /// </summary>
        public knp AddCopy(knp node)
        {
            knp n1 = new knp { pt = node.pt };
            n1.Hoogte.m = node.Hoogte.m;

            _nodes.Add(n1);

            return n1;
        }

        public knp Add(PointD p)
        {
            // An existing, non-removed node inside the tolerance box around p is reused; otherwise
            // a new node is inserted.
            knp node = Find(p);
            if (node == null)
                node = Insert(p);
            return node;
        }

        public knp AddFromPipe(PointD p)
        {
            knp node = Add(p);
            // np counts the pipe calls that reached this node, whether it was new or reused; the
            // station, valve and consumer variants below keep ns, nv and nc the same way.
            node.np++;
            return node;
        }

        public knp AddFromStation(PointD p)
        {
            knp node = Add(p);
            node.ns++;
            return node;
        }

        public knp AddFromValve(PointD p)
        {
            knp node = Add(p);
            node.nv++;
            return node;
        }

        public knp AddFromNodeConsumer(PointD p)
        {
            knp node = Add(p);
            node.nc++;
            return node;
        }

        #region find network node
        public knp Find(PointD p)
        {
            if (quadNodes.Count == 0) return null;
            // The result is the first match in traversal order, which is not necessarily the point
            // nearest to p.
            RectangleD r = Conversion.BoundingBox(new GeoObjects.GeoPointD(p, Conversion.DisplayCoordinateSystem), _tolerance);
            int i = Query(r);
            if (i < 0) return null;
            return quadNodes[i].n;
        }

        public knp Find(PointD p, bool second)
        {
            if (!second)
                return Find(p);

            RectangleD r = Conversion.BoundingBox(new GeoObjects.GeoPointD(p, Conversion.DisplayCoordinateSystem), _tolerance);

            // This is a linear scan of _nodes that considers only nodes with second set, so it
            // also reaches nodes that have no tree entry.
            return _nodes.Find(n => n.second && r.Contains(n.pt));
        }

        int Query(RectangleD r)
        {
            if(quadNodes.Count == 0) return -1;
            return Query(0, r);
        }

        /// <summary>
        /// Runs a depth-first search and returns the index of the first non-removed entry inside r,
        /// or -1. A child is visited only when r overlaps that child's quadrant, and r is clipped
        /// to the quadrant first. Children are tried in the order n00, n01, n10, n11.
        /// </summary>
        int Query(int i, RectangleD r)
        {
            PointD rp = quadNodes[i].n.pt;
            // A removed entry still routes the search down to its children; it is just never
            // reported.
            if (r.Contains(rp) && !quadNodes[i].removed)
                return i;
            int te;
            RectangleD re;
            QuadTreeNode Qi = quadNodes[i];
            if (Qi.n00 >= 0)
            {
                re = RectangleD.FromLTRB(min1, min1, rp.X, rp.Y);
                if (r.IntersectsWith(re))
                {
                    te = Query(Qi.n00, RectangleD.Intersect(r, re));
                    if (te >= 0) return te;
                }
            }
            if (Qi.n01 >= 0)
            {
                re = RectangleD.FromLTRB(rp.X, min1, max1, rp.Y);
                if (r.IntersectsWith(re))
                {
                    te = Query(Qi.n01, RectangleD.Intersect(r, re));
                    if (te >= 0) return te;
                }
            }
            if (Qi.n10 >= 0)
            {
                re = RectangleD.FromLTRB(min1, rp.Y, rp.X, max1);
                if (r.IntersectsWith(re))
                {
                    te = Query(Qi.n10, RectangleD.Intersect(r, re));
                    if (te >= 0) return te;
                }
            }
            if (Qi.n11 >= 0)
            {
                re = RectangleD.FromLTRB(rp.X, rp.Y, max1, max1);
                if (r.IntersectsWith(re))
                {
                    te = Query(Qi.n11, RectangleD.Intersect(r, re));
                    if (te >= 0) return te;
                }
            }
            return -1;
        }

        public List<knp> FindAll(RectangleD r)
        {
            List<knp> rn = new List<knp>();
            if (quadNodes.Count != 0)
                FindAll(rn, 0, r);
            return rn;
        }

        void FindAll(List<knp> kl, int i, RectangleD r)
        {
            knp rn = quadNodes[i].n;
            PointD rp = rn.pt;
            if (r.Contains(rp) && !quadNodes[i].removed)
                kl.Add(rn);
            RectangleD re;
            QuadTreeNode Qi = quadNodes[i];
            if (Qi.n00 >= 0)
            {
                re = RectangleD.FromLTRB(min1, min1, rp.X, rp.Y);
                if (r.IntersectsWith(re))
                    FindAll(kl, Qi.n00, RectangleD.Intersect(r, re));
            }
            if (Qi.n01 >= 0)
            {
                re = RectangleD.FromLTRB(rp.X, min1, max1, rp.Y);
                if (r.IntersectsWith(re))
                    FindAll(kl, Qi.n01, RectangleD.Intersect(r, re));
            }
            if (Qi.n10 >= 0)
            {
                re = RectangleD.FromLTRB(min1, rp.Y, rp.X, max1);
                if (r.IntersectsWith(re))
                    FindAll(kl, Qi.n10, RectangleD.Intersect(r, re));
            }
            if (Qi.n11 >= 0)
            {
                re = RectangleD.FromLTRB(rp.X, rp.Y, max1, max1);
                if (r.IntersectsWith(re))
                    FindAll(kl, Qi.n11, RectangleD.Intersect(r, re));
            }
        }

        public IList<knp> FindAll(List<PointD> poly)
        {
            IList<knp> rn = new List<knp>();
            if (quadNodes.Count != 0)
                FindAll(rn, 0, poly);
            return rn;
        }
        /// <summary>
        /// There is no quadrant pruning here: every entry in the tree is visited and tested with
        /// InPoly.
        /// </summary>
        void FindAll(IList<knp> kl, int i, List<PointD> poly)
        {
            knp rn = quadNodes[i].n;
            PointD rp = rn.pt;
            if (rp.InPoly(poly) && !quadNodes[i].removed)
                kl.Add(rn);
            QuadTreeNode Qi = quadNodes[i];
            if (Qi.n00 >= 0)
                FindAll(kl, Qi.n00, poly);
            if (Qi.n01 >= 0)
                FindAll(kl, Qi.n01, poly);
            if (Qi.n10 >= 0)
                FindAll(kl, Qi.n10, poly);
            if (Qi.n11 >= 0)
                FindAll(kl, Qi.n11, poly);
        }
        #endregion
    }

    /// <summary>
    /// Holds one tree entry: the indexed node plus child indices into quadNodes, where -1 means no
    /// child. The first digit of a child's name is the Y side (1 for at or above the point) and the
    /// second is the X side.
    /// </summary>
    class QuadTreeNode
    {
        public knp n;
        public int n00 = -1;
        public int n01 = -1;
        public int n10 = -1;
        public int n11 = -1;
        public bool removed;
        public QuadTreeNode(knp n) { this.n = n; }
    }
}
