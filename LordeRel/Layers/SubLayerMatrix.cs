/*
 * Splits a rectangular geographic area into a grid of square cells, each holding a SubLayerList,
 * and passes bulk operations on to every cell. The constructor inflates the bounds, derives the
 * cell side and builds the cells column by column, each from top to bottom, so the list is
 * column-major. Lookups filter the cells by point containment, rectangle intersection or
 * emptiness, and return read-only copies. The bounds and all cells can switch coordinate system
 * together, and Clear drops every cell with nothing rebuilding them.
 */
using ZaldeRex;
using ZaldeRex.Model.GeoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeRel.Layers
{
    public partial class SubLayerMatrix
    {
        /// <summary>
        /// Divisor applied to the width to derive the cell side, and also the inflation used for a
        /// bounds narrower or shorter than this.
        /// </summary>
        const double CELL_SIZE_METER = 10;

        GeoRectangleD _bounds;
        readonly SizeD _boundSize;
        readonly IList<SubLayerList> _subLayerMatrix = [];

        public SubLayerMatrix(GeoRectangleD bounds)
        {
            // A bounds narrower or shorter than 10 is inflated by 10 on that axis, otherwise by 1.
            double minWidth = 1.0, minHeight = 1.0;
            if (bounds.W < CELL_SIZE_METER) minWidth = CELL_SIZE_METER;
            if (bounds.H < CELL_SIZE_METER) minHeight = CELL_SIZE_METER;

            _bounds = bounds;
            // With an empty rectangle no cells are built and _boundSize keeps its default, so
            // every query then returns nothing.
            if (_bounds.IsEmpty) return; // sometimes empty bounds comes, just ignore 
            _bounds.Inflate(minWidth, minHeight); // empty bounds cannot be inflated
            // The cell side is a tenth of the inflated width, rounded up, and is used on both
            // axes, so cells are square; e.g. width 1000 and height 250 give side 100, 10 columns
            // and 3 rows.
            int boundSizeCeil = (int)Math.Ceiling(_bounds.W / CELL_SIZE_METER);
            _boundSize = new SizeD(boundSizeCeil, boundSizeCeil);

            Create();
        }

        /// <summary>
        /// Cells needed to cover the bounds across and down.
        /// </summary>
        int NumberOfColumns => (int)Math.Ceiling(_bounds.W / _boundSize.Width);
        /// <summary>
        /// Rows use the same side, so a tall bounds gets more rows than columns, while the width
        /// always yields at most ten columns, e.g. width 12 gives side 2 and 6 columns.
        /// </summary>
        int NumberOfRows => (int)Math.Ceiling(_bounds.H / _boundSize.Height);

        public void Clear()
        {
            // Removes every cell; the matrix stays empty because Create runs only from the
            // constructor.
            _subLayerMatrix.Clear();
        }

        public int NumberOfSubLayersInFirstCell()
        {
            // The first cell is the top-left one, because Create adds cells column by column
            // starting at the top.
            if (_subLayerMatrix.Count > 0) return _subLayerMatrix[0].Count;
            return 0;
        }

        public void ChangeCoordinateSystem(eCoordinateSystem cs)
        {
            // Nothing is converted when the system already matches.
            if (!_bounds.CS.Equals(cs))
            {
                _bounds = _bounds.ToCS(cs);
                foreach (var subLayer in _subLayerMatrix)
                    subLayer.ChangeCoordinateSystem(cs);
            }
        }

        /// <summary>
        /// Builds a fresh read-only copy on each access, reflecting the cells' emptiness at that
        /// moment.
        /// </summary>
        public IReadOnlyList<SubLayerList> NotEmptyCells => _subLayerMatrix.Where(sl => !sl.IsEmpty()).ToList().AsReadOnly();

        /// <summary>
        /// Copy of the cell list; the loops below iterate this snapshot rather than the live list.
        /// </summary>
        public IReadOnlyList<SubLayerList> AllCells => _subLayerMatrix.ToList().AsReadOnly();

        public SubLayerList SubLayerListContaining(GeoPointD centre)
        {
            // Returns the first match in column-major order, or default when the point lies
            // outside every cell; the point is converted into each cell's own coordinate system
            // before the test.
            return _subLayerMatrix.FirstOrDefault(sll =>
            {
                GeoRectangleD bounds = sll.Bounds;
                return bounds.Contains(centre.ToCS(sll.Bounds.CS));
            });
        }

        public IReadOnlyList<SubLayerList> GetSublayersIntersectsWith(GeoRectangleD bounds)
        {
            // Only non-empty cells are returned, and the query rectangle is converted into each
            // cell's coordinate system first.
            return _subLayerMatrix
                .Where(s => { GeoRectangleD b = s.Bounds; return b.IntersectsWith(bounds.ToCS(s.Bounds.CS)); })
                .Where(s => !s.IsEmpty())
                .ToList()
                .AsReadOnly();
        }

        public IReadOnlyList<SubLayerList> GetSublayersNotIntersectsWith(GeoRectangleD bounds)
        {
            // Complement of GetSublayersIntersectsWith among non-empty cells, so the two lists
            // together cover every non-empty cell.
            return _subLayerMatrix
                .Where(s => { GeoRectangleD b = s.Bounds; return !b.IntersectsWith(bounds.ToCS(s.Bounds.CS)); })
                .Where(s => !s.IsEmpty())
                .ToList()
                .AsReadOnly();
        }

        public void AddAndClearSubLayersByIndex(int sublayerIndex)
        {
            // Makes sure each cell has a sublayer at this index, then empties that sublayer
            // whether it was just added or already there.
            foreach (SubLayerList sll in AllCells)
                sll.AddSubLayerByIndexIfNotExists(sublayerIndex).Clear();
        }

        public void AddAndClearSubLayersByName(string name)
        {
            foreach (SubLayerList sll in AllCells)
                sll.GetSubLayerByNameAddIfNotExists(name).Clear();
        }

        public void SetLimitsOfSubLayers(int sublayerIndex, double firstLimit, double secondLimit)
        {
            foreach (SubLayerList sll in AllCells)
                sll.SetLimitsForSubLayer(sublayerIndex, firstLimit, secondLimit);
        }

        public void RefreshSubLayerLists(Action<SubLayer> action)
        {
            foreach (SubLayerList sll in AllCells)
                RefreshSubLayers(sll, action);
        }

        public void SetAllSubLayersToNotFinishedDrawing()
        {
            foreach (SubLayerList sll in AllCells)
                sll.SetAllSubLayersToNotFinishedDrawing();
        }

        public void ClearAllSubLayerLists()
        {
            // Calls Clear on each SubLayerList as a whole.
            foreach (SubLayerList sll in AllCells)
                sll.Clear();
        }

        public void ClearAllSubLayers()
        {
            // Keeps each list's sublayers in place and empties each one.
            foreach (SubLayerList sll in AllCells)
                foreach (SubLayer item in sll.SubLayers)
                    item.Clear();
        }

        public void SetLayersShowText(string layerName, bool show)
        {
            foreach (SubLayerList sll in AllCells)
                sll.SetLayerShowText(layerName, show);
            
        }

        private static void RefreshSubLayers(SubLayerList sll, Action<SubLayer> action)
        {
                foreach (SubLayer subLayer in sll.SubLayers)
                    action(subLayer);
        }

        private void Create()
        {
            AddSubLayersForColumns();
        }

        private void AddSubLayersForColumns()
        {
            // Each column's first cell starts at the previous column's top-right corner.
            GeoPointD position = _bounds.TopLeft;
            int numRows = NumberOfRows;
            for (int i = 0; i < NumberOfColumns; i++)
            {
                AddSubLayersForRows(numRows, position);
                var r = new GeoRectangleD(position, _boundSize);
                position = r.TopRight;
            }
        }

        private void AddSubLayersForRows(double numberOfRows, GeoPointD location)
        {
            // Each following cell starts at the previous one's bottom-left corner, so a column
            // fills from top to bottom.
            GeoPointD position = location.ToCS(_bounds.CS);
            for (int i = 0; i < numberOfRows; i++)
            {
                var r = new GeoRectangleD(position, _boundSize);
                _subLayerMatrix.Add(new SubLayerList(r));
                position = r.BottomLeft;
            }
        }
    }
}
