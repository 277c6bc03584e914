/*
 * Models a point in a subgrid that draws gas or, when its flows are negative, feeds gas in. It
 * holds consumption and pressure profiles and input flows, and derives design flow, time-dependent
 * flow and set pressure from them. Setters of values that affect calculation raise
 * CalculationPropertyChanged as well as PropertyChanged. Edits to the inner Flow and Pressure
 * objects are forwarded the same way. Connect links the consumer to a network node, either by
 * searching nearby pipelines or through a named pipeline. BeginEdit, CancelEdit and EndEdit use a
 * saved clone, and EndEdit files an undo entry that swaps values back through Restore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DalvaNex
{
    public class ProfileConsumer : IreneObject, ICalculationPropertyChanged, IUndoClone<ProfileConsumer>, DalvaNex.IreneObjects.IToolTip
    {

        public override Bitmap Icon
        {
            get
            {
                return Properties.Resources.Profileconsumer;
            }
        }

        /// <summary>
        /// If Code parses as a decimal, the text gets a leading underscore, so "8712345" becomes
        /// "_8712345". A non-numeric code such as "AB12" is returned as is.
        /// </summary>
        public string eanAsText
        {
            get
            {
                decimal dummy;
                if (decimal.TryParse(Code, out dummy))
                {
                    return "_" + _code;
                }
                return _code;
            }
        }

        /// <summary>
        /// IsSupplier decides which collection is passed to the parent's generator: suppliers are
        /// checked against the suppliers, and consumers against ProfileConsumers.
        /// </summary>
        public void GenerateEAN()
        {
            SubGrid subGrid = Parent;
            if (IsSupplier())
            {
                Code = subGrid.GenerateEAN(subGrid.GetSuppliers());
            }
            else
            {
                Code = subGrid.GenerateEAN(subGrid.ProfileConsumers);
            }
        }

        private DebietProfile _profile;
        public DebietProfile Profile
        {
            get { return _profile; }
            // The reference check stops an unchanged assignment from raising a calculation change.
            set
            {
                if (_profile == value) return;
                _profile = value;
                OnCalculationPropertyChanged("Profile");
            }
        }

        public string ProfileName
        {
            // When no profile is assigned, a localized placeholder is returned instead of a name.
            get { return Profile==null?Properties.Messages.ProfileConsumer1:Profile.name; }
        }


        private DrukProfile _pressureProfile;
        public DrukProfile PressureProfile
        {
            get { return _pressureProfile; }
            set
            {
                if (_pressureProfile == value) return;
                _pressureProfile = value;
                OnCalculationPropertyChanged("PressureProfile");
            }
        }

        private Pressure _pmax = new Pressure();
        public Pressure Pmax
        {
            get
            {
                return _pmax;
            }
            set
            {
                if (_pmax == value)
                    return;
                _pmax = value;
                OnCalculationPropertyChanged("pmax");
            }
        }
        public uint Sidx { get; set; }

        private LargeCustomerDefinition _cdef;
        public LargeCustomerDefinition Cdef
        {
            get { return _cdef; }
            // A new definition is reported under the property name "Profile", so listeners see it
            // as a profile change.
            set
            {
                if (_cdef == value) return;
                _cdef = value;
                OnCalculationPropertyChanged("Profile");
            }
        }

        public string CdefName
        {
            get { return (_cdef==null)?string.Empty:_cdef.name; }
        }

        private DateTime _timeStamp;
        public DateTime timeStamp
        {
            get { return _timeStamp; }
            // Only PropertyChanged is raised here; a timestamp change does not count as a
            // calculation change.
            set
            {
                if (_timeStamp == value)
                    return;
                _timeStamp = value;
                OnPropertyChanged("timestamp");
            }
        }

        private Flow _syc = new Flow();
        public Flow syc
        {
            get { return _syc; }
            // The handler moves from the old Flow to the new one, so edits made later to the
            // discarded object raise nothing. The value must not be null, or the subscription line
            // throws.
            set
            {
                if (_syc == value)
                    return;
                _syc.PropertyChanged -= ProfileConsumerCalculationValuesChanged;
                _syc = value;
                _syc.PropertyChanged += ProfileConsumerCalculationValuesChanged;
                OnCalculationPropertyChanged("syc");
            }
        }


        /// <summary>
        /// The "entered" value by the user, in [m³/h]. This supersedes the annual consumption syc in order to estimate the peak
        /// flow.
        /// </summary>
        private Flow _peakConsumption = new Flow();
        public Flow PeakConsumption
        {
            get { return _peakConsumption; }
            // The subscription moves the same way as in syc. Any nonzero m3h here takes precedence
            // over syc in CapaVerbruik and Consumption.
            set
            {
                if (_peakConsumption == value)
                    return;
                _peakConsumption.PropertyChanged -= ProfileConsumerCalculationValuesChanged;
                _peakConsumption = value;
                _peakConsumption.PropertyChanged += ProfileConsumerCalculationValuesChanged;
                OnCalculationPropertyChanged("peakconsumption");
            }
        }

        /// <summary>
        /// variables used to store the subgridsterra SYC database values
        /// </summary>
        private double _syc_E;
        public double SYC_E
        {
            get { return _syc_E; }
            set
            {
                if (_syc_E == value)
                    return;
                _syc_E = value;
                OnCalculationPropertyChanged("SYC_E");
            }
        }

        /// <summary>
        /// variables used to store the subgridsterra peak consumption database values
        /// </summary>
        private double _peak_E;
        public double Peak_E
        {
            get { return _peak_E; }
            set
            {
                if (_peak_E == value)
                    return;
                _peak_E = value;
                OnCalculationPropertyChanged("Peak_E");
            }
        }

        /// <summary>
        /// Connect searches nearby pipelines for Automatic and uses pipelineId for ByPipeline. It
        /// falls through both cases for NotConnected, which leaves Node null.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eConnectionState
        {
            Automatic, ByPipeline, NotConnected
        }

        private eConnectionState _state;
        public eConnectionState state
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state == value)
                    return;
                _state = value;
                OnPropertyChanged("state");
            }
        }

        /// <summary>
        /// NotConnected, like any value not listed, maps to an empty string.
        /// </summary>
        public static string StateString(eConnectionState status)
        {
            switch (status)
            {
                case eConnectionState.Automatic:
                    return Properties.Messages.eConnectionState_Automatic;
                case eConnectionState.ByPipeline:
                    return Properties.Messages.eConnectionState_ByPipeline;
                default:
                    return String.Empty;
            }
        }

        public string StateToStr
        {
            get
            {
                return StateString(_state);
            }
        }

        /// <summary>
        /// The connection starts as the invalid point and changes only when Connect finds one.
        /// Connect does not reset it, so a failed search leaves the previous point in place.
        /// </summary>
        private GeoObjects.GeoPointD _connection = GeoObjects.GeoPointD.Invalid;
        public GeoObjects.GeoPointD Connection
        {
            get { return _connection; }
            // Equals is used instead of ==, so an equal point assigned again raises no event.
            set
            {
                if (_connection.Equals(value))
                    return;
                _connection = value;
                OnPropertyChanged("connection");
            }
        }

        public double XConnection
        {
            get
            {
                return _connection.X;
            }
        }

        public double YConnection
        {
            get
            {
                return _connection.Y;
            }
        }

        private string _pipelineId = null;
        public string pipelineId
        {
            get { return _pipelineId; }
            set
            {
                if (_pipelineId == value)
                    return;
                _pipelineId = value;
                OnPropertyChanged("pipelineid");
            }
        }

        /// <summary>
        /// Connected depends only on Node, not on Connection. The Node setter raises no event.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _node != null;
            }
        }

        public bool Autoconnected { get; set; }


        private knp _node = null;
        public knp Node
        {
            get
            {
                return _node;
            }
            set
            {
                _node = value;
            }
        }

        /// <summary>
        /// With no node or no residual pressure, the getter returns a sentinel of -1e9 Pa. The
        /// setter creates a bare knp if none exists, then copies Pa into the node's existing
        /// Restdruk object instead of replacing that object.
        /// </summary>
        public Pressure P
        {
            get
            {
                if (_node == null || _node.Restdruk == null)
                {
                    return new Pressure() { Pa = -1e+09 };
                }
                return _node.Restdruk;
            }
            set
            {
                if (_node == null)
                {
                    _node = new knp();
                }
                _node.Restdruk.Pa = value.Pa;
            }
        }

        private Flow _Qcalc = new Flow();
        /// <summary>
        /// This is a calculation result and raises no events. Clone copies it, but
        /// CloneWithoutResults and CopyWithoutResults leave it out.
        /// </summary>
        public Flow Qcalc
        {
            get
            {
                return _Qcalc;
            }
            set
            {
                _Qcalc = value;
            }
        }

        public GreenPlus.eState iState;

        public GreenPlus.eState cState { get; set; }


        /// <summary>
        /// Subscribes to the inner Flow and Pressure objects, so editing m3h or Pa in place is
        /// still reported as a calculation change. The syc and PeakConsumption setters move the
        /// subscription to a new Flow; pmax must be changed in place, or its subscription is lost.
        /// </summary>
        public ProfileConsumer()
        {
            _peakConsumption.PropertyChanged += ProfileConsumerCalculationValuesChanged;
            _syc.PropertyChanged += ProfileConsumerCalculationValuesChanged;
            _pmax.PropertyChanged += ProfileConsumerCalculationValuesChanged;
            // New consumers take their drawing colour from the user settings at construction time.
            ThemeColor = Properties.Settings.Default.ProfileConsumerColor;
        }

        public ProfileConsumer(GeoObjects.GeoPointD gp)
            : this()
        {
            _oposition = gp;
        }

        public ProfileConsumer(double pressure)
            : this()
        {
            // Pmax is changed in place, so the subscription made by this() stays attached.
            Pmax.Pa = pressure;
        }

        public ProfileConsumer(GeoObjects.GeoPointD gp, double pressure)
            : this(gp)
        {
            Pmax.Pa = pressure;
        }

        /// <summary>
        /// Returns the text of the station that GetFeedingStation reports for the current node, or
        /// an empty string when none is found.
        /// </summary>
        public string NearestFeed 
        {
            get
            {
                Station station = SubGrid.GetFeedingStation(Node, Parent.Stations);
                if (station != null)
                    return station.ToString();
                return string.Empty;
            }
        }

        /// <summary>
        /// Each call adds one to the station's FeedCount, so calling it twice for one consumer
        /// counts it twice.
        /// </summary>
        public void SetStationFeed()
        {
            Station station = SubGrid.GetFeedingStation(Node, Parent.Stations);

            if (station != null)
            {
                station.FeedCount++;
            }

        }

        public event PropertyChangedEventHandler CalculationPropertyChanged;
        /// <summary>
        /// While dontRunHandler is set, both events are suppressed. Otherwise the calculation event
        /// fires first and PropertyChanged follows with the same name.
        /// </summary>
        private void OnCalculationPropertyChanged(string info)
        {
            if (dontRunHandler)
            {
                return;
            }
            if (CalculationPropertyChanged != null)
                CalculationPropertyChanged(this, new PropertyChangedEventArgs(info));
            OnPropertyChanged(info);
        }

        /// <summary>
        /// Forwards in-place edits of the inner Flow and Pressure objects. For example, a Flow
        /// reporting "m3h" arrives as "ProfileConsumer.m3h".
        /// </summary>
        void ProfileConsumerCalculationValuesChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCalculationPropertyChanged("ProfileConsumer." + e.PropertyName);
        }

        public static IreneObject ToBase(IreneObject obj)
        {
            return obj;
        }

        public class ComparerByEan : IComparer<ProfileConsumer>
        {

            #region IComparer<ProfileConsumer> Members

            /// <summary>
            /// Orders by Code with string.CompareTo, which is culture-sensitive. The first
            /// argument's Code must not be null.
            /// </summary>
            public int Compare(ProfileConsumer pcr1, ProfileConsumer pcr2)
            {
                return pcr1.Code.CompareTo(pcr2.Code);
            }

            #endregion
        }

        /// <summary>
        /// Builds three lines: the label and name, the code, and Qcalc formatted in the flow units
        /// chosen in ViewOptions. Suppliers get a fixed label; others get a localized one.
        /// </summary>
        public string ToolTip()
        {
            if (IsSupplier())
            {
                return "Invoeder: " + _name +"\r\n" + _code + "\r\n" + _Qcalc.ToString(Flow.FormatWithUnit(ViewOptions.Instance.FlowUnits));
            }
            return Properties.Messages.Form134 + ": " + _name +"\r\n" + _code + "\r\n" + _Qcalc.ToString(Flow.FormatWithUnit(ViewOptions.Instance.FlowUnits));
        }

        //Returns the value of this PCR used for design calculations of the network

        public Flow CapaVerbruik()
        {
            // Without a profile, the design flow is zero. Otherwise a nonzero peak wins. Failing
            // that, the annual volume is divided by the profile's InverseFactor: 1500 m³/y with a
            // factor of 3000 gives 0.5 m³/h. The peak is returned as a clone, so callers cannot
            // change the stored value.
            if (Profile == null)
                return new Flow();
            if (PeakConsumption.m3h == 0)
                return new Flow() { m3h = syc.m3y / Profile.InverseFactor };
            else
                return PeakConsumption.Clone();

        }

        public Flow Consumption(DateTime dt, Temperature t)
        {
            // DateTime.MinValue selects the design case. The capacity flow is passed through
            // Cdef.Qt at temperature t, so Cdef must be set here.
            if (dt == DateTime.MinValue)
            {
                Flow consumption = CapaVerbruik();
                return Cdef.Qt(consumption, t);
            }
            // Without a profile, a nonzero peak is used. Otherwise syc.m3h is used directly, with
            // no InverseFactor applied.
            if (Profile == null)
                return new Flow() { m3h = PeakConsumption.m3h == 0 ? syc.m3h : PeakConsumption.m3h };
            return  Profile.Consumption(dt, t, syc, PeakConsumption);
        }

        public Pressure Pset(DateTime dt, Temperature t)
        {
            // Without a pressure profile, a nonzero Pmax is used, or else the subgrid's nominal
            // pressure. Both are cloned.
            if (PressureProfile == null)
                return Pmax.Pa != 0.0 ? Pmax.Clone() : Parent.NominalPressure.Clone();

            // The profile yields a factor that scales Pmax: 0.9 with Pmax 4e5 Pa gives 3.6e5 Pa. A
            // zero Pmax gives zero here, with no fallback to the nominal pressure.
            double p = PressureProfile.Sf(dt, t);
            return new Pressure() { Pa = p * Pmax.Pa };
        }

        public void Connect(CapacityOptions capaOptions, Dictionary<string, Pipeline> pipelineDictionary)
        {
            double tolerance = capaOptions.ProfileTolerance.mm;
            // Node and Autoconnected are cleared first, so a search that finds nothing leaves the
            // consumer unconnected.
            Node = null;
            Autoconnected = false;
            switch (state)
            {
                case eConnectionState.Automatic:
                    {
                        // The search box is a square of side 2·tolerance centred on Position. For
                        // tolerance 5 at (100,200), it is (95,195) with width and height 10. Only
                        // pipelines whose bounds intersect it are examined.
                        RectangleD rc = new RectangleD(Position.X - tolerance, Position.Y - tolerance, 2 * tolerance, 2 * tolerance);
                        List<Pipeline> pipelines = Parent.Pipelines.FindAll(p => { return p.Bounds.IntersectsWith(rc); });
                        // Starting at the tolerance means a candidate is accepted only if it is
                        // strictly closer than the tolerance. Each later candidate must also beat
                        // the best found so far.
                        double closest = tolerance;
                        foreach (Pipeline pipeline in pipelines)
                        {
                            // Projected pipelines are skipped unless the options allow them.
                            if (!capaOptions.UseProjected && pipeline.state == Pipeline.eState.Projected)
                            {
                                continue;
                            }
                            GeoObjects.GeoPointD cr;
                            GeoObjects.GeoPointD roundedPoint;
                            if (pipeline.ClosestNode(Position, out cr, out roundedPoint, tolerance))
                            {
                                double d = Position.Distance(cr);
                                if (d < closest)
                                {
                                    closest = d;
                                    Connection = cr;
                                    // The node is looked up at the rounded point. The lookup can
                                    // return null while Connection and Autoconnected have already
                                    // been set.
                                    Node = Parent.qt.Find(roundedPoint.P);
                                    Autoconnected = true;
                                }
                            }
                        }
                    }
                    break;
                case eConnectionState.ByPipeline:
                    Pipeline linkedPipeline;
                    // In this state, pipelineId must be non-null, because Dictionary.TryGetValue
                    // throws on a null key. An unknown id leaves the consumer unconnected.
                    if (pipelineDictionary.TryGetValue(pipelineId, out linkedPipeline))
                    {
                        GeoObjects.GeoPointD cr;
                        GeoObjects.GeoPointD roundedPoint;
                        // No tolerance is passed and the return value is ignored. Connection is
                        // updated only when a node exists at the rounded point, and Autoconnected
                        // stays false.
                        linkedPipeline.ClosestNode(Position, out cr, out roundedPoint);
                        Node = Parent.qt.Find(roundedPoint.P);
                        if (Node != null)
                            Connection = cr;
                    }
                    break;

            }

        }

        public bool IsSupplier()
        {
            // A consumer is a supplier if its peak is negative, or if its annual flow is negative
            // and Pmax is positive. With peak 0, syc −10 and Pmax 3e5 Pa, it is a supplier; with
            // Pmax 0, it is not.
            return PeakConsumption.m3h < 0 || ((syc.m3h < 0) && (Pmax.Pa > 0));

        }

        /// <summary>
        /// Copies inputs only, not Node or Qcalc, mostly field by field. Flow and Pressure values
        /// go into the destination's existing objects, so its subscriptions stay attached. SYC_E
        /// and Peak_E go through the destination's setters. The flag is reset in finally even if a
        /// copy throws.
        /// </summary>
        private void CopyWithoutResults(ProfileConsumer destination)
        {
            dontRunHandler = true;
            try
            {
                destination._parent = _parent;
                destination._code = _code;
                destination._name = _name;
                destination._profile = _profile;
                destination._pressureProfile = _pressureProfile;
                destination._cdef = _cdef;
                destination._timeStamp = _timeStamp;
                destination._state = _state;
                destination._connection = _connection;
                destination._pipelineId = _pipelineId;
                destination.Autoconnected = Autoconnected;
                destination._oposition = _oposition;
                destination._dposition = _dposition;
                destination.Sidx = Sidx;
                destination._syc.m3h = _syc.m3h;
                destination._peakConsumption.m3h = _peakConsumption.m3h;
                destination._pmax.Pa = _pmax.Pa;
                destination.SYC_E = SYC_E;
                destination.Peak_E = Peak_E;
            }
            finally
            {
                dontRunHandler = false;
            }
        }

        public ProfileConsumer Clone()
        {
            // Clone adds the results: the node reference is shared rather than copied, and the
            // Qcalc value is copied into the clone's own Flow.
            ProfileConsumer newClone = CloneWithoutResults();
            newClone._node = _node;
            newClone._Qcalc.m3h = _Qcalc.m3h;
            return newClone;
        }

        private ProfileConsumer CloneWithoutResults()
        {
            // Building through the parameterless constructor gives the copy its own subscribed
            // Flow and Pressure objects. Values are then copied into those objects, so the copy
            // never shares them with this object.
            ProfileConsumer destination = new ProfileConsumer()
            {
                _parent = _parent,
                _code = _code,
                _name = _name,
                _profile = _profile,
                _pressureProfile = _pressureProfile,
                _cdef = _cdef,
                _timeStamp = _timeStamp,
                _state = _state,
                _connection = _connection,
                _pipelineId = _pipelineId,
                Autoconnected = Autoconnected,
                _oposition = _oposition,
                _dposition = _dposition,
                Sidx = Sidx,
                _syc_E = _syc_E,
                _peak_E = _peak_E
            };
            destination._syc.m3h = _syc.m3h;
            destination._peakConsumption.m3h = _peakConsumption.m3h;
            destination._pmax.Pa = _pmax.Pa;
            return destination;
        }

        public ProfileConsumer UndoClone()
        {
            // Takes the snapshot saved at BeginEdit and links it to this live object. EndEdit
            // calls this before clearing _savedState, which must not be null here.
            ProfileConsumer copy = _savedState.CloneWithoutResults();
            copy._referenceCurrent = this;
            return copy;
        }
        ProfileConsumer _referenceCurrent = null;
        public override void Restore()
        {
            // Only copies made by UndoClone carry a reference, so Restore does nothing on any
            // other instance.
            if (_referenceCurrent == null)
            {
                return;
            }
            ProfileConsumer value1 = _referenceCurrent;
            // The live object and this copy exchange their inputs. A second Restore therefore
            // swaps them back, which lets one entry serve both undo and redo.
            SwapCopy(value1, this);
            value1.OnRestored();
        }

        private static void SwapCopy(ProfileConsumer value1, ProfileConsumer value2)
        {
            // The temporary copy holds value1's inputs before value2 overwrites them, so both
            // sides end with the other's values.
            ProfileConsumer copy = value1.CloneWithoutResults();
            value2.CopyWithoutResults(value1);
            copy.CopyWithoutResults(value2);
        }

        ProfileConsumer _savedState = null;
        void SaveCurrentState()
        {
            _savedState = Clone();
        }

        public override void BeginEdit()
        {
            // Nested BeginEdit calls are ignored, so the snapshot always reflects the state before
            // the first call.
            if (!editing)
            {
                editing = true;
                IsChanged = false;
                SaveCurrentState();
            }
        }

        public override void CancelEdit()
        {
            if (editing)
            {
                editing = false;
                IsChanged = false;
                CancelChanges();
            }
        }

        public override void CancelChanges()
        {
            // Only inputs are copied back; Node and Qcalc keep their current values. Clearing the
            // snapshot makes a second call do nothing.
            if (_savedState != null)
            {
                _savedState.CopyWithoutResults(this);
                _savedState = null;
            }
        }

        public override void EndEdit()
        {
            if (editing)
            {
                editing = false;
                if (IsChanged)
                {
                    IsChanged = false;
                    // An undo entry is recorded only for a changed object that is not new.
                    if (!IsNew)
                    {
                        UndoRedo.Instance.InsertInUndoRedoForModify(UndoClone());
                    }
                }
            }
            // The snapshot is dropped even when no edit was open.
            _savedState = null;
        }
    }
}
