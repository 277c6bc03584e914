namespace ConversionLibrary.Energy.Converters
{
    /// <summary>
    /// Multiplies by a fixed factor around another converter: the scales that are a power of ten
    /// of another (W of kW, GJ/h of MJ/h) convert through that scale.
    /// </summary>
    public sealed class ScaledConverter : IEnergyConverter
    {
        private readonly double _before;
        private readonly IEnergyConverter _inner;
        private readonly double _after;

        public ScaledConverter(double before, IEnergyConverter inner, double after)
        {
            _before = before;
            _inner = inner;
            _after = after;
        }

        public double Convert(double energy)
        {
            // Worked example: 2500 W to MJ/h is 2500 * 0.001 = 2.5 kW, then 2.5 * 3.6 = 9 MJ/h.
            return _inner.Convert(energy * _before) * _after;
        }
    }
}
