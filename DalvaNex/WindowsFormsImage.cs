/*
 * Plugs System.Drawing into GMap.NET's image handling. WindowsFormsImage wraps a decoded Image,
 * and the shared WindowsFormsImageProxy decodes streams into it, optionally recoloring through
 * ColorMatrix, and encodes it back as PNG, falling back to JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using GMap.NET;
using GMap.NET.Internals;

namespace DalvaNex
{
    public class WindowsFormsImage : PureImage
    {
        public Image Img;

        /// <summary>
        /// Releases both the decoded image and the inherited Data stream and clears them, so a
        /// second call does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (Img != null)
            {
                Img.Dispose();
                Img = null;
            }
            if (Data != null)
            {
                Data.Dispose();
                Data = null;
            }
        }
    }

    public class WindowsFormsImageProxy : PureImageProxy
    {
        public static readonly WindowsFormsImageProxy Instance = new WindowsFormsImageProxy();
        /// <summary>
        /// When null, images are kept as decoded. Otherwise every image decoded afterwards is
        /// redrawn through this matrix.
        /// </summary>
        internal ColorMatrix ColorMatrix;

        /// <summary>
        /// Determined once. Image data is validated during decoding only on systems before Vista.
        /// </summary>
        private static readonly bool VistaOrLater = Stuff.IsRunningOnVistaOrLater();

        private WindowsFormsImageProxy()
        {

        }

        public override PureImage FromStream(System.IO.Stream stream)
        {
            WindowsFormsImage ret = null;
  
            try
            {
                // Decoding failures of any kind yield null rather than an exception.
                Image img = System.Drawing.Image.FromStream(stream, true, !VistaOrLater);
                if (img != null)
                {
                    ret = new WindowsFormsImage();
                    ret.Img = ColorMatrix == null ? img : ApplyColorMatrix(img, ColorMatrix);
                }
            }
            catch (Exception)
            {
                ret = null;
            }

            return ret;
        }

        public override bool Save(System.IO.Stream stream, PureImage image)
        {
            WindowsFormsImage w = image as WindowsFormsImage;
            bool ret = true;

            if (w.Img != null)
            {
                try
                {
                    // On a PNG failure, the stream is rewound so the JPEG attempt writes from the
                    // start. False is returned when there is no image or both encodings fail.
                    w.Img.Save(stream, ImageFormat.Png);
                }
                catch
                {
                    try
                    {
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        w.Img.Save(stream, ImageFormat.Jpeg);
                    }
                    catch
                    {
                        ret = false;
                    }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        private Bitmap ApplyColorMatrix(Image original, ColorMatrix matrix)
        {
            Bitmap bitmap = new Bitmap(original.Width, original.Height);

            // The original image is disposed after being drawn, so the caller keeps only the
            // returned bitmap, which has the same size.
            using (original)
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    using (ImageAttributes attributes = new ImageAttributes())
                    {
                        attributes.SetColorMatrix(matrix);
                        g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
            return bitmap;
        }
    }
}
