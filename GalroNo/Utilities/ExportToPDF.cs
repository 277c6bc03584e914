/*
 * Builds a one-page A3 landscape PDF that summarises a calculation. The page has a 300 dpi render
 * of the visual across the top and a black-bordered box below it. The box holds legends for the
 * active themes at its right edge, then a date/file/calculator/remarks block, then a two-column
 * list of calculation settings. CreateDocument must run before Save, which writes the file and
 * opens it in the shell's default viewer. The drawing steps share _grfx and the
 * _positionX/_positionY cursor, and each step starts where the previous one left the cursor, so
 * their order matters.
 */
using LordeRel;
using LordeRel.Themes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using PageSize = PdfSharp.PageSize;
using PageOrientation = PdfSharp.PageOrientation;
using ZaldeRex;

namespace GalroNo.Utilities {
  public class ExportToPDF {
    /// <summary>
    /// Page margins in PDF points, the default XGraphics unit.
    /// </summary>
    private const double marginX = 10.0;
    private const double marginY = 10.0;
    private const double marginBottom = 10.0;
    private const PageSize _pageSize = PageSize.A3;
    private const PageOrientation _pageOrientation = PageOrientation.Landscape;
    private PdfDocument pdf;
    private readonly IreneDraw _ireneVisual;
    private readonly ICapacityOptions _capacityOptions;
    private readonly ISubGrid _subGrid;
    private XGraphics _grfx;
    private readonly XFont _font;
    /// <summary>
    /// Drawing cursor shared by the print helpers; CreateDocument and PrintInfo advance it between
    /// steps.
    /// </summary>
    double _positionX;
    double _positionY;
    double _lineHeight;
    readonly string _fileName;
    readonly string _calculatorName;
    readonly string _remarks;

    public ExportToPDF(IreneDraw ireneVisual, ICapacityOptions capacityOptions, ISubGrid subGrid, string fileName, string calculatorName, string remarks) {
      // Makes code-page encodings available under .NET before any PDF font or text work is done.
      System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

      _ireneVisual = ireneVisual;
      _capacityOptions = capacityOptions;
      _subGrid = subGrid;
      _font = new XFont("Arial", 12);
      _fileName = Path.GetFileNameWithoutExtension(fileName);
      // Example: a 20-character name "ProjectNetworkNorth2" keeps its last 12 characters and
      // becomes "...etworkNorth2".
      if (_fileName.Length > 15) {
        //truncate to 15 characters
        _fileName = "..." + _fileName.Substring(Math.Max(0, _fileName.Length - 12));
      }
      _calculatorName = calculatorName;
      _remarks = remarks;
    }

    public void Save(string fileName) {
      // Throws if CreateDocument has not been called first, because pdf is only assigned there.
      pdf.Save(fileName);
      // And start PDF viewer
      Process p = new() {
        StartInfo = new ProcessStartInfo(fileName) { UseShellExecute = true }
      };
      // UseShellExecute lets the OS open the PDF with whatever application is associated with the
      // extension.
      p.Start();
    }

    public void CreateDocument(IProgress<string>? progress = null) {
      if (progress != null) {
        progress.Report(Properties.Resources.PDFExport14);
      }
      // Each call starts a fresh document, replacing any earlier one.
      pdf = new PdfDocument();
      PdfPage page = pdf.AddPage();
      page.Size = _pageSize;
      page.Orientation = _pageOrientation;
      _grfx = XGraphics.FromPdfPage(page);

      if (progress != null) {
        progress.Report(Properties.Resources.PDFExport15);
      }
      RenderTargetBitmap bmp = null;
      // CreateImage renders WPF content, so it must run on the UI thread; when called from a
      // background worker it is marshalled through the visual's Dispatcher and the bitmap is
      // returned.
      if (Application.Current.Dispatcher.CheckAccess()) {
        bmp = _ireneVisual.CreateImage(300);
      } else {
        bmp = _ireneVisual.Dispatcher.Invoke(() => {
          return _ireneVisual.CreateImage(300);
        });
      }

      XImage image = ToXImage(bmp);
      // Height-to-width ratio of the rendered image; for example, 3000x1500 pixels gives 0.5.
      var prop = (double)image.PixelHeight / image.PixelWidth;
      _positionX = marginX;
      _positionY = marginY;
      double width = _grfx.PageSize.Width;
      double height = _grfx.PageSize.Height;
      // The image height is scaled from the full page width, while the drawn width subtracts both
      // margins.
      double xImageHeight = _grfx.PageSize.Width * prop;
      double imageWidth = _grfx.PageSize.Width - 2 * marginX;
      _grfx.DrawImage(image, _positionX, _positionY, imageWidth, xImageHeight);
      // Moves the cursor below the image so that the box and everything inside it start under the
      // picture.
      _positionY += xImageHeight + marginY;
      // The box stretches from just below the image to the bottom margin.
      double rectHeight = height - _positionY - marginBottom;
      XPen pen = new(XColor.FromKnownColor(XKnownColor.Black));
      _grfx.DrawRectangle(pen, _positionX, _positionY, imageWidth, rectHeight);

      if (progress != null) {
        progress.Report(Properties.Resources.PDFExport16);
      }
      // Legends are drawn at the current cursor, which is the top of the box, before the cursor
      // moves on to the text.
      PrintLegenda(width);

      // Nine W's give a fixed column width, and their height plus 5 points gives the line spacing.
      XSize sz = _grfx.MeasureString("WWWWWWWWW", _font);
      _lineHeight = sz.Height + 5;
      _positionX += 10;
      _positionY += 20;
      if (progress != null) {
        progress.Report(Properties.Resources.PDFExport17);
      }
      // PrintInfo itself moves _positionX right by two column widths; adding one more here puts
      // the settings three widths to the right of the info block's start.
      PrintInfo(sz, _lineHeight);
      _positionX += sz.Width;

      if (progress != null) {
        progress.Report(Properties.Resources.PDFExport18);
      }
      PrintCalculationSettings(_grfx, _lineHeight);
    }

    /// <summary>
    /// Legends are stacked from the right page edge leftwards. Each one reserves its bitmap Width
    /// plus a 20-point gap, so the first sits at pageWidth minus (width + 20), and the next sits
    /// that much further left.
    /// </summary>
    private void PrintLegenda(double pageWidth) {
      double legendaWidth = 0;
      if (_ireneVisual.ActivePipelineTheme is not PipelineNoneTheme) {
        RenderTargetBitmap pLegenda = Legenda(_ireneVisual.ActivePipelineTheme);
        legendaWidth += pLegenda.Width + 20;
        XImage imagePLegenda = ToXImage(pLegenda);
        _grfx.DrawImage(imagePLegenda, pageWidth - legendaWidth, _positionY + 10);
      }

      if (_ireneVisual.ActiveStationTheme is not StationNoneTheme) {
        RenderTargetBitmap sLegenda = Legenda(_ireneVisual.ActiveStationTheme);
        legendaWidth += sLegenda.Width + 20;
        XImage imageSLegenda = ToXImage(sLegenda);
        _grfx.DrawImage(imageSLegenda, pageWidth - legendaWidth, _positionY + 10);
      }

      if (_ireneVisual.ActiveConsumerTheme is not ConsumerNoneTheme) {
        RenderTargetBitmap cLegenda = Legenda(_ireneVisual.ActiveConsumerTheme);
        legendaWidth += cLegenda.Width + 20;
        XImage imageCLegenda = ToXImage(cLegenda);
        _grfx.DrawImage(imageCLegenda, pageWidth - legendaWidth, _positionY + 10);
      }
    }

    /// <summary>
    /// Writes twelve labels on rows 0–11 at the cursor, then moves right and writes each value on
    /// the same row as its label.
    /// </summary>
    private void PrintCalculationSettings(XGraphics grfx, double lineHeight) {
      if (_capacityOptions.UseAllSubgrids) {
        PrintString(Properties.Resources.PDFExport01 + ":", 0);
      } else {
        PrintString(Properties.Resources.PDFExport02 + ":", 0);
      }
      PrintString(Properties.Resources.PDFExport03 + ":", 1);
      PrintString(Properties.Resources.PDFExport04 + ":", 2);
      PrintString(Properties.Resources.PDFExport05 + ":", 3);
      PrintString(Properties.Resources.PDFExport06 + ":", 4);
      PrintString(Properties.Resources.PDFExport07 + ":", 5);
      PrintString(Properties.Resources.PDFExport08 + ":", 6);
      PrintString(Properties.Resources.PDFExport09 + ":", 7);
      PrintString(Properties.Resources.PDFExport10 + ":", 8);
      PrintString(Properties.Resources.PDFExport11 + ":", 9);
      PrintString(Properties.Resources.PDFExport12 + ":", 10);
      PrintString(Properties.Resources.PDFExport13 + ":", 11);

      // The value column is offset by the width of the PDFExport11 label plus one W.
      XSize sz2 = grfx.MeasureString(Properties.Resources.PDFExport11 + ":W", _font);
      _positionX += sz2.Width;
      // On row 0, the value is "Yes" when all subgrids are used; otherwise it is the chosen
      // subgrid's NomPresId.
      if (_capacityOptions.UseAllSubgrids) {
        PrintString(Properties.Resources.Yes + ":", 0);
      } else {
        PrintString(_subGrid.NomPresId + ":", 0);
      }
      PrintString(_capacityOptions.UseExternalDemand ? Properties.Resources.Yes : Properties.Resources.No, 1);
      // Numbers are formatted in the current culture, so decimal separators follow the user's
      // settings.
      PrintString(_capacityOptions.DayTemperature_Celsius.ToString(), 2);
      PrintString(_capacityOptions.GasTemperature_Celsius.ToString(), 3);
      PrintString(_capacityOptions.Accuracy.ToString(), 4);
      PrintString(_capacityOptions.ConnectivityTolerance_m.ToString(), 5);
      PrintString(_capacityOptions.UseProjected ? Properties.Resources.Yes : Properties.Resources.No, 6);
      PrintString(_capacityOptions.UseHeight ? Properties.Resources.Yes : Properties.Resources.No, 7);
      PrintString(_capacityOptions.RefHeight_m.ToString(), 8);
      PrintString(_capacityOptions.ProfileTolerance_m.ToString(), 9);
      PrintString(_capacityOptions.UseStationLimits ? Properties.Resources.Yes : Properties.Resources.No, 10);
      PrintString(_capacityOptions.UseRegulators ? Properties.Resources.Yes : Properties.Resources.No, 11);
    }

    /// <summary>
    /// Rows are placed at _lineHeight steps below the current cursor; y is the text baseline.
    /// </summary>
    private void PrintString(string s, int lineNumber) {
      _grfx.DrawString(s, _font, XBrushes.Black, _positionX, _positionY + _lineHeight * lineNumber);
    }
    private void PrintString(string s, XPoint point) {
      _grfx.DrawString(s, _font, XBrushes.Black, point);
    }

    /// <summary>
    /// Writes the labels in one column and the values one column width to the right, moving
    /// _positionX right by two widths in total.
    /// </summary>
    private void PrintInfo(XSize sz, double lineHeight) {
      //Print labels
      XTextFormatter formatter = new(_grfx);

      XPoint topLeft = new(_positionX, _positionY);
      XRect rect = new(topLeft, sz);
      XVector dy = new(0, lineHeight);
      PrintString(Properties.Resources.Date + ":", rect.TopLeft);
      rect.Offset(dy);
      PrintString(Properties.Resources.File + ":", rect.TopLeft);
      rect.Offset(dy);
      PrintString(Properties.Resources.Calculator + ":", rect.TopLeft);
      rect.Offset(dy);
      PrintString(Properties.Resources.Remarks + ":", rect.TopLeft);
      rect.Offset(dy);
      //Remarks can have height > lineheight, so adjust
      rect.Size = new XSize(sz.Width * 2, 200);
      // The remarks wrap inside a box twice the column width and 200 points tall, starting one row
      // below the Remarks label.
      formatter.DrawString(_remarks, _font, XBrushes.Black, rect);

      //move to the right
      topLeft.X += sz.Width;
      // The cursor advance is kept separate from topLeft, which is only used for placing the
      // values.
      _positionX += sz.Width;

      //Print values
      rect = new XRect(topLeft, sz);
      dy = new XVector(0, lineHeight);

      // A fixed day-month-year format is used, regardless of the current culture.
      PrintString(DateTime.Now.ToString("dd-MM-yyyy HH:mm"), rect.TopLeft);
      rect.Offset(dy);
      PrintString(_fileName, rect.TopLeft);
      rect.Offset(dy);
      PrintString(_calculatorName, rect.TopLeft);
      _positionX += sz.Width;
    }

    /// <summary>
    /// Renders a theme legend as a bitmap: the theme name as the title, then one colour swatch per
    /// brush, stepping 12 units down from y=30. Each swatch gets a label while labels remain; any
    /// brushes beyond the label count are drawn without text. A null theme yields null.
    /// </summary>
    private RenderTargetBitmap Legenda(Theme th) {
      if (th == null) {
        return null;
      }
      var ci = CultureInfo.CurrentCulture;
      var flowDirection = new FlowDirection();
      var typeface = new Typeface("Microsoft Sans Serif");
      var foreground = Brushes.Black;
      var rectSize = new Size(55, 12);
      var rectLocation = new Point(30, 30);
      var textLocation = new Point(0, 36);
      var titleLocation = new Point(0, 10);
      var offset = new Vector(0, 12);
      int i = 0;

      DrawingVisual v = new();
      using (DrawingContext ctx = v.RenderOpen()) {
        try {
          foreach (Brush classBrush in th.GetBrushes()) {
            // A brush must be frozen on the thread that owns it, so the freeze is dispatched to
            // the UI thread when needed.
            if (classBrush.CanFreeze) {
              if (Application.Current.Dispatcher.CheckAccess()) {
                classBrush.Freeze();
              } else {
                Application.Current.Dispatcher.Invoke(() => {
                  classBrush.Freeze();
                });
              }
            }
            ctx.DrawRectangle(classBrush, null, new Rect(rectLocation, rectSize));
            if (th.LegendaLabels.Count > 0 && i < th.LegendaLabels.Count) {
              ctx.DrawText(new FormattedText(th.LegendaLabels[i++], ci, flowDirection, typeface, 8.25, foreground, 1.25), textLocation);
            }
            rectLocation += offset;
            textLocation += offset;
          }
          ctx.DrawText(new FormattedText(LegendaTitle(th), ci, flowDirection, typeface, 8.25, foreground, 1.25), titleLocation);
        } finally {
          ctx.Close();
        }
      }
      //create bitmap
      const double dpi = 3.125;
      // 100x242 DIPs at 300 dpi gives 312x756 pixels. Anything drawn past the bitmap is clipped,
      // so about 17 swatches fit below the title.
      int width = (int)(100 * dpi);
      int height = (int)(242 * dpi);
      RenderTargetBitmap bmp = new(width, height, 300, 300, System.Windows.Media.PixelFormats.Pbgra32);
      bmp.Render(v);

      return bmp;
    }

    /// <summary>
    /// PDFsharp's own build reads images from streams, so the WPF bitmap goes in as a PNG. The
    /// stream stays open, as the document reads it when it is saved.
    /// </summary>
    private static XImage ToXImage(BitmapSource bitmap) {
      var encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(bitmap));
      var stream = new MemoryStream();
      encoder.Save(stream);
      // Rewinds the stream so that the image reader starts at the PNG header instead of at the end
      // of the written data.
      stream.Position = 0;
      return XImage.FromStream(stream);
    }

    /// <summary>
    /// The legend title is simply the theme's name.
    /// </summary>
    private static string LegendaTitle(Theme th) {
      return th.Name;
    }
  }
}
