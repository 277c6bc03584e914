/*
 * Shared base for themes that draw station-type objects: stations, consumers flagged as suppliers,
 * and profile consumers flagged as suppliers. The generic Draw and GetValueItem entry points look
 * at the runtime type and hand off to per-type methods, which subclasses override to add colour
 * and value text. GetValues walks the same three collections taken from the subgrid to build the
 * label list. When there is no subgrid, all three collections are null and GetValues returns an
 * empty list.
 */
using LordeRel.Themes.Station;
using LordeRel.Visuals;
using ZaldeRex;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace LordeRel.Themes
{
    public abstract class StationFixedTheme : FixedTheme
    {
        protected StationFixedTheme(ISubGrid subGrid, string name, bool calculatedTheme, int numberOfColors = 17, bool reverseColors = false) 
        : base(subGrid, name, calculatedTheme, numberOfColors, reverseColors)
        {

        }

        protected abstract void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual visual, double scale);
        protected abstract void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual visual, double scale);
        protected abstract void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual visual, double scale);

        /// <summary>
        /// Visuals of any type other than the three handled here are silently left undrawn.
        /// </summary>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale)
        {
            switch (visual)
            {
                case StationVisual sv: this.DrawStation(dc, bitmapLocation, sv, scale); break;
                case ConsumerVisual cv: this.DrawConsumer(dc, bitmapLocation, cv, scale); break;
                case ProfileConsumerVisual pcv: this.DrawProfileConsumer(dc, bitmapLocation, pcv, scale); break;
            }
        }

        public override IList<ValueItem> GetValues()
        {
            var valueItems = new List<ValueItem>();

            // Each source is skipped when the subgrid is absent. Items whose value item comes back
            // null are left out of the result.
            if (this.Stations != null)
            {
                valueItems.AddRange(this.Stations.Select(station => new { station, vi = this.GetValueItem(station) }).Where(a => a.vi != null).Select(a => a.vi));
            }

            if (this.Suppliers != null)
            {
                valueItems.AddRange(this.Suppliers.Select(supplier => new { supplier, vi = this.GetValueItem(supplier) }).Where(a => a.vi != null).Select(a => a.vi));
            }

            if (this.ProfileSuppliers != null)
            {
                valueItems.AddRange(this.ProfileSuppliers.Select(profileSupplier => new { profileSupplier, vi = this.GetValueItem(profileSupplier) }).Where(a => a.vi != null).Select(a => a.vi));
            }

            return valueItems;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            // Cases are tested in order, so an object matching more than one interface is handled
            // as the first one that matches. Unsupported types yield null.
            switch (item)
            {
                case IStation s:
                    return GetValueItem(s);
                case INodeConsumer i:
                    return GetValueItem(i);
                case IProfileConsumer p:
                    return GetValueItem(p);
            }
            return null;
        }

        protected IList<IStation> Stations => this.SubGrid?.Stations;

        /// <summary>
        /// Only consumers with IsSupplier set are included. The property is null when there is no
        /// subgrid.
        /// </summary>
        protected IEnumerable<INodeConsumer> Suppliers => SubGrid?.Consumers.Where(c => c.IsSupplier);

        protected IEnumerable<IProfileConsumer> ProfileSuppliers => SubGrid?.ProfileConsumers.Where(p => p.IsSupplier);

        /// <summary>
        /// The default label carries an empty value text. Subclasses override these three methods
        /// to supply a formatted value.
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
    }
}
