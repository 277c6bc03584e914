namespace GalroNo.Properties {
    public partial class Resources {
        public static string SDCD_ResetDesignQuestionMessageTitle {
            get {
                return ResourceManager.GetString("SDCD_ResetDesignQuestionMessageTitle", resourceCulture);
            }
        }

        public static string SDCD_UseFence {
            get {
                return ResourceManager.GetString("SDCD_UseFence", resourceCulture);
            }
        }

        public static string SDCD_UseFenceTooltip {
            get {
                return ResourceManager.GetString("SDCD_UseFenceTooltip", resourceCulture);
            }
        }

        public static string SDCG_AppllyErrorConditions {
            get {
                return ResourceManager.GetString("SDCG_AppllyErrorConditions", resourceCulture);
            }
        }

        public static string SDCG_AppllyErrorConditionsTooltip {
            get {
                return ResourceManager.GetString("SDCG_AppllyErrorConditionsTooltip", resourceCulture);
            }
        }

        public static string SDCG_Basic {
            get {
                return ResourceManager.GetString("SDCG_Basic", resourceCulture);
            }
        }

        public static string SDCG_BasicTooltip {
            get {
                return ResourceManager.GetString("SDCG_BasicTooltip", resourceCulture);
            }
        }

        public static string SDCG_Clear {
            get {
                return ResourceManager.GetString("SDCG_Clear", resourceCulture);
            }
        }

        public static string SDCG_ClearTooltip {
            get {
                return ResourceManager.GetString("SDCG_ClearTooltip", resourceCulture);
            }
        }

        public static string SDCG_DayTemperatures {
            get {
                return ResourceManager.GetString("SDCG_DayTemperatures", resourceCulture);
            }
        }

        public static string SDCG_DayTemperaturesTooltip {
            get {
                return ResourceManager.GetString("SDCG_DayTemperaturesTooltip", resourceCulture);
            }
        }

        public static string SDCG_DayUnit {
            get {
                return ResourceManager.GetString("SDCG_DayUnit", resourceCulture);
            }
        }

        public static string SDCG_EndDay {
            get {
                return ResourceManager.GetString("SDCG_EndDay", resourceCulture);
            }
        }

        public static string SDCG_EndDayTooltip {
            get {
                return ResourceManager.GetString("SDCG_EndDayTooltip", resourceCulture);
            }
        }

        public static string SDCG_ErrorConditions {
            get {
                return ResourceManager.GetString("SDCG_ErrorConditions", resourceCulture);
            }
        }

        public static string SDCG_ErrorConditionsSelection {
            get {
                return ResourceManager.GetString("SDCG_ErrorConditionsSelection", resourceCulture);
            }
        }

        public static string SDCG_ErrorConditionsTooltip {
            get {
                return ResourceManager.GetString("SDCG_ErrorConditionsTooltip", resourceCulture);
            }
        }

        public static string SDCG_FirstHour {
            get {
                return ResourceManager.GetString("SDCG_FirstHour", resourceCulture);
            }
        }

        public static string SDCG_FirstHourTooltip {
            get {
                return ResourceManager.GetString("SDCG_FirstHourTooltip", resourceCulture);
            }
        }

        public static string SDCG_FirstHourUnit {
            get {
                return ResourceManager.GetString("SDCG_FirstHourUnit", resourceCulture);
            }
        }

        public static string SDCG_FixedTemperature {
            get {
                return ResourceManager.GetString("SDCG_FixedTemperature", resourceCulture);
            }
        }

        public static string SDCG_FixedTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDCG_FixedTemperatureTooltip", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpQAfter {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpQAfter", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpQAfterTooltip {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpQAfterTooltip", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpQBefore {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpQBefore", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpQBeforeTooltip {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpQBeforeTooltip", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpSettings {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpSettings", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpSettingsTooltip {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpSettingsTooltip", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpSupplier {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpSupplier", resourceCulture);
            }
        }

        public static string SDCG_FlowJumpSupplierTooltip {
            get {
                return ResourceManager.GetString("SDCG_FlowJumpSupplierTooltip", resourceCulture);
            }
        }

        public static string SDCG_FullProfile {
            get {
                return ResourceManager.GetString("SDCG_FullProfile", resourceCulture);
            }
        }

        public static string SDCG_FullProfileTooltip {
            get {
                return ResourceManager.GetString("SDCG_FullProfileTooltip", resourceCulture);
            }
        }

        public static string SDCG_Green {
            get {
                return ResourceManager.GetString("SDCG_Green", resourceCulture);
            }
        }

        public static string SDCG_HighestTemperature {
            get {
                return ResourceManager.GetString("SDCG_HighestTemperature", resourceCulture);
            }
        }

        public static string SDCG_HighestTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDCG_HighestTemperatureTooltip", resourceCulture);
            }
        }

        public static string SDCG_HourlyTemperatures {
            get {
                return ResourceManager.GetString("SDCG_HourlyTemperatures", resourceCulture);
            }
        }

        public static string SDCG_HourlyTemperaturesTooltip {
            get {
                return ResourceManager.GetString("SDCG_HourlyTemperaturesTooltip", resourceCulture);
            }
        }

        public static string SDCG_Jump {
            get {
                return ResourceManager.GetString("SDCG_Jump", resourceCulture);
            }
        }

        public static string SDCG_JumpTooltip {
            get {
                return ResourceManager.GetString("SDCG_JumpTooltip", resourceCulture);
            }
        }

        public static string SDCG_LowestTemperature {
            get {
                return ResourceManager.GetString("SDCG_LowestTemperature", resourceCulture);
            }
        }

        public static string SDCG_LowestTemperatureTooltip {
            get {
                return ResourceManager.GetString("SDCG_LowestTemperatureTooltip", resourceCulture);
            }
        }

        public static string SDCG_ProgressJumpNoJump {
            get {
                return ResourceManager.GetString("SDCG_ProgressJumpNoJump", resourceCulture);
            }
        }

        public static string SDCG_ProgressJumpNoSupplier {
            get {
                return ResourceManager.GetString("SDCG_ProgressJumpNoSupplier", resourceCulture);
            }
        }

        public static string SDCG_ProgressStart {
            get {
                return ResourceManager.GetString("SDCG_ProgressStart", resourceCulture);
            }
        }

        public static string SDCG_Selection {
            get {
                return ResourceManager.GetString("SDCG_Selection", resourceCulture);
            }
        }

        public static string SDCG_SelectionTooltip {
            get {
                return ResourceManager.GetString("SDCG_SelectionTooltip", resourceCulture);
            }
        }

        public static string SDCG_ShowResults {
            get {
                return ResourceManager.GetString("SDCG_ShowResults", resourceCulture);
            }
        }

        public static string SDCG_ShowResultsTooltip {
            get {
                return ResourceManager.GetString("SDCG_ShowResultsTooltip", resourceCulture);
            }
        }

        public static string SDCG_SingleHour {
            get {
                return ResourceManager.GetString("SDCG_SingleHour", resourceCulture);
            }
        }

        public static string SDCG_SingleHourTooltip {
            get {
                return ResourceManager.GetString("SDCG_SingleHourTooltip", resourceCulture);
            }
        }

        public static string SDCG_StartDay {
            get {
                return ResourceManager.GetString("SDCG_StartDay", resourceCulture);
            }
        }

        public static string SDCG_StartDayTooltip {
            get {
                return ResourceManager.GetString("SDCG_StartDayTooltip", resourceCulture);
            }
        }

        public static string SDCG_TemperatureLimits {
            get {
                return ResourceManager.GetString("SDCG_TemperatureLimits", resourceCulture);
            }
        }

        public static string SDCG_TemperatureLimitsTooltip {
            get {
                return ResourceManager.GetString("SDCG_TemperatureLimitsTooltip", resourceCulture);
            }
        }

        public static string SDCG_TemperatureProfile {
            get {
                return ResourceManager.GetString("SDCG_TemperatureProfile", resourceCulture);
            }
        }

        public static string SDCG_TemperatureProfileTooltip {
            get {
                return ResourceManager.GetString("SDCG_TemperatureProfileTooltip", resourceCulture);
            }
        }

        public static string SDCG_TemperatureSelection {
            get {
                return ResourceManager.GetString("SDCG_TemperatureSelection", resourceCulture);
            }
        }

        public static string SDCG_TemperatureSteps {
            get {
                return ResourceManager.GetString("SDCG_TemperatureSteps", resourceCulture);
            }
        }

        public static string SDCG_TemperatureStepsTooltip {
            get {
                return ResourceManager.GetString("SDCG_TemperatureStepsTooltip", resourceCulture);
            }
        }

        public static string SDCG_TimeSpan {
            get {
                return ResourceManager.GetString("SDCG_TimeSpan", resourceCulture);
            }
        }

        public static string SDCML_Climate {
            get {
                return ResourceManager.GetString("SDCML_Climate", resourceCulture);
            }
        }

        public static string SDCML_ClimateTooltip {
            get {
                return ResourceManager.GetString("SDCML_ClimateTooltip", resourceCulture);
            }
        }

        public static string SDCML_CMLCalculation {
            get {
                return ResourceManager.GetString("SDCML_CMLCalculation", resourceCulture);
            }
        }

        public static string SDCML_CMLCalculationTooltip {
            get {
                return ResourceManager.GetString("SDCML_CMLCalculationTooltip", resourceCulture);
            }
        }

        public static string SDCML_Delete {
            get {
                return ResourceManager.GetString("SDCML_Delete", resourceCulture);
            }
        }

        public static string SDCML_DeleteTooltip {
            get {
                return ResourceManager.GetString("SDCML_DeleteTooltip", resourceCulture);
            }
        }

        public static string SDCML_FirstWeek {
            get {
                return ResourceManager.GetString("SDCML_FirstWeek", resourceCulture);
            }
        }

        public static string SDCML_FirstWeekTooltip {
            get {
                return ResourceManager.GetString("SDCML_FirstWeekTooltip", resourceCulture);
            }
        }

        public static string SDCML_LastWeek {
            get {
                return ResourceManager.GetString("SDCML_LastWeek", resourceCulture);
            }
        }

        public static string SDCML_LastWeekTooltip {
            get {
                return ResourceManager.GetString("SDCML_LastWeekTooltip", resourceCulture);
            }
        }

        public static string SDCML_Mains {
            get {
                return ResourceManager.GetString("SDCML_Mains", resourceCulture);
            }
        }

        public static string SDCML_MainsTooltip {
            get {
                return ResourceManager.GetString("SDCML_MainsTooltip", resourceCulture);
            }
        }

        public static string SDCML_Report {
            get {
                return ResourceManager.GetString("SDCML_Report", resourceCulture);
            }
        }

        public static string SDCML_ReportTooltip {
            get {
                return ResourceManager.GetString("SDCML_ReportTooltip", resourceCulture);
            }
        }

        public static string SDCML_Settings {
            get {
                return ResourceManager.GetString("SDCML_Settings", resourceCulture);
            }
        }

        public static string SDCML_Stations {
            get {
                return ResourceManager.GetString("SDCML_Stations", resourceCulture);
            }
        }

        public static string SDCML_StationsTooltip {
            get {
                return ResourceManager.GetString("SDCML_StationsTooltip", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculation {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculation", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationAdvanceTime {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationAdvanceTime", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationAdvanceTimeTooltip {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationAdvanceTimeTooltip", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationInterval {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationInterval", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationIntervalTooltip {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationIntervalTooltip", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationRefresh {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationRefresh", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationRefreshTooltip {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationRefreshTooltip", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationSettings {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationSettings", resourceCulture);
            }
        }

        public static string SDCO_AutoCalculationTooltip {
            get {
                return ResourceManager.GetString("SDCO_AutoCalculationTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerDayBackTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerDayBackTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerDayForwardTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerDayForwardTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerHourBackTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerHourBackTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerHourForwardTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerHourForwardTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerNowTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerNowTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerWeekBackTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerWeekBackTooltip", resourceCulture);
            }
        }

        public static string SDCO_DatePickerWeekForwardTooltip {
            get {
                return ResourceManager.GetString("SDCO_DatePickerWeekForwardTooltip", resourceCulture);
            }
        }

        public static string SDCO_FinishLastWorkplan {
            get {
                return ResourceManager.GetString("SDCO_FinishLastWorkplan", resourceCulture);
            }
        }

        public static string SDCO_FinishLastWorkplanTooltip {
            get {
                return ResourceManager.GetString("SDCO_FinishLastWorkplanTooltip", resourceCulture);
            }
        }

        public static string SDCO_StartFirstWorkplan {
            get {
                return ResourceManager.GetString("SDCO_StartFirstWorkplan", resourceCulture);
            }
        }

        public static string SDCO_StartFirstWorkplanTooltip {
            get {
                return ResourceManager.GetString("SDCO_StartFirstWorkplanTooltip", resourceCulture);
            }
        }

        public static string SDCO_WorkplanInfo {
            get {
                return ResourceManager.GetString("SDCO_WorkplanInfo", resourceCulture);
            }
        }

        public static string SETTINGS_Advanced {
            get {
                return ResourceManager.GetString("SETTINGS_Advanced", resourceCulture);
            }
        }

        public static string SETTINGS_IterInnerMax {
            get {
                return ResourceManager.GetString("SETTINGS_IterInnerMax", resourceCulture);
            }
        }

        public static string SETTINGS_IterInnerMaxTooltip {
            get {
                return ResourceManager.GetString("SETTINGS_IterInnerMaxTooltip", resourceCulture);
            }
        }

        public static string SETTINGS_IterMaxPressureLoop {
            get {
                return ResourceManager.GetString("SETTINGS_IterMaxPressureLoop", resourceCulture);
            }
        }

        public static string SETTINGS_IterMaxPressureLoopTooltip {
            get {
                return ResourceManager.GetString("SETTINGS_IterMaxPressureLoopTooltip", resourceCulture);
            }
        }

        public static string SETTINGS_IterStationLimitMax {
            get {
                return ResourceManager.GetString("SETTINGS_IterStationLimitMax", resourceCulture);
            }
        }

        public static string SETTINGS_IterStationLimitMaxTooltip {
            get {
                return ResourceManager.GetString("SETTINGS_IterStationLimitMaxTooltip", resourceCulture);
            }
        }

        public static string SETTINGS_IterTotalMax {
            get {
                return ResourceManager.GetString("SETTINGS_IterTotalMax", resourceCulture);
            }
        }

        public static string SETTINGS_IterTotalMaxTooltip {
            get {
                return ResourceManager.GetString("SETTINGS_IterTotalMaxTooltip", resourceCulture);
            }
        }

        public static string SPLIT_DistanceEndpoint1 {
            get {
                return ResourceManager.GetString("SPLIT_DistanceEndpoint1", resourceCulture);
            }
        }

        public static string SPLIT_DistanceEndpoint2 {
            get {
                return ResourceManager.GetString("SPLIT_DistanceEndpoint2", resourceCulture);
            }
        }

        public static string STATUSBAR_Ready {
            get {
                return ResourceManager.GetString("STATUSBAR_Ready", resourceCulture);
            }
        }

        public static string STATUSBAR_UpdateUI {
            get {
                return ResourceManager.GetString("STATUSBAR_UpdateUI", resourceCulture);
            }
        }

        public static string STATUSBAR_UpdateUIReady {
            get {
                return ResourceManager.GetString("STATUSBAR_UpdateUIReady", resourceCulture);
            }
        }

        public static string Style_Attach01 {
            get {
                return ResourceManager.GetString("Style_Attach01", resourceCulture);
            }
        }

        public static string Style_Attach02 {
            get {
                return ResourceManager.GetString("Style_Attach02", resourceCulture);
            }
        }

        public static string Style_CMLAttached01 {
            get {
                return ResourceManager.GetString("Style_CMLAttached01", resourceCulture);
            }
        }

        public static string Style_CMLAttached02 {
            get {
                return ResourceManager.GetString("Style_CMLAttached02", resourceCulture);
            }
        }

        public static string UC_CapacityOptions01 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions01", resourceCulture);
            }
        }

        public static string UC_CapacityOptions02 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions02", resourceCulture);
            }
        }

        public static string UC_CapacityOptions03 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions03", resourceCulture);
            }
        }

        public static string UC_CapacityOptions04 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions04", resourceCulture);
            }
        }

        public static string UC_CapacityOptions05 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions05", resourceCulture);
            }
        }

        public static string UC_CapacityOptions06 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions06", resourceCulture);
            }
        }

        public static string UC_CapacityOptions07 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions07", resourceCulture);
            }
        }

        public static string UC_CapacityOptions08 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions08", resourceCulture);
            }
        }

        public static string UC_CapacityOptions09 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions09", resourceCulture);
            }
        }

        public static string UC_CapacityOptions10 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions10", resourceCulture);
            }
        }

        public static string UC_CapacityOptions11 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions11", resourceCulture);
            }
        }

        public static string UC_CapacityOptions12 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions12", resourceCulture);
            }
        }

        public static string UC_CapacityOptions13 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions13", resourceCulture);
            }
        }

        public static string UC_CapacityOptions14 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions14", resourceCulture);
            }
        }

        public static string UC_CapacityOptions15 {
            get {
                return ResourceManager.GetString("UC_CapacityOptions15", resourceCulture);
            }
        }

        public static string UC_ClimateData01 {
            get {
                return ResourceManager.GetString("UC_ClimateData01", resourceCulture);
            }
        }

        public static string UC_ClimateData02 {
            get {
                return ResourceManager.GetString("UC_ClimateData02", resourceCulture);
            }
        }

        public static string UC_ClimateData03 {
            get {
                return ResourceManager.GetString("UC_ClimateData03", resourceCulture);
            }
        }

        public static string UC_ClimateData04 {
            get {
                return ResourceManager.GetString("UC_ClimateData04", resourceCulture);
            }
        }

        public static string UC_ClimateData05 {
            get {
                return ResourceManager.GetString("UC_ClimateData05", resourceCulture);
            }
        }

        public static string UC_ClimateData06 {
            get {
                return ResourceManager.GetString("UC_ClimateData06", resourceCulture);
            }
        }

        public static string UC_ClimateData07 {
            get {
                return ResourceManager.GetString("UC_ClimateData07", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType01 {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType01", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType01ToolTip {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType01ToolTip", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType02 {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType02", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType02ToolTip {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType02ToolTip", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType03 {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType03", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType03ToolTip {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType03ToolTip", resourceCulture);
            }
        }

        public static string UC_CMLMainDataType04ToolTip {
            get {
                return ResourceManager.GetString("UC_CMLMainDataType04ToolTip", resourceCulture);
            }
        }

        public static string UC_CMLMainResult01 {
            get {
                return ResourceManager.GetString("UC_CMLMainResult01", resourceCulture);
            }
        }

        public static string UC_CMLMainResult02 {
            get {
                return ResourceManager.GetString("UC_CMLMainResult02", resourceCulture);
            }
        }

        public static string UC_CMLMainResult03 {
            get {
                return ResourceManager.GetString("UC_CMLMainResult03", resourceCulture);
            }
        }

        public static string UC_CMLMainResult04 {
            get {
                return ResourceManager.GetString("UC_CMLMainResult04", resourceCulture);
            }
        }

        public static string UC_CMLMainResult05 {
            get {
                return ResourceManager.GetString("UC_CMLMainResult05", resourceCulture);
            }
        }

        public static string UC_CompressorData01 {
            get {
                return ResourceManager.GetString("UC_CompressorData01", resourceCulture);
            }
        }

        public static string UC_CompressorData02 {
            get {
                return ResourceManager.GetString("UC_CompressorData02", resourceCulture);
            }
        }

        public static string UC_CompressorData03 {
            get {
                return ResourceManager.GetString("UC_CompressorData03", resourceCulture);
            }
        }

        public static string UC_CompressorData04 {
            get {
                return ResourceManager.GetString("UC_CompressorData04", resourceCulture);
            }
        }

        public static string UC_CompressorData05 {
            get {
                return ResourceManager.GetString("UC_CompressorData05", resourceCulture);
            }
        }

        public static string UC_CompressorData06 {
            get {
                return ResourceManager.GetString("UC_CompressorData06", resourceCulture);
            }
        }

        public static string UC_CompressorData07 {
            get {
                return ResourceManager.GetString("UC_CompressorData07", resourceCulture);
            }
        }

        public static string UC_CompressorData08 {
            get {
                return ResourceManager.GetString("UC_CompressorData08", resourceCulture);
            }
        }

        public static string UC_CompressorData09 {
            get {
                return ResourceManager.GetString("UC_CompressorData09", resourceCulture);
            }
        }

        public static string UC_CompressorResult01 {
            get {
                return ResourceManager.GetString("UC_CompressorResult01", resourceCulture);
            }
        }

        public static string UC_CompressorResult02 {
            get {
                return ResourceManager.GetString("UC_CompressorResult02", resourceCulture);
            }
        }

        public static string UC_CompressorResult03 {
            get {
                return ResourceManager.GetString("UC_CompressorResult03", resourceCulture);
            }
        }

        public static string UC_CompressorResult04 {
            get {
                return ResourceManager.GetString("UC_CompressorResult04", resourceCulture);
            }
        }

        public static string UC_CompressorResult05 {
            get {
                return ResourceManager.GetString("UC_CompressorResult05", resourceCulture);
            }
        }

        public static string UC_DetailViewButtons01 {
            get {
                return ResourceManager.GetString("UC_DetailViewButtons01", resourceCulture);
            }
        }

        public static string UC_DetailViewButtons02 {
            get {
                return ResourceManager.GetString("UC_DetailViewButtons02", resourceCulture);
            }
        }

        public static string UC_HeightNodeData01 {
            get {
                return ResourceManager.GetString("UC_HeightNodeData01", resourceCulture);
            }
        }

        public static string UC_HeightNodeData02 {
            get {
                return ResourceManager.GetString("UC_HeightNodeData02", resourceCulture);
            }
        }

        public static string UC_HeightNodeData03 {
            get {
                return ResourceManager.GetString("UC_HeightNodeData03", resourceCulture);
            }
        }

        public static string UC_HeightNodeData04 {
            get {
                return ResourceManager.GetString("UC_HeightNodeData04", resourceCulture);
            }
        }

        public static string UC_IMainResult01 {
            get {
                return ResourceManager.GetString("UC_IMainResult01", resourceCulture);
            }
        }

        public static string UC_IMainResult02 {
            get {
                return ResourceManager.GetString("UC_IMainResult02", resourceCulture);
            }
        }

        public static string UC_IMainResult03 {
            get {
                return ResourceManager.GetString("UC_IMainResult03", resourceCulture);
            }
        }

        public static string UC_IMainResult04 {
            get {
                return ResourceManager.GetString("UC_IMainResult04", resourceCulture);
            }
        }

        public static string UC_IMainResult05 {
            get {
                return ResourceManager.GetString("UC_IMainResult05", resourceCulture);
            }
        }

        public static string UC_IMainResult06 {
            get {
                return ResourceManager.GetString("UC_IMainResult06", resourceCulture);
            }
        }

        public static string UC_IMainResult07 {
            get {
                return ResourceManager.GetString("UC_IMainResult07", resourceCulture);
            }
        }

        public static string UC_IMainResult08 {
            get {
                return ResourceManager.GetString("UC_IMainResult08", resourceCulture);
            }
        }

        public static string UC_IStationResult01 {
            get {
                return ResourceManager.GetString("UC_IStationResult01", resourceCulture);
            }
        }

        public static string UC_IStationResult02 {
            get {
                return ResourceManager.GetString("UC_IStationResult02", resourceCulture);
            }
        }

        public static string UC_IStationResult03 {
            get {
                return ResourceManager.GetString("UC_IStationResult03", resourceCulture);
            }
        }

        public static string UC_IStationResult04 {
            get {
                return ResourceManager.GetString("UC_IStationResult04", resourceCulture);
            }
        }

        public static string UC_IStationResult05 {
            get {
                return ResourceManager.GetString("UC_IStationResult05", resourceCulture);
            }
        }

        public static string UC_NodeConsumerData01 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerData01", resourceCulture);
            }
        }

        public static string UC_NodeConsumerData02 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerData02", resourceCulture);
            }
        }

        public static string UC_NodeConsumerData03 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerData03", resourceCulture);
            }
        }

        public static string UC_NodeConsumerData04 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerData04", resourceCulture);
            }
        }

        public static string UC_NodeConsumerResult01 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerResult01", resourceCulture);
            }
        }

        public static string UC_NodeConsumerResult02 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerResult02", resourceCulture);
            }
        }

        public static string UC_NodeConsumerResult03 {
            get {
                return ResourceManager.GetString("UC_NodeConsumerResult03", resourceCulture);
            }
        }

        public static string UC_Position01 {
            get {
                return ResourceManager.GetString("UC_Position01", resourceCulture);
            }
        }

        public static string UC_Position02 {
            get {
                return ResourceManager.GetString("UC_Position02", resourceCulture);
            }
        }

        public static string UC_Position03 {
            get {
                return ResourceManager.GetString("UC_Position03", resourceCulture);
            }
        }

        public static string UC_PostIt01 {
            get {
                return ResourceManager.GetString("UC_PostIt01", resourceCulture);
            }
        }

        public static string UC_PostIt02 {
            get {
                return ResourceManager.GetString("UC_PostIt02", resourceCulture);
            }
        }

        public static string UC_PostIt03 {
            get {
                return ResourceManager.GetString("UC_PostIt03", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData01 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData01", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData02 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData02", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData03 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData03", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData04 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData04", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData05 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData05", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData06 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData06", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData07 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData07", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData08 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData08", resourceCulture);
            }
        }

        public static string UC_ProfileConsumerData09 {
            get {
                return ResourceManager.GetString("UC_ProfileConsumerData09", resourceCulture);
            }
        }
    }
}
