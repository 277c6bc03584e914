using ZaldeRex;

namespace TelviLia;

/// <summary>
/// Extension method for the class Consumer.
/// </summary>
public static class ConsumerExtension
{
    /// <summary>
    /// Calculates the demand of a consumer for a specified temperature.
    /// </summary>
    /// <param name="consumer">Consumer.</param>
    /// <param name="t_Celsius">Temperature in °C.</param>
    /// <returns>Demand in m³/h.</returns>
    public static double Qt(this INodeConsumer consumer, double t_Celsius)
        => consumer.Q_m3h * consumer.LargeCustomerDefinition.Sf(t_Celsius);
}
