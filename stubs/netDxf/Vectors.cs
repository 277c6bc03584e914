// Stand-in for netDxf's Vector2 and Vector3 (the netDxf library is not served here): plain points
// with the members the CAD import calls.
using System;

namespace netDxf
{
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public static double Distance(Vector2 u, Vector2 v)
        {
            double dx = v.X - u.X;
            double dy = v.Y - u.Y;
            return Math.Sqrt((dx * dx) + (dy * dy));
        }
    }

    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
