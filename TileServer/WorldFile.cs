/*
 * Describes a georeferenced image: a bitmap paired with a world file holding four pixel-size and
 * rotation terms and an upper-left corner, from which it derives map bounds in a chosen coordinate
 * system. An instance is filled from three sources: the image on disk and its sidecar file, an
 * entry in an XML index, or two tile corner points. Every constructor sets the size, pixel terms
 * and corner before calling SetBounds, which derives Bounds, CentreOfBitmap and GeoBounds and so
 * must run last. BuildWorldFileListFromPath loads a folder, reading WorldFileIndex.xml when
 * present and otherwise scanning the images and writing that index. WriteInfoFile writes the six
 * values back as a sidecar file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using ZaldeRex;
using Serilog;

namespace TileServer
{
    public class WorldFile
    {
        /// <summary>
        /// Used by SetBounds to build GeoBounds, and by the tile constructor to convert the
        /// top-left point.
        /// </summary>
        public eCoordinateSystem CS;

        /// <summary>
        /// Pipe-separated patterns; GetFiles splits them and searches once per pattern.
        /// </summary>
        public const string ImageFilter = "*.tif|*.png|*.jpg|*.bmp";
        public const string PNGFile = ".png";
        public const string BMPFile = ".bmp";
        public const string TIFFFile = ".tif";
        public const string JPEGFile = ".jpg";

        public const string PNGWorldFile = "pgw";
        public const string BMPWorldFile = "bpw";
        public const string TIFFWorldFile = "tfw";
        public const string JPEGWorldFile = "jgw";

        /// <summary>
        /// Defaults returned by the XML readers when an element is missing; EmptyPoint parses to
        /// (0, 0).
        /// </summary>
        public const string EmptyPoint = "0.0 0.0";
        public const double EmptyPixel = 0;
        public const long EmptyDimension = 0;
        /// <summary>
        /// Used as the image name when an index entry has no filename element; it is then combined
        /// with the folder and checked with File.Exists like any other name.
        /// </summary>
        public const string IncorrectFileName = "incorrectfilename";

        private readonly string _fileName;
        private readonly string _worldFileName;
        private Rect _bounds;
        private GeoRectangleD _geoBounds;
        private long _height;

        private bool _isWorldInfoFileRead;
        /// <summary>
        /// Fixes '.' as the decimal separator so sidecar files are read and written the same way
        /// under any current culture.
        /// </summary>
        private readonly NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = "," };
        private System.Windows.Point _ulc;
        private long _width;
        private double _xPixelWidth;
        private double _yPixelWidth;
        private double _xPixelHeight;
        private double _yPixelHeight;

        private const string FileNameElementName = "filename";
        private const string WorldFilesElementName = "worldfiles";
        private const string WorldFileElementName = "worldfile";
        private const string WidthElementName = "width";
        private const string HeightElementName = "height";
        private const string XPixelWidthElementName = "xPixelWidth";
        private const string YPixelWidthElementName = "yPixelWidth";
        private const string XPixelHeightElementName = "xPixelHeight";
        private const string YPixelHeightElementName = "yPixelHeight";
        private const string ULCElementName = "ulc";
        private const string WorldIndexFileName = "WorldFileIndex.xml";
        private const string InvalidFileExtensionMessage = "Invalid file extension for conversion to imagefilename";

        /// <summary>
        /// If the image does not exist, nothing else is set: the sidecar name stays null,
        /// IsWorldInfoFileRead stays false and Bounds keep their defaults. An unsupported extension
        /// makes GetWorldFileName throw. A missing sidecar leaves the pixel terms at zero, but
        /// SetBounds still runs.
        /// </summary>
        public WorldFile(string fileName, eCoordinateSystem cS)
        {
            _fileName = fileName;
            CS = cS;
            if (File.Exists(_fileName))
            {
                _worldFileName = GetWorldFileName(_fileName);
                ReadDimensions();
                ReadInfoFile();
                SetBounds();
            }
        }

        /// <summary>
        /// The index stores the name relative to the index folder. The sidecar file is not read
        /// here. Because ReadInfoFile(XElement) always sets the read flag, any entry whose image
        /// exists counts as read, even if it lacks pixel elements.
        /// </summary>
        public WorldFile(string path, XElement worldfileElement, eCoordinateSystem cs)
        {
            _fileName = Path.Combine(path, GetFileNameValue(worldfileElement, FileNameElementName));
            CS = cs;
            if (File.Exists(_fileName))
            {
                _worldFileName = GetWorldFileName(_fileName);
                ReadDimensions(worldfileElement);
                ReadInfoFile(worldfileElement);
                SetBounds();
            }
        }

        /// <summary>
        /// Nothing is read from disk and the image need not exist. Pixel size is span divided by
        /// pixel count. For example, top-left X 100, bottom-right X 356 and width 256 give dX = 1;
        /// top-left Y 500, bottom-right Y 244 and height 256 give dY = -1. The upper-left corner is
        /// converted to cs, while dX and dY use the points as given.
        /// </summary>
        public WorldFile(GeoPointD topLeftTile, GeoPointD bottomRightTile, GSize tileSize, string imageFileName, eCoordinateSystem cs)
        {
            var dX = (bottomRightTile.X - topLeftTile.X) / tileSize.Width;
            var dY = (bottomRightTile.Y - topLeftTile.Y) / (tileSize.Height);

            _fileName = imageFileName;
            CS = cs;
            _worldFileName = GetWorldFileName(_fileName);
            _width = tileSize.Width;
            _height = tileSize.Height;
            _xPixelWidth = dX;
            _yPixelWidth = 0;
            _xPixelHeight = 0;
            _yPixelHeight = dY;
            _ulc.X = topLeftTile.ToCS(cs).X;
            _ulc.Y = topLeftTile.ToCS(cs).Y;
            _isWorldInfoFileRead = true;

            SetBounds();
        }

        /// <summary>
        /// Keeps the top-left point's own coordinate system.
        /// </summary>
        public WorldFile(GeoPointD topLeftTile, GeoPointD bottomRightTile, GSize tileSize, string imageFileName)
            : this(topLeftTile, bottomRightTile, tileSize, imageFileName, topLeftTile.CS)
        {
        }

        public Rect Bounds
        {
            get { return _bounds; }
        }

        public System.Windows.Point CentreOfBitmap { get; private set; }

        public string FileName
        {
            get { return _fileName; }
        }

        public GeoRectangleD GeoBounds
        {
            get { return _geoBounds; }
        }

        public bool IsWorldInfoFileRead
        {
            get { return _isWorldInfoFileRead; }
        }

        public double PixelHeight
        {
            get
            {
                // With no rotation term, the column vector is (0, _yPixelHeight), so its signed
                // length is just that value.
                if (_xPixelHeight == 0)
                {
                    return _yPixelHeight;
                }

                // With rotation, the magnitude of the column vector gets the sign of
                // _yPixelHeight (or of _xPixelHeight when that is zero). For example, (3, -4)
                // gives -5 and (-3, 4) gives 5.
                return (_yPixelHeight != 0 ? Math.Sign(_yPixelHeight) : Math.Sign(_xPixelHeight)) * Math.Sqrt(Math.Pow(_xPixelHeight, 2) + Math.Pow(_yPixelHeight, 2));
            }
        }

        /// <summary>
        /// Only the X component is used; _yPixelWidth has no effect on the width used for bounds.
        /// </summary>
        public double PixelWidth
        {
            get { return _xPixelWidth; }
        }

        /// <summary>
        /// A missing folder leaves the list untouched; otherwise the list is cleared first. Entries
        /// whose image has gone are dropped when loading from the index. After a scan the index is
        /// written, so later calls read it instead of scanning again.
        /// </summary>
        public static void BuildWorldFileListFromPath(string path, IList<WorldFile> worldFiles, eCoordinateSystem cs)
        {
            if (Directory.Exists(path))
            {
                worldFiles.Clear();
                var worldFileIndex = Path.Combine(path, WorldIndexFileName);
                if (File.Exists(worldFileIndex))
                {
                    FillWorldFileListFromWorldFileIndex(worldFileIndex, worldFiles, cs);
                }
                else
                {
                    FillWorldFileListFromBitmapsInFolder(path, worldFiles, cs);
                    SaveWorldFilesToXml(worldFileIndex, worldFiles);
                }
            }
        }

        /// <summary>
        /// Names are saved without a directory so they can be rejoined with the index folder on
        /// load. The corner is written as "X Y" with XmlConvert, the form ParsePoint splits on a
        /// space. Save replaces any existing index.
        /// </summary>
        public static void SaveWorldFilesToXml(string worldFileIndex, IList<WorldFile> worldFiles)
        {
            var worldFilesElement = new XElement(WorldFilesElementName, worldFiles.Select(worldFile => new XElement(WorldFileElementName, new object[]
            {
                new XElement(FileNameElementName, Path.GetFileName(worldFile._fileName)),
                new XElement(WidthElementName, worldFile._width),
                new XElement(HeightElementName, worldFile._height),
                new XElement(XPixelWidthElementName, worldFile._xPixelWidth),
                new XElement(YPixelWidthElementName, worldFile._yPixelWidth),
                new XElement(XPixelHeightElementName, worldFile._xPixelHeight),
                new XElement(YPixelHeightElementName, worldFile._yPixelHeight),
                new XElement(ULCElementName, $"{XmlConvert.ToString(worldFile._ulc.X)} {XmlConvert.ToString(worldFile._ulc.Y)}")
            })).ToList());

            var document = new XDocument(worldFilesElement);
            document.Save(worldFileIndex);
        }

        /// <summary>
        /// Does nothing when no sidecar name was derived, which happens when the first two
        /// constructors find no image. Values are written in the same six-line order that
        /// ReadInfoFile reads, and File.CreateText replaces an existing file.
        /// </summary>
        public void WriteInfoFile()
        {
            if (_worldFileName is null)
            {
                return;
            }

            using (StreamWriter writer = File.CreateText(_worldFileName))
            {
                writer.WriteLine(Convert.ToString(_xPixelWidth, nfi));
                writer.WriteLine(Convert.ToString(_yPixelWidth, nfi));
                writer.WriteLine(Convert.ToString(_xPixelHeight, nfi));
                writer.WriteLine(Convert.ToString(_yPixelHeight, nfi));
                writer.WriteLine(Convert.ToString(_ulc.X, nfi));
                writer.WriteLine(Convert.ToString(_ulc.Y, nfi));
                writer.Close();
            }
        }

        /// <summary>
        /// Images are taken in GetFiles' sorted order, and only those with a sidecar file are kept.
        /// </summary>
        private static void FillWorldFileListFromBitmapsInFolder(string path, IList<WorldFile> worldFiles, eCoordinateSystem cs)
        {
            foreach (var file in GetFiles(path, ImageFilter, SearchOption.TopDirectoryOnly))
            {
                var worldFile = new WorldFile(file, cs);
                if (worldFile.IsWorldInfoFileRead)
                {
                    worldFiles.Add(worldFile);
                }
            }
        }

        /// <summary>
        /// GetDirectoryName returns null for a root path, in which case nothing is loaded.
        /// Descendants matches worldfile elements at any depth.
        /// </summary>
        private static void FillWorldFileListFromWorldFileIndex(string worldIndexFile, IList<WorldFile> worldFiles, eCoordinateSystem cs)
        {
            var path = Path.GetDirectoryName(worldIndexFile);
            if (path is not null)
            {
                var worldIndexElement = XElement.Load(worldIndexFile);
                var worldFileElements = worldIndexElement.Descendants(WorldFileElementName);

                foreach (var worldFileElement in worldFileElements)
                {
                    var worldFile = new WorldFile(path, worldFileElement, cs);
                    if (worldFile.IsWorldInfoFileRead)
                    {
                        worldFiles.Add(worldFile);
                    }
                }
            }
        }

        /// <summary>
        /// A missing element gives 0; text that is not an integer makes XmlConvert throw, and
        /// nothing here catches it.
        /// </summary>
        private static long GetDimensionValue(XElement dimensionElement, string dimensionName)
        {
            var valueElement = dimensionElement.Element(dimensionName);
            if (valueElement == null)
            {
                return EmptyDimension;
            }

            return XmlConvert.ToInt64(valueElement.Value);
        }

        private static string GetFileNameValue(XElement fileNameElement, string propertyName)
        {
            var valueElement = fileNameElement.Element(propertyName);
            if (valueElement == null)
            {
                return IncorrectFileName;
            }

            return valueElement.Value;
        }

        /// <summary>
        /// Results from all patterns are merged and then sorted with the default string comparer.
        /// </summary>
        private static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            if (!Directory.Exists(path))
            {
                return Array.Empty<string>();
            }

            var searchPatterns = searchPattern.Split('|');
            var files = new List<string>();
            foreach (var sp in searchPatterns)
            {
                files.AddRange(Directory.GetFiles(path, sp, searchOption));
            }

            files.Sort();

            return files.ToArray();
        }

        private static double GetPixelValue(XElement pixelElement, string propertyName)
        {
            var valueElement = pixelElement.Element(propertyName);

            if (valueElement == null)
            {
                return EmptyPixel;
            }

            // Malformed text throws from XmlConvert rather than falling back to EmptyPixel.
            return XmlConvert.ToDouble(valueElement.Value);
        }

        private static string GetPointValue(XElement pointElement, string propertyName)
        {
            var valueElement = pointElement.Element(propertyName);

            if (valueElement == null)
            {
                return EmptyPoint;
            }

            return valueElement.Value;
        }

        /// <summary>
        /// Both ".tif" and ".tiff" map to the "tfw" sidecar.
        /// </summary>
        private static string GetWorldFileName(string fileName)
        {
            string worldFileName;

            // The comparison ignores case, and any extension not listed throws
            // ArgumentException.
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case PNGFile:
                    worldFileName = Path.ChangeExtension(fileName, PNGWorldFile);
                    break;
                case BMPFile:
                    worldFileName = Path.ChangeExtension(fileName, BMPWorldFile);
                    break;
                case ".tiff":
                case TIFFFile:
                    worldFileName = Path.ChangeExtension(fileName, TIFFWorldFile);
                    break;
                case JPEGFile:
                    worldFileName = Path.ChangeExtension(fileName, JPEGWorldFile);
                    break;
                default:
                    throw new ArgumentException(InvalidFileExtensionMessage);
            }

            return worldFileName;
        }

        /// <summary>
        /// Needs at least two parts separated by single spaces; fewer parts throw
        /// IndexOutOfRangeException, and a double space yields an empty part that XmlConvert
        /// rejects.
        /// </summary>
        private static System.Windows.Point ParsePoint(string value)
        {
            var strings = value.Split(' ');

            return new System.Windows.Point
            {
                X = XmlConvert.ToDouble(strings[0]),
                Y = XmlConvert.ToDouble(strings[1])
            };
        }

        /// <summary>
        /// Only the pixel size is used. Freeze makes the image usable from any thread. new Uri
        /// throws for a relative path, and ReadDimensions catches that.
        /// </summary>
        private BitmapImage CreateImage()
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnDemand;
            bitmap.UriSource = new Uri(_fileName);
            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// Any failure is logged and the size stays at zero, so the bounds come out empty.
        /// </summary>
        private void ReadDimensions()
        {
            try
            {
                var bitmap = CreateImage();
                _height = bitmap.PixelHeight;
                _width = bitmap.PixelWidth;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error ReadDimensions");
            }
        }

        private void ReadDimensions(XElement dimensionsElement)
        {
            _width = GetDimensionValue(dimensionsElement, WidthElementName);
            _height = GetDimensionValue(dimensionsElement, HeightElementName);
        }

        /// <summary>
        /// Splitting on '\n' leaves '\r' on lines from CRLF files, which the number parser accepts
        /// as trailing white space. Fewer than six lines or a bad number throws out of the
        /// constructor, and the read flag is set only after all six values parse.
        /// </summary>
        private void ReadInfoFile()
        {
            if (File.Exists(_worldFileName))
            {
                string[] ss;
                using (StreamReader reader = new StreamReader(new FileStream(_worldFileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    ss = reader.ReadToEnd().Split('\n');
                }

                _xPixelWidth = Convert.ToDouble(ss[0], nfi);
                _yPixelWidth = Convert.ToDouble(ss[1], nfi);
                _xPixelHeight = Convert.ToDouble(ss[2], nfi);
                _yPixelHeight = Convert.ToDouble(ss[3], nfi);
                _ulc.X = Convert.ToDouble(ss[4], nfi);
                _ulc.Y = Convert.ToDouble(ss[5], nfi);
                _isWorldInfoFileRead = true;
            }
        }

        /// <summary>
        /// Missing elements become zero or (0, 0), yet the flag is still set.
        /// </summary>
        private void ReadInfoFile(XElement bitmapInfoElement)
        {
            _xPixelWidth = GetPixelValue(bitmapInfoElement, XPixelWidthElementName);
            _yPixelWidth = GetPixelValue(bitmapInfoElement, YPixelWidthElementName);
            _xPixelHeight = GetPixelValue(bitmapInfoElement, XPixelHeightElementName);
            _yPixelHeight = GetPixelValue(bitmapInfoElement, YPixelHeightElementName);
            _ulc = ParsePoint(GetPointValue(bitmapInfoElement, ULCElementName));
            _isWorldInfoFileRead = true;
        }

        /// <summary>
        /// Rect rejects a negative width or height, so each is made positive first. For example,
        /// 256 pixels at 0.5 give width 128. With PixelHeight -0.5, height is -128, so Y moves from
        /// ulc.Y down by 128 and the height becomes 128. The rectangle then spans from the bottom
        /// edge up to the corner. Errors are logged, and Bounds may be left partly set.
        /// </summary>
        private void SetBounds()
        {
            try
            {
                var width = _width * PixelWidth;
                if (width < 0)
                {
                    width = Math.Abs(width);
                }

                _bounds = new Rect
                {
                    Width = width,
                    Location = _ulc
                };
                var height = _height * PixelHeight;
                if (height < 0)
                {
                    _bounds.Y = _bounds.Y + height;
                    _bounds.Height = -1 * height;
                }
                else
                {
                    _bounds.Height = height;
                }

                // The centre and GeoBounds are derived only after both width and height are final.
                CentreOfBitmap = GeoRectangleD.GetCentreFromRect(_bounds);
                _geoBounds = GeoRectangleD.CreateFromRect(_bounds, CS);
            }
            catch (Exception e)
            {
                Log.Error(e, "SetBounds: width = {Width}, pixelWidth = {PixelWidth}", _width, PixelWidth);
            }
        }
    }
}
