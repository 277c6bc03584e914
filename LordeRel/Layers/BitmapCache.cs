/*
 * Caches map tile bitmaps loaded from file in a linked list that runs from most to least recently
 * used, with every access under a lock on the list. A hit is moved to the front and returned as a
 * finished task. A miss loads and converts the bitmap on the thread pool, then adds it at the
 * front and trims the back to the capacity.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LordeRel.Layers
{
    /// <summary>
    /// Map tiles loaded from file, converted to a pixel format and frozen, keyed on file name and
    /// format. Holds at most the given number; the least recently used goes first.
    /// </summary>
    public class BitmapCache
    {
        private readonly int _capacity;
        private readonly LinkedList<(string Key, BitmapSource Bitmap)> _bitmaps = new();

        public BitmapCache(int capacity) => _capacity = capacity;

        public Task<BitmapSource> GetBitmapImageAsync(string fileName, PixelFormat pixelFormat)
        {
            // The file name and the format together make the key, e.g. "a.png|Bgra32".
            string key = fileName + "|" + pixelFormat;
            lock (_bitmaps)
            {
                var node = _bitmaps.First;
                while (node != null && node.Value.Key != key)
                    node = node.Next;
                if (node != null)
                {
                    _bitmaps.Remove(node);
                    _bitmaps.AddFirst(node);
                    return Task.FromResult(node.Value.Bitmap);
                }
            }
            return Task.Run(() =>
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(fileName));
                image.EndInit();
                BitmapSource bitmap = image.Format == pixelFormat ? image : new FormatConvertedBitmap(image, pixelFormat, null, 0);
                // A frozen bitmap can be used from threads other than the loading one.
                bitmap.Freeze();
                lock (_bitmaps)
                {
                    _bitmaps.AddFirst((key, bitmap));
                    // A capacity of 0 removes each new entry at once.
                    while (_bitmaps.Count > _capacity)
                        _bitmaps.RemoveLast();
                }
                return bitmap;
            });
        }
    }
}
