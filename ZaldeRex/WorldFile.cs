/*
 * Holds an image file name, four double pixel values, integer dimensions and a ULC point as
 * settable properties, and WorldFile implements IWorldFile with plain auto-properties.
 */
namespace ZaldeRex
{
    public class WorldFile : IWorldFile
    {
        public string ImageFileName { get; set; }
        public double XPixelWidth { get; set; }
        public double YPixelWidth { get; set; }
        public double XPixelHeight { get; set; }
        public double YPixelHeight { get; set; }
        /// <summary>
        /// Nothing checks the range here, so zero or negative sizes are kept as given.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public GeoPointD ULC { get; set; }
    }

    public interface IWorldFile
    {
        string ImageFileName { get; set; }
        double XPixelWidth { get; set; }
        double YPixelWidth { get; set; }
        double XPixelHeight { get; set; }
        double YPixelHeight { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        GeoPointD ULC { get; set; }
    }
}
