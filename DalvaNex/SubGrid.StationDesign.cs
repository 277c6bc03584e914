using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Threading;

namespace DalvaNex
{
    public partial class SubGrid : ICalculationPropertyChanged, IRestore, IUndoClone<SubGrid>
    {
        /// <summary>
        /// De hoofdfunctie die constellaties analyseert en zo voor het gebied waarbinnen dit gebeurt de beste optie uitrekent. Hierbij worden sommige combinaties insignificant geacht
        /// en anderen juist wel en variaties op deze combinaties worden dan geprobeerd.
        /// </summary>
        /// <remarks>
        /// Het doel de laagst mogelijke drukverliezen en/of laagste kosten.
        /// </remarks>
        /// <param name="g">
        /// Het gridpunt dat het speelveld bevat waarop de optimalisatie plaatsvindt.
        /// </param>
        /// <param name="sg">
        /// Het SubGrid dat de te optimaliseren leidingen en gridpunten bevat. 
        /// </param>
        /// <param name="lsdd">
        /// De verzameling stations die geoptimaliseerd moet worden.
        /// </param>
        /// <param name="lsdt">
        /// De verzameling mogelijke station definities waarvan de berekening middels de code of het grote grid kan worden bepaald.
        /// </param>
        /// <param name="Tdesign">
        /// De temperatuur waarop ontworpen moet worden
        /// </param>
        /// <param name="Tnminone">
        /// De designtemperatuur waarbij tenminste 1 station buiten werking is.
        /// </param>
        /// <param name="Qnminone">
        /// De verbruikshoeveelheid waarbij geldt dat de nominale capaciteit van 1 station tenminste mag worden uitgeleverd.
        /// </param>
        /// <param name="onprice">
        /// Een indicatie of we met prijzen of capaciteiten werken in verband met de evaluatie van alle bedachte mogelijkheden.
        /// </param>
        public static void StationDesign2(Grid g, SubGrid sg, List<StationDesignData> lsdd, List<StationDesignType> lsdt, Temperature Tdesign, Temperature Tnminone, Flow Qnminone, bool onprice)
        {
            //cleanup in het begin gebeurt niet omdat je via disk kan undo'en.
            if (lsdd.Count == 0)
                return;
            if (lsdt.Count == 0)
                return;
            if (!lsdd.Any(sdd => sdd.InDesign))
                return;

            // CleanupStack holds the station states that a network run temporarily changes, so it
            // starts empty for this design run.
            CleanupStack.Clear();
            StationDesignResults.Clear();
            StationDesignStatus = "Calculation started.";

            //zorg dat de karakteristieken de minimale karakteristieken worden
            foreach (StationDesignData sdd in lsdd)
            {
                // Keep the station's own qmax and qmin, because CalcCheck overwrites them with the
                // type's capacity; they are written back at the end.
                sdd.oldqmax = sdd.St.qmax.m3h;
                sdd.oldqmin = sdd.St.qmin.m3h;
            }

            //we gaan ordenen op oplopende  maximale capaciteit, dat scheelt bij het doorlopen van het systeem
            lsdt = lsdt.OrderBy(sdt => sdt.MaxCapa).ToList();

            System.Random r = new Random();

            //start dus met de grootste voorraadstations..
            foreach (StationDesignData sdd in lsdd)
                sdd.Sdt = lsdt.Last();

            PointD minloc;
            // This check also stores the all-largest configuration as the first result when any
            // station is in the design.
            if (!CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc))
            {
                StationDesignStatus = "No solution.";
                foreach (StationDesignData sdd in lsdd)
                {
                    sdd.St.qmax.m3h = sdd.oldqmax;
                    sdd.St.qmin.m3h = sdd.oldqmin;
                }
                StationDesignCleanup();
                return;
            }

            // For example 4 types and 3 stations give a target of 60 evaluated designs.
            int TargetCount = 5 * lsdt.Count * lsdd.Count;    //normaal 5
            int MaxAttempts = 100; //normaal 100
            int Attempts = 0;
            // Each pass ends in one CalcCheck, which adds a result whenever a station is in the
            // design, so the count grows each pass; Attempts only counts passes that started on an
            // already known configuration.
            while (StationDesignResults.Count < TargetCount && Attempts < MaxAttempts)
            {
                //constructie fase
                if (TabuConfiguration(lsdd))
                {
                    Attempts++;
                    // Fewer than two feasible results leave too few parents to merge, so a random
                    // configuration is drawn instead.
                    if (StationDesignResults.Count(s => s.Ok) < 2)      //als geen oplossingen zijn generereer ze dan willekeurig
                    {
                        foreach (var sdd in lsdd)
                            sdd.Sdt = lsdt[r.Next(lsdt.Count)];  //laagste capaciteit eerst?
                    }
                    else                                                //als er oplossingen zijn merge ze dan
                    {
                        //merge fase
                        int Merges = 0;
                        // Merging repeats until it yields a configuration that is not yet among
                        // the results, or until more than 1000 merges have been made.
                        while (TabuConfiguration(lsdd) && Merges <= 1000) //bij een tabu configuratie is er meer mee te doen
                                                        //pak 2 verschillende van de beste 25%, of maak een partij van het nog onbekende                    
                        {
                            List<StationDesignResult> Parents;
                            if (onprice)
                                Parents = StationDesignResults.Where(s => s.Ok).OrderBy(s => s.TotCost).ToList();
                            else
                                Parents = StationDesignResults.Where(s => s.Ok).OrderBy(s => s.TotCapacity).ToList();
                            // The parents come from the best quarter, but at least two; for
                            // example 12 feasible results give 3 candidates. This branch only runs
                            // with at least two feasible results, so two always exist.
                            int ParentCount = Math.Max(2, Parents.Count / 4);
                            // After 25 merges without a new configuration, all feasible results
                            // may be parents, to widen the choice.
                            if (Merges > 25)
                                ParentCount = Math.Max(2, Parents.Count);
                            int indA = r.Next(ParentCount);
                            // indB always differs from indA: the offset runs from 1 to ParentCount
                            // - 1. For example with ParentCount 4 and indA 3, indB is 0, 1 or 2;
                            // with ParentCount 2, indB is the other one.
                            int indB = (indA + 1 + r.Next(ParentCount - 1)) % ParentCount;

                            // For the first 100 merges the parents are split by position; after
                            // that each station takes its type from a random parent.
                            MergeStationDesignData(lsdd, Parents[indA].Design, Parents[indB].Design, r, Merges++ < 100);
                            // After 1000 merges a random configuration is also assigned and the
                            // loop stops, even when that configuration is tabu.
                            if (Merges > 1000)  //deze toekenning moet onder normale omstandigheden niet voorkomen.
                            {
                                foreach (var sdd in lsdd)
                                    sdd.Sdt = lsdt[r.Next(lsdt.Count)];
                            }
                        }
                    }
                }

                //evalueren
                StationDesignStatus = "Calculating design " + StationDesignResults.Count + "(" + Attempts + ")/" + TargetCount + ".";
                if (CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc))
                {
                    // A feasible design is made smaller: the station that is not yet at the
                    // smallest type is taken.
                    StationDesignData sdd = lsdd.FirstOrDefault(x => x.Sdt != lsdt.First());  //station waarvan er iets van af kan
                    if (sdd != null)
                    {
                        // Of those, the one with the largest unused capacity, MaxCapa minus
                        // CalcCapacity, is lowered by one type.
                        foreach (var x in lsdd.Skip(1))
                            if (x.Sdt != lsdt.First() && (x.Sdt.MaxCapa - x.CalcCapacity) > (sdd.Sdt.MaxCapa - sdd.CalcCapacity))
                                sdd = x;
                        // The index minus one stays in range because this station is never at the
                        // smallest type.
                        sdd.Sdt = lsdt[lsdt.IndexOf(sdd.Sdt) - 1];                                                                   //beste station aanpassen
                    }
                }
                else
                {
                    // In an infeasible design, the station nearest to the lowest pressure point,
                    // measured through the pipes, is raised one type.
                    StationDesignData sdd = NearestFeedDistance(sg, minloc, lsdd, lsdt.Last());           //lokale oplossingen om ervoor te zorgen dat we in ieder geval een extreem adres verhelpen..
                    if (sdd != null)
                    {
                        // NearestFeedDistance skips stations already at the largest type, so the
                        // index plus one stays in range.
                        sdd.Sdt = lsdt[lsdt.IndexOf(sdd.Sdt) + 1];
                    }
                    else
                    {
                        // With no station found through the pipes, the station with the lowest
                        // calculated pressure that can still grow is raised instead.
                        sdd = lsdd.FirstOrDefault(x => x.Sdt != lsdt.Last());
                        if (sdd != null)
                        {
                            foreach (var x in lsdd.Skip(1))
                                if (x.Sdt != lsdt.Last() && x.CalcPressure < sdd.CalcPressure)
                                    sdd = x;
                            sdd.Sdt = lsdt[lsdt.IndexOf(sdd.Sdt) + 1];
                        }
                    }
                }
            }

            // The first result is the all-largest configuration that passed the check at the
            // start; later results replace it only when feasible and cheaper or smaller.
            StationDesignResult cstdr = StationDesignResults.First();
            foreach (StationDesignResult stdr in StationDesignResults.Skip(1))
            {
                if (stdr.Ok)
                {
                    if (onprice)
                    {
                        if (stdr.TotCost < cstdr.TotCost)
                            cstdr = stdr;
                    }
                    else
                    {
                        if (stdr.TotCapacity < cstdr.TotCapacity)
                            cstdr = stdr;
                    }
                }
            }
            foreach (StationDesignData sdd in lsdd.Where(sdd => sdd.InDesign))
            {
                // The chosen design is applied and calculated once more, so the network shows the
                // end result.
                sdd.Sdt = cstdr.Design[sdd.St];
            }
            StationDesignStatus = "Calculating end result.";
            CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc);

            // qmax and qmin go back to the values saved at the start.
            foreach (StationDesignData sdd in lsdd)     //en zet alles weer terug
            {
                sdd.St.qmax.m3h = sdd.oldqmax;
                sdd.St.qmin.m3h = sdd.oldqmin;
            }

            StationDesignStatus = string.Format("Design done in {0} iterations", StationDesignResults.Count);
            StationDesignCleanup();
        }

        static bool TabuConfiguration(List<StationDesignData> lsdd)
        {
            StationDesignType sdt;
            // A configuration is tabu when any stored result has the same type for every station
            // in lsdd.
            return StationDesignResults.Any(sdr => lsdd.All(sdd => sdr.Design.TryGetValue(sdd.St, out sdt) && sdt == sdd.Sdt));
        }

        /// <summary>
        /// De brute force methode die alle mogelijke constellaties afgaat en hiervan het meest geschikte resultaat als optimalisatie uitsluit.
        /// </summary>
        /// <remarks>
        /// Het doel de laagst mogelijke drukverliezen en/of laagste kosten.
        /// </remarks>
        /// <param name="g">
        /// Het gridpunt dat het speelveld bevat waarop de optimalisatie plaatsvindt.
        /// </param>
        /// <param name="sg">
        /// Het SubGrid dat de te optimaliseren leidingen en gridpunten bevat. 
        /// </param>
        /// <param name="lsdd">
        /// De verzameling stations die geoptimaliseerd moet worden.
        /// </param>
        /// <param name="lsdt">
        /// De verzameling mogelijke station definities waarvan de berekening middels de code of het grote grid kan worden bepaald.
        /// </param>
        /// <param name="Tdesign">
        /// De temperatuur waarop ontworpen moet worden
        /// </param>
        /// <param name="Tnminone">
        /// De designtemperatuur waarbij tenminste 1 station buiten werking is.
        /// </param>
        /// <param name="Qnminone">
        /// De verbruikshoeveelheid waarbij geldt dat de nominale capaciteit van 1 station tenminste mag worden uitgeleverd.
        /// </param>
        /// <param name="onprice">
        /// Een indicatie of we met prijzen of capaciteiten werken in verband met de evaluatie van alle bedachte mogelijkheden.
        /// </param>
        public static void StationDesign3(object o)
        {
            object[] os = o as object[];
            // Thread entry point: the array must hold the eight arguments in the order of the
            // overload below.
            StationDesign3((Grid)os[0], (SubGrid)os[1], (List<StationDesignData>)os[2], (List<StationDesignType>)os[3], (Temperature)os[4], (Temperature)os[5], (Flow)os[6], (bool)os[7]);
        }

        public static void StationDesign3(Grid g, SubGrid sg, List<StationDesignData> lsdd, List<StationDesignType> lsdt, Temperature Tdesign, Temperature Tnminone, Flow Qnminone, bool onprice)
        {
            CleanupStack.Clear();
            StationDesignResults.Clear();
            StationDesignStatus = "Calculation started.";

            //Zorg dat de karakteristieken de minimale karakteristieken worden
            foreach (StationDesignData sdd in lsdd)
            {
                sdd.oldqmax = sdd.St.qmax.m3h;
                sdd.oldqmin = sdd.St.qmin.m3h;
            }
            PointD minloc = PointD.Invalid;
            List<StationDesignType> lsdtResult;

            //we gaan ordenen op oplopende  maximale capaciteit, dat scheelt bij het doorlopen van het systeem
            lsdt = lsdt.OrderBy(sdt => sdt.MaxCapa).ToList();

            //start dus met de grootste voorraadstations..
            foreach (var sdd in lsdd)  //start door te maximaliseren tot het probleem wordt opgelost.
                sdd.Sdt = lsdt.Last();
            if (!CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc))
            {
                StationDesignStatus = "No solution.";
                foreach (StationDesignData sdd in lsdd)
                {
                    sdd.St.qmax.m3h = sdd.oldqmax;
                    sdd.St.qmin.m3h = sdd.oldqmin;
                }
                StationDesignCleanup();
                return;
            }
            // The all-largest check is dropped from the results; only its calculated capacities
            // are used to lower the types.
            StationDesignResults.Clear();

            //En verlaag vervolgens alle types zover als mogelijk
            foreach (StationDesignData sdd in lsdd.Where(sdd => sdd.InDesign))
            {
                StationDesignType sdt = sdd.Sdt;
                // Each station steps down one type at a time while the smaller type can still
                // carry the capacity calculated with the largest types.
                while (sdt != lsdt.First())
                {
                    sdt = lsdt[lsdt.IndexOf(sdt) - 1];
                    if (sdt.MaxCapa < sdd.CalcCapacity)         //als de te voeden capaciteit groter is dan het maximum kan het station daar niet aan voldoen
                        break;
                    sdd.Sdt = sdt;
                }
            }

            // This lowered set is the first candidate that each combination below has to beat.
            lsdtResult = lsdd.Where(x => x.InDesign).Select(x => x.Sdt).ToList();

            int Tries = 0;
            // For example 4 types and 3 stations in the design give 64 combinations; a double
            // holds large powers without overflow.
            double Total = Math.Pow(lsdt.Count, lsdd.Count(x => x.InDesign));
            //tot slot alle combinaties
            foreach (List<StationDesignType> lsdlsdt in Perm(lsdt, lsdd.Count(x => x.InDesign)))
            {
                Tries++;
                StationDesignStatus = string.Format("Checking configuration {0} of {1}.", Tries, Total);
                // Zip is lazy; ToList forces the assignment of each type to its station.
                lsdlsdt.Zip(lsdd.Where(x => x.InDesign), (a, b) => b.Sdt = a).ToList();
                //eerst check ik of hij kleiner is dan de vorige set; alleen dan wordt hij doorgerekend.
                //this is gaat relatief snel en heeft een aanzienlijke toegevoegde waarde.
                if (((onprice && (lsdlsdt.Sum(x => x.Price) < lsdtResult.Sum(x => x.Price))) ||
                    (!onprice && (lsdlsdt.Sum(x => x.MaxCapa) < lsdtResult.Sum(x => x.MaxCapa)))) &&
                    CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc))
                    lsdtResult = lsdlsdt.ToList();       //op deze manier kan dit result worden vastgelegd en hoeft hij niet te worden herrekend, en heeft hij te allen tijde plek om eindresultaat te komen
            }

            StationDesignStatus = "Calculating end result.";
            lsdtResult.Zip(lsdd.Where(x => x.InDesign), (a, b) => b.Sdt = a).ToList();
            CalcCheck(g, sg, lsdd, lsdt, Tdesign, Tnminone, Qnminone, out minloc);

            foreach (StationDesignData sdd in lsdd)     //en zet alles weer terug
            {
                sdd.St.qmax.m3h = sdd.oldqmax;
                sdd.St.qmin.m3h = sdd.oldqmin;
            }

            StationDesignStatus = string.Format("Design done in {0} iterations", Tries);
            StationDesignCleanup();
        }

        /// <summary>
        /// Rekent de huidige station constellatie door en controleert of de minimale druk overal wordt gehaald.
        /// </summary>
        /// <param name="g">
        /// Het gridpunt dat het speelveld bevat waarop de optimalisatie plaatsvindt.
        /// </param>
        /// <param name="sg">
        /// Het SubGrid dat de te optimaliseren leidingen en gridpunten bevat. 
        /// </param>
        /// <param name="lsdd">
        /// De verzameling stations die geoptimaliseerd moet worden.
        /// </param>
        /// <param name="lsdt">
        /// De verzameling mogelijke station definities waarvan de berekening middels de code of het grote grid kan worden bepaald.
        /// </param>
        /// <param name ="Tdesign">
        /// De temperatuur waarop ontworpen moet worden
        /// </param>
        /// <param name="Tnminone">
        /// De designtemperatuur waarbij tenminste 1 station buiten werking is.
        /// </param>
        /// <param name="Qnminone">
        /// De verbruikshoeveelheid waarbij geldt dat de nominale capaciteit van 1 station tenminste mag worden uitgeleverd.
        /// </param>
        /// <param name="minloc">
        /// De locatie waarop de laagste druk is berekend.
        /// </param>
        /// <returns>
        /// Geeft solved aan als de minimale druk in alle berekende situaties wordt gehaald.
        /// </returns>
        static bool CalcCheck(Grid g, SubGrid sg, List<StationDesignData> lsdd, List<StationDesignType> lsdt, Temperature Tdesign, Temperature Tnminone, Flow Qnminone, out PointD minloc)
        {
            bool solved = true; //zolang we vasthouden aan onze gemaakte afspraken en we geen miracle gaan verrichten 
            double Tprevious = g.CapacityOptions.DayTemperature.Celsius;
            // DayTemperature and UseStationLimits are changed for the calculations and restored
            // both on normal exit and on thread abort.
            bool prevsetting = g.CapacityOptions.UseStationLimits;
            double minmin = double.MaxValue;
            minloc = PointD.Invalid;

            try
            {
                g.CapacityOptions.UseStationLimits = true;

                //Maximale toegestane capaciteiten invoeren
                foreach (StationDesignData sdd in lsdd.Where(sdd => sdd.InDesign))
                {
                    // Each station in the design is limited to the maximum capacity of its type,
                    // with no minimum.
                    sdd.St.qmax.m3h = sdd.Sdt.MaxCapa;
                    sdd.St.qmin.m3h = 0;
                    sdd.CalcCapacity = 0;
                }

                //Berekening  per N-1 Calc
                foreach (Station st in sg.Stations.Where(st => st.qmax.m3h > Qnminone.m3h && st.State != Station.eStationState.closed))
                {
                    g.CapacityOptions.DayTemperature.Celsius = Tnminone.Celsius;
                    // The state is pushed so StationDesignCleanup can reopen the station if the
                    // thread is aborted in between.
                    CleanupStack.Push(new Tuple<Station, Station.eStationState>(st, st.State));
 
                    st.State = Station.eStationState.closed; //N-1 toestad

                    g.CapacityCalculation(null, DateTime.MinValue, false); //We rekenen altijd met één tijdstap vandaar dat dadetime = DateTime.MinValue;. usestationlimits hebben we eerder al gezet.

                    PointD minminloc;
                    Pressure minsub = sg.LowestPressure(out minminloc);
                    if (minsub.Pa < minmin)
                    {
                        minmin = minsub.Pa;
                        minloc = minminloc;
                    }

                    //Bepaal deze druk opnieuw alleen indien dit niet voldoet, hiervoor moet deze berekening een keer extra worden uitgevoerd, evt. moeten we LowestPressure eens optimaliseren.
                    solved = minsub >= sg.minimalPressure;

                    //Vind voor alle stations vervolgens de statistieken van de opgelegde capaciteit..
                    foreach (StationDesignData sdd in lsdd)
                        if (sdd.St != st)
                        {
                            // Capacity and pressure are tracked as worst cases over all runs,
                            // excluding the closed station itself.
                            sdd.CalcCapacity = Math.Max(sdd.CalcCapacity, sdd.St.calculatedCapacity.m3h);
                            sdd.CalcPressure = Math.Min(sdd.CalcPressure, sdd.St.Pcalc.Pa);
                        }

                    st.State = CleanupStack.Pop().Item2;
                    // One failing N-1 case makes the whole design infeasible, so further runs are
                    // skipped.
                    if (!solved) break;
                }

                //Mocht er een oplossing zijn zo er alle stations beschikbaar zijn dan gaan we weer terug naar de normale situatie..
                if (solved)
                {
                    // Only when every N-1 case holds is the network calculated at the design
                    // temperature with all stations in service.
                    g.CapacityOptions.DayTemperature.Celsius = Tdesign.Celsius;
                    g.CapacityCalculation(null, DateTime.MinValue, false); //We rekenen altijd met één tijdstap vandaar dat dadetime = DateTime.MinValue;. usestationlimits hebben we eerder al gezet.

                    //goede kans dat tot op dit moment de oplossing is, wijs de minimale helemaal toe
                    PointD minsubloc;
                    Pressure minsub = sg.LowestPressure(out minsubloc);
                    solved = minsub >= sg.minimalPressure;
                    if (minsub.Pa < minmin)
                    {
                        minmin = minsub.Pa;
                        minloc = minsubloc;
                    }

                    foreach (StationDesignData sdd in lsdd)
                    {
                        sdd.CalcCapacity = Math.Max(sdd.CalcCapacity, sdd.St.calculatedCapacity.m3h);
                        sdd.CalcPressure = Math.Min(sdd.CalcPressure, sdd.St.Pcalc.Pa);
                    }
                }

                if (lsdd.Where(sdd => sdd.InDesign).Count() > 0)
                {
                    // A result is stored feasible or not, so known configurations become tabu
                    // either way.
                    StationDesignResults.Add(new StationDesignResult()
                    {
                        Ok = solved,
                        TotCapacity = lsdd.Where(sdd => sdd.InDesign).Sum(sdd => sdd.Sdt.MaxCapa),
                        TotCost = lsdd.Where(sdd => sdd.InDesign).Sum(sdd => sdd.Sdt.Price),
                        MaxMargin = solved ? lsdd.Where(sdd => sdd.InDesign).Max(sdd => sdd.Sdt.MaxCapa - sdd.CalcCapacity) : 0,
                        MinPressure = solved ? minmin : 0
                    });

                    StationDesignResult sdr = StationDesignResults.Last();
                    sdr.Design = new Dictionary<Station, StationDesignType>();

                    foreach (var x in lsdd)
                        if (x.InDesign)
                            sdr.Design.Add(x.St, x.Sdt);
                }
                g.CapacityOptions.DayTemperature.Celsius = Tprevious;
                g.CapacityOptions.UseStationLimits = prevsetting;
            }
            catch (ThreadAbortException) 
            {
                StationDesignCleanup();
                g.CapacityOptions.DayTemperature.Celsius = Tprevious;
                g.CapacityOptions.UseStationLimits = prevsetting;
                solved = false;
            }
            return solved;
        }

        static void MergeStationDesignData(List<StationDesignData> lsdd, Dictionary<Station, StationDesignType> dA, Dictionary<Station, StationDesignType> dB, Random r, bool ByPosition)
        {
            if (ByPosition)
            {
                // The bounding box of all stations gives the range for a random split line.
                RectangleD rect = new RectangleD(new PointD(lsdd.Min(sdd => sdd.St.Position.X), lsdd.Min(sdd => sdd.St.Position.Y)), new PointD(lsdd.Max(sdd => sdd.St.Position.X), lsdd.Max(sdd => sdd.St.Position.Y)));
                if (r.Next(2) == 0)
                {
                    // Stations on one side of the line take parent A's type, the others parent
                    // B's.
                    double splity = rect.Left + r.NextDouble() * rect.Width;
                    foreach (StationDesignData sdd in lsdd)
                        sdd.Sdt = sdd.St.Position.P.X < splity ? dA[sdd.St] : dB[sdd.St];
                }
                else
                {
                    double splitx = rect.Top + r.NextDouble() * rect.Height;
                    foreach (StationDesignData sdd in lsdd)
                        sdd.Sdt = sdd.St.Position.P.Y < splitx ? dA[sdd.St] : dB[sdd.St];
                }
            }
            else
            {
                foreach (StationDesignData sdd in lsdd)
                    sdd.Sdt = r.Next(2) == 0 ? dA[sdd.St] : dB[sdd.St];
            }
        }

        static StationDesignData NearestSmallerStation(List<StationDesignData> lsdd, StationDesignType sdt)
        {
            StationDesignData stdd = null;
            foreach (StationDesignData sdd in lsdd)
            {
                // StationsByDistance orders stations by pipe distance; the first is the station
                // itself, at distance 0.
                List<Station> lstemp = StationsByDistance(sdd.St);
                lstemp.RemoveAt(0);

                // The nearest other station whose type differs from sdt is taken for each station.
                Station nst0 = lstemp.Find(x => lsdd.Where(y => y.Sdt != sdt).Select(y => y.St).Contains(x));
                if (nst0 != null)
                {
                    StationDesignData nst = lsdd.Find(x => x.St == nst0);
                    // Over all stations, the neighbour with the lowest calculated capacity that is
                    // below its station's is returned, or null.
                    if (nst.CalcCapacity < sdd.CalcCapacity)
                    {
                        if (stdd == null || nst.CalcCapacity < stdd.CalcCapacity)
                            stdd = nst;
                    }
                }
            }
            return stdd;
        }

        static Station NearestFeed(SubGrid sg, PointD loc)
        {
            // Find gives null when no node lies at loc, and then no station is returned.
            knp k = sg.qt.Find(loc);
            if (k == null)
                return null;
            return GetFeedingStation(k, sg.Stations);
        }

         /// <summary>
        /// Berekent welk station het dichtsbij is in de zin van buizen gemeten
        /// </summary>
        /// <param name="sg">
        /// Subgrid bevat alle leidingen.
        /// </param>
        /// <param name="loc">
        /// Plaats van berekening
        /// </param>
        /// <returns>
        /// Geeft het dichtstbijzijnde station waarvan het type niet gelijk is aan sdt, gewogen naar lengte, stroming en diameter
        /// </returns>
        static StationDesignData NearestFeedDistance(SubGrid sg, PointD loc, List<StationDesignData> lsdd, StationDesignType sdt)
        {
            // Stations already of type sdt are not targets, so the returned station can still be
            // raised.
            HashSet<knp> stations = new HashSet<knp>(lsdd.Where(x => x.Sdt != sdt).Select(x => x.St.node)); 
            HashSet<knp> temp = new HashSet<knp>();
            SortedSet<Tuple<knp, double>> s = new SortedSet<Tuple<knp, double>>(new TupleItem2Compare());
            knp nst = null;
            double nstdist = double.MaxValue;
            knp k = sg.qt.Find(loc);
            if (k == null)
                return null;
            s.Add(new Tuple<knp, double>(k, 0));
            // Search from the node at loc outward by lowest cost, stopping once the cheapest
            // queued cost is no lower than the best station found.
            while (s.Count > 0 && s.First().Item2 < nstdist)
            {
                var q = s.First().Item1;
                var d = s.First().Item2;
                s.Remove(s.First());
                if (!temp.Contains(q))
                {
                    temp.Add(q);
                    // A station node ends its branch; the search does not pass through it.
                    if (stations.Contains(q) && d < nstdist)
                    {
                        nst = q;
                        nstdist = d;
                    }
                    else
                    {
                        foreach (Pipeline n in q.lp)
                        {
                            // Pipe cost is length times absolute flow times diameter to the power
                            // -5; for example 100 m, 0.01 m3/s and 0.1 m give 100 × 0.01 × 100000
                            // = 100000.
                            double newdist = d + n.length.m * n.flowAbs.m3s * Math.Pow(n.diameter.m, -5);
                            if (n.knp1 == q)
                                s.Add(new Tuple<knp, double>(n.knp2, newdist));
                            if (n.knp2 == q)
                                s.Add(new Tuple<knp, double>(n.knp1, newdist));
                            //dingen als hoogte verschillen en lokaal afsluiten laat ik even achterwege omdat deze berekening sowieso niet werkt ivm oneindige lussen.
                        }
                    }
                }
            }
            // With no reachable station nst stays null, and no station is returned.
            return lsdd.Find(x => x.St.node == nst);
        }

        /// <summary>
        /// Berekent de stations-volgorde aan de hand van het dijkstra algoritme.
        /// </summary>
        /// <param name="st">
        /// Het te evalueren station.
        /// </param>
        /// <returns>
        /// Lijst met stations op volgorde van evaluatie.
        /// </returns>
        static List<Station> StationsByDistance(Station st)
        {
            PriorityQueue<Tuple<knp, double>> prio = new PriorityQueue<Tuple<knp, double>>(new TupleItem2Compare());
            HashSet<knp> visited = new HashSet<knp>();
            Dictionary<knp, double> dist = new Dictionary<knp, double>();

            foreach (knp n in st.Parent.qt)
                dist.Add(n, double.MaxValue);
            dist[st.node] = 0;
            prio.Push(new Tuple<knp, double>(st.node, 0));
            visited.Add(st.node);
            while (visited.Count > 0)
            {
                Tuple<knp, double> i = prio.Pop();
                visited.Remove(i.Item1);
                foreach (Pipeline n in i.Item1.lp)
                {
                    // Pipe cost here is length divided by diameter; for example 200 m at 0.2 m
                    // adds 1000.
                    double d = dist[i.Item1] + n.length.m / n.diameter.m;
                    knp k = i.Item1 == n.knp1 ? n.knp2 : n.knp1;
                    if (d < dist[k])
                    {
                        prio.Push(new Tuple<knp, double>(k, d));
                        visited.Add(k);
                        dist[k] = d;
                    }
                }
            }
            // Stations unreachable from st keep double.MaxValue and end up last.
            return st.Parent.Stations.OrderBy(x => dist[x.node]).ToList();
        }
    }
}
