using ZaldeRex.Utils;
using ZaldeRex.Resources;
using ZaldeRex.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design.Serialization;
using ZaldeRex.Enums;
using Serilog;

namespace ZaldeRex
{
    /// <summary>
    /// Physical gas properties; Pref_Pa and Tref_K give the state at which the density and
    /// calorific value apply.
    /// </summary>
    public interface IGas
    {
        int Idx { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Gas density at ˚C[kg/m3] (the model assumes a gas with 先 = 1 kg/m3 )
        /// </summary>
        double Dens { get; set; }
        /// <summary>
        /// Gas viscosity [Pa·s]
        /// </summary>
        double Visc { get; set; }
        /// <summary>
        /// Compressibility factor[-]
        /// </summary>
        double Z { get; set; }
        /// <summary>
        /// Isobaric Specific heat [kJ/(kg·K)]
        /// </summary>
        double Cp { get; set; }
        /// <summary>
        /// Isentropic coefficient[-]
        /// </summary>
        double K { get; set; }
        /// <summary>
        /// Gross Calorific value of dry gas at std. cond. [MJ/m^3,std]
        /// </summary>
        double Hi { get; set; }
        /// <summary>
        /// Reference pressure [Pa]
        /// </summary>
        double Pref_Pa { get; set; }
        /// <summary>
        /// Reference temperature [K]
        /// </summary>
        double Tref_K { get; set; }
        /// <summary>
        /// Compares physical properties only, so two gases with different Idx or Name can still be
        /// equal.
        /// </summary>
        bool EqualGasProperties(IGas gas);
    }
}
