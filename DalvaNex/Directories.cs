/*
 * Keeps the program's folder and file paths in one shared instance, each held in a
 * StringSettingsItem behind a property whose setter may create the folder or blank the value. The
 * private constructor fills them from the user settings, then lets the shared company settings
 * file override them through ReadFromFile. Update copies the values back into the user settings
 * and Save persists them. SaveToFile also writes the items to the company file, in the fixed order
 * that ReadFromFile reads by position.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using DalvaNex.Properties;

namespace DalvaNex {

    public sealed class Directories {

        /// <summary>
        /// Name of the shared file, looked for and written directly inside CompanySettingsDir.
        /// </summary>
        public const String settingsFileName = "company.directory.settings";

        /// <summary>
        /// The user settings store that the constructor reads from and Update writes back to.
        /// </summary>
        readonly Settings settings = Settings.Default;

        /// <summary>
        /// Each property further down wraps one item's Value, while ReadFromFile and SaveToFile
        /// move the items to and from the company file.
        /// </summary>
        private StringSettingsItem mapDirSettings = new StringSettingsItem {Name = "MapDir"};
        public StringSettingsItem MapDirSettings {
            get { return mapDirSettings; }
        }

        private StringSettingsItem localMapDirSettings = new StringSettingsItem {Name = "LocalMapDir"};
        public StringSettingsItem LocalMapDirSettings {
            get { return localMapDirSettings; }
        }

        private StringSettingsItem logDirSettings = new StringSettingsItem { Name = "LogDir" };
        public StringSettingsItem LogDirSettings {
            get { return logDirSettings; }
        }

        private StringSettingsItem importDirSettings = new StringSettingsItem { Name = "ImportDir" };
        public StringSettingsItem ImportDirSettings {
            get { return importDirSettings; }
        }

        private StringSettingsItem licenseFileSettings = new StringSettingsItem { Name = "LicenseFile" };
        public StringSettingsItem LicenseFileSettings {
            get { return licenseFileSettings; }
        }

        private StringSettingsItem manualSettings = new StringSettingsItem { Name = "Manual" };
        public StringSettingsItem ManualSettings {
            get { return manualSettings; }
        }

        private StringSettingsItem companySettings = new StringSettingsItem { Name = "CompanySettings" };
        public StringSettingsItem CompanySettings {
            get { return companySettings; }
        }

        private StringSettingsItem languageSettings = new StringSettingsItem { Name = "Language" };
        public StringSettingsItem LanguageSettings {
            get { return languageSettings; }
        }

        /// <summary>
        /// Created once during the type's static initialization; since the constructor is private,
        /// Instance is the only way to reach it.
        /// </summary>
        private static readonly Directories _instance = new Directories();

        /// <summary>
        /// Builds each path from stored user settings, falling back to defaults under the
        /// executable folder, My Documents\DalvaNex or the local app data parent. Any fallback that
        /// is used marks the settings for a save. The shared company file is read last, so its
        /// values override the ones set here.
        /// </summary>
        private Directories() {

            bool doSave = false;

            // The executable folder without a trailing separator, so the manual and license
            // defaults add one themselves.
            string appdir = Path.GetDirectoryName(Application.ExecutablePath);

            // Ends with a separator, so the defaults below append folder names directly, e.g.
            // "...\DalvaNex\" + "log".
            string userdir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "DalvaNex" + Path.DirectorySeparatorChar;
            
            // The folder one level above Application.LocalUserAppDataPath, with a trailing
            // separator; the map, localmap and Settings defaults go there.
            string commondir = Path.GetDirectoryName(Application.LocalUserAppDataPath) + Path.DirectorySeparatorChar;

            if (settings.Manual.Length == 0) {
                // The file name carries the stored language, e.g. "en" gives "Manual DalvaNex V4 -
                // en.pdf". Because the Manual setter keeps only existing files, a missing PDF
                // leaves Manual empty.
                Manual = appdir + Path.DirectorySeparatorChar + "manual" + Path.DirectorySeparatorChar + "Manual DalvaNex V4 - " + settings.Language + ".pdf";
                doSave = true;
            } else {
                Manual = settings.Manual;
            }

            if (settings.LogDir.Length == 0) {
               LogDir = @userdir + "log";
               doSave = true;
            } else {
               LogDir = settings.LogDir;
            }

            if (settings.ImportDir.Length == 0) {
               ImportDir = @userdir + "import";
               doSave = true;
            } else {
                ImportDir = settings.ImportDir;
            }

            if (settings.MapDir.Length == 0) {
               MapDir = @commondir + "map";
               doSave = true;
            } else {
                MapDir = settings.MapDir;
            }
            
            if (settings.LocalMapDir.Length == 0)
            {
                LocalMapDir = @commondir + "localmap";
                doSave = true;
            }
            else
            {
                LocalMapDir = settings.LocalMapDir;
            }

            if (settings.Licfile.Length == 0) {
                // The LicenseFile setter blanks this default if no dalvanex.lic exists beside the
                // executable.
                LicenseFile = @appdir + Path.DirectorySeparatorChar + "dalvanex.lic";
                doSave = true;
            } else {
                LicenseFile = settings.Licfile;
            }

            if (settings.CompanySettings.Length == 0)
            {
                CompanySettingsDir = commondir + "Settings";
                // Unlike the other defaults, this one is written into the user settings at once,
                // so the comparison in ReadFromFile finds the same folder instead of an empty
                // stored value.
                settings.CompanySettings = CompanySettingsDir;
                doSave = true;
            }
            else
            {
                CompanySettingsDir = settings.CompanySettings;
            }

            //Don't need to save map and language settings
            if (settings.MapDir.Length != 0) MapDir = settings.MapDir;
            Language = settings.Language;

            //Save default settings
            if (doSave) settings.Save();

            // A malformed or incomplete shared file keeps the values set above.
            try {
                ReadFromFile();
            } catch (Exception) {
            }
        }
        
        /// <summary>
        /// Copies every current value into the user settings object without persisting it; Save and
        /// SaveToFile call this before settings.Save().
        /// </summary>
        public void Update() {
            settings.Manual = Manual;
            settings.LogDir = LogDir;
            settings.ImportDir = ImportDir;
            settings.Licfile = LicenseFile;
            settings.MapDir = MapDir;
            settings.LocalMapDir = LocalMapDir;
            settings.Language = Language;
            settings.CompanySettings = CompanySettingsDir;
        }

        public void Save()
        {
            Update();
            settings.Save();            
        }


        public void ReadFromFile()
        {
            // Path of the shared file inside the current company folder; when it does not exist
            // nothing is read and the constructor's values stay.
            String filePath = CompanySettingsDir + (Path.DirectorySeparatorChar + settingsFileName);
            
            if (File.Exists(filePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                doc.Load(filePath);

                using (XmlReader reader = XmlReader.Create(filePath, DalvaNex.XmlImport.Settings))
                {
                    reader.MoveToContent(); //mv to root tag       
                    // ReadNode returns the root element, whose children are the items in the order
                    // SaveToFile wrote them: map, log, import, license, manual, language, company.
                    XmlNode node = doc.ReadNode(reader);

                    // The company item is read first, straight into the item rather than through
                    // CompanySettingsDir, so it can point the read at another folder before the
                    // other items are taken.
                    companySettings.ReadXML(node.ChildNodes[6]);
                    // If the file names a different folder than the stored one, that folder's file
                    // is read instead, and only once. If that second file is missing, the
                    // remaining items come from the first file and the stored setting is left
                    // unchanged.
                    if (!CompanySettingsDir.Equals(settings.CompanySettings))
                    {
                        filePath = CompanySettingsDir + (Path.DirectorySeparatorChar + settingsFileName);
                        if (File.Exists(filePath))
                        {
                            settings.CompanySettings = CompanySettingsDir;
                            doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.PreserveWhitespace = true;
                            doc.Load(filePath);

                            using (XmlReader reader2 = XmlReader.Create(filePath, DalvaNex.XmlImport.Settings))
                            {
                                reader2.MoveToContent(); //mv to root tag       
                                node = doc.ReadNode(reader2);
                                companySettings.ReadXML(node.ChildNodes[6]);
                                settings.CompanySettings = CompanySettingsDir;
                            }
                        }
                    }

                    // These items are filled directly, bypassing the property setters, so no
                    // folder is created, no existence check runs and the map is not reread here.
                    mapDirSettings.ReadXML(node.ChildNodes[0]);
                    logDirSettings.ReadXML(node.ChildNodes[1]);
                    importDirSettings.ReadXML(node.ChildNodes[2]);
                    licenseFileSettings.ReadXML(node.ChildNodes[3]);
                    manualSettings.ReadXML(node.ChildNodes[4]);
                    languageSettings.ReadXML(node.ChildNodes[5]);
                }
            }
        }

        /// <summary>
        /// Writes the user settings first, then the company file. An IOException while writing is
        /// swallowed, while other failures such as denied access propagate.
        /// </summary>
        public void SaveToFile()
        {
            Update();
            settings.Save();

            // create file in CompanyDir
            try
            {
                if (!Directory.Exists(CompanySettingsDir))
                {
                    Directory.CreateDirectory(CompanySettingsDir);
                }


                String filePath = CompanySettingsDir + (Path.DirectorySeparatorChar + settingsFileName);

                XmlTextWriter writer = new XmlTextWriter(filePath, null);
                writer.Formatting = Formatting.Indented;

                // The write order below fixes the child positions that ReadFromFile reads by
                // index, so adding or reordering items must change both methods.
                writer.WriteStartElement("DirectorySettings");

                mapDirSettings.WriteXML(writer);
                logDirSettings.WriteXML(writer);
                importDirSettings.WriteXML(writer);
                licenseFileSettings.WriteXML(writer);
                manualSettings.WriteXML(writer);
                languageSettings.WriteXML(writer);
                companySettings.WriteXML(writer);

                writer.WriteEndElement();

                writer.Close();
            } catch (IOException) {
            }
        }

        public static Directories Instance {
            get { return _instance; }
        }
       
        public String MapDir {
            get {
                return mapDirSettings.Value;
            }
            // Acts only when the value changes. The new value is stored before the folder is
            // created, so a failure in creating it or rereading the map, including for a null or
            // empty value, resets it to an empty string.
            set {
                try {
                    if (mapDirSettings.Value != value) {
                        mapDirSettings.Value = value;

                        if (!Directory.Exists(value)) {
                            Directory.CreateDirectory(value);
                        }
                        if (BackgroundOptions.Instance.MapMode == DynamicMap.eMapModes.Dynamic) {
                            ViewInterface.Map.ReadDirectory(mapDirSettings.Value);
                        }                
                    }
                } catch {
                    mapDirSettings.Value = "";
                }
            }
        }

        public String LocalMapDir
        {
            get
            {
                return localMapDirSettings.Value;
            }
            set
            {
                try
                {
                    // Same rules as MapDir: an unchanged value is ignored, and any failure,
                    // including in the map reread, resets the value to empty.
                    if (localMapDirSettings.Value != value)
                    {
                        localMapDirSettings.Value = value;

                        if (!Directory.Exists(value))
                        {
                            Directory.CreateDirectory(value);
                        }
                        if (BackgroundOptions.Instance.MapMode == DynamicMap.eMapModes.Dynamic)
                        {
                            ViewInterface.Map.ReadDirectory(localMapDirSettings.Value);
                        }
                    }
                }
                catch
                {
                    localMapDirSettings.Value = "";
                }
            }
        }

		public String LogDir {
			get {
				return logDirSettings.Value;
			}
			set {
                // Unlike MapDir there is no change check; the folder is created first and the
                // value stored only after, so a null, empty or uncreatable path leaves an empty
                // string.
                try {
                    if (!Directory.Exists(value)) {
                        Directory.CreateDirectory(value);
                    }
                    logDirSettings.Value = value;
                } catch {
                    logDirSettings.Value = "";
                }
			}
		}

        public String Manual {
            get {
                return manualSettings.Value;
            }
            set {
                // Only a path to an existing file is kept; anything else, null included, becomes
                // an empty string.
                if (File.Exists(value)) {
                    manualSettings.Value = value;
                } else {
                    manualSettings.Value = "";
                }
            }
        }

		public String ImportDir {
			get {
				return importDirSettings.Value;
			}
			set {
                // Same as LogDir: the folder is created, then the value stored, or an empty string
                // on failure.
                try {
                    if (!Directory.Exists(value)) {
                        Directory.CreateDirectory(value);
                    }
                    importDirSettings.Value = value;
                } catch {
                    importDirSettings.Value = "";
                }
			}
		}

        public String LicenseFile {
            get {
                return licenseFileSettings.Value;
            }
            set {
                // Like Manual, the license path is kept only if the file exists when it is set.
                if (File.Exists(value)) {
                    licenseFileSettings.Value = value;
                } else {
                    licenseFileSettings.Value = "";
                }
            }
        }

        public String CompanySettingsDir {
            get {
                return companySettings.Value;
            }
            set {
                // Only IOException is caught, and the value is stored anyway, so the folder may
                // not exist. Other failures, such as a null or invalid path, propagate without
                // storing anything.
                try {
                    if (!Directory.Exists(value)) {
                        Directory.CreateDirectory(value);
                    }
                    companySettings.Value = value;
                } catch (IOException) {
                    companySettings.Value = value;
                }
			}
        }

       
        public String Language {
            get {
                return languageSettings.Value;
            }
            set {
                languageSettings.Value = value;            
            }
        }
    }

}
