/*
 * A plain width and height pair of doubles that converts implicitly to PointD and scales by a
 * factor from either side of the * operator.
 */
using System;

namespace DalvaNex
{
    /// <summary>
    /// Width and height in world units, the double counterpart of SizeF.
    /// </summary>
    public struct SizeD
    {
        public static readonly SizeD Empty = new SizeD();

        public double Width;
        public double Height;

        public SizeD(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public SizeD(PointD pt)
        {
            Width = pt.X;
            Height = pt.Y;
        }

        /// <summary>
        /// A default SizeD, such as Empty, is empty, because both of its fields are zero.
        /// </summary>
        public bool IsEmpty => Width == 0 && Height == 0;

        public static implicit operator PointD(SizeD sz) => new PointD(sz.Width, sz.Height);

        /// <summary>
        /// Each dimension is scaled, for example (2, 3) * 1.5 gives (3, 4.5).
        /// </summary>
        public static SizeD operator *(SizeD sz, double f) => new SizeD(sz.Width * f, sz.Height * f);

        public static SizeD operator *(double f, SizeD sz) => sz * f;

        /// <summary>
        /// The doubled braces print as literal braces, giving for example "{Width=2, Height=3}".
        /// </summary>
        public override string ToString() => string.Format("{{Width={0}, Height={1}}}", Width, Height);
    }
}
