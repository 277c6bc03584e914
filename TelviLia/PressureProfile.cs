using ZaldeRex;
using System;

namespace TelviLia
{
    /// <summary>
    /// Pressure profile that selects the scaling factor from the day/hour tables.
    /// </summary>
    public class PressureProfile : Profile, IProfile
    {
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
        /// This method deep clones a PressureProfile.
        /// Remember that all underlying objects must be deep cloned.
        /// </summary>
        /// <param name="parent">The parent is required when this method is called.</param>
        /// <returns>A copy of this, IProfile.</returns>
        public override IProfile DeepClone(ISubGrid parent)
        {
            // The Copy calls replace the collections MemberwiseClone would otherwise share with
            // the source.
            PressureProfile clone = (PressureProfile)MemberwiseClone();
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
