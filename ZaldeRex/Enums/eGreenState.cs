/*
 * Result states: active 0 to exceedMOP 3 carry resource descriptions, Station_Unavailable 4 to
 * NegativePressure 9 carry none, and the last eight names are aliases of the first four.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eGreenState
    {
        [Display(Description = nameof(EnumResources.GreenStateActive), ResourceType = typeof(EnumResources))]
        active,
        [Display(Description = nameof(EnumResources.GreenStateInactive), ResourceType = typeof(EnumResources))]
        inactive,
        [Display(Description = nameof(EnumResources.GreenStateLimitedMaxPressure), ResourceType = typeof(EnumResources))]
        limitedMaxPressure,
        [Display(Description = nameof(EnumResources.GreenStateExceedMOP), ResourceType = typeof(EnumResources))]
        exceedMOP,

        // Further values the callers name.
        Station_Unavailable,
        Assumed,
        Undersized,
        Rated,
        Oversized,
        NegativePressure,

        // The callers' names for the same values.
        NoRestriction = active,
        /// <summary>
        /// NoRestriction, Normal, Okay and Ok all equal active (0), the default, so an unset state
        /// reads as active; Out_Of_Service and Closed equal inactive (1).
        /// </summary>
        Normal = active,
        Okay = active,
        Ok = active,
        Out_Of_Service = inactive,
        Closed = inactive,
        StateLimit = limitedMaxPressure,
        MOP_Unavailable = exceedMOP
    }
}
