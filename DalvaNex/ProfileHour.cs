/*
 * Holds one hour's factor parameters and turns a temperature into a factor by interpolating
 * between a base and a maximum value across a temperature band. Instances start zeroed for a given
 * hour and can be copied under another hour.
 */
using System;
using System.Linq;

namespace DalvaNex
{
    public class ProfileHour
    {
        private int _Hr;
        public int Hr
        {
            get { return _Hr; }
        }
        public double Hrh
        {
            // Midpoint of the hour, so hour 7 gives 7.5.
            get { return Hr + 0.5; }
        }
        private double _Sfmax;
        public double Sfmax
        {
            get { return _Sfmax; }
            set { _Sfmax = value; }
        }
        private double _Sfbase;
        public double Sfbase
        {
            get { return _Sfbase; }
            set { _Sfbase = value; }
        }

        private Temperature _Tmin;
        public Temperature Tmin
        {
            get { return _Tmin; }
            set { _Tmin = value; }
        }
        private Temperature _Tmax;
        public Temperature Tmax
        {
            get { return _Tmax; }
            set { _Tmax = value; }
        }

        public double TminAsCelsius
        {
            get { return Tmin.Celsius; }
        }
        public double TmaxAsCelsius
        {
            get { return Tmax.Celsius; }
        }
        
      
        /// <summary>
        /// The clamped ratio is 1 at or below Tmin and 0 at or above Tmax. With Tmin 263.15 K, Tmax
        /// 283.15 K and T 273.15 K it is 0.5, so Sfbase 1 and Sfmax 3 give 2.
        /// </summary>
        public double Sf(Temperature T)
        {
            return Sfbase + (Sfmax - Sfbase) * Math.Max(0d,Math.Min(1d, (Tmax.Kelvin - T.Kelvin) / (Tmax.Kelvin - Tmin.Kelvin)));
        }


        /// <summary>
        /// Sf divides by Tmax minus Tmin, so both must be set to different values before use.
        /// </summary>
        public ProfileHour(int h)
        {
            _Hr = h;
            _Sfbase = 0.0;
            _Sfmax = 0.0;
            _Tmax = new Temperature() { Kelvin = 0.0 };
            _Tmin = new Temperature() { Kelvin = 0.0 };
        }

        public ProfileHour Clone()
        {
            return Clone(0);
        }
        /// <summary>
        /// Takes the hour from i rather than from this instance, and calls Clone on each
        /// Temperature.
        /// </summary>
        public ProfileHour Clone(int i)
        {
            return new ProfileHour(i)
            {
                _Sfbase = _Sfbase,
                _Sfmax = _Sfmax,
                _Tmax = _Tmax.Clone(),
                _Tmin = _Tmin.Clone()
            };
        }
    
    }
}
