//------------------------------------------------------------------------------
// The user settings of the WPF screens: iteration limits of the capacity calculation, which
// groups of the side dock panels are open, the station theme, the canvas colour and the Green+
// temperature chances.
//------------------------------------------------------------------------------

namespace GalroNo.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int CaclIterTotalMax {
            get {
                return ((int)(this["CaclIterTotalMax"]));
            }
            set {
                this["CaclIterTotalMax"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int CalcIterInnerMax {
            get {
                return ((int)(this["CalcIterInnerMax"]));
            }
            set {
                this["CalcIterInnerMax"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CalcIterStationStateMax {
            get {
                return ((int)(this["CalcIterStationStateMax"]));
            }
            set {
                this["CalcIterStationStateMax"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int CalcIterMaxPressureLoops {
            get {
                return ((int)(this["CalcIterMaxPressureLoops"]));
            }
            set {
                this["CalcIterMaxPressureLoops"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightBlue")]
        public global::System.Drawing.Color CanvasBackgroundColor {
            get {
                return ((global::System.Drawing.Color)(this["CanvasBackgroundColor"]));
            }
            set {
                this["CanvasBackgroundColor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GreenTemperatureChances {
            get {
                return ((string)(this["GreenTemperatureChances"]));
            }
            set {
                this["GreenTemperatureChances"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GreenTemperatureChancesName {
            get {
                return ((string)(this["GreenTemperatureChancesName"]));
            }
            set {
                this["GreenTemperatureChancesName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MV_SelectedTabIndex {
            get {
                return ((int)(this["MV_SelectedTabIndex"]));
            }
            set {
                this["MV_SelectedTabIndex"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MV_PipelineScalingEnabled {
            get {
                return ((bool)(this["MV_PipelineScalingEnabled"]));
            }
            set {
                this["MV_PipelineScalingEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MV_PipelineTextEnabled {
            get {
                return ((bool)(this["MV_PipelineTextEnabled"]));
            }
            set {
                this["MV_PipelineTextEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MV_StationScalingEnabled {
            get {
                return ((bool)(this["MV_StationScalingEnabled"]));
            }
            set {
                this["MV_StationScalingEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MV_StationTextEnabled {
            get {
                return ((bool)(this["MV_StationTextEnabled"]));
            }
            set {
                this["MV_StationTextEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDC_N1OptionsVisibility {
            get {
                return ((bool)(this["SDC_N1OptionsVisibility"]));
            }
            set {
                this["SDC_N1OptionsVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDC_ParameterVisibility {
            get {
                return ((bool)(this["SDC_ParameterVisibility"]));
            }
            set {
                this["SDC_ParameterVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDC_StationOptionsVisibility {
            get {
                return ((bool)(this["SDC_StationOptionsVisibility"]));
            }
            set {
                this["SDC_StationOptionsVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_SupplierCalculatedVisibility {
            get {
                return ((bool)(this["SDPD_SupplierCalculatedVisibility"]));
            }
            set {
                this["SDPD_SupplierCalculatedVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_SupplierLocationVisibility {
            get {
                return ((bool)(this["SDPD_SupplierLocationVisibility"]));
            }
            set {
                this["SDPD_SupplierLocationVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_SupplierPropertiesVisibility {
            get {
                return ((bool)(this["SDPD_SupplierPropertiesVisibility"]));
            }
            set {
                this["SDPD_SupplierPropertiesVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_ValveLocationVisibility {
            get {
                return ((bool)(this["SDPD_ValveLocationVisibility"]));
            }
            set {
                this["SDPD_ValveLocationVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_ValvePropertiesVisibility {
            get {
                return ((bool)(this["SDPD_ValvePropertiesVisibility"]));
            }
            set {
                this["SDPD_ValvePropertiesVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_WorkplanActionsVisibility {
            get {
                return ((bool)(this["SDPD_WorkplanActionsVisibility"]));
            }
            set {
                this["SDPD_WorkplanActionsVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SDPD_WorkplanPropertiesVisibility {
            get {
                return ((bool)(this["SDPD_WorkplanPropertiesVisibility"]));
            }
            set {
                this["SDPD_WorkplanPropertiesVisibility"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TH_Stations {
            get {
                return ((string)(this["TH_Stations"]));
            }
            set {
                this["TH_Stations"] = value;
            }
        }
    }
}
