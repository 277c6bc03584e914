/*
 * Builds the text label for a station: placed above the station's display position, sized by
 * SizeStation, and allowed far more scaling and width than consumer labels.
 */
using ZaldeRex;
using static LordeRel.StationVisual;

namespace LordeRel.Themes.Station
{
    public static class StationLabel
    {
        /// <summary>
        /// A MaxWidth of 100000 leaves station labels practically unbounded in width, while a
        /// LimitScaling of 50 lets them grow well beyond the consumer limit of 1.
        /// </summary>
        public static ValueItem GetValueItem(IIreneObject station, string text) =>
                           new(station)
                           {
                               Text = text,
                               Location = station.Position.ToCS(IreneTransformations.Transformations.CSdisplay),
                               LabelPosition = eLabelPosition.above,
                               ObjectSize = SizeStation,
                               LimitScaling = 50.0,
                               RenderSimple = true,
                               Centered = false,
                               MaxWidth = 100000,
                           };
    }
}
