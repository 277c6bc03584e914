/*
 * Classifies each station and profile consumer into a capacity-limit category, colors it by that
 * category's display text, and sizes stations, consumers and profile consumers by absolute
 * capacity or flow within the grid's capacity range. Constructing with a grid calls ResetLimits,
 * which runs the base reset and then sets the color count to the number of legend labels, so each
 * enum value gets its own color. Drawing and value items look up brushes and text through the same
 * display descriptions. For compressor stations, the under-capacity and over-capacity categories
 * are swapped.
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

public class StationLimitedTheme : StationFixedTheme
{
    public StationLimitedTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameLimited, true, 17)
    {
        // With a null grid, no limits or legend labels are computed here, so the scale values keep
        // their defaults until ResetLimits is called later.
        if (SubGrid != null)
        {
            ResetLimits();
        }
    }

    protected sealed override void ResetColorScaling()
    {
        // The average returned by the helper is discarded; only the min and max of the absolute
        // capacities become the scale range.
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
                // A station with zero Qmax gets the centre of the scale range, so it is drawn
                // mid-sized rather than smallest. With a range of 0..100, Scaling on and Theme's
                // default geometry of 0.25..2, v=50 gives 0.25+1.75*0.5=1.125.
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
            // Any other object type keeps size 1, whether or not Scaling is on.
            default: return 1;
        }
    }

    protected override void FillLabelsForLegenda()
    {
        var list = Enum.GetValues(typeof(eStationLimited)).Cast<eStationLimited>();
        LegendaLabels.Clear();
        // Adds one label per enum value, in enum value order.
        if (list != null) foreach (var item in list) LegendaLabels.Add(item.GetDisplayDescription());
    }

    public override void ResetLimits()
    {
        base.ResetLimits();
        // This runs after the base reset because that reset refills the labels; with no labels,
        // the color count is still kept at 1.
        ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
    }

    protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation,
        StationVisual stationVisual, double scale)
    {
        // The brush is found by label text, so this description must match an entry that
        // FillLabelsForLegenda added.
        var label = GetState(stationVisual.Station).GetDisplayDescription();
        stationVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(label!), GetSizeScale(stationVisual.Station) * scale);
    }

    protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation,
        ConsumerVisual consumerVisual, double scale)
    {
        // Consumers keep their own brush; only their size follows the theme.
        consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), GetSizeScale(consumerVisual.Consumer) * scale);
    }

    protected sealed override void DrawProfileConsumer(DrawingContext dc,
        GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
    {
        var label = GreenStateToStationLimitedLabel(profileConsumerVisual.ProfileConsumer.Calc.State);
        profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(label), GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale);
    }

    /// <summary>
    /// NegativePressure maps to OutOfRange, Undersized to Undercapacity and Oversized to
    /// Overcapacity; Okay and any unlisted state fall to Operational.
    /// </summary>
    private static string GreenStateToStationLimitedLabel(eGreenState state) => state switch
    {
        eGreenState.NegativePressure => eStationLimited.OutOfRange.GetDisplayDescription(),
        eGreenState.Undersized => eStationLimited.Undercapacity.GetDisplayDescription(),
        eGreenState.Oversized => eStationLimited.Overcapacity.GetDisplayDescription(),
        eGreenState.Okay or _ => eStationLimited.Operational.GetDisplayDescription()
    };

    /// <summary>
    /// Calc.State is already an eStationLimited, so only compressors are remapped; every other
    /// state passes through unchanged.
    /// </summary>
    private static eStationLimited GetState(IStation station)
    {
        var state = station.Calc.State;
        if (station.IsCompressor)
        {
            switch (state)
            {
                case eStationLimited.Undercapacity: state = eStationLimited.Overcapacity; break;
                case eStationLimited.Overcapacity: state = eStationLimited.Undercapacity; break;
            }
        }

        return state;
    }

    /// <summary>
    /// Uses the same compressor-adjusted state as DrawStation, so the value text agrees with the
    /// color. A missing description becomes an empty string.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IStation station) =>
        StationLabel.GetValueItem(station, GetState(station).GetDisplayDescription() ?? "");

    /// <summary>
    /// Uses the description of the profile consumer's own state directly, not the mapped limited
    /// label that DrawProfileConsumer uses for its color.
    /// </summary>
    protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier) =>
        StationLabel.GetValueItem(profileSupplier, profileSupplier.Calc.State.GetDisplayDescription() ?? "");
}
