/*
 * Fetches current weather from OpenWeather, either by city name within country "nl" or by a point
 * converted to WGS84. Both overloads deserialize the JSON into OpenWeatherResponse. The API key is
 * read once, from OPENWEATHER_API, when the class is first used. An HttpRequestException is logged
 * and replaced by a fallback response with all three temperatures set to -12.0. Any other
 * exception, such as a JSON parse error, reaches the caller.
 */
using ZaldeRex;
using NLog;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace irenewpf.Services
{
    public static class WeatherService
    {
        private static readonly string API_KEY = Environment.GetEnvironmentVariable("OPENWEATHER_API");

        public static async Task<OpenWeatherResponse> GetWeatherAsync(string city)
        {
            using (HttpClient client = new HttpClient())
            {
                Logger log = LogManager.GetCurrentClassLogger();
                try
                {
                    // The city is placed in the q parameter followed by ",nl", which limits the
                    // search to that country code.
                    Uri uri = new Uri($"http://api.openweathermap.org/data/2.5/weather?q={city},nl&APPID={API_KEY}");

                    using (HttpResponseMessage response = await client.GetAsync(uri).ConfigureAwait(false))
                    {
                        // A non-2xx status throws HttpRequestException. The catch below then
                        // returns the fallback instead of a parsed reply.
                        response.EnsureSuccessStatusCode();
                        string strData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // Case-insensitive matching lets lowercase JSON keys such as name, weather
                        // and main bind to the PascalCase properties.
                        JsonSerializerOptions options = new JsonSerializerOptions {PropertyNameCaseInsensitive = true};
                        return JsonSerializer.Deserialize<OpenWeatherResponse>(strData, options);
                    }
                }
                catch (HttpRequestException ex)
                {
                    log.Error(ex, "Error getting weather from OpenWeather");
                    // The fallback leaves Name and Weather null, so callers reading them must
                    // allow for that.
                    OpenWeatherResponse options = new OpenWeatherResponse {Main = new Main {Temp = -12.0, Temp_max = -12.0, Temp_min = -12.0}};
                    return options;
                }
            }
        }

        public static async Task<OpenWeatherResponse> GetWeatherAsync(GeoPointD geoPoint)
        {
            // After conversion, Y is sent as lat and X as lon.
            GeoPointD wgsPoint = geoPoint.ToCS(eCoordinateSystem.WGS84);

            using (HttpClient client = new HttpClient())
            {
                Logger log = LogManager.GetCurrentClassLogger();

                try
                {
                    client.BaseAddress = new Uri("http://api.openweathermap.org");

                    // Invariant formatting keeps the decimal point as '.' whatever the current
                    // culture, so 52.1 is never sent as 52,1.
                    using (HttpResponseMessage response = await client.GetAsync(FormattableString.Invariant($"data/2.5/weather?lat={wgsPoint.Y}&lon={wgsPoint.X}&APPID={API_KEY}")).ConfigureAwait(false))
                    {
                        response.EnsureSuccessStatusCode();
                        string strData = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        JsonSerializerOptions options = new JsonSerializerOptions {PropertyNameCaseInsensitive = true};
                        return JsonSerializer.Deserialize<OpenWeatherResponse>(strData, options);
                    }
                }
                catch (HttpRequestException ex)
                {
                    log.Error(ex, "Error getting weather from OpenWeather");
                    OpenWeatherResponse options = new OpenWeatherResponse {Main = new Main {Temp = -12.0, Temp_max = -12.0, Temp_min = -12.0}};
                    return options;
                }
            }
        }
    }
}
