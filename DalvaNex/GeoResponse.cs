using System.Collections.Generic;

namespace DalvaNex
{
    /// <summary>
    /// The answer of the geocoding web service that the address search reads (JSON, names as
    /// the service writes them): a status, an error message and the results, each with its
    /// address components and the position of the address.
    /// </summary>
    public class GeoResponse
    {
        public string Status { get; set; }
        public string Error_Message { get; set; }
        public List<GeoResult> Results { get; set; } = new List<GeoResult>();

        public class GeoResult
        {
            public List<AddressComponent> Address_Components { get; set; } = new List<AddressComponent>();
            public GeoGeometry Geometry { get; set; }
        }

        public class AddressComponent
        {
            public string Long_Name { get; set; }
            public string Short_Name { get; set; }
        }

        public class GeoGeometry
        {
            public GeoLocation Location { get; set; }
        }

        public class GeoLocation
        {
            public double Lat { get; set; }
            public double Lng { get; set; }
        }
    }
}
