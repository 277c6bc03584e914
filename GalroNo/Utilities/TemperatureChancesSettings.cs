/*
 * Persists a 24-hour temperature distribution, a mean and a sigma in Celsius for each hour, to
 * application settings as one string and reads it back. Save stores the name together with the
 * string produced by Serialize. Load parses that string and falls back to the default set whenever
 * it is blank or malformed.
 */
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model.IreneGreen;
using GalroNo.Properties;
using System.Collections.Concurrent;
using System.Globalization;

namespace GalroNo.Utilities;

internal static class TemperatureChancesSettings
{
    /// <summary>
    /// Format: hours joined by |, each written as mean;sigma in invariant culture, e.g.
    /// 12.5;3|11;2.75|… for hours 0 to 23.
    /// </summary>
    private const char HourSeparator = '|';
    private const char ValueSeparator = ';';

    internal static ITemperatureChances Load()
    {
        string serializedTemperatureChances = Settings.Default.GreenTemperatureChances;

        if (string.IsNullOrWhiteSpace(serializedTemperatureChances))
        {
            return TemperatureChancesBuilder.CreateDefault().Build();
        }

        string[] hourlyValues = serializedTemperatureChances.Split(HourSeparator);

        // Anything other than exactly 24 hour entries is treated as corrupt and replaced by the
        // default set.
        if (hourlyValues.Length != 24)
        {
            return TemperatureChancesBuilder.CreateDefault().Build();
        }

        ConcurrentDictionary<int, IHourTemperatureChance> temperatureChances = new();

        for (int hour = 0; hour < hourlyValues.Length; hour++)
        {
            string[] values = hourlyValues[hour].Split(ValueSeparator);

            // A single bad hour discards every hour parsed so far and returns the default, so Load
            // never returns partial data.
            if (values.Length != 2 ||
                !double.TryParse(
                    values[0],
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out double mean) ||
                !double.TryParse(
                    values[1],
                    NumberStyles.Float,
                    CultureInfo.InvariantCulture,
                    out double sigma))
            {
                return TemperatureChancesBuilder.CreateDefault().Build();
            }

            temperatureChances[hour] = new HourTemperatureChance()
            {
                Hour = hour,
                Mean_Celsius = mean,
                Sigma_Celsius = sigma
            };
        }

        // The stored name is applied only on this successful path; the default fallbacks ignore
        // it.
        return TemperatureChancesBuilder
            .CreateEmpty()
            .WithName(Settings.Default.GreenTemperatureChancesName)
            .WithTemperatureChances(temperatureChances)
            .Build();
    }

    internal static void Save(ITemperatureChances temperatureChances)
    {
        Settings.Default.GreenTemperatureChancesName = temperatureChances.Name;
        Settings.Default.GreenTemperatureChances = Serialize(temperatureChances);
    }

    private static string Serialize(ITemperatureChances temperatureChances)
    {
        IEnumerable<string> hourlyValues = Enumerable.Range(0, 24)
            .Select(hour =>
            {
                // A missing hour is written as an empty entry, which keeps 24 entries but makes
                // that entry fail to split into two values, so Load falls back to the default.
                if (!temperatureChances.Chances.TryGetValue(hour, out IHourTemperatureChance? chance))
                {
                    return string.Empty;
                }

                return $"{chance.Mean_Celsius.ToString(CultureInfo.InvariantCulture)}" +
                       $"{ValueSeparator}" +
                       $"{chance.Sigma_Celsius.ToString(CultureInfo.InvariantCulture)}";
            });

        return string.Join(HourSeparator.ToString(), hourlyValues);
    }
}
