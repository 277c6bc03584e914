using System.Linq;
using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension methods for flow and pressure profiles.
/// </summary>
public static class ProfileExtension
{
    /// <summary>
    /// The hour with the highest Sfmax over the days of the profile; null without days.
    /// </summary>
    public static IProfileHour MaxPeakHour(this IProfile profile)
        => profile.Days.SelectMany(d => d.Hours).OrderByDescending(h => h.Sfmax).FirstOrDefault();
}
