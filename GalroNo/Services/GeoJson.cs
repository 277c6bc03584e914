/*
 * Plain data classes that a geocoding search reply is deserialized into. A GeoJsonResponse holds a
 * list of Feature objects, and each Feature carries descriptive Properties, a bounding box and a
 * Geometry. SearchLocationOSM reads only the coordinates of the first feature.
 */
using System;
using System.Collections.Generic;

namespace GalroNo.Services
{
    public class Feature
    {
        public string Type { get; set; }
        public Properties Properties { get; set; }
        public List<double> Bbox { get; set; }
        public Geometry Geometry { get; set; }
    }

    public class Geometry
    {
        public string Type { get; set; }
        /// <summary>
        /// In GeoJSON position order: longitude at index 0, then latitude at index 1, which is how
        /// SearchLocationOSM reads them.
        /// </summary>
        public List<double> Coordinates { get; set; }
    }

    public class Properties
    {
        public long Place_id { get; set; }
        public string Osm_type { get; set; }
        public long Osm_id { get; set; }
        public int Place_rank { get; set; }
        public string Category { get; set; }
        public string Type { get; set; }
        public double Importance { get; set; }
        public string Addresstype { get; set; }
        public string Name { get; set; }
        public string Display_name { get; set; }
    }

    public class GeoJsonResponse
    {
        public string Type { get; set; }
        public string Licence { get; set; }
        public List<Feature> Features { get; set; }
    }
}
