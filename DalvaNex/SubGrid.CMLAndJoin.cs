/*
 * Works out CML figures for this subgrid by taking parts of the network out one at a time,
 * rerunning the capacity calculation and adding up how much of each result node's supply is cut,
 * and also merges another subgrid into this one. CMLStation closes one open station and bisects
 * between the settings' lower and upper temperatures to find where a shortfall starts, then
 * spreads the station's failure over the temperature intervals. CMLMain takes one pipeline out of
 * the graph and splices in temporary nodes, a temporary station and three temporary pipelines. It
 * then slides the split point along the pipe and rolls everything back in a finally block. Both
 * read cut fractions from qt, where f below 1 means a node gets less than full supply, and both
 * write into cmlResults. CMLreport prints the settings and those results as tab-separated text,
 * and Join moves another subgrid's definitions and elements into this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
    {
        /// <summary>
        /// Adds one station's contribution to cmlResults: the station's ML and CML, each result
        /// node's MLs, and one StationFailEvents entry per temperature that cuts someone.
        /// </summary>
        public void CMLStation(
        CML.Settings CMLSettings,
            List<Station> Sinks,
            StreamWriter LogFile,
            Station s
        )
        {
            // Stations that are not open are skipped before the try, so their state is never
            // touched.
            if ( s.State != Station.eStationState.open )
                return;
            try
            {
                // Closing inside the try means the finally reopens the station even if a capacity
                // run throws; the station was open on entry, so open is its right restored state.
                s.State = Station.eStationState.closed;
                // The result row is matched by reference on Idx; it receives ML and CML below.
                var m = cmlResults.Stations.Find(srl => srl.Idx == s);
                // The bisection below writes Celsius on TOpt, TPess and TSelect, never on the
                // settings' own temperature objects.
                var TOpt = CMLSettings.UpperTemperature.Clone();
                var TPess = CMLSettings.LowerTemperature.Clone();
                var TSelect = new Temperature();
                SetDemand(Sinks, DateTime.MinValue, TOpt, CMLSettings.CapacitySettings);
                CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, TOpt);
                // A shortfall already at the upper temperature makes that the threshold, and no
                // bisection is needed.
                if ( qt.Any(k => k.f < 1.0) )
                {
                    TSelect.Celsius = TOpt.Celsius;
                }
                else
                {
                    // With no shortfall at the upper end, the lower end decides whether closing
                    // this station matters at all.
                    SetDemand(Sinks, DateTime.MinValue, TPess, CMLSettings.CapacitySettings);
                    CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, TPess);
                    if ( !qt.Any(k => k.f < 1.0) )
                    {
                        // No shortfall even at the lower temperature means the closure cuts
                        // nobody, so nothing is written to m or the events; the finally still
                        // reopens the station.
                        return;
                    }
                    // Invariant: TPess shows a shortfall and TOpt does not; each step halves the
                    // gap. Example: 10 to -10 °C takes 11 steps, since 20/2^11 ≈ 0.0098 < 0.01.
                    while ( TOpt.Celsius - TPess.Celsius > 0.01 )
                    {
                        TSelect.Celsius = (TOpt.Celsius + TPess.Celsius) / 2.0;
                        SetDemand(Sinks, DateTime.MinValue, TSelect, CMLSettings.CapacitySettings);
                        CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, TSelect);
                        if ( qt.Any(k => k.f < 1.0) )
                            TPess.Celsius = TSelect.Celsius;
                        else
                            TOpt.Celsius = TSelect.Celsius;
                    }
                }

                // accu is indexed [temperature interval, day] and is built with the threshold
                // temperature found above.
                var accu = s.CMLCalcFail(CMLSettings, TSelect);
                // failduration times probability of failing as function of temperature and week
                var ll = new double[CMLSettings.TemperatureIntervals];
                // first calculate probability of failure as a function of temperature
                var dt = CMLSettings.DefaultStations.DownTime;
                // The station's own downtime is used only when default stations are off and the
                // station has its own data.
                if ( !CMLSettings.UseDefaultStations && s.CMLdata != null )
                    dt = s.CMLdata.DownTime;
                for ( int t = 0; t < CMLSettings.TemperatureIntervals; ++t )
                {
                    // Days run from 7*FirstWeek up to 7*(LastWeek+1)-2; for weeks 0 to 51 that is
                    // days 0 to 362.
                    for ( int j = 7 * CMLSettings.FirstWeek; j < 7 * (CMLSettings.LastWeek + 1) - 1; j++ )
                    {
                        ll[t] += accu[t, j];
                    }
                    // normalize over a year
                    ll[t] *= dt.TotalMinutes * 52.0 / (CMLSettings.LastWeek - CMLSettings.FirstWeek + 1);
                }
                // ML counts the whole failure duration, whether or not any node is cut.
                m.ML = ll.Sum();
                int index = 0;
                // Temperatures() must yield no more than TemperatureIntervals values, because
                // index addresses ll.
                foreach ( var t in CMLSettings.Temperatures() )
                {
                    SetDemand(Sinks, DateTime.MinValue, t, CMLSettings.CapacitySettings);
                    // Each temperature gets its own demand and capacity run, so qt holds that
                    // temperature's cut fractions during the node loop.
                    CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, t);
                    // get cut fractions
                    var cml = 0.0;
                    foreach ( var n in cmlResults.Nodes )
                    {
                        // 1 - f is the cut share. Example: f 0.25 and ll 120 add 90 to MLs, and
                        // with 10 customers 900 to cml.
                        var f = (1.0 - qt.Find(n.Pos.P, n.Second).f) * ll[index];
                        n.MLs += f;
                        cml += (f * n.Customers);
                    }
                    if ( cml > 0 )
                        cmlResults.StationFailEvents.Add(new Tuple<double, double>(ll[index] / dt.TotalMinutes, cml));
                    m.CML += cml;
                    ++index;
                }
            }
            finally
            {
                s.State = Station.eStationState.open;
            }
        }

        /// <summary>
        /// Adds pipeline p's contribution to cmlResults, with pti scaling the failure figures; the
        /// network is rebuilt temporarily and always restored in the finally.
        /// </summary>
        public void CMLMain(
            CML.Settings CMLSettings,
            List<Station> Sinks,
            StreamWriter LogFile,
            Pipeline p,
            double pti
        )
        {
            // A zero pti gives zero contribution, so the method returns before it changes the
            // network.
            if ( pti == 0 )
            {
                return;
            }

            // Pipelines in design or out of service are left out, and projected ones count only
            // when the capacity settings allow them.
            if ( p.state == Pipeline.eState.Design )
                return;

            if ( p.state == Pipeline.eState.OutOfService )
                return;

            if ( p.state == Pipeline.eState.Projected && !CMLSettings.CapacitySettings.UseProjected )
                return;

            // Pipes shorter than Lmin or narrower than the set diameter are not evaluated.
            if ( p.length.m < CMLSettings.Lmin.m )
                return;

            if ( p.diameter.m < CMLSettings.Diameter.m )
                return;

            // Number of split positions. Example: 250 m at a 100 m interval gives 2; 50 m gives 0,
            // which is raised to 1.
            var nReservations = Math.Max(1, (int)Math.Floor(p.length.m / CMLSettings.Linterval.m));
            // at least one to avoid zero card stuff

            Parent.CMLInfo = string.Format(Properties.Messages.CMLInfo02, Municipality, NomPresId, Pipelines.IndexOf(p), Pipelines.Count, CMLSettings.CapacitySettings.DayTemperature.Celsius);

            double ML;
            double MLc;
            double MLd;
            // Failure data is taken from the pipeline's own data first, then its material's, then
            // the high- or low-pressure defaults chosen by comparing NominalPressure with
            // CML.Plowhigh.
            if ( p.CMLdata != null )
            {
                MLd = p.CMLdata.FailRate;
                ML = p.CMLdata.FailRate * p.CMLdata.DownTime.TotalMinutes;
                MLc = p.CMLdata.LeakSize;
            }
            else if ( p.material.CMLdata != null )
            {
                MLd = p.material.CMLdata.FailRate;
                ML = p.material.CMLdata.FailRate * p.material.CMLdata.DownTime.TotalMinutes;
                MLc = p.material.CMLdata.LeakSize;
            }
            else if ( NominalPressure.Pa > CML.Plowhigh.Pa )
            {
                MLd = CMLSettings.DefaultHighPressureMains.FailRate;
                ML = CMLSettings.DefaultHighPressureMains.FailRate * CMLSettings.DefaultHighPressureMains.DownTime.TotalMinutes;
                MLc = CMLSettings.DefaultHighPressureMains.LeakSize;
            }
            else
            {
                MLd = CMLSettings.DefaultLowPressureMains.FailRate;
                ML = CMLSettings.DefaultLowPressureMains.FailRate * CMLSettings.DefaultLowPressureMains.DownTime.TotalMinutes;
                MLc = CMLSettings.DefaultLowPressureMains.LeakSize;
            }
            // Each position stands for length.km/nReservations of pipe. Example: rate 0.1 and 240
            // min give ML 24; 2 km over 4 positions with pti 1 gives 0.5 km, so faildur is 12 and
            // failrate 0.05.
            var faildur = ML * (p.length.km / nReservations * pti);
            var failrate = MLd * (p.length.km / nReservations * pti);

            // Both temporary nodes get double.MaxValue coordinates and are added to qt; the
            // finally removes them again.
            var nodestart = new knp() { pt = new PointD(double.MaxValue, double.MaxValue) };
            qt.Add(nodestart);
            var nodemiddle = new knp() { pt = new PointD(double.MaxValue, double.MaxValue) };
            qt.Add(nodemiddle);

            // The temporary station sits on nodestart with qmin at double.MinValue m3h, and is
            // removed in the finally.
            var ss = new Station() { Parent = this, OriginalPosition = nodestart.gp, qmin = new Flow() { m3h = double.MinValue }, node = nodestart };
            Stations.Add(ss);
            // pp1 and pp2 together replace p between its endpoints through nodemiddle, and pp3
            // joins nodestart to nodemiddle.
            var pp1 = new Pipeline()
            {
                Parent = this,
                material = p.material,
                knp1 = p.knp1,
                knp2 = nodemiddle
            };
            Pipelines.Add(pp1);
            var pp2 = new Pipeline()
            {
                Parent = this,
                material = p.material,
                knp1 = nodemiddle,
                knp2 = p.knp2
            };
            Pipelines.Add(pp2);

            var pp3 = new Pipeline()
            {
                Parent = this,
                material = p.material,
                knp1 = nodestart,
                knp2 = nodemiddle
            };
            Pipelines.Add(pp3);

            // Each temporary pipeline gets exactly two coordinates, both GeoPointD.Invalid.
            pp1.Coordinates.Add(GeoPointD.Invalid);
            pp1.Coordinates.Add(GeoPointD.Invalid);

            pp2.Coordinates.Add(GeoPointD.Invalid);
            pp2.Coordinates.Add(GeoPointD.Invalid);

            pp3.Coordinates.Add(GeoPointD.Invalid);
            pp3.Coordinates.Add(GeoPointD.Invalid);

            // pp3's length comes from the leak size. Example: MLc 0.3 and a 0.1 m material
            // diameter give 1 m.
            pp3.length.m = MLc / 0.03 * p.material.diameter.m;

            // The state is saved before p is set OutOfService, and the finally restores it before
            // deciding whether to re-link p.
            var s = p.state;
            p.state = Pipeline.eState.OutOfService;
            // p is taken out of its endpoints' link lists so the capacity run routes through pp1
            // and pp2 instead.
            p.knp1.lp.Remove(p);
            p.knp2.lp.Remove(p);
            p.knp1.lp.Add(pp1);
            p.knp2.lp.Add(pp2);
            nodemiddle.lp.Add(pp3);
            nodemiddle.lp.Add(pp1);
            nodemiddle.lp.Add(pp2);
            nodestart.lp.Add(pp3);
            nodestart.ns = 1;
            try
            {
                var t = 0.0;
                // pp1 and pp2 lengths always sum to p's length. Example: n 2 and 300 m give
                // 100/200, then 200/100.
                for ( int i = 0; i < nReservations; i++ )
                {
                    pp1.length.m = (i + 1.0) / (nReservations + 1.0) * p.length.m;

                    pp2.length.m = (nReservations - i) / (nReservations + 1.0) * p.length.m;

                    // Runs at the day temperature; this method does not call SetDemand, so the
                    // demand last set on Sinks applies.
                    CMLCalcCap(CMLSettings.CapacitySettings, Sinks, CMLSettings.UseIterativeCutoff, CMLSettings.CapacitySettings.DayTemperature);

                    // get cut fractions

                    var cml = 0.0;
                    foreach ( var n in cmlResults.Nodes )
                    {
                        var k = qt.Find(n.Pos.P, n.Second);

                        // Same cut-share rule as for stations, weighted by this position's failure
                        // duration.
                        var f = (1.0 - k.f) * faildur;
                        n.MLm += f;
                        cml += (f * n.Customers);
                    }
                    if ( cml > 0 )
                        cmlResults.PipeFailEvents.Add(new Tuple<double, double>(failrate, cml));

                    t += cml;
                }

                // A pipeline with no row in Mains adds only to the node MLm values and
                // PipeFailEvents.
                var m = cmlResults.Mains.Find(x => x.Idx == p);
                if ( m != null )
                {
                    m.CML += t;
                    // faildur × nReservations equals ML × length.km × pti for the whole pipe.
                    m.ML += faildur * nReservations;
                }
            }
            finally
            {
                // Rolls back in reverse order. Out-of-service pipelines return early on entry, so
                // the restored state is never OutOfService here and p is re-linked to both
                // endpoints.
                p.state = s;
                qt.Remove(nodemiddle);
                qt.Remove(nodestart);

                Pipelines.Remove(pp3);
                Pipelines.Remove(pp2);
                Pipelines.Remove(pp1);

                Stations.Remove(ss);

                // Only pp1 and pp2 were put into the original endpoints' lists; the temporary
                // nodes' lists go away with the nodes.
                p.knp1.lp.Remove(pp1);
                p.knp2.lp.Remove(pp2);
                if ( p.state != Pipeline.eState.OutOfService )
                {
                    p.knp1.lp.Add(p);
                    p.knp2.lp.Add(p);
                }
            }
        }

        /// <summary>
        /// Writes settings and results as tab-separated lines; {0,8} pads right-aligned to 8
        /// characters and {0,-8} left-aligned.
        /// </summary>
        public void CMLreport(StreamWriter sw)
        {
            if ( sw == null )
                return;

            // Settings come from the parent, while the climate block uses either the default
            // climate or this subgrid's own.
            var settings = Parent.CMLSettings;

            sw.WriteLine("CML Report date:\t{0:dd-MMM-yyyy HH:mm}", DateTime.Now);
            sw.WriteLine();
            sw.WriteLine("Comments:          \t{0} ", settings.Comments);
            sw.WriteLine("UseClimate:        \t{0,8}", settings.UseClimate);
            sw.WriteLine("UseMains:          \t{0,8}", settings.UseMains);
            sw.WriteLine("UseStations:       \t{0,8}", settings.UseStations);
            sw.WriteLine();
            sw.WriteLine("UseDefaultClimate: \t{0,8}", settings.UseDefaultClimate);
            sw.WriteLine("UseDefaultMains:   \t{0,8}", settings.UseDefaultMains);
            sw.WriteLine("UseDefaultStations:\t{0,8}", settings.UseDefaultStations);
            sw.WriteLine("UseIterativeCutoff:\t{0,8}", settings.UseIterativeCutoff);
            sw.WriteLine("UseMainSampling:   \t{0,8}", settings.UseMainSampling);
            sw.WriteLine("UseStationModel:   \t{0,8}", settings.UseStationModel);
            sw.WriteLine();
            if ( settings.UseDefaultClimate )
            {
                sw.WriteLine("DefaultClimate.Id:       \t{0,-8}", settings.DefaultClimate.Id);
                sw.WriteLine("DefaultClimate.Tavg [oC]:\t{0,8}", settings.DefaultClimate.Tavg.Celsius);
                sw.WriteLine("DefaultClimate.Damp [d]: \t{0,8}", settings.DefaultClimate.Damp.TotalDays);
                sw.WriteLine("DefaultClimate.Tdig [oC]:\t{0,8}", settings.DefaultClimate.Tdig.Celsius);
                sw.WriteLine("DefaultClimate.Tamp [K]: \t{0,8}", settings.DefaultClimate.Tamp.Kelvin);
                sw.WriteLine("DefaultClimate.Trms [K]: \t{0,8}", settings.DefaultClimate.Trms.Kelvin);
                sw.WriteLine("DefaultClimate.Drms [d]: \t{0,8}", settings.DefaultClimate.Drms.TotalDays);
            }
            else
            {
                sw.WriteLine("Climate.Id:       \t{0,-8}", Climate.Id);
                sw.WriteLine("Climate.Tavg [oC]:\t{0,8}", Climate.Tavg.Celsius);
                sw.WriteLine("Climate.Damp [d]: \t{0,8}", Climate.Damp.TotalDays);
                sw.WriteLine("Climate.Tdig [oC]:\t{0,8}", Climate.Tdig.Celsius);
                sw.WriteLine("Climate.Tamp [K]: \t{0,8}", Climate.Tamp.Kelvin);
                sw.WriteLine("Climate.Trms [K]: \t{0,8}", Climate.Trms.Kelvin);
                sw.WriteLine("Climate.Drms [d]: \t{0,8}", Climate.Drms.TotalDays);
            }
            sw.WriteLine();
            sw.WriteLine("DefaultHP.DownTime [hr]:       \t{0,8}", settings.DefaultHighPressureMains.DownTime.TotalHours);
            sw.WriteLine("DefaultHP.FailRate [1/(yr km)]:\t{0,8}", settings.DefaultHighPressureMains.FailRate);
            sw.WriteLine("DefaultHP.LeakSize [-]:        \t{0,8}", settings.DefaultHighPressureMains.LeakSize);
            sw.WriteLine("DefaultLP.DownTime [hr]:       \t{0,8}", settings.DefaultLowPressureMains.DownTime.TotalHours);
            sw.WriteLine("DefaultLP.FailRate [1/(yr km)]:\t{0,8}", settings.DefaultLowPressureMains.FailRate);
            sw.WriteLine("DefaultLP.LeakSize [-]:        \t{0,8}", settings.DefaultLowPressureMains.LeakSize);
            sw.WriteLine();
            sw.WriteLine("DefaultStations.DownTime [hr]: \t{0,8}", settings.DefaultStations.DownTime.TotalHours);
            // With the station model, only components marked Used are listed, plus every
            // inspection; otherwise just the single station fail rate.
            if ( settings.UseStationModel )
            {
                sw.WriteLine("Component\tFailOpen\tFailClose [1/yr]");
                foreach ( var c in settings.DefaultStations.Components )
                {
                    if ( c.Used )
                        sw.WriteLine("{0,-4}\t{1,8}\t{2,8}", c.Id, c.FailOpen, c.FailClose);
                }
                sw.WriteLine();
                sw.WriteLine("Inspection Interval Functional");
                foreach ( var ii in settings.DefaultStations.Inspections )
                {
                    sw.WriteLine("{0,-4}\t{1,8}\t{2,8}", ii.Start, ii.Interval, ii.Functional);
                }
            }
            else
            {
                sw.WriteLine("DefaultStations.FailRate [1/yr]:\t{0,8}", settings.DefaultStations.FailRate);
            }
            sw.WriteLine();
            sw.WriteLine("FirstWeek:          \t{0,8}", settings.FirstWeek);
            sw.WriteLine("LastWeek:           \t{0,8}", settings.LastWeek);
            sw.WriteLine("LowerTemp [oC]:     \t{0,8}", settings.LowerTemperature.Celsius);
            sw.WriteLine("UpperTemp [oC]:     \t{0,8}", settings.UpperTemperature.Celsius);
            sw.WriteLine("Temp intervals:     \t{0,8}", settings.TemperatureIntervals);
            sw.WriteLine("UseTemperatureTails:\t{0,8}", settings.UseTemperatureTails);
            sw.WriteLine();
            sw.WriteLine("Pmin [mbar]:        \t{0,8}", CMLpmin.mbar);
            sw.WriteLine("Pminmin [mbar]:     \t{0,8}", CMLpminmin.mbar);
            sw.WriteLine("Fmin [-]:           \t{0,8}", CMLfmin);
            sw.WriteLine();
            // Settings are written even when no results exist; the results part is skipped then.
            if ( cmlResults == null )
            {
                sw.WriteLine("No CML results available.");
                return;
            }
            sw.WriteLine("Total CML: \t{0,8:0.0}", cmlResults.TotalCML);
            sw.WriteLine("Total CMLc:\t{0,8:0.0}\t  Total MLc: \t{1,8:0.0}", cmlResults.TotalCMLc, cmlResults.TotalMLc);
            sw.WriteLine("Total CMLm:\t{0,8:0.0}\t  Total MLm: \t{1,8:0.0}", cmlResults.TotalCMLm, cmlResults.TotalMLm);
            sw.WriteLine("Total CMLs:\t{0,8:0.0}\t  Total MLs: \t{1,8:0.0}", cmlResults.TotalCMLs, cmlResults.TotalMLs);
            sw.WriteLine();
            sw.WriteLine("Station\tCML\tML");
            foreach ( var station in cmlResults.Stations )
            {
                // Rows with zero ML are left out, such as stations whose closure never produced a
                // shortfall.
                if ( station.ML != 0 )
                    sw.WriteLine("{0,-16}\t{1,8:0.0}\t{2,8:0.0}", station.Idx.Code, station.CML, station.ML);
            }
            sw.WriteLine();
            sw.WriteLine("Pipeline\tCML\tML");
            foreach ( var main in cmlResults.Mains )
            {
                if ( main.ML != 0 )
                    sw.WriteLine("{0,-16}\t{1,8:0.00}\t{2,8:0.00}", main.Idx.Code, main.CML, main.ML);
            }
            if ( cmlResults.PipeFailEvents.Count > 0 )
            {
                sw.WriteLine();
                sw.WriteLine("Pipe Events");
                sw.WriteLine("Prob\tCML");
                foreach ( var pfe in cmlResults.PipeFailEvents )
                    sw.WriteLine("{0,10:0.0000000}\t{1,8:0.00}", pfe.Item1, pfe.Item2);
            }
            if ( cmlResults.StationFailEvents.Count > 0 )
            {
                sw.WriteLine();
                sw.WriteLine("Station Events");
                sw.WriteLine("Prob\tCML");
                foreach ( var sfe in cmlResults.StationFailEvents )
                    sw.WriteLine("{0,10:0.0000000}\t{1,8:0.00}", sfe.Item1, sfe.Item2);
            }
        }

        /// <summary>
        /// Moves sg's definitions and elements into this subgrid, then removes sg from the parent.
        /// </summary>
        public void Join(SubGrid sg, bool ByName, bool IgnoreCase, StreamWriter Log)
        {
            // Joining a subgrid with itself would move its elements into itself and then remove
            // it, so that case returns early.
            if ( sg == this )
                return;

            if ( Log != null )
                Log.WriteLine(Properties.Messages.SubGrid26, sg.Municipality, sg.NomPresId, Municipality, NomPresId);

            // This comparison governs both name matching in ByName mode and clash detection in
            // rename mode.
            var sc = IgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;

            // Elements are relinked before the duplicate definitions are dropped, so no sg element
            // is left pointing at a removed definition; unmatched elements keep their own.
            if ( ByName )
            {
                // relink the joined elements to the definitions of this subgrid with the same name
                foreach ( var pp in sg.Pipelines )
                {
                    var md = materials.Find(mde => mde.name.Equals(pp.material.name, sc));
                    if ( md != null )
                        pp.material = md;
                    foreach ( var ss in pp.consumers )
                    {
                        var sd = smallCustomerDefinitions.Find(sde => sde.name.Equals(ss.smallCustomerDefinition.name, sc));
                        if ( sd != null )
                            ss.smallCustomerDefinition = sd;
                    }
                }
                foreach ( var st in sg.Stations )
                {
                    if ( st.regulator != null )
                    {
                        var rg = regulators.Find(rge => rge.name.Equals(st.regulator.name, sc));
                        if ( rg != null )
                            st.regulator = rg;
                    }
                }
                foreach ( var co in sg.Consumers )
                {
                    var ld = largeCustomerDefinitions.Find(lde => lde.name.Equals(co.largeCustomerDefinition.name, sc));
                    if ( ld != null )
                        co.largeCustomerDefinition = ld;
                }
                foreach ( var pc in sg.ProfileConsumers )
                {
                    var dp = DebietProfiles.Find(pre => pre.name.Equals(pc.Profile.name, sc));
                    if ( dp != null )
                        pc.Profile = dp;
                    var pp = DrukProfiles.Find(pre => pre.name.Equals(pc.PressureProfile.name, sc));
                    if ( pp != null )
                        pc.PressureProfile = pp;
                }

                // drop the definitions that already exist here
                sg.materials.RemoveAll(md => materials.Exists(mde => mde.name.Equals(md.name, sc)));
                sg.regulators.RemoveAll(rg => regulators.Exists(rge => rge.name.Equals(rg.name, sc)));
                sg.smallCustomerDefinitions.RemoveAll(sd => smallCustomerDefinitions.Exists(sde => sde.name.Equals(sd.name, sc)));
                sg.largeCustomerDefinitions.RemoveAll(ld => largeCustomerDefinitions.Exists(lde => lde.name.Equals(ld.name, sc)));
                sg.DebietProfiles.RemoveAll(pr => DebietProfiles.Exists(pre => pre.name.Equals(pr.name, sc)));
                sg.DrukProfiles.RemoveAll(pr => DrukProfiles.Exists(pre => pre.name.Equals(pr.name, sc)));
                // Runs after the materials RemoveAll, so a material family is kept only if a
                // remaining sg material still references it.
                sg.materials.materialFamilyList.RemoveAll(mf => !sg.materials.Exists(mde => mde.materialFamily == mf));
            }
            else
            {
                // rename the joined definitions that clash with a name here
                foreach ( var mf in sg.materials.materialFamilyList )
                {
                    // Renaming works on the shared object, so sg materials that point to this
                    // family keep their link. Example: a clashing "Steel" becomes "Steel(1)"; if
                    // that also exists here, "(1)" is stripped and "Steel(2)" is tried.
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( materials.materialFamilyList.Exists(mfe => mfe.name.Equals(mf.name, sc)) )
                    {
                        // On the first pass the suffix is "(0)", so a name already ending in "(0)"
                        // loses it before "(1)" is appended.
                        if ( mf.name.EndsWith(suffix) )
                            mf.name = mf.name.Remove(mf.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        mf.name = mf.name + suffix;
                    }
                }
                foreach ( var md in sg.materials )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( materials.Exists(mde => mde.name.Equals(md.name, sc)) )
                    {
                        if ( md.name.EndsWith(suffix) )
                            md.name = md.name.Remove(md.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        md.name = md.name + suffix;
                    }
                }
                foreach ( var rg in sg.regulators )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( regulators.Exists(rge => rge.name.Equals(rg.name, sc)) )
                    {
                        if ( rg.name.EndsWith(suffix) )
                            rg.name = rg.name.Remove(rg.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        rg.name = rg.name + suffix;
                    }
                }
                foreach ( var sd in sg.smallCustomerDefinitions )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( smallCustomerDefinitions.Exists(sde => sde.name.Equals(sd.name, sc)) )
                    {
                        if ( sd.name.EndsWith(suffix) )
                            sd.name = sd.name.Remove(sd.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        sd.name = sd.name + suffix;
                    }
                }
                foreach ( var ld in sg.largeCustomerDefinitions )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( largeCustomerDefinitions.Exists(lde => lde.name.Equals(ld.name, sc)) )
                    {
                        if ( ld.name.EndsWith(suffix) )
                            ld.name = ld.name.Remove(ld.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        ld.name = ld.name + suffix;
                    }
                }
                foreach ( Profile pr in sg.DebietProfiles )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( DebietProfiles.Exists(pre => pre.name.Equals(pr.name, sc)) )
                    {
                        if ( pr.name.EndsWith(suffix) )
                            pr.name = pr.name.Remove(pr.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        pr.name = pr.name + suffix;
                    }
                }
                foreach ( Profile pr in sg.DrukProfiles )
                {
                    int count = 0;
                    string suffix = "(" + count + ")";
                    while ( DrukProfiles.Exists(pre => pre.name.Equals(pr.name, sc)) )
                    {
                        if ( pr.name.EndsWith(suffix) )
                            pr.name = pr.name.Remove(pr.name.Length - suffix.Length);
                        suffix = "(" + (++count) + ")";
                        pr.name = pr.name + suffix;
                    }
                }
            }

            // Materials get Idx reset to 0 before Add and, unlike regulators and customer
            // definitions, are not renumbered by ReIndex here.
            foreach ( MaterialDiameter md in sg.materials )
            {
                md.Idx = 0;
                Add(md);
            }
            // Definitions are added before the pipelines, stations and consumers that refer to
            // them.
            foreach ( var rg in sg.regulators )
                Add(rg);
            ReIndex(regulators);
            foreach ( var sd in sg.smallCustomerDefinitions )
                Add(sd);
            ReIndex(smallCustomerDefinitions);
            foreach ( var ld in sg.largeCustomerDefinitions )
                Add(ld);
            ReIndex(largeCustomerDefinitions);
            foreach ( var dp in sg.DebietProfiles )
                Add(dp);
            ReIndex(DebietProfiles);
            foreach ( var dp in sg.DrukProfiles )
                Add(dp);
            ReIndex(DrukProfiles);
            foreach ( var pl in sg.Pipelines )
                Add(pl);
            foreach ( var st in sg.Stations )
                Add(st);
            foreach ( var va in sg.Valves )
                Add(va);
            foreach ( var co in sg.Consumers )
                Add(co);
            foreach ( var pc in sg.ProfileConsumers )
                Add(pc);
            foreach ( var hn in sg.HeightNodes )
                Add(hn);

            // sg's own lists are not cleared here; only its entry in the parent's subgrid list is
            // removed.
            Parent.SubGrids.Remove(sg);
            OnCalculationPropertyChanged("Subgrids merged");
            // Shows a modal message box, so this call blocks until the user closes it.
            MessageBox.Show(Properties.Messages.SubGrid38);
        }

        /// <summary>
        /// Renumbers in list order from 1, overwriting earlier values, so merged lists get
        /// contiguous ids; three regulators become 1, 2, 3.
        /// </summary>
        private void ReIndex(List<Regulator> lst)
        {
            int idx = 1;
            foreach ( var r in lst )
                r.idx = idx++;
        }

        private void ReIndex(List<SmallCustomerDefinition> lst)
        {
            int idx = 1;
            foreach ( var d in lst )
                d.id = idx++;
        }

        private void ReIndex(List<LargeCustomerDefinition> lst)
        {
            int idx = 1;
            foreach ( var d in lst )
                d.id = idx++;
        }
    }
}
