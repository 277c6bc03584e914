// Stand-in for GMap.NET.Core (no net48 package served): the coordinate and size types of map tiles
// that the program's world files take and give.
namespace GMap.NET
{
    /// <summary>A geographic position in degrees.</summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    /// <summary>A size in pixels.</summary>
    public struct GSize
    {
        public GSize(long width, long height)
        {
            Width = width;
            Height = height;
        }

        public long Width { get; set; }
        public long Height { get; set; }
    }

    /// <summary>A point in pixels or a tile index.</summary>
    public struct GPoint
    {
        public GPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public long X { get; set; }
        public long Y { get; set; }
    }
}
