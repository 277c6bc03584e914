/*
 * Pairs a geographic location with an action descriptor as one value.
 */
using System.Windows;

using ZaldeRex;
using ZaldeRex.Enums;

using LordeRel.Utilities;

namespace LordeRel.Layers
{
    struct CheckIfAllreadyExists
    {
        public GeoPointD Location;
        public eActionDescriptor ActionDescriptor;
    }
}
