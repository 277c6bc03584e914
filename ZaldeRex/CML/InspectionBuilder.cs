/*
 * Builds a CML.Inspection by setting Functional, Start and Interval on one instance made in the
 * constructor and returning that instance from Build. Values left unset stay false and 0, and
 * repeated Build calls return the same object.
 */
namespace ZaldeRex.CML
{
    public sealed class InspectionBuilder
    {
        private readonly CML.Inspection _instance;

        public InspectionBuilder()
        {
            this._instance = new CML.Inspection();
        }

        public InspectionBuilder
        WithFunctional(bool functional)
        {
            this._instance.Functional = functional;
            return this;
        }

        public InspectionBuilder
        WithStart(int start)
        {
            this._instance.Start = start;
            return this;
        }

        public InspectionBuilder
        WithInterval(int interval)
        {
            this._instance.Interval = interval;
            return this;
        }

        public CML.Inspection Build()
        {
            return this._instance;
        }
    }
}
