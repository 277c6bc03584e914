/*
 * Fits each profile consumer's yearly consumption so that grid calculations reproduce measured
 * pressures. Optimize bins each measurement's temperature and matches it to the nearest qualifying
 * knp. It then runs ALGLIB's conjugate-gradient minimizer on log consumptions, with Target and
 * numerical differentiation or with TargetG's finite-difference gradient. Both objectives write
 * trial values into pc.syc before each CapV4 run. Afterwards the fitted flows go into PCData,
 * calculated pressures are copied for display, and the original consumptions are restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    public class Optimizer
    {
        public static bool Numdiff = false;
        /// <summary>
        /// Must be assigned before Optimize runs; every calculation goes through it and its
        /// Parent's CapacityOptions.
        /// </summary>
        public static SubGrid MySubgrid;
        public static List<PressureData> MeasData = new List<PressureData>();
        /// <summary>
        /// Key order fixes each consumer's index in the optimization vector and in pcsyc; Values
        /// receive the fitted flows.
        /// </summary>
        public static Dictionary<ProfileConsumer, Flow> PCData = new Dictionary<ProfileConsumer, Flow>();
        /// <summary>
        /// Snapshot of each consumer's syc taken at the start of Optimize, used as the
        /// regularization anchor and restored at the end.
        /// </summary>
        private static double[] pcsyc;
        public static Temperature DeltaT = new Temperature { Kelvin = 2.0 };
        public static Length DeltaL = new Length { m = 50 };
        public static double PCWeight = 0.0001;
        private static int feval = 0;

        public static void Optimize()
        {
            // initialize various variables
            List<Station> dummies = new List<Station>();
            MySubgrid.CapV4(MySubgrid.Parent.CapacityOptions, null, dummies, true, true, DateTime.MinValue, MySubgrid.Parent.CapacityOptions.DayTemperature);
            pcsyc = new double[PCData.Count];
            int i = 0;
            foreach (ProfileConsumer pc in PCData.Keys)
            {
                pcsyc[i++] = pc.syc.m3h; // i'll need this for normalization
                pc.PeakConsumption.m3h = 0.0;
            }

            // assign each PressureData to a disctemp and a knp
            foreach (PressureData pd in MeasData)
            {
                // Bins the measured temperature into DeltaT-wide classes centred on their
                // midpoint: with DeltaT 2 K and 7.3 °C, floor(3.65)=3, so Tdisc is (3+0.5)*2 = 7
                // °C.
                pd.Tdisc = new Temperature { Celsius = (Math.Floor(pd.Tmeas.Celsius / DeltaT.Kelvin) + 0.5) * DeltaT.Kelvin };
                pd.Pcalc = new Pressure();

                PointD rc = pd.L.P;
                // Searches a DeltaL-sided square centred on the measurement, built in millimetres,
                // and keeps the closest knp with np nonzero and ns not positive; if none qualifies
                // n stays null and the measurement is skipped later.
                List<knp> lknp = Optimizer.MySubgrid.qt.FindAll(new RectangleD(rc - new SizeD(DeltaL.mm / 2, DeltaL.mm / 2), new SizeD(DeltaL.mm, DeltaL.mm)));
                double mindist = double.MaxValue;
                pd.n = null;
                foreach (knp np in lknp)
                    if (np.np != 0 && np.ns <= 0)
                    {
                        double _dist = rc.Distance(np.pt);
                        if (_dist < mindist) { pd.n = np; mindist = _dist; }
                    }
            }

            // determine the list of unique discharge temperatures to be considered
            List<Temperature> daytemps = Optimizer.MeasData.Where(pd => pd.n != null).Select(pd => pd.Tdisc).Distinct().ToList();
            if (daytemps.Count == 0)
                return;

            feval = 0;
            // The optimizer works on log flows so exp() always yields a positive consumption; the
            // start point is the current consumption.
            double[] x0 = Array.ConvertAll(pcsyc, (d) => Math.Log(d));

            alglib.mincgstate mcs;
            alglib.mincgreport rep;
            if (Numdiff)
            {
                alglib.mincgcreatef(x0, 0.03, out mcs);
                // Stops at gradient norm 1e-6, function change 1e-7, step 1e-7 or 100 iterations;
                // steps are capped at 2 in log space, a factor of about 7.4 in flow.
                alglib.mincgsetcond(mcs, 1e-6, 1e-7, 1e-7, 100);
                alglib.mincgsetstpmax(mcs, 2.0);
                alglib.mincgoptimize(mcs, Target, null, daytemps);
            }
            else
            {
                alglib.mincgcreate(x0, out mcs);
                alglib.mincgsetcond(mcs, 1e-6, 1e-7, 1e-7, 100);
                alglib.mincgsetstpmax(mcs, 2.0);
                alglib.mincgoptimize(mcs, TargetG, null, daytemps);
            }
            alglib.mincgresults(mcs, out x0, out rep);
            int j = 0;
            // Dictionary Keys and Values enumerate in the same order, so x0[j] matches the j-th
            // consumer.
            foreach (Flow pcf in Optimizer.PCData.Values)
                pcf.m3h = Math.Exp(x0[j++]);
            j = 0;
            foreach (ProfileConsumer pc in Optimizer.PCData.Keys)
                pc.syc.m3h = Math.Exp(x0[j++]);

            // determine pcalc for display
            foreach (Temperature daytemp in daytemps)
            {
                MySubgrid.CapV4(MySubgrid.Parent.CapacityOptions, null, dummies, true, false, DateTime.MinValue, daytemp);
                foreach (PressureData pd in Optimizer.MeasData.Where(d => d.n != null && d.Tdisc.Celsius == daytemp.Celsius))
                    pd.Pcalc.Pa = pd.n.Restdruk.Pa;
            }

            // restore the asserted yearly consumptions
            j = 0;
            // The fitted flows stay in PCData only; syc goes back to the snapshot and the grid is
            // recalculated at the configured day temperature.
            foreach (ProfileConsumer pc in Optimizer.PCData.Keys)
                pc.syc.m3h = pcsyc[j++];
            MySubgrid.CapV4(MySubgrid.Parent.CapacityOptions, null, dummies, true, true, DateTime.MinValue, MySubgrid.Parent.CapacityOptions.DayTemperature);
        }

        /// <summary>
        /// Objective: squared log deviation from pcsyc, scaled, plus squared pressure residuals of
        /// matched measurements per temperature bin, all times 0.0001. The trial flows are written
        /// into syc before the grid runs.
        /// </summary>
        static void Target(double[] x, ref double f, object tt)
        {
            int j = 0;
            foreach (ProfileConsumer pc in Optimizer.PCData.Keys)
                pc.syc.m3h = Math.Exp(x[j++]);
            List<Station> dummies = new List<Station>();
            List<Temperature> daytemps = (List<Temperature>)tt;
            double pn = MySubgrid.NominalPressure.Pa;
            j = 0;
            f = 0.0;

            // target-1: deviation from pc consumptions. it is an "anti-snap-back" rule
            foreach (ProfileConsumer pc in Optimizer.PCData.Keys)
            {
                f += Math.Pow(x[j] - Math.Log(pcsyc[j]), 2.0);
                ++j;
            }
            // Precedence gives ((PCWeight*pn*pn)/PCData.Count)*MeasData.Count: with pn 10000 Pa, 2
            // consumers and 4 measurements, 0.0001*1e8/2*4 = 20000.
            f *= PCWeight * pn * pn / PCData.Count * MeasData.Count;

            // target-2: deviation from the calculation
            foreach (Temperature daytemp in daytemps)
            {
                MySubgrid.CapV4(MySubgrid.Parent.CapacityOptions, null, dummies, true, false, DateTime.MinValue, daytemp);
                f += Optimizer.MeasData.Where(d => d.n != null && d.Tdisc.Celsius == daytemp.Celsius).Sum(pd => Math.Pow(pd.Pmeas.Pa - pd.n.Restdruk.Pa, 2));
            }
            f = 0.0001 * f;
            MySubgrid.DesignInfo = (++feval) + " evaluations.";
        }

        static void TargetG(double[] x, ref double f, double[] g, object tt)
        {
            double pn = MySubgrid.NominalPressure.Pa;
            int j = 0;
            foreach (ProfileConsumer pc in Optimizer.PCData.Keys) // note pcdata is sorted like that
            {
                pc.syc.m3h = Math.Exp(x[j]);

                g[j] = 2.0 * (x[j] - Math.Log(pcsyc[j]));
                g[j] *= PCWeight * pn * pn / PCData.Count * MeasData.Count;
                ++j;
            }

            // Saved here and restored after the loop so the option is only forced on during the
            // gradient runs.
            bool ued = MySubgrid.Parent.CapacityOptions.UseExternalDemand;
            MySubgrid.Parent.CapacityOptions.UseExternalDemand = true;
            SubGrid z = new SubGrid();
            z.NominalPressure.Pa = MySubgrid.NominalPressure.Pa / 2; // we cannot be sure there is no snap-back in that branch of the grid, and it doesn't matter anyway if there's a snap-back so better safe then sorry
            List<Station> dummies = new List<Station> { new Station { Parent = z } }; // one-taken-by-one for faster execution
            List<Temperature> daytemps = (List<Temperature>)tt;
            List<ProfileConsumer> lpc = Optimizer.PCData.Keys.ToList();
            IEnumerable<IGrouping<knp, ProfileConsumer>> grpc = Optimizer.PCData.Keys.GroupBy(pc => pc.Node);
            foreach (var grp in grpc)
            {
                dummies[0].OriginalPosition = grp.Key.gp;
                // Step is 10% of the group's original consumption: a node whose consumers' syc are
                // 30 and 20 m3/h gives sdq 5, so the dummy station gets capacities -10, -5, 5 and
                // 10 m3/h.
                double sdq = grp.Sum(pc => pcsyc[lpc.IndexOf(pc)]) * 0.1; 

                double[] dfdq = new double[daytemps.Count];
                int i = 0;
                foreach (Temperature daytemp in daytemps)
                {
                    for (int t = -2; t < 3; t++)
                    {
                        if (t == 0)
                            continue;

                        dummies[0].calculatedCapacity.m3h = sdq * t;
                        MySubgrid.CapV4(MySubgrid.Parent.CapacityOptions, null, dummies, true, false, DateTime.MinValue, daytemp);
                        double rddiff = Optimizer.MeasData.Where(d => d.n != null && d.Tdisc.Celsius == daytemp.Celsius).Sum(pd => Math.Pow(pd.Pmeas.Pa - pd.n.Restdruk.Pa, 2));
                        // Five-point central difference (r(-2h) - 8r(-h) + 8r(h) - r(2h)) / 12h
                        // with h = sdq, giving the slope of the residual sum against the dummy's
                        // capacity per temperature bin.
                        switch (t)
                        {
                            case -2:
                                dfdq[i] += 1 * rddiff;
                                break;
                            case -1:
                                dfdq[i] += -8 * rddiff;
                                break;
                            case 1:
                                dfdq[i] += 8 * rddiff;
                                break;
                            case 2:
                                dfdq[i] += -1 * rddiff;
                                break;
                            default: break;
                        }
                    }
                    dfdq[i] /= 12.0 * sdq;
                    ++i;
                }

                // dP/dq = avggradient * dq/dsyc * dsyc/dx * dx/dqreal
                // but dq/dsyc in the n-pc cycle = synchron_pc_y_flow
                // so: dP/dq * dq/dsyc = average_ygrad * synchron_pc_y_flow
                foreach (ProfileConsumer pc in grp)
                    g[lpc.IndexOf(pc)] += Enumerable.Range(0, daytemps.Count).Sum(td => dfdq[td] * pc.Cdef.Qt(pc.syc, daytemps[td]).m3h * (8760.0 / pc.Profile.InverseFactor));

                feval += 4;
                MySubgrid.DesignInfo = feval + " evaluations.";
            }
            // Matches the 0.0001 factor applied to f in Target.
            for (j = 0; j < g.Length; j++)
                g[j] *= 0.0001;
            MySubgrid.Parent.CapacityOptions.UseExternalDemand = ued;
            // Target computes f at the same x with an empty station list, so the dummy's last
            // capacity does not affect it.
            Target(x, ref f, tt);
            MySubgrid.DesignInfo = (++feval) + " evaluations.";
        }
    }
}
