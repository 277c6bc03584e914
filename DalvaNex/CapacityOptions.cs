/*
 * Holds the settings for a capacity calculation, starting from constructor defaults, and stores
 * them as an XML file in the folder named by the application setting CompanySettings. Each stored
 * value exists twice: once in a private field behind a plain property, and once in a named
 * settings item that carries bounds and does its own XML reading and writing. SaveToFile first
 * pushes the fields into the items through UpdateSettings, then writes the default gas followed by
 * the items. LoadFromFile reads them back by position in that same order and copies the item
 * values into the fields. DefaultCapacityOptions combines construction and loading.
 */
using DalvaNex.Properties;
using System.IO;
using System.Xml;

namespace DalvaNex
{
    public class CapacityOptions
    {
        /// <summary>
        /// LoadFromFile and SaveToFile both join this name to the CompanySettings folder with the
        /// platform directory separator, so renaming it leaves any file written under the old name
        /// unread.
        /// </summary>
        public const string settingsFileName = "company.capacity.settings";
        public bool UseAllSubgrids
        {
            get { return _useAllSubgrids; }
            set { _useAllSubgrids = value; }
        }

        public bool UseHeight
        {
            get { return _useHeight; }
            set { _useHeight = value; }
        }

        public Length RefHeight
        {
            get { return _refHeight; }
            set { _refHeight = value; }
        }

        public bool UseRegulators
        {
            get { return _useRegulators; }
            set { _useRegulators = value; }
        }

        public bool UseStationLimits
        {
            get { return _useStationLimits; }
            set { _useStationLimits = value; }
        }

        public bool UseProjected
        {
            get { return _useProjected; }
            set { _useProjected = value; }
        }

        public bool UseExternalDemand
        {
            get { return _useExternalDemand; }
            set { _useExternalDemand = value; }
        }

        /// <summary>
        /// UseExternalPressure has no settings item, so SaveToFile does not write it and
        /// LoadFromFile does not restore it. It is carried only by CopyTo and is false in every new
        /// instance.
        /// </summary>
        public bool UseExternalPressure
        {
            get { return _useExternalPressure; }
            set { _useExternalPressure = value; }
        }

        public Temperature DayTemperature
        {
            get { return _daytemperature; }
            set { _daytemperature = value; }
        }

        public Temperature GasTemperature
        {
            get { return _gastemperature; }
            set { _gastemperature = value; }
        }

        public double Accuracy
        {
            get { return _accuracy; }
            set { _accuracy = value; }
        }

        public Length ProfileTolerance
        {
            get { return _profileTolerance; }
            set { _profileTolerance = value; }
        }

        public Length ConnectivityTolerance
        {
            get { return _connectivityTolerance; }
            set { _connectivityTolerance = value; }
        }

        /// <summary>
        /// Only CompanySettings is read from this object here, as the folder that holds the file.
        /// </summary>
        private Properties.Settings settings = Properties.Settings.Default;

        /// <summary>
        /// The default gas of the settings file, with the lock flags of its values. LoadFromFile
        /// reads it and SaveToFile writes it.
        /// </summary>
        public Gas DefaultGas { get; } = Gas.FromDefaultGas();

        /// <summary>
        /// Each item pairs the element name used in the file with a value and, for doubles, bounds.
        /// UpdateSettings fills the Values from the properties before a save, and LoadFromFile
        /// copies the Values back into the fields after a read.
        /// </summary>
        private DoubleSettingsItem accuracySettings = new DoubleSettingsItem()
        {
            Name = "Accuracy",
            MinValue = 0.00001,
            MaxValue = 1.0
        };

        private DoubleSettingsItem connectionToleranceSettings = new DoubleSettingsItem()
        {
            Name = "ConnectivityTolerance",
            MinValue = 0.0,
            MaxValue = 100.0
        };

        private DoubleSettingsItem gasTemperatureSettings = new DoubleSettingsItem()
        {
            Name = "GasTemperature",
            MinValue = -100.0,
            MaxValue = 100.0,
        };

        /// <summary>
        /// This item holds ProfileTolerance, under the stored name ConnectionTolerance.
        /// connectionToleranceSettings above holds ConnectivityTolerance, under the name
        /// ConnectivityTolerance; UpdateSettings and LoadFromFile pair them this way.
        /// </summary>
        private DoubleSettingsItem maxProfileDistanceSettings = new DoubleSettingsItem()
        {
            Name = "ConnectionTolerance",
            MinValue = 0.0,
            MaxValue = 100.0
        };

        private DoubleSettingsItem outsideTemperatureSettings = new DoubleSettingsItem()
        {
            Name = "DayTemperature",
            MinValue = -100.0,
            MaxValue = 100.0,
        };

        private DoubleSettingsItem referenceAltitudeSettings = new DoubleSettingsItem()
        {
            Name = "ReferenceHeight",
            MinValue = -1000.0,
            MaxValue = 5000.0,
        };

        private BoolSettingsItem multipleGridsSettings = new BoolSettingsItem()
        {
            Name = "UseAllSubgrids",
        };

        private BoolSettingsItem passOnConsumptionSettings = new BoolSettingsItem()
        {
            Name = "UseExternalDemand"
        };

        private BoolSettingsItem useRegulatorsSettings = new BoolSettingsItem()
        {
            Name = "UseRegulators",
        };

        private BoolSettingsItem useStationLimitedSettings = new BoolSettingsItem()
        {
            Name = "UseStationLimits",
        };

        private BoolSettingsItem useAltitudesSettings = new BoolSettingsItem()
        {
            Name = "UseHeight",
        };

        /// <summary>
        /// Starts true and has no matching property. UpdateSettings never sets it, and LoadFromFile
        /// reads it without copying it anywhere, so its Value changes only through
        /// UseProfileConsumersSettings or a load.
        /// </summary>
        private BoolSettingsItem useProfileConsumersSettings = new BoolSettingsItem()
        {
            Name = "UseProfile",
            Value = true
        };

        private BoolSettingsItem useProjectedSettings = new BoolSettingsItem()
        {
            Name = "UseProjected"
        };

        /// <summary>
        /// These are the values in effect when no settings file exists: Accuracy 0.01,
        /// DayTemperature -12 °C, GasTemperature 10 °C, ConnectivityTolerance with m 0.1 and
        /// ProfileTolerance with m 40. RefHeight is whatever a new Length holds, and
        /// _useExternalPressure keeps its field default of false. The settings items keep their own
        /// initial Values until UpdateSettings or LoadFromFile runs.
        /// </summary>
        public CapacityOptions()
        {
            _refHeight = new Length();
            _daytemperature = new Temperature() { Celsius = -12.0 };
            _gastemperature = new Temperature() { Celsius = 10.0 };
            _accuracy = 0.01;
            _useHeight = false;
            _useRegulators = false;
            _useStationLimits = false;
            UseExternalDemand = false;
            UseAllSubgrids = false;
            UseProjected = false;

            _connectivityTolerance = new Length() { m = 0.1 };
            _profileTolerance = new Length() { m = 40 };
        }

        /// <summary>
        /// Copies every option field onto destination, UseExternalPressure included, passing the
        /// Length and Temperature values through Clone instead of assigning them. The settings
        /// items and DefaultGas are not copied, so destination keeps its own until its next save or
        /// load. Any new option field must be added here too.
        /// </summary>
        public void CopyTo(CapacityOptions destination)
        {
            destination._refHeight = this._refHeight.Clone();
            destination._daytemperature = this._daytemperature.Clone();
            destination._gastemperature = this._gastemperature.Clone();
            destination._accuracy = this._accuracy;
            destination._useHeight = this._useHeight;

            destination._useRegulators = this._useRegulators;
            destination._useStationLimits = this._useStationLimits;
            destination._useExternalDemand = this._useExternalDemand;
            destination._useExternalPressure = this._useExternalPressure;
            destination._useAllSubgrids = this._useAllSubgrids;
            destination._useProjected = this._useProjected;

            destination._connectivityTolerance = this._connectivityTolerance.Clone();
            destination._profileTolerance = this._profileTolerance.Clone();
        }

        /// <summary>
        /// Leaves every value unchanged when the file is absent. Otherwise the root element's
        /// children are taken by index: 0 is the gas and 1 to 13 are the items, in the order
        /// SaveToFile writes them. If the file has fewer children, the missing index yields null
        /// from ChildNodes, and that null is passed on to ReadXML. Exceptions from malformed XML
        /// are not caught.
        /// </summary>
        public void LoadFromFile()
        {
            string path = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;

            if (File.Exists(path))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // refers to.
                document.XmlResolver = null;
                document.PreserveWhitespace = true;
                document.Load(path);

                // The file is opened a second time through a reader that uses XmlImport.Settings.
                // MoveToContent skips the declaration and any leading comments or whitespace, so
                // ReadNode returns the root element with its whole subtree.
                using (XmlReader reader = XmlReader.Create(path, XmlImport.Settings))
                {
                    reader.MoveToContent();
                    XmlNode node = document.ReadNode(reader);

                    // The gas read from the file, lock flags included, is held in DefaultGas and
                    // replaces the application-wide default gas.
                    Gas g = DefaultGas;
                    g.ReadFromNode(node.ChildNodes[0]);
                    Gas.CopyToDefaultGas(g);

                    // This runs before any item is read, so the settings store is saved even if
                    // reading a later child throws.
                    Properties.Settings.Default.Save();

                    // Indexes 1 to 6 are the double items and 7 to 13 the bool items, matching the
                    // write order in SaveToFile. A reordering on one side alone would feed each
                    // value into the wrong item.
                    this.accuracySettings.ReadXML(node.ChildNodes[1]);
                    this.connectionToleranceSettings.ReadXML(node.ChildNodes[2]);
                    this.gasTemperatureSettings.ReadXML(node.ChildNodes[3]);
                    this.maxProfileDistanceSettings.ReadXML(node.ChildNodes[4]);
                    this.outsideTemperatureSettings.ReadXML(node.ChildNodes[5]);
                    this.referenceAltitudeSettings.ReadXML(node.ChildNodes[6]);

                    this.multipleGridsSettings.ReadXML(node.ChildNodes[7]);
                    this.passOnConsumptionSettings.ReadXML(node.ChildNodes[8]);
                    this.useRegulatorsSettings.ReadXML(node.ChildNodes[9]);
                    this.useStationLimitedSettings.ReadXML(node.ChildNodes[10]);
                    this.useAltitudesSettings.ReadXML(node.ChildNodes[11]);
                    this.useProfileConsumersSettings.ReadXML(node.ChildNodes[12]);
                    this.useProjectedSettings.ReadXML(node.ChildNodes[13]);

                    // Values reach the fields through m and Celsius on the existing Length and
                    // Temperature values. useProfileConsumersSettings has no field, so its loaded
                    // value stays in the item.
                    _accuracy = accuracySettings.Value;
                    _connectivityTolerance.m = connectionToleranceSettings.Value;
                    _gastemperature.Celsius = gasTemperatureSettings.Value;
                    _profileTolerance.m = maxProfileDistanceSettings.Value;
                    _daytemperature.Celsius = outsideTemperatureSettings.Value;
                    _refHeight.m = referenceAltitudeSettings.Value;

                    _useAllSubgrids = multipleGridsSettings.Value;
                    _useExternalDemand = passOnConsumptionSettings.Value;
                    _useRegulators = useRegulatorsSettings.Value;
                    _useStationLimits = useStationLimitedSettings.Value;
                    _useHeight = useAltitudesSettings.Value;
                    _useProjected = useProjectedSettings.Value;

                }
            }
        }

        /// <summary>
        /// XmlTextWriter creates or truncates the file, so every save replaces the whole file.
        /// UpdateSettings must run first; without it the file would carry the values from
        /// construction or from the last load instead of the current properties.
        /// </summary>
        public void SaveToFile()
        {
            UpdateSettings();

            // Only IOException is caught, and it is discarded, so a failed directory creation or
            // write returns with no signal. Other exception types, such as denied access,
            // propagate to the caller.
            try
            {
                if (!Directory.Exists(settings.CompanySettings))
                {
                    Directory.CreateDirectory(settings.CompanySettings);
                }

                string path = settings.CompanySettings + Path.DirectorySeparatorChar + settingsFileName;
                XmlTextWriter writer = new XmlTextWriter(path, null);
                writer.Formatting = Formatting.Indented;

                // The element order written here is what LoadFromFile depends on. DefaultGas must
                // stay the first child, and any new item belongs at the end of both this sequence
                // and the load sequence.
                writer.WriteStartElement("Capacity");

                writer.WriteStartElement("DefaultGas");
                Gas g = DefaultGas;
                g.SaveToFile(writer);
                writer.WriteEndElement(); // DefaultGas

                this.accuracySettings.WriteXML(writer);
                this.connectionToleranceSettings.WriteXML(writer);
                this.gasTemperatureSettings.WriteXML(writer);
                this.maxProfileDistanceSettings.WriteXML(writer);
                this.outsideTemperatureSettings.WriteXML(writer);
                this.referenceAltitudeSettings.WriteXML(writer);

                this.multipleGridsSettings.WriteXML(writer);
                this.passOnConsumptionSettings.WriteXML(writer);
                this.useRegulatorsSettings.WriteXML(writer);
                this.useStationLimitedSettings.WriteXML(writer);
                this.useAltitudesSettings.WriteXML(writer);
                this.useProfileConsumersSettings.WriteXML(writer);
                this.useProjectedSettings.WriteXML(writer);

                writer.WriteEndElement(); // Capacity
                writer.Close();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// These getters return the items themselves, so callers can read bounds or set Values.
        /// SaveToFile's UpdateSettings overwrites every Value except the profile item's with the
        /// property values, so edits made only through an item are lost on save.
        /// </summary>
        public DoubleSettingsItem AccuracySettings
        {
            get
            {
                return accuracySettings;
            }
        }

        public DoubleSettingsItem ConnectionToleranceSettings
        {
            get
            {
                return connectionToleranceSettings;
            }
        }

        public DoubleSettingsItem GasTemperatureSettings
        {
            get
            {
                return gasTemperatureSettings;
            }
        }

        public DoubleSettingsItem MaxProfileDistanceSettings
        {
            get
            {
                return maxProfileDistanceSettings;
            }
        }

        public DoubleSettingsItem OutsideTemperatureSettings
        {
            get
            {
                return outsideTemperatureSettings;
            }
        }

        public DoubleSettingsItem ReferenceAltitudeSettings
        {
            get
            {
                return referenceAltitudeSettings;
            }
        }

        public BoolSettingsItem MultipleGridsSettings
        {
            get
            {
                return multipleGridsSettings;
            }
        }

        public BoolSettingsItem PassOnConsumptionSettings
        {
            get
            {
                return passOnConsumptionSettings;
            }
        }

        public BoolSettingsItem UseRegulatorsSettings
        {
            get
            {
                return useRegulatorsSettings;
            }
        }

        public BoolSettingsItem UseStationLimitedSettings
        {
            get
            {
                return useStationLimitedSettings;
            }
        }

        public BoolSettingsItem UseAltitudesSettings
        {
            get
            {
                return useAltitudesSettings;
            }
        }

        /// <summary>
        /// Only through this item can the profile flag be changed, because no property or
        /// UpdateSettings step sets it; its current Value is what SaveToFile writes.
        /// </summary>
        public BoolSettingsItem UseProfileConsumersSettings
        {
            get
            {
                return useProfileConsumersSettings;
            }
        }

        public BoolSettingsItem UseProjectedSettings
        {
            get
            {
                return useProjectedSettings;
            }
        }

        /// <summary>
        /// Returns an instance with the file's values, or with the constructor defaults when no
        /// file exists. Errors from a malformed file are not caught and reach the caller.
        /// </summary>
        public static CapacityOptions DefaultCapacityOptions()
        {
            CapacityOptions result = new CapacityOptions();
            result.LoadFromFile();
            return result;
        }

        /// <summary>
        /// Copies twelve property values into their items, the reverse of the assignments at the
        /// end of LoadFromFile. For example, a ProfileTolerance with m 40 gives the item named
        /// ConnectionTolerance a Value of 40. useProfileConsumersSettings is the one item left
        /// unchanged.
        /// </summary>
        private void UpdateSettings()
        {
            accuracySettings.Value = this.Accuracy;
            connectionToleranceSettings.Value = this.ConnectivityTolerance.m;
            gasTemperatureSettings.Value = this.GasTemperature.Celsius;
            maxProfileDistanceSettings.Value = this.ProfileTolerance.m;
            outsideTemperatureSettings.Value = this.DayTemperature.Celsius;
            referenceAltitudeSettings.Value = this.RefHeight.m;
            multipleGridsSettings.Value = this.UseAllSubgrids;
            passOnConsumptionSettings.Value = this.UseExternalDemand;
            useRegulatorsSettings.Value = this.UseRegulators;
            useStationLimitedSettings.Value = this.UseStationLimits;
            useAltitudesSettings.Value = this.UseHeight;
            useProjectedSettings.Value = this.UseProjected;
        }

        /// <summary>
        /// These are the backing fields of the option properties. LoadFromFile, CopyTo and the
        /// constructor mostly write them directly rather than through the setters.
        /// </summary>
        private Length _refHeight;
        private Temperature _daytemperature;
        private Temperature _gastemperature;
        private double _accuracy;
        private bool _useAllSubgrids;
        private bool _useHeight;
        private bool _useRegulators;
        private bool _useStationLimits;
        private bool _useExternalDemand;
        private bool _useExternalPressure;
        private bool _useProjected;
        private Length _connectivityTolerance;
        private Length _profileTolerance;
    }
}
