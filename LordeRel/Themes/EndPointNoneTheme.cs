namespace LordeRel.Themes
{
    using System.Collections.Concurrent;
    using System.Windows.Media;
    using ZaldeRex;
    using LordeRel.Properties;
    using LordeRel.Visuals;

    /// <summary>
    /// Class EndPointNoneTheme.
    /// Implements the <see cref="EndPointTheme" />
    /// </summary>
    /// <seealso cref="EndPointTheme" />
    public class EndPointNoneTheme : EndPointTheme
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndPointNoneTheme"/> class.
        /// </summary>
        /// <param name="subGrid">The sub grid.</param>
        public EndPointNoneTheme(ISubGrid subGrid)
          : base(subGrid, Resources.TH_NameNone, false, ThemeType.Continous, numberOfColors: 17)
        {
        }

        /// <summary>
        /// This theme adds no markers, so existing entries in the dictionary are left unchanged.
        /// </summary>
        public override void AddEndPointVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds)
        {
           
        }

        /// <summary>
        /// Draws the specified dc.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dc">The dc.</param>
        /// <param name="bitmapLocation">The bitmap location.</param>
        /// <param name="visual">The visual.</param>
        /// <param name="scale">The scale.</param>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        {
            
        }
    }
}
