using System;
using System.Collections.Generic;
using System.Linq;

using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Operations;

using EllaDex;

namespace TelviLia
{
    /// <summary>
    /// Extension methods for the <see cref="IGrid"/> interface.
    /// Contains methods that concern the searching of IreneObjects in the grid.
    /// </summary>
    public static class GridExtension
    {
        /// <summary>
        /// Searches all <see cref="IIreneObject"/>s for a given search string.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="searchString">String to search for.</param>
        /// <param name="searchItems">Dictionary of which items to search.</param>
        /// <returns>List of IreneObject in the IGrid which contain the searchstring.</returns>
        public static IList<IIreneObject> SearchItemsByname(this IGrid grid, string searchString, Dictionary<string, object> searchItems)
        {
            // Matches are appended in a fixed order: per subgrid in the order pipelines, stations,
            // valves, consumers, profile consumers, height nodes, and then workplans and notes
            // once for the whole grid. An object is never added twice by one category, but the
            // same object could appear again if a subgrid collection shares it.
            var foundObjects = new List<IIreneObject>();
            // Matching uses the current UI culture and ignores case, so results can differ between
            // machines with different culture settings.
            StringComparison ignoreCase = StringComparison.CurrentCultureIgnoreCase;

            foreach (var subgrid in grid.SubGrids)
            {
                // Only the keys of searchItems are consulted, and their values are ignored. A key
                // that is missing disables that category. An empty dictionary yields an empty
                // list.
                if (searchItems.ContainsKey("Leiding"))
                {
                    // The non-short-circuiting | still only evaluates each side once, and both
                    // sides are null-guarded, so an object with a null Name or null Code can still
                    // match on the other field.
                    foundObjects.AddRange(subgrid.Pipelines.Where(pipeline => (pipeline.Name?.Contains(searchString, ignoreCase) ?? false) | (pipeline.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
                if (searchItems.ContainsKey("Station"))
                {
                    foundObjects.AddRange(subgrid.Stations.Where(station => (station.Name?.Contains(searchString, ignoreCase) ?? false) | (station.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
                if (searchItems.ContainsKey("Afsluiter"))
                {
                    foundObjects.AddRange(subgrid.Valves.Where(valve => (valve.Name?.Contains(searchString, ignoreCase) ?? false) | (valve.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
                if (searchItems.ContainsKey("Verbruiker"))
                {
                    foundObjects.AddRange(subgrid.Consumers.Where(nodeConsumer => (nodeConsumer.Name?.Contains(searchString, ignoreCase) ?? false) | (nodeConsumer.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
                if (searchItems.ContainsKey("Profielverbruiker"))
                {
                    foundObjects.AddRange(subgrid.ProfileConsumers.Where(profileConsumer => (profileConsumer.Name?.Contains(searchString, ignoreCase) ?? false) | (profileConsumer.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
                if (searchItems.ContainsKey("Hoogte"))
                {
                    foundObjects.AddRange(subgrid.HeightNodes.Where(heightNode => (heightNode.Name?.Contains(searchString, ignoreCase) ?? false) | (heightNode.Code?.Contains(searchString, ignoreCase) ?? false)));
                }
            }

            // Workplans and notes belong to the grid rather than to a subgrid, so they are
            // searched once, after the subgrid loop.
            if (searchItems.ContainsKey("Werkplan"))
            {
                foundObjects.AddRange(grid.Workplans.Where(workplan => (workplan.Name?.Contains(searchString, ignoreCase) ?? false) | (workplan.Code?.Contains(searchString, ignoreCase) ?? false)));
            }
            if (searchItems.ContainsKey("Notitie"))
            {
                // Notes are matched on their short and full text, because they are searched by
                // content rather than by Name or Code.
                foundObjects.AddRange(grid.PostIts.Where(postit => (postit.ShortText?.Contains(searchString, ignoreCase) ?? false) | (postit.FullText?.Contains(searchString, ignoreCase) ?? false)));
            }

            return foundObjects;
        }

        /// <summary>
        /// Searches all <see cref="IIreneObject"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of IIreneObjects within tolerance.</returns>
        public static IList<IIreneObject> SearchItem(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid? sg)
        {
            // A null subgrid widens the search to every subgrid of the grid, and it also includes
            // notes and workplans. Those two are never returned when a specific subgrid is given.
            if (sg is null)
            {
                // The private overload calls back into this method with each non-null subgrid, so
                // the recursion ends after one level.
                return SearchItem(grid, pt, tolMM);
            }

            // Results are grouped by object type in the order below, not sorted by distance.
            var result = new List<IIreneObject>();
            result.AddRange(grid.SearchPipeline(pt, tolMM, sg));
            result.AddRange(grid.SearchStation(pt, tolMM, sg));
            result.AddRange(grid.SearchValve(pt, tolMM, sg));
            result.AddRange(grid.SearchConsumer(pt, tolMM, sg));
            result.AddRange(grid.SearchProfileConsumer(pt, tolMM, sg));
            result.AddRange(grid.SearchHeightNodes(pt, tolMM, sg));

            return result;
        }

        /// <summary>
        /// Searches all <see cref="IPipeline"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of IPipelines objects within tolerance.</returns>
        public static IList<IIreneObject> SearchPipeline(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            // The parameter is declared non-nullable, but callers can still pass null. Null falls
            // back to searching all subgrids.
            if (sg is null)
            {
                return SearchPipeline(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            // Pipelines are measured to the nearest point on their polyline rather than to a
            // single position. The comparison is strict, so an object exactly tolMM away is
            // excluded.
            list.AddRange(sg.Pipelines.Where(pipeline => pipeline.Coordinates.NearestPoint(pt, out _).Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// Searches all <see cref="IStation"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of IStations objects within tolerance.</returns>
        public static IList<IIreneObject> SearchStation(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            if (sg is null)
            {
                return SearchStation(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            // The comparison is strict: a distance equal to tolMM does not match. A tolerance of
            // zero or less therefore never matches anything.
            list.AddRange(sg.Stations.Where(station => station.Position.Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// Searches all <see cref="IValve"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of IValves objects within tolerance.</returns>
        public static IList<IIreneObject> SearchValve(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            if (sg is null)
            {
                return SearchValve(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            list.AddRange(sg.Valves.Where(valve => valve.Position.Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// Searches all <see cref="INodeConsumer"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of IConsumer within tolerance.</returns>
        public static IList<IIreneObject> SearchConsumer(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            if (sg is null)
            {
                return SearchConsumer(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            list.AddRange(sg.Consumers.Where(nodeConsumer => nodeConsumer.Position.Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// Searches all <see cref="IProfileConsumer"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of ProfileConsumer within tolerance.</returns>
        public static IList<IIreneObject> SearchProfileConsumer(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            if (sg is null)
            {
                return SearchProfileConsumer(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            list.AddRange(sg.ProfileConsumers.Where(profileConsumer => profileConsumer.Position.Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// Searches all <see cref="IHeightNode"/>s with a tolerance of tolMM around the searched <see cref="GeoPoint"/>.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Search point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <param name="sg">The Subgrid to limit the search to.</param>
        /// <returns>List of HeightNode within tolerance.</returns>
        public static IList<IIreneObject> SearchHeightNodes(this IGrid grid, GeoPointD pt, double tolMM, ISubGrid sg)
        {
            if (sg is null)
            {
                return SearchHeightNodes(grid, pt, tolMM);
            }

            var list = new List<IIreneObject>();
            list.AddRange(sg.HeightNodes.Where(heightNode => heightNode.Position.Distance_mm(pt) < tolMM));
            return list;
        }

        /// <summary>
        /// This overload is private and takes no subgrid argument. Public callers reach it only
        /// through the null-subgrid case.
        /// </summary>
        private static IList<IIreneObject> SearchItem(IGrid grid, GeoPointD pt, double tolMM)
        {
            var result = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                result.AddRange(grid.SearchItem(pt, tolMM, sg));
            }

            // Notes and workplans are added after all subgrid objects, so they always come last in
            // the list.
            result.AddRange(grid.PostIts.Where(x => x.Position.Distance_mm(pt) < tolMM));
            result.AddRange(grid.Workplans.Where(x => x.Position.Distance_mm(pt) < tolMM));
            return result;
        }

        private static IList<IIreneObject> SearchPipeline(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchPipeline(pt, tolMM, sg));
            }

            return list;
        }

        private static IList<IIreneObject> SearchStation(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchStation(pt, tolMM, sg));
            }

            return list;
        }

        private static IList<IIreneObject> SearchValve(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchValve(pt, tolMM, sg));
            }

            return list;
        }

        private static IList<IIreneObject> SearchConsumer(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchConsumer(pt, tolMM, sg));
            }

            return list;
        }

        private static IList<IIreneObject> SearchProfileConsumer(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchProfileConsumer(pt, tolMM, sg));
            }

            return list;
        }

        private static IList<IIreneObject> SearchHeightNodes(IGrid grid, GeoPointD pt, double tolMM)
        {
            var list = new List<IIreneObject>();
            foreach (var sg in grid.SubGrids)
            {
                list.AddRange(grid.SearchHeightNodes(pt, tolMM, sg));
            }

            return list;
        }

        /// <summary>
        /// Iterates over all object types of the supplied grid and determines the
        /// subgrid where an object is the closest to the specified point.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="pt">Point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <returns>The <see cref="ISubGrid"/> with the nearest Irene item for the specified point; otherwise null.</returns>
        internal static ISubGrid? FindSubGridClostestToPoint(this IGrid grid, GeoPointD pt, double tolMM)
        {
            // This holds the best distance seen in any earlier subgrid. A subgrid wins only if its
            // closest object is strictly nearer, so on a tie the earlier subgrid is kept.
            var initialDistance = tolMM;
            ISubGrid? result = null;

            // tolMM is not reset per subgrid. It shrinks to the smallest distance found so far
            // across all subgrids, so a later subgrid only lowers it with a strictly closer
            // object.
            foreach (var subgrid in grid.SubGrids)
            {
                foreach (var pipe in subgrid.Pipelines)
                {
                    double distance_mm = pipe.Coordinates.NearestPoint(pt, out _).Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                foreach (var station in subgrid.Stations)
                {
                    double distance_mm = station.Position.Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                foreach (var valve in subgrid.Valves)
                {
                    double distance_mm = valve.Position.Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                foreach (var nodeConsumer in subgrid.Consumers)
                {
                    double distance_mm = nodeConsumer.Position.Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                foreach (var profileConsumer in subgrid.ProfileConsumers)
                {
                    double distance_mm = profileConsumer.Position.Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                foreach (var heightNode in subgrid.HeightNodes)
                {
                    double distance_mm = heightNode.Position.Distance_mm(pt);
                    if (distance_mm < tolMM)
                    {
                        tolMM = distance_mm;
                    }
                }

                // If no object lies within the input tolerance, tolMM keeps its input value and no
                // subgrid is chosen. With no subgrids at all, null is returned.
                if (tolMM < initialDistance)
                {
                    result = subgrid;
                    initialDistance = tolMM;
                }
            }

            return result;
        }

        /// <summary>
        /// Find the best matching sub grid for the given workplan.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="wp">Workplan.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <returns>The best matching <see cref="ISubGrid"/> for the specified workplan; otherwise null.</returns>
        internal static ISubGrid? FindSubGridForWorkplan(this IGrid grid, IWorkplan wp, double tolMM)
        {
            ISubGrid? result = null;
            // Actions with an invalid position are dropped before voting, so a workplan whose
            // actions all lack a position returns null.
            var wpActions = wp.Actions.Where(a => !a.Position.IsInvalid).ToList();
            if (wpActions.Count > 0)
            {
                var sgFoundDict = new Dictionary<ISubGrid, int>();
                // Each action casts one vote for the subgrid it resolves to. Actions that resolve
                // to null cast no vote.
                foreach (var wpa in wpActions)
                {
                    var subgrid = grid.FindSubGridForWorkplanAction(wpa, tolMM);
                    if (subgrid is not null)
                    {
                        if (sgFoundDict.ContainsKey(subgrid))
                        {
                            sgFoundDict[subgrid]++;
                        }
                        else
                        {
                            sgFoundDict.Add(subgrid, 1);
                        }
                    }
                }

                if (sgFoundDict.Count > 0)
                {
                    // OrderByDescending is a stable sort, so on a tied count the subgrid that was
                    // first added to the dictionary wins. For example, votes A=2, B=2, C=1 select
                    // A if A was found first.
                    result = sgFoundDict.OrderByDescending(key => key.Value).First().Key;
                }
            }

            return result;
        }

        /// <summary>
        /// Find the best matching sub grid for the given workplan action.
        /// </summary>
        /// <param name="grid">Grid.</param>
        /// <param name="wa">Workplan action.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <returns>The best matching <see cref="ISubGrid"/> for the specified workplan action; otherwise null.</returns>
        internal static ISubGrid? FindSubGridForWorkplanAction(this IGrid grid, IWorkplanAction wa, double tolMM)
        {
            // tolMM and initialDistance are passed by value, so changes made inside these local
            // functions do not leak into the caller or between them.
            ISubGrid? FindSubGridForStation(IGrid grid, IWorkplanAction wa, double tolMM, double initialDistance)
            {
                ISubGrid? result = null;

                foreach (var subgrid in grid.SubGrids)
                {
                    // The tolerance passed in is the smallest distance found so far, including
                    // earlier subgrids. A subgrid replaces the current result only with a strictly
                    // closer item, and the first subgrid keeps ties.
                    tolMM = SearchItemForPoint(subgrid.Stations, wa.Position, tolMM);
                    if (tolMM < initialDistance)
                    {
                        result = subgrid;
                        initialDistance = tolMM;
                    }
                }

                return result;
            }

            ISubGrid? FindSubGridForValve(IGrid grid, IWorkplanAction wa, double tolMM, double initialDistance)
            {
                ISubGrid? result = null;

                foreach (var subgrid in grid.SubGrids)
                {
                    tolMM = SearchItemForPoint(subgrid.Valves, wa.Position, tolMM);
                    if (tolMM < initialDistance)
                    {
                        result = subgrid;
                        initialDistance = tolMM;
                    }
                }

                return result;
            }

            ISubGrid? FindSubGridForConsumer(IGrid grid, IWorkplanAction wa, double tolMM, double initialDistance)
            {
                ISubGrid? result = null;

                foreach (var subgrid in grid.SubGrids)
                {
                    tolMM = SearchItemForPoint(subgrid.Consumers, wa.Position, tolMM);
                    if (tolMM < initialDistance)
                    {
                        result = subgrid;
                        initialDistance = tolMM;
                    }
                }

                return result;
            }

            ISubGrid? FindSubGridForProfileConsumer(IGrid grid, IWorkplanAction wa, double tolMM, double initialDistance)
            {
                ISubGrid? result = null;

                foreach (var subgrid in grid.SubGrids)
                {
                    tolMM = SearchItemForPoint(subgrid.ProfileConsumers, wa.Position, tolMM);
                    if (tolMM < initialDistance)
                    {
                        result = subgrid;
                        initialDistance = tolMM;
                    }
                }

                return result;
            }

            ISubGrid? FindSubGridForPipeline(IGrid grid, IWorkplanAction wa, double tolMM, double initialDistance)
            {
                ISubGrid? result = null;

                foreach (var subgrid in grid.SubGrids)
                {
                    foreach (var pipe in subgrid.Pipelines)
                    {
                        // Pipelines are measured to the nearest point along their coordinates, so
                        // an action anywhere along a pipe can match, not only one near an
                        // endpoint.
                        double distance_mm = pipe.Coordinates.NearestPoint(wa.Position, out _).Distance_mm(wa.Position);
                        if (distance_mm < tolMM)
                        {
                            tolMM = distance_mm;
                        }
                    }

                    // When no pipe is within the tolerance, tolMM stays at its input value and
                    // the subgrid is not taken.
                    if (tolMM < initialDistance)
                    {
                        result = subgrid;
                        initialDistance = tolMM;
                    }
                }

                return result;
            }

            // Starting at the tolerance means only an object strictly within it counts as an
            // improvement.
            var initialDistance = tolMM;
            ISubGrid? result = null;

            // The action type decides which object kind is searched. Only stations, valves,
            // consumers, profile consumers or pipelines are considered, never height nodes. Any
            // descriptor not listed here leaves the result null.
            switch (wa.Ad)
            {
                case eActionDescriptor.PressureIncrease:
                case eActionDescriptor.PressureDecrease:
                case eActionDescriptor.SetFlow:
                case eActionDescriptor.OutOfServiceStation:
                    result = FindSubGridForStation(grid, wa, tolMM, initialDistance);
                    break;

                case eActionDescriptor.ValveOpen:
                case eActionDescriptor.ValvOutOfService:
                    result = FindSubGridForValve(grid, wa, tolMM, initialDistance);
                    break;

                case eActionDescriptor.ConsumerConnect:
                case eActionDescriptor.ConsumerDisconnect:
                case eActionDescriptor.ConsumerOutOfService:
                    result = FindSubGridForConsumer(grid, wa, tolMM, initialDistance);
                    break;

                case eActionDescriptor.ProfileConsumerConnect:
                case eActionDescriptor.ProfileConsumerDisconnect:
                case eActionDescriptor.ProfileConsumerOutOfService:
                    result = FindSubGridForProfileConsumer(grid, wa, tolMM, initialDistance);
                    break;

                case eActionDescriptor.AddPipeline:
                case eActionDescriptor.PipeOutOfService:
                case eActionDescriptor.RemovePipeline:
                case eActionDescriptor.CutPipeline:
                case eActionDescriptor.JoinPipelines:
                case eActionDescriptor.AddLinearProfileFloor:
                case eActionDescriptor.PipelineOutOfServiceConverter:
                    result = FindSubGridForPipeline(grid, wa, tolMM, initialDistance);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Iterates over the specified item collection and determines the smallest distance
        /// of the collection items to the specified point.
        /// </summary>
        /// <typeparam name="T">Irene item type.</typeparam>
        /// <param name="items">Irene item collection.</param>
        /// <param name="position">Point.</param>
        /// <param name="tolMM">Tolerance in millimeters.</param>
        /// <returns>The minimum distance of the collection items to the specified point.</returns>
        internal static double SearchItemForPoint<T>(IList<T> items, GeoPointD position, double tolMM)
            where T : IIreneObject
        {
            // The items are measured by their Position only. An empty collection returns tolMM
            // unchanged.
            foreach (var item in items)
            {
                double distance_mm = item.Position.Distance_mm(position);
                if (distance_mm < tolMM)
                {
                    tolMM = distance_mm;
                }
            }

            // The returned value is the smaller of tolMM and the nearest item distance. For
            // example, items at 800 mm and 300 mm with tolMM = 500 return 300, and with tolMM =
            // 200 they return 200.
            return tolMM;
        }
    }
}
