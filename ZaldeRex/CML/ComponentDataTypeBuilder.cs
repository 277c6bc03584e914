/*
 * Builds a CML.ComponentDataType by setting fields on one instance created in the constructor and
 * returning that instance from Build. Fields left unset keep their ComponentDataType defaults: an
 * empty Id, Used false and both fail values 0.0. StationDataType calls only WithId when it creates
 * its eight default components.
 */
namespace ZaldeRex.CML
{
    public sealed class ComponentDataTypeBuilder
    {
        private readonly CML.ComponentDataType _instance;

        public ComponentDataTypeBuilder()
        {
            this._instance = new CML.ComponentDataType();
        }

        public ComponentDataTypeBuilder
        WithId(string id)
        {
            this._instance.Id = id;
            return this;
        }

        public ComponentDataTypeBuilder
        WithUsed(bool used)
        {
            this._instance.Used = used;
            return this;
        }

        public ComponentDataTypeBuilder
        WithFailOpen(double failOpen)
        {
            this._instance.FailOpen = failOpen;
            return this;
        }

        public ComponentDataTypeBuilder
        WithFailClose(double failClose)
        {
            this._instance.FailClose = failClose;
            return this;
        }

        public CML.ComponentDataType Build()
        {
            return this._instance;
        }
    }
}
