namespace ZaldeRex.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EnumResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZaldeRex.Resources.EnumResources", typeof(EnumResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Build ähnelt.
        /// </summary>
        public static string ActionBypassBuild {
            get {
                return ResourceManager.GetString("ActionBypassBuild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schaltzustand ähnelt.
        /// </summary>
        public static string ActionBypassState {
            get {
                return ResourceManager.GetString("ActionBypassState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abnahmestelle einbauen ähnelt.
        /// </summary>
        public static string ActionConstructConsumer {
            get {
                return ResourceManager.GetString("ActionConstructConsumer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leitung einbauen ähnelt.
        /// </summary>
        public static string ActionConstructPipeline {
            get {
                return ResourceManager.GetString("ActionConstructPipeline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lastprofil einsetzen ähnelt.
        /// </summary>
        public static string ActionConstructProfileConsumer {
            get {
                return ResourceManager.GetString("ActionConstructProfileConsumer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station einbauen ähnelt.
        /// </summary>
        public static string ActionConstructStation {
            get {
                return ResourceManager.GetString("ActionConstructStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Armatur einbauen ähnelt.
        /// </summary>
        public static string ActionConstructValve {
            get {
                return ResourceManager.GetString("ActionConstructValve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abnahmestelle: Abnahmesituation ändern ähnelt.
        /// </summary>
        public static string ActionConsumerDemand {
            get {
                return ResourceManager.GetString("ActionConsumerDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abnahmestelle: Betriebszustand ändern ähnelt.
        /// </summary>
        public static string ActionConsumerState {
            get {
                return ResourceManager.GetString("ActionConsumerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Arbeitsvorgang: Beenden ähnelt.
        /// </summary>
        public static string ActionEndWorkplan {
            get {
                return ResourceManager.GetString("ActionEndWorkplan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gasballon verbinden ähnelt.
        /// </summary>
        public static string ActionGasbagBuild {
            get {
                return ResourceManager.GetString("ActionGasbagBuild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leck entfernen ähnelt.
        /// </summary>
        public static string ActionLeakBuild {
            get {
                return ResourceManager.GetString("ActionLeakBuild", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konfiguration: Betriebszustände ändern ähnelt.
        /// </summary>
        public static string ActionMainState {
            get {
                return ResourceManager.GetString("ActionMainState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nichts ähnelt.
        /// </summary>
        public static string ActionNone {
            get {
                return ResourceManager.GetString("ActionNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lastprofil: Abnahmesituation ändern ähnelt.
        /// </summary>
        public static string ActionProfileConsumerDemand {
            get {
                return ResourceManager.GetString("ActionProfileConsumerDemand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lastprofil: Betriebszustand ändern ähnelt.
        /// </summary>
        public static string ActionProfileConsumerState {
            get {
                return ResourceManager.GetString("ActionProfileConsumerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leitung aufsplitten ähnelt.
        /// </summary>
        public static string ActionSplitPipeline {
            get {
                return ResourceManager.GetString("ActionSplitPipeline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station: Kapazität ändern ähnelt.
        /// </summary>
        public static string ActionStationCapacity {
            get {
                return ResourceManager.GetString("ActionStationCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station: Druck ändern ähnelt.
        /// </summary>
        public static string ActionStationPressure {
            get {
                return ResourceManager.GetString("ActionStationPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station: Zustand ändern ähnelt.
        /// </summary>
        public static string ActionStationState {
            get {
                return ResourceManager.GetString("ActionStationState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Armatur: Stellung ändern ähnelt.
        /// </summary>
        public static string ActionValveState {
            get {
                return ResourceManager.GetString("ActionValveState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wird automatisch ermittelt ähnelt.
        /// </summary>
        public static string ConnectionStateAutomatic {
            get {
                return ResourceManager.GetString("ConnectionStateAutomatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Direkt nach Abstand ähnelt.
        /// </summary>
        public static string ConnectionStateByCoordinates {
            get {
                return ResourceManager.GetString("ConnectionStateByCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Über Leitung ähnelt.
        /// </summary>
        public static string ConnectionStateByPipeline {
            get {
                return ResourceManager.GetString("ConnectionStateByPipeline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht verbunden ähnelt.
        /// </summary>
        public static string ConnectionStateNotConnected {
            get {
                return ResourceManager.GetString("ConnectionStateNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Projektiert ähnelt.
        /// </summary>
        public static string Design {
            get {
                return ResourceManager.GetString("Design", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bei gleichem Durchmesser ähnelt.
        /// </summary>
        public static string EqualPipe {
            get {
                return ResourceManager.GetString("EqualPipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktives Teilnetz anzeigen ähnelt.
        /// </summary>
        public static string FitViewActiveSubgrid {
            get {
                return ResourceManager.GetString("FitViewActiveSubgrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alles anzeigen ähnelt.
        /// </summary>
        public static string FitViewAll {
            get {
                return ResourceManager.GetString("FitViewAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktiv ähnelt.
        /// </summary>
        public static string GreenStateActive {
            get {
                return ResourceManager.GetString("GreenStateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Netzdruck: Verlauf übersteigt MOP ähnelt.
        /// </summary>
        public static string GreenStateExceedMOP {
            get {
                return ResourceManager.GetString("GreenStateExceedMOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inaktiv ähnelt.
        /// </summary>
        public static string GreenStateInactive {
            get {
                return ResourceManager.GetString("GreenStateInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Netzdruck: Verlauf von maximalem Druck begrenzt ähnelt.
        /// </summary>
        public static string GreenStateLimitedMaxPressure {
            get {
                return ResourceManager.GetString("GreenStateLimitedMaxPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Betrieb ähnelt.
        /// </summary>
        public static string InService {
            get {
                return ResourceManager.GetString("InService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bei größerem Durchmesser ähnelt.
        /// </summary>
        public static string LargerPipe {
            get {
                return ResourceManager.GetString("LargerPipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Volle Liniendicke ähnelt.
        /// </summary>
        public static string lsFull {
            get {
                return ResourceManager.GetString("lsFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Große Liniendicke ähnelt.
        /// </summary>
        public static string lsLarge {
            get {
                return ResourceManager.GetString("lsLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feine Liniendicke ähnelt.
        /// </summary>
        public static string lsMinor {
            get {
                return ResourceManager.GetString("lsMinor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kleine Liniendicke ähnelt.
        /// </summary>
        public static string lsSmall {
            get {
                return ResourceManager.GetString("lsSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sehr kleine Liniendicke ähnelt.
        /// </summary>
        public static string lsVerySmall {
            get {
                return ResourceManager.GetString("lsVerySmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nicht projektiert ähnelt.
        /// </summary>
        public static string NotDesigned {
            get {
                return ResourceManager.GetString("NotDesigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Außer Betrieb ähnelt.
        /// </summary>
        public static string OutOfService {
            get {
                return ResourceManager.GetString("OutOfService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Profil ähnelt.
        /// </summary>
        public static string ProfileCustDefaultName {
            get {
                return ResourceManager.GetString("ProfileCustDefaultName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Im Neu-/Umbau ähnelt.
        /// </summary>
        public static string Projected {
            get {
                return ResourceManager.GetString("Projected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bei kleinerem Durchmesser ähnelt.
        /// </summary>
        public static string SmallerPipe {
            get {
                return ResourceManager.GetString("SmallerPipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Station: Ausgangsdruck, beide Regler geschlossen ähnelt.
        /// </summary>
        public static string StationLimitedLimitedClosed {
            get {
                return ResourceManager.GetString("StationLimitedLimitedClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Begrenzung des Ausgangsdruckes ähnelt.
        /// </summary>
        public static string StationLimitedLimitedMax {
            get {
                return ResourceManager.GetString("StationLimitedLimitedMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Begrenzung des Eingangsdruckes ähnelt.
        /// </summary>
        public static string StationLimitedLimitedMin {
            get {
                return ResourceManager.GetString("StationLimitedLimitedMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Stufe geöffnet ähnelt.
        /// </summary>
        public static string StationLimitedOpen {
            get {
                return ResourceManager.GetString("StationLimitedOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Außer Betrieb ähnelt.
        /// </summary>
        public static string StationStateClosed {
            get {
                return ResourceManager.GetString("StationStateClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die In Betrieb ähnelt.
        /// </summary>
        public static string StationStateOpen {
            get {
                return ResourceManager.GetString("StationStateOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschlossen ähnelt.
        /// </summary>
        public static string ValveStateClosed {
            get {
                return ResourceManager.GetString("ValveStateClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geöffnet ähnelt.
        /// </summary>
        public static string ValveStateOpen {
            get {
                return ResourceManager.GetString("ValveStateOpen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genehmigt ähnelt.
        /// </summary>
        public static string wsApproved {
            get {
                return ResourceManager.GetString("wsApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückgängig gemacht ähnelt.
        /// </summary>
        public static string wsDismissed {
            get {
                return ResourceManager.GetString("wsDismissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückgebaut ähnelt.
        /// </summary>
        public static string wsObsolete {
            get {
                return ResourceManager.GetString("wsObsolete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschlag ähnelt.
        /// </summary>
        public static string wsProposed {
            get {
                return ResourceManager.GetString("wsProposed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Temperaturwahrscheinlichkeiten ähnelt.
        /// </summary>
        public static string TemperatureChanceDefaultName {
            get {
                return ResourceManager.GetString("TemperatureChanceDefaultName", resourceCulture);
            }
        }
    }
}
