/*
 * Converts points between four coordinate systems (WGS84 degrees, two Rijksdriehoek grids that
 * differ by a fixed shift, and spherical Mercator) and derives distances and tolerance boxes in
 * millimetres. Point conversions come from a 4×4 delegate table, filled once in the static
 * constructor and indexed by the enum's integer values; several pairs chain other conversions,
 * mostly through WGS84. Distances first bring both points into one system, then use the haversine
 * formula on degrees or plain metre distance on the Rijksdriehoek grids. Tolerance sizes turn a
 * tolerance in mm into a width and height in a point's own units, and BoundingBox centres that
 * size on the point.
 */
using DalvaNex.GeoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    /// <summary>
    /// Converts between coordinate systems
    /// The conversion formulas should be checked as Rijksdriehoek conversion is only approximate.
    /// </summary>
    public static class Conversion
    {
        /// <summary>
        /// The member order matters: FillDelegateMatrix addresses the table with literal indexes 0
        /// to 3 in this order, and GetConversionDelegate casts the enum to int, so reordering or
        /// inserting a member misroutes conversions.
        /// </summary>
        public enum eCoordinateSystem
        {
            WGS84,
            EPSG28991,
            EPSG28992,
            EPSG3857
        }

        public delegate PointD ConversionDelegate(PointD pt);

        /// <summary>
        /// The system the map and every Position are shown in: the map's system from the
        /// background options.
        /// </summary>
        public static eCoordinateSystem DisplayCoordinateSystem => BackgroundOptions.Instance.MapCS;
        /// <summary>
        /// The row is the source system and the column the target, both by the enum's int value.
        /// The static constructor builds it before any member of the class is used.
        /// </summary>
        private static readonly ConversionDelegate[,] _delegateMatrix;

        static Conversion()
        {
            // The size comes from the enum, so a new member gets its own row and column; these
            // stay Undefined until FillDelegateMatrix gives them a conversion.
            int length = Enum.GetValues(typeof(eCoordinateSystem)).Length;
            _delegateMatrix = new ConversionDelegate[length, length];
            FillDelegateMatrix();
        }

        /// <summary>
        /// Builds the URN name of a system for XML output, with WGS84 written as code 4326. A value
        /// outside the four members gets an empty string.
        /// </summary>
        public static string XMLCoordinateSystem(eCoordinateSystem sc)
        {
            switch (sc)
            {
                case eCoordinateSystem.EPSG28992:
                    return "urn:opengis:def:crs:EPSG::28992";
                case eCoordinateSystem.EPSG28991:
                    return "urn:opengis:def:crs:EPSG::28991";
                case eCoordinateSystem.WGS84:
                    return "urn:opengis:def:crs:EPSG::4326";
                case eCoordinateSystem.EPSG3857:
                    return "urn:opengis:def:crs:EPSG::3857";
            }

            return "";
        }

        /// <summary>
        /// Reads a system back from a source name such as the URNs above. The name must contain
        /// EPSG, and the code numbers are tested in the order 4326, 28991, 28992, 3857. Example:
        /// urn:opengis:def:crs:EPSG::28992 contains neither 4326 nor 28991, so it yields EPSG28992.
        /// A name without EPSG, or with none of the numbers, falls back to WGS84, and a null name
        /// throws at Contains.
        /// </summary>
        public static eCoordinateSystem GetSystemFromSource(string sourcename)
        {
            if (sourcename.Contains("EPSG"))
            {
                if (sourcename.Contains("4326"))
                {
                    return eCoordinateSystem.WGS84;
                }
                if (sourcename.Contains("28991"))
                {
                    return eCoordinateSystem.EPSG28991;
                }
                if (sourcename.Contains("28992"))
                {
                    return eCoordinateSystem.EPSG28992;
                }
                if (sourcename.Contains("3857"))
                {
                    return eCoordinateSystem.EPSG3857;
                }
            }
           
            return eCoordinateSystem.WGS84;
        }

        /// <summary>
        /// A WGS84 point for the status bar: latitude first, then longitude, in degrees.
        /// </summary>
        public static string AsDegree(PointD p)
        {
            // Latitude is read from Y and longitude from X, and each sign becomes a hemisphere
            // letter. Example: X = -3.5, Y = 52.1 gives 52.100000° N 3.500000° W, with numbers in
            // the current culture.
            return string.Format("{0:F6}° {1} {2:F6}° {3}", Math.Abs(p.Y), p.Y < 0 ? "S" : "N", Math.Abs(p.X), p.X < 0 ? "W" : "E");
        }

        /// <summary>
        /// A point of a metric system for the status bar, in metres.
        /// </summary>
        public static string AsMeter(PointD p)
        {
            return string.Format("X: {0:F2} m  Y: {1:F2} m", p.X, p.Y);
        }

        #region distance conversions in mm
        /// <summary>
        /// Both points are first taken into cs, and the branch is then chosen by p1's resulting
        /// system. Every branch that returns gives millimetres.
        /// </summary>
        public static double Distance_mm(GeoPointD point1, GeoPointD point2, eCoordinateSystem cs)
        {
            var p1 = point1.ToCS(cs);
            var p2 = point2.ToCS(cs);

            switch (p1.CS)
            {
                case eCoordinateSystem.WGS84:
                    return DistanceHaversine(p1, p2);

                case eCoordinateSystem.EPSG28991:
                case eCoordinateSystem.EPSG28992:
                    // The grid units of these two systems are metres, so multiplying by 1000 gives
                    // mm.
                    return p1.P.Distance(p2.P) * 1000;

                case eCoordinateSystem.EPSG3857:
                    // https://se.mathworks.com/matlabcentral/answers/46283-how-to-get-the-distance-between-two-points-longatitude-latitude-in-meters-using-distance-a-k
                    // reverts to WGS84 
                    var p1t = new GeoPointD(EPSG3857ToWGS84(p1.P), eCoordinateSystem.WGS84);
                    var p2t = new GeoPointD(EPSG3857ToWGS84(p2.P), eCoordinateSystem.WGS84);
                    return DistanceHaversine(p1t, p2t);

               // Only an int value outside the four members reaches this branch.
               default:
                   throw new Exception("Conversion to distance not defined for coordintesystem: " + p1.CS.ToString());
            }
        }

        public static double Distance_mm(GeoPointD point1, GeoPointD point2)
        {
            // Measures in the first point's own system.
            return Distance_mm(point1, point2, point1.CS);
        }

        /// <summary>
        /// Distance in mm between two points given in the system cs.
        /// </summary>
        public static double Distance(eCoordinateSystem cs, PointD point1, PointD point2)
        {
            return Distance_mm(new GeoPointD(point1, cs), new GeoPointD(point2, cs), cs);
        }

        private static double Deg2Rad(double degrees)
        {
            return Math.PI * degrees / 180.0;
        }

        /// <summary>
        /// Gives the geocentric radius at a latitude in radians, in mm because both semiaxes are in
        /// mm. At latitude 0 the sine terms vanish and the result is the major semiaxis, 6378137000
        /// mm; at 90° it is the minor one.
        /// </summary>
        private static double WGS84EarthRadius(double lat)
        {
            // http://en.wikipedia.org/wiki/Earth_radius

            double WGS84_a = 6378137000.0; // Major semiaxis [mm]
            double WGS84_b = 6356752300.0; // Minor semiaxis [mm]

            double An = WGS84_a * WGS84_a * Math.Cos(lat);
            double Bn = WGS84_b * WGS84_b * Math.Sin(lat);
            double Ad = WGS84_a * Math.Cos(lat);
            double Bd = WGS84_b * Math.Sin(lat);

            return Math.Sqrt((An * An + Bn * Bn) / (Ad * Ad + Bd * Bd));
        }

        private static double DistanceHaversine(GeoPointD p1, GeoPointD p2)
        {
            // The radius is taken at p1's latitude only. Both points must be WGS84 degrees, with X
            // as longitude and Y as latitude.
            double R = WGS84EarthRadius(Deg2Rad(p1.Y));
            double dLat = Deg2Rad(p2.Y - p1.Y);
            double dLon = Deg2Rad(p2.X - p1.X);
            double lat1 = Deg2Rad(p1.Y);
            double lat2 = Deg2Rad(p2.Y);

            // a is the haversine of the central angle and lies from 0 to 1. Twice the Atan2 of its
            // root and the root of 1 − a gives the angle in radians, so R * c is the arc length in
            // mm.
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Sin(dLon / 2) * Math.Sin(dLon / 2) * Math.Cos(lat1) * Math.Cos(lat2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return R * c;
        }

        #endregion
        #region Bounding box conversions
        /// <summary>
        /// The box is centred on p1: its corner is p1 minus half the size. tolMM is in mm, and the
        /// size comes out in p1's own units.
        /// </summary>
        public static RectangleD BoundingBox(GeoPointD p1, double tolMM)
        {
            // calc size
            var sz = ToleranceSize(p1, tolMM);

            return new RectangleD(p1.P - sz * 0.5, sz);
        }
        #endregion
        #region tolerance conversions
        /// <summary>
        /// Each side spans twice the tolerance, so the box reaches the tolerance on every side of
        /// the point. For the Rijksdriehoek grids, 0.002 * tolerance is twice the tolerance in
        /// metres: 50 mm gives a 0.1 m side, or 0.05 m each way. WGS84 is passed 2 * tolerance for
        /// the same reason.
        /// </summary>
        public static SizeD ToleranceSize(GeoPointD p1, double tolerance)
        {
            switch (p1.CS)
            {
                case eCoordinateSystem.WGS84:
                    return WGS84ToleranceSize(p1, 2 * tolerance);

                case eCoordinateSystem.EPSG28991:
                case eCoordinateSystem.EPSG28992:
                    return new SizeD(0.002 * tolerance, 0.002 * tolerance);

                case eCoordinateSystem.EPSG3857:
                    return getEPSG3857Tolerance(p1, tolerance);

                default:
                    throw new Exception("Conversion to tolerance size not defined for coordinatesystem " + p1.CS.ToString());
                }

          // local function
          SizeD getEPSG3857Tolerance(GeoPointD p0, double tol)
            {
                // tta is the full side in metres, as in the Rijksdriehoek branch. Distance_mm /
                // 1000 gives the metres covered by stepping tta map units along X (then Y) from
                // p0, and each side is tta scaled by tta over that distance. Where tta units span
                // exactly tta metres, the side stays tta.
                double tta = 0.002 * tol;
                double dd = (tta * tta) / (Conversion.Distance_mm(p0, new GeoPointD(p0.X + tta, p0.Y, p0.CS), p0.CS) / 1000);
                double dd2 = (tta * tta) / (Conversion.Distance_mm(p0, new GeoPointD(p0.X, p0.Y + tta, p0.CS), p0.CS) / 1000);
                return new SizeD(dd, dd2);
            }
        }

        /// <summary>
        /// Degrees of latitude for a length in mm, with 40000 km for the full circle of 360°.
        /// </summary>
        public static double mmToWGS84_appr(double mm)
        {
            // 40000 km is 40000000000 mm, so one degree is about 111111111 mm, and 1000 mm gives
            // 0.000009°.
            return mm / 40000000000.0 * 360;
        }

        public static double WGS84Tomm_appr(double degrees)
        {
            // The inverse of mmToWGS84_appr: 0.000009° gives 1000 mm.
            return degrees / 360 * 40000000000.0;
        }

        /// <summary>
        /// Returns the longitude width first, then the latitude height, both in degrees; tolerance
        /// here is already the full side in mm.
        /// </summary>
        private static SizeD WGS84ToleranceSize(GeoPointD p1, double tolerance)
        {
            //per km * coeff
            const double coeff = 1.0;
            // 1 deg lat = 40000 km
            double dLat = (tolerance * coeff) / 40000000000.0 * 360;
            // Degrees of longitude shrink with the cosine of the latitude, so the width is divided
            // by it: at 60° the width is twice the height.
            double dLon = dLat / (Math.Cos((Math.PI / 180) * p1.Y));

            return new SizeD(dLon, dLat);
        }
        #endregion
        #region coordinate conversions

        /// <summary>
        /// Convert a point from WGS84 to Rijksdriehoek (source: http://nl.wikipedia.org/wiki/Roostercoördinaat) 
        /// Deze conversie uitgewerkt volgens http://www.spatialreference.org/ref/epsg/28991/
        /// </summary>
        public static PointD WGS84ToEPSG28991(PointD pt)
        {
            // Goes through EPSG28992, then removes the fixed shift between the two grids.
            return EPSG28992ToEPSG28991(WGS84ToEPSG28992(pt));
        }

        public static PointD WGS84ToEPSG28992(PointD pt)
        {
            double phi0 = 52.15517440; // templ coordinates
            double lambda0 = 5.38720621; // templ coordinates
            double tX = 155000; // templ coordinates
            double tY = 463000; // templ coordinates

            // At the reference point (lambda0, phi0) both differences are 0, every polynomial term
            // vanishes, and the result is exactly (tX, tY).
            double dphi = 0.36 * (pt.Y - phi0);
            double dlambda = 0.36 * (pt.X - lambda0);

            double dphi2 = Math.Pow(dphi, 2);
            double dphi3 = Math.Pow(dphi, 3);
            double dlambda2 = Math.Pow(dlambda, 2);
            double dlambda3 = Math.Pow(dlambda, 3);
            double dlambda4 = Math.Pow(dlambda, 4);

            // Conversion equations
            double x = 190094.945 * dlambda
                            + -11832.228 * dphi * dlambda
                            + -114.221 * dphi2 * dlambda
                            + -32.391 * dlambda3
                            + -0.705 * dphi
                            + -2.34 * dphi3 * dlambda
                            + -0.608 * dphi * dlambda3
                            + -0.008 * dlambda2
                            + 0.148 * dphi2 * dlambda3
                            + tX;

            double y = 309056.544 * dphi
                            + 3638.893 * dlambda2
                            + 73.077 * dphi2
                            + -157.984 * dphi * dlambda2
                            + 59.788 * dphi3
                            + 0.433 * dlambda
                            + -6.439 * dphi2 * dlambda2
                            + -0.032 * dphi * dlambda
                            + 0.092 * dlambda4
                            + -0.054 * dphi * dlambda4
                            + tY;
            // X is the easting and Y the northing of the 28992 grid, which AsMeter treats as
            // metres.
            return new PointD(x, y);
        }

        /// <summary>
        /// Convert a point from Rijksdriehoek To WGS84 (source: http://nl.wikipedia.org/wiki/Roostercoördinaat)
        /// </summary>
        public static PointD EPSG28991ToWGS84(PointD pt)
        {
            // Adds the fixed shift first, then applies the 28992 inverse.
            return EPSG28992ToWGS84(EPSG28991ToEPSG28992(pt));
        }

        /// <summary>
        /// Convert a point from EPSG28991 To EPSG28992
        /// </summary>
        public static PointD EPSG28991ToEPSG28992(PointD pt)
        {
            // The two grids differ only by this shift, the same tX and tY that the 28992 formulas
            // use: (0, 0) in 28991 is (155000, 463000) in 28992.
            return new PointD(pt.X + 155000, pt.Y + 463000);
        }

        /// <summary>
        /// Convert a point from Rijksdriehoek To WGS84 (source: http://nl.wikipedia.org/wiki/Roostercoördinaat)
        /// </summary>
        public static PointD EPSG28992ToWGS84(PointD pt)
        {
            double phi0 = 52.15517440; // Synthese Coordinaten
            double lambda0 = 5.38720621; // Synthese Coordinaten
            double tX = 155000; // Synthese Coordinaten
            double tY = 463000; // Synthese Coordinaten

            // Offsets from the grid origin are scaled by 0.00001, so 100000 m becomes 1. dphi and
            // dlambda come out in arcseconds, which the division by 3600 below turns into degrees.
            double dx = (pt.X - tX) * 0.00001;
            double dy = (pt.Y - tY) * 0.00001;

            double dx2 = Math.Pow(dx, 2);
            double dx3 = Math.Pow(dx, 3);
            double dx4 = Math.Pow(dx, 4);
            double dx5 = Math.Pow(dx, 5);
            double dy2 = Math.Pow(dy, 2);
            double dy3 = Math.Pow(dy, 3);
            double dy4 = Math.Pow(dy, 4);

            // Conversion equations
            double dphi = 3235.65389 * dy
                            + -32.58297 * dx2
                            + -0.2475 * dy2
                            + -0.84978 * (dx2 * dy)
                            + -0.0655 * dy3
                            + -0.01709 * (dx2 * dy2)
                            + -0.00738 * dx
                            + 0.0053 * dx4
                            + -0.00039 * (dx2 * dy3)
                            + 0.00033 * (dx4 * dy)
                            + -0.00012 * (dx * dy);

            double dlambda = 5260.52916 * dx
                            + 105.94684 * (dx * dy)
                            + 2.45656 * (dx * dy2)
                            + -0.81885 * dx3
                            + 0.05594 * (dx * dy3)
                            + -0.05607 * (dx3 * dy)
                            + 0.01199 * dy
                            + -0.00256 * (dx3 * dy2)
                            + 0.00128 * (dx * dy4)
                            + 0.00022 * dy2
                            + -0.00022 * dx2
                            + 0.00026 * dx5;

            // At (tX, tY) every term is 0 and the point maps back to (lambda0, phi0). The result
            // puts longitude in X and latitude in Y, like every WGS84 PointD here.
            double lat = phi0 + (dphi / 3600);
            double lon = lambda0 + (dlambda / 3600);
            return new PointD(lon, lat);
        }

        /// <summary>
        /// Convert a point from EPSG28992 To EPSG28991
        /// </summary>
        public static PointD EPSG28992ToEPSG28991(PointD pt)
        {
            // This is the exact inverse of EPSG28991ToEPSG28992, so the two round-trip without
            // loss.
            return new PointD(pt.X - 155000, pt.Y - 463000);
        }

        /// <summary>
        /// Convert a point from EPSG3857 To WGS84 (source: http://gis.stackexchange.com/questions/36751/how-to-compute-projected-lat-lon-coordinates-spherical-mercator-with-a-pocket)
        /// </summary>
        public static PointD EPSG3857ToWGS84(PointD pt)
        {
            // a is the Mercator X of longitude 180°, so X / a * 180 is the longitude: X = a gives
            // 180° and X = 0 gives 0°.
            const double a = 20037508.34;

            double lon = pt.X / a * 180.0;
            double lat = pt.Y / a * 180.0;
            // Inverse Mercator for latitude: Y = 0 gives 2 * atan(1) − π/2 = 0°.
            lat = 180 / Math.PI * (2 * Math.Atan(Math.Exp(lat * Math.PI / 180.0)) - Math.PI / 2);

            return new PointD(lon, lat);
        }

        /// <summary>
        /// Convert a point from WGS84 to EPSG3857 (source: http://gis.stackexchange.com/questions/36751/how-to-compute-projected-lat-lon-coordinates-spherical-mercator-with-a-pocket)
        /// </summary>
        public static PointD WGS84ToEPSG3857(PointD pt)
        {
            const double a = 20037508.34;
            const double k = Math.PI / 180;

            double x = (pt.X * a) / 180;

            // Forward Mercator: log(tan(45° + lat / 2)) is turned into degrees by dividing by k,
            // then scaled like X. Latitude 0 gives log(tan 45°) = 0.
            double y = Math.Log(Math.Tan((90 + pt.Y) * Math.PI / 360)) / k;
            y = (y * a) / 180;

            return new PointD(x, y);
        }

        /// <summary>
        /// Convert a point from EPSG28991 To EPSG3857 (via WGS84)
        /// </summary>
        public static PointD EPSG28991ToEPSG3857(PointD pt)
        {
            // Takes two steps, and the first itself passes through EPSG28992.
            return WGS84ToEPSG3857(EPSG28991ToWGS84(pt));
        }

        /// <summary>
        /// Convert a point from EPSG3857 To EPSG28991 (via WGS84)
        /// </summary>
        public static PointD EPSG3857ToEPSG28991(PointD pt)
        {
            return WGS84ToEPSG28991(EPSG3857ToWGS84(pt));
        }

        /// <summary>
        /// Convert a point from EPSG28992 To EPSG3857 (via WGS84)
        /// </summary>
        public static PointD EPSG28992ToEPSG3857(PointD pt)
        {
            return WGS84ToEPSG3857(EPSG28992ToWGS84(pt));
        }

        /// <summary>
        /// Convert a point from EPSG3857 To EPSG28992 (via WGS84)
        /// </summary>
        public static PointD EPSG3857ToEPSG28992(PointD pt)
        {
            return WGS84ToEPSG28992(EPSG3857ToWGS84(pt));
        }

        /// <summary>
        /// Return point unchanged
        /// </summary>
        public static PointD NoConversion(PointD pt)
        {
            return pt;
        }

        /// <summary>
        /// Return an undefined point (no CS defined)
        /// </summary>
        public static PointD Undefined(PointD pt)
        {
            // double.MinValue in both coordinates marks an unsupported pair.
            return new PointD(double.MinValue, double.MinValue);
        }

        #endregion

        /// <summary>
        /// Fills every cell with Undefined first, then sets the pairs by literal index: 0 WGS84, 1
        /// EPSG28991, 2 EPSG28992, 3 EPSG3857, so these indexes must follow the enum order. All
        /// sixteen current cells are overwritten, so Undefined remains only for a member added
        /// later without entries of its own.
        /// </summary>
        private static void FillDelegateMatrix()
        {
            for (int i = 0; i < _delegateMatrix.GetLength(0); i++)
            {
                // GetLength(0) bounds both loops; the table is square, so this covers every column
                // too.
                for (int j = 0; j < _delegateMatrix.GetLength(0); j++)
                {
                    _delegateMatrix[i, j] = Undefined;
                }
            }

            // Cells on the diagonal return the point unchanged.
            _delegateMatrix[1, 1] = NoConversion;
            _delegateMatrix[1, 2] = EPSG28991ToEPSG28992;
            _delegateMatrix[1, 0] = EPSG28991ToWGS84;

            _delegateMatrix[2, 1] = EPSG28992ToEPSG28991;
            _delegateMatrix[2, 2] = NoConversion;
            _delegateMatrix[2, 0] = EPSG28992ToWGS84;

            _delegateMatrix[0, 1] = WGS84ToEPSG28991;
            _delegateMatrix[0, 2] = WGS84ToEPSG28992;
            _delegateMatrix[0, 0] = NoConversion;
            _delegateMatrix[0, 3] = WGS84ToEPSG3857;

            _delegateMatrix[3, 0] = EPSG3857ToWGS84;
            _delegateMatrix[3, 3] = NoConversion;

            _delegateMatrix[1, 3] = EPSG28991ToEPSG3857;
            _delegateMatrix[3, 1] = EPSG3857ToEPSG28991;

            _delegateMatrix[2, 3] = EPSG28992ToEPSG3857;
            _delegateMatrix[3, 2] = EPSG3857ToEPSG28992; 
        }

        /// <summary>
        /// Looks up the pair by casting both systems to int. A value outside the enum's range
        /// throws IndexOutOfRangeException rather than returning Undefined.
        /// </summary>
        public static ConversionDelegate GetConversionDelegate(eCoordinateSystem from, eCoordinateSystem to)
        {
            return _delegateMatrix[(int)from, (int)to];
        }
    }
}
