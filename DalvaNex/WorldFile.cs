/*
 * Holds the six affine parameters that place a raster image in world coordinates, in the order of
 * the world-file text format, together with the image's pixel size. The constructors fill them
 * from tile corners in degrees or metres and leave the rotation terms at zero. ReadFromFile and
 * WriteToFile move them to and from a sidecar text file, while Bounds, mp and PixelHeight derive
 * extents from them.
 */
namespace DalvaNex
{
  using GeoObjects;
  using System;
  using System.Drawing;
  using System.IO;

  public class WorldFile
  {
    public string ImageFileName;
    public double XPixelWidth; // m/pixel
    public double YPixelWidth;
    public double XPixelHeight;
    public double YPixelHeight;
    public PointD ULC;        // upper left corner
    public long Width;        // width of image	(in pixels)
    public long Height;       // height of image in pixels
    private RectangleD _bounds;

    public WorldFile() { }
    public WorldFile(GMap.NET.PointLatLng latLngTopLeftTile, GMap.NET.PointLatLng latLngRightBottomTile, GMap.NET.GSize tileSize, string fn)
    {
      // The bottom latitude is normally below the top one, so dy and YPixelHeight come out
      // negative, because image rows run downward.
      double dx = (latLngRightBottomTile.Lng - latLngTopLeftTile.Lng) / tileSize.Width;   // degrees per pixel, x
      double dy = (latLngRightBottomTile.Lat - latLngTopLeftTile.Lat) / tileSize.Height;   // degrees per pixel, y
      ImageFileName = fn;
      Width = tileSize.Width;
      Height = tileSize.Height;
      XPixelWidth = dx;
      YPixelWidth = 0;
      XPixelHeight = 0;
      YPixelHeight = dy;
      ULC.X = latLngTopLeftTile.Lng;
      ULC.Y = latLngTopLeftTile.Lat;
    }
    public WorldFile(PointD tl, PointD rb, GMap.NET.GSize tileSize, string fn)
    {
      double dx = (rb.X - tl.X) / tileSize.Width;   // m per pixel, x
      double dy = (rb.Y - tl.Y) / tileSize.Height;   // m per pixel, y
      ImageFileName = fn;
      Width = tileSize.Width;
      Height = tileSize.Height;
      XPixelWidth = dx;
      YPixelWidth = 0;
      XPixelHeight = 0;
      YPixelHeight = dy;
      ULC = tl;
    }
    public GMap.NET.GPoint GPoint
    {
      get
      {
        // Tile coordinates are parsed from a name such as tile{X=12,Y=34}.png, which splits into
        // tile, 12, 34 and png and gives (12,34). Names without {X= give (0,0).
        if (this.ImageFileName.IndexOf("{X=") < 0) return new GMap.NET.GPoint(0, 0);
        string[] z = { "{X=", ",Y=", "}." };
        string[] spl = ImageFileName.Split(z, System.StringSplitOptions.None);
        long x = Convert.ToInt64(spl[1]);
        long y = Convert.ToInt64(spl[2]);
        return new GMap.NET.GPoint(x, y);
      }
    }
    public double PixelHeight 
    {
      get
      {
        // With rotation, the height is the length of the column vector, signed by XPixelHeight, so
        // 3 and 4 give 5; without rotation, YPixelHeight is used directly.
        return XPixelHeight != 0 ? Math.Sign(XPixelHeight) * Math.Sqrt(Math.Pow(XPixelHeight, 2) + Math.Pow(YPixelHeight, 2)) : YPixelHeight;
      }
    }
    public double PixelWidth 
    {
      get { return XPixelWidth; } 
    }
    public PointD[] mp
    {
      get
      {
        // Corners in order: upper left, upper right (ULC plus the row vector times Width) and
        // lower left (ULC plus the column vector times Height).
        PointD[] m = {ULC, ULC + new SizeD(XPixelWidth * Width, YPixelWidth * Width),
           ULC + new SizeD(XPixelHeight * Height, YPixelHeight * Height)};
        return m;
      }
    }
    public RectangleD Bounds
    {
      get
      {
        // Computed only while the cached rectangle is empty. A negative height is flipped, so
        // ULC.Y 100 with a height of −20 gives Y 80 and height 20.
        if (_bounds.IsEmpty)
        {
          _bounds.Location = ULC;
          _bounds.Width = Width * PixelWidth;
          _bounds.Height = Height * PixelHeight;
          if (_bounds.Height < 0)
          {
            _bounds.Y += _bounds.Height;
            _bounds.Height *= -1;
          }
        }
        return _bounds;
      }
    }
    public Image GetImage()
    {
      if (!File.Exists(ImageFileName))
        return null;
      return Image.FromFile(ImageFileName);
    }
    public void WriteToFile()
    {
      using (StreamWriter sw = File.CreateText(BackgroundMap.GetWorldFileName(ImageFileName)))
      {
        // A fixed '.' decimal separator keeps the file independent of the user's locale, and the
        // six lines are written in the same order ReadFromFile expects.
        System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
        provider.NumberDecimalSeparator = ".";
        provider.NumberGroupSeparator = ",";
        sw.WriteLine(Convert.ToString(XPixelWidth, provider));
        sw.WriteLine(Convert.ToString(YPixelWidth, provider));
        sw.WriteLine(Convert.ToString(XPixelHeight, provider));
        sw.WriteLine(Convert.ToString(YPixelHeight, provider));
        sw.WriteLine(Convert.ToString(ULC.X, provider));
        sw.WriteLine(Convert.ToString(ULC.Y, provider));
        sw.Close();
      }
    }
    public void ReadFromFile(string fn)
    {
      string[] choises;
      using (StreamReader sr = new StreamReader(new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read)))
      {
        // Lines are split on '\n'; at least six are needed, and each one is parsed with the same
        // '.' separator.
        choises = sr.ReadToEnd().Split('\n');
      }
      System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
      provider.NumberDecimalSeparator = ".";
      provider.NumberGroupSeparator = ",";
      this.XPixelWidth = Convert.ToDouble(choises[0], provider);
      this.YPixelWidth = Convert.ToDouble(choises[1], provider);
      this.XPixelHeight = Convert.ToDouble(choises[2], provider);
      this.YPixelHeight = Convert.ToDouble(choises[3], provider);
      this.ULC.X = Convert.ToDouble(choises[4], provider);
      this.ULC.Y = Convert.ToDouble(choises[5], provider);
    }
  }
}
