namespace ZaldeRex
{
    /// <summary>
    /// A message of a validation or calculation, with its severity and the place it is about.
    /// </summary>
    public class GridError : IGridError
    {
        public GridError() { }

        public GridError(GridErrorLevel severity, GeoPointD position, string message)
        {
            Severity = severity;
            Position = position;
            Message = message;
        }

        public GridErrorLevel Severity { get; set; }
        public GeoPointD Position { get; set; }
        public string Message { get; set; }

        public override string ToString() => $"{Severity}: {Message}";
    }
}
