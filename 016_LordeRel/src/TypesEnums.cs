namespace LordeRel
{
    public enum TextDirection { LeftToRight, RightToLeft };
    public enum ThemeType { Continous, Fixed, Discrete, Graded };
    /// <summary>
    /// Position of a label relative to its anchor point.
    /// </summary>
    public enum eLabelPosition { above, below, topleft, topright, lowerleft, lowerright };
}
