/*
 * Holds the model's shared constants and the data classes it works on: climate, station
 * components, inspections, mains and station parameters, settings and results. The constants
 * assume a 364-day year of 52 seven-day weeks, so MinYear is 364 × 24 × 60 = 524160 minutes and
 * Nweeks defaults to 5 × 52 = 260. Nweeks, Plowhigh_Pa, Linterval_m and LowPressure_Pa are mutable
 * statics rather than constants. The property classes keep their values in private fields and
 * route every public setter through SetProperty. Cloning works in two layers: MemberwiseClone
 * copies the value fields, then each reference to another data object is replaced by that object's
 * own DeepClone. Result objects that point at a pipeline or station are relinked by looking up its
 * Idx in a SubGridDictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex.Model;

namespace ZaldeRex.CML
{
    /// <summary>
    /// All constant numbers
    /// </summary>
    public class CML
    {
        /// <summary>
        /// Days in a week
        /// </summary>
        public const int DaysWeek = 7;
        /// <summary>
        /// Days in a year
        /// </summary>
        public const int DaysYear = 364;
        /// <summary>
        /// Weeks in a year
        /// </summary>
        public const int WeeksYear = 52;
        /// <summary>
        /// Minutes in a year
        /// </summary>
        public const int MinYear = DaysYear * 24 * 60;
        /// <summary>
        /// Weeks used. 260 means 5 years
        /// </summary>
        public static int Nweeks = 5 * WeeksYear;
        /// <summary>
        /// Pressure to switch between low and high pressure type of failures
        /// </summary>
        public static double Plowhigh_Pa = 50000;
        /// <summary>
        /// Lambda for distance exponentials
        /// </summary>
        public const double Lambda = 0.03;
        /// <summary>
        /// Accuracy with which to make bounds
        /// </summary>
        public const double tgacc = 0.01;
        /// <summary>
        /// The number of consecutive weather cases to randomly sample
        /// </summary>
        public const int DistributionLength = 70;
        /// <summary>
        /// Lowest temperature allowed
        /// </summary>
        public const double Td_min = -30.0;
        /// <summary>
        /// Highest temperaturer allowed
        /// </summary>
        public const double Td_max = 40.0;
        /// <summary>
        /// Number of distinct steps for which to solve the soils temperatures
        /// </summary>
        public const double Td_d = 1.0;
        /// <summary>
        /// The actual interval
        /// </summary>
        public static double Linterval_m = 200.0;
        /// <summary>
        /// The De Bilt climate
        /// </summary>
        public static readonly CML.ClimateDataType Climate_DeBilt =
            new ClimateDataTypeBuilder().UseDeBilt().Build();

        // results
        /// <summary>
        /// Low pressure in Pa
        /// </summary>
        public static double LowPressure_Pa = 50000;
        /// <summary>
        /// Model
        /// </summary>
        public class ClimateDataType: NotifyPropertyChanges, IClimateDataType
        {
            // Explicit
            private string _id;
            /// <summary>
            /// None of these fields has an initialiser, so a ClimateDataType made with new has zero
            /// temperatures, TimeSpan.Zero durations and a null Id until a builder preset or a
            /// setter fills them.
            /// </summary>
            private double _tavg_Celsius;
            private double _tamp_Kelvin;
            private TimeSpan _damp;
            private double _trms_Kelvin;
            private TimeSpan _drms;
            private double _tdig_Celsius;
            
            // Implicit
            internal IClimateDataType DeepClone()
            {
                // Every field is a double, a TimeSpan or a string, so the memberwise copy shares
                // nothing mutable and the clone can be edited without touching the original; the
                // cast only narrows the object returned by MemberwiseClone.
                return (ClimateDataType)this.MemberwiseClone();
            }

            // generated
            public string Id 
            {
                get => _id;
                set => SetProperty(ref _id, value);
            }
            public double Tavg_Celsius 
            {
                get => _tavg_Celsius;
                set => SetProperty(ref _tavg_Celsius, value);
            }
            public double Tamp_Kelvin 
            {
                get => _tamp_Kelvin;
                set => SetProperty(ref _tamp_Kelvin, value);
            }
            public TimeSpan Damp 
            {
                get => _damp;
                set => SetProperty(ref _damp, value);
            }
            public double Trms_Kelvin 
            {
                get => _trms_Kelvin;
                set => SetProperty(ref _trms_Kelvin, value);
            }
            public TimeSpan Drms 
            {
                get => _drms;
                set => SetProperty(ref _drms, value);
            }
            public double Tdig_Celsius 
            {
                get => _tdig_Celsius;
                set => SetProperty(ref _tdig_Celsius, value);
            }
        }

        /// <summary>
        /// One component slot of a station, holding an Id, a Used flag and the two values FailOpen
        /// and FailClose; StationDataType creates eight of these with only the Id set.
        /// </summary>
        public class ComponentDataType : NotifyPropertyChanges, IComponentDataType
        {
            // Explicit
            private bool _used;
            /// <summary>
            /// FailOpen and FailClose start at 0.0 and Used at false, and ComponentDataTypeBuilder
            /// changes them only through its With methods.
            /// </summary>
            private double _failOpen;
            private double _failClose;
            
            // Implicit
            internal IComponentDataType DeepClone()
            {
                // Only a bool, two doubles and an immutable string are held, so this shallow copy
                // is already a fully independent copy.
                return (ComponentDataType)MemberwiseClone();
            }

            // generated
            public string Id 
            {
                get => _id;
                set => SetProperty(ref _id, value);
            }
            public bool Used 
            {
                get => _used;
                set => SetProperty(ref _used, value);
            }
            public double FailOpen 
            {
                get => _failOpen;
                set => SetProperty(ref _failOpen, value);
            }
            public double FailClose 
            {
                get => _failClose;
                set => SetProperty(ref _failClose, value);
            }
            /// <summary>
            /// Unlike the Id in ClimateDataType, this one starts as an empty string rather than
            /// null.
            /// </summary>
            private string _id = string.Empty;
        }

        /// <summary>
        /// A schedule entry kept in StationDataType.Inspections, made of a Functional flag and two
        /// whole numbers, Start and Interval, which default to false, 0 and 0.
        /// </summary>
        public class Inspection : NotifyPropertyChanges, IInspection
        {
            private bool _functional;
            private int _start;
            private int _interval;
            
            /// <summary>
            /// All three fields are value types, so MemberwiseClone yields an independent copy;
            /// StationDataType calls this for each entry when it clones its inspection list.
            /// </summary>
            internal IInspection DeepClone()
            {
                return (Inspection)MemberwiseClone();
            }

            public bool Functional
            {
                get => _functional;
                set => SetProperty(ref _functional, value);
            }

            public int Start
            {
                get => _start;
                set => SetProperty(ref _start, value);
            }

            public int Interval
            {
                get => _interval;
                set => SetProperty(ref _interval, value);
            }
        }

        /// <summary>
        /// Mains parameters compared by value: two instances are equal when FailRate, DownTime and
        /// LeakSize all match, and the hash is built from the same three fields so that equal
        /// instances hash alike.
        /// </summary>
        public class MainDataType : NotifyPropertyChanges, IMainDataType, IEquatable<CML.MainDataType>
        {
            private double _failRate;
            private TimeSpan _downTime;
            private double _leakSize;
            
            internal IMainDataType DeepClone()
            {
                // All three fields are value types, so the memberwise copy is independent;
                // Settings relies on this when it clones its two default mains.
                return (MainDataType)this.MemberwiseClone();
            }

            /// <summary>
            /// A null argument, or any object that is not a CML.MainDataType, becomes null through
            /// the as cast and therefore compares unequal.
            /// </summary>
            public override bool Equals(object obj) => Equals(obj as CML.MainDataType);
            /// <summary>
            /// The setters are public, so assigning any of these three values changes the hash of
            /// an existing instance.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(DownTime, FailRate, LeakSize);

            public double FailRate
            {
                get => _failRate;
                set => SetProperty(ref _failRate, value);
            }

            public TimeSpan DownTime
            {
                get => _downTime;
                set => SetProperty(ref _downTime, value);
            }

            public double LeakSize
            {
                get => _leakSize;
                set => SetProperty(ref _leakSize, value);
            }

            public bool Equals(MainDataType other)
            {
                if (other is null) { return false; }
                // double.Equals treats two NaN values as equal, unlike ==, so two instances with
                // NaN in FailRate or LeakSize still compare equal when the other fields match.
                return
                    DownTime.Equals(other.DownTime) &&
                    FailRate.Equals(other.FailRate) &&
                    LeakSize.Equals(other.LeakSize);
            }
        }

        /// <summary>
        /// Result values for one pipeline; Idx holds the IPipeline object itself rather than a
        /// number, which is why cloning has to relink it.
        /// </summary>
        public class MainResult : NotifyPropertyChanges, IMainResult
        {
            // Explicit
            private IPipeline _idx;
            private double _mL;
            private double _cML;
            private double _ncust1;
            private double _ncust2;

            // Implicit
            internal IMainResult DeepClone(SubGridDictionaries subGridCloneDict)
            {
                // Shallow copy
                var mainResultClone = (MainResult)this.MemberwiseClone();

                // Deep copy
                // 1. Update the link to the pipeline
                mainResultClone._idx = subGridCloneDict.GetPipeline(_idx.Idx);
                // At this point the clone's _idx has been swapped for the pipeline that
                // subGridCloneDict returns for the original's Idx, while the doubles come from the
                // memberwise copy; _idx must be set before cloning, because its Idx is read.
                return mainResultClone;
            }
            public IPipeline Idx 
            {
                get => _idx;
                // Any IPipeline is accepted here; DeepClone later reads its Idx to find the
                // matching entry in the clone dictionary.
                set => SetProperty(ref _idx, value);
            }
            public double ML 
            {
                get => _mL;
                set => SetProperty(ref _mL, value);
            }
            public double CML 
            {
                get => _cML;
                set => SetProperty(ref _cML, value);
            }
            public double Ncust1 
            {
                get => _ncust1;
                set => SetProperty(ref _ncust1, value);
            }
            public double Ncust2 
            {
                get => _ncust2;
                set => SetProperty(ref _ncust2, value);
            }
        }

        /// <summary>
        /// Result values at one position: a Second flag, a Customers value and three ML parts, from
        /// which MLt is derived on demand.
        /// </summary>
        public class NodeResult : NotifyPropertyChanges, INodeResult
        {
            // Explicit
            private GeoPointD _pos;
            private bool _second;
            private double _customers;
            private double _mLc;
            private double _mLs;
            private double _mLm;
            public GeoPointD Pos 
            {
                get => _pos;
                set => SetProperty(ref _pos, value);
            }
            public bool Second 
            {
                get => _second;
                set => SetProperty(ref _second, value);
            }
            public double Customers 
            {
                get => _customers;
                set => SetProperty(ref _customers, value);
            }
            public double MLc 
            {
                get => _mLc;
                set => SetProperty(ref _mLc, value);
            }
            public double MLs 
            {
                get => _mLs;
                set => SetProperty(ref _mLs, value);
            }
            public double MLm 
            {
                get => _mLm;
                set => SetProperty(ref _mLm, value);
            }
            
            // Implicit
            public double MLt
            {
                // Recomputed on every read, so it always matches the three parts; for example MLc
                // 1.5, MLs 0.5 and MLm 2.0 give 4.0. It has no backing field, so a clone computes
                // the same sum from its copied parts.
                get => MLc + MLs + MLm;
            }

            internal INodeResult DeepClone()
            {
                // Unlike MainResult and StationResult, this class holds no pipeline or station
                // reference that needs relinking, so a plain MemberwiseClone is enough.
                return (NodeResult)this.MemberwiseClone();
            }
        }

        /// <summary>
        /// Holds the three result lists. Each list is created once per instance and exposed through
        /// a get-only property, so callers can add and remove items but cannot replace a list.
        /// </summary>
        public class Results : IResults
        {
            // Explicit
            public IList<INodeResult> Nodes { get; } = new List<INodeResult>();
            public IList<IMainResult> Mains { get; } = new List<IMainResult>();
            public IList<IStationResult> Stations { get; } = new List<IStationResult>();

            // Implicit
            internal IResults DeepClone(SubGridDictionaries subGridCloneDict)
            {
                // Fresh lists are created for the clone and filled in the original order: nodes
                // are copied plainly, while mains and stations are relinked through
                // subGridCloneDict.
                var clone = new Results();
                DeepCloneNodeResults(clone);
                DeepCloneMainResults(clone, subGridCloneDict);
                DeepCloneStationResults(clone, subGridCloneDict);
                return clone;
            }

            /////////////////////////
            /* Private methods */

            private void DeepCloneNodeResults(Results result)
            {
                // Cast throws InvalidCastException at the first element that is not a
                // CML.NodeResult, so every entry must be of that concrete type; an empty list
                // leaves the clone's list empty.
                foreach (NodeResult nodeResult in Nodes.Cast<CML.NodeResult>())
                {
                    result.Nodes.Add(nodeResult.DeepClone());
                }
            }

            private void DeepCloneMainResults(Results result, SubGridDictionaries subGridCloneDict)
            {
                // Each entry must be a CML.MainResult and is relinked through
                // subGridCloneDict.GetPipeline, as described in MainResult.DeepClone.
                foreach (MainResult mainResult in Mains.Cast<CML.MainResult>())
                {
                    result.Mains.Add(mainResult.DeepClone(subGridCloneDict));
                }
            }

            private void DeepCloneStationResults(Results result, SubGridDictionaries subGridCloneDict)
            {
                // Each entry must be a CML.StationResult and is relinked through
                // subGridCloneDict.GetStation.
                foreach (StationResult stationResult in Stations.Cast<CML.StationResult>())
                {
                    result.Stations.Add(stationResult.DeepClone(subGridCloneDict));
                }
            }
        }

        /// <summary>
        /// All run settings for a calculation, with defaults set in the constructor;
        /// SettingsBuilder.UseDefaults sets the same values except for Comments,
        /// UseTemperatureTails and Diameter_m.
        /// </summary>
        public class Settings : NotifyPropertyChanges, ISettings
        {
            // Explicit
            private string _comments = string.Empty;
            private bool _useStations;
            private bool _useMains;
            private bool _useClimate;
            private bool _useDefaultStations;
            private bool _useDefaultMains;
            private bool _useDefaultClimate;
            private bool _useStationModel;
            private bool _useIterativeCutoff;
            private bool _useMainSampling;
            private bool _useTemperatureTails;
            /// <summary>
            /// The constructor does not set Diameter_m, so it stays 0.0 unless
            /// SettingsBuilder.UseDefaults or WithDiameter sets it; Lmin_m and Linterval_m get 10 m
            /// and 200 m from these initialisers, which run before the constructor body.
            /// </summary>
            private double _diameter_m;
            private double _lmin_m = 10.0;
            private double _linterval_m = 200.0;
            private int _firstWeek;
            private int _lastWeek;
            private double _lowerTemperature_Celsius;
            private double _upperTemperature_Celsius;
            private int _temperatureIntervals;
            /// <summary>
            /// These five reference fields are the ones DeepClone replaces with clones; every field
            /// above them is a value or an immutable string, which MemberwiseClone copies
            /// correctly.
            /// </summary>
            private IMainDataType _defaultHighPressureMains;
            private IMainDataType _defaultLowPressureMains;
            private IStationDataType _defaultStations;
            private IClimateDataType _defaultClimate;
            private ICapacityOptions _capacitySettings;

            // Implicit
            public Settings()
            {
                UseStations = true;
                UseMains = true;
                UseClimate = true;
                UseDefaultStations = true;
                UseDefaultMains = true;
                UseDefaultClimate = true;
                UseStationModel = false;
                UseIterativeCutoff = false;
                UseMainSampling = false;
                UseTemperatureTails = true;
                FirstWeek = 0;
                // Nweeks is a mutable static that is read at construction time, so with its
                // default of 260 the range covers weeks 0 to 259; a Settings created after Nweeks
                // changes uses the new value.
                LastWeek = Nweeks - 1;
                LowerTemperature_Celsius = -12.0;
                UpperTemperature_Celsius = 18.0;
                TemperatureIntervals = 17;
                // Each Settings builds its own default objects instead of sharing them, so editing
                // one instance's defaults leaves others untouched; the climate here is a fresh De
                // Bilt climate, not the static Climate_DeBilt.
                DefaultHighPressureMains = new MainDataTypeBuilder().UseDefaults().Build();
                // Low-pressure mains get the same defaults as high-pressure ones (FailRate 0.01,
                // LeakSize 1.0) but a DownTime of 2 hours instead of 4.
                DefaultLowPressureMains = new MainDataTypeBuilder().
                    UseDefaults().
                    WithDownTime(TimeSpan.FromHours(2.0)).
                    Build();
                DefaultStations = new StationDataTypeBuilder().UseDefaults().Build();
                DefaultClimate = new ClimateDataTypeBuilder().UseDeBilt().Build();
                CapacitySettings = new CapacityOptionsBuilder().UseDefaults().Build();
            }

            internal ISettings DeepClone(IGrid gridClone)
            {
                // The shallow copy shares the five default objects with the original until the
                // helpers below write the private fields of the clone directly, bypassing its
                // SetProperty.
                var settingsClone = (Settings)this.MemberwiseClone();
                // Each helper casts an interface field to a concrete type before calling
                // DeepClone, so every default must be non-null and of that type, or the cast or
                // the call throws.
                DeepCloneDefaultMains(settingsClone);
                DeepCloneDefaultStations(settingsClone);
                DeepCloneDefaultClimate(settingsClone);
                DeepCloneCapacitySettings(settingsClone, gridClone);
                return settingsClone;
            }

            /////////////////////////
            /* Private methods */
            private void
                DeepCloneDefaultMains(Settings settingsClone)
            {
                // The two mains are cloned separately, so the clone gets two distinct objects even
                // when the original points both fields at a single instance.
                settingsClone._defaultHighPressureMains = DeepCloneMainDataType(_defaultHighPressureMains);
                settingsClone._defaultLowPressureMains = DeepCloneMainDataType(_defaultLowPressureMains);
            }

            private void DeepCloneDefaultStations(Settings settingsClone)
            {
                // StationDataType.DeepClone also rebuilds the component array and the inspection
                // list, so the cloned default stations share no mutable parts with the original.
                settingsClone._defaultStations = ((StationDataType)_defaultStations).DeepClone();
            }

            private void DeepCloneDefaultClimate(Settings settingsClone)
            {
                settingsClone._defaultClimate = ((ClimateDataType)_defaultClimate).DeepClone();
            }

            private void DeepCloneCapacitySettings(Settings settingsClone, IGrid gridClone)
            {
                settingsClone._capacitySettings = ((CapacityOptions)_capacitySettings).DeepClone();
            }

            private static IMainDataType DeepCloneMainDataType(IMainDataType mainDataType)
            {
                // Used for both mains fields; MainDataType.DeepClone is internal and not part of
                // IMainDataType, so the cast is needed to reach it.
                return ((MainDataType)mainDataType).DeepClone();
            }

            /// <summary>
            /// The object-valued properties further down accept any implementation of their
            /// interface, although DeepClone works only with the concrete types it casts to.
            /// </summary>
            public string Comments { get => _comments; set => SetProperty(ref _comments, value); }
            public bool UseStations { get => _useStations; set => SetProperty(ref _useStations, value); }
            public bool UseMains { get => _useMains; set => SetProperty(ref _useMains, value); }
            public bool UseClimate { get => _useClimate; set => SetProperty(ref _useClimate, value); }
            public bool UseDefaultStations { get => _useDefaultStations; set => SetProperty(ref _useDefaultStations, value); }
            public bool UseDefaultMains { get => _useDefaultMains; set => SetProperty(ref _useDefaultMains, value); }
            public bool UseDefaultClimate { get => _useDefaultClimate; set => SetProperty(ref _useDefaultClimate, value); }
            public bool UseStationModel { get => _useStationModel; set => SetProperty(ref _useStationModel, value); }
            public bool UseIterativeCutoff { get => _useIterativeCutoff; set => SetProperty(ref _useIterativeCutoff, value); }
            public bool UseMainSampling { get => _useMainSampling; set => SetProperty(ref _useMainSampling, value); }
            public bool UseTemperatureTails { get => _useTemperatureTails; set => SetProperty(ref _useTemperatureTails, value); }
            public double Diameter_m { get => _diameter_m; set => SetProperty(ref _diameter_m, value); }
            public double Lmin_m { get => _lmin_m; set => SetProperty(ref _lmin_m, value); }
            public double Linterval_m { get => _linterval_m; set => SetProperty(ref _linterval_m, value); }
            public int FirstWeek { get => _firstWeek; set => SetProperty(ref _firstWeek, value); }
            public int LastWeek { get => _lastWeek; set => SetProperty(ref _lastWeek, value); }
            public double LowerTemperature_Celsius { get => _lowerTemperature_Celsius; set => SetProperty(ref _lowerTemperature_Celsius, value); }
            public double UpperTemperature_Celsius { get => _upperTemperature_Celsius; set => SetProperty(ref _upperTemperature_Celsius, value); }
            public int TemperatureIntervals { get => _temperatureIntervals; set => SetProperty(ref _temperatureIntervals, value); }
            public IMainDataType DefaultHighPressureMains { get => _defaultHighPressureMains; set => SetProperty(ref _defaultHighPressureMains, value); }
            public IMainDataType DefaultLowPressureMains { get => _defaultLowPressureMains; set => SetProperty(ref _defaultLowPressureMains, value); }
            public IStationDataType DefaultStations { get => _defaultStations; set => SetProperty(ref _defaultStations, value); }
            public IClimateDataType DefaultClimate { get => _defaultClimate; set => SetProperty(ref _defaultClimate, value); }
            public ICapacityOptions CapacitySettings { get => _capacitySettings; set => SetProperty(ref _capacitySettings, value); }
        }
         
        /// <summary>
        /// Station parameters: a fail rate, a down time, a list of inspections and eight named
        /// component slots stored in a single array.
        /// </summary>
        public class StationDataType : NotifyPropertyChanges, IStationDataType
        {
            // Explicit
            private double _failRate;
            private TimeSpan _downTime;
            /// <summary>
            /// Field initialisers run for every instance, so each new StationDataType gets its own
            /// inspection list and its own eight components, each with only its Id set.
            /// </summary>
            private IList<IInspection> _inspections = new List<IInspection>();
            /// <summary>
            /// The array order fixes which accessor sees which slot: index 0 is Reg1 and so on in
            /// order up to index 7, which is Sa22.
            /// </summary>
            private IComponentDataType[] _components = new IComponentDataType[]
            {
                new ComponentDataTypeBuilder().WithId("Reg1").Build(),
                new ComponentDataTypeBuilder().WithId("Mon1").Build(),
                new ComponentDataTypeBuilder().WithId("Sa11").Build(),
                new ComponentDataTypeBuilder().WithId("Sa12").Build(),
                new ComponentDataTypeBuilder().WithId("Reg2").Build(),
                new ComponentDataTypeBuilder().WithId("Mon2").Build(),
                new ComponentDataTypeBuilder().WithId("Sa21").Build(),
                new ComponentDataTypeBuilder().WithId("Sa22").Build()
            };

            // Implicit
            public IStationDataType DeepClone()
            {
                // After the memberwise copy the clone still shares the array and the list with the
                // original; the two helpers then replace both with new containers holding cloned
                // items.
                var cloneStationDataType = (StationDataType)this.MemberwiseClone();
                DeepCloneComponents(cloneStationDataType);
                DeepCloneInspections(cloneStationDataType);
                return cloneStationDataType;
            }

            /////////////////////////
            /* Private methods */

            private void DeepCloneComponents(StationDataType stationDataTypeClone)
            {
                // The new array takes the original's length, but the loop fills only indices 0 to
                // 7, the slots used by the named accessors, reading them through the Components
                // property; the array must therefore hold at least eight entries, each a
                // CML.ComponentDataType.
                stationDataTypeClone._components = new IComponentDataType[_components.Length];
                for (var i = 0; i < 8; i++)
                {
                    stationDataTypeClone._components[i] = ((ComponentDataType)Components[i]).DeepClone();
                }
            }

            private void DeepCloneInspections(StationDataType stationDataTypeClone)
            {
                // The new list is pre-sized to the original count and filled in the same order;
                // every entry must be a CML.Inspection, or Cast throws.
                stationDataTypeClone._inspections = new List<IInspection>(_inspections.Count);
                foreach (CML.Inspection inspection in _inspections.Cast<CML.Inspection>())
                {
                    stationDataTypeClone._inspections.Add(inspection.DeepClone());
                }
            }

            public double FailRate
            {
                get => _failRate;
                set => SetProperty(ref _failRate, value);
            }

            public TimeSpan DownTime
            {
                get => _downTime;
                set => SetProperty(ref _downTime, value);
            }

            /// <summary>
            /// Replacing the array through this setter also changes what Reg1 through Sa22 read and
            /// write, because those accessors index the current array on every call.
            /// </summary>
            public IComponentDataType[] Components
            {
                get => _components;
                set => SetProperty(ref _components, value);
            }

            /// <summary>
            /// Each named setter passes SetProperty a ref to an array element, so it writes into
            /// the current array in place instead of replacing the array.
            /// </summary>
            public IComponentDataType Reg1 { get => Components[0]; set => SetProperty(ref Components[0], value); }
            public IComponentDataType Mon1 { get => Components[1]; set => SetProperty(ref Components[1], value); }
            public IComponentDataType Sa11 { get => Components[2]; set => SetProperty(ref Components[2], value); }
            public IComponentDataType Sa12 { get => Components[3]; set => SetProperty(ref Components[3], value); }
            public IComponentDataType Reg2 { get => Components[4]; set => SetProperty(ref Components[4], value); }
            public IComponentDataType Mon2 { get => Components[5]; set => SetProperty(ref Components[5], value); }
            public IComponentDataType Sa21 { get => Components[6]; set => SetProperty(ref Components[6], value); }
            public IComponentDataType Sa22 { get => Components[7]; set => SetProperty(ref Components[7], value); }

            public IList<IInspection> Inspections
            {
                get => _inspections;
                // The setter is internal, so code outside this assembly can edit the list's items
                // but cannot swap in a different list.
                internal set => SetProperty(ref _inspections, value);
            }
        }

        /// <summary>
        /// Result values for one station; Idx holds the IStation object, and cloning relinks it the
        /// same way MainResult relinks its pipeline.
        /// </summary>
        public class StationResult : NotifyPropertyChanges, IStationResult
        {
            // Explicit
            private IStation _idx;
            private double _mL;
            private double _cML;
            
            // Implicit
            internal IStationResult DeepClone(SubGridDictionaries subGridCloneDict)
            {
                // Shallow copy
                var stationResultClone = (StationResult)this.MemberwiseClone();

                // Deep copy
                // 1. Update the link to the station
                stationResultClone._idx = subGridCloneDict.GetStation(_idx.Idx);
                // The clone's _idx now points at the station that subGridCloneDict.GetStation
                // returns for the original's Idx, while ML and CML come from the memberwise copy;
                // _idx must be set before cloning, because its Idx is read.
                return stationResultClone;
            }
            public IStation Idx 
            {
                get => _idx;
                set => SetProperty(ref _idx, value);
            }
            public double ML 
            {
                get => _mL;
                set => SetProperty(ref _mL, value);
            }
            public double CML 
            {
                get => _cML;
                set => SetProperty(ref _cML, value);
            }
        }
    }
}
