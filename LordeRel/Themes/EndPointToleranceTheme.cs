/*
 * Marks both end coordinates of each pipe whose bounds meet the view with a black, unscaled
 * end-point visual. Since the visuals are keyed by point, ends shared by several pipes become one
 * visual. This theme computes no colour range.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Visuals;

namespace LordeRel.Themes
{
    public class EndPointToleranceTheme : EndPointTheme
    {
        public EndPointToleranceTheme(ISubGrid subGrid, double tolerance)
            : base(subGrid, Properties.Resources.TH_NameTolerance, false, ThemeType.Continous, 17, false)
        {
            Tolerance = tolerance;
        }

        /// <summary>
        /// Holds the value given to the constructor; the drawing code below does not read it.
        /// </summary>
        public double Tolerance { get; }

        public override void AddEndPointVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds)
        {
            foreach (IPipeline pipeline in SubGrid.Pipelines.Where(p => bounds.IntersectsWith(p.Bounds)))
            {
                SolidColorBrush brush = Brushes.Black;

                GeoPointD key = pipeline.Coordinates.First();
                endpoints.AddOrUpdate(key,
                    new EndPointVisual(brush, key, 1.0),
                    (key1, oldvalue) =>
                    {
                        oldvalue.Brush = brush;
                        oldvalue.Scale = 1;
                        return oldvalue;
                    });

                key = pipeline.Coordinates.Last();
                endpoints.AddOrUpdate(key,
                    new EndPointVisual(brush, key, 1.0),
                    (key1, oldvalue) =>
                    {
                        oldvalue.Brush = brush;
                        oldvalue.Scale = 1;
                        return oldvalue;
                    });
            }
        }
    }
}
