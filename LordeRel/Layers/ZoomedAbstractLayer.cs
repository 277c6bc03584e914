/*
 * Extends AbstractLayer with a second, zoomed-out SubLayerMatrix over the same total bounds and a
 * separate single zoomed sublayer. A meters-per-pixel value picks which matrix serves lookups:
 * below 5 the inherited _subLayerMatrix, otherwise the zoomed-out one, and the reversed choice
 * names the matrix whose visuals are removed. Coordinate changes, clearing and redraw requests
 * reach the zoomed-out matrix after the base class handles its own. Both matrices must exist,
 * through CreateSubLayerMatrix, before the zoom-based lookups run.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRex;
using LordeRel.Interface;
using LordeRel.Themes;
using IreneTransformations;

namespace LordeRel.Layers
{
    public abstract class ZoomedAbstractLayer : AbstractLayer
    {
        /// <summary>
        /// Built over _totalBounds next to the inherited _subLayerMatrix, and serves lookups at 5
        /// meters per pixel and above.
        /// </summary>
        protected SubLayerMatrix _subLayerMatrixZoomedOut;
        /// <summary>
        /// Drawn with ZoomScaling and added or removed as one unit, outside both matrices.
        /// </summary>
        protected SubLayer _zoomedLayer;
        protected readonly List<string> _layerNames = [];

        protected ZoomedAbstractLayer(Transformations transformations, Theme theme, bool isActive) : base(transformations, theme, isActive)
        {
        }

        public sealed override bool ChangeCoordinateSystem(eCoordinateSystem cs)
        {
            // The zoomed-out matrix is converted and marked for redrawing only when the base class
            // reports that the system actually changed.
            if (base.ChangeCoordinateSystem(cs))
            {
                _subLayerMatrixZoomedOut?.ChangeCoordinateSystem(cs);
                _subLayerMatrixZoomedOut?.SetAllSubLayersToNotFinishedDrawing();
                return true;
            }
            return false;
        }

        public sealed override void ClearVisuals()
        {
            base.ClearVisuals();
            _subLayerMatrix?.ClearAllSubLayerLists();
            _subLayerMatrixZoomedOut?.ClearAllSubLayerLists();
        }

        public sealed override void SetAllLayersToReDraw()
        {
            base.SetAllLayersToReDraw();
            _subLayerMatrixZoomedOut?.SetAllSubLayersToNotFinishedDrawing();
        }

        protected override void CreateSubLayerMatrix()
        {
            base.CreateSubLayerMatrix();
            // The old matrix is emptied before a fresh one replaces it over the current
            // _totalBounds; an empty _totalBounds gives a matrix with no cells.
            _subLayerMatrixZoomedOut?.Clear();
            _subLayerMatrixZoomedOut = new SubLayerMatrix(_totalBounds);
        }

        protected async Task DrawZoomedLayer(CancellationToken token)
        {
            if ((_zoomedLayer == null) || (_zoomedLayer.IsEmpty())) return;
            // The theme draws into the sublayer before it is added, so it is added together with
            // its content.
            await DrawTheme(_zoomedLayer, token, ZoomScaling).ConfigureAwait(false);
            await AddSubLayer(_zoomedLayer).ConfigureAwait(false);
        }

        protected IReadOnlyList<SubLayerList> GetSubLayerListBasedOnZoomLevel(double pixelmeters)
        {
            // E.g. 3 meters per pixel uses the fine cells and 8 uses the zoomed-out cells; exactly
            // 5 counts as zoomed out.
            if (pixelmeters < 5.0)
                return _subLayerMatrix.NotEmptyCells;

            return _subLayerMatrixZoomedOut.NotEmptyCells;
        }

        protected IReadOnlyList<SubLayerList> GetSubLayerListBasedOnZoomLevelReversed(double pixelmeters)
        {
            // Returns the matrix not in use at this zoom, which RemoveSubLayers takes off the
            // display.
            if (pixelmeters < 5.0)
                return _subLayerMatrixZoomedOut.NotEmptyCells;

            return _subLayerMatrix.NotEmptyCells;
        }

        protected override SubLayerList GetSubLayersByLocation(GeoPointD location)
        {
            // Always searches the fine matrix, whatever the zoom, after converting the point into
            // the layer's coordinate system.
            return _subLayerMatrix.SubLayerListContaining(location.ToCS(_bounds.CS));
        }

        protected SubLayerList GetSubLayersByLocationBasedOnZoomLevel(GeoPointD position)
        {
            // Derives the zoom from the current transformations, then searches only the non-empty
            // cells of the matching matrix.
            double mpp = DrawUtils.MetersPerPixel(_transformations);

            return GetSubLayerListBasedOnZoomLevel(mpp).SubLayerListContainingSkipEmptyCells(position);
        }

        protected T GetVisualByLayerName<T, K>(K ireneitem, string layerName) where T : IIreneVisual where K : IIreneObject
        {
            SubLayerList sll = GetSubLayersByLocationBasedOnZoomLevel(ireneitem.Position);
            if (sll == null) return default;

            // Returns the first visual of type T found in any sublayer with this name, or default
            // when none holds one.
            foreach (SubLayer sl in sll.GetSubLayersByName(layerName))
            {
                T visual = sl.GetVisual<T, K>(ireneitem);
                if (visual != null)
                    return visual;
            }
            return default;
        }

        protected SubLayerList GetZoomedSubLayersContaining(GeoPointD location)
        {
            return _subLayerMatrixZoomedOut.SubLayerListContaining(location.ToCS(_bounds.CS));
        }

        protected async Task RemoveSubLayers(double pixelmeters, CancellationToken token)
        {
            IReadOnlyList<SubLayerList> list = GetSubLayerListBasedOnZoomLevelReversed(pixelmeters);

            foreach (SubLayerList item in list)
            {
                // Cancellation is checked before each cell, so cells already handled stay removed
                // when it fires.
                token.ThrowIfCancellationRequested();
                await Remove(item.SubLayers).ConfigureAwait(false);
            }
        }

        protected async Task RemoveZoomedLayer()
        {
            if (_zoomedLayer == null)
                return;

            // Taken off the display before its content is cleared.
            await Remove(_zoomedLayer).ConfigureAwait(false);
            _zoomedLayer.Clear();
        }
    }

}
