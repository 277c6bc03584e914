/*
 * Holds one consumption record whose name, AansluitWaarde and description are fixed once the
 * constructor sets them.
 */
using UnitsConversionLibrary;
namespace IUFImport{
    internal class Consumption {
        public string Name { get; init; }
        /// <summary>
        /// The only property with a public setter, so this flag can still change after
        /// construction.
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
}
