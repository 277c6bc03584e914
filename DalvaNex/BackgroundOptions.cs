/*
 * Holds the map background choices (map mode, dynamic mode, map provider and map coordinate
 * system) in one shared instance, each stored as an IntSettingsItem whose range spans its enum.
 * The constructor loads the values from the application settings, and the typed properties cast to
 * and from the items' integer values. Update copies the values back into the settings object, Save
 * persists them, and SaveToFile also writes them to an XML file. MapModeChanged is raised only
 * from the MapCS setter, so it fires whenever the coordinate system actually changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace DalvaNex
{
    /// <summary>
    /// BackgroundOptions is the singleton class to control the background (maps and labels)
    /// </summary>
    public class BackgroundOptions
    {
        /// <summary>
        /// Name of the XML file that SaveToFile writes inside the CompanySettings directory.
        /// </summary>
        public const string settingsFileName = "company.background.settings";

        public delegate void BackgroundOptionsChangedHandler();

        /// <summary>
        /// Raised only by OnMapModeChanged, which only the MapCS setter calls.
        /// </summary>
        public event BackgroundOptionsChangedHandler MapModeChanged;

        private DalvaNex.Properties.Settings settings = DalvaNex.Properties.Settings.Default;
        /// <summary>
        /// Field initializers run before this body, so the four settings items already exist when
        /// the stored defaults are assigned to them.
        /// </summary>
        private BackgroundOptions()
        {
            _mapModeSetting.Value = settings.DefaultMapMode;
            _dynamicModeSetting.Value = settings.DefaultDynamicMode;
            _mapProviderSetting.Value = settings.DefaultMapProvider;
            MapCSSetting.Value = settings.DefaultMapCS;
        }

        /// <summary>
        /// Only copies the current values into the in-memory settings object, casting each enum
        /// back to int; nothing is persisted until the settings are saved.
        /// </summary>
        public void Update()
        {
            settings.DefaultMapMode = (int)MapMode;
            settings.DefaultDynamicMode = (int)DynamicMode;
            settings.DefaultMapProvider = (int)MapProvider;
            settings.DefaultMapCS = (int)MapCS;
        }

        public void Save()
        {
            Update();
            settings.Save();
        }

        /// <summary>
        /// Persists the application settings first, then writes the same four values as child
        /// elements of a single Background root element.
        /// </summary>
        public void SaveToFile()
        {
            Update();
            settings.Save();
            try
            {
                // The directory is created on demand so that the file can be opened on first use.
                if (!Directory.Exists(settings.CompanySettings)) Directory.CreateDirectory(settings.CompanySettings);
                String filename = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;

                // A null encoding makes XmlTextWriter write UTF-8.
                XmlTextWriter textWriter = new XmlTextWriter(filename, null);

                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteStartElement("Background");
                _mapModeSetting.WriteXML(textWriter);
                _dynamicModeSetting.WriteXML(textWriter);
                _mapProviderSetting.WriteXML(textWriter);
                MapCSSetting.WriteXML(textWriter);
                textWriter.WriteEndElement();
                textWriter.Close();
            }
            catch (IOException) { }
        }

        /// <summary>
        /// Created once when the class is first used, so every caller shares the same values and
        /// event.
        /// </summary>
        static readonly BackgroundOptions _instance = new BackgroundOptions();
        public static BackgroundOptions Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The allowed range runs from the first to the last value that Enum.GetValues returns for
        /// the mode enum.
        /// </summary>
        private IntSettingsItem _mapModeSetting = new IntSettingsItem()
        {
            Name = "MapMode",
            MinValue = Enum.GetValues(typeof(DynamicMap.eMapModes)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(DynamicMap.eMapModes)).Cast<int>().Last()
        };

        private IntSettingsItem _dynamicModeSetting = new IntSettingsItem()
        {
            Name = "DynamicMode",
            MinValue = Enum.GetValues(typeof(DynamicMap.eDynamicModes)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(DynamicMap.eDynamicModes)).Cast<int>().Last()
        };

        private IntSettingsItem _mapProviderSetting = new IntSettingsItem()
        {
            Name = "MapProvider",
            MinValue = Enum.GetValues(typeof(DynamicMap.eMapProviders)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(DynamicMap.eMapProviders)).Cast<int>().Last()
        };

        /// <summary>
        /// Unlike the other items, this range uses the numeric minimum and maximum of the
        /// coordinate-system values.
        /// </summary>
        public IntSettingsItem MapCSSetting { get; } = new IntSettingsItem()
        {
            Name = "MapCS",
            MinValue = Enum.GetValues(typeof(Conversion.eCoordinateSystem)).Cast<int>().Min(),
            MaxValue = Enum.GetValues(typeof(Conversion.eCoordinateSystem)).Cast<int>().Max()
        };

        public IntSettingsItem MapModeSetting
        {
            get
            {
                return _mapModeSetting;
            }
        }

        public IntSettingsItem DynamicModeSetting
        {
            get
            {
                return _dynamicModeSetting;
            }
        }

        public IntSettingsItem MapProviderSetting
        {
            get
            {
                return _mapProviderSetting;
            }
        }

        public DynamicMap.eMapModes MapMode
        {
            get
            {
                return (DynamicMap.eMapModes)_mapModeSetting.Value;
            }
            set
            {
                if (_mapModeSetting.Value != (int)value)
                {
                    _mapModeSetting.Value = (int)value;
                    // Local GIS is supported only in EPSG3857
                    if (_mapModeSetting.Value == (int)DynamicMap.eMapModes.singleGIS) MapCS = Conversion.eCoordinateSystem.EPSG3857;
                }
            }
        }

        private void OnMapModeChanged()
        {
            if (MapModeChanged != null) MapModeChanged();
        }

        public DynamicMap.eDynamicModes DynamicMode
        {
            get
            {
                return (DynamicMap.eDynamicModes)_dynamicModeSetting.Value;
            }
            set
            {
                if (_dynamicModeSetting.Value != (int)value) _dynamicModeSetting.Value = (int)value;
            }
        }

        public DynamicMap.eMapProviders MapProvider
        {
            get
            {
                return (DynamicMap.eMapProviders)_mapProviderSetting.Value;
            }
            set
            {
                if (_mapProviderSetting.Value != (int)value) _mapProviderSetting.Value = (int)value;
            }
        }

        public Conversion.eCoordinateSystem MapCS
        {
            get
            {
                return (Conversion.eCoordinateSystem)MapCSSetting.Value;
            }
            set
            {
                // Assigning the current value again neither stores anything nor raises the event.
                if (MapCSSetting.Value != (int)value)
                {
                    MapCSSetting.Value = (int)value;
                    OnMapModeChanged();
                }
            }
        }
    }
}
