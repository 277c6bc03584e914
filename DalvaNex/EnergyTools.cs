/*
 * Keeps the volume values (m3 per hour and per year) and the energy values (kW and kWh per year)
 * of a subgrid's profile consumers, stations, consumers and small customer definitions consistent
 * with each other. All three methods build their converters from the subgrid's current gas heating
 * value on each call, then walk the same four collections. UpdateEnergyValues treats the volumes
 * as the source and overwrites every energy value, and UpdateConsumptionValues does the reverse.
 * UpdateEnergyValuesAfterImport picks the direction separately for each pair of values.
 */
using ConversionLibrary.Energy;
using System;
using System.Linq;
using System.Text;

namespace DalvaNex
{
    public static class EnergyTools
    {
        /// <summary>
        /// A zero energy value is taken as not loaded, so that pair is filled from its volume. A
        /// nonzero energy value wins and overwrites the imported volume. For example, Peak_E = 0
        /// with m3h = 10 sets Peak_E from 10, while Peak_E = 50 replaces m3h with the volume
        /// converted from 50.
        /// </summary>
        public static void UpdateEnergyValuesAfterImport(SubGrid subGrid)
        {
            // All conversions use the heating value of the selected gas, so it must be set before
            // calling. The factory converts from its first scale to its second; syc and SYC_E are
            // yearly amounts.
            var convertorKwToM3H = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWatt, EnergyScale.CubicMetersPerHour, subGrid.selectedGas.Hi);
            // Yearly amounts need their own converter pair, because they map kWh per year to m3
            // per year rather than kW to m3 per hour.
            var convertorKwToM3S = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWattHourPerYear, EnergyScale.CubicMetersPerYear, subGrid.selectedGas.Hi);
            var convertorM3HtoKw = EnergyConverterFactory.CreateConvertor(EnergyScale.CubicMetersPerHour, EnergyScale.KiloWatt, subGrid.selectedGas.Hi);
            var convertorM3StoKw = EnergyConverterFactory.CreateConvertor(EnergyScale.CubicMetersPerYear, EnergyScale.KiloWattHourPerYear, subGrid.selectedGas.Hi);

            foreach (ProfileConsumer profile in subGrid.ProfileConsumers)
            {
                //Check for the energy values if it is not loaded then update from the m3
                if (profile.Peak_E == 0)
                {
                    profile.Peak_E = convertorM3HtoKw.Convert(profile.PeakConsumption.m3h);
                }
                else
                {
                    profile.PeakConsumption.m3h = convertorKwToM3H.Convert(profile.Peak_E);
                }

                // The yearly pair is decided on its own, so a profile can take its peak from the
                // volume and its yearly amount from the energy value.
                if (profile.SYC_E == 0)
                {
                    profile.SYC_E = convertorM3StoKw.Convert(profile.syc.m3y);
                }
                else
                {
                    profile.syc.m3y = convertorKwToM3S.Convert(profile.SYC_E);
                }
            }

            foreach (Station station in subGrid.Stations)
            {
                // Qmax and Qmin are checked separately, so one station can be filled in opposite
                // directions for its two limits.
                if (station.Qmax_E == 0)
                {
                    station.Qmax_E = convertorM3HtoKw.Convert(station.qmax.m3h);
                }
                else
                {
                    station.qmax.m3h = convertorKwToM3H.Convert(station.Qmax_E);
                }

                if (station.Qmin_E == 0)
                {
                    station.Qmin_E = convertorM3HtoKw.Convert(station.qmin.m3h);
                }
                else
                {
                    station.qmin.m3h = convertorKwToM3H.Convert(station.Qmin_E);
                }
            }

            foreach (Consumer consumer in subGrid.Consumers)
            {
                // Consumers have a single flow pair, decided by whether Q_E is zero.
                if (consumer.Q_E == 0)
                {
                    consumer.Q_E = convertorM3HtoKw.Convert(consumer.q.m3h);
                }
                else
                {
                    consumer.q.m3h = convertorKwToM3H.Convert(consumer.Q_E);
                }
            }

            foreach (SmallCustomerDefinition def in subGrid.smallCustomerDefinitions)
            {
                // Only Qmax_E chooses the direction for both the max and base pairs. With Qmax_E
                // nonzero, qbase is rewritten from Qbase_E even when Qbase_E is zero.
                if (def.Qmax_E == 0)
                {
                    def.Qmax_E = convertorM3HtoKw.Convert(def.qmax.m3h);
                    def.Qbase_E = convertorM3HtoKw.Convert(def.qbase.m3h);
                }
                else
                {
                    def.qmax.m3h = convertorKwToM3H.Convert(def.Qmax_E);
                    def.qbase.m3h = convertorKwToM3H.Convert(def.Qbase_E);
                }
            }
        }

        /// <summary>
        /// The volumes are authoritative here: every energy value is recomputed from them, and any
        /// energy value that was already set is replaced.
        /// </summary>
        public static void UpdateEnergyValues(SubGrid subGrid)
        {
            // Only the volume-to-energy direction is needed, so just two converters are built.
            var convertorM3HtoKw = EnergyConverterFactory.CreateConvertor(EnergyScale.CubicMetersPerHour, EnergyScale.KiloWatt, subGrid.selectedGas.Hi);
            var convertorM3StoKw = EnergyConverterFactory.CreateConvertor(EnergyScale.CubicMetersPerYear, EnergyScale.KiloWattHourPerYear, subGrid.selectedGas.Hi);

            foreach (ProfileConsumer profile in subGrid.ProfileConsumers)
            {
                profile.Peak_E = convertorM3HtoKw.Convert(profile.PeakConsumption.m3h);
                profile.SYC_E = convertorM3StoKw.Convert(profile.syc.m3y);
            }
            // Both station limits are converted from their m3 per hour values with the same hourly
            // converter.
            foreach (Station station in subGrid.Stations)
            {
                station.Qmax_E = convertorM3HtoKw.Convert(station.qmax.m3h);
                station.Qmin_E = convertorM3HtoKw.Convert(station.qmin.m3h);
            }
            foreach (Consumer consumer in subGrid.Consumers)
            {
                consumer.Q_E = convertorM3HtoKw.Convert(consumer.q.m3h);
            }
            // Base and max flows of a small customer definition both use the hourly converter.
            foreach (SmallCustomerDefinition def in subGrid.smallCustomerDefinitions)
            {
                def.Qmax_E = convertorM3HtoKw.Convert(def.qmax.m3h);
                def.Qbase_E = convertorM3HtoKw.Convert(def.qbase.m3h);
            }
        }

        /// <summary>
        /// The energy values are authoritative here: each volume is recomputed from its energy
        /// value. A zero energy value therefore overwrites the volume with the converted zero.
        /// </summary>
        public static void UpdateConsumptionValues(SubGrid subGrid)
        {
            // This is the mirror of the converters in UpdateEnergyValues, using the same heating
            // value, so running one method after the other maps values back through inverse
            // conversions.
            var convertorKwToM3H = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWatt, EnergyScale.CubicMetersPerHour, subGrid.selectedGas.Hi);
            var convertorKwToM3S = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWattHourPerYear, EnergyScale.CubicMetersPerYear, subGrid.selectedGas.Hi);

            foreach (ProfileConsumer profile in subGrid.ProfileConsumers)
            {
                profile.PeakConsumption.m3h = convertorKwToM3H.Convert(profile.Peak_E);
                profile.syc.m3y = convertorKwToM3S.Convert(profile.SYC_E);
            }
            foreach (Station station in subGrid.Stations)
            {
                station.qmax.m3h = convertorKwToM3H.Convert(station.Qmax_E);
                station.qmin.m3h = convertorKwToM3H.Convert(station.Qmin_E);
            }
            foreach (Consumer consumer in subGrid.Consumers)
            {
                consumer.q.m3h = convertorKwToM3H.Convert(consumer.Q_E);
            }
            // Definitions get both their qmax and qbase volumes replaced, with no check for zero.
            foreach (SmallCustomerDefinition def in subGrid.smallCustomerDefinitions)
            {
                def.qmax.m3h = convertorKwToM3H.Convert(def.Qmax_E);
                def.qbase.m3h = convertorKwToM3H.Convert(def.Qbase_E);
            }
        }
    }
}
