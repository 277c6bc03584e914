using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DalvaNex
{
    /// <summary>
    /// Writes an animated GIF (looping, one frame per AddFrame) to a stream. Each frame is
    /// quantised by the GIF codec of System.Drawing and copied in with its own colour table. The
    /// stream holds a complete GIF after every frame: the closing trailer byte is written after
    /// each frame and overwritten by the next one.
    /// </summary>
    public class GifEncoder : IDisposable
    {
        /// <summary>
        /// Delay between frames, in hundredths of a second.
        /// </summary>
        private const int FrameDelay = 25;

        private readonly Stream _stream;
        private bool _headerWritten;
        private bool _hasTrailer;

        public GifEncoder(Stream stream)
        {
            _stream = stream;
        }

        public void AddFrame(Image img)
        {
            if (img == null) return;
            byte[] gif;
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Gif);
                gif = ms.ToArray();
            }
            // Logical screen descriptor: width, height, packed flags, background, aspect.
            int flags = gif[10];
            int tableSize = (flags & 0x80) != 0 ? 3 * (1 << ((flags & 0x07) + 1)) : 0;
            int pos = 13 + tableSize;
            if (_hasTrailer)
            {
                _stream.Seek(-1, SeekOrigin.Current);
            }
            if (!_headerWritten)
            {
                // Header and screen size of the first frame, without its global colour table.
                _stream.Write(gif, 0, 10);
                _stream.WriteByte((byte)(flags & 0x70));
                _stream.WriteByte(0);
                _stream.WriteByte(0);
                // Application extension: loop the animation for ever.
                byte[] loop = { 0x21, 0xFF, 0x0B, (byte)'N', (byte)'E', (byte)'T', (byte)'S', (byte)'C', (byte)'A',
                                (byte)'P', (byte)'E', (byte)'2', (byte)'.', (byte)'0', 0x03, 0x01, 0x00, 0x00, 0x00 };
                _stream.Write(loop, 0, loop.Length);
                _headerWritten = true;
            }
            // Skip the extensions the codec wrote; the frame gets its own control extension.
            while (pos < gif.Length && gif[pos] == 0x21)
            {
                pos += 2;
                while (pos < gif.Length && gif[pos] != 0)
                {
                    pos += gif[pos] + 1;
                }
                pos++;
            }
            if (pos >= gif.Length || gif[pos] != 0x2C)
            {
                throw new InvalidDataException("No image found in the GIF of the frame.");
            }
            byte[] control = { 0x21, 0xF9, 0x04, 0x00, FrameDelay & 0xFF, FrameDelay >> 8, 0x00, 0x00 };
            _stream.Write(control, 0, control.Length);
            // Image descriptor. The frame keeps the colour table the codec gave it: its local
            // table, or else the global one, which becomes the frame's local table.
            byte packed = gif[pos + 9];
            int localSize = (packed & 0x80) != 0 ? 3 * (1 << ((packed & 0x07) + 1)) : 0;
            _stream.Write(gif, pos, 9);
            if (localSize > 0)
            {
                _stream.WriteByte(packed);
                _stream.Write(gif, pos + 10, localSize);
            }
            else if (tableSize > 0)
            {
                _stream.WriteByte((byte)((packed & 0x40) | 0x80 | (flags & 0x07)));
                _stream.Write(gif, 13, tableSize);
            }
            else
            {
                _stream.WriteByte(packed);
            }
            // The image data runs up to the trailer that ends the codec's GIF.
            int dataStart = pos + 10 + localSize;
            int end = gif[gif.Length - 1] == 0x3B ? gif.Length - 1 : gif.Length;
            _stream.Write(gif, dataStart, end - dataStart);
            _stream.WriteByte(0x3B);
            _hasTrailer = true;
            _stream.Flush();
        }

        public void Dispose()
        {
            _stream.Flush();
        }
    }
}
