/*
 * Describes one error case by id and activity flag, with the stations and consumers it covers.
 */
using ZaldeRex.Interface;

namespace ZaldeRex.Interface.IreneGreen {
    public interface IErrorCondition {
        int Idx { get; set; }
        string Id { get; set; }
        bool Active { get; set; }
        IList<IStation> Stations { get; }
        IList<IProfileConsumer> Consumers { get; }
        IList<IStation> StationMOPs { get; }
        IList<IProfileConsumer> CustomerMOPs { get; }
    }
}
