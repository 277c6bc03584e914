// Stand-in for ALGLIB (not served by any package registry): the nonlinear conjugate gradient
// minimiser (mincg) and the minimiser under bounds and linear constraints (minbleic) the program
// calls, with analytic or numerical gradients.
using System;
using System.Linq;

public static partial class alglib
{
    public delegate void ndimensional_func(double[] arg, ref double func, object obj);
    public delegate void ndimensional_grad(double[] arg, ref double func, double[] grad, object obj);
    public delegate void ndimensional_rep(double[] arg, double func, object obj);

    /// <summary>What a minimiser did: iterations, function evaluations and why it stopped
    /// (1 function change, 2 step, 4 gradient, 5 iteration limit).</summary>
    public class optreport
    {
        public int iterationscount;
        public int nfev;
        public int terminationtype;
    }

    public class mincgreport : optreport { }
    public class minbleicreport : optreport { }

    /// <summary>Problem, stopping conditions and result of one minimisation.</summary>
    public class optstate
    {
        internal double[] x;
        internal double diffstep;       // 0: the caller gives the gradient
        internal double epsg, epsf, epsx;
        internal int maxits;
        internal double stpmax;
        internal double[] bndl, bndu;
        internal double[,] c;
        internal int[] ct;
        internal optreport report;
    }

    public class mincgstate : optstate { }
    public class minbleicstate : optstate { }

    public static void mincgcreate(double[] x, out mincgstate state)
    {
        state = new mincgstate { x = (double[])x.Clone() };
    }

    /// <summary>Gradient by central differences of step diffstep.</summary>
    public static void mincgcreatef(double[] x, double diffstep, out mincgstate state)
    {
        state = new mincgstate { x = (double[])x.Clone(), diffstep = diffstep };
    }

    /// <summary>Stops when the gradient norm is at most epsg, the function changes by at most
    /// epsf*max(|f|,1), the step is at most epsx, or after maxits iterations (0: no limit).</summary>
    public static void mincgsetcond(mincgstate state, double epsg, double epsf, double epsx, int maxits)
    {
        state.epsg = epsg; state.epsf = epsf; state.epsx = epsx; state.maxits = maxits;
    }

    /// <summary>Longest step of one iteration (0: unlimited).</summary>
    public static void mincgsetstpmax(mincgstate state, double stpmax)
    {
        state.stpmax = stpmax;
    }

    public static void mincgoptimize(mincgstate state, ndimensional_func func, ndimensional_rep rep, object obj)
    {
        Minimize(state, Numerical(func, state.diffstep), rep, obj, false);
    }

    public static void mincgoptimize(mincgstate state, ndimensional_grad grad, ndimensional_rep rep, object obj)
    {
        Minimize(state, grad, rep, obj, false);
    }

    public static void mincgresults(mincgstate state, out double[] x, out mincgreport rep)
    {
        x = (double[])state.x.Clone();
        rep = (mincgreport)state.report ?? new mincgreport();
    }

    /// <summary>Gradient by central differences of step diffstep.</summary>
    public static void minbleiccreatef(double[] x, double diffstep, out minbleicstate state)
    {
        state = new minbleicstate { x = (double[])x.Clone(), diffstep = diffstep };
    }

    /// <summary>Bounds per variable; an infinite bound is none.</summary>
    public static void minbleicsetbc(minbleicstate state, double[] bndl, double[] bndu)
    {
        state.bndl = (double[])bndl.Clone();
        state.bndu = (double[])bndu.Clone();
    }

    /// <summary>Rows c[i,0..n-1]·x compared with c[i,n]: ct[i] 0 equal, &gt;0 at least, &lt;0 at most.</summary>
    public static void minbleicsetlc(minbleicstate state, double[,] c, int[] ct)
    {
        state.c = (double[,])c.Clone();
        state.ct = (int[])ct.Clone();
    }

    public static void minbleicsetinnercond(minbleicstate state, double epsg, double epsf, double epsx)
    {
        state.epsg = epsg; state.epsf = epsf; state.epsx = epsx;
    }

    /// <summary>Step condition of the outer iterations; the tighter of this and the inner one holds.</summary>
    public static void minbleicsetoutercond(minbleicstate state, double epsx, double epsi)
    {
        if (state.epsx == 0 || (epsx > 0 && epsx < state.epsx)) state.epsx = epsx;
    }

    public static void minbleicsetmaxits(minbleicstate state, int maxits)
    {
        state.maxits = maxits;
    }

    public static void minbleicoptimize(minbleicstate state, ndimensional_func func, ndimensional_rep rep, object obj)
    {
        Minimize(state, Numerical(func, state.diffstep), rep, obj, true);
    }

    public static void minbleicresults(minbleicstate state, out double[] x, out minbleicreport rep)
    {
        x = (double[])state.x.Clone();
        rep = (minbleicreport)state.report ?? new minbleicreport();
    }

    private static ndimensional_grad Numerical(ndimensional_func func, double h)
    {
        if (h <= 0) throw new ArgumentException("The minimiser was created for a gradient function");
        return (double[] x, ref double f, double[] g, object obj) =>
        {
            func(x, ref f, obj);
            double[] xs = (double[])x.Clone();
            for (int i = 0; i < x.Length; i++)
            {
                double fp = 0, fm = 0;
                xs[i] = x[i] + h; func(xs, ref fp, obj);
                xs[i] = x[i] - h; func(xs, ref fm, obj);
                xs[i] = x[i];
                g[i] = (fp - fm) / (2 * h);
            }
        };
    }

    /// <summary>
    /// Polak-Ribière conjugate gradients with a backtracking line search; with constraints
    /// (projected) it takes projected gradient steps onto the feasible set instead.
    /// </summary>
    private static void Minimize(optstate s, ndimensional_grad grad, ndimensional_rep rep, object obj, bool projected)
    {
        int n = s.x.Length;
        var report = projected ? (optreport)new minbleicreport() : new mincgreport();
        s.report = report;
        double epsx = s.epsg == 0 && s.epsf == 0 && s.epsx == 0 && s.maxits == 0 ? 1e-6 : s.epsx;

        double[] x = projected ? Project(s, s.x) : (double[])s.x.Clone();
        double[] g = new double[n];
        double f = 0;
        grad(x, ref f, g, obj); report.nfev++;
        double[] d = g.Select(v => -v).ToArray();
        double[] gPrev = (double[])g.Clone();
        double t = 1.0 / Math.Max(1.0, Norm(g));

        while (true)
        {
            if (Norm(projected ? ProjectedGradient(s, x, g) : g) <= s.epsg) { report.terminationtype = 4; break; }
            if (s.maxits > 0 && report.iterationscount >= s.maxits) { report.terminationtype = 5; break; }
            if (!projected && Dot(d, g) >= 0) d = g.Select(v => -v).ToArray();   // restart downhill

            // longest allowed step along d; halve until the function drops enough, then double
            // while it drops further
            double dn = Norm(d);
            double tMax = s.stpmax > 0 ? s.stpmax / dn : double.MaxValue;
            t = Math.Min(t, tMax);
            double[] xn = null, gn = null;
            double fn = 0;
            bool accepted = false;
            for (int k = 0; k < 60 && !accepted; k++, t /= 2)
                accepted = TryStep(s, grad, obj, projected, x, f, g, d, t, report, out xn, out fn, out gn);
            if (accepted)
            {
                t *= 2;
                for (int k = 0; k < 30 && t * 2 <= tMax; k++)
                {
                    double[] xe, ge;
                    double fe;
                    if (!TryStep(s, grad, obj, projected, x, f, g, d, t * 2, report, out xe, out fe, out ge) || fe >= fn) break;
                    xn = xe; fn = fe; gn = ge; t *= 2;
                }
            }
            report.iterationscount++;
            if (!accepted) { report.terminationtype = 2; break; }

            double step = Norm(Subtract(xn, x));
            double change = Math.Abs(f - fn);
            double fScale = Math.Max(Math.Max(Math.Abs(f), Math.Abs(fn)), 1);
            x = xn; f = fn;
            gPrev = g; g = (double[])gn.Clone();
            if (rep != null) rep(x, f, obj);
            if (change <= s.epsf * fScale) { report.terminationtype = 1; break; }
            if (step <= epsx) { report.terminationtype = 2; break; }

            if (projected)
                d = g.Select(v => -v).ToArray();
            else
            {
                double beta = Math.Max(0, (Dot(g, g) - Dot(g, gPrev)) / Dot(gPrev, gPrev));
                for (int i = 0; i < n; i++) d[i] = -g[i] + beta * d[i];
            }
        }
        s.x = x;
    }

    /// <summary>Evaluates the step of length t along d; true when it lowers f enough (Armijo).</summary>
    private static bool TryStep(optstate s, ndimensional_grad grad, object obj, bool projected, double[] x, double f, double[] g,
        double[] d, double t, optreport report, out double[] xn, out double fn, out double[] gn)
    {
        xn = Step(x, d, t);
        if (projected) xn = Project(s, xn);
        gn = new double[x.Length];
        fn = 0;
        grad(xn, ref fn, gn, obj); report.nfev++;
        double decrease = projected ? 1e-4 * Dot(g, Subtract(x, xn)) : -1e-4 * t * Dot(g, d);
        return !double.IsNaN(fn) && fn <= f - decrease;
    }

    /// <summary>The move that one unit gradient step makes on the feasible set, per unit.</summary>
    private static double[] ProjectedGradient(optstate s, double[] x, double[] g)
    {
        const double h = 1e-8;
        double[] moved = Project(s, Step(x, g, -h));
        return Subtract(x, moved).Select(v => v / h).ToArray();
    }

    /// <summary>
    /// Nearest point within the bounds that meets the linear constraints: for each row the
    /// projection onto bounds and row, x = clip(y - λa), with λ found by bisection; rows are
    /// taken in turn until the point settles.
    /// </summary>
    private static double[] Project(optstate s, double[] y)
    {
        int n = y.Length;
        double[] x = Clip(s, y);
        int rows = s.c == null ? 0 : s.c.GetLength(0);
        for (int pass = 0; pass < (rows > 1 ? 100 : 1); pass++)
        {
            double moved = 0;
            for (int r = 0; r < rows; r++)
            {
                double[] a = Enumerable.Range(0, n).Select(i => s.c[r, i]).ToArray();
                double b = s.c[r, n];
                double residue = Dot(a, x) - b;
                if (Dot(a, a) == 0 || (s.ct[r] > 0 && residue >= 0) || (s.ct[r] < 0 && residue <= 0)) continue;
                double[] start = (double[])x.Clone();
                Func<double, double> miss = l => Dot(a, Clip(s, Step(start, a, -l))) - b;   // falls as λ grows
                double lo = -1, hi = 1;
                for (int k = 0; k < 200 && miss(lo) < 0; k++) lo *= 2;
                for (int k = 0; k < 200 && miss(hi) > 0; k++) hi *= 2;
                for (int k = 0; k < 200; k++)
                {
                    double mid = (lo + hi) / 2;
                    if (miss(mid) > 0) lo = mid; else hi = mid;
                }
                x = Clip(s, Step(start, a, -(lo + hi) / 2));
                moved += Norm(Subtract(x, start));
            }
            if (moved < 1e-12) break;
        }
        return x;
    }

    private static double[] Clip(optstate s, double[] y)
    {
        double[] x = (double[])y.Clone();
        if (s.bndl == null) return x;
        for (int i = 0; i < x.Length; i++)
            x[i] = Math.Min(Math.Max(x[i], s.bndl[i]), s.bndu[i]);
        return x;
    }

    private static double[] Step(double[] x, double[] d, double t)
    {
        return x.Select((v, i) => v + t * d[i]).ToArray();
    }

    private static double[] Subtract(double[] a, double[] b)
    {
        return a.Select((v, i) => v - b[i]).ToArray();
    }

    private static double Dot(double[] a, double[] b)
    {
        double sum = 0;
        for (int i = 0; i < a.Length; i++) sum += a[i] * b[i];
        return sum;
    }

    private static double Norm(double[] a)
    {
        return Math.Sqrt(Dot(a, a));
    }
}
