/*
 * Property-only data holders: GeoGeometry wraps a GeoLocation of decimal Lat and Lng, and
 * GeoAddress holds two name strings and a Types array.
 */
namespace DalvaNex
{
    public class GeoGeometry
    {
        public GeoLocation Location { get; set; }
    }

    public class GeoAddress
    {
        public string Long_Name { get; set; }
        public string Short_Name { get; set; }
        public string[] Types { get; set; }

    }


    public class GeoLocation
    {
        public decimal Lat { get; set; }
        public decimal Lng { get; set; }

    }
}
