/*
 * Holds design settings as properties that send every write through the inherited SetProperty.
 * Before storing, the temperature values and MaxFirst pass through Constraint.Constrain with fixed
 * bounds. Pressure, flow and the flags are stored as given. The one link between properties is
 * that switching UseFence on also switches UseFenceForN1 on.
 */
using ZaldeRex;

namespace SolreNix
{
    public class DesignOptions: NotifyPropertyChanges
    {
        /// <summary>
        /// Starts at -12 instead of the type default, while the N-1 temperature and flow start at
        /// 0.
        /// </summary>
        private double _designtemperature = -12;
        private double _nminonetemperature;
        private double _nminoneflow;
        private double _designpressure_Pa = 0;
        private int _maxfirst = 1;
        private bool _initsmall = true;
        private bool _nminone = false;
        private eDesignSelection _designSelection;
        private bool _useFence = false;
        private bool _useFenceForN1 = false;

        public double DesignTemperature
        {
            get 
            {
                return _designtemperature;
            }
            set 
            {
                // The bounds are -100 and 100, the same pair NminOneTemperature uses.
                SetProperty(ref _designtemperature, Constraint.Constrain(value, -100, 100));   
            }
        }

        public double DesignPressure_Pa
        {
            get
            {
                return _designpressure_Pa;
            }
            set
            {
                // Unlike the temperature setters, no bounds are passed here, and none are passed
                // for NminOneFlow either.
                SetProperty(ref _designpressure_Pa, value);   
            }
        }

        public double NminOneTemperature
        {
            get
            {
                return _nminonetemperature;
            }
            set
            {
                SetProperty(ref _nminonetemperature, Constraint.Constrain(value, -100, 100));
            }
        }

        public double NminOneFlow
        {
            get
            {
                return _nminoneflow;
            }
            set
            {
                SetProperty(ref _nminoneflow, value);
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
                // The bounds run from 0 to 100, so zero is accepted even though the field starts
                // at 1.
                SetProperty(ref _maxfirst, Constraint.Constrain(value, 0, 100));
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
                SetProperty(ref _initsmall, value);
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
                SetProperty(ref _nminone, value);
            }
        }
        public eDesignSelection DesignSelection
        {
            get
            {
                return _designSelection;
            }
            set
            {
                SetProperty(ref _designSelection, value);
            }
        }
        public bool UseFence
        {
            get { return _useFence; }
            set 
            { 
                // Acts only when SetProperty returns true and the stored value is now true. The
                // assignment goes through the UseFenceForN1 setter, so it is stored via
                // SetProperty like any other write. Setting UseFence to false never touches
                // UseFenceForN1, and UseFenceForN1 can still be cleared on its own afterwards.
                if (SetProperty(ref _useFence,value) && _useFence)
                {
                    UseFenceForN1 = true;
                }
            }
        }
        public bool UseFenceForN1
        {
            get { return _useFenceForN1; }
            set { SetProperty(ref _useFenceForN1, value); }
        }

    }
}
