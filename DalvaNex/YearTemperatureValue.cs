using System;

namespace DalvaNex
{
    /// <summary>
    /// Represents a temperature value at a given date (including time) 
    /// </summary>
    public class YearTemperatureValue
    {
        /// <summary>
        /// date and time (UTC) (.net DateTime)
        /// </summary>
        DateTime _utc;
        /// <summary>
        /// date and time (UTC)
        /// </summary>
        public DateTime UTC { get { return _utc; } set { _utc = value; } }

        /// <summary>
        /// a temperature at an elementary time step
        /// </summary>
        Temperature _temperature = new Temperature();
        /// <summary>
        /// the temperature at this time step
        /// </summary>
        public Temperature Temperature
        {
            get { return _temperature; }
            // Stores the given reference, so later changes through TemperatureByCelsius reach
            // every holder of it; null makes that property throw.
            set { _temperature = value;}
        }
        /// <summary>
        /// temperature as a number in °C (double)
        /// </summary>
        public double TemperatureByCelsius
        {
            get { return _temperature.Celsius; }
            // Writes into the existing Temperature object rather than replacing it.
            set { _temperature.Celsius = value; }
        }
        /// <summary>
        /// returns a clone of the instance
        /// </summary>
        /// <returns></returns>
        public YearTemperatureValue Clone()
        {
            // MemberwiseClone copies the _temperature reference, so the clone and the original
            // share one Temperature.
            return (YearTemperatureValue)MemberwiseClone();
        }
    }
}
