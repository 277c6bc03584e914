/*
 * Edits the grid's model and mirrors each edit on the drawing surface. When the surface is null,
 * only the model changes. Objects are added to and removed from their Parent sub-grid, and
 * sub-grids from the grid, each model step coming before the matching map call. The fence is read
 * from the surface on every request, and EAN codes are generated and checked against the codes of
 * all profile consumers in the grid.
 */
using ZaldeRex;

namespace IreneServices
{
    /// <summary>
    /// Makes each change in the grid's model and then on the map, when there is one.
    /// </summary>
    public class IreneService : IIreneService
    {
        /// <summary>
        /// One generator serves all instances; GenerateEAN locks it while drawing digits because
        /// Random must not be used from several threads at once.
        /// </summary>
        private static readonly Random _random = new Random();

        public IreneService(IGrid grid, IDrawingSurface drawingSurface)
        {
            Grid = grid;
            DrawingSurface = drawingSurface;
        }

        public IGrid Grid { get; }

        public IDrawingSurface DrawingSurface { get; }

        /// <summary>
        /// The list is empty when there is no surface, so no fence is enabled.
        /// </summary>
        public IList<GeoPointD> FenceCoordinates => DrawingSurface?.FenceCoordinates ?? new List<GeoPointD>();

        /// <summary>
        /// A polygon needs at least three corners.
        /// </summary>
        public bool IsFenceEnabled => FenceCoordinates.Count > 2;

        /// <summary>
        /// Even-odd test against the fence polygon, in the fence's coordinate system.
        /// </summary>
        public bool IsInsideFence(GeoPointD point)
        {
            var fence = FenceCoordinates;
            if (fence.Count < 3)
            {
                return false;
            }

            // Only the first corner's CS is used; the X and Y of the other corners are compared as
            // they are.
            var p = point.ToCS(fence[0].CS);
            bool inside = false;
            // j trails i by one, starting at the last corner, so every edge, including the closing
            // one, is tested.
            for (int i = 0, j = fence.Count - 1; i < fence.Count; j = i++)
            {
                // An edge counts when it straddles the point's Y and its crossing lies right of
                // the point; a horizontal edge fails the first test, so its zero divisor is never
                // reached. Example: for the square (0,0),(4,0),(4,4),(0,4) and the point (1,2),
                // only the edges at x=4 and x=0 straddle Y=2, and only x=4 lies right of X=1, so
                // one crossing gives inside.
                if ((fence[i].Y > p.Y) != (fence[j].Y > p.Y)
                    && p.X < (fence[j].X - fence[i].X) * (p.Y - fence[i].Y) / (fence[j].Y - fence[i].Y) + fence[i].X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public void Add(IIreneObject item)
        {
            // The item's Parent must be set beforehand; the model changes before the map does.
            item.Parent.Add(item);
            DrawingSurface?.AddVisual(item);
        }

        public void Add<T>(IList<T> items) where T : IIreneObject
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public void Delete(IIreneObject item)
        {
            item.Parent.Remove(item);
            DrawingSurface?.RemoveVisual(item);
        }

        public void Delete<T>(IList<T> items) where T : IIreneObject
        {
            foreach (var item in items)
            {
                Delete(item);
            }
        }

        public void Add(ISubGrid subGrid)
        {
            // Parent is set before the sub-grid joins the list, so it belongs to this grid.
            subGrid.Parent = Grid;
            Grid.SubGrids.Add(subGrid);
            // The returned task is not awaited, so the layer may still be building when Add
            // returns.
            DrawingSurface?.ResetSubGridLayer(subGrid);
        }

        public void Delete(ISubGrid subGrid)
        {
            Grid.SubGrids.Remove(subGrid);
            DrawingSurface?.RemoveSubGridLayer(subGrid);
        }

        public void AddSubGrids(IList<ISubGrid> subGrids)
        {
            foreach (var subGrid in subGrids)
            {
                Add(subGrid);
            }
        }

        public void DeleteSubGrids(IList<ISubGrid> subGrids)
        {
            foreach (var subGrid in subGrids)
            {
                Delete(subGrid);
            }
        }

        public void Move(IIreneObject item, GeoPointD position)
        {
            item.Position = position;
            DrawingSurface?.UpdateVisual(item);
        }

        public void UpdateExtendedPipeline(IPipeline pipeline, IList<GeoPointD> coordinates)
        {
            // The coordinates are copied into a new list, so later changes to the caller's list do
            // not move the pipeline, and the bounds are recomputed from that copy.
            pipeline.Coordinates = coordinates.ToList();
            pipeline.Bounds = new GeoRectangleD(pipeline.Coordinates);
            DrawingSurface?.UpdateVisual(pipeline);
        }

        public void UpdateVisuals(IIreneObject item) => DrawingSurface?.UpdateVisual(item);

        public void LocateObject(IIreneObject item) => DrawingSurface?.LocateObject(item);

        public void HiLiteObject(IIreneObject item) => DrawingSurface?.HiLiteObject(item);

        public void CenterAndZoomOnLocation(GeoPointD position) => DrawingSurface?.CenterAndZoomOnLocation(position);

        public void RefreshCalculationThemes() => DrawingSurface?.RefreshCalculationThemes();

        public void RefreshAllLayers(bool resetLimits, bool refreshThemes) => DrawingSurface?.RefreshAllLayers(resetLimits, refreshThemes);

        /// <summary>
        /// Without a surface a completed task is returned, so callers can always await the result.
        /// </summary>
        public Task ResetSubGridLayer(ISubGrid subGrid) => DrawingSurface?.ResetSubGridLayer(subGrid) ?? Task.CompletedTask;

        public Task UpdateSupplyTheme(IIreneObject source, ISubGrid subGrid) => DrawingSurface?.UpdateSupplyTheme(source, subGrid) ?? Task.CompletedTask;

        /// <summary>
        /// 17 random digits and the GS1 check digit, drawn again while a profile consumer of the
        /// grid has the code.
        /// </summary>
        public string GenerateEAN()
        {
            string code;
            do
            {
                var digits = new char[18];
                int sum = 0;
                lock (_random)
                {
                    for (int i = 0; i < 17; i++)
                    {
                        // The first digit is drawn from 1 to 9, so the code has no leading zero.
                        int d = _random.Next(i == 0 ? 1 : 0, 10);
                        digits[i] = (char)('0' + d);
                        // From the right, digits before the check digit weigh 3, 1, 3 ...
                        sum += d * ((17 - i) % 2 == 1 ? 3 : 1);
                    }
                }
                // The check digit brings the weighted sum up to the next multiple of 10: a sum of
                // 57 gives 3, and a sum of 60 gives 0.
                digits[17] = (char)('0' + ((10 - (sum % 10)) % 10));
                code = new string(digits);
            }
            while (CountEAN(code) > 0);
            return code;
        }

        /// <summary>
        /// The profile consumer being edited already holds its code, so one holder is still unique.
        /// </summary>
        public bool IsUniqueEAN(string code) => CountEAN(code) <= 1;

        /// <summary>
        /// Counts across every sub-grid by exact string comparison; GenerateEAN needs zero holders,
        /// while IsUniqueEAN allows one.
        /// </summary>
        private int CountEAN(string code) => Grid.SubGrids.SelectMany(sg => sg.ProfileConsumers).Count(pc => pc.Code == code);
    }
}
