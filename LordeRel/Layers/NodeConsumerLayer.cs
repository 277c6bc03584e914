/*
 * Draws node consumers with the supplied theme and, before each redraw, sets the theme's scale
 * limit from the current on-screen size of a consumer symbol, so larger symbols get a lower limit.
 */
using ZaldeRex;
using LordeRel.Themes;
using System.Windows.Media;

namespace LordeRel.Layers
{
    public sealed class NodeConsumerLayer : AbstractLayer
    {
        private const double PLIMIT = 50;

        #region Public Constructors

        public NodeConsumerLayer(IList<INodeConsumer> nodeConsumers, Theme theme, bool isActive)
        : base(theme, isActive)
        {
            // Consumers with negative flow are left out and the rest are added largest flow first;
            // flows 5, -2 and 12 give 12 then 5.
            Add<INodeConsumer>([.. nodeConsumers.Where(n => n.Q_m3h >= 0).OrderByDescending(pc => pc.Q_m3h)]);
        }

        #endregion Public Constructors

        #region Public Methods

        public override async Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            IsActive = isActive;
            var pixelsize = ConsumerPixelSize();
            _theme.ScaleLimit = GetScaleLimit(pixelsize);
            await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
        }

        protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
        {
            if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested) { return; }
            _theme.DrawBitmap(dc, bottomLeft, evisuals, token, 1);
        }

        #endregion Public Methods

        #region Private Methods

        private double ConsumerPixelSize()
        {
            double sizeindiagonal = ConsumerVisual.Size * 4;
            return DrawUtils.DiagonalLengthToPixels(sizeindiagonal);
        }

        private double GetScaleLimit(double consumerPixelSize)
        {
            // Example: a symbol of 8 pixels gives round(50 / 8) = 6, capped at the theme maximum;
            // a size of 0 yields infinity and therefore the maximum.
            return Math.Min(Math.Round(PLIMIT / consumerPixelSize, 0), _theme.MaxScaleValue);
        }

        public override double ZoomScaling => 1;

        #endregion Private Methods
    }
}
