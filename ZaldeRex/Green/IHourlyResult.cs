using System;

namespace ZaldeRex.Green
{
    /// <summary>
    /// Result per hour in the year.
    /// The temperature expresses the averaging temperature up to the current hour.
    /// </summary>
    public interface IHourlyResult
    {
        /// <summary>
        /// Temperature [Celsius]
        /// </summary>
        double Temp_Celsius { get; set; }

        /// <summary>
        /// Holds the full set of sub-grid results for this one hour.
        /// </summary>
        ISubGridResult HourlyData { get; set; }

        DateTime TimeStamp { get; set; }

        /// <summary>
        /// How long the buffered gas can last, alongside the Qbuffer_m3 volume.
        /// </summary>
        TimeSpan Tbuffer { get; set; }

        double TempMax_Celsius { get; set; }
        double TempMin_Celsius { get; set; }
        /// <summary>
        /// Tells whether this hour reached a balanced state.
        /// </summary>
        bool Equilibrium { get; set; }
        double Qbuffer_m3 { get; set; }
    }
}
