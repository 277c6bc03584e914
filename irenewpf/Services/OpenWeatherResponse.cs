/*
 * Plain data classes that System.Text.Json fills from an OpenWeather current-weather reply;
 * because deserialization is case-insensitive, Temp_min matches a temp_min key and Name matches
 * name.
 */
using System.Collections.Generic;

namespace irenewpf.Services
{
    public class OpenWeatherResponse
    {
        public string Name {get; set;}
        public IEnumerable<WeatherDescription> Weather {get; set;}
        public Main Main {get; set;}
        
    }

    public class WeatherDescription
    {
        public string Main {get; set;}
        public string Description {get; set;}
    }

    public class Main
    {
        public double Temp {get; set;}
        public double Temp_min {get; set;}
        public double Temp_max {get; set;}
    }
}
