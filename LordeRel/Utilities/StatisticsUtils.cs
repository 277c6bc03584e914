using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeRel.Utilities
{
    static class StatisticsUtils
    {
        /// <summary>
        /// Calculate the standard deviation of a list
        /// </summary>
        /// <param name="values">the input list (a Generic list)</param>
        /// <returns>standard dev as a double</returns>
        internal static double StDeviation (IList<double> values)
        {
           // An empty list returns 0 instead of letting Average throw.
           if (values.Count() > 0)
           {
               double avg = values.Average ();
        
               // Standard Deviation = Square root of the variance.
               return Math.Sqrt (values.Select (val => (val - avg) * (val - avg)).Sum () / values.Count ());
           }
         
           return 0.0;
        }

        /// <summary>
        /// calculate the average for a list
        /// </summary>
        /// <param name="values">input list</param>
        /// <param name="StDev">ref value to house the standard deviation</param>
        /// <param name="lowerlimit95">ref value for the lower limit of the 95th percentile</param>
        /// <param name="upperlimit95">ref value for the upper lower limit of the 95th percentile</param>
        /// <returns>the average</returns>
        internal static double Average(IReadOnlyList<double> values, out double StDev, out double lowerlimit95, out double upperlimit95)
        {
            double avg = 0d;
            StDev = 0d;
            double sd;

            // An empty list gives average 0 and both limits 0.
            if (values.Count > 0)
            {
                avg = values.Average();

                // Variance
                double variance = values.Select(val => (val - avg) * (val - avg)).Sum();

                // Standard Deviation = Square root of the variance.
                StDev = (values.Count > 0) ? Math.Sqrt(variance / values.Count) : 0; // never messed up by one point
            }

            // Standard Deviation = Square root of the variance.
            sd = (StDev != 0) ? StDev : StDev = 0.025 * avg; // 2.5 % assumed min. uncertainty if unknown

            // These are mean ± 2 standard deviations, which covers about 95 % under a normal
            // distribution.
            lowerlimit95 = avg - 2 * sd;
            upperlimit95 = avg + 2 * sd;
            return avg;
        }

        /// <summary>
        /// calculate average for a list
        /// </summary>
        /// <param name="values">the load values</param>
        /// <param name="StDev">the stddev</param>
        /// <param name="lowerlimit95">the low 95th limit</param>
        /// <param name="upperlimit95">the upper 95th limit</param>
        /// <returns></returns>
        internal static double Average(IList<int> values, out double StDev, out double lowerlimit95, out double upperlimit95)
        {
            double avg = 0d;
            StDev = 0d;

            if (values.Count > 0)
            {
                avg = values.Average();

                // Variance
                double variance = values.Select(val => (val - avg) * (val - avg)).Sum();

                // Standard Dev = Square root of the variance.
                StDev = (values.Count > 0) ? Math.Sqrt(variance / values.Count) : 0; // never messed up by one point
            }

            // Unlike the double overload, the limits here are only ±1 standard deviation and a
            // zero spread gets no minimum, so a single value gives equal limits.
            lowerlimit95 = avg - StDev;
            upperlimit95 = avg + StDev;
            return avg;

        }
    }
}
