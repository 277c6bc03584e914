// Stand-in for EGIS.ShapeFileLib (not served by any package registry): the shapefile writer the
// ESRI exporters call. It writes real ESRI .shp, .shx and .dbf files (points and one-part polylines).
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace EGIS.ShapeFileLib
{
    /// <summary>Geometry kind of a shapefile; the values are those of the ESRI format.</summary>
    public enum ShapeType
    {
        Point = 1,
        PolyLine = 3,
    }

    /// <summary>dBase field kinds; the values are the type letters of the .dbf header.</summary>
    public enum DbfFieldType
    {
        Character = 'C',
        Number = 'N',
        Numeric = 'N',
        FloatingPoint = 'F',
        Float = 'F',
        Logical = 'L',
        Date = 'D',
    }

    /// <summary>One column of the attribute table.</summary>
    public struct DbfFieldDesc
    {
        public string FieldName;
        public DbfFieldType FieldType;
        public int FieldLength;
        public int DecimalCount;
    }

    /// <summary>A point in the coordinates of the file.</summary>
    public struct PointD
    {
        public double X;
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Writes one shapefile (name.shp, name.shx, name.dbf in a folder) record by record; the headers,
    /// which hold the record count, lengths and bounding box, are written on Close.
    /// </summary>
    public sealed class ShapeFileWriter : IDisposable
    {
        private const int HeaderLength = 100;

        // Latin-1: the bytes of code page 1252 for all but 0x80-0x9F; the .dbf says 1252 (0x57).
        private static readonly Encoding TextEncoding = Encoding.GetEncoding(28591);

        private readonly ShapeType shapeType;
        private readonly DbfFieldDesc[] fields;
        private readonly short recordLength;
        private FileStream shp, shx, dbf;
        private int recordCount;
        private double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;

        private ShapeFileWriter(string path, string name, ShapeType shapeType, DbfFieldDesc[] fieldDescs)
        {
            this.shapeType = shapeType;
            fields = (DbfFieldDesc[])fieldDescs.Clone();
            recordLength = 1;
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].FieldType == DbfFieldType.Logical) fields[i].FieldLength = 1;
                else if (fields[i].FieldType == DbfFieldType.Date) fields[i].FieldLength = 8;
                if (fields[i].FieldLength <= 0 || fields[i].FieldLength > 254)
                    throw new ArgumentException("Field " + fields[i].FieldName + " has a length out of 1..254");
                recordLength += (short)fields[i].FieldLength;
            }

            string basePath = Path.Combine(path, name);
            shp = new FileStream(basePath + ".shp", FileMode.Create, FileAccess.Write);
            shx = new FileStream(basePath + ".shx", FileMode.Create, FileAccess.Write);
            dbf = new FileStream(basePath + ".dbf", FileMode.Create, FileAccess.Write);
            shp.Write(new byte[HeaderLength], 0, HeaderLength);
            shx.Write(new byte[HeaderLength], 0, HeaderLength);
            WriteDbfHeader();
        }

        /// <summary>Creates path\name.shp, .shx and .dbf, overwriting files of those names.</summary>
        public static ShapeFileWriter CreateWriter(string path, string name, ShapeType shapeType, DbfFieldDesc[] fieldDescs)
        {
            return new ShapeFileWriter(path, name, shapeType, fieldDescs);
        }

        /// <summary>
        /// Adds one shape of the first numPoints points (a point takes the first one) and its
        /// attribute values, given as text in the order of the field descriptions.
        /// </summary>
        public void AddRecord(PointD[] points, int numPoints, string[] fieldData)
        {
            if (shp == null) throw new ObjectDisposedException(nameof(ShapeFileWriter));
            if (numPoints < 1 || numPoints > points.Length) throw new ArgumentOutOfRangeException(nameof(numPoints));
            if (fieldData.Length != fields.Length) throw new ArgumentException("One value per field is needed", nameof(fieldData));

            var content = new MemoryStream();
            var w = new BinaryWriter(content);
            w.Write((int)shapeType);
            if (shapeType == ShapeType.Point)
            {
                w.Write(points[0].X);
                w.Write(points[0].Y);
                Extend(points[0]);
            }
            else
            {
                double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
                for (int i = 0; i < numPoints; i++)
                {
                    x0 = Math.Min(x0, points[i].X); y0 = Math.Min(y0, points[i].Y);
                    x1 = Math.Max(x1, points[i].X); y1 = Math.Max(y1, points[i].Y);
                    Extend(points[i]);
                }
                w.Write(x0); w.Write(y0); w.Write(x1); w.Write(y1);
                w.Write(1);          // parts
                w.Write(numPoints);
                w.Write(0);          // first point of the one part
                for (int i = 0; i < numPoints; i++)
                {
                    w.Write(points[i].X);
                    w.Write(points[i].Y);
                }
            }
            w.Flush();

            recordCount++;
            int offsetWords = (int)(shp.Position / 2);
            int contentWords = (int)(content.Length / 2);
            WriteBigEndian(shx, offsetWords);
            WriteBigEndian(shx, contentWords);
            WriteBigEndian(shp, recordCount);
            WriteBigEndian(shp, contentWords);
            content.WriteTo(shp);

            WriteDbfRecord(fieldData);
        }

        /// <summary>Writes the headers and closes the three files.</summary>
        public void Close()
        {
            if (shp == null) return;
            if (recordCount == 0) xMin = yMin = xMax = yMax = 0;
            WriteShapeHeader(shp);
            WriteShapeHeader(shx);
            dbf.WriteByte(0x1A);
            dbf.Position = 4;
            dbf.Write(BitConverter.GetBytes(recordCount), 0, 4);
            shp.Dispose(); shx.Dispose(); dbf.Dispose();
            shp = shx = dbf = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void Extend(PointD p)
        {
            xMin = Math.Min(xMin, p.X); yMin = Math.Min(yMin, p.Y);
            xMax = Math.Max(xMax, p.X); yMax = Math.Max(yMax, p.Y);
        }

        private void WriteShapeHeader(FileStream file)
        {
            int lengthWords = (int)(file.Length / 2);
            file.Position = 0;
            WriteBigEndian(file, 9994);
            for (int i = 0; i < 5; i++) WriteBigEndian(file, 0);
            WriteBigEndian(file, lengthWords);
            var w = new BinaryWriter(file);
            w.Write(1000);
            w.Write((int)shapeType);
            w.Write(xMin); w.Write(yMin); w.Write(xMax); w.Write(yMax);
            for (int i = 0; i < 4; i++) w.Write(0.0);   // Z and M ranges
            w.Flush();
        }

        private static void WriteBigEndian(Stream s, int value)
        {
            s.WriteByte((byte)(value >> 24));
            s.WriteByte((byte)(value >> 16));
            s.WriteByte((byte)(value >> 8));
            s.WriteByte((byte)value);
        }

        private void WriteDbfHeader()
        {
            var w = new BinaryWriter(dbf);
            DateTime today = DateTime.Today;
            w.Write((byte)3);
            w.Write((byte)(today.Year - 1900));
            w.Write((byte)today.Month);
            w.Write((byte)today.Day);
            w.Write(0);                                   // record count, set on Close
            w.Write((short)(32 + 32 * fields.Length + 1));
            w.Write(recordLength);
            w.Write(new byte[17]);
            w.Write((byte)0x57);                          // language driver: code page 1252
            w.Write(new byte[2]);
            foreach (DbfFieldDesc f in fields)
            {
                var fieldName = new byte[11];
                byte[] nameBytes = Encoding.ASCII.GetBytes(f.FieldName ?? "");
                Array.Copy(nameBytes, fieldName, Math.Min(10, nameBytes.Length));
                w.Write(fieldName);
                w.Write((byte)f.FieldType);
                w.Write(0);
                w.Write((byte)f.FieldLength);
                w.Write((byte)f.DecimalCount);
                w.Write(new byte[14]);
            }
            w.Write((byte)0x0D);
            w.Flush();
        }

        private void WriteDbfRecord(string[] fieldData)
        {
            var record = new StringBuilder(recordLength);
            record.Append(' ');                           // not deleted
            for (int i = 0; i < fields.Length; i++)
            {
                string value = fieldData[i] ?? "";
                int width = fields[i].FieldLength;
                switch (fields[i].FieldType)
                {
                    case DbfFieldType.Number:
                    case DbfFieldType.FloatingPoint:
                        record.Append(FormatNumber(value, width, fields[i].DecimalCount));
                        break;
                    case DbfFieldType.Logical:
                        record.Append(FormatLogical(value));
                        break;
                    case DbfFieldType.Date:
                        DateTime date;
                        record.Append(DateTime.TryParse(value, out date) ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : new string(' ', 8));
                        break;
                    default:
                        record.Append(value.Length > width ? value.Substring(0, width) : value.PadRight(width));
                        break;
                }
            }
            byte[] bytes = TextEncoding.GetBytes(record.ToString());
            dbf.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Numbers come as text of the current culture; the file holds them right-aligned with a
        /// decimal point. Decimals give way to fit the width; a value that still doesn't fit is
        /// written as asterisks, as dBase does, and one that isn't a number as blanks.
        /// </summary>
        private static string FormatNumber(string value, int width, int decimals)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                && !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return new string(' ', width);
            if (double.IsNaN(number) || double.IsInfinity(number)) return new string(' ', width);
            for (int d = decimals; d >= 0; d--)
            {
                string text = number.ToString("F" + d, CultureInfo.InvariantCulture);
                if (text.Length <= width) return text.PadLeft(width);
            }
            return new string('*', width);
        }

        private static char FormatLogical(string value)
        {
            switch (value.Trim().ToUpperInvariant())
            {
                case "TRUE": case "T": case "Y": case "YES": case "1": return 'T';
                case "FALSE": case "F": case "N": case "NO": case "0": return 'F';
                default: return '?';
            }
        }
    }
}
