/*
 * Holds one consumption record with a name, a large-consumption flag, AansluitWaarde and a
 * description, each set by the constructor.
 */
namespace IUFImport;

class Consumption {
    /// <summary>
    /// Naam van het verbruik (stations / wijken / regios)
    /// </summary>
    public string Name { get; init; }

    /// <summary>
    /// Only this property has a public setter, so it alone can change after construction; the
    /// others are init-only.
    /// </summary>
    public bool IsLargeConsumption { get; set; }

    public double AansluitWaarde { get; init; }

    public string Description { get; init; }

    public Consumption(string name, bool isLargeConsumption, double aansluitwaarde, string description) {
        Name = name;
        IsLargeConsumption = isLargeConsumption;
        AansluitWaarde = aansluitwaarde;
        Description = description;
    }
}
