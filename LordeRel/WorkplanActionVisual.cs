/*
 * Draws a work-plan action as a symbol chosen by its action descriptor. A static constructor loads
 * frozen geometries for each symbol group and two frozen pens, all shared by every instance.
 * GetGeometry maps the descriptor to one of those geometries, then clones, scales and moves the
 * clone to a device point. Drawing recomputes that geometry at the current scale, records its
 * pixel bounds, and draws it filled and stroked. The active flag and the shared pen size raise the
 * static VisualChanged event when they change.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ZaldeRex.Operations;
using LordeRel.Utilities;

namespace LordeRel
{
    public class WorkplanActionVisual : IreneDrawingVisual
    {
        public IWorkplanAction WorkplanAction { get; }

        private bool _isActive;

        public bool IsActive
        {
            get => this._isActive;
            set
            {
                // The event is raised only on a real change, and because it is static, subscribers
                // are told about every instance without learning which one changed.
                if (this._isActive != value)
                {
                    this._isActive = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Shared by all instances; read by PenSize, GetPen and the brush overload of
        /// DrawOnDrawingContext.
        /// </summary>
        private static double _penSize = 1;
        
        public static double PENSIZE
        {
            get => _penSize;
            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        public override double PenSize => PENSIZE;

        /// <summary>
        /// Builds a pen whose width is the shared pen size times scale, then freezes it so it is
        /// read-only and can be shared across threads.
        /// </summary>
        private static Pen GetPen(SolidColorBrush brush, double scale)
        {
            var pen = new Pen(brush, WorkplanActionVisual._penSize * scale);
            pen.Freeze();
            return pen;
        }

        /// <summary>
        /// Because _size equals _designSize, the ratio in the private GetGeometry is 1 and the
        /// requested scale passes through unchanged.
        /// </summary>
        private static double _size = _designSize;
        private const double _designSize = 32;

        /// <summary>
        /// Four points at ±14, inside the 32-unit design size, handed to each resource lookup in
        /// the static constructor.
        /// </summary>
        private static readonly System.Windows.Point[] _workplanActionShape =
        [
            new(-14, 14),
            new(14, -14),
            new(14, 14),
            new(-14, -14)
        ];

        #region brushes and pens and geometry

        private static SolidColorBrush _brushActive = Brushes.DarkRed;
        private static SolidColorBrush _brushInActive = Brushes.DimGray;
        private static readonly Pen? _drawingPenActive;
        private static readonly Pen? _drawingPenInActive;

        #region geometries

        private static readonly Geometry? _geometryByPass = null;
        private static readonly Geometry? _geometryConsumer = null;
        private static readonly Geometry? _geometryGasBag = null;
        private static readonly Geometry? _geometryPipeSplit = null;
        private static readonly Geometry? _geometryPipeLine = null;
        private static readonly Geometry? _geometrySupplier = null;
        private static readonly Geometry? _geometryStation = null;
        private static readonly Geometry? _geometryValve = null;
        private static readonly Geometry? _geometryWA = null;

        #endregion

        #endregion

        /// <summary>
        /// The pens take _penSize when the type is initialised, so later changes to PENSIZE do not
        /// reach these two pens.
        /// </summary>
        static WorkplanActionVisual()
        {
            _drawingPenActive = new Pen(_brushActive, _penSize);
            _drawingPenActive.Freeze();

            _drawingPenInActive = new Pen(_brushInActive, _penSize);
            _drawingPenInActive.Freeze();

            // Each geometry is frozen after loading so the shared instance cannot be changed; the
            // Consumer, PipeLine, Station, Valve and WA geometries all load the same resource name
            // but are separate objects.
            _geometryByPass =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanActionBypass");
            _geometryByPass.Freeze();
            _geometryConsumer =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanTriangle");
            _geometryConsumer.Freeze();
            _geometryGasBag =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanActionGasBag");
            _geometryGasBag.Freeze();
            _geometryPipeSplit =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanActionPipeSplit");
            _geometryPipeSplit.Freeze();
            _geometryPipeLine =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanTriangle");
            _geometryPipeLine.Freeze();
            _geometryStation =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanTriangle");
            _geometryStation.Freeze();
            _geometryValve =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanTriangle");
            _geometryValve.Freeze();
            _geometrySupplier =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_supplier");
            _geometrySupplier.Freeze();
            _geometryWA =
                LordeRel.Utilities.DrawingUtils.GetGeometryFromResource(_workplanActionShape,
                    "draw_workplanTriangle");
            _geometryWA.Freeze();
        }

        public static event Action? VisualChanged;

        /// <summary>
        /// Computes initial pixel bounds at scale 1, at the device position of the action, before
        /// anything is drawn.
        /// </summary>
        public WorkplanActionVisual(IWorkplanAction workplanAction)
        {
            WorkplanAction = workplanAction;
            var sharedGeometry = GetGeometry(this.WorkplanAction,
                IreneTransformations.Transformations.WorldToDevicePoint(this.WorkplanAction.Position),
                1.0);
            this._pixelBounds = sharedGeometry.Bounds;
        }

        public static Geometry GetGeometry(IWorkplanAction workplanAction, Point location,
            double scale)
        {
            if (workplanAction == null) throw new ArgumentNullException(nameof(workplanAction));

            // Several descriptors share one geometry; any descriptor not listed here, including
            // enum values added later, gets the WA geometry.
            var or = workplanAction.Ad switch
            {
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerSetMeasurementReferenceLevel => _geometryByPass,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerByPass => _geometryByPass,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerSupplyConsumer => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerSetConsumption => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerSetMinPressure => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerSetConsumerDelivery => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.DistNwActionerControlFlow => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.DistNwActionerControlPressure => _geometryConsumer,
                ZaldeRex.Enums.eActionDescriptor.GasBagActionerCalculate => _geometryGasBag,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerPipeSplit => _geometryPipeSplit,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerPipeData => _geometryPipeLine,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerSetFlowSense => _geometryPipeLine,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerRealTimeDefault => _geometryStation,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerStationData => _geometryStation,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerSetTerminalPressure => _geometryStation,
                ZaldeRex.Enums.eActionDescriptor.HydModelActionerPressureSetDownStream => _geometryStation,
                ZaldeRex.Enums.eActionDescriptor.HydModuleDistributionActionerValveSetting => _geometryValve,
                ZaldeRex.Enums.eActionDescriptor.WaneNwActionerValveSetAperture => _geometryValve,
                _ => _geometryWA
            };
            
            return GetGeometry(or, location, scale);
        }

        private static Geometry GetGeometry(Geometry geometryOrg, Point location, double scale)
        {
            var aux = 0;
            var loc = new Point(location.X - aux, location.Y - aux);

            // The cached geometries are frozen, so the transform is set on a modifiable clone, and
            // the scale-and-move is composed with the clone's existing transform.
            var newGeometry = geometryOrg.Clone();
            var transform = DrawUtils.ScaleAndMoveToLocation(scale * WorkplanActionVisual._size /
                                                  WorkplanActionVisual._designSize, loc,
                newGeometry.Transform);
            newGeometry.Transform = transform;
            return newGeometry;
        }

        public override void DrawOnDrawingContext(DrawingContext dc, Vector offset, Pen pen,
            double scale)
        {
            var scaleMod = GetVisualScale(scale);

            var penT = pen.Thickness;
            var location = IreneTransformations.Transformations.WorldToDevicePoint(this.WorkplanAction.Position);
            var geometry = GetGeometry(this.WorkplanAction, location, scaleMod);
            this._pixelBounds = geometry.Bounds;
            // A stroke extends half its thickness beyond the outline, so the bounds grow by half
            // the pen thickness on every side; a 2-unit pen grows them by 1 on each side.
            this._pixelBounds.Inflate(0.5 * penT, 0.5 * penT);

            // The offset is composed onto the transform after the bounds are stored, so it moves
            // the drawn geometry but not the stored bounds.
            geometry.Transform = DrawUtils.Move(offset, geometry.Transform);
            geometry.Freeze();
            this._visible = true;
            dc.DrawGeometry(pen.Brush, pen, geometry);
        }

        public override void DrawOnDrawingContext(DrawingContext dc, Vector offset,
            SolidColorBrush brush, double scale, double opacity)
        {
            // Only the colour is copied, so the given brush is left unchanged and its own opacity
            // is replaced by the opacity argument.
            var brushWithOpacity = new SolidColorBrush(brush.Color);
            brushWithOpacity.Opacity = opacity;
            brushWithOpacity.Freeze();

            var auxSize = 1;

            // The width comes from the shared pen size, not from scale, and is at least 0.5; a pen
            // size of 0.2 gives a width of 0.5.
            var width = Math.Max(_penSize * auxSize, 0.5);

            var pen = new Pen(brushWithOpacity, width);
            pen.Freeze();
            this.DrawOnDrawingContext(dc, offset, pen, scale);
        }

        /// <summary>
        /// Returns one of the two static brushes shared by all instances, chosen by IsActive.
        /// </summary>
        public override SolidColorBrush GetBrush()
        {
            if (!this.IsActive) return _brushInActive;

            return _brushActive;
        }
    }
}
