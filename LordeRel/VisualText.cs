/*
 * Draws one text label for a ValueItem at its world location, either as wrapped FormattedText
 * placed by a fixed label position or as a rotated glyph run. DrawOnBitmap converts the label
 * location to a bitmap-relative device point and picks the renderer from Label.RenderSimple; both
 * renderers draw nothing when the text would be wider than the label's pixel limit. Text color and
 * background brushes are static and shared by every label. World bounds are a square of side twice
 * Margin around the location, set in the constructor and again after each draw.
 */
using ZaldeRex;
using LordeRel.Layers;
using LordeRel.Utilities;
using IreneTransformations;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{
    public class VisualText : IreneDrawingVisual
    {
        public ValueItem Label;
        /// <summary>
        /// Used both as the half-size of the world bounds and, multiplied by the scale, as a pixel
        /// gap between text and anchor.
        /// </summary>
        private static double Margin => 3.5;
        private static SolidColorBrush _textColorBrush = Brushes.Black;
        public static SolidColorBrush TextColorBrush
        {
            get
            {
                return _textColorBrush;
            }
            set
            {
                _textColorBrush = new SolidColorBrush(DrawingUtils.ContrastColorWithoutTransparency(IreneDraw.BackgroundColor.Color));
                _textColorBrush.Freeze();
            }
        }
        public static SolidColorBrush TextBackgroundColorBrush;
        public override SolidColorBrush GetBrush()
        {
            return _textColorBrush;
        }

        static VisualText()
        {
            // Frozen once here; a frozen brush cannot be changed, so a different background
            // requires assigning a new brush.
            TextBackgroundColorBrush = new SolidColorBrush(Colors.Yellow) { Opacity = 0.5 };
            TextBackgroundColorBrush.Freeze();
        }

        public VisualText(string labelTypeName, ValueItem label)
        {
            LabelTypeName = labelTypeName;
            Label = label;
            // A label at (100, 50) gives a 7 by 7 rectangle starting at (96.5, 46.5), kept in the
            // label's own coordinate system.
            _worldBounds = new GeoRectangleD(Label.Location.X - Margin, Label.Location.Y - Margin, 2.0 * Margin, 2.0 * Margin, Label.Location.CS);
        }

        /// <summary>
        ///  Name of layer type
        /// </summary>
        public string LabelTypeName { get; set; }

        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            // An empty text draws nothing and leaves _visible and the bounds as they were.
            if (Label.Text.Length < 1)
                return;
            brush.Freeze();
            Point devicePosition = Transformations.WorldToDevicePoint(Label.Location, bitmapLocation);
            // The simple path receives the label's own visual scale derived from scale, the
            // rotated path the raw scale.
            if (Label.RenderSimple)
                RenderSimpleLabel(Label, dc, devicePosition, Label.GetVisualScale(scale));
            else
                RenderLabelWithRotation(Label, dc, devicePosition, scale);
            _worldBounds = new GeoRectangleD(Label.Location.X - Margin, Label.Location.Y - Margin, 2.0 * Margin, 2.0 * Margin, Label.Location.CS);
            _visible = true;
        }

        /// <summary>
        /// https://learn.microsoft.com/en-us/dotnet/desktop/wpf/advanced/advanced-text-formatting
        /// 
        /// Implemented a simplified rendering engine.
        /// </summary>
        private void RenderSimpleLabel(ValueItem label, DrawingContext drawingContext, Point location, double scale)
        {
            if (scale < 0.5) return; // no text below scale=0.5
            // Estimates the wrapped line count from the per-line character limit, e.g. 20
            // characters with a limit of 10 give 2 lines of 10 characters each.
            double textLines = Math.Ceiling(label.Text.Length / label.MaxTextWidthCharacters);
            double totalWidth = label.Text.Length / textLines;
            // Treats every character as one font size wide, e.g. FontSize 10, scale 1 and 10
            // characters per line give 100 pixels.
            double totalWidthPixels = Layers.TextualLayers.FontSize * scale * totalWidth;
            // Only 90 percent of the width is used when shifting the text left, which places the
            // text a bit closer to the anchor.
            double reducedWidthPixels = 0.9 * totalWidthPixels;
            double totalHeightPixels = Layers.TextualLayers.FontSize * scale * textLines;
            double objectSizeScaled = scale * Label.ObjectSize;

            // Text that would need more than MaxWidthPixels is dropped entirely rather than
            // clipped.
            if (totalWidthPixels > label.MaxWidthPixels) return; // string doesn't fit

            // Offsets are built from the scaled object size plus fixed pixel gaps of 5 or 10; a
            // position not listed here leaves the text at the anchor point.
            switch (Label.LabelPosition)
            {
                case eLabelPosition.above:
                    location -= new Vector(reducedWidthPixels * 0.33, 0.5 * objectSizeScaled + 5 + totalHeightPixels);
                    break;
                case eLabelPosition.below:
                    location += new Vector(-reducedWidthPixels * 0.33, 0.5 * objectSizeScaled + 10);
                    break;
                case eLabelPosition.topleft:
                    location -= new Vector(0.5 * objectSizeScaled + reducedWidthPixels, 0.5 * objectSizeScaled + 5);
                    break;
                case eLabelPosition.lowerleft:
                    location -= new Vector(0.5 * objectSizeScaled + reducedWidthPixels, -0.5 * objectSizeScaled + (totalHeightPixels / textLines));
                    break;
                case eLabelPosition.topright:
                    location += new Vector(0.5 * objectSizeScaled + 5, -0.5 * objectSizeScaled - 5);
                    break;
                case eLabelPosition.lowerright:
                    location += new Vector(0.5 * objectSizeScaled + 5, 0.5 * objectSizeScaled - (totalHeightPixels / textLines));
                    break;
            }

            // MaxTextWidth set to the estimated width makes FormattedText wrap into roughly
            // textLines lines.
            FormattedText text = new FormattedText(
                Label.Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Verdana"),
                TextualLayers.FontSize * scale,
                _textColorBrush, 1.0)
            {
                MaxTextWidth = totalWidthPixels,
            };

            if (Label.TextBackground)
            {
                // The background rectangle extends 5 pixels past the estimated text block on every
                // side.
                drawingContext.DrawRectangle(
                TextBackgroundColorBrush,
                null,
                new Rect(location.X - 5, location.Y - 5, totalWidthPixels + 10, totalHeightPixels + 10));
            }

            drawingContext.DrawText(text, location);
        }

        /// <summary>
        /// https://learn.microsoft.com/en-us/dotnet/desktop/wpf/advanced/advanced-text-formatting
        /// 
        /// GlyphRun output is supposed to be more efficient.
        /// 
        /// GlyphRun and RotateTransform are explained here:
        /// https://learn.microsoft.com/en-us/dotnet/desktop/wpf/advanced/optimizing-performance-drawing?view=netframeworkdesktop-4.8#creating-and-drawing-text-drawing-a-glyphrun
        /// 
        /// More details from: https://learn.microsoft.com/en-us/dotnet/desktop/wpf/advanced/transforms-overview?view=netframeworkdesktop-4.8
        /// </summary>
        private void RenderLabelWithRotation(ValueItem label, DrawingContext drawingContext, Point location, double scale)
        {
            RotateTransform rotateTransform;
            GlyphRun glyphRun = CreateTextLabel(label, scale, location.X, location.Y);
            // A null glyph run means the text was rejected as too wide; otherwise the rotation is
            // pushed only around this draw and popped so it doesn't affect later drawing on the
            // same context.
            if (glyphRun != null)
            {
                rotateTransform = SetRotationForLabel(label, location);
                drawingContext.PushTransform(rotateTransform);
                drawingContext.DrawGlyphRun(_textColorBrush, glyphRun);
                drawingContext.Pop();
            }
        }

        private GlyphRun CreateTextLabel(ValueItem label, double scale, double originX, double originY)
        {
            /// https://learn.microsoft.com/en-us/dotnet/api/system.windows.media.glyphrun?view=net-8.0
            string text = label.Text;
            GlyphTypeface glyphTypeface;
            // Throws when no glyph typeface can be obtained for Verdana, so every rotated label
            // depends on that font being available.
            if (!new Typeface("Verdana").TryGetGlyphTypeface(out glyphTypeface))
                throw new InvalidOperationException(Properties.Resources.NoGlyphTypeFaceFound);
            ushort[] glyphIndexes = new ushort[text.Length];
            double[] advanceWidths = new double[text.Length];
            double totalLength = 0.0;
            for (int i = 0; i < text.Length; i++)
            {
                // A character missing from the font map leaves glyphIndex at 0, so the font's
                // default glyph is drawn in its place.
                glyphTypeface.CharacterToGlyphMap.TryGetValue(text[i], out ushort glyphIndex);
                glyphIndexes[i] = glyphIndex;
                // Advance widths are in em units and are multiplied by the em size in pixels to
                // get each glyph's pixel width.
                advanceWidths[i] = glyphTypeface.AdvanceWidths[glyphIndex] * Layers.TextualLayers.FontSize * scale;
                totalLength += advanceWidths[i];
            }

            // Rejects text longer than 90 percent of the label's pixel limit.
            if (totalLength > label.MaxWidthPixels * 0.9)
                return null;

            if (label.Centered)
            {
                originX -= totalLength / 2.0;
            }
            else
            {
                // Off-center text also needs room for a gap of 2 * Margin * scale, e.g. 14 pixels
                // at scale 2, and is placed that far right of the anchor, or for right-to-left
                // text ends that far left of it.
                if (totalLength + (2 * Margin * scale) > label.MaxWidthPixels)
                    return null;
                if (label.Direction == TextDirection.RightToLeft)
                {
                    originX -= totalLength + (2 * Margin * scale);
                }
                else
                {
                    originX += 2 * Margin * scale;
                }
            }
            // Text above the anchor is lifted by 2.6 baselines plus the margin; text below is
            // lowered by one baseline at font size plus the margin.
            if (label.Above)
            {
                originY -= 2.6 * glyphTypeface.Baseline * scale + (Margin * scale);
            }
            else
            {
                originY += (glyphTypeface.Baseline * Layers.TextualLayers.FontSize * scale) + (Margin * scale);
            }

            Point origin = new Point(originX, originY);
            // bidiLevel 0 and pixelsPerDip 1.0 render the run left to right at one device pixel
            // per unit.
            return new GlyphRun(
                glyphTypeface,
                0, // <-- bidiLevel
                false, // sideways
                Layers.TextualLayers.FontSize * scale,
                1.0f, // pixelsPerDip
                glyphIndexes,
                origin,
                advanceWidths,
                null,// glyphOffsets
                null,// characters
                null,// deviceFontName
                null,// clusterMap
                null,// caretStops
                null); // language
        }

        private static RotateTransform SetRotationForLabel(ValueItem label, Point location)
        {
            // The label angle is negated; right-to-left labels turn a further 180 degrees, e.g.
            // angle 30 gives -30 for left-to-right and 150 otherwise.
            if (label.Direction == TextDirection.LeftToRight)
                return DrawUtils.Rotate(-label.Angle, location);
            else
                return DrawUtils.Rotate(-label.Angle + 180, location);
        }
    }
}
