/*
 * An immutable ARGB color. It can be built from four bytes, a packed uint or a "#AARRGGBB" string,
 * and packed back into an Int32 or hex text. GetBytes and ToInt32 together produce 0xAARRGGBB on
 * any byte order, so ToHexString writes the same form that FromHexString reads.
 */
using System;
using System.Linq;
using System.Text;

namespace ZaldeRex.Model {
    public class IreneColor
    {
        #region "Constructor"

        public IreneColor(byte a, byte r, byte g, byte b)
        {
            _a = a;
            _r = r;
            _g = g;
            _b = b;
        }

        /// <summary>
        /// From a packed 0xAARRGGBB value.
        /// </summary>
        public IreneColor(uint argb) : this((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb)
        {
        }

        #endregion

        #region "Properties"

        public byte A
        {
            get { return _a; }
        }

        public byte R
        {
            get { return _r; }
        }


        public byte G
        {
            get { return _g; }
        }


        public byte B
        {
            get { return _b; }
        }

        #endregion

        #region "Static Members"
        public static IreneColor FromArgb(byte a, byte r, byte g, byte b)
        {
            return new IreneColor(a, r, g, b);
        }

        /// <summary>
        /// Alpha is always 0xFF here, so the result is fully opaque.
        /// </summary>
        public static IreneColor FromBGR(byte b, byte g, byte r)
        {
            return new IreneColor(0xFF, r, g, b);
        }

        public static IreneColor FromHexString(String hex)
        {
            // The first character is skipped, and two-digit pairs are read at odd positions 1, 3,
            // 5 and 7. For example, "#80FF0000" gives A=0x80, R=0xFF, G=0, B=0. A seven-character
            // "#RRGGBB" string yields only three bytes, so ci[3] throws. An eight-character string
            // throws in Substring at position 7.
            byte[] ci = Enumerable.Range(1, hex.Length - 1).Where(x => x % 2 == 1).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
            return new IreneColor(ci[0], ci[1], ci[2], ci[3]);
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Returns a new instance with the same four channel values.
        /// </summary>
        public IreneColor DeepClone() => new IreneColor(this._a, this._r, this._g, this._b);

        /// <summary>
        /// An alpha of 0x80 or above makes the result negative. ToString("X8") still prints the
        /// full two's-complement digits, for example "#80FF0000".
        /// </summary>
        public Int32 ToInt32() => BitConverter.ToInt32(this.GetBytes(), 0);

        /// <summary>
        /// Writes #AARRGGBB, the form FromHexString reads.
        /// </summary>
        public String ToHexString() => "#" + ToInt32().ToString("X8");

        /// <summary>
        /// Lays the bytes out A, R, G, B and reverses them on little-endian machines, so
        /// BitConverter.ToInt32 reads them back as 0xAARRGGBB.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] bytes = new byte[] { _a, _r, _g, _b };
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
        #endregion

        #region "Fields"

        private readonly byte _a;
        private readonly byte _r;
        private readonly byte _g;
        private readonly byte _b;

        #endregion
    }
}
