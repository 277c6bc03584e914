/*
 * An immutable width and height pair with exact value equality and scaling by a scalar from either
 * side. It also has explicit conversions to VectorD and to a GeoPointD in WGS84.
 */
using System;

namespace ZaldeRex.Model.GeoObjects {
    public struct SizeD {
        public double Width {
            get;
        }

        public double Height {
            get;
        }

        public SizeD(double width, double height) {
            Width  = width;
            Height = height;
        }

        /// <summary>
        /// Builds a square size, for example SizeD(2) is 2 by 2.
        /// </summary>
        public SizeD(double value) : this(value, value) { }

        /// <summary>
        /// Both components must match exactly as doubles. A size holding NaN is therefore not equal
        /// even to itself, and == and != follow this method.
        /// </summary>
        public readonly override bool Equals(object o) {
            if (o is SizeD)
            {
                SizeD size = (SizeD)o;
                return (size.Width == Width)
                     ? (size.Height == Height) : false;
            }
            return false;
        }

        public readonly override int GetHashCode() {
            return HashCode.Combine(Width, Height);
        }

        public static SizeD operator *(double scalar, SizeD size) =>
               new SizeD(size.Width * scalar, size.Height * scalar);

        public static SizeD operator *(SizeD size, double scalar) =>
               new SizeD(size.Width * scalar, size.Height * scalar);
        
        public static bool operator ==(SizeD size1, SizeD size2) => size1.Equals(size2);

        public static bool operator !=(SizeD size1, SizeD size2) => !size1.Equals(size2);

        public static explicit operator VectorD(SizeD size) => new VectorD(size.Width, size.Height);

        /// <summary>
        /// Width goes into the first GeoPointD argument and Height into the second, with the
        /// coordinate system always WGS84.
        /// </summary>
        public static explicit operator GeoPointD(SizeD size) => new GeoPointD(size.Width, size.Height, eCoordinateSystem.WGS84);
    }
}
