namespace GalroNo.Properties;


public partial class Resources {

    public static string VW_Settings89 {
        get {
            return ResourceManager.GetString("VW_Settings89", resourceCulture);
        }
    }

    public static string VW_SettingsDisplayCS {
        get {
            return ResourceManager.GetString("VW_SettingsDisplayCS", resourceCulture);
        }
    }

    public static string VW_SettingsMinDiamterActive {
        get {
            return ResourceManager.GetString("VW_SettingsMinDiamterActive", resourceCulture);
        }
    }

    public static string VW_SettingsMinDiamterActiveTooltip {
        get {
            return ResourceManager.GetString("VW_SettingsMinDiamterActiveTooltip", resourceCulture);
        }
    }

    public static string VW_SettingsMinDiamterInActive {
        get {
            return ResourceManager.GetString("VW_SettingsMinDiamterInActive", resourceCulture);
        }
    }

    public static string VW_SettingsMinDiamterInActiveTooltip {
        get {
            return ResourceManager.GetString("VW_SettingsMinDiamterInActiveTooltip", resourceCulture);
        }
    }

    public static string VW_SettingsMPConnection {
        get {
            return ResourceManager.GetString("VW_SettingsMPConnection", resourceCulture);
        }
    }

    public static string VW_SettingsMProvider {
        get {
            return ResourceManager.GetString("VW_SettingsMProvider", resourceCulture);
        }
    }

    public static string VW_SettingsSmallPipeLineZoomLevel {
        get {
            return ResourceManager.GetString("VW_SettingsSmallPipeLineZoomLevel", resourceCulture);
        }
    }

    public static string VW_SettingsSmallPipeLineZoomLevelTooltip {
        get {
            return ResourceManager.GetString("VW_SettingsSmallPipeLineZoomLevelTooltip", resourceCulture);
        }
    }

    public static string VW_SettingsSupplier {
        get {
            return ResourceManager.GetString("VW_SettingsSupplier", resourceCulture);
        }
    }

    public static string VWETA_CentralHeatingHydrogen {
        get {
            return ResourceManager.GetString("VWETA_CentralHeatingHydrogen", resourceCulture);
        }
    }

    public static string VWETA_CentralHeatingNaturalGas {
        get {
            return ResourceManager.GetString("VWETA_CentralHeatingNaturalGas", resourceCulture);
        }
    }

    public static string VWETA_COPElectricityUnit {
        get {
            return ResourceManager.GetString("VWETA_COPElectricityUnit", resourceCulture);
        }
    }

    public static string VWETA_COPis {
        get {
            return ResourceManager.GetString("VWETA_COPis", resourceCulture);
        }
    }

    public static string VWETA_COPwwHeating {
        get {
            return ResourceManager.GetString("VWETA_COPwwHeating", resourceCulture);
        }
    }

    public static string VWETA_COPwwOther {
        get {
            return ResourceManager.GetString("VWETA_COPwwOther", resourceCulture);
        }
    }

    public static string VWETA_Efficiency {
        get {
            return ResourceManager.GetString("VWETA_Efficiency", resourceCulture);
        }
    }

    public static string VWETA_FilterMaxDemand {
        get {
            return ResourceManager.GetString("VWETA_FilterMaxDemand", resourceCulture);
        }
    }

    public static string VWETA_FilterNodeConsumers {
        get {
            return ResourceManager.GetString("VWETA_FilterNodeConsumers", resourceCulture);
        }
    }

    public static string VWETA_FilterPipeLineConsumers {
        get {
            return ResourceManager.GetString("VWETA_FilterPipeLineConsumers", resourceCulture);
        }
    }

    public static string VWETA_FilterProfileConsumers {
        get {
            return ResourceManager.GetString("VWETA_FilterProfileConsumers", resourceCulture);
        }
    }

    public static string VWETA_FilterTotals {
        get {
            return ResourceManager.GetString("VWETA_FilterTotals", resourceCulture);
        }
    }

    public static string VWETA_Heating35 {
        get {
            return ResourceManager.GetString("VWETA_Heating35", resourceCulture);
        }
    }

    public static string VWETA_HeatingSystems {
        get {
            return ResourceManager.GetString("VWETA_HeatingSystems", resourceCulture);
        }
    }

    public static string VWETA_HeatPumpAir {
        get {
            return ResourceManager.GetString("VWETA_HeatPumpAir", resourceCulture);
        }
    }

    public static string VWETA_HeatPumpGroundSource {
        get {
            return ResourceManager.GetString("VWETA_HeatPumpGroundSource", resourceCulture);
        }
    }

    public static string VWETA_HotTappingWater60 {
        get {
            return ResourceManager.GetString("VWETA_HotTappingWater60", resourceCulture);
        }
    }

    public static string VWETA_HybridHeatPump {
        get {
            return ResourceManager.GetString("VWETA_HybridHeatPump", resourceCulture);
        }
    }

    public static string VWETA_Results {
        get {
            return ResourceManager.GetString("VWETA_Results", resourceCulture);
        }
    }

    public static string VWETA_Scenario {
        get {
            return ResourceManager.GetString("VWETA_Scenario", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturess_Heating {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturess_Heating", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturess_Process {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturess_Process", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturess_Temp {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturess_Temp", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturess_TempChance {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturess_TempChance", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturess_Total {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturess_Total", resourceCulture);
        }
    }

    public static string VWETA_YearTemperaturessDataTable {
        get {
            return ResourceManager.GetString("VWETA_YearTemperaturessDataTable", resourceCulture);
        }
    }

    public static string W_GridVerify00 {
        get {
            return ResourceManager.GetString("W_GridVerify00", resourceCulture);
        }
    }

    public static string W_GridVerify01 {
        get {
            return ResourceManager.GetString("W_GridVerify01", resourceCulture);
        }
    }

    public static string W_GridVerify02 {
        get {
            return ResourceManager.GetString("W_GridVerify02", resourceCulture);
        }
    }

    public static string W_GridVerify03 {
        get {
            return ResourceManager.GetString("W_GridVerify03", resourceCulture);
        }
    }

    public static string W_GridVerify04 {
        get {
            return ResourceManager.GetString("W_GridVerify04", resourceCulture);
        }
    }

    public static string W_GridVerify05 {
        get {
            return ResourceManager.GetString("W_GridVerify05", resourceCulture);
        }
    }

    public static string W_GridVerify06 {
        get {
            return ResourceManager.GetString("W_GridVerify06", resourceCulture);
        }
    }

    public static string W_GridVerify07 {
        get {
            return ResourceManager.GetString("W_GridVerify07", resourceCulture);
        }
    }

    public static string W_GridVerify08 {
        get {
            return ResourceManager.GetString("W_GridVerify08", resourceCulture);
        }
    }

    public static string W_GridVerify09 {
        get {
            return ResourceManager.GetString("W_GridVerify09", resourceCulture);
        }
    }

    public static string W_GridVerify10 {
        get {
            return ResourceManager.GetString("W_GridVerify10", resourceCulture);
        }
    }

    public static string W_GridVerify11 {
        get {
            return ResourceManager.GetString("W_GridVerify11", resourceCulture);
        }
    }

    public static string WarningDeleteAllNotes {
        get {
            return ResourceManager.GetString("WarningDeleteAllNotes", resourceCulture);
        }
    }

    public static string WarningDeleteAllNotesCaption {
        get {
            return ResourceManager.GetString("WarningDeleteAllNotesCaption", resourceCulture);
        }
    }

    public static string WP_Code {
        get {
            return ResourceManager.GetString("WP_Code", resourceCulture);
        }
    }

    public static string WP_Duration {
        get {
            return ResourceManager.GetString("WP_Duration", resourceCulture);
        }
    }

    public static string WP_EndDate {
        get {
            return ResourceManager.GetString("WP_EndDate", resourceCulture);
        }
    }

    public static string WP_Name {
        get {
            return ResourceManager.GetString("WP_Name", resourceCulture);
        }
    }

    public static string WP_StartDate {
        get {
            return ResourceManager.GetString("WP_StartDate", resourceCulture);
        }
    }

    public static string WP_State {
        get {
            return ResourceManager.GetString("WP_State", resourceCulture);
        }
    }

    public static string WP_Title {
        get {
            return ResourceManager.GetString("WP_Title", resourceCulture);
        }
    }

    public static string WPS_Action {
        get {
            return ResourceManager.GetString("WPS_Action", resourceCulture);
        }
    }

    public static string WPS_Code {
        get {
            return ResourceManager.GetString("WPS_Code", resourceCulture);
        }
    }

    public static string WPS_Duration {
        get {
            return ResourceManager.GetString("WPS_Duration", resourceCulture);
        }
    }

    public static string WPS_EndDate {
        get {
            return ResourceManager.GetString("WPS_EndDate", resourceCulture);
        }
    }

    public static string WPS_Name {
        get {
            return ResourceManager.GetString("WPS_Name", resourceCulture);
        }
    }

    public static string WPS_ScheduledAt {
        get {
            return ResourceManager.GetString("WPS_ScheduledAt", resourceCulture);
        }
    }

    public static string WPS_StartDate {
        get {
            return ResourceManager.GetString("WPS_StartDate", resourceCulture);
        }
    }

    public static string WPS_State {
        get {
            return ResourceManager.GetString("WPS_State", resourceCulture);
        }
    }

    public static string Yes {
        get {
            return ResourceManager.GetString("Yes", resourceCulture);
        }
    }
}
