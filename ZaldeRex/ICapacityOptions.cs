using System;
using System.Runtime.CompilerServices;

namespace ZaldeRex
{
    /// <summary>
    /// Switches and tolerances for the capacity calculation; the lengths are in metres and the
    /// accuracy is in Pa.
    /// </summary>
    public interface ICapacityOptions
    {
        bool UseAllSubgrids { get; set; }

        bool UseHeight { get; set; }
        /// <summary>
        /// Reference height to compensate with (m)
        /// </summary>
        double RefHeight_m { get; set; }

        bool UseRegulators { get; set; }

        bool UseStationLimits { get; set; }

        bool UseProjected { get; set; }

        bool UseExternalDemand { get; set; }

        bool UseExternalPressure { get; set; }

        /// <summary>
        /// Day temperature to use for factor calculations (˚C)
        /// </summary>
        double DayTemperature_Celsius { get; set; }

        /// <summary>
        /// Gas temperature to use for gas density calculations (˚C)
        /// </summary>
        double GasTemperature_Celsius { get; set; }

        /// <summary>
        /// Default gas
        /// </summary>
        IGas DefaultGas { get; set; }

        /// <summary>
        /// Accuracy for the bisection algorithm
        /// Required accuracy for the pressure, when to consider two pressure values as equal (Pa)
        /// </summary>
        double Accuracy { get; set; }

        /// <summary>
        /// Position tolerance for linking profile consumers to the grid (m)
        /// </summary>
        double ProfileTolerance_m { get; set; }

        /// <summary>
        /// Position tolerance for matching pipes at their endpoint (m).
        /// </summary>
        double ConnectivityTolerance_m { get; set; }

        /// <summary>
        /// Used co-ordinate system of the grid
        /// </summary>
        eCoordinateSystem CS { get; set; }

        /// <summary>
        /// Time the calculation is evaluated for.
        /// </summary>
        DateTime DateTime { get; set; }
    }


}
