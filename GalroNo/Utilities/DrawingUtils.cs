namespace GalroNo.Utilities;

/// <summary>
/// Colour conversions between the settings (System.Drawing) and WPF.
/// </summary>
public static class DrawingUtils
{
    public static System.Windows.Media.Color DrawingToMediaColor(System.Drawing.Color color)
        => System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
}
