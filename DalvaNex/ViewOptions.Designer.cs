using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace DalvaNex
{
    /// <summary>
    /// Class holds information about displayed units
    /// </summary>
    public sealed class ViewOptions
    {
        /// <summary>
        /// settings file name
        /// </summary>
        public const string settingsFileName = "company.settings";
        /// <summary>
        /// Contains all default about configuration of IRENE is stored.
        /// </summary>
        DalvaNex.Properties.Settings settings = DalvaNex.Properties.Settings.Default;
        /// <summary>
        /// Return length unit as string
        /// </summary>
        public string UnitLength
        {
            get { return Length.UnitString(LengthUnits); }
        }

        IntSettingsItem lengthUnitsSettings = new IntSettingsItem()
        {
            Name = "LengthUnit",
            MinValue = Enum.GetValues(typeof(Length.eLengthUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Length.eLengthUnit)).Cast<int>().Last()
        };
        /// <summary>
        /// Return length unit
        /// </summary>
        public IntSettingsItem LengthUnitsSettings
        {
            get { return lengthUnitsSettings; }
        }
        /// <summary>
        /// Get or set the unit to use for all lengths
        /// </summary>
        public Length.eLengthUnit LengthUnits
        {
            get
            {
                return (Length.eLengthUnit)lengthUnitsSettings.Value;
            }
            set
            {
                lengthUnitsSettings.Value = (int)value;
            }
        }

        IntSettingsItem diameterUnitsSettings = new IntSettingsItem()
        {
            Name = "DiameterUnit",
            MinValue = Enum.GetValues(typeof(Length.eLengthUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Length.eLengthUnit)).Cast<int>().Last()
        };

        /// <summary>
        /// Return length unit as string
        /// </summary>
        public string UnitDiameter
        {
            get { return Length.UnitString(DiameterUnits); }
        }
        /// <summary>
        /// Return diameter units
        /// </summary>
        public IntSettingsItem DiameterUnitsSettings
        {
            get { return diameterUnitsSettings; }
        }
        /// <summary>
        /// Get or set the unit to use for all diameters
        /// </summary>
        public Length.eLengthUnit DiameterUnits
        {
            get
            {
                return (Length.eLengthUnit)diameterUnitsSettings.Value;
            }
            set
            {
                diameterUnitsSettings.Value = (int)value;
            }
        }

        IntSettingsItem speedUnitsSettings = new IntSettingsItem()
        {
            Name = "SpeedUnit",
            MinValue = Enum.GetValues(typeof(Velocity.eVelocityUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Velocity.eVelocityUnit)).Cast<int>().Last()
        };

        /// <summary>
        /// Return velocity unit as string
        /// </summary>
        public string UnitSpeed
        {
            get { return Velocity.UnitString(SpeedUnits); }
        }
        /// <summary>
        /// Return speed units
        /// </summary>
        public IntSettingsItem SpeedUnitsSettings
        {
            get { return speedUnitsSettings; }
        }
        /// <summary>
        /// Get or set the unit to use when displaying speeds
        /// </summary>
        public Velocity.eVelocityUnit SpeedUnits
        {
            get
            {
                return (Velocity.eVelocityUnit)speedUnitsSettings.Value;
            }
            set
            {
                speedUnitsSettings.Value = (int)value;
            }
        }
        IntSettingsItem flowUnitsSettings = new IntSettingsItem()
        {
            Name = "FlowUnit",
            MinValue = Enum.GetValues(typeof(Flow.eFlowUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Flow.eFlowUnit)).Cast<int>().Last()
        };

        /// <summary>
        /// Return flow unit as string
        /// </summary>
        public string UnitFlow
        {
            get { return Flow.UnitString(FlowUnits); }
        }
        /// <summary>
        /// Return flow units
        /// </summary>
        public IntSettingsItem FlowUnitsSettings
        {
            get { return flowUnitsSettings; }
        }
        /// <summary>
        /// Get or set the unit to use when displaying flows
        /// </summary>
        public Flow.eFlowUnit FlowUnits
        {
            get
            {
                return (Flow.eFlowUnit)flowUnitsSettings.Value;
            }
            set
            {
                flowUnitsSettings.Value = (int)value;
            }
        }

        IntSettingsItem pressureUnitsSettings = new IntSettingsItem()
        {
            Name = "PressureUnit",
            MinValue = Enum.GetValues(typeof(Pressure.ePressureUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Pressure.ePressureUnit)).Cast<int>().Last()
        };
        /// <summary>
        /// Return pressure unit as string
        /// </summary>
        public string UnitPressure
        {
            get
            {
                return Pressure.UnitString(PressureUnits);
            }
        }
        /// <summary>
        /// Return pressure units
        /// </summary>
        public IntSettingsItem PressureUnitsSettings
        {
            get { return pressureUnitsSettings; }
        }
        /// <summary>
        /// Get or set the unit to use for all pressures
        /// </summary>
        public Pressure.ePressureUnit PressureUnits
        {
            get
            {
                return (Pressure.ePressureUnit)pressureUnitsSettings.Value;
            }
            set
            {
                pressureUnitsSettings.Value = (int)value;
            }
        }

        IntSettingsItem temperatureUnitsSettings = new IntSettingsItem()
        {
            Name = "eTemperatureUnit",
            MinValue = Enum.GetValues(typeof(Temperature.eTemperatureUnit)).Cast<int>().First(),
            MaxValue = Enum.GetValues(typeof(Temperature.eTemperatureUnit)).Cast<int>().Last(),
            Value = Properties.Settings.Default.DefaultTemperatureUnit
        };

        /// <summary>
        /// Return temperature unit
        /// </summary>
        public IntSettingsItem TemperatureUnitsSettings
        {
            get { return temperatureUnitsSettings; }
        }

        /// <summary>
        /// Get the unit to use when displaying temperatures
        /// </summary>
        public string UnitTemperature
        {
            get { return Temperature.UnitString(TemperatureUnits); }
        }
        /// <summary>
        /// Get the unit to use when displaying temperatures
        /// </summary>
        public Temperature.eTemperatureUnit TemperatureUnits
        {
            get
            {
                return (Temperature.eTemperatureUnit)temperatureUnitsSettings.Value;
            }
            set
            {
                temperatureUnitsSettings.Value = (int)value;
            }
        }

        IntSettingsItem decimalSettings = new IntSettingsItem()
        {
            Name = "DecimalPlaces",
            MinValue = 0,
            MaxValue = 15,
        };

        /// <summary>
        /// Decimal settings
        /// </summary>
        public IntSettingsItem DecimalSettings
        {
            get { return decimalSettings; }
        }

        /// <summary>
        /// Gets or sets the number of decimal places to use when formatting numbers
        /// </summary>
        public int Decimals
        {
            get { return decimalSettings.Value; }
            set { decimalSettings.Value = value; }
        }

        /// <summary>
        /// Singleton
        /// </summary>
        private static readonly ViewOptions _instance = new ViewOptions();

        private ViewOptions()
        {
            lengthUnitsSettings.Value = settings.DefaultLengthUnit;
            diameterUnitsSettings.Value = settings.DefaultDiameterUnit;
            speedUnitsSettings.Value = settings.DefaultSpeedUnit;
            flowUnitsSettings.Value = settings.DefaultFlowUnit;
            pressureUnitsSettings.Value = settings.DefaultPressureUnit;
            temperatureUnitsSettings.Value = settings.DefaultTemperatureUnit;
            decimalSettings.Value = settings.DefaultDecimalPlaces;
            ReadFromFile();
        }
        /// <summary>
        /// Method refreshes all options
        /// </summary>
        public void Update()
        {
            settings.DefaultLengthUnit = (int)LengthUnits;
            settings.DefaultDiameterUnit = (int)DiameterUnits;
            settings.DefaultSpeedUnit = (int)SpeedUnits;
            settings.DefaultFlowUnit = (int)FlowUnits;
            settings.DefaultPressureUnit = (int)PressureUnits;
            settings.DefaultTemperatureUnit = (int)TemperatureUnits;
            settings.DefaultDecimalPlaces = Decimals;
        }
        /// <summary>
        /// Method saves updated settings
        /// </summary>
        public void Save()
        {
            Update();
            settings.Save();
        }
        /// <summary>
        /// ViewOptions instance
        /// </summary>
        public static ViewOptions Instance
        {
            get
            {
                return _instance;
            }
        }

        public void ReadFromFile()
        {
            string FilePath = this.settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
            if (File.Exists(FilePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                try
                {
                doc.Load(FilePath);
                using (XmlReader reader = XmlReader.Create(FilePath, XmlImport.Settings))
                {
                    reader.MoveToContent();
                    XmlNode node = doc.ReadNode(reader);
                    lengthUnitsSettings.ReadXML(node.ChildNodes[0]);
                    diameterUnitsSettings.ReadXML(node.ChildNodes[1]);
                    speedUnitsSettings.ReadXML(node.ChildNodes[2]);
                    flowUnitsSettings.ReadXML(node.ChildNodes[3]);
                    pressureUnitsSettings.ReadXML(node.ChildNodes[4]);
                    temperatureUnitsSettings.ReadXML(node.ChildNodes[5]);
                    decimalSettings.ReadXML(node.ChildNodes[6]);
                }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Saves settings to xml file
        /// </summary>
        public void SaveToFile()
        {
            Update();
            settings.Save();
            try
            {
                if (!Directory.Exists(settings.CompanySettings))
                    Directory.CreateDirectory(settings.CompanySettings);
                string FilePath = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
                XmlTextWriter writer = new XmlTextWriter(FilePath, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Units");
                lengthUnitsSettings.WriteXML(writer);
                diameterUnitsSettings.WriteXML(writer);
                speedUnitsSettings.WriteXML(writer);
                flowUnitsSettings.WriteXML(writer);
                pressureUnitsSettings.WriteXML(writer);
                temperatureUnitsSettings.WriteXML(writer);
                decimalSettings.WriteXML(writer);
                writer.WriteEndElement();
                writer.Close();
            }
            catch (IOException) { }
        }
    }
}
