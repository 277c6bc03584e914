/*
 * Draws note pins from one shared geometry, frozen in the static constructor. It comes from the
 * "draw_pin" resource rotated 45 degrees about a fixed point, or from a built-in two-point shape.
 * PinGeometry stacks that geometry's transform, a fixed tip shift and a scale-and-move to the
 * note's device position. The pen overload builds the pin at scale 1 and records its bounds, then
 * adds the drawing offset, freezes the pin and strokes it. The brush overload builds a fresh pen
 * from the given colour and opacity, with its thickness capped at 4.
 */
using ZaldeRex;
using LordeRel.Utilities;

using IreneTransformations;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.DrawFunctions
{
    public static class NoteDrawFunctions
    {
        #region Public properties
        //default values
        static SolidColorBrush _brush = Brushes.Black;
        static double _size = 20;
        static readonly double _designSize = 28; //in pixels

        public static event System.Action VisualChanged;

        /// <summary>
        /// Removes all subscribers at once.
        /// </summary>
        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }
        static double _penSize = 1;

        /// <summary>
        /// The pen size in design units
        /// </summary>
        public static double PENSIZE
        {
            get => _penSize;
            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    // Update any cached drawing pen
                    UpdateDrawingPen();
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion
        static readonly System.Windows.Point[] _pinShape =
            [
            new System.Windows.Point(0.5,0.5),
            new System.Windows.Point(-0.5,-0.5)
        ];
        public static double Size
        {
            get => _size;
            set
            {
                if (_size != value)
                {
                    _size = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        public static SolidColorBrush Brush
        {
            get => _brush;
            set
            {
                // Unlike the height-node brush, both colour and opacity are compared.
                if (!_brush.Color.Equals(value.Color) || _brush.Opacity != value.Opacity)
                {
                    _brush = value;
                    _brush.Freeze();
                    // Update any cached drawing pen
                    UpdateDrawingPen();
                    VisualChanged?.Invoke();
                }
            }
        }



        private static Pen _drawingPen; // cached pen used for drawing — recreated whenever brush or pen-size changes

        static readonly Geometry _geometry = null;

        static NoteDrawFunctions()
        {
            _drawingPen = new Pen(_brush, _penSize);
            _drawingPen.Freeze();
            _geometry = CreateGeometry();
            _geometry.Freeze();
        }

        private static Geometry CreateGeometry()
        {
            Geometry geometry;
            //draw_pin
            if (Application.Current.TryFindResource("draw_pin") is DrawingImage { Drawing: GeometryDrawing drawing })
            {
                // The drawing is cloned so that setting its Transform does not touch the shared
                // resource.
                var gD = drawing.Clone();
                TransformGroup tGroup = new();
                // Rotates 45 degrees about the point (10.5, 13.7) in display coordinates.
                tGroup.Children.Add(DrawUtils.Rotate(45, new GeoPointD(10.5, 13.7, DrawUtils.CSdisplay)));
                gD.Geometry.Transform = tGroup;
                geometry = gD.Geometry;
            }
            else
            {
                // The Y values are negated; this fallback is given no rotation.
                geometry = DrawUtils.CreateGeometry(_pinShape.Select(p => new Point(p.X, -p.Y)), filled: true, closed: true, freeze: false);            
            }
            return geometry;
        }

        /// <summary>
        /// Returns an unfrozen clone so the caller can still change its transform.
        /// </summary>
        public static Geometry PinGeometry(IPostIt note, Point location, double scale)
        {
            if (note == null) throw new ArgumentNullException(nameof(note));
            var geom = _geometry.Clone();
            TransformGroup tGroup = new();
            // The clone's own Transform is replaced below, so the shared geometry's transform must
            // be re-added first or the rotation is lost.
            tGroup.Children.Add(_geometry.Transform);
            // Applied before the scale, so this shift is in design units and shrinks with the
            // icon.
            tGroup.Children.Add(DrawUtils.Move(new GeoPointD(-5, -26, DrawUtils.CSdisplay)));//offset tip drawing
            // With Size 20 and scale 1 the factor is 20/28, about 0.714.
            tGroup.Children.Add(DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location));
            geom.Transform = tGroup;
            return geom;

        }

        private static void UpdateDrawingPen()
        {
            _drawingPen = new Pen(_brush, _penSize);
            _drawingPen.Freeze();
        }

        public static void DrawOnDrawingContext(DrawingContext dc, NoteVisual noteVisual, Vector offset, Pen pen, double scale)
        {
            double penSize = pen.Thickness;
            // The pin is always built at scale 1, so its pixel size depends only on Size.
            int j = 1;
            Point location = Transformations.WorldToDevicePoint(noteVisual.Note.Position);
            // Get geometry for this note (in device px)
            Geometry pinGeometry = PinGeometry(noteVisual.Note, location, j);

            // Cache bounds so hit-testing can query without transforming
            noteVisual.ComputePixelAndWorldBounds(pinGeometry.Bounds, penSize);

            // The offset is wrapped around the existing transform after the bounds are recorded,
            // so the cached bounds stay un-offset.
            pinGeometry.Transform = DrawUtils.Move(offset, pinGeometry.Transform);
            // Frozen only after the last change to its Transform.
            pinGeometry.Freeze();
            // Geometry.Transform does not scale the pen, so its thickness is already in device
            // pixels.
            dc.DrawGeometry(Brushes.Transparent, pen, pinGeometry);

            noteVisual.Visible = true;
        }
        public static void DrawOnDrawingContext(DrawingContext dc, NoteVisual noteVisual, Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            // A new frozen brush is built on every call, carrying the requested opacity.
            var newBrush = new SolidColorBrush(brush.Color);
            newBrush.Opacity = opacity;
            newBrush.Freeze();
            int j = 1;
            // Caps the stroke at 4: PENSIZE 6 gives 4 and PENSIZE 2 gives 2.
            double penSize = Math.Min(_drawingPen.Thickness * j, 4);
            Pen nodePen = new Pen(newBrush, penSize);
            nodePen.Freeze();
            DrawOnDrawingContext(dc, noteVisual, offset, nodePen, j);
        }
    }
}
