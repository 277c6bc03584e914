/*
 * Builds the IEnergyConverter for an ordered pair of energy scales. Watt and GigaJoulePerHour at
 * either end are handled first: recursive calls swap them for KiloWatt or MegaJoulePerHour and
 * wrap the result in a ScaledConverter. The six remaining scales are matched in a nested switch
 * that returns one concrete converter per ordered pair. Only converters that involve cubic metres
 * are given gcv. A pair of equal base scales, and any scale value that is not listed, ends in a
 * NoConversionConverter instead of an exception.
 */
using ConversionLibrary.Energy.Converters;

namespace ConversionLibrary.Energy
{
    public static class EnergyConverterFactory
    {
        /// <summary>
        /// gcv is passed unchanged into every recursive call and is not checked here; converters
        /// that divide by it return infinity or NaN when it is zero.
        /// </summary>
        public static IEnergyConverter CreateConvertor(EnergyScale from, EnergyScale to, double gcv)
        {
            // Watt and GigaJoulePerHour go through KiloWatt and MegaJoulePerHour.
            if (from == EnergyScale.Watt)
                return new ScaledConverter(0.001, CreateConvertor(EnergyScale.KiloWatt, to, gcv), 1.0);
            // As in the Watt branch, the factor matches the unit ratio: 1 GJ/h is 1000 MJ/h, just
            // as 1 W is 0.001 kW.
            if (from == EnergyScale.GigaJoulePerHour)
                return new ScaledConverter(1000.0, CreateConvertor(EnergyScale.MegaJoulePerHour, to, gcv), 1.0);
            // The from checks run first, so when both ends are Watt or GigaJoulePerHour the outer
            // call replaces the from end and the recursive call replaces the to end. Each call
            // removes one such end, so nesting stops at two wrappers. Watt to GigaJoulePerHour
            // traces to Scaled(0.001, Scaled(1.0, KiloWattToMegaJoulePerHour, 0.001), 1.0).
            if (to == EnergyScale.Watt)
                return new ScaledConverter(1.0, CreateConvertor(from, EnergyScale.KiloWatt, gcv), 1000.0);
            // On the result side the ratio runs the other way: 1 MJ/h is 0.001 GJ/h, just as 1 kW
            // is 1000 W.
            if (to == EnergyScale.GigaJoulePerHour)
                return new ScaledConverter(1.0, CreateConvertor(from, EnergyScale.MegaJoulePerHour, gcv), 0.001);

            // From here both ends are base scales or unlisted values. EnergyScale aliases share
            // their values with these members, so kW, kWh and SCALE_KWH reach the KiloWatt case,
            // and M3, m3h and Unit reach CubicMetersPerHour.
            switch (from)
            {

                // Each inner switch lists the five other base scales, so the same scale on both
                // ends falls to that switch's default.
                case EnergyScale.KiloWatt:
                    {
                        switch (to)
                        {
                            case EnergyScale.MegaJoulePerHour:
                                // Both ends are energy rates, so no gcv is needed: the converter
                                // only multiplies by 3.6.
                                return new KiloWattToMegaJoulePerHourConverter();
                            case EnergyScale.CubicMetersPerHour:
                                // Only targets in cubic metres take gcv, since only they turn
                                // energy into volume.
                                return new KiloWattToCubicMetersPerHourConverter(gcv);
                            case EnergyScale.KiloWattHourPerDay:
                                return new KiloWattToKiloWattHourPerDayConverter();
                            case EnergyScale.KiloWattHourPerYear:
                                return new KiloWattToKiloWattHourPerYearConverter();
                            case EnergyScale.CubicMetersPerYear:
                                return new KiloWattToCubicMetersPerYearConverter(gcv);
                            // Reached for KiloWatt to KiloWatt, where returning the input
                            // unchanged is exact, and for any to value not listed above.
                            default:
                                return new NoConversionConverter();
                        }
                    }
                case EnergyScale.MegaJoulePerHour:
                    {
                        switch (to)
                        {
                            case EnergyScale.KiloWatt:
                                return new MegaJoulePerHourToKiloWattConverter();
                            case EnergyScale.CubicMetersPerHour:
                                return new MegaJoulePerHourToCubicMetersPerHourConverter(gcv);
                            case EnergyScale.KiloWattHourPerDay:
                                return new MegaJoulePerHourToKiloWattHourPerDayConverter();
                            case EnergyScale.KiloWattHourPerYear:
                                return new MegaJoulePerHourToKiloWattHourPerYearConverter();
                            case EnergyScale.CubicMetersPerYear:
                                return new MegaJoulePerHourToCubicMetersPerYearConverter(gcv);
                            default:
                                return new NoConversionConverter();
                        }
                    }
                case EnergyScale.CubicMetersPerHour:
                    {
                        switch (to)
                        {
                            case EnergyScale.KiloWatt:
                                return new CubicMetersPerHourToKiloWattConverter(gcv);
                            case EnergyScale.MegaJoulePerHour:
                                return new CubicMetersPerHourToMegaJoulePerHourConverter(gcv);
                            case EnergyScale.KiloWattHourPerDay:
                                return new CubicMetersPerHourToKiloWattHourPerDayConverter(gcv);
                            case EnergyScale.KiloWattHourPerYear:
                                return new CubicMetersPerHourToKiloWattHourPerYearConverter(gcv);
                            case EnergyScale.CubicMetersPerYear:
                                // Going from one volume rate to another needs no gcv; the
                                // converter only rescales time by 24 × 365.
                                return new CubicMetersPerHourToCubicMetersPerYearConverter();
                            default:
                                return new NoConversionConverter();
                        }
                    }
                case EnergyScale.CubicMetersPerYear:
                    {
                        switch (to)
                        {
                            case EnergyScale.KiloWatt:
                                return new CubicMetersPerYearToKiloWattConverter(gcv);
                            case EnergyScale.MegaJoulePerHour:
                                return new CubicMetersPerYearToMegaJoulePerHourConverter(gcv);
                            case EnergyScale.KiloWattHourPerDay:
                                return new CubicMetersPerYearToKiloWattHourPerDayConverter(gcv);
                            case EnergyScale.KiloWattHourPerYear:
                                return new CubicMetersPerYearToKiloWattHourPerYearConverter(gcv);
                            case EnergyScale.CubicMetersPerHour:
                                return new CubicMetersPerYearToCubicMetersPerHourConverter();
                            default:
                                return new NoConversionConverter();
                        }
                    }
                case EnergyScale.KiloWattHourPerDay:
                    {
                        switch (to)
                        {
                            case EnergyScale.KiloWatt:
                                return new KiloWattHourPerDayToKiloWattConverter();
                            case EnergyScale.MegaJoulePerHour:
                                return new KiloWattHourPerDayToMegaJoulePerHourConverter();
                            case EnergyScale.CubicMetersPerHour:
                                return new KiloWattHourPerDayToCubicMetersPerHourConverter(gcv);
                            case EnergyScale.KiloWattHourPerYear:
                                // Going from daily to yearly kWh is a plain multiplication by 365,
                                // so gcv is left out.
                                return new KiloWattHourPerDayToKiloWattHourPerYearConverter();
                            case EnergyScale.CubicMetersPerYear:
                                return new KiloWattHourPerDayToCubicMetersPerYearConverter(gcv);
                            default:
                                return new NoConversionConverter();
                        }

                    }
                case EnergyScale.KiloWattHourPerYear:
                    {
                        switch (to)
                        {
                            case EnergyScale.KiloWatt:
                                return new KiloWattHourPerYearToKiloWattConverter();
                            case EnergyScale.MegaJoulePerHour:
                                return new KiloWattHourPerYearToMegaJoulePerHourConverter();
                            case EnergyScale.KiloWattHourPerDay:
                                return new KiloWattHourPerYearToKiloWattHourPerDayConverter();
                            case EnergyScale.CubicMetersPerHour:
                                return new KiloWattHourPerYearToCubicMetersPerHourConverter(gcv);
                            case EnergyScale.CubicMetersPerYear:
                                return new KiloWattHourPerYearToCubicMetersPerYearConverter(gcv);
                            default:
                                return new NoConversionConverter();
                        }
                    }
                // Catches any from value outside the six base scales; Watt and GigaJoulePerHour
                // never get here because the checks above return first.
                default:
                    return new NoConversionConverter();
            }
        }
    }
}
