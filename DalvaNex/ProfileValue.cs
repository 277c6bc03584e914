/*
 * Holds one profile sample: three numeric values with a timestamp kept in both UTC and local time.
 * Setting dateUTC derives dateLET, so the two stay paired. Clone and CopyTo duplicate every field,
 * and because all fields are value types, copies share nothing.
 */
using System;

namespace DalvaNex
{
    public class ProfileValue
    {
        private double _rer;
        public double rer
        {
            get
            {
                return _rer;
            }
            set
            {
                _rer = value;
            }
        }

        private double _tst;
        public double tst
        {
            get
            {
                return _tst;
            }
            set
            {
                _tst = value;
            }
        }

        private double _top;
        public double top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }

        private DateTime _dateUTC;
        public DateTime dateUTC
        {
            get
            {
                return _dateUTC;
            }
            set
            {
                _dateUTC = value;
                // ToLocalTime uses the machine's time zone. A value of kind Unspecified is treated
                // as UTC, and a Local value comes back unchanged.
                _dateLET = value.ToLocalTime();
            }
        }

        private DateTime _dateLET;
        public DateTime dateLET
        {
            get { return _dateLET; }
        }

        public ProfileValue Clone()
        {
            return (ProfileValue)MemberwiseClone();
        }

        public void CopyTo(ProfileValue destination)
        {
            // The stored local time is copied as is rather than recomputed, so the destination
            // keeps the source's pair even under a different time zone.
            destination._dateLET = _dateLET;
            destination._dateUTC = _dateUTC;
            destination._rer = _rer;
            destination._top = _top;
            destination._tst = _tst;
        }
    }
}
