/*
 * Pairs a query descriptor with a sub-grid; both are settable.
 */
using ZaldeRex;

namespace irenewpf.Utilities
{
    public interface IActiveQuery
    {
        IQueryDescriptor Query { get; set; }
        ISubGrid SubGrid { get; set; }
    }
}
