using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    /// <summary>
    /// Represents a day of a 'day speci profile'
    /// </summary>
    public class ProfileDay
    {
        public int Idx;
        /// <summary>
        /// Day ID attribute : this is, normally, the day of year as Int
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Set of 24 hours associated to the day. The hour with zero index(the first) is by conveniance the 23rd hour of the previous day
        /// </summary>
        public List<ProfileHour> Hours { get { return _Hours; } }
        /// <summary>
        /// Only the capacity is 24; the list starts empty and the constructor adds the hours.
        /// </summary>
        List<ProfileHour> _Hours = new List<ProfileHour > (24);

        /// <summary>
        /// Returns the instance itself, so that it can be used as a binding source.
        /// </summary>
        public ProfileDay This
        {
            get { return this; }
        }
        /// <summary>
        /// Returns a string containing the day 'Id'
        /// </summary>
        public override string ToString()
        {
            return Id;
        }
        /// <summary>
        /// Calculate and returns the maximum of the sfmax values of the 24 hours belonging to the Day
        /// </summary>
        public double SfMax { get { return Hours.Max(h => h.Sfmax); } }

        /// <summary>
        /// Creation of a day and of its 24 hours. 
        /// </summary>
        public ProfileDay()
        {
            Id = "new day";
            for (int i = 0; i < 24; i++)
            {
                _Hours.Add(new ProfileHour(i) { Sfbase = 0.1, Sfmax = 1, Tmax = new Temperature() { Celsius = 18 }, Tmin = new Temperature() { Celsius = -12 } });
            }
        }
        /// <summary>
        /// Make a copy of the day profile. Usefull when swapping days
        /// </summary>
        /// <returns></returns>
        public ProfileDay Clone()
        {
            // The new day already holds 24 hours with their own Temperature objects, so only
            // values are copied and no Temperature is shared.
            ProfileDay res = new ProfileDay();

            res.Id = this.Id;
            int i = 0; 
            foreach (ProfileHour Hour in res._Hours)
            {
                // Assumes this day still has at least 24 hours, otherwise the indexer throws.
                Hour.Sfbase = _Hours[i].Sfbase;
                Hour.Sfmax = _Hours[i].Sfmax;
                // Copying through Kelvin moves the value without replacing the clone's Temperature
                // instance.
                Hour.Tmax.Kelvin = _Hours[i].Tmax.Kelvin;
                Hour.Tmin.Kelvin = _Hours[i].Tmin.Kelvin;
                i++;
            }
            return res;
        }         
    }
}
