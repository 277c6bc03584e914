/*
 * Builds a CML.MainDataType on one instance made in the constructor, which Build returns as is.
 */
namespace ZaldeRex.CML
{
    public sealed class MainDataTypeBuilder
    {
        private readonly CML.MainDataType _instance;

        public MainDataTypeBuilder()
        {
            this._instance = new CML.MainDataType();
        }

        public MainDataTypeBuilder
        UseDefaults()
        {
            // UseDefaults sets FailRate 0.01, a DownTime of 4 hours and LeakSize 1.0; for
            // low-pressure mains, Settings chains WithDownTime of 2 hours after it, which
            // overwrites only the down time.
            this._instance.FailRate = 0.01;
            this._instance.DownTime = System.TimeSpan.FromHours(4.0);
            this._instance.LeakSize = 1.0;
            return this;
        }

        public MainDataTypeBuilder
        WithFailRate(double failRate)
        {
            this._instance.FailRate = failRate;
            return this;
        }

        public MainDataTypeBuilder
        WithDownTime(System.TimeSpan downTime)
        {
            this._instance.DownTime = downTime;
            return this;
        }
        public MainDataTypeBuilder
        WithLeakSize(double leakSize)
        {
            this._instance.LeakSize = leakSize;
            return this;
        }

        public CML.MainDataType Build()
        {
            return this._instance;
        }
    }
}
