using System.Collections.Generic;
using System.Linq;
using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension methods for pipelines.
/// </summary>
public static class PipelineExtension
{
    /// <summary>
    /// Splits the pipeline at the point of its path nearest to splitPoint into two new pipelines,
    /// which are not added to the sub grid. Lengths and small consumers are divided by the length
    /// fraction, so the parts add up to the original. Returns false when a part would have fewer
    /// than two points.
    /// </summary>
    public static bool SplitNearPoint(this IPipeline pipeline, GeoPointD splitPoint, out IPipeline pipe1, out IPipeline pipe2)
    {
        GeoPointD npt = EllaDex.PipelineUtilities.NearestPoint(pipeline.Coordinates, splitPoint, out double fraction);
        var first = NewPart(pipeline, " - 1");
        var second = NewPart(pipeline, " - 2");
        pipe1 = first;
        pipe2 = second;

        first.Coordinates.Add(pipeline.Coordinates[0]);
        double total = Conversion.Distance_mm(pipeline.Coordinates);
        double along = 0;
        bool secondBegun = false;
        for (int i = 1; i < pipeline.Coordinates.Count; i++)
        {
            along += Conversion.Distance_mm(pipeline.Coordinates[i - 1], pipeline.Coordinates[i]);
            // The split point goes in before the first vertex at or beyond the fraction; every
            // later vertex belongs to the second part.
            if (!secondBegun && total > 0 && along / total >= fraction)
            {
                first.Coordinates.Add(npt);
                second.Coordinates.Add(npt);
                second.Coordinates.Add(pipeline.Coordinates[i]);
                secondBegun = true;
            }
            else if (secondBegun)
                second.Coordinates.Add(pipeline.Coordinates[i]);
            else
                first.Coordinates.Add(pipeline.Coordinates[i]);
        }
        if (first.Coordinates.Count < 2 || second.Coordinates.Count < 2)
            return false;

        first.Length_m = pipeline.Length_m * fraction;
        second.Length_m = pipeline.Length_m - first.Length_m;
        foreach (ISmallConsumer sc in pipeline.SmallConsumers)
        {
            var sc1 = sc.Clone();
            sc1.Count = sc.Count * fraction;
            first.SmallConsumers.Add(sc1);
            var sc2 = sc.Clone();
            sc2.Count = sc.Count - sc1.Count;
            second.SmallConsumers.Add(sc2);
        }
        first.Bounds = new GeoRectangleD(first.Coordinates);
        second.Bounds = new GeoRectangleD(second.Coordinates);
        return true;
    }

    /// <summary>
    /// Splits the pipeline as SplitNearPoint does, at distance_m from its first coordinate. The
    /// distance is in terms of Length_m, which is scaled to the drawn course.
    /// </summary>
    public static bool SplitAtDistance(this IPipeline pipeline, double distance_m, out IPipeline pipe1, out IPipeline pipe2)
    {
        double drawn_m = Conversion.Distance_mm(pipeline.Coordinates) / 1000.0;
        double along_m = pipeline.Length_m > 0 ? distance_m / pipeline.Length_m * drawn_m : distance_m;
        GeoPointD splitPoint = EllaDex.PipelineUtilities.PointAtDistanceFromFirstEndpoint(pipeline.Coordinates, along_m);
        return pipeline.SplitNearPoint(splitPoint, out pipe1, out pipe2);
    }

    /// <summary>
    /// Copies the input properties of source onto target, which keeps its own Idx, Parent and
    /// results.
    /// </summary>
    public static void CopyInputPropertiesTo(this IPipeline source, IPipeline target)
    {
        target.Code = source.Code;
        target.Name = source.Name;
        target.State = source.State;
        target.Year = source.Year;
        target.Material = source.Material;
        target.DesignMaterial = source.DesignMaterial;
        target.CMLdata = source.CMLdata;
        target.Length_m = source.Length_m;
        target.Coordinates = new List<GeoPointD>(source.Coordinates);
        target.SmallConsumers = source.SmallConsumers.Select(sc => sc.Clone()).ToList();
        target.Bounds = source.Bounds;
    }

    private static Pipeline NewPart(IPipeline pipeline, string suffix) => new Pipeline
    {
        Parent = pipeline.Parent,
        Code = pipeline.Code + suffix,
        Name = pipeline.Name,
        State = pipeline.State,
        Year = pipeline.Year,
        Material = pipeline.Material,
        DesignMaterial = pipeline.DesignMaterial,
        CMLdata = pipeline.CMLdata,
        Coordinates = new List<GeoPointD>(),
        SmallConsumers = new List<ISmallConsumer>(),
    };
}
