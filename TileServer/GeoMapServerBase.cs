using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ZaldeRex;

namespace TileServer
{
    /// <summary>
    /// Serves the map tiles for a view: here the georeferenced images (with their world files) of
    /// one local folder, listed once through the folder's WorldFileIndex.xml.
    /// </summary>
    public class GeoMapServerBase
    {
        private readonly string _path;
        private IList<WorldFile> _worldFiles;

        public GeoMapServerBase(string name, string path, eCoordinateSystem cs)
        {
            Name = name;
            _path = path;
            CS = cs;
        }

        /// <summary>
        /// Shown as the label of the map layer.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The coordinate system of the images' world files.
        /// </summary>
        public eCoordinateSystem CS { get; }

        /// <summary>
        /// The tiles that overlap the bounds. The images have one resolution, so the size of the
        /// canvas does not change the choice.
        /// </summary>
        public virtual Task<IList<WorldFile>> GetTilesAsync(GeoRectangleD bounds, Size canvasSize, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                if (_worldFiles == null)
                {
                    var worldFiles = new List<WorldFile>();
                    WorldFile.BuildWorldFileListFromPath(_path, worldFiles, CS);
                    _worldFiles = worldFiles;
                }
                cancellationToken.ThrowIfCancellationRequested();
                return (IList<WorldFile>)_worldFiles.Where(w => w.GeoBounds.IntersectsWith(bounds)).ToList();
            }, cancellationToken);
        }

        public override string ToString() => Name;
    }
}
