/*
 * Wraps network model objects in small change-notifying proxies for grid display, and provides
 * bulk-edit forms that apply the checked fields to many selected objects. Each proxy subscribes
 * through PropertyChangedEventManager to the wrapped object and, where it has one, to its
 * calculation result. It answers any change by re-raising its derived display properties. The bulk
 * editors pass each item through an undo-aware wrapper built on the shared
 * MainWindowViewModel.UndoRedo and count the assignments that actually changed a value. If any
 * did, they call the refresh callback and execute one BulkCommand carrying that count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZaldeRex;
using ZaldeRex.Enums;
using GalroNo.Wrapper;
using IreneUndoRedo;
using UnitsConversion;

namespace GalroNo.ViewModel;

/// <summary>
/// Proxy class of <see cref="ZaldeRex.IPipeline"/> to add the <see cref="DataGridExtensions"/> functionality.
/// </summary>
public class MyPipeline : NotifyPropertyChanges
{
    /// <summary>
    /// Set once in the constructor and never replaced.
    /// </summary>
    private readonly IPipeline _pipeline;

    public MyPipeline(IPipeline pipeline)
    {
        _pipeline = pipeline;
        // The casts to the concrete Pipeline and MainResult types throw InvalidCastException if
        // the interface is implemented by another class. The empty property name subscribes to
        // every property change rather than to one named property.
        PropertyChangedEventManager.AddHandler((Pipeline)_pipeline, PipelineChanged, string.Empty);
        PropertyChangedEventManager.AddHandler((MainResult)_pipeline.Calc, PipelineChanged, string.Empty);
    }

    /// <summary>
    /// The pipeline and its result hold the handlers only weakly, through the
    /// PropertyChangedEventManager, so they do not keep this proxy reachable; the manager drops
    /// them once the proxy is collected.
    /// </summary>
    ~MyPipeline()
    {
        ((Pipeline)_pipeline).PropertyChanged -= PipelineChanged;
        ((MainResult)_pipeline.Calc).PropertyChanged -= PipelineChanged;
    }

    public IPipeline Pipeline => _pipeline;
    /// <summary>
    /// Math.Abs drops the sign of the calculated flow, so -120 and 120 m3/h both show as 120.
    /// </summary>
    public double FlowAbsolute => Math.Abs(_pipeline.Calc.Q_m3h);
    public double EnergyAbsolute
    {
        get
        {
            // A zero gross calorific value short-circuits to 0 instead of calling the conversion.
            if (Units.Instance.GCV == 0) return 0;
            // Converts the absolute flow from the cubic-metres-per-hour energy unit into the
            // currently selected energy system unit.
            return Units.Convert(Units.Instance.ECubicMetersPerHour, Units.Instance.EnergySystemUnit, Math.Abs(_pipeline.Calc.Q_m3h));
        }
    }
    public double SpeedmsAbsolute => Math.Abs(_pipeline.Calc.Speed_ms);
    public string StateString => EnumTools.ToResourceString(_pipeline.State);

    /// <summary>
    /// The property name in e is ignored. Any change on the pipeline or its result re-raises all
    /// four derived properties, since each one reads from one of those two sources.
    /// </summary>
    public void PipelineChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(FlowAbsolute));
        RaisePropertyChanged(nameof(EnergyAbsolute));
        RaisePropertyChanged(nameof(SpeedmsAbsolute));
        RaisePropertyChanged(nameof(StateString));
    }
}

/// <summary>
/// Proxy class of <see cref="ZaldeRex.IProfileConsumer"/> to add the <see cref="DataGridExtensions"/> functionality.
/// </summary>
public class MyProfileConsumer : NotifyPropertyChanges
{
    private readonly IProfileConsumer _profileConsumer;

    public MyProfileConsumer(IProfileConsumer profileConsumer)
    {
        _profileConsumer = profileConsumer;
        // The same concrete-type casts as in MyPipeline apply here, for ProfileConsumer and
        // ProfileConsumerResult.
        PropertyChangedEventManager.AddHandler((ProfileConsumer)_profileConsumer, ProfileConsumerChanged, string.Empty);
        PropertyChangedEventManager.AddHandler((ProfileConsumerResult)_profileConsumer.Calc, ProfileConsumerChanged, string.Empty);
    }

    ~MyProfileConsumer()
    {
        ((ProfileConsumer)_profileConsumer).PropertyChanged -= ProfileConsumerChanged;
        ((ProfileConsumerResult)_profileConsumer.Calc).PropertyChanged -= ProfileConsumerChanged;
    }

    public IProfileConsumer ProfileConsumer => _profileConsumer;
    public string StateString => EnumTools.ToResourceString(_profileConsumer.State);
    public string ConnectionStateString => EnumTools.ToResourceString(_profileConsumer.ConnectionState);

    /// <summary>
    /// Both state texts are re-raised on every change of the consumer or its result, whichever
    /// property changed.
    /// </summary>
    public void ProfileConsumerChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(StateString));
        RaisePropertyChanged(nameof(ConnectionStateString));
    }
}

/// <summary>
/// Proxy class of <see cref="ZaldeRex.IStation"/> to add the <see cref="DataGridExtensions"/> functionality.
/// </summary>
public class MyStation : NotifyPropertyChanges
{
    private readonly IStation _station;

    public MyStation(IStation station)
    {
        _station = station;
        PropertyChangedEventManager.AddHandler((Station)_station, StationChanged, string.Empty);
        PropertyChangedEventManager.AddHandler((StationResult)_station.Calc, StationChanged, string.Empty);
    }

    ~MyStation()
    {
        ((Station)_station).PropertyChanged -= StationChanged;
        ((StationResult)_station.Calc).PropertyChanged -= StationChanged;
    }

    public IStation Station => _station;
    public string StateString => EnumTools.ToResourceString(_station.State);
    public string CalcStateString => EnumTools.ToResourceString(_station.Calc.State);
    /// <summary>
    /// Yields an empty string rather than null when no regulator is assigned.
    /// </summary>
    public string RegulatorName => _station.Regulator?.Name ?? string.Empty;
    public double Energy
    {
        get
        {
            if (Units.Instance.GCV == 0) return 0;
            // Unlike MyPipeline.EnergyAbsolute, this keeps the sign of the station flow.
            return Units.Convert(Units.Instance.ECubicMetersPerHour, Units.Instance.EnergySystemUnit, _station.Calc.Q_m3h);
        }
    }

    /// <summary>
    /// The state texts, the regulator name and the energy are raised here.
    /// </summary>
    public void StationChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(StateString));
        RaisePropertyChanged(nameof(CalcStateString));
        RaisePropertyChanged(nameof(RegulatorName));
        RaisePropertyChanged(nameof(Energy));
    }
}

/// <summary>
/// Proxy class of <see cref="ZaldeRex.IValve"/> to add the <see cref="DataGridExtensions"/> functionality.
/// </summary>
public class MyValve : NotifyPropertyChanges
{
    private readonly IValve _valve;

    public MyValve(IValve valve)
    {
        _valve = valve;
        // Only the valve itself is watched; unlike the other proxies, no result object is
        // subscribed.
        PropertyChangedEventManager.AddHandler((Valve)_valve, ValveChanged, string.Empty);
    }

    ~MyValve()
    {
        ((Valve)_valve).PropertyChanged -= ValveChanged;
    }

    public IValve Valve => _valve;
    public string StateString => EnumTools.ToResourceString(_valve.State);

    public void ValveChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(StateString));
    }
}

/// <summary>
/// Viewmodel to bulk edit compressors.
/// </summary>
public class BulkCompressor
{
    public BulkCompressor()
    {
        Name = string.Empty;
        // State starts as Open, so checking the state box without choosing a value makes Apply set
        // the selected stations to Open.
        State = eStationState.Open;
    }

    public string Name { get; set; }
    public double Pout { get; set; }
    public double Pin { get; set; }
    public double Qmax { get; set; }
    public double Qmin { get; set; }
    public eStationState State { get; set; }
    public IProfile? PressureProfile { get; set; }
    public bool IsNameChecked { get; set; }
    public bool IsPoutChecked { get; set; }
    public bool IsPinChecked { get; set; }
    public bool IsQmaxChecked { get; set; }
    public bool IsQminChecked { get; set; }
    public bool IsStateChecked { get; set; }
    public bool IsPressureProfileChecked { get; set; }

    public void Apply(IList<IStation> selectedCompressors, Action updateAfterwards)
    {
        if (selectedCompressors == null) throw new ArgumentNullException(nameof(selectedCompressors));
        // Counts single property assignments across all items, not items. For example, three
        // compressors with Name and Pout checked, where one already has the target name, give 2 +
        // 3 = 5.
        int commandCount = 0;
        foreach (IStation item in selectedCompressors)
        {
            // A fresh wrapper per station, bound to the shared undo/redo manager, is what every
            // setter below goes through.
            CompressorWrapper compressor = new(item, MainWindowViewModel.UndoRedo, null);
            // Equals compares the boxed values, so a field already equal to the target is neither
            // assigned nor counted.
            if (IsNameChecked && !Equals(compressor.Name, Name))
            {
                compressor.Name = Name;
                commandCount++;
            }
            if (IsPoutChecked && !Equals(compressor.Pset_Pa, Pout))
            {
                compressor.Pset_Pa = Pout;
                commandCount++;
            }
            if (IsPinChecked && !Equals(compressor.Pinnom_Pa, Pin))
            {
                compressor.Pinnom_Pa = Pin;
                commandCount++;
            }
            if (IsQminChecked && !Equals(compressor.Qmin_m3h, Qmin))
            {
                compressor.Qmin_m3h = Qmin;
                commandCount++;
            }
            if (IsQmaxChecked && !Equals(compressor.Qmax_m3h, Qmax))
            {
                compressor.Qmax_m3h = Qmax;
                commandCount++;
            }
            if (IsStateChecked && !Equals(compressor.State, State))
            {
                compressor.State = State;
                commandCount++;
            }
            if (IsPressureProfileChecked && !Equals(compressor.PressureProfile, PressureProfile))
            {
                compressor.PressureProfile = PressureProfile;
                commandCount++;
            }
        }
        // Nothing is executed when no value changed, which includes an empty list.
        if (commandCount > 0)
        {
            // The callback runs once here and is also handed to BulkCommand. It may be null, since
            // it is invoked with ?. here.
            updateAfterwards?.Invoke();
            MainWindowViewModel.UndoRedo.Execute(new BulkCommand(MainWindowViewModel.UndoRedo, commandCount, updateAfterwards));
        }
    }
}

/// <summary>
/// Viewmodel to bulk edit height nodes.
/// </summary>
public class BulkHeightNode
{
    public BulkHeightNode()
    {
        Name = string.Empty;
    }

    public string Name { get; set; }
    public double Height { get; set; }
    public bool IsNameChecked { get; set; }
    public bool IsHeightChecked { get; set; }

    public void Apply(IList<IHeightNode> heightNodes, Action updateAfterwards)
    {
        if (heightNodes == null) throw new ArgumentNullException(nameof(heightNodes));
        // Uses the same per-assignment count as BulkCompressor.Apply: two nodes with both fields
        // checked and both values differing give 4.
        int commandCount = 0;
        foreach (IHeightNode item in heightNodes)
        {
            AltitudeNodeWrapper nw = new(item, MainWindowViewModel.UndoRedo, null);
            if (IsNameChecked && !Equals(nw.Name, Name))
            {
                nw.Name = Name;
                commandCount++;
            }
            if (IsHeightChecked && !Equals(nw.H_m, Height))
            {
                nw.H_m = Height;
                commandCount++;
            }
        }
        if (commandCount > 0)
        {
            updateAfterwards?.Invoke();
            MainWindowViewModel.UndoRedo.Execute(new BulkCommand(MainWindowViewModel.UndoRedo, commandCount, updateAfterwards));
        }
    }
}

/// <summary>
/// Viewmodel to bulk edit node consumers.
/// </summary>
public class BulkNodeConsumer : NotifyPropertyChanges
{
    /// <summary>
    /// Backing field for LCDefinition, needed because that property notifies through SetProperty.
    /// </summary>
    private ILargeCustomerDefinition? _lcDefinition;
    public BulkNodeConsumer()
    {
        Name = string.Empty;
    }

    public string Name { get; set; }
    public double Consumption { get; set; }
    /// <summary>
    /// Unlike the plain auto-properties around it, this one raises change notification through
    /// SetProperty, so bindings see a newly selected definition.
    /// </summary>
    public ILargeCustomerDefinition? LCDefinition { get => _lcDefinition; set => SetProperty(ref _lcDefinition, value); }
    public bool IsNameChecked { get; set; }
    public bool IsConsumptionChecked { get; set; }
    public bool IsLCDefinitionChecked { get; set; }

    public void Apply(IList<INodeConsumer> nodeConsumers, Action updateAfterwards)
    {
        if (nodeConsumers == null) throw new ArgumentNullException(nameof(nodeConsumers));
        int commandCount = 0;
        foreach (INodeConsumer item in nodeConsumers)
        {
            // Each consumer gets its own wrapper on the shared undo/redo manager, and all
            // assignments below go through it.
            INodeConsumerWrapper nw = new(item, MainWindowViewModel.UndoRedo, null);
            if (IsNameChecked && !Equals(nw.Name, Name))
            {
                nw.Name = Name;
                commandCount++;
            }
            if (IsConsumptionChecked && !Equals(nw.Q_m3h, Consumption))
            {
                nw.Q_m3h = Consumption;
                commandCount++;
            }
            // Definitions are compared with Equals, so when the box is checked a null target
            // replaces any definition a consumer has and counts as a change.
            if (IsLCDefinitionChecked && !Equals(nw.LargeCustomerDefinition, LCDefinition))
            {
                nw.LargeCustomerDefinition = LCDefinition;
                commandCount++;
            }
        }
        // As in the other editors, the refresh callback and the single BulkCommand run only if at
        // least one assignment happened.
        if (commandCount > 0)
        {
            updateAfterwards?.Invoke();
            MainWindowViewModel.UndoRedo.Execute(new BulkCommand(MainWindowViewModel.UndoRedo, commandCount, updateAfterwards));
        }
    }
}
