using ZaldeRex;
using ZaldeRex.Model.GeoObjects;

namespace LordeRel.Visuals
{
    /// <summary>
    /// Zone outline in world coordinates: an outer border, holes, and optionally the direction in
    /// which gas flows through the zone.
    /// </summary>
    public class GeoPolygon
    {
        public GeoPolygon(IList<GeoPointD> outerBorder)
        {
            OuterBorder = outerBorder;
        }

        public IList<GeoPointD> OuterBorder { get; }

        public IList<IList<GeoPointD>> InnerBorders { get; } = new List<IList<GeoPointD>>();

        /// <summary>
        /// Flow through the zone; its length is the length of the flow arrow. Null draws no arrow.
        /// </summary>
        public VectorD? FlowDirection { get; set; }

        /// <summary>
        /// Tail and tip of the flow arrow, centred on the middle of the outer border.
        /// </summary>
        public (GeoPointD First, GeoPointD Second) FlowPositionArrow
        {
            get
            {
                var cs = OuterBorder[0].CS;
                double x = OuterBorder.Average(p => p.ToCS(cs).X), y = OuterBorder.Average(p => p.ToCS(cs).Y);
                var half = FlowDirection ?? new VectorD(0, 0);
                return (new GeoPointD(x - half.X / 2, y - half.Y / 2, cs), new GeoPointD(x + half.X / 2, y + half.Y / 2, cs));
            }
        }

        public PtArrow PolyArrow() => new(FlowPositionArrow.First, FlowPositionArrow.Second);

        /// <summary>
        /// True when the outer border fits in a square whose side is the arrow plus the margin.
        /// </summary>
        public bool GeoPolygonIsEqualOrSmallerThanArrow(PtArrow arrow, double margin)
        {
            var cs = arrow[0].CS;
            var xs = OuterBorder.Select(p => p.ToCS(cs).X).ToList();
            var ys = OuterBorder.Select(p => p.ToCS(cs).Y).ToList();
            double size = arrow.Length + margin;
            return xs.Max() - xs.Min() <= size && ys.Max() - ys.Min() <= size;
        }
    }

    /// <summary>
    /// Arrow as six points: tail, two points along the shaft, tip, and the ends of both barbs.
    /// </summary>
    public class PtArrow : List<GeoPointD>
    {
        private PtArrow(IEnumerable<GeoPointD> points) : base(points) { }

        public PtArrow(GeoPointD tail, GeoPointD tip) : this(Create(tail, tip.ToCS(tail.CS))) { }

        private static IEnumerable<GeoPointD> Create(GeoPointD tail, GeoPointD tip)
        {
            double dx = tip.X - tail.X, dy = tip.Y - tail.Y;
            GeoPointD At(double along, double across) => new(tail.X + along * dx - across * dy, tail.Y + along * dy + across * dx, tail.CS);
            return [tail, At(1d / 3, 0), At(2d / 3, 0), tip, At(0.75, 0.15), At(0.75, -0.15)];
        }

        /// <summary>
        /// Length of the shaft, tail to tip.
        /// </summary>
        public double Length => Math.Sqrt(Math.Pow(this[3].X - this[0].X, 2) + Math.Pow(this[3].Y - this[0].Y, 2));

        public bool GeoPolylineHasLength(double length) => Length >= length;

        /// <summary>
        /// The same arrow in EPSG:3857, whose units are meters.
        /// </summary>
        public PtArrow ToMetersInCS() => new(this.Select(p => p.ToCS(eCoordinateSystem.EPSG3857)));
    }
}
