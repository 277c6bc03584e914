/*
 * Classifies a pipe size against its design: notdesigned 0, smaller 1, same 2, larger 3, each
 * described through a resource key, with the capitalised names as aliases.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [System.ComponentModel.TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eDesignDifference
    {
        [Display(Description = nameof(EnumResources.NotDesigned), ResourceType = typeof(EnumResources))]
        notdesigned,
        [Display(Description = nameof(EnumResources.SmallerPipe), ResourceType = typeof(EnumResources))]
        smaller,
        [Display(Description = nameof(EnumResources.EqualPipe), ResourceType = typeof(EnumResources))]
        same,
        [Display(Description = nameof(EnumResources.LargerPipe), ResourceType = typeof(EnumResources))]
        larger,

        // The callers' names for the same values.
        Undetermined = notdesigned,
        /// <summary>
        /// Undetermined shares 0 with notdesigned, the default, so an unset field reads as not
        /// designed.
        /// </summary>
        Smaller = smaller,
        Same = same,
        Larger = larger
    }
}
