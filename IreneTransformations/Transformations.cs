using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
namespace IreneTransformations;

/// <summary>
/// This class handles the transformation of a display consisting of various layers.
/// In the current version the world points and WGS84 points are the same -> scaleCorrectionFactor = 1 
/// </summary>
public class Transformations {
	/// <summary>
	/// This is the bounding rectangle of the world in world coordinates.
	/// </summary>
	static GeoRectangleD _worldBounds;
	/// <summary>
	/// This is the current coordinate system of the world. If it changes all transformations and boundaries must be recalculated. 
	/// Rarely necessary
	/// </summary>
	public static eCoordinateSystem CSdisplay { get; internal set; } = eCoordinateSystem.WGS84;
	/// <summary>
	/// This is the current factor to scale coordinates to scale 1:1 coordinates
	/// Currently not used
	/// </summary>
	public static double CSToEPSG3857 { get; internal set; } = 1;
	/// <summary>
	/// This is the factor to scale point coordinates to WGS84 coordinates
	/// Currently not used = 1
	/// </summary>
	const double scaleCorrectionFactor = 1;
	/// <summary>
	/// This matrix translates world coordinates (independant of zoom and rotation) into device coordinates on screen
	/// </summary>
	static Matrix _wtoDMatrix;
	/// <summary>
	/// This is the inverse of _wtoDMatrix. It translates device coordinates on screen into world cooridnates. It should be recalculated on every change of the _wtoDMatrix.
	/// The classes GeoPointD and GeoRectangleD have been introduced to simplify the coordinate system handling in graphical devices. All points in this 
	/// classes are world coordinates.
	/// </summary>
	static Matrix _dtoWMatrix;
	/// <summary>
	/// A copy of the _wtoDMatrix for animation stuff. It is supposed not to be changed during transformation.
	/// </summary>
	static Matrix _lastWtoDMatrix;
	/// <summary>
	/// A copy of the _dtoMatrix for animation stuff. It is supposed not to be changed during transformation.
	/// </summary>
	static Matrix _lastDtoWMatrix;
	/// <summary>
	/// It is supposed only to be used by the map renderer.
	/// </summary>
	static Matrix _animationMatrix;
	/// <summary>
	/// Just a copy of the size of the display. Use the DeviceSize property instead.
	/// </summary>
	static Size _deviceSize;
	/// <summary>
	/// This function sets the display CS and recalculates depending points and matrizes
	/// </summary>
	public static void SetDisplayCoordinateSystem(eCoordinateSystem csdisplay) {
		UpdateCoordinateSystemSettings(csdisplay);
		WorldBounds = WorldBounds.ToCS(CSdisplay); //update worldbounds to new display coordinates
		InitializeMatrix();
	}

	static void UpdateCoordinateSystemSettings(eCoordinateSystem csdisplay) {
		//calculate the variable to scale the graphics to scale=1 (1 point = 1 meter)
		CSdisplay = csdisplay;
		// The two points are one display unit apart on each axis. The larger resulting WGS84
		// difference sets the factor.
		GeoPointD p0 = new GeoPointD(100001, 100001, CSdisplay).ToCS(eCoordinateSystem.WGS84); //points 1 m appart. get difference in display coordinates
		GeoPointD p1 = new GeoPointD(100002, 100002, CSdisplay).ToCS(eCoordinateSystem.WGS84);
		CSToEPSG3857 = 1.0 / Math.Max(Math.Abs(p1.X - p0.X), Math.Abs(p1.Y - p0.Y));
	}
	/// <summary>
	/// The world bounds here are always in actual teh display CS
	/// </summary>
	static GeoRectangleD WorldBounds {
		get {
			return _worldBounds;
		}
		set {  //important so only display CS is here
			// Every assignment is converted, so _worldBounds is always held in CSdisplay.
			_worldBounds = value.ToCS(CSdisplay);
		}
	}
	/// <summary>
	/// A dimension to calculate travel speed.
	/// </summary>
	public static double MetersPerPixel {
		get;
		internal set;
	}
	/// <summary>
	/// Sets the device size without keeping the center.
	/// </summary>
	static Size SetDeviceSize {
		set {
			_deviceSize = value;
		}
	}
	/// <summary>
	/// Keep the center at best fit position, if the size changes. Usefull, when the layout is changed or full screen resized.
	/// </summary>
	public static Size DeviceSize {
		get {
			return _deviceSize;
		}
		set {
			// The centre must be read before the size changes. Panning the old centre to the new
			// centre keeps the same world point in the middle of the resized window.
			var centerpoint = DeviceCentre;
			SetDeviceSize = value;
			Pan(centerpoint, DeviceCentre);
		}
	}
	/// <summary>
	/// Main initialization function when the display CS changes, a new device or a new world bound is given
	/// </summary>
	/// <param name="deviceSize">Size of the display device</param>
	/// <param name="worldBounds">Bounds of the world to show</param>
	public static void InitializeMatrix(Size deviceSize, GeoRectangleD worldBounds) {
		UpdateCoordinateSystemSettings(worldBounds.CS);
		WorldBounds = worldBounds;
		// The device size must be set before InitializeMatrix, because DeviceCentre and the fit
		// ratio are read from it.
		SetDeviceSize = deviceSize; //update device bound first
		InitializeMatrix();
	}
	/// <summary>
	/// Init matrix is usually called from InitializeMatrix or FitView functions
	/// </summary>
	static Matrix InitializeMatrix() {
		// Negating y makes world north point up, because screen y grows downward.
		_wtoDMatrix = new Matrix(1, 0, 0, -1, DeviceCentre.X, DeviceCentre.Y); //translation from mathcenter to device center. Switch y axis
		// The larger world-units-per-pixel ratio is used so the whole world fits on both axes. For
		// example, a 1000 x 500 world on a 500 x 500 device gives max(2, 1) = 2, so the scale is
		// 0.5 and a band is left empty top and bottom.
		double meter2pixel = Math.Max(_worldBounds.W / _deviceSize.Width, _worldBounds.H / _deviceSize.Height) * scaleCorrectionFactor;
		// WorldCentre is evaluated through the partial matrix set just above. The offset therefore
		// moves the projected world centre onto the device centre, and it has to be computed
		// before the translation is added.
		Vector ofs = DeviceCentre - WorldCentre;
		_wtoDMatrix.Translate(ofs.X, ofs.Y);
		// Scaling about the device centre keeps the world centre that was just placed there fixed.
		_wtoDMatrix.ScaleAt(1 / meter2pixel, 1 / meter2pixel, DeviceCentre.X, DeviceCentre.Y);
		UpdateDtoWMatrix(); //inverse the wToD matrix
		ResetAnimationMatrix();
		return _wtoDMatrix;
	}

	public static void ResetAnimationMatrix() {
		_animationMatrix = new Matrix();
		// Snapshots the current matrices as the reference for later animation matrices. The
		// animation matrix becomes identity until the view changes again.
		_lastDtoWMatrix = _dtoWMatrix; //hold the values from the last matrix version
		_lastWtoDMatrix = _wtoDMatrix;
	}

	#region Properties
	public static Point DeviceCentre { get { return new Point(DeviceSize.Width / 2.0, DeviceSize.Height / 2.0); } }
	public static Point WorldCentre {
		get {
			return WorldToDevicePoint(new Point((WorldBounds.Right + WorldBounds.Left) / 2.0, (WorldBounds.Top + WorldBounds.Bottom) / 2.0));
		}
	}
	/// <summary>
	/// The WtoD matrix should automatically recalculate the inverse after a new value has been provided.
	/// </summary>
	public static Matrix WorldToDeviceMatrix {
		get {
			return _wtoDMatrix;
		}
		private set {
			_wtoDMatrix = value;
			UpdateDtoWMatrix();
		}
	}
	public static Matrix DeviceToWorldMatrix {
		get {
			return _dtoWMatrix;
		}
		private set {
			_dtoWMatrix = value;
		}
	}
	public static Matrix AnimationMatrix {
		get { return _animationMatrix; }
	}
	#endregion
	/// <summary>
	/// Returns the current world bounds on the screen. It is always rectangle, because of rotated device system
	/// </summary>
	public static Rect GetCurrentWorldBounds { get { return DeviceToWorldRect(new Rect(new Point(0, 0), DeviceSize)); } }
	/// <summary>
	/// Use these functions to translate display points to world coordinates and back
	/// </summary>
	public static GeoPointD WorldPointToWorldGeoPointD(Point point) {
		return new GeoPointD(point.X, point.Y, CSdisplay); //!!only world points to geopoints
	}
	public static Point WorldGeoPointDToWorldPoint(GeoPointD point) {
		// Points are converted only when their CS differs from the display CS.
		if (point.CS != CSdisplay)
			return point.ToCS(CSdisplay).Point; //!!only geopoints to world points
		else
			return point.Point;
	}
	public static Point[] WorldGeoPointDToWorldPoints(IList<GeoPointD> geopoints) {
		var points = new Point[geopoints.Count];
		int cntr = 0;
		foreach (GeoPointD geopoint in geopoints)
			points[cntr++] = geopoint.ToCS(CSdisplay).Point;  //just to be shure
		return points;
	}
	/// <summary>
	/// Converts a point from _worldBounds to device pixels
	/// </summary>
	public static Point WorldToDevicePoint(GeoPointD point) { return _wtoDMatrix.Transform(WorldGeoPointDToWorldPoint(point)); }
	/// <summary>
	/// Converts a point from _worldBounds to device pixels with an offset subtracted. 
	/// Usefull it the device pixels should lie on the device size (2d) and not around the center (3d)
	/// </summary>
	public static Point WorldToDevicePoint(GeoPointD geopoint, GeoPointD offset) {
		var pt = WorldToDevicePoint(geopoint);
		// The offset's device position is subtracted, so the offset point itself maps to (0,0).
		var vectOffset = new Vector(WorldToDevicePoint(offset).X, WorldToDevicePoint(offset).Y);
		return pt - vectOffset;
	}
	public static Point WorldToDevicePoint(Point point) { return _wtoDMatrix.Transform(point); }
	/// <summary>
	/// Converts an array of points from _worldBounds to device pixels with a global offset subtracted 
	/// Usefull it the device pixels should lie on the device size (2d) and not around the center (3d)
	/// </summary>
	public static Point[] WorldToDevicePoints(IList<GeoPointD> geopoints, GeoPointD offset) {
		var points = WorldToDevicePoints(geopoints);
		var po = WorldToDevicePoint(offset);
		var vectOffset = new Vector(po.X, po.Y);
		return points.Select(p => p - vectOffset).ToArray();
	}
	/// <summary>
	/// Converts an array of points from _worldBounds to device pixels 
	/// </summary>
	public static Point[] WorldToDevicePoints(IList<GeoPointD> geopoints) {
		var points = WorldGeoPointDToWorldPoints(geopoints);
		// Matrix.Transform on an array rewrites its elements in place, so the array returned is
		// the transformed one.
		WorldToDevicePoints(points);
		return points;
	}
	static void WorldToDevicePoints(Point[] points) { _wtoDMatrix.Transform(points); }
	public static Point DeviceToWorldPoint(Point point) {
		return DeviceToWorldMatrix.Transform(point);
	}
	public static void DeviceToWorldPoint(Point[] points) {
		DeviceToWorldMatrix.Transform(points);
	}
	public static Rect WorldToDeviceRect(GeoRectangleD bounds, GeoPointD offset) {
		var pot = WorldToDevicePoint(offset);
		var vectOffset = new Vector(pot.X, pot.Y);

		var a = WorldToDevicePoint(bounds.TopLeft);
		var b = WorldToDevicePoint(bounds.BottomRight);
		// Rect normalises its two corners. The y flip makes the world TopLeft the lower corner on
		// screen, yet the result still has positive size.
		return new Rect(a - vectOffset, b - vectOffset);
	}
	/// <summary>
	/// Converts rectangle from _worldBounds to device pixels
	/// Remember: The object must be displayed centric! Not topleft device oriented
	/// </summary>
	public static Rect WorldToDeviceRect(GeoRectangleD bounds) {
		var a = WorldToDevicePoint(bounds.TopLeft);
		var b = WorldToDevicePoint(bounds.BottomRight);
		return new Rect(a, b);
	}
	public static Rect DeviceToWorldRect(Rect bounds) {
		var a = DeviceToWorldPoint(bounds.TopLeft);
		var b = DeviceToWorldPoint(bounds.BottomRight);
		return new Rect(a, b);
	}
	/// <summary>
	/// Transforms a rectangle by a (inverse) matrix
	/// </summary>
	public static Rect TransformRect(Rect bounds, Matrix matrix) {
		var a = matrix.Transform(bounds.TopLeft);
		var b = matrix.Transform(bounds.BottomRight);
		return new Rect(a, b);
	}
	/// <summary>
	/// Converts a world rectangle into a worldgeorectangle. Usefull if a topleft display point should be converted into geocoordinates
	/// </summary>
	public static GeoRectangleD DisplayToWorldGeoRectangleD(Rect bounds) {
		var a = WorldPointToWorldGeoPointD(bounds.TopLeft);
		var b = WorldPointToWorldGeoPointD(bounds.BottomRight);
		return new GeoRectangleD(a, b);
	}
	/// <summary>
	/// Converts a rectangle from device pixels to _worldBounds. Used for convenience only
	/// </summary>
	public static GeoRectangleD DeviceToWorldGeoRectangleD(Rect bounds) {
		var a = WorldPointToWorldGeoPointD(DeviceToWorldPoint(bounds.TopLeft));
		var b = WorldPointToWorldGeoPointD(DeviceToWorldPoint(bounds.BottomRight));
		return new GeoRectangleD(a, b);
	}
	#region WorldTransformation
	public static Matrix FitView() {
		return InitializeMatrix();
	}
	/// <summary>
	/// Specify a new value for _worldBounds and create a scaled rectangle of the border precentage
	/// </summary>
	public static Matrix FitView(GeoRectangleD bounds, double percBorder) {
		// The new bounds are converted into the current display CS before inflating, so the border
		// is measured in display units.
		WorldBounds = bounds.ToCS(WorldBounds.CS);
		// Inflate grows each side by the given amount. For example, with W = 1000 and percBorder =
		// 0.1, 100 is added left and right, so the width becomes 1200.
		_worldBounds.Inflate(_worldBounds.W * percBorder, _worldBounds.H * percBorder);
		return InitializeMatrix();
	}
	/// <summary>
	/// Zoom the WtoD matrix using a profound multiplication (automatically updates UdoW matrix). 
	/// </summary>
	public static Matrix ZoomAt(Point pt, double delta) {
		// Maps a wheel-style delta to a multiplicative factor: 0 gives 1 (no change), 120 gives
		// e^0.12 ≈ 1.127 (zoom in), and -120 gives ≈ 0.887 (zoom out). Equal and opposite deltas
		// cancel exactly.
		delta = Math.Exp(delta * .0010);
		var p = DeviceToWorldPoint(pt);
		// The scale is prepended in world coordinates around the world point under pt, so that
		// point stays under the same pixel while everything else scales around it. Because it is
		// applied on the world side, the device centring set up in InitializeMatrix is kept.
		_wtoDMatrix.ScaleAtPrepend(delta, delta, p.X, p.Y);  //Always work with prepend to suppress inverse calculation
		UpdateDtoWMatrix();
		return WorldToDeviceMatrix;
	}
	/// <summary>
	/// Zooms the world around the device midpoint
	/// </summary>
	public static Matrix Zoom(double delta) {
		return ZoomAt(DeviceCentre, delta);
	}
	/// <summary>
	/// Translates the device to a point calculated from the transformation of start and end
	/// </summary>
	public static Matrix Pan(Point start, Point end) {
		// Both device points are converted with the current inverse before the matrix changes.
		// Converting after the change would mix two different views.
		start = DeviceToWorldPoint(start);
		end = DeviceToWorldPoint(end);
		var delta = end - start;
		// Prepending the world-space difference moves the world point that was under start so it
		// lands under end.
		_wtoDMatrix.TranslatePrepend(delta.X, delta.Y);
		UpdateDtoWMatrix();
		return WorldToDeviceMatrix;
	}

	public static Matrix CenterOnLocation(Point p) {
		// p is a world point. The world difference from the point currently at the screen centre
		// is prepended, which brings p to the device centre.
		var delta = DeviceToWorldPoint(DeviceCentre) - p;
		_wtoDMatrix.TranslatePrepend(delta.X, delta.Y);
		UpdateDtoWMatrix();
		return WorldToDeviceMatrix;
	}
	#endregion
	#region internal stuff
	private static void UpdateDtoWMatrix() {
		// Matrix is a value type, so this copies the matrix. Inverting the copy leaves _wtoDMatrix
		// untouched. WPF's Invert throws on a singular matrix, for example when the scale is zero.
		_dtoWMatrix = _wtoDMatrix;
		_dtoWMatrix.Invert();
		// The animation matrix depends on the new _wtoDMatrix, so every change to the view also
		// refreshes it.
		UpdateAnimationMatrix();

		//calculate distance for 1 pixel in world coordinates in meters
		//!!This assumes the points at the center are still in world coordinates, when WtoD has been manipulated (worldcenter always on screen center)
		// Two device pixels one apart vertically are converted to world points. Their distance in
		// millimetres divided by 1000 gives metres per pixel for the current zoom.
		List<GeoPointD> points = new(2) {
			WorldPointToWorldGeoPointD(DeviceToWorldPoint(new Point(100, 100))),
			WorldPointToWorldGeoPointD(DeviceToWorldPoint(new Point(100, 101)))
		};
		MetersPerPixel = Conversion.Distance_mm(points) / 1000;
	}
	/// <summary>
	/// Calculate the animation matrix based on the differences between the last DToW and current WToD matices
	/// </summary>
	private static void UpdateAnimationMatrix() {
		Rect bounds = new Rect(0.0, 0.0, DeviceSize.Width, DeviceSize.Height);
		// The screen rectangle is taken back to world coordinates through the last stored view,
		// then forward through the current view. This gives where the previous frame's area now
		// lies on screen.
		Rect fromrect = TransformRect(TransformRect(bounds, _lastDtoWMatrix), _wtoDMatrix);
		Rect torect = bounds;
		// Until ResetAnimationMatrix stores a new snapshot, this matrix maps that area back onto
		// the full device rectangle.
		_animationMatrix = CalculateTransformationMatrix(fromrect, torect);
	}
	/// <summary>
	/// Calculates the scale and translation matrix that maps one rectangle onto another
	/// </summary>
	public static Matrix CalculateTransformationMatrix(Rect fromRect, Rect toRect) {
		// A zero-width or zero-height fromRect gives an infinite scale. Only scale and translation
		// are produced, with no rotation.
		double scaleX = toRect.Width / fromRect.Width;
		double scaleY = toRect.Height / fromRect.Height;
		// The translation is chosen so that fromRect's top-left corner lands on toRect's top-left
		// corner.
		double translateX = toRect.X - fromRect.X * scaleX;
		double translateY = toRect.Y - fromRect.Y * scaleY;

		return new Matrix(scaleX, 0, 0, scaleY, translateX, translateY);
	}
	#endregion
}
