/*
 * Estimates the cost of a pipe network from per-sub-grid pipe prices (MatDiamFinance), joint
 * prices and trench prices. These items are built either from template lines in the application
 * settings (Initialize) or from the grid itself (Generate). CalcCosts then measures lengths and
 * counts pieces and joints for a set of pipelines, turning each node's set of pipe materials into
 * joints with FindSolution, a best-first search over Construction graphs whose result is cached in
 * Solutions. Counts and lengths live in internal fields of the item classes, so CalcCosts must run
 * after Initialize or Generate and before TotalCost or any item cost property is read.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ExtensionMethods;
using DalvaNex.Properties;

namespace DalvaNex
{
    public class Finance
    {
        /// <summary>
        /// Cleared by CalcCosts when a pipe has no finance entry, when counted pieces have no
        /// matching straight joint, or when a node has no solution; Generate also sets it to false.
        /// </summary>
        private bool _complete;
        /// <summary>
        /// Progress text set at each phase of CalcCosts, including a running count of processed
        /// nodes.
        /// </summary>
        public string Status { get; set; }
        
        private List<Joint> _joints = new List<Joint>();
        public List<Joint> Joints { get {return _joints;} }


        private List<Trench> _trenches = new List<Trench>();
        public List<Trench> Trenches { get {return _trenches;} }
        /// <summary>
        /// One instance shared by all Finance objects; Generate puts it first in Trenches so every
        /// generated MatDiamFinance points to it.
        /// </summary>
        public static Trench DefaultTrench = new Trench(){Id="Default"};
        /// <summary>
        /// A static field, so it is read once when the type is first used; later changes to the
        /// setting are not seen by Initialize in the same run.
        /// </summary>
        public static List<string> Sjablone = Settings.Default.FinanceSjablone.Cast<string>().ToList();

        private List<MatDiamFinance> _matdiamfins = new List<MatDiamFinance>();
        public List<MatDiamFinance> MatDiamFins { get { return _matdiamfins; } }

        public bool Complete { get { return _complete; } }
        /// <summary>
        /// Keyed by a node's pipe materials with a comparer that ignores order, so nodes joining
        /// the same materials share one search result; an empty Construction marks a set for which
        /// no joint combination was found.
        /// </summary>
        public Dictionary<List<MaterialDiameter>,Construction> Solutions = new Dictionary<List<MaterialDiameter>,Construction>(new MatDiamComparer());
        /// <summary>
        /// Material sets whose cached solution holds at least one joint; UnresolvedMDs below lists
        /// the empty ones.
        /// </summary>
        public List<List<MaterialDiameter>> AvailableMDs { get { return this.Solutions.Where(kv => kv.Value.Count > 0).Select(kv => kv.Key).ToList(); } }
        public List<List<MaterialDiameter>> UnresolvedMDs { get { return this.Solutions.Where(kv => kv.Value.Count == 0).Select(kv => kv.Key).ToList(); } }

        /// <summary>
        /// Expects an object[] with the pipelines at index 0 and a boxed int at index 1; anything
        /// that is not an object[] is ignored, and a non-int second element makes the cast throw.
        /// </summary>
        public void CalcCosts(object o)
        {
            object[] arr = o as object[];
            if (arr == null)
                return;
            CalcCosts(arr[0] as IEnumerable<Pipeline>,(int)arr[1]);
        }

        /// <summary>
        /// Recomputes every length and count for the given pipelines against the current finance
        /// items.
        /// </summary>
        public void CalcCosts(IEnumerable<Pipeline> pipes, int option)
        {
            Status = "Initializing.";
            // Counters are zeroed first so repeated calls do not add onto the previous run's
            // totals.
            foreach (MatDiamFinance mdf in this.MatDiamFins)
            {
                mdf._l = 0;
                mdf._n = 0;
                mdf._nf = 0;
            }
            foreach (Joint j in Joints)
            {
                j._n = 0;
            }

            foreach (Trench tr in Trenches)
            {
                tr._l = 0;
            }

            // Keyed by material only; Dictionary.Add throws if two entries share one
            // MaterialDiameter, such as the same material listed for two sub-grids.
            Dictionary<MaterialDiameter, MatDiamFinance> diMD = new Dictionary<MaterialDiameter, MatDiamFinance>();
            foreach (MatDiamFinance mdf in this.MatDiamFins)
            {
                diMD.Add(mdf.Md, mdf);
            }

            // Add throws here too if two same-material straight joints share one MaterialDiameter.
            Dictionary<MaterialDiameter, Joint> diEj = new Dictionary<MaterialDiameter, Joint>(); // dictionary of same-material straight joints only
            foreach (Joint j in this.Joints.Where(j => j.Jt == JointType.Straight && j.Md1 == j.Md2))
            {
                diEj.Add(j.Md1, j);
            }

            // A node is the end of several pipes but is kept once, so its joints are counted a
            // single time.
            HashSet<knp> hks = new HashSet<knp>(); // hashset to table all knp's.
            foreach (Pipeline p in pipes)
            {
                hks.Add(p.knp1);
                hks.Add(p.knp2);
            }

            _complete = true;
            
            foreach (Trench tr in Trenches)
            {
                // A trench's length is the summed length of pipes whose finance entry refers to
                // that very Trench object; pipes without an entry add to no trench.
                tr._l = pipes.Where(p => diMD.ContainsKey(p.material) && diMD[p.material].Tr == tr).Sum(p => p.length.m);
            }
            
            if (pipes.Any(p => !diMD.ContainsKey(p.material)))
            {
                _complete = false;
            }

            Status = "Trenches counted.";

            foreach (Pipeline p in pipes)
            {
                MatDiamFinance mdf;
                if (!diMD.TryGetValue(p.material, out mdf))
                {
                    this._complete = false;
                    continue;
                }
                mdf._l += p.length.m;
                if (mdf.Lp > 0)
                {
                    // Whole pieces per pipe: length 25 with Lp 6 gives Floor(4.17) = 4. Flooring
                    // is per pipe, so two 5 m pipes with Lp 6 add nothing, and an Lp of zero or
                    // less adds no pieces.
                    mdf._n += (int) Math.Floor(p.length.m/mdf.Lp);
                    mdf._nf += (int) Math.Floor(p.length.m/mdf.Lp);
                }
            }

            Status = "Pipelines counted.";

            foreach (MatDiamFinance mdf in this.MatDiamFins.Where(mdfs => mdfs._n > 0))
            {
                // Each counted piece adds one straight same-material joint of the same sub-grid
                // and material; without such a joint the pieces go uncounted and the result is
                // marked incomplete.
                Joint jef = Joints.Find(js => js.Sg == mdf.Sg && js.Jt == JointType.Straight && js.Md1 == js.Md2 && js.Md1 == mdf.Md);
                if (jef == null)
                {
                    this._complete = false;
                    continue;
                }
                jef._n += mdf._n;
            }

            Status = "Joints counted.";
            // Cached solutions are dropped before the node pass, so they are searched again with
            // the current joint prices and availability.
            Solutions.Clear();
            int counter = 0;
            foreach (knp n in hks)
            {
                // ListsJoints sets _complete to false through the ref argument when the node has
                // no solution.
                List<Joint> lj = ListsJoints(n, ref _complete);
                Status = ++counter + " nodes processed.";
                foreach (Joint j in lj)
                {
                    // A joint that appears twice in a node's solution is counted twice.
                    j._n++;
                }
            }
            Status = "Costs calculated.";
        }

        /// <summary>
        /// MatDiamFinance.Cs leaves out the trench part Ct, so trench cost enters only once,
        /// through Trenches; all values come from the last CalcCosts run.
        /// </summary>
        public double TotalCost()
        {
            return Trenches.Sum(tr => tr.Cs) + Joints.Sum(j => j.Cs) + MatDiamFins.Sum(mdf => mdf.Cs);
        }
        
        /// <summary>
        /// A first pass reads trench lines; a second pass reads material and joint lines once per
        /// sub-grid, so one line can create an entry in each sub-grid that has the named materials.
        /// Blank lines and lines starting with a backslash are skipped in both passes.
        /// </summary>
        public void Initialize(Grid gr)
        {
            Trenches.Clear();
            MatDiamFins.Clear();
            Joints.Clear();
            foreach (string line in Sjablone)
            {
                if (string.IsNullOrWhiteSpace(line) || line.Trim().StartsWith("\\"))
                    continue;
                // Trench lines read T,id,price and may be split by commas or tabs; numbers are
                // parsed with the current culture.
                string[] split = line.Split(new[]{',','\t'},StringSplitOptions.RemoveEmptyEntries);
                double d;
                if (split.Length >= 3 && split[0] == "T" && Double.TryParse(split[2].Trim(), out d))
                {
                    Trenches.Add(new Trench() { Id = split[1].Trim(), P = d });
                }
            }
            foreach (SubGrid sg in gr.SubGrids)
            {
                foreach (string line in Sjablone)
                {
                    if (string.IsNullOrWhiteSpace(line) || line.Trim().StartsWith("\\"))
                        continue;
                    // Material and joint lines split on commas only and need at least seven
                    // fields, so shorter lines of any letter are dropped here.
                    string[] split = line.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length < 7)
                        continue;
                    for (int i = 0; i < split.Length; i++)
                        split[i] = split[i].Trim();
                    if (split[0] == "M" && split.Length >= 7)
                    {
                        // Material lines read M,family,diameter,pieceLength,trenchId,Pm,Ph; for
                        // example M,F1,110,6,T1,4.5,2 matches the sub-grid material of family F1
                        // whose name ends with " 110" and needs a trench with id T1 from the first
                        // pass.
                        string md_fam = split[1], md_dia = " " + split[2];
                        Trench tr = Trenches.Find(tro => tro.Id == split[4]);
                        MaterialDiameter md = sg.materials.Find(mds => mds.FamilyName == md_fam && mds.name.EndsWith(md_dia));
                        double lp, pm, ph;
                        // An unknown trench, an unmatched material or an unparsable number drops
                        // the line without notice.
                        if (tr != null && md != null && double.TryParse(split[3], out lp) && double.TryParse(split[5], out pm) && double.TryParse(split[6], out ph))
                        {
                            MatDiamFins.Add(new MatDiamFinance(sg, md) { Lp = lp, Pm = pm, Ph = ph, Tr = tr });
                        }
                    }
                    else
                    {
                        if (!((split.Length >= 7 && split[0] == "S") || split[0] == "E" || split[0] == "B" || split[0] == "C"))
                            continue;
                        // Joint lines read letter,family1,diameter1,family2,diameter2,Pm,Pc, with
                        // S, E, B and C giving straight, elbow, branch and endcap.
                        JointType jt = JointType.Straight;
                        if (split[0] == "S")
                            jt = JointType.Straight;
                        if (split[0] == "C")
                            jt = JointType.Endcap;
                        if (split[0] == "B")
                            jt = JointType.Branch;
                        if (split[0] == "E")
                            jt = JointType.Elbow;

                        string md1_fam = split[1], md1_dia = " " + split[2];
                        string md2_fam = split[3], md2_dia = " " + split[4];
                        MaterialDiameter md1 = sg.materials.Find(mds => mds.FamilyName == md1_fam && mds.name.EndsWith(md1_dia));
                        MaterialDiameter md2 = sg.materials.Find(mds => mds.FamilyName == md2_fam && mds.name.EndsWith(md2_dia));
                        double pm, pc;
                        if (md1 != null && md2 != null && double.TryParse(split[5], out pm) && double.TryParse(split[6], out pc))
                        {
                            Joints.Add(new Joint(sg, md1, md2, jt) { Pm = pm, Pc = pc });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds default items from the grid instead of the template. Each material used by some
        /// pipeline of a sub-grid gets a finance entry on the default trench and a same-material
        /// straight joint. Joints proposed by CreateJoints at every pipe end node follow, with
        /// duplicates by sub-grid, type and materials skipped. Prices stay zero apart from the
        /// joint Pm default set at the end.
        /// </summary>
        public void Generate(Grid gr)
        {
            Trenches.Clear();
            Trenches.Add( DefaultTrench );
            MatDiamFins.Clear();
            Joints.Clear();
            foreach (SubGrid sg in gr.SubGrids)
            {
                foreach (MaterialDiameter mds in sg.materials)
                {
                    MatDiamFinance mdf;
                    if (sg.Pipelines.Any(p => p.material == mds))
                    {
                        mdf = new MatDiamFinance(sg, mds);
                        mdf.Tr = Trenches.First ();
                        if (!MatDiamFins.Exists(mdfs => mdfs.Sg == mdf.Sg && mdfs.Md == mdf.Md))
                        {
                            MatDiamFins.Add(mdf);
                        }
                        Joint j = new Joint(sg, mds, mds, JointType.Straight);
                        if (!Joints.Exists(js => js.Sg == j.Sg && js.Jt == j.Jt && js.Md1 == j.Md1 && js.Md2 == j.Md2))
                        {
                            Joints.Add(j);
                        }
                    }
                }
            }

            HashSet<knp> hks = new HashSet<knp>();
            foreach (SubGrid sub in gr.SubGrids)
            {
                foreach (Pipeline p in sub.Pipelines)
                {
                    hks.Add(p.knp1);
                    hks.Add(p.knp2);
                }
            }

            foreach (knp n in hks)
            {
                List<Joint> lj = CreateJoints(n);
                foreach (Joint j in lj)
                {
                    if (!Joints.Exists(js => js.Sg == j.Sg && js.Jt == j.Jt && js.Md1 == j.Md1 && js.Md2 == j.Md2))
                    {
                        Joints.Add(j);
                    }
                }
            }

            // A straight joint listed from smaller to larger diameter is removed when a joint with
            // the two materials swapped exists; otherwise a swapped copy is queued and added
            // unless a joint of the same type and materials already exists.
            List<Joint> l1 = new List<Joint>(), l2 = new List<Joint>();
            foreach (Joint j in Joints)
            {
                if (j.Jt == JointType.Straight && j.Md1.diameter.m < j.Md2.diameter.m)
                {
                    if (Joints.Exists(x => x.Md1 == j.Md2  && x.Md2 == j.Md1 ))
                    {
                        l1.Add(j);
                    }
                    else
                    {
                        l2.Add(new Joint(j.Sg,j.Md2, j.Md1, Finance.JointType.Straight));
                    }
                }
            }
            foreach (Joint j in l1)
            {
                Joints.Remove(j);
            }
            foreach (Joint j in l2)
            {
                if (!Joints.Exists(x => x.Jt == j.Jt && x.Md1 == j.Md1  && x.Md2 == j.Md2))
                {
                    Joints.Add(j);
                }
            }

            // The weighted sum orders by sub-grid, then family position, then diameter, as long as
            // each CompareTo yields -1, 0 or 1: 4·1 + 2·(-1) + (-1) = 1 still puts the later
            // sub-grid after.
            MatDiamFins.Sort((mdf1, mdf2) => 4 * gr.SubGrids.IndexOf(mdf1.Sg).CompareTo(gr.SubGrids.IndexOf(mdf2.Sg)) +
                                            2 * mdf1.Sg.materials.materialFamilyList.IndexOf(mdf1.Md.materialFamily).CompareTo(mdf2.Sg.materials.materialFamilyList.IndexOf( mdf2.Md.materialFamily)) +
                                            mdf1.Md.diameter.m.CompareTo(mdf2.Md.diameter.m));
            
            // Same scheme with weights 32 down to 1: sub-grid, joint type, family of Md1, family
            // of Md2, diameter of Md1, diameter of Md2; since 32 exceeds 16+8+4+2+1 = 31, a higher
            // key decides under the same -1, 0, 1 assumption.
            Joints.Sort((j1,j2) => 32 * gr.SubGrids.IndexOf(j1.Sg).CompareTo(gr.SubGrids.IndexOf(j2.Sg)) +
                                   16 * j1.Jt.CompareTo(j2.Jt) +
                                    8 * j1.Sg.materials.materialFamilyList.IndexOf(j1.Md1.materialFamily).CompareTo(j2.Sg.materials.materialFamilyList.IndexOf( j2.Md1.materialFamily)) +
                                    4 * j1.Sg.materials.materialFamilyList.IndexOf(j1.Md2.materialFamily).CompareTo(j2.Sg.materials.materialFamilyList.IndexOf( j2.Md2.materialFamily)) +
                                    2 * j1.Md1.diameter.m.CompareTo(j2.Md1.diameter.m) +
                                        j1.Md2.diameter.m.CompareTo(j2.Md2.diameter.m));
            foreach (Joint j in Joints)
            {
                // Joints without a material price get the larger of their two diameters in
                // millimetres as Pm.
                if (j.Pm == 0 && j.Md2 != null && j.Md1 != null)
                {
                    j.Pm = Math.Max(j.Md1.diameter.mm, j.Md2.diameter.mm);
                }
            }
            // No counts exist yet for the new items, so the result stays incomplete until
            // CalcCosts runs.
            this._complete = false;
        }

        /// <summary>
        /// Proposes joints for one node from its pipes' materials, largest diameter first, using
        /// the first pipe's sub-grid.
        /// </summary>
        private List<Joint> CreateJoints(knp n)
        {
            List<Joint> lj = new List<Joint>();
            if (n == null || n.lp == null)
                return lj;
            List<MaterialDiameter> mds = n.lp.Select(p => p.material).OrderByDescending(md => md.diameter.m).ToList();
            SubGrid sg = n.lp.First().Parent;
            if (mds.Count == 1)
            {
                // A single pipe gets an endcap only when nc, nv and ns are all zero.
                if (n.nc == 0 && n.nv == 0 && n.ns == 0)
                    lj.Add(new Joint(sg, mds.First(), mds.First(), JointType.Endcap));
                return lj;
            }
            if (mds.Count == 2)
            {
                // Two pipes give one straight joint from the larger to the smaller material, which
                // may be the same material.
                lj.Add(new Joint(n.lp[0].Parent, mds.First(), mds.Last(), JointType.Straight));
            }
            else
            {
                // Each round fits a branch on the second largest material, reaching down to the
                // narrowest family member at least as wide as the narrowest pipe. It adds straight
                // joints where the largest or narrowest pipe differs, then drops both. For 200,
                // 150 and 100 of one family, where the family's 100 is the pipe's own material,
                // this gives a 150 x 100 branch and a 200 x 150 straight joint and ends; four
                // pipes leave two entries that get no joint.
                while (mds.Count >= 3)
                {
                    MaterialDiameter md1 = mds[1];
                    MaterialDiameter md2 = sg.materials.Where(md => md.materialFamily == md1.materialFamily && md.diameter.m >= mds.Last().diameter.m).OrderBy(md => md.diameter.m).First();
                    Joint bj = new Joint(sg, md1, md2, JointType.Branch);
                    lj.Add(bj);
                    if (mds.First() != bj.Md1)
                    {
                        lj.Add(new Joint(sg, mds.First(), md1, JointType.Straight));
                    }
                    if (mds.Last() != bj.Md2)
                    {
                        lj.Add(new Joint(sg, md2, mds.Last(), JointType.Straight));
                    }
                    mds.RemoveAt(0);
                    mds.RemoveAt(mds.Count - 1);
                }
            }
            return lj;
        }

        /// <summary>
        /// Returns the joints of a node's cheapest construction, searching only when the material
        /// set is not yet cached; an empty solution sets ok to false, while nodes with no pipes
        /// yield no joints and leave ok unchanged.
        /// </summary>
        private List<Joint> ListsJoints(knp n, ref bool ok)
        {
            if (n == null || n.lp == null)
                return new List<Joint>();
            if (n.lp.Count == 0)
                return new List<Joint>();
            if (n.lp.Count == 1)
            {
                if (n.ns > 0 || n.nc > 0 || n.nv > 0)
                    return new List<Joint>(); // end node candidate has branches, elbows or end caps
            }
            
            List<MaterialDiameter> mds = n.lp.Select(p => p.material).OrderByDescending(md => md.diameter.m).ToList();
            SubGrid sg = n.lp.First().Parent;
            Construction c;
            if (!Solutions.TryGetValue(mds, out c))
            {
                c = FindSolution(sg, mds);
                Solutions.Add(mds,c);
            }
            if (c.Count == 0)
                ok = false;
            return c.Select(o => o.j).ToList();
        }
        /// <summary>
        /// Best-first search for joints whose open ends match mdl, using only the sub-grid's
        /// available joints. The queue maps each Construction to its PriceEstimate and the cheapest
        /// entry is expanded each round. The search stops once the cheapest queued estimate is no
        /// lower than the best match, or the queue empties. Returns an empty Construction when
        /// nothing matches or mdl is empty.
        /// </summary>
        public Construction FindSolution(SubGrid sg, List<MaterialDiameter> mdl)
        {
            Construction conis = null;
            if (mdl.Count == 0)
                return new Construction();
            List<Joint> fj = Joints.FindAll(j => j.Sg == sg && j.IsAvailable);
            double cost = double.MaxValue;
            // Constructions count as equal when their open ends match, so only the lower estimate
            // is kept for each open-end set.
            Dictionary<Construction, double> clcosts = new Dictionary<Construction, double>(new ConstructionComparer());
            // Open-end sets already taken from the queue without matching mdl; children with such
            // a set are skipped.
            HashSet<List<MaterialDiameter>> lcps = new HashSet<List<MaterialDiameter>>(new MatDiamComparer());
            // The empty seed is priced below double.MaxValue so the first scan picks it.
            clcosts[new Construction()] = double.MaxValue / 2;
            do
            {
                Construction csm = new Construction();
                double costm = double.MaxValue;
                // Linear scan for the cheapest queued entry; on a tie the first one found stays.
                foreach (KeyValuePair<Construction, double> cal in clcosts)
                {
                    if (cal.Value < costm)
                    {
                        csm = cal.Key;
                        costm = cal.Value;
                    }
                }
                if (conis != null && costm >= cost)
                    break; // smallest cost in the queue is too expensive
                
                clcosts.Remove(csm);
                // A match compares open-end materials only, not which joints produced them.
                if (!mdl.UnorderedEqual(csm.MDs().ToList()))
                {
                    lcps.Add (csm.MDs ().ToList ());
                }
                else if (conis == null || cost > costm)
                {
                    conis = csm;
                    cost = costm;
                }
                // Size cap: for three pipe materials a construction of 8 joints is not expanded
                // further.
                if (csm.Count >= 2 + 2 * mdl.Count)
                    continue; // no new constructions possible.
                foreach (Construction csn in csm.NextConstruct(fj))
                {
                    if (lcps.Contains(csn.MDs().ToList()))
                        continue;
                    double costn = csn.PriceEstimate(mdl, fj);
                    double costl;
                    // A queued entry with the same open ends and an estimate not above the new one
                    // wins; otherwise it is replaced.
                    if (clcosts.TryGetValue(csn, out costl))
                    {
                        if (costl <= costn)
                            continue;
                        clcosts.Remove(csn);
                    }
                    clcosts.Add(csn, costn);
                }
            } while (clcosts.Count > 0);
            if (conis == null)
                conis = new Construction();
            return conis;
        }
        /// <summary>
        /// Equality goes through UnorderedEqual; the XOR hash ignores order and equal items cancel,
        /// so {a, a, b} hashes like {b}, which only costs extra equality checks.
        /// </summary>
        private class MatDiamComparer : IEqualityComparer<List<MaterialDiameter>>
        {
            public bool Equals(List<MaterialDiameter> mdl1, List<MaterialDiameter> mdl2)
            {
                return mdl1.UnorderedEqual(mdl2);
            }
            public int GetHashCode(List<MaterialDiameter> mdl)
            {
                int ehc = 0;
                foreach (MaterialDiameter md in mdl)
                {
                    ehc = ehc ^ md.GetHashCode();
                }
                return ehc;
            }
        }
        /// <summary>
        /// Hashes a construction's open-end materials the same way, in line with
        /// Construction.Equals.
        /// </summary>
        private class ConstructionComparer : IEqualityComparer<Construction>
        {
            public bool Equals(Construction cs1, Construction cs2)
            {
                return cs1.Equals(cs2);
            }
            public int GetHashCode(Construction cs)
            {
                int ehc = 0;
                foreach (MaterialDiameter md in cs.MDs())
                {
                    ehc = ehc ^ md.GetHashCode();
                }
                return ehc;
            }
        }
        public enum JointType
        {
            Straight, Elbow, Branch, Endcap
        }
        /// <summary>
        /// One placed joint inside a Construction; reverse swaps which material sits at ports 1 and
        /// 2.
        /// </summary>
        public class Construct
        {
            public Joint j;
            public bool reverse;
            /// <summary>
            /// Port 1 is Md1, port 2 is Md2 (null for an endcap) and port 3 is Md1 again (only for
            /// a branch), each swapped when reverse is set; any other number throws
            /// FormatException.
            /// </summary>
            public MaterialDiameter md(int i)
            {
                switch (i)
                {
                    case 1:
                        return reverse ? j.Md2 : j.Md1;
                    case 2:
                        return j.Jt == JointType.Endcap ? null : (reverse ? j.Md1 : j.Md2);
                    case 3:
                        return j.Jt != JointType.Branch ? null : (reverse ? j.Md2 : j.Md1);
                }
                throw new FormatException("in Finance.Construct.md");
            }
            /// <summary>
            /// Index, within the owning Construction, of the construct linked at port 1, 2 or 3; -1
            /// means the port is open.
            /// </summary>
            public int i1 = -1, i2 = -1, i3 = -1;
        }
        /// <summary>
        /// One open port: the construct and its port number.
        /// </summary>
        public class Ending
        {
            public Construct c;
            public int i;
            public MaterialDiameter md { get { return this.c.md(this.i); } }
        }
        /// <summary>
        /// A graph of placed joints whose links are list indexes, so positions must not shift;
        /// equality looks only at the materials of open ports.
        /// </summary>
        public class Construction : List<Construct>, IEquatable<Construction>
        {
            public Construction()
            {
            }
            /// <summary>
            /// Copies each Construct so that linking ports in a child leaves this construction
            /// unchanged; Joint objects are shared.
            /// </summary>
            public Construction(List<Construct> cl)
            {
                AddRange(cl.Select(c => new Construct() { j = c.j, reverse = c.reverse, i1 = c.i1, i2 = c.i2, i3 = c.i3 }));
            }
            public double Price()
            {
                return this.Sum(c => c.j.Ps);
            }
            /// <summary>
            /// Cost used to order the search. Target materials already open are struck once each,
            /// remaining duplicate pairs are struck too, and each leftover costs the cheapest share
            /// over all joints touching any leftover: a third of a branch, half of a straight or
            /// elbow, all of an endcap. Price 10 with two leftovers and a cheapest straight of Ps 8
            /// gives 10 + 4 × 2 = 18.
            /// </summary>
            public double PriceEstimate(IEnumerable<MaterialDiameter> mdl, List<Joint> jl)
            {
                // A construction with no open port gets the same high value as the seed.
                if (Endings().Count() == 0)
                {
                    return double.MaxValue / 2;
                }
                double price = Price();
                List<MaterialDiameter> mdl2 = mdl.ToList();
                foreach (MaterialDiameter md in MDs())
                {
                    mdl2.Remove(md);
                }
                // Iterating a snapshot allows removal; a material left three times loses two and
                // keeps one.
                foreach (MaterialDiameter md in mdl2.ToList())
                {
                    if (mdl2.FindIndex(x => x == md) != mdl2.FindLastIndex(x => x == md))
                    {
                        mdl2.Remove(md);
                        mdl2.Remove(md);
                    }
                }
                if (mdl2.Count == 0)
                {
                    return price;
                }
                double estimate = double.MaxValue;
                foreach (MaterialDiameter mds in mdl2)
                {
                    foreach (Joint j in jl)
                    {
                        if (j.Md1 != mds && j.Md2 != mds)
                            continue;
                        switch (j.Jt)
                        {
                            case JointType.Branch:
                                estimate = Math.Min(estimate, j.Ps / 3);
                                break;
                            case JointType.Straight:
                            case JointType.Elbow:
                                estimate = Math.Min(estimate, j.Ps / 2);
                                break;
                            case JointType.Endcap:
                                estimate = Math.Min(estimate, j.Ps);
                                break;
                        }
                    }
                }
                // No joint touches any leftover material, so the construction is priced out.
                if (estimate == double.MaxValue)
                {
                    return double.MaxValue / 2;
                }
                return price + estimate * mdl2.Count;
            }
            /// <summary>
            /// Walks constructs in list order: port 1 is checked on every construct, port 2 unless
            /// it is an endcap, port 3 only on a branch.
            /// </summary>
            public IEnumerable<Ending> Endings()
            {
                foreach (Construct c in this)
                {
                    if (c.i1 < 0)
                    {
                        yield return new Ending() { c = c, i = 1 };
                    }
                    if (c.j.Jt != JointType.Endcap && c.i2 < 0)
                    {
                        yield return new Ending() { c = c, i = 2 };
                    }
                    if (c.j.Jt == JointType.Branch && c.i3 < 0)
                    {
                        yield return new Ending() { c = c, i = 3 };
                    }
                }
            }
            /// <summary>
            /// Same walk as Endings, yielding the material at each open port; a material can appear
            /// several times.
            /// </summary>
            public IEnumerable<MaterialDiameter> MDs()
            {
                foreach (Construct c in this)
                {
                    if (c.i1 < 0)
                    {
                        yield return c.md(1);
                    }
                    if (c.j.Jt != JointType.Endcap && c.i2 < 0)
                    {
                        yield return c.md(2);
                    }
                    if (c.j.Jt == JointType.Branch && c.i3 < 0)
                    {
                        yield return c.md(3);
                    }
                }
            }
            /// <summary>
            /// From an empty construction, yields one single-joint construction per distinct joint.
            /// Otherwise yields children that link two open ports of equal material, or attach a
            /// new joint by port 1 or port 2 to an open port of that material.
            /// </summary>
            public IEnumerable<Construction> NextConstruct(List<Joint> js)
            {
                if (js.Count == 0)
                    yield break;
                if (Count == 0)
                {
                    foreach (Joint j in js.Distinct ())
                    {
                        yield return new Construction() { new Construct() { j = j } };
                    }
                    yield break;
                }
                // A lone same-material straight joint is not grown further.
                if (this.Count == 1 && this[0].j.Jt == JointType.Straight && this[0].j.Md1 == this[0].j.Md2)
                    yield break;
                List<Ending> el = Endings().ToList();
                if (el.Count == 0)
                    yield break;
                foreach (Ending e in el)
                {
                    MaterialDiameter mde = e.md;
                    // Each port is paired with the last open port of the same material and that
                    // last port is skipped, so a material open three times gives two children,
                    // both linking to the last port.
                    Ending e1 = el.FindLast(ex => ex.md == mde);
                    if (e1 == e)
                        continue;
                    Construction csn = new Construction(this);
                    switch (e.i)
                    {
                        case 1:
                            // Positions in the copy equal those in this construction, so IndexOf
                            // on this serves both.
                            csn[IndexOf (e.c)].i1 = IndexOf (e1.c);
                            break;
                        case 2:
                            csn[IndexOf (e.c)].i2 = IndexOf (e1.c);
                            break;
                        case 3:
                            csn[IndexOf (e.c)].i3 = IndexOf (e1.c);
                            break;
                    }
                    switch (e1.i)
                    {
                        case 1:
                            csn[IndexOf (e1.c)].i1 = IndexOf (e.c);
                            break;
                        case 2:
                            csn[IndexOf (e1.c)].i2 = IndexOf (e.c);
                            break;
                        case 3:
                            csn[IndexOf (e1.c)].i3 = IndexOf (e.c);
                            break;
                    }
                    yield return csn;
                }
                // Attaching at another port of the same material would give the same open ends,
                // which the search treats as one construction, so one ending per material is kept.
                el = el.DistinctBy(e => e.md).ToList();
                // Same-material straight joints are never attached, so they only appear as a
                // single starting joint.
                foreach (Joint j in js.Distinct().Where(x => x.Jt != JointType.Straight || x.Md1 != x.Md2))
                {
                    foreach (Ending e in el.Where(ex => ex.md == j.Md1))
                    {
                        Construction csn = new Construction(this);
                        switch (e.i)
                        {
                            case 1:
                                // The new construct lands at index Count of the copy, so the open
                                // port points there before the Add.
                                csn[IndexOf (e.c)].i1 = csn.Count;
                                break;
                            case 2:
                                csn[IndexOf (e.c)].i2 = csn.Count;
                                break;
                            case 3:
                                csn[IndexOf (e.c)].i3 = csn.Count;
                                break;
                        }
                        csn.Add(new Construct() { j = j, reverse = false, i1 = IndexOf (e.c) });
                        yield return csn;
                    }
                    // Endcaps and same-material joints offer no distinct second port to attach by.
                    if (j.Jt == JointType.Endcap || j.Md1 == j.Md2)
                        continue;
                    foreach (Ending e in el.Where (ex => ex.md == j.Md2))
                    {
                        Construction csn = new Construction(this);
                        switch (e.i)
                        {
                            case 1:
                                csn[IndexOf (e.c)].i1 = csn.Count;
                                break;
                            case 2:
                                csn[IndexOf (e.c)].i2 = csn.Count;
                                break;
                            case 3:
                                csn[IndexOf (e.c)].i3 = csn.Count;
                                break;
                        }
                        // reverse stays false; attaching by port 2 is recorded in i2 instead.
                        csn.Add(new Construct() { j = j, reverse = false, i2 = IndexOf (e.c) });
                        yield return csn;
                    }
                }
            }
            public bool Equals(Construction other)
            {
                return this.MDs().UnorderedEqual(other.MDs());
            }
        }
        /// <summary>
        /// Pipe pricing for one material in one sub-grid: piece length Lp, per-metre prices Pm and
        /// Ph, and the trench it is laid in.
        /// </summary>
        public class MatDiamFinance
        {
            private SubGrid _sg;
            private MaterialDiameter _md;
            private Trench _tr;
            private double _lp, _pm, _ph;
            /// <summary>
            /// Filled by CalcCosts: _l is the total pipe length in metres, _n and _nf the whole
            /// pieces.
            /// </summary>
            internal int _n, _nf;
            internal double _l;
            public double Lp { get { return _lp; } set { _lp = value; } }
            public double Pm { get { return _pm; } set { _pm = value; } }
            public double Ph { get { return _ph; } set { _ph = value; } }
            public SubGrid Sg { get { return _sg; } }
            public MaterialDiameter Md { get { return _md; } }
            public Trench Tr { get { return _tr; } set { _tr = value; } }
            public double L { get { return _l; } }
            /// <summary>
            /// Costs come from the counted length: 120 m at Pm 4.5 gives Cm 540; Ct throws if no
            /// trench is set.
            /// </summary>
            public double Cm { get { return _l*_pm; } }
            public double Ch { get { return _l*_ph; } }
            public double Ct { get { return _l*_tr.P; } }
            /// <summary>
            /// Ct is left out; trench cost is summed through Trench.Cs instead.
            /// </summary>
            public double Cs { get { return Cm + Ch; } }
            public MatDiamFinance(SubGrid sg, MaterialDiameter md)
            {
                _sg = sg;
                _md = md;
            }
        }

        /// <summary>
        /// A priced fitting between two materials of a sub-grid; with Md1 equal to Md2 and type
        /// Straight it is the coupler counted per pipe piece.
        /// </summary>
        public class Joint
        {
            private JointType _jt;
            
            private SubGrid _sg;
            private MaterialDiameter _md1;
            private MaterialDiameter _md2;
            private double _pm, _pc;
            /// <summary>
            /// Starts true; FindSolution only uses joints that are still available.
            /// </summary>
            public bool IsAvailable { get; set; }

            internal int _n;
            public double Pm { get { return _pm; } set { _pm = value; } }
            public double Pc { get { return _pc; } set { _pc = value; } }
            /// <summary>
            /// Price of one piece, Pm plus Pc; Cs multiplies by the count _n set in CalcCosts.
            /// </summary>
            public double Ps { get { return _pc + _pm; } }
            public SubGrid Sg { get { return _sg; } }
            public MaterialDiameter Md1 { get { return _md1; } }
            public MaterialDiameter Md2 { get { return _md2; } }
            public JointType Jt { get { return _jt; } }
            public double N { get { return _n; } }
            public double Cm { get { return _n * _pm; } }
            public double Cc { get { return _n * _pc; } }
            public double Cs { get { return Cm+Cc; } }
            public Joint(SubGrid sg, MaterialDiameter md1,MaterialDiameter md2, JointType jt)
            {
                this._sg = sg;
                this._md1 = md1;
                this._md2 = md2;
                this._jt = jt;
                this.IsAvailable = true;
            }
            /// <summary>
            /// Letters match the template's joint codes; endcaps show only Md1.
            /// </summary>
            public override string ToString()
            {
                string jts;
                switch (this.Jt)
                {
                    case JointType.Endcap:
                        jts = "C ";
                        break;
                    case JointType.Straight:
                        jts = "S ";
                        break;
                    case JointType.Elbow:
                        jts = "E ";
                        break;
                    default:
                        jts = "B ";
                        break;
                }
                if (Jt == Finance.JointType.Endcap)
                    return jts + Md1;
                return jts + Md1 + " x " + Md2;
            }
        }

        /// <summary>
        /// A trench type with price P per metre; CalcCosts sets _l, so 80 m at P 12 gives Cs 960.
        /// </summary>
        public class Trench
        {
            private string _id;
            private double _p;
            internal double _l;
            public string Id { get { return _id; } set { _id = value; } }
            public double P { get { return _p; } set { _p = value; } }
            public double L { get { return _l; } }
            public double Cs { get { return _l * _p; } }
            public Trench This {get{ return this; } }
        }
    }

}
