/*
 * Builds TemperatureChances objects through a fluent API. CreateDefault starts from the built-in
 * 24-hour table and the resource name, and CreateEmpty starts from an empty name and table.
 * WithName and WithTemperatureChances can then override either part before Build is called. Each
 * step replaces a field and returns the same builder, so the last call for a field wins.
 */
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Resources;

using System.Collections.Concurrent;

namespace ZaldeRex.Model.IreneGreen {
    public sealed class TemperatureChancesBuilder {
        private string _name;

        private ConcurrentDictionary<int, IHourTemperatureChance> _chances = [];

        /// <summary>
        /// Private, so instances come only from CreateDefault or CreateEmpty.
        /// </summary>
        private TemperatureChancesBuilder() { }

        public static TemperatureChancesBuilder CreateDefault() => new TemperatureChancesBuilder().UseDefaults();
        public static TemperatureChancesBuilder CreateEmpty() => new TemperatureChancesBuilder().Reset();

        /// <summary>
        /// The built object gets the builder's dictionary itself, not a copy: two Build calls
        /// without a reset share one table, and later changes to it show in both.
        /// </summary>
        public TemperatureChances Build() => new(_name, _chances);

        /// <summary>
        /// Assigns a new empty dictionary instead of clearing the old one, so objects built earlier
        /// keep their entries.
        /// </summary>
        public TemperatureChancesBuilder Reset() {
            _name = string.Empty;
            _chances = [];
            return this;
        }

        /// <summary>
        /// The name comes from the EnumResources resource text.
        /// </summary>
        public TemperatureChancesBuilder UseDefaults() {
            _name = EnumResources.TemperatureChanceDefaultName;
            _chances = DefaultChances();
            return this;
        }

        /// <summary>
        /// No check is made, so a null name reaches the built object as it is.
        /// </summary>
        public TemperatureChancesBuilder WithName(string name) {
            _name = name;
            return this;
        }

        /// <summary>
        /// A null argument falls back to the default table; any other dictionary is used as given,
        /// without copying it or checking its hours.
        /// </summary>
        public TemperatureChancesBuilder WithTemperatureChances(ConcurrentDictionary<int, IHourTemperatureChance> values) {
            _chances = values ?? DefaultChances();
            return this;
        }

        /// <summary>
        /// Returns a new dictionary on every call, with keys 0 to 23 and each entry's Hour equal to
        /// its key. Hours outside that range are absent, so TemperatureChances.GetMean_Celsius(24)
        /// returns 0.
        /// </summary>
        private static ConcurrentDictionary<int, IHourTemperatureChance> DefaultChances() {
            return new() {
                [0] = new HourTemperatureChance() { Hour = 0, Mean_Celsius = 9.266538883, Sigma_Celsius = 5.530230024 },
                [1] = new HourTemperatureChance() { Hour = 1, Mean_Celsius = 9.005147864, Sigma_Celsius = 5.521724547 },
                [2] = new HourTemperatureChance() { Hour = 2, Mean_Celsius = 8.792442497, Sigma_Celsius = 5.478316695 },
                [3] = new HourTemperatureChance() { Hour = 3, Mean_Celsius = 8.62694414, Sigma_Celsius = 5.439580682 },
                [4] = new HourTemperatureChance() { Hour = 4, Mean_Celsius = 8.532584885, Sigma_Celsius = 5.453408696 },
                [5] = new HourTemperatureChance() { Hour = 5, Mean_Celsius = 8.815279299, Sigma_Celsius = 5.629391739 },
                [6] = new HourTemperatureChance() { Hour = 6, Mean_Celsius = 9.457831325, Sigma_Celsius = 5.968764954 },
                [7] = new HourTemperatureChance() { Hour = 7, Mean_Celsius = 10.29364732, Sigma_Celsius = 6.304330597 },
                [8] = new HourTemperatureChance() { Hour = 8, Mean_Celsius = 11.21089814, Sigma_Celsius = 6.544769034 },
                [9] = new HourTemperatureChance() { Hour = 9, Mean_Celsius = 12.12650602, Sigma_Celsius = 6.670554273 },
                [10] = new HourTemperatureChance() { Hour = 10, Mean_Celsius = 12.95032859, Sigma_Celsius = 6.771457616 },
                [11] = new HourTemperatureChance() { Hour = 11, Mean_Celsius = 13.59036145, Sigma_Celsius = 6.799289663 },
                [12] = new HourTemperatureChance() { Hour = 12, Mean_Celsius = 14.04693319, Sigma_Celsius = 6.841034442 },
                [13] = new HourTemperatureChance() { Hour = 13, Mean_Celsius = 14.34446878, Sigma_Celsius = 6.913357693 },
                [14] = new HourTemperatureChance() { Hour = 14, Mean_Celsius = 14.4253012, Sigma_Celsius = 6.969700022 },
                [15] = new HourTemperatureChance() { Hour = 15, Mean_Celsius = 14.30728368, Sigma_Celsius = 7.031171033 },
                [16] = new HourTemperatureChance() { Hour = 16, Mean_Celsius = 13.90881709, Sigma_Celsius = 7.085022908 },
                [17] = new HourTemperatureChance() { Hour = 17, Mean_Celsius = 13.31856517, Sigma_Celsius = 7.050219102 },
                [18] = new HourTemperatureChance() { Hour = 18, Mean_Celsius = 12.57338445, Sigma_Celsius = 6.807343596 },
                [19] = new HourTemperatureChance() { Hour = 19, Mean_Celsius = 11.75963855, Sigma_Celsius = 6.412289372 },
                [20] = new HourTemperatureChance() { Hour = 20, Mean_Celsius = 10.95454545, Sigma_Celsius = 5.965703223 },
                [21] = new HourTemperatureChance() { Hour = 21, Mean_Celsius = 10.36861993, Sigma_Celsius = 5.708727849 },
                [22] = new HourTemperatureChance() { Hour = 22, Mean_Celsius = 9.946495071, Sigma_Celsius = 5.596338459 },
                [23] = new HourTemperatureChance() { Hour = 23, Mean_Celsius = 9.571029573, Sigma_Celsius = 5.555400555 },
            };
        }
    }
}
