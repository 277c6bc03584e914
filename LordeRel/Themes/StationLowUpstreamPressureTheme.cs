/*
 * Marks a station when its calculated inlet pressure is below 99% of its nominal inlet pressure,
 * or below 99% of twice the grid nominal pressure when no station nominal is set. Marked stations
 * get the second legend label's color and are drawn at the largest scaling size. All other
 * stations get the first label and the centre size. The value range is fixed at 0..1, and
 * consumers and profile consumers keep their own brushes.
 */
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Themes.Station;
using LordeRel.Properties;

namespace LordeRel.Themes;

public class StationLowUpstreamPressureTheme : StationFixedTheme
{
    public StationLowUpstreamPressureTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameLowUpstreamPressure, true)
    {
        if (SubGrid != null)
        {
            ResetLimits();
        }
    }

    protected sealed override void ResetColorScaling()
    {
        // A fixed 0..1 range is used because only two sizes are needed: centre and maximum.
        MinValue = 0;
        MaxValue = 1;
        MinScaleValue = MinValue;
        MaxScaleValue = MaxValue;
    }

    /// <summary>
    /// Example: Pinnom 0 and a grid nominal of 100000 Pa give a threshold of 0.99*200000=198000 Pa,
    /// so a calculated Pin of 190000 Pa counts as too low.
    /// </summary>
    private bool PressureTooLow(IStation station) => station.Calc.Pin_Pa < 0.99 *
        (station.Pinnom_Pa > 0
            ? station.Pinnom_Pa
            : 2 * SubGrid.NominalPressure_Pa);

    public override double GetSizeScale(IIreneObject iobj)
    {
        switch (iobj)
        {
            case IStation station:
            {
                // With Scaling on, this yields MaximumScalingGeometry (2 by Theme's default); with
                // Scaling off it yields 1.
                if (PressureTooLow(station)) return GetScalingGeometry(MaxScaleValue);
                return GetScalingCentre();
            }
            default: return GetScalingCentre();
        }
    }

    protected override void FillLabelsForLegenda()
    {
        LegendaLabels.Clear();
        // The order matters: index 0 means okay and index 1 means too low, and DrawStation and
        // GetValueItem index the list by these positions.
        LegendaLabels.Add(Resources.TH_InletPressureOkay);
        LegendaLabels.Add(Resources.TH_InletPressureTooLow);
    }

    public override void ResetLimits()
    {
        base.ResetLimits();
        // The two labels give two colors.
        ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
    }

    protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual, double scale)
    {
        // LegendaLabels must already hold both entries, or indexing throws
        // ArgumentOutOfRangeException.
        var label = PressureTooLow(stationVisual.Station) ? LegendaLabels[1] : LegendaLabels[0];
        var brush = GetColorBrush(label);
        stationVisual.DrawOnBitmap(dc, bitmapLocation, brush, GetSizeScale(stationVisual.Station) * scale);
    }

    protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
    {
        consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), GetSizeScale(consumerVisual.Consumer) * scale);
    }

    protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
    {
        profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, profileConsumerVisual.GetBrush(),
            GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale);
    }

    /// <summary>
    /// This is the same test and label as DrawStation, so the value text matches the color.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IStation station) =>
        StationLabel.GetValueItem(station, (PressureTooLow(station) ? LegendaLabels[1] : LegendaLabels[0]) ?? "");
}
