/*
 * Holds the mutable model of a calculation run: its settings, hourly and error-condition results,
 * the error conditions themselves and yearly temperature series. Setters store through SetProperty
 * of the NotifyPropertyChanges base, except HourlyResult.TimeStamp. Each class has a DeepClone
 * that starts with MemberwiseClone, which copies every field including list references, and then
 * replaces the references that must point into a cloned grid: stations and consumers are looked up
 * again in the cloned sub-grid by Idx or Code, and nested objects are cloned through their own
 * DeepClone. Results.DeepClone thus walks down through HourlyResult, ErrorResult, ErrorCondition
 * and SubGridResult in one pass, handing all of them the same cloned sub-grid and dictionaries.
 */
using ZaldeRex.Model;
using ZaldeRex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex.Green
{
    public static class Green
    {
        /// <summary>
        /// Lists the stations and profile consumers an error condition touches, as two pairs:
        /// Stations and Consumers, and StationMOPs and CustomerMOPs. All four lists start empty
        /// rather than null, so a new instance can be cloned without setup.
        /// </summary>
        public class ErrorCondition : NotifyPropertyChanges, IErrorCondition
        {
            private int _idx;
            private string _id;
            private bool _active;
            private IList<
                IStation
            > _stations = new List<IStation>();
            private IList<
                IProfileConsumer
            > _consumers = new List<IProfileConsumer>();

            /// <summary>
            /// Station MOPs dependent on this error condition. These stations will operate at MOP minus 5 mbar
            /// </summary>
            private IList<
                IStation
            > _stationMOPs = new List<IStation>();

            /// <summary>
            /// Customer MOPs dependent on this error condition. These customer will receive Pup minus 5 mbar.
            /// </summary>
            private IList<
                IProfileConsumer
            > _customerMOPs = new List<IProfileConsumer>();

            /// <summary>
            /// The memberwise copy keeps Idx, Id and Active; each of the four lists is then rebuilt
            /// as a new list holding objects taken from parentForClone, so the clone shares no list
            /// instance with the original.
            /// </summary>
            internal IErrorCondition DeepClone(ISubGrid parentForClone)
            {
                var clone = (ErrorCondition)this.MemberwiseClone();
                SetStationClones(parentForClone, clone);
                SetProfileConsumerClones(parentForClone, clone);
                SetStationMOPClones(parentForClone, clone);
                SetConsumerMOPClones(parentForClone, clone);
                return clone;
            }

            private void SetStationClones(ISubGrid parentForClone, ErrorCondition clone)
            {
                List<
                    IStation
                > cloneStations = new List<IStation>();
                // For each original station the first station in the cloned sub-grid with the same
                // Idx is taken; stations without a match are dropped without notice and the
                // original order is kept. Example: originals with Idx 3 and 7 against a cloned
                // grid holding only Idx 7 give a clone list of just station 7. Each lookup scans
                // all of parentForClone.Stations, so the cost grows with the product of both
                // counts.
                cloneStations.AddRange(from item in _stations.Select(item => new {
                    item,
                    station = parentForClone.Stations.Where(
                        s => s.Idx == item.Idx)
                        .FirstOrDefault()
                })
                    where item.station != null
                    select item.station);
                clone._stations = cloneStations;
            }
            private void SetProfileConsumerClones(ISubGrid parentForClone, ErrorCondition clone)
            {
                List<
                    IProfileConsumer
                > cloneConsumers = new List<IProfileConsumer>();
                // Consumers are matched by Code rather than by index; as with stations, a missing
                // match is dropped and the first match wins.
                cloneConsumers.AddRange(from item in _consumers.Select(item => new {
                    item,
                    customer = parentForClone.ProfileConsumers.Where(
                        p => p.Code == item.Code)
                        .FirstOrDefault()
                })
                    where item.customer != null
                    select item.customer);
                clone._consumers = cloneConsumers;
            }
            private void SetStationMOPClones(ISubGrid parentForClone, ErrorCondition clone)
            {
                List<
                    IStation
                > cloneStationMOPs = new List<IStation>();
                // Same Idx matching as SetStationClones, applied to the StationMOPs list.
                cloneStationMOPs.AddRange(from item in _stationMOPs.Select(item => new {
                    item,
                    station = parentForClone.Stations.Where(
                        s => s.Idx == item.Idx)
                        .FirstOrDefault()
                })
                    where item.station != null
                    select item.station);
                clone._stationMOPs = cloneStationMOPs;
            }

            private void SetConsumerMOPClones(ISubGrid parentForClone, ErrorCondition clone)
            {
                List<
                    IProfileConsumer
                > cloneConsumerMOPs = new List<IProfileConsumer>();
                // Same Code matching as SetProfileConsumerClones, applied to the CustomerMOPs
                // list.
                cloneConsumerMOPs.AddRange(from item in _customerMOPs.Select(item => new {
                    item,
                    customer = parentForClone.ProfileConsumers.Where(
                        p => p.Code == item.Code)
                        .FirstOrDefault()
                })
                    where item.customer != null
                    select item.customer);
                clone._customerMOPs = cloneConsumerMOPs;
            }
            public int Idx
            {
                get
                {
                    return _idx;
                }
                set
                {
                    SetProperty(ref _idx, value);
                }
            }
            public string Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    SetProperty(ref _id, value);
                }
            }
            public bool Active
            {
                get
                {
                    return _active;
                }
                set
                {
                    SetProperty(ref _active, value);
                }
            }
            public IList<
                IStation
            > Stations
            {
                get
                {
                    return _stations;
                }
                set
                {
                    SetProperty(ref _stations, value);
                }
            }
            public IList<
                IProfileConsumer
            > Consumers
            {
                get
                {
                    return _consumers;
                }
                set
                {
                    SetProperty(ref _consumers, value);
                }
            }
            public IList<
                IStation
            > StationMOPs
            {
                get
                {
                    return _stationMOPs;
                }
                set
                {
                    SetProperty(ref _stationMOPs, value);
                }
            }
            /// <summary>
            /// Customer MOPs dependent on this error condition
            /// These customer will receive Pup minus 5 mbar.
            /// </summary>
            public IList<
                IProfileConsumer
            > CustomerMOPs
            {
                get
                {
                    return _customerMOPs;
                }
                set
                {
                    SetProperty(ref _customerMOPs, value);
                }
            }
        }



        /// <summary>
        /// Pairs one sub-grid result with the error condition it belongs to, together with a
        /// temperature and an ErrorNo.
        /// </summary>
        public class ErrorResult: NotifyPropertyChanges, IErrorResult
        {
            private double _temp_Celsius;
            private ISubGridResult _hourlyData;
            private IErrorCondition _errorConditionData;
            private uint _errorNo;

            /// <summary>
            /// HourlyData and ErrorConditionData must both be set and be the concrete SubGridResult
            /// and ErrorCondition types: another implementation makes the cast throw
            /// InvalidCastException, and a null value fails as soon as DeepClone is called on it.
            /// The hourly data needs the shared dictionaries, the error condition only the cloned
            /// sub-grid; Temp_Celsius and ErrorNo come over in the memberwise copy.
            /// </summary>
            internal IErrorResult DeepClone(
                ISubGrid parentForClone,
                SubGridDictionaries subGridCloneDict)
            {
                var result = (ErrorResult)this.MemberwiseClone();
                DeepCloneHourlyData(parentForClone, result, subGridCloneDict);
                DeepCloneErrorConditionData(parentForClone, result);
                return result;
            }
            private void DeepCloneErrorConditionData(
                ISubGrid parentForClone,
                ErrorResult result)
            {
                // The error condition is cloned per result, so two results that referred to one
                // ErrorCondition object each end up with their own copy.
                result._errorConditionData =
                    ((ErrorCondition)_errorConditionData).DeepClone(
                        parentForClone);
            }
            private void DeepCloneHourlyData(
                ISubGrid parentForClone,
                ErrorResult result,
                SubGridDictionaries subGridCloneDict)
            {
                result._hourlyData =
                    ((SubGridResult)_hourlyData).DeepClone(parentForClone,
                        subGridCloneDict);
            }

            public double Temp_Celsius
            {
                get
                {
                    return _temp_Celsius;
                }
                set
                {
                    SetProperty(ref _temp_Celsius, value);
                }
            }
            public ISubGridResult HourlyData
            {
                get
                {
                    return _hourlyData;
                }
                set
                {
                    SetProperty(ref _hourlyData, value);
                }
            }
            public IErrorCondition ErrorConditionData
            {
                get
                {
                    return _errorConditionData;
                }
                set
                {
                    SetProperty(ref _errorConditionData, value);
                }
            }
            public uint ErrorNo
            {
                get
                {
                    return _errorNo;
                }
                set
                {
                    SetProperty(ref _errorNo, value);
                }
            }
        }
        /// <summary>
        /// One time step's outcome: the sub-grid result plus temperature range, equilibrium flag
        /// and buffer values. TimeStamp has no field here and is read from and written to
        /// HourlyData.
        /// </summary>
        public class HourlyResult: NotifyPropertyChanges, IHourlyResult
        {
            private double _temp_Celsius;
            private ISubGridResult _hourlyData;

            private TimeSpan _tbuffer;
            private double _tempMax_Celsius;
            private double _tempMin_Celsius;
            private bool _equilibrium;
            private double _qbuffer_m3;

            /// <summary>
            /// Only HourlyData is deep-cloned; Tbuffer, the temperatures, Equilibrium and
            /// Qbuffer_m3 are value types and are already copied by MemberwiseClone. As in
            /// ErrorResult, HourlyData must be a non-null SubGridResult.
            /// </summary>
            internal IHourlyResult DeepClone(
                ISubGrid parentForClone,
                SubGridDictionaries subGridCloneDict)
            {
                var result = (HourlyResult)this.MemberwiseClone();
                DeepCloneHourlyData(parentForClone, result, subGridCloneDict);
                return result;
            }
            private void DeepCloneHourlyData(
                ISubGrid parentForClone,
                HourlyResult result,
                SubGridDictionaries subGridCloneDict)
            {
                result._hourlyData =
                    ((SubGridResult)_hourlyData).DeepClone(parentForClone,
                        subGridCloneDict);
            }
            public double Temp_Celsius
            {
                get
                {
                    return _temp_Celsius;
                }
                set
                {
                    SetProperty(ref _temp_Celsius, value);
                }
            }
            public ISubGridResult HourlyData
            {
                get
                {
                    return _hourlyData;
                }
                set
                {
                    SetProperty(ref _hourlyData, value);
                }
            }
            /// <summary>
            /// The time stamp is kept only in HourlyData. Without HourlyData the getter gives
            /// DateTime.MinValue and the setter drops the value; the setter also bypasses
            /// SetProperty.
            /// </summary>
            public DateTime TimeStamp
            {
                get
                {
                    if (HourlyData == null)
                        return DateTime.MinValue;
                    return HourlyData.TimeStamp;
                }
                set
                {
                    if (HourlyData != null)
                        HourlyData.TimeStamp = value;
                }
            }
            public TimeSpan Tbuffer
            {
                get
                {
                    return _tbuffer;
                }
                set
                {
                    SetProperty(ref _tbuffer, value);
                }
            }
            public double TempMax_Celsius
            {
                get
                {
                    return _tempMax_Celsius;
                }
                set
                {
                    SetProperty(ref _tempMax_Celsius, value);
                }
            }
            public double TempMin_Celsius
            {
                get
                {
                    return _tempMin_Celsius;
                }
                set
                {
                    SetProperty(ref _tempMin_Celsius, value);
                }
            }
            public bool Equilibrium
            {
                get
                {
                    return _equilibrium;
                }
                set
                {
                    SetProperty(ref _equilibrium, value);
                }
            }
            public double Qbuffer_m3
            {
                get
                {
                    return _qbuffer_m3;
                }
                set
                {
                    SetProperty(ref _qbuffer_m3, value);
                }
            }
        }

        /// <summary>
        /// Top of the result tree: a time stamp, a comment, the hourly results and the error
        /// results; cloning it clones everything below it.
        /// </summary>
        public class Results : NotifyPropertyChanges, IResults
        {
            private DateTime _timeStamp;
            private string _comment;
            /// <summary>
            /// Both lists start empty, so a fresh Results can be cloned without setup.
            /// </summary>
            private IList<
                IHourlyResult
            > _hours = new List<IHourlyResult>();
            private IList<
                IErrorResult
            > _errorConditionData = new List<IErrorResult>();

            /// <summary>
            /// Both lists are rebuilt in their original order; the comment and time stamp come over
            /// in the memberwise copy.
            /// </summary>
            internal IResults DeepClone(
                ISubGrid parentForClone,
                SubGridDictionaries subGridCloneDict)
            {
                var clone = (Results)this.MemberwiseClone();
                DeepCloneHourlyResults(parentForClone, clone, subGridCloneDict);
                DeepCloneErrorConditions(parentForClone, clone, subGridCloneDict);
                return clone;
            }
            private void DeepCloneHourlyResults(
                ISubGrid parentForClone,
                Results clone,
                SubGridDictionaries subGridCloneDict)
            {
                // The new list is sized to the original count. Every element is cast to
                // HourlyResult, so any other IHourlyResult implementation in the list makes the
                // clone throw InvalidCastException.
                clone._hours = new List<IHourlyResult>(_hours.Count);
                foreach (var hourResult in _hours.Cast<HourlyResult>())
                {
                    clone._hours.Add(
                      hourResult.DeepClone(parentForClone, subGridCloneDict));
                }
            }
            private void DeepCloneErrorConditions(
                ISubGrid parentForClone,
                Results clone,
                SubGridDictionaries subGridCloneDict)
            {
                // Same pattern for error results: every element must be an ErrorResult, and each
                // one clones its own ErrorCondition.
                clone._errorConditionData =
                    new List<IErrorResult>(_errorConditionData.Count);
                foreach (var errCond in _errorConditionData.Cast<ErrorResult>())
                {
                    clone._errorConditionData.Add(
                        errCond.DeepClone(parentForClone, subGridCloneDict));
                }
            }


            public DateTime TimeStamp
            {
                get
                {
                    return _timeStamp;
                }
                set
                {
                    SetProperty(ref _timeStamp, value);
                }
            }
            public string Comment
            {
                get
                {
                    return _comment;
                }
                set
                {
                    SetProperty(ref _comment, value);
                }
            }
            /// <summary>
            /// Assigning a list here replaces the one DeepClone later walks, so all its elements
            /// must be HourlyResult for cloning to work.
            /// </summary>
            public IList<
                IHourlyResult
            > Hours
            {
                get
                {
                    return _hours;
                }
                set
                {
                    SetProperty(ref _hours, value);
                }
            }
            public IList<
                IErrorResult
            > ErrorConditionData
            {
                get
                {
                    return _errorConditionData;
                }
                set
                {
                    SetProperty(ref _errorConditionData, value);
                }
            }
        }

        /// <summary>
        /// Run settings: calculation type, time range and step, temperature source and range, the
        /// supplier and the fixed flows for upstream and downstream pipes. The supplier is held
        /// both as an object and as SupplierEAN, which InitializeSupplier uses to find the object
        /// again in a grid.
        /// </summary>
        public class Settings : NotifyPropertyChanges, ISettings
        {
            private eGreenPlusCalculationType _greenPlusCalculationtype;
            private bool _applyErrorCondition;
            private int _timeStepSize = 1;
            /// <summary>
            /// Start and End default to the first and second of January of the year current when
            /// the object is created, giving a one-day range; DateTime.Now ties this default to the
            /// clock.
            /// </summary>
            private DateTime _start = new DateTime(DateTime.Now.Year, 1, 1);
            private DateTime _end = new DateTime(DateTime.Now.Year,
                1,
                2);
            /// <summary>
            /// Each new Settings builds its own default temperature series through
            /// YearTemperaturesBuilder.UseDefaults.
            /// </summary>
            private IYearTemperatures _temperatures = new YearTemperaturesBuilder().UseDefaults()
                .Build();
            private double _lowerTemperature_Celsius = -12;
            private double _upperTemperature_Celsius = 18;
            private int _temperatureIntervals = 30;
            private IProfileConsumer _supplier;
            /// <summary>
            /// With SupplierEAN left at -1, InitializeSupplier searches for a consumer whose Code
            /// is "-1".
            /// </summary>
            private long _supplierEAN = -1;
            private int _supplierSubGridIdx = -1;
            private double _qbefore_m3h;
            private double _qafter_m3h;
            private bool _useDayTemperatures;
            private bool _useDefaultDayTemperatures;
            private bool _useErrorByComponent;

            /// <summary>
            /// Unlike the other DeepClone methods this takes the whole cloned grid plus flat lists
            /// of already cloned consumers and temperature series, and resolves Supplier and
            /// Temperatures against them; every other field comes over in the memberwise copy. A
            /// null list switches each helper to its fallback.
            /// </summary>
            public virtual ISettings DeepClone(IGrid cloneGrid,
                IEnumerable<IProfileConsumer> cloneProfileConsumerList,
                IEnumerable<IYearTemperatures> cloneYearTemperatureList)
            {
                var clone = (Settings)this.MemberwiseClone();
                SetCloneSupplier(cloneGrid, cloneProfileConsumerList, clone);
                SetCloneTemperatures(cloneYearTemperatureList, clone);
                return clone;
            }

            private void SetCloneSupplier(IGrid cloneGrid, IEnumerable<IProfileConsumer>? profileConsumers, Settings clone)
            {
                if (profileConsumers is not null)
                {
                    // Single throws if no consumer or more than one consumer has the supplier's
                    // Code; when no supplier is set the clone has none either.
                    clone._supplier = _supplier is null ? null! : profileConsumers.Single(
                        pc => pc.Code == _supplier.Code);
                }
                else
                {
                    // Without a consumer list the clone searches cloneGrid itself, using the
                    // SupplierEAN it got from the memberwise copy; if no sub-grid holds a matching
                    // supplier, Supplier ends as null.
                    clone.InitializeSupplier(cloneGrid);
                }
            }
            private void SetCloneTemperatures(IEnumerable<IYearTemperatures>? yearTemperatures, Settings clone)
            {
                if (yearTemperatures != null)
                {
                    // Matched by Name; Single throws if the list holds no series with that name or
                    // more than one.
                    clone._temperatures = yearTemperatures.Single(
                        yt => yt.Name == _temperatures.Name);
                }
                else
                {
                    // Without a list the clone has no temperature series at all rather than
                    // sharing the original's.
                    clone._temperatures = null!;
                }
            }
            /// <summary>
            /// Compares each consumer's Code with SupplierEAN as text and only among consumers
            /// flagged IsSupplier; sub-grids are searched in order and the first hit wins. Supplier
            /// is cleared first, so a failed search leaves null instead of an old value. Example:
            /// SupplierEAN 42 matches only Code "42", never "042", because the long prints without
            /// leading zeros.
            /// </summary>
            public void InitializeSupplier(IGrid grid)
            {
                Supplier = null;
                var ean = SupplierEAN.ToString();
                foreach (var subGrid in grid.SubGrids)
                {
                    Supplier = subGrid.ProfileConsumers.Where(
                        s => s.IsSupplier && s.Code == ean)
                        .FirstOrDefault();
                    if (Supplier != null)
                    {
                        return;
                    }
                }
            }
            public eGreenPlusCalculationType GreenPlusCalculationtype
            {
                get
                {
                    return _greenPlusCalculationtype;
                }
                set
                {
                    SetProperty(ref _greenPlusCalculationtype, value);
                }
            }
            public bool ApplyErrorCondition
            {
                get
                {
                    return _applyErrorCondition;
                }
                set
                {
                    SetProperty(ref _applyErrorCondition, value);
                }
            }
            /// <summary>
            /// Reference to the supplier
            /// </summary>
            public IProfileConsumer Supplier
            {
                // Can be set directly, apart from SupplierEAN; DeepClone re-points it to a
                // consumer in the cloned data.
                get
                {
                    return _supplier;
                }
                set
                {
                    SetProperty(ref _supplier, value);
                }
            }
            /// <summary>
            /// Fixed value for Q for all upstream pipes (m3/h)
            /// </summary>
            public double Qbefore_m3h
            {
                get
                {
                    return _qbefore_m3h;
                }
                set
                {
                    SetProperty(ref _qbefore_m3h, value);
                }
            }
            /// <summary>
            /// Fixed value for Q for all downstream pipes (m3/h)
            /// </summary>
            public double Qafter_m3h
            {
                get
                {
                    return _qafter_m3h;
                }
                set
                {
                    SetProperty(ref _qafter_m3h, value);
                }
            }
            public int TimeStepSize
            {
                get
                {
                    return _timeStepSize;
                }
                set
                {
                    SetProperty(ref _timeStepSize, value);
                }
            }
            public DateTime Start
            {
                get
                {
                    return _start;
                }
                set
                {
                    SetProperty(ref _start, value);
                }
            }
            public DateTime End
            {
                get
                {
                    return _end;
                }
                set
                {
                    SetProperty(ref _end, value);
                }
            }
            /// <summary>
            /// DeepClone replaces this with the series of the same Name from the list it is given,
            /// or with null when no list is given.
            /// </summary>
            public IYearTemperatures Temperatures
            {
                get
                {
                    return _temperatures;
                }
                set
                {
                    SetProperty(ref _temperatures, value);
                }
            }
            /// <summary>
            /// Flag if this is to use seasonal or ambient temperature
            /// </summary>
            public bool UseDayTemperatures
            {
                get
                {
                    return _useDayTemperatures;
                }
                set
                {
                    SetProperty(ref _useDayTemperatures, value);
                }
            }
            public bool UseDefaultDayTemperatures
            {
                get
                {
                    return _useDefaultDayTemperatures;
                }
                set
                {
                    SetProperty(ref _useDefaultDayTemperatures, value);
                }
            }

            /// <summary>
            /// Use error conditions on the component
            /// </summary>
            public bool UseErrorByComponent
            {
                get
                {
                    return _useErrorByComponent;
                }
                set
                {
                    SetProperty(ref _useErrorByComponent, value);
                }
            }
            public double LowerTemperature_Celsius
            {
                get
                {
                    return _lowerTemperature_Celsius;
                }
                set
                {
                    SetProperty(ref _lowerTemperature_Celsius, value);
                }
            }
            public double UpperTemperature_Celsius
            {
                get
                {
                    return _upperTemperature_Celsius;
                }
                set
                {
                    SetProperty(ref _upperTemperature_Celsius, value);
                }
            }
            public int TemperatureIntervals
            {
                get
                {
                    return _temperatureIntervals;
                }
                set
                {
                    SetProperty(ref _temperatureIntervals, value);
                }
            }
            /// <summary>
            /// Changing this leaves Supplier as it is; InitializeSupplier has to run again to pick
            /// up the new value.
            /// </summary>
            public long SupplierEAN
            {
                get
                {
                    return _supplierEAN;
                }
                set
                {
                    SetProperty(ref _supplierEAN, value);
                }
            }
            /// <summary>
            /// Index to the supplier subGrid in the results file
            /// </summary>
            public int SupplierSubGridIdx
            {
                get
                {
                    return _supplierSubGridIdx;
                }
                set
                {
                    SetProperty(ref _supplierSubGridIdx, value);
                }
            }
        }
        /// <summary>
        /// A named series of dated temperature values tied to a sub-grid through Parent.
        /// </summary>
        public class YearTemperatures: NotifyPropertyChanges, IYearTemperatures
        {
            private int _idx;
            /// <summary>
            /// The only field DeepClone assigns directly on the clone, bypassing SetProperty.
            /// </summary>
            private ISubGrid _parent;
            private bool _active;
            private string _name;
            private IList<
                IYearTemperatureValue
            > _yearTemperatureValues = new List<IYearTemperatureValue>();
            public int Idx
            {
                get
                {
                    return _idx;
                }
                set
                {
                    SetProperty(ref _idx, value);
                }
            }

            /// <summary>
            /// The clone is moved to parentForClone and gets its own list of value copies, so
            /// editing a cloned value leaves the original untouched; Idx, Active and Name come over
            /// in the memberwise copy.
            /// </summary>
            internal IYearTemperatures DeepClone(ISubGrid parentForClone)
            {
                var clone = (YearTemperatures)this.MemberwiseClone();
                clone._parent = parentForClone;
                DeepCloneYearTemperatures(clone);
                return clone;
            }

            private void DeepCloneYearTemperatures(YearTemperatures yearTemperaturesClone)
            {
                // Every element must be a YearTemperatureValue, or the cast throws
                // InvalidCastException.
                yearTemperaturesClone._yearTemperatureValues =
                    new List<IYearTemperatureValue>(
                        _yearTemperatureValues.Count);
                foreach (var yearTemperature in _yearTemperatureValues.Cast<
                    YearTemperatureValue>())
                {
                    yearTemperaturesClone._yearTemperatureValues.Add(
                       yearTemperature.DeepClone());
                }
            }
            /// <summary>
            /// A sub-grid's series can be reassigned here; DeepClone does not use this setter.
            /// </summary>
            public ISubGrid Parent
            {
                get
                {
                    return _parent;
                }
                set
                {
                    SetProperty(ref _parent, value);
                }
            }
            public bool Active
            {
                get
                {
                    return _active;
                }
                set
                {
                    SetProperty(ref _active, value);
                }
            }
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    SetProperty(ref _name, value);
                }
            }
            public IList<
                IYearTemperatureValue
            > YearTemperatureValues
            {
                get
                {
                    return _yearTemperatureValues;
                }
                set
                {
                    SetProperty(ref _yearTemperatureValues, value);
                }
            }
        }
        /// <summary>
        /// One temperature reading at a time stamp.
        /// </summary>
        public class YearTemperatureValue: NotifyPropertyChanges, IYearTemperatureValue
        {
            private DateTime _uTC;
            private double _celsius;

            /// <summary>
            /// A memberwise copy is already complete here, since both fields are value types.
            /// </summary>
            internal IYearTemperatureValue DeepClone()
            {
                return (YearTemperatureValue)this.MemberwiseClone();
            }
            public DateTime UTC
            {
                get
                {
                    return _uTC;
                }
                set
                {
                    SetProperty(ref _uTC, value);
                }
            }
            public double T_Celsius
            {
                get
                {
                    return _celsius;
                }
                set
                {
                    SetProperty(ref _celsius, value);
                }
            }
        }
    }
}
