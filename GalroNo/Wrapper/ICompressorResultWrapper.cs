using ZaldeRex.Enums;
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;
using System;
using System.Text;
using UnitsConversion;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Class used for changes made to <see cref="IStationResult"/> objects. 
    /// </summary>
    public class ICompressorResultWrapper : ModelWrapper<IStationResult>
    {
        /// <summary>
        /// Gets the pressure at <see cref="IStation"/>.
        /// </summary>
        public double P_Pa => GetValue<double>();

        /// <summary>
        /// Gets the flowrate at <see cref="IStation"/>.
        /// </summary>
        public double Q_m3h => GetValue<double>();
        /// <summary>
        /// Gets the inlet pressure at <see cref="IStation"/>.
        /// </summary>
        public double Pin_Pa => GetValue<double>();

        /// <summary>
        /// Gets the state of <see cref="IStation"/>, but with swapped MIN/MAX states.
        /// </summary>
        public eStationLimited State =>
            GetValue<eStationLimited>() switch
            {
                eStationLimited.MIN => eStationLimited.MAX,
                eStationLimited.MAX => eStationLimited.MIN,
                _ => GetValue<eStationLimited>()
            };

        /// <summary>
        /// Gets the greeness of <see cref="IStation"/>.
        /// </summary>
        public eGreenState Sgreen => GetValue<eGreenState>();
        /// <summary>
        /// Gets the maxiumum flowrate of <see cref="IStation"/>.
        /// </summary>
        public double Qmax_m3h => GetValue<double>();
        /// <summary>
        /// Gets the node processed by the calculation.
        /// </summary>
        public ISubGrid Parent => GetValue<ISubGrid>();
        /// <summary>
        /// Gets the node based on <see cref="IStation"/>.
        /// </summary>
        public knp Node => GetValue<knp>();

        /// <summary>
        /// Gets the intput node based on <see cref="IStation"/>.
        /// </summary>
        public knp NodeIn => GetValue<knp>();
        /// <summary>
        /// Gets a value indicating whether the station is connected.
        /// </summary>
        public bool IsConnected => GetValue<bool>();
        /// <summary>
        /// Gets the output energy of the node.
        /// </summary>
        public double Energy => Units.Instance.GCV == 0.0 ?
            0.0 :
            Units.Convert(
                                  converter.ECubicMetersPerHour,
                                  converter.EnergySystemUnit,
                                  Math.Abs(Q_m3h));
        
        /// <summary>
        /// Read-only view of a station result, built without undo history.
        /// </summary>
        public ICompressorResultWrapper(IStationResult model) : base(model)
        {
        }
    }
}
