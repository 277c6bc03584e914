/*
 * An immutable 2D vector of doubles. It supports addition, subtraction, negation, scaling,
 * division by a scalar, a dot product, and its Euclidean length. Equality is exact on both
 * components, and explicit conversions turn it into a SizeD or a WGS84 GeoPointD.
 */
using System;

namespace ZaldeRex.Model.GeoObjects {
    public struct VectorD {
        public double X { get; }
        public double Y { get; }

        public VectorD(double x, double y) {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Compares X and Y exactly, with no tolerance, so values that differ only by rounding are
        /// unequal.
        /// </summary>
        public readonly override bool Equals(object o) {
            if (o is VectorD)
            {
                VectorD v = (VectorD)o;
                return (v.X == X)
                     ? (v.Y == Y) : false;
            }
            return false;
        }

        public readonly override int GetHashCode() {
            return HashCode.Combine(X, Y);
        }

        /// <summary>
        /// For example, (3, 4) gives Math.Sqrt(9 + 16) = 5.
        /// </summary>
        public readonly double Length => Math.Sqrt(X * X + Y * Y);

        public static VectorD operator +(VectorD vector1, VectorD vector2) =>
            new VectorD(vector1.X + vector2.X, vector1.Y + vector2.Y);

        public static VectorD operator -(VectorD vector) => new VectorD(-vector.X, -vector.Y);

        public static VectorD operator -(VectorD vector1, VectorD vector2) =>
            new VectorD(vector1.X - vector2.X, vector1.Y - vector2.Y);

        /// <summary>
        /// Multiplying two vectors gives their dot product as a double, for example (1, 2) * (3, 4)
        /// = 3 + 8 = 11.
        /// </summary>
        public static double operator *(VectorD vector1, VectorD vector2) => vector1.X * vector2.X + vector1.Y * vector2.Y;

        public static VectorD operator *(double scalar, VectorD vector) => new VectorD(vector.X * scalar, vector.Y * scalar);

        public static VectorD operator *(VectorD vector, double scalar) => new VectorD(vector.X * scalar, vector.Y * scalar);

        /// <summary>
        /// Dividing by zero follows IEEE double rules and gives infinities or NaN instead of
        /// throwing.
        /// </summary>
        public static VectorD operator /(VectorD vector, double scalar) => new VectorD(vector.X / scalar, vector.Y / scalar);

        public static bool operator ==(VectorD vector1, VectorD vector2) => vector1.Equals(vector2);

        public static bool operator !=(VectorD vector1, VectorD vector2) => !vector1.Equals(vector2);

        public static explicit operator SizeD(VectorD vector) => new SizeD(vector.X, vector.Y);

        /// <summary>
        /// X becomes the first GeoPointD argument and Y the second, always in WGS84.
        /// </summary>
        public static explicit operator GeoPointD(VectorD vector) => new GeoPointD(vector.X, vector.Y, eCoordinateSystem.WGS84);

    }
}
