/*
 * Maps between world coordinates and device pixels for a pannable, zoomable view, using a WPF
 * world-to-device matrix and its cached inverse. World values are first scaled by CSToDrawUnit
 * into draw units, then transformed by the matrix, with Y flipped so world Y grows upward on
 * screen. The constructor and FitView build the matrix to fit a rectangle into the device, while
 * Zoom, Pan and CenterOnLocation edit it in place. Each change to the forward matrix must be
 * followed by UpdateDtoWMatrix, or device-to-world conversions would use a stale inverse.
 */
using System;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Media;
using ZaldeRex;

namespace Dratetor.Transformations
{
    /// <summary>
    /// Holds one view state; the two matrices, device size and world bounds are shared by every
    /// conversion and navigation method.
    /// </summary>
    public class Transformations
    {
        /// <summary>
        /// Multiplies the fit ratio in InitializeMatrix and FitView.
        /// </summary>
        private const double scaleCorrectionFactor = 1.0;
        public const double CSToDrawUnit = 1.0;

        /// <summary>
        /// Forward matrix from world draw units to device pixels; several methods write this field
        /// directly and then refresh the inverse themselves.
        /// </summary>
        private Matrix _wtoDMatrix;
        private Matrix _dtoWMatrix;
        private Size _deviceBounds;
        private Rect _worldBoundsInDrawUnit;

        public Transformations(Size deviceBounds, GeoRectangleD worldBounds)
        {
            this._worldBoundsInDrawUnit = new(worldBounds.X * CSToDrawUnit, worldBounds.Y * CSToDrawUnit,
                worldBounds.W * CSToDrawUnit, worldBounds.H * CSToDrawUnit);
            this._deviceBounds = deviceBounds;
            DeviceCentre = new Point(_deviceBounds.Width / 2, _deviceBounds.Height / 2);
            WorldCentreInDrawUnits = new Point((_worldBoundsInDrawUnit.Right + _worldBoundsInDrawUnit.Left) / 2,
                (_worldBoundsInDrawUnit.Top + _worldBoundsInDrawUnit.Bottom) / 2);
            InitializeMatrix();
        }

        public Point DeviceCentre { get; private set; }
        public Point WorldCentreInDrawUnits { get; private set; }

        public Matrix WorldinDrawUnitsToDeviceMatrix
        {
            get => _wtoDMatrix;
            // Keeps the inverse in step with every assignment through this property.
            private set
            {
                _wtoDMatrix = value;
                UpdateDtoWMatrix();
            }
        }

        public Matrix DeviceToWorldInDrawUnitsMatrix
        {
            get => _dtoWMatrix;
            private set => _dtoWMatrix = value;
        }

        public Size DeviceBounds
        {
            get => _deviceBounds;
            // Keeps the current scale and moves the view by the shift of the device centre. The
            // world point that was at the old centre stays at the new centre.
            set
            {
                _deviceBounds = value;
                var oldDeviceCentre = DeviceCentre;
                DeviceCentre = new Point(_deviceBounds.Width / 2, _deviceBounds.Height / 2);
                Pan(oldDeviceCentre, DeviceCentre);
            }
        }

        public Rect WorldBoundsInDrawUnits
        {
            get => _worldBoundsInDrawUnit;
            private set
            {
                _worldBoundsInDrawUnit = value;
                WorldCentreInDrawUnits = new Point((_worldBoundsInDrawUnit.Right + _worldBoundsInDrawUnit.Left) / 2,
                    (_worldBoundsInDrawUnit.Top + _worldBoundsInDrawUnit.Bottom) / 2);
                InitializeMatrix();
            }
        }

        /// <summary>
        /// Maps the device's corner points back to world coordinates. The Rect constructor takes
        /// two points and orders them itself, so the Y flip still gives a positive height.
        /// </summary>
        public Rect GetCurrentWorldBounds => DeviceToWorldRect(new(new Point(0, 0), DeviceBounds));

        #region Input to draw units

        public static Point WorldGeoPointDToWorldPointInDrawUnits(GeoPointD point)
        {
            return new Point(point.X * CSToDrawUnit, point.Y * CSToDrawUnit);
        }


        public static Point WorldPointToWorldPointInDrawUnits(Point point)
        {
            return new Point(point.X * CSToDrawUnit, point.Y * CSToDrawUnit);
        }

        private static void WorldPointToWorldPointInDrawUnits(Point[] points)
        {
            for (int i = 0; i < points.Length; i++)
                points[i] = WorldPointToWorldPointInDrawUnits(points[i]);
        }

        #endregion /Input to draw units

        #region Draw unit to output

        public static Point WorldPointInDrawUnitsToWorldPoint(Point point)
        {
            return new Point(point.X / CSToDrawUnit, point.Y / CSToDrawUnit);
        }


        public static GeoPointD WorldPointInDrawUnitsToWorldGeoPointD(Point point, eCoordinateSystem CS)
        {
            return new GeoPointD(point.X / CSToDrawUnit, point.Y / CSToDrawUnit, CS);
        }

        /// <summary>
        /// Changes the array in place through its elements, the same way the WPF
        /// Matrix.Transform(Point[]) overload does.
        /// </summary>
        private static void WorldPointInDrawUnitsToWorldPoint(Point[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = points[i].X / CSToDrawUnit;
                points[i].Y = points[i].Y / CSToDrawUnit;
            }
        }

        #endregion /Draw unit to output

        #region World to device

        public Point WorldToDevicePoint(GeoPointD point)
        {
            return _wtoDMatrix.Transform(WorldGeoPointDToWorldPointInDrawUnits(point));
        }

        public Point WorldToDevicePoint(Point point)
        {
            return _wtoDMatrix.Transform(WorldPointToWorldPointInDrawUnits(point));
        }

        private Point WorldInDrawUnitsToDevicePoint(Point point)
        {
            return _wtoDMatrix.Transform(point);
        }

        /// <summary>
        /// Converts the array in place, first to draw units and then to device pixels.
        /// </summary>
        public void WorldToDevicePoint(Point[] points)
        {
            WorldPointToWorldPointInDrawUnits(points);
            WorldInDrawUnitsToDevicePoint(points);
        }

        private void WorldInDrawUnitsToDevicePoint(Point[] points)
        {
            _wtoDMatrix.Transform(points);
        }

        #endregion /World to device

        #region Device to World

        public Point DeviceToWorldPoint(Point point)
        {
            return WorldPointInDrawUnitsToWorldPoint(DeviceToWorldInDrawUnitsPoint(point));
        }

        public Point DeviceToWorldInDrawUnitsPoint(Point point)
        {
            return DeviceToWorldInDrawUnitsMatrix.Transform(point);
        }

        /// <summary>
        /// The reverse order of the world-to-device array conversion: matrix inverse first, then
        /// division by CSToDrawUnit.
        /// </summary>
        public void DeviceToWorldPoint(Point[] points)
        {
            DeviceToWorldInDrawUnitsPoint(points);
            WorldPointInDrawUnitsToWorldPoint(points);
        }

        public void DeviceToWorldInDrawUnitsPoint(Point[] points)
        {
            DeviceToWorldInDrawUnitsMatrix.Transform(points);
        }

        private Rect DeviceToWorldRect(Rect bounds)
        {
            var topLeft = DeviceToWorldPoint(bounds.TopLeft);
            var bottomRight = DeviceToWorldPoint(bounds.BottomRight);
            return new(topLeft, bottomRight);
        }

        private Rect DeviceToWorldInDrawUnitsRect(Rect bounds)
        {
            var topLeft = DeviceToWorldInDrawUnitsPoint(bounds.TopLeft);
            var bottomRight = DeviceToWorldInDrawUnitsPoint(bounds.BottomRight);
            return new(topLeft, bottomRight);
        }

        #endregion /Device to World

        #region Navigation

        public Matrix FitView()
        {
            return InitializeMatrix();
        }

        /// <summary>
        /// Fits the given rectangle into the device the same way InitializeMatrix does, but leaves
        /// the stored world bounds unchanged, so a later FitView() goes back to those.
        /// </summary>
        public Matrix FitView(GeoRectangleD bounds)
        {
            // Begins from a matrix that only flips Y and moves the origin to the device centre, so
            // the translation below is measured against this base.
            _wtoDMatrix = new(1, 0, 0, -1, DeviceCentre.X, DeviceCentre.Y);
            var DrawUnitBounds = new Rect(bounds.X * CSToDrawUnit, bounds.Y * CSToDrawUnit, bounds.W * CSToDrawUnit,
                bounds.H * CSToDrawUnit);
            var scaleFactor = (Math.Max(DrawUnitBounds.Width / _deviceBounds.Width,
                DrawUnitBounds.Height / _deviceBounds.Height)) * scaleCorrectionFactor;
            var rectCentre = WorldInDrawUnitsToDevicePoint(new Point((DrawUnitBounds.Right + DrawUnitBounds.Left) / 2,
                (DrawUnitBounds.Top + DrawUnitBounds.Bottom) / 2));
            var rectCentreToDeviceCentre = DeviceCentre - rectCentre;
            _wtoDMatrix.Translate(rectCentreToDeviceCentre.X, rectCentreToDeviceCentre.Y);
            _wtoDMatrix.ScaleAt(1 / scaleFactor, 1 / scaleFactor, DeviceCentre.X, DeviceCentre.Y);
            UpdateDtoWMatrix();
            return _wtoDMatrix;
        }

        /// <summary>
        /// p is a device point. It is converted to draw units so the prepended scale acts about the
        /// world point under it, which keeps that point fixed on screen. delta is exponential: 1000
        /// gives a factor of e (about 2.72), -1000 gives about 0.37, and 0 leaves the view
        /// unchanged.
        /// </summary>
        public Matrix ZoomAt(Point p,
            double delta)
        {
            p = DeviceToWorldInDrawUnitsPoint(p);
            delta = Math.Exp(0.001 * delta);

            _wtoDMatrix.ScaleAtPrepend(delta, delta, p.X, p.Y);
            UpdateDtoWMatrix();
            return WorldinDrawUnitsToDeviceMatrix;
        }

        public Matrix Zoom(double delta)
        {
            return ZoomAt(DeviceCentre, delta);
        }

        /// <summary>
        /// Both points are device positions. Prepending the world-space difference means the matrix
        /// maps start+diff (which equals end) to the device point end. The world point under start
        /// therefore ends up under end.
        /// </summary>
        public Matrix Pan(Point start,
            Point end)
        {
            start = DeviceToWorldInDrawUnitsPoint(start);
            end = DeviceToWorldInDrawUnitsPoint(end);
            var diff = end - start;
            _wtoDMatrix.TranslatePrepend(diff.X, diff.Y);
            UpdateDtoWMatrix();
            return WorldinDrawUnitsToDeviceMatrix;
        }

        /// <summary>
        /// p is in world draw units. Prepending worldAtCentre minus p sends p to where
        /// worldAtCentre was, which is DeviceCentre.
        /// </summary>
        public Matrix CenterOnLocation(Point p)
        {
            var diff = DeviceToWorldInDrawUnitsPoint(DeviceCentre) - p;
            _wtoDMatrix.TranslatePrepend(diff.X, diff.Y);
            UpdateDtoWMatrix();
            return WorldinDrawUnitsToDeviceMatrix;
        }

        #endregion /Navigation

        #region Helper

        /// <summary>
        /// Example with an 800x600 device and world bounds (0,0,1600,600): the ratios are 2 and 1,
        /// so scaleFactor is 2. The world centre (800,300) is translated onto device centre
        /// (400,300), then scaled by 0.5 about it, so the whole width fits. The device size and
        /// world extents need to be non-zero, so that the scale is finite and the matrix can be
        /// inverted.
        /// </summary>
        private Matrix InitializeMatrix()
        {
            _wtoDMatrix = new(1, 0, 0, -1, DeviceCentre.X, DeviceCentre.Y);
            var scaleFactor = (Math.Max((_worldBoundsInDrawUnit.Width / _deviceBounds.Width),
                (_worldBoundsInDrawUnit.Height / _deviceBounds.Height))) * scaleCorrectionFactor;
            var worldCentreToDeviceCentre = DeviceCentre -
                                            WorldInDrawUnitsToDevicePoint(WorldCentreInDrawUnits);
            _wtoDMatrix.Translate(worldCentreToDeviceCentre.X, worldCentreToDeviceCentre.Y);
            _wtoDMatrix.ScaleAt(1 / scaleFactor, 1 / scaleFactor, DeviceCentre.X, DeviceCentre.Y);
            UpdateDtoWMatrix();
            return _wtoDMatrix;
        }

        /// <summary>
        /// WPF Matrix is a struct, so the assignment copies it and inverting the copy leaves the
        /// forward matrix intact. Invert throws when the matrix is not invertible.
        /// </summary>
        private void UpdateDtoWMatrix()
        {
            _dtoWMatrix = _wtoDMatrix;
            _dtoWMatrix.Invert();
        }

        #endregion /Helper
    }
}
