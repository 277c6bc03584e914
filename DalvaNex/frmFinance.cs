/*
 * A form that works out pipe network costs for a Grid and lays out a joint arrangement. All its
 * grids, combos and binding sources hang off one Finance instance, created in Load. The user
 * checks subgrids, runs CalcCosts on a worker thread and reads length, cost and price tables. A
 * template is imported or exported as text lines. On the node design tab, the user picks up to
 * five material diameters into Target, asks Finance for a Solution and sees it priced as text and
 * drawn as a diagram. MyGrid must be assigned before the form loads, and the flag calculating
 * stops the other actions from running while a calculation is in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExtensionMethods;
using System.Xml.Linq;
using DalvaNex;

namespace DalvaNex
{
    public partial class frmFinance : Form
    {
        /// <summary>
        /// Source of subgrids and the argument passed to Generate, Initialize and FindSolution. The
        /// caller must set it before Show, because Load reads it at once.
        /// </summary>
        public Grid MyGrid;
        private Finance MyFinance;
        /// <summary>
        /// Starts true, but Load calls btnFilter_Click, which flips it. The form therefore opens
        /// with every row visible.
        /// </summary>
        private bool filtered = true;
        /// <summary>
        /// Set for the whole CalcCosts run. Handlers reachable through Application.DoEvents check
        /// it and return early.
        /// </summary>
        private bool calculating = false;
        /// <summary>
        /// Material diameters picked in cbMD0..cbMD4, in combo order. nudNpipes_ValueChanged
        /// rebuilds it; cbMD_SelectedIndexChanged only overwrites slots that already exist.
        /// </summary>
        private List<MaterialDiameter> Target = new List<MaterialDiameter>();
        /// <summary>
        /// Indexable list of constructs. The i1, i2 and i3 of each construct are indexes into this
        /// same list, with negative meaning an open end; painting and the text report read it.
        /// </summary>
        private Finance.Construction Solution = new Finance.Construction();
        public frmFinance()
        {
            // Must come first, because the binding sources and grids passed below are created
            // there.
            InitializeComponent();
            jointsBindingSource.FollowMemberOf("Joints", dgvJoints, dgvJointsP);
            matDiamFinsBindingSource.FollowMemberOf("MatDiamFins", dgvMatDiamFin, dgvMatDiamFinP);
            trenchesBindingSource.FollowMemberOf("Trenches", dgvTrenches, dgvTrenchesP);
            trenchesBindingSource1.FollowMemberOf("Trenches");
            unresolvedMDsBindingSource.FollowMemberOf("UnresolvedMDs", dgvUnresolved);
            availableMDsBindingSource.FollowMemberOf("AvailableMDs", dgvAvailable);
        }
        private void frmFinance_Load(object sender, EventArgs e)
        {
            // The checked list holds the SubGrid objects themselves, so CheckedItems can be cast
            // straight back to SubGrid later.
            clbSubGrids.Items.AddRange(MyGrid.SubGrids.ToArray());
            MyFinance = new Finance();
            // Replaces the design-time type with a live instance, so every child binding source
            // now lists that Finance object's collections.
            financeBindingSource.DataSource = MyFinance;

            // filtered is true here, so this call turns filtering off and sets the button text for
            // the unfiltered state.
            btnFilter_Click(null, null);

            tsslComplete.Text = Properties.Messages.frmFinance01;

            // Swaps the designer's Capacity and Count columns for a single column with no property
            // name; dgvAvailable_CellFormatting fills in its text.
            dgvAvailable.Columns.Clear();
            dgvAvailable.Columns.Add("colMDsA", Properties.Messages.frmFinance02);
            dgvAvailable.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvUnresolved.Columns.Clear();
            dgvUnresolved.Columns.Add("colMDsU", Properties.Messages.frmFinance03);
            dgvUnresolved.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        }
        /// <summary>
        /// Gathers pipelines from the checked subgrids, runs the cost calculation off the UI thread
        /// and then refreshes every bound view and the status bar.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (calculating) return;
            var p = new List<Pipeline>();
            foreach (SubGrid sg in clbSubGrids.CheckedItems)
            {
                // Which pipelines count depends on the radio group. All pipelines, only those in
                // Design state, or (the third option) the pipelines currently selected in the view
                // whose parent is this subgrid.
                if (rbAllPipes.Checked)
                {
                    p.AddRange(sg.Pipelines);
                }
                else if (rbInDesign.Checked)
                {
                    p.AddRange(sg.Pipelines.Where(p0 => { return (p0.state == Pipeline.eState.Design); }));
                }
                else
                {
                    p.AddRange(ViewInterface.SelectedItems.Where(i => { return ((i is Pipeline) && (i.Parent == sg)); }).Select(i => { return i as Pipeline; }));
                }
            }
            // Each checked subgrid needs at least two qt entries, and at least one of them with a
            // non-empty lp. Otherwise the whole run stops before any thread starts. With no
            // subgrid checked, the run goes ahead with an empty list.
            foreach (SubGrid sg in clbSubGrids.CheckedItems)
            {
                if (sg.qt.Count < 2 || sg.qt.All(n => (n.lp.Count == 0)))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Messages.frmFinance12);
                    return;
                }
            }
            if (rbAngles.Checked) System.Windows.Forms.MessageBox.Show(Properties.Messages.frmFinance04);

            calculating = true;
            Cursor = Cursors.WaitCursor;

            Thread t = null;
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            // CalcCosts receives an object array holding the pipeline list and a mode flag, 1 when
            // rbAngles is checked and 0 otherwise.
            t = new Thread(new ParameterizedThreadStart(MyFinance.CalcCosts));
            t.Start(new object[] { p, (rbAngles.Checked ? 1 : 0) });
            // Join(200) wakes every 200 ms to show the elapsed mm:ss and MyFinance.Status.
            // DoEvents keeps the window painting, which is why the calculating flag is needed.
            while (!t.Join(200))
            {
                tsslComplete.Text = sw.Elapsed.ToString(@"mm\:ss") + " " + MyFinance.Status;
                Application.DoEvents();
            }

            calculating = false;
            Cursor = Cursors.Default;

            // The calculation changed the Finance collections in place, so the grids are told to
            // read them again.
            financeBindingSource.ResetBindings(false);

            // Pre-flipping makes the next call flip it back, so the current filter state is kept
            // and only reapplied to the new rows. For example, true becomes false, the click makes
            // it true, and rows with zero length or count are hidden again.
            filtered = !filtered;
            btnFilter_Click(null, null);

            tsslComplete.Text = MyFinance.Complete ? Properties.Messages.frmFinance05 : Properties.Messages.frmFinance06;
            // The total is shown with no decimals, for example 12345.6 as "12,346" in a culture
            // that uses commas.
            tsslFinance.Text = Properties.Messages.frmFinance07 + MyFinance.TotalCost().ToString("N0");
        }
        private void btnAllSubgrids_Click(object sender, EventArgs e)
        {
            if (clbSubGrids.Items.Count == 0) return;
            // Acts as a toggle: if every item is checked, all are unchecked; otherwise all are
            // checked.
            if (clbSubGrids.CheckedItems.Count == clbSubGrids.Items.Count)
                for (int i = 0; i < clbSubGrids.Items.Count; i++) clbSubGrids.SetItemChecked(i, false);
            else
                for (int i = 0; i < clbSubGrids.Items.Count; i++) clbSubGrids.SetItemChecked(i, true);
            tsslComplete.Text = Properties.Messages.frmFinance01;
        }
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            if (calculating) return;
            // Rebuilds Finance data from the grid; ResetBindings then pushes the new lists to all
            // grids and combos.
            MyFinance.Generate(MyGrid);
            financeBindingSource.ResetBindings(false);
            tsslComplete.Text = Properties.Messages.frmFinance01;
        }
        private void btnInitialize_Click(object sender, EventArgs e)
        {
            if (calculating) return;
            MyFinance.Initialize(MyGrid);
            financeBindingSource.ResetBindings(false);
            tsslComplete.Text = Properties.Messages.frmFinance01;
        }
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (calculating) return;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            // Keeps both dialogs on the same file, so a later export offers the imported name.
            saveFileDialog1.FileName = openFileDialog1.FileName;

            using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
            {
                // Splitting on both CR and LF with empty entries removed turns CRLF endings into
                // single breaks and drops blank lines. The lines go into the static
                // Finance.Sjablone before Initialize runs, so Initialize is given the new
                // template.
                Finance.Sjablone = sr.ReadToEnd().Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                MyFinance.Initialize(MyGrid);
                financeBindingSource.ResetBindings(false);
                tsslComplete.Text = Properties.Messages.frmFinance01;
            }
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            // Mirrors the import step, so the next import starts at the file just saved.
            openFileDialog1.FileName = saveFileDialog1.FileName;

            using (StreamWriter sw = new StreamWriter(openFileDialog1.FileName))
            {
                // Writes the static template lines back one per line, so an export right after an
                // import reproduces the file without its blank lines.
                foreach (var s in Finance.Sjablone)
                    sw.WriteLine(s);
                tsslComplete.Text = @"Sjablone saved";
            }
        }
        /// <summary>
        /// Toggles filtered and hides or shows rows: material-diameter rows with L of 0 and joint
        /// rows with N of 0. Only the cost tab grids are affected; the price tab grids always show
        /// every row.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            filtered = !filtered;

            // A row holding the currency manager's current position cannot be hidden, so binding
            // is suspended while row visibility changes.
            matDiamFinsBindingSource.CurrencyManager.SuspendBinding();
            foreach (DataGridViewRow row in dgvMatDiamFin.Rows)
                row.Visible = !filtered || ((row.DataBoundItem as Finance.MatDiamFinance).L > 0);
            matDiamFinsBindingSource.CurrencyManager.ResumeBinding();

            jointsBindingSource.CurrencyManager.SuspendBinding();
            foreach (DataGridViewRow row in dgvJoints.Rows)
                row.Visible = !filtered || ((row.DataBoundItem as Finance.Joint).N > 0);
            jointsBindingSource.CurrencyManager.ResumeBinding();

            btnFilter.Text = filtered ? Properties.Messages.frmFinance08 : Properties.Messages.frmFinance09;
        }
        /// <summary>
        /// Any change to the subgrid choice marks earlier results as stale by restoring the status
        /// message.
        /// </summary>
        private void clbSubGrids_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            tsslComplete.Text = Properties.Messages.frmFinance01;
        }
        private void NotCalculated(object sender, EventArgs e)
        {
            tsslComplete.Text = Properties.Messages.frmFinance01;
        }
        private void tcFinance_Selected(object sender, TabControlEventArgs e)
        {
            // Entering the node design tab rebuilds the subgrid list from the current check marks.
            // It also refreshes the diameter combos for the first subgrid and rebuilds Target.
            if (e.TabPage == tpNodeDesign)
            {
                cbSubGrid.Items.Clear();
                foreach (var sg in clbSubGrids.CheckedItems) cbSubGrid.Items.Add(sg);
                if (cbSubGrid.Items.Count > 0) cbSubGrid.SelectedIndex = 0;
                cbSubGrid_SelectionChangeCommitted(null, null);
                nudNpipes_ValueChanged(null, null);
            }
        }
        private void cbSubGrid_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Each combo gets its own list, so the five do not share one currency manager and can
            // hold different selections. Sg is compared to SelectedItem by reference, so with
            // nothing selected only rows whose Sg is null match.
            cbMD0.DataSource = MyFinance.MatDiamFins.Where(mdf => mdf.Sg == cbSubGrid.SelectedItem).ToList();
            cbMD1.DataSource = MyFinance.MatDiamFins.Where(mdf => mdf.Sg == cbSubGrid.SelectedItem).ToList();
            cbMD2.DataSource = MyFinance.MatDiamFins.Where(mdf => mdf.Sg == cbSubGrid.SelectedItem).ToList();
            cbMD3.DataSource = MyFinance.MatDiamFins.Where(mdf => mdf.Sg == cbSubGrid.SelectedItem).ToList();
            cbMD4.DataSource = MyFinance.MatDiamFins.Where(mdf => mdf.Sg == cbSubGrid.SelectedItem).ToList();
        }
        private void nudNpipes_ValueChanged(object sender, EventArgs e)
        {
            // Shows one combo per pipe; for example, a value of 3 shows cbMD0, cbMD1 and cbMD2.
            cbMD1.Visible = nudNpipes.Value > 1;
            cbMD2.Visible = nudNpipes.Value > 2;
            cbMD3.Visible = nudNpipes.Value > 3;
            cbMD4.Visible = nudNpipes.Value > 4;

            // A combo with no selection is skipped, so later picks move down a slot. Target can
            // therefore end up shorter than the number of pipes.
            Target.Clear();
            if ((nudNpipes.Value > 0) && (cbMD0.SelectedItem != null)) Target.Add((cbMD0.SelectedItem as Finance.MatDiamFinance).Md);
            if ((nudNpipes.Value > 1) && (cbMD1.SelectedItem != null)) Target.Add((cbMD1.SelectedItem as Finance.MatDiamFinance).Md);
            if ((nudNpipes.Value > 2) && (cbMD2.SelectedItem != null)) Target.Add((cbMD2.SelectedItem as Finance.MatDiamFinance).Md);
            if ((nudNpipes.Value > 3) && (cbMD3.SelectedItem != null)) Target.Add((cbMD3.SelectedItem as Finance.MatDiamFinance).Md);
            if ((nudNpipes.Value > 4) && (cbMD4.SelectedItem != null)) Target.Add((cbMD4.SelectedItem as Finance.MatDiamFinance).Md);

            cbMD_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Turns an offset a quarter-turn at a time by o modulo 4. In screen coordinates, with y
        /// pointing down, each step is counterclockwise. For example, o=1 maps (10,0) to (0,-10),
        /// which points straight up.
        /// </summary>
        private SizeF Rotate(int o, SizeF s)
        {
            switch (o % 4)
            {
                case 1: return new SizeF(s.Height, -s.Width);
                case 2: return new SizeF(-s.Width, -s.Height);
                case 3: return new SizeF(-s.Height, s.Width);
                default: return s;
            }
        }
        /// <summary>
        /// ResetTransform drops any transform already on the Graphics. The text is rotated about
        /// its own top-left corner and then moved to p, and Save and Restore bring back the
        /// caller's state.
        /// </summary>
        private void DrawRotatedTextAt(Graphics gr, float angle, string txt, Font font, Brush brush, PointF p)
        {
            var state = gr.Save();
            gr.ResetTransform();
            gr.RotateTransform(angle);
            gr.TranslateTransform(p.X, p.Y, MatrixOrder.Append);
            gr.DrawString(txt, font, brush, 0f, 0f);
            gr.Restore(state);
        }
        /// <summary>
        /// Draws one joint at p with arms of length ll/2 along direction o. Line width comes from
        /// dlt for each material diameter, and a 6-by-6 circle marks every arm whose neighbour
        /// index is negative.
        /// </summary>
        private void DrawConstruct(Graphics g, Finance.Construct c, PointF p, int o, float ll, Dictionary<MaterialDiameter, float> dlt)
        {
            SizeF l2 = new SizeF(ll / 2f, 0);
            SizeF l4 = new SizeF(ll / 4f, 0);

            var pen = new Pen(Color.Black, 3f);
            var pen2 = new Pen(Color.Black);
            SizeF s = new SizeF(3, 3);
            // Arm layout by joint type: an Endcap has an arm behind p (the i1 side). A Straight
            // has i1 behind and i2 ahead. A Branch has i1 behind, i3 ahead and i2 a quarter-turn
            // to the side.
            switch (c.j.Jt)
            {
                case Finance.JointType.Endcap:
                    pen.Color = Color.DarkBlue; pen.Width = dlt[c.j.Md1];
                    g.DrawLine(pen, p, p - Rotate(o, l2));
                    g.DrawLine(pen, p, p + Rotate(o + 2, l4));
                    break;
                case Finance.JointType.Straight:
                    pen.Color = Color.LightBlue; pen.Width = dlt[c.j.Md1];
                    g.DrawLine(pen, p, p - Rotate(o, l2));
                    pen.Width = dlt[c.j.Md2];
                    g.DrawLine(pen, p, p + Rotate(o, l2));
                    break;
                case Finance.JointType.Branch:
                    pen.Color = Color.Blue; pen.Width = dlt[c.j.Md1];
                    g.DrawLine(pen, p, p - Rotate(o, l2));
                    pen.Width = dlt[c.j.Md2];
                    g.DrawLine(pen, p, p + Rotate(o + 1, l2));
                    pen.Width = dlt[c.j.Md1];
                    g.DrawLine(pen, p, p + Rotate(o, l2));
                    break;
            }
            switch (c.j.Jt)
            {
                case Finance.JointType.Endcap:
                    // s is 3 by 3, so p-minus-s with size s+s centres a 6-pixel circle on the arm
                    // end.
                    if (c.i1 < 0) g.DrawEllipse(pen2, new RectangleF(p - Rotate(o, l2) - s, s + s));
                    break;
                case Finance.JointType.Straight:
                    if (c.i1 < 0) g.DrawEllipse(pen2, new RectangleF(p - Rotate(o, l2) - s, s + s));
                    if (c.i2 < 0) g.DrawEllipse(pen2, new RectangleF(p + Rotate(o, l2) - s, s + s));
                    break;
                case Finance.JointType.Branch:
                    if (c.i1 < 0) g.DrawEllipse(pen2, new RectangleF(p - Rotate(o, l2) - s, s + s));
                    if (c.i3 < 0) g.DrawEllipse(pen2, new RectangleF(p + Rotate(o, l2) - s, s + s));
                    if (c.i2 < 0) g.DrawEllipse(pen2, new RectangleF(p + Rotate(o + 1, l2) - s, s + s));
                    break;
            }

            string txt = c.j.Md1.name;
            // Half the text width, turned like the arms, centres the Md1 label on p along the arm
            // direction. The -90*o degrees keep it parallel to that arm.
            SizeF sf = g.MeasureString(txt, Font);
            sf = new SizeF(sf.Width / 2f, 0);

            sf = Rotate(o, sf);

            DrawRotatedTextAt(g, -90 * o, txt, Font, Brushes.Gray, p - sf);
        }
        private void pbNodeDesign_Paint(object sender, PaintEventArgs e)
        {
            // Places the Solution constructs by walking their links from the first one, which sits
            // at the centre facing direction 0. Each one is drawn as it is taken.
            if (Solution.Count == 0) return;

            // Line widths rank the diameters used, from thinnest to thickest, starting at 2 and
            // growing by 1.5. For example, three diameters get 2, 3.5 and 5.
            var Mds = Solution.SelectMany(c => new List<MaterialDiameter>() { c.j.Md1, c.j.Md2 }).Distinct().OrderBy(md => md.diameter.m).ToList();
            var Dlt = new Dictionary<MaterialDiameter, float>();
            float f = 2;
            foreach (var Md in Mds) { Dlt[Md] = f; f += 1.5f; }

            var g = e.Graphics;

            float ll = pbNodeDesign.Width * 0.15f;

            // Here l2 is the full arm length ll, twice the half-length used in DrawConstruct. Two
            // neighbours therefore sit ll apart and their arms meet halfway.
            SizeF l2 = new SizeF(ll, 0);
            PointF p0 = new PointF(pbNodeDesign.Width * .5f, pbNodeDesign.Height * .5f);

            var cs = new Dictionary<Finance.Construct, Tuple<PointF, int>>();
            // An orientation of -1 means not yet placed. A construct that no link reaches keeps -1
            // and is never drawn.
            foreach (var c in Solution) cs[c] = new Tuple<PointF, int>(PointF.Empty, -1);

            cs[Solution[0]] = new Tuple<PointF, int>(p0, 0);

            // Repeats while any placed, undrawn construct remains. Removing each one after drawing
            // it means it is drawn once and is never repositioned.
            while (cs.ToList().FindIndex(kv => kv.Value.Item2 >= 0) >= 0)
            {
                var kv = cs.ToList().Find(kv0 => kv0.Value.Item2 >= 0);

                var c = kv.Key;
                var p = kv.Value.Item1;
                int o = kv.Value.Item2;

                cs.Remove(c);

                DrawConstruct(g, c, p, o, ll, Dlt);

                Finance.Construct c2 = null;
                // The neighbour is turned so that its port pointing back lands on the shared end.
                // For example, with c at p facing o, a neighbour linked by its own i1 goes to q =
                // p - Rotate(o,ll) with orientation o+2. Its i1 arm then ends at q +
                // Rotate(o,ll/2) = p - Rotate(o,ll/2), the end of c's i1 arm.
                if (c.i1 >= 0 && cs.ContainsKey(Solution[c.i1]))
                {
                    c2 = Solution[c.i1];
                    if (c2.i1 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p - Rotate(o, l2), o + 2);
                    else if (c2.j.Jt == Finance.JointType.Straight && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p - Rotate(o, l2), o);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i3 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p - Rotate(o, l2), o);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p - Rotate(o, l2), o + 3);
                }
                // Only a Straight has an i2 arm straight ahead; a Branch's i2 is the side arm,
                // handled further down.
                if (c.i2 >= 0 && c.j.Jt == Finance.JointType.Straight && cs.ContainsKey(Solution[c.i2]))
                {
                    c2 = Solution[c.i2];
                    if (c2.i1 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o);
                    else if (c2.j.Jt == Finance.JointType.Straight && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 2);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i3 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 2);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 1);
                }
                // A Branch's i3 arm points ahead, like a Straight's i2, so the same placements
                // apply.
                if (c.i3 >= 0 && c.j.Jt == Finance.JointType.Branch && cs.ContainsKey(Solution[c.i3]))
                {
                    c2 = Solution[c.i3];
                    if (c2.i1 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o);
                    else if (c2.j.Jt == Finance.JointType.Straight && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 2);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i3 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 2);
                    else if (c2.j.Jt == Finance.JointType.Branch && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o, l2), o + 1);
                }
                // The side arm of a Branch points along o+1. A neighbour linked by its i1 takes
                // orientation o+1, and one linked by an opposite arm takes o+3.
                if (c.i2 >= 0)
                {
                    if (c.j.Jt == Finance.JointType.Branch)
                    {
                        if (cs.ContainsKey(Solution[c.i2]))
                        {
                            c2 = Solution[c.i2];
                            if (c2.i1 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o + 1, l2), o + 1);
                            else if (c2.j.Jt == Finance.JointType.Straight && c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o + 1, l2), o + 3);
                            else if (c2.j.Jt == Finance.JointType.Branch && c2.i3 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o + 1, l2), o + 3);
                            else if (c2.j.Jt == Finance.JointType.Branch)
                                if (c2.i2 == Solution.IndexOf(c)) cs[c2] = new Tuple<PointF, int>(p + Rotate(o + 1, l2), o + 2);
                        }
                    }
                }
            }
        }
        private void cbMD_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the slot belonging to the combo that changed is overwritten, and only if Target
            // already has that slot. This handler never adds new entries.
            if ((sender == cbMD0) && (Target.Count > 0) && (cbMD0.SelectedItem != null)) Target[0] = (cbMD0.SelectedItem as Finance.MatDiamFinance).Md;
            if ((sender == cbMD1) && (Target.Count > 1) && (cbMD1.SelectedItem != null)) Target[1] = (cbMD1.SelectedItem as Finance.MatDiamFinance).Md;
            if ((sender == cbMD2) && (Target.Count > 2) && (cbMD2.SelectedItem != null)) Target[2] = (cbMD2.SelectedItem as Finance.MatDiamFinance).Md;
            if ((sender == cbMD3) && (Target.Count > 3) && (cbMD3.SelectedItem != null)) Target[3] = (cbMD3.SelectedItem as Finance.MatDiamFinance).Md;
            if ((sender == cbMD4) && (Target.Count > 4) && (cbMD4.SelectedItem != null)) Target[4] = (cbMD4.SelectedItem as Finance.MatDiamFinance).Md;
        }
        private void btnFindSolution_Click(object sender, EventArgs e)
        {
            // FindSolution receives the chosen subgrid and the current Target list.
            Solution= MyFinance.FindSolution(cbSubGrid.SelectedItem as SubGrid, Target);
            pbNodeDesign.Invalidate();
            rtbNodeDesign.Clear();
            if (Solution.Count > 0)
            {

                // The header line carries the total of Pm plus Pc over all constructs, and each
                // following line prices one joint. For example, Pm 12.5 and Pc 3 print as "
                // 15.50€", padded to 7 characters.
                StringBuilder sb = new StringBuilder(Properties.Messages.frmFinance10.PadRight(20) + "\t" + Solution.Sum(c => c.j.Pm + c.j.Pc).ToString("F2").PadLeft(7) + "€\n");
                foreach (var c in Solution)
                    sb.Append(c.j.ToString().PadRight(20) + "\t" + (c.j.Pm + c.j.Pc).ToString("F2").PadLeft(7) + "€\n");
                rtbNodeDesign.Text = sb.ToString();
            }
            else
                rtbNodeDesign.Text = Properties.Messages.frmFinance11;
            pbNodeDesign.Invalidate();
        }
        /// <summary>
        /// Shared by both node design grids. A row bound to a list of material diameters is shown
        /// as their names joined by spaces, for example "A B " for two entries.
        /// </summary>
        private void dgvAvailable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) return;
            List<MaterialDiameter> lmd = dgv.Rows[e.RowIndex].DataBoundItem as List<MaterialDiameter>;
            if (lmd == null) return;
            string str = "";
            foreach (var md0 in lmd) str += md0.name + " ";
            e.Value = str;
        }
        /// <summary>
        /// Clicking a row in either node grid loads its diameters into the combos and searches at
        /// once. Header clicks (row -1) are ignored, and only lists of 1 to 5 entries fit the five
        /// combos.
        /// </summary>
        private void dgvAvailable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) return;
            if (e.RowIndex < 0) return;
            List<MaterialDiameter> lmd = dgv.Rows[e.RowIndex].DataBoundItem as List<MaterialDiameter>;
            if (lmd == null) return;
            if ((lmd.Count > 5) || (lmd.Count <= 0)) return;

            // Sets how many combos are shown. Each SelectedValue below is matched against the
            // combo's Md values; a change raises cbMD_SelectedIndexChanged, which writes that slot
            // into Target.
            nudNpipes.Value = lmd.Count;
            bool found = true;
            // A diameter missing from the combo's list leaves SelectedIndex at -1 and marks the
            // set as not found.
            if (lmd.Count > 0) { cbMD0.SelectedValue = lmd[0]; if (cbMD0.SelectedIndex < 0) found = false; }
            if (lmd.Count > 1) { cbMD1.SelectedValue = lmd[1]; if (cbMD1.SelectedIndex < 0) found = false; }
            if (lmd.Count > 2) { cbMD2.SelectedValue = lmd[2]; if (cbMD2.SelectedIndex < 0) found = false; }
            if (lmd.Count > 3) { cbMD3.SelectedValue = lmd[3]; if (cbMD3.SelectedIndex < 0) found = false; }
            if (lmd.Count > 4) { cbMD4.SelectedValue = lmd[4]; if (cbMD4.SelectedIndex < 0) found = false; }

            if (found)
                btnFindSolution_Click(null, null);
            else
            {
                // When a diameter cannot be selected, the old drawing and text are cleared instead
                // of running a search on a partial set.
                Solution.Clear();
                rtbNodeDesign.Text = Properties.Messages.frmFinance11;
                pbNodeDesign.Invalidate();
            }
        }
        private void tpNodeDesign_Resize(object sender, EventArgs e)
        {
            // Splits the tab height between the two grids with 2-pixel gaps. For example, a height
            // of 400 gives each grid 198, with dgvUnresolved starting 2 pixels below dgvAvailable.
            // The picture box fills the width up to 2 pixels left of the grids.
            dgvAvailable.Height = tpNodeDesign.Height / 2 - 2;
            dgvUnresolved.Height = tpNodeDesign.Height / 2 - 2;
            dgvUnresolved.Top = dgvAvailable.Bottom + 2;

            pbNodeDesign.Width = dgvAvailable.Left - 2 - pbNodeDesign.Left;
        }
        /// <summary>
        /// Shared by three buttons; the sender picks the joint type: btnDeselectT for Branch,
        /// btnDeselectE for Endcap, btnDeselectP for Straight. Joints are only ever marked
        /// unavailable here, never made available again.
        /// </summary>
        private void btnDeselect(object sender, EventArgs e)
        {
            // Goes through every item in the binding source, including joints whose rows the
            // filter has hidden.
            foreach (Finance.Joint j in jointsBindingSource)
            {
                if (sender == btnDeselectT)
                {
                    if (j.Jt == Finance.JointType.Branch) j.IsAvailable = false;
                }
                if (sender == btnDeselectE)
                {
                    if (j.Jt == Finance.JointType.Endcap) j.IsAvailable = false;
                }
                if (sender == btnDeselectP)
                {
                    if (j.Jt == Finance.JointType.Straight) j.IsAvailable = false;
                }
            }

            // IsAvailable was changed on the objects directly, so both joint grids are told to
            // refresh.
            jointsBindingSource.ResetBindings(false);
        }
    }
}
