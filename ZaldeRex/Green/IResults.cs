/*
 * One run of results: a timestamp, a comment, and get-only lists of hourly and error-condition
 * results.
 */
using System;
using System.Collections.Generic;

namespace ZaldeRex.Green
{
    public interface IResults
    {
        DateTime TimeStamp { get; set; }

        string Comment { get; set; }

        IList<IHourlyResult> Hours { get; }

        IList<IErrorResult> ErrorConditionData { get; }
    }
}
