/*
 * Colors each station by its calculated inlet pressure and shows the legend limits in the user's
 * pressure unit while storing them in Pascal. The range comes from the stations' pressures, raised
 * to at least the grid nominal pressure and twice that value. The scale range is stored reversed,
 * so stations with lower pressure are drawn larger. Consumers and profile consumers keep their own
 * brush.
 */
using System;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Utilities;
using UnitsConversion;
using LordeRel.Properties;
using LordeRel.Themes.Station;

namespace LordeRel.Themes;

public class StationUpstreamPressureTheme : StationContiniousTheme
{
    /// <summary>
    /// Legend and value text use the pressure decimal places.
    /// </summary>
    public override int ThemeRounding => DecimalPlacesPressure;

    public StationUpstreamPressureTheme(ISubGrid subGrid, int numberOfColors) : 
        base(subGrid, Resources.TH_NameUpstreamPressure, true, numberOfColors, true)
    {
        if (SubGrid != null)
        {
            ResetLimits();
        }
    }

    protected sealed override void ResetColorScaling()
    {
        if (SubGrid != null)
        {
            var p = SubGrid.Stations.Select(station => station.Calc.Pin_Pa).ToList();
            StatisticsUtils.Average(p, out var average, out var min, out var max);
            // Example: with a nominal of 100000 Pa and stations between 120000 and 180000 Pa,
            // MinValue is 120000 and MaxValue is 200000.
            MinValue = Math.Max(min, SubGrid.NominalPressure_Pa);
            MaxValue = Math.Max(max, 2 * SubGrid.NominalPressure_Pa);
            // The ends are swapped on purpose: GetScalingGeometry then maps the lowest pressure to
            // the largest size. With 200000..120000, v=120000 gives a fraction of 1 (maximum size)
            // and v=200000 gives 0.
            MinScaleValue = MaxValue;
            MaxScaleValue = MinValue;
            // The smallest station size is the normal size 1, so no station shrinks below it.
            MinimumScalingGeometry = 1;
        }
    }

    public override string MinValueLegenda
    {
        // MinValue is stored in Pascal; it is converted to the user unit and rounded for display.
        get => GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MinValue), ThemeRounding);
        set
        {
            // Text that does not parse in the current culture is ignored; parsed input is taken as
            // user unit and stored in Pascal.
            if (double.TryParse(value, out var result))
            {
                MinValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, result);
            }
        }
    }

    public override string MaxValueLegenda
    {
        get => GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MaxValue), ThemeRounding);
        set
        {
            if (double.TryParse(value, out var result))
            {
                // This is the same round trip as MinValueLegenda, applied to the upper limit.
                MaxValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, result);
            }
        }
    }

    public override double GetSizeScale(IIreneObject iobj) => iobj switch
    {
        IStation station => GetScalingGeometry(station.Calc.Pin_Pa),
        _ => GetScalingCentre()
    };

    public override string LegendaUnit => _converter.PressureUserUnit.Abbreviation;

    protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual,
        double scale)
    {
        // The brush is chosen by the Pascal value on the continuous color scale.
        var brush = GetColorBrush(stationVisual.Station.Calc.Pin_Pa);
        stationVisual.DrawOnBitmap(dc, bitmapLocation, brush, GetSizeScale(stationVisual.Station) * scale);
    }

    protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation,
        ConsumerVisual consumerVisual, double scale)
    {
        consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(),
            GetSizeScale(consumerVisual.Consumer) * scale);
    }

    protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation,
        ProfileConsumerVisual profileConsumerVisual, double scale)
    {
        profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, profileConsumerVisual.GetBrush(),
            GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale);
    }

    /// <summary>
    /// The text shows the station's inlet pressure in the user unit, rounded like the legend.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IStation station) =>
        StationLabel.GetValueItem(station, GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, station.Calc.Pin_Pa), ThemeRounding));
}
