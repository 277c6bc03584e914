#nullable enable
namespace LordeRel.Layers
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public static class BitmapExtensions
    {
        /// <summary>
        /// Copies the pixels of the render target into a new writeable bitmap and freezes it.
        /// </summary>
        /// <param name="renderTarget"></param>
        /// <returns></returns>
        public static WriteableBitmap AsWriteableBitmap(this RenderTargetBitmap renderTarget)
        {
            int w = renderTarget.PixelWidth;
            int h = renderTarget.PixelHeight;
            // The byte count is rounded up from bits, so 32 bits per pixel gives 4 bytes. Rows are
            // packed with no padding.
            int bytesPerPixel = (renderTarget.Format.BitsPerPixel + 7) / 8;
            int stride = w * bytesPerPixel;
            byte[] managedArray = new byte[stride * h];
            renderTarget.CopyPixels(managedArray, stride, 0);
            // A new bitmap starts transparent (all bytes zero) before the copy.
            var bitmap = new WriteableBitmap(w, h, 96, 96, PixelFormats.Pbgra32, null);
            try
            {
                bitmap.Lock();
                bitmap.WritePixels(new Int32Rect(0, 0, w, h), managedArray, stride, 0);
            }
            finally
            {
                // Unlock and Freeze run even if writing fails. Freezing makes the bitmap read-only
                // and lets other threads use it, such as the UI dispatcher.
                bitmap.Unlock();
                bitmap.Freeze();
            }
            return bitmap;
        }
    }
}
