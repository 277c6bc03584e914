/*
 * Writes grid data to XML in three forms. Hourly subgrid results go into a writer the caller
 * supplies. The grid's post-its and a coordinate trail each go into a newly created file. Every
 * root element declares the GML and XLink namespace prefixes, and the post-it and trail files
 * write a Version element first. The file-writing Save methods create or overwrite the target
 * file, open it without sharing, and dispose the writer and stream when done.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Linq;

namespace TelviLia.ImportExport
{
    /// <summary>
    /// Export der Ergebnisse für die Gasstundenwerte 
    /// erzeugte xml-Datei kann in der Trasse importiert werden.
    /// </summary>
    public static class XmlExportHourlyResults
    {
        /// <summary>
        /// XML-Einstellungen für den <see cref="TelviLia.ImportExport.XmlExportHourlyResults"/> speichern
        /// </summary>
        public static readonly XmlWriterSettings Settings = new()
        {
            Indent = true,
            IndentChars = "  ",
            Encoding = Encoding.UTF8
        };

        /// <summary>
        /// The caller owns the writer: it is neither created nor disposed here, so the caller must
        /// close it after this returns.
        /// </summary>
        public static void Save(XmlWriter writer, IList<ISubGrid> subGrids, DateTime timeStamp)
        {
            WriteXML(writer, subGrids, timeStamp);
        }

        static void WriteXML(XmlWriter writer, IList<ISubGrid> subGrids, DateTime timeStamp)
        {
            writer.WriteStartElement("GridResults");
            // GML - Namespace
            writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");

            // XLink - Namespace
            writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");

            // XSI - Namespace
            writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");

            // Location
            writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IUF_XML.xsd");

            // For each subgrid, the result's Comment is replaced with the municipality, or with
            // NomPresId when the municipality is blank. Its TimeStamp is replaced with the export
            // timestamp. Both are restored in the finally block, so the subgrid keeps its original
            // values even if writing throws.
            foreach (var subGrid in subGrids)
            {
                ISubGridResult subGridResult = subGrid.Result;
                string resultComment = subGridResult.Comment;
                DateTime resultts = subGridResult.TimeStamp;
                try
                {
                    subGridResult.Comment = string.IsNullOrWhiteSpace(subGrid.Municipality) ? subGrid.NomPresId : subGrid.Municipality;
                    subGridResult.TimeStamp = timeStamp;


                    writer.WriteStartElement("CapacityResult");
                    writer.WriteEndElement();
                }
                finally
                {
                    subGridResult.Comment = resultComment;
                    subGridResult.TimeStamp = resultts;
                }
            }

            writer.WriteEndElement();
        }
    }

    public static class XMLExportPostIts
    {
        public static void Save(string fileName, IGrid grid)
        {
            using FileStream fs = new(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            using XmlWriter writer = XmlWriter.Create(fs, XmlExport.Settings);
            {
                // Root element
                writer.WriteStartElement("PostIts");

                // GML - Namespace
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");

                // XLink - Namespace
                writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");

                writer.WriteElementString("Version", XSDVersion.version53.ToString());

                // One PostIt element is written per post-it, in the grid's order, with contents
                // written for schema version 53.
                foreach (var item in grid.PostIts)
                {
                    writer.WriteStartElement("PostIt");
                    XmlExport.WritePostIt(writer, XSDVersion.version53, item);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }

    public static class XMLExportTrail
    {
        /// <summary>
        /// Every point is projected into the coordinate system of the first point, which is also
        /// written as srsName. An empty trail makes First throw InvalidOperationException before
        /// the file is created.
        /// </summary>
        public static void Save(string fileName, IList<GeoPointD> trail)
        {
            // for storing the Trail, we need a fixed coordinate system
            eCoordinateSystem cs = trail.First().CS;

            using FileStream fs = new(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            using XmlWriter writer = XmlWriter.Create(fs, XmlExport.Settings);
            {
                // Root element
                writer.WriteStartElement("Trail");

                // GML - Namespace
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");

                // XLink - Namespace
                writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");

                writer.WriteElementString("Version", XSDVersion.version50.ToString());

                writer.WriteStartElement("Trajectory");

                writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(cs));

                // Write Trail as list of X/Y values
                StringBuilder csv = new();
                // The separator is empty before the first pair and a space after it, so two points
                // give "x1 y1 x2 y2" with no leading or trailing blank.
                string blankStr = string.Empty;
                foreach (GeoPointD point in trail)
                {
                    csv.Append(blankStr);
                    GeoPointD ptInCS = point.ToCS(cs);
                    // XmlConvert formats the doubles independently of culture, so a locale's
                    // decimal comma cannot break the space-separated list.
                    csv.AppendFormat("{0} {1}", XmlConvert.ToString(ptInCS.X), XmlConvert.ToString(ptInCS.Y));
                    blankStr = " ";
                }
                writer.WriteElementString("gml", "posList", null, csv.ToString());

                writer.WriteEndElement();
            }
        }

    }
}
