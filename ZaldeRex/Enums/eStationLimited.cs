/*
 * Station limitation states: open 0, limitedMax 1, limitedMin 2 and closed 3 carry resource
 * descriptions, ReducedArea 4 to Compressor 10 carry none, and the last block maps many spellings
 * onto the first four.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eStationLimited
    {
        [Display(Description = nameof(EnumResources.StationLimitedOpen), ResourceType = typeof(EnumResources))]
        open,
        [Display(Description = nameof(EnumResources.StationLimitedLimitedMax), ResourceType = typeof(EnumResources))]
        limitedMax,
        [Display(Description = nameof(EnumResources.StationLimitedLimitedMin), ResourceType = typeof(EnumResources))]
        limitedMin,
        [Display(Description = nameof(EnumResources.StationLimitedLimitedClosed), ResourceType = typeof(EnumResources))]
        closed,

        // Further values the callers name.
        ReducedArea,
        slInvalid,
        StateRestriction,
        DemandRestriction,
        OutOfRange,
        PRC,
        Compressor,

        // The callers' names for the same values.
        Normal = open,
        NotLimited = open,
        NoRestriction = open,
        Unlimited = open,
        ssOpen = open,
        Opened = open,
        Open = open,
        Operational = open,
        OnNominal = open,
        /// <summary>
        /// UpperCap, Overcapacity, MAX, ssMaximized, QmaximumReached and LimitedMax all equal
        /// limitedMax (1); the lower-bound names below equal limitedMin (2).
        /// </summary>
        UpperCap = limitedMax,
        Overcapacity = limitedMax,
        MAX = limitedMax,
        ssMaximized = limitedMax,
        QmaximumReached = limitedMax,
        LimitedMax = limitedMax,
        LowerCap = limitedMin,
        Undercapacity = limitedMin,
        MIN = limitedMin,
        ssMinimized = limitedMin,
        LimitedMin = limitedMin,
        Closed = closed,
        ssClosed = closed,
        /// <summary>
        /// NetworkState equals closed (3), so a station reported that way is treated exactly as
        /// closed; open (0) is the default of an unset field.
        /// </summary>
        NetworkState = closed
    }
}
