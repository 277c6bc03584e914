/*
 * Draws a highlight over a marked network object onto a map bitmap and keeps that object's
 * world-space bounding rectangle in _worldBounds. The constructor sets the first bounds. A
 * pipeline supplies its own bounds. Other recognised kinds get a geometry built at scale 1, and
 * its device bounds are converted back to world space. DrawOnBitmap then dispatches on the
 * object's runtime type to one Draw method per kind. The point-object methods rebuild the geometry
 * at the current scale, overwrite _worldBounds with it, and shift the shape by the bitmap offset
 * before drawing.
 */
using System;
using System.Windows;
using System.Windows.Media;

using ZaldeRex;

using Serilog;

namespace LordeRel.Visuals
{
    /// <summary>
    /// Overrides DrawOnBitmap and GetBrush of IreneDrawingVisual; every colour it draws comes from
    /// Clr, and every shape from the marked object's position or coordinates.
    /// </summary>
    public class MarkedObjectVisual : IreneDrawingVisual
    {
        /// <summary>
        /// Applied only to pipelines, multiplied by the caller's _penThicknessMultiplier; with a
        /// multiplier of 1.5 the pipeline pen factor is 4 × 1.5 = 6.
        /// </summary>
        private const double PENMULTIPLIER = 4;

        /// <summary>
        /// When true, DrawOnBitmap returns before drawing anything, so the visual stays in place
        /// but shows no highlight.
        /// </summary>
        public bool Deleted { get; set; }

        private readonly IreneDraw _idraw;
        private readonly IIreneObject _markedObject;
        /// <summary>
        /// Read only by the pipeline branch; the other object kinds take their pen width from their
        /// own visual classes.
        /// </summary>
        private readonly double _penThicknessMultiplier;

        public MarkedObjectVisual(IIreneObject markedObject, Color clr, double penThicknessMultiplier, IreneDraw idraw)
        {
            _markedObject = markedObject;
            _idraw = idraw;
            Clr = clr;
            _penThicknessMultiplier = penThicknessMultiplier;
            // 🡇 Calulate and store the bounding box based on the type of markedObject 🡇
            if (_markedObject is IPipeline markedPipeline)
            {
                // Pipelines carry their own bounds, so no geometry is built for them.
                _worldBounds = markedPipeline.Bounds;
            }
            else
            {
                // Each geometry is built at the object's device position with scale 1 (height
                // nodes take no scale argument), only to measure its extent; it is never drawn.
                // The arms are tested in order, so an object matching several interfaces takes the
                // first one.
                Geometry geometry = _markedObject switch
                {
                    IStation station => StationVisual.StationGeometry(station,
                        IreneTransformations.Transformations.WorldToDevicePoint(station.Position), 1),

                    INodeConsumer nodeConsumer => ConsumerVisual.ConsumerGeometry(nodeConsumer,
                        IreneTransformations.Transformations.WorldToDevicePoint(nodeConsumer.Position), 1),

                    IProfileConsumer profileConsumer => ProfileConsumerVisual.ProfileConsumerGeometry(profileConsumer,
                        IreneTransformations.Transformations.WorldToDevicePoint(profileConsumer.Position), 1),

                    IValve valve => ValveVisual.ValveGeometry(valve,
                        IreneTransformations.Transformations.WorldToDevicePoint(valve.Position), 1),

                    IHeightNode heightNode => HeightNodeVisual.HeightNodeGeometry(heightNode,
                        IreneTransformations.Transformations.WorldToDevicePoint(heightNode.Position)),

                    IPostIt postIt => NoteVisual.PinGeometry(postIt,
                        IreneTransformations.Transformations.WorldToDevicePoint(postIt.Position), 1),

                ZaldeRex.Operations.IWorkplan workplan => WorkplanVisual.TriangleGeometry(workplan,
                    IreneTransformations.Transformations.WorldToDevicePoint(workplan.Position), 1),

                _ => null
            };
            // An object of none of the listed kinds leaves _worldBounds untouched here; for the
            // point kinds DrawOnBitmap handles, the bounds are recomputed at drawing scale each
            // time they are drawn.
            if (geometry is not null)
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
            }
            // 🡅 ---------------------------------------------------------------- 🡅
        }

        /// <summary>
        /// The copy does not copy _worldBounds or Deleted; pipeline bounds are taken from the
        /// pipeline, other bounds are set again when the copy is drawn.
        /// </summary>
        public MarkedObjectVisual(MarkedObjectVisual original)
        {
            _markedObject = original._markedObject;
            _idraw = original._idraw;
            Clr = original.Clr;
            _penThicknessMultiplier = original._penThicknessMultiplier;
            if (_markedObject is IPipeline markedPipeline)
                _worldBounds = markedPipeline.Bounds;
        }

        #region Properties

        public Color Clr { get; set; }

        public IIreneObject MarkedObject => _markedObject;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Select the specific part of drawing to be highlighted.
        /// </summary>
        /// <param name="dc">The DrawingContext of the visual.</param>
        /// <param name="bitmapLocation">The position of the top left edge of the map in screen coordinates on the first render.</param>
        /// <param name="brush">The brush at reduced opacity that is used to draw the map.</param>
        /// <param name="scale">scale.</param>
        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush,
            double scale)
        {
            // A new brush on every call, so the opacity change made in DrawMarkedPipeline affects
            // only this one draw.
            var transparentBrush = new SolidColorBrush(Clr);
            if (Deleted)
            {
                return;
            }

            // Case order decides dispatch: an object matching several type patterns is drawn by
            // the first matching case. Kinds with no case draw nothing.
            switch (_markedObject)
            {
                case IPipeline pipeline:
                    DrawMarkedPipeline(dc, pipeline, bitmapLocation, transparentBrush,
                        PENMULTIPLIER * _penThicknessMultiplier, scale);
                    break;

                case IStation station:
                    DrawMarkedStation(dc, station, bitmapLocation, transparentBrush, scale);
                    break;

                case IValve valve:
                    DrawMarkedValve(dc, valve, bitmapLocation, transparentBrush, scale);
                    break;

                case INodeConsumer nodeConsumer:
                    DrawMarkedNodeConsumer(dc, nodeConsumer, bitmapLocation, transparentBrush, scale);
                    break;

                case IProfileConsumer profileConsumer:
                    DrawMarkedProfileConsumer(dc, profileConsumer, bitmapLocation, transparentBrush, scale);
                    break;

                case IHeightNode heightNode:
                    DrawMarkedHeightNode(dc, heightNode, bitmapLocation, transparentBrush, scale);
                    break;

                case IPostIt note:
                    DrawMarkedNote(dc, note, bitmapLocation, transparentBrush, scale);
                    break;
            }
        }
        public override SolidColorBrush GetBrush()
        {
            // A fresh brush from Clr on each call, frozen so it is read-only and can be used from
            // threads other than the one that created it.
            SolidColorBrush transparentBrush = new(Clr);
            transparentBrush.Freeze();
            return transparentBrush;
        }
        #endregion Public Methods

        #region Drawing Methods to enflate selected object

        private static void DrawMarkedPipeline(DrawingContext dc, IPipeline pipeline, GeoPointD bitmapLocation,
            SolidColorBrush brush, double PenThicknessMultiplier, double scale)
        {
            try
            {
                // Width grows with zoom but never drops below 2 × PenThicknessMultiplier. Example:
                // PipelineVisual.PenSize × scale = 1 with a multiplier of 4 gives max(4, 8) = 8
                // pixels; at 3 it gives max(12, 8) = 12.
                var size = Math.Max(PipelineVisual.PenSize * scale * PenThicknessMultiplier,
                    2 * PenThicknessMultiplier);
                // The nested initializer sets Opacity on the brush passed in, not on a copy, so
                // the brush created in DrawOnBitmap becomes half-transparent.
                Pen pen = new(brush, size)
                {
                    Brush =
                    {
                        Opacity = 0.5,
                    }
                };
                pen.Freeze();
                // Coordinates are mapped relative to bitmapLocation so the outline lands on the
                // bitmap. _worldBounds is not updated here, because the pipeline's own bounds were
                // stored at construction.
                Point[] pm_drawingPoints = IreneTransformations.Transformations.WorldToDevicePoints(pipeline.Coordinates,
                    bitmapLocation);
                dc.DrawGeometry(null, pen, PipelineVisual.PipelineGeometry(pm_drawingPoints));
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // The when filter lets OperationCanceledException pass without logging. Every
                // other exception is logged and rethrown unchanged, the same as in each Draw
                // method below.
                Log.Error("Exception in DrawMarkedPipeline");
                throw;
            }
        }
        private void DrawMarkedHeightNode(DrawingContext dc, IHeightNode heightNode, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            try
            {
                Pen myPen = HeightNodeVisual.MarkerPen(brush);

                // origin is the device position without the bitmap offset; building the geometry
                // there makes its bounds convert back to the object's world rectangle.
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(heightNode.Position);
                // offset is the same position measured from bitmapLocation, so offset − origin is
                // the shift onto the bitmap.
                Point offset = IreneTransformations.Transformations.WorldToDevicePoint(heightNode.Position, bitmapLocation);
                Geometry heightNodeGeometry = HeightNodeVisual.HeightNodeGeometry(heightNode, origin);
                // Bounds are read before Transform is set, because Geometry.Bounds includes the
                // transform and would otherwise describe the shifted bitmap position.
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(heightNodeGeometry.Bounds);
                heightNodeGeometry.Transform = DrawUtils.Move(offset - origin, heightNodeGeometry.Transform);
                // Freeze must follow the Transform assignment, since a frozen geometry can no
                // longer be changed.
                heightNodeGeometry.Freeze();
                dc.DrawGeometry(brush, myPen, heightNodeGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedHeightNode");
                throw;
            }
        }

        private void DrawMarkedNodeConsumer(DrawingContext dc, INodeConsumer nodeConsumer, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            try
            {
                var cv = new ConsumerVisual(nodeConsumer);
                // The scale from GetVisualScaleFromTheme sizes both the pen and the geometry, so
                // the highlight matches the consumer's drawn size at this zoom.
                double visualScale = cv.GetVisualScaleFromTheme(_idraw, scale);
                Pen myPen = ConsumerVisual.HiLitePen(brush, visualScale);
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(nodeConsumer.Position);
                Point offset = IreneTransformations.Transformations.WorldToDevicePoint(nodeConsumer.Position, bitmapLocation);
                Geometry nodeConsumerGeometry = ConsumerVisual.ConsumerGeometry(nodeConsumer, origin, visualScale);
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(nodeConsumerGeometry.Bounds);
                nodeConsumerGeometry.Transform = DrawUtils.Move(offset - origin, nodeConsumerGeometry.Transform);
                nodeConsumerGeometry.Freeze();
                // Node consumers are filled with the highlight brush as well as outlined.
                dc.DrawGeometry(brush, myPen, nodeConsumerGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedNodeConsumer");
                throw;
            }
        }

        private void DrawMarkedNote(DrawingContext dc, IPostIt note, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            try
            {
                Pen myPen = NoteVisual.MarkerPen(brush);
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(note.Position);
                Point offset = IreneTransformations.Transformations.WorldToDevicePoint(note.Position, bitmapLocation);
                // The pin geometry takes the raw map scale rather than a theme-derived scale.
                Geometry noteGeometry = NoteVisual.PinGeometry(note, origin, scale);
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(noteGeometry.Bounds);
                noteGeometry.Transform = DrawUtils.Move(offset - origin, noteGeometry.Transform);
                noteGeometry.Freeze();
                // Filled with a transparent brush, so only the outline is visible.
                dc.DrawGeometry(Brushes.Transparent, myPen, noteGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedNote");
                throw;
            }
        }

        private void DrawMarkedProfileConsumer(DrawingContext dc, IProfileConsumer profileConsumer, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            try
            {
                var pc = new ProfileConsumerVisual(profileConsumer);
                double visualScale = pc.GetVisualScaleFromTheme(_idraw, scale);
                // This pen depends on the profile consumer itself as well as on brush and scale.
                Pen myPen = ProfileConsumerVisual.HilitePen(profileConsumer, brush, visualScale);
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(profileConsumer.Position);
                Point offset = IreneTransformations.Transformations.WorldToDevicePoint(profileConsumer.Position, bitmapLocation);
                Geometry nodeConsumerGeometry = ProfileConsumerVisual.ProfileConsumerGeometry(profileConsumer, origin, visualScale);
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(nodeConsumerGeometry.Bounds);
                nodeConsumerGeometry.Transform = DrawUtils.Move(offset - origin, nodeConsumerGeometry.Transform);
                nodeConsumerGeometry.Freeze();
                // Null fill: only the outline is drawn.
                dc.DrawGeometry(null, myPen, nodeConsumerGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedProfileConsumer");
                throw;
            }
        }

        private void DrawMarkedStation(DrawingContext dc, IStation station, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            try
            {
                var sv = new StationVisual(station);
                double visualScale = sv.GetVisualScaleFromTheme(_idraw, scale);
                Pen myPen = StationVisual.HiLitePen(brush, visualScale);
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(station.Position);
                // test plays the same role as offset in the other methods: the position measured
                // from bitmapLocation.
                Point test = IreneTransformations.Transformations.WorldToDevicePoint(station.Position, bitmapLocation);
                Geometry stationGeometry = StationVisual.StationGeometry(station, origin, visualScale);
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(stationGeometry.Bounds);
                stationGeometry.Transform = DrawUtils.Move(test - origin, stationGeometry.Transform);
                stationGeometry.Freeze();
                dc.DrawGeometry(Brushes.Transparent, myPen, stationGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedStation");
                throw;
            }
        }

        private void DrawMarkedValve(DrawingContext dc, IValve valve, GeoPointD bitmapLocation, SolidColorBrush brush,
            double scale)
        {
            try
            {
                var vv = new ValveVisual(valve);

                // The pen width has a floor of 2 pixels. ValveVisual.PenSize × visual scale = 1.2
                // gives 2, and 3 gives 3. GetVisualScale is called again below with the same scale
                // to size the geometry.
                var penSize = Math.Max(ValveVisual.PenSize * vv.GetVisualScale(scale), 2);
                Pen myPen = ValveVisual.HiLitePen(brush, penSize);
                Point origin = IreneTransformations.Transformations.WorldToDevicePoint(valve.Position);
                Point test = IreneTransformations.Transformations.WorldToDevicePoint(valve.Position, bitmapLocation);

                Geometry valveGeometry = ValveVisual.ValveGeometry(valve, origin, vv.GetVisualScale(scale));
                _worldBounds = IreneTransformations.Transformations.DeviceToWorldGeoRectangleD(valveGeometry.Bounds);
                valveGeometry.Transform = DrawUtils.Move(test - origin, valveGeometry.Transform);
                valveGeometry.Freeze();
                dc.DrawGeometry(Brushes.Transparent, myPen, valveGeometry);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Log.Error("Exception in DrawMarkedValve");
                throw;
            }
        }

        #endregion Drawing Methods to enflate selected object
    }
}
