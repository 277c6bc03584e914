using System;
using System.Linq;
using ZaldeRex;
using UnitsConversion;

namespace TelviLia;

/// <summary>
/// Keeps the energy and volume flow figures of a subgrid's elements consistent with each other for
/// the subgrid's gas.
/// </summary>
public static class EnergyTools
{
    /// <summary>
    /// Updates the energy values of all elements within the provided subgrid based on the subgrid's gas properties.
    /// </summary>
    /// <param name="subGrid">The subgrid containing the elements whose energy values need to be updated. When the subgrid's gas
    /// heating value is not positive, the energy values are reset to zero.</param>
    public static void UpdateEnergyValues(ISubGrid subGrid)
    {
        var units = Units.Instance;
        // Units.Instance is shared, so setting the heating value and density here affects every
        // later conversion that goes through it, not only the ones in this method.
        units.GCV = subGrid.Gas.Hi;
        units.Density = subGrid.Gas.Dens;

        // Profile consumers
        foreach (var pc in subGrid.ProfileConsumers.Cast<ProfileConsumer>())
        {
            if (subGrid.Gas.Hi > 0)
            {
                // A zero energy figure means "not entered": energy is derived from the flow. Any
                // other value wins and the flow is recalculated from it, so a genuine zero energy
                // cannot be kept.
                if (pc.Epeak_kW == 0)
                    pc.Epeak_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, pc.Qpeak_m3h);
                else
                    pc.Qpeak_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, pc.Epeak_kW);
                if (pc.Esyc_kWhy == 0)
                    pc.Esyc_kWhy = Units.Convert(units.ECubicMetersPerYear, units.EKiloWattHourPerYear, pc.Qsyc_m3y);
                else
                    pc.Qsyc_m3y = Units.Convert(units.EKiloWattHourPerYear, units.ECubicMetersPerYear, pc.Esyc_kWhy);
            }
            else
            {
                // Without a positive heating value no energy can be derived, so energy figures are
                // cleared while the flow figures are left as they were.
                pc.Epeak_kW = 0;
                pc.Esyc_kWhy = 0;
            }
        }

        // Stations
        foreach (var st in subGrid.Stations)
        {
            if (subGrid.Gas.Hi > 0)
            {
                if (st.Emax_kW == 0)
                    st.Emax_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, st.Qmax_m3h);
                else
                    st.Qmax_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, st.Emax_kW);
                // Minimum and maximum are checked independently, so one can be derived from flow
                // while the other drives its flow.
                if (st.Emin_kW == 0)
                    st.Emin_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, st.Qmin_m3h);
                else
                    st.Qmin_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, st.Emin_kW);
            }
            else
            {
                st.Emax_kW = 0;
                st.Emin_kW = 0;
            }
        }

        // Consumers
        foreach (var co in subGrid.Consumers)
        {
            if (subGrid.Gas.Hi > 0)
            {
                if (co.E_kW == 0)
                    co.E_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, co.Q_m3h);
                else
                    co.Q_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, co.E_kW);
            }
            else
                co.E_kW = 0;
        }

        // Small customer definitions
        foreach (var sc in subGrid.SmallCustomerDefinitions)
        {
            if (subGrid.Gas.Hi > 0)
            {
                if (sc.Emax_kW == 0)
                {
                    sc.Emax_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, sc.Qmax_m3h);
                    // In this branch Ebase_kW is recalculated without its own check, so a definition with
                    // Emax_kW zero but a nonzero Ebase_kW has its base energy overwritten from
                    // Qbase_m3h.
                    sc.Ebase_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, sc.Qbase_m3h);
                }
                else
                {
                    sc.Qmax_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, sc.Emax_kW);
                    if (sc.Ebase_kW == 0)
                        sc.Ebase_kW = Units.Convert(units.ECubicMetersPerHour, units.EKiloWatt, sc.Qbase_m3h);
                    else
                        sc.Qbase_m3h = Units.Convert(units.EKiloWatt, units.ECubicMetersPerHour, sc.Ebase_kW);
                }
            }
            else
            {
                sc.Emax_kW = 0;
                sc.Ebase_kW = 0;
            }
        }
    }
}
