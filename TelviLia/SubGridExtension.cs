using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension methods for sub grids.
/// </summary>
public static class SubGridExtension
{
    /// <summary>
    /// The stations that are not compressors.
    /// </summary>
    public static IEnumerable<IStation> GetStations(this ISubGrid subGrid)
        => subGrid.Stations.Where(s => !s.IsCompressor);

    /// <summary>
    /// A copy of the sub grid's current capacity result, with copies of each object's result, so
    /// later calculations leave it unchanged.
    /// </summary>
    public static ISubGridResult GetCapacityResult(this ISubGrid subGrid)
        => SubGridResult.CreateCopyFromSubGrid(subGrid);

    /// <summary>
    /// Makes result the sub grid's result again: each object gets its result back.
    /// </summary>
    public static void UpdateResults(this ISubGrid subGrid, ISubGridResult result)
    {
        foreach (var r in result.MainResults)
            r.Key.Calc = r.Value;
        foreach (var r in result.StationResults)
            r.Key.Calc = r.Value;
        foreach (var r in result.NodeConsumerResults)
            r.Key.Calc = r.Value;
        foreach (var r in result.ProfileConsumerResults)
            r.Key.Calc = r.Value;
        subGrid.Result = result;
    }

    /// <summary>
    /// Whether the asset belongs to one of the sub grid's object lists; false for no sub grid.
    /// </summary>
    public static bool ContainsAsset(this ISubGrid subGrid, IIreneObject asset)
    {
        if (subGrid == null || asset == null)
            return false;
        return asset switch
        {
            IPipeline pipeline => subGrid.Pipelines.Contains(pipeline),
            IStation station => subGrid.Stations.Contains(station),
            IValve valve => subGrid.Valves.Contains(valve),
            INodeConsumer consumer => subGrid.Consumers.Contains(consumer),
            IProfileConsumer profileConsumer => subGrid.ProfileConsumers.Contains(profileConsumer),
            IHeightNode heightNode => subGrid.HeightNodes.Contains(heightNode),
            _ => false,
        };
    }

    /// <summary>
    /// Rotation of a valve symbol in radians: the negated mean direction of the pipe ends at the
    /// valve, each folded into [0, pi] so a pipe and its reverse count the same. Pipe ends are
    /// taken from the valve's node, or without one, within tol_mm of the valve. 0 without pipes.
    /// </summary>
    public static double CalcRotationAngle(this ISubGrid subGrid, IValve valve, double tol_mm)
    {
        var node = valve.Calc?.Node;
        var ends = new List<(GeoPointD End, GeoPointD Next)>();
        foreach (IPipeline pl in subGrid.Pipelines.Where(p => p.Coordinates.Count > 1))
        {
            int j = pl.Coordinates.Count - 1;
            bool atStart = node != null ? pl.Calc?.Node1 == node : Conversion.Distance_mm(pl.Coordinates[0], valve.Position) < tol_mm;
            bool atEnd = node != null ? pl.Calc?.Node2 == node : Conversion.Distance_mm(pl.Coordinates[j], valve.Position) < tol_mm;
            if (atStart)
                ends.Add((pl.Coordinates[0], pl.Coordinates[1]));
            if (atEnd)
                ends.Add((pl.Coordinates[j], pl.Coordinates[j - 1]));
        }
        if (ends.Count == 0)
            return 0;
        double sum = 0;
        foreach (var (end, next) in ends)
        {
            double dp = Math.Atan2(next.Y - end.Y, next.X - end.X);
            if (dp < 0)
                dp += Math.PI;
            sum += dp;
        }
        return -sum / ends.Count;
    }
}
