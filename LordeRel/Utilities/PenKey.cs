/*
 * Reduces a brush and a stroke thickness to a value key of colour, opacity and thickness, so pens
 * that look the same compare equal and can share a lookup. A solid brush gives its colour, a
 * linear gradient gives the colour of its first stop or black when it has none, and any other
 * brush gives black.
 */
using System;
using System.Windows.Media;

namespace LordeRel.Utilities;

public readonly struct PenKey : IEquatable<PenKey>
{
    public readonly Color Color;
    public readonly double Opacity;
    public readonly double Thickness;

    public PenKey(Brush brush, double thickness)
    {
        if (brush is SolidColorBrush solid)
        {
            this.Color = solid.Color;
        }
        else if (brush is LinearGradientBrush lg)
        {
            this.Color = lg.GradientStops.Count > 0
                ? lg.GradientStops[0].Color
                : Colors.Black;
        }
        else
        {
            this.Color = Colors.Black;
        }

        // A null brush passes both type tests and then throws NullReferenceException at this read.
        this.Opacity = brush.Opacity;
        this.Thickness = thickness;
    }

    public bool Equals(PenKey other) =>
        this.Color == other.Color &&
        this.Opacity == other.Opacity &&
        this.Thickness == other.Thickness;

    public override int GetHashCode() => HashCode.Combine(this.Color, this.Opacity, this.Thickness);

    public override bool Equals(object? obj) => 
        obj is PenKey key && this.Equals(key);

    public static bool operator ==(PenKey left, PenKey right) => left.Equals(right);

    public static bool operator !=(PenKey left, PenKey right) => !(left == right);
}
