/*
 * Keeps one shared set of unit tables (temperature, length, diameter, pressure, pressure gradient,
 * flow, velocity, energy, mass, mass flow and volume) and converts values between them with a
 * linear scale-and-shift rule. For each kind it also keeps a system unit, in which values are
 * stored, and a user unit, in which they are shown. The private constructor builds every table
 * from the field-initialized GCV and density and then picks the default units. The single instance
 * is created lazily through a nested creator class. User-unit setters raise a per-kind static
 * event, then UserUnitChanged, then PropertyChanged; system-unit setters raise only
 * PropertyChanged. Because Unit is a struct, the selected units are copies, so the GCV and Density
 * setters rebuild the dependent tables and re-select units by name to pick up the new scales.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Serilog;
using UnitsConversionLibrary.Properties;
using Math = System.Math;

namespace UnitsConversion
{
    /// <summary>
    ///     Unit generator class.
    /// </summary>
    public class Units : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Sentinel for a pressure with no valid value. ConvertFromSystem and ConvertToSystem hand
        /// it back untouched instead of converting it, so it survives a round trip in any unit. The
        /// test is exact equality, so only this exact double is recognized.
        /// </summary>
        public const double INVALIDPRESSURE = -1E7;
        /// <summary>
        /// Same sentinel role for pressure gradients, checked by exact equality in
        /// ConvertFromSystem and ConvertToSystem.
        /// </summary>
        public const double INVALIDPRESSUREGRADIENT = -1E7;

        /// <summary>
        /// Display strings passed as LocalizedName to some of the units below. Name lookups compare
        /// against Unit.Name instead. Of these strings, only CELSIUS and FOOT equal a unit Name
        /// once case is ignored ("celsius" and "foot").
        /// </summary>
        public const string CELSIUS = "Celsius";
        public const string METER = "Meter";
        public const string FOOT = "Foot";
        public const string MICROMETER = "Micrometer";
        public const string MILLIMETER = "Millimeter";
        public const string CENTIMETER = "Centimeter";
        public const string DECIMETER = "Decimeter";
        public const string CUBICMICROMETER = "Cubic micrometer";
        public const string CUBICMILLIMETER = "Cubic millimeter";
        public const string CUBICCENTIMETER = "Cubic centimeter";
        public const string CUBICMETER = "Cubic meter";
        public const string CUBICDECIMETER = "Cubic decimeter";

        #endregion

        #region Private fields

        /// <summary>
        ///     Current temperature system unit field.
        /// </summary>
        private Unit temperatureSystemUnit;

        /// <summary>
        ///     Current temperature user unit field.
        /// </summary>
        private Unit temperatureUserUnit;

        /// <summary>
        ///     Current length system unit field.
        /// </summary>
        private Unit lengthSystemUnit;

        /// <summary>
        ///     Current length user unit field.
        /// </summary>
        private Unit lengthUserUnit;

        /// <summary>
        ///     Current pressure system unit field.
        /// </summary>
        private Unit pressureSystemUnit;

        /// <summary>
        ///     Current pressure user unit field.
        /// </summary>
        private Unit pressureUserUnit;

        /// <summary>
        ///     Current pressureGradient system unit field.
        /// </summary>
        private Unit pressureGradientSystemUnit;

        /// <summary>
        ///     Current pressureGradient user unit field.
        /// </summary>
        private Unit pressureGradientUserUnit;

        /// <summary>
        ///     Current flow system unit field.
        /// </summary>
        private Unit flowSystemUnit;

        /// <summary>
        ///     Current flow user unit field.
        /// </summary>
        private Unit flowUserUnit;

        /// <summary>
        ///     Current velocity system unit field.
        /// </summary>
        private Unit velocitySystemUnit;

        /// <summary>
        ///     Current velocity user unit field.
        /// </summary>
        private Unit velocityUserUnit;

        /// <summary>
        ///     Current energy system unit field.
        /// </summary>
        private Unit energySystemUnit;

        /// <summary>
        ///     Current energy user unit field.
        /// </summary>
        private Unit energyUserUnit;

        /// <summary>
        ///     Current diameter system unit field.
        /// </summary>
        private Unit diameterSystemUnit;

        /// <summary>
        ///     Current diameter user unit field.
        /// </summary>
        private Unit diameterUserUnit;

        /// <summary>
        ///     Current mass system unit field.
        /// </summary>
        private Unit massSystemUnit;

        /// <summary>
        ///     Current mass user unit field.
        /// </summary>
        private Unit massUserUnit;

        /// <summary>
        ///     Current massFlow system unit field.
        /// </summary>
        private Unit massFlowSystemUnit;

        /// <summary>
        ///     Current massFlow user unit field.
        /// </summary>
        private Unit massFlowUserUnit;

        /// <summary>
        ///     Current volume system unit field.
        /// </summary>
        private Unit volumeSystemUnit;

        /// <summary>
        ///     Current volume user unit field.
        /// </summary>
        private Unit volumeUserUnit;

        #endregion

        #region Public fields

        /// <summary>
        /// Named copies of individual table entries, filled by the assignments inside the Init
        /// methods. Since Unit is a struct, each property and the matching list element are
        /// independent copies. The GCV and Density setters refresh the ones whose scales depend on
        /// those values by rerunning the Init methods.
        /// </summary>
        public Unit DegreesCelsius { get; set; }
        public Unit DegreesFahrenheit { get; set; }
        public Unit DegreesKelvin { get; set; }
        public Unit DegreesRankine { get; set; }
        public Unit Meters { get; set; }
        public Unit Micrometers { get; set; }
        public Unit Millimeters { get; set; }
        public Unit Centimeters { get; set; }
        public Unit Decimeters { get; set; }
        public Unit Decameters { get; set; }
        public Unit Hectometers { get; set; }
        public Unit Kilometers { get; set; }
        public Unit Inches { get; set; }
        public Unit Foot { get; set; }
        /// <summary>
        /// The D-prefixed properties belong to the diameter table, which repeats the metric and
        /// inch factors of the length table under UnitType.Diameter.
        /// </summary>
        public Unit DMeters { get; set; }
        public Unit DMicrometers { get; set; }
        public Unit DMillimeters { get; set; }
        public Unit DCentimeters { get; set; }
        public Unit DDecimeters { get; set; }
        public Unit DInches { get; set; }
        public Unit Pascal { get; set; }
        public Unit HectoPascal { get; set; }
        public Unit KiloPascal { get; set; }
        public Unit MegaPascal { get; set; }
        public Unit Millibar { get; set; }
        public Unit MillibarAbsolute { get; set; }
        public Unit Bar { get; set; }
        public Unit BarAbsolute { get; set; }
        public Unit PSI { get; set; }

        /// <summary>
        /// Pressure-gradient entries, one for each pressure unit per metre and per foot. Their
        /// Names are what SetPressureGradientUser and SetPressureGradientSystem look up.
        /// </summary>
        public Unit PascalPerMeter { get; set; }
        public Unit HectoPascalPerMeter { get; set; }
        public Unit KiloPascalPerMeter { get; set; }
        public Unit MegaPascalPerMeter { get; set; }
        public Unit MillibarPerMeter { get; set; }
        public Unit MillibarAbsolutePerMeter { get; set; }
        public Unit BarPerMeter { get; set; }
        public Unit BarAbsolutePerMeter { get; set; }
        public Unit PSIPerFoot { get; set; }
        public Unit PascalPerFoot { get; set; }
        public Unit HectoPascalPerFoot { get; set; }
        public Unit KiloPascalPerFoot { get; set; }
        public Unit MegaPascalPerFoot { get; set; }
        public Unit MillibarPerFoot { get; set; }
        public Unit MillibarAbsolutePerFoot { get; set; }
        public Unit BarPerFoot { get; set; }
        public Unit BarAbsolutePerFoot { get; set; }
        public Unit PSIPerMeter { get; set; }

        /// <summary>
        /// Flow, velocity (V), energy (E), mass (M) and mass-flow (MF) entries. Several of these
        /// share a Name such as "m3h", so a lookup by name is only meaningful within one table.
        /// </summary>
        public Unit CubicMetersPerHour { get; set; }
        public Unit CubicMetersPerSecond { get; set; }
        public Unit CubicMetersPerYear { get; set; }
        public Unit KilogramPerHour { get; set; }
        public Unit TonnePerHour { get; set; }
        public Unit KilogramPerYear { get; set; }
        public Unit TonnePerYear { get; set; }
        public Unit VMetersPerSecond { get; set; }
        public Unit VKilometersPerHour { get; set; }
        public Unit EMegaJoulePerHour { get; set; }
        public Unit ECubicMetersPerHour { get; set; }
        public Unit ECubicMetersPerYear { get; set; }
        public Unit EKiloWatt { get; set; }
        public Unit EKiloWattHourPerDay { get; set; }
        public Unit EKiloWattHourPerYear { get; set; }
        public Unit MCubicMeters { get; set; }
        public Unit MKilogram { get; set; }
        public Unit MTonne { get; set; }
        public Unit MFCubicMetersPerHour { get; set; }
        public Unit MFCubicMetersPerYear { get; set; }
        public Unit MFKilogramPerHour { get; set; }
        public Unit MFTonnePerHour { get; set; }
        public Unit MFKilogramPerYear { get; set; }
        public Unit MFTonnePerYear { get; set; }

        /// <summary>
        /// Volume entries. They share the V prefix with the velocity ones, so tell them apart by
        /// the unit that follows.
        /// </summary>
        public Unit VCubicMillimeter { get; set; }
        public Unit VCubicCentimeter { get; set; }
        public Unit VCubicDecimeter { get; set; }
        public Unit VCubicMeter { get; set; }
        public Unit VCubicDecameter { get; set; }
        public Unit VCubicHectometer { get; set; }
        public Unit VCubicKilometer { get; set; }
        public Unit VCubicInch { get; set; }
        public Unit VCubicFoot { get; set; }

        /// <summary>
        /// Read by the flow, mass, mass-flow and energy tables during construction. Set it through
        /// GCV and Density, whose setters rebuild the energy, flow, mass and mass-flow tables.
        /// </summary>
        private double _gcv = 31.65; // Default value 31.65 MJ/m³

        /// <summary>
        /// Density in kg/m³, read by the flow, mass and mass-flow tables. Field initializers run
        /// before the constructor body, so this default and the GCV default are already set when
        /// the constructor calls the Init methods.
        /// </summary>
        private double _density = 0.832692; // Default value 0.832692 kg/m³

        #endregion

        #region Ctor

        /// <summary>
        ///     Native units.
        /// </summary>
        private Units()
        {
            // The tables are built first because the unit selections below copy entries out of the
            // named properties that the Init methods fill. The order among the Init calls does not
            // matter: each one reads only GCV, Density and its own constants.
            InitTemperatureUnits();
            InitLengthUnits();
            InitDiameterUnits();
            InitPressureUnits();
            InitPressureGradientUnits();
            InitFlowUnits();
            InitVelocityUnits();
            InitEnergyUnits();
            InitMassUnits();
            InitMassFlowUnits();
            InitVolumeUnits();

            // Defaults are written to the fields directly, so no setter logic runs, no events fire
            // and the gradient units are assigned by hand. Pa with metres and mbar with metres
            // match what SetPressureGradientSystem and SetPressureGradientUser would derive (Pa_m
            // and mbar_m).
            temperatureSystemUnit = DegreesKelvin;
            temperatureUserUnit = DegreesCelsius;

            lengthSystemUnit = Meters;
            lengthUserUnit = Meters;

            diameterSystemUnit = DMeters;
            diameterUserUnit = DMillimeters;

            pressureSystemUnit = Pascal;
            pressureUserUnit = Millibar;

            pressureGradientSystemUnit = PascalPerMeter;
            pressureGradientUserUnit = MillibarPerMeter;

            flowSystemUnit = CubicMetersPerHour;
            flowUserUnit = CubicMetersPerHour;

            velocitySystemUnit = VMetersPerSecond;
            velocityUserUnit = VMetersPerSecond;

            energySystemUnit = EKiloWatt;
            energyUserUnit = EKiloWatt;

            massSystemUnit = MKilogram;
            massUserUnit = MKilogram;

            massFlowSystemUnit = MFKilogramPerHour;
            massFlowUserUnit = MFKilogramPerHour;

            volumeSystemUnit = VCubicMeter;
            volumeUserUnit = VCubicMeter;
        }

        /// <summary>
        /// Builds the temperature table with Celsius as base, so a reading equals Celsius × Scale +
        /// Shift. For 20 °C, Fahrenheit gives 20 × 1.8 + 32 = 68, Kelvin gives 293.15 and Rankine
        /// gives 527.67. Each unit has its own UnitGroup, so GetNextBiggerUnit and
        /// GetNextSmallerUnit never move away from a temperature unit.
        /// </summary>
        private void InitTemperatureUnits()
        {
            TemperatureUnits = new[]
            {
                DegreesCelsius = new Unit("celsius", CELSIUS, "°C", 1, 0, UnitType.Temperature),
                DegreesFahrenheit = new Unit("fahrenheit", "Fahrenheit", "°F", 1.8, 32, UnitType.Temperature, 1),
                DegreesKelvin = new Unit("kelvin", "Kelvin", "K", 1, 273.15, UnitType.Temperature, 2),
                DegreesRankine = new Unit("rankine", "Rankine", "°R", 1.8, 491.67, UnitType.Temperature, 3)
            };
        }

        /// <summary>
        /// Builds the length table with the metre as base. Scale is how many of the unit make one
        /// metre, so 2.5 m reads 2500 mm or about 8.2 ft. Metric entries share UnitGroup 0 and inch
        /// and foot share group 3. GetNextBiggerUnit stays within a group, and
        /// SetPressureGradientUser turns group 3 into the per-foot gradient units.
        /// </summary>
        private void InitLengthUnits()
        {
            LengthUnits = new[]
            {
                Meters = new Unit("m", METER, "m", 1, 0, UnitType.Length), //0
                Micrometers = new Unit("µm", MICROMETER, "µm", 1E6, 0, UnitType.Length), //0
                Millimeters = new Unit("mm", MILLIMETER, "mm", 1000, 0, UnitType.Length), //0
                Centimeters = new Unit("cm", CENTIMETER, "cm", 100, 0, UnitType.Length), //0
                Decimeters = new Unit("dm", DECIMETER, "dm", 10, 0, UnitType.Length), //0
                Decameters = new Unit("da", "Decameter", "da", 0.1, 0, UnitType.Length), //0
                Hectometers = new Unit("hm", "Hectometer", "hm", 0.01, 0, UnitType.Length), //0
                Kilometers = new Unit("km", "Kilometer", "km", 0.001, 0, UnitType.Length), //0
                Inches = new Unit("inch", "Inch", "\"", 39.3700787, 0, UnitType.Length, 3),
                Foot = new Unit("foot", FOOT, "ft", 3.2808399, 0, UnitType.Length, 3)
            };
        }

        /// <summary>
        /// Builds the diameter table from the same metre-based factors as the length table, but
        /// typed as Diameter, so Convert refuses to mix the two. With the default units, a stored
        /// 0.25 m reads as 250 mm.
        /// </summary>
        private void InitDiameterUnits()
        {
            DiameterUnits = new[]
            {
                DMeters = new Unit("m", METER, "m", 1, 0, UnitType.Diameter), //0
                DMicrometers = new Unit("µm", MICROMETER, "µm", 1E6, 0, UnitType.Diameter), //0
                DMillimeters = new Unit("mm", MILLIMETER, "mm", 1000, 0, UnitType.Diameter), //0
                DCentimeters = new Unit("cm", CENTIMETER, "cm", 100, 0, UnitType.Diameter), //0
                DDecimeters = new Unit("dm", DECIMETER, "dm", 10, 0, UnitType.Diameter), //0
                DInches = new Unit("inch", "Inch", "\"", 39.3700787, 0, UnitType.Diameter, 3)
            };
        }

        /// <summary>
        /// Builds the pressure table with the pascal as base. Groups mark the families that
        /// GetNextBiggerUnit and GetNextSmallerUnit may step between: 0 for the pascal multiples, 1
        /// for mbar and bar, 2 for the absolute variants and 3 for psi alone. The absolute entries
        /// add a shift, so 0 Pa reads 1013.25 mbar(a) and 50000 Pa reads 500 + 1013.25 = 1513.25
        /// mbar(a).
        /// </summary>
        private void InitPressureUnits()
        {
            PressureUnits = new[]
            {
                Pascal = new Unit("Pa", "Pascal", "Pa", 1, 0, UnitType.Pressure), //0
                HectoPascal = new Unit("hPa", "Hectopascal", "hPa", 0.01, 0, UnitType.Pressure), //0
                KiloPascal = new Unit("kPa", "Kilopascal", "kPa", 0.001, 0, UnitType.Pressure), //0
                MegaPascal = new Unit("MPa", "Megapascal", "MPa", 0.000001, 0, UnitType.Pressure), //0
                Millibar = new Unit("mbar", "Millibar", "mbar", 0.01, 0, UnitType.Pressure, 1), //0
                Bar = new Unit("bar", "Bar", "bar", 0.00001, 0, UnitType.Pressure, 1), //0
                MillibarAbsolute = new Unit("mbara", Messages.Millibar_Absolute, "mbar(a)", 0.01, 1013.25,
                    UnitType.Pressure, 2),
                BarAbsolute = new Unit("bara", Messages.Bar_Absolute, "bar(a)", 0.00001, 1.01325, UnitType.Pressure, 2),
                PSI = new Unit("psi", "PSI", "psi", 0.00014504, 0, UnitType.Pressure, 3)
            };
        }

        /// <summary>
        /// Builds the gradient table with Pa/m as base. Each Name is a pressure unit's Name plus
        /// "_m" or "_foot", and every pressure unit has both, which SetPressureGradientUser relies
        /// on. Per-metre scales equal the pressure scales. Per-foot scales are those times about
        /// 0.3048, the metres in a foot, so psi/ft is 0.00014504 × 0.3048. The absolute entries
        /// carry the same shifts as the absolute pressures.
        /// </summary>
        private void InitPressureGradientUnits()
        {
            PressureGradientUnits = new[]
            {
                PascalPerMeter = new Unit("Pa_m", "Pascal per Meter", "Pa/m", 1, 0, UnitType.PressureGradient), //0
                HectoPascalPerMeter =
                    new Unit("hPa_m", "Hectopascal per Meter", "hPa/m", 0.01, 0, UnitType.PressureGradient), //0
                KiloPascalPerMeter =
                    new Unit("kPa_m", "Kilopascal per Meter", "kPa/m", 0.001, 0, UnitType.PressureGradient), //0
                MegaPascalPerMeter =
                    new Unit("MPa_m", "Megapascal per Meter", "MPa/m", 0.000001, 0, UnitType.PressureGradient), //0
                MillibarPerMeter =
                    new Unit("mbar_m", "Millibar per Meter", "mbar/m", 0.01, 0, UnitType.PressureGradient, 1), //0
                BarPerMeter = new Unit("bar_m", "Bar per Meter", "bar/m", 0.00001, 0, UnitType.PressureGradient, 1), //0
                MillibarAbsolutePerMeter = new Unit("mbara_m", Messages.Millibar_Absolute, "mbar(a)/m", 0.01, 1013.25,
                    UnitType.PressureGradient, 2),
                BarAbsolutePerMeter = new Unit("bara_m", Messages.Bar_Absolute, "bar(a)/m", 0.00001, 1.01325,
                    UnitType.PressureGradient, 2),
                PSIPerFoot = new Unit("psi_foot", "PSI per Foot", "psi/ft", 4.420819193280355e-05, 0,
                    UnitType.PressureGradient, 3),
                PascalPerFoot = new Unit("Pa_foot", "Pascal per Foot", "Pa/ft", 0.304799999536704, 0,
                    UnitType.PressureGradient, 4),
                HectoPascalPerFoot = new Unit("hPa_foot", "Hectopascal per Foot", "hPa/ft", 0.00304799999536704, 0,
                    UnitType.PressureGradient, 4),
                KiloPascalPerFoot = new Unit("kPa_foot", "Kilopascal per Foot", "kPa/ft", 0.00030479999953670397, 0,
                    UnitType.PressureGradient, 4),
                MegaPascalPerFoot = new Unit("MPa_foot", "Megapascal per Foot", "MPa/ft", 3.04799999536704E-07, 0,
                    UnitType.PressureGradient, 4),
                MillibarPerFoot = new Unit("mbar_foot", "Millibar per Foot", "mbar/ft", 0.00304799999536704, 0,
                    UnitType.PressureGradient, 5),
                BarPerFoot = new Unit("bar_foot", "Bar per Foot", "bar/ft", 3.04799999536704E-06, 0,
                    UnitType.PressureGradient, 5),
                MillibarAbsolutePerFoot = new Unit("mbara_foot", Messages.Millibar_Absolute, "mbar(a)/ft",
                    0.00304799999536704, 1013.25, UnitType.PressureGradient, 6),
                BarAbsolutePerFoot = new Unit("bara_foot", Messages.Bar_Absolute, "bar(a)/ft", 3.04799999536704E-06,
                    1.01325, UnitType.PressureGradient, 6),
                PSIPerMeter = new Unit("psi_m", "PSI per Meter", "psi/m", 0.00014504, 0, UnitType.PressureGradient,
                    3)
            };
        }

        /// <summary>
        /// Builds the volumetric flow table with m³/h as base: m³/s is 1/3600 and m³/y is 8760, the
        /// hours in a 365-day year. The kg and tonne entries are multiplied by Density at build
        /// time, so 10 m³/h reads 8.32692 kg/h at the default density. t/y uses Density × 8760 /
        /// 1000 = Density × 8.76. A Density of 0 would make those scales 0, and the Unit
        /// constructor would throw.
        /// </summary>
        private void InitFlowUnits()
        {
            FlowUnits = new[]
            {
                CubicMetersPerHour = new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1, 0, UnitType.Flow),
                CubicMetersPerSecond = new Unit("m3s", Messages.Cubic_Meters_per_Second, "m³/s", 0.0002777777777777778,
                    0, UnitType.Flow),
                CubicMetersPerYear = new Unit("m3y", Messages.Cubic_Meters_per_Year, "m³/y", 8760, 0, UnitType.Flow),
                KilogramPerHour = new Unit("kgh", Messages.Kilogram_per_Hour, Messages.UNIT_kg_per_Hour, Density, 0,
                    UnitType.Flow, 1),
                TonnePerHour = new Unit("tonh", Messages.Tonne_per_Hour, Messages.UNIT_Tonne_per_Hour, Density / 1000, 0,
                    UnitType.Flow, 1),
                KilogramPerYear = new Unit("kgy", Messages.Kilogram_per_Year, Messages.UNIT_kg_per_Year, Density * 8760,
                    0, UnitType.Flow, 2),
                TonnePerYear = new Unit("tony", Messages.Tonne_per_Year, Messages.UNIT_Tonne_per_Year, Density * 8.76, 0,
                    UnitType.Flow, 2)
            };
        }

        /// <summary>
        /// Builds the velocity table with m/s as base and km/h as 3.6. Both entries carry
        /// UnitType.Flow. Convert therefore accepts them against flow units, and GetNextBiggerUnit
        /// and GetNextSmallerUnit search FlowUnits when given a velocity unit.
        /// </summary>
        private void InitVelocityUnits()
        {
            VelocityUnits = new[]
            {
                VMetersPerSecond = new Unit("ms", Messages.Meters_per_Second, "m/s", 1, 0, UnitType.Flow),
                VKilometersPerHour = new Unit("kmh", Messages.Kilometers_per_Hour, "km/h", 3.6, 0, UnitType.Flow)
            };
        }

        /// <summary>
        /// Builds the mass-flow table with kg/h as base. The volume entries use 1 / Density, so 100
        /// kg/h reads about 120.09 m³/h at the default 0.832692 kg/m³, and m³/y uses 8760 /
        /// Density. The tonne and per-year mass entries use fixed factors.
        /// </summary>
        private void InitMassFlowUnits()
        {
            MassFlowUnits = new[]
            {
                MFCubicMetersPerHour =
                    new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / Density, 0, UnitType.MassFlow),
                MFCubicMetersPerYear =
                    new Unit("m3y", Messages.Cubic_Meters_per_Year, "m³/y", 8760 / Density, 0, UnitType.MassFlow),
                MFKilogramPerHour = new Unit("kgh", Messages.Kilogram_per_Hour, Messages.UNIT_kg_per_Hour, 1,
                    0, UnitType.MassFlow, 1),
                MFTonnePerHour = new Unit("tonh", Messages.Tonne_per_Hour, Messages.UNIT_Tonne_per_Hour, 0.001,
                    0, UnitType.MassFlow, 1),
                MFKilogramPerYear = new Unit("kgy", Messages.Kilogram_per_Year, Messages.UNIT_kg_per_Year, 8760,
                    0, UnitType.MassFlow, 2),
                MFTonnePerYear = new Unit("tony", Messages.Tonne_per_Year, Messages.UNIT_Tonne_per_Year, 8.76,
                    0, UnitType.MassFlow, 2)
            };
        }

        /// <summary>
        /// Builds the mass table with the kilogram as base. The volume entry uses 1 / Density, so
        /// 0.832692 kg reads 1 at the default density. The first entry here is that volume entry,
        /// which is what GetUnitFromList falls back to for this table.
        /// </summary>
        private void InitMassUnits()
        {
            MassUnits = new[]
            {
                MCubicMeters = new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / Density, 0, UnitType.Mass),
                MKilogram = new Unit("kg", "Kilogram", "Kg", 1, 0, UnitType.Mass),
                MTonne = new Unit("tonne", Messages.Tonne, Messages.UNIT_Tonne, 0.001, 0, UnitType.Mass)
            };
        }

        /// <summary>
        /// Builds the energy table with MJ/h as base. kW is 1/3.6, so 36 MJ/h reads 10 kW; kWh/d
        /// multiplies that by 24 and kWh/y by 8760. The volume entries divide by GCV, so 31.65 MJ/h
        /// reads 1 m³/h at the default GCV. GCV is read at build time, which is why its setter
        /// rebuilds this table.
        /// </summary>
        private void InitEnergyUnits()
        {
            EnergyUnits = new[]
            {
                ECubicMetersPerHour =
                    new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / GCV, 0, UnitType.Energy),
                ECubicMetersPerYear =
                    new Unit("m3y", Messages.Cubic_Meters_per_Year, "m³/y", 8760 / GCV, 0, UnitType.Energy),
                EMegaJoulePerHour = new Unit("MJh", Messages.Megajoule_per_Hour, "MJ/h", 1, 0, UnitType.Energy, 1),
                EKiloWatt = new Unit("kW", "Kilowatt", "kW", 0.2777777777777778, 0, UnitType.Energy, 2),
                EKiloWattHourPerDay = new Unit("kWh_d", Messages.Kilowatt_Hour_per_Day, "kWh/d", 6.666666666666667, 0,
                    UnitType.Energy, 3),
                EKiloWattHourPerYear = new Unit("kWh_y", Messages.Kilowatt_Hour_per_Year, "kWh/y", 2433.3333333333335, 0,
                    UnitType.Energy, 3)
            };
        }

        /// <summary>
        /// Builds the volume table with the cubic metre as base. Scale is how many of the unit make
        /// one cubic metre, for example 1E9 mm3 or about 35.31 ft3. Metric entries are group 0 and
        /// the inch and foot entries group 3, so a three-decade GetNextBiggerUnit step from m3
        /// lands on da3 (0.001).
        /// </summary>
        private void InitVolumeUnits()
        {
            VolumeUnits = new[]
            {
                VCubicMeter = new Unit("m3", CUBICMETER, "m3", 1, 0, UnitType.Volume), //0
                VCubicMillimeter = new Unit("mm3", CUBICMILLIMETER, "mm3", 1E9, 0, UnitType.Volume), //0
                VCubicCentimeter = new Unit("cm3", CUBICCENTIMETER, "cm3", 1E6, 0, UnitType.Volume), //0
                VCubicDecimeter = new Unit("dm3", CUBICDECIMETER, "dm3", 1000, 0, UnitType.Volume), //0
                VCubicDecameter = new Unit("da3", "Decameter", "da3", 0.001, 0, UnitType.Volume), //0
                VCubicHectometer = new Unit("hm3", "Hectometer", "hm3", 0.000001, 0, UnitType.Volume), //0
                VCubicKilometer = new Unit("km3", "Kilometer", "km3", 1E-09, 0, UnitType.Volume), //0
                VCubicInch = new Unit("in3", "Cubic inch", "in3", 61023.744095, 0, UnitType.Volume, 3),
                VCubicFoot = new Unit("ft3", "Cubic Foot", "ft3", 35.3146667, 0, UnitType.Volume, 3)
            };
        }

        #endregion

        #region Singleton

        /// <summary>
        ///     Instance property.
        /// </summary>
        public static Units Instance => UnitsCreator.instance;

        /// <summary>
        ///     Class to create instance of Units class.
        /// </summary>
        private class UnitsCreator
        {
            /// <summary>
            /// Holds the only Units instance; the private constructor is called nowhere else. The
            /// static constructor assigns it once.
            /// </summary>
            internal static readonly Units instance;

            /// <summary>
            /// With an explicit static constructor, the runtime runs it exactly once, on first
            /// access to the creator class. The Units instance is therefore built on first use of
            /// Instance, and the runtime serializes that initialization across threads.
            /// </summary>
            static UnitsCreator()
            {
                instance = new Units();
            }
        }

        #endregion

        #region Temperature

        /// <summary>
        ///     Gets all Temperature units.
        /// </summary>
        public IList<Unit> TemperatureUnits { get; set; }

        /// <summary>
        ///     Gets or set host temperature unit.
        /// </summary>
        public Unit TemperatureSystemUnit
        {
            get => temperatureSystemUnit;
            // Raises PropertyChanged named TemperatureSystemUnit on every assignment, even for an
            // equal value. None of the static user-unit events is raised from here.
            set
            {
                temperatureSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or set user temperature unit.
        /// </summary>
        public Unit TemperatureUserUnit
        {
            get => temperatureUserUnit;
            set
            {
                // Unit is a struct, so Equals compares field by field, and assigning an equal unit
                // raises nothing. A different unit raises TemperatureUserUnitChanged, then
                // UserUnitChanged, then PropertyChanged named TemperatureUserUnit through
                // CallerMemberName.
                if (temperatureUserUnit.Equals(value)) return;

                temperatureUserUnit = value;
                OnTemperatureUserUnitChanged();
            }
        }

        #endregion

        #region Length

        /// <summary>
        ///     Gets all length units.
        /// </summary>
        public IList<Unit> LengthUnits { get; set; }

        /// <summary>
        ///     Gets or sets length system unit.
        /// </summary>
        public Unit LengthSystemUnit
        {
            get => lengthSystemUnit;
            set
            {
                // An equal unit is ignored, so the gradient lookup and the notification run only
                // on a real change.
                if (lengthSystemUnit.Equals(value)) return;

                lengthSystemUnit = value;

                // The gradient system unit is derived from the pressure and length system units,
                // so it is recomputed before PropertyChanged fires. Listeners then read a gradient
                // unit that matches the new length unit.
                SetPressureGradientSystem();

                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets length user unit.
        /// </summary>
        public Unit LengthUserUnit
        {
            get => lengthUserUnit;
            set
            {
                if (lengthUserUnit.Equals(value)) return;

                lengthUserUnit = value;

                // The gradient user unit is updated before the events fire, so
                // LengthUserUnitChanged handlers already see the matching per-metre or per-foot
                // gradient unit.
                SetPressureGradientUser();

                OnLengthUserUnitChanged();
            }
        }

        #endregion

        #region Diameter

        /// <summary>
        ///     Gets all diameter units.
        /// </summary>
        public IList<Unit> DiameterUnits { get; set; }

        /// <summary>
        ///     Gets or sets diameter system unit.
        /// </summary>
        public Unit DiameterSystemUnit
        {
            get => diameterSystemUnit;
            set
            {
                // No equality check here, so PropertyChanged fires on every assignment, and it
                // fires with the name DiameterSystemUnit.
                diameterSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets diameter user unit.
        /// </summary>
        public Unit DiameterUserUnit
        {
            get => diameterUserUnit;
            set
            {
                // Same pattern as the other user setters: ignore an equal unit, else raise
                // DiameterUserUnitChanged, UserUnitChanged and PropertyChanged.
                if (diameterUserUnit.Equals(value)) return;

                diameterUserUnit = value;
                OnDiameterUserUnitChanged();
            }
        }

        #endregion

        #region Pressure

        /// <summary>
        ///     Gets all pressure units.
        /// </summary>
        public IList<Unit> PressureUnits { get; set; }

        /// <summary>
        ///     Gets or sets host pressure unit.
        /// </summary>
        public Unit PressureSystemUnit
        {
            get => pressureSystemUnit;
            set
            {
                if (pressureSystemUnit.Equals(value)) return;

                pressureSystemUnit = value;

                // Same ordering as LengthSystemUnit: the derived gradient system unit is
                // recomputed first, then PropertyChanged is raised.
                SetPressureGradientSystem();

                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets user pressure unit.
        /// </summary>
        public Unit PressureUserUnit
        {
            get => pressureUserUnit;
            set
            {
                if (pressureUserUnit.Equals(value)) return;

                pressureUserUnit = value;

                // Keeps the gradient user unit in step with the new pressure unit before the
                // pressure events reach handlers; for example, bar with metres gives bar/m.
                SetPressureGradientUser();

                OnPressureUserUnitChanged();
            }
        }

        #endregion

        #region PressureGradient

        /// <summary>
        ///     Gets all pressureGradient units.
        /// </summary>
        public IList<Unit> PressureGradientUnits { get; set; }

        /// <summary>
        ///     Gets host pressure gradient unit.
        /// </summary>
        public Unit PressureGradientSystemUnit => pressureGradientSystemUnit;

        /// <summary>
        ///     Gets user pressure gradient unit.
        /// </summary>
        public Unit PressureGradientUserUnit => pressureGradientUserUnit;

        /// <summary>
        /// Builds the gradient Name from the pressure user unit and the length group. Group 0 gives
        /// "_m", group 3 (inch or foot) gives "_foot", and any other group gives "_m". For example,
        /// mbar with feet gives "mbar_foot". Every pressure Name has both suffixes in the gradient
        /// table, so the lookup finds a real entry. The field is written directly, so no event is
        /// raised from here.
        /// </summary>
        private void SetPressureGradientUser()
        {
            var pressUnitPart = PressureUserUnit.Name + "_";
            string lengthUnitPart;
            switch (lengthUserUnit.UnitGroup)
            {
                case 0:
                    lengthUnitPart = "m";
                    break;
                case 3:
                    lengthUnitPart = "foot";
                    break;
                default:
                    lengthUnitPart = "m";
                    break;
            }

            pressureGradientUserUnit = GetUnitByName(pressUnitPart + lengthUnitPart, UnitType.PressureGradient);
        }

        /// <summary>
        /// Joins the pressure and length system Names directly. "m" and "foot" have gradient
        /// entries, but a Name such as "mm" has none, and GetUnitFromList then returns the table's
        /// first entry, Pa/m.
        /// </summary>
        private void SetPressureGradientSystem()
        {
            pressureGradientSystemUnit = GetUnitByName(PressureSystemUnit.Name + "_" + LengthSystemUnit.Name,
                UnitType.PressureGradient);
        }

        #endregion

        #region Flow

        /// <summary>
        ///     Gets all flow units.
        /// </summary>
        public IList<Unit> FlowUnits { get; set; }

        /// <summary>
        ///     Gets or sets flow system unit.
        /// </summary>
        public Unit FlowSystemUnit
        {
            get => flowSystemUnit;
            set
            {
                // Like the other system setters without an equality check, this notifies on every
                // assignment.
                flowSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets flow user unit.
        /// </summary>
        public Unit FlowUserUnit
        {
            get => flowUserUnit;
            set
            {
                // An equal unit is ignored; otherwise FlowUserUnitChanged, UserUnitChanged and
                // PropertyChanged fire in that order.
                if (flowUserUnit.Equals(value)) return;

                flowUserUnit = value;
                OnFlowUserUnitChanged();
            }
        }

        #endregion

        #region Velocity

        /// <summary>
        ///     Gets all velocity units.
        /// </summary>
        public IList<Unit> VelocityUnits { get; set; }

        /// <summary>
        ///     Gets or sets velocity system unit.
        /// </summary>
        public Unit VelocitySystemUnit
        {
            get => velocitySystemUnit;
            set
            {
                // Notifies with the name VelocitySystemUnit on every assignment.
                velocitySystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets velocityUser unit.
        /// </summary>
        public Unit VelocityUserUnit
        {
            get => velocityUserUnit;
            set
            {
                if (velocityUserUnit.Equals(value)) return;

                velocityUserUnit = value;
                OnVelocityUserUnitChanged();
            }
        }

        #endregion

        #region Energy

        /// <summary>
        ///     Gets all energy units.
        /// </summary>
        public IList<Unit> EnergyUnits { get; set; }

        /// <summary>
        ///     Gets or sets energy system unit.
        /// </summary>
        public Unit EnergySystemUnit
        {
            get => energySystemUnit;
            set
            {
                // Notifies on every assignment. The GCV setter writes the backing field directly
                // instead, to avoid a second notification.
                energySystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets energy user unit.
        /// </summary>
        public Unit EnergyUserUnit
        {
            get => energyUserUnit;
            set
            {
                if (energyUserUnit.Equals(value)) return;

                energyUserUnit = value;
                OnEnergyUserUnitChanged();
            }
        }

        #endregion

        #region Mass

        /// <summary>
        ///     Gets all mass units.
        /// </summary>
        public IList<Unit> MassUnits { get; set; }

        /// <summary>
        ///     Gets or sets mass system unit.
        /// </summary>
        public Unit MassSystemUnit
        {
            get => massSystemUnit;
            set
            {
                // The Density setter also writes this backing field directly when it swaps in the
                // rebuilt mass entries.
                massSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets mass user unit.
        /// </summary>
        public Unit MassUserUnit
        {
            get => massUserUnit;
            set
            {
                if (massUserUnit.Equals(value)) return;

                massUserUnit = value;
                OnMassUserUnitChanged();
            }
        }

        #endregion

        #region MassFlow

        /// <summary>
        ///     Gets all massFlow units.
        /// </summary>
        public IList<Unit> MassFlowUnits { get; set; }

        /// <summary>
        ///     Gets or sets massFlow system unit.
        /// </summary>
        public Unit MassFlowSystemUnit
        {
            get => massFlowSystemUnit;
            set
            {
                massFlowSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets massFlow user unit.
        /// </summary>
        public Unit MassFlowUserUnit
        {
            get => massFlowUserUnit;
            set
            {
                // Ignores an equal unit. A unit with the same Name but a different scale, as after
                // a density change, counts as different.
                if (massFlowUserUnit.Equals(value)) return;

                massFlowUserUnit = value;
                OnMassFlowUserUnitChanged();
            }
        }

        #endregion

        #region Volume

        /// <summary>
        ///     Gets all volume units.
        /// </summary>
        public IList<Unit> VolumeUnits { get; set; }

        /// <summary>
        ///     Gets or sets volume system unit.
        /// </summary>
        public Unit VolumeSystemUnit
        {
            get => volumeSystemUnit;
            set
            {
                // Notifies with the name VolumeSystemUnit on every assignment.
                volumeSystemUnit = value;
                Changed();
            }
        }

        /// <summary>
        ///     Gets or sets volume user unit.
        /// </summary>
        public Unit VolumeUserUnit
        {
            get => volumeUserUnit;
            set
            {
                if (volumeUserUnit.Equals(value)) return;

                volumeUserUnit = value;
                OnVolumeUserUnitChanged();
            }
        }

        #endregion

        /// <summary>
        ///     Gets or sets the gross calorific value (GCV) potential of the gas in MJ/m³ at standard conditions.
        /// </summary>
        public double GCV
        {
            get => _gcv;
            set
            {
                // Exact comparison; an unchanged value does no work and raises nothing.
                if (_gcv != value)
                {
                    _gcv = value;

                    // InitEnergyUnits below replaces these two entries along with the rest of the
                    // table, reading the new value through GCV. A GCV of 0 gives infinite scales
                    // from 1 / 0 rather than a zero scale, so the Unit constructor does not throw.
                    ECubicMetersPerHour = new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / _gcv, 0,
                        UnitType.Energy);
                    ECubicMetersPerYear = new Unit("m3y", Messages.Cubic_Meters_per_Year, "m³/y", 8760 / _gcv, 0,
                        UnitType.Energy);

                    InitEnergyUnits();
                    // The selected energy units are struct copies that still hold the old scales,
                    // so they are swapped for the rebuilt entries with the same Name. The user
                    // unit changes only in scale, so no user-unit event fires; only
                    // PropertyChanged named GCV is raised.
                    energySystemUnit = GetUnitFromList(energySystemUnit.Name, EnergyUnits);
                    energyUserUnit = GetUnitFromList(energyUserUnit.Name, EnergyUnits);

                    Changed();
                }
            }
        }

        /// <summary>
        ///     Gets or sets the gas density at standard conditions in kg/m³.
        /// </summary>
        public double Density
        {
            get => _density;
            set
            {
                if (_density != value)
                {
                    _density = value;

                    // InitMassUnits right after rebuilds the whole mass table, replacing this
                    // entry too. With a density of 0, the 1 / _density scales here and in the
                    // mass-flow table become infinite rather than zero, so those rebuilds do not
                    // throw.
                    MCubicMeters = new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / _density, 0,
                        UnitType.Mass);
                    InitMassUnits();

                    MFCubicMetersPerHour = new Unit("m3h", Messages.Cubic_Meters_per_Hour, "m³/h", 1 / _density, 0,
                        UnitType.MassFlow);
                    MFCubicMetersPerYear = new Unit("m3y", Messages.Cubic_Meters_per_Year, "m³/y", 8760 / _density, 0,
                        UnitType.MassFlow);
                    InitMassFlowUnits();
                    // A density of 0 would give the kg and tonne flow entries a zero scale, which
                    // Unit rejects, so the flow table keeps its last scales then.
                    if (_density != 0)
                    {
                        InitFlowUnits();
                    }
                    // Re-selects every density-dependent unit by Name so the chosen copies carry
                    // the new scales. When the flow table was not rebuilt, this simply finds the
                    // same old flow entries again. Only PropertyChanged named Density is raised,
                    // with no user-unit events.
                    massSystemUnit = GetUnitFromList(massSystemUnit.Name, MassUnits);
                    massUserUnit = GetUnitFromList(massUserUnit.Name, MassUnits);
                    massFlowSystemUnit = GetUnitFromList(massFlowSystemUnit.Name, MassFlowUnits);
                    massFlowUserUnit = GetUnitFromList(massFlowUserUnit.Name, MassFlowUnits);
                    flowSystemUnit = GetUnitFromList(flowSystemUnit.Name, FlowUnits);
                    flowUserUnit = GetUnitFromList(flowUserUnit.Name, FlowUnits);

                    Changed();
                }
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        ///     Occurs when a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        #region Events
        /// <summary>
        ///     Occurs when pressure user unit changed.
        /// </summary>
        public static event System.Action PressureUserUnitChanged;

        /// <summary>
        ///     Occurs when velocity user unit changed.
        /// </summary>
        public static event System.Action VelocityUserUnitChanged;

        /// <summary>
        ///     Occurs when volume user unit changed.
        /// </summary>
        public static event System.Action VolumeUserUnitChanged;

        /// <summary>
        ///     Occurs when massFlow user unit changed.
        /// </summary>
        public static event System.Action MassFlowUserUnitChanged;

        /// <summary>
        ///     Occurs when mass user unit changed.
        /// </summary>
        public static event System.Action MassUserUnitChanged;

        /// <summary>
        ///     Occurs when energy user unit changed.
        /// </summary>
        public static event System.Action EnergyUserUnitChanged;

        /// <summary>
        ///     Occurs when flow user unit changed.
        /// </summary>
        public static event System.Action FlowUserUnitChanged;

        /// <summary>
        ///     Occurs when pressureGradient user unit changed.
        /// </summary>
        public static event System.Action PressureGradientUserUnitChanged;

        /// <summary>
        ///     Occurs when diameter user unit changed.
        /// </summary>
        public static event System.Action DiameterUserUnitChanged;

        /// <summary>
        ///     Occurs when length user unit changed.
        /// </summary>
        public static event System.Action LengthUserUnitChanged;

        /// <summary>
        ///     Occurs when temperature user unit changed.
        /// </summary>
        public static event System.Action TemperatureUserUnitChanged;

        /// <summary>
        ///     Occurs when user unit changed changed.
        /// </summary>
        public static event System.Action UserUnitChanged;

        /// <summary>
        /// Shared tail of every user-unit change: the general static event first, then
        /// PropertyChanged on the singleton with the caller's name. That name comes from the user
        /// setter through the per-kind method, so listeners see, for example, PressureUserUnit. The
        /// null-conditional skips the notification while Instance is not yet assigned.
        /// </summary>
        private static void OnUserUnitChanged([CallerMemberName] string name = null)
        {
            UserUnitChanged?.Invoke();
            Instance?.Changed(name);
        }

        /// <summary>
        /// Each per-kind method raises its own static event before the shared ones, so
        /// kind-specific handlers run before UserUnitChanged handlers. These events are static, so
        /// the delegates stay referenced until their subscribers remove them.
        /// </summary>
        private static void OnPressureUserUnitChanged([CallerMemberName] string name = null)
        {
            PressureUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnVelocityUserUnitChanged([CallerMemberName] string name = null)
        {
            VelocityUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnVolumeUserUnitChanged([CallerMemberName] string name = null)
        {
            VolumeUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnMassFlowUserUnitChanged([CallerMemberName] string name = null)
        {
            MassFlowUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnMassUserUnitChanged([CallerMemberName] string name = null)
        {
            MassUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnEnergyUserUnitChanged([CallerMemberName] string name = null)
        {
            EnergyUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnFlowUserUnitChanged([CallerMemberName] string name = null)
        {
            FlowUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnPressureGradientUserUnitChanged([CallerMemberName] string name = null)
        {
            PressureGradientUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnDiameterUserUnitChanged([CallerMemberName] string name = null)
        {
            DiameterUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnLengthUserUnitChanged([CallerMemberName] string name = null)
        {
            LengthUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        private static void OnTemperatureUserUnitChanged([CallerMemberName] string name = null)
        {
            TemperatureUserUnitChanged?.Invoke();
            OnUserUnitChanged(name);
        }

        /// <summary>
        ///     Notifies that some property value was changed.
        /// </summary>
        private void Changed([CallerMemberName] string name = null)
        {
            // Raises PropertyChanged on this instance with the caller's member name, such as GCV
            // or LengthSystemUnit, or with the user-unit property name passed in from
            // OnUserUnitChanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Convert unit value from one unit to another.
        /// </summary>
        /// <param name="from">Unit, from convert.</param>
        /// <param name="to">Unit, to convert.</param>
        /// <param name="value">Unit value, to convert.</param>
        public static double Convert(Unit from, Unit to, double value)
        {
            // Only UnitType is compared, so any two units of the same type convert, whichever
            // table they came from.
            if (from.Type != to.Type)
                throw new System.InvalidOperationException("Conversion between incompatible types.");

            // Identical scale and shift make the formula the identity; returning the value as is
            // avoids the rounding of a divide followed by a multiply.
            if (from.Shift == to.Shift && from.Scale == to.Scale) return value;

            // Moves to the base unit by removing the shift and dividing by the scale, then applies
            // the target's scale and shift. For 300 K to °C: (300 − 273.15) / 1 × 1 + 0 = 26.85.
            // For 150000 Pa to mbar: 150000 / 1 × 0.01 = 1500.
            return (value - from.Shift) / from.Scale * to.Scale + to.Shift;
        }

        /// <summary>
        /// Converts a stored value into the current user unit for its kind, using the selected
        /// system unit as the source.
        /// </summary>
        public double ConvertFromSystem(UnitType type, double value)
        {
            switch (type)
            {
                // Listing default first does not change matching in a C# switch; any type without
                // its own case throws InvalidOperationException.
                default:
                    throw new System.InvalidOperationException("Unit type not supported.");
                case UnitType.Temperature: return Convert(TemperatureSystemUnit, TemperatureUserUnit, value);
                case UnitType.Length: return Convert(LengthSystemUnit, LengthUserUnit, value);
                case UnitType.Diameter: return Convert(DiameterSystemUnit, DiameterUserUnit, value);
                case UnitType.Pressure:
                    // The sentinel is returned as is, so callers can still test the result against
                    // INVALIDPRESSURE in any user unit.
                    return (value != INVALIDPRESSURE) ? Convert(PressureSystemUnit, PressureUserUnit, value) : INVALIDPRESSURE;
                case UnitType.PressureGradient: return (value != INVALIDPRESSUREGRADIENT) ? Convert(PressureGradientSystemUnit, PressureGradientUserUnit, value) : INVALIDPRESSUREGRADIENT;
                case UnitType.Flow: return Convert(FlowSystemUnit, FlowUserUnit, value);
                case UnitType.Velocity: return Convert(VelocitySystemUnit, VelocityUserUnit, value);
                case UnitType.Energy: return Convert(EnergySystemUnit, EnergyUserUnit, value);
                case UnitType.Mass: return Convert(MassSystemUnit, MassUserUnit, value);
                case UnitType.MassFlow: return Convert(MassFlowSystemUnit, MassFlowUserUnit, value);
                case UnitType.Volume: return Convert(VolumeSystemUnit, VolumeUserUnit, value);
            }
        }

        /// <summary>
        /// Adjusts the pressure user unit so a nominal pressure reads between 1 and 999, moving at
        /// most one three-decade step per call. With mbar selected, 5E6 Pa reads 50000 mbar, above
        /// 999, so the unit moves to bar and reads 50. Zero, negative values and INVALIDPRESSURE
        /// fall into the below-1 branch.
        /// </summary>
        public void UpdatePressureUserUnitFromNominalPressure_Pa(double nominalPressure_Pa)
        {
            double pressure = ConvertFromSystem(UnitType.Pressure, nominalPressure_Pa);
            if (pressure > 999)
                //Pressure unit is too small for nominal pressure
            {
                // The setter ignores an unchanged unit, so when no bigger unit exists in the group
                // no events fire, but the debug line is still written.
                PressureUserUnit = GetNextBiggerUnit(PressureUserUnit, 3);
                Log.Debug("Pressure unit increased to {PressureUserUnit}.", PressureUserUnit);
            }
            else if (pressure < 1)
                //Pressure unit is too big for nominal pressure
            {
                // GetNextSmallerUnit returns the current unit when nothing fits, for example for
                // Pa or psi, leaving the reading below 1.
                PressureUserUnit = GetNextSmallerUnit(PressureUserUnit, 3);
                Log.Debug("Pressure unit decreased to {PressureUserUnit}.", PressureUserUnit);
            }
        }

        /// <summary>
        /// Finds the unit 10^steps times larger, in the same table and group as from, whose Scale
        /// lies between from.Scale / (1.1 × 10^steps) and from.Scale / (0.9 × 10^steps). For Pa (1)
        /// with steps 3, the window is about 0.000909 to 0.00111, matching kPa. For mbar (0.01), it
        /// matches bar (0.00001).
        /// </summary>
        public Unit GetNextBiggerUnit(Unit from, int steps)
        {
            double factor = Math.Pow(10, steps);

            // The switch expression picks the table by from.Type and applies the same window
            // filter in each branch; a type not listed throws.
            var nextUnit = from.Type switch
            {
                UnitType.Temperature => TemperatureUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Length => LengthUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Diameter => DiameterUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Pressure => PressureUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.PressureGradient => PressureGradientUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Flow => FlowUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Velocity => VelocityUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Energy => EnergyUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Mass => MassUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.MassFlow => MassFlowUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                UnitType.Volume => VolumeUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale / (1.1 * factor) &&
                    u.Scale < from.Scale / (0.9 * factor)).FirstOrDefault(),
                _ => throw new System.InvalidOperationException("Unit type not supported."),
            };

            // FirstOrDefault yields default(Unit) when nothing matches. Only that value has Scale
            // 0, because the Unit constructor rejects zero, and in that case the input unit is
            // returned unchanged.
            if (nextUnit.Scale != 0)
                return nextUnit;
            else
                return from;
        }

        /// <summary>
        /// Mirror of GetNextBiggerUnit: the match must have a Scale between 0.9 and 1.1 times
        /// from.Scale × 10^steps. For bar (0.00001) with steps 3, the window is 0.009 to 0.011,
        /// giving mbar. For Pa, nothing in group 0 has a scale near 1000, so Pa is kept.
        /// </summary>
        public Unit GetNextSmallerUnit(Unit from, int steps)
        {
            double factor = Math.Pow(10, steps);
            
            var nextUnit = from.Type switch
            {
                UnitType.Temperature => TemperatureUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Length => LengthUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Diameter => DiameterUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Pressure => PressureUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.PressureGradient => PressureGradientUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Flow => FlowUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Velocity => VelocityUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Energy => EnergyUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Mass => MassUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.MassFlow => MassFlowUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                UnitType.Volume => VolumeUnits.Where(u =>
                    u.UnitGroup == from.UnitGroup && u.Scale > from.Scale*(0.9*factor) &&
                    u.Scale < from.Scale*(1.1*factor)).FirstOrDefault(),
                _ => throw new System.InvalidOperationException("Unit type not supported."),
            };

            // Scale 0 means no unit in the window, so the caller keeps its current unit.
            if (nextUnit.Scale != 0)
                return nextUnit;
            else
                return from;
        }

        /// <summary>
        /// Inverse of ConvertFromSystem: converts a value entered in the user unit back to the
        /// system unit, with the same sentinel pass-through and the same exception for unlisted
        /// types. With mbar shown and Pa stored, 1500 mbar becomes 150000 Pa.
        /// </summary>
        public double ConvertToSystem(UnitType type, double value)
        {
            switch (type)
            {
                default:
                    throw new System.InvalidOperationException("Unit type not supported.");
                case UnitType.Temperature: return Convert(TemperatureUserUnit, TemperatureSystemUnit, value);
                case UnitType.Length: return Convert(LengthUserUnit, LengthSystemUnit, value);
                case UnitType.Diameter: return Convert(DiameterUserUnit, DiameterSystemUnit, value);
                case UnitType.Pressure:
                    return (value != INVALIDPRESSURE) ? Convert(PressureUserUnit, PressureSystemUnit, value) : INVALIDPRESSURE;
                case UnitType.PressureGradient: return (value != INVALIDPRESSUREGRADIENT) ? Convert(PressureGradientUserUnit, PressureGradientSystemUnit, value) : INVALIDPRESSUREGRADIENT;
                case UnitType.Flow: return Convert(FlowUserUnit, FlowSystemUnit, value);
                case UnitType.Velocity: return Convert(VelocityUserUnit, VelocitySystemUnit, value);
                case UnitType.Energy: return Convert(EnergyUserUnit, EnergySystemUnit, value);
                case UnitType.Mass: return Convert(MassUserUnit, MassSystemUnit, value);
                case UnitType.MassFlow: return Convert(MassFlowUserUnit, MassFlowSystemUnit, value);
                case UnitType.Volume: return Convert(VolumeUserUnit, VolumeSystemUnit, value);
            }
        }

        /// <summary>
        /// Selects a user unit by Name through the property setters, so the usual events fire when
        /// the unit changes. An unknown name selects the table's first entry. PressureGradient and
        /// any other unlisted type are ignored, since the gradient user unit follows from the
        /// pressure and length user units.
        /// </summary>
        public void SetUserUnitByName(string name, UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.Temperature: TemperatureUserUnit = GetUnitFromList(name, TemperatureUnits); break;
                case UnitType.Length: LengthUserUnit = GetUnitFromList(name, LengthUnits); break;
                case UnitType.Diameter: DiameterUserUnit = GetUnitFromList(name, DiameterUnits); break;
                case UnitType.Pressure: PressureUserUnit = GetUnitFromList(name, PressureUnits); break;
                case UnitType.Flow: FlowUserUnit = GetUnitFromList(name, FlowUnits); break;
                case UnitType.Velocity: VelocityUserUnit = GetUnitFromList(name, VelocityUnits); break;
                case UnitType.Energy: EnergyUserUnit = GetUnitFromList(name, EnergyUnits); break;
                case UnitType.Mass: MassUserUnit = GetUnitFromList(name, MassUnits); break;
                case UnitType.MassFlow: MassFlowUserUnit = GetUnitFromList(name, MassFlowUnits); break;
                case UnitType.Volume: VolumeUserUnit = GetUnitFromList(name, VolumeUnits); break;
            }
        }

        /// <summary>
        /// Looks up a unit by Name within the table for the given type and returns that table's
        /// first entry when the name is absent; only a type with no table throws.
        /// </summary>
        public Unit GetUnitByName(string name, UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.Temperature: return GetUnitFromList(name, TemperatureUnits);
                case UnitType.Length: return GetUnitFromList(name, LengthUnits);
                case UnitType.Diameter: return GetUnitFromList(name, DiameterUnits);
                case UnitType.Pressure: return GetUnitFromList(name, PressureUnits);
                case UnitType.PressureGradient: return GetUnitFromList(name, PressureGradientUnits);
                case UnitType.Flow: return GetUnitFromList(name, FlowUnits);
                case UnitType.Velocity: return GetUnitFromList(name, VelocityUnits);
                case UnitType.Energy: return GetUnitFromList(name, EnergyUnits);
                case UnitType.Mass: return GetUnitFromList(name, MassUnits);
                case UnitType.MassFlow: return GetUnitFromList(name, MassFlowUnits);
                case UnitType.Volume: return GetUnitFromList(name, VolumeUnits);
                default:
                    throw new System.InvalidOperationException("Unit not found!");
            }
        }

        /// <summary>
        /// Linear search by Name using an ordinal, case-insensitive comparison, so "PA" finds Pa. A
        /// missing name returns the first entry instead of failing; a null name never compares
        /// equal to an entry's non-null Name, so it also falls back. An empty sequence would make
        /// First throw InvalidOperationException.
        /// </summary>
        private static Unit GetUnitFromList(string name, IEnumerable<Unit> units)
        {
            foreach (var unit in units)
            {
                if (string.Compare(unit.Name, name, System.StringComparison.OrdinalIgnoreCase) == 0)
                    return unit;
            }

            return units.First();
        }

        #endregion

        #region Subtypes

        /// <summary>
        ///     Unit descriptor.
        /// </summary>
        public struct Unit
        {
            /// <summary>
            ///     Unit abbreviation.
            /// </summary>
            public string Abbreviation;

            /// <summary>
            ///     Name of unit.
            /// </summary>
            public string Name;

            /// <summary>
            /// Display name used by ToString; for several units it comes from the Messages
            /// resources rather than a literal.
            /// </summary>
            public string LocalizedName;

            /// <summary>
            ///     Scale field.
            /// </summary>
            private double _scale;

            /// <summary>
            ///     Scale factor.
            /// </summary>
            public double Scale
            {
                // The readonly getter lets Scale be read on readonly instances without a defensive
                // copy; the setter changes only this copy of the struct.
                readonly get => _scale;
                set => _scale = value;
            }

            /// <summary>
            ///     Shift factor.
            /// </summary>
            public double Shift;

            /// <summary>
            ///     Type of unit.
            /// </summary>
            public UnitType Type;

            /// <summary>
            ///     Group number of unit.
            /// </summary>
            public int UnitGroup;

            /// <summary>
            /// Renders, for example, "Millibar (mbar)" from the localized name and abbreviation.
            /// </summary>
            public override string ToString()
            {
                return $"{LocalizedName} ({Abbreviation})";
            }

            /// <summary>
            ///     Gets short unit description.
            /// </summary>
            public string ShortDescription => Abbreviation;

            /// <summary>
            /// Changes the scale of this struct value only. Copies held in the tables, the named
            /// properties or the selected system and user units keep their old scale.
            /// </summary>
            public void UpdateScale(double scale)
            {
                Scale = scale;
            }

            /// <summary>
            ///     Inits new unit.
            /// </summary>
            /// <param name="name">Unit name.</param>
            /// <param name="localizedName">Localized unit name.</param>
            /// <param name="abbreviation">Unit abbreviation.</param>
            /// <param name="scale">Unit scale.</param>
            /// <param name="shift">Unit shift.</param>
            /// <param name="type">Type of unit.</param>
            /// <param name="unitGroup">Group number of unit of same unit type and scale.</param>
            internal Unit(string name, string localizedName, string abbreviation, double scale, double shift,
                UnitType type, int unitGroup = 0)
            {
                // Convert divides by from.Scale, and GetNextBiggerUnit and GetNextSmallerUnit
                // treat Scale 0 as "no unit found". Rejecting zero here keeps every constructed
                // unit distinguishable from default(Unit).
                if (scale == 0)
                    throw new System.ArgumentException("Scale factor cannot be zero.");

                Name = name;
                LocalizedName = localizedName;
                Abbreviation = abbreviation;
                Scale = scale;
                Shift = shift;
                Type = type;
                UnitGroup = unitGroup;
            }
        }

        #endregion
    }
}
