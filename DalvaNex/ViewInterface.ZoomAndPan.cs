/*
 * Keeps the map view of the static ViewInterface class: the world matrix _mxWorld, a history of
 * its past values, and the fence, marked objects, selection and mouse mode that the view works
 * with. Most public view operations (Zoom, ZoomBox, ZoomToObject, ZoomTo, Pan, FitView) build the
 * new matrix with PanMatrix and ZoomAndCentreMatrix, store it with AddViewToHistory, and finish
 * with EndChangeView, which repaints and raises ViewChanged. The drag points _ptStart and _ptEnd
 * are shared state read by ZoomBox, Pan, PanWithoutHistory, RectangleFence and the addLengthPipe
 * mouse mode. Initialize must run before the rest, because it creates the legends, pick list and
 * grid and fits the first view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using DalvaNex.IreneObjects;
using DalvaNex.GeoObjects;
using DalvaNex.DetailForms;

namespace DalvaNex
{
    public static partial class ViewInterface
    {
        #region Constructor
        /// <summary>
        /// Raised by EndChangeView after a view change. Back and forward raise it as well, even
        /// when the history index did not move.
        /// </summary>
        public static event System.EventHandler ViewChanged;

        /// <summary>
        /// The sender is null because the class is static. The null check skips the call when
        /// nothing is subscribed.
        /// </summary>
        private static void OnViewChanged(System.EventArgs e)
        {
            if (ViewChanged != null)
            {
                ViewChanged(null, e);
            }
        }
        #endregion

        #region functions to define the view on the world

        /// <summary>
        /// Zooms about screen point pt, so pt stays fixed while the map scales by 1 / zoomFactor.
        /// For example, 0.5 doubles the map's size on screen and 2 halves it. A result that fails
        /// the checks below leaves _mxWorld as it was.
        /// </summary>
        private static void ZoomAndCentreMatrix(double zoomFactor, PointD pt)
        {
            PointD newCenter = new PointD(MyPictureBox.Width / 2, MyPictureBox.Height / 2);

            newCenter.Y = ((newCenter.Y - pt.Y) * zoomFactor) + pt.Y;

            // A working copy, so a rejected zoom never alters the live matrix.
            MatrixD mx = _mxWorld.Clone();
            // The matrix before this zoom, kept so the view can be restored if the new scale falls
            // outside the allowed range.
            MatrixD zoomOutMx = _mxWorld.Clone();

            // These three appended steps move pt to the origin, scale there, and move it back. The
            // same screen point therefore maps to the same world point before and after the zoom.
            mx.Translate(-pt.X, -pt.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
            mx.Scale(1 / zoomFactor, 1 / zoomFactor, System.Drawing.Drawing2D.MatrixOrder.Append);
            mx.Translate(pt.X, pt.Y, System.Drawing.Drawing2D.MatrixOrder.Append);

            // Offsets of 1e14 or more, or a singular matrix (for example after a zoom factor of
            // infinity), are refused, and _mxWorld stays unchanged.
            if (Math.Abs(mx.OffsetX) < 1e14 &&
                Math.Abs(mx.OffsetY) < 1e14 &&
                mx.IsInvertible)
            {
                // Every assignment to _mxWorld in this file is followed by Set_mxWorldInv, so the
                // matrix and its inverse are always updated together.
                _mxWorld = mx;
                Set_mxWorldInv();
                // The world text size is recomputed as soon as the new matrix is in place.
                maxTextSizeWorld = LengthToWorld(maxTextSize);
                Length maxDiagPixelSizeM = new Length();
                maxDiagPixelSizeM.m = PBDiagonalSizeM(MyPictureBox.Size);
                // The zoom is undone if the picture box diagonal would span more than 500 km or
                // less than 50 cm.
                if (maxDiagPixelSizeM.km > 500 || maxDiagPixelSizeM.cm < 50)
                {
                    _mxWorld = zoomOutMx;
                    Set_mxWorldInv();
                }
            }
        }

        /// <summary>
        /// Turns a count of steps into one factor, _zoomFactor to the power cnt. For example, with
        /// a factor of 1 / 1.2 and cnt 2 this gives 1 / 1.44, which enlarges the map 1.44 times; a
        /// negative cnt gives the reciprocal and zooms out.
        /// </summary>
        private static void ZoomAndCentreMatrix(int cnt, PointD pt)
        {
            double zoomFactor = Math.Pow(_zoomFactor, cnt);
            // A cnt of 0 gives a factor of 1. The matrix is still rebuilt and passed through the
            // range checks.
            ZoomAndCentreMatrix(zoomFactor, pt);
        }

        /// <summary>
        /// Works like browser history: _currentViewIdx points at the view on screen, and a new view
        /// drops everything after that index before it is appended.
        /// </summary>
        private static void AddViewToHistory(MatrixD mx)
        {
            // The test is reference equality. A zoom that was refused leaves the same object in
            // _mxWorld, as does a step back or forward, so neither adds a duplicate entry.
            if (_viewHistory.Count == 0 || !(object.ReferenceEquals(mx, _viewHistory[_currentViewIdx])))
            {
                if (_viewHistory.Count > 0)
                    _viewHistory.RemoveRange(_currentViewIdx + 1, _viewHistory.Count - _currentViewIdx - 1);
                _viewHistory.Add(mx);
                // Once the list passes 10000 entries, the 100 oldest are dropped together, so
                // trimming happens once per hundred additions rather than on every one.
                if (_viewHistory.Count > 10000)
                    _viewHistory.RemoveRange(0, 100);

                // Always points at the entry just added, including after the oldest entries were
                // trimmed.
                _currentViewIdx = _viewHistory.Count - 1;
            }
        }

        /// <summary>
        /// Steps one entry back. At the first entry, or with an empty history, the matrix is left
        /// as it is.
        /// </summary>
        public static void ViewHistoryBack()
        {
            if ((_currentViewIdx > 0) && (_viewHistory.Count > 0))
            {
                _currentViewIdx--;
                _mxWorld = _viewHistory[_currentViewIdx];
                Set_mxWorldInv();
            }
            // Runs even when nothing moved, so there is always a repaint and a ViewChanged event.
            EndChangeView();
        } // ViewHistoryBack

        public static void ViewHistoryForward()
        {
            // Steps one entry forward only when a later entry exists, which is the case only after
            // ViewHistoryBack.
            if ((_viewHistory.Count > 0) && (_currentViewIdx < _viewHistory.Count - 1))
            {
                _currentViewIdx++;
                _mxWorld = _viewHistory[_currentViewIdx];
                Set_mxWorldInv();
            }
            EndChangeView();
        } // ViewHistoryForward

        public static void ZoomBox()
        {
            // _ptStart and _ptEnd are the screen corners of the dragged box. Each factor is the
            // box side divided by the picture box side. For example, a 200 by 100 box in an 800 by
            // 600 box gives 0.25 and 0.167. The larger, 0.25, is used so the whole box fits, and
            // the map is enlarged 4 times. The 0.01 floor limits one box zoom to 100 times.
            double _xFact = Math.Abs((_ptEnd.X - _ptStart.X) / MyPictureBox.Width);
            double _yFact = Math.Abs((_ptEnd.Y - _ptStart.Y) / MyPictureBox.Height);

            // Don't zoom in limit extremes
            double _fact = Math.Max(0.01, Math.Max(_xFact, _yFact));
            // First the box centre is panned to the picture box centre, then the view is zoomed
            // about that centre. The order matters because the zoom keeps its centre point fixed.
            _ptStart = new PointD((_ptEnd.X + _ptStart.X) / 2, (_ptEnd.Y + _ptStart.Y) / 2);
            _ptEnd = new PointD(MyPictureBox.Width / 2, MyPictureBox.Height / 2);
            PanMatrix(_ptStart, _ptEnd);
            // After the pan, the drag start is the centre, matching the pan that was applied.
            _ptStart = _ptEnd;
            ZoomAndCentreMatrix(_fact, _ptEnd);
            AddViewToHistory(_mxWorld);
            EndChangeView();
        } // ZoomBox

        /// <summary>
        /// Rebuilds the view from InitMatrix so that objSize fits the picture box. It is not added
        /// to history; its callers do that.
        /// </summary>
        public static void FitViewMatrixObj(SizeD objSize, PointD objPos)
        {
            // fits view of map to the object
            double _fact = 1;

            // A zero width or height uses only the other axis, so a flat or thin object is fitted
            // along its length alone.
            if (objSize.Width == 0)
                _fact = MyPictureBox.Height / objSize.Height;
            else if (objSize.Height == 0)
                _fact = MyPictureBox.Width / objSize.Width;
            else
                _fact = Math.Min(Math.Abs(MyPictureBox.Width / objSize.Width), Math.Abs(MyPictureBox.Height / objSize.Height));
            // For example, an 800 by 600 box and an object of 400 by 100 give min(2, 6) = 2, and
            // then 0.2 after this step. ZoomAndCentreMatrix below receives 1 / 0.2 = 5 and scales
            // the map by 0.2.
            _fact *= 0.1;
            InitMatrix();
            // ToScreenCoordinates(objPos) is called again after PanMatrix, so the zoom centre is
            // the object's position in the panned view.
            PanMatrix(ToScreenCoordinates(objPos), new PointD(MyPictureBox.Width / 2, MyPictureBox.Height / 2));
            ZoomAndCentreMatrix(1 / _fact, ToScreenCoordinates(objPos));
        }

        /// <summary>
        /// Small and zero-size objects are given a minimum extent before fitting. Otherwise their
        /// size would be near zero and the zoom factor would explode.
        /// </summary>
        public static void ZoomToObject(IreneObject obj)
        {
            SizeD sz = obj.Bounds.Size;
            // When both sides are under 1 m, for example a point object with empty bounds, a 1 m
            // square is used instead.
            if (WorldToLength(sz.Width).m < 1 &&
                WorldToLength(sz.Height).m < 1)
            {
                var length = LengthToWorld(new Length { m = 1 });
                sz = new SizeD(length, LengthToWorld(new Length { m = 1 }));
            }
            // Stations always fit as a 10 m square, whatever their bounds. This check comes
            // second, so it wins over the 1 m rule.
            if (obj is Station)
            {
                var length = LengthToWorld(new Length { m = 10 });
                sz = new SizeD(length, LengthToWorld(new Length { m = 10 }));
            }
            FitViewMatrixObj(sz, obj.Position.P);
            AddViewToHistory(_mxWorld);
            EndChangeView();
        } // ZoomToObject

        /// <summary>
        /// Step zoom about pt, for example from the mouse wheel, where cnt is the number of steps.
        /// It records the result in history.
        /// </summary>
        public static void Zoom(int cnt, PointD pt)
        {
            ZoomAndCentreMatrix(cnt, pt);
            AddViewToHistory(_mxWorld);
            EndChangeView();
        } // Zoom

        /// <summary>
        /// Drag preview only: it redraws the cached _objectImage shifted by the drag offset into
        /// _bufferImage. It leaves _mxWorld, the history and _ptStart untouched, so it can run on
        /// every mouse move until Pan commits the offset.
        /// </summary>
        public static void PanWithoutHistory()
        {
            Graphics graphics = Graphics.FromImage(_bufferImage);
            System.Drawing.Drawing2D.Matrix mat = graphics.Transform;
            mat.Translate((float)(_ptEnd.X - _ptStart.X), (float)(_ptEnd.Y - _ptStart.Y));
            // Graphics.Transform returns a copy, so the translated matrix only takes effect once
            // it is assigned back.
            graphics.Transform = mat;
            // Clearing first fills the strip uncovered by the shift with the background colour
            // instead of leaving old pixels there.
            graphics.Clear(DrawSettings.Instance.BackgroundColor);
            graphics.DrawImage(_objectImage, new Point(0, 0));
            graphics.Dispose();

            MyPictureBox.Image = _bufferImage;
            MyPictureBox.Invalidate();
        } // PanWithoutHistory

        /// <summary>
        /// Commits the drag from _ptStart to _ptEnd to the world matrix and records it. Passing
        /// true returns the mouse to select mode.
        /// </summary>
        public static void Pan(bool restoreSelectMode)
        {
            PanMatrix(_ptStart, _ptEnd);
            // The start now equals the end, so a later Pan in the same drag only applies the
            // movement made after this point.
            _ptStart = _ptEnd;
            AddViewToHistory(_mxWorld);

            if (restoreSelectMode)
            {
                SetMouseMode(eMouseMode.select);
            }

            EndChangeView();
        } // Pan

        public static bool Maps { get; set; }

        public static void PanWheelHorizontal(int cnt)
        {
            _ptStart = new PointD(MyPictureBox.Width / 2, MyPictureBox.Height / 2);
            // This simulates a drag from the centre of cnt * 50 pixels. For example, cnt -2 pans
            // 100 pixels to the left. The select-mode flag comes from panning.ResetSelectMode.
            _ptEnd = new PointD(_ptStart.X + cnt * 50, _ptStart.Y);
            Pan(panning.ResetSelectMode);
        }

        public static void PanWheelVertical(int cnt)
        {
            _ptStart = new PointD(MyPictureBox.Width / 2, MyPictureBox.Height / 2);
            _ptEnd = new PointD(_ptStart.X, _ptStart.Y + cnt * 50);
            Pan(panning.ResetSelectMode);
        }

        /// <summary>
        /// Centres the view on pt while keeping the current scale. Invalid points are ignored, with
        /// no repaint or event.
        /// </summary>
        public static void ZoomTo(GeoPointD pt)
        {
            if (pt.IsInvalid)
            {
                return;
            }
            // The corners of the current view are converted to world units before InitMatrix
            // resets the matrix, so the present scale can be carried over.
            PointD p1 = ToWorldCoordinates(new PointD(0, 0));
            PointD p2 = ToWorldCoordinates(new PointD(MyPictureBox.Width, MyPictureBox.Height));
            RectangleD r = new RectangleD(p1, p2);

            // World units per pixel vertically. It is passed as the zoom factor after the reset,
            // which restores the same scale around the new centre.
            double imageHeightWorldCmPerPixel = Math.Abs(r.Height) / MyPictureBox.Height;
            InitMatrix();
            PointD sPt = ToScreenCoordinates(pt.P);
            PointD Window = new PointD((MyPictureBox.Right + MyPictureBox.Left) / 2, (MyPictureBox.Top + MyPictureBox.Bottom) / 2);
            PanMatrix(sPt, Window);
            ZoomAndCentreMatrix(imageHeightWorldCmPerPixel, Window);
            AddViewToHistory(_mxWorld);
            EndChangeView();
        } // ZoomTo[pt]

        /// <summary>
        /// Takes the P of each fence point without any coordinate conversion and returns a new
        /// list.
        /// </summary>
        public static List<PointD> FenceAsPointD()
        {
            return Fence.ConvertAll<PointD>((GeoPointD gp) => { return gp.P; });
        }

        public static bool FenceValid
        {
            get
            {
                return _fenceValid;
            }
            set
            {
                _fenceValid = value;
                if (!_fenceValid)
                {
                    // (-1, -1) marks _ptEnd as unset; EndChangeView uses the same value.
                    _ptEnd = new PointD(-1, -1);
                }
            }
        } // FenceValid

        public static bool FenceClosed
        {
            get
            {
                return _fenceClosed;
            }
            set
            {
                _fenceClosed = value;
                // The cursor depends on the fence state, so it is refreshed on every change.
                RefreshCursor(false);
            }
        } // FenceClosed

        public static void FenceReady()
        {
            FenceValid = true;
            FenceClosed = true;
        } // FenceReady

        /// <summary>
        /// Replaces the fence with the screen rectangle dragged from _ptStart to _ptEnd, converted
        /// to world points in display coordinates.
        /// </summary>
        public static void RectangleFence()
        {
            Fence.Clear();
            PointD p1 = ToWorldCoordinates(_ptStart);
            PointD p2 = ToWorldCoordinates(_ptEnd);

            // The corners are added in order around the rectangle. For example, world corners (0,
            // 0) and (10, 5) give (0, 0), (0, 5), (10, 5), (10, 0).
            Fence.Add(new GeoPointD(p1, Conversion.DisplayCoordinateSystem));
            Fence.Add(new GeoPointD(p1.X, p2.Y, Conversion.DisplayCoordinateSystem));
            Fence.Add(new GeoPointD(p2, Conversion.DisplayCoordinateSystem));
            Fence.Add(new GeoPointD(p2.X, p1.Y, Conversion.DisplayCoordinateSystem));
            FenceReady();
        } // Rectanglefence

        public static void UpdateFenceCoordinates()
        {
            if (Fence.Count > 0)
            {
                // Replaces the list with copies converted to the current display coordinate
                // system. An empty fence is left alone.
                Fence = Fence.ConvertAll((gp) => gp.ToCS(Conversion.DisplayCoordinateSystem));
            }
        }
        // UpdateFenceCoordinates

        public static void FitView()
        {
            // A grid with no width or no height is not fitted. With both sides zero, the factor in
            // FitViewMatrix would be 0, and ZoomAndCentreMatrix would scale by 1 / 0.
            if (MyGrid.Bounds.Width == 0 || MyGrid.Bounds.Height == 0)
            {
                return;
            }

            FitViewMatrix(MyGrid.Bounds);
            AddViewToHistory(_mxWorld);
            EndChangeView();
        } // FitView

        /// <summary>
        /// Resets the matrix, moves the centre of ImageBox to the picture box centre, and zooms so
        /// the whole box fits. It is not added to history.
        /// </summary>
        public static void FitViewMatrix(RectangleD ImageBox)
        {
            // fits view of subgrid to the picturebox
            double _fact = Math.Max(ImageBox.Width / MyPictureBox.Width, ImageBox.Height / MyPictureBox.Height);
            // The larger ratio of box size to pixel size is the tighter axis. Dividing by 0.95
            // leaves about a 5% margin. For example, a 1000 by 500 box in 800 by 600 pixels gives
            // max(1.25, 0.83) = 1.25, then about 1.316.
            _fact = _fact / 0.95f;
            InitMatrix();
            PointD Src = ToScreenCoordinates(new PointD((ImageBox.Right + ImageBox.Left) / 2, (ImageBox.Top + ImageBox.Bottom) / 2));
            PointD Dest = new PointD((MyPictureBox.Right + MyPictureBox.Left) / 2, (MyPictureBox.Top + MyPictureBox.Bottom) / 2);
            PanMatrix(Src, Dest);
            ZoomAndCentreMatrix(_fact, Dest);
        } // FitViewMatrix

        /// <summary>
        /// The common ending of every public view operation in this file.
        /// </summary>
        private static void EndChangeView()
        {
            Paint();
            // The drag end is cleared so a stale point is not reused by the next drag or fence.
            _ptEnd = new PointD(-1, -1);
            OnViewChanged(EventArgs.Empty);
        } // EndChangeView

        #endregion

        #region public properties
        // public properties
        public static bool IsBlocked
        {
            get
            {
                return _isBlocked;
            }
            set
            {
                _isBlocked = value;
                // While blocked, the wait cursor is shown and any edit in progress on the selected
                // item is cancelled. Unblocking restores the cursor for the current mouse mode.
                if (_isBlocked)
                {
                    ViewInterface.MyPictureBox.Cursor = Cursors.WaitCursor;
                    if (_selectionValid && SelectedItm != null)
                    {
                        SelectedItm.CancelEdit();
                    }
                }
                else
                {
                    RefreshCursor(false);
                }
            }
        } // IsBlocked

        public static DynamicBackgroundMap Map
        {
            get
            {
                return _map;
            }
        }

        public static DynamicMap.MapColor PreferedColor { get; set; }

        public static PictureBox MyPictureBox { get; set; }

        /// <summary>
        /// Returns the live matrix object. It is the same reference that AddViewToHistory stored,
        /// so it is shared with the history entry.
        /// </summary>
        public static MatrixD mxWorld
        {
            get
            {
                return _mxWorld;
            }
        }

        public static SubGrid ActiveSubgrid
        {
            get
            {
                return MyGrid.ActiveSubGrid;
            }
            set
            {
                MyGrid.ActiveSubGrid = value;
            }
        }

        public static Image TotalImage
        {
            get
            {
                return _totalImage;
            }
            set
            {
                _totalImage = value;
                // Each layer image is a separate clone of the new total image, so all layers start
                // with the same size and content.
                _bufferImage = (Image)_totalImage.Clone();
                _objectImage = (Image)_totalImage.Clone();
                _textImage = (Image)_totalImage.Clone();
                _backgroundImage = (Image)_totalImage.Clone();
                _scaleImage = (Image)_totalImage.Clone();
            }
        } // TotalImage

        #endregion

        #region properties dialogs control

        public static bool PropertiesDialogShown
        {
            get
            {
                // True when any of the eight detail forms is visible.
                return (
                    PipelineDetail.IsVisible() ||
                    StationDetail.IsVisible() ||
                    ValveDetail.IsVisible() ||
                    ConsumerDetail.IsVisible() ||
                    ProfileConsumerDetail.IsVisible() ||
                    HeightNodeDetail.IsVisible() ||
                    CompressorDetail.IsVisible() ||
                    SupplierDetail.IsVisible()
                    );
            }
        }

        public static void PropertiesDialogsHide()
        {
            // Open edits on every selected item are cancelled before the forms close.
            foreach (IreneObject iobj in _selectedItems)
            {
                iobj.CancelEdit();
            }

            PipelineDetail.CloseTheForm();
            StationDetail.CloseTheForm();
            CompressorDetail.CloseTheForm();
            ValveDetail.CloseTheForm();
            ConsumerDetail.CloseTheForm();
            ProfileConsumerDetail.CloseTheForm();
            HeightNodeDetail.CloseTheForm();
            SupplierDetail.CloseTheForm();

            // Application.OpenForms is copied to an array first, because closing a form removes it
            // from that collection, and changing a collection while enumerating it throws.
            Form[] postItForms = Application.OpenForms.Cast<Form>().ToArray();

            foreach (Form f in postItForms)
            {
                if (f.Name == "PostIt")
                {
                    f.Close();
                }
            }
        } // PropertiesDialogsHide
        /// <summary>
        /// Relies on the legends and pick list that Initialize creates, so it must be called after
        /// Initialize.
        /// </summary>
        public static void SetFormOwner(Form owner)
        {
            StationLegenda.Owner = owner;
            PipeLegenda.Owner = owner;
            KnoopLegenda.Owner = owner;
            ConsumeLegenda.Owner = owner;
            _myPickList.Owner = owner;
        }

        public static Point PropertiesDialogsLocation(eDialogType detailDialog)
        {
            return MyPictureBox.PointToScreen(MyPictureBox.Location);
        } // PropertiesDialogsLocation

        public static bool ShowPipeResultsText
        {
            get
            {
                return _showPipeResultsText;
            }
            set
            {
                _showPipeResultsText = value;
            }
        }

        public static bool ShowFlowDirection
        {
            get
            {
                return _showFlowDirection;
            }
            set
            {
                _showFlowDirection = value;
            }
        }

        public static bool ShowKnoopResultsText
        {
            get
            {
                return _showKnoopResultsText;
            }
            set
            {
                _showKnoopResultsText = value;
            }
        }

        public static bool ShowConsumerResultsText
        {
            get
            {
                return _showConsumerResultsText;
            }
            set
            {
                _showConsumerResultsText = value;
            }
        }

        public static bool ShowStationResultsText
        {
            get
            {
                return _showStationResultsText;
            }
            set
            {
                _showStationResultsText = value;
            }
        }
        #endregion

        #region query classes

        public static void AddMarkedObject(IreneObject iobj, System.Drawing.Color clr)
        {
            // The indexer adds the object or replaces its colour, so marking the same object twice
            // does not throw.
            _markedObjects[iobj] = clr;
        }

        public static void RemoveMarkedObject(IreneObject iobj)
        {
            // A null object is ignored.
            if (iobj != null)
                _markedObjects.Remove(iobj);
        }

        public static void ClearMarkedObjectList()
        {
            _markedObjects.Clear();
            // Marking is switched off together with the list, so an empty list is never drawn as
            // marked.
            _markObjects = false;
        }

        public static bool MarkObjects
        {
            get
            {
                return _markObjects;
            }
            set
            {
                _markObjects = value;
                // Marking stays off unless at least one key is valid. Setting true with an empty
                // or all-invalid list therefore leaves it false.
                if (_markedObjects.Keys.Count((x) => x.IsValid) == 0)
                {
                    _markObjects = false;
                }
            }
        }

        public static bool IsMarkedObject(IreneObject obj)
        {
            return _markedObjects.ContainsKey(obj);
        }

        /// <summary>
        /// Order: add the matches, then enable marking, which depends on the list having valid
        /// objects, then repaint.
        /// </summary>
        internal static void UpdateMarkedObjects(IList<SubGrid> subgrids, IList<QueryDesc> qlist)
        {
            AddToMarkedObjectsList(subgrids, qlist);
            MarkObjects = true;
            Paint();
        } // UpdateMarkedObjects

        /// <summary>
        /// For each subgrid and each query, the query's type name selects one of five collections.
        /// The query's Q filter is applied through System.Linq.Dynamic.Core, and every match is
        /// marked in the query's colour.
        /// </summary>
        private static void AddToMarkedObjectsList(IList<SubGrid> subgrids, IList<QueryDesc> qlist)
        {
            try
            {
                foreach (SubGrid subgrid in subgrids)
                {
                    foreach (QueryDesc query in qlist)
                    {
                        // Type names other than Pipeline, Station, Valve, Consumer and
                        // ProfileConsumer match no case and are skipped without notice.
                        switch (query.T.Name)
                        {
                            case ("Pipeline"):
                                {
                                    var objlist = subgrid.Pipelines.AsQueryable().Where(query.Q);
                                    foreach (var obj in objlist)
                                    {
                                        IreneObject iobj = (IreneObject)obj;
                                        // An object matched by several queries keeps the colour of
                                        // the last one. For example, query 1 marks it red and
                                        // query 2 marks it blue, and it ends up blue.
                                        AddMarkedObject(iobj, query.C);
                                    }
                                    break;
                                }
                            case ("Station"):
                                {
                                    var objlist = subgrid.Stations.AsQueryable().Where(query.Q);
                                    foreach (var obj in objlist)
                                    {
                                        IreneObject iobj = (IreneObject)obj;
                                        AddMarkedObject(iobj, query.C);
                                    }
                                    break;
                                }
                            case ("Valve"):
                                {
                                    var objlist = subgrid.Valves.AsQueryable().Where(query.Q);
                                    foreach (var obj in objlist)
                                    {
                                        IreneObject iobj = (IreneObject)obj;
                                        AddMarkedObject(iobj, query.C);
                                    }
                                    break;
                                }
                            case ("Consumer"):
                                {
                                    var objlist = subgrid.Consumers.AsQueryable().Where(query.Q);
                                    foreach (var obj in objlist)
                                    {
                                        IreneObject iobj = (IreneObject)obj;
                                        AddMarkedObject(iobj, query.C);
                                    }
                                    break;
                                }
                            case ("ProfileConsumer"):
                                {
                                    var objlist = subgrid.ProfileConsumers.AsQueryable().Where(query.Q);
                                    foreach (var obj in objlist)
                                    {
                                        IreneObject iobj = (IreneObject)obj;
                                        AddMarkedObject(iobj, query.C);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The first failure stops all remaining queries and subgrids. Objects marked
                // before the failure stay marked.
                MessageBox.Show(ex.Message);
            }
        } // AddToMarkedObjectsList
        #endregion

        #region misc
        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public static List<MatrixD> ViewHistory
        {
            get
            {
                return _viewHistory;
            }
        }

        public static int CurrentViewIdx
        {
            get
            {
                return _currentViewIdx;
            }
        }

        /// <summary>
        /// Picture box (screen) coordinates of the drag start. ZoomBox, Pan and RectangleFence all
        /// read it, and the addLengthPipe mode does too.
        /// </summary>
        public static PointD _ptStart { get; set; }

        public static PointD _ptEnd { get; set; }
        #endregion

        #region misc things might refactor out in separate class

        /// <summary>
        /// Converts a pixel tolerance into a distance in display coordinates, measured at the
        /// bottom centre of the picture box. The result is never below 200.
        /// </summary>
        public static double MouseTolerance(double pixelTol = 4.24)
        {
            Point pt1 = new Point(MyPictureBox.Width / 2, MyPictureBox.Height);
            // The pixel offset is cast to int, so the default of 4.24 becomes 4 pixels.
            PointD[] pdl = new PointD[] { (PointD)pt1, (PointD)(pt1 + new Size(0, (int)pixelTol)) };
            // The array overload is relied on to convert pdl in place, since the values are read
            // after the call.
            ToWorldCoordinates(pdl);
            double distcm = Conversion.Distance(Conversion.DisplayCoordinateSystem, pdl[0], pdl[1]);
            // For example, if 4 pixels span 150, the result is 200. If they span 350, it is 350.
            return Math.Max(200, distcm);
        } // MouseTolerance

        #endregion

        #region selection, hover and snaptolerance

        public static bool SelectionValid
        {
            get
            {
                return _selectionValid;
            }
            set
            {
                // Switching the selection off cancels any edit open on the current item first.
                if (!value && SelectedItm != null)
                {
                    SelectedItm.CancelEdit();
                }

                _selectionValid = value;
            }
        } // SelectionValid

        public static int CurrentSelectedItem
        {
            get
            {
                // If the list shrank, a stale index falls back to 0 on read.
                if (_currentSelectedItem >= _selectedItems.Count)
                    _currentSelectedItem = 0;

                return _currentSelectedItem;
            }
            set
            {
                // Wraps in both directions so ++ and -- cycle through the selection. With 3 items,
                // setting 3 gives 0 and setting -1 gives 2.
                if (value >= _selectedItems.Count)
                {
                    _currentSelectedItem = 0;
                }
                else if (value < 0)
                {
                    _currentSelectedItem = _selectedItems.Count - 1;
                }
                else
                {
                    _currentSelectedItem = value;
                }
            }
        } // CurrentSelectedItem

        public static IreneObject SelectedItm
        {
            get
            {
                if (_selectedItems.Count > 0)
                    return _selectedItems[CurrentSelectedItem];
                else
                    return null;
            }
            set
            {
                // Replaces the whole selection with this one item. SelectionValid is set last,
                // after the properties and highlight are updated.
                _selectedItems.Clear();
                _selectedItems.Add(value);
                CurrentSelectedItem = 0;
                SelectionProperties(true);
                PaintSelectionsAndMarkings();
                SelectionValid = true;
            }
        } // SelectedItm

        public static List<IreneObject> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                // keep cycle if same list
                int cr_srtd = CurrentSelectedItem;
                // The cycle position is kept only when the count and the first item both match.
                // Otherwise the new list starts at its last item. For example, with [A, B, C] at
                // index 1, the same list stays at 1, while [D, E] goes to 1, its last index.
                if (value.Count > 0)
                {
                    if (_selectedItems.Count != value.Count)
                    {
                        cr_srtd = value.Count - 1;
                    }
                    else if (_selectedItems.Count > 0 && _selectedItems[0] != value[0])
                    {
                        cr_srtd = value.Count - 1;
                    }
                }

                // The setter keeps the caller's list itself, not a copy.
                _selectedItems = value;

                if (SelectedItems.Count > 0)
                {
                    SelectionValid = true;
                    CurrentSelectedItem = cr_srtd;
                }
                else
                {
                    // When a selection becomes empty, the view is repainted to drop the old
                    // highlight, but only if a selection was showing.
                    if (SelectionValid)
                    {
                        Paint();
                    }
                    SelectionValid = false;
                }

                SelectionProperties(false);
            }
        } // SelectedItems

        public static int SnapTolerance
        {
            get
            {
                return _snapTolerance;
            }
            set
            {
                _snapTolerance = value;
            }
        } // SnapTolerance

        public static bool ToolTipMode
        {
            get
            {
                return _toolTipMode;
            }
            set
            {
                _toolTipMode = value;
            }
        }

        public static bool SnapMode
        {
            get
            {
                return _snapMode;
            }
            set
            {
                _snapMode = value;
            }
        }

        public static eMouseMode MouseMode
        {
            get
            {
                return _mouseMode;
            }
            set
            {
                _mouseMode = value;
                // Every mode change ends the current selection, which also cancels any open edit.
                SelectionValid = false;
            }
        }

        public static eMouseMode LastMode
        {
            get
            {
                return _lastMode;
            }
            set
            {
                _lastMode = value;
            }
        }
        
        #endregion

        public static void Initialize()
        {
            // The four legends and the pick list are made once, by the first Initialize, and
            // kept for the life of the program.
            if (_myPickList == null)
            {
                // The WGS84 grid bounds and the map setup follow this; the view is fitted only at
                // the end, once the grid exists.
                StationLegenda = new Legenda();
                PipeLegenda = new Legenda();
                KnoopLegenda = new Legenda();
                ConsumeLegenda = new Legenda();
                _myPickList = new PickList();
            }
            InitMatrix();
            SelectionValid = false;
            MyGrid = new Grid();
            MyGrid.InitializeBounds(new GeoPointD(5.9896661, 52.1826476, Conversion.eCoordinateSystem.WGS84));
            SetMouseMode(eMouseMode.select);
            PropertiesDialogsHide();
            ClearMarkedObjectList();
            InvalidateThemeLimits();
            _myPickList.Hide();
            FenceValid = false;
            SyncThemes();
            InitializeMap();
            // The history is emptied and the index reset to 0. The first fit below is not
            // recorded, so the history stays empty until the next recorded view change.
            _viewHistory.Clear();
            _currentViewIdx = 0;
            // Fits the view to the newly bounded grid.
            FitViewMatrix(MyGrid.Bounds);
        } // Initialize

        /// <summary>
        /// Resets the mode, selection, dialogs, markings, fence, themes and map like Initialize
        /// does. It keeps the grid, the view history and the current view.
        /// </summary>
        public static void InitializeTmp()
        {
            InitMatrix();
            SelectionValid = false;
            SetMouseMode(eMouseMode.select);
            PropertiesDialogsHide();
            ClearMarkedObjectList();
            FenceValid = false;
            SyncThemes();
            InitializeMap();
        } // InitializeTmp

        public static void InitializeMap()
        {
            // A dynamic map uses the configured provider by name; any other mode reads the local
            // map directory.
            if (BackgroundOptions.Instance.MapMode == DynamicMap.eMapModes.Dynamic)
            {
                _map.SetMapProvider(BackgroundOptions.Instance.MapProvider.ToString());
            }
            else
            {
                _map.ReadDirectory(Directories.Instance.LocalMapDir);
            }
        }

        public static void RefreshViewinterface(bool RefreshPropertyBoxes)
        {
            // Limits and themes are updated before Paint so the repaint uses them.
            ResetActiveLimits();
            UpdateActiveThemes();
            Paint();

            if (SelectionValid && SelectedItm != null)
            {
                // Reopens the edit on the selected item after the refresh.
                SelectedItm.BeginEdit();
            }
        }

        public static void SetMouseMode(eMouseMode mode)
        {
            // The previous mode is remembered only when it was not a zoom or pan mode. For
            // example, select, then pan, then zoom leaves _lastMode as select.
            if ( MouseMode != eMouseMode.zoom && MouseMode != eMouseMode.zoomOut && MouseMode != eMouseMode.pan)
            {
                _lastMode = MouseMode;
            }
            MouseMode = mode;
            switch (MouseMode)
            {
                case eMouseMode.select:
                    DrawInterface.DgType = eDigitizeType.Nothing;
                    break;
                case eMouseMode.pan:
                    DrawInterface.DgType = eDigitizeType.Nothing;
                    break;
                case eMouseMode.zoom:
                    DrawInterface.DgType = eDigitizeType.Nothing;
                    break;
                case eMouseMode.zoomOut:
                    DrawInterface.DgType = eDigitizeType.Nothing;
                    break;
                case eMouseMode.drawPipe:
                    DrawInterface.DgType = eDigitizeType.Pipeline;
                    break;
                case eMouseMode.drawStation:
                    DrawInterface.DgType = eDigitizeType.Station;
                    break;
                case eMouseMode.drawCompressor:
                    DrawInterface.DgType = eDigitizeType.Compressor;
                    break;
                case eMouseMode.drawValve:
                    DrawInterface.DgType = eDigitizeType.Valve;
                    break;
                case eMouseMode.drawProfileCs:
                    DrawInterface.DgType = eDigitizeType.ProfileConsumer;
                    break;
                case eMouseMode.drawSupplier:
                    DrawInterface.DgType = eDigitizeType.Supplier;
                    break;
                case eMouseMode.drawConsumer:
                    DrawInterface.DgType = eDigitizeType.NodeConsumer;
                    break;
                case eMouseMode.drawHeightNode:
                    DrawInterface.DgType = eDigitizeType.HeightNode;
                    break;
                case eMouseMode.addLengthPipe:
                    DrawInterface.DgType = eDigitizeType.Pipeline;
                    // Requires the selected item to be a Pipeline, since the direct cast throws
                    // otherwise. The length is added from the world point under _ptStart.
                    DrawInterface.AddLengthPipe((Pipeline)SelectedItm, new GeoPointD(ToWorldCoordinates(_ptStart), Conversion.DisplayCoordinateSystem));
                    break;
                case eMouseMode.drawPostIt:
                    DrawInterface.DgType = eDigitizeType.PostIt;
                    break;
                case eMouseMode.drawBypass:
                    DrawInterface.DgType = eDigitizeType.Pipeline;
                    break;
                // This mode leaves DgType as it was.
                case eMouseMode.editPipePoints:
                    break;
                default:
                    DrawInterface.DgType = eDigitizeType.Nothing;
                    break;
            }

            // The cursor always follows the new mode.
            RefreshCursor(false);
        }

        private static void RefreshCursor(bool drawSnapped)
        {
            switch (MouseMode)
            {
                case eMouseMode.select:
                    // The exact test for Alt means Alt combined with another modifier falls
                    // through to the default cursor.
                    if (drawSnapped && Control.ModifierKeys == Keys.Alt)
                    {
                        MyPictureBox.Cursor = MouseCursors.Crosshair(drawSnapped);
                    }
                    else
                    {
                        MyPictureBox.Cursor = Cursors.Default;
                    }
                    break;
                case eMouseMode.pan:
                    MyPictureBox.Cursor = panning.PanCursor;
                    break;
                case eMouseMode.zoom:
                    MyPictureBox.Cursor = Cursors.Cross;
                    break;
                case eMouseMode.zoomOut:
                    MyPictureBox.Cursor = Cursors.Cross;
                    break;
                case eMouseMode.drawPipe:
                    MyPictureBox.Cursor = MouseCursors.DrawPipeline(drawSnapped);
                    break;
                case eMouseMode.drawStation:
                    MyPictureBox.Cursor = MouseCursors.DrawStation(drawSnapped);
                    break;
                case eMouseMode.drawCompressor:
                    MyPictureBox.Cursor = MouseCursors.DrawCompressor(drawSnapped);
                    break;
                case eMouseMode.drawValve:
                    MyPictureBox.Cursor = MouseCursors.DrawValve(drawSnapped);
                    break;
                case eMouseMode.drawProfileCs:
                    MyPictureBox.Cursor = MouseCursors.DrawProfileConsumer(drawSnapped);
                    break;
                case eMouseMode.drawSupplier:
                    MyPictureBox.Cursor = MouseCursors.DrawSupplier(drawSnapped);
                    break;
                case eMouseMode.drawConsumer:
                    MyPictureBox.Cursor = MouseCursors.DrawConsumer(drawSnapped);
                    break;
                case eMouseMode.drawHeightNode:
                    MyPictureBox.Cursor = MouseCursors.DrawHeightNode(drawSnapped);
                    break;
                case eMouseMode.addLengthPipe:
                    MyPictureBox.Cursor = MouseCursors.Crosshair(drawSnapped);
                    break;
                case eMouseMode.editPipePoints:
                    MyPictureBox.Cursor = Cursors.Arrow;
                    break;
                case eMouseMode.moveObject:
                    // For a pipeline, the cursor is moved to the split point that DistanceEndNode
                    // returns for the current mouse position. That point is stored in _ptStart so
                    // a following drag starts from it.
                    if (SelectedItm is Pipeline)
                    {
                        Pipeline pipe = (Pipeline)SelectedItm;
                        GeoPointD splitPnt;
                        // Cursor.Position is in screen coordinates, so it is converted to picture
                        // box coordinates before being passed to ToWorldCoordinates.
                        pipe.DistanceEndNode(new GeoPointD(ToWorldCoordinates((PointD)MyPictureBox.PointToClient(Cursor.Position)), Conversion.DisplayCoordinateSystem), out splitPnt);
                        _ptStart = ToScreenCoordinates(splitPnt.P);
                        Cursor.Position = MyPictureBox.PointToScreen((Point)_ptStart);
                        MyPictureBox.Cursor = MouseCursors.MovePipeline(pipe, _ptStart, drawSnapped);
                    }

                    // These are separate ifs, not else-ifs. If the selected item matches none of
                    // them, or is null, the cursor stays as it was.
                    if (SelectedItm is Station)
                    {
                        if ((SelectedItm as Station).IsCompressor())
                        {
                            MyPictureBox.Cursor = MouseCursors.DrawCompressor(drawSnapped);
                        }
                        else
                        {
                            MyPictureBox.Cursor = MouseCursors.DrawStation(drawSnapped);
                        }
                    }
                    if (SelectedItm is Valve)
                    {
                        MyPictureBox.Cursor = MouseCursors.DrawValve(drawSnapped);
                    }
                    if (SelectedItm is Consumer)
                    {
                        MyPictureBox.Cursor = MouseCursors.DrawConsumer(drawSnapped);
                    }
                    if (SelectedItm is ProfileConsumer)
                    {
                        if ((SelectedItm as ProfileConsumer).IsSupplier())
                        {
                            MyPictureBox.Cursor = MouseCursors.DrawSupplier(drawSnapped);
                        }
                        else
                        {
                            MyPictureBox.Cursor = MouseCursors.DrawProfileConsumer(drawSnapped);
                        }
                    }
                    if (SelectedItm is HeightNode)
                    {
                        MyPictureBox.Cursor = MouseCursors.DrawHeightNode(drawSnapped);
                    }
                    if (SelectedItm is DalvaNex.IreneObjects.PostIt)
                    {
                        MyPictureBox.Cursor = MouseCursors.DrawPostIt();
                    }
                    break;
                case eMouseMode.drawPostIt:
                    MyPictureBox.Cursor = MouseCursors.DrawPostIt();
                    break;
                case eMouseMode.drawBypass:
                    MyPictureBox.Cursor = MouseCursors.Crosshair(false);
                    break;
                default:
                    MyPictureBox.Cursor = Cursors.Default;
                    break;
            }
        } // RefreshCursor
    } // ViewInterface
} // DalvaNex
