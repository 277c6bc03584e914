using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    /// <summary>
    /// The last two values mark a limit being reached: the maximum pressure, or the value named
    /// exceedMOP.
    /// </summary>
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
        exceedMOP
    }
}
