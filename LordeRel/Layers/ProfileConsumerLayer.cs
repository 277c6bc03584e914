/*
 * Draws only the profile consumers flagged IsConsumer with the supplied theme, and before each
 * redraw sets the theme's scale limit from the on-screen size of a consumer symbol.
 */
using ZaldeRex;
using LordeRel.Themes;
using IreneTransformations;
using System.Windows.Media;

namespace LordeRel.Layers
{
    public class ProfileConsumerLayer : AbstractLayer
    {
        private const int MaxItemsPerLayer = 500;
        private const double PLIMIT = 50;

        #region Public Constructors

        public ProfileConsumerLayer(IList<IProfileConsumer> profileConsumers, Theme theme, bool isActive)
         : base(theme, isActive)
        {
            Add(profileConsumers.Where(p=>p.IsConsumer));
        }

        #endregion Public Constructors

        #region Public Methods

        public override async Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            IsActive = isActive;
            var pixelsize = ProfileConsumerPixelSize();
            _theme.ScaleLimit = GetScaleLimit(pixelsize);
            // The redraw follows ShowLayer instead of always drawing.
            await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
        }

        protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
        {
            if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested) { return; }
            _theme.DrawBitmap(dc, bottomLeft, evisuals, token, 1);
        }

        #endregion Public Methods

        #region Private Methods

        private double ProfileConsumerPixelSize()
        {
            // The symbol size is scaled by CSToEPSG3857 and multiplied by 4 to form the diagonal
            // length that is converted to pixels.
            double sizeindiagonal = ProfileConsumerVisual.SizeProfileConsumer * Transformations.CSToEPSG3857 * 4;
            return DrawUtils.DiagonalLengthToPixels(sizeindiagonal);
        }

        private double GetScaleLimit(double profileConsumerPixelSize)
        {
            // Example: 20 pixels gives round(50 / 20) = 2, since 2.5 rounds to even, and the
            // result is capped at the theme maximum.
            return Math.Min(Math.Round(PLIMIT / profileConsumerPixelSize, 0), _theme.MaxScaleValue);
        }

        #endregion Private Methods
    }
}
