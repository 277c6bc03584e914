using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Properties;
using IreneTransformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Themes
{
    /// <summary>
    /// Theme that colours pipes by the share of gas reaching them from one chosen source, shown as
    /// a percentage from 0 to 100.
    /// </summary>
    public class PipelineSupplyTheme : ContiniousTheme
    {
        /// <summary>
        /// Static, so the last source and subgrid passed to CalculateSupply are shared by every
        /// instance and reused by ReCalculateSupply.
        /// </summary>
        private static IIreneObject _supplyObject;
        private static ISubGrid    _subGrid;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subGrid"></param>
        /// <param name="numberOfColors"></param>
        public PipelineSupplyTheme(ISubGrid subGrid, int numberOfColors)
         : base(subGrid, Resources.TH_NameSupply, true, numberOfColors, ThemeType.Continous, reverseColors: false)
        {
            if(subGrid != null)  
                // Als het onderdeel voor het huidige tekenvenster is, dan de limieten resetten
                ResetLimits();
        }

        /// <summary>
        /// Limieten instellen n.a.v. topologische wijziging (áls het huidige tekenvenster / subnet getoond wordt)
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            // Supply is a fraction from 0 to 1 that is drawn multiplied by 100, so the scale is
            // always fixed at 0 to 100 percent and does not depend on the network.
            MinValue = 0.0;
            MaxValue = 100.0;
            // De legendawaarden zijn gelijk aan de heatmapwaarden
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }

        /// <summary>
        /// Kleurenschaal afronden op n cijfers?
        /// </summary>
        public override int ThemeRounding => DecimalPlacesFlow;

        /// <summary>
        /// De minimale schaalwaarde opvragen of instellen n.a.v. "editen" in de legenda.
        /// </summary>
        public override string MinValueLegenda
        {
            get => GetFormattedValue(MinValue, ThemeRounding);
            // Input that does not parse is ignored and leaves the current limit as it was.
            set { if (double.TryParse(value, out double val)) MinValue = val; }
        }

        /// <summary>
        /// De maximale schaalwaarde opvragen of instellen n.a.v. "editen" in de legenda.
        /// </summary>
        public override string MaxValueLegenda
        {
            get => GetFormattedValue(MaxValue, ThemeRounding);
            set { if (double.TryParse(value, out double val)) MaxValue = val; }
        }

        /// <summary>
        /// Teken een net-object met kleur volgens stoftransport op de DrawingContext.
        /// </summary>
        /// <typeparam name="T">Type object waarvan het Visual object moet worden getekend</typeparam>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1.0)
        {
            if (visual is PipelineVisual pipelineVisual)
                DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
        }

        /// <summary>
        /// Teken pipeline object op de DrawingContext.
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="pipelineVisual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        private void DrawPipeline(DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
        {
            // Supply is stored as a fraction; for example 0.35 becomes 35 so it matches the 0 to
            // 100 colour scale.
            var val = pipelineVisual.Pipeline.Supply*100;
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(val), GetScalingPen(val, scale));
        }

        /// <summary>
        /// Verkrijg de ValueItems voor applicatie  
        /// </summary>
        /// <returns></returns>
        public override IList<ValueItem> GetValues()
        {
            var valueItems = new List<ValueItem>();
            if (Items != null)
                valueItems.AddRange(Items.Select(pipe => new { pipe, vi = GetValueItem(pipe) }).Where(a => a.vi != null).Select(a => a.vi));

            return valueItems;
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven item.
        /// </summary>
        /// <typeparam name="T">Gewenst type (interface) net-object</typeparam>
        /// <param name="item">Net-object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        public override ValueItem GetValueItem<T>(T item)
        {
            // Controleer of het object een IPipeline object is
            return item is IPipeline pipeItem ? GetValueItem(pipeItem) : null;
        }

        // Eenheid tonen in legenda
        public override string LegendaUnit => "%";
        #region Legenda en maplabel text

        // Juiste lijst van objekten ophalen
        private IList<IPipeline> Items => SubGrid?.Pipelines;

        private ValueItem GetValueItem(IPipeline pipe)
        {
            var (angleAlongPipe, labelLocation, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
            // Parameters instellen van tekst
            return new ValueItem(pipe)
                {
                    Text      = $"{GetFormattedValue(pipe.Supply * 100, ThemeRounding)} %",
                    Angle     = angleAlongPipe,
                    Location  = labelLocation.ToCS(Transformations.CSdisplay),
                    Direction = direction,
                    Above     = true,
                    MaxWidth  = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
                    Centered  = true,
                };
        }
        #endregion

        /// <summary>
        /// Hiermee kun je de thema waarden opnieuw berekenen als er iets is gewijzigd. Je krijgt een nieuw thema object op het scherm en de legenda. Gebruikt de laatste waarden van CalculateSupply.
        /// </summary>
        /// <returns></returns>
        public static bool ReCalculateSupply()
        {
            // Uses the source and subgrid from the last CalculateSupply call; if that call had no
            // subgrid, this returns false again.
            return CalculateSupply(_supplyObject, _subGrid);
        }

        /// <summary>
        /// Hiermee kun je de thema waarden opnieuw berekenen als er iets is gewijzigd. Je krijgt een nieuw thema object op het scherm en de legenda.
        /// </summary>
        /// <returns></returns>
        public static bool CalculateSupply(IIreneObject iio, ISubGrid sg)
        {
            // Sla deze op voor ReCalculate
            _subGrid = sg;
            // Both are stored before the null checks, so a failed call still replaces what
            // ReCalculateSupply will use.
            _supplyObject = iio;
            if (sg == null) return false;

            // Without a source, every pipe is cleared to 0 so no stale percentages stay on the
            // map, but the result is still false.
            if (iio == null)
            {
                foreach (var lp in sg.Pipelines)
                {
                    lp.Supply = 0.0;
                }
                return false;
            }
            // Without a calculated flow tree there is nothing to propagate, so pipe values are
            // left untouched.
            if (sg.Result.Qtree == null || sg.Result.Qtree.Count == 0)
            {
                return false;
            }

            var nodelist = new List<knp>();
            knp nnp = null;
            double Q = 0.0;
            foreach (var lp in sg.Pipelines)
            {
                // -1 marks a pipe as not yet reached; the walk below treats any value of 0 or more
                // as resolved.
                lp.Supply = -1.0;
            }
            foreach (var kp in sg.Result.Qtree.Cast<knp>())
            {
                // ns counts the stations attached to each node, so only nodes with stations need
                // the station scan later.
                kp.ns = 0;
            }
            foreach (var q in sg.Stations)
            {
                if (q.Calc.Node != null)
                {
                    q.Calc.Node.ns++;
                }
            }
            // For consumers and stations, nnp and Q record the injection node and the flow the
            // source feeds in; a pipe source is simply fixed at 100%.
            switch (iio)
            {
                // Als pipeline gegeven is als marker, dan deze als 100% op 1 zetten (voor zekerheid).
                case IPipeline lp2:
                {
                    if (sg.Pipelines.Contains(lp2))
                    {
                        lp2.Supply = 1.0;
                    }
                    break;
                }
                case INodeConsumer nc:
                {
                    // Only a consumer with negative flow, which means it feeds gas into the
                    // network, can act as a source.
                    if (sg.Consumers.Contains(nc) && (nc.Calc.Node != null) && nc.Calc.Q_m3h < 0.0)
                    {
                        nnp = nc.Calc.Node;
                        Q = Math.Abs(nc.Calc.Q_m3h);
                    }
                    break;
                }
                case IProfileConsumer pc:
                {
                    if (sg.ProfileConsumers.Contains(pc) && (pc.Calc.Node != null) && pc.Calc.Q_m3h < 0.0)
                    {
                        nnp = pc.Calc.Node;
                        Q = Math.Abs(pc.Calc.Q_m3h);
                    }
                    break;
                }
                case IStation x:
                {
                    if (x.Calc.Node != null)
                    {
                        // Alleen voor drukregelstation of Volumeregelstations de marker gebruiken als teller.
                        if (x.Calc.State == eStationLimited.Compressor || x.Calc.State == eStationLimited.PRC)
                        {
                            nnp = x.Calc.Node;
                            Q = x.Calc.Q_m3h;
                        }
                    }
                    break;
                }
            }
            // Rated profile consumers that feed in at a node count as extra outflow at that node,
            // and as source share only if they are the chosen source.
            var greenprofilelist =
                sg.ProfileConsumers.Where(pcx => pcx.Calc.State == eGreenState.Rated).ToList();
            // Zoek alle endnodes op die ingaande leidingen hebben
            nodelist.AddRange
            (
                sg.Result.Qtree
                    .Cast<knp>()
                    .Where
                    (
                        k => k.lp.All(pipe => (pipe.Calc.Node1 == k) && (pipe.Calc.Q_m3h <= 0) || (pipe.Calc.Node2 == k) && (pipe.Calc.Q_m3h >= 0))
                    )
            );

            // Node walk: a node is handled once every pipe on it either carries flow away from it
            // or already has a supply value, so its inflow is known when it is mixed.
            while (nodelist.Count > 0)
            {
                // FindLast takes the most recently added ready node, so the walk tends to go deep
                // along the flow first.
                var nnp2 = nodelist.FindLast(kk => kk.lp.All(
                    pipe => ((pipe.Calc.Node1 == kk) && (pipe.Calc.Q_m3h <= 0)
                            || (pipe.Supply >= 0)
                            || (pipe.Calc.Node2 == kk) && (pipe.Calc.Q_m3h >= 0)
                            || (pipe.Supply >= 0)))
                );
                if (nnp2 == null)
                {
                    // No remaining node is ready, for example in a flow loop, so the walk stops
                    // and the unresolved pipes get 0 further down.
                    break;
                }
                nodelist.Remove(nnp2);
                double Qin = 0.0;
                var Qout = 0.0;
                foreach (var lp3 in nnp2.lp)
                {
                    // Pipes whose two ends are the same node are skipped because they carry no
                    // flow between nodes.
                    if (lp3.Calc.Node1 != lp3.Calc.Node2)
                    {
                        if (((lp3.Calc.Node1 == nnp2) && (lp3.Calc.Q_m3h > 0.0)) || ((lp3.Calc.Node2 == nnp2) && (lp3.Calc.Q_m3h < 0.0)))
                        {
                            Qout += Math.Abs(lp3.Calc.Q_m3h);
                            // Unreached pipes with -1 are counted as volume but contribute no
                            // source share.
                            Qin += Math.Abs(lp3.Calc.Q_m3h) * ((lp3.Supply < 0.0) ? 0.0 : lp3.Supply);
                        }
                    }
                }
                // Maak lijst van alle uitgaande stromen (dus p2.Calc.Q_m3h > 0)
                if (nnp2.ns > 0)
                {
                    foreach (var s in sg.Stations.Where(s => ((s.Calc.Node == nnp2) && (s.Calc.Q_m3h > 0.0))))
                    {
                        Qout += s.Calc.Q_m3h;
                        if (s == iio)
                        {
                            Qin += s.Calc.Q_m3h;
                        }
                    }
                }
                if (nnp2 != nnp)
                {
                    if (greenprofilelist.Count > 0)
                    {
                        var pcx = greenprofilelist.Find(pcxx => (pcxx.Calc.Node == nnp2));
                        // Greenprofilerule misschien toch wel op een aanbieder dus ook uitzondei uit rekening houden...
                        if ((pcx != null) && (pcx.Calc.Q_m3h < 0.0))
                        {
                            Qout -= pcx.Calc.Q_m3h;
                            if (pcx == iio)
                            {
                                Qin -= pcx.Calc.Q_m3h;
                            }
                        }
                    }
                }
                // Equal to 2Q minus Qtot; if the result is positive at the source node, that
                // amount is added to both Qin and Qout, so the source counts fully as its own
                // supply.
                var num7 = ((2.0 * Q) - nnp2.Qtot_m3h);
                if ((nnp2 == nnp) && (num7 > 0.0))
                {
                    Qout += num7;
                    Qin += num7;
                }
                else if (nnp2.Qtot_m3h < 0.0)
                {
                    // Negative Qtot is counted as extra outflow that carries no source share.
                    Qout += Math.Abs(nnp2.Qtot_m3h);
                }
                // A node with zero total flow is skipped, so its pipes keep -1 and later become 0.
                if (Qout != 0.0)
                {
                    // Gemiddelde is inkomende delen gedeeld door alle stromen
                    var nodeSupply = (Qin / Qout);
                    foreach (var p8 in nnp2.lp)
                    {
                        if (p8.Calc.Node1 != p8.Calc.Node2)
                        {
                            if ((p8.Calc.Node1 == nnp2) && (p8.Calc.Q_m3h < 0.0))
                            {
                                // Downstream pipes get the node mix, except the source pipe, which
                                // stays at 1, and the far node is queued for the walk.
                                p8.Supply = (p8 == iio) ? 1.0 : nodeSupply;
                                if (!nodelist.Contains(p8.Calc.Node2))
                                {
                                    nodelist.Add(p8.Calc.Node2);
                                }
                            }
                            else if ((p8.Calc.Node2 == nnp2) && (p8.Calc.Q_m3h > 0.0))
                            {
                                p8.Supply = (p8 == iio) ? 1.0 : nodeSupply;
                                if (!nodelist.Contains(p8.Calc.Node1))
                                {
                                    nodelist.Add(p8.Calc.Node1);
                                }
                            }
                            else if (p8.Calc.Q_m3h == 0.0)
                            {
                                // Pipes with no flow still show the mix of this node, but their
                                // far node is not queued.
                                p8.Supply = nodeSupply;
                            }
                        }
                    }
                }
            }
            // Alle leidingen niet aangeraakt alstsnog op 0 zetten
            foreach(var lp4 in sg.Pipelines.Where(p => p.Supply < 0.0))
            {
                 // Any pipe the walk never reached ends at 0%, so the display range never holds
                 // the -1 marker.
                 lp4.Supply = 0.0;
            }
            return true;
        }
    }
}
