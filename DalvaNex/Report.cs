/*
 * Writes the network data of one subgrid to an Excel SpreadsheetML workbook at FileName, with one
 * worksheet for each report section that is switched on. Export first gives the thread a culture
 * that writes numbers with '.' decimals. It then asks the subgrid for the selected pipelines,
 * consumers, stations, valves and height nodes, and writes a summary worksheet as literal strings,
 * with a hyperlink to each enabled section. Each detail worksheet is built as a small tree of the
 * nested XMLElement type and written as soon as it is complete. The workbook's sheet order
 * therefore follows the order of the if blocks. Set the boolean options before calling Export; the
 * Progress setter reports each stage to an optional status label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.IO;
using DalvaNex.Properties;

namespace DalvaNex
{
    /// <summary>
    /// Holds the choices for one report export: which selection to use, which worksheets to produce
    /// and where to write the file. Export reads these properties and does not change them, so one
    /// instance can be exported several times with the same settings.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Passed to SubGrid.GetSelection together with SelectionInside. These two values decide
        /// which pipelines, consumers, stations, valves and height nodes the selection-based sheets
        /// receive.
        /// </summary>
        public bool UseFence { get; set; }
        /// <summary>
        /// Second selection argument for GetSelection. The constructor sets it to true, so a fresh
        /// Report asks for the inside of the fence when UseFence is switched on.
        /// </summary>
        public bool SelectionInside { get; set; }
        /// <summary>
        /// Controls the eight summary worksheets written at the end of Export and the hyperlinks in
        /// the left column of the summary sheet. It is the only section flag the constructor turns
        /// on.
        /// </summary>
        public bool ExportNetSettings { get; set; }
        public bool ExportCalculationSettings { get; set; }
        public bool ExportMains { get; set; }
        public bool ExportStations { get; set; }
        public bool ExportValves { get; set; }
        public bool ExportRegulators { get; set; }
        public bool ExportDefSmallCustomers { get; set; }
        public bool ExportDefLargeCustomers { get; set; }
        /// <summary>
        /// Controls a sheet filled from subGrid.materials, which is the whole material list and not
        /// the fence selection.
        /// </summary>
        public bool ExportMaterials { get; set; }
        public bool ExportLargeConsumers { get; set; }
        public bool ExportProfileConsumers { get; set; }
        public bool ExportHeightNodes { get; set; }
        /// <summary>
        /// Only affects the mains worksheet. When true, every extra small customer of a pipeline
        /// repeats all pipeline columns. When false, each extra row holds just the customer name
        /// and count.
        /// </summary>
        public bool ExportDuplicateMains { get; set; }
        /// <summary>
        /// Opened with File.CreateText, so an existing file with this name is overwritten. The same
        /// path is also printed on the summary sheet beside the resource label for it.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Optional status label for progress messages. When it is null, the Progress setter does
        /// nothing and the export runs without feedback.
        /// </summary>
        public ToolStripStatusLabel LabelProgress { get; set; }

        /// <summary>
        /// Write-only helper used as a progress hook. Each section of Export assigns a resource
        /// message here before it starts its work.
        /// </summary>
        private string Progress
        {
            set
            {
                if (LabelProgress != null)
                {
                    LabelProgress.Text = value;
                    // Export runs synchronously on the calling thread. Pumping the message queue
                    // here lets the label repaint between sections instead of only after the whole
                    // file is written.
                    Application.DoEvents();
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Default state: no fence, inside selection, only the network summary sheets on, an empty
        /// file name and no progress label. A caller must set FileName before Export, because
        /// CreateText cannot open an empty path.
        /// </summary>
        public Report()
        {
            this.UseFence = false;
            this.SelectionInside = true;
            this.ExportNetSettings = true;
            this.ExportCalculationSettings = false;
            this.ExportMains = false;
            this.ExportStations = false;
            this.ExportValves = false;
            this.ExportRegulators = false;
            this.ExportDefSmallCustomers = false;
            this.ExportDefLargeCustomers = false;
            this.ExportMaterials = false;
            this.ExportLargeConsumers = false;
            this.ExportProfileConsumers = false;
            this.ExportHeightNodes = false;
            this.ExportDuplicateMains = false;
            this.FileName = String.Empty;
            this.LabelProgress = null;
        }
        #endregion

        /// <summary>
        /// Opens the report dialog modally over the subgrids of ViewInterface.MyGrid, with this
        /// instance handed to the form. ShowDialog blocks until the form closes, and the using
        /// block disposes the form afterwards.
        /// </summary>
        public void ShowForm()
        {
            using (ReportForm rf = new ReportForm())
            {
                rf.subGrids = ViewInterface.MyGrid.SubGrids;
                rf.Rapportage = this;
                rf.ShowDialog();
            }
        }

        /// <summary>
        /// Produces the whole workbook for one subgrid in a single pass. The summary sheet comes
        /// first, then detail sheets in this order: mains, stations, valves, regulators, small and
        /// large customer definitions, materials, large consumers, profile consumers, height nodes,
        /// calculation settings, and the eight network summary sheets. A failure while writing is
        /// shown in a message box and is not rethrown. The thread culture is restored in every
        /// case.
        /// </summary>
        public void Export(SubGrid subGrid)
        {
            // One timestamp serves three places: the Created and LastSaved properties and the date
            // cell in row 5. The pattern gives the year-month-dayThour:minute:second shape that
            // SpreadsheetML DateTime data uses.
            string dayStr = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss");
            string currentCulture = Thread.CurrentThread.CurrentCulture.Name;
            // Kept so the finally block can put back the caller's culture. The change made below
            // is visible to everything running on this thread until then.
            CultureInfo oldCi = Thread.CurrentThread.CurrentCulture;
            try
            {
                // A culture built from the current name is writable, unlike the shared
                // CurrentCulture instance. That lets its number format be changed here, and later
                // lets XMLCell(double) set NaNSymbol on it. Forcing '.' as decimal and ',' as
                // group separator means a length of 1234.5 is written as "1234.5", even for a user
                // whose locale would print "1234,5". SpreadsheetML Number cells need the '.' form.
                CultureInfo ci = new CultureInfo(currentCulture);
                ci.NumberFormat.NumberDecimalSeparator = ".";
                ci.NumberFormat.NumberGroupSeparator = ",";
                Thread.CurrentThread.CurrentCulture = ci;

                List<Pipeline> pipelineList;
                List<ProfileConsumer> profileConsumerList;
                List<Consumer> consumerList;
                List<Station> stationList;
                List<Valve> valveList;
                List<HeightNode> heightnodeList;
                // Fills six lists from the subgrid according to UseFence and SelectionInside. Only
                // the mains, stations, valves, large consumers, profile consumers and height nodes
                // sheets, and the net settings summaries, use these lists. The other sheets read
                // the subgrid directly.
                subGrid.GetSelection(out pipelineList,out profileConsumerList, out consumerList, out stationList, out valveList, out heightnodeList, this.UseFence, this.SelectionInside);
                // Catches any failure from file creation onward, including a bad FileName or an
                // error inside a section, and reports its message instead of throwing. The culture
                // is still restored by the outer finally.
                try
                {
                    StreamWriter textWriter = File.CreateText(this.FileName);
                    // Root Workbook element with the spreadsheet, office, excel and html
                    // namespaces. All later ss: and x: attributes, including those written by
                    // XMLElement, depend on these prefix declarations.
                    textWriter.WriteLine("<?xml version=\"1.0\"?>");
                    textWriter.WriteLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"");
                    textWriter.WriteLine("xmlns:o=\"urn:schemas-microsoft-com:office:office\"");
                    textWriter.WriteLine("xmlns:x=\"urn:schemas-microsoft-com:office:excel\"");
                    textWriter.WriteLine("xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"");
                    textWriter.WriteLine("xmlns:html=\"http://www.w3.org/TR/REC-html40\">");
                    textWriter.WriteLine("<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">");
                    textWriter.WriteLine("<LastAuthor>DalvaNex</LastAuthor>");
                    textWriter.WriteLine("<Created>{0}</Created>", dayStr);
                    textWriter.WriteLine("<LastSaved>{0}</LastSaved>", dayStr);
                    textWriter.WriteLine("<Version>10.6714</Version>");
                    textWriter.WriteLine("</DocumentProperties>");
                    textWriter.WriteLine("<OfficeDocumentSettings xmlns=\"urn:schemas-microsoft-com:office:office\">");
                    textWriter.WriteLine("<DownloadComponents/>");
                    textWriter.WriteLine("</OfficeDocumentSettings>");
                    textWriter.WriteLine("<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">");
                    textWriter.WriteLine("<WindowHeight>8835</WindowHeight>");
                    textWriter.WriteLine("<WindowWidth>11340</WindowWidth>");
                    textWriter.WriteLine("<WindowTopX>480</WindowTopX>");
                    textWriter.WriteLine("<WindowTopY>105</WindowTopY>");
                    textWriter.WriteLine("<ProtectStructure>False</ProtectStructure>");
                    textWriter.WriteLine("<ProtectWindows>False</ProtectWindows>");
                    textWriter.WriteLine("</ExcelWorkbook>");
                    // Shared cell styles referenced by id later on. s21 is the underlined
                    // hyperlink style, s22 the large title on a filled background, s23 the bold
                    // subtitle, s24 left-aligned Short Date, s30 the bold column headings, and s31
                    // the italic text used for sections that were not exported. XMLCell(DateTime)
                    // and XMLHRef also rely on s24 and s21 existing here.
                    textWriter.WriteLine("<Styles>");
                    textWriter.WriteLine("<Style ss:ID=\"Default\" ss:Name=\"Normal\">");
                    textWriter.WriteLine("<Alignment ss:Vertical=\"Bottom\"/>");
                    textWriter.WriteLine("<Borders/>");
                    textWriter.WriteLine("<Font/>");
                    textWriter.WriteLine("<Interior/>");
                    textWriter.WriteLine("<NumberFormat/>");
                    textWriter.WriteLine("<Protection/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s21\" ss:Name=\"Hyperlink\">");
                    textWriter.WriteLine("<Font ss:Color=\"#0000FF\" ss:Underline=\"Single\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s22\">");
                    textWriter.WriteLine("<Font ss:Size=\"20\" ss:Color=\"#FFFFFF\"/>");
                    textWriter.WriteLine("<Interior ss:Color=\"#FF9900\" ss:Pattern=\"Solid\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s23\">");
                    textWriter.WriteLine("<Font x:Family=\"Swiss\" ss:Size=\"14\" ss:Bold=\"1\"/>");
                    textWriter.WriteLine("<Interior ss:Color=\"#FF9900\" ss:Pattern=\"Solid\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s24\">");
                    textWriter.WriteLine("<Alignment ss:Horizontal=\"Left\" ss:Vertical=\"Bottom\"/>");
                    textWriter.WriteLine("<NumberFormat ss:Format=\"Short Date\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s30\">");
                    textWriter.WriteLine("<Font x:Family=\"Swiss\" ss:Size=\"14\" ss:Bold=\"1\"/>");
                    textWriter.WriteLine("<Interior ss:Color=\"#FFFF99\" ss:Pattern=\"Solid\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("<Style ss:ID=\"s31\">");
                    textWriter.WriteLine("<Font x:Family=\"Swiss\" ss:Color=\"#0000FF\" ss:Italic=\"1\"/>");
                    textWriter.WriteLine("</Style>");
                    textWriter.WriteLine("</Styles>");
                    // Summary sheet written as raw lines. ExpandedColumnCount 3 matches the three
                    // columns whose widths follow, and every row below places at most three cells.
                    textWriter.WriteLine("<Worksheet ss:Name=\"IreneRapportage\">");
                    textWriter.WriteLine("<Table ss:ExpandedColumnCount=\"3\" ss:ExpandedRowCount=\"29\" x:FullColumns=\"1\"");
                    textWriter.WriteLine("x:FullRows=\"1\">");
                    textWriter.WriteLine("<Column ss:AutoFitWidth=\"0\" ss:Width=\"225.75\"/>");
                    textWriter.WriteLine("<Column ss:Width=\"305.25\"/>");
                    textWriter.WriteLine("<Column ss:AutoFitWidth=\"0\" ss:Width=\"130.5\"/>");
                    // Row 1 holds only the title, put in column B by the index overload of
                    // AddCellValue.
                    textWriter.WriteLine("<Row ss:AutoFitHeight=\"0\" ss:Height=\"25.5\">");

                    textWriter.WriteLine(AddCellValue(2, "s22", Messages.Report1));
                    textWriter.WriteLine("</Row>");
                    // ss:Index skips empty rows. Rows without an index take the next number, so
                    // the date row is row 5, the next four label rows are rows 6 to 9, the column
                    // headings are row 11 and the first hyperlink row is row 13.
                    textWriter.WriteLine("<Row ss:Index=\"3\" ss:AutoFitHeight=\"0\" ss:Height=\"18\">");
                    textWriter.WriteLine(AddCellValue("s23", Messages.Report2));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row ss:Index=\"5\">");
                    textWriter.WriteLine(AddCellValue(Messages.Report3));
                    // Date cell written directly from dayStr with style s24, so the spreadsheet
                    // shows it as a short date rather than text.
                    textWriter.WriteLine("<Cell ss:StyleID=\"s24\"><Data ss:Type=\"DateTime\">{0}</Data></Cell>", dayStr);
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(AddCellValue(Messages.Report4));
                    // The single-argument AddCellValue passes the subgrid's text through
                    // SecurityElement.Escape, so a municipality such as "A & B" is stored as "A
                    // &amp; B" and the XML stays well formed.
                    textWriter.WriteLine(AddCellValue(subGrid.Municipality));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(AddCellValue(Messages.Report5));
                    textWriter.WriteLine(AddCellValue(subGrid.NomPresId));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(AddCellValue(Messages.Report14));
                    textWriter.WriteLine(AddCellValue(subGrid.Info));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(AddCellValue(Messages.Report6));
                    textWriter.WriteLine(AddCellValue(this.FileName));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row ss:Index=\"11\" ss:AutoFitHeight=\"0\" ss:Height=\"18\">");
                    textWriter.WriteLine(AddCellValue("s30", Messages.Report7));
                    textWriter.WriteLine(AddCellValue("s30", Messages.Report8));
                    textWriter.WriteLine(AddCellValue("s30", Messages.Report9));
                    textWriter.WriteLine("</Row>");
                    // Each cell in the link rows is either a hyperlink, when its section is
                    // exported, or plain italic s31 text, when it is not. A link points to
                    // "#<name>!A1", so its target string must equal the ss:Name given to the
                    // matching worksheet later. For example, Messages.Report12 is both the link
                    // target here and the name of the mains worksheet.
                    textWriter.WriteLine("<Row ss:Index=\"13\">");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report10,Messages.Report10) : AddCellValue("s31", Messages.Report10));
                    textWriter.WriteLine(this.ExportCalculationSettings ? AddHRef(Messages.Report11,Messages.Report11) : AddCellValue("s31", Messages.Report11));
                    textWriter.WriteLine(this.ExportMains ? AddHRef(Messages.Report12,Messages.Report12) : AddCellValue("s31", Messages.Report12));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    // From this row on, the first cell fills column A and the second uses index 3,
                    // leaving column B empty. Net settings sheets therefore line up in column A
                    // and the other sections in column C.
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report13,Messages.Report13) : AddCellValue("s31", Messages.Report13));
                    textWriter.WriteLine(this.ExportStations ? AddHRef(3,Messages.Report15,Messages.Report15) : AddCellValue(3, "s31", Messages.Report15));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report16,Messages.Report16) : AddCellValue("s31", Messages.Report16));
                    textWriter.WriteLine(this.ExportValves ? AddHRef(3,Messages.Report18,Messages.Report18) : AddCellValue(3, "s31", Messages.Report18));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report19,Messages.Report19) : AddCellValue("s31", Messages.Report19));
                    textWriter.WriteLine(this.ExportRegulators ? AddHRef(3,Messages.Report20,Messages.Report20) : AddCellValue(3, "s31", Messages.Report20));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report21,Messages.Report21) : AddCellValue("s31", Messages.Report21));
                    // Link target and caption differ here: the link goes to the worksheet named
                    // Messages.Report22 (the small customer definitions sheet) while showing
                    // Messages.Report23 as its text.
                    textWriter.WriteLine(this.ExportDefSmallCustomers ? AddHRef(3,Messages.Report22, Messages.Report23) : AddCellValue(3, "s31", Messages.Report23));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report24,Messages.Report24) : AddCellValue("s31", Messages.Report24));
                    // Same pattern for large customer definitions: the target is
                    // Messages.Report25, the sheet name used in the ExportDefLargeCustomers block,
                    // and the caption is Messages.Report28.
                    textWriter.WriteLine(this.ExportDefLargeCustomers ? AddHRef(3,Messages.Report25,Messages.Report28) : AddCellValue(3, "s31", Messages.Report28));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report26,Messages.Report26) : AddCellValue("s31", Messages.Report26));
                    textWriter.WriteLine(this.ExportMaterials ? AddHRef(3,Messages.Report27,Messages.Report27) : AddCellValue(3, "s31", Messages.Report27));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportNetSettings ? AddHRef(Messages.Report28,Messages.Report28) : AddCellValue("s31", Messages.Report28));
                    textWriter.WriteLine(this.ExportLargeConsumers ? AddHRef(3,Messages.Report29,Messages.Report29) : AddCellValue("s31", Messages.Report29));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportProfileConsumers ? AddHRef(3,Messages.Report30,Messages.Report30) : AddCellValue("s31", Messages.Report30));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("<Row>");
                    textWriter.WriteLine(this.ExportHeightNodes ? AddHRef(3,Messages.Report170,Messages.Report170) : AddCellValue("s31", Messages.Report170));
                    textWriter.WriteLine("</Row>");
                    textWriter.WriteLine("</Table>");
                    // Page setup, print settings and pane state for the summary sheet. <Selected/>
                    // makes it the sheet that is active when the workbook is opened.
                    textWriter.WriteLine("<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">");
                    textWriter.WriteLine("<PageSetup>");
                    textWriter.WriteLine("<PageMargins x:Bottom=\"0.984251969\" x:Left=\"0.78740157499999996\"");
                    textWriter.WriteLine("x:Right=\"0.78740157499999996\" x:Top=\"0.984251969\"/>");
                    textWriter.WriteLine("</PageSetup>");
                    textWriter.WriteLine("<Print>");
                    textWriter.WriteLine("<ValidPrinterInfo/>");
                    textWriter.WriteLine("<HorizontalResolution>300</HorizontalResolution>");
                    textWriter.WriteLine("<VerticalResolution>300</VerticalResolution>");
                    textWriter.WriteLine("</Print>");
                    textWriter.WriteLine("<TabColorIndex>52</TabColorIndex>");
                    textWriter.WriteLine("<Selected/>");
                    textWriter.WriteLine("<Panes>");
                    textWriter.WriteLine("<Pane>");
                    textWriter.WriteLine("<Number>3</Number>");
                    textWriter.WriteLine("<ActiveRow>10</ActiveRow>");
                    textWriter.WriteLine("<ActiveCol>2</ActiveCol>");
                    textWriter.WriteLine("</Pane>");
                    textWriter.WriteLine("</Panes>");
                    textWriter.WriteLine("<ProtectObjects>False</ProtectObjects>");
                    textWriter.WriteLine("<ProtectScenarios>False</ProtectScenarios>");
                    textWriter.WriteLine("</WorksheetOptions>");
                    // The summary worksheet must be closed here, because each block below writes a
                    // complete Worksheet element of its own straight to the same stream.
                    textWriter.WriteLine("</Worksheet>");
                    // One row variable shared by all sections. Each section assigns a fresh row
                    // before filling it, so no section sees another's cells.
                    XMLElement xmlElem;
                    // Shared display settings. Every quantity is converted with GetValueInUnit
                    // into the unit chosen there, and the matching column heading is formatted
                    // with that unit's name, so headings and values always agree.
                    ViewOptions viewOpt = ViewOptions.Instance;
                    // Mains sheet with fourteen columns. The first twelve describe the pipeline
                    // and the last two hold one small customer definition name and its count. A
                    // pipeline with several small customers spreads over several rows.
                    if (this.ExportMains)
                    {
                        this.Progress = Messages.Report31;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report12);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report34,viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report36));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report37,viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report38));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report39, viewOpt.UnitSpeed)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report40, viewOpt.UnitPressure,viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report41,viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report42, viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report43));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        // Both branches write the same first row for a pipeline. They differ only
                        // in how rows for the second and later small customers look.
                        foreach (Pipeline pipeline in pipelineList)
                        {
                            if (this.ExportDuplicateMains)
                            {
                                xmlElem = XMLElement.XMLRow();
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Idx));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Code));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Name));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.length.GetValueInUnit(viewOpt.LengthUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.StateToStr));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.year));
                                // Flow and speed are written as magnitudes, so a pipeline with a
                                // flow of -3.2 in the chosen unit shows 3.2. Pressure loss and
                                // remaining pressures keep their sign.
                                xmlElem.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.flow.GetValueInUnit(viewOpt.FlowUnits))));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.materialName));
                                xmlElem.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.speed.GetValueInUnit(viewOpt.SpeedUnits))));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.PressureLossInUnit(viewOpt.PressureUnits, viewOpt.LengthUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure1.GetValueInUnit(viewOpt.PressureUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure2.GetValueInUnit(viewOpt.PressureUnits)));
                                // A pipeline without small customers gets a first row of only
                                // twelve cells, leaving the customer columns empty. Indexing
                                // consumers[0] is only done when the list has at least one entry.
                                if (pipeline.consumers.Count > 0)
                                {
                                    xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.consumers[0].smallCustomerDefinition.name));
                                    xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.consumers[0].count));
                                }
                                table.AddSubElement(xmlElem);
                                // Skip(1) yields nothing for zero or one customers, so extra rows
                                // only appear from the second customer on. For a pipeline with
                                // three customers this writes two more rows, each a full copy of
                                // the pipeline columns.
                                foreach (SmallCustomer sc in pipeline.consumers.Skip(1))
                                {
                                    XMLElement sc_row = XMLElement.XMLRow();
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.Idx));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.Code));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.Name));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.length.GetValueInUnit(viewOpt.LengthUnits)));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.StateToStr));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.year));
                                    sc_row.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.flow.GetValueInUnit(viewOpt.FlowUnits))));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.materialName));
                                    sc_row.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.speed.GetValueInUnit(viewOpt.SpeedUnits))));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.PressureLossInUnit(viewOpt.PressureUnits, viewOpt.LengthUnits)));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure1.GetValueInUnit(viewOpt.PressureUnits)));
                                    sc_row.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure2.GetValueInUnit(viewOpt.PressureUnits)));
                                    sc_row.AddSubElement(XMLElement.XMLCell(sc.smallCustomerDefinition.name));
                                    sc_row.AddSubElement(XMLElement.XMLCell(sc.count));
                                    table.AddSubElement(sc_row);
                                }
                            }
                            else
                            {
                                // Compact mode: the first row is the same as above, but each
                                // further customer gets a short row with only its name and count.
                                xmlElem = XMLElement.XMLRow();
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Idx));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Code));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Name));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.length.GetValueInUnit(viewOpt.LengthUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.StateToStr));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.year));
                                xmlElem.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.flow.GetValueInUnit(viewOpt.FlowUnits))));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.materialName));
                                xmlElem.AddSubElement(XMLElement.XMLCell(Math.Abs(pipeline.speed.GetValueInUnit(viewOpt.SpeedUnits))));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.PressureLossInUnit(viewOpt.PressureUnits, viewOpt.LengthUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure1.GetValueInUnit(viewOpt.PressureUnits)));
                                xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.remainingPressure2.GetValueInUnit(viewOpt.PressureUnits)));
                                if (pipeline.consumers.Count > 0)
                                {
                                    xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.consumers[0].smallCustomerDefinition.name));
                                    xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.consumers[0].count));
                                }
                                table.AddSubElement(xmlElem);
                                foreach (SmallCustomer sc in pipeline.consumers.Skip(1))
                                {
                                    XMLElement sc_row = XMLElement.XMLRow();
                                    // Column index 13 puts the name under the thirteenth heading,
                                    // where the first customer's name sits on the full row. The
                                    // count follows in column 14. Columns 1 to 12 stay empty,
                                    // which visually groups the row with the pipeline above it.
                                    sc_row.AddSubElement(XMLElement.XMLCell(sc.smallCustomerDefinition.name,13));
                                    sc_row.AddSubElement(XMLElement.XMLCell(sc.count));
                                    table.AddSubElement(sc_row);
                                }
                            }
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Stations sheet from the selected station list, one row per station.
                    // Pressures and flows are converted to the display units.
                    if (this.ExportStations)
                    {
                        this.Progress = Messages.Report45;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report15);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report49, viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report50, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report51, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report52));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report53, viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report55, viewOpt.UnitFlow)));
                        // The only heading in this file given as a literal text instead of a
                        // resource string, with the pressure unit substituted into it.
                        row.AddSubElement(XMLElement.XMLCell(string.Format("Pin berekend[{0}]", viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.StationGridView7));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report56));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report57));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report58));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report59));
                        table.AddSubElement(row);
                        foreach (Station station in stationList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.Name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.p.GetValueInUnit(viewOpt.PressureUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.qmax.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.qmin.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.RegulatorBrand));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.pin.GetValueInUnit(viewOpt.PressureUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.StateToStr));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.calculatedCapacity.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.calculatedPin.GetValueInUnit(viewOpt.PressureUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(station.FeedCount));
                            // Stations without CML data end after the feed count cell. The fail
                            // rate and down time columns are left empty rather than filled with
                            // zeros.
                            if (station.CMLdata != null)
                            {
                                xmlElem.AddSubElement(XMLElement.XMLCell(station.CMLdata.FailRate));
                                // Down time is written in hours as a decimal number: a TimeSpan of
                                // one day and six hours becomes 30, and 90 minutes becomes 1.5.
                                xmlElem.AddSubElement(XMLElement.XMLCell(station.CMLdata.DownTime.TotalHours));
                            }
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Valves sheet listing the selected valves with index, code, name and state
                    // text only.
                    if (this.ExportValves)
                    {
                        this.Progress = Messages.Report60;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report18);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        table.AddSubElement(row);
                        foreach (Valve valve in valveList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(valve.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(valve.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(valve.Name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(valve.StateToStr));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Regulators come from subGrid.regulators, the full regulator list of the
                    // subgrid, so this sheet ignores UseFence and SelectionInside.
                    if (this.ExportRegulators)
                    {
                        this.Progress = Messages.Report65;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report20);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report68));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report69));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report70));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report71));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report72,viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report73,viewOpt.UnitPressure)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report74,viewOpt.UnitPressure)));
                        // Headings for twelve point pairs of the valve position to flow table.
                        // Each resource pattern gets the zero-based point number, giving 8 fixed
                        // plus 24 numbered columns.
                        for (int i = 0; i < 12; i++)
                        {
                            row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report75,i)));
                            row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report76,i)));
                        }
                        table.AddSubElement(row);
                        foreach (Regulator regulator in subGrid.regulators)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.AC));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.VpAC));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.KG));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.nominalCapacity.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.nominalInletPressure.GetValueInUnit(viewOpt.PressureUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(regulator.nominalOutletPressure.GetValueInUnit(viewOpt.PressureUnits)));
                            // Each table entry adds two cells, taken from the first two elements
                            // of the array. A regulator with twelve entries fills exactly the
                            // numbered headings. Fewer entries leave trailing columns empty, and
                            // more run past the headings.
                            foreach (double[] d2 in regulator.ValvePositionFlowTable)
                            {
                                xmlElem.AddSubElement(XMLElement.XMLCell(d2[0]));
                                xmlElem.AddSubElement(XMLElement.XMLCell(d2[1]));
                            }
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Small customer definitions are read from the subgrid itself, not from the
                    // selection, so every definition is listed whether or not a selected pipeline
                    // uses it.
                    if (this.ExportDefSmallCustomers)
                    {
                        this.Progress = Messages.Report77;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report22);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report50, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report82, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report83, viewOpt.UnitTemperature)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report84, viewOpt.UnitTemperature)));
                        table.AddSubElement(row);
                        foreach (SmallCustomerDefinition dsc in subGrid.smallCustomerDefinitions)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.id));
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.qmax.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.qbase.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.tmin.GetValueInUnit(viewOpt.TemperatureUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(dsc.tmax.GetValueInUnit(viewOpt.TemperatureUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Large customer definitions, also taken from the whole subgrid. sfmax and
                    // sfbase are written as plain numbers without unit conversion, while tmin and
                    // tmax are converted to the display temperature unit.
                    if (this.ExportDefLargeCustomers)
                    {
                        this.Progress = Messages.Report85;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report25);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report89));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report90));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report83, viewOpt.UnitTemperature)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report84, viewOpt.UnitTemperature)));
                        table.AddSubElement(row);
                        foreach (LargeCustomerDefinition dlc in subGrid.largeCustomerDefinitions)
                        {
                            XMLElement dlc_row = XMLElement.XMLRow();
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.id));
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.name));
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.sfmax));
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.sfbase));
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.tmin.GetValueInUnit(viewOpt.TemperatureUnits)));
                            dlc_row.AddSubElement(XMLElement.XMLCell(dlc.tmax.GetValueInUnit(viewOpt.TemperatureUnits)));
                            table.AddSubElement(dlc_row);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Materials sheet from subGrid.materials. Both diameter and roughness are
                    // converted with DiameterUnits, so the roughness heading uses the diameter
                    // unit as well.
                    if (this.ExportMaterials)
                    {
                        this.Progress = Messages.Report93;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report27);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report96));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report98, viewOpt.UnitDiameter)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report99, viewOpt.UnitDiameter)));
                        table.AddSubElement(row);
                        foreach (MaterialDiameter m_d in subGrid.materials)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(m_d.Idx));
                            // The second column holds the index of the material family, not its
                            // name. Materials of the same family share this number.
                            xmlElem.AddSubElement(XMLElement.XMLCell(m_d.materialFamily.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(m_d.name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(m_d.diameter.GetValueInUnit(viewOpt.DiameterUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(m_d.roughness.GetValueInUnit(viewOpt.DiameterUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Large consumers sheet from the selection. Position X and Y are written as
                    // raw coordinates, and flow and pressure go through the display units.
                    if (this.ExportLargeConsumers)
                    {
                        this.Progress = Messages.Report100;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report29);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report104, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report105));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report106));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report107));
                        row.AddSubElement(XMLElement.XMLCell(Messages.ProfileConsumerGridView20));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report174, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report175, viewOpt.UnitPressure)));
                        table.AddSubElement(row);
                        foreach (Consumer consumer in consumerList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.q.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Position.X));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Position.Y));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.largeCustomerDefinition.name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.NearestFeed));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Qcalc.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.P.GetValueInUnit(viewOpt.PressureUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Profile consumers sheet from the selection. It starts with the code instead
                    // of an index.
                    if (this.ExportProfileConsumers)
                    {
                        this.Progress = Messages.Report108;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report30);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report110));
                        // The yearly consumption column always uses m3 per year, whatever flow
                        // unit the view options select. The heading is built from Flow.UnitString
                        // of that same unit so it matches the values.
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report111, Flow.UnitString(Flow.eFlowUnit.m3y))));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report112));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report113,viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report33));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report115));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report116));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report173));
                        row.AddSubElement(XMLElement.XMLCell(Messages.ProfileConsumerGridView20));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report174, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report175, viewOpt.UnitPressure)));
                        table.AddSubElement(row);
                        foreach (ProfileConsumer pc in profileConsumerList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.syc.GetValueInUnit(Flow.eFlowUnit.m3y)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.ProfileName));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.PeakConsumption.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.pipelineId));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.Connection.X));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.Connection.Y));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.StateToStr));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.CdefName));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.NearestFeed));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.Qcalc.GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pc.P.GetValueInUnit(viewOpt.PressureUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Height nodes sheet. The height is converted with the length unit, so its
                    // heading takes UnitLength.
                    if (this.ExportHeightNodes)
                    {
                        this.Progress = Messages.Report171;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report170);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report172, viewOpt.UnitLength)));
                        table.AddSubElement(row);
                        foreach (HeightNode heightNode in heightnodeList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(heightNode.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(heightNode.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(heightNode.Name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(heightNode.height.GetValueInUnit(viewOpt.LengthUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }

                    // Calculation settings as a two-column list, with a label in column A and a
                    // value in column B. Boolean options appear as the text "true" or "false",
                    // because XMLCell(bool) writes a String cell.
                    if (this.ExportCalculationSettings)
                    {
                        this.Progress = Messages.Report118;
                        // The settings belong to the subgrid's parent, so every subgrid of the
                        // same parent exports the same values here.
                        CapacityOptions calculationOptions = subGrid.Parent.CapacityOptions;
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report11);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report120,viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.RefHeight.GetValueInUnit(viewOpt.LengthUnits)));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report121, viewOpt.UnitTemperature)));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.DayTemperature.GetValueInUnit(viewOpt.TemperatureUnits)));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report122, viewOpt.UnitTemperature)));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.GasTemperature.GetValueInUnit(viewOpt.TemperatureUnits)));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report123));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.Accuracy));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report124));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseHeight));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report125));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseRegulators));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report126));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseStationLimits));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report127));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseProjected));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report128));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseExternalDemand));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report129));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.UseAllSubgrids));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report130, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.ConnectivityTolerance.GetValueInUnit(viewOpt.LengthUnits)));
                        table.AddSubElement(row);
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report131, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(calculationOptions.ProfileTolerance.GetValueInUnit(viewOpt.LengthUnits)));
                        table.AddSubElement(row);
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Builds eight worksheets from the selection: pipeline length and count
                    // grouped by state, by material, by material family and by year; valve and
                    // station counts by state; small customer consumption per pipeline; and large
                    // consumer demand. The sheet names match the hyperlink targets written in the
                    // left column of the summary sheet.
                    if (this.ExportNetSettings)
                    {
                        this.Progress = Messages.Report132;
                        // One accumulator per grouping key, all filled in a single pass over
                        // pipelineList below.
                        Dictionary<Pipeline.eState, XMLResult> XMLPipelineState = new Dictionary<Pipeline.eState, XMLResult>();
                        Dictionary<MaterialDiameter, XMLResult> XMLMaterialLength = new Dictionary<MaterialDiameter, XMLResult>();
                        Dictionary<string, XMLResult> XMLMaterialFamilyLength = new Dictionary<string, XMLResult>();
                        Dictionary<int, XMLResult> XMLPipelineYear = new Dictionary<int, XMLResult>();
                        foreach (Pipeline pipeline in pipelineList)
                        {
                            // Each pipeline contributes a count of 1 and its own length. An
                            // existing group entry is replaced by the result of XMLResult's +
                            // operator applied to it and this item. The first pipeline for a key
                            // is stored as is.
                            XMLResult newItem = new XMLResult();
                            newItem.Count = 1;
                            newItem.length = pipeline.length;
                            if (XMLPipelineState.ContainsKey(pipeline.state))
                            {
                                XMLPipelineState[pipeline.state] += newItem;
                            }
                            else
                            {
                                XMLPipelineState.Add(pipeline.state, newItem);
                            }
                            if (XMLMaterialLength.ContainsKey(pipeline.material))
                            {
                                XMLMaterialLength[pipeline.material] += newItem;
                            }
                            else
                            {
                                XMLMaterialLength.Add(pipeline.material, newItem);
                            }
                            // Grouping by the family name string means different MaterialDiameter
                            // entries whose families share a name fall into one row, while the
                            // material dictionary above keeps them apart.
                            if (XMLMaterialFamilyLength.ContainsKey(pipeline.material.materialFamily.name))
                            {
                                XMLMaterialFamilyLength[pipeline.material.materialFamily.name] += newItem;
                            }
                            else
                            {
                                XMLMaterialFamilyLength.Add(pipeline.material.materialFamily.name, newItem);
                            }
                            if (XMLPipelineYear.ContainsKey(pipeline.year))
                            {
                                XMLPipelineYear[pipeline.year] += newItem;
                            }
                            else
                            {
                                XMLPipelineYear.Add(pipeline.year, newItem);
                            }
                        }

                        // Pipelines per state sheet. Rows come out in the dictionary's enumeration
                        // order; nothing sorts them by state, material or year.
                        XMLElement worksheet = XMLElement.XMLWorksheet(Messages.Report10);
                        XMLElement table = XMLElement.XMLTable();
                        XMLElement row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report34, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (KeyValuePair<Pipeline.eState, XMLResult> entry in XMLPipelineState)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(Pipeline.StateString(entry.Key)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.length.GetValueInUnit(viewOpt.LengthUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.Count));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        // Reuses the worksheet, table and row variables. The previous sheet has
                        // already been written to the stream, so replacing the references drops
                        // nothing from the output.
                        worksheet = XMLElement.XMLWorksheet(Messages.Report21);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report138));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report98, viewOpt.UnitDiameter)));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report34, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (KeyValuePair<MaterialDiameter, XMLResult> entry in XMLMaterialLength)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Key.name));
                            // The material summary shows the inside diameter, while the separate
                            // materials sheet above writes the diameter property.
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Key.insideDiameter.GetValueInUnit(viewOpt.DiameterUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.length.GetValueInUnit(viewOpt.LengthUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.Count));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        worksheet = XMLElement.XMLWorksheet(Messages.Report19);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report138));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report34, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (KeyValuePair<string, XMLResult> entry in XMLMaterialFamilyLength)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Key));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.length.GetValueInUnit(viewOpt.LengthUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.Count));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        worksheet = XMLElement.XMLWorksheet(Messages.Report24);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report147));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report34, viewOpt.UnitLength)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        // Rows by construction year. Each distinct year value, including whatever
                        // default year unset pipelines carry, gets its own row.
                        foreach (KeyValuePair<int, XMLResult> entry in XMLPipelineYear)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Key));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.length.GetValueInUnit(viewOpt.LengthUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value.Count));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        this.Progress = Messages.Report150;
                        // Counts valves per state. For example, three valves in one state and one
                        // in another give two rows, with the values 3 and 1.
                        Dictionary<Valve.eState, int> XMLValveState = new Dictionary<Valve.eState, int>();
                        foreach (Valve valve in valveList)
                        {
                            if (XMLValveState.ContainsKey(valve.state))
                            {
                                XMLValveState[valve.state] += 1;
                            }
                            else
                            {
                                XMLValveState.Add(valve.state, 1);
                            }
                        }
                        worksheet = XMLElement.XMLWorksheet(Messages.Report16);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (KeyValuePair<Valve.eState,int> entry in XMLValveState)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(Valve.StateString(entry.Key)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        this.Progress = Messages.Report154;
                        // Same counting for stations, keyed by the State property of each selected
                        // station.
                        Dictionary<Station.eStationState, int> XMLStationState = new Dictionary<Station.eStationState, int>();
                        foreach (Station station in stationList)
                        {
                            if (XMLStationState.ContainsKey(station.State))
                            {
                                XMLStationState[station.State] += 1;
                            }
                            else
                            {
                                XMLStationState.Add(station.State, 1);
                            }
                        }
                        worksheet = XMLElement.XMLWorksheet(Messages.Report13);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report35));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (KeyValuePair<Station.eStationState,int> entry in XMLStationState)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(Station.StateString(entry.Key)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(entry.Value));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        this.Progress = Messages.Report158;
                        // Day temperature from the parent's capacity options. Both the small
                        // customer consumption and the large consumer demand below are evaluated
                        // at this one temperature.
                        CapacityOptions opt = subGrid.Parent.CapacityOptions;
                        worksheet = XMLElement.XMLWorksheet(Messages.Report26);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report47));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report161, viewOpt.UnitFlow)));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report44));
                        table.AddSubElement(row);
                        foreach (Pipeline pipeline in pipelineList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Idx));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.Name));
                            // Consumption of the small customers on each pipeline at the day
                            // temperature, converted to the display flow unit, followed by the
                            // pipeline's number of customers.
                            xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.SCConsumption(opt.DayTemperature).GetValueInUnit(viewOpt.FlowUnits)));
                            xmlElem.AddSubElement(XMLElement.XMLCell(pipeline.NumberOfCustomers()));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                        this.Progress = Messages.Report85;
                        worksheet = XMLElement.XMLWorksheet(Messages.Report28);
                        table = XMLElement.XMLTable();
                        row = XMLElement.XMLRow();
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report48));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report80));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report105));
                        row.AddSubElement(XMLElement.XMLCell(Messages.Report106));
                        row.AddSubElement(XMLElement.XMLCell(string.Format(Messages.Report161, viewOpt.UnitFlow)));
                        table.AddSubElement(row);
                        foreach (Consumer consumer in consumerList)
                        {
                            xmlElem = XMLElement.XMLRow();
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Code));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Name));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Position.X));
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Position.Y));
                            // Demand of each selected large consumer at the day temperature, next
                            // to its code, name and raw position.
                            xmlElem.AddSubElement(XMLElement.XMLCell(consumer.Qt(opt.DayTemperature).GetValueInUnit(viewOpt.FlowUnits)));
                            table.AddSubElement(xmlElem);
                        }
                        worksheet.AddSubElement(table);
                        worksheet.Write(textWriter, 0);
                    }
                    // Closes the root element. It must come after every Worksheet written above,
                    // or the file will not be a well-formed workbook.
                    textWriter.WriteLine("</Workbook>");
                    // Closing flushes the buffered text to disk. The progress message after it is
                    // only reached when the whole file was written without an exception.
                    textWriter.Close();
                    this.Progress = Messages.Report169;
                }
                catch (Exception ex)
                {
                    // Only the exception's message is shown. Export then returns normally, so the
                    // caller cannot tell from the call itself that the export failed.
                    string str = ex.Message;
                    MessageBox.Show(str);
                }
            }
            finally
            {
                // Restores the culture saved at the start, even after an exception from
                // GetSelection or the writing code, so the changed separators do not leak into the
                // rest of the application.
                Thread.CurrentThread.CurrentCulture = oldCi;
            }
        }

        /// <summary>
        /// Plain string cell with the value escaped for XML, so characters such as &amp;, &lt; and
        /// quotes cannot break the document.
        /// </summary>
        private static string AddCellValue(string value)
        {
            return string.Format("<Cell><Data ss:Type=\"String\">{0}</Data></Cell>", System.Security.SecurityElement.Escape(value));
        }

        /// <summary>
        /// String cell with a style id. The value is inserted into the markup as given.
        /// </summary>
        private static string AddCellValue(string styleID, string value)
        {
            return string.Format("<Cell ss:StyleID=\"{0}\"><Data ss:Type=\"String\">{1}</Data></Cell>", styleID, value);
        }

        /// <summary>
        /// Styled string cell placed at a fixed one-based column through ss:Index. Index 3 puts it
        /// in column C whatever cells come before it on the row.
        /// </summary>
        private static string AddCellValue(int index, string styleID, string value)
        {
            return string.Format("<Cell ss:Index=\"{0}\" ss:StyleID=\"{1}\"><Data ss:Type=\"String\">{2}</Data></Cell>", index, styleID, value);
        }

        /// <summary>
        /// Hyperlink cell in style s21 pointing to cell A1 of another worksheet. An href of "Mains"
        /// produces ss:HRef="#Mains!A1", which only resolves if a worksheet has exactly that
        /// ss:Name.
        /// </summary>
        private static string AddHRef(string href, string caption)
        {
            return string.Format("<Cell ss:StyleID=\"s21\" ss:HRef=\"#{0}!A1\"><Data ss:Type=\"String\">{1}</Data></Cell>", href, caption);
        }

        /// <summary>
        /// Same link cell as above, placed at a given column through ss:Index.
        /// </summary>
        private static string AddHRef(int index, string href, string caption)
        {
            return string.Format("<Cell ss:Index=\"{0}\" ss:StyleID=\"s21\" ss:HRef=\"#{1}!A1\"><Data ss:Type=\"String\">{2}</Data></Cell>", index, href, caption);
        }

        /// <summary>
        /// Minimal XML element tree used for the detail worksheets. A node has a name, attributes,
        /// and either a text value or child elements. Write renders it recursively with tab
        /// indentation.
        /// </summary>
        class XMLElement
        {
            #region Properties
            /// <summary>
            /// Attributes are kept in a dictionary keyed by their full prefixed name, such as
            /// "ss:Type". Each name therefore appears at most once, and a later assignment replaces
            /// an earlier one.
            /// </summary>
            Dictionary<string, string> _attributes = new Dictionary<string, string>();
            /// <summary>
            /// Children are written in the order they were added, which is how cells keep their
            /// column order inside a row.
            /// </summary>
            List<XMLElement> _subElements = new List<XMLElement>();
            string _elementName;
            string _textNode;
            #endregion

            #region Getters / Setters
            public string ElementName { get { return this._elementName; } set { this._elementName = value; } }
            public string TextNode { get { return this._textNode; } set { this._textNode = value; } }
            #endregion
            #region Public functions
            /// <summary>
            /// Sets or replaces one attribute. Style and HRef rely on this replacement when the
            /// same attribute is assigned twice.
            /// </summary>
            public void Attribute(string name, string value) { this._attributes[name] = value; }
            /// <summary>
            /// Integer values are stored as their ToString text, which is what the ss:Index
            /// attributes use.
            /// </summary>
            public void Attribute(string name, int value){ this._attributes[name] = value.ToString();}
            public void AddSubElement(XMLElement dataElement) { this._subElements.Add(dataElement); }
            /// <summary>
            /// Writes this element and its subtree at the given depth. A Cell at level 3 holding
            /// 12.5 becomes a tab-indented "&lt;Cell&gt;" line, a "&lt;Data
            /// ss:Type="Number"&gt;12.5&lt;/Data&gt;" line one tab deeper, and then "&lt;/Cell&gt;"
            /// at level 3 again. Attributes are written in the dictionary's enumeration order.
            /// </summary>
            public void Write(StreamWriter sw, int identLevel)
            {
                IdentStream(sw, identLevel);
                sw.Write("<" + this.ElementName);
                foreach (KeyValuePair<string, string> attribute in _attributes)
                {
                    string attrName = attribute.Key;
                    string attrValue = attribute.Value;
                    sw.Write(String.Format(" {0}=\"{1}\"", attrName, attrValue));
                }
                sw.Write(">");
                // A non-empty text node is written escaped on the same line and any child elements
                // are skipped. A null or empty text writes the children instead, so an empty
                // string cell comes out as a Data element with nothing between its tags.
                if (!string.IsNullOrEmpty(_textNode))
                {
                    sw.Write(System.Security.SecurityElement.Escape(_textNode));
                }
                else
                {
                    // The newline after the opening tag and the indented closing tag put each
                    // child on its own lines. A Row with no children still yields an opening and a
                    // closing tag on separate lines.
                    sw.WriteLine();
                    foreach (XMLElement dataElement in _subElements)
                    {
                        dataElement.Write(sw, identLevel + 1);
                    }
                    IdentStream(sw, identLevel);
                }
                sw.WriteLine(String.Format("</{0}>", this.ElementName));
            }
            /// <summary>
            /// Writes one tab per depth level. Level 0 writes nothing, which is why Export passes 0
            /// for every worksheet.
            /// </summary>
            private void IdentStream(StreamWriter sw, int identLevel)
            {
                for (int i = 0; i < identLevel; i++)
                {
                    sw.Write("\t");
                }
            }
            #region Style
            /// <summary>
            /// Write-only shortcut that sets ss:StyleID. The value must be one of the ids declared
            /// in the Styles block of the summary header.
            /// </summary>
            public string Style
            {
                set
                {
                    this.Attribute("ss:StyleID", value);
                }
            }
            /// <summary>
            /// Turns the element into a hyperlink: it applies the s21 link style and sets ss:HRef
            /// to "#" plus the sheet name plus "!A1".
            /// </summary>
            public string HRef
            {
                set
                {
                    this.Style = "s21";
                    this.Attribute("ss:HRef", "#" + value + "!A1");
                }
            }
            #endregion
            #region Static functions
            #region Construction
            /// <summary>
            /// The name given here becomes the sheet's ss:Name. The summary sheet's hyperlinks find
            /// their target by this exact name.
            /// </summary>
            public static XMLElement XMLWorksheet(string name)
            {
                XMLElement newWorksheet = new XMLElement() { ElementName = "Worksheet" };
                newWorksheet.Attribute("ss:Name", name);
                return newWorksheet;
            }
            public static XMLElement XMLRow()
            {
                XMLElement newRow = new XMLElement() { ElementName = "Row" };
                return newRow;
            }
            public static XMLElement XMLTable()
            {
                XMLElement newTable = new XMLElement() { ElementName = "Table" };
                return newTable;
            }
            #endregion
            #region XMLCell
            /// <summary>
            /// Overloads without an index pass 0, which the two-argument versions treat as "no
            /// ss:Index", so the cell simply follows the previous one in its row.
            /// </summary>
            public static XMLElement XMLCell(string value) { return XMLElement.XMLCell(value, 0); }
            public static XMLElement XMLCell(double value) { return XMLElement.XMLCell(value, 0); }
            public static XMLElement XMLCell(int value) { return XMLElement.XMLCell(value, 0); }
            public static XMLElement XMLCell(DateTime value) { return XMLElement.XMLCell(value, 0); }
            public static XMLElement XMLCell(bool value) { return XMLElement.XMLCell(value, 0); }
            /// <summary>
            /// String cell. The value is stored as the Data element's text and escaped only when
            /// Write runs.
            /// </summary>
            public static XMLElement XMLCell(string value, int idx)
            {
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                dataElement.Attribute("ss:Type", "String");
                dataElement.TextNode = value;
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            /// <summary>
            /// Number cell formatted with the current thread culture, which Export has set to '.'
            /// decimals. Setting NaNSymbol to "-1" on that culture makes an undefined result such
            /// as 0.0/0.0 appear as -1, so the Number cell still holds a valid number.
            /// </summary>
            public static XMLElement XMLCell(double value, int idx)
            {
                NumberFormatInfo numberSymbols = NumberFormatInfo.CurrentInfo;
                numberSymbols.NaNSymbol = "-1";
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                dataElement.Attribute("ss:Type", "Number");
                dataElement.TextNode = value.ToString(numberSymbols);
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            /// <summary>
            /// Integer number cell. Plain ToString is enough here because the culture's group
            /// separator is not used without a format string.
            /// </summary>
            public static XMLElement XMLCell(int value, int idx)
            {
                NumberFormatInfo numberSymbols = NumberFormatInfo.CurrentInfo;
                numberSymbols.NaNSymbol = "-1";
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                dataElement.Attribute("ss:Type", "Number");
                dataElement.TextNode = value.ToString();
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            /// <summary>
            /// Date cell in style s24 (Short Date), with the value formatted in the same
            /// year-month-dayThour:minute:second pattern as the summary date.
            /// </summary>
            public static XMLElement XMLCell(DateTime value, int idx)
            {
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                newCell.Style = "s24";
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                dataElement.Attribute("ss:Type", "DateTime");
                dataElement.TextNode = value.ToString("yyyy-MM-dd'T'HH:mm:ss");
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            /// <summary>
            /// Booleans become String cells holding the lowercase text "true" or "false", not
            /// spreadsheet Boolean values.
            /// </summary>
            public static XMLElement XMLCell(bool value, int idx)
            {
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                dataElement.Attribute("ss:Type", "String");
                dataElement.TextNode = value ? "true" : "false";
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            /// <summary>
            /// Element-tree version of the hyperlink cell. With idx 0 no ss:Index is written.
            /// </summary>
            public static XMLElement XMLHRef(string href, string caption) { return XMLElement.XMLHRef(href, caption, 0); }
            public static XMLElement XMLHRef(string href, string caption, int idx)
            {
                XMLElement newCell = new XMLElement() { ElementName = "Cell" };
                XMLElement dataElement = new XMLElement() { ElementName = "Data" };
                if (idx != 0)
                {
                    newCell.Attribute("ss:Index", idx);
                }
                // The link style and the "#sheet!A1" target are set exactly as the HRef property
                // would set them.
                newCell.Style = "s21";
                newCell.Attribute("ss:HRef", "#"+href+"!A1");
                dataElement.Attribute("ss:Type", "String");
                dataElement.TextNode = caption;
                newCell.AddSubElement(dataElement);
                return newCell;
            }
            #endregion
            #endregion
            #endregion
        }
    }
}
