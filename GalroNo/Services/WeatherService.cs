/*
 * Fetches current weather from OpenWeather, either by a city name in the Netherlands or by a point
 * converted to WGS84, and deserializes the JSON body case-insensitively into an
 * OpenWeatherResponse. Both overloads create an HttpClient per call and use a key read once from
 * an environment variable. On HttpRequestException the error is logged and a response with only
 * fixed Main temperatures is returned.
 */
using System.Net.Http;
using System.Text.Json;
using ZaldeRex;
using irenewpf.Services;

namespace GalroNo.Services;

public static class WeatherService
{
	private static readonly string? API_KEY = Environment.GetEnvironmentVariable("OPENWEATHER_API");

	public static async Task<OpenWeatherResponse?> GetWeatherAsync(string city)
	{
		using (var client = new HttpClient())
		{
			try
			{
				// The ",nl" suffix limits the city query to the Netherlands country code.
				var endpoint =
					new Uri("http://api.openweathermap.org/data/2.5/weather?q=" + city + ",nl&APPID=" + API_KEY);
				var result = await client.GetAsync(endpoint).ConfigureAwait(false);
				// Non-success status codes throw HttpRequestException here, which the catch below
				// turns into the fixed response.
				result.EnsureSuccessStatusCode();

				var json = await result.Content.ReadAsStringAsync().ConfigureAwait(false);

				JsonSerializerOptions jsonOptions = new JsonSerializerOptions()
				{
					PropertyNameCaseInsensitive = true,
				};
				var response = JsonSerializer.Deserialize<OpenWeatherResponse>(json, jsonOptions);

				return response;
			}
			catch (HttpRequestException ex)
			{
				Serilog.Log.Error(ex, "Error getting weather from OpenWeather");
				return new OpenWeatherResponse()
				{
					Main = new Main()
					{
						Temp = -12,
						Temp_max = -12,
						Temp_min = -12
					}
				};
			}
		}
	}
	
	public static async Task<OpenWeatherResponse?> GetWeatherAsync(GeoPointD geoPoint)
	{
		// The API takes latitude and longitude, so the point is converted first. Y is sent as lat
		// and X as lon.
		var pointWGS84 = geoPoint.ToCS(eCoordinateSystem.WGS84);
		using (var client = new HttpClient())
		{
			try
			{
				client.BaseAddress = new Uri("http://api.openweathermap.org");
				// Invariant formatting keeps a decimal point in the coordinates whatever the
				// current culture, e.g. 52.1 rather than 52,1.
				var result = await client.GetAsync(FormattableString.Invariant(
					$"data/2.5/weather?lat={pointWGS84.Y}&lon={pointWGS84.X}&APPID={API_KEY}")).ConfigureAwait(false);
				result.EnsureSuccessStatusCode();

				var json = await result.Content.ReadAsStringAsync().ConfigureAwait(false);

				JsonSerializerOptions jsonOptions = new JsonSerializerOptions()
				{
					PropertyNameCaseInsensitive = true,
				};
				var response = JsonSerializer.Deserialize<OpenWeatherResponse>(json, jsonOptions);

				return response;
			}
			catch (HttpRequestException ex)
			{
				Serilog.Log.Error(ex, "Error getting weather from OpenWeather");
				return new OpenWeatherResponse()
				{
					Main = new Main()
					{
						Temp = -12,
						Temp_max = -12,
						Temp_min = -12
					}
				};
			}
		}
	}
}
