using ZaldeRex;
using ZaldeRex.CML;
using IStationResult = ZaldeRex.CML.IStationResult;
using ZaldeRex.Enums;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnitsConversion;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Class used for changes made to <see cref="IStation"/> objects. 
    /// </summary>
    public class CompressorWrapper : ModelWrapper<IStation>
    {
        /// <summary>
        /// Gets the name of <see cref="IStation"/>. Cannot be null, empty or consist of whitespaces.
        /// </summary>
        public string Name
        {
            get => GetValue<string>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original name of <see cref="IStation"/>.
        /// </summary>
        public string NameOriginalValue => GetOriginalValue<string>();
        /// <summary>
        /// Gets a value indicating whether the name of <see cref="IStation"/> was changed.
        /// </summary>
        public bool NameIsChanged => GetIsChanged(nameof(Name));
        /// <summary>
        /// Gets the unique code of <see cref="IStation"/> in <see cref="IGrid"/>.
        /// </summary>
        /// <remarks>Could be pree-defined by types of nodes in <see cref="IGas"/>.
        /// Otherwise has a format [0-9]{3}</remarks>
        public string Code
        {
            get => GetValue<string>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original code of <see cref="IStation"/>.
        /// </summary>
        public string CodeOriginalValue => GetOriginalValue<string>();
        /// <summary>
        /// Gets a value indicating whether the code of <see cref="IStation"/> was changed.
        /// </summary>
        public bool CodeIsChanged => GetIsChanged(nameof(Code));
        /// <summary>
        /// Gets the nominal index of <see cref="IStation"/>.
        /// </summary>
        public int Idx
        {
            get => GetValue<int>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original nominal index of <see cref="IStation"/>.
        /// </summary>
        public int IdxOriginalValue => GetOriginalValue<int>();
        /// <summary>
        /// Gets a value indicating whether the nominal index of <see cref="IStation"/> was changed.
        /// </summary>
        public bool IdxIsChanged => GetIsChanged(nameof(Idx));
        /// <summary>
        /// Gets the pressure setting for <see cref="IStation"/> Has to be greater than 0.0.
        /// </summary>
        public double Pset_Pa
        {
            get => GetValue<double>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original pressure setting of <see cref="IStation"/>.
        /// </summary>
        public double Pset_PaOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the Pset_Pa of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Pset_PaIsChanged => GetIsChanged(nameof(Pset_Pa));

        // ознака, чи використовується профіль
        private bool _useProfile;
        // ознака, чи використовується регулятор
        private bool _useRegulator;
        /// <summary>
        /// Gets or sets the pressure profile attached to <see cref="IStation"/>.
        /// </summary>
        public IProfile PressureProfile
        {
            get => GetValue<IProfile>();
            set => SetValueAndAccept(value);
        }

        /// <summary>
        /// Gets the original pressure profile attached to <see cref="IStation"/>.
        /// </summary>
        public IProfile PressureProfileOriginalValue => GetOriginalValue<IProfile>();
        /// <summary>
        /// Gets a value indicating whether the pressure profile attached to <see cref="IStation"/> was changed.
        /// </summary>
        public bool PressureProfileIsChanged => GetIsChanged(nameof(PressureProfile));
        /// <summary>
        /// Gets the nominal inlet pressure of <see cref="IStation"/>.
        /// </summary>
        public double Pinnom_Pa
        {
            get => GetValue<double>();
            set => SetValueAndAccept(value);
        }

        /// <summary>
        /// Gets the original nominal inlet pressure of <see cref="IStation"/>.
        /// </summary>
        public double Pinnom_PaOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the nominal inlet pressure of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Pinnom_PaIsChanged => GetIsChanged(nameof(Pinnom_Pa));

        /// <summary>
        /// Gets the state of <see cref="IStation"/>.
        /// </summary>
        /// <remarks>Flowrate can be changed explicitly from the state</remarks>
        public eStationState State
        {
            get => GetValue<eStationState>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original state of <see cref="IStation"/>.
        /// </summary>
        public eStationState StateOriginalValue => GetOriginalValue<eStationState>();
        /// <summary>
        /// Gets a value indicating whether the state of <see cref="IStation"/> was changed
        /// </summary>
        public bool StateIsChanged => GetIsChanged(nameof(State));

        /// <summary>
        /// Gets the regulator attached to <see cref="IStation"/>.
        /// </summary>
        public IRegulator Regulator
        {
            get => GetValue<IRegulator>();
            set => SetValueAndAccept(value);
        }
        /// <summary>
        /// Gets the original regulator attached to <see cref="IStation"/>.
        /// </summary>
        public IRegulator RegulatorOriginalValue => GetOriginalValue<IRegulator>();
        /// <summary>
        /// Gets a value indicating whether the regulator attached to <see cref="IStation"/> was changed.
        /// </summary>
        public bool RegulatorIsChanged => GetIsChanged(nameof(Regulator));
        /// <summary>
        /// Gets the slave pressure of the regulator attached to <see cref="IStation"/>. Has to be greated than 0.0.
        /// </summary>
        public double Vp_ref
        {
            get => GetValue<double>();
            set => SetValueAndAccept(value);
        }

        /// <summary>
        /// Gets the original slave pressure of the regulator attached to <see cref="IStation"/>.
        /// </summary>
        public double Vp_refOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the slave pressure of the regulator attached to <see cref="IStation"/> was changed.
        /// </summary>
        public bool Vp_refIsChanged => GetIsChanged(nameof(Vp_ref));

        /// <summary>
        /// Gets or sets the maximum output energy of <see cref="IStation"/>. Session must have valid GCV greater than 0.
        /// </summary>
        public double Emax_kW
        {
            // от'ємне значення - це потужність на вході компресора, який відбирає її додатною, 
            // тому повертаємо добуток на -1.0
            get => -1.0 * GetValue<double>(nameof(Emin_kW));
            set
            {
                // Without a heating value the energy-to-flow conversion has no basis, so the
                // assignment is silently dropped and the model keeps its old limits.
                if (Units.Instance.GCV != 0.0)
                {
                    // The stored value is the negation, so a maximum of 500 kW is written as -500
                    // to the minimum slot, together with its flow equivalent, in one accepted
                    // change.
                    List<double> values = new() { value * -1.0, Units.Convert(converter.EKiloWatt, converter.ECubicMetersPerHour, value * -1.0) };
                    List<string> names = new() { nameof(Emin_kW), nameof(Qmin_m3h) };
                    // Both values go in one call so energy and flow stay consistent and undo
                    // reverts them together.
                    SetValuesAndAccept(values, names);
                }
            }
        }

        /// <summary>
        /// Gets the original maximum output energy of <see cref="IStation"/>.
        /// </summary>
        public double Emax_kWOriginalValue => -1.0 * GetOriginalValue<double>(nameof(Emin_kW));
        /// <summary>
        /// Gets a value indicating whether the maximum output energy of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Emax_kWIsChanged => GetIsChanged(nameof(Emin_kW));

        /// <summary>
        /// Gets or sets the minimum output energy of <see cref="IStation"/>. Session must have valid GCV greater than 0.
        /// </summary>
        public double Emin_kW
        {
            // від'ємне значення - це потужність на вході компресора, який відбирає її додатною, 
            // тому повертаємо добуток на -1.0
            get => -1.0 * GetValue<double>(nameof(Emax_kW));
            set
            {
                // As with Emax_kW, nothing is stored while the heating value is zero.
                if (Units.Instance.GCV != 0.0)
                {
                    // Writes the negated minimum to the maximum slot and its flow equivalent to
                    // the flow maximum, keeping the pair in step.
                    List<double> values = new() { value * -1.0, Units.Convert(converter.EKiloWatt, converter.ECubicMetersPerHour, value * -1.0) };
                    List<string> names = new() { nameof(Emax_kW), nameof(Qmax_m3h) };
                    SetValuesAndAccept(values, names);
                }
            }
        }

        /// <summary>
        /// Gets the original minimum output energy of <see cref="IStation"/>.
        /// </summary>
        public double Emin_kWOriginalValue => -1.0 * GetOriginalValue<double>(nameof(Emax_kW));
        /// <summary>
        /// Gets a value indicating whether the minimum output energy of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Emin_kWIsChanged => GetIsChanged(nameof(Emax_kW));

        /// <summary>
        /// Gets or sets the maximum output flowrate of <see cref="IStation"/>. Session must have valid GCV greater than 0.
        /// </summary>
        public double Qmax_m3h
        {
            // привіт від коментаря вище :)
            get => -1.0 * GetValue<double>(nameof(Qmin_m3h));
            set
            {
                // Unlike the energy setters, flow is always stored; the linked energy falls back
                // to 0.0 when the heating value is zero, so a flow of 1000 m3/h then pairs with 0
                // kW.
                List<double> values = new() { value * -1.0, Units.Instance.GCV != 0.0 ? Units.Convert(converter.ECubicMetersPerHour, converter.EKiloWatt, value * -1.0) : 0.0 };
                List<string> names = new() { nameof(Qmin_m3h), nameof(Emin_kW) };
                SetValuesAndAccept(values, names);
            }
        }

        /// <summary>
        /// Gets the original maximum output flowrate of <see cref="IStation"/>.
        /// </summary>
        public double Qmax_m3hOriginalValue => -1.0 * GetOriginalValue<double>(nameof(Qmin_m3h));
        /// <summary>
        /// Gets a value indicating whether the maximum output flowrate of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Qmax_m3hIsChanged => GetIsChanged(nameof(Qmin_m3h));

        /// <summary>
        /// Gets or sets the minimum output flowrate of <see cref="IStation"/>. Session must have valid GCV greater than 0.
        /// </summary>
        public double Qmin_m3h
        {
            // привіт від коментаря, що 2 рядки вище :)
            get => -1.0 * GetValue<double>(nameof(Qmax_m3h));
            set
            {
                // Stores the negated minimum flow in the maximum slot and its energy in the
                // maximum energy slot, or 0.0 without a heating value.
                List<double> values = new() { value * -1, Units.Instance.GCV != 0.0 ? Units.Convert(converter.ECubicMetersPerHour, converter.EKiloWatt, value * -1.0) : 0.0 };
                List<string> names = new() { nameof(Qmax_m3h), nameof(Emax_kW) };
                SetValuesAndAccept(values, names);
            }
        }

        /// <summary>
        /// Gets the original minimum output flowrate of <see cref="IStation"/>.
        /// </summary>
        public double Qmin_m3hOriginalValue => -1.0 * GetOriginalValue<double>(nameof(Qmax_m3h));
        /// <summary>
        /// Gets a value indicating whether the minimum output flowrate of <see cref="IStation"/> was changed.
        /// </summary>
        public bool Qmin_m3hIsChanged => GetIsChanged(nameof(Qmax_m3h));

        /// <summary>
        /// Gets the custom data for CML calculation
        /// </summary>
        public CMLIStationDataTypeWrapper CMLdata { get; private set; }

        /// <summary>
        /// Gets the position of <see cref="IStation"/> on the projection
        /// </summary>
        public GeoPointD Position => Model.Position;

        /// <summary>
        /// Gets the calclulation result
        /// </summary>
        public ICompressorResultWrapper Calc { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="CompressorWrapper"/> class.
        /// </summary>
        /// <param name="model">The associated model.</param>
        /// <param name="undoRedo">The <see cref="UndoRedo"/> history object associated with the wrapper.</param>
        /// <exception cref="ArgumentException"></exception>
        public CompressorWrapper(IStation model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals) : base(model, undoRedo, updateVisuals)
        {
            // Must run first: it throws when the model has no calculation result, which the
            // converter setup below dereferences.
            InitializeComplexProperties(model);
            // The checkbox flags start from whether the model already has a regulator or profile
            // attached.
            _useRegulator = Model.Regulator != null;
            _useProfile = Model.PressureProfile != null;
            // The shared converter takes the session gas's heating value and density, so the
            // energy and flow conversions above use the current gas.
            converter.GCV = Model.Calc.Parent.Gas.Hi;
            converter.Density = Model.Calc.Parent.Gas.Dens;
        }

        /// <summary>
        /// Builds the nested CML-data and result wrappers and registers them so their changes are
        /// tracked with this wrapper.
        /// </summary>
        private void InitializeComplexProperties(IStation model)
        {
            if (model.Calc == null)
            {
                throw new ArgumentException(Properties.Resources.ERR_CalculationResultNotInitialized);
            }
            if (model.CMLdata == null)
            {
                // A station without its own CML data gets a deep copy of the grid defaults, so
                // edits here never alter the shared default object.
                IStationDataType defaultData = ((ZaldeRex.CML.CML.StationDataType)ViewModel.MainWindowViewModel.Grid?.CMLSettings.DefaultStations).DeepClone();
                CMLdata = new CMLIStationDataTypeWrapper(defaultData, _undoRedo);
            }
            else
            {
                CMLdata = new CMLIStationDataTypeWrapper(model.CMLdata, _undoRedo);
            }
            RegisterComplex(CMLdata);
            Calc = new ICompressorResultWrapper(model.Calc);
            RegisterComplex(Calc);
        }

        /// <summary>
        /// Sets a value of the property and raises the notification of the property change.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="storage">A backing filed of the property.</param>
        /// <param name="value">A new value of the property.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The value indicating whether the new value of the property was set.</returns>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            // Returns false on an unchanged value so callers skip their side effects and no
            // redundant notification is raised.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether there are regulators added to the node
        /// </summary>
        public bool AreRegulatorsDefined => Regulators?.Count > 0;
        /// <summary>
        /// Gets a value indicating whether there are profiles added to the node
        /// </summary>
        public bool ArePressureProfilesDefined => PressureProfiles?.Count > 0;

        /// <summary>
        /// Gets the ID of the nominal pressure profile
        /// </summary>
        public string NominalPressureID => Model.Calc.Parent?.NomPresId;

        /// <summary>
        /// Gets the list of regulators in the current session
        /// </summary>
        public IList<IRegulator?> Regulators => Model.Calc.Parent?.Regulators;
        /// <summary>
        /// Gets the list of pressure profiles in the current session
        /// </summary>
        public IList<IProfile?> PressureProfiles => Model.Calc.Parent?.PressureProfiles;

        /// <summary>
        /// Gets whether regulator is in use at the current station
        /// </summary>
        public bool UseRegulator
        {
            get => _useRegulator;
            set
            {
                // Attaching and detaching happen only on an actual toggle; turning on keeps an
                // already attached regulator and otherwise takes the first one in the session.
                if (SetProperty(ref _useRegulator, value))
                {
                    if (!_useRegulator) Regulator = null;
                    else
                    {
                        // First() throws on an empty session list; AreRegulatorsDefined lets the
                        // view disable this toggle when there is none.
                        if (Regulator == null) Regulator = Regulators.First();
                    }
                }
            }
        }
        /// <summary>
        /// Gets whether profile is in use at the current station
        /// </summary>
        public bool UseProfile
        {
            get => _useProfile;
            set
            {
                // Same rule as UseRegulator: off detaches the profile, on attaches the first
                // session profile unless one is already set.
                if (SetProperty(ref _useProfile, value))
                {
                    if (!_useProfile) PressureProfile = null;
                    else
                    {
                        // First() throws when the session has no profiles;
                        // ArePressureProfilesDefined reports that case.
                        if (PressureProfile == null) PressureProfile = PressureProfiles.First();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the CML calculation result
        /// </summary>
        public IStationResult? CMLResult
        {
            // Null when the session has no CML results or none belongs to this station; the match
            // is by reference to the model.
            get
            {
                if (Model.Calc.Parent?.CMLResults != null)
                {
                    return Model.Calc.Parent.CMLResults.Stations.FirstOrDefault(x => x.Idx == Model);
                }
                return null;
            }
        }
    }

}
