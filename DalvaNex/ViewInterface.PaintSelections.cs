/*
 * Draws the view's transient and overlay graphics: rubber-band lines and frames are XOR-drawn
 * straight onto the screen, while selections and markings are painted over a copy of TotalImage in
 * a shared buffer that then becomes the picture box image. Map images are drawn into their screen
 * corner points through a colour-matrix filter chosen by PreferedColor. The scale bar and the
 * background raster share one length, taken from the view diagonal and rounded down by NiceNumber,
 * so bar segments and grid spacing match. Selected and marked objects are drawn through the same
 * shared drawSettings pen and colour, which each painter sets before use.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ExtensionMethods;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using FrameStyle=System.Windows.Forms.FrameStyle;


namespace DalvaNex {
  public static partial class ViewInterface {
    /// <summary>
    /// draws temp lines while changing objects or view
    /// </summary>
    /// <param name="pt">end point for the temp line</param>
    public static void PaintTempLine(PointD pt) {
      // The background colour is handed to the reversible draw so the XOR line contrasts with it,
      // and drawing the same line twice erases it.
      Color clrBackground = drawSettings.BackgroundColor;

      // A start point outside the box is replaced by where the start-to-pt line crosses the box
      // edge, so the on-screen line stays within the control.
      if (!MyPictureBox.Bounds.Contains(_ptStart)) {

        // An X of -1 in _ptEnd means no line has been drawn yet. The erase uses the old
        // _ptStartWithin, so it must run before the intersection updates it.
        if (_ptEnd.X != -1) {
          // clear the previous line
          ControlPaint.DrawReversibleLine(MyPictureBox.PointToScreen(_ptEnd), _ptStartWithin, clrBackground);
        }
        // find out the intersection between this line and the picture box
        Line2D ln = new Line2D(_ptStart, pt);
        PointD ptInt = PointD.Empty;
        RectangleD r = new RectangleD(PointD.Empty, new SizeD(MyPictureBox.Width, MyPictureBox.Height));

        // If the line is parallel to the box, _ptStartWithin keeps its previous value.
        if (r.Intersection(ln, out ptInt) != eLinePosition.Parallel) {
          _ptStartWithin = MyPictureBox.PointToScreen(ptInt);
        }
      } else {
        _ptStartWithin = MyPictureBox.PointToScreen(_ptStart);

        if (_ptEnd.X != -1) {
          // clear the previous line
          ControlPaint.DrawReversibleLine(MyPictureBox.PointToScreen(_ptEnd), _ptStartWithin, clrBackground);
        }
      }

      // _ptEnd only moves while pt is inside the bounds, so dragging outside leaves the line
      // ending at the last inside point.
      if (MyPictureBox.Bounds.Contains(pt)) {
        _ptEnd = pt;
      }

      // draw the new line
      ControlPaint.DrawReversibleLine(MyPictureBox.PointToScreen(_ptEnd), _ptStartWithin, clrBackground);
    }


    /// <summary>
    /// draws temp rectangles while changing view
    /// </summary>
    public static void PaintTempRectangle() {
      // Other mouse modes draw no frame; as with the line, repeating the call with the same points
      // erases the dashed frame.
      if (MouseMode == eMouseMode.zoom || MouseMode == eMouseMode.pan) {
        Rectangle rect = new Rectangle();

        Point[] pts = {
                              MyPictureBox.PointToScreen(_ptEnd),
                              MyPictureBox.PointToScreen(_ptStart)
                            };

        // Sorts the two corners so width and height are never negative, e.g. end (100,50) and
        // start (40,80) give X 40, width 60, Y 50, height 30.
        if (pts[0].X < pts[1].X) {
          rect.X = pts[0].X;
          rect.Width = pts[1].X - pts[0].X;
        } else {
          rect.X = pts[1].X;
          rect.Width = pts[0].X - pts[1].X;
        }

        if (pts[0].Y < pts[1].Y) {
          rect.Y = pts[0].Y;
          rect.Height = pts[1].Y - pts[0].Y;
        } else {
          rect.Y = pts[1].Y;
          rect.Height = pts[0].Y - pts[1].Y;
        }
        ControlPaint.DrawReversibleFrame(rect, Color.DarkGray, FrameStyle.Dashed);
      }
    }

   

    /// <summary>
    /// Both Graphics objects wrap the same _bufferImage, so the overlay strokes land on top of the
    /// copied TotalImage because they run after DrawImage. Marked objects are painted after
    /// selections and cover them where they overlap.
    /// </summary>
    public static void PaintSelectionsAndMarkings() {
      using (Graphics gOverlay = Graphics.FromImage(_bufferImage)) {
        using (Graphics gWorld = Graphics.FromImage(_bufferImage)) {
          gOverlay.Clear(MyPictureBox.BackColor);
          gWorld.Clear(MyPictureBox.BackColor);

          gWorld.DrawImage(TotalImage, new Point(0, 0));

          PaintSelectedItems(gOverlay);
          PaintMarkedObjects(gOverlay);
        }
      }
      MyPictureBox.Image = _bufferImage;
      MyPictureBox.Invalidate();
    }

    /// <summary>
    /// Sets the shared colour to red at alpha 127 and the pen to 5 times the type's line size, e.g.
    /// a station line size of 2 gives width 10. The first matching type branch wins, and a post-it
    /// gets its own selected painter with no pen width set here.
    /// </summary>
    private static void PaintSelectedItem(Graphics gOverlay, IreneObject selectedItem) {
      if (selectedItem == null) {
        return;
      }
      drawSettings.DrawingColor = Color.FromArgb(127, Color.Red);

      const float lineWidth = 5;

      if (selectedItem is Station) {
        drawSettings.Pen.Width = lineWidth * drawSettings.StationLineSize;
        PaintStation(gOverlay, (Station)selectedItem);
      } else if (selectedItem is Valve) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ValveLineSize;
        PaintValve(gOverlay, (Valve)selectedItem);
      } else if (selectedItem is HeightNode) {
        drawSettings.Pen.Width = lineWidth * drawSettings.HeightNodeLineSize;
        PaintHeightNode(gOverlay, (HeightNode)selectedItem);
      } else if (selectedItem is Consumer) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ConsumerLineSize;
        PaintConsumer(gOverlay, (Consumer)selectedItem);
      } else if (selectedItem is ProfileConsumer) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ProfileConsumerLineSize;
        PaintProfileConsumer(gOverlay, (ProfileConsumer)selectedItem);
      } else if (selectedItem is Pipeline) {
        drawSettings.Pen.Width = lineWidth * drawSettings.PipeLineSize;
        SetPipelineStyle((Pipeline)selectedItem);
        PaintPipeline(gOverlay, (Pipeline)selectedItem);
      } else if (selectedItem is PostIt) {
        PaintPostItSelected(gOverlay, (PostIt)selectedItem);
      }
      // Restores solid dashes on the shared pen so later painting does not inherit a style set
      // while painting this item.
      drawSettings.Pen.DashStyle = DashStyle.Solid;
    }

    /// <summary>
    /// With multiple-selection marking off, only SelectedItm is drawn; otherwise every entry of
    /// SelectedItems is.
    /// </summary>
    private static void PaintSelectedItems(Graphics gOverlay) {
      if (!SelectionValid) {
        return;
      }
      if (!ShowMarkingMultipleSelection) {
        PaintSelectedItem(gOverlay, SelectedItm);
      } else {
        foreach (var selectedItm in SelectedItems) {
          PaintSelectedItem(gOverlay, selectedItm);
        }
      }
    }

    /// <summary>
    /// _markedObjects pairs each object with its mark colour; objects whose IsValid is false are
    /// skipped.
    /// </summary>
    private static void PaintMarkedObjects(Graphics gOverlay) {
      if (!_markObjects) {
        return;
      }

      foreach (var pair in _markedObjects) {
        if (pair.Key.IsValid) {
          PaintMarkedObject(gOverlay, pair.Key, pair.Value);
        }
      }
    }


    /// <summary>
    /// Alpha starts at 0.5 and is scaled for objects outside the active subgrid, e.g. a percentage
    /// of 0.4 gives 0.2, so an alpha of 51. Marks use a width factor of 3 instead of the
    /// selection's 5, and post-its have no branch, so they are not marked.
    /// </summary>
    private static void PaintMarkedObject(Graphics gWorld, IreneObject markedObject, Color markColor) {
      double alpha = 0.5;

      if (markedObject.Parent != MyGrid.ActiveSubGrid) {
        alpha *= DrawSettings.Instance.InactiveSubgridAlphaPerc;
      }
      drawSettings.DrawingColor = Color.FromArgb((int)(255 * alpha), markColor);

      const float lineWidth = 3;

      if (markedObject is Station) {
        drawSettings.Pen.Width = lineWidth * drawSettings.StationLineSize;
        PaintStation(gWorld, (Station)markedObject);
      } else if (markedObject is Valve) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ValveLineSize;
        PaintValve(gWorld, (Valve)markedObject);
      } else if (markedObject is HeightNode) {
        drawSettings.Pen.Width = lineWidth * drawSettings.HeightNodeLineSize;
        PaintHeightNode(gWorld, (HeightNode)markedObject);
      } else if (markedObject is Consumer) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ConsumerLineSize;
        PaintConsumer(gWorld, (Consumer)markedObject);
      } else if (markedObject is ProfileConsumer) {
        drawSettings.Pen.Width = lineWidth * drawSettings.ProfileConsumerLineSize;
        PaintProfileConsumer(gWorld, (ProfileConsumer)markedObject);
      } else if (markedObject is Pipeline) {
        drawSettings.Pen.Width = lineWidth * drawSettings.PipeLineSize;
        SetPipelineStyle((Pipeline)markedObject);
        PaintPipeline(gWorld, (Pipeline)markedObject);
      }
      drawSettings.Pen.DashStyle = DashStyle.Solid;
    }



    #region Map Stuff
    /// <summary>
    /// Dynamic mode prepares maps for the current view bounds before the world files for those
    /// bounds are listed.
    /// </summary>
    public static void PaintMaps(Graphics gWorld) {
      GraphicsUnit grunit = GraphicsUnit.Point;

      ImageAttributes ia = GetImageAttributes();

      if (BackgroundOptions.Instance.MapMode == DynamicMap.eMapModes.Dynamic) {
        _map.PrepareDynamicMaps(_currentViewBounds);

      }
      try {
        // Each image's bounds are mapped onto the world file's points converted to screen
        // coordinates, so the image follows the view's position and scale. Each image is disposed
        // right after drawing, and an OutOfMemoryException ends the loop, skipping the remaining
        // maps.
        foreach (WorldFile wf in _map.GetWorldFiles(_currentViewBounds)) {
          using (Image im = wf.GetImage()) {
            if (im != null) {
              gWorld.DrawImage(im,
                               Array.ConvertAll(ToScreenCoordinates(wf.mp),
                                                v => (PointF)v),
                               im.GetBounds(ref grunit), grunit, ia);
            }
          }
        }
      } catch (OutOfMemoryException) { }//dirty dispose exception
    }

    /// <summary>
    /// Any colour value without its own case falls back to the default matrix.
    /// </summary>
    private static ImageAttributes GetImageAttributes() {
      ImageAttributes ia = new ImageAttributes();

      switch (PreferedColor) {
        case DynamicMap.MapColor.NormalColor:
          ia.SetColorMatrix(DynamicMap.DefaultColorMatrix);
          break;
        case DynamicMap.MapColor.GreyScale:
          ia.SetColorMatrix(DynamicMap.GreyScaleMatrix);
          break;
        case DynamicMap.MapColor.SoftToneColor:
          ia.SetColorMatrix(DynamicMap.SoftToneMatrix);
          break;
        case DynamicMap.MapColor.DarkGrey:
          ia.SetColorMatrix(DynamicMap.DarkGreyScaleMatrix);
          break;
        default:
          ia.SetColorMatrix(DynamicMap.DefaultColorMatrix);
          break;
      }
      return ia;
    }

    #endregion

    /// <summary>
    /// returns nice number (5E) closer to x
    /// </summary>
    /// <param name="x">arbitrary number</param>
    /// <returns>nice number</returns>
    public static double NiceNumber(double x) {
      // Rounds down onto the 1-2-5 series. For x 37, round is 10 and 20 is returned; for 60, 50 is
      // returned. The comparisons are strict, so 20 gives 10.
      if (x == 0) {
        return 0;
      }

      double round;

      if (x > 0) {
        round = Math.Pow(10, Math.Floor(Math.Log10(x)));

        if (5 * round < x) {
          return 5 * round;
        }
        if (2 * round < x) {
          return 2 * round;
        }
        return round;
      } else {
        // For negatives, round is minus a power of ten at or beyond x, so the result still does
        // not exceed x, e.g. -37 gives round -100, then -50 is returned.
        round = -Math.Pow(10, Math.Ceiling(Math.Log10(-x)));

        if (round / 5 < x) {
          return round / 5;
        }
        if (round / 2 < x) {
          return round / 2;
        }
        return round;
      }
    }

    public static double NiceNumberE(double x) {
      if (x == 0) {
        return 0;
      }

      // round is the power of ten at or above |x|. The first of 0.15, 0.2, 0.4 and 0.8 times round
      // that exceeds |x| is picked, otherwise round itself, and the sign of x is restored, e.g. 37
      // gives 40 and -37 gives -40.
      double round = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(x))));

      if (round * 0.15 > Math.Abs(x)) {
        round = round * 0.15;
      } else if (round * 0.2 > Math.Abs(x)) {
        round = round * 0.2;
      } else if (round * 0.4 > Math.Abs(x)) {
        round = round * 0.4;
      } else if (round * 0.8 > Math.Abs(x)) {
        round = round * 0.8;
      }

      return Math.Sign(x) * round;
    }

    /// <summary>
    /// returns nice number closer to x by dx steps
    /// </summary>
    /// <param name="x">arbitrary number</param>
    /// <param name="dx">step length</param>
    /// <returns>nice number</returns>
    public static double NiceNumber(double x, double dx) {
      // Returns the largest value of the form NiceNumber(x) plus whole steps of dx that does not
      // exceed x, e.g. x 37 and dx 3 give 20 + 5*3 = 35. The while loop steps back if the floor
      // overshoots.
      dx = Math.Abs(dx);
      double round = NiceNumber(x);

      round += dx * Math.Floor(Math.Abs(x - round) / dx);

      while (round > x) {
        round -= dx;
      }

      return round;
    }

    /// <summary>
    /// Takes a fifteenth of the view diagonal and rounds it down, e.g. a diagonal of 3000 gives
    /// 200, which becomes 100 because NiceNumber compares strictly.
    /// </summary>
    private static double ScaleLengthM(Size pbSize) {
      double length = PBDiagonalSizeM(pbSize) / 15;

      length = NiceNumber(length);
      return length;
    }

    /// <summary>
    /// Scales length by the ratio of the pixel diagonal to the world diagonal, e.g. an 800x600 box
    /// has a diagonal of 1000 px, so a world diagonal of 3000 and a length of 100 give about 33.3
    /// px.
    /// </summary>
    private static double MetersToPixels(Size pbSize, double length) {
      double lengthPBSpace = PBDiagonalSizeM(pbSize);
      double diagonalPB = Math.Sqrt(Math.Pow(pbSize.Width, 2) + Math.Pow(pbSize.Height, 2));
      double scaleLengthPix = length / lengthPBSpace * diagonalPB;

      return scaleLengthPix;
    }

    /// <summary>
    /// calculates the length between (0,0) and (width, height) of the picturebox
    /// </summary>
    /// <param name="pbSize">size of the picturebox</param>
    /// <returns></returns>
    private static double PBDiagonalSizeM(Size pbSize) {
      GeoPointD ptPBLU = new GeoPointD(ToWorldCoordinates(new PointD(0.0, 0.0)), Conversion.DisplayCoordinateSystem);
      GeoPointD ptPBRD =
        new GeoPointD(ToWorldCoordinates(new PointD(pbSize.Width, pbSize.Height)), Conversion.DisplayCoordinateSystem);

      // The distance between the top-left and bottom-right corners in display coordinates is
      // multiplied by 0.001.
      double diagonal = 0.001 * ptPBRD.Distance(ptPBLU);

      return diagonal;
    }

    /// <summary>
    /// Finds a coarsely rounded world coordinate near the view centre and returns it in screen
    /// coordinates, as the anchor for the raster lines.
    /// </summary>
    private static PointD GridStartPoint(Size pbSize) {
      //min nice values D of controllBox regarding x and y-values
      GeoPointD ptPBLU = new GeoPointD(ToWorldCoordinates(new PointD(0.0, 0.0)), Conversion.DisplayCoordinateSystem);
      GeoPointD ptPBRD =
        new GeoPointD(ToWorldCoordinates(new PointD(pbSize.Width, pbSize.Height)), Conversion.DisplayCoordinateSystem);

      GeoPointD ptGridStart = new GeoPointD(0, 0, Conversion.DisplayCoordinateSystem);

      // Rounds the centre X to i decimals of round units, raising i until the result lies between
      // the absolute edge values, with at most 16 tries. E.g. edges 1234 and 1876 give round 10000
      // and centre 1555, so the tries give 0, then 2000, then 1600, which fits.
      if (Math.Pow(ptPBRD.X, 2) > 0 && ptPBRD.X > ptPBLU.X) {
        double round = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(ptPBRD.X))));
        int i = 0;
        while ((Math.Abs(ptGridStart.X) < Math.Abs(ptPBLU.X) || Math.Abs(ptGridStart.X) > Math.Abs(ptPBRD.X))
          && i <= 15) {
          ptGridStart.X = round * Math.Round((ptPBRD.X + ptPBLU.X) / 2.0 / round, i++);
        }
      }
      // Uses top Y greater than bottom Y, so world Y grows upward on screen. An axis that fails
      // its check keeps 0.
      if (Math.Pow(ptPBLU.Y, 2) > 0 && ptPBLU.Y > ptPBRD.Y) {
        double round = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(ptPBLU.Y))));
        int i = 0;
        while ((Math.Abs(ptGridStart.Y) < Math.Abs(ptPBRD.Y) || Math.Abs(ptGridStart.Y) > Math.Abs(ptPBLU.Y))
          && i <= 15) {
          ptGridStart.Y = round * Math.Round((ptPBRD.Y + ptPBLU.Y) / 2.0 / round, i++);
        }
      }
      return ToScreenCoordinates(ptGridStart.P);
    }

    public static void PaintScale(Graphics gWorld, Graphics gText) {
      // Stops for an empty box, and for a length of zero or one too large for a float.
      if (MyPictureBox.Height == 0 || MyPictureBox.Width == 0) {
        return;
      }

      double lengthM = ScaleLengthM(MyPictureBox.Size);

      if (lengthM > float.MaxValue || lengthM == 0) {
        return;
      }

      float lengthPix = (float)MetersToPixels(MyPictureBox.Size, lengthM);
      // Integer division places the bar Height/20 from the top-left corner, with a bar height of
      // Height/200, e.g. height 600 gives (30,30) and 3.
      PointD pt = new PointD(MyPictureBox.Height / 20, MyPictureBox.Height / 20);
      double h = Math.Abs(MyPictureBox.Height / 200);

      Length length = new Length {
                                   m = lengthM
      };
      string lengthAsString = length.ToString(Length.FormatWithUnit(ViewOptions.Instance.LengthUnits));

      // The label is centred over the bar's midpoint, and its bottom sits half a bar height below
      // the bar's bottom edge.
      var ptText = pt + new SizeD(lengthPix / 2, 1.5 * h);

      PaintText(gText, lengthAsString, drawSettings.Font, drawSettings.TextBrush, ptText, ContentAlignment.BottomCenter);

      // The bar is split into five alternating black and white segments, each one fifth of the
      // scale length.
      lengthPix /= 5;
      for (int i = 0; i < 5; i++) {
        gWorld.FillRectangle(i % 2 == 0 ? Brushes.Black : Brushes.White,
                             (float)pt.X, (float)(pt.Y - h), lengthPix, (float)h);
        pt.X += lengthPix;
      }
    }

    private static void PaintRaster(Graphics gWorld) {
      if (MyPictureBox.Height == 0 || MyPictureBox.Width == 0) {
        return;
      }

      // Uses the same rounded length as the scale bar, so one grid cell equals the bar's full
      // length.
      double lengthM = ScaleLengthM(MyPictureBox.Size);

      if (lengthM > float.MaxValue || lengthM == 0) {
        return;
      }

      float lengthPix = (float)MetersToPixels(MyPictureBox.Size, lengthM);

      // Skips the raster when it would need more than 1000 lines across the height.
      if (MyPictureBox.Height / lengthPix > 1000) {
        return;
      }

      using (Pen curPen = new Pen(Color.FromArgb(85, ContrastColor(drawSettings.BackgroundColor)))) {
        // Lines are drawn outward from the anchor in both directions, so they sit on the anchor's
        // world position and its multiples of the step. The anchor line itself is drawn only by
        // the forward loops.
        PointD ptStart = GridStartPoint(MyPictureBox.Size);

        float x = (float)ptStart.X;
        while (x < MyPictureBox.Width) {
          gWorld.DrawLine(curPen, x, 0, x, MyPictureBox.Height);
          x += lengthPix;
        }

        x = (float)(ptStart.X - lengthPix);
        while (x > 0) {
          gWorld.DrawLine(curPen, x, 0, x, MyPictureBox.Height);
          x -= lengthPix;
        }

        float y = (float)(ptStart.Y - lengthPix);
        while (y > 0) {
          gWorld.DrawLine(curPen, 0, y, MyPictureBox.Width, y);
          y -= lengthPix;
        }

        y = (float)ptStart.Y;
        while (y < MyPictureBox.Height) {
          gWorld.DrawLine(curPen, 0, y, MyPictureBox.Width, y);
          y += lengthPix;
        }
      }
    }

    public static int ThemeNumberOfContinousColors {
      get {
        return _themeNumberOfContinousColors;
      }
      // The new count is copied to every Continuous or Graded theme currently in Themes; themes of
      // other types keep their own counts.
      set {
        _themeNumberOfContinousColors = value;
        foreach (Theme theme in Themes) {
          if (theme.Type == Theme.eType.Continuous || theme.Type == Theme.eType.Graded) {
            theme.NumberOfColors = _themeNumberOfContinousColors;
          }
        }
      }
    }
  }
}
