/*
 * Valve status with two values, Opened 0 and Closed 1, each described by resource key; Open and
 * vsClosed are aliases, and an unset field reads as Opened.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eValveState
    {
        [Display(Description = nameof(EnumResources.ValveStateOpen), ResourceType = typeof(EnumResources))]
        Opened,
        [Display(Description = nameof(EnumResources.ValveStateClosed), ResourceType = typeof(EnumResources))]
        Closed,

        // The callers' names for the same values.
        Open = Opened,
        vsClosed = Closed
    }
}
