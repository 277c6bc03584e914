using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Themes.Station;

namespace LordeRel.Themes
{
    /// <summary>
    /// Theme that sizes and colours stations and supplier consumers by absolute capacity, stored in
    /// m3/h and shown in the unit the user chose.
    /// </summary>
    public class StationCapacityTheme : StationContiniousTheme
    {
        // Eenheid tonen in legenda
        public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;

        /// <summary>
        /// Bereken de grootte voor het tekenen op het scherm (zonder scale)
        /// </summary>
        /// <param name="iobj">Huidige object waarvoor de schaal wordt gevraagd</param>
        /// <returns></returns>
        public override double GetSizeScale(IIreneObject iobj)
        {
            switch (iobj)
            {
                case IStation station:
                {
                    // Stations are sized by Qmax and consumers by their current flow, both as
                    // absolute values so feed-in and take-off are measured the same way.
                    return GetScalingGeometry(Math.Abs(station.Qmax_m3h));
                }
                case INodeConsumer supplier:
                {
                    return GetScalingGeometry(Math.Abs(supplier.Q_m3h));
                }
                case IProfileConsumer profileSupplier:
                {
                    return GetScalingGeometry(Math.Abs(profileSupplier.Q_m3h));
                }
                default:
                    // Other objects keep their normal size.
                    return 1;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subGrid"></param>
        /// <param name="numberOfColors"> </param>
        public StationCapacityTheme(ISubGrid subGrid, int numberOfColors)
         : base(subGrid, Resources.TH_NameCapacity, false, numberOfColors)
        {
            if (subGrid != null)
            {
                // The gas heating value and density must be set before converting into energy or
                // mass units, so they are taken from the subgrid first.
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                // Als het onderdeel voor het huidige tekenvenster is, dan de limieten resetten
                ResetLimits();
            }
        }

        /// <summary>
        /// Limieten instellen n.a.v. topologische wijziging (áls het huidige tekenvenster / subnet getoond wordt)
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            // Limits are stored in m3/h; conversion to the user's unit happens only in the legend
            // and labels.
            StationScale.GetStationCapacityLimits(SubGrid, out var min, out var max);
            MinValue = min;
            MaxValue = max;
            // De legendawaarden zijn gelijk aan de heatmapwaarden
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }

        /// <summary>
        /// Kleurenschaal afronden op n cijfers?
        /// </summary>
        public override int ThemeRounding => DecimalPlacesFlow;

        /// <summary>
        /// De minimale schaalwaarde opvragen of instellen n.a.v. "editen" in de legenda.
        /// </summary>
        public override string MinValueLegenda
        {
            get
            {
                // The gas properties are refreshed on every read, because the subgrid's gas may
                // have changed since construction; without a subgrid the previous values are kept.
                _converter.GCV = SubGrid != null ? SubGrid.Gas.Hi : _converter.GCV;
                _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;            
                return GetFormattedValue(UnitsConversion.Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MinValue), ThemeRounding);
            }
            set { if (double.TryParse(value, out double val))
                {
                    _converter.GCV     = SubGrid != null ? SubGrid.Gas.Hi : _converter.GCV;
                    _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
                    // The value typed in is in the user's unit and is converted back to m3/h
                    // before it is stored.
                    MinValue           = UnitsConversion.Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val);
                }
            }
        }

        /// <summary>
        /// De maximale schaalwaarde opvragen of instellen n.a.v. "editen" in de legenda.
        /// </summary>
        public override string MaxValueLegenda
        {
            get
            {
                _converter.GCV     = SubGrid != null ? SubGrid.Gas.Hi : _converter.GCV;
                _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
                return GetFormattedValue(UnitsConversion.Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MaxValue), ThemeRounding);
            }
            set { if (double.TryParse(value, out double val)) 
                {
                    _converter.GCV     = SubGrid != null ? SubGrid.Gas.Hi : _converter.GCV;
                    _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
                    MaxValue = UnitsConversion.Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val); 
                }
            }
        }

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="stationVisual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual, double scale)
        {
            var val = Math.Abs(stationVisual.Station.Qmax_m3h);
            // Colour and size use the same value, and the size scales with the drawing scale.
            stationVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(val), GetScalingGeometry(val) * scale);
        }

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="consumerVisual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            var val = Math.Abs(consumerVisual.Consumer.Q_m3h);
            consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(val), GetScalingGeometry(val) * scale);
        }

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="profileConsumerVisual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            var val = Math.Abs(profileConsumerVisual.ProfileConsumer.Q_m3h);
            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(val), GetScalingGeometry(val) * scale);
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven station.
        /// </summary>
        /// <param name="station">IStation object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        protected sealed override ValueItem GetValueItem(IStation station)
        {
            // Only the density is refreshed here, so an energy-based unit uses whichever heating
            // value was last set.
            _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(station, GetFormattedValue(UnitsConversion.Units.Convert(_converter.CubicMetersPerHour,_converter.FlowUserUnit, Math.Abs(station.Qmax_m3h)), ThemeRounding));
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven consument.
        /// </summary>
        /// <param name="supplier">INodeConsumer object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        protected sealed override ValueItem GetValueItem(INodeConsumer supplier)
        {
            _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(supplier, GetFormattedValue(UnitsConversion.Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(supplier.Q_m3h)), ThemeRounding));
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven profielconsument.
        /// </summary>
        /// <param name="profileSupplier">IProfileConsumer object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier)
        { 
            _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(profileSupplier, GetFormattedValue(UnitsConversion.Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(profileSupplier.Q_m3h)), ThemeRounding));
        }
    }

    /// <summary>
    /// Kleurthema met continue waarden + intern ook de voor de heatmap (soms wijken kleur en grootte-schaal surotch af)
    /// </summary>
    public abstract class StationContiniousTheme : ContiniousTheme
    {
        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected abstract void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual visual, double scale);

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected abstract void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual visual, double scale);

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// Hier: De doorstroom van een station (of verbruik of productie profiel).
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected abstract void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual visual, double scale);

        protected StationContiniousTheme(ISubGrid subGrid, string name, bool calculatedTheme, int numberOfColors, bool reverseColors = false) 
            : base(subGrid, name, calculatedTheme, numberOfColors, ThemeType.Continous, reverseColors)
        {
        }

        /// <summary>
        /// Teken een net-object met kleur en grootte volgens specifieke waarde op de DrawingContext.
        /// </summary>
        /// <typeparam name="T">Type object waarvan het Visual object moet worden getekend</typeparam>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale)
        {
            // Any other visual type is not drawn by this theme.
            switch (visual)
            {
                case StationVisual stationVisual:
                    DrawStation(dc, bitmapLocation, stationVisual, scale);
                    break;
                case ConsumerVisual consumerVisual:
                    DrawConsumer(dc, bitmapLocation, consumerVisual, scale);
                    break;
                case ProfileConsumerVisual profileConsumerVisual:
                    DrawProfileConsumer(dc, bitmapLocation, profileConsumerVisual, scale);
                    break;
            }
        }

        /// <summary>
        /// Verkrijg de ValueItems voor applicatie  
        /// </summary>
        /// <returns></returns>
        public override IList<ValueItem> GetValues()
        {
            var valueItems = new List<ValueItem>();
            // Items that give a null label are left out; the three groups are added in a fixed
            // order, first stations, then suppliers, then profile suppliers.
            if (Stations != null) valueItems.AddRange(Stations.Select(station => new { station, vi = GetValueItem(station) }).Where(a => a.vi != null).Select(a => a.vi));
            if (Suppliers != null) valueItems.AddRange(Suppliers.Select(supplier => new { supplier, vi = GetValueItem(supplier) }).Where(a => a.vi != null).Select(a => a.vi));
            if (ProfileSuppliers != null) valueItems.AddRange(ProfileSuppliers.Select(profileSupplier => new { profileSupplier, vi = GetValueItem(profileSupplier) }).Where(a => a.vi != null).Select(a => a.vi));

            return valueItems;
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven item.
        /// </summary>
        /// <typeparam name="T">Gewenst type (interface) net-object</typeparam>
        /// <param name="item">Net-object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        public override ValueItem GetValueItem<T>(T item)
        {
            // Controleer het soort object
            return item switch
            {
                IStation station                     => GetValueItem(station),
                INodeConsumer supplier               => GetValueItem(supplier),
                IProfileConsumer profileSupplier     => GetValueItem(profileSupplier),
                _ => null
            };
        }

 
        #region Diverse collecties met name voor Themaklasse

        // Juiste lijst van objekten ophalen
        protected IList<IStation> Stations => SubGrid?.Stations;
        /// <summary>
        /// Only consumers marked as supplier are shown; if there is no subgrid the result is null,
        /// which GetValues then skips.
        /// </summary>
        protected IEnumerable<INodeConsumer> Suppliers => SubGrid?.Consumers.Where(c => c.IsSupplier);
        protected IEnumerable<IProfileConsumer> ProfileSuppliers => SubGrid?.ProfileConsumers.Where(p => p.IsSupplier);
        #endregion

        #region Legenda en maplabel text
        /// <summary>
        /// Default labels have empty value text; subclasses override these to show a value.
        /// </summary>
        protected virtual ValueItem GetValueItem(IStation station)
        {
            return StationLabel.GetValueItem(station, "");
        }

        protected virtual ValueItem GetValueItem(INodeConsumer supplier)
        {
            return StationLabel.GetValueItem(supplier, "");
        }

        protected virtual ValueItem GetValueItem(IProfileConsumer profileSupplier)
        {
            return StationLabel.GetValueItem(profileSupplier, "");
        }
        #endregion
    }
}
