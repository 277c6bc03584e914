/*
 * Adds a consumption lookup to ISmallConsumer that prefers the hourly flow profile and otherwise
 * falls back to a temperature-only rate.
 */
using System;
using ZaldeRex;

namespace TelviLia;

public static class SmallConsumerExtension
{
    public static double Consumption(this ISmallConsumer smallConsumer, DateTime dt, double t_Celsius)
    {
        // DateTime.MinValue counts as "no time given".
        if (dt == DateTime.MinValue || smallConsumer.SmallCustomerDefinition.FlowProfile == null)
        {
            return smallConsumer.SmallCustomerDefinition.Q(t_Celsius);
        }

        IProfileHour maxPeakHour = smallConsumer.SmallCustomerDefinition.FlowProfile.MaxPeakHour();

        // A factor of 1 keeps the division below from being by zero.
        double myFactor = (maxPeakHour == null || maxPeakHour.Sfmax == 0) ? 1 : maxPeakHour.Sfmax;

        // For example, Qmax_m3h 10 and Sfmax 2 pass 5 to the profile.
        return ((FlowProfile)smallConsumer.SmallCustomerDefinition.FlowProfile).Q(dt, t_Celsius, 0, smallConsumer.SmallCustomerDefinition.Qmax_m3h / myFactor);
    }
}
