/*
 * Pipeline lifecycle states: InService 0, Projected 1, Design 2 and OutOfService 3 carry resource
 * descriptions, Dummy 4 to Other 11 carry none, and every name in the last block maps onto one of
 * the first four.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ePipelineState
    {
        [Display(Description = nameof(EnumResources.InService), ResourceType = typeof(EnumResources))]
        InService,
        [Display(Description = nameof(EnumResources.Projected), ResourceType = typeof(EnumResources))]
        Projected,
        [Display(Description = nameof(EnumResources.Design), ResourceType = typeof(EnumResources))]
        Design,
        [Display(Description = nameof(EnumResources.OutOfService), ResourceType = typeof(EnumResources))]
        OutOfService,

        // Further values the callers name.
        Dummy,
        Deleted,
        Filling,
        Emptying,
        Invalid,
        Waypoint,
        OutsideModel,
        Other,

        // The callers' names for the same values.
        Existing = InService,
        /// <summary>
        /// Names differing only in case, such as Existing and EXISTING, are separate identifiers
        /// with one value; Enum.Parse with ignoreCase set matches either.
        /// </summary>
        EXISTING = InService,
        InUse = InService,
        inUse = InService,
        In_Service = InService,
        InOperation = InService,
        Open = InService,
        /// <summary>
        /// COMPLETE counts as in service and OPENINGSTART as projected (1), while TERMINATED,
        /// Abandoned and Decommissioned all count as out of service (3).
        /// </summary>
        COMPLETE = InService,
        Projecting = Projected,
        OPENINGSTART = Projected,
        Designed = Design,
        InDesign = Design,
        OutOfUse = OutOfService,
        Closed = OutOfService,
        CLOSED = OutOfService,
        TERMINATED = OutOfService,
        Abandoned = OutOfService,
        Decommissioned = OutOfService
    }
}
