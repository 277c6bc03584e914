namespace LordeRel
{
    public enum TextDirection { LeftToRight, RightToLeft };
    /// <summary>
    /// How a theme divides its values into colours; a Combinato theme combines the classes of two
    /// values, so its legend has no limits.
    /// </summary>
    public enum ThemeType { Continous, Fixed, Discrete, Graded, Combinato };
    /// <summary>
    /// Position of a label relative to its anchor point.
    /// </summary>
    public enum eLabelPosition { above, below, topleft, topright, lowerleft, lowerright };
}
