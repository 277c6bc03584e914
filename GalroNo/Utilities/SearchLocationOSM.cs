/*
 * Looks up a place name on the Nominatim OpenStreetMap search service and returns the first hit as
 * a point. GetLocationFor builds an escaped search URI and sends it through a new HttpClient for
 * each call. That client shares the base class handler and sets a User-Agent made from the
 * assembly version and the company name. The GeoJSON body is deserialized into GeoJsonResponse,
 * and only the first feature's coordinates are used. Any failure is logged and reported as
 * GeoPointD.Invalid instead of an exception.
 */
using ZaldeRex;
using GalroNo.Services;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace GalroNo.Utilities
{
    internal class SearchLocationOSM : SearchLocationBase, ISearchLocation
    {
        protected string searchUrl = "https://nominatim.openstreetmap.org/search?q={0}&format=geojson";
        private readonly string _companyName;

        public SearchLocationOSM(string companyName)
            : base(Serilog.Log.Logger)
        {
            _companyName = companyName;
        }

        public override async Task<GeoPointD> GetLocationFor(string queryString)
        {
            // Disposing this client leaves _handler open, because GetHttpClient passes
            // disposeHandler false, so the next call can reuse it.
            using var client = GetHttpClient(_handler);

            try
            {
                var request = CreateRequest(queryString);

                HttpResponseMessage response = await client.GetAsync(request)
                        .ConfigureAwait(continueOnCapturedContext: false);

                // A non-success status throws HttpRequestException, which the first catch logs.
                response.EnsureSuccessStatusCode();

                var content = await response.Content.ReadAsStringAsync()
                    .ConfigureAwait(continueOnCapturedContext: false);

                // A body without a features array leaves Features null. The Count check then
                // throws, and the general catch returns Invalid.
                GeoJsonResponse geoJson = JsonSerializer.Deserialize<GeoJsonResponse>(content, _options);
                if (geoJson.Features.Count > 0)
                {
                    var coordinates = geoJson.Features[0].Geometry.Coordinates;
                    // GeoJSON positions list longitude before latitude, and they are passed to
                    // GeoPointD in that order.
                    return new GeoPointD(coordinates[0], coordinates[1], csToUse);
                }
                _logger.Error("No Features in rawGeoJson");
                return GeoPointD.Invalid;
            }
            catch (HttpRequestException e)
            {
                _logger.Error(e, "Error in GetLocationFor");
                return GeoPointD.Invalid;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error in GetLocationFor");
                return GeoPointD.Invalid;
            }
        }

        /// <summary>
        /// The query is escaped before formatting, so "Main Street 1" becomes q=Main%20Street%201.
        /// </summary>
        protected override Uri CreateRequest(string queryString)
            => new Uri(String.Format(searchUrl, Uri.EscapeDataString(queryString)));

        protected override HttpClient GetHttpClient(HttpClientHandler httpClientHandler)
        {
            HttpClient client = new HttpClient(httpClientHandler, disposeHandler: false);
            string userAgent = GetUserAgent();
            client.DefaultRequestHeaders.Add("User-Agent", userAgent);
            return client;
        }

        /// <summary>
        /// ToString(3) keeps major.minor.build. The literal is used when the assembly or its
        /// version cannot be read.
        /// </summary>
        private string GetUserAgent()
            => "DalvaNex / " + (System.Reflection.Assembly.GetAssembly(typeof(SearchLocationOSM))
            ?.GetName().Version?.ToString(3) ?? "5.0.7") + " " + _companyName;
    }
}
