/*
 * Georeferences raster images by pairing each image with a six-value affine transform, read from a
 * sidecar text file next to the image or from an entry in a folder's XML index. Both constructors
 * read the pixel dimensions first, then the six transform values, and only then call SetBounds,
 * which needs both. BuildWorldFileListFromPath uses WorldFileIndex.xml when it exists. Otherwise
 * it scans the folder's images and writes that index. Decoded images are loaded on first request
 * and cached, with a separate cache for one converted pixel format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Media;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;

namespace LordeRel
{
	public class WorldFile
	{
		/// <summary>
		/// The two-colour and four-colour palettes match the index widths of Indexed1 and Indexed2,
		/// which GetImage(PixelFormat) uses as destination palettes.
		/// </summary>
		private static readonly List<Color> _indexColors1 = new List<Color>
		{
			Colors.Black,
			Colors.FloralWhite
		};

		private static readonly List<Color> _indexColors2 = new List<Color>
		{
			Colors.LightBlue,
			Colors.LightCyan,
			Colors.LightYellow,
			Colors.LightSeaGreen
		};

		private static readonly System.Windows.Media.Imaging.BitmapPalette _indexPallete1 = new System.Windows.Media.Imaging.BitmapPalette(_indexColors1);
		private static readonly System.Windows.Media.Imaging.BitmapPalette _indexPallete2 = new System.Windows.Media.Imaging.BitmapPalette(_indexColors2);
		private readonly string _fileName;
		private readonly string _worldFileName;

		/// <summary>
		/// The four transform terms, as MP uses them: the x and y step per column, then the x and y
		/// step per row.
		/// </summary>
		private double _xPixelWidth;
		private double _yPixelWidth;
		private double _xPixelHeight;
		private double _yPixelHeight;
		private Point _ulc;
		private int _width;
		private int _height;
		private Rect _bounds;
		/// <summary>
		/// Set only after all six values are parsed, and the list builders drop any instance where
		/// it stays false.
		/// </summary>
		private bool _isWorldInfoFileRead;
		private System.Windows.Media.Imaging.BitmapImage _cachedImage;
		private System.Windows.Media.Imaging.FormatConvertedBitmap _cachedFormatedImage;
		private System.Windows.Media.PixelFormat _pixelFormat = PixelFormats.Default;

		/// <summary>
		/// Fixed separators keep sidecar reading and writing independent of the current culture, so
		/// "0.5" always means one half.
		/// </summary>
		private readonly NumberFormatInfo nfi = new NumberFormatInfo
			{ NumberDecimalSeparator = ".", NumberGroupSeparator = "," };

		/// <summary>
		/// If the image is missing, every field keeps its default and _worldFileName stays null. If
		/// only the sidecar is missing, SetBounds yields a zero-size rectangle at the origin. An
		/// unsupported extension throws from GetWorldFileName.
		/// </summary>
		public WorldFile(string fileName)
		{
			_fileName = fileName;

			if (File.Exists(_fileName))
			{
				_worldFileName = GetWorldFileName(_fileName);
				ReadDimensions(_fileName);
				ReadInfoFile(_worldFileName);
				SetBounds();
			}
		}

		/// <summary>
		/// Dimensions and transform come from the index element's children, which must all be
		/// present. Only the image file's existence is checked on disk.
		/// </summary>
		public WorldFile(string path, XElement worldfileElement)
		{
			_fileName = Path.Combine(path, worldfileElement.Element("filename").Value);

			if (File.Exists(_fileName))
			{
				_worldFileName = GetWorldFileName(_fileName);
				ReadDimensions(worldfileElement);
				ReadInfoFile(worldfileElement);
				SetBounds();
			}
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public bool IsWorldInfoFileRead
		{
			get { return _isWorldInfoFileRead; }
		}

		public double PixelHeight
		{
			get
			{
				if (_xPixelHeight != 0)
				{
					// For a rotated image the pixel's vertical step is the length of the
					// (_xPixelHeight, _yPixelHeight) vector, and its sign is taken from
					// _yPixelHeight, or of _xPixelHeight when that is zero. For example, 3 and -4
					// give -5.
					return (_yPixelHeight != 0 ? Math.Sign(_yPixelHeight) : Math.Sign(_xPixelHeight)) * Math.Sqrt(Math.Pow(_xPixelHeight, 2) + Math.Pow(_yPixelHeight, 2));
				}
				else
				{
					return _yPixelHeight;
				}
			}
		}

		public double PixelWidth
		{
			get { return _xPixelWidth; }
		}

		/// <summary>
		/// Returns the upper-left corner, the point after _width columns, and the point after
		/// _height rows. For example, ulc (100,200), _xPixelWidth 2, _yPixelWidth 0 and a width of
		/// 10 give (120,200) as the second point.
		/// </summary>
		public Point[] MP
		{
			get
			{
				var result = new[]
				{
					_ulc,
					Point.Add(_ulc, new Vector(_xPixelWidth*_width, (_yPixelWidth*_width))),
					Point.Add(_ulc, new Vector(_xPixelHeight*_height, (_yPixelHeight*_height))),
				};

				return result;
			}
		}

		public Rect Bounds
		{
			get { return _bounds; }
		}

		/// <summary>
		/// Decodes at full size because DecodePixelWidth is 0, and reuses the same instance on
		/// later calls.
		/// </summary>
		public System.Windows.Media.Imaging.BitmapImage GetImage()
		{
			if (_cachedImage == null)
			{
				var result = new System.Windows.Media.Imaging.BitmapImage();
				result.BeginInit();
				result.UriSource = new Uri(_fileName, UriKind.RelativeOrAbsolute);
				result.DecodePixelWidth = 0;
				result.EndInit();
				_cachedImage = result;
			}

			return _cachedImage;
		}

		/// <summary>
		/// Holds one converted bitmap at a time, so asking for another format rebuilds and replaces
		/// it. It is frozen when possible so WPF can share it across threads.
		/// </summary>
		public System.Windows.Media.Imaging.FormatConvertedBitmap GetImage(PixelFormat pixelFormat)
		{


			if ((pixelFormat != _pixelFormat) || (_cachedFormatedImage == null))
			{
				_pixelFormat = pixelFormat;
				var bitmap = new System.Windows.Media.Imaging.FormatConvertedBitmap();
				bitmap.BeginInit();
				bitmap.Source = GetImage();

				if (pixelFormat == PixelFormats.Indexed1)
				{
					bitmap.DestinationPalette = _indexPallete1;
				}
				else if (pixelFormat == PixelFormats.Indexed2)
				{
					bitmap.DestinationPalette = _indexPallete2;
				}

				bitmap.DestinationFormat = pixelFormat;

				bitmap.EndInit();
				if (bitmap.CanFreeze)
				{
					bitmap.Freeze();
				}

				_cachedFormatedImage = bitmap;
			}

			return _cachedFormatedImage;
		}

		public Point CentreOfBitmap { get; private set; }

		/// <summary>
		/// The list is cleared only when the directory exists. The index is written only when none
		/// is present, so an existing index is never refreshed here.
		/// </summary>
		public static void BuildWorldFileListFromPath(string path, IList<WorldFile> worldFiles)
		{
			if (Directory.Exists(path))
			{
				worldFiles.Clear();
				string worldFileIndex = Path.Combine(path, "WorldFileIndex.xml");
				if (File.Exists(worldFileIndex))
				{
					FillWorldFileListFromWorldFileIndex(worldFileIndex, worldFiles);
				}
				else
				{
					FillWorldFileListFromBitmapsInFolder(path, worldFiles);
					SaveWorldFilesToXml(worldFileIndex, worldFiles);
				}
			}
		}

		/// <summary>
		/// Writes the six values in the order ReadInfoFile reads them and overwrites any existing
		/// sidecar. It needs the image to have existed at construction, because _worldFileName is
		/// set only then.
		/// </summary>
		public void WriteInfoFile()
		{
			using (var sw = File.CreateText(_worldFileName))
			{
				sw.WriteLine(Convert.ToString(_xPixelWidth, nfi));
				sw.WriteLine(Convert.ToString(_yPixelWidth, nfi));
				sw.WriteLine(Convert.ToString(_xPixelHeight, nfi));
				sw.WriteLine(Convert.ToString(_yPixelHeight, nfi));
				sw.WriteLine(Convert.ToString(_ulc.X, nfi));
				sw.WriteLine(Convert.ToString(_ulc.Y, nfi));
				sw.Close();
			}
		}

		/// <summary>
		/// Stores only the image's file name, which FillWorldFileListFromWorldFileIndex combines
		/// with the index's own folder. ulc is written as "X Y" for ParsePoint.
		/// </summary>
		public static void SaveWorldFilesToXml(string worldFileIndex, IList<WorldFile> worldFiles)
		{
			XElement worldfiles = new XElement("worldfiles",
				from worldFile in worldFiles
				select new XElement("worldfile",
					new XElement("filename", Path.GetFileName(worldFile._fileName)),
					new XElement("width", worldFile._width),
					new XElement("height", worldFile._height),
					new XElement("xPixelWidth", worldFile._xPixelWidth),
					new XElement("yPixelWidth", worldFile._yPixelWidth),
					new XElement("xPixelHeight", worldFile._xPixelHeight),
					new XElement("yPixelHeight", worldFile._yPixelHeight),
					new XElement("ulc", $"{XmlConvert.ToString(worldFile._ulc.X)} {XmlConvert.ToString(worldFile._ulc.Y)}")));
			XDocument doc = new XDocument(worldfiles);
			doc.Save(worldFileIndex);
		}

		/// <summary>
		/// Worked example: ulc (100,200), a 10×20 image, _xPixelWidth 2 and _yPixelHeight -1.5 give
		/// a height of -30. The rectangle is then X 100, Y 170, width 20, height 30, with its
		/// centre at (110,185).
		/// </summary>
		private void SetBounds()
		{
			_bounds = new Rect();
			_bounds.Width = _width * PixelWidth;
			double height = _height * PixelHeight;
			_bounds.Location = _ulc;
			//Compensate lower left corner coordinate
			if (height < 0)
			{
				_bounds.Y += height;
				_bounds.Height = -1 * height;
			}
			else
			{
				_bounds.Height = height;
			}
			CentreOfBitmap = new Point(_bounds.Left + _bounds.Width / 2.0, _bounds.Top + _bounds.Height / 2.0);
		}

		private void ReadDimensions(string fileName)
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// With validation off, only the header needs reading to get the size. The stream
				// must outlive the Image, hence the nested usings.
				using (Image image = Image.FromStream(fs, false, false))
				{
					_height = image.Height;
					_width = image.Width;
				}
			}
		}

		private void ReadDimensions(XElement dimensionsElement)
		{
			_width = XmlConvert.ToInt32(dimensionsElement.Element("width").Value);
			_height = XmlConvert.ToInt32(dimensionsElement.Element("height").Value);
		}

		/// <summary>
		/// Requires at least six lines, or indexing throws. A carriage return left by CRLF line
		/// ends is accepted by the parse as trailing white space.
		/// </summary>
		private void ReadInfoFile(string fn)
		{
			if (File.Exists(fn))
			{
				string[] worldFileContent;

				using (StreamReader sr = new StreamReader(new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read)))
				{
					worldFileContent = sr.ReadToEnd().Split('\n');
				}

				_xPixelWidth = Convert.ToDouble(worldFileContent[0], nfi);
				_yPixelWidth = Convert.ToDouble(worldFileContent[1], nfi);
				_xPixelHeight = Convert.ToDouble(worldFileContent[2], nfi);
				_yPixelHeight = Convert.ToDouble(worldFileContent[3], nfi);
				_ulc.X = Convert.ToDouble(worldFileContent[4], nfi);
				_ulc.Y = Convert.ToDouble(worldFileContent[5], nfi);
				_isWorldInfoFileRead = true;
			}
		}

		private void ReadInfoFile(XElement bitmapInfoElement)
		{
			_xPixelWidth = XmlConvert.ToDouble(bitmapInfoElement.Element("xPixelWidth").Value);
			_yPixelWidth = XmlConvert.ToDouble(bitmapInfoElement.Element("yPixelWidth").Value);
			_xPixelHeight = XmlConvert.ToDouble(bitmapInfoElement.Element("xPixelHeight").Value);
			_yPixelHeight = XmlConvert.ToDouble(bitmapInfoElement.Element("yPixelHeight").Value);
			_ulc = ParsePoint(bitmapInfoElement.Element("ulc").Value);
			_isWorldInfoFileRead = true;
		}

		/// <summary>
		/// Matching ignores case. The sidecar extension is the first and last letters of the image
		/// extension plus "w", e.g. ".jpg" becomes "jgw".
		/// </summary>
		private static string GetWorldFileName(string fileName)
		{
			string result;

			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".png":
					result = Path.ChangeExtension(fileName, "pgw");
					break;
				case ".bmp":
					result = Path.ChangeExtension(fileName, "bpw");
					break;
				case ".tif":
				case ".tiff":
					result = Path.ChangeExtension(fileName, "tfw");
					break;
				case ".gif":
					result = Path.ChangeExtension(fileName, "gfw");
					break;
				case ".jpg":
					result = Path.ChangeExtension(fileName, "jgw");
					break;
				default:
					throw new ArgumentException("Invalid file extension for conversion to imagefilename");
			}
			return result;
		}

		/// <summary>
		/// Expects "X Y" separated by a single space. Any further parts are ignored.
		/// </summary>
		private static Point ParsePoint(string value)
		{
			string[] coordinates = value.Split(' ');
			var result = new Point
			{
				X = XmlConvert.ToDouble(coordinates[0]),
				Y = XmlConvert.ToDouble(coordinates[1])
			};
			return result;
		}

		private static void FillWorldFileListFromWorldFileIndex(string worldIndexFile, IList<WorldFile> worldFiles)
		{
			string path = Path.GetDirectoryName(worldIndexFile) ?? String.Empty;
			XElement worldFileIndex = XElement.Load(worldIndexFile);
			// Entries whose image is missing fail the IsWorldInfoFileRead check and are skipped.
			foreach (XElement worldfileElement in worldFileIndex.Descendants("worldfile"))
			{
				WorldFile wf = new WorldFile(path, worldfileElement);
				if (wf.IsWorldInfoFileRead)
				{
					worldFiles.Add(wf);
				}
			}
		}

		private static void FillWorldFileListFromBitmapsInFolder(string path, IList<WorldFile> worldFiles)
		{
			// Images without a sidecar are skipped.
			foreach (string file in GetFiles(path, "*.tif|*.png|*.jpg|*.bmp|*.gif", SearchOption.TopDirectoryOnly))
			{
				WorldFile wf = new WorldFile(file);
				if (wf.IsWorldInfoFileRead)
				{
					worldFiles.Add(wf);
				}
			}
		}

		private static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
		{
			if (!Directory.Exists(path))
			{
				return Array.Empty<string>();
			}

			// Directory.GetFiles takes one pattern, so each part is searched separately. The
			// combined list is then sorted so its order does not depend on the pattern order.
			string[] searchPatterns = searchPattern.Split('|');
			var files = new List<string>();
			foreach (string sp in searchPatterns)
			{
				files.AddRange(Directory.GetFiles(path, sp, searchOption));
			}
			files.Sort();
			return files.ToArray();
		}
	}
}
