using ZaldeRex;
using System;
using System.Linq;

namespace TelviLia
{
    /// <summary>
    /// Flow profile that scales consumption from either day/hour tables (UseDays) or timed profile
    /// values.
    /// </summary>
    public class FlowProfile : Profile, IProfile
    {
        /// <summary>
        /// Matching window in minutes: a profile value matches when it lies less than 29 minutes
        /// before or after the requested time, which fits values about an hour apart.
        /// </summary>
        private const int minuteTreshold = 29;

        /// <summary>
        /// Cache of the last match; it shortcuts repeated lookups in the same step. GetByLET and
        /// FindByUTC share it, each checking it with its own time field.
        /// </summary>
        private IProfileValue? _mostrecent = null;

        /// <example>
        /// If ((dt.DayOfYear - 1) % Days.Count) = 1 then scaling factor SF=(Sh * ((1 – Mix) * ST + Mix * SN))
        /// </example>
        /// <summary>
        /// Returns the scaling factor.
        /// This method is now obsolete, instead select UseDays = false
        /// </summary>
        /// <param name="dt">This DateTime object provides information about the weeknumber, dayofweek and the hour.</param>
        /// <param name="t_Celsius">The actuel temperature</param>
        /// <returns>The scaling factor</returns>
        public override double Sf(DateTime dt, double t_Celsius)
        {
            //SfBase must return 0 if we are outside the definition of the profiles
            // This can happen if the calculated sc is bigger than sh.
            // This most often happens under really cold ambient temperature.
            // Modelica model scales by sh because sfBase might never be bigger than sh. 
            return Days[(dt.DayOfYear - 1) % Days.Count].Hours[dt.Hour].Sf(t_Celsius);
        }

        /// <summary>
        /// The modelica equations using factor 2.93071 (3412.00/3600.00)
        /// should be:
        /// <code>
        /// qTop = qPeak/inverseFactor*SEnd.Sf(now,SInit.T),
        /// where qPeak=qYSC*1000/inverseFactor/8760.00
        /// </code>
        /// If UseDays is true:
        /// Q = Sf(dt, t_Celsius)*qsyc_m3y = Sf(dt, t_Celsius)*qPeak_m3h/inverseFactor*1000.00*1.00/8760.00
        /// where:
        /// qsyc_m3y = qPeak_m3h/inverseFactor*1000.00*1.00/8760.00 <- qsyc = qpeak/0.54*1000.00*1.00/8760.00
        /// else:
        /// Q = (top + Max(0, tst - T)*rer)*qsyc_m3hfactor = (top + Max(0, tst - T)*rer)*qpeak_m3h*0.54
        /// where:
        /// qsyc_m3hfactor = qpeak_m3h*0.54
        /// </summary>
        /// <param name="dt">A DateTime object (now).</param>
        /// <param name="t_Celsius">We need the temperature to compute the power.</param>
        /// <param name="qsyc_m3y">The yearly consumption, used when qpeak_m3h is 0.</param>
        /// <param name="qpeak_m3h">The peak flow; 0 when the yearly consumption is to be used.</param>
        /// <returns>Produced power in kW.</returns>
        public double Q(DateTime dt, double t_Celsius, double qsyc_m3y, double qpeak_m3h)
        {
            // Stays 0 when no timed profile value matches dt.
            double rv = 0.0;
            if (UseDays)
            {
                // Normal method for Daily & Hourly profiles (without geometric profile values):
                // m3h -> kW -> gJ -> m3h: multiplication factors will take the factor 3412.00/3600.00
                // => 3412.00/3600.00 * 3600.00 * 1/3412.00 * 1: 3412.00 & 3600.00 cancel out
                if (qpeak_m3h == 0.0)
                {
                    // Yearly consumption is divided by InverseFactor; the peak-flow branch applies
                    // Sf directly.
                    rv = (Sf(dt, t_Celsius) * qsyc_m3y) / InverseFactor;
                }
                else
                {
                    rv = Sf(dt, t_Celsius) * qpeak_m3h;
                }
            }
            else
            {
                // Alternative method when profile values are specified.
                // Can only be used when modelica compatibility with this sort of files
                // is not an issue.
                var pfv = FindByUTC(dt);
                if (pfv != null)
                {
                    // Base flow plus a heating part, linear below tst: with top 0.2, tst 18, rer
                    // 0.05 at 8 °C, qp = 0.2 + 10·0.05 = 0.7.
                    double qp = pfv.top + Math.Max(0.0, pfv.tst - t_Celsius) * pfv.rer;
                    // Normal method for Daily & Hourly profiles (without geometric profile values):
                    // m3h -> kW -> gJ -> m3h: multiplication factors will take the factor 3412.00/3600.00
                    // => 3412.00/3600.00 * 3600.00 * 1/3412.00 * 1: 3412.00 & 3600.00 cancel out
                    if (qpeak_m3h == 0.0)
                    {
                        rv = qp * qsyc_m3y;
                    }
                    else
                    {
                        // Peak flow is multiplied by InverseFactor, while the UseDays branch
                        // divides by it for yearly consumption.
                        rv = qp * qpeak_m3h * InverseFactor;
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns a flow profile by using the DateTime dt parameter as the LocalExactTime datetime.
        /// 
        /// The single profile value whose LocalExactTime lies within the minute threshold of
        /// DateTime dt is returned, or null when there is none.
        /// </summary>
        /// <param name="dt">The datetime used as reference.</param>
        /// <returns>The FlowProfileValue struct.</returns>
        public IProfileValue? GetByLET(DateTime dt)
        {
            // This is a linear search algorithm of complexity O(n).

            if (_mostrecent != null)
            {
                // Duration makes the check symmetric; values before or after dt both match.
                var val = (dt - _mostrecent.dateLET).Duration();
                if (val.TotalMinutes < minuteTreshold)
                {
                    return _mostrecent;
                }
            }

            // SingleOrDefault throws if two values fall within the window, so profile values must
            // be spaced at least 58 minutes apart.
            IProfileValue? selectedFlowProfileValue = (from profileSteps
                                        in ProfileValues
                                       where (dt - profileSteps.dateLET).Duration().TotalMinutes < minuteTreshold
                                       select profileSteps).SingleOrDefault();
            if (selectedFlowProfileValue != null)
            {
                _mostrecent = selectedFlowProfileValue;
            }

            return selectedFlowProfileValue;
        }

        /// <summary>
        /// Returns a flow profile by using the DateTime dt parameter as the UTC datetime.
        /// 
        /// The single profile value whose UTC time lies within the minute threshold of
        /// DateTime dt is returned, or null when there is none.
        /// </summary>
        /// <param name="dt">The datetime used as reference.</param>
        /// <returns>The FlowProfileValue struct.</returns>
        public IProfileValue? FindByUTC(DateTime dt)
        {
            // This is a linear search algorithm of complexity O(n).

            if (_mostrecent != null)
            {
                var val = (dt - _mostrecent.dateUTC).Duration();
                if (val.TotalMinutes < minuteTreshold)
                {
                    return _mostrecent;
                }
            }

            IProfileValue? selectedFlowProfileValue = (from profileSteps
                                        in ProfileValues
                                       where (dt - profileSteps.dateUTC).Duration().TotalMinutes < minuteTreshold
                                       select profileSteps).SingleOrDefault();
            if (selectedFlowProfileValue != null)
            {
                _mostrecent = selectedFlowProfileValue;
            }

            return selectedFlowProfileValue;
        }

        /// <summary>
        /// This method deep clones a FlowProfile.
        /// Remember that all underlying objects must be deep cloned.
        /// </summary>
        /// <param name="parent">The parent is required when this method is called.</param>
        /// <returns>A copy of this, IProfile.</returns>
        public override IProfile DeepClone(ISubGrid parent)
        {
            // MemberwiseClone shares reference fields; the Copy calls below replace the day and
            // profile collections so the clone can be changed on its own. _mostrecent still points
            // to the source's value.
            FlowProfile clone = (FlowProfile)MemberwiseClone();
            // Overwrite all properties.
            clone.Parent = parent;
            CopyDays(clone);
            CopyDayDefinitions(clone);
            CopyProfileValues(clone);
            // Must return clone as IProfile.
            return clone;
        }
    }
}
