namespace UnitsConversionLibrary.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Messages() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UnitsConversionLibrary.Properties.Messages", typeof(Messages).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bar (absolute).
        /// </summary>
        internal static string Bar_Absolute {
            get {
                return ResourceManager.GetString("Bar_Absolute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cubic meters per hour.
        /// </summary>
        internal static string Cubic_Meters_per_Hour {
            get {
                return ResourceManager.GetString("Cubic_Meters_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cubic meters per second.
        /// </summary>
        internal static string Cubic_Meters_per_Second {
            get {
                return ResourceManager.GetString("Cubic_Meters_per_Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cubic meters per year.
        /// </summary>
        internal static string Cubic_Meters_per_Year {
            get {
                return ResourceManager.GetString("Cubic_Meters_per_Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Kilogram per hour.
        /// </summary>
        internal static string Kilogram_per_Hour {
            get {
                return ResourceManager.GetString("Kilogram_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Kilogram per year.
        /// </summary>
        internal static string Kilogram_per_Year {
            get {
                return ResourceManager.GetString("Kilogram_per_Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Kilometers per hour.
        /// </summary>
        internal static string Kilometers_per_Hour {
            get {
                return ResourceManager.GetString("Kilometers_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Kilowatt hour per day.
        /// </summary>
        internal static string Kilowatt_Hour_per_Day {
            get {
                return ResourceManager.GetString("Kilowatt_Hour_per_Day", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Kilowatt hour per year.
        /// </summary>
        internal static string Kilowatt_Hour_per_Year {
            get {
                return ResourceManager.GetString("Kilowatt_Hour_per_Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Megajoule per hour.
        /// </summary>
        internal static string Megajoule_per_Hour {
            get {
                return ResourceManager.GetString("Megajoule_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meters per second.
        /// </summary>
        internal static string Meters_per_Second {
            get {
                return ResourceManager.GetString("Meters_per_Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Millibar (absolute).
        /// </summary>
        internal static string Millibar_Absolute {
            get {
                return ResourceManager.GetString("Millibar_Absolute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tonne.
        /// </summary>
        internal static string Tonne {
            get {
                return ResourceManager.GetString("Tonne", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tonne per hour.
        /// </summary>
        internal static string Tonne_per_Hour {
            get {
                return ResourceManager.GetString("Tonne_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tonne per year.
        /// </summary>
        internal static string Tonne_per_Year {
            get {
                return ResourceManager.GetString("Tonne_per_Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to t.
        /// </summary>
        internal static string UNIT_Tonne {
            get {
                return ResourceManager.GetString("UNIT_Tonne", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to t/h.
        /// </summary>
        internal static string UNIT_Tonne_per_Hour {
            get {
                return ResourceManager.GetString("UNIT_Tonne_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to t/y.
        /// </summary>
        internal static string UNIT_Tonne_per_Year {
            get {
                return ResourceManager.GetString("UNIT_Tonne_per_Year", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to kg/h.
        /// </summary>
        internal static string UNIT_kg_per_Hour {
            get {
                return ResourceManager.GetString("UNIT_kg_per_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to kg/y.
        /// </summary>
        internal static string UNIT_kg_per_Year {
            get {
                return ResourceManager.GetString("UNIT_kg_per_Year", resourceCulture);
            }
        }
    }
}
