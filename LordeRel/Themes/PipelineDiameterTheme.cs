/*
 * Colors and labels pipelines by their material diameter on a continuous scale. ResetColorScaling
 * sets the scale from the smallest and largest diameters in the subgrid. Values stay in meters and
 * are converted to the user's diameter unit only for legend text and labels.
 */
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using UnitsConversion;

namespace LordeRel.Themes;
public class PipelineDiameterTheme : ContiniousTheme
{
    public override int ThemeRounding { get => DecimalPlacesDiameter;}

    public PipelineDiameterTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid, Resources.TH_NameDiameter, true, numberOfColors)
    {
        // Limits are computed only when a subgrid exists, since Items is null without one.
        if (subGrid != null)
        {
            ResetLimits();
        }
    }
    
    protected sealed override void ResetColorScaling()
    {
        StatisticsUtils.Average(Items.Select(p => p.Material.Diameter_m).ToList(),
            out _, out var minValue, out var maxValue);
        // The lower bound is at least 1% of the largest diameter: diameters 0 and 0.2 give a
        // minimum of 0.002.
        MinValue = Math.Max(minValue, 0.01 * maxValue);
        MaxValue = maxValue;
        MinScaleValue = MinValue;
        MaxScaleValue = MaxValue;
    }

    /// <summary>
    /// Displayed in the user unit; the setter converts typed text back to meters and ignores text
    /// that does not parse.
    /// </summary>
    public override string MinValueLegenda 
    {
        get => GetFormattedValue(Units.Convert(_converter.DMeters, _converter.DiameterUserUnit, MinValue), ThemeRounding); 
        set { if (double.TryParse(value, out double result)) MinValue = Units.Convert(_converter.DiameterUserUnit, _converter.DMeters, result); }
    }

    public override string MaxValueLegenda
    {
        get => GetFormattedValue(Units.Convert(_converter.DMeters, _converter.DiameterUserUnit, MaxValue), ThemeRounding);
        set { if (double.TryParse(value, out double result)) MaxValue = Units.Convert(_converter.DiameterUserUnit, _converter.DMeters, result); }
    }


    protected override void Draw<T>(System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
    {
        if (visual is PipelineVisual pipelineVisual)
        {
            DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
        }
    }

    private void DrawPipeline (System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
    {
        // Both the brush and the pen width come from the raw meter value, the same unit the limits
        // use.
        double value = pipelineVisual.Pipeline.Material.Diameter_m;
        pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), GetScalingPen(value, scale));
    }

    /// <summary>
    /// Every pipe gets a label, whatever its state.
    /// </summary>
    public override IList<ValueItem> GetValues()
    {
        List<ValueItem> result = [];
        if (Items != null)
        {
            result.AddRange(Items.Select(pipe => new { pipe, vi = GetValueItem(pipe) })
                        .Where(a => a.vi != null)
                        .Select(a => a.vi));
        }
        return result;
    }

    public override ValueItem GetValueItem<T>(T item)
    {
        if (item is IPipeline pipe)
        {
            return GetValueItem(pipe);
        }
        return null;
    }

    public override string LegendaUnit => _converter.DiameterUserUnit.Abbreviation;

    private IList<IPipeline> Items { get => SubGrid?.Pipelines; }

    /// <summary>
    /// The text is the diameter in user units, rounded to ThemeRounding.
    /// </summary>
    private ValueItem GetValueItem(IPipeline pipe)
    {
        var (angle, centerpoint, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
        return new ValueItem(pipe)
        {
            Text = GetFormattedValue(Units.Convert(_converter.DMeters, _converter.DiameterUserUnit, pipe.Material.Diameter_m), ThemeRounding),
            Angle = angle,
            Location = centerpoint.ToCS(Transformations.CSdisplay),
            Direction = direction,
            Above = true,
            MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
            Centered = true
        };
    }
}
