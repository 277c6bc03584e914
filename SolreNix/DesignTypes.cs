using ZaldeRex;
using ZaldeRex.Enums;

namespace SolreNix
{
    /// <summary>
    /// Which pipes the design may resize. Any selection other than AllPipes and MarkedPipes takes
    /// the designed pipes only.
    /// </summary>
    public enum eDesignSelection
    {
        AllPipes,
        MarkedPipes,
        DesignedPipes
    }

    /// <summary>
    /// Material and state of a pipe before the design changed it, so Decline can put them back.
    /// </summary>
    public class OriginalPipelineValues
    {
        public OriginalPipelineValues(IMaterialDiameter material, ePipelineState state)
        {
            Material = material;
            State = state;
        }

        public IMaterialDiameter Material { get; }

        public ePipelineState State { get; }
    }

    public static class Constraint
    {
        /// <summary>
        /// Clamps value to the range min to max.
        /// </summary>
        public static T Constrain<T>(T value, T min, T max) where T : System.IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }
    }
}
