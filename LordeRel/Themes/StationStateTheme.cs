/*
 * Colors stations and profile consumers by the description of their State and sizes them by
 * absolute capacity, scaled against the grid's capacity range. The draw methods pass the zoom
 * scale into GetScalingGeometry as zoomScaling. They size profile consumers by Qpeak and stations
 * by raw Qmax, whereas GetSizeScale uses Q for profile consumers and the centre value for stations
 * with zero Qmax. Consumers keep their own brush.
 */
using System;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Extensions;
using LordeRel.Themes.Station;
using LordeRel.Properties;

namespace LordeRel.Themes;

public class StationStateTheme : StationFixedTheme
{
    public StationStateTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameState, true)
    {
        if (SubGrid != null)
        {
            ResetLimits();
        }
    }

    protected sealed override void ResetColorScaling()
    {
        // The average is discarded; only the min and max capacity set the range.
        StationScale.GetStationCapacityLimits(SubGrid, out var min, out var max);
        MinScaleValue = min;
        MaxScaleValue = max;
    }

    public override double GetSizeScale(IIreneObject iobj)
    {
        switch (iobj)
        {
            case IStation station:
            {
                // A station with zero Qmax falls back to the centre of the range.
                var v = station.Qmax_m3h != 0 ? Math.Abs(station.Qmax_m3h) : GetScaleCentreValue();
                return GetScalingGeometry(v);
            }
            case INodeConsumer consumer:
            {
                var v = Math.Abs(consumer.Q_m3h);
                return GetScalingGeometry(v);
            }
            case IProfileConsumer profileSupplier:
            {
                var v = Math.Abs(profileSupplier.Q_m3h);
                return GetScalingGeometry(v);
            }
            // Other object types keep size 1.
            default: return 1;
        }
    }

    protected override void FillLabelsForLegenda()
    {
        var stationStateTypes = Enum.GetValues(typeof(eStationState)).Cast<eStationState>();
        LegendaLabels.Clear();
        // Adds one label per eStationState value; the draw methods look brushes up by these same
        // descriptions.
        if (stationStateTypes != null)
            foreach (var stationStateType in stationStateTypes)
                LegendaLabels.Add(stationStateType.GetDisplayDescription());
    }

    public override void ResetLimits()
    {
        base.ResetLimits();
        // The color count is set after the base reset refills the labels, so each state gets one
        // color.
        ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
    }

    protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation,
        StationVisual stationVisual, double scale)
    {
        var label = stationVisual.Station.State.GetDisplayDescription();
        var qmaxAbs = Math.Abs(stationVisual.Station.Qmax_m3h);
        // Example: a range of 0..100, Qmax 25, zoom 2, Scaling on and default geometry give
        // 2*(0.25+1.75*0.25)=1.375.
        stationVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(label), GetScalingGeometry(qmaxAbs, scale));
    }

    protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation,
        ConsumerVisual consumerVisual, double scale)
    {
        var qAbs = Math.Abs(consumerVisual.Consumer.Q_m3h);
        // Consumers use absolute Q for size and keep their own brush.
        consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), GetScalingGeometry(qAbs, scale));
    }

    protected sealed override void DrawProfileConsumer(DrawingContext dc, 
        GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
    {
        var label = profileConsumerVisual.ProfileConsumer.State.GetDisplayDescription();
        var qpeakAbs = Math.Abs(profileConsumerVisual.ProfileConsumer.Qpeak_m3h);
        // Peak flow, not Q, sets the profile consumer's size here.
        profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(label), GetScalingGeometry(qpeakAbs, scale));
    }

    /// <summary>
    /// The text is the same state description that chooses the color, or an empty string when there
    /// is none.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IStation station) =>
        StationLabel.GetValueItem(station, station.State.GetDisplayDescription() ?? "");

    /// <summary>
    /// The profile-consumer text matches the label used by DrawProfileConsumer.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier) =>
        StationLabel.GetValueItem(profileSupplier, profileSupplier.State.GetDisplayDescription() ?? "");
}
