// Stand-in for netDxf's layer table and polyline entities (the netDxf library is not served here):
// the members the CAD import reads from a drawing.
using System.Collections.Generic;
using netDxf.Tables;

namespace netDxf.Tables
{
    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace netDxf.Entities
{
    public abstract class EntityObject
    {
        public Layer Layer { get; set; }
    }

    public class Polyline2DVertex
    {
        public Polyline2DVertex(Vector2 position)
        {
            Position = position;
        }

        public Vector2 Position { get; set; }
    }

    /// <summary>
    /// A polyline in the drawing plane: a LWPOLYLINE, or a POLYLINE without the 3D flag.
    /// </summary>
    public class Polyline2D : EntityObject
    {
        public List<Polyline2DVertex> Vertexes { get; } = new List<Polyline2DVertex>();

        public bool IsClosed { get; set; }
    }

    /// <summary>
    /// A POLYLINE with the 3D flag (70 bit 8).
    /// </summary>
    public class Polyline3D : EntityObject
    {
        public List<Vector3> Vertexes { get; } = new List<Vector3>();

        public bool IsClosed { get; set; }
    }
}
