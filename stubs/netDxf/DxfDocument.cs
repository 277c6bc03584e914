// Stand-in for netDxf's DxfDocument and DxfVersion (the netDxf library is not served here). It reads
// ASCII DXF files: the $ACADVER version of the HEADER section, and the LWPOLYLINE and
// POLYLINE/VERTEX/SEQEND entities of the ENTITIES section with their layers. Binary DXF and all
// other entities are not read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace netDxf.Header
{
    /// <summary>
    /// The value is the number of the $ACADVER code AC10nn (AC1009 = 9, AC1015 = 15 ...); Unknown
    /// when a file has no readable version.
    /// </summary>
    public enum DxfVersion
    {
        Unknown = 0,
        AutoCad12 = 9,
        AutoCad13 = 12,
        AutoCad14 = 14,
        AutoCad2000 = 15,
        AutoCad2004 = 18,
        AutoCad2007 = 21,
        AutoCad2010 = 24,
        AutoCad2013 = 27,
        AutoCad2018 = 32
    }
}

namespace netDxf
{
    public class DrawingEntities
    {
        internal readonly List<Polyline2D> polylines2D = new List<Polyline2D>();
        internal readonly List<Polyline3D> polylines3D = new List<Polyline3D>();

        public IEnumerable<Polyline2D> Polylines2D => polylines2D;

        public IEnumerable<Polyline3D> Polylines3D => polylines3D;
    }

    public class DxfDocument
    {
        private readonly Dictionary<string, Layer> layers = new Dictionary<string, Layer>(StringComparer.OrdinalIgnoreCase);

        public DrawingEntities Entities { get; } = new DrawingEntities();

        /// <summary>
        /// Reads only the HEADER's $ACADVER; a file that is no ASCII DXF, or has no version,
        /// gives Unknown.
        /// </summary>
        public static DxfVersion CheckDxfFileVersion(string file)
        {
            List<KeyValuePair<int, string>> pairs;
            try
            {
                pairs = ReadPairs(file);
            }
            catch (FormatException)
            {
                return DxfVersion.Unknown;
            }

            for (int i = 0; i + 1 < pairs.Count; i++)
            {
                if (pairs[i].Key == 9 && pairs[i].Value == "$ACADVER")
                {
                    string code = pairs[i + 1].Value;
                    if (code.StartsWith("AC", StringComparison.OrdinalIgnoreCase)
                        && int.TryParse(code.Substring(2), NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)
                        && number > 1000)
                    {
                        return (DxfVersion)(number - 1000);
                    }
                    return DxfVersion.Unknown;
                }
                if (pairs[i].Key == 0 && pairs[i].Value == "ENDSEC")
                {
                    break;
                }
            }
            return DxfVersion.Unknown;
        }

        /// <summary>
        /// Throws FormatException when the file is not an ASCII DXF.
        /// </summary>
        public static DxfDocument Load(string file)
        {
            var doc = new DxfDocument();
            var pairs = ReadPairs(file);
            string section = null;
            Polyline2D heavy2D = null;
            Polyline3D heavy3D = null;

            int i = 0;
            while (i < pairs.Count)
            {
                var pair = pairs[i];
                if (pair.Key != 0)
                {
                    i++;
                    continue;
                }

                // Collect the codes of this entity up to the next group code 0.
                int start = ++i;
                while (i < pairs.Count && pairs[i].Key != 0)
                {
                    i++;
                }
                var codes = pairs.GetRange(start, i - start);

                if (pair.Value == "SECTION")
                {
                    section = Value(codes, 2);
                    continue;
                }
                if (pair.Value == "ENDSEC")
                {
                    section = null;
                    continue;
                }
                if (section != "ENTITIES")
                {
                    continue;
                }

                switch (pair.Value)
                {
                    case "LWPOLYLINE":
                        var lw = new Polyline2D { Layer = doc.GetLayer(codes), IsClosed = (Flags(codes) & 1) != 0 };
                        foreach (var c in codes)
                        {
                            if (c.Key == 10)
                            {
                                // Only codes 10 and 20 of each vertex are read. netDxf keeps the
                                // widths (40, 41) and the bulge (42) on its Polyline2DVertex, but
                                // this stub skips them, so arcs in a LWPOLYLINE come out as
                                // straight segments.
                                lw.Vertexes.Add(new Polyline2DVertex(new Vector2(Number(c), 0)));
                            }
                            else if (c.Key == 20 && lw.Vertexes.Count > 0)
                            {
                                var last = lw.Vertexes[lw.Vertexes.Count - 1];
                                last.Position = new Vector2(last.Position.X, Number(c));
                            }
                        }
                        doc.Entities.polylines2D.Add(lw);
                        break;
                    case "POLYLINE":
                        int flags = Flags(codes);
                        heavy2D = null;
                        heavy3D = null;
                        // Flag 8 marks a 3D polyline; 16 and 64 mark meshes, which are no lines.
                        if ((flags & 8) != 0)
                        {
                            heavy3D = new Polyline3D { Layer = doc.GetLayer(codes), IsClosed = (flags & 1) != 0 };
                        }
                        else if ((flags & (16 | 64)) == 0)
                        {
                            // This stub drops polyface and polygon meshes, while netDxf reads them
                            // into its PolyfaceMesh and PolygonMesh entities.
                            heavy2D = new Polyline2D { Layer = doc.GetLayer(codes), IsClosed = (flags & 1) != 0 };
                        }
                        break;
                    case "VERTEX":
                        double x = Number(codes, 10), y = Number(codes, 20), z = Number(codes, 30);
                        heavy3D?.Vertexes.Add(new Vector3(x, y, z));
                        // As with LWPOLYLINE, a VERTEX's bulge (code 42) is not read here.
                        heavy2D?.Vertexes.Add(new Polyline2DVertex(new Vector2(x, y)));
                        break;
                    case "SEQEND":
                        if (heavy3D != null)
                        {
                            doc.Entities.polylines3D.Add(heavy3D);
                        }
                        if (heavy2D != null)
                        {
                            doc.Entities.polylines2D.Add(heavy2D);
                        }
                        heavy2D = null;
                        heavy3D = null;
                        break;
                }
            }
            return doc;
        }

        private Layer GetLayer(List<KeyValuePair<int, string>> codes)
        {
            // Entities without a layer code lie on layer "0".
            string name = Value(codes, 8) ?? "0";
            if (!layers.TryGetValue(name, out Layer layer))
            {
                layer = new Layer(name);
                layers.Add(name, layer);
            }
            return layer;
        }

        private static List<KeyValuePair<int, string>> ReadPairs(string file)
        {
            var lines = File.ReadAllLines(file);
            var pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int code))
                {
                    throw new FormatException($"{file}, line {i + 1}: a DXF group code was expected.");
                }
                pairs.Add(new KeyValuePair<int, string>(code, lines[i + 1].Trim()));
            }
            return pairs;
        }

        private static string Value(List<KeyValuePair<int, string>> codes, int code)
        {
            foreach (var c in codes)
            {
                if (c.Key == code)
                {
                    return c.Value;
                }
            }
            return null;
        }

        private static int Flags(List<KeyValuePair<int, string>> codes)
        {
            int.TryParse(Value(codes, 70), NumberStyles.Integer, CultureInfo.InvariantCulture, out int flags);
            return flags;
        }

        private static double Number(KeyValuePair<int, string> code)
        {
            return double.Parse(code.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static double Number(List<KeyValuePair<int, string>> codes, int code)
        {
            string value = Value(codes, code);
            return value == null ? 0 : double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
