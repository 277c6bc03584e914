/*
 * Holds the placement settings for one text label attached to an IIreneObject: text, angle,
 * location, above or below position, centering, direction and width limits. The location is stored
 * in the static coordinate system CS, which all items share, so CS must be set before Location is
 * assigned.
 */
using System;
using ZaldeRex;
using IreneTransformations;

namespace LordeRel;

public class ValueItem
{
    #region declarations
    private readonly IIreneObject _instance;
    public bool TextBackground;
    public bool RenderSimple;
    private GeoPointD _location;
    public static eCoordinateSystem CS;
    #endregion declarations

    #region constructors
    public ValueItem(IIreneObject instance)
    {
        _instance = instance;
        // Defaults: a scaling limit of 1, about 15 characters of text width, and a maximum width
        // of 1000.
        LimitScaling = 1.0;
        MaxTextWidthCharacters = 15.0;
        MaxWidth = 1000.0;
    }
    #endregion constructors

    #region properties
    public IIreneObject Instance => _instance;

    public double ObjectSize { get; set; }

    public double LimitScaling { get; set; }

    public string Text { get; set; }

    public double MaxTextWidthCharacters { get; set; }

    public double Angle { get; set; }

    public GeoPointD Location
    {
        get => _location;
        // The stored point is the value converted to CS, so reading it back returns CS
        // coordinates.
        set => _location = value.ToCS(CS);
    }

    public eLabelPosition LabelPosition { get; set; }

    public bool Above
    {
        // Reads false for any position other than above. Writing false always selects below.
        get => LabelPosition == eLabelPosition.above;
        set
        {
            if (value)
                LabelPosition = eLabelPosition.above;
            else
                LabelPosition = eLabelPosition.below;
        }
    }

    public bool Centered { get; set; }

    public TextDirection Direction { get; set; }

    public double MaxWidth { get; set; }

    /// <summary>
    /// Converts the width to pixels, so 1000 at 2 m/px gives 500.
    /// </summary>
    public double MaxWidthPixels => MaxWidth / Transformations.MetersPerPixel;
    #endregion properties

    #region public methods
    public double GetVisualScale(double scale)
    {
        // Same curve as the node visuals. With LimitScaling 1 and scale 1, the result is 1 up to 1
        // m/px, then 0.5 at 2 m/px.
        return LimitScaling * scale / Math.Max(LimitScaling, Transformations.MetersPerPixel);
    }
    #endregion public methods
}
