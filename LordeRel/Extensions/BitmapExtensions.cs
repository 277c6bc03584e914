using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LordeRel.Extensions;

public static class BitmapExtensions {
  /// <summary>
  /// Returns a frozen bitmap ready for cross-thread sharing and set-once hosting source.
  /// RenderTargetBitmap is already renderer-ready and only needs freezing; other bitmaps
  /// fall through to the manual conversion path.
  /// </summary>
  /// <param name="renderTarget">The RenderTargetBitmap to convert.</param>
  /// <returns>A frozen bitmap source suitable for cross-thread sharing.</returns>
  /// <exception cref="OperationCanceledException">Thrown when the operation is canceled via the specified cancellation token.</exception>
  public static BitmapSource AsFrozenBitmap(this RenderTargetBitmap renderTarget, CancellationToken token) {
    token.ThrowIfCancellationRequested();
    // A frozen RenderTargetBitmap is returned as the same instance, without copying.
    if (renderTarget.CanFreeze) {
      renderTarget.Freeze();
      return renderTarget;
    }
    return renderTarget.AsWriteableBitmap(token);
  }

  /// <summary>
  /// Converts a RenderTargetBitmap to a WriteableBitmap with optimized performance.
  /// </summary>
  /// <param name="renderTarget">The RenderTargetBitmap to convert.</param>
  /// <returns>A WriteableBitmap representation of the RenderTargetBitmap.</returns>
  /// <exception cref="OperationCanceledException">Thrown when the operation is canceled via the specified cancellation token.</exception>
  public static WriteableBitmap AsWriteableBitmap(this RenderTargetBitmap renderTarget, CancellationToken token) {
    int w = renderTarget.PixelWidth;
    int h = renderTarget.PixelHeight;
    // BitsPerPixel >> 3 gives bytes per pixel. For example, 200 px wide at 32 bpp gives a stride
    // of 800, and 150 rows give a buffer of 120000 bytes. This assumes whole-byte pixel formats.
    int stride = w * (renderTarget.Format.BitsPerPixel >> 3);
    int buffer = stride * h;

    // Cancellation is checked only before allocation; once the copy starts it runs to completion.
    token.ThrowIfCancellationRequested();

    // Create the WriteableBitmap with the matching pixel format
    WriteableBitmap wb = new(w, h, renderTarget.DpiX, renderTarget.DpiY, renderTarget.Format, null);

    // Lock the WriteableBitmap for write access.
    try {
      wb.Lock();

      // Copy the pixels from the RenderTargetBitmap to the WriteableBitmap's BackBuffer
      renderTarget.CopyPixels(new Int32Rect(0, 0, w, h), wb.BackBuffer, buffer, stride);

      // Invalidate the updated portion of the WriteableBitmap
      wb.AddDirtyRect(new Int32Rect(0, 0, w, h));
    } finally {
      // Unlock the WriteableBitmap after writing.
      wb.Unlock();
      // The bitmap is frozen even when the copy throws, since Unlock must always follow Lock, and
      // a frozen bitmap cannot be written again.
      wb.Freeze();
    }

    return wb;
  }
}
