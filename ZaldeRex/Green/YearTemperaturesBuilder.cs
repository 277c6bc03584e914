/*
 * Assembles a YearTemperatures object through chained setters on a single instance made in the
 * constructor. Build returns that instance without copying it, so two Build calls yield the same
 * object, and later setters still change it.
 */
using static ZaldeRex.Green.Green;
using System.Collections.Generic;

// Builder für YearTemperatures
namespace ZaldeRex.Green {
    public sealed class YearTemperaturesBuilder {
        private readonly YearTemperatures _instance;

        public YearTemperaturesBuilder() => _instance = new YearTemperatures();

        /// <summary>
        /// Gives a fresh empty list, so values added later do not leak into other builders.
        /// </summary>
        public YearTemperaturesBuilder UseDefaults() {
            _instance.Idx = 0;
            _instance.Active = false;
            _instance.Name = string.Empty;
            _instance.YearTemperatureValues = new List<IYearTemperatureValue>();
            _instance.Parent = null;
            return this;
        }

        public YearTemperaturesBuilder WithIdx(int idx) {
            _instance.Idx = idx;
            return this;
        }

        public YearTemperaturesBuilder WithParent(ISubGrid parent) {
            _instance.Parent = parent;
            return this;
        }

        public YearTemperaturesBuilder WithActive(bool active) {
            _instance.Active = active;
            return this;
        }

        public YearTemperaturesBuilder WithName(string name) {
            _instance.Name = name;
            return this;
        }

        /// <summary>
        /// The list is stored by reference, so the caller's later changes to it show up in the
        /// built object.
        /// </summary>
        public YearTemperaturesBuilder WithYearTemperatureValues(IList<IYearTemperatureValue> values) {
            _instance.YearTemperatureValues = values;
            return this;
        }

        public YearTemperatures Build() => _instance;
    }
}
