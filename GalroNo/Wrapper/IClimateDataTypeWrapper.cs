using ZaldeRex.CML;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;
using System;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Class used for changes made to <see cref="IClimateDataType"/> objects. 
    /// </summary>
    public class IClimateDataTypeWrapper : ModelWrapper<IClimateDataType>
    {
        /// <summary>
        /// Gets the identifier of <see cref="IClimateDataType"/>.
        /// </summary>
        public string Id
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original identifier of <see cref="IClimateDataType"/>.
        /// </summary>
        public string IdOriginalValue => GetOriginalValue<string>();
        /// <summary>
        /// Gets a value indicating whether the identifier of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool IdIsChanged => GetIsChanged(nameof(Id));

        /// <summary>
        /// Gets the average temperature in degrees Celsius of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tavg_Celsius
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original average temperature of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tavg_CelsiusOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the average temperature of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool Tavg_CelsiusIsChanged => GetIsChanged(nameof(Tavg_Celsius));

        /// <summary>
        /// Gets the temperature amplitude in kelvins of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tamp_Kelvin
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original temperature amplitude of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tamp_KelvinOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the temperature amplitude of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool Tamp_KelvinIsChanged => GetIsChanged(nameof(Tamp_Kelvin));

        /// <summary>
        /// Gets the Tdig temperature in degrees Celsius of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tdig_Celsius
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original Tdig temperature of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Tdig_CelsiusOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the Tdig temperature of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool Tdig_CelsiusIsChanged => GetIsChanged(nameof(Tdig_Celsius));

        /// <summary>
        /// Gets the Trms temperature in kelvins of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Trms_Kelvin
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original Trms temperature of <see cref="IClimateDataType"/>.
        /// </summary>
        public double Trms_KelvinOriginalValue => GetOriginalValue<double>();
        /// <summary>
        /// Gets a value indicating whether the Trms temperature of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool Trms_KelvinIsChanged => GetIsChanged(nameof(Trms_Kelvin));

        /// <summary>
        /// Gets the Damp time span of <see cref="IClimateDataType"/>.
        /// </summary>
        public TimeSpan Damp
        {
            get => GetValue<TimeSpan>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original Damp time span of <see cref="IClimateDataType"/>.
        /// </summary>
        public TimeSpan DampOriginalValue => GetOriginalValue<TimeSpan>();
        /// <summary>
        /// Gets a value indicating whether the Damp time span of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool DampIsChanged => GetIsChanged(nameof(Damp));

        /// <summary>
        /// Gets the Drms time span of <see cref="IClimateDataType"/>.
        /// </summary>
        public TimeSpan Drms
        {
            get => GetValue<TimeSpan>();
            set => SetValue(value);
        }
        /// <summary>
        /// Gets the original Drms time span of <see cref="IClimateDataType"/>.
        /// </summary>
        public TimeSpan DrmsOriginalValue => GetOriginalValue<TimeSpan>();
        /// <summary>
        /// Gets a value indicating whether the Drms time span of <see cref="IClimateDataType"/> was changed.
        /// </summary>
        public bool DrmsIsChanged => GetIsChanged(nameof(Drms));
        /// <summary>
        /// Initializes a new instance of the <see cref="IClimateDataTypeWrapper"/> class.
        /// </summary>
        /// <param name="model">The associated model.</param>
        public IClimateDataTypeWrapper(IClimateDataType model, UndoRedo undoRedo) : base(model, undoRedo)
        {
        }
    }
}
