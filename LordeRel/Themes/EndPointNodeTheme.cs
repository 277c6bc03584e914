/*
 * Draws a round node at each end of the pipelines in view, taking its colour and size from
 * whichever pipeline theme is current, so that nodes match the pipes drawn under them.
 * AddEndPointVisuals first shrinks every visual already in the shared dictionary to a tiny scale.
 * It then picks a per-theme updater by the runtime type of the pipeline theme. Each updater walks
 * the visible pipelines of that theme's sub grid, turns one pipe value into a brush and a
 * thickness, and passes them to AddNodeVisual. AddNodeVisual inserts a node or enlarges an
 * existing one at the same position. Colour scaling ranges and legend labels are copied from the
 * pipeline theme, while the legend min/max texts are read and written on the pipeline theme
 * itself.
 */
using System_Windows_Pen = System.Windows.Media.Pen;
using LordeRel.Properties;
using LordeRel.Visuals;
using LordeRel.Extensions;
using System_Windows_Point = System.Windows.Point;
using System_Windows_Rect = System.Windows.Rect;
using System_Windows_SolidBrush = System.Windows.Media.SolidColorBrush;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using ZaldeRex;
using Ellipse = System.Windows.Shapes.Ellipse;
using GeoPointD = ZaldeRex.GeoPointD;
using EndPointVisual = LordeRel.Visuals.EndPointVisual;
using Color = System.Windows.Media.Color;
using BitmapRenderer = System.Windows.Media.Imaging.RenderTargetBitmap;

namespace LordeRel.Themes
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;

    /// <summary>
    /// Class EndPointNodeTheme.
    /// Draws node visuals at the end points of pipelines, using the colours of the current pipeline theme.
    /// </summary>
    /// <seealso cref="EndPointTheme" />
    public class EndPointNodeTheme : EndPointTheme
    {
        /// <summary>
        /// The pipeline theme whose pens, value ranges and legend this theme mirrors, and whose
        /// runtime type decides how node values are computed in AddEndPointVisuals.
        /// </summary>
        private Theme _currentPipelineTheme;
        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="EndPointNodeTheme"/> class.
        /// </summary>
        /// <param name="subGrid">The sub grid.</param>
        /// <param name="currentPipelineTheme">The current pipeline theme.</param>
        public EndPointNodeTheme(ISubGrid subGrid, Theme currentPipelineTheme)
            : base(subGrid, Resources.TH_NameEndPointNode, true, ThemeType.Continous, numberOfColors: 17)
        {
            // The field is assigned before ResetColorScaling runs, because that method reads it to
            // copy the scaling values.
            this._currentPipelineTheme = currentPipelineTheme;
            // With a null sub grid the copy is skipped, and the scaling values keep whatever the
            // base constructor set.
            if (subGrid != null)
            {
                this.ResetColorScaling();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Copies the scaling pens, the value range and the scale range from the pipeline theme, so
        /// that a node for a given value gets the same colour and size as its pipe. With no
        /// pipeline theme nothing changes. Because it is sealed, no subclass can override this
        /// method, which the constructor calls.
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            if (this._currentPipelineTheme != null)
            {
                this.MinimumScalingPen = this._currentPipelineTheme.MinimumScalingPen;
                this.MaximumScalingPen = this._currentPipelineTheme.MaximumScalingPen;
                this.MinValue = _currentPipelineTheme.MinValue;
                this.MaxValue = _currentPipelineTheme.MaxValue;
                this.MinScaleValue = this._currentPipelineTheme.MinScaleValue;
                this.MaxScaleValue = this._currentPipelineTheme.MaxScaleValue;
            }
        }

        protected override void FillLabelsForLegenda()
        {
            // Clearing first means repeated calls replace the list rather than appending
            // duplicates, so the end-point legend holds exactly the pipeline theme's labels at the
            // moment of the call.
            LegendaLabels.Clear();
            foreach (var label in _currentPipelineTheme.LegendaLabels.AsEnumerable())
            {
                LegendaLabels.Add(label);
            }
        }

        #endregion
        
        #region Public Properties

        /// <summary>
        /// Gets or sets the current pipeline theme.
        /// </summary>
        /// <value>The current pipeline theme.</value>
        public Theme CurrentPipelineTheme
        {
            get => _currentPipelineTheme;
            // Assigning only swaps the reference; the values copied by ResetColorScaling and the
            // legend labels stay as they were until those methods run again.
            set
            {
                if (_currentPipelineTheme != value)
                {
                    _currentPipelineTheme = value;
                }
            }
        }

        /// <summary>
        /// Both legend texts pass straight through to the pipeline theme, so setting one here also
        /// changes the pipeline theme's legend.
        /// </summary>
        public override string MinValueLegenda { get => CurrentPipelineTheme.MinValueLegenda; set => CurrentPipelineTheme.MinValueLegenda = value; }
        public override string MaxValueLegenda { get => CurrentPipelineTheme.MaxValueLegenda; set => CurrentPipelineTheme.MaxValueLegenda = value; }

        #endregion

        #region Methods

        public override void AddEndPointVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds)
        {
            // Saves this theme's Scaling flag and switches it off while the updaters run; it is
            // restored at the end. The updaters read Scaling from the pipeline theme, not from
            // this instance.
            bool doScaling = this.Scaling;
            this.Scaling = false;
            // Every existing visual shrinks to 0.01 first, so that the "only grow" test in
            // AddNodeVisual starts fresh on each pass. Nodes of pipes that are no longer visited
            // stay in the dictionary at that tiny size rather than being removed.
            ResetScale(endpoints);
            // This stays 1; among the updaters, only the material one uses it, as the factor
            // passed to GetScalingPen.
            double zoomScaling = 1;
            // The first matching case wins, so if one listed theme type derives from another, the
            // earlier case takes it. A null theme or an unlisted type matches no case, and only
            // the reset above takes effect.
            switch (_currentPipelineTheme)
            {
                case PipelineLooptijdTheme looptijdTheme:
                    UpdateEndPointLooptijd(looptijdTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipeLineDesignDifferenceTheme designTheme:
                    UpdateEndPointDesignDifference(designTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineSupplyTheme supplyTheme:
                    UpdateEndPointSupply(supplyTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineDiameterTheme diameterTheme:
                    UpdateEndPointDiameter(diameterTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineMaterialTheme materialTheme:
                    UpdateEndPointMaterial(materialTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelinePressureTheme pressureTheme:
                    UpdateEndPointPressure(pressureTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineFlowTheme flowTheme:
                    UpdateEndPointFlow(flowTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineEnergyTheme energyTheme:
                    UpdateEndPointEnergy(energyTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineFlowSpeedTheme flowSpeedTheme:
                    UpdateEndPointFlowSpeed(flowSpeedTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineSpeedTheme speedTheme:
                    UpdateEndPointSpeed(speedTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineSpeedFlowTheme speedFlowTheme:
                    UpdateEndPointSpeedFlow(speedFlowTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelinePressureGradientTheme pressureGradientTheme:
                    UpdateEndPointPressureGradient(pressureGradientTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineStateTheme stateTheme:
                    UpdateEndPointState(stateTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineYearTheme yearTheme:
                    UpdateEndPointYear(yearTheme, this, endpoints, bounds, zoomScaling);
                    break;
                case PipelineNoneTheme none:
                    UpdateEndPointNone(none, this, endpoints, bounds, zoomScaling);
                    break;
            }
            // Puts back the caller's Scaling setting; if an updater throws, this line is not
            // reached and Scaling stays false.
            this.Scaling = doScaling;
        }

        public static void ResetScale(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints)
        {
            foreach (var visual in endpoints.Values)
            {
                // Any real node scale computed later is compared against this small value, so the
                // first pipe to touch a position in this pass overwrites it.
                visual.Scale = 0.01;
            }
        }

        private static void AddNodeVisual(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoPointD position, double linethickness, System_Windows_SolidBrush brush)
        {
            // TryAdd creates the visual only when no entry exists for this position. Entries merge
            // only when the GeoPointD keys compare equal, which happens where several pipes share
            // an end point.
            if (!endpoints.TryAdd(position, new EndPointVisual(brush, position, linethickness * 2 / EndPointVisual.NodeSize)))
            {
                // At a shared position the larger scale wins, and ties go to the later pipe. For
                // example, pipes of thickness 1 and 3 meeting at one point: 1 first stores
                // 2/NodeSize, then 3 replaces it with 6/NodeSize. In the reverse order, 2/NodeSize
                // is not at least 6/NodeSize, so the larger node stays.
                if (endpoints[position].Scale <= linethickness * 2 / EndPointVisual.NodeSize)
                {
                    // The stored scale is the full diameter, twice the line thickness, divided
                    // by NodeSize. For example, a thickness of 3 stores 6 / NodeSize.
                    endpoints[position].Scale = linethickness * 2 / EndPointVisual.NodeSize;
                    // The brush is swapped together with the scale, so a junction takes the colour
                    // of the thickest pipe ending there.
                    endpoints[position].Brush = brush;
                }
            }
        }

        private static void AddNodeVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, IPipeline pipe, System_Windows_Pen pen1, System_Windows_Pen pen2, System_Windows_SolidBrush brush1, System_Windows_SolidBrush brush2)
        {
            // The first coordinate gets pen1's thickness and brush1, the last gets pen2's and
            // brush2; only the pens' Thickness is read. Enumerable.First and Last throw on an
            // empty sequence, so each pipe needs at least one coordinate.
            AddNodeVisual(endpoints, pipe.Coordinates.First(), pen1.Thickness, brush1);
            AddNodeVisual(endpoints, pipe.Coordinates.Last(), pen2.Thickness, brush2);
        }

        /// <summary>
        /// Returns 1 when the pipeline theme does not scale, so every node stores 2/NodeSize.
        /// Otherwise it returns half of GetScalingPen(value, 1), which AddNodeVisual doubles back.
        /// For example, a pen of 8 gives thickness 4 and a stored scale of 8/NodeSize.
        /// </summary>
        private static double GetPenThickness(Theme theme, double value)
        {
            if (!theme.Scaling)
            {
                return 1;
            }
            return theme.GetScalingPen(value, 1) / 2.0;
        }

        /// <summary>
        /// Updates the end point visuals.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointLooptijd(PipelineLooptijdTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            // Pipes are chosen by whether their bounds intersect the view, and both ends are added
            // even when one lies outside it.
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // Colour and size both come from the computed delay in hours.
                double delayHours = pipe.Calc.DelayTime.TotalHours;
                System_Windows_SolidBrush brush = theme.GetColorBrush(delayHours);
                double thickness = GetPenThickness(theme, delayHours);
                var pen = new System_Windows_Pen(brush, thickness);
                // Freezing makes the WPF pen immutable; AddNodeVisuals then reads only its
                // thickness.
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point design difference.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointDesignDifference(PipeLineDesignDifferenceTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The int cast drops any fractional part of the difference, so the brush and
                // thickness use the truncated value, for example 2.7 becomes 2.
                int difference = (int)PipeLineDesignDifferenceTheme.DesignDiameterDifference(pipe);
                System_Windows_SolidBrush brush = theme.GetColorBrush(difference);
                double thickness = GetPenThickness(theme, difference);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point supply.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointSupply(PipelineSupplyTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // Supply is multiplied by 100 before lookup, so 0.25 is looked up as 25.
                double supply = pipe.Supply * 100;
                System_Windows_SolidBrush brush = theme.GetColorBrush(supply);
                double thickness = GetPenThickness(theme, supply);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        private static void UpdateEndPointNone(PipelineNoneTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // This theme does no value colouring: every node uses the theme's single Brush,
                // and only its size follows the pipe diameter.
                double thickness = GetPenThickness(theme, pipe.Material.Diameter_m);
                var pen = new System_Windows_Pen(theme.Brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, theme.Brush, theme.Brush);
            }
        }

        /// <summary>
        /// Updates the end point pressure.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointPressure(PipelinePressureTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // Absolute values are used, so a negative pressure is coloured like the positive
                // pressure of the same size.
                double c1Pa = Math.Abs(pipe.Calc.P1_Pa);
                double c2Pa = Math.Abs(pipe.Calc.P2_Pa);

                // Both ends share the thickness of the larger pressure, but each end is coloured
                // by its own. For example, P1 = -200000 and P2 = 150000 give a thickness from
                // 200000, the first node coloured for 200000 and the last for 150000.
                double maximum = Math.Max(c1Pa, c2Pa);
                double thickness = GetPenThickness(theme, maximum);
                var pen1 = new System_Windows_Pen(theme.GetColorBrush(c1Pa), thickness);
                pen1.Freeze();
                var pen2 = new System_Windows_Pen(theme.GetColorBrush(c2Pa), thickness);
                pen2.Freeze();
                // The brushes stored in the visuals come from these fresh GetColorBrush calls, not
                // from the pens.
                AddNodeVisuals(endpoints, pipe, pen1, pen2, theme.GetColorBrush(c1Pa), theme.GetColorBrush(c2Pa));
            }
        }

        /// <summary>
        /// Updates the end point energy.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointEnergy(PipelineEnergyTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // Flow is taken as an absolute value before conversion to kilowatts, so reversed
                // flow gives the same energy.
                double kilowatts = theme.GetKilowatts(Math.Abs(pipe.Calc.Q_m3h));
                double thickness = GetPenThickness(theme, kilowatts);
                System_Windows_SolidBrush brush = theme.GetColorBrush(kilowatts);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point flow.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointFlow(PipelineFlowTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The absolute flow drives both colour and size, so flow direction does not
                // matter.
                double q = Math.Abs(pipe.Calc.Q_m3h);
                System_Windows_SolidBrush brush = theme.GetColorBrush(q);
                double thickness = GetPenThickness(theme, q);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);

            }
        }

        /// <summary>
        /// Updates the end point flow speed.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointFlowSpeed(PipelineFlowSpeedTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // This updater keys colour and size on the absolute flow Q_m3h, the same value the
                // flow updater uses.
                double q = Math.Abs(pipe.Calc.Q_m3h);
                System_Windows_SolidBrush brush = theme.GetColorBrush(q);
                double thickness = GetPenThickness(theme, q);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point speed.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointSpeed(PipelineSpeedTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The absolute speed drives both colour and size, so direction does not matter.
                double speed = Math.Abs(pipe.Calc.Speed_ms);
                System_Windows_SolidBrush brush = theme.GetColorBrush(speed);
                double thickness = GetPenThickness(theme, speed);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point speed flow.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointSpeedFlow(PipelineSpeedFlowTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // Like the speed updater, this one uses the absolute speed for both colour and
                // size.
                double speed = Math.Abs(pipe.Calc.Speed_ms);
                System_Windows_SolidBrush brush = theme.GetColorBrush(speed);
                double thickness = GetPenThickness(theme, speed);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point material.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointMaterial(PipelineMaterialTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The colour is looked up by material family name, a category rather than a
                // number.
                System_Windows_SolidBrush brush = theme.GetColorBrush(pipe.Material.Family.Name);
                // The thickness here comes straight from GetScalingPen with zoomScaling. It is not
                // halved and ignores the theme's Scaling flag, so the stored scale is 2 × pen /
                // NodeSize, twice what GetPenThickness would give for the same pen.
                double thickness = theme.GetScalingPen(pipe.Material.Diameter_m, zoomScaling);
                var fr = pipe.Coordinates.First();
                // Unlike the other updaters, an end is added only if its own coordinate lies
                // inside the view bounds.
                if (bounds.Contains(fr))
                {
                    AddNodeVisual(endpoints, fr, thickness, brush);
                }
                var la = pipe.Coordinates.Last();
                if (bounds.Contains(la))
                {
                    AddNodeVisual(endpoints, la, thickness, brush);
                }
            }
        }

        /// <summary>
        /// Updates the end point diameter.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointDiameter(PipelineDiameterTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The diameter sets both the colour and the size.
                double diameter = pipe.Material.Diameter_m;
                System_Windows_SolidBrush brush = theme.GetColorBrush(diameter);
                double thickness = GetPenThickness(theme, diameter);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point state.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointState(PipelineStateTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The state's display description is the colour key, while the size comes from the
                // diameter.
                string state = pipe.State.GetDisplayDescription();
                System_Windows_SolidBrush brush = theme.GetColorBrush(state);
                double diameter = pipe.Material.Diameter_m;
                double thickness = GetPenThickness(theme, diameter);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point year.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointYear(PipelineYearTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The size follows the diameter and the colour follows the construction year.
                double diameter = pipe.Material.Diameter_m;
                double thickness = GetPenThickness(theme, diameter);
                var brush = theme.GetColorBrush(pipe.Year);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }

        /// <summary>
        /// Updates the end point pressure gradient.
        /// </summary>
        /// <param name="theme">The theme.</param>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="bounds">The bounds.</param>
        /// <param name="zoomScaling">The zoom scaling.</param>
        private static void UpdateEndPointPressureGradient(PipelinePressureGradientTheme theme, EndPointTheme eptheme, ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds, double zoomScaling)
        {
            foreach (var pipe in theme.SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                // The gradient is the absolute pressure drop per metre. For example, 300000 Pa and
                // 250000 Pa over 100 m give 500. A length of zero or less yields 0 instead of
                // dividing by zero.
                double diff = pipe.Length_m > 0 ? Math.Abs(pipe.Calc.P1_Pa - pipe.Calc.P2_Pa) / pipe.Length_m : 0;
                System_Windows_SolidBrush brush = theme.GetColorBrush(diff);
                double thickness = GetPenThickness(theme, diff);
                var pen = new System_Windows_Pen(brush, thickness);
                pen.Freeze();
                AddNodeVisuals(endpoints, pipe, pen, pen, brush, brush);
            }
        }
        #endregion
    }
}
