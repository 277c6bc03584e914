/*
 * Shared base for location search services. It holds a logger, case-insensitive JSON options and
 * one HttpClientHandler created in the constructor, which derived classes hand to an HttpClient
 * for each request. Subclasses supply the request URI and the lookup itself.
 */
using ZaldeRex;
using Serilog;
using System;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace GalroNo.Utilities
{
    internal abstract class SearchLocationBase
    { 
        /// <summary>
        /// Case-insensitive names let lowercase JSON keys such as "features" bind to the PascalCase
        /// properties of the GeoJson classes.
        /// </summary>
        protected readonly JsonSerializerOptions _options = new()
        {
            PropertyNameCaseInsensitive = true
        };

        protected HttpClientHandler _handler;
        protected ILogger _logger;
        /// <summary>
        /// Coordinate system given to each point returned by a lookup.
        /// </summary>
        protected eCoordinateSystem csToUse;

        public abstract Task<GeoPointD> GetLocationFor(string queryString);

        protected SearchLocationBase(ILogger logger)
        {
            _logger = logger;
            _handler = CreateHttpClientHandler();
        }

        /// <summary>
        /// Sends requests through the system proxy, authenticating with the current user's default
        /// credentials.
        /// </summary>
        protected static HttpClientHandler CreateHttpClientHandler()
            => new HttpClientHandler()
            {
                UseProxy = true,
                UseDefaultCredentials = true,
                DefaultProxyCredentials = CredentialCache.DefaultCredentials
            };

        protected abstract Uri CreateRequest(string queryString);

        /// <summary>
        /// A client built this way owns the handler and disposes it when the client is disposed.
        /// SearchLocationOSM overrides this so the shared handler survives each request.
        /// </summary>
        protected virtual HttpClient GetHttpClient(HttpClientHandler httpClientHandler) 
            => new (httpClientHandler);
    }
}
