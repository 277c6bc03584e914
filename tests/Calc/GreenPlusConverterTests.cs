/*
 * Checks the hourly time stamp converter: 07:45 on 3 February gives day 34 and the whole hour
 * 07:00, the hour alone drops the minutes, and a value that is no date gives "-".
 */
using System;
using IreneGreenPlus.Converters;
using Xunit;

namespace Tests.Calc
{
    public class GreenPlusConverterTests
    {
        [Fact]
        public void HourlyTimeStampShowsDayOfYearAndHour()
        {
            // 3 February is day 34; the day word comes from the part's Messages resources.
            Assert.Equal("day 34 - 07:00", HourlyTimeStampToStringConverter.ConvertToString(new DateTime(2026, 2, 3, 7, 45, 0)));
            Assert.Equal("14:00", HourlyTimeStampToStringConverter.ConvertHourToString(new DateTime(2026, 2, 3, 14, 5, 0)));
            Assert.Equal("-", HourlyTimeStampToStringConverter.ConvertToString("not a time"));
        }
    }
}
