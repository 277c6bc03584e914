/*
 * Draws pipelines filtered by zoom: each update computes a minimum diameter and a minimum length
 * from the current meters per pixel and whether the layer is active, then draws the pipelines in
 * view that pass. For an active layer with flow direction on, the same list feeds a child
 * flow-direction layer, which is otherwise removed. Hit tests first filter by bounding box, then
 * by the distance from the pipeline's coordinates to the search centre.
 */
using ZaldeRex;
using LordeRel.Themes;
using EllaDex;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Layers
{
    public class PipelineLayer : AbstractLayer
    {
        /// <summary>
        /// Static thresholds shared by all pipeline layers; an inactive layer hides thinner pipes
        /// at the same zoom.
        /// </summary>
        public static double MinDiameterActive { get; set; } = 0.05;
        public static double MinDiameterInActive { get; set; } = 0.1505;
        public static double SmallPipeLineZoomLevel { get; set; } = 1;
        public bool ShowAllDiametersAlways = false;
        private double _pixelmeters;
        private readonly FlowDirectionLayer _flowDirectionLayer;

        public bool ShowFlowDirection
        {
            get => _flowDirectionLayer.ShowFlowDirection;
            set => _flowDirectionLayer.ShowFlowDirection = value;
        }

        public PipelineLayer(IList<IPipeline> pipelines, Theme theme, bool isActive)
        : base(theme, isActive)
        {
            Add(pipelines);
            _flowDirectionLayer = new FlowDirectionLayer();
        }

        public override async Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            IsActive = isActive;
            await UpdateLayer(true, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns -1 to let every diameter through, which happens when ShowAllDiametersAlways is
        /// set or when zoomed in to at most SmallPipeLineZoomLevel meters per pixel. Example: at 3
        /// meters per pixel an active layer needs a diameter above 0.05 and an inactive one above
        /// 0.1505.
        /// </summary>
        private double DiameterLimit()
        {
            _pixelmeters = DrawUtils.MetersPerPixel();
            if (ShowAllDiametersAlways == false)
            {
                if (_pixelmeters <= SmallPipeLineZoomLevel)
                {
                    return -1;
                }
                return IsActive ? MinDiameterActive : MinDiameterInActive;
            }
            return -1;
        }

        /// <summary>
        /// Ten pixels' worth of meters, capped at 50 when active and 1000 when inactive; 2 meters
        /// per pixel gives 20, and 200 meters per pixel gives 50 or 1000.
        /// </summary>
        private double LengthLimit()
        {
            _pixelmeters = DrawUtils.MetersPerPixel();
            return Math.Min(_pixelmeters * 10, IsActive ? 50 : 1000);
        }

        /// <summary>
        /// Sets a static pen on PipelineVisual, so it applies to the next draw of every pipeline
        /// layer.
        /// </summary>
        public static void Refresh(Pen drawingPen)
        {
            PipelineVisual.DrawingPipeLinePen = drawingPen;
        }

        public override Task AnimateLayer(Matrix animatedMatrix)
        {
            layerVisual.RenderTransform(animatedMatrix);
            // The flow arrows move with the map only while they are drawn, that is, for an active
            // layer with ShowFlowDirection on.
            if (ShowFlowDirection && IsActive)
            {
                _flowDirectionLayer.AnimateLayer(animatedMatrix);
            }
            return Task.CompletedTask;
        }

        public override Task UpdateLayer(bool show, CancellationToken token)
        {
            ResetAllVisualsToNotVisible();

            var lengthLimit = LengthLimit();
            var diameterLimit = DiameterLimit();
            var searchBox = IreneDraw.ViewBounds;

            List<IIreneDrawingVisual> list = [];
            foreach (var kv in _objects)
            {
                // A short pipe still passes when both end nodes report np greater than 1; a
                // missing node makes that test false.
                if (kv.Key is IPipeline pl
                    && pl.Material.Diameter_m > diameterLimit
                    && (pl.Length_m > lengthLimit
                        || (pl.Calc.Node1?.np > 1 && pl.Calc.Node2?.np > 1))
                        && kv.Value.WorldBounds.IntersectsWith(searchBox))
                {
                    list.Add(kv.Value);
                }
            }

            var task = DrawBitmap(list, show, token);
            // The flow-direction child is added only together with its update and removed
            // otherwise, so arrows from an earlier state do not remain.
            if (ShowFlowDirection && IsActive)
            {
                task = _flowDirectionLayer.UpdateFlowDirection(list, token);
                AddLayer(_flowDirectionLayer);
            }
            else
            {
                RemoveLayer(_flowDirectionLayer, false);
            }

            return task;
        }

        protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
        {
            if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested) { return; }
            _theme.DrawBitmap(dc, bottomLeft, evisuals, token, 1);
        }

        public override IEnumerable<IIreneObject> GetIntersectingIreneObjects(GeoRectangleD searchBox)
        {
            IEnumerable<IIreneObject> objects = _objects.Where(kvp => kvp.Key is IPipeline && (kvp.Value).WorldBounds.IntersectsWith(searchBox)).Select(kvp => kvp.Key);
            // Half the box height, measured from bottom-left to top-left, is the distance
            // tolerance around the box centre.
            double tol = Conversion.Distance_mm(searchBox.BottomLeft, searchBox.TopLeft) / 2;

            return objects.OfType<IPipeline>().Where(p => PipelineUtilities.DistanceToPoint(p.Coordinates, searchBox.Centre) <= tol);
        }

        public override IEnumerable<IIreneObject> GetIntersectingIreneObjectsByPixel(Rect searchBox_px)
        {
            IEnumerable<KeyValuePair<IIreneObject, IIreneDrawingVisual>> kvps = _objects.Where(kvp => kvp.Value.Visible && kvp.Key is IPipeline && kvp.Value.PixelBounds.IntersectsWith(searchBox_px));
            // Only visible visuals count; a pipe is hit when its drawn line comes within half the
            // box width plus its line thickness of the centre, so a 10-pixel box and a 2-pixel
            // line allow 7 pixels.
            double tol = searchBox_px.Width / 2;
            return kvps.Where(p => PipelineUtilities.PixelsToPoint(p.Value.DeviceCoordinates, searchBox_px.GetCentre()) <= tol + p.Value.LineThickness).Select(kvp => kvp.Key).OfType<IPipeline>();
        }
    }
}
