/*
 * Holds design settings as plain get/set properties. Setters store what they are given without
 * checks, and the defaults come from the field initializers when an instance is created.
 */
using DalvaNex.Properties;

namespace DalvaNex
{
    public class DesignOptions
    {       
        /// <summary>
        /// DesignTemperature starts at -12 Celsius until a caller replaces it.
        /// </summary>
        private Temperature _designtemperature = new Temperature { Celsius = -12 };

        /// <summary>
        /// The NminOne temperature and flow below both start at zero.
        /// </summary>
        private Temperature _nminonetemperature = new Temperature { Celsius = 0 };

        private Flow _nminoneflow = new Flow { m3h = 0 };

        /// <summary>
        /// Starts at 1, and the setter accepts any int, including zero or negatives.
        /// </summary>
        private int _maxfirst = 1;

        private bool _initsmall = true;

        /// <summary>
        /// Starts false, unlike _initsmall above, which starts true.
        /// </summary>
        private bool _nminone;

        public Temperature DesignTemperature
        {
            get
            {
                return _designtemperature;
            }
            set
            {
                _designtemperature = value;
            }
        }

        public Temperature NminOneTemperature
        {
            get
            {
                return _nminonetemperature;
            }
            set
            {
                _nminonetemperature = value;
            }
        }

        public Flow NminOneFlow
        {
            get
            {
                return _nminoneflow;
            }
            set
            {
                _nminoneflow = value;
            }
        }

        public int MaxFirst
        {
            get
            {
                return _maxfirst;
            }
            set
            {
                _maxfirst = value;
            }
        }

        public bool InitSmall
        {
            get
            {
                return _initsmall;
            }
            set
            {
                _initsmall = value;
            }
        }

        public bool NminOne
        {
            get
            {
                return _nminone;
            }
            set
            {
                _nminone = value;
            }
        }

        /// <summary>
        /// AllInDesign and UseFence are auto-properties without explicit fields, and both start
        /// false.
        /// </summary>
        public bool AllInDesign {
            get;
            set;       
        }

        public bool UseFence
        {
            get;
            set;
        }   

        
    }
}
