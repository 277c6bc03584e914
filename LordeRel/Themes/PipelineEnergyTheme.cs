/*
 * Colors and labels pipelines by the energy their flow carries, turning absolute flow into
 * kilowatts through the unit converter. ResetLimits loads the gas's heating value and density into
 * the converter before the base reset, and every later conversion depends on them. A zero heating
 * value makes every energy 0. Values are kept in kilowatts and converted to the user's energy unit
 * for legend and label text.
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
public class PipelineEnergyTheme : ContiniousTheme
{
    public override int ThemeRounding { get => DecimalPlacesEnergy;}

    public PipelineEnergyTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid, Resources.TH_NameEnergy, true, numberOfColors)
    {
        // Called even without a subgrid; in that case the ResetLimits override does nothing.
        ResetLimits();
    }
    protected sealed override void ResetColorScaling()
    {
        // Absolute flow, so flow in either direction counts as positive energy.
        StatisticsUtils.Average(Items.Select(p => Math.Abs(p.Calc.Q_m3h)).ToList(),
            out _, out var minValue, out var maxValue);
        MinValue = GetKilowatts(Math.Max(minValue, 0));
        MaxValue = GetKilowatts(maxValue);
        MinScaleValue = MinValue;
        MaxScaleValue = MaxValue;
    }

    public override string MinValueLegenda
    {
        get => GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, MinValue), ThemeRounding);
        // Parsed text is converted from the user unit back to kilowatts; text that does not parse
        // is ignored.
        set
        {
            if (double.TryParse(value, out double result))
                MinValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, result);
        }
    }

    public override string MaxValueLegenda
    {
        get => GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, MaxValue), ThemeRounding);
        set
        {
            if (double.TryParse(value, out double result))
                MaxValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, result);
        }
    }

    /// <summary>
    /// Returns 0 when the converter has no heating value, instead of converting with it.
    /// </summary>
    public double GetKilowatts(double flowvalue)
    {
        if (_converter.GCV == 0)
            return 0F;
        else
            return Units.Convert(_converter.ECubicMetersPerHour, _converter.EKiloWatt, flowvalue);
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
        // Uses the same kilowatt value as the scale, so colors line up with the limits.
        var value = GetKilowatts(Math.Abs(pipelineVisual.Pipeline.Calc.Q_m3h));
        pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), GetScalingPen(value, scale));
    }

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
    public override void ResetLimits()
    {
        if (SubGrid != null)
        {
            _converter.GCV = SubGrid.Gas.Hi;
            _converter.Density = SubGrid.Gas.Dens;
            // The gas values are set first so that GetKilowatts sees the current gas in whatever
            // the base reset computes.
            base.ResetLimits();
        }
    }

    public override string LegendaUnit => _converter.EnergyUserUnit.Abbreviation;

    private IList<IPipeline> Items { get => SubGrid?.Pipelines; }

    /// <summary>
    /// The label text converts the pipe's kilowatts to the user unit, rounded to ThemeRounding.
    /// </summary>
    private ValueItem GetValueItem(IPipeline pipe)
    {
        var (angle, centerpoint, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
        return new ValueItem(pipe)
        {
            Text = GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, GetKilowatts(Math.Abs(pipe.Calc.Q_m3h))), ThemeRounding),
            Angle = angle,
            Location = centerpoint.ToCS(Transformations.CSdisplay),
            Direction = direction,
            Above = true,
            MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
            Centered = true
        };
    }
}
