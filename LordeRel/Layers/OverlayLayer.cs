/*
 * Hosts a single map label visual above the map and forwards canvas size, visibility and text
 * changes to it; MapLayer drives it through Visible and ChangeLabel.
 */
using LordeRel.Visuals;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Layers
{
    public class OverlayLayer : FrameworkElement
    {
        #region Private Fields

        private readonly VisualCollection _visuals;
        private Size _canvasSize;
        private readonly MapLabelVisual _mapLabelVisual;
        private bool _visible;

        #endregion Private Fields

        #region Public Constructors

        public OverlayLayer(Size canvasSize)
        {
            _canvasSize = canvasSize;
            // The label starts with empty text until a map layer supplies the tile server name.
            _mapLabelVisual = new MapLabelVisual(string.Empty, canvasSize);

            // The label is the only child and the collection is never changed afterwards, so
            // VisualChildrenCount is always one.
            _visuals = new VisualCollection(this)
            {
                _mapLabelVisual
            };
        }

        #endregion Public Constructors

        #region Public Properties

        public Size CanvasSize
        {
            get => _canvasSize;
            set
            {
                if (_canvasSize != value)
                {
                    _canvasSize = value;
                    // The label visual is kept in step with the new canvas size.
                    _mapLabelVisual.CanvasSize = _canvasSize;
                }
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    _mapLabelVisual.Visible = _visible;
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void ChangeLabel(string label)
        {
            _mapLabelVisual.Label = label;
        }

        #endregion Public Methods

        #region Protected Properties

        protected override int VisualChildrenCount => _visuals.Count;

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// Rejects indexes outside the collection, which here means any index other than 0.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _visuals.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return _visuals[index];
        }

        #endregion Protected Methods
    }
}
