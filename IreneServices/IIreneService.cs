using ZaldeRex;

namespace IreneServices
{
    /// <summary>
    /// Tells whether a fence is drawn and whether a point lies inside it.
    /// </summary>
    public interface IFenceService
    {
        bool IsFenceEnabled { get; }

        bool IsInsideFence(GeoPointD point);
    }

    /// <summary>
    /// Changes the grid and keeps the map in step: every edit of the screens and of the undo/redo
    /// commands goes through here.
    /// </summary>
    public interface IIreneService : IFenceService
    {
        IGrid Grid { get; }

        /// <summary>
        /// The map the grid is drawn on; null when the service runs without one.
        /// </summary>
        IDrawingSurface DrawingSurface { get; }

        IList<GeoPointD> FenceCoordinates { get; }

        /// <summary>
        /// Adds the object to its Parent sub-grid.
        /// </summary>
        void Add(IIreneObject item);

        void Add<T>(IList<T> items) where T : IIreneObject;

        void Delete(IIreneObject item);

        void Delete<T>(IList<T> items) where T : IIreneObject;

        void Add(ISubGrid subGrid);

        void Delete(ISubGrid subGrid);

        void AddSubGrids(IList<ISubGrid> subGrids);

        void DeleteSubGrids(IList<ISubGrid> subGrids);

        void Move(IIreneObject item, GeoPointD position);

        /// <summary>
        /// Gives the pipeline its new course; its length is set by the caller.
        /// </summary>
        void UpdateExtendedPipeline(IPipeline pipeline, IList<GeoPointD> coordinates);

        void UpdateVisuals(IIreneObject item);

        void LocateObject(IIreneObject item);

        void HiLiteObject(IIreneObject item);

        void CenterAndZoomOnLocation(GeoPointD position);

        void RefreshCalculationThemes();

        void RefreshAllLayers(bool resetLimits, bool refreshThemes);

        Task ResetSubGridLayer(ISubGrid subGrid);

        /// <summary>
        /// A new 18-digit EAN code that no profile consumer of the grid has yet.
        /// </summary>
        string GenerateEAN();

        bool IsUniqueEAN(string code);
    }
}
