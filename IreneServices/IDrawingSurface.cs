using ZaldeRex;

namespace IreneServices
{
    /// <summary>
    /// What the service asks of the map control that draws the grid (the WPF map, IreneDraw).
    /// </summary>
    public interface IDrawingSurface
    {
        IList<GeoPointD> FenceCoordinates { get; }

        bool IsMarked(IIreneObject item);

        void AddVisual(IIreneObject item);

        void RemoveVisual(IIreneObject item);

        void UpdateVisual(IIreneObject item);

        Task ResetSubGridLayer(ISubGrid subGrid);

        void RemoveSubGridLayer(ISubGrid subGrid);

        void LocateObject(IIreneObject item);

        void HiLiteObject(IIreneObject item);

        void CenterAndZoomOnLocation(GeoPointD position);

        void RefreshCalculationThemes();

        void RefreshAllLayers(bool resetLimits, bool refreshThemes);

        /// <summary>
        /// Colours the sub-grid's pipelines by their share of gas from the given source.
        /// </summary>
        Task UpdateSupplyTheme(IIreneObject source, ISubGrid subGrid);
    }
}
