/*
 * Defines two plain settings holders: a name/value pair and a set of profile calculation options.
 * Each option is a public read/write property over a private field, and the peak hour is 6 and the
 * interval 1 until assigned.
 */
using System;
using System.Xml.Serialization;

namespace DalvaNex {
    public class Language {
        
        public string Name { get; set; }

        public string Value { get; set; }
    }
    
    public class ProfileSettings {

        public DateTime Start {
            get { return _start; }
            set { _start = value; }
        }

        public DateTime End {
            get { return _end; }
            set { _end = value; }
        }

        public bool UsePeakHour {
            get { return _usePeakHour; }
            set { _usePeakHour = value; }
        }

        public int PeakHour {
            get { return _peakHour; }
            set { _peakHour = value; }
        }

        public int Interval {
            get { return _interval; }
            set { _interval = value; }
        }

        public bool UseYearTemp {
            get { return _useYearTemp; }
            set { _useYearTemp = value; }
        }

        public bool UseSYC {
            get { return _useSYC; }
            set { _useSYC = value; }
        }

        DateTime _start, _end;
        bool _usePeakHour,_useYearTemp, _useSYC;
        /// <summary>
        /// These defaults apply to every new instance; the two DateTime fields start at
        /// DateTime.MinValue and the three flags at false.
        /// </summary>
        int _peakHour = 6;
        int _interval = 1;
    }
    
}
