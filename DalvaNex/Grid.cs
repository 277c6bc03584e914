using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;

namespace DalvaNex
{
    /// <summary>
    /// The whole grid: its subgrids, meant to be ordered from the lowest to the highest nominal
    /// pressure, with the gases, workplans, post-its and the options shared by every calculation.
    /// </summary>
    public class Grid
    {
        /// <summary>
        /// The codes match the results of BasicCapacityCalculation for a failed check.
        /// </summary>
        public enum eChecks
        {
            PositionFlowTables = 4,
            InletPressures = 5,
            Material = 6
        }

        /// <summary>
        /// Result of CapacityCalculation when the inlet pressures of the stations do not settle.
        /// </summary>
        public const int PressureLoopNotConverged = 8;
        private const int MaxPressureIterations = 20;
        /// <summary>
        /// Inlet pressures that move less than this (in Pa) between two passes count as settled.
        /// </summary>
        private const double PressureTolerance = 100.0;

        private SubGrid _activeSubGrid;
        private RectangleD _bounds = RectangleD.Empty;

        public Grid()
        {
            SubGrids = new List<SubGrid>();
            Gases = new Gases();
            Workplans = new List<Workplan>();
            PostIts = new ObservableCollection<PostIt>();
            BuildUnbuildStack = new Stack<BuildUnbuildObject>();
            ConcPipes = new Dictionary<Pipeline, int[]>();
            CapacityOptions = new CapacityOptions();
            DesignOptions = new DesignOptions();
            CMLSettings = new CML.Settings();
            GreenPlusSettings = new GreenPlus.Settings();
            ProfileSettings = new ProfileSettings();
            LCdefProfileConsumer = new LargeCustomerDefinition { name = Messages.ProfileCustDefaultName };
        }

        #region Properties
        public List<SubGrid> SubGrids { get; private set; }

        public SubGrid ActiveSubGrid
        {
            get { return _activeSubGrid; }
            set
            {
                if (ReferenceEquals(_activeSubGrid, value)) return;
                _activeSubGrid = value;
                ActiveSubgridChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Gases Gases { get; private set; }

        public List<Workplan> Workplans { get; set; }

        public ObservableCollection<PostIt> PostIts { get; private set; }

        /// <summary>
        /// The workplan actions built into the grid, the last built on top; unbuilding pops them.
        /// </summary>
        public Stack<BuildUnbuildObject> BuildUnbuildStack { get; private set; }

        /// <summary>
        /// The gasbags of the built workplan actions, which cut their pipelines in the calculation.
        /// </summary>
        public IEnumerable<Gasbag> Gasbags
        {
            get
            {
                return BuildUnbuildStack.Where(b => b.Initiator.Ad == WorkplanAction.eActionDescriptor.GasbagBuild && b.Initiator.ActionData is bool && (bool)b.Initiator.ActionData)
                                        .Select(b => b.Initiator.Asset as Gasbag)
                                        .Where(g => g != null);
            }
        }

        /// <summary>
        /// Concentration results per pipeline, filled by the GreenPlus calculation.
        /// </summary>
        public Dictionary<Pipeline, int[]> ConcPipes { get; private set; }

        public CapacityOptions CapacityOptions { get; set; }
        public DesignOptions DesignOptions { get; set; }
        public CML.Settings CMLSettings { get; set; }
        public GreenPlus.Settings GreenPlusSettings { get; set; }
        public ProfileSettings ProfileSettings { get; set; }
        public LargeCustomerDefinition LCdefProfileConsumer { get; set; }

        /// <summary>
        /// Progress texts of the running calculations, read by the forms while they wait.
        /// </summary>
        public string CalcInfo { get; set; } = string.Empty;
        public string CMLInfo { get; set; } = string.Empty;
        public string GreenPlusInfo { get; set; } = string.Empty;

        /// <summary>
        /// The smallest profile day count of all subgrids.
        /// </summary>
        public int MinProfileDaysCount
        {
            get { return SubGrids.Count == 0 ? 0 : SubGrids.Min(sg => sg.MinProfileDaysCount); }
        }

        public RectangleD Bounds
        {
            get { return _bounds; }
        }
        #endregion

        #region Events
        public event EventHandler ActiveSubgridChanged;
        public event PropertyChangedEventHandler SubGridChanged;
        public event EventHandler PresentationChanged;
        public event PropertyChangedEventHandler CalculationPropertyChanged;

        private void SubGrid_SubGridChanged(object sender, PropertyChangedEventArgs e)
        {
            SubGridChanged?.Invoke(sender, e);
        }

        private void SubGrid_CalculationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CalculationPropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Tells the views that the grid must be drawn again.
        /// </summary>
        public void OnPresentationChanged()
        {
            PresentationChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Subgrids and objects
        /// <summary>
        /// The subgrid goes at the end: the calculations take SubGrids in their order, which the
        /// grid check wants from low to high pressure. The first subgrid added becomes the active
        /// one.
        /// </summary>
        public void Add(SubGrid subGrid)
        {
            SubGrids.Add(subGrid);
            subGrid.Parent = this;
            subGrid.SubGridChanged += SubGrid_SubGridChanged;
            subGrid.CalculationPropertyChanged += SubGrid_CalculationPropertyChanged;
            if (ActiveSubGrid == null)
                ActiveSubGrid = subGrid;
            ResetBounds();
        }

        /// <summary>
        /// Removes a map object from its subgrid, recorded for undo.
        /// </summary>
        public void RemoveObject(IreneObject item)
        {
            if (item is PostIt)
            {
                PostIts.Remove((PostIt)item);
                return;
            }
            if (item.Parent != null)
                item.Parent.Remove(item, true);
            ResetBounds();
        }

        /// <summary>
        /// Re-derives every display position after the display coordinate system changed.
        /// </summary>
        public void UpdateCoordinates()
        {
            foreach (SubGrid sg in SubGrids)
                sg.UpdateCoordinates();
            foreach (PostIt pi in PostIts)
                pi.UpdateCoordinate();
            ResetBounds();
        }

        /// <summary>
        /// The bounds are the union of the subgrids' bounds; an empty grid keeps the bounds it has.
        /// </summary>
        public void ResetBounds()
        {
            RectangleD r = RectangleD.Empty;
            foreach (SubGrid sg in SubGrids.Where(sg => !sg.Bounds.IsEmpty))
                r = r.IsEmpty ? sg.Bounds : RectangleD.Union(r, sg.Bounds);
            if (!r.IsEmpty)
                _bounds = r;
        }

        /// <summary>
        /// With resetItemBounds the subgrids first measure their objects again, as after the
        /// display coordinate system changed.
        /// </summary>
        public void ResetBounds(bool resetItemBounds)
        {
            if (resetItemBounds)
                foreach (SubGrid sg in SubGrids)
                    sg.ResetBounds(true);
            ResetBounds();
        }

        /// <summary>
        /// Gives an empty grid a view of about 2 km around the point.
        /// </summary>
        public void InitializeBounds(GeoPointD p)
        {
            _bounds = Conversion.BoundingBox(p.ToCS(), 1000000.0);
        }

        public void InitializeCalculatedPin()
        {
            foreach (SubGrid sg in SubGrids)
                sg.InitializeCalculatedPin();
        }
        #endregion

        #region Search and snap
        /// <summary>
        /// Objects of every subgrid within tolerance (mm) of the point, then the post-its.
        /// </summary>
        public List<IreneObject> SearchItem(GeoPointD pt, double tolerance)
        {
            List<IreneObject> found = new List<IreneObject>();
            foreach (SubGrid sg in SubGrids)
                found.AddRange(sg.Search(pt, tolerance));
            found.AddRange(PostIts.Where(pi => pi.Visible && pi.DistanceToPoint(pt) <= tolerance));
            return found;
        }

        public List<IreneObject> SearchItemContains(string searchstr)
        {
            List<IreneObject> found = new List<IreneObject>();
            foreach (SubGrid sg in SubGrids)
                sg.SearchContains(searchstr, ref found);
            return found;
        }

        /// <summary>
        /// The nearest object within tolerance that has a tooltip, or null.
        /// </summary>
        public IToolTip SearchToolTipItem(GeoPointD pt, double tolerance)
        {
            return SearchItem(pt, tolerance).OfType<IToolTip>()
                                            .OrderBy(o => ((IreneObject)o).DistanceToPoint(pt))
                                            .FirstOrDefault();
        }

        /// <summary>
        /// Snaps to the nearest object of any subgrid; false leaves snapPt at pt.
        /// </summary>
        public bool SnapItem(PointD pt, double tolerance, out PointD snapPt)
        {
            snapPt = pt;
            double best = double.MaxValue;
            bool found = false;
            foreach (SubGrid sg in SubGrids)
            {
                PointD p;
                if (sg.Snap(pt, tolerance, out p))
                {
                    double d = Conversion.Distance(Conversion.DisplayCoordinateSystem, pt, p);
                    if (d < best)
                    {
                        best = d;
                        snapPt = p;
                        found = true;
                    }
                }
            }
            return found;
        }
        #endregion

        #region Checks
        /// <summary>
        /// Every regulator of a station must have a valid valve position/flow table.
        /// </summary>
        public bool CheckRegulatorValvePositionFlowTables(StreamWriter log)
        {
            bool ok = true;
            foreach (SubGrid sg in SubGrids)
                foreach (Station s in sg.Stations.Where(s => s.regulator != null && !s.regulator.CheckValvePositionFlowTable()))
                {
                    ok = false;
                    log?.WriteLine(string.Format(Messages.Grid32, s.Code, sg.Municipality, sg.NomPresId, s.regulator.name));
                }
            return ok;
        }

        /// <summary>
        /// Every station in use needs an inlet pressure above its outlet pressure.
        /// </summary>
        public bool CheckStationInletPressures(StreamWriter log)
        {
            bool ok = true;
            foreach (SubGrid sg in SubGrids)
                foreach (Station s in sg.Stations.Where(s => s.State != Station.eStationState.closed && s.pin.Pa <= s.p.Pa))
                {
                    ok = false;
                    log?.WriteLine(string.Format(Messages.Grid33, s.Code, sg.Municipality, sg.NomPresId));
                }
            return ok;
        }

        /// <summary>
        /// Every pipeline needs a material with an inside diameter.
        /// </summary>
        public bool CheckPipelineMaterialDiameters(StreamWriter log)
        {
            bool ok = true;
            foreach (SubGrid sg in SubGrids)
                foreach (Pipeline p in sg.Pipelines.Where(p => p.material == null || p.diameter.m <= 0))
                {
                    ok = false;
                    log?.WriteLine(string.Format(Messages.Grid34, p.Code, sg.Municipality, sg.NomPresId));
                }
            return ok;
        }
        #endregion

        #region Calculations
        /// <summary>
        /// The capacity calculation of the subgrids the options select, at the day temperature.
        /// </summary>
        /// <returns>0 is OK, 1 and 3 as SubGrid.CapV4, 2 nothing to calculate, 8 the station inlet
        /// pressures did not settle</returns>
        public int BasicCapacityCalculation(StreamWriter log)
        {
            if (SubGrids.Count == 0 || (!CapacityOptions.UseAllSubgrids && ActiveSubGrid == null))
            {
                CalcInfo = Messages.Grid35;
                return 2;
            }
            return CapacityCalculation(log, DateTime.MinValue, false);
        }

        /// <summary>
        /// Calculates the subgrids from the lowest pressure up. With external demand, the open
        /// stations of the subgrids already calculated are the sinks of the next subgrid. The
        /// inlet pressures found upstream feed the station capacities in the next pass, which is
        /// repeated until they settle.
        /// </summary>
        /// <param name="onlyActiveSubGrid">true calculates the active subgrid only, false the
        /// subgrids CapacityOptions.UseAllSubgrids selects</param>
        public int CapacityCalculation(StreamWriter log, DateTime dt, bool onlyActiveSubGrid)
        {
            InitializeCalculatedPin();
            bool all = CapacityOptions.UseAllSubgrids && !onlyActiveSubGrid;
            List<Station> stations = SubGrids.SelectMany(sg => sg.Stations).ToList();
            for (int iteration = 0; iteration < MaxPressureIterations; iteration++)
            {
                double[] previousPin = stations.Select(s => s.calculatedPin.Pa).ToArray();
                List<Station> Sinks = new List<Station>();
                foreach (SubGrid sg in SubGrids)
                {
                    if (all || sg == ActiveSubGrid)
                    {
                        int result = sg.CapV4(CapacityOptions, log, Sinks, true, true, dt, CapacityOptions.DayTemperature);
                        if (result != 0)
                            return result;
                    }
                    if (CapacityOptions.UseExternalDemand)
                    {
                        Sinks.RemoveAll(st => (sg.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                        Sinks.AddRange(sg.Stations.Where(st => st.State == Station.eStationState.open));
                    }
                }
                // Only the external pressures make a station depend on the subgrid above it.
                if (!CapacityOptions.UseExternalPressure || !all)
                    return 0;
                bool settled = true;
                for (int i = 0; i < stations.Count; i++)
                    if (Math.Abs(stations[i].calculatedPin.Pa - previousPin[i]) > PressureTolerance)
                        settled = false;
                if (settled)
                    return 0;
            }
            return PressureLoopNotConverged;
        }

        /// <summary>
        /// Customer minutes lost of the active subgrid, or of all subgrids when the CML capacity
        /// settings say so; the subgrids below give their stations as sinks.
        /// </summary>
        /// <returns>0 is OK, 1 nothing was calculated</returns>
        public int CMLcalc(StreamWriter log, Station s, Pipeline p)
        {
            InitializeCalculatedPin();
            int result = 1;
            List<Station> Sinks = new List<Station>();
            foreach (SubGrid sg in SubGrids)
            {
                if (CMLSettings.CapacitySettings.UseAllSubgrids || sg == ActiveSubGrid)
                {
                    if (sg.CMLCalculation(CMLSettings, Sinks, log, s, p) == 0)
                        result = 0;
                }
                if (CMLSettings.CapacitySettings.UseExternalDemand)
                {
                    Sinks.RemoveAll(st => (sg.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                    Sinks.AddRange(sg.Stations.Where(st => st.State == Station.eStationState.open));
                }
            }
            return result;
        }
        #endregion

        #region DXF
        /// <summary>
        /// Writes the objects inside r as a DXF drawing in the coordinate system cs; sizes and the
        /// text height follow the draw settings at the current zoom.
        /// </summary>
        public void ExportToDXF(StreamWriter sw, RectangleD r, Conversion.eCoordinateSystem cs)
        {
            DrawSettings s = DrawSettings.Instance;
            double tz = ViewInterface.ToWorld(s.FontSize);
            double sz = ViewInterface.ToWorld(s.StationSize);
            double vz = ViewInterface.LengthToWorld(new Length { mm = s.ValveSize });
            double cz = ViewInterface.LengthToWorld(new Length { mm = s.ConsumerSize });
            int handle = 0x100;
            sw.WriteLine("  0\r\nSECTION\r\n  2\r\nENTITIES");
            foreach (SubGrid sg in SubGrids)
                sg.ExportToDXF(sw, r, tz, sz, vz, cz, ref handle, cs);
            sw.WriteLine("  0\r\nENDSEC\r\n  0\r\nEOF");
        }
        #endregion
    }
}
