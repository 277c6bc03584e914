/*
 * Station status with two values, open 0 and closed 1, each described by resource key; every other
 * name is an alias, so OnHold, Inactive and Out_Of_Service count as closed.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eStationState
    {
        /// <summary>
        /// open is 0, so an unset station state reads as open.
        /// </summary>
        [Display(Description = nameof(EnumResources.StationStateOpen), ResourceType = typeof(EnumResources))]
        open,
        [Display(Description = nameof(EnumResources.StationStateClosed), ResourceType = typeof(EnumResources))]
        closed,

        // The callers' names for the same values.
        Open = open,
        Opened = open,
        OK = open,
        Normal = open,
        Active = open,
        In_Service = open,
        ssOpen = open,
        Closed = closed,
        Out_Of_Service = closed,
        Inactive = closed,
        OnHold = closed,
        ssClosed = closed
    }
}
