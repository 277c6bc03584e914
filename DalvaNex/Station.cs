/*
 * Represents a network station: its setpoint and inlet pressures (p, pin), flow limits (qmax,
 * qmin), regulator, pressure profile, limitation and open/closed state, plus calculated results
 * and a reliability model. The constructor subscribes to the initial Pressure and Flow objects, so
 * changes made inside them mark the station changed and are re-raised as
 * CalculationPropertyChanged; a State change raises that event as well. Editing runs BeginEdit,
 * which snapshots into _savedState, then either CancelEdit or EndEdit; EndEdit hands an UndoClone
 * to UndoRedo, and its Restore swaps values with the live station. CMLCalcFail builds daily
 * maintenance, functional-test and failure-probability arrays and spreads the failures over
 * temperature using the climate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;

namespace DalvaNex
{
    /// <summary>
    /// Class station stated in network
    /// </summary>
    public class Station : IreneObject, ICalculationPropertyChanged, IUndoClone<Station>, IToolTip
    {
        #region Station Enums

        /// <summary>
        /// Limitation of the station. Resistance returns 0 for every value other than open, and
        /// StatusToString, StatusFromString and LimitFromXML map the values to and from the "ss..."
        /// strings.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eStationLimited
        {
            open,
            limitedMax,
            limitedMin,
            closed
        }

        /// <summary>
        /// The colour slots of the limitation theme, in the order of eStationLimited.
        /// </summary>
        public enum eLimitResult
        {
            OK,
            Limited,
            NotPossible,
            Error
        }

        /// <summary>
        /// Open/closed state. Changing it through State raises CalculationPropertyChanged, and
        /// StateToString and StateFromXML map it to and from "ssOpen"/"ssClosed".
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eStationState
        {
            open,
            closed
        }

        #endregion
        #region Old Members

        private int _idx;
        private double _qmax_e;
        private double _qmin_e;
        private Regulator _regulator;
        /// <summary>
        /// The value objects are created here so the constructor can subscribe to them. p and pin
        /// have no setters, so their instances stay for the station's lifetime, while the qmax and
        /// qmin setters can swap in other instances.
        /// </summary>
        private Pressure _p = new Pressure();
        private Flow _qmax = new Flow();
        private Flow _qmin = new Flow();
        private double _Vp_ref;
        private eStationState _state;
        private CML.StationDataType _CMLdata;
        private Profile _pressureProfile;
        private Pressure _pin = new Pressure();
        /// <summary>
        /// Only grows: the QMaxn1 setter copies a larger value into this same instance.
        /// </summary>
        private Flow _qmaxn1 = new Flow();
        private knp _node;
        private eStationLimited _limited;
        /// <summary>
        /// Set only on a copy made by UndoClone; it points to the live station that Restore writes
        /// into.
        /// </summary>
        private Station _referenceCurrent;
        /// <summary>
        /// Snapshot taken by BeginEdit through Clone. CancelChanges copies it back, CancelEdit and
        /// EndEdit clear it, and UndoClone reads it.
        /// </summary>
        private Station _savedState;
        /// <summary>
        /// Calculated results: Clone copies them, but CloneWithoutResults and CopyWithoutResults
        /// leave them out.
        /// </summary>
        private Flow _calculatedCapacity = new Flow();
        private Pressure _calculatedPin = new Pressure();
        public Flow calculatedQmax = new Flow();

        #endregion
        #region Old Inits

        /// <summary>
        /// Subscribing here means an in-place change, such as setting qmax.m3h, sets IsChanged and
        /// raises CalculationPropertyChanged without going through the station's own setters.
        /// </summary>
        public Station()
        {
            qmax.PropertyChanged += StationCalculationValuesChanged;
            p.PropertyChanged += StationCalculationValuesChanged;
            pin.PropertyChanged += StationCalculationValuesChanged;
            qmin.PropertyChanged += StationCalculationValuesChanged;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the subscriptions exist before the position
        /// is assigned.
        /// </summary>
        public Station(GeoPointD gp) : this()
        {
            OriginalPosition = gp;
        }

        #endregion

        #region Members

        #region Idx

        public int Idx {
            get { return _idx; }
            set { _idx = value; }
        }

        #endregion
        #region p

        public Pressure p => _p;

        #endregion
        #region qmax

        public Flow qmax {
            get { return _qmax; }
            set {
                // Returns early when == reports the same value, so no PropertyChanged is raised;
                // otherwise the whole Flow instance is replaced rather than copied into.
                if (_qmax == value) {
                    return;
                }
                _qmax = value;
                OnPropertyChanged("qmax");
            }
        }

        #endregion
        #region qmin

        public Flow qmin {
            get { return _qmin; }
            set {
                if (_qmin == value) {
                    return;
                }
                _qmin = value;
                OnPropertyChanged("qmin");
            }
        }

        #endregion
        #region Qmax_E

        public double Qmax_E {
            get { return _qmax_e; }
            set {
                // Raises only PropertyChanged, not CalculationPropertyChanged.
                if (_qmax_e == value) {
                    return;
                }
                _qmax_e = value;
                OnPropertyChanged("Qmax_E");
            }
        }

        #endregion
        #region Qmin_E

        public double Qmin_E {
            get { return _qmin_e; }
            set {
                if (_qmin_e == value) {
                    return;
                }
                _qmin_e = value;
                OnPropertyChanged("Qmin_E");
            }
        }

        #endregion
        #region RegulatorBrand

        public string RegulatorBrand {
            get {
                // Without a regulator, a localized message text is shown instead of a brand name.
                return regulator == null ? Properties.Messages.Station1 : regulator.name;
            }
        }

        #endregion
        #region regulator

        public Regulator regulator {
            get { return _regulator; }
            set {
                // Compared by reference, so assigning an equal but distinct Regulator object still
                // raises PropertyChanged.
                if (ReferenceEquals(_regulator, value)) {
                    return;
                }
                _regulator = value;
                OnPropertyChanged("regulator");
            }
        }

        #endregion

        #region pin

        public Pressure pin => _pin;

        #endregion
        #region qmaxn1

        public Flow QMaxn1 {
            get { return _qmaxn1; }
            set {
                // The value is copied into the existing instance only when the stored flow
                // compares smaller. For example, with 100 m3/h stored, setting 80 leaves 100 and
                // setting 120 stores 120. No change notification is raised.
                if(_qmaxn1 < value)
                    _qmaxn1.m3h = value.m3h;
            }
        }

        #endregion
        #region node

        public knp node {
            get { return _node; }
            set { _node = value; }
        }

        #endregion
        #region Limited

        /// <summary>
        /// Plain property without any notification, unlike State, so changing it raises no
        /// recalculation event.
        /// </summary>
        public eStationLimited Limited {
            get { return _limited; }
            set { _limited = value; }
        }

        #endregion
        #region LimitedString

        public string LimitedString {
            get {
                // Maps each limitation to a localized text; a value outside the enum gives an
                // empty string.
                switch(_limited) {
                    case eStationLimited.open:
                        return Properties.Messages.Station2;
                    case eStationLimited.closed:
                        return Properties.Messages.Station3;
                    case eStationLimited.limitedMin:
                        return Properties.Messages.Station6;
                    case eStationLimited.limitedMax:
                        return Properties.Messages.Station7;
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion
        #region iState

        public GreenPlus.eState iState { get; set; }

        #endregion

        #region calculatedCapacity

        /// <summary>
        /// Result of a calculation; it is shown in ToolTip and carried over only by Clone.
        /// </summary>
        public Flow calculatedCapacity {
            get { return _calculatedCapacity; }
            set { _calculatedCapacity = value; }
        }

        #endregion
        #region calculatedPin

        public Pressure calculatedPin {
            get { return _calculatedPin; }
            set { _calculatedPin = value; }
        }

        #endregion

        #endregion
        #region Properties

        #region Vp_ref

        public double Vp_ref {
            get { return _Vp_ref; }
            set {
                if (_Vp_ref == value) {
                    return;
                }
                _Vp_ref = value;
                // The notification name is "Vpref", so handlers that filter on the name must use
                // that string rather than "Vp_ref".
                OnPropertyChanged("Vpref");
            }
        }

        #endregion
        #region Vp_refProc

        /// <summary>
        /// Percentage view of Vp_ref: a stored 0.05 reads as 5, and setting 12 stores 0.12 through
        /// Vp_ref, so its change notification fires.
        /// </summary>
        public double Vp_refProc {
            get { return _Vp_ref * 100; }
            set { Vp_ref = value / 100; }
        }

        #endregion

        #region pCalc

        public Pressure Pcalc {
            get {
                // Returns a Clone of the node's Restdruk rather than the node's own object, or an
                // empty Pressure when there is no node.
                return node != null
                       ? node.Restdruk.Clone()
                       : new Pressure();
            }
            set
            {
                // Creating a knp on demand lets a pressure be stored before a node is assigned;
                // only the Pa value is copied into the existing Restdruk object, not the
                // reference.
                if (node == null)
                    node = new knp();
                node.Restdruk.Pa = value.Pa;
            }
        }

        #endregion

        #region State

        //This implementation will trigger a recalculation every time State is changed
        public eStationState State {
            get { return _state; }
            set {
                if(_state == value) {
                    return;
                }
                _state = value;
                // Goes through OnCalculationPropertyChanged, which also raises the ordinary
                // PropertyChanged with the same name.
                OnCalculationPropertyChanged("State");
            }
        }

        #endregion
        #region StateToStr
        // Corrolates to eStationState
        public string StateToStr => StateString(_state);

        public static string StateString(eStationState status)
        {
            // Localized display text; values outside the enum give an empty string.
            switch (status) {
                case eStationState.open:
                    return Properties.Messages.eStationState_open;
                case eStationState.closed:
                    return Properties.Messages.eStationState_closed;
                default:
                    return string.Empty;
            }
        }

        #endregion

        #region CMLdata

        /// <summary>
        /// Station-specific CML data; when it is null, CMLPfg, CMLIfunc and CMLPgf fall back to
        /// cmlSettings.DefaultStations.
        /// </summary>
        public CML.StationDataType CMLdata {
            get { return _CMLdata; }
            set { _CMLdata = value; }
        }

        #endregion

        #region PressureProfile

        public Profile PressureProfile {
            get { return _pressureProfile; }
            set {
                // Compared by reference. When set, Pset scales the setpoint by this profile's Sf
                // factor.
                if (ReferenceEquals(_pressureProfile, value)) {
                    return;
                }
                _pressureProfile = value;
                OnPropertyChanged("PressureProfile");
            }
        }

        #endregion
        #region PressureProfileName

        public string PressureProfileName => PressureProfile == null ? string.Empty : PressureProfile.name;

        #endregion

        #endregion

        /// <summary>Is station a compressor. Assuming it's a compressor if the qmax flow is set to zero</summary>
        public bool IsCompressor() => qmin.m3s < 0 && qmax.m3s == 0;

        /// <summary>Calculate flow capacity</summary>
        /// <param name="P_in">Pressure of inlet</param>
        /// <param name="UseRegulator">Use the regulator or only linear interpolation</param>
        /// <returns>Capacity</returns>
        public Flow Qmax(Pressure P_in, bool UseRegulator)
        {
            if (UseRegulator && _regulator != null) {
                throw new NotImplementedException();
            }
            // An inlet pressure of exactly -1e09 Pa gives an empty Flow instead of a scaled one.
            if (P_in.Pa == -1e09)
                return new Flow();
            // With no configured inlet pressure the ratio below would divide by zero, so the
            // configured qmax is returned unscaled.
            if (pin.Pa == 0)
                return new Flow() { m3h = qmax.m3h };
            // Linear scaling by the ratio of absolute pressures: with pin 8 bara and qmax 1000
            // m3/h, an inlet of 6 bara gives 750 m3/h.
            return new Flow() { m3h = P_in.bara / pin.bara * qmax.m3h };
        }
        
        /// <summary>
        /// Counter with no logic of its own; ResetFeedCount sets it back to 0.
        /// </summary>
        public double FeedCount { get; set; }

        public void ResetFeedCount() { FeedCount = 0; }

		#region ICalculationPropertyChanged

        public event PropertyChangedEventHandler CalculationPropertyChanged;

        private void OnCalculationPropertyChanged(string info)
        {
            // While dontRunHandler is set, neither CalculationPropertyChanged nor PropertyChanged
            // is raised. The handler is copied to a local before the null check.
            if (dontRunHandler) {
                return;
            }
            PropertyChangedEventHandler handler = CalculationPropertyChanged;
            if (handler != null) {
                // Raised before the ordinary PropertyChanged, so calculation listeners see the
                // change first.
                handler(this, new PropertyChangedEventArgs(info));
            }
            OnPropertyChanged(info);
        }

		#endregion

        private void StationCalculationValuesChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsChanged is set even while dontRunHandler suppresses the events. The property name
            // is prefixed, so a value object reporting "Pa" is forwarded as "Station.Pa".
            IsChanged = true;
            OnCalculationPropertyChanged("Station." + e.PropertyName);
        }

        #region IToolTip

        /// <summary>
        /// Returns its argument unchanged, typed as the base class.
        /// </summary>
        public static IreneObject ToBase(IreneObject obj) {
            return obj;
        }

        public string ToolTip()
        {
            // Name, code and calculated capacity are separated by CRLF, with the capacity
            // formatted in the flow unit chosen in ViewOptions; only the label differs for
            // compressors.
            return IsCompressor()
                ? $"Compressor: {_name}\r\n{_code}\r\n{_calculatedCapacity.ToString(Flow.FormatWithUnit(ViewOptions.Instance.FlowUnits))}"
                : $"{Properties.Messages.Form132}: {_name}\r\n{_code}\r\n{_calculatedCapacity.ToString(Flow.FormatWithUnit(ViewOptions.Instance.FlowUnits))}";
        }

        #endregion

        #region Clone

        /// <summary>Copy this station including the results.</summary>
        /// <returns>Completly copy of the current station</returns>
        public Station Clone()
        {
            // Results and node are added on top of the parameter copy; the node is shared by
            // reference, not copied.
            Station retStation = CloneWithoutResults();
            retStation._calculatedCapacity.m3h = _calculatedCapacity.m3h;
            retStation._calculatedPin.Pa = _calculatedPin.Pa;
            retStation._node = _node;
            return retStation;
        }

        /// <summary>Copy this station without the results of the calculation</summary>
        private Station CloneWithoutResults()
        {
            // A new Station gets its own Pressure and Flow objects, subscribed by the constructor,
            // and values are copied into them by Pa and m3h, so the copy shares no value objects
            // with the source. Regulator and profile are shared by reference and CMLdata is
            // cloned. The undo links, QMaxn1, node, results and FeedCount are not copied.
            Station retStation = new Station();

            retStation._parent = _parent;
            retStation._idx = _idx;
            retStation._name = _name;
            retStation._code = _code;
            retStation._regulator = _regulator;
            retStation._Vp_ref = _Vp_ref;
            retStation._state = _state;
            retStation._pressureProfile = _pressureProfile;
            retStation._oposition = _oposition;
            retStation._dposition = _dposition;
            retStation._limited = _limited;
            retStation._qmax_e = _qmax_e;
            retStation._qmin_e = _qmin_e;
            retStation._p.Pa = _p.Pa;
            retStation._qmax.m3h = _qmax.m3h;
            retStation._qmin.m3h = _qmin.m3h;
            retStation._pin.Pa = _pin.Pa;
            retStation._CMLdata = CMLdata?.Clone();
            return retStation;
        }

        /// <summary>Copy all parameters wihtout results from this to destination station</summary>
        /// <param name="destination">Destination station for property copy</param>
        private void CopyWithoutResults(Station destination)
        {
            // The finally block resets the flag on this instance even when a copy step throws.
            dontRunHandler = true;
            try
            {
                destination._parent = _parent;
                destination._idx = _idx;
                destination._name = _name;
                destination._code = _code;
                destination._regulator = _regulator;
                destination._Vp_ref = _Vp_ref;
                // State goes through its property, so a differing value uses the destination's
                // notification path; the other fields are assigned directly, with no
                // notifications.
                destination.State = _state;
                destination.CMLdata = CMLdata?.Clone();
                destination._pressureProfile = _pressureProfile;
                destination._oposition = _oposition;
                destination._dposition = _dposition;
                destination._limited = _limited;
                destination._qmax_e = _qmax_e;
                destination._qmin_e = _qmin_e;
                // Values are copied into the destination's existing value objects, keeping the
                // instances its constructor subscribed to.
                destination._p.Pa = _p.Pa;
                destination._qmax.m3h = _qmax.m3h;
                destination._qmin.m3h = _qmin.m3h;
                destination._pin.Pa = _pin.Pa;
            }
            finally
            {
                dontRunHandler = false;
            }
        }
        #endregion

        #region IUndoClone

        public Station UndoClone()
        {
            // Requires a prior BeginEdit, since _savedState is dereferenced. The copy holds the
            // pre-edit parameters and is linked to this live station for Restore.
            Station undoStation = _savedState.CloneWithoutResults();
            undoStation._referenceCurrent = this;
            return undoStation;
        }

        public override void Restore()
        {
            // Only copies made by UndoClone carry the link; on any other station, Restore does
            // nothing.
            if (_referenceCurrent == null) {
                return;
            }
            Station undoStation = _referenceCurrent;
            // The values are swapped, not just copied back. The live station receives the stored
            // values and this copy receives the live ones, so calling Restore again reverses the
            // step.
            SwapCopy(undoStation, this);
            undoStation.OnRestored(); // generate update event for the UI
        }

        /// <summary>Copy value to values nice and save.</summary>
        private static void SwapCopy(Station value1, Station value2)
        {
            // The first station is cloned before the next line overwrites it, so its old values
            // can still be written into the second.
            Station copyValue1 = value1.CloneWithoutResults();
            value2.CopyWithoutResults(value1);
            copyValue1.CopyWithoutResults(value2);
        }

        #endregion

        #region CML Station routines

        /// <summary>
        /// Pressure set with climate
        /// </summary>
        public Pressure Pset(Flow Q, Pressure Pin, DateTime dt, Temperature Ta, CapacityOptions capaOptions)
        {
            // Starts from a copy so the configured setpoint p is not modified. For example, a p of
            // 100 mbar with a profile factor of 1.1 gives 110 mbar.
            Pressure retVal = p.Clone();
            if (PressureProfile != null) {
                retVal.Pa *= PressureProfile.Sf(dt, Ta);
            }

            // The regulator's PoutS is applied only when the options enable regulators; Q and Pin
            // are used only there.
            if (capaOptions.UseRegulators && regulator != null) {
                retVal = regulator.PoutS(Q, Vp_ref, Pin, retVal);
            }
            return retVal;
        }

        public double Resistance(Flow Q, Pressure Pin)
        {
            // Zero is returned when there is no regulator, when Limited is anything other than
            // open, or when there is no flow. Otherwise the regulator computes the value from
            // Vp_ref, Pin and the unscaled setpoint p.
            if (regulator == null) {
                return 0;
            }
            if (Limited != eStationLimited.open) {
                return 0;
            }
            if (Q.m3h == 0) {
                return 0;
            }

            return regulator.RoutS(Q, Vp_ref, Pin, p);
        }

        public double[,] CMLCalcFail(CML.Settings cmlSettings, Temperature tg)
        {
            // There are 70 temperature bins of one degree each; bin i is centred at -30 + i + 0.5
            // °C, so the bins cover -30 to 40 °C. Pttd has one column per day of the CML year.
            const int px = 70, dx = 30;
            double[,] Pttd = new double[px, CML.Nweeks * 7];
            double[] Pfg = CMLPfg(cmlSettings);
            bool[] Ifunc = CMLIfunc(cmlSettings);
            double[] Pgf = CMLPgf(cmlSettings, Pfg, Ifunc);

            //Find first maintenance week and use that as the start week.
            int weekStart = Array.FindIndex(Pfg, delegate (double value) { return value == 1; });
            // Indices in Pfg are days, with inspections on the first day of a week. Without any
            // inspection, the walk starts at day 0.
            if (weekStart < 0) {
                weekStart = 0;
            }
            CML.ClimateDataType climate = cmlSettings.DefaultClimate;
            // A climate set on the parent overrides the default climate from the settings.
            if (Parent.Climate != null) {
                climate = Parent.Climate;
            }

            double[] Ptt = new double[px];
            bool Cont = false;
            // Walks the days cyclically from weekStart, wrapping at the end of the year. It stops
            // after weekStart has been processed a second time, so probability carried over the
            // year end reaches the starting day.
            for (int k = weekStart; ; k = (k + 1) % (CML.Nweeks * 7)) {
                //Initialize the first day of this week: sum
                for (int i = 0; i < px; i++) {
                    // Adds the day's failure probability Pgf[k], spread over the bins as a normal
                    // distribution around the day's mean temperature with spread Trms.
                    Ptt[i] += Pgf[k] * CML.NormDist(-dx + (i + .5), climate.Tday(TimeSpan.FromDays(k)).Celsius, climate.Trms.Kelvin);
                }
                //Move everything to day zero (witch is just new outgoing temperatures)
                for (int i = 0; (-dx + ((i + .5)) < tg.Celsius); i++) {
                    // Bins whose centre lies below tg are moved into the day's result and emptied.
                    // For example, a tg of 2 °C moves bins 0 to 31 (centres -29.5 to 1.5 °C).
                    Pttd[i, k] = Ptt[i];
                    Ptt[i] = 0;
                }
                // A maintenance day clears the remaining probability; otherwise the rest is
                // carried to the next day by CMLNextPt.
                if (Pfg[k] == 1) {
                    Array.Clear(Ptt, 0, Ptt.Length);
                } else {
                    CMLNextPt(climate, k, Ptt);
                }

                //We've been here before
                if (Cont && k == weekStart) {
                    break;
                }
                Cont = true;
            }

            double[,] PidtPv = new double[cmlSettings.TemperatureIntervals, CML.Nweeks * 7];
            // The 70 bins are projected onto cmlSettings.TemperatureIntervals using the
            // interpolation matrix. The result has one row per interval and one column per day.
            double[,] Intrp = CML.InterpolationMatrix(cmlSettings);
            for (int k = 0; k < (CML.Nweeks * 7); k++) {
                for (int Tv = 0; Tv < cmlSettings.TemperatureIntervals; Tv++) {
                    for (int i = 0; i < px; i++) {
                        PidtPv[Tv, k] += Intrp[i, Tv] * Pttd[i, k];
                    }
                }
            }

            return PidtPv;
        }

        /// <summary>
        /// Pfg = Annual maintenance schedule
        /// </summary>
        private double[] CMLPfg(CML.Settings cmlSettings)
        {
            List<CML.Inspection> inspections = cmlSettings.DefaultStations.Inspections;
            if (CMLdata != null) {
                inspections = CMLdata.Inspections;
            }
            // One entry per day; an inspection marks the first day of its week with 1, and all
            // other days stay 0.
            double[] Pfg = new double[CML.Nweeks * 7];
            foreach (CML.Inspection inspection in inspections)
            {
                // Interval 0 means a single inspection at Start, which must then lie below Nweeks
                // because it is not wrapped. Otherwise the schedule repeats every Interval weeks
                // modulo Nweeks. For example, with 52 weeks, Start 40 and Interval 20 mark weeks
                // 40, 8 and 28 (days 280, 56 and 196).
                if (inspection.Interval == 0) {
                    Pfg[inspection.Start * 7] = 1;
                } else {
                    for (int k = 0; k < CML.Nweeks; k += inspection.Interval) {
                        Pfg[(((inspection.Start + k) % CML.Nweeks) * 7)] = 1;
                    }
                }
            }
            return Pfg;
        }

        /// <summary>
        /// Ifunc = 'Functional' testing schedule
        /// </summary>
        private bool[] CMLIfunc(CML.Settings cmlSettings)
        {
            // Same schedule as CMLPfg, but only inspections flagged Functional are marked.
            List<CML.Inspection> inspections = cmlSettings.DefaultStations.Inspections;
            if (CMLdata != null) {
                inspections = CMLdata.Inspections;
            }
            bool[] Ifunc = new bool[CML.Nweeks * 7];
            foreach (CML.Inspection inspection in inspections)
            {
                if (inspection.Functional) {
                    if (inspection.Interval == 0) {
                        Ifunc[inspection.Start * 7] = true;
                    } else {
                        for (int k = 0; k < CML.Nweeks; k += inspection.Interval) {
                            Ifunc[(((inspection.Start + k) % CML.Nweeks) * 7)] = true;
                        }
                    }
                }
            }
            return Ifunc;
        }

        private double[] CMLPgf(CML.Settings cmlSettings, double[] Pfg, bool[] Ifunc)
        {
            double[] Pgf = new double[CML.Nweeks * 7];
            // Without the station model, every day gets the same probability 1 - exp(-FailRate /
            // 364); a FailRate of 0.1 gives about 0.000275 per day. Station-specific rates are
            // used only when defaults are not forced and CMLdata exists.
            if (cmlSettings.UseStationModel == false) {
                double pgft = 0;
                if (cmlSettings.UseDefaultStations || CMLdata == null) {
                    pgft = 1 - Math.Exp(-cmlSettings.DefaultStations.FailRate / 364);
                } else {
                    pgft = 1 - Math.Exp(-CMLdata.FailRate / 364);
                }
                for (int i = 0; (i < Pgf.Length); i++) {
                    Pgf[i] = pgft;
                }
            } else {
                // Find first maintenance week and use that as the start week.
                int weekStart = Array.FindIndex(Pfg, delegate (double value) { return value == 1; });
                if (weekStart < 0) {
                    weekStart = 0;
                }
                // Component data from CMLdata replace the defaults only when defaults are not
                // forced and the station has components; indices 0 to 7 of compData are used.
                CML.ComponentDataType[] compData = cmlSettings.DefaultStations.Components;
                if (cmlSettings.UseDefaultStations == false && CMLdata != null && CMLdata.Components != null) {
                    compData = CMLdata.Components;
                }
                // Per component, kk1 accumulates probability through FailOpenDay and kk0 through
                // FailCloseDay. Both start at 0 and are reset by inspections.
                double[] kk1 = new double[8];
                double[] kk0 = new double[8];
                bool Cont = false;
                // Same cyclic walk as in CMLCalcFail: it starts at the first inspection day and
                // runs until it reaches that day again, so the state at the end of the year feeds
                // into the start.
                for (int k = weekStart; ; k = (k + 1) % (CML.Nweeks * 7)) {
                    if (Pfg[k] == 1) {
                        // Any inspection resets kk0 of components 0 to 3 and 5 to 7, and kk1 of
                        // components 0 and 4. A functional inspection also resets kk1 of
                        // components 1 to 3 and 5 to 7, and kk0 of component 4.
                        kk1[0] = 0; kk0[0] = 0;
                        kk0[1] = 0; kk0[2] = 0; kk0[3] = 0; kk1[4] = 0;
                        kk0[5] = 0; kk0[6] = 0; kk0[7] = 0;
                        if (Ifunc[k]) {
                            kk1[1] = 0; kk1[2] = 0; kk1[3] = 0; kk0[4] = 0;
                            kk1[5] = 0; kk1[6] = 0; kk1[7] = 0;
                        }
                    }
                    for (int c = 0; c < 8; c++) {
                        // Each day the remaining share 1 - kk1 - kk0 of a component moves at its
                        // daily open and close rates. kk0 is updated after kk1, using the new kk1.
                        kk1[c] += (1 - kk1[c] - kk0[c]) * compData[c].FailOpenDay;
                        kk0[c] += (1 - kk1[c] - kk0[c]) * compData[c].FailCloseDay;
                    }
                    //Line calculations
                    if (compData[4].Used) {//Variable regulator
                        // Partawfrv combines kk1 of component 0 times kk1 of component 1 (or 1
                        // when component 1 is unused) with the chance that any of components 0 to
                        // 3 has kk0 set. Pvrv does the same for components 4 to 7.
                        double Partawfrv = kk1[0] * (compData[1].Used ? kk1[1] : 1) + (1 - (1 - kk0[0]) * (1 - kk0[1]) * (1 - kk0[2]) * (1 - kk0[3]));
                        double Pvrv = kk1[4] * (compData[5].Used ? kk1[5] : 1) + (1 - (1 - kk0[4]) * (1 - kk0[5]) * (1 - kk0[6]) * (1 - kk0[7]));
                        // Sums two cases. In the first, the share outside Partawfrv times Pvrv is
                        // weighted by today's close rates of components 0 to 3 and the open terms
                        // of 0 and 1. In the second, the share outside Pvrv is weighted by the
                        // open terms of 4 and 5 and by Partawfrv times the close rates of 4 to 7.
                        Pgf[k] = (1 - Partawfrv) * Pvrv
                                 * (compData[0].FailCloseDay + compData[1].FailCloseDay + compData[2].FailCloseDay
                                    + compData[3].FailCloseDay
                                    + kk1[0] * (1 - kk1[1] - kk0[1]) * compData[1].FailOpenDay
                                    + (compData[1].Used ? kk1[1] : 1) * (1 - kk1[0] - kk0[0]) * compData[0].FailOpenDay)
                                 + (1 - Pvrv)
                                 * (kk1[4] * (1 - kk1[5] - kk0[5]) * compData[5].FailOpenDay
                                    + (compData[5].Used ? kk1[5] : 1) * (1 - kk1[4] - kk0[4]) * compData[4].FailOpenDay
                                    + Partawfrv * (compData[4].FailCloseDay + compData[5].FailCloseDay
                                                   + compData[6].FailCloseDay + compData[7].FailCloseDay));

                    } else {//Fixed regulator
                        // With a fixed regulator only components 0 to 3 count: the product of
                        // their 1 - kk0 values is multiplied by today's close rates, weighted by
                        // each remaining share, plus the open terms of components 0 and 1.
                        Pgf[k] = (1 - kk0[0]) * (1 - kk0[1]) * (1 - kk0[2]) * (1 - kk0[3])
                                 * ((1 - kk1[0] - kk0[0]) * compData[0].FailCloseDay
                                    + (1 - kk1[1] - kk0[1]) * compData[1].FailCloseDay
                                    + (1 - kk1[2] - kk0[2]) * compData[2].FailCloseDay
                                    + (1 - kk1[3] - kk0[3]) * compData[3].FailCloseDay
                                    + kk1[0] * (1 - kk1[1] - kk0[1]) * compData[1].FailOpenDay
                                    + (compData[1].Used ? kk1[1] : 1) * (1 - kk1[0] - kk0[0]) * compData[0].FailOpenDay);
                    }
                    //Go back to starting week once finished.
                    if (Cont && k == weekStart) {
                        break;
                    }
                    Cont = true;
                }
            }
            return Pgf;
        }

        private void CMLNextPt(CML.ClimateDataType climate, int d, double[] Ptt)
        {
            const int px = 70;
            const int dx = 30;
            // The input is copied because Ptt is the output and is overwritten in place.
            double[] Pwt = (double[])Ptt.Clone();
            // alfa = exp(-1 / Drms in days); a Drms of 3 days gives about 0.717. sigma then
            // becomes sqrt(0.25·alfa² + 1 - alfa²), about 0.784 for that alfa.
            double alfa = Math.Exp(-1 / climate.Drms.TotalDays);
            double sigma = Math.Sqrt(1 - alfa * alfa);
            sigma = Math.Sqrt(.25 * alfa * alfa + sigma * sigma);
            double Tdag = climate.Tday(TimeSpan.FromDays(d)).Celsius;
            Array.Clear(Ptt, 0, Ptt.Length);
            for (int i = 0; i < px; i++) {
                // Here bins are addressed by their lower edge (-30 + i) rather than by their
                // centre as in CMLCalcFail.
                double Temp = -dx + i * 1; //temperature to which will be jumped
                // Mass in source bin k moves to a normal distribution centred at Tdag plus the
                // source's deviation from Tdag scaled by alfa, with spread sigma.
                for (int k = 0; k < px; k++) {
                    //temperature from which jump will be done
                    Ptt[i] += Pwt[k] * CML.NormDist(Temp, Tdag + ((-dx + k * 1) - Tdag) * alfa, sigma);
                }
            }
            // Rescales so the total is unchanged by the step. When the new sum is 0, the ratio is
            // infinite or NaN, and 0 is used instead.
            double Ptn = Pwt.Sum() / Ptt.Sum();
            if (double.IsInfinity(Ptn) || double.IsNaN(Ptn)) {
                Ptn = 0;
            }
            for (int i = 0; i < px; i++) {
                Ptt[i] *= Ptn;
            }
        }

        #endregion

        #region Status

        public static eStationLimited StatusFromString(string s)
        {
            // Unknown strings throw FormatException with a localized message; LimitFromXML
            // performs the same mapping with a different message.
            switch(s) {
                case "ssOpen":
                    return eStationLimited.open;
                case "ssClosed":
                    return eStationLimited.closed;
                case "ssMaximized":
                    return eStationLimited.limitedMax;
                case "ssMinimized":
                    return eStationLimited.limitedMin;
                default:
                    throw new FormatException(string.Format(Properties.Messages.Station9, s));
            }
        }

        public static string StatusToString(eStationLimited ss)
        {
            // Values outside the enum fall back to "ssOpen".
            switch(ss) {
                case eStationLimited.open:
                    return "ssOpen";
                case eStationLimited.closed:
                    return "ssClosed";
                case eStationLimited.limitedMax:
                    return "ssMaximized";
                case eStationLimited.limitedMin:
                    return "ssMinimized";
            }
            return "ssOpen";
        }

        public static string StateToString(eStationState state)
        {
            switch (state) {
                case eStationState.open:
                    return "ssOpen";
                case eStationState.closed:
                    return "ssClosed";
            }
            return "ssOpen";
        }

        public static eStationState StateFromXML(string s)
        {
            // Accepts only "ssOpen" and "ssClosed"; anything else, including null, throws
            // FormatException.
            switch(s) {
                case "ssOpen":
                    return eStationState.open;
                case "ssClosed":
                    return eStationState.closed;
                default:
                    throw new FormatException(string.Format(Properties.Messages.Station10, s));
            }
        }

        public static eStationLimited LimitFromXML(string s)
        {
            switch (s) {
                case "ssOpen":
                    return eStationLimited.open;
                case "ssClosed":
                    return eStationLimited.closed;
                case "ssMaximized":
                    return eStationLimited.limitedMax;
                case "ssMinimized":
                    return eStationLimited.limitedMin;
                default:
                    throw new FormatException(string.Format(Properties.Messages.Station10, s));
            }
        }

        #endregion

        #region IreneObject members

        public override string ToString()
        {
            // Prefers the code, then the name. Whitespace-only values count as missing, and
            // "Unknown" is the last resort.
            if (!string.IsNullOrWhiteSpace(_code)) {
                return _code;
            }
            if (!string.IsNullOrWhiteSpace(_name)) {
                return _name;
            }
            return "Unknown";
        }

        public override System.Drawing.Bitmap Icon => Properties.Resources.Station;

        /// <summary>
        /// Saves the current state in _savedState
        /// </summary>
        private void SaveCurrentState()
        {
            // Uses Clone, so the snapshot includes results and node, though CancelChanges copies
            // back only parameters.
            _savedState = Clone();
        }

        public override void BeginEdit()
        {
            // Repeated BeginEdit calls keep the first snapshot.
            if (editing) {
                return;
            }
            editing = true;
            // IsChanged is reset so only changes made during this edit count.
            IsChanged = false;
            SaveCurrentState();
        }

        public override void CancelEdit()
        {
            if (!editing) {
                return;
            }
            editing = false;
            IsChanged = false;
            // Parameters from the snapshot are copied back; calculated results stay as they are.
            CancelChanges();
        }

        public override void CancelChanges()
        {
            if (_savedState != null) {
                // Copies the snapshot without results into this station, then drops it, so a later
                // EndEdit or CancelChanges has nothing left to apply.
                _savedState.CopyWithoutResults(this);
                _savedState = null;
            }
        }

        public override void EndEdit()
        {
            if (editing) {
                //We are no longer editing values, so any changes are no longer ours...
                editing = false;
                if (IsChanged) {
                    IsChanged = false;
                    //There are changes, and we are not the result of making a new object as a reult of editing it
                    //(Pressing the to record edit button in the table)
                    //In that case we have a new object, so the description is 'confusing'
                    //We can also log in the change table...
                    if (!IsNew) {
                        // UndoClone reads _savedState, so it must run before the snapshot is
                        // cleared below. New objects are not recorded.
                        UndoRedo.Instance.InsertInUndoRedoForModify(UndoClone());
                    }
                }
            }
            // Cleared whether or not an edit was active or anything changed.
            _savedState = null;
        }

        #endregion

    }
}
