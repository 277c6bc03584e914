/*
 * Holds the settings of a station or compressor node in a sub grid (set and nominal pressure,
 * power and flow limits, pressure profile, regulator and CML data), with change notification
 * through SetProperty. DeepCloneWithoutResults copies it memberwise, gives the clone its own CML
 * data, and rebinds the pressure profile and regulator to the counterparts found by Idx in the sub
 * grid clone dictionaries. It also drops the calculation result. IsCompressor and IsStation
 * classify the node from the signs of its flow limits.
 */
namespace ZaldeRex
{
    using global::ZaldeRex.CML;
    using global::ZaldeRex.Enums;
    using global::ZaldeRex.Model;
    using System.Collections.Generic;

    public class Station : BaseIreneObject, IStation
    {
        internal IStation DeepCloneWithoutResults(ISubGrid parentForClone, SubGridDictionaries subGridCloneDictionaries)
        {
            Station clone = (Station)MemberwiseClone();
            // Replaces the CML object shared by the memberwise copy with a copy of its own; a null
            // CMLdata stays null because of the null-conditional call.
            DeepCloneCMLData(clone);
            // Referenzen auf Nachbarobjekte müssen im Clone angelegt werden
            SetClonePressureProfile(parentForClone, clone, subGridCloneDictionaries.PressureProfileDict);
            SetCloneRegulator(parentForClone, clone, subGridCloneDictionaries.RegulatorDict);
            // Without this the clone would share the original's result object.
            clone._calc = null;
            return clone;
        }

        private void DeepCloneCMLData(Station clone)
        {
            // The explicit cast to the concrete CML StationDataType throws if CMLdata holds some
            // other implementation of the interface.
            clone._cMLdata = ((CML.CML.StationDataType)CMLdata)?.DeepClone();
        }

        private void SetClonePressureProfile(ISubGrid parent, Station clone, IDictionary<int, IProfile> pressProfDefDict)
        {
            if (this._pressureProfile != null)
            {
                // A profile whose Idx is missing from the dictionary leaves the clone with no
                // pressure profile, since TryGetValue writes null.
                pressProfDefDict.TryGetValue(this._pressureProfile.Idx, out clone._pressureProfile);
            }
        }

        private void SetCloneRegulator(ISubGrid parent, Station clone, IDictionary<int, IRegulator> regDefDict)
        {
            if (this._regulator != null)
            {
                // A regulator with Idx 0 is not looked up but replaced by a fresh default
                // Regulator, so the clone does not share it with the original.
                if (_regulator.Idx == 0)
                {
                    clone._regulator = new Regulator();
                }
                else
                {
                    regDefDict.TryGetValue(this._regulator.Idx, out clone._regulator);
                }
            }
        }

        private double _pset_Pa;
        private IProfile _pressureProfile;
        private double _pinnom_Pa;
        private eStationState _state;
        private IRegulator _regulator;
        private double _vp_ref;
        private double _emax_kW;
        private double _emin_kW;
        private IStationDataType _cMLdata;
        private IStationResult _calc;
        private double _qmax_m3h;
        private double _qmin_m3h;
        private int _idx;

        public double Pset_Pa
        {
            get => _pset_Pa;
            set => SetProperty(ref _pset_Pa, value);
        }

        public IProfile PressureProfile
        {
            get => _pressureProfile;
            set => SetProperty(ref _pressureProfile, value);
        }

        public double Pinnom_Pa
        {
            get => _pinnom_Pa;
            set => SetProperty(ref _pinnom_Pa, value);
        }

        public eStationState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        public IRegulator Regulator
        {
            get => _regulator;
            set => SetProperty(ref _regulator, value);
        }

        public double Vp_ref
        {
            get => _vp_ref;
            set => SetProperty(ref _vp_ref, value);
        }

        public double Emax_kW
        {
            get => _emax_kW;
            set => SetProperty(ref _emax_kW, value);
        }

        public double Emin_kW
        {
            get => _emin_kW;
            set => SetProperty(ref _emin_kW, value);
        }

        public IStationDataType CMLdata
        {
            get => _cMLdata;
            set => SetProperty(ref _cMLdata, value);
        }

        public IStationResult Calc
        {
            get => _calc;
            set => SetProperty(ref _calc, value);
        }

        /// <summary>
        /// Maximale Leistung (positiv)
        /// </summary>
        public double Qmax_m3h
        {
            get => _qmax_m3h;
            set => SetProperty(ref _qmax_m3h, value);
        }

        /// <summary>
        /// Maximale Leistung (negativ, also im Netz Verbrauch!)
        /// </summary>
        public double Qmin_m3h
        {
            // IsCompressor reads this together with Qmax_m3h: Qmin -50 with Qmax 0 makes a
            // compressor node, while Qmin -50 with Qmax 100 makes a station.
            get => _qmin_m3h;
            set => SetProperty(ref _qmin_m3h, value);
        }

        /// <summary>
        /// Stationsindex als Referenz von Kompressoren auf bzgl. Knoten
        /// </summary>
        public int Idx
        {
            get => _idx;
            set => SetProperty(ref _idx, value);
        }

        /// <summary>
        /// Ist der Knoten ein minimaler Knoten bezüglich eines Kompressors (Druck im Knoten wesentlich kleiner dem anderen, excl. Zielknoten)?
        /// </summary>
        public bool IsCompressor => Qmin_m3h < 0d && Qmax_m3h <= 0d;

        /// <summary>
        /// Ist der Knoten ein Station?
        /// </summary>
        public bool IsStation => !IsCompressor;
    }
}
