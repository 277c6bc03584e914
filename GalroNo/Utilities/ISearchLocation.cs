/*
 * Declares an internal contract that asynchronously turns a query string into a GeoPointD.
 */
using System.Threading.Tasks;
using ZaldeRex;

namespace GalroNo.Utilities;

internal interface ISearchLocation
{
    Task<GeoPointD> GetLocationFor(string queryString);
}
