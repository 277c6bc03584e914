using ZaldeRex;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LordeRel;

internal class MapVisual : DrawingVisual {
    private const string ERRORMESSAGE01 = "Error when render MapVisual";
    private readonly TileServer.WorldFile _worldFile;

    public MapVisual(TileServer.WorldFile worldFile, BitmapSource bitmap) {
        this._worldFile = worldFile;
        // Rendering errors are logged rather than thrown, so a bad tile leaves an empty visual
        // instead of stopping construction.
        try {
            this.Render(bitmap);
        }
        catch (Exception e) {
            Serilog.Log.Error(e, ERRORMESSAGE01);
        }
    }

    public string FileName => _worldFile.FileName;

    private void Render(BitmapSource bitmap) {
        using (DrawingContext dc = this.RenderOpen()) {
            // A null world file leaves the visual empty.
            if (_worldFile != null) {
                // Get the dipsCentre from what value ever the CS is, go to Pseudo-Mercator then flip the sign of the last component
                // The dipsCentre is the centre of the bitmap that is the image in the overview rectangle
                GeoPointD dipsCentre = GeoPointD.CreateFromPoint(_worldFile.CentreOfBitmap, _worldFile.CS).ToCS(Transformations.CSdisplay);
                // The image is flipped vertically around its own centre, because display Y grows
                // opposite to the map's northing. Flipping around the centre keeps it inside the
                // same rectangle.
                ScaleTransform st = new(1, -1, dipsCentre.X, dipsCentre.Y);
                dc.PushTransform(st);

                // Get the rectangle of the tile in Pseudo-Mercator and draw the image to the size of the rectangle
                GeoRectangleD rect = GeoRectangleD.CreateFromRect(_worldFile.Bounds, _worldFile.CS).ToCS(Transformations.CSdisplay);
                dc.DrawImage(bitmap, rect.GetRect());
                // The pop must follow the draw so the flip does not leak past this image.
                dc.Pop();
            };
        }
    }
}
