using System;
using System.Drawing.Imaging;
using System.IO;

namespace DalvaNex
{
    /// <summary>
    /// The modes, providers and colourings of the background map.
    /// </summary>
    public static class DynamicMap
    {
        /// <summary>
        /// Static: the images of the local map folder. Dynamic: map tiles by zoom level.
        /// singleGIS: one web-map layer, which puts the map in EPSG3857.
        /// </summary>
        public enum eMapModes { Static, Dynamic, singleGIS }

        public enum eDynamicModes { Offline, Online }

        public enum eMapProviders { BingMap, OpenStreetMap }

        public enum MapColor { NormalColor, GreyScale, SoftToneColor, DarkGrey }

        /// <summary>
        /// World files with a position beyond the national grid were written in mm; dividing by
        /// this brings them back to metres.
        /// </summary>
        public const double ScaleFactorWorldFilePositionReductionStatic = 1000.0;

        public static readonly ColorMatrix DefaultColorMatrix = new ColorMatrix();

        public static readonly ColorMatrix GreyScaleMatrix = new ColorMatrix(new float[][]
        {
            new float[] { 0.30f, 0.30f, 0.30f, 0, 0 },
            new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
            new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { 0, 0, 0, 0, 1 }
        });

        /// <summary>
        /// Colours pulled halfway to white, so the grid stands out.
        /// </summary>
        public static readonly ColorMatrix SoftToneMatrix = new ColorMatrix(new float[][]
        {
            new float[] { 0.5f, 0, 0, 0, 0 },
            new float[] { 0, 0.5f, 0, 0, 0 },
            new float[] { 0, 0, 0.5f, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { 0.5f, 0.5f, 0.5f, 0, 1 }
        });

        public static readonly ColorMatrix DarkGreyScaleMatrix = new ColorMatrix(new float[][]
        {
            new float[] { 0.15f, 0.15f, 0.15f, 0, 0 },
            new float[] { 0.30f, 0.30f, 0.30f, 0, 0 },
            new float[] { 0.05f, 0.05f, 0.05f, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { 0, 0, 0, 0, 1 }
        });
    }

    /// <summary>
    /// The background map in dynamic mode: map tiles kept per provider and zoom level in the map
    /// folder (MapDir\provider\zoom), each image with its world file. The folder of the zoom level
    /// that fits the view is indexed and drawn like the local map. Tiles are not downloaded here;
    /// the folders are filled beforehand (a tile server, an earlier session).
    /// </summary>
    public class DynamicBackgroundMap : BackgroundMap
    {
        private const int MaxZoomLevel = 20;
        /// <summary>
        /// A zoom level covers 40000 km at level 0 and half of that at each next level; the level
        /// is chosen so that a view is about four tiles wide.
        /// </summary>
        private const double EarthCircumferenceM = 40000000.0;

        private string _provider = DynamicMap.eMapProviders.BingMap.ToString();
        private int _zoomLevel = -1;
        private string _folder;

        public void SetMapProvider(string provider)
        {
            _provider = provider;
            _folder = null;
        }

        /// <summary>
        /// The zoom level for a view whose width is given in the display system.
        /// </summary>
        public void SetZoomLevel(RectangleD view)
        {
            double widthM = ViewInterface.WorldToLength(Math.Abs(view.Width)).m;
            if (widthM <= 0) return;
            int level = (int)Math.Round(Math.Log(EarthCircumferenceM / (widthM / 4.0), 2));
            _zoomLevel = Math.Max(0, Math.Min(MaxZoomLevel, level));
        }

        /// <summary>
        /// Indexes the tiles of the current provider and zoom level when that folder changed.
        /// </summary>
        public void PrepareDynamicMaps(RectangleD view)
        {
            if (_zoomLevel < 0) SetZoomLevel(view);
            string folder = Path.Combine(Directories.Instance.MapDir, _provider, _zoomLevel.ToString());
            if (folder == _folder) return;
            _folder = folder;
            _worldFiles.Clear();
            if (Directory.Exists(folder))
                ReadDirectory(folder);
        }
    }
}
