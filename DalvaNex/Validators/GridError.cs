/*
 * Holds one validation finding: a severity, a map location and a message. The two-argument
 * constructor sets Location to GeoPointD.Invalid for findings that have no place.
 */
using System.Drawing;
using DalvaNex.GeoObjects;
using DalvaNex.Properties;

namespace DalvaNex.Validators
{
    public class GridError
    {
        public GridError(GridErrorLevel s, GeoPointD p, string m)
        {
            Severity = s; Location = p; Message = m;
        }
        public GridError(GridErrorLevel s, string m)
        {
            Severity = s; Location = GeoPointD.Invalid; Message = m;
        }

        public GridErrorLevel Severity { get; set; }
        public GeoPointD Location { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Builds a new 16x16 Icon on every read, chosen by Severity; any value outside the three
        /// listed levels gets the error icon.
        /// </summary>
        public Icon Icon
        {
            get
            {
                switch (Severity)
                {
                    case GridErrorLevel.Error: return new Icon(Resources.Error, 16, 16);
                    case GridErrorLevel.Warning: return new Icon(Resources.Warning, 16, 16);
                    case GridErrorLevel.Remark: return new Icon(Resources.Information, 16, 16);
                    default: return new Icon(Resources.Error, 16, 16);
                }

            }
        }
    }
}
