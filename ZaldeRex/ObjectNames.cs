/*
 * Holds label texts as string constants in three static classes, units included where the text
 * shows them. Because they are const, a changed text reaches other assemblies only when those are
 * rebuilt.
 */
namespace ZaldeRex
{
    /// <summary>
    /// Display names of object properties, used in [DisplayName] attributes.
    /// </summary>
    public static class IreneObjectNames
    {
        public const string Pipeline = "Pipeline";
        public const string Station = "Station";
        public const string Calc = "Calculation";
        public const string Idx = "Index";
        public const string H = "Height (m)";
        public const string Length = "Length (m)";
        public const string DesignMaterial = "Design material";
        public const string SmallConsumers = "Small consumers";
        public const string BuildUnbuildStack = "Build/unbuild stack";
    }

    public static class CMLObjectNames
    {
        public const string BuildYear = "Build year";
        public const string Material = "Material";
        public const string MainDataType = "CML main data";
        /// <summary>
        /// Same text as IreneObjectNames.SmallConsumers but a separate constant, so changing one
        /// leaves the other as it is.
        /// </summary>
        public const string SmallConsumers = "Small consumers";
    }

    public static class ProlineObjectNames
    {
        public const string Supply = "Supply";
        public const string State = "State";
        public const string Bounds = "Bounds";
    }
}
