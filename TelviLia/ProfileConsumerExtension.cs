using System;
using System.Collections.Generic;
using ZaldeRex;
using ZaldeRex.Enums;

namespace TelviLia;

/// <summary>
/// Extension methods for profile consumers (large consumers and suppliers).
/// </summary>
public static class ProfileConsumerExtension
{
    /// <summary>
    /// Demand at a time and temperature in m³/h; negative for a supplier.
    /// </summary>
    /// <param name="consumer">Profile consumer.</param>
    /// <param name="dt">Time; DateTime.MinValue means a design calculation.</param>
    /// <param name="t_Celsius">Temperature in °C.</param>
    public static double Consumption(this IProfileConsumer consumer, DateTime dt, double t_Celsius)
    {
        var flowProfile = consumer.FlowProfile as FlowProfile;
        // A design calculation takes the peak, or the yearly consumption over the profile's
        // factor, scaled by the large customer definition for the temperature.
        if (dt == DateTime.MinValue)
        {
            double design = consumer.Qpeak_m3h != 0 ? consumer.Qpeak_m3h
                          : flowProfile != null ? consumer.Qsyc_m3y / flowProfile.InverseFactor : 0.0;
            return consumer.LargeCustomerDefinition != null ? design * consumer.LargeCustomerDefinition.Sf(t_Celsius) : design;
        }
        // Without a profile the peak is used, or else the yearly consumption spread over the year.
        if (flowProfile == null)
            return consumer.Qpeak_m3h != 0 ? consumer.Qpeak_m3h : consumer.Qsyc_m3y / Constants.HrYr;
        return flowProfile.Q(dt, t_Celsius, consumer.Qsyc_m3y, consumer.Qpeak_m3h);
    }

    /// <summary>
    /// Set pressure of a supplier in Pa: Pmax scaled by the pressure profile, or without a profile
    /// Pmax, or the nominal pressure of the subgrid when Pmax is 0.
    /// </summary>
    public static double Pset(this IProfileConsumer consumer, DateTime dt, double t_Celsius)
    {
        if (consumer.PressureProfile == null)
            return consumer.Pmax_Pa != 0.0 ? consumer.Pmax_Pa : consumer.Parent.NominalPressure_Pa;
        return consumer.PressureProfile.Sf(dt, t_Celsius) * consumer.Pmax_Pa;
    }

    /// <summary>
    /// Connects a consumer that is linked to a pipeline by its code (PipelineId) to the end node
    /// of that pipeline nearest to it. An unknown code leaves the consumer unconnected.
    /// </summary>
    public static void Connect(this IProfileConsumer consumer, QuadTree qt, ICapacityOptions capaOptions, IList<IPipeline> pipelines, IDictionary<string, IPipeline> pipelinesByCode)
    {
        consumer.Calc.Node = null;
        consumer.Calc.AutoConnected = false;
        if (string.IsNullOrEmpty(consumer.PipelineId) || !pipelinesByCode.TryGetValue(consumer.PipelineId, out IPipeline pipeline))
            return;
        if (pipeline.Calc?.Node1 == null || pipeline.Calc.Node2 == null)
            return;
        if (!capaOptions.UseProjected && pipeline.State == ePipelineState.Projected)
            return;

        EllaDex.PipelineUtilities.ClosestNode(pipeline.Coordinates, consumer.Position, out GeoPointD connection, out GeoPointD end);
        consumer.Calc.Connection = connection;
        consumer.Calc.Node = Conversion.Distance_mm(pipeline.Calc.Node1.pt, end, qt.CS) < Conversion.Distance_mm(pipeline.Calc.Node2.pt, end, qt.CS)
            ? pipeline.Calc.Node1
            : pipeline.Calc.Node2;
    }
}
