using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension methods for stations.
/// </summary>
public static class StationExtension
{
    // Marks an inlet pressure that is not known.
    private const double NoPressure_Pa = -10e+6;

    /// <summary>
    /// Outlet set pressure in Pa for a flow: the set pressure scaled by the pressure profile, and
    /// with regulators in use, the regulator's outlet pressure at that flow.
    /// </summary>
    public static double Pset(this IStation station, double q_m3h, ICapacityOptions settings)
    {
        double pset_Pa = station.Pset_Pa;
        if (station.PressureProfile != null)
            pset_Pa *= station.PressureProfile.Sf(settings.DateTime, settings.DayTemperature_Celsius);
        if (settings.UseRegulators && station.Regulator != null)
            pset_Pa = station.Regulator.PoutS(q_m3h, station.Vp_ref, station.Calc.Pin_Pa, pset_Pa);
        return pset_Pa;
    }

    /// <summary>
    /// Capacity in m³/h at an inlet pressure. With regulators in use it is the regulator's
    /// capacity; with external pressure it scales with the absolute inlet pressure against the
    /// nominal one; otherwise it is Qmax.
    /// </summary>
    public static double Qmax(this IStation station, double pin_Pa, bool useRegulators, bool useExternalPressure)
    {
        if (pin_Pa == NoPressure_Pa)
            return 0.0;
        if (useRegulators && station.Regulator != null)
            return station.Regulator.QmaxR(pin_Pa, station.Pset_Pa);
        if (!useExternalPressure || station.Pinnom_Pa == 0.0)
            return station.Qmax_m3h;
        return (pin_Pa + Constants.P0_Pa) / (station.Pinnom_Pa + Constants.P0_Pa) * station.Qmax_m3h;
    }
}
