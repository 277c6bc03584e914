/*
 * Connection kinds, numbered Automatic 0, ByPipeline 1, NotConnected 2 and ByCoordinates 3, each
 * with a resource description; the closing names are aliases of them.
 */
using ZaldeRex.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZaldeRex.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eConnectionState
    {
        [Display(Description = nameof(EnumResources.ConnectionStateAutomatic), ResourceType = typeof(EnumResources))]
        Automatic,
        [Display(Description = nameof(EnumResources.ConnectionStateByPipeline), ResourceType = typeof(EnumResources))]
        ByPipeline,
        [Display(Description = nameof(EnumResources.ConnectionStateNotConnected), ResourceType = typeof(EnumResources))]
        NotConnected,

        // Further values the callers name.
        [Display(Description = nameof(EnumResources.ConnectionStateByCoordinates), ResourceType = typeof(EnumResources))]
        ByCoordinates,

        // The callers' names for the same values.
        Connected = ByCoordinates,
        /// <summary>
        /// Connected equals ByCoordinates (3), not every connected state; ConnectedLine equals
        /// ByPipeline (1) and Unconnected equals NotConnected (2).
        /// </summary>
        ConnectedLine = ByPipeline,
        Unconnected = NotConnected
    }
}
