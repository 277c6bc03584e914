using ZaldeRex;

namespace ESRIExport.Projections;

/// <summary>
/// Pairs a coordinate system with its ESRI projection text so exports can convert points and write
/// matching .prj files.
/// </summary>
public interface IProjection
{
    /// <summary>
    /// Name of projection system
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Enumerator for coordinate system.
    /// </summary>
    public eCoordinateSystem CoordinateSystem { get; }

    /// <summary>
    /// Projection in esri format.
    /// </summary>
    public string Projection { get; }
}
