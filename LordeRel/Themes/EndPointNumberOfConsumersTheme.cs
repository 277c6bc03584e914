/*
 * Colours and sizes the map's pipe end-point nodes by how many consumers reach each node, and
 * supplies one text label per node. ResetColorScaling builds the node tree: each pipe's two end
 * coordinates become nodes sharing half of its AantalKleinverbruikers, and each node consumer and
 * profile consumer adds one to the node it is matched to. The resulting counts set the colour
 * range. AddEndPointVisuals and GetValues then read that tree. Until ResetColorScaling has run
 * with a pipeline theme, qt stays null and both produce nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Model.GeoObjects;
using LordeRel.Utilities;
using LordeRel.Visuals;
using IreneTransformations;
using EllaDex;

namespace LordeRel.Themes
{
    public class EndPointNumberOfConsumersTheme : EndPointTheme
    {
        private readonly Theme _currentPipelineTheme;
        private readonly ICapacityOptions _options;
        /// <summary>
        /// Rebuilt by every ResetColorScaling call that has a pipeline theme; null until then.
        /// </summary>
        private QuadTree qt;

        private readonly ThemeColors themeColors = new ThemeColors(17, false);
        /// <summary>
        /// The base constructor already calls the overridden ResetColorScaling before this body
        /// runs, while _currentPipelineTheme is still null, so that first call only takes the base
        /// path. The second call here builds the tree once the fields are set.
        /// </summary>
        public EndPointNumberOfConsumersTheme(ISubGrid subGrid, Theme currentPipelineTheme, ICapacityOptions options, bool scaling)
            : base(subGrid, Properties.Resources.TH_NameNumberOfConsumers, true, ThemeType.Continous , 17, false)
        {
            _currentPipelineTheme = currentPipelineTheme;
            _options = options;
            Scaling = scaling;
            if (subGrid!=null) ResetColorScaling();

        }

        protected sealed override void ResetColorScaling()
        {
            // Without a pipeline theme, only the base geometry scaling is set and no tree is
            // built.
            if (_currentPipelineTheme == null)
                base.ResetColorScaling();
            else
            {
                MinimumScalingPen = 1;
                MaximumScalingPen = 5;

                CreateQT();
                // Nodes with no consumers join the statistics with a count of 0.
                StatisticsUtils.Average(qt.Select(k => k.nc).ToList(), out double avg, out double min, out double max);
                // Raising the lower bound keeps a few large counts from squeezing all other nodes
                // into the lowest colours; with min 0 and max 200, MinValue becomes 2.
                MinValue = Math.Max(min, 0.01*max); //tweak for a better distribution of colors
                MaxValue = max;
                MinScaleValue = MinValue;
                MaxScaleValue = MaxValue;
            }
        }

        private void CreateQT()
        {
            qt?.Clear();
            // The connectivity tolerance in metres is scaled by 1000 before the tree uses it to
            // merge nearby coordinates.
            qt = new QuadTree(_options.CS, SubGrid){Tolerance = _options.ConnectivityTolerance_m * 1000};

            foreach (IPipeline p in SubGrid.Pipelines)
            {
                // Each end takes the floor of half the pipe's AantalKleinverbruikers, so a value
                // of 5 adds 2 at each end.
                knp start = qt.AddFromPipe(p.Coordinates.First());

                start.lp.Add(p);
                start.nc += (int)Math.Floor(((Pipeline) p).AantalKleinverbruikers/2);
                knp end = qt.AddFromPipe(p.Coordinates.Last());

                end.lp.Add(p);
                end.nc += (int)Math.Floor(((Pipeline)p).AantalKleinverbruikers / 2);
            }

            // A consumer with no node at its position is not counted.
            foreach (INodeConsumer consumer in SubGrid.Consumers)
            {
                knp kv = qt.Find(consumer.Position);
                if (kv != null) kv.nc++; 
            }

            Dictionary<string, IPipeline> pipelineDictionary = new Dictionary<string, IPipeline>(SubGrid.Pipelines.Count);
            // Keyed by Code; with duplicate codes, the later pipe replaces the earlier one.
            SubGrid.Pipelines.ToList().ForEach(p => pipelineDictionary[p.Code] = p);

            foreach (IProfileConsumer consumer in SubGrid.ProfileConsumers)
            {
               knp kv = Connect(consumer, qt, _options, pipelineDictionary);
               if (kv != null) kv.nc++;
            }
        }

        public override void AddEndPointVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds)
        {
            if (qt == null) return;
            // Only nodes inside the visible bounds are drawn.
            foreach (knp kv in qt.Where(k => bounds.Contains(k.pt)))
            {
                SolidColorBrush brush = GetColorBrush(kv.nc);
                double scale = GetScaling(kv, 1);
                // An existing visual at the same point is reused, and only its brush and scale are
                // updated.
                endpoints.AddOrUpdate(kv.pt,
                    new EndPointVisual(brush, kv.pt, scale ) {Node = kv},
                    (key, oldvalue) =>
                    {
                        oldvalue.Brush = brush;
                        oldvalue.Scale = scale;
                        return oldvalue;
                    });
            }
        }

        public override IList<ValueItem> GetValues()
        {
            List<ValueItem> result = new List<ValueItem>();
            if (qt != null)
            {
                // Nodes with neither a pipe nor an entry in lc get no label and are left out.
                result.AddRange(
                    from k in qt 
                    select new {k, vi = GetValueItem(k)} into a
                    where a.vi != null 
                    select a.vi);
            }

            return result;
        }

        /// <summary>
        /// A node is no model object, so its label belongs to the first pipe (else profile
        /// consumer) joined there; a pipe holds a first and a second label, one per end.
        /// </summary>
        private static ValueItem GetValueItem(knp k)
        {
            IIreneObject instance = (IIreneObject)k.lp.FirstOrDefault() ?? k.lc.FirstOrDefault();
            if (instance == null)
                return null;
            ValueItem vi = new ValueItem(instance)
            {
                Text = k.nc.ToString(),
                Angle = 0,
                Location = k.pt.ToCS(Transformations.CSdisplay),
                Direction = TextDirection.LeftToRight,
                Above = true,
                MaxWidth = 1000
            };
            return vi;
        }

        /// <summary>
        /// With this theme's own Scaling on, size follows the node's count. Otherwise the pipeline
        /// theme's pen is applied to the largest value among the node's pipes.
        /// </summary>
        private double GetScaling(knp kv, double scale)
        {
            if (kv == null)
                return scale;
            if (Scaling)
            {
                return GetScalingPen(kv.nc, scale);
            }

            double ratio = 1.0;
            if (_currentPipelineTheme.Scaling)
            {
                switch (_currentPipelineTheme)
                {
                    case PipelineDiameterTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Material.Diameter_m), scale);
                        break;
                    case PipelineMaterialTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Material.Diameter_m), scale);
                        break;
                    case PipelinePressureTheme theme:
                        ratio = theme.GetScalingPen(kv.pu, scale);
                        break;
                    case PipelineFlowTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Calc.Q_m3h), scale);
                        break;
                    case PipelineEnergyTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => theme.GetKilowatts(l.Calc.Q_m3h)), scale);
                        break;
                    case PipelineFlowSpeedTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Calc.Q_m3h), scale);
                        break;
                    case PipelineSpeedTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => Math.Abs(l.Calc.Speed_ms)), scale);
                        break;
                    case PipelineSpeedFlowTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => Math.Abs(l.Calc.Speed_ms)), scale);
                        break;
                    case PipelinePressureGradientTheme theme:
                        // The 0.01 added to the length keeps a zero-length pipe from dividing by
                        // zero.
                        ratio = theme.GetScalingPen(kv.lp.Max(l => Math.Abs(l.Calc.P1_Pa- l.Calc.P2_Pa)/(l.Length_m + 0.01)), scale);
                        break;
                    case PipelineLooptijdTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Calc.DelayTime.TotalHours), scale);
                        break;
                    case PipeLineDesignDifferenceTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => (int) PipeLineDesignDifferenceTheme.DesignDiameterDifference(l)), scale);
                        break;
                    case PipelineSupplyTheme theme:
                        ratio = theme.GetScalingPen(kv.lp.Max(l => l.Supply*100), scale);
                        break;
                    default:
                        ratio = _currentPipelineTheme.GetScalingPen(kv.lp.Max(l => l.Material.Diameter_m), scale);
                        break;
                }
                
                // Halving and then multiplying by RatioToPipeline (2) gives the end point the
                // pipe's own pen width.
                ratio /=2;
            }
            else
                ratio = 1;

            return ratio * RatioToPipeline;
        }

        private SolidColorBrush GetColorBrush(int v)
        {
            int index = CalculateColorIndex(v);
            return themeColors[index];
        }

        private int CalculateColorIndex(int value)
        {
            // Counts at or below MinValue, or a flat range, take the lowest colour.
            if (value <= MinValue || MaxValue == MinValue) return ThemeColors.MinIndex;
            if (value >= MaxValue) return themeColors.MaxIndex;
            // The count's position in the range is mapped linearly onto MaxIndex + 1 slots. A
            // value halfway between MinValue and MaxValue lands on slot (MaxIndex + 1) / 2.
            double kleurtrans = ((value - MinValue) / (MaxValue - MinValue)) * (themeColors.MaxIndex + 1);
            return ThemeColors.MinIndex + (int)kleurtrans;
        }

        /// <summary>
        /// Returns the node a profile consumer is joined to, or null. A null result means the
        /// consumer is not counted.
        /// </summary>
        private static knp Connect(IProfileConsumer profileConsumer, QuadTree qt, ICapacityOptions capaOptions, IDictionary<string,IPipeline> pipelineDictionary)
        {
            knp kv = null;

            double tolerance = capaOptions.ProfileTolerance_m * 1000;
            switch (profileConsumer.ConnectionState)
            {
                case eConnectionState.NotConnected:
                    // Candidate pipes are those whose bounds meet a square of side 2 × tolerance
                    // around the consumer.
                    var rc = new GeoRectangleD(profileConsumer.Position - tolerance, new SizeD(2 * tolerance));
                    var lp = pipelineDictionary.Values.Where(p => p.Bounds.IntersectsWith(rc));
                    double minDist = tolerance;
                    foreach (IPipeline p in lp)
                    {
                        // Designed pipes are skipped unless projected pipes are in use.
                        if (!capaOptions.UseProjected && p.State == ePipelineState.Designed) continue;
                        if (!PipelineUtilities.ClosestNode(p.Coordinates, profileConsumer.Position, out var c1, out var c2,
                            tolerance)) continue;
                        double distance = Conversion.Distance_mm(profileConsumer.Position, c1);
                        // Only a strictly closer pipe replaces the current match, so a pipe
                        // outside the tolerance is never chosen.
                        if (!(distance < minDist)) continue;
                        minDist = distance;
                        // Distance is measured to c1, but the node looked up is at c2.
                        kv = qt.Find(c2);
                    }

                    break;
                case eConnectionState.Connected:
                    // A connected consumer is matched through its PipelineId. If no pipe has that
                    // code, null is returned.
                    if (pipelineDictionary.TryGetValue(((ProfileConsumer) profileConsumer ).PipelineId, out IPipeline pp))
                    {
                        PipelineUtilities.ClosestNode(pp.Coordinates, profileConsumer.Position, out _, out GeoPointD pt2);
                        kv = qt.Find(pt2);
                    }

                    break;
                // Any other connection state leaves the consumer unmatched.
                default:
                    return kv;
            }

            return kv;
        }

        public override string MinValueLegenda { 
            get => MinValue.ToString(); 
            // Text that does not parse leaves MinValue unchanged.
            set {
                if (double.TryParse(value, out double v)) 
                    MinValue = v;
            } 
        }
        public override string MaxValueLegenda
        {
            get => MaxValue.ToString();
            // Text that does not parse leaves MaxValue unchanged.
            set
            {
                if (double.TryParse(value, out double v))
                    MaxValue = v;
            }
        }
    }
}
