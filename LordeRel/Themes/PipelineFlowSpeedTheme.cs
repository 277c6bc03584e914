/*
 * Colors pipelines by the absolute volume flow from their calculation and labels each with that
 * flow plus its absolute speed in parentheses. Flow stays in m³/h and is converted to the user's
 * flow unit for text. Before each such conversion, the converter's density is refreshed from the
 * subgrid's gas, keeping the last value when there is no subgrid.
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

public class PipelineFlowSpeedTheme : ContiniousTheme
{
    public override int ThemeRounding { get => DecimalPlacesFlow; }

    public PipelineFlowSpeedTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid, Resources.TH_NameFlowSpeed, true, numberOfColors)
    {
        if (subGrid != null)
        {
            // Gas data reaches the converter before the limits are computed; without a subgrid
            // nothing is set up.
            _converter.GCV = subGrid.Gas.Hi;
            _converter.Density = subGrid.Gas.Dens;
            ResetLimits();
        }
    }

    protected sealed override void ResetColorScaling()
    {
        // Set on every reset, before the limits are taken.
        MaximumScalingGeometry = 8;
        StatisticsUtils.Average(Items.Select(p => Math.Abs(p.Calc.Q_m3h)).ToList(),
            out _, out var minValue, out var maxValue);
        MinValue = Math.Max(minValue, 0.0);
        MaxValue = maxValue;
        MinScaleValue = MinValue;
        MaxScaleValue = MaxValue;
    }

    public override string MinValueLegenda
    {
        get
        {
            // Refreshes the converter density from the current gas before converting; without a
            // subgrid the previous density stays.
            _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
            return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MinValue), ThemeRounding);
        }
        set
        {
            // Text that does not parse leaves MinValue unchanged.
            if (double.TryParse(value, out double result))
            {
                _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                MinValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, result);
            }
        }
    }
    public override string MaxValueLegenda
    {
        get 
        { 
            _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
            return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MaxValue), ThemeRounding);
        }
        set
        {
            if (double.TryParse(value, out double result))
            {
                // Same density refresh as the getters, so a typed value converts with the gas
                // currently in use.
                _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                MaxValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, result);
            }
        }
    }

    protected override void Draw<T>(System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
    {
        if (visual is PipelineVisual pipelineVisual)
        {
            DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
        }
    }

    private void DrawPipeline(System.Windows.Media.DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
    {
        // Absolute flow, so reversed flow gets the same color and width as forward flow.
        var value = Math.Abs(pipelineVisual.Pipeline.Calc.Q_m3h);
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

    public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;

    private IList<IPipeline> Items { get => SubGrid?.Pipelines; }

    /// <summary>
    /// The text reads like "12.5 (3.2)": flow in the user flow unit rounded to ThemeRounding, then
    /// speed in the user velocity unit rounded to DecimalPlacesVelocity.
    /// </summary>
    private ValueItem GetValueItem(IPipeline pipe)
    {
        _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
        var (angle, centerpoint, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
        return new ValueItem(pipe)
        {
            Text = GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit,  Math.Abs(pipe.Calc.Q_m3h)), ThemeRounding) +
                            " (" + GetFormattedValue(Units.Convert(_converter.VMetersPerSecond, _converter.VelocityUserUnit, Math.Abs(pipe.Calc.Speed_ms)), DecimalPlacesVelocity) + ")",
            Angle = angle,
            Location = centerpoint.ToCS(Transformations.CSdisplay),
            Direction = direction,
            Above = true,
            MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
            Centered = true
        };
    }
}
