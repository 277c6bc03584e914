/*
 * Draws a text label on a light grey box near the bottom-right corner of a canvas of the given
 * size. Setting CanvasSize, Label or Visible to a different value redraws at once, and a new
 * non-null Label rebuilds the formatted text before that redraw. The label starts hidden, so
 * nothing appears until Visible is set to true.
 */
using System.Windows;
using System.Windows.Media;
using ZaldeRex;

namespace LordeRel;
internal class MapLabelVisual : DrawingVisual {

    private const int FontSize = 14;
    private const int MarginHeight = 35;
    private const int MarginWidth = 50;
    private const int PaddingHeight = 5;
    private const int PaddingWidth = 10;

    private static readonly SolidColorBrush _brushRectangle = Brushes.LightGray;
    private static readonly SolidColorBrush _brushText = Brushes.Black;

    private const double PixelsPerDip = 1.25;

    private Size _canvasSize;
    private FormattedText _formattedText;
    private string _label;
    private bool _visible;

    public MapLabelVisual(string label, Size canvasSize) {
        _label = label;
        _canvasSize = canvasSize;
        if (_label != null) {
            this.UpdateText();
        }
        // _visible is still false here, so this first render leaves the drawing empty.
        this.Render();
    }

    public Size CanvasSize {
        get => _canvasSize;
        set {
            if (this._canvasSize != value) {
                this._canvasSize = value;
                this.Render();
            }
        }
    }

    public string Label {
        get => _label;
        set {
            if (this._label != value) {
                this._label = value;
                if (this._label != null) {
                    this.UpdateText();
                }
                this.Render();
            }
        }
    }

    public bool Visible {
        get => _visible;
        set {
            if (this._visible != value) {
                this._visible = value;
                this.Render();
            }
        }
    }

    private void Render() {
        using DrawingContext dc = base.RenderOpen();

        // A null or whitespace label is never measured or drawn, so stale formatted text is not
        // shown.
        if (Visible && !string.IsNullOrWhiteSpace(_label)) {
            // The background starts PaddingWidth left of the text and PaddingHeight above the
            // text. Its height then surrounds the text.
            Point loc = new(_canvasSize.Width - _formattedText.Width - MarginWidth - PaddingWidth, _canvasSize.Height - MarginHeight - PaddingHeight);
            // The box is the text size plus padding on both sides: text 100 by 17 gives a box 120
            // by 27.
            Size siz = new(_formattedText.Width + 2 * PaddingWidth, _formattedText.Height + 2 * PaddingHeight);
            dc.DrawRectangle(_brushRectangle, null, new Rect(loc, siz));

            // The text origin sits MarginWidth from the right and MarginHeight from the bottom: on
            // an 800 by 600 canvas with text 100 wide it is (650, 565), inside the box at (640,
            // 560).
            Point location = new(_canvasSize.Width - _formattedText.Width - MarginWidth, _canvasSize.Height - MarginHeight);
            dc.DrawText(_formattedText, location);
        }
    }

    private void UpdateText() {
        _formattedText = new(
              _label,
              System.Globalization.CultureInfo.CurrentCulture,
              FlowDirection.LeftToRight,
              new Typeface("Verdana"),
              FontSize,
              _brushText,
              PixelsPerDip);
    }
}
