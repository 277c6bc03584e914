/*
 * Declares two enums: RadioKGOptions picks between two pressure-loss models, and eFitViewOptions
 * picks whether fitting the view covers all objects or only the active subgrid, with descriptions
 * looked up in EnumResources.
 */
using System.ComponentModel;
using ZaldeRex;
using GalroNo.Properties;
using System.ComponentModel.DataAnnotations;
using ZaldeRex.Resources;

namespace GalroNo.ViewModel
{
    public enum RadioKGOptions
    {
        KG, // Drukverlies afhankelijk van kwadraat van afstand
        Bnom // Drukverlies onafhankelijk van kwadraat van afstand
    }
}

namespace GalroNo.Enums
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum eFitViewOptions
    {
        [Display(Description = "FitViewAll", ResourceType = typeof(EnumResources))]
        FitViewAll,
        [Display(Description = "FitViewActiveSubgrid", ResourceType = typeof(EnumResources))]
        FitViewActiveSubgrid
    }
}
