using System.Collections.Generic;
using System.Linq;
using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension methods for the results of sub grids.
/// </summary>
public static class SubGridResultExtension
{
    /// <summary>
    /// Gives a sub grid of grid a new, empty result that holds a result for each of its objects,
    /// creating the objects' results that are missing.
    /// </summary>
    public static void InitializeSubGridResult(this IGrid grid, ISubGrid subGrid)
    {
        var result = new SubGridResult() { Parent = grid };
        subGrid.Result = result;
        var objects = new List<IIreneObject>();
        objects.AddRange(subGrid.Pipelines);
        objects.AddRange(subGrid.Stations);
        objects.AddRange(subGrid.Consumers);
        objects.AddRange(subGrid.ProfileConsumers);
        objects.AddRange(subGrid.Valves);
        objects.AddRange(subGrid.HeightNodes);
        foreach (var item in objects.Where(o => o.Parent == null))
            item.Parent = subGrid;
        foreach (var item in objects)
            result.Add(item);
    }
}
