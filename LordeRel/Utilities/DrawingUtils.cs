namespace LordeRel.Utilities
{
    /// <summary>
    /// Utilities for Drawing
    /// </summary>
    static class DrawingUtils
    {
        /// <summary>
        /// A copy of the geometry of the application resource of that name (a DrawingImage
        /// holding a GeometryDrawing); without the resource, the closed outline through shape.
        /// </summary>
        internal static System.Windows.Media.Geometry GetGeometryFromResource(IEnumerable<System.Windows.Point> shape, string resourceName)
        {
            if (System.Windows.Application.Current?.TryFindResource(resourceName) is System.Windows.Media.DrawingImage { Drawing: System.Windows.Media.GeometryDrawing drawing })
                return drawing.Geometry.Clone();
            return DrawUtils.CreateGeometry(shape, false, true, false);
        }

        /// <summary>
        /// System.Drawing.Color to System,Windows,Media.Color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Windows.Media.Color DrawingToMediaColor (System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb (color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// System,Windows,Media.Color to System.Drawing.Color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Drawing.Color DrawingFromMediaColor (System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb (color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Returns a bright or dark color to contrast with the input color.
        ///
        /// Returned colors will be either black or white in order to ensure the brightest
        /// possible contrast.
        ///
        /// Transparency of the input color will be set to 255 (solid opaque) in the output.
        /// </summary>
        ///
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Windows.Media.Color ContrastColorWithoutTransparency (System.Windows.Media.Color color)
        {
            
            return DrawingToMediaColor (ContrastColorWithoutTransparency (DrawingFromMediaColor (color)));
        }

        /// <summary>
        /// Returns a bright or dark color to contrast with the input color.
        ///
        /// Returned colors will be either black or white in order to ensure the brightest
        /// possible contrast.
        ///
        /// The alpha (transparency) channel of the input color will be ignored.
        ///
        /// The returned color will have A = 255 (solid opaque)
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        internal static System.Drawing.Color ContrastColorWithoutTransparency (System.Drawing.Color color)
        {
            int brightnessDecimal = 0;  // to build a shade of black or white
            // Perceived darkness is 1 minus the weighted luminance (0.299 R, 0.587 G, 0.114 B).
            // For example, white gives 0, so black is returned; navy (0,0,128) gives about 0.94,
            // so white is returned.
            if ((1.0 - ((0.299 * color.R) +(0.587 *color.G) + (0.114 * color.B)) / 255) < 0.5)
            {
                brightnessDecimal =  0; // produce black
            }
            else
            {
                brightnessDecimal =  255;  // produce white (max brightness)
            }

            // Alpha is always 255 whatever the input alpha.
            return System.Drawing.Color.FromArgb (255, brightnessDecimal, brightnessDecimal, brightnessDecimal);
        }

    }
}
