/*
 * Exports the current map view to a one-page PDF: the constructor shows a dialog and, on OK,
 * builds the page, saves it under the given file name and opens it. The page holds the view image
 * scaled to the page width, a framed area below it, theme legends along that area's right side, a
 * header column block and a calculation-settings block. The legend bitmaps and the PNG conversion
 * use System.Drawing, and the page is drawn through PDFsharp's XGraphics. The helpers log a marker
 * line to a shared buffer and rethrow, so any failure ends up in the single message box shown by
 * CreateDocument.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;

using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;


namespace DalvaNex
{
  public class PdfExport
  {
    XFont font = new XFont("Arial", 12);
    /// <summary>
    /// Its Remarks and CalculatorName are read by PrintInfo after the dialog has closed, so the
    /// same instance must be used for showing and for printing.
    /// </summary>
    PdfDialog pdfDlg = new PdfDialog();

    PdfSharp.PageSize pageSize;
    PdfSharp.PageOrientation pageOrientation;
    String pdfFileName = String.Empty;

    /// <summary>
    /// Static, so it is shared by every instance; each constructor call clears it, which leaves
    /// only the messages of the latest export.
    /// </summary>
    static System.Text.StringBuilder debugMsg = new System.Text.StringBuilder();

    // PDFsharp's .NET Standard build reads no system fonts by itself.
    static PdfExport()
    {
      // A resolver that is already installed is kept; the static constructor runs once, before the
      // first use of PdfExport.
      if (GlobalFontSettings.FontResolver == null)
        GlobalFontSettings.FontResolver = new PdfFontResolver();
    }

    /// <summary>
    /// PDFsharp's .NET Standard build takes no GDI+ image, so the bitmap goes in as a PNG stream.
    /// </summary>
    static XImage ToXImage(Bitmap bmp)
    {
      MemoryStream png = new MemoryStream();
      bmp.Save(png, ImageFormat.Png);
      // Save leaves the stream positioned at its end; rewinding lets XImage read the PNG from the
      // first byte.
      png.Position = 0;
      return XImage.FromStream(png);
    }

    /// <summary>
    /// Constructing an instance performs the whole export, with the page fixed at A3 landscape; if
    /// the dialog is cancelled nothing is created or written.
    /// </summary>
    public PdfExport(String _fileName)
    {
      debugMsg.Clear();
      pageSize = PdfSharp.PageSize.A3;
      pageOrientation = PdfSharp.PageOrientation.Landscape;

      pdfFileName = _fileName;

      if (ShowDialog())
        CreateDocument();
    }

    /// <summary>
    /// Any dialog result other than OK counts as a cancel.
    /// </summary>
    private bool ShowDialog()
    {
      if (pdfDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        return true;

      return false;
    }

    static void LogMessage(String msg)
    {
      debugMsg.AppendLine(msg);
    }

    private void CreateDocument()
    {
      // The helper methods log and rethrow, so every drawing error ends here and is shown as a
      // single message; after an error the document is not saved.
      try
      {
        // Create a new PDF document
        PdfDocument document = new PdfDocument();

        // Create an empty page
        PdfPage page = document.AddPage();
        page.Size = pageSize;
        page.Orientation = pageOrientation;

        // Get an XGraphics object for drawing
        XGraphics grfx = XGraphics.FromPdfPage(page);

        // create an image item for the page
        // in the Pdf world the DPI is set to the actual screen dpi
        float screenDpi = 1200.0f;
        // Works on a copy, so the resolution change does not touch the shared view image.
        Bitmap tempBmp = new Bitmap(ViewInterface.TotalImage);
        tempBmp.SetResolution(screenDpi, screenDpi);
        XImage pdfImage = ToXImage(tempBmp);
        // Height over width of the PNG, used to keep the image's proportions when it is scaled to
        // the page.
        double aspectRatio = (double)pdfImage.PixelHeight / (double)pdfImage.PixelWidth;

        // Create a rectangle for the image
        double marginX = 10;
        double marginY = 10;
        double marginZ = 10;
        double imageX = 0 + marginX;
        double imageY = 0 + marginY;
        double pageWidth = grfx.PageSize.Width;
        double pageHeight = grfx.PageSize.Height;
        // The height is taken from the full page width, while the drawn width leaves a margin on
        // each side; for example, with a page width of 1000 and a ratio of 0.5 the image is 980
        // wide and 500 high.
        double imageHeight = grfx.PageSize.Width * aspectRatio;
        double imageWidth = grfx.PageSize.Width - 2 * marginX;

        // Draw the image
        grfx.DrawImage(pdfImage, imageX, imageY, imageWidth, imageHeight);

        // Continuing that example, the frame starts at 10 + 500 + 10 = 520, and its height is the
        // page height minus 520 minus the bottom margin.
        imageY += imageHeight + marginY;           // set starting point for legenda
        double frameHeight = pageHeight - imageY - marginZ;

        // Draw a surrounding frame below the image
        XPen myPen = new XPen(XColors.Black);
        // Uses the same left edge and width as the image, so the frame lines up with it.
        grfx.DrawRectangle(myPen, imageX, imageY, imageWidth, frameHeight);

        // Spacing inside the frame, used both for the legends and for the text blocks.
        double marginLegX = 10;
        double marginLegY = 10;

        // pint the legenda
        PrintLegenda(grfx, marginLegX, marginLegY, imageY, pageWidth);



        XFont captionFont = new XFont("Arial", 12);
        // The width of nine W's sets a fixed caption column width, and the same size is passed to
        // PrintInfo for its columns.
        XSize stringSize = grfx.MeasureString("WWWWWWWWW", captionFont);
        // Line pitch is the font height plus 5 units of spacing.
        double lineHeight = stringSize.Height + 5;
        double positionX = imageX + marginLegX;
        // Text starts 10 units in from the frame's left edge and 20 units below its top.
        double positionY = imageY + 2 * marginLegY;


        // print general information of the printout.
        PrintInfo(grfx, ref positionX, positionY, captionFont, stringSize, lineHeight);

        // add the width of the MeasureString caption to given the offset for printing the Calculator name.
        positionX += stringSize.Width;

        // prints the general calculation settings 
        PrintCalculationSettings(grfx, ref positionX, positionY, captionFont, lineHeight);





        // Save the document
        document.Save(pdfFileName);

        // Start a viewer
        Process.Start(pdfFileName);
      }
      catch (Exception e)
      {
        // The marker goes to the debug buffer and the exception text to the user; the exception is
        // not rethrown, so the constructor returns normally.
        LogMessage("!!!!! EXCEPTION In CreateDocument !!!!!");
        System.Windows.Forms.MessageBox.Show(e.Message);
      }
    }

    /// <summary>
    /// Places one legend bitmap per active theme from right to left, starting at the page's right
    /// edge and hanging marginY below positionY.
    /// </summary>
    private static void PrintLegenda(XGraphics grfx, double marginX, double marginY, double positionY, double pageWidth)
    {
      try
      {
        // Running total of the widths already used from the right edge.
        double x = 0;
        foreach (Theme th in ViewInterface.ActiveThemes())
        {
          // Themes in any of these four categories get no legend.
          if (th.ThemeCategory == Theme.eThemeCategory.LNone ||
              th.ThemeCategory == Theme.eThemeCategory.SNone ||
              th.ThemeCategory == Theme.eThemeCategory.ENone ||
              th.ThemeCategory == Theme.eThemeCategory.CNone)
            continue;

          Bitmap bmp = Legenda(th);
          // Each legend takes its own width plus twice the margin; with widths of 100 and 120 and
          // a margin of 10, the first is drawn at pageWidth - 120 and the second at pageWidth -
          // 260.
          x += bmp.Width + (2 * marginX);
          // No size is given, so PDFsharp sizes the image from its pixel count and resolution.
          grfx.DrawImage(ToXImage(bmp), pageWidth - x, positionY + marginY);
        }
      }
      catch (Exception)
      {
        LogMessage("!!!!! Start Function PrintLegenda !!!!!");
        throw;
      }
    }

    /// <summary>
    /// Draws twelve caption rows and, in a second column, their values; row k is placed at
    /// positionY + k * lineHeight, so captions and values must keep the same order.
    /// </summary>
    private static void PrintCalculationSettings(XGraphics grfx, ref double positionX, double positionY, XFont font, double lineHeight)
    {
      try
      {
        // Every value shown comes from the grid's capacity options, and the units follow the
        // current view options.
        CapacityOptions co = ViewInterface.MyGrid.CapacityOptions;
        ViewOptions vo = ViewOptions.Instance;

        // Row 0 changes both its caption and its value depending on whether all subgrids are used.
        if (co.UseAllSubgrids)
          grfx.DrawString(DalvaNex.Properties.Messages.Report129 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 0);
        else
          grfx.DrawString(DalvaNex.Properties.Messages.Report5 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 0);

        grfx.DrawString(DalvaNex.Properties.Messages.Report128 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 1);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport01 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 2);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport02 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 3);
        grfx.DrawString(DalvaNex.Properties.Messages.Report123 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 4);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport03 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 5);
        grfx.DrawString(DalvaNex.Properties.Messages.Report127 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 6);
        grfx.DrawString(DalvaNex.Properties.Messages.Report170 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 7);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport04 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 8);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport05 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 9);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport06 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 10);
        grfx.DrawString(DalvaNex.Properties.Messages.Report20 + ":", font, XBrushes.Black, positionX, positionY + lineHeight * 11);

        // measure the size of the longest caption
        XSize sz = grfx.MeasureString(DalvaNex.Properties.Messages.PdfExport05 + ":W", font);
        // The value column is offset by the measured width of this caption plus one W as spacing;
        // positionX is passed by reference, but the caller does not use it afterwards.
        positionX += sz.Width;

        // With all subgrids the value is the AboutBox11 text; otherwise it is the active subgrid's
        // NomPresId.
        if (co.UseAllSubgrids)
          grfx.DrawString(DalvaNex.Properties.Messages.AboutBox11, font, XBrushes.Black, positionX, positionY + lineHeight * 0);
        else
          grfx.DrawString(ViewInterface.ActiveSubgrid.NomPresId, font, XBrushes.Black, positionX, positionY + lineHeight * 0);
        // Yes/no settings show the AboutBox11 text when the flag is true and the AboutBox12 text
        // when it is false.
        grfx.DrawString(co.UseExternalDemand ? DalvaNex.Properties.Messages.AboutBox11 : DalvaNex.Properties.Messages.AboutBox12, font, XBrushes.Black, positionX, positionY + lineHeight * 1);
        grfx.DrawString(co.DayTemperature.ToString(Temperature.FormatWithUnit(vo.TemperatureUnits)), font, XBrushes.Black, positionX, positionY + lineHeight * 2);
        grfx.DrawString(co.GasTemperature.ToString(Temperature.FormatWithUnit(vo.TemperatureUnits)), font, XBrushes.Black, positionX, positionY + lineHeight * 3);
        grfx.DrawString(co.Accuracy.ToString(), font, XBrushes.Black, positionX, positionY + lineHeight * 4);
        grfx.DrawString(co.ConnectivityTolerance.ToString(Length.FormatWithUnit(vo.LengthUnits)), font, XBrushes.Black, positionX, positionY + lineHeight * 5);
        grfx.DrawString(co.UseProjected ? DalvaNex.Properties.Messages.AboutBox11 : DalvaNex.Properties.Messages.AboutBox12, font, XBrushes.Black, positionX, positionY + lineHeight * 6);
        grfx.DrawString(co.UseHeight ? DalvaNex.Properties.Messages.AboutBox11 : DalvaNex.Properties.Messages.AboutBox12, font, XBrushes.Black, positionX, positionY + lineHeight * 7);
        grfx.DrawString(co.RefHeight.ToString(Length.FormatWithUnit(vo.LengthUnits)), font, XBrushes.Black, positionX, positionY + lineHeight * 8);
        grfx.DrawString(co.ProfileTolerance.ToString(Length.FormatWithUnit(vo.LengthUnits)), font, XBrushes.Black, positionX, positionY + lineHeight * 9);
        grfx.DrawString(co.UseStationLimits ? DalvaNex.Properties.Messages.AboutBox11 : DalvaNex.Properties.Messages.AboutBox12, font, XBrushes.Black, positionX, positionY + lineHeight * 10);
        grfx.DrawString(co.UseRegulators ? DalvaNex.Properties.Messages.AboutBox11 : DalvaNex.Properties.Messages.AboutBox12, font, XBrushes.Black, positionX, positionY + lineHeight * 11);
      }
      catch (Exception)
      {
        // Rethrows after logging, so CreateDocument shows the message and does not save.
        LogMessage("!!!!! EXCEPTION IN PrintCalculationSettings !!!!!");
        throw;
      }
    }

    /// <summary>
    /// Prints a four-caption column, a wrapped remarks box below it, and a value column one caption
    /// width to the right; positionX comes back advanced by two caption widths.
    /// </summary>
    private void PrintInfo(XGraphics grfx, ref double positionX, double positionY, XFont font, XSize sz, double lineHeight)
    {
      try
      {
        // XTextFormatter is used only for the remarks, because it wraps text inside a rectangle.
        XTextFormatter tf = new XTextFormatter(grfx);

        // prepare for the first caption
        XPoint p = new XPoint(positionX, positionY);
        // give the offset of each caption. Caution; dont mix it with the width of the string!!
        XRect r = new XRect(p, sz);
        // define how big the incremental offset will be.
        XVector vct = new XVector(0, lineHeight);

        // print aboutbox info
        grfx.DrawString(DalvaNex.Properties.Messages.Report3 + ":", font, XBrushes.Black, r.TopLeft);
        // Each Offset moves the rectangle down by one line pitch; only its top-left corner is used
        // as the text anchor.
        r.Offset(vct);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport07 + ":", font, XBrushes.Black, r.TopLeft);
        r.Offset(vct);

        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport08 + ":", font, XBrushes.Black, r.TopLeft);
        r.Offset(vct);
        grfx.DrawString(DalvaNex.Properties.Messages.PdfExport09 + ":", font, XBrushes.Black, r.TopLeft);
        r.Offset(vct);

        // this section prints the remarks in a height of 200 and a width of twice the caption width given to the function                

        r.Size = new XSize(2 * sz.Width, 200);
        // After four offsets the box's top is at positionY + 4 * lineHeight; the remarks are
        // wrapped to twice the caption width and a height of 200.
        tf.DrawString(pdfDlg.Remarks, font, XBrushes.Black, r);

        // prepare for the right collumn
        p.X = positionX + sz.Width;
        // The caller sees this shift and the one at the end, and then adds one more caption width
        // itself, so the settings block starts three caption widths to the right of the first
        // column.
        positionX += sz.Width;
        // A new rectangle restarts the right column at the first row.
        r = new XRect(p, sz);

        // print information
        grfx.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, XBrushes.Black, r.TopLeft);
        r.Offset(vct);
        string txt = Path.GetFileNameWithoutExtension(Form1.MainXMLFileName);
        // Names longer than 15 characters are cut to "..." followed by their last 12 characters,
        // so the result is 15 characters long.
        if (txt.Length > 15) txt = "..." + txt.Substring(Math.Max(0, txt.Length - 12));
        grfx.DrawString(txt, font, XBrushes.Black, r.TopLeft);
        r.Offset(vct);
        grfx.DrawString(pdfDlg.CalculatorName, font, XBrushes.Black, r.TopLeft);
        positionX += sz.Width;
      }
      catch (Exception)
      {
        LogMessage("!!!!! EXCEPTION IN PrintInfo !!!!!");
        throw;
      }
    }

    /// <summary>
    /// Renders one theme's legend into a bitmap: a title on the first row, then one coloured box
    /// per colour with a right-aligned label beside it.
    /// </summary>
    private static Bitmap Legenda(Theme th)
    {
      const String fs = "Microsoft Sans Serif";
      const int w = 100;
      const int h = 250;
      // With h = 250 the step is 10, so the title sits at y = 10 and the first colour row at y =
      // 30.
      const int step = h / 25;

      Rectangle rct = new Rectangle();
      RectangleF rf = new RectangleF();
      SizeF sf;
      // NoClip lets label text extend past its layout rectangle instead of being cut off.
      StringFormat sfmt = new StringFormat(StringFormatFlags.NoClip);

      try
      {
        // A null theme produces no bitmap.
        if (th == null)
          return null;

        // definitions
        Bitmap bmp = new Bitmap(w, 242);
        Graphics gfx = Graphics.FromImage(bmp);
        SolidBrush brush = new SolidBrush(Color.Black);
        System.Drawing.Font ft = new Font(fs, 8.25F);
        // Continuous values use the configured number of decimals (for example, Decimals 2 gives
        // "F2" and 12.50), while Discrete themes round to whole numbers.
        String fmt = "F" + ViewOptions.Instance.Decimals;
        sfmt.Alignment = StringAlignment.Far;

        if (th.Type == Theme.eType.Discrete)
          fmt = "0";

        String s = LegendaTitle(th);

        rf.X = 10;
        // The label rectangle starts 10 units from the left, is 55 units wide and is one step plus
        // 2 high.
        rf.Y = step * 3;
        rf.Width = 55;
        rf.Height = step + 2;

        // RectangleF is a struct passed by value, so any widening done inside ColorRectangle stays
        // local; only the returned box's position reflects it, and labels here still use the
        // 55-wide rectangle.
        rct = ColorRectangle(gfx, rf, th, ft);

        // determine, if panel is big enough to hold title
        sf = gfx.MeasureString(s, ft);
        // If the title is wider, the bitmap is replaced by a wider one and the Graphics object is
        // recreated for it; all drawing so far is position-only, so nothing is lost.
        if (bmp.Width < sf.Width)
        {
          bmp = new Bitmap((int)sf.Width, 242);
          gfx.Dispose();
          gfx = Graphics.FromImage(bmp);
        }

        // title, begint op eerste regel
        gfx.DrawString(s, ft, Brushes.Black, 0, step);

        // zet  regel over naar regel iets lager
        if (th.Type != Theme.eType.DiscreteFixed)
          rf.Offset(0, (int)(-0.5 * rct.Height));

        // Every branch below assigns this before it is drawn.
        String strLabel = "";

        // The colour box and the label rectangle move down together by one box height for each
        // colour index.
        for (int i = 0; i < th.NumberOfColors; i++)
        {
          // fill the feature in the highest color of the theme
          brush.Color = th.GetColor(i);
          gfx.FillRectangle(brush, rct);

          // Without labels, Discrete and DiscreteFixed themes show each band's upper bound: with
          // Min 0, Max 100 and 5 colours the labels are 20, 40, 60, 80, 100. Other types spread
          // N-1 values over N-2 steps and leave the last label empty: with 6 colours the labels
          // are 0, 25, 50, 75, 100 and "".
          if (th.Labels.Count == 0)
          {
            if (th.Type == Theme.eType.DiscreteFixed || th.Type == Theme.eType.Discrete)
              strLabel = (th.MinValue + (th.MaxValue - th.MinValue) * (i + 1) / th.NumberOfColors).ToString(fmt);
            // first item and last item are not draw
            else if (i < th.NumberOfColors - 1)
              strLabel = (th.MinValue + (th.MaxValue - th.MinValue) * i / (th.NumberOfColors - 2)).ToString(fmt);
            else
              strLabel = "";
          }
          else
          {
            // Labels are indexed by colour index, so at least NumberOfColors labels are required.
            // For Discrete themes the label is rewritten in the theme's own list as the band
            // centre; with Min 1, Max 5 and 5 labels this gives 1 to 5.
            if (th.Type == Theme.eType.Discrete)
              th.Labels[i] = (th.MinValue - 0.5 + (th.MaxValue - th.MinValue + 1) * (i + 0.5) / th.Labels.Count).ToString(fmt);
            strLabel = th.Labels[i];
          }

          // Unreversed themes draw the label and then step down, while reversed themes step down
          // first, so their labels sit one row lower against the boxes.
          if (th.IsReversed == false)
          {
            gfx.DrawString(strLabel, ft, Brushes.Black, rf, sfmt);
            rf.Offset(0, rct.Height);
          }
          else
          {
            rf.Offset(0, rct.Height);
            gfx.DrawString(strLabel, ft, Brushes.Black, rf, sfmt);
          }

          rct.Offset(0, rct.Height); // schuif  regel naar regel iets lager
        }

        // Only reached on success; the bitmap itself belongs to the caller.
        gfx.Dispose();
        brush.Dispose();
        ft.Dispose();

        return bmp;
      }
      catch (Exception)
      {
        LogMessage("!!!!! EXCEPTION IN Legenda !!!!!");
        throw;
      }
    }

    /// <summary>
    /// Returns the 30-wide colour box, 5 units to the right of the label rectangle and at the same
    /// top and height, after widening that rectangle to the size of the widest measured label.
    /// </summary>
    private static Rectangle ColorRectangle(Graphics g, RectangleF rf, Theme th, Font font)
    {
      try
      {
        // Without labels the box follows the given rectangle unchanged; for example, x 10 and
        // width 55 put it at x 70.
        if (th.Labels.Count > 0)
        {
          foreach (String s in th.Labels)
          {
            SizeF sfl = g.MeasureString(s, font);
            if (rf.Width < sfl.Width)
              rf.Size = sfl;
          }
        }
        // Widening assigns the whole measured size, so the row height can grow with the label font
        // as well.
        return new Rectangle((int)rf.Right + 5, (int)rf.Top, 30, (int)rf.Height);
      }
      catch (Exception)
      {
        LogMessage("!!!!! EXCEPTION IN ColorRectangle !!!!!");
        throw;
      }
    }

    /// <summary>
    /// Appends a unit or suffix to the theme title; the checks run in order and only the first
    /// match applies.
    /// </summary>
    private static String LegendaTitle(Theme th)
    {
      try
      {
        String s = th.Title;

        // The unit is chosen from the runtime type of ValueTypeMax, with each unit string taken
        // from the current view options.
        if (th.ValueTypeMax is Velocity)
          s += " " + Velocity.UnitString(ViewOptions.Instance.SpeedUnits);
        else if (th.ValueTypeMax is Pressure)
          s += " " + Pressure.UnitString(ViewOptions.Instance.PressureUnits);
        else if (th.ValueTypeMax is Flow)
          s += " " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
        else if (th.ValueTypeMax is TimeSpan)
          s += " h";
        else if (th.ThemeCategory == Theme.eThemeCategory.LDrukGradient)
          s += " " + Pressure.UnitString(ViewOptions.Instance.PressureUnits) + "/" + Length.UnitString(ViewOptions.Instance.LengthUnits);   // kPa/m (drukval per eenheid lengte)
        else if (s == "CML")
          s += " " + DalvaNex.Properties.Messages.Theme_52;        // Gem. Max. Last
        else if (s == "ML")
          s += " " + DalvaNex.Properties.Messages.Theme_53;

        // A title that matches none of the cases is returned unchanged.
        return s;
      }
      catch (Exception)
      {
        LogMessage("!!!!! EXCEPTION IN LegendaTitle !!!!!");
        throw;
      }
    }
  }
}
