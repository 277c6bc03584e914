/*
 * Pairs an error number and error condition with a temperature and subgrid result data.
 */
using System.Collections.Concurrent;
namespace ZaldeRex.Interface.IreneGreen {
    public interface IErrorResult {
        double Temp_Celsius { get; set; }
        ISubGridResult HourlyData { get; set; }
        IErrorCondition ErrorConditionData { get; set; }
        uint ErrorNo { get; set; }
    }
}
