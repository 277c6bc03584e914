using ZaldeRex.CML;
using ZaldeRex.Model;
using System;

namespace ZaldeRex
{
    /// <summary>
    /// Builder für die SubGrid-Klasse
    /// </summary>
    public sealed class SubGridBuilder
    {
        private readonly SubGrid _instance;
        
        public SubGridBuilder()
        {
            _instance = new SubGrid();
        }

        /// <summary>
        /// Standardwerte setzen
        /// </summary>
        public SubGridBuilder UseDefaults()
        {
             // Defaults overwrite everything set before, so call UseDefaults before the With
             // methods.
             _instance.Info = string.Empty;
             // The empty bounds use EPSG:3857 (Web Mercator) coordinates.
             _instance.Bounds = GeoRectangleD.CreateEmptyRect(eCoordinateSystem.EPSG3857);
            _instance.Gas = new GasBuilder().UseDefaultGas().Build();
            _instance.Climate = new ClimateDataTypeBuilder().UseDefaults().Build();
            // Zero leaves the CML pressure and flow limits unset in the defaults.
            _instance.CMLpmin_Pa = 0d;
            _instance.CMLpminmin_Pa = 0d;
            _instance.CMLfmin = 0d;
            // Nominal pressure defaults to twice the low pressure value, with the minimum at the
            // low pressure itself, so nominal stays above minimum.
            _instance.NominalPressure_Pa = 2d * CML.CML.LowPressure_Pa;
            _instance.MinimalPressure_Pa = CML.CML.LowPressure_Pa;
            _instance.NomPresId = "Default";
            _instance.Municipality = "Default";
            _instance.Color = new IreneColorBuilder().UseOrange().Build();
            // Local time of building, not UTC.
            _instance.Timestamp = DateTime.Now;
            // A single family and one material both with Idx 1, so pipes have a material to point
            // to in a fresh network.
            var family = new MaterialFamily()
            {
                Idx = 1,
                Name = "Default"
            };
            // Add appends; calling UseDefaults twice leaves duplicate entries with Idx 1.
            _instance.Families.Add(family);
            // Diameter and roughness are both 0.101 m; the material is added to Materials and
            // refers to the family added just before.
            _instance.Materials.Add(
                new MaterialDiameter()
                {
                    Idx = 1,
                    Name = "Default 101",
                    Family = family,
                    Diameter_m = 0.101,
                    Roughness_m = 0.101
                });
            return this;
        }

        /// <summary>
        /// Infotext
        /// </summary>
        /// <param name="info">Infotext des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithInfo(string info)
        {
            // The With methods take values as given; null or out-of-range values are not rejected
            // here.
            _instance.Info = info;
            return this;
        }

        /// <summary>
        /// Setze Geogebiet des Netzes
        /// </summary>
        /// <param name="bounds">Geogebiet des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithBounds(GeoRectangleD bounds)
        {
            _instance.Bounds = bounds;
            return this;
        }

        /// <summary>
        /// Setze Gas des Netzes
        /// </summary>
        /// <param name="gas">Gas des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithGas(IGas gas)
        {
            _instance.Gas = gas;
            return this;
        }

        /// <summary>
        /// Setze Klima des Netzes
        /// </summary>
        /// <param name="climate">Klima des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithClimate(IClimateDataType climate)
        {
            _instance.Climate = climate;
            return this;
        }

        /// <summary>
        /// Setze CML Druck des Netzes
        /// </summary>
        /// <param name="cmlpminPa">CML Druck des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithCMLpmin_Pa(double cmlpminPa)
        {
            _instance.CMLpmin_Pa = cmlpminPa;
            return this;
        }

        /// <summary>
        /// Setze CML minimaler Druck des Netzes
        /// </summary>
        /// <param name="cmlpminminPa">CML Druck des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithCMLpminmin_Pa(double cmlpminminPa)
        {
            _instance.CMLpminmin_Pa = cmlpminminPa;
            return this;
        }

        /// <summary>
        /// Setze CML mindest Strömumgsgeschwindigkeit des Netzes
        /// </summary>
        /// <param name="cmlfmin">CML mindest Strömumgsgeschwindigkeit des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithCMLfmin(double cmlfmin)
        {
            _instance.CMLfmin = cmlfmin;
            return this;
        }

        /// <summary>
        /// Setze maximalen Druck des Netzes
        /// </summary>
        /// <param name="nominalPressurePa">Nomineller Druck des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithNominalPressure_Pa(double nominalPressurePa)
        {
            // Nothing here keeps the nominal pressure above the minimal pressure; both setters are
            // independent.
            _instance.NominalPressure_Pa = nominalPressurePa;
            return this;
        }

        /// <summary>
        /// Setze minimalen Druck des Netzes
        /// </summary>
        /// <param name="minimalPressurePa">Nomineller Druck des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithMinimalPressure_Pa(double minimalPressurePa)
        {
            _instance.MinimalPressure_Pa = minimalPressurePa;
            return this;
        }

        /// <summary>
        /// Setze Allgemeine Bezeichnung des Netzes
        /// </summary>
        /// <param name="nomPresId">Allgemeine Bezeichnung des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithNomPresId(string nomPresId)
        {
            _instance.NomPresId = nomPresId;
            return this;
        }

        /// <summary>
        /// Setze Namen der Gemeinde des Netzes
        /// </summary>
        /// <param name="municipality">Namen der Gemeinde des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithMunicipality(string municipality)
        {
            _instance.Municipality = municipality;
            return this;
        }

        /// <summary>
        /// Setze Netzefarbe
        /// </summary>
        /// <param name="color">Netzefarbe</param>
        /// <returns></returns>
        public SubGridBuilder WithColor(IreneColor color)
        {
            _instance.Color = color;
            return this;
        }

        /// <summary>
        /// Setze Zeitstempel des Netzes
        /// </summary>
        /// <param name="timestamp">Zeitstempel des Netzes</param>
        /// <returns></returns>
        public SubGridBuilder WithTimestamp(DateTime timestamp)
        {
            _instance.Timestamp = timestamp;
            return this;
        }

        /// <summary>
        /// Gibt eine <see cref="SubGrid"/> instance zurück über den diese <see cref="SubGridBuilder"/> instance verfügt.
        /// </summary>
        /// <returns>Eine <see cref="SubGrid"/> instance.</returns>
        public SubGrid Build() => _instance;
    }
}
