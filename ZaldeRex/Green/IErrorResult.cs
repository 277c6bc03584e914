/*
 * Pairs a temperature and a subgrid result with the error condition they belong to and an unsigned
 * error number.
 */
using ZaldeRex.Green;

namespace ZaldeRex.Green
{
    public interface IErrorResult
    {
        /// <summary>
        /// Temperature [Celsius]
        /// </summary>
        double Temp_Celsius { get; set; }

        ISubGridResult HourlyData { get; set; }

        IErrorCondition ErrorConditionData { get; set; }

        uint ErrorNo { get; set; }
    }
}
