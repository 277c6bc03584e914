/*
 * Builds an ICapacityOptions by changing a single CapacityOptions object created in the
 * constructor. Each preset or With call sets properties on that object and returns the builder, so
 * calls can be chained. Build hands back the object itself. Build called twice therefore yields
 * one shared object, and a With call made after Build changes options already handed out. Later
 * calls win, so a preset such as UseDefaults must come before any With calls or it overwrites
 * them.
 */
using ZaldeRex.Model.GeoObjects;
using ZaldeRex.Model.PhysicalObjects;
using System;

namespace ZaldeRex
{
    public sealed class CapacityOptionsBuilder
    {
        /// <summary>
        /// The single object every call writes to; readonly fixes the reference, not the values
        /// inside it.
        /// </summary>
        private readonly CapacityOptions _instance;

        public CapacityOptionsBuilder()
        {
            // A fresh CapacityOptions already holds field initializer values equal to what
            // UseDefaults writes, so a builder used without a preset still produces those values.
            _instance = new CapacityOptions();
        }

        // Method to use default values
        public CapacityOptionsBuilder UseDefaults()
        {
            _instance.UseAllSubgrids = true;
            _instance.UseHeight = false;
            _instance.RefHeight_m = 0;
            _instance.UseRegulators = false;
            _instance.UseStationLimits = false;
            _instance.UseProjected = false;
            _instance.UseExternalDemand = false;
            _instance.UseExternalPressure = false;
            _instance.DayTemperature_Celsius = -12;
            _instance.GasTemperature_Celsius = 10;
            // A new default gas is built on each call, so every preset call replaces the gas
            // object instead of reusing the one set before.
            _instance.DefaultGas = new GasBuilder()
                .UseDefaultGas()
                .Build();
            _instance.Accuracy = 0.01;
            _instance.ProfileTolerance_m = 40;
            _instance.ConnectivityTolerance_m = 0.1;
            _instance.CS = eCoordinateSystem.EPSG28992;
            _instance.DateTime = DateTime.MinValue;

            return this;
        }

        /// <summary>
        /// Writes the same values as UseDefaults except the coordinate system, which becomes
        /// EPSG3857 instead of EPSG28992.
        /// </summary>
        public CapacityOptionsBuilder UseOldDefaults()
        {
            _instance.UseAllSubgrids = true;
            _instance.UseHeight = false;
            _instance.RefHeight_m = 0;
            _instance.UseRegulators = false;
            _instance.UseStationLimits = false;
            _instance.UseProjected = false;
            _instance.UseExternalDemand = false;
            _instance.UseExternalPressure = false;
            _instance.DayTemperature_Celsius = -12;
            _instance.GasTemperature_Celsius = 10;
            _instance.DefaultGas = new GasBuilder()
                .UseDefaultGas()
                .Build();
            _instance.Accuracy = 0.01;
            _instance.ProfileTolerance_m = 40;
            _instance.ConnectivityTolerance_m = 0.1;
            _instance.CS = eCoordinateSystem.EPSG3857;
            _instance.DateTime = DateTime.MinValue;

            return this;
        }

        public CapacityOptionsBuilder WithUseAllSubgrids(bool value)
        {
            _instance.UseAllSubgrids = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseHeight(bool value)
        {
            _instance.UseHeight = value;
            return this;
        }

        public CapacityOptionsBuilder WithRefHeight_m(double value)
        {
            _instance.RefHeight_m = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseRegulators(bool value)
        {
            _instance.UseRegulators = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseStationLimits(bool value)
        {
            _instance.UseStationLimits = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseProjected(bool value)
        {
            _instance.UseProjected = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseExternalDemand(bool value)
        {
            _instance.UseExternalDemand = value;
            return this;
        }

        public CapacityOptionsBuilder WithUseExternalPressure(bool value)
        {
            _instance.UseExternalPressure = value;
            return this;
        }

        public CapacityOptionsBuilder WithDayTemperature_Celsius(double value)
        {
            _instance.DayTemperature_Celsius = value;
            return this;
        }

        public CapacityOptionsBuilder WithGasTemperature_Celsius(double value)
        {
            _instance.GasTemperature_Celsius = value;
            return this;
        }

        public CapacityOptionsBuilder WithDefaultGas(IGas value)
        {
            // Nothing here copies or checks the gas before it reaches the property setter, so the
            // options refer to the object the caller passed.
            _instance.DefaultGas = value;
            return this;
        }

        public CapacityOptionsBuilder WithAccuracy(double value)
        {
            _instance.Accuracy = value;
            return this;
        }

        public CapacityOptionsBuilder WithProfileTolerance_m(double value)
        {
            _instance.ProfileTolerance_m = value;
            return this;
        }

        public CapacityOptionsBuilder WithConnectivityTolerance_m(double value)
        {
            _instance.ConnectivityTolerance_m = value;
            return this;
        }

        public CapacityOptionsBuilder WithCS(eCoordinateSystem value)
        {
            _instance.CS = value;
            return this;
        }

        public CapacityOptionsBuilder WithDateTime(DateTime value)
        {
            _instance.DateTime = value;
            return this;
        }

        public ICapacityOptions Build()
        {
            // Returns the builder's own instance, not a copy, so it stays linked to this builder.
            return _instance;
        }
    }
}
