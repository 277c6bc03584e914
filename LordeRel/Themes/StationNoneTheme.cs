/*
 * Draws every station, consumer and profile consumer with its own brush and changes only their
 * size. Size comes from absolute Qmax or flow, placed within the grid's capacity range. The legend
 * lists the station-state descriptions, and the color count follows the label count.
 */
using System;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Extensions;
using LordeRel.Properties;

namespace LordeRel.Themes;

public class StationNoneTheme : StationFixedTheme
{
    public StationNoneTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameNone, true)
    {
        if (SubGrid != null)
        {
            ResetLimits(); 
        }
    }

    protected sealed override void ResetColorScaling()
    {
        MinScaleValue = 1;
        MaxScaleValue = 1;
        // For a null grid, the helper sets both limits to 0, which overwrites the 1s set above.
        StationScale.GetStationCapacityLimits(SubGrid, out var min, out var max);
        MinScaleValue = min;
        MaxScaleValue = max;
    }

    public override double GetSizeScale(IIreneObject iobj)
    {
        // The (double?) cast makes the switch nullable; only unmatched object types give null and
        // therefore scale 1. Example: a station with Qmax -40 is scaled at 40, and one with Qmax 0
        // is scaled at the centre value.
        return (iobj switch
        {
            IStation station => station.Qmax_m3h != 0 ? Math.Abs(station.Qmax_m3h) : GetScaleCentreValue(),
            INodeConsumer consumer => (double?)Math.Abs(consumer.Q_m3h),
            IProfileConsumer profileSupplier => Math.Abs(profileSupplier.Q_m3h),
            _ => null
        }) is { } value ? GetScalingGeometry(value) : 1;
    }

    protected override void FillLabelsForLegenda()
    {
        // The labels come from eStationState even though drawing uses each visual's own brush.
        var list = Enum.GetValues(typeof(eStationState)).Cast<eStationState>();
        LegendaLabels.Clear();
        if (list != null) foreach (var item in list) LegendaLabels.Add(item.GetDisplayDescription());
    }

    public override void ResetLimits()
    {
        base.ResetLimits();
        // One color per label, and at least 1.
        ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
    }

    protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual,
        double scale)
    {
        // The brush is the visual's own; only the size depends on the theme.
        stationVisual.DrawOnBitmap(dc, bitmapLocation, stationVisual.GetBrush(), GetSizeScale(stationVisual.Station) * scale);
    }

    protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
    {
        consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), GetSizeScale(consumerVisual.Consumer) * scale);
    }

    protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation,
        ProfileConsumerVisual profileConsumerVisual, double scale)
    {
        profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, profileConsumerVisual.GetBrush(),
            GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale);
    }
}
