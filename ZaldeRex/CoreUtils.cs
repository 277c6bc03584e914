using ZaldeRex.Model.GeoObjects;
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex
{
    /// <summary>
	/// Provide utility methods for the core
	/// </summary>
    public static class CoreUtils
    {
        /// <summary>
        /// Compute the bounds (enclosing rectangle) for this grid.
        /// </summary>
        public static GeoRectangleD CalculateBounds(IGrid grid)
        {
            // The default rectangle is read before any subgrid is looked at, so it is ready for
            // both early exits below.
            if (grid == null)
                return PredefinedBounds.DefaultBounds;
            var defaultRect = PredefinedBounds.DefaultBounds.ToCS(grid.CapacityOptions.CS);
            // Starts empty so that the first subgrid rectangle united into it decides the extent.
            var rect = GeoRectangleD.CreateEmptyRect(grid.CapacityOptions.CS);

            // if there's no subgrid, default
            if (grid == null
                || grid.SubGrids?.Any() != true) // != true accounts for null
            {
                // A grid without subgrids still gets a usable map area instead of an empty
                // rectangle.
                return defaultRect;
            }

            // Each subgrid's own Bounds is rewritten here as a side effect, even when the grid
            // total does not use it.
            foreach (var subgrid in grid.SubGrids)
            {
                // update subgrid bounds
                if (UpdateBoundsForSubGrid(grid.CapacityOptions.CS, subgrid))
                {
                    // Only subgrids that produced real bounds are added, so the default rectangle
                    // of an empty subgrid never widens the grid area.
                    rect = GeoRectangleD.Union(subgrid.Bounds, rect);
                }
            }

            // empty rect? Default
            if (rect.IsEmpty)
            {
                // Reached when every subgrid failed, since the union of nothing stays empty.
                return defaultRect;
            }

            // Adds a margin of 50 in the units of the grid's coordinate system, so objects on the
            // edge are not cut off.
            rect.Inflate(50, 50);

            return rect;
        }
        /// <summary>
        /// update subgrid bounds for all objects in this subgrid. 
        /// The bounds will be adapted solely to the pipelines if they exist, 
        /// if not to the stations, if not to the valves, if not to the consumers
        /// return false if failed.
        /// </summary>
        public static bool UpdateBoundsForSubGrid(eCoordinateSystem cs, ISubGrid sg)
        {
            //Pipelines
            sg.Bounds = CalculateSubGridBoundsByPipelines(cs, sg.Pipelines);
            // Stations
            if (sg.Bounds.IsEmpty) sg.Bounds = CalculateSubGridBoundsByIIreneObject<IStation>(cs, sg.Stations);
            // Valves
            if (sg.Bounds.IsEmpty) sg.Bounds = CalculateSubGridBoundsByIIreneObject<IValve>(cs, sg.Valves);
            // Consumers
            if (sg.Bounds.IsEmpty) sg.Bounds = CalculateSubGridBoundsByIIreneObject<INodeConsumer>(cs, sg.Consumers);
            // Extend for ProfileConsumers
            sg.Bounds = ExtendBoundsForProfileConsumers(sg.Bounds, sg.ProfileConsumers);
            // empty rect? Default
            if (sg.Bounds.IsEmpty)
            {
                // An empty subgrid still gets the default area so callers can draw it, but the
                // false result keeps it out of the grid total.
                sg.Bounds = PredefinedBounds.DefaultBounds.ToCS(cs);
                return false;
            }

            // True means the bounds come from real objects of this subgrid.
            return true;
        }

        /// <summary>
        /// Calculate the bounding rectangle of all Pipelines 
        /// if there are no pipelines return default empty for given coordinates
        /// </summary>
        public static GeoRectangleD CalculateSubGridBoundsByPipelines(eCoordinateSystem cs, IEnumerable<IPipeline> pipelines)
        {
            // Returning an empty rectangle lets the caller fall back to stations, valves and
            // consumers.
            if (pipelines == null || pipelines.Any() == false)
                return GeoRectangleD.CreateEmptyRect(cs);

            // Seeding with the first pipeline avoids uniting with an empty rectangle. Each
            // pipeline is converted to the requested coordinate system before the union.
            var res = pipelines.First().Bounds.ToCS(cs);
            foreach (var pp in pipelines.Skip(1))
            {
                res = GeoRectangleD.Union(pp.Bounds.ToCS(cs), res);
            }
            return res;
        }

        /// <summary>
        /// Calculate the bounding rectangle of all IIreneObjects
        /// if there are no iobjects return default empty for given coordinates
        /// </summary>
        private static GeoRectangleD CalculateSubGridBoundsByIIreneObject<T>(eCoordinateSystem cs, IEnumerable<T> items)
            where T : IIreneObject
        {
            // Positions are united without a coordinate-system conversion, so they are assumed to
            // already be in cs.
            GeoRectangleD rect = GeoRectangleD.CreateEmptyRect(cs);

            // An empty result tells the caller to try the next kind of object.
            if (items == null || items.Any() == false)
                return rect;

            foreach (var iobject in items)
            {
                rect = GeoRectangleD.Union(rect, iobject.Position);
            }
            return rect;
        }

        /// <summary>
        /// Compute the bound taking into account profile consumers for a list of IIreneObjects.
        /// IProfileConsumers outside the bounds will enlarge the bounds.
        /// </summary>
        /// <param name="bounds">total bounds filled so far</param>
        /// <param name="iobjects">list of IIreneObjecs</param>
        /// <returns>The extended bounds including the profile consumers</returns>
        public static GeoRectangleD ExtendBoundsForProfileConsumers(GeoRectangleD bounds, IList<IProfileConsumer> iobjects)
        {
            var rect = bounds;

            if (iobjects == null || iobjects.Any() == false)
            {
                return rect;
            }

            // ToList takes a snapshot of the consumers outside the current rectangle. Each union
            // only grows the rectangle, so a consumer skipped here is never left outside.
            foreach (var consumer in iobjects.Where(o => !rect.Contains(o.Position)).ToList())
            {
                rect = GeoRectangleD.Union(rect, consumer.Position);
            }
            return rect;
        }
    }
}
