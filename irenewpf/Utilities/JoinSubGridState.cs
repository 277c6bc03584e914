namespace irenewpf.Utilities;

/// <summary>
/// How FenceUtils.JoinSubGrids settles definitions of the same name in the two sub-grids.
/// </summary>
public enum JoinSubGridState
{
    /// <summary>
    /// Definitions of the source whose name is taken get a new name.
    /// </summary>
    JoinStateName,

    /// <summary>
    /// Definitions of the source are matched with those of the same name in the destination.
    /// </summary>
    Transporter,
}
