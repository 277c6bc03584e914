/*
 * Serves as the base for map themes. It holds the grid, name, type, color set, value range and
 * scale range, and maps a value linearly to a size or pen width clamped between configurable
 * limits. Subclasses supply the color scaling and legend labels; ResetLimits runs them in that
 * order. DrawBitmap walks the visuals and calls Draw for each one, stopping on cancellation.
 * Decimal places are static and shared by all themes: each derived precision is clamped to 0..8,
 * and changing the base value raises DecimalPlacesChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;

namespace LordeRel.Themes;

public abstract class Theme
{
    private ISubGrid _subGrid;
    private const int minDecimalPlaces = 0;
    private const int maxDecimalPlaces = 8;
    /// <summary>
    /// Shared by every theme; change it only through DecimalPlaces so that the clamp and the event
    /// apply.
    /// </summary>
    private static int _decimalPlaces = 2;
    public static event Action DecimalPlacesChanged;

    protected abstract void FillLabelsForLegenda();
    protected abstract void ResetColorScaling();
    public abstract string MinValueLegenda { get; set; }
    public abstract string MaxValueLegenda { get; set; }
    public abstract string LegendaUnit { get; }
    /// <summary>
    /// FillLabelsForLegenda fills this list, and subclasses index it and look brushes up by its
    /// text.
    /// </summary>
    public IList<string> LegendaLabels { get; } = [];
    private readonly bool _calculatedTheme;

    /// <summary>
    /// The geometry defaults to 0.25..2; the pen defaults to 1..5 for calculated themes and 0.5..5
    /// otherwise.
    /// </summary>
    public Theme(ISubGrid subGrid, string name, bool calculatedTheme, ThemeType themeType, int numberOfColors = 17, bool reverseColors = false)
    {
        _subGrid = subGrid;
        Name = name;
        ThemeType = themeType;
        ThemeColors = new ThemeColors(numberOfColors, reverseColors);
        _calculatedTheme = calculatedTheme;
        MinimumScalingGeometry = 0.25;
        MaximumScalingGeometry = 2;
        MinimumScalingPen = calculatedTheme ? 1 : 0.5;
        MaximumScalingPen = 5;
    }

    public double MinValue { get; set; }
    public double MaxValue { get; set; }
    /// <summary>
    /// When false, every scaling method returns only the zoom factor.
    /// </summary>
    public bool Scaling { get; set; }
    public double MinScaleValue { get; set; }
    public double MaxScaleValue { get; set; }
    public double MinimumScalingGeometry { get; set; }
    public double MaximumScalingGeometry { get; set; }
    public double MinimumScalingPen { get; set; }
    public double MaximumScalingPen { get; set; }
    public double ScaleLimit { get; set; }
    public ISubGrid SubGrid { get => _subGrid; set => _subGrid = value; }
    public ThemeType ThemeType { get; }
    public string Name { get; }
    public ThemeColors ThemeColors { get; }
    public bool CalculatedTheme => _calculatedTheme;
    public abstract IList<ValueItem> GetValues();
    public abstract ValueItem GetValueItem<T>(T item);

    public virtual double GetSizeScale(IIreneObject iobj) => 1;

    /// <summary>
    /// Example: a scale range of 0..100 gives 50.
    /// </summary>
    public double GetScaleCentreValue() => (MaxScaleValue + MinScaleValue) / 2;

    /// <summary>
    /// With Scaling on and a non-degenerate range, this is the midpoint of the geometry limits;
    /// with the defaults, 1.125 times the zoom.
    /// </summary>
    public double GetScalingCentre(double zoomScaling = 1) => !Scaling || MaxScaleValue == MinScaleValue
        ? 1 * zoomScaling
        : zoomScaling * ((MaximumScalingGeometry + MinimumScalingGeometry) / 2);

    /// <summary>
    /// Maps v linearly from MinScaleValue..MaxScaleValue onto the geometry limits, clamps it, then
    /// multiplies by zoom. This also works with reversed ends. Example: 0..100 with v=150 gives
    /// 0.25+1.75*1.5=2.875, clamped to 2.
    /// </summary>
    public double GetScalingGeometry(double v, double zoomScaling = 1) => !Scaling || MaxScaleValue == MinScaleValue
        ? 1 * zoomScaling
        : zoomScaling *
          (MaxScaleValue - MinScaleValue == 0
              ? 1
              : Math.Max(Math.Min(
                  MinimumScalingGeometry +
                  (MaximumScalingGeometry - MinimumScalingGeometry) * (v - MinScaleValue) /
                  (MaxScaleValue - MinScaleValue), MaximumScalingGeometry), MinimumScalingGeometry));

    /// <summary>
    /// This is the inverse of GetScalingGeometry without zoom. Example: 1.125 pixels on 0..100
    /// gives (0.875/1.75)*100=50; inputs outside the geometry limits return the scale ends.
    /// </summary>
    public double GetValueFromScaling(double pixels)
    {
        if (pixels < MinimumScalingGeometry) return MinScaleValue;
        if (pixels > MaximumScalingGeometry) return MaxScaleValue;
        return ((pixels - MinimumScalingGeometry) / (MaximumScalingGeometry - MinimumScalingGeometry)) *
               (MaxScaleValue - MinScaleValue) + MinScaleValue;
    }

    /// <summary>
    /// Same mapping as GetScalingGeometry but onto the pen limits. Example: a calculated theme on
    /// 0..100 with v=50 gives 1+4*0.5=3.
    /// </summary>
    public double GetScalingPen(double v, double zoomScaling = 1) => !Scaling || MaxScaleValue == MinScaleValue
        ? 1 * zoomScaling
        : zoomScaling *
          (MaxScaleValue - MinScaleValue == 0
              ? 1
              : Math.Max(Math.Min(
                  MinimumScalingPen +
                  (MaximumScalingPen - MinimumScalingPen) * (v - MinScaleValue) /
                  (MaxScaleValue - MinScaleValue), MaximumScalingPen), MinimumScalingPen));

    public IList<Brush> GetBrushes()
    {
        var brushes = new List<Brush>();
        // One brush per color index, MinIndex to MaxIndex inclusive.
        for (var i = ThemeColors.MinIndex; i <= ThemeColors.MaxIndex; i++)
            brushes.Add(ThemeColors[i]);
        return brushes;
    }

    public static int DecimalPlaces
    {
        get => _decimalPlaces;
        set
        {
            // The value is clamped to 0..8, and the event fires only when the stored value
            // actually changes.
            var v = KeepDecimalsInLimits(value);
            if (_decimalPlaces != v)
            {
                _decimalPlaces = v;
                OnDecimalPlacesChanged();
            }
        }
    }

    private static void OnDecimalPlacesChanged() => DecimalPlacesChanged?.Invoke();

    /// <summary>
    /// Example: -1 becomes 0, 9 becomes 8, and 5 stays 5.
    /// </summary>
    private static int KeepDecimalsInLimits(int value) => value <= minDecimalPlaces
        ? minDecimalPlaces
        : value > maxDecimalPlaces
            ? maxDecimalPlaces
            : value;

    public static int DecimalPlacesLength => KeepDecimalsInLimits(_decimalPlaces);
    public static int DecimalPlacesDiameter => KeepDecimalsInLimits(_decimalPlaces);
    /// <summary>
    /// With 2 base places: flow 1, flow sum 0, temperature 0, energy 1, energy sum 0, and
    /// roughness, gradient and delay 6.
    /// </summary>
    public static int DecimalPlacesFlow => KeepDecimalsInLimits(_decimalPlaces - 1);
    public static int DecimalPlacesFlowSum => KeepDecimalsInLimits(DecimalPlacesFlow - 1);
    public static int DecimalPlacesPressure => KeepDecimalsInLimits(_decimalPlaces);
    public static int DecimalPlacesTemperature => KeepDecimalsInLimits(_decimalPlaces - 2);
    public static int DecimalPlacesVelocity => KeepDecimalsInLimits(_decimalPlaces);
    public static int DecimalPlacesEnergy => KeepDecimalsInLimits(DecimalPlacesFlow);
    public static int DecimalPlacesEnergySum => KeepDecimalsInLimits(DecimalPlacesEnergy - 1);
    public static int DecimalPlacesRoughness => KeepDecimalsInLimits(_decimalPlaces + 4);
    public static int DecimalPlacesPressureGradient => KeepDecimalsInLimits(_decimalPlaces + 4);
    public static int DecimalPlacesDelayTime => KeepDecimalsInLimits(_decimalPlaces + 4);

    /// <summary>
    /// Builds a pattern such as "{0:F2}" and formats it with the current culture, the same culture
    /// that the legend setters parse with.
    /// </summary>
    public static string GetFormattedValue(double value) =>
        string.Format(CultureInfo.CurrentCulture, $"{{0:F{DecimalPlaces}}}", value);

    /// <summary>
    /// The requested decimals are clamped first; for example, 10 gives F8.
    /// </summary>
    public static string GetFormattedValue(double value, int decimals) =>
        string.Format(CultureInfo.CurrentCulture, $"{{0:F{KeepDecimalsInLimits(decimals)}}}", value);

    protected SolidColorBrush GetColorBrushFromIndex(int value)
    {
        // Values of 0 or less take MinIndex and values at or past MaxIndex take MaxIndex; only
        // values in between use the modulo index.
        var index = value % ThemeColors.NumberOfColors;
        switch (value)
        {
            case <= 0: index = ThemeColors.MinIndex; break;
            case var v when v >= ThemeColors.MaxIndex: index = ThemeColors.MaxIndex; break;
        }

        return ThemeColors[index];
    }

    public virtual void DrawBitmap(DrawingContext dc, GeoPointD bitmapLocation,
        IEnumerable<IIreneDrawingVisual> visualsCopy, System.Threading.CancellationToken token, double scale = 1)
    {
        // A null or empty sequence, or a token that is already cancelled, draws nothing; the check
        // inside the loop can stop partway and leave the bitmap partly drawn.
        if (visualsCopy == null || !visualsCopy.Any() || token.IsCancellationRequested)
        {
            return;
        }

        foreach (var visual in visualsCopy)
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Draw is a virtual generic, so subclasses choose per-visual drawing by overriding it.
            Draw(dc, bitmapLocation, visual, scale);
        }
    }

    protected virtual void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        where T : IIreneDrawingVisual
    {
        // The default draws with the visual's own brush at the given scale.
        visual.DrawOnBitmap(dc, bitmapLocation, visual.GetBrush(), scale);
    }

    public virtual void ResetLimits()
    {
        // Scaling is reset before the labels because subclasses size their color set from the
        // labels afterwards.
        ResetColorScaling();
        FillLabelsForLegenda();
    }

    public virtual void RefreshLegend()
    {
        // Only the labels are refilled, and only when a grid is present; the scale ranges are left
        // unchanged.
        if (SubGrid != null)
        {
            FillLabelsForLegenda();
        }
    }
}
