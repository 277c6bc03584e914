using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Class used for changes made to <see cref="IGas"/> objects. 
    /// </summary>
    public class IGasDefinitionWrapper : ModelWrapper<IGas>
    {
        /// <summary>
        /// Gets the name of <see cref="IGas"/>. Cannot be null, empty or consist of whitespaces.
        /// </summary>
        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original name of <see cref="IGas"/>.
        /// </summary>
        public string NameOriginalValue => GetOriginalValue<string>();
        /// <summary>
        /// Gets a value indicating whether the name of <see cref="IGas"/> was changed.
        /// </summary>
        public bool NameIsChanged => GetIsChanged(nameof(Name));
        /// <summary>
        /// Gets the density of <see cref="IGas"/>.
        /// </summary>
        public double Dens
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original density of <see cref="IGas"/>.
        /// </summary>
        public double DensOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the density of <see cref="IGas"/> was changed.
        /// </summary>
        public bool DensIsChanged => GetIsChanged(nameof(Dens));
        /// <summary>
        /// Gets the value of dynamic viscosity multiplied by 10E6.
        /// </summary>
        public double Visc
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original value of dynamic viscosity multiplied by 10E6.
        /// </summary>
        public double ViscOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a values indicating whether the value of dynamic viscosity multiplied by 10E6 was changed.
        /// </summary>
        public bool ViscIsChanged => GetIsChanged(nameof(Visc));
        /// <summary>
        /// Gets the compressibilty factor of <see cref="IGas"/>.
        /// </summary>
        public double Z
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original compressibilty factor of <see cref="IGas"/>.
        /// </summary>
        public double ZOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the compressibilty factor of <see cref="IGas"/> was changed.
        /// </summary>
        public bool ZIsChanged => GetIsChanged(nameof(Z));
        /// <summary>
        /// Gets a specific heat coefficient at constant pressure of <see cref="IGas"/>.
        /// </summary>
        public double Cp
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original a specific heat coefficient at constant pressure of <see cref="IGas"/>.
        /// </summary>
        public double CpOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether a specific heat coefficient at constant pressure of <see cref="IGas"/> was changed.
        /// </summary>
        public bool CpIsChanged => GetIsChanged(nameof(Cp));
        /// <summary>
        /// Gets the efficiency for heat exchange of <see cref="IGas"/>.
        /// </summary>
        public double K
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original efficiency for heat exchange of <see cref="IGas"/>.
        /// </summary>
        public double KOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the efficiency for heat exchange of <see cref="IGas"/> was changed.
        /// </summary>
        public bool KIsChanged => GetIsChanged(nameof(K));
        /// <summary>
        /// Gets the lower heat value of <see cref="IGas"/>.
        /// </summary>
        public double Hi
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original lower heat value of <see cref="IGas"/>.
        /// </summary>
        public double HiOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the lower heat value of <see cref="IGas"/> was changed.
        /// </summary>
        public bool HiIsChanged => GetIsChanged(nameof(Hi));
        /// <summary>
        /// Gets the pressure of the reference state of <see cref="IGas"/>.
        /// </summary>
        public double Pref_Pa
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original pressure of the reference state of <see cref="IGas"/>.
        /// </summary>
        public double Pref_PaOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the pressure of the reference state of <see cref="IGas"/> was changed.
        /// </summary>
        public bool Pref_PaIsChanged => GetIsChanged(nameof(Pref_Pa));
        /// <summary>
        /// Gets the temperature of the reference state of <see cref="IGas"/>.
        /// </summary>
        public double Tref_K
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original temperature of the reference state of <see cref="IGas"/>.
        /// </summary>
        public double Tref_KOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the temperature of the reference state of <see cref="IGas"/> was changed.
        /// </summary>
        public bool Tref_KIsChanged => GetIsChanged(nameof(Tref_K));
        /// <summary>
        /// Initializes a new instance of the <see cref="IGasDefinitionWrapper"/> class.
        /// </summary>
        /// <param name="model">The associated model.</param>
        public IGasDefinitionWrapper(IGas model, UndoRedo undoRedo) : base(model, undoRedo)
        {
        }
    }
}
