using static ZaldeRex.Interface.ITrafo;

namespace ZaldeRex
{
    /// <summary>
    /// This is the flow profile of a gas trafo used for the simulation of gas trafos.
    /// </summary>
    public class FlowProfile: Profile
    {
        /// <summary>
        /// Tolerance in minutes when matching a date time to a profile value.
        /// </summary>
        private const int minuteTreshold = 29;

        /// <summary>
        /// Most recent profile value
        /// </summary>
        private IProfileValue? _mostrecent;

        /// <summary>
        /// Day of year 1..366 is shifted to 0-based and wrapped by the day count, e.g. day 40 with
        /// 7 days picks index 4; the hour picks one of the day's hour entries, so each day needs 24
        /// hours.
        /// </summary>
        public override double Sf(DateTime dt, double t_Celsius)
        {
            return Days![(dt.DayOfYear - 1) % Days!.Count].Hours[dt.Hour]
                                            .Sf(t_Celsius);
        }

        /// <summary>
        /// Returns the hourly hourly result of the profile at a specific date time
        /// </summary>
        /// <param name="dt">The date and time at which we want the hourly result</param>
        /// <param name="t_Celsius">The temperature at which we want the hourly result</param>
        /// <param name="qsyc_m3y">The yearly consumption in m3</param>
        /// <param name="qpeak_m3h">The peak consumption in m3</param>
        /// <returns>The hourly result at the given date time and temperature</returns>
        public double Q(DateTime dt, double t_Celsius, double qsyc_m3y, double qpeak_m3h)
        {
            //1 - Day and Hour when using Profiles
            //2 - Direct Value when using Transient Values
            double q_hourly = 0;
            if (UseDays)
            {
                // A peak of exactly zero means the yearly consumption is used, scaled down by
                // InverseFactor; any other peak is scaled by the factor directly.
                if (qpeak_m3h == 0)
                {
                    q_hourly = this.Sf(dt, t_Celsius) * qsyc_m3y / InverseFactor;
                }
                else
                {
                    q_hourly = this.Sf(dt, t_Celsius) * qpeak_m3h;
                }
            }
            else
            {
                // Without days the flow comes from the value timed within the tolerance of dt; if
                // none matches the result stays 0.
                var value = this.FindByUTC(dt);

                if (value != null)
                {
                    // Below the temperature tst the flow rises linearly by rer per degree; at or
                    // above it only top remains, e.g. top 0.1, tst 15, rer 0.01 at 5 degrees gives
                    // 0.2.
                    double hourlyFlowTemp = value.top + (Math.Max(0, value.tst - t_Celsius) * value.rer);
                    if (qpeak_m3h == 0)
                    {
                        q_hourly = hourlyFlowTemp * qsyc_m3y;
                    }
                    else
                    {
                        // On this path the factor multiplies, the inverse of its use on the day
                        // path.
                        q_hourly = hourlyFlowTemp * qpeak_m3h * InverseFactor;
                    }
                }
            }

            return q_hourly;
        }

        public IProfileValue? GetByLET(DateTime dt)
        {
            // The last match is checked first so consecutive lookups near one hour skip scanning
            // the list.
            if ((_mostrecent is not null) && IsWithinTreshold(dt, _mostrecent.dateLET))
            {
                return _mostrecent;
            }
            // SingleOrDefault throws if two values fall within the tolerance of dt, so values must
            // be at least about an hour apart.
            var profileValue =  ProfileValues!.SingleOrDefault(pv => IsWithinTreshold(dt, pv.dateLET));
            if (profileValue != null)
            {
                _mostrecent = profileValue;
            }
            return profileValue;
        }

        /// <summary>
        /// Finds the profile value by UTC
        /// </summary>
        /// <param name="dt">The datetime we want the profile value</param>
        /// <returns>The profile value that matches the datetime we pass</returns>
        public IProfileValue? FindByUTC(DateTime dt)
        {
            if ((_mostrecent is not null) && IsWithinTreshold(dt, _mostrecent.dateUTC))
            {
                return _mostrecent;
            }
            var profileValue = ProfileValues!.SingleOrDefault(pv => IsWithinTreshold(dt, pv.dateUTC));
            if (profileValue != null)
            {
                _mostrecent = profileValue;
            }

            return profileValue;
        }

        public override IProfile DeepClone(ISubGrid parent)
        {
            // MemberwiseClone copies the cached most recent value too; the lists are then replaced
            // by copies so the clone does not share them with this profile.
            FlowProfile clone = (FlowProfile)this.MemberwiseClone();
            clone.Parent = parent;
            CopyDays(clone);
            CopyDayDefinitions(clone);
            CopyProfileValues(clone);

            return clone;
        }

        /// <summary>
        /// Checks if 2 dates are within our defined time tolerance
        /// <br />
        /// <br />
        /// This is useful because when adding a minute at the start of the hour
        /// we also want to update this profilevalue.
        /// </summary>
        /// <param name="dt1">The first date we are checking</param>
        /// <param name="dt2">The second date we are checking</param>
        /// <returns>True if the two datetimes are within eachother's tolerance</returns>
        private static bool IsWithinTreshold(DateTime dt1, DateTime dt2)
        {
            var difference = (dt1 - dt2).Duration();
            // Strictly below 29 minutes either way, so 10:28 matches 10:00 but 10:29 does not.
            return difference.TotalMinutes < minuteTreshold;
        }
    }
}
