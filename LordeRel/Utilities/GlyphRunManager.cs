/*
 * Builds and caches WPF glyph runs for text labels. GlyphRunStyle holds the layout settings and
 * StyledGlyphRun pairs them with a text; both use value equality over every field, so they can
 * serve as dictionary keys. GlyphRunManager keeps a size-bounded dictionary from a caller's key to
 * a built GlyphRun, together with a default style. CreateGlyphRun lays out a text in the Verdana
 * glyph typeface and places its origin relative to the anchor according to the style.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using LordeRel.Layers;
using LordeRel.Properties;

namespace LordeRel.Utilities;

public readonly struct GlyphRunStyle(
    TextDirection direction,
    double margin,
    bool centered,
    double scale,
    bool above,
    int fontSize)
{
    public readonly TextDirection Direction = direction;
    public readonly double Margin = margin;
    public readonly bool Centered = centered;
    public readonly double Scale = scale;
    public readonly bool Above = above;
    public readonly int FontSize = fontSize;

    /// <summary>
    /// Compares every field with exact equality, so margins or scales that differ only by rounding
    /// count as different styles; GetHashCode combines the same six fields, so equal styles hash
    /// alike.
    /// </summary>
    public bool Equals(GlyphRunStyle other)
    {
        return this.Direction == other.Direction && this.Margin == other.Margin &&
               this.Centered == other.Centered && this.Scale == other.Scale &&
               this.Above == other.Above && this.FontSize == other.FontSize;
    }

    public override int GetHashCode() =>
        HashCode.Combine(this.Direction, this.Margin, this.Centered, this.Scale, this.Above,
            this.FontSize);

    public override bool Equals(object? obj) =>
        obj is GlyphRunStyle style && this.Equals(style);

    public static bool operator ==(GlyphRunStyle left, GlyphRunStyle right) => left.Equals(right);

    public static bool operator !=(GlyphRunStyle left, GlyphRunStyle right) => !(left == right);
}

public readonly struct StyledGlyphRun(
    string text,
    TextDirection direction,
    double margin,
    bool centered,
    double scale,
    bool above,
    int fontSize) : IEquatable<StyledGlyphRun>
{
    public readonly string Text = text;
    public readonly GlyphRunStyle GRStyle = new(direction, margin, centered, scale, above, fontSize);

    /// <summary>
    /// Unpacks an existing style into the primary constructor, which rebuilds an equal
    /// GlyphRunStyle.
    /// </summary>
    public StyledGlyphRun(string text, GlyphRunStyle grStyle) : this(text, grStyle.Direction,
        grStyle.Margin, grStyle.Centered, grStyle.Scale, grStyle.Above, grStyle.FontSize)
    {
    }

    public bool Equals(StyledGlyphRun other)
    {
        return this.Text == other.Text && this.GRStyle.Equals(other.GRStyle);
    }

    public override int GetHashCode() => HashCode.Combine(this.Text, this.GRStyle.GetHashCode());

    public override bool Equals(object? obj) =>
        obj is StyledGlyphRun run && this.Equals(run);

    public static bool operator ==(StyledGlyphRun left, StyledGlyphRun right) => left.Equals(right);

    public static bool operator !=(StyledGlyphRun left, StyledGlyphRun right) => !(left == right);
}

public class GlyphRunManager<TKey>(int maxCacheSize = 100)
    where TKey : IEquatable<TKey>
{
    /// <summary>
    /// Zero or negative sizes are rejected as soon as the manager is constructed.
    /// </summary>
    private readonly int _maxCacheSize = maxCacheSize > 0
        ? maxCacheSize
        : throw new ArgumentException("Max cache size must be greater than zero.",
            nameof(maxCacheSize));
    private readonly Dictionary<TKey, GlyphRun> _cache = [];
    private readonly object _cacheLock = new();

    public GlyphRunStyle GRStyle { get; set; } = new(TextDirection.LeftToRight,
        3.5,
        false, 1, false, TextualLayers.FontSize);

    /// <summary>
    /// Entries are not evicted one at a time: once the cache holds maxCacheSize entries, the next
    /// Add empties it before storing. With the default of 100, the 101st entry leaves a cache of
    /// one, and this happens even when the key is already present.
    /// </summary>
    public GlyphRun Add(TKey key, GlyphRun glyphRun)
    {
        if (this._cache.Count >= this._maxCacheSize)
        {
            this._cache.Clear();
        }

        this._cache[key] = glyphRun;

        return glyphRun;
    }

    private GlyphRun? CreateGlyphRun(StyledGlyphRun styledGlyphRun)
    {
        // The typeface lookup runs before the empty-text check, so a missing Verdana typeface
        // throws even for an empty string.
        if (!new Typeface("Verdana").TryGetGlyphTypeface(out var glyphTypeface))
        {
            throw new InvalidOperationException(Resources.NoGlyphTypeFaceFound);
        }

        var cTipoLetra = styledGlyphRun.Text;

        var glyphIndices = new ushort[cTipoLetra.Length];
        var advanceWidths = new double[cTipoLetra.Length];
        double totalWidth = 0;

        if (cTipoLetra.Length == 0)
        {
            return null;
        }

        for (var i = 0; i < cTipoLetra.Length; i++)
        {
            // Maps each character to a glyph index through the font's character map; characters
            // the font lacks use glyph 0.
            glyphTypeface.CharacterToGlyphMap.TryGetValue(cTipoLetra[i], out var glyphIndex);

            glyphIndices[i] = glyphIndex;
            // Glyph advance widths are in em units, so they are multiplied by font size and scale;
            // an advance of 0.6 at font size 12 and scale 1 becomes 7.2 units.
            advanceWidths[i] =
                glyphTypeface.AdvanceWidths[glyphIndex] * styledGlyphRun.GRStyle.FontSize *
                styledGlyphRun.GRStyle.Scale;
            totalWidth += advanceWidths[i];
        }

        // For a text 40 units wide with margin 3.5 and scale 1, the origin x is -20 when centred,
        // -47 for right-to-left so the text ends left of the anchor, and 7 otherwise.
        double x = 0;
        if (styledGlyphRun.GRStyle.Centered)
        {
            x -= totalWidth / 2.0;
        }
        else if (styledGlyphRun.GRStyle.Direction == TextDirection.RightToLeft)
        {
            x -= totalWidth + 2 * styledGlyphRun.GRStyle.Margin * styledGlyphRun.GRStyle.Scale;
        }
        else
        {
            x += 2 * styledGlyphRun.GRStyle.Margin * styledGlyphRun.GRStyle.Scale;
        }

        double y = 0;
        // Above moves the baseline up by 2.6 times the em-relative baseline plus the margin, both
        // times scale. Otherwise the baseline moves down by the em-relative baseline times font
        // size and scale, plus the margin times scale; a baseline of 0.8 em at font size 12, scale
        // 1 and margin 3.5 gives y = 13.1.
        if (styledGlyphRun.GRStyle.Above)
        {
            y -= 2.6 * glyphTypeface.Baseline * styledGlyphRun.GRStyle.Scale +
                 styledGlyphRun.GRStyle.Margin * styledGlyphRun.GRStyle.Scale;
        }
        else
        {
            y += glyphTypeface.Baseline * styledGlyphRun.GRStyle.FontSize *
                 styledGlyphRun.GRStyle.Scale +
                 styledGlyphRun.GRStyle.Margin * styledGlyphRun.GRStyle.Scale;
        }

        var baselineOrigin = new Point(x, y);

        // The em size uses the same font size times scale as the advance widths, so glyph shapes
        // and their spacing stay in proportion.
        return new GlyphRun(
            glyphTypeface: glyphTypeface,
            bidiLevel: 0,
            isSideways: false,
            renderingEmSize: styledGlyphRun.GRStyle.FontSize * styledGlyphRun.GRStyle.Scale,
            pixelsPerDip: 1.0f,
            glyphIndices: glyphIndices,
            baselineOrigin: baselineOrigin,
            advanceWidths: advanceWidths,
            glyphOffsets: null,
            characters: null,
            deviceFontName: null,
            clusterMap: null,
            caretStops: null,
            language: null);
    }

    /// <summary>
    /// Takes the cache lock while emptying the dictionary.
    /// </summary>
    public void Clear()
    {
        lock (this._cacheLock)
        {
            this._cache.Clear();
        }
    }
}
