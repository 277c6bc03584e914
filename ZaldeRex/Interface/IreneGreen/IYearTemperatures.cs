/*
 * A named, switchable series of timed temperatures with its owning subgrid.
 */
namespace ZaldeRex.Interface.IreneGreen {
    public interface IYearTemperatures {
        ISubGrid Parent { get; set; }
        bool Active { get; set; }
        string Name { get; set; }
        IList<IYearTemperatureValue> YearTemperatureValues { get; set; }
    }
}
