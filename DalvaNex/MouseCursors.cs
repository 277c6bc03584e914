/*
 * Builds and caches the cursors shown while drawing and moving map objects. Each public method
 * names a symbol and passes a drawing action to Get. Get draws a 32×32 crosshair centred on the
 * hot spot, adds a ring when the point snaps, and lets the action draw the symbol in the lower
 * right corner. ToCursorFile then turns the bitmap into cursor file bytes. The result is kept in a
 * static cache under the symbol key, so each key is drawn once per run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// The drawing cursors: a crosshair with the symbol of the object being drawn beside it, and a
    /// ring in the centre while the point snaps. They are drawn here and built as monochrome
    /// 32×32 cursor files, which every platform reads.
    /// </summary>
    public static class MouseCursors
    {
        private const int Size = 32;
        /// <summary>
        /// The crosshair centre is pixel 15 on both axes, and ToCursorFile writes it as the
        /// cursor's hot spot, so the click lands on the crossing.
        /// </summary>
        private const int Hot = 15;
        /// <summary>
        /// Keyed by symbol name, with "+" added for the snapped form; entries are never removed.
        /// </summary>
        private static readonly Dictionary<string, Cursor> _cache = new Dictionary<string, Cursor>();

        public static Cursor Crosshair(bool snapped) => Get("cross", snapped, null);

        public static Cursor DrawPipeline(bool snapped) => Get("pipe", snapped, g => g.DrawLine(Pens.Black, 20, 29, 30, 19));

        public static Cursor DrawStation(bool snapped) => Get("station", snapped, g => g.DrawRectangle(Pens.Black, 20, 20, 9, 9));

        public static Cursor DrawCompressor(bool snapped) => Get("compressor", snapped, g =>
        {
            g.DrawRectangle(Pens.Black, 20, 20, 9, 9);
            g.DrawEllipse(Pens.Black, 22, 22, 5, 5);
        });

        public static Cursor DrawValve(bool snapped) => Get("valve", snapped, g =>
            g.DrawPolygon(Pens.Black, new[] { new Point(20, 20), new Point(30, 29), new Point(30, 20), new Point(20, 29) }));

        public static Cursor DrawProfileConsumer(bool snapped) => Get("profileconsumer", snapped, g =>
            g.DrawPolygon(Pens.Black, new[] { new Point(25, 20), new Point(30, 29), new Point(20, 29) }));

        public static Cursor DrawSupplier(bool snapped) => Get("supplier", snapped, g =>
            g.DrawPolygon(Pens.Black, new[] { new Point(20, 20), new Point(30, 20), new Point(25, 29) }));

        public static Cursor DrawConsumer(bool snapped) => Get("consumer", snapped, g => g.DrawEllipse(Pens.Black, 20, 20, 9, 9));

        public static Cursor DrawHeightNode(bool snapped) => Get("heightnode", snapped, g =>
            g.DrawLines(Pens.Black, new[] { new Point(20, 29), new Point(25, 20), new Point(30, 29) }));

        public static Cursor DrawPostIt() => Get("postit", false, g =>
            g.DrawPolygon(Pens.Black, new[] { new Point(20, 20), new Point(30, 20), new Point(30, 26), new Point(26, 30), new Point(20, 30) }));

        /// <summary>
        /// The crosshair with a line from the centre along the pipe, away from the point where the
        /// pipe is taken (start, in screen coordinates).
        /// </summary>
        public static Cursor MovePipeline(Pipeline pipe, PointD start, bool snapped)
        {
            List<PointD> pts = pipe.Coordinates.Select(c => ViewInterface.ToScreenCoordinates(c.P)).ToList();
            // Sorting the pipe's screen points by distance and skipping the first drops the point
            // nearest the grab position, so the line aims at the next nearest vertex.
            PointD next = pts.OrderBy(p => p.Distance(start)).Skip(1).FirstOrDefault();
            double dx = next.X - start.X, dy = next.Y - start.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len == 0) return Crosshair(snapped);
            // The direction is scaled to 14 pixels and rounded: for dx 3 and dy 4, len is 5 and
            // the end is (15 + 8, 15 + 11) = (23, 26). Because the rounded end is part of the key,
            // pipes pointing the same way share one cursor.
            Point end = new Point(Hot + (int)Math.Round(14 * dx / len), Hot + (int)Math.Round(14 * dy / len));
            return Get("movepipe" + end.X + "_" + end.Y, snapped, g => g.DrawLine(Pens.Black, Hot, Hot, end.X, end.Y));
        }

        private static Cursor Get(string key, bool snapped, Action<Graphics> symbol)
        {
            key += snapped ? "+" : "";
            Cursor c;
            if (_cache.TryGetValue(key, out c)) return c;
            using (Bitmap bmp = new Bitmap(Size, Size))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The bitmap starts fully transparent, and ToCursorFile treats only pixels
                    // with alpha 0 as see-through, so every drawn pixel becomes black.
                    g.Clear(Color.Transparent);
                    // Each arm stops 3 pixels short of the centre, which leaves pixels 13 to 17
                    // free around the hot spot; the snap ring spans 11 to 19.
                    g.DrawLine(Pens.Black, Hot, 0, Hot, Hot - 3);
                    g.DrawLine(Pens.Black, Hot, Hot + 3, Hot, Size - 1);
                    g.DrawLine(Pens.Black, 0, Hot, Hot - 3, Hot);
                    g.DrawLine(Pens.Black, Hot + 3, Hot, Size - 1, Hot);
                    if (snapped) g.DrawEllipse(Pens.Black, Hot - 4, Hot - 4, 8, 8);
                    symbol?.Invoke(g);
                }
                c = new Cursor(new MemoryStream(ToCursorFile(bmp)));
            }
            _cache[key] = c;
            return c;
        }

        /// <summary>
        /// A .cur file of one 1-bit image: where the bitmap is drawn the AND mask is 0 and the
        /// colour black; everywhere else the screen shows through.
        /// </summary>
        private static byte[] ToCursorFile(Bitmap bmp)
        {
            const int stride = Size / 8;
            byte[] xor = new byte[stride * Size];
            byte[] and = new byte[stride * Size];
            for (int y = 0; y < Size; y++)
                for (int x = 0; x < Size; x++)
                {
                    // Rows are stored bottom-up.
                    int i = (Size - 1 - y) * stride + x / 8;
                    // Bit 7 of a byte is its leftmost pixel: x = 9 goes to byte 1 of the row, bit
                    // 0x40.
                    byte bit = (byte)(0x80 >> (x % 8));
                    // The XOR mask stays all zero. A set AND bit with XOR 0 keeps the screen
                    // pixel, and a clear AND bit shows palette colour 0, black.
                    if (bmp.GetPixel(x, y).A == 0) and[i] |= bit;
                }
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // The image is a 40-byte bitmap header, two 4-byte palette entries and two masks
                // of 4 bytes × 32 rows: 40 + 8 + 128 + 128 = 304 bytes.
                int imageSize = 40 + 8 + xor.Length + and.Length;
                // The file header holds reserved 0, type 2 for a cursor and one image. The
                // directory entry follows with width, height, two colours, reserved, hot spot x
                // and y, image size, and offset 22, which is the 6-byte header plus the 16-byte
                // entry.
                w.Write((short)0); w.Write((short)2); w.Write((short)1);
                w.Write((byte)Size); w.Write((byte)Size); w.Write((byte)2); w.Write((byte)0);
                w.Write((short)Hot); w.Write((short)Hot);
                w.Write(imageSize); w.Write(22);
                // The bitmap header's height is doubled because the XOR and AND masks are stacked
                // in one image; the header also sets one plane, 1 bit per pixel and no
                // compression.
                w.Write(40); w.Write(Size); w.Write(Size * 2); w.Write((short)1); w.Write((short)1);
                w.Write(0); w.Write(xor.Length + and.Length); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
                // The palette has index 0 black and index 1 white.
                w.Write(0x00000000); w.Write(0x00FFFFFF);
                w.Write(xor);
                w.Write(and);
                w.Flush();
                return ms.ToArray();
            }
        }
    }
}
