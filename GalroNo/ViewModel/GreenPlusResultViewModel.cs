using System.Globalization;

namespace GalroNo.ViewModel;

/// <summary>
/// The axes of the Green+ result charts: the times of the calculation along X, the buffer and the
/// flow, pressure and power of the objects along Y.
/// </summary>
public class GreenPlusResultViewModel : ViewModelBase
{
    public const string ObjectChartXaxisTitle = "Time";

    public GreenPlusResultViewModel(IEnumerable<DateTime> times)
    {
        XaxisLabels = times.Select(t => t.ToString("dd-MM HH:mm", CultureInfo.CurrentCulture)).ToList();
    }

    public IList<string> XaxisLabels { get; }

    public Func<double, string> FormatAsNumber { get; } = value => value.ToString("N0", CultureInfo.CurrentCulture);

    public Func<double, string> FormatFlowAsNumber { get; } = value => value.ToString("N1", CultureInfo.CurrentCulture);

    public Func<double, string> FormatPressureAsNumber { get; } = value => value.ToString("N2", CultureInfo.CurrentCulture);

    public string BufferChartYAxisTitle => "Buffer [m³]";

    public string ObjectChartYaxisFlowTitle => "Flow [m³/h]";

    public string ObjectChartYaxisPressureTitle => "Pressure [bar]";

    public string ObjectChartYaxisPowerTitle => "Power [kW]";
}
