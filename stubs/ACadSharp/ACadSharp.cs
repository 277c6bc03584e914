// Plain stand-in for the ACadSharp library, which no package registry serves. Reading the binary
// DWG format needs that library, so DwgReader.Read reports that DWG files can't be read here; the
// entity types hold only the members the CAD import names.
using System;
using System.Collections.Generic;
using System.IO;
using ACadSharp.Entities;
using ACadSharp.Tables;

namespace ACadSharp
{
    public struct XY
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct XYZ
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class CadDocument
    {
        public List<Entity> Entities { get; } = new List<Entity>();
    }
}

namespace ACadSharp.Tables
{
    public class Layer
    {
        public string Name { get; set; }
    }
}

namespace ACadSharp.Entities
{
    public abstract class Entity
    {
        public Layer Layer { get; set; }
    }

    public class LwPolyline : Entity
    {
        public class Vertex
        {
            public XY Location { get; set; }
        }

        public List<Vertex> Vertices { get; } = new List<Vertex>();

        public bool IsClosed { get; set; }
    }

    public class Vertex3D
    {
        public XYZ Location { get; set; }
    }

    public class Polyline2D : Entity
    {
        public List<Vertex3D> Vertices { get; } = new List<Vertex3D>();

        public bool IsClosed { get; set; }
    }

    public class Polyline3D : Entity
    {
        public List<Vertex3D> Vertices { get; } = new List<Vertex3D>();

        public bool IsClosed { get; set; }
    }
}

namespace ACadSharp.IO
{
    public static class DwgReader
    {
        public static CadDocument Read(Stream stream)
        {
            throw new NotSupportedException("DWG files can't be read here: the DWG reader (ACadSharp) is not available. Save the drawing as DXF and import that.");
        }
    }
}
