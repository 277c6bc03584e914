using ZaldeRex;
using System.Windows;
namespace LordeRel.Layers
{
    using WorldFile = TileServer.WorldFile;

    /// <summary>
    /// Source of map tiles for MapLayer: images with world files in a local folder, in the given
    /// coordinate system. The folder is read once; a request returns the tiles that meet the view.
    /// </summary>
    public class GeoMapServerBase
    {
        private readonly string _path;
        private readonly eCoordinateSystem _cs;
        private List<WorldFile> _worldFiles;

        public GeoMapServerBase(string name, string path, eCoordinateSystem cs)
        {
            Name = name;
            _path = path;
            _cs = cs;
        }

        /// <summary>
        /// Shown on the overlay as the source of the map.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Tiles whose bounds meet the given bounds. The canvas size is not needed for local
        /// files, which come in one resolution.
        /// </summary>
        public virtual Task<IList<WorldFile>> GetTilesAsync(GeoRectangleD bounds, Size canvasSize, CancellationToken cancellationToken)
        {
            return Task.Run<IList<WorldFile>>(() =>
            {
                if (_worldFiles == null)
                {
                    var worldFiles = new List<WorldFile>();
                    WorldFile.BuildWorldFileListFromPath(_path, worldFiles, _cs);
                    _worldFiles = worldFiles;
                }
                cancellationToken.ThrowIfCancellationRequested();
                var view = bounds.ToCS(_cs);
                return _worldFiles.Where(w => w.IsWorldInfoFileRead && w.GeoBounds.IntersectsWith(view)).ToList();
            }, cancellationToken);
        }
    }
}
