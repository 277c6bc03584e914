using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using ZaldeRex;
using LordeRel.Visuals;
using LordeRel.Utilities;
using EllaDex;

namespace LordeRel.Visuals
{
    /// <summary>
    /// Create the grid visual
    /// </summary>
    public class GridVisual : DrawingVisual
    {

        /// <summary>
        /// Defaults stay in place until the first Render calls CreateBrushesAndPens, which replaces
        /// them from the current background colour.
        /// </summary>
        private static SolidColorBrush _brush = Brushes.Black;
        private static SolidColorBrush _brushScale;
        private static SolidColorBrush _brushScaleAlternate;
        private static SolidColorBrush _brushText;
        /// <summary>
        /// Stays null until CreateBrushesAndPens runs, so every drawing path that uses it must run
        /// after that call in Render.
        /// </summary>
        private static Pen _gridLinePen;

        private Size _canvasSize;
        private IreneTransformations.Transformations _transformations;
        private double _scaleLengthMeters;
        private double _scaleLengthPixels;
        private Point _gridXY0;
        private bool _visible;
        /// <summary>
        /// Grid line and scale outline width in device pixels; the same pen is used for both.
        /// </summary>
        private static double _penSize = 0.5;
        /// <summary>
        /// Top-left corner of the scale bar in canvas pixels; the label is drawn 5 pixels below
        /// this point.
        /// </summary>
        private static Point _scaleLocation = new Point(250, 15);

        static GridVisual()
        {
            _brushScale = Brushes.Black;
            _brushScaleAlternate = Brushes.White;
            _brushText = Brushes.Black;
        }

        /// <summary>
        /// Creates a new GridVisual
        /// </summary>
        /// <param name="width">width of canvas in pixels</param>
        /// <param name="height">height of canvas in pixels</param>
        /// <param name="transformations">transformation object</param>
        public GridVisual(double width, double height, IreneTransformations.Transformations transformations)
            : this(new Size(width, height), transformations)
        { }

        /// <summary>
        /// Creates a new GridVisual
        /// </summary>
        /// <param name="canvasSize">size of canvas in pixels</param>
        /// <param name="transformations">transformation object</param>
        public GridVisual(Size canvasSize, IreneTransformations.Transformations transformations)
        {
            _canvasSize = canvasSize;
            _transformations = transformations;
            // Measurements must be computed before Render, because Render returns early while the
            // scale length is still zero.
            CalculateMeasurements();
            Render();
        }

        /// <summary>
        /// share brushes across all instances of GridVisual
        /// </summary>
        private static void CreateBrushesAndPens()
        {
            // The brushes and pen are rebuilt on every render so they follow background colour
            // changes; freezing the pen lets it be used from the dispatcher thread that draws.
            AsyncUtils.DispatcherIfNecessaryFast(() =>
            {
                _brushText = new SolidColorBrush(DrawingUtils.ContrastColorWithoutTransparency(IreneDraw.BackgroundColor.Color));
                // Same hue as the text but with alpha 0xCC (about 80 % opaque), so grid lines look
                // lighter than the label.
                _brush = new SolidColorBrush(Color.FromArgb(0xCC, _brushText.Color.R, _brushText.Color.G, _brushText.Color.B));
                _brushScale = new SolidColorBrush(_brush.Color);
                // The alternate scale segments are black or white, whichever contrasts most with
                // the main scale colour, so neighbouring segments always differ.
                _brushScaleAlternate = new SolidColorBrush(DrawingUtils.ContrastColorWithoutTransparency(_brushScale.Color));
                _gridLinePen = new Pen(_brush, _penSize)
                {
                    EndLineCap = PenLineCap.Flat
                };
                _gridLinePen.Freeze();
            });

        }

        #region Public properties
        /// <summary>
        /// Width and height of the canvas in pixels
        /// </summary>
        public Size CanvasSize
        {
            get { return _canvasSize; }
            set
            {
                // The equality check avoids recalculating and redrawing when a resize reports the
                // same size.
                if (_canvasSize != value)
                {
                    _canvasSize = value;
                    Refresh();
                }
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                // Only the drawing is redone here, not the measurements; hiding renders an empty
                // drawing and so clears the previous grid.
                if (_visible != value)
                {
                    _visible = value;
                    Render();
                }
            }
        }

        /// <summary>
        /// Refrsh the rendering for zoom or pan
        /// </summary>
        public void Refresh()
        {
            // The measurements depend on the current transformations, so after zoom or pan they
            // must be recomputed before drawing.
            CalculateMeasurements();
            Render();
        }

        #endregion

        #region Private properties

        /// <summary>
        /// (Re)-calculate stuff needed before rendering the grid
        /// </summary>
        private void CalculateMeasurements()
        {
            _scaleLengthMeters = ScaleLengthM(_canvasSize, _transformations);
            _scaleLengthPixels = MetersToPixels(_canvasSize, _scaleLengthMeters, _transformations);
            _gridXY0 = GridStartPoint(_canvasSize, _transformations);
        }

        /// <summary>
        /// Create a friendly string of the scale length
        /// </summary>
        private string ScaleToString()
        {
            // Units are picked by size; for example 0.005 m gives "5.00 mm", 0.5 m gives "50.00
            // cm", and 2500 m gives "2.50 km". Numbers use the current culture.
            if (_scaleLengthMeters <= 0.01)
            {
                return (_scaleLengthMeters * 1000).ToString("F2") + " mm";
            }

            if (_scaleLengthMeters < 1)
            {
                return (_scaleLengthMeters * 100).ToString("F2") + " cm";
            }

            if (_scaleLengthMeters < 1000)
            {
                return _scaleLengthMeters.ToString("F2") + " m";
            }

            return (_scaleLengthMeters / 1000).ToString("F2") + " km";
        }

        #endregion

        #region Rendering

        /// -----------------------------------------------------------------------------
        /// <summary>
        ///     Renders the grid.  Here the main rendering task is to determine the
        ///     vertical and horizontal offsets and create the lines on the drawing card.
        /// </summary>
        /// -----------------------------------------------------------------------------
        private void Render()
        {
            // A zero scale length would make _scaleLengthPixels zero and the grid loops would
            // never end, so rendering stops here.
            if ((_scaleLengthMeters > double.MaxValue) || (_scaleLengthMeters == 0)) return;  // Shouldn't happen

            // When more than 1000 grid cells would fit in the canvas height, nothing is drawn and
            // the previous drawing stays; for example a 1000 px canvas with a 0.5 px grid step is
            // skipped.
            if (_canvasSize.Height / _scaleLengthPixels > 1000) return; // No need to go this far in or this is just too slow

            // Brushes must exist before the drawing lambda runs, because it reads _gridLinePen.
            CreateBrushesAndPens();

            AsyncUtils.DispatcherIfNecessaryFast(() =>
            {
                // Open the drawing context and render the grid
                using (DrawingContext dc = this.RenderOpen())
                {
                    // When not visible, RenderOpen still runs with nothing drawn, which clears the
                    // visual.
                    if (Visible)
                    {
                        GeometryGroup gg = CreateGridLines();
                        dc.DrawGeometry(null, _gridLinePen, gg);
                        CreateScaleRectangle(dc);
                        // The text is drawn after the scale bar so the label sits on top if they
                        // overlap.
                        CreateScaleText(dc);
                    }
                }
            });
        }

        /// <summary>
        /// Create the grid lines
        /// </summary>
        /// <returns>a GeometryGroup object</returns>
        private GeometryGroup CreateGridLines()
        {
            GeometryGroup gg = new GeometryGroup();

            // Lines are placed on whole multiples of the scale step from the coarse origin, so
            // they line up with the scale bar length.
            for (double cx = _gridXY0.X; cx < _canvasSize.Width; cx += _scaleLengthPixels)
            {
                // Create the vertical line
                gg.Children.Add(new LineGeometry(new Point(cx, 0), new Point(cx, _canvasSize.Height)));
            }

            // Go in the other direction as well because it's possible for the X0 of the grid to be
            // off the canvas to the right
            for (double cx = _gridXY0.X - _scaleLengthPixels; cx > 0; cx -= _scaleLengthPixels)
            {
                gg.Children.Add(new LineGeometry(new Point(cx, 0), new Point(cx, _canvasSize.Height)));
            }

            // Horizontal lines start one step above the origin so the loop further down, which
            // starts at the origin itself, does not draw the same line twice.
            for (double cy = _gridXY0.Y - _scaleLengthPixels; cy > 0; cy -= _scaleLengthPixels)
            {
                // Create a horizontal line
                gg.Children.Add(new LineGeometry(new Point(0, cy), new Point(_canvasSize.Width, cy)));
            }

            // Go in the other direction as well because it's possible for the Y0 of the grid to be
            // off the canvas above.
            for (double cy = _gridXY0.Y; cy < _canvasSize.Height; cy += _scaleLengthPixels)
            {
                gg.Children.Add(new LineGeometry(new Point(0, cy), new Point(_canvasSize.Width, cy)));
            }
            // Freezing makes the geometry read-only so it can be drawn without change tracking.
            gg.Freeze();
            return gg;
        }

        /// <summary>
        /// Create the text object
        /// </summary>
        /// <param name="dc"></param>
        private void CreateScaleText(DrawingContext dc)
        {
            // The font size and pixelsPerDip are fixed values and do not follow the monitor DPI
            // setting.
            dc.DrawText(new FormattedText(
                ScaleToString(),
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Verdana"),
                24,
                _brushText,
                pixelsPerDip: 1.25), new Point(_scaleLocation.X, _scaleLocation.Y + 5));
        }

        /// <summary>
        /// Create the scale rectangles
        /// </summary>
        /// <param name="dc"></param>
        private void CreateScaleRectangle(DrawingContext dc)
        {
            // The bar is split into five equal segments of alternating colour; for example a 100
            // px bar gives five 20 px segments.
            double linelength = _scaleLengthPixels / 5;

            Size subLength = new Size(linelength, 5);
            Point topleft = _scaleLocation;

            bool black = true;
            for (double ix = 0; ix < 5; ix++)
            {
                if (black)
                {
                    dc.DrawRectangle(_brushScale, null, new Rect(topleft, subLength));
                }
                else
                {
                    dc.DrawRectangle(_brushScaleAlternate, null, new Rect(topleft, subLength));
                }

                // Roll right linelength pixels
                topleft += new Vector(linelength, 0);

                // alternate colors
                black = !black;
            }
            // The outline is drawn over the whole bar so white segments stay visible on a white
            // background.
            dc.DrawRectangle(null, _gridLinePen, new Rect(_scaleLocation, new Size(_scaleLengthPixels, 5)));
        }
        #endregion
        #region Static methods

        /// <summary>
        /// Determine the starting point of the grid
        /// </summary>
        /// <param name="canvasSize">size of the canvas in fixed pixels</param>
        /// <param name="transformations">transformation object</param>
        /// <returns>a point with the starting position of the grid</returns>
        private static Point GridStartPoint(Size canvasSize, IreneTransformations.Transformations transformations)
        {
            // These are static calls, so the transformations parameter does not affect the result;
            // only the shared transformation state does.
            Point lt = IreneTransformations.Transformations.DeviceToWorldPoint(new Point(0, 0));
            Point rb = IreneTransformations.Transformations.DeviceToWorldPoint(new Point(canvasSize.Width, canvasSize.Height));

            Point gridXY0 = new Point
            {
                X = DetermineCoarseValue(lt.X, rb.X),
                Y = DetermineCoarseValue(rb.Y, lt.Y)
            };

            return IreneTransformations.Transformations.WorldToDevicePoint(gridXY0);
        }

        /// <summary>
        /// Create a coarse number
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns>a coarse double number</returns>
        private static double DetermineCoarseValue(double left, double right)
        {
            // Calculate the GridDiscrimination
            double ret = 0;

            // Returns 0 when left is zero or the range is empty or reversed, and the grid origin
            // then falls on world zero.
            if (Math.Pow(left, 2) > 0 && right > left)
            {
                // Determine the major magnitude

                double rngMaj = DrawUtils.GetUpperLimitForLogarithmicScale(right);

                // Determine what the middle is ...
                double rngMid = ((right + left) / 2) / rngMaj;
                int decimals = 0;

                // Index and indexed values
                double absleft = Math.Abs(left);
                double absright = Math.Abs(right);

                // Rounding precision is raised one digit at a time until the result falls within
                // [left, right], giving the roundest value in range; it stops after 16 attempts
                // (decimals 0 to 15).
                while (((ret < left) || (ret > right)) && decimals <= 15)
                {
                    ret = rngMaj * Math.Round(rngMid, decimals++);
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts meters to pixels on the drawing scaled appropriately
        /// p = px * m / maxm
        /// </summary>
        /// <param name="canvasSize"></param>
        /// <param name="length"></param>
        /// <param name="transformations"></param>
        /// <returns></returns>
        private static double MetersToPixels(Size canvasSize, double length, IreneTransformations.Transformations transformations)
        {
            // Get the diagonal of the screen in meters
            double maxMeters = DrawUtils.DiagonalCanvasSizeM(canvasSize, transformations);

            // Pixels and metres are both measured along the canvas diagonal, so the ratio stays
            // correct whatever the aspect ratio.
            Vector hypPixels = new Vector(canvasSize.Width, canvasSize.Height);
            double maxPixels = hypPixels.Length;

            // Return a scaled version
            return length / maxMeters * maxPixels;
        }

        /// <summary>
        /// Calculate the nice number for the scale grid.  Selected 15 as the magic number because
        /// it seemed to be able to support all sorts of screen resolutions and would "always" show
        /// the grid.  15 arbitrary but chosen from experience and looking at maps to see which layout
        /// seemed to fit the pattern of a map grid.
        /// </summary>
        /// <param name="canvasSize">size of canvas in fixed pixels</param>
        /// <param name="transformations">transformation object</param>
        /// <returns>a scale length in meters</returns>
        private static double ScaleLengthM(Size canvasSize, IreneTransformations.Transformations transformations)
        {
            // The scale is about one fifteenth of the diagonal, rounded to a nice number; for
            // example a 3000 m diagonal gives 200 before rounding.
            return DrawUtils.NiceNumber(DrawUtils.DiagonalCanvasSizeM(canvasSize, transformations) / 15);
        }
        #endregion
    }
}
