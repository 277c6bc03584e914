/*
 * Lets the user place new grid objects on the map and draw or lengthen pipelines. ViewInterface
 * passes each clicked point to UpdateCoordinate, which acts on DgType. Point objects are built at
 * once, and each one opens its detail dialog. Pipeline clicks build up the shared _pipe until
 * EndDigitizing commits it, extends it or throws it away. AddLengthPipe must come before the
 * clicks that lengthen an existing pipe, and EndDigitizing must follow them. IsDigitizing stays
 * true only while a pipe is in progress.
 */
namespace DalvaNex
{
    using DalvaNex.DetailForms;
    using DalvaNex.GeoObjects;
    using DalvaNex.IreneObjects;

    using System;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;

    internal static class DrawInterface
    {
        #region members

        /// <summary>
        /// Backing field of DgType; it picks which object a click in UpdateCoordinate creates.
        /// </summary>
        private static eDigitizeType dgType;
        public static bool IsDigitizing = false;
        /// <summary>
        /// The pipe being drawn or extended. It is shared between clicks and replaced by a fresh
        /// Pipeline once it is committed or dropped.
        /// </summary>
        private static Pipeline _pipe = new Pipeline();
        /// <summary>
        /// True when AddLengthPipe reversed the coordinates, so that EndDigitizing can restore
        /// their order.
        /// </summary>
        private static bool _pipeCoordinatesRev = false;
        /// <summary>
        /// Geometric length of the pipe when extension starts; EndDigitizing scales the stored
        /// length by how much this grows.
        /// </summary>
        private static Length _pipeOldLength = new Length();
        /// <summary>
        /// Geometric length over the points clicked so far; PipeDrawingLength adds the rubber-band
        /// segment to it.
        /// </summary>
        private static Length _pipeLength = new Length();
        /// <summary>
        /// The last clicked point in the display coordinate system.
        /// </summary>
        public static GeoPointD position;
        #endregion members

        #region properties

        public static eDigitizeType DgType
        {
            get
            {
                return DrawInterface.dgType;
            }
            set
            {
                DrawInterface.dgType = value;
            }
        }

        public static Pipeline Pipe
        {
            get { return _pipe; }
        }

        #endregion properties

        #region methods
        #region Tad

        // AddLengthPipe handles mouseclicks from ViewInterface in ViewInterface.eMouseMode.addLengthPipe
        // It prepares the pipe for extension at the end nearest to the clicked point
        public static void AddLengthPipe(Pipeline pipe, GeoPointD pt)
        {
            _pipe = pipe;
            _pipeLength = _pipe.CalculateLength();
            ((IMyEditableObject)_pipe).BeginEdit();
            // New points are appended after Coordinates.Last(). If the click is nearer the first
            // coordinate, the list is reversed so that this end becomes the last one.
            double distFirstCoord = _pipe.Coordinates.First().Distance(pt);
            double distLastCoord = _pipe.Coordinates.Last().Distance(pt);
            _pipeCoordinatesRev = (distFirstCoord < distLastCoord);
            if (_pipeCoordinatesRev)
            {
                _pipe.Coordinates.Reverse();
            }
            // Taken after the reversal; the length is the same either way and is the base for
            // scaling in EndDigitizing.
            _pipeOldLength = _pipe.CalculateLength();
            IsDigitizing = true;
        }

        // PipeDrawingLength acts on a temp pipe and returns the temporary length during the drawing of a pipe
        public static Length PipeDrawingLength(GeoPointD pt)
        {
            // Cloned so the running total is not changed. For example, 250 in mm plus a cursor 30
            // away from the last point gives 280, while _pipeLength stays 250.
            Length result = _pipeLength.Clone();
            if (_pipe.Coordinates.Count > 0)
            {
                result.mm += _pipe.Coordinates.Last().Distance(pt);
            }

            return result;
        }

        #endregion

        public static void UpdateCoordinate(PointD pt, SubGrid subGrid)
        {
            // Set first, and cleared again by every case except Pipeline, which keeps digitizing
            // until EndDigitizing.
            IsDigitizing = true;
            position = new GeoPointD(pt, Conversion.DisplayCoordinateSystem);
            switch (DgType)
            {
                case eDigitizeType.Nothing:
                    {
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.Valve:
                    {
                        NewValve(position, subGrid);
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.Pipeline:
                    {
                        _pipe.AddCoordinate(position);
                        if (_pipe.Parent == null)
                        {
                            // A pipe started without a parent is tied to the active subgrid shown
                            // in ViewInterface.
                            _pipe.Parent = ViewInterface.ActiveSubgrid;
                        }
                        _pipeLength = _pipe.CalculateLength();
                        break;
                    }
                case eDigitizeType.Station:
                    {
                        NewStation(position, subGrid);
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.Compressor:
                    {
                        NewCompressor(position, subGrid);
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.ProfileConsumer:
                    {
                        if (subGrid.HasProfiles())
                        {
                            NewProfileConsumer(position, subGrid);
                        }
                        else
                        {
                            // Both profile placements need the subgrid to have profiles; otherwise
                            // only this message is shown and nothing is placed.
                            MessageBox.Show("Voor dit deelnet zijn geen profielen gedefineerd, kan Profielverbruiker niet plaatsen");
                        }
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.Supplier:
                    {
                        if (subGrid.HasProfiles())
                        {
                            NewSupplier(position, subGrid);
                        }
                        else
                        {
                            MessageBox.Show("Voor dit deelnet zijn geen profielen gedefineerd, kan Invoeder niet plaatsen");
                        }
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.NodeConsumer:
                    {
                        NewNodeConsumer(position, subGrid);
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.HeightNode:
                    {
                        NewHeightNode(position, subGrid);
                        IsDigitizing = false;
                        break;
                    }
                case eDigitizeType.PostIt:
                    {
                        // Post-its belong to the whole grid (the subgrid's Parent), not to the
                        // subgrid.
                        NewPostIt(position, subGrid.Parent);
                        IsDigitizing = false;
                        break;
                    }
            }
        }

        public static void EndDigitizing(SubGrid subGrid)
        {
            switch (ViewInterface.MouseMode)
            {
                // A pipe needs at least two points. With fewer, it is dropped; with more, it is
                // committed only when DgType is still Pipeline.
                case ViewInterface.eMouseMode.drawPipe:
                    _pipeLength = new Length();
                    if (_pipe.Coordinates.Count > 1)
                    {
                        if (dgType == eDigitizeType.Pipeline)
                        {
                            NewPipeLine(subGrid);
                        }
                    }
                    else
                    {
                        _pipe = new Pipeline();
                    }
                    break;
                case ViewInterface.eMouseMode.addLengthPipe:
                    // Restores the original point order that AddLengthPipe reversed.
                    if (_pipeCoordinatesRev)
                    {
                        _pipe.Coordinates.Reverse();
                    }
                    // adapt length
                    Length factor = new Length();
                    // The stored length grows in proportion to the geometric length. For example,
                    // stored 120 m, geometric 100 m before and 150 m after gives 120 × 1.5 = 180
                    // m.
                    factor.m = _pipe.length.m * (_pipe.CalculateLength().m / _pipeOldLength.m);
                    _pipe.length.m = factor.m;
                    _pipe.CalculateBoundingBox();
                    ((IMyEditableObject)_pipe).EndEdit();
                    SubGrid subgrid = _pipe.Parent;
                    // The parent subgrid's Bounds are set from the extended pipe's bounds, which
                    // were just recalculated.
                    subgrid.Bounds = _pipe.Bounds;
                    _pipe = new Pipeline();
                    break;

                case ViewInterface.eMouseMode.drawBypass:
                    _pipe = new Pipeline();
                    break;
            }
            IsDigitizing = false;
        }

        public static void Move(IreneObject obj, PointD pt)
        {
            ((IMyEditableObject)obj).BeginEdit();
            // Moving sets OriginalPosition inside BeginEdit/EndEdit. The parent's bounds are then
            // reset so they include the new spot.
            obj.OriginalPosition = new GeoPointD(pt, Conversion.DisplayCoordinateSystem); // works for valves, stations and temporary also for pipe
            if (obj.Parent != null)
            {
                obj.Parent.ResetBounds();
            }
            ((IMyEditableObject)obj).EndEdit();
            ViewInterface.RefreshViewinterface(true);
        }

        public static void SplitPipe(Pipeline pipe, GeoPointD splitpoint)
        {
            Pipeline pipe1 = null;
            Pipeline pipe2 = null;

            // When Split reports failure, nothing changes.
            if (!pipe.Split(splitpoint, out pipe1, out pipe2))
                return; 

            // The index returned here is what the undo entry below needs to re-attach the profile
            // consumer.
            int idx = pipe.AttachProfileConsumerToSplitParts(pipe1, pipe2);

            // Both parts are added to the same parent before the original pipe is removed from the
            // grid.
            pipe.Parent.Add(pipe1, true);
            pipe.Parent.Add(pipe2, true);
            ViewInterface.MyGrid.RemoveObject(pipe);

            UndoRedo.Instance.InsertInUndoRedoForSplitPipe(pipe, idx);
            ViewInterface.SelectedItm = pipe1;
            ViewInterface.Paint();
        }

        public static void NewPipeLine(SubGrid subGrid)
        {
            ViewInterface.PropertiesDialogsHide();
            _pipe.Parent = subGrid;
            // A material that belongs to another subgrid's parent is dropped before the dialog
            // opens.
            if (_pipe.material != null && _pipe.material.Parent != _pipe.Parent)
            {
                _pipe.material = null;
            }
            // The pipe's length starts as its drawn geometric length, and the dialog may then
            // change it.
            _pipe.length.m = _pipe.CalculateLength().m;
            using (PipelineDetail frmDetail = PipelineDetail.GetInstance(_pipe, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(_pipe, true);
                }
                // The next pipe is always a fresh one, whether or not the dialog was confirmed. It
                // keeps material, state and year so that following pipes start with the same
                // values.
                _pipe = new Pipeline()
                {
                    material = _pipe.material,
                    state = _pipe.state,
                    year = _pipe.year
                };
            }
        }

        public static void NewValve(GeoPointD pt, SubGrid subGrid)
        {
            Valve val = new Valve();
            ViewInterface.PropertiesDialogsHide();
            val.Parent = subGrid;
            val.OriginalPosition = pt;
            using (ValveDetail frmDetail = ValveDetail.GetInstance(val, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(val, true);
                    // The rotation angle is computed only after the valve is added to the subgrid.
                    val.RotationAngle = val.CalcRotationAngle();
                }
            }
        }
        public static void NewStation(GeoPointD pt, SubGrid subGrid)
        {
            Station stn = new Station();
            // A station starts at the subgrid's nominal pressure.
            stn.p.Pa = subGrid.NominalPressure.Pa;
            ViewInterface.PropertiesDialogsHide();
            stn.Parent = subGrid;
            stn.OriginalPosition = pt;
            using (StationDetail frmDetail = StationDetail.GetInstance(stn, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(stn, true);
                }
            }
        }

        public static void NewCompressor(GeoPointD pt, SubGrid subGrid)
        {
            // A compressor is also a Station with the nominal pressure; only the detail dialog
            // differs from NewStation.
            Station stn = new Station();
            stn.p.Pa = subGrid.NominalPressure.Pa;
            ViewInterface.PropertiesDialogsHide();
            stn.Parent = subGrid;
            stn.OriginalPosition = pt;
            using (CompressorDetail frmDetail = CompressorDetail.GetInstance(stn, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(stn, true);
                }
            }
        }

        public static void NewProfileConsumer(GeoPointD pt, SubGrid subGrid)
        {
            ProfileConsumer pc = new ProfileConsumer();
            ViewInterface.PropertiesDialogsHide();
            pc.Parent = subGrid;
            // Without a chosen definition it takes the grid default, as on reading a file.
            pc.Cdef = subGrid.Parent.LCdefProfileConsumer;
            pc.OriginalPosition = pt;
            using (ProfileConsumerDetail frmDetail = ProfileConsumerDetail.GetInstance(pc, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(pc, true);
                }
            }
        }

        public static void NewSupplier(GeoPointD pt, SubGrid subGrid)
        {
            // A supplier is a ProfileConsumer built with the subgrid's nominal pressure.
            ProfileConsumer supp = new ProfileConsumer(subGrid.NominalPressure.Pa);
            ViewInterface.PropertiesDialogsHide();
            supp.Parent = subGrid;
            // Without a chosen definition it takes the grid default, as on reading a file.
            supp.Cdef = subGrid.Parent.LCdefProfileConsumer;
            // Like a placed profile consumer it gets the first flow profile: the export needs one.
            supp.Profile = subGrid.DebietProfiles[0];
            supp.OriginalPosition = pt;
            using (SupplierDetail frmDetail = SupplierDetail.GetInstance(supp, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(supp, true);
                }
            }
        }

        public static void NewNodeConsumer(GeoPointD pt, SubGrid subGrid)
        {
            Consumer cs = new Consumer();
            ViewInterface.PropertiesDialogsHide();
            cs.Parent = subGrid;
            // FirstOrDefault leaves the definition null when the subgrid has none.
            cs.largeCustomerDefinition = subGrid.largeCustomerDefinitions.FirstOrDefault();
            cs.OriginalPosition = pt;
            using (ConsumerDetail frmDetail = ConsumerDetail.GetInstance(cs, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(cs, true);
                }
            }
        }

        public static void NewHeightNode(GeoPointD pt, SubGrid subGrid)
        {
            HeightNode hn = new HeightNode();
            ViewInterface.PropertiesDialogsHide();
            hn.Parent = subGrid;
            hn.OriginalPosition = pt;
            using (HeightNodeDetail frmDetail = HeightNodeDetail.GetInstance(hn, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    subGrid.Add(hn, true);
                }
            }
        }

        private static void NewPostIt(GeoPointD loc, Grid grid)
        {
            PostIt it = new PostIt();
            ViewInterface.PropertiesDialogsHide();
            it.OriginalPosition = loc;
            using (frmPostIt frmDetail = frmPostIt.GetInstance(it, null))
            {
                if (frmDetail.ShowDialog() == DialogResult.OK)
                {
                    grid.PostIts.Add(it);
                }
            }
        }
        #endregion
    }
}
