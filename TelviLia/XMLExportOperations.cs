/*
 * Serialises a collection of workplans to XML through a writer the caller supplies. Save hands the
 * writer to WriteXML, which opens the WorkplanData root and declares its namespaces.
 * WriteWorkplanData then writes the header fields and loops over the workplans. WriteWorkplan
 * writes each workplan and loops over its actions, and WriteWorkplanAction writes the fields every
 * action has, followed by one payload element chosen by the action descriptor. The methods keep no
 * state of their own, so the output is a depth-first walk of the data, and each element is closed
 * in the method that opened it.
 */
using System;
using System.Text;
using System.Xml;
using ZaldeRex;
using ZaldeRex.Operations;
using static ZaldeRex.WorkplanAction;
using Enums = ZaldeRex.Enums;

namespace TelviLia
{
    public static class XMLExportOperations
    {
        /// <summary>
        /// Two-space indentation and UTF-8 encoding, for writers that callers create with
        /// XmlWriter.Create. The methods here write to whatever writer they are given and do not
        /// apply these settings themselves. The encoding only takes effect when the writer wraps a
        /// stream or file, not a TextWriter.
        /// </summary>
        public static readonly XmlWriterSettings Settings = new XmlWriterSettings()
        {
            Indent = true,
            IndentChars = "  ",
            Encoding = Encoding.UTF8
        };

        /// <summary>
        /// Public entry point. The writer stays owned by the caller: nothing here flushes or closes
        /// it, so the caller must do that before reading the output.
        /// </summary>
        public static void Save(XmlWriter writer, IWorkplanData workplanData)
        {
            WriteXML(writer, workplanData);
        }

        /// <summary>
        /// Writes the single root element. Attributes must be written before any child content, so
        /// the namespace declarations come ahead of the call to WriteWorkplanData.
        /// </summary>
        private static void WriteXML(XmlWriter writer, IWorkplanData workplanData)
        {
            writer.WriteStartElement("WorkplanData");

            // Declares the gml prefix on the root. The gml:pos elements written later for pipeline
            // trajectories resolve that prefix from this declaration.
            writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
            writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
            writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            // The data elements themselves are in no namespace, so the schema is attached with
            // noNamespaceSchemaLocation rather than schemaLocation.
            writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IreneOperations.xsd");

            WriteWorkplanData(writer, workplanData);
            writer.WriteEndElement();
        }

        private static void WriteWorkplanData(XmlWriter writer, IWorkplanData workplanData)
        {
            // The format version is a fixed literal and is not taken from the data.
            writer.WriteElementString("Version", "7.0");
            writer.WriteElementString("Name", workplanData.Name);
            writer.WriteElementString("Comments", workplanData.Comments);

            writer.WriteStartElement("Timestamp");
            // DateTime.Now records the local time of the export, so two exports of identical data
            // differ in this element.
            writer.WriteValue(DateTime.Now);
            writer.WriteEndElement();

            // An empty Workplans collection still writes an empty Workplans element.
            writer.WriteStartElement("Workplans");
            foreach (IWorkplan workplan in workplanData.Workplans)
            {
                writer.WriteStartElement("Workplan");
                WriteWorkplan(writer, workplan);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteWorkplan(XmlWriter writer, IWorkplan workplan)
        {
            // The element named Id carries the workplan's Code property, not a separate
            // identifier.
            writer.WriteElementString("Id", workplan.Code);
            writer.WriteElementString("Name", workplan.Name);
            writer.WriteElementString("Comments", workplan.Comments);

            writer.WriteStartElement("StartDate");
            writer.WriteValue(workplan.StartDate);
            writer.WriteEndElement();

            writer.WriteStartElement("Duration");
            writer.WriteValue(workplan.Duration);
            writer.WriteEndElement();

            // Status is written as the text returned by its ToString().
            writer.WriteElementString("Status", workplan.Status.ToString());

            // Parent is optional. Without a parent, or when a value is blank, Municipality and
            // NomPresId are left out entirely, so readers must treat both as optional.
            if (workplan.Parent != null)
            {
                if (!string.IsNullOrWhiteSpace(workplan.Parent.Municipality))
                {
                    writer.WriteElementString("Municipality", workplan.Parent.Municipality);
                }

                if (!string.IsNullOrWhiteSpace(workplan.Parent.NomPresId))
                {
                    writer.WriteElementString("NomPresId", workplan.Parent.NomPresId);
                }
            }

            // Location groups the centre point and the radius. The radius is the Radius_m value
            // written as is, with no conversion.
            writer.WriteStartElement("Location");

            writer.WriteStartElement("Centre");
            XmlExport.WriteGeoPoint(writer, workplan.Position);
            writer.WriteEndElement();

            writer.WriteStartElement("Radius");
            writer.WriteValue(workplan.Radius_m);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Actions are written in the order the collection yields them, each wrapped in its own
            // Action element.
            writer.WriteStartElement("Actions");
            foreach (IWorkplanAction workplanAction in workplan.Actions)
            {
                writer.WriteStartElement("Action");
                WriteWorkplanAction(writer, workplanAction);
                writer.WriteEndElement(); // Action
            }
            writer.WriteEndElement(); // Actions
        }

        /// <summary>
        /// Writes the fields every action has, then at most one payload element whose name and
        /// content depend on the descriptor Ad.
        /// </summary>
        private static void WriteWorkplanAction(XmlWriter writer, IWorkplanAction workplanAction)
        {

            // The asset reference is skipped when blank. The element name is Assetid, with a
            // lower-case id, and readers must match it exactly.
            if (!string.IsNullOrWhiteSpace(workplanAction.AssetId))
            {
                writer.WriteElementString("Assetid", workplanAction.AssetId);
            }

            writer.WriteStartElement("AssetCoordinate");
            XmlExport.WriteGeoPoint(writer, workplanAction.Position);
            writer.WriteEndElement();

            writer.WriteStartElement("ScheduledAt");
            writer.WriteValue(workplanAction.ScheduledAt);
            writer.WriteEndElement();

            writer.WriteStartElement("Persistent");
            writer.WriteValue(workplanAction.Persistent);
            writer.WriteEndElement();

            // Each case casts ActionData to the type that descriptor expects. Direct casts unbox,
            // so the boxed value must be exactly that type: an int boxed where a double is
            // expected, or a null, throws instead of being converted. Descriptors not listed fall
            // to default and write only the common fields.
            switch (workplanAction.Ad)
            {
                case Enums.eActionDescriptor.SetStationState:
                    writer.WriteElementString("StationState", XmlExport.StationStateToString((Enums.eStationState)workplanAction.ActionData));
                    break;
                case Enums.eActionDescriptor.SetStationSetPoint:
                    writer.WriteStartElement("StationPressure");
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetStationMaxCapacity:
                    writer.WriteStartElement("StationCapacity");
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetPipelineMainState:
                    writer.WriteElementString("MainState", XmlExport.PipelineStateToString((Enums.ePipelineState)workplanAction.ActionData));
                    break;
                case Enums.eActionDescriptor.SetValveState:
                    writer.WriteStartElement("ValveState");
                    // The valve state is reduced to a boolean: true only for Open, and every other
                    // state, such as Closed, becomes false.
                    writer.WriteValue((Enums.eValveState)workplanAction.ActionData == Enums.eValveState.Open);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetSmallCustomerState:
                    writer.WriteStartElement("ConsumerState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetSmallCustomerDemand:
                    writer.WriteStartElement("ConsumerDemand");
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetLargeCustomerState:
                    writer.WriteStartElement("ProfileConsumerState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetLargeCustomerDemand:
                    writer.WriteStartElement("ProfileConsumerDemand");
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetGasbagState:
                    writer.WriteStartElement("GasbagState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SetBypassState:
                    writer.WriteStartElement("BypassState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.BuildBypass:
                    writer.WriteStartElement("BypassBuild");
                    // Structured payloads use as, so a null or mismatched ActionData does not
                    // throw. It leaves an empty BypassBuild element instead.
                    var d2 = workplanAction.ActionData as BypassBuildData;
                    if (d2 != null)
                    {
                        writer.WriteStartElement("NodeB");
                        XmlExport.WriteGeoPoint(writer, d2.NodeB);
                        writer.WriteEndElement();

                        writer.WriteStartElement("MatDiam");
                        // Material and diameter are written by their Name only.
                        writer.WriteValue(d2.MatDiam.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Length");
                        writer.WriteValue(d2.L_m);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.Leak:
                    writer.WriteStartElement("LeakBuild");
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.SplitPipeline:
                    writer.WriteStartElement("SplitPipeline");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.ConstructStation:
                    writer.WriteStartElement("ConstructStation");
                    var d3 = workplanAction.ActionData as ConstructStationData;
                    if (d3 != null)
                    {
                        // Id is optional and skipped when blank, while P and Q are always written
                        // when the data object is present.
                        if (!string.IsNullOrWhiteSpace(d3.Id))
                        {
                            writer.WriteStartElement("Id");
                            writer.WriteValue(d3.Id);
                            writer.WriteEndElement();
                        }
                        writer.WriteStartElement("P");
                        writer.WriteValue(d3.P_Pa);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Q");
                        writer.WriteValue(d3.Q_m3h);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement(); // ConstructStation
                    break;
                case Enums.eActionDescriptor.ConstructValve:
                    writer.WriteStartElement("ConstructValve");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case Enums.eActionDescriptor.ConstructConsumer:
                    writer.WriteStartElement("ConstructConsumer");
                    // Same pattern as ConstructStation: the wrapper is always written, and its
                    // children only when ActionData has the expected type.
                    var d4 = workplanAction.ActionData as ConstructConsumerData;
                    if (d4 != null)
                    {
                        if (!string.IsNullOrWhiteSpace(d4.Id))
                        {
                            writer.WriteStartElement("Id");
                            writer.WriteValue(d4.Id);
                            writer.WriteEndElement();
                        }
                        writer.WriteStartElement("LCdef");
                        writer.WriteValue(d4.LCdef.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Q");
                        writer.WriteValue(d4.Q_m3h);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement(); // ConstructConsumer
                    break;
                case Enums.eActionDescriptor.ConstructProfileConsumer:
                    writer.WriteStartElement("ConstructProfileConsumer");
                    var d5 = workplanAction.ActionData as ConstructProfileConsumerData;
                    if (d5 != null)
                    {
                        if (!string.IsNullOrWhiteSpace(d5.Id))
                        {
                            writer.WriteStartElement("Id");
                            writer.WriteValue(d5.Id);
                            writer.WriteEndElement();
                        }
                        // Both consumer definitions are written by Name only, followed by the
                        // Peak_m3h and SYC_m3y values.
                        writer.WriteStartElement("LCdef");
                        writer.WriteValue(d5.LCdef.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("PCdef");
                        writer.WriteValue(d5.PCdef.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Peak");
                        writer.WriteValue(d5.Peak_m3h);
                        writer.WriteEndElement();

                        writer.WriteStartElement("SYC");
                        writer.WriteValue(d5.SYC_m3y);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement(); // ConstructProfileConsumer
                    break;
                case Enums.eActionDescriptor.ConstructPipeline:
                    writer.WriteStartElement("ConstructPipeline");
                    var d6 = workplanAction.ActionData as ConstructPipelineData;
                    if (d6 != null)
                    {
                        if (!string.IsNullOrWhiteSpace(d6.Id))
                        {
                            writer.WriteStartElement("Id");
                            writer.WriteValue(d6.Id);
                            writer.WriteEndElement();
                        }
                        writer.WriteStartElement("Trajectory");
                        // Points are written one after another inside Trajectory, as gml:pos in the
                        // coordinate system of the first point, whose srsName goes once onto
                        // Trajectory. An empty trajectory gives an empty element.
                        if (d6.Trajectory.Count > 0)
                            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(d6.Trajectory[0].CS));
                        foreach (var point in d6.Trajectory)
                        {
                            // Each point is wrapped in a one-element array and formatted with the
                            // first point's CS, even if its own CS differs. The gml prefix, given
                            // with a null namespace, is resolved from the declaration WriteXML put
                            // on the root, so this must run inside that root.
                            writer.WriteElementString("gml", "pos", null, XmlExport.CoordinatesToString(new[] { point }, d6.Trajectory[0].CS));
                        }
                        writer.WriteEndElement();

                        writer.WriteStartElement("MatDiam");
                        writer.WriteValue(d6.MatDiam.Name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("L");
                        writer.WriteValue(d6.L_m);
                        writer.WriteEndElement();

                        // Consumers is left out when the list is empty. Each entry writes SCdef
                        // and N as flat siblings with no wrapper per entry, so readers pair them
                        // by order: two entries give SCdef, N, SCdef, N.
                        if (d6.Consumers.Count > 0)
                        {
                            writer.WriteStartElement("Consumers");
                            foreach (var consumer in d6.Consumers)
                            {
                                writer.WriteStartElement("SCdef");
                                writer.WriteValue(consumer.Item1.Name);
                                writer.WriteEndElement();

                                writer.WriteStartElement("N");
                                writer.WriteValue(consumer.Item2);
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement(); // ConstructPipeline
                    break;
                default:
                    break;
            }
        }
    }
}
