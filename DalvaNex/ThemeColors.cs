using System;
using System.Collections.Generic;
using System.Drawing;

namespace DalvaNex
{
    /// <summary>
    /// The palette of a theme: NumberOfColors colours from MinIndex (low values) to MaxIndex (high
    /// values). A new palette runs from blue through green to red; SetColor replaces an entry.
    /// </summary>
    public class ThemeColors
    {
        private readonly List<Color> _colors = new List<Color>();

        public ThemeColors(int numberOfColors)
        {
            NumberOfColors = numberOfColors;
        }

        /// <summary>
        /// Changing the count keeps the colours already set and fills new entries from the default
        /// ramp.
        /// </summary>
        public int NumberOfColors
        {
            get { return _colors.Count; }
            set
            {
                int n = Math.Max(1, value);
                if (_colors.Count > n)
                    _colors.RemoveRange(n, _colors.Count - n);
                for (int i = _colors.Count; i < n; i++)
                    _colors.Add(DefaultColor(i, n));
            }
        }

        public int MinIndex => 0;
        public int MaxIndex => _colors.Count - 1;
        public Color MinColor => _colors[MinIndex];
        public Color MaxColor => _colors[MaxIndex];

        /// <summary>
        /// Indices outside the palette give the nearest end colour.
        /// </summary>
        public Color this[int index]
        {
            get { return _colors[Math.Max(MinIndex, Math.Min(MaxIndex, index))]; }
        }

        /// <summary>
        /// An index beyond the palette grows it.
        /// </summary>
        public void SetColor(int index, Color c)
        {
            if (index < 0) return;
            if (index >= _colors.Count) NumberOfColors = index + 1;
            _colors[index] = c;
        }

        /// <summary>
        /// Hue 240° (blue) at the first entry down to 0° (red) at the last.
        /// </summary>
        private static Color DefaultColor(int i, int n)
        {
            double hue = n <= 1 ? 0 : 240.0 * (n - 1 - i) / (n - 1);
            double x = 1 - Math.Abs((hue / 60) % 2 - 1);
            double r = 0, g = 0, b = 0;
            if (hue < 60) { r = 1; g = x; }
            else if (hue < 120) { r = x; g = 1; }
            else if (hue < 180) { g = 1; b = x; }
            else { g = x; b = 1; }
            return Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(b * 255));
        }
    }
}
