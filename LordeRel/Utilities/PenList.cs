/*
 * Keeps four parallel lists of frozen pens (solid, dash, dot and dash-dot), with one entry per
 * theme color at the same index. Both InitializePenCaches overloads empty all four lists before
 * refilling them, so the lists always have the same length.
 */
using System.Windows.Media;

namespace LordeRel.Utilities;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors",
  Justification = "The overridable method performs only safe initialization and does not depend on subclass state being fully constructed")]
public class PenList {

  public virtual void InitializePenCaches(ThemeColors colors, double thickness, double opacity) {
    ClearPens();
    for (int i = 0; i < colors.NumberOfColors; i++) AddPen(colors, thickness, opacity, i);
  }

  public virtual void InitializePenCaches(ThemeColors colors, IList<double> thicknesses, double opacity) {
    ClearPens();
    // When there are fewer thicknesses than colors, the last thickness is reused; with 3
    // thicknesses and 5 colors, colors 3 and 4 both take thicknesses[2].
    for (int i = 0; i < colors.NumberOfColors; i++) AddPen(colors, thicknesses[Math.Min(i, thicknesses.Count - 1)], opacity, i);
  }

  private void ClearPens() {
    _solidPens.Clear();
    _dashPens.Clear();
    _dotPens.Clear();
    _dashDotPens.Clear();
  }

  private void AddPen(ThemeColors colors, double thickness, double opacity, int i) {
    // All four pens for a color share this brush; the color index is capped at colors.MaxIndex.
    SolidColorBrush brush = new(colors[Math.Min(i, colors.MaxIndex)].Color) {
      Opacity = opacity,
    };

    Pen penNormal = new(brush, thickness) { DashStyle = DashStyles.Solid };
    penNormal.Freeze();
    _solidPens.Add(penNormal);

    Pen penDash = new(brush, thickness) { DashStyle = DashStyles.Dash };
    penDash.Freeze();
    _dashPens.Add(penDash);

    Pen penDot = new(brush, thickness) { DashStyle = DashStyles.Dot };
    penDot.Freeze();
    _dotPens.Add(penDot);

    Pen penDashDot = new(brush, thickness) { DashStyle = DashStyles.DashDot };
    penDashDot.Freeze();
    _dashDotPens.Add(penDashDot);
  }

  /// <summary>
  /// A negative index gives the last solid pen; any other index must lie within the list.
  /// </summary>
  public Pen GetPen(int index) => index >= 0 ? _solidPens[index] : _solidPens.Last();

  public Pen GetStyledPen(int index, DashStyle style) {
    // Negative or too-large indexes become the last pen; with 4 pens, index 9 gives index 3.
    index = index < 0 ? _solidPens.Count - 1 : Math.Min(index, _solidPens.Count - 1);
    // The style is compared with == against the DashStyles values; any other style, including
    // null, gives the solid pen.
    return style switch {
      var s when s == DashStyles.Dash => _dashPens[index],
      var s when s == DashStyles.Dot => _dotPens[index],
      var s when s == DashStyles.DashDot => _dashDotPens[index],
      _ => _solidPens[index],
    };
  }

  protected readonly List<Pen> _solidPens = [];
  protected readonly List<Pen> _dashPens = [];
  protected readonly List<Pen> _dotPens = [];
  protected readonly List<Pen> _dashDotPens = [];
}
