namespace TileServer
{
    /// <summary>
    /// Size of a map tile in pixels.
    /// </summary>
    public struct GSize
    {
        public GSize(long width, long height)
        {
            Width = width;
            Height = height;
        }

        public long Width { get; set; }

        public long Height { get; set; }

        public override string ToString() => $"{Width} x {Height}";
    }
}
