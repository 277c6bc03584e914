/*
 * Turns mouse positions on the map picture box into grid objects and actions. A click is converted
 * to world coordinates through the inverse view matrix and hit-tested against post-its, the
 * visible subgrids and workplan assets, each with its own tolerance. The hits then drive
 * selection, the pick list, the one open detail form and object moves. Snap runs as the mouse
 * moves and keeps a three-state snap status plus the snapped point in world and screen form, which
 * CurrentSnapPointWorld reads when a click places an object. SelectRightBtn has to run before a
 * move completes, because it records the start point that a pipeline move offsets from; the
 * conversion helpers share _mxWorld and its inverse _mxWorldInv.
 */
namespace DalvaNex
{
  using GeoObjects;
  using IreneObjects;
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Linq;
  using System.Windows.Forms;
  using DalvaNex.DetailForms;
  using ExtensionMethods;
  using PointExt = ExtensionMethods.PointExtensions;

  using eMode = Conversion.eCoordinateSystem;

  public static partial class ViewInterface
  {
    /// <summary>
    /// Snap status kept between mouse moves: Snapped holds the cursor on a snap point, SnapReleased
    /// marks that it has just left one, and the next Snap call turns that back into NotSnapped.
    /// </summary>
    private enum eSnap
    {
      NotSnapped,
      Snapped,
      SnapReleased,
    }

    public enum eDialogType
    {
      pipeDetail,
      stationDetail,
      valveDetail,
      consumerDetail,
      profileConsumerDetail,
      heightNodeDetail,
      compressorDetail,
      supplierDetail,
    }

    public enum eMouseMode
    {
      select,
      zoom,
      zoomOut,
      pan,
      drawPipe,
      drawStation,
      drawValve,
      drawProfileCs,
      drawConsumer,
      drawHeightNode,
      moveObject,
      addLengthPipe,
      splitPipe,
      editPipePoints,
      drawCompressor,
      drawSupplier,
      getPoint,
      drawPostIt,
      drawBypass,
    }
    /// <summary>
    /// Builds the hit list in a fixed order: post-its, then the active subgrid, then every other
    /// visible subgrid, then leak, gasbag and bypass assets taken from workplan actions. Hits from
    /// different sources are not merged, so callers see them in this order.
    /// </summary>
    public static List<IreneObject> Select(Point pt)
    {
      List<IreneObject> selected = new List<IreneObject>();
      double mouseTol = MouseTolerance(_szNote / 2);
      // Post-its are probed from a point shifted half a note left and down on screen, x − s/2 and
      // y + s/2. With _szNote 20, a click at (100,100) is tested as (90,110), using half a note as
      // the tolerance.
      GeoPointD gpdt = new GeoPointD(ToWorldCoordinates(pt - new Size((int)_szNote / 2, -(int)_szNote / 2)), Conversion.DisplayCoordinateSystem);
      selected.AddRange(MyGrid.PostIts.ToList().Search(gpdt, mouseTol));

      GeoPointD gpd = new GeoPointD(ToWorldCoordinates(pt), Conversion.DisplayCoordinateSystem);
      selected.AddRange(SearchObjects(ActiveSubgrid, gpd));
      foreach (SubGrid sub in MyGrid.SubGrids.Where(x => x.IsVisible && x != ActiveSubgrid))
      {
        selected.AddRange(SearchObjects(sub, gpd));
      }

      // Workplan assets use the same fixed 4.24 tolerance as pipelines. Distinct runs inside each
      // workplan's SelectMany, so it only drops repeats within a single workplan.
      double mouseToleranceIM = MouseTolerance(4.24);
#region Fout actie objecten ophalen
      selected.AddRange(MyGrid.Workplans.SelectMany(x => x.Actions.Where(ox => ox.Asset is Leak).Select(ox => ox.Asset).Distinct()).ToList().Search(gpd, mouseToleranceIM));
      selected.AddRange(MyGrid.Workplans.SelectMany(x => x.Actions.Where(ox => ox.Asset is Gasbag).Select(ox => ox.Asset).Distinct()).ToList().Search(gpd, mouseToleranceIM));
      selected.AddRange(MyGrid.Workplans.SelectMany(x => x.Actions.Where(ox => ox.Asset is Bypass).Select(ox => ox.Asset).Distinct()).ToList().Search(gpd, mouseToleranceIM));
#endregion
      return selected;
    }
    /// <summary>
    /// Hit-tests one subgrid; a null subgrid, such as when there is no active one, gives an empty
    /// list. Each node type's tolerance is half its symbol size plus its outline width, passed
    /// through MouseTolerance, so larger symbols are easier to hit.
    /// </summary>
    static List<IreneObject> SearchObjects(SubGrid subgrid, GeoPointD gpd)
    {
      List<IreneObject> selected = new List<IreneObject>();
      if (subgrid == null) return selected;
      double mouseTol = MouseTolerance(4.24);
      double szStat = MouseTolerance(0.5 * (_szStation + drawSettings.StationLineSize));
      double szCons = MouseTolerance(0.5 * (_szConsumer + drawSettings.ConsumerLineSize));
      double szProf = MouseTolerance(0.5 * (_szProfileConsumer + drawSettings.ProfileConsumerLineSize));
      double szVlv = MouseTolerance(0.5 * (_szValve + drawSettings.ValveLineSize));
      double szHN = MouseTolerance(0.5 * (_szHeightNode + drawSettings.HeightNodeLineSize));

      selected.AddRange(subgrid.Stations.Search(gpd, szStat));
      selected.AddRange(subgrid.Consumers.Search(gpd, szCons));
      selected.AddRange(subgrid.ProfileConsumers.Search(gpd, szProf));
      selected.AddRange(subgrid.Valves.Search(gpd, szVlv));
      selected.AddRange(subgrid.HeightNodes.Search(gpd, szHN));


      // The pipeline search only yields candidates; each one is kept only if its exact distance to
      // the point is within the tolerance.
      List<Pipeline> tmpSelected = subgrid.Pipelines.Search(gpd, mouseTol);
      foreach (Pipeline pl in tmpSelected)
      {
        if (pl.DistanceToPoint(gpd) <= mouseTol) selected.Add(pl);
      }
      return selected;
    }
    /// <summary>
    /// Only the select and moveObject modes are handled here; any other mouse mode falls through
    /// with no effect.
    /// </summary>
    public static void SelectLeftBtn(Point pt)
    {
      switch (MouseMode)
      {
        case eMouseMode.select:
          {
            if (SelectedItems.Count > 0)
            {
              // When the pick list is enabled and there are more hits than _selectPickListCount,
              // the list opens 25 px right of the click and the cursor moves 50 px right and 25 px
              // down. A click at (200,100) puts the list at (225,100) and the cursor at (250,125),
              // both converted to screen coordinates. Otherwise the next hit becomes current and
              // its detail form opens.
              if (_selectByPickList && SelectedItems.Count > _selectPickListCount)
              {
                _myPickList.IreneObjects = SelectedItems;
                Point tmp = pt;
                tmp.X += 25;

                _myPickList.Location = ViewInterface.MyPictureBox.PointToScreen(tmp);
                tmp.X += 25;
                tmp.Y += 25;
                System.Windows.Forms.Cursor.Position = ViewInterface.MyPictureBox.PointToScreen(tmp);

                _myPickList.Activate();
                _myPickList.Show();


              }
              else
              {
                _myPickList.Hide();
                CurrentSelectedItem++;
                SelectionProperties(true);
              }
            }
            else
            {
              PropertiesDialogsHide();
              _myPickList.Hide();
            }
            PaintSelectionsAndMarkings();
            // With a valid selection and the pipe legend on the LVoeding theme category, the theme
            // is recomputed and the whole view is repainted.
            if (SelectionValid && PipeLegenda.th != null && PipeLegenda.th.ThemeCategory == Theme.eThemeCategory.LVoeding)
            {
              UpdateTheme(PipeLegenda.th); Paint();
            }
          }
          break;
        case eMouseMode.moveObject:
          {
            // When snap mode is on and the cursor has snapped, the stored snap point is used.
            PointD snapped = CurrentSnapPointWorld(pt);
            // A pipeline is shifted by the vector from the right-click point stored in _ptStart to
            // the target point, which keeps its shape; other objects are placed directly at the
            // target point. The mode then returns to select.
            if (SelectedItm is Pipeline)
            {
              DrawInterface.Move(SelectedItm, SelectedItm.Position.P - new SizeD(ToWorldCoordinates(_ptStart)) + new SizeD(snapped));
            }
            else
            {
              DrawInterface.Move(SelectedItm, snapped);
            }
            SetMouseMode(eMouseMode.select);
            Paint();
          }
          break;
      }
    }
    /// <summary>
    /// With a selection, opens the object menu and stores the click in _ptStart for a later move.
    /// With no selection but at least one subgrid, it opens the fence menu instead.
    /// </summary>
    public static void SelectRightBtn(Point pt, ContextMenuStrip mnuStrp, ContextMenuStrip fenceMnuStrp)
    {
      if (SelectedItems.Count > 0)
      {
        _ptStart = pt;
        mnuStrp.Show(MyPictureBox.PointToScreen(pt));
      }
      else if (MyGrid.SubGrids.Count > 0)
      {
        fenceMnuStrp.Show(MyPictureBox.PointToScreen(pt));
      }
      PaintSelectionsAndMarkings();
    }
    /// <summary>
    /// Shows the one detail form that matches the current item and closes the others. Casts are
    /// tried in a fixed order, so the first matching type wins. Stations split into compressor and
    /// station forms, and profile consumers into supplier and profile-consumer forms. Pipelines get
    /// no form in addLengthPipe mode, and the post-it form opens without closing any other form.
    /// </summary>
    public static void SelectionProperties(bool show)
    {
      if (SelectionValid == false || !show)
      {
        PropertiesDialogsHide(); return;
      }
      if (!PropertiesDialogShown && !show) return;

      Station st = SelectedItm as Station;
      if (st != null)
      {
        if (st.IsCompressor())
        {
          StationDetail.CloseTheForm();
          DetailForms.CompressorDetail frm = DetailForms.CompressorDetail.GetInstance(st);
          frm.Show();
        }
        else
        {
          DetailForms.CompressorDetail.CloseTheForm();
          DetailForms.StationDetail frm = DetailForms.StationDetail.GetInstance(st);
          frm.Show();
        }
        DetailForms.ValveDetail.CloseTheForm();
        DetailForms.HeightNodeDetail.CloseTheForm();
        DetailForms.ConsumerDetail.CloseTheForm();
        DetailForms.ProfileConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail.CloseTheForm();
        return;
      }
      Valve vlv = SelectedItm as Valve;
      if (vlv != null)
      {
        DetailForms.StationDetail.CloseTheForm();
        DetailForms.CompressorDetail.CloseTheForm();
        DetailForms.HeightNodeDetail.CloseTheForm();
        DetailForms.ConsumerDetail.CloseTheForm();
        DetailForms.ProfileConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail.CloseTheForm();
        DetailForms.ValveDetail frm = DetailForms.ValveDetail.GetInstance(vlv);
        frm.Show();
        return;
      }
      HeightNode hn = SelectedItm as HeightNode;
      if (hn != null)
      {
        DetailForms.StationDetail.CloseTheForm();
        DetailForms.CompressorDetail.CloseTheForm();
        DetailForms.ValveDetail.CloseTheForm();
        DetailForms.ConsumerDetail.CloseTheForm();
        DetailForms.ProfileConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail.CloseTheForm();
        DetailForms.HeightNodeDetail frm = DetailForms.HeightNodeDetail.GetInstance(hn);
        frm.Show();
        return;
      }
      Consumer co = SelectedItm as Consumer;
      if (co != null)
      {
        DetailForms.StationDetail.CloseTheForm();
        DetailForms.CompressorDetail.CloseTheForm();
        DetailForms.ValveDetail.CloseTheForm();
        DetailForms.HeightNodeDetail.CloseTheForm();
        DetailForms.ProfileConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail.CloseTheForm();
        DetailForms.ConsumerDetail frm = DetailForms.ConsumerDetail.GetInstance(co);
        frm.Show();
        return;
      }
      ProfileConsumer pc = SelectedItm as ProfileConsumer;
      if (pc != null)
      {
        DetailForms.StationDetail.CloseTheForm();
        DetailForms.CompressorDetail.CloseTheForm();
        DetailForms.ValveDetail.CloseTheForm();
        DetailForms.HeightNodeDetail.CloseTheForm();
        DetailForms.ConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail.CloseTheForm();
        if (pc.IsSupplier())
        {
          DetailForms.ProfileConsumerDetail.CloseTheForm();
          DetailForms.SupplierDetail frms = DetailForms.SupplierDetail.GetInstance(pc);
          frms.Show();
          return;
        }
        else
        {
          DetailForms.ProfileConsumerDetail frm = DetailForms.ProfileConsumerDetail.GetInstance(pc);
          frm.Show();
          DetailForms.SupplierDetail.CloseTheForm();
          return;
        }
      }

      Pipeline pp = SelectedItm as Pipeline;
      if (pp != null && MouseMode != eMouseMode.addLengthPipe)
      {
        DetailForms.StationDetail.CloseTheForm();
        DetailForms.CompressorDetail.CloseTheForm();
        DetailForms.ValveDetail.CloseTheForm();
        DetailForms.HeightNodeDetail.CloseTheForm();
        DetailForms.ConsumerDetail.CloseTheForm();
        DetailForms.ProfileConsumerDetail.CloseTheForm();
        DetailForms.PipelineDetail frm = DetailForms.PipelineDetail.GetInstance(pp);
        frm.Show();
        return;
      }

      PostIt pi = SelectedItm as PostIt;
      if (pi != null)
      {
        DalvaNex.DetailForms.frmPostIt frmP = DalvaNex.DetailForms.frmPostIt.GetInstance(pi);
        frmP.Show();
      }
    }
    /// <summary>
    /// Rotates a copy, so the caller's matrix is left unchanged; the angle is negated and RotateAt
    /// applies it in degrees around pt.
    /// </summary>
    private static Matrix RotationMatrix(Matrix mx, PointF pt, double angle)
    {
      Matrix mxRotated = mx.Clone();
      mxRotated.RotateAt((float)-angle, pt);
      return mxRotated;
    }
    /// <summary>
    /// Replaces the selection with the grid's text-search hits and opens the first item's details
    /// if there are any. It then repaints and returns the new selection.
    /// </summary>
    public static List<IreneObject> SearchContains(string searchstring)
    {
      SelectedItems = MyGrid.SearchItemContains(searchstring);
      if (SelectedItems.Count > 0)
      {
        CurrentSelectedItem++;
        SelectionProperties(true);
      }
      Paint();
      return SelectedItems;
    }
    public static IToolTip GetToolTipItem(Point pt)
    {
      GeoPointD gpd = new GeoPointD(ToWorldCoordinates(pt), Conversion.DisplayCoordinateSystem);
      // Tooltips use four times the click tolerance, so they respond farther from an object than a
      // click would select it.
      return MyGrid.SearchToolTipItem(gpd, 4 * MouseTolerance(4.24));
    }
    /// <summary>
    /// Called on mouse movement while snap mode is on. From NotSnapped without Alt, it asks the
    /// grid for an item within the snap tolerance, converted from pixels to a world distance and
    /// then to millimetres. With Alt held and an open fence of more than two points, it snaps to
    /// the first fence point when the cursor is near it. A snap jumps the cursor onto the point.
    /// Once the cursor moves more than _snapTolerance pixels away the snap is released, and one
    /// more call is needed before it can snap again.
    /// </summary>
    public static void Snap(Point pt)
    {
      if (!_snapMode) return;

      switch (_snapped)
      {
        case eSnap.SnapReleased:
          _snapped = eSnap.NotSnapped;
          break;
        case eSnap.Snapped:
          if ((int)PointExt.Distance(_snapPointScreen, pt) > _snapTolerance)
          {
            _snapped = eSnap.SnapReleased;
            RefreshCursor(_snapped == eSnap.Snapped);
          }
          break;
        case eSnap.NotSnapped:
          if (Control.ModifierKeys != Keys.Alt && MyGrid.SnapItem(ToWorldCoordinates(pt), WorldToLength(ToWorld(_snapTolerance)).mm, out _snapPointWorld))
          {
            _snapPointScreen = ToScreenCoordinates(_snapPointWorld);
            _snapped = eSnap.Snapped;
            Cursor.Position = MyPictureBox.PointToScreen(_snapPointScreen);
            RefreshCursor(_snapped == eSnap.Snapped);
          }
          else if (Control.ModifierKeys == Keys.Alt && !_fenceClosed && Fence.Count > 2 && PointExt.Distance(ToScreenCoordinates(Fence[0].P), pt) < _snapTolerance)
          {
            _snapPointWorld = Fence[0].P;
            _snapPointScreen = ToScreenCoordinates(Fence[0].P);
            _snapped = eSnap.Snapped;
            Cursor.Position = MyPictureBox.PointToScreen(_snapPointScreen);
            RefreshCursor(_snapped == eSnap.Snapped);
          }
          break;
        default:
          _snapped = eSnap.NotSnapped;
          RefreshCursor(_snapped == eSnap.Snapped);
          break;
      }
    }
    /// <summary>
    /// Returns the stored snap point only while snap mode is on and the cursor is snapped;
    /// otherwise it returns the raw click converted to world coordinates.
    /// </summary>
    public static PointD CurrentSnapPointWorld(Point pt)
    {
      return _snapMode && _snapped == eSnap.Snapped ? _snapPointWorld : ToWorldCoordinates(pt);
    }
    // conversions
    public static SizeD ToWorld(SizeD val)
    {
      // Sizes go through TransformVectors, which ignores the matrix translation, so only scale and
      // rotation apply.
      PointD[] pt = { val };
      _mxWorldInv.TransformVectors(pt);
      return new SizeD(pt[0]);
    }
    public static SizeD ToWorld(SizeF val)
    {
      PointD[] pt = { new PointD(val.Width, val.Height) };
      _mxWorldInv.TransformVectors(pt);
      return new SizeD(pt[0]);
    }
    public static double ToWorld(double val)
    {
      // Transforms the vertical vector (0, val) and keeps the absolute Y, so only the vertical
      // scale counts: with a Y scale of -0.5, 10 becomes 5.
      PointD[] pt = { new PointD(0, val) };
      _mxWorldInv.TransformVectors(pt);
      return Math.Abs(pt[0].Y);
    }
    public static SizeD ToScreen(SizeD val)
    {
      PointD[] pt = { val };
      _mxWorld.TransformVectors(pt);
      return new SizeD(pt[0]);
    }
    public static double ToScreen(double val)
    {
      // Same vertical-only conversion, but with the forward matrix.
      PointD[] pt = { new PointD(0, val) };
      _mxWorld.TransformVectors(pt);
      return Math.Abs(pt[0].Y);
    }
    public static PointD[] ToScreenCoordinates(PointD[] pt)
    {
      // Works on a copy of the array, so the caller's points stay in world coordinates.
      PointD[] tr = (PointD[])pt.Clone();
      _mxWorld.TransformPoints(tr);
      return tr;
    }
    public static PointD ToScreenCoordinates(PointD pt)
    {
      PointD[] tr = { pt };
      _mxWorld.TransformPoints(tr);
      return tr[0];
    }
    public static PointD ToWorldCoordinates(PointD pt)
    {
      PointD[] tr = { pt };
      _mxWorldInv.TransformPoints(tr);
      return tr[0];
    }
    /// <summary>
    /// Transforms the array in place, unlike the public array overload for screen coordinates.
    /// </summary>
    private static void ToWorldCoordinates(PointD[] w)
    {
      _mxWorldInv.TransformPoints(w);
    }
    /// <summary>
    /// In WGS84 display, the world distance is in degrees and is converted approximately to
    /// millimetres; every other system treats world units as metres. LengthToWorld does the reverse
    /// mapping.
    /// </summary>
    public static Length WorldToLength(double dy)
    {
      switch (Conversion.DisplayCoordinateSystem)
      {
        case eMode.WGS84: return new Length() { mm = Conversion.WGS84Tomm_appr(dy) };
        case eMode.EPSG28991:
        case eMode.EPSG28992:
        case eMode.EPSG3857:
        default: return new Length() { m = dy };
      }
    }
    public static double LengthToWorld(Length x)
    {
      switch (Conversion.DisplayCoordinateSystem)
      {
        case eMode.WGS84: return Conversion.mmToWGS84_appr(x.mm);
        case eMode.EPSG28991:
        case eMode.EPSG28992:
        case eMode.EPSG3857:
        default: return x.m;
      }
    }
    /// <summary>
    /// Corrects a world angle for unequal axis scales, where s is the ratio of the matrix's
    /// vertical to horizontal scale, M22/M11. With s = 2, 45° becomes atan2(2·0.707, 0.707) ≈
    /// 63.4°; with s = 1 the angle comes back unchanged.
    /// </summary>
    static double AngleToScreen(double a)
    {
      double s = Math.Abs(_mxWorld.Elements[3] / _mxWorld.Elements[0]);
      if (s != 1)
      {
        a = Math.Atan2(Math.Sin(a) * s, Math.Cos(a));
      }
      return a;
    }
    /// <summary>
    /// Picks black or white text for a background by its weighted brightness. White (255,255,255)
    /// gives a = 0 and black text, while pure blue gives a ≈ 0.886 and white text. The result is
    /// fully opaque.
    /// </summary>
    public static Color ContrastColor(Color color)
    {
      int d = 0;
      // Counting the perceptive luminance - human eye favors green color... 
      double a = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;

      if (a < 0.5)
        d = 0; // bright colors - black font
      else
        d = 255; // dark colors - white font
      return Color.FromArgb(d, d, d);
    }
  }
}
